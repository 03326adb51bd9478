/*
 * Tests how event-handler and customization plug-ins are loaded during report generation, and how
 * GardeVanCfg survives a Save followed by a load. Helpers edit the example folder's config and
 * report metadata with LINQ to XML before the generator runs. The tests then read events.txt, the
 * HTML output and the log. The config tests set properties, save, reload into a new instance and
 * compare setting by setting. Others cover a lock left unreleased by a thread that ended, and a
 * save with no log file set.
 */
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml.Linq;
using AlmeZo.GardeVan;
using Xunit;

namespace GardeVan.Tests
{
    /// <summary>Event-handler and customization plug-ins (tests/Plugin), and saving GardeVanCfg.</summary>
    public class PluginTests
    {
        private static void AddToConfig(string dir, XElement element)
        {
            string cfg = Path.Combine(dir, "GardeVanCfg.xml");
            XDocument doc = XDocument.Load(cfg);
            // The element is appended as the last child of the root, so adding the same kind twice
            // gives two sibling elements.
            doc.Root.Add(element);
            doc.Save(cfg);
        }

        private static void CustomizeWithStamp(string dir)
        {
            string meta = Path.Combine(dir, "Sales.xml");
            // Inserting before the closing root tag makes Customizations the last child of the
            // metadata root. If the tag is absent, Replace changes nothing.
            File.WriteAllText(meta, File.ReadAllText(meta).Replace("</GardeVanMeta>",
                "<Customizations><Customization name=\"Stamp\" handler=\"true\" /></Customizations></GardeVanMeta>"));
        }

        private static XElement Handlers(string eventHandler)
        {
            return new XElement("EventHandlers", new XElement("EventHandler", eventHandler));
        }

        [Fact]
        public void PluginsSeeEveryReportInOrder()
        {
            string dir = Run.Examples();
            AddToConfig(dir, Handlers("GardeVan.TestPlugin.dll"));
            AddToConfig(dir, new XElement("CustomizationHandlers", new XElement("CustomizationHandler",
                new XAttribute("name", "Stamp"), new XAttribute("assembly", "GardeVan.TestPlugin.dll"), new XAttribute("class", "StampHandler"))));
            CustomizeWithStamp(dir);
            // Clearing R1's parameters makes R1 fail. That is why the expected sequence shows Fail
            // and no PostItem for R1, and why the run exits with 1.
            ReportTests.EditR1(dir, r => r.Element("Parameters").RemoveNodes());

            Assert.Equal(1, ReportTests.MakeReports(dir));
            // The expected order is: PreGenerate with a count of 2, then PreItem and the stamp
            // handler for each report. R1 ends in Fail and R2 in PostItem with DONE, and
            // PostGenerate comes once at the end.
            Assert.Equal("PreGenerate 2\nPreItem R1\nARHandler\nFail\nPreItem R2\nARHandler\nPostItem R2 DONE\nPostGenerate\n",
                File.ReadAllText(Path.Combine(dir, "events.txt")));
            // StartsWith shows that the stamp label is rendered before the report title.
            Assert.StartsWith("Stamped\nFruit sales (web)\n", File.ReadAllText(Path.Combine(dir, "R2.HTM")));
        }

        /// <summary>
        /// The first case registers, as an event handler, an assembly that does not implement the
        /// indicator interface. The second adds a customization with no CustomizationHandler entry
        /// in the config. Each run must exit with 1 and log its own error code.
        /// </summary>
        [Theory]
        [InlineData("ActiveReports.dll", false, "EventHandler_InterfaceNotImplemented")]
        [InlineData(null, true, "CustomizationHandler_NotDefined")]
        public void PluginFaultsAreReportedWithTheirCode(string eventHandler, bool customize, string code)
        {
            string dir = Run.Examples();
            ReportTests.SetConfig(dir, "DebugLogLevel", "0");
            if (eventHandler != null)
                AddToConfig(dir, Handlers(eventHandler));
            if (customize)
                CustomizeWithStamp(dir);
            Assert.Equal(1, ReportTests.MakeReports(dir));
            Assert.Contains("ErrorCode: " + code, Run.Log(dir));
        }

