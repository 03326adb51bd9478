/*
 * Each case copies the example inputs into a fresh directory, breaks one thing, runs GardeVan and
 * expects exit code 1 with the matching ErrorCode in the log. The task file must be left
 * unchanged. A second test shows that the task check is skipped when ConfigValidation is false.
 */
using System.Diagnostics;
using System.IO;
using System.Xml.Linq;
using Xunit;

namespace GardeVan.Tests
{
    /// <summary>Schemas and path checks reject bad input with their error codes.</summary>
    public class ValidationTests
    {
        /// <summary>
        /// Adds an Extra element under the task root and saves in place, so the file stays
        /// well-formed XML but no longer has the shape the ReportConfig_XmlNotWellFormat case
        /// expects.
        /// </summary>
        private static void BreakTask(string dir)
        {
            string task = Path.Combine(dir, "task.xml");
            XDocument doc = XDocument.Load(task);
            doc.Root.Add(new XElement("Extra"));
            doc.Save(task);
        }

        [Theory]
        [InlineData("task", "/input:task.xml /outxml:result.xml", "ReportConfig_XmlNotWellFormat")]
        [InlineData("settings", "/input:task.xml /outxml:result.xml", "GardeVanCfg_NotWellFormat")]
        [InlineData("meta", "/input:task.xml /outxml:result.xml", "MetaData_NotWellFormat")]
        [InlineData("", @"/input:\\server\share\task.xml /outxml:result.xml", "InvalidInputPath")]
        [InlineData("", "/input:task.xml /outxml:missing/result.xml", "InvalidOutputPath")]
        [InlineData("link", "/input:task.xml /outxml:same.xml", "InvalidOutputPath")]
        [InlineData("", "/input:task.xml /outxml:result.xml /config:missing/GardeVanCfg.xml", "InvalidConfigPath")]
        public void BadInputIsRejectedWithItsCode(string fault, string args, string code)
        {
            string dir = Run.Examples();
            // Only the settings case writes 7 into DebugLogLevel; every other case writes 0, so
            // only that case breaks the config file.
            ReportTests.SetConfig(dir, "DebugLogLevel", fault == "settings" ? "7" : "0");
            if (fault == "task")
                BreakTask(dir);
            if (fault == "meta")
            {
                string meta = Path.Combine(dir, "Sales.xml");
                XDocument doc = XDocument.Load(meta);
                doc.Root.AddFirst(new XElement("DataBank", new XElement("SQL", new XAttribute("type", "DB2"), new XAttribute("tblname", "Sales"), "select 1")));
                doc.Save(meta);
            }
            if (fault == "link")
                Process.Start("ln", Path.Combine(dir, "task.xml") + " " + Path.Combine(dir, "same.xml")).WaitForExit();
            // The task text is read after the fault is applied, so the final assert checks that
            // the run itself left task.xml alone.
            string task = File.ReadAllText(Path.Combine(dir, "task.xml"));
            // Cases without their own /config: use the copied GardeVanCfg.xml; the
            // InvalidConfigPath case keeps its missing path.
            if (!args.Contains("/config:"))
                args += " /config:GardeVanCfg.xml";

            Assert.Equal(1, Run.GardeVan(dir, args));
            Assert.Contains("ErrorCode: " + code, Run.Log(dir));
            Assert.Equal(task, File.ReadAllText(Path.Combine(dir, "task.xml")));
        }

        [Fact]
        public void TaskFileIsNotValidatedWhenConfigValidationIsOff()
        {
            string dir = Run.Examples();
            BreakTask(dir);
            ReportTests.SetConfig(dir, "ConfigValidation", "false");
            // The task file still carries the Extra element, yet MakeReports must return 0.
            Assert.Equal(0, ReportTests.MakeReports(dir));
        }
    }
}
