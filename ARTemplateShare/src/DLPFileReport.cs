/*
 * Builds a report whose header stacks four subreports, each followed by a page break, and hides
 * any section whose flag text box reads "FALSE" at report start. The constructor creates the
 * resource manager the header's bookmark text comes from, lays out the controls, then attaches a
 * new subreport instance to each slot.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Reflection;
using System.Resources;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace ARTemplateShare
{
    /// <summary>
    /// Summary description for DLPFileReport.
    /// </summary>
    public partial class DLPFileReport : ActiveReport
    {
        ResourceManager m_ResourceMgr;

        public DLPFileReport()
        {
            m_ResourceMgr = new ResourceManager("rptIMSReportTemplate.rptIMSReportTemplate", Assembly.GetExecutingAssembly());

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            srptSummary.Report = new DLPFileReportSummary();
            srptTopRule.Report = new DLPFileReportTopRule();
            srptTopSender.Report = new DLPFileReportTopSender();
            srptTopTemplate.Report = new DLPFileReportTopTemplate();
        }

        private void DLPFileReport_ReportStart(object sender, EventArgs eArgs)
        {
            // Only the exact text "FALSE" hides a section; any other value, including the designer
            // default "bSummaryEnable", leaves it shown. The matching page break is disabled too,
            // so no break follows the hidden section.
            if (bSummaryEnable.Text == "FALSE")
            {
                srptSummary.Visible = false;
                PageBreakDLPFileSummaryEnd.Enabled = false;
            }

            if (bTopRuleEnable.Text == "FALSE")
            {
                srptTopRule.Visible = false;
                PageBreakDLPFileTopRuleEnd.Enabled = false;
            }

            if (bTopSenderEnable.Text == "FALSE")
            {
                srptTopSender.Visible = false;
                PageBreakDLPFileTopSenderEnd.Enabled = false;
            }

            if (bTopTemplateEnable.Text == "FALSE")
            {
                srptTopTemplate.Visible = false;
                PageBreakDLPFileTopTemplateEnd.Enabled = false;
            }
        }
    }
}
