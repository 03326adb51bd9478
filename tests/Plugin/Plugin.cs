/*
 * A plug-in assembly used by the tests. RecordingIndicator appends one line per progress callback
 * to events.txt in the current folder. StampHandler, acting as a customization handler, adds a
 * label to the first section of an ActiveReports document before export and logs that it ran.
 * Because both write to the same file, events.txt shows the order of callbacks and customizations
 * across a whole run.
 */
using System.IO;
using AlmeZo.GardeVan;
using DataDynamics.ActiveReports;

namespace GardeVan.TestPlugin
{
    /// <summary>Writes each callback it gets, a line each, into events.txt in the current folder.</summary>
    public class RecordingIndicator : IProgressIndicator
    {
        internal static void Record(string line)
        {
            // AppendAllText creates the file on first use and otherwise appends, so a run's log
            // follows whatever events.txt already holds in that folder.
            File.AppendAllText("events.txt", line + "\n");
        }

        public void OnPreGenerate(object sender, ReportsConfig rptsCfg) { Record("PreGenerate " + rptsCfg.Count); }
        public void OnPostGenerate(object sender, ReportsConfig rptsCfg) { Record("PostGenerate"); }
        public void OnFail(object sender, ReportsConfig rptsCfg) { Record("Fail"); }
        public void OnPreItemGenerate(object sender, ReportConfig rptCfg) { Record("PreItem " + rptCfg.ID); }
        /// <summary>
        /// The state follows the ID, giving lines such as "PostItem R2 DONE", which the plug-in
        /// test compares word for word.
        /// </summary>
        public void OnPostItemGenerate(object sender, ReportConfig rptCfg) { Record("PostItem " + rptCfg.ID + " " + rptCfg.ReportState); }
    }

    /// <summary>Stamps the report document before it is exported.</summary>
    public class StampHandler : BaseHandler
    {
        protected override void ARHandler(GeneralReporter reporter, CustomizeEventArgs ce)
        {
            ActiveReport rpt = (ActiveReport)reporter.ReportDoc;
            // The label text "Stamped" is what later appears at the very start of the HTML output.
            rpt.Sections[0].Controls.Add(new Label { Name = "lblStamp", Text = "Stamped", Top = -1 });
            RecordingIndicator.Record("ARHandler");
        }

        protected override void CRHandler(GeneralReporter reporter, CustomizeEventArgs ce)
        {
            // This path only records the call and leaves the document unchanged.
            RecordingIndicator.Record("CRHandler");
        }
    }
}
