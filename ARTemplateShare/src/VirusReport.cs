/*
 * Builds a virus scan report whose header holds four subreports, each followed by a page break. At
 * report start, a section is hidden, and its break disabled, when its hidden flag text box reads
 * exactly "FALSE". Formatting the header adds a bookmark whose text comes from the resource
 * manager.
 */
using System;
using System.Resources;
using System.Reflection;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace ARTemplateShare
{
	public partial class VirusReport : DataDynamics.ActiveReports.ActiveReport
	{
        ResourceManager m_ResourceMgr;
		public VirusReport()
		{
            m_ResourceMgr = new ResourceManager ("rptIMSReportTemplate.rptIMSReportTemplate", Assembly.GetExecutingAssembly());
			InitializeComponent();
            // Attached after InitializeComponent, which sets each Report to null and would undo an
            // earlier assignment.
            srptSummary.Report = new ARTemplateShare.VirusReportSummary();
            srpTopVirus.Report=new ARTemplateShare.VirusReportTopVirus();
            srptVirusAction.Report=new ARTemplateShare.VirusReportAction();
            srptVirusType.Report=new ARTemplateShare.VirusReportType();
		}

        private void VirusReport_ReportStart(object sender, System.EventArgs eArgs)
        {
            // The comparison is exact and case-sensitive, so any other text, such as the designer
            // default "bSummaryEnable", keeps the section.
            if (bSummaryEnable.Text == "FALSE") 
            {
                srptSummary.Visible = false;
                // With the break disabled, a hidden section no longer forces a new page.
                PageBreakVSSummaryEnd.Enabled = false;
            }
            if (bTopEnable.Text == "FALSE")
            {
                srpTopVirus.Visible = false;
                PageBreakVSTopVirusEnd.Enabled = false;
            }
            if (bActionEnable.Text == "FALSE")
            {
                srptVirusAction.Visible = false;
                PageBreakVSActionEnd.Enabled = false;
            }
            if (bTypeEnable.Text == "FALSE")
            {
                srptVirusType.Visible = false;
                PageBreakVSTypeEnd.Enabled = false;
            }
        }

        private void ReportHeader_Format(object sender, System.EventArgs eArgs)
        {
            ReportHeader.AddBookmark( m_ResourceMgr.GetString("IDS_VIRUS_REPORT_BOOKMARK"));
        }
    }
}
