/*
 * Hides each of the four section subreports, along with the page break after it, when that
 * section's hidden flag text box reads "FALSE" as the report starts, and adds a resource-based
 * bookmark each time the report header is formatted.
 */
using System;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using System.Resources;
using System.Reflection;

namespace ARTemplateShare
{
    /// <summary>
    /// Summary description for DLPIMReport.
    /// </summary>
    public partial class DLPIMReport : DataDynamics.ActiveReports.ActiveReport
    {
        private ResourceManager m_ResourceMgr = new ResourceManager("rptIMSReportTemplate.rptIMSReportTemplate", Assembly.GetExecutingAssembly());

        private void DLPIMReport_ReportStart(object sender, EventArgs eArgs)
        {
            // The check is exact and case-sensitive, so any other text, such as "false" or an
            // empty box, keeps the section and its break.
            if(bSummaryEnable.Text == "FALSE")
            {
                srptSummary.Visible = false;

                // Disabling the break as well stops a hidden section from still forcing a new
                // page.
                PageBreakDLPIMSummaryEnd.Enabled = false;
            }

            if(bTopRuleEnable.Text == "FALSE")
            {
                srptTopRule.Visible = false;

                PageBreakDLPIMTopRuleEnd.Enabled = false;
            }

            if(bTopSenderEnable.Text == "FALSE")
            {
                srptTopSender.Visible = false;

                PageBreakDLPIMTopSenderEnd.Enabled = false;
            }

            if(bTopTemplateEnable.Text == "FALSE")
            {
                srptTopTemplate.Visible = false;

                PageBreakDLPIMTopTemplateEnd.Enabled = false;
            }

        }

        private void ReportHeader_Format(object sender, System.EventArgs eArgs)
        {
            // The bookmark text is looked up by key for the current UI culture.
            this.ReportHeader.AddBookmark(m_ResourceMgr.GetString( "IDS_DLP_IM_REPORT_BOOKMARK" ));
        }
    }
}
