/*
 * Lays out a report header that stacks three subreports, each followed by its own page break. When
 * the report starts, three hidden text boxes decide which subreports show, and a hidden subreport
 * also drops its page break. Each time the header is formatted, it gets a bookmark whose text is a
 * resource string.
 */
using System;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using DataDynamics.ActiveReports.Chart;

namespace ARTemplateShare
{
    public partial class CFFileReport : DataDynamics.ActiveReports.ActiveReport
    {
        private System.Resources.ResourceManager m_ResourceMgr;

		public CFFileReport()
		{
			m_ResourceMgr = new System.Resources.ResourceManager("rptIMSReportTemplate.rptIMSReportTemplate", System.Reflection.Assembly.GetExecutingAssembly());

			// InitializeComponent creates the SubReport controls, so it must run before their
			// Report properties are assigned below.
			InitializeComponent();
            
			srptSummary.Report = new CFFileReportSummary();                      			
			srptTopRule.Report = new CFFileReportTopRule();                      			
			srptTopSender.Report = new CFFileReportTopSender();                      						
		}

		private void CFFileReport_ReportStart(object sender, EventArgs eArgs)
		{
			// The match is exact and case-sensitive, so any other text, including "false", leaves
			// the section and its page break in place.
			if (bSummaryEnable.Text == "FALSE")
			{
				srptSummary.Visible = false;
				PageBreakCFFileSummaryEnd.Enabled = false;
			}
			
			if (bTopRuleEnable.Text == "FALSE")
			{
				srptTopRule.Visible = false;
				PageBreakCFFileTopRuleEnd.Enabled = false;
			}

			if (bTopSenderEnable.Text == "FALSE")
			{
				srptTopSender.Visible = false;
				PageBreakCFFileTopSenderEnd.Enabled = false;
			}
		}

		private void ReportHeader_Format(object sender, EventArgs eArgs)
		{
			ReportHeader.AddBookmark(m_ResourceMgr.GetString("IDS_CF_FILE_REPORT_BOOKMARK"));
		}
	}
}