        /// <summary>
        /// Compares only the listed settings, and compares customization handlers only by count and
        /// class name.
        /// </summary>
        private static void AssertSameSettings(GardeVanCfg expected, GardeVanCfg actual)
        {
            Assert.Equal(expected.DebugLogFile, actual.DebugLogFile);
            Assert.Equal(expected.DbgLevel, actual.DbgLevel);
            Assert.Equal(expected.HeartBeatInterval, actual.HeartBeatInterval);
            Assert.Equal(expected.ConfigValidation, actual.ConfigValidation);
            Assert.Equal(expected.Optimization, actual.Optimization);
            Assert.Equal(expected.EnableHeartBeat, actual.EnableHeartBeat);
            Assert.Equal(expected.GardeVanCancelable, actual.GardeVanCancelable);
            Assert.Equal(expected.EventHandler, actual.EventHandler);
            Assert.Equal(expected.CustomizationHandlers.Count, actual.CustomizationHandlers.Count);
            for (int i = 0; i < expected.CustomizationHandlers.Count; i++)
                Assert.Equal(expected.CustomizationHandlers[i].ClassName, actual.CustomizationHandlers[i].ClassName);
        }

        [Fact]
        public void SaveToAFileWritesWhatLoadReadsBack()
        {
            string file = Path.Combine(Run.NewDir(), "GardeVanCfg.xml");
            GardeVanCfg cfg = new GardeVanCfg();
            cfg.DebugLogFile = "run.log";
            cfg.DbgLevel = LOGLEVEL.LL_FOR_HIGH;
            cfg.HeartBeatInterval = 7;
            cfg.ConfigValidation = false;
            cfg.Optimization = OptimizationType.size;
            cfg.EnableHeartBeat = true;
            cfg.GardeVanCancelable = true;
            cfg.EventHandler.Add("One.dll");
            // After one item was added, EventHandler is replaced by a new list, so only Two.dll
            // should survive the save.
            cfg.EventHandler = new ArrayList { "Two.dll" };
            // Saving with a path writes a new file. DebugLogFile must be set first, as the last
            // test in this class shows.
            cfg.Save(file);
            AssertSameSettings(cfg, new GardeVanCfg(file));
        }

        [Fact]
        public void SaveAfterLoadUpdatesTheFileInPlace()
        {
            string file = Path.Combine(Run.Examples(), "GardeVanCfg.xml");
            GardeVanCfg cfg = new GardeVanCfg(file);
            cfg.DbgLevel = LOGLEVEL.LL_FOR_ALL;
            cfg.HeartBeatInterval = 3;
            cfg.Optimization = OptimizationType.size;
            cfg.GardeVanCancelable = true;
            cfg.EventHandler.Add("Two.dll");
            // Save without an argument writes back to the file the instance was loaded from.
            cfg.Save();
            AssertSameSettings(cfg, new GardeVanCfg(file));
            // The file is reloaded before the handler is added, so the second save starts from
            // what the first save wrote.
            cfg = new GardeVanCfg(file);
            cfg.CustomizationHandlers.Add(new CustomizationHandlerDef("Stamp", "GardeVan.TestPlugin.dll", "StampHandler", true));
            cfg.Save();
            AssertSameSettings(cfg, new GardeVanCfg(file));
        }

        [Fact]
        public void SettingsLoadAfterAHolderOfTheirLockEndedWithoutReleasingIt()
        {
            string file = Path.Combine(Run.Examples(), "GardeVanCfg.xml");
            // The thread builds a GlobalLocker and ends without releasing it. Loading afterwards
            // must still succeed and must read speed, the Optimization value of the example
            // config.
            Thread holder = new Thread(() => new GlobalLocker(GlobalLockerNames.GardeVanCfg));
            holder.Start();
            holder.Join();
            Assert.Equal(OptimizationType.speed, new GardeVanCfg(file).Optimization);
        }

        [Fact]
        public void SaveWithoutDebugLogFileIsRefused()
        {
            // A new GardeVanCfg has no DebugLogFile, so Save refuses with
            // GardeVanCfg_MissSaveRoute.
            GardeVanException e = Assert.Throws<GardeVanException>(() => new GardeVanCfg().Save(Path.Combine(Run.NewDir(), "x.xml")));
            Assert.Equal(ErrorCode.GardeVanCfg_MissSaveRoute, e.ErrorCode);
        }
    }
}
