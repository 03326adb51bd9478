/*
 * Runs the report generator over copies of the example folder and checks what it produces: PDF and
 * HTML files, report states in result.xml and error codes in the log. The shared helpers are also
 * used by the other test classes. They start the generator with the standard task, config and
 * output arguments, read a report by ID, edit R1 in the task file and set a config value. Further
 * tests cover size optimization, a truncated data file, culture-independent reading of typed XML
 * data, saving the task file in place, and one failing report that must not stop the other.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using AlmeZo.GardeVan;
using Xunit;

namespace GardeVan.Tests
{
    /// <summary>The example task of examples/ made into reports, and the ways a report fails.</summary>
    public class ReportTests
    {
        internal static int MakeReports(string dir)
        {
            // Returns the generator's exit code. The tests expect 0 when every report succeeds and
            // 1 when any report fails.
            return Run.GardeVan(dir, "/input:task.xml", "/outxml:result.xml", "/config:GardeVanCfg.xml");
        }

        internal static XElement Report(string dir, string file, string id)
        {
            // Single throws if no Report has that ID or if more than one has it.
            return XDocument.Load(Path.Combine(dir, file)).Descendants("Report").Single(r => (string)r.Attribute("ID") == id);
        }

        /// <summary>Changes report R1 of the example task.</summary>
        internal static void EditR1(string dir, Action<XElement> edit)
        {
            string task = Path.Combine(dir, "task.xml");
            XDocument doc = XDocument.Load(task);
            // Only the first Report element is edited, which in the example task is R1.
            edit(doc.Descendants("Report").First());
            doc.Save(task);
        }

        internal static void SetConfig(string dir, string element, string value)
        {
            string cfg = Path.Combine(dir, "GardeVanCfg.xml");
            XDocument doc = XDocument.Load(cfg);
            // SetElementValue adds the element if it is missing and replaces its value if it is
            // present.
            doc.Root.SetElementValue(element, value);
            doc.Save(cfg);
        }

        [Fact]
        public void ExampleTaskMakesEveryReport()
        {
            string dir = Run.Examples();
            Assert.Equal(0, MakeReports(dir));
            string pdf = File.ReadAllText(Path.Combine(dir, "R1.PDF"));
            Assert.Contains("Fruit sales", pdf);
            // The PDF is read as text. Its values appear one per line, so a row shows up as a
            // product name followed by its amount.
            Assert.Contains("Apples\n12\nPears\n7\nPlums\n30", pdf);
            Assert.Contains("Fruit sales (web)", File.ReadAllText(Path.Combine(dir, "R2.HTM")));
            foreach (string id in new[] { "R1", "R2" })
            {
                XElement r = Report(dir, "result.xml", id);
                Assert.Equal("DONE", (string)r.Element("State"));
                Assert.True(File.Exists((string)r.Element("OutputPath")));
            }
            // The task file keeps R1 at NOT_INITIALIZED, because states are written only to
            // result.xml.
            Assert.Equal("NOT_INITIALIZED", (string)Report(dir, "task.xml", "R1").Element("State"));
        }

        [Fact]
        public void SizeOptimizationReadsTheDataFileBesideTheReport()
        {
            string dir = Run.Examples();
            SetConfig(dir, "Optimization", "size");
            Assert.Equal(0, MakeReports(dir));
            Assert.Contains("Plums\n30", File.ReadAllText(Path.Combine(dir, "R1.PDF")));
            // With size optimization, both R1Data.xml and R1Data.xmlBak.xml are left beside the
            // report in the folder.
            Assert.True(File.Exists(Path.Combine(dir, "R1Data.xmlBak.xml")));
            Assert.True(File.Exists(Path.Combine(dir, "R1Data.xml")));
        }

        [Fact]
        public void ABrokenDataFileFailsTheReport()
        {
            string dir = Run.Examples();
            string data = Path.Combine(dir, "SalesData.xml");
            string text = File.ReadAllText(data);
            // Cutting the file just before the Pears row leaves the XML unclosed, so R1 fails
            // while reading its data.
            File.WriteAllText(data, text.Substring(0, text.IndexOf("<Sales><Product>Pears")));
            Assert.Equal(1, MakeReports(dir));
            Assert.Equal("FAIL", (string)Report(dir, "result.xml", "R1").Element("State"));
        }

        [Fact]
        public void DataFilesAreReadInTheirXmlFormAndLeftClosed()
        {
            string dir = Run.Examples();
            string data = Path.Combine(dir, "SalesData.xml");
            // Changing the schema type to decimal and Apples' amount to 12.5 makes the parsed
            // value depend on the decimal separator.
            File.WriteAllText(data, File.ReadAllText(data).Replace("xs:int", "xs:decimal").Replace("<Amount>12</Amount>", "<Amount>12.5</Amount>"));
            // After ExtractTables, the exclusive open throws IOException if the data file was left
            // open.
            AdoNetXml.ExtractTables(data, new ArrayList { "Sales" }, Path.Combine(dir, "Sales.ado.xml"));
            using (File.Open(data, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the decimal separator is a comma. Expecting 12.5m therefore shows the
            // value is read in its XML form and not with the current culture. The finally block
            // restores the culture for later tests.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                XmlDataReader reader = new XmlDataReader(data, "Sales");
                reader.MoveNext();
                Assert.Equal(12.5m, reader.Fields["Amount"]);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TaskFileIsSavedInPlaceAndReloaded()
        {
            string dir = Run.Examples();
            string task = Path.Combine(dir, "task.xml");
            // The task is loaded before the file is edited, so the in-memory copy still holds R1's
            // Parameters.
            ReportsConfig cfg = new ReportsConfig(task, GlobalLockerNames.OutXml);
            EditR1(dir, r => r.Element("Parameters").Remove());
            // Save writes the in-memory task over the edited file, which brings back the Title
            // parameter.
            cfg.Save();
            Assert.Equal("Fruit sales", (string)Report(dir, "task.xml", "R1").Element("Parameters").Element("Title"));
            cfg.Compile();
            // The example task has two reports, so index 2 is past the end and the indexer returns
            // null instead of throwing.
            Assert.Null(cfg[2]);
            File.WriteAllText(task, "<GardeVan>");
            // Save reads the file on disk again, so a truncated file makes it throw XmlException.
            Assert.Throws<XmlException>(() => cfg.Save());
        }

        /// <summary>
        /// Each case breaks R1 in a different way. "field" binds a copied template to Price instead
        /// of Amount, "parameter" removes the parameters, "format" asks for RPT and "output" points
        /// at a folder that does not exist.
        /// </summary>
        [Theory]
        [InlineData("field", "SchemaNotMatch")]
        [InlineData("parameter", "ParameterMissing")]
        [InlineData("format", "InvalidExportOptions")]
        [InlineData("output", "ReportConfig_OutputFolderNotExist")]
        public void AFailingReportEndsInFailWhileTheOtherIsMade(string fault, string code)
        {
            string dir = Run.Examples();
            SetConfig(dir, "DebugLogLevel", "0");
            if (fault == "field")
            {
                File.WriteAllText(Path.Combine(dir, "Bad.rpx"), File.ReadAllText(Path.Combine(dir, "Sales.rpx")).Replace("\"Amount\"", "\"Price\""));
                // The metadata is copied under the new template's name, so only the field binding
                // differs.
                File.Copy(Path.Combine(dir, "Sales.xml"), Path.Combine(dir, "Bad.xml"));
            }
            EditR1(dir, r =>
            {
                if (fault == "field") r.SetElementValue("TemplateFile", "Bad.rpx");
                if (fault == "parameter") r.Element("Parameters").RemoveNodes();
                if (fault == "format") r.SetElementValue("Format", "RPT");
                if (fault == "output") r.SetElementValue("OutputPath", "missing");
            });
            Assert.Equal(1, MakeReports(dir));
            Assert.Equal("FAIL", (string)Report(dir, "result.xml", "R1").Element("State"));
            // R2 must still be DONE with its file written, which shows that one failing report
            // does not stop the run.
            Assert.Equal("DONE", (string)Report(dir, "result.xml", "R2").Element("State"));
            Assert.True(File.Exists(Path.Combine(dir, "R2.HTM")));
            Assert.Contains("ErrorCode: " + code, Run.Log(dir));
        }
    }
}
