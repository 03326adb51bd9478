/*
 * Builds a summary report whose header holds ten subreports, each given its own child report in
 * the constructor. When the report starts, it hides each subreport whose hidden flag text box
 * reads "FALSE".
 */
namespace ARTemplate
{
	/// <summary>
	/// Summary description for Main.
	/// </summary>
	public partial class Main : DataDynamics.ActiveReports.ActiveReport
	{
        /// <summary>
        /// InitializeComponent must run first, because it creates the SubReport controls that the
        /// assignments below fill.
        /// </summary>
        public Main()
		{
			//
			// Required for Windows Forms Designer support
			//
            this.InitializeComponent();
            this.srptVirusReport.Report = new ARTemplateShare.VirusReport();
            this.srptFileBlockingReport.Report = new ARTemplateShare.FBReport();
            this.srptCFIMReport.Report = new ARTemplateShare.CFIMReport();
            this.srptCFFileReport.Report = new ARTemplateShare.CFFileReport();
            this.srptUFIMReport.Report = new ARTemplateShare.UFIMReport();
            this.srptTrafficReport.Report = new ARTemplateShare.TrafficReport();
            this.srptUFFileReport.Report = new ARTemplateShare.UFFileReport();
            this.srptDLPFileReport.Report = new ARTemplateShare.DLPFileReport();
            this.srptDLPIMReport.Report = new ARTemplateShare.DLPIMReport();
            this.rptUnscannableReport.Report = new ARTemplateShare.UnscannableFileReport();
		}

        /// <summary>
        /// Handles ReportStart, as wired in InitializeComponent. The check is an exact,
        /// case-sensitive match, so "false", an empty string or the designer default text all leave
        /// a subreport shown. Nothing here sets Visible back to true.
        /// </summary>
        private void Main_ReportStart(object sender, System.EventArgs eArgs)
        {

            // Each flag box is paired with one subreport.
            if (this.bVSReportEnable.Text == "FALSE") { this.srptVirusReport.Visible = false; }
            if (this.bFBReportEnable.Text == "FALSE") { this.srptFileBlockingReport.Visible = false; }
            if (this.bCFFileReportEnable.Text == "FALSE") { this.srptCFFileReport.Visible = false; }
            if (this.bCFIMReportEnable.Text == "FALSE") { this.srptCFIMReport.Visible = false; }
            if (this.bUFIMReportEnable.Text == "FALSE") { this.srptUFIMReport.Visible = false; }
            if (this.bUFFileReportEnable.Text == "FALSE") { this.srptUFFileReport.Visible = false; }
            if (this.bTrafficReportEnable.Text == "FALSE") { this.srptTrafficReport.Visible = false; }
            if (this.bDLPFileReportEnable.Text == "FALSE") { this.srptDLPFileReport.Visible = false; }
            if (this.bDLPIMReportEnable.Text == "FALSE") { this.srptDLPIMReport.Visible = false; }
            if (this.bUnscannableReportEnable.Text == "FALSE") { this.rptUnscannableReport.Visible = false;}
        }
    }
}
