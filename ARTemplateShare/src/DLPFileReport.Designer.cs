using System.ComponentModel;
using System.Drawing;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace ARTemplateShare
{
    /// <summary>
    /// Summary description for DLPFileReport.
    /// </summary>
    partial class DLPFileReport : DataDynamics.ActiveReports.ActiveReport
    {
		#region ActiveReport Designer generated code
        private ReportHeader ReportHeader;
        private PageHeader PageHeader;
        private DataDynamics.ActiveReports.Detail Detail;
        private PageFooter PageFooter;
        private ReportFooter ReportFooter;
        private SubReport srptSummary;
        private SubReport srptTopRule;
        private SubReport srptTopSender;
        private TextBox bSummaryEnable;
        private TextBox bTopRuleEnable;
        private TextBox bTopSenderEnable;
        private Label Label22;
        private Line Line10;
        private PageBreak PageBreakDLPFileSummaryEnd;
        private PageBreak PageBreakDLPFileTopRuleEnd;
        private PageBreak PageBreakDLPFileTopSenderEnd;

        public void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DLPFileReport));
            this.Detail = new DataDynamics.ActiveReports.Detail();
            this.ReportHeader = new DataDynamics.ActiveReports.ReportHeader();
            this.srptSummary = new DataDynamics.ActiveReports.SubReport();
            this.srptTopRule = new DataDynamics.ActiveReports.SubReport();
            this.srptTopSender = new DataDynamics.ActiveReports.SubReport();
            this.bSummaryEnable = new DataDynamics.ActiveReports.TextBox();
            this.bTopRuleEnable = new DataDynamics.ActiveReports.TextBox();
            this.bTopSenderEnable = new DataDynamics.ActiveReports.TextBox();
            this.Label22 = new DataDynamics.ActiveReports.Label();
            this.Line10 = new DataDynamics.ActiveReports.Line();
            this.PageBreakDLPFileSummaryEnd = new DataDynamics.ActiveReports.PageBreak();
            this.PageBreakDLPFileTopRuleEnd = new DataDynamics.ActiveReports.PageBreak();
            this.PageBreakDLPFileTopSenderEnd = new DataDynamics.ActiveReports.PageBreak();
            this.ReportFooter = new DataDynamics.ActiveReports.ReportFooter();
            this.PageHeader = new DataDynamics.ActiveReports.PageHeader();
            this.PageFooter = new DataDynamics.ActiveReports.PageFooter();
            this.srptTopTemplate = new DataDynamics.ActiveReports.SubReport();
            this.PageBreakDLPFileTopTemplateEnd = new DataDynamics.ActiveReports.PageBreak();
            this.bTopTemplateEnable = new DataDynamics.ActiveReports.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.bSummaryEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bTopRuleEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bTopSenderEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bTopTemplateEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.ColumnSpacing = 0F;
            this.Detail.Height = 0F;
            this.Detail.Name = "Detail";
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this.srptSummary,
            this.srptTopRule,
            this.srptTopSender,
            this.bSummaryEnable,
            this.bTopRuleEnable,
            this.bTopSenderEnable,
            this.Label22,
            this.Line10,
            this.PageBreakDLPFileSummaryEnd,
            this.PageBreakDLPFileTopRuleEnd,
            this.PageBreakDLPFileTopSenderEnd,
            this.srptTopTemplate,
            this.PageBreakDLPFileTopTemplateEnd,
            this.bTopTemplateEnable});
            this.ReportHeader.Height = 1.227083F;
            this.ReportHeader.Name = "ReportHeader";
            this.ReportHeader.Format += new System.EventHandler(this.ReportHeader_Format);
            // 
            // srptSummary
            // 
            this.srptSummary.CloseBorder = false;
            this.srptSummary.Height = 0.063F;
            this.srptSummary.Left = 0.063F;
            this.srptSummary.Name = "srptSummary";
            this.srptSummary.Report = null;
            this.srptSummary.Top = 0.438F;
            this.srptSummary.Width = 6.375F;
            // 
            // srptTopRule
            // 
            this.srptTopRule.CloseBorder = false;
            this.srptTopRule.Height = 0.063F;
            this.srptTopRule.Left = 0.063F;
            this.srptTopRule.Name = "srptTopRule";
            this.srptTopRule.Report = null;
            this.srptTopRule.Top = 0.625F;
            this.srptTopRule.Width = 6.375F;
            // 
            // srptTopSender
            // 
            this.srptTopSender.CloseBorder = false;
            this.srptTopSender.Height = 0.063F;
            this.srptTopSender.Left = 0.063F;
            this.srptTopSender.Name = "srptTopSender";
            this.srptTopSender.Report = null;
            this.srptTopSender.Top = 0.813F;
            this.srptTopSender.Width = 6.375F;
            // 
            // bSummaryEnable
            // 
            this.bSummaryEnable.Height = 0.2F;
            this.bSummaryEnable.Left = 4.99F;
            this.bSummaryEnable.Name = "bSummaryEnable";
            this.bSummaryEnable.Tag = "GardeVan.Params.DLPFileReportSummaryEnable";
            this.bSummaryEnable.Text = "bSummaryEnable";
            this.bSummaryEnable.Top = 0.063F;
            this.bSummaryEnable.Visible = false;
            this.bSummaryEnable.Width = 0.3125F;
            // 
            // bTopRuleEnable
            // 
            this.bTopRuleEnable.Height = 0.2F;
            this.bTopRuleEnable.Left = 5.354F;
            this.bTopRuleEnable.Name = "bTopRuleEnable";
            this.bTopRuleEnable.Tag = "GardeVan.Params.DLPFileReportTopRuleEnable";
            this.bTopRuleEnable.Text = "bTopRuleEnable";
            this.bTopRuleEnable.Top = 0.063F;
            this.bTopRuleEnable.Visible = false;
            this.bTopRuleEnable.Width = 0.3125F;
            // 
            // bTopSenderEnable
            // 
            this.bTopSenderEnable.Height = 0.2F;
            this.bTopSenderEnable.Left = 5.719F;
            this.bTopSenderEnable.Name = "bTopSenderEnable";
            this.bTopSenderEnable.Tag = "GardeVan.Params.DLPFileReportTopSenderEnable";
            this.bTopSenderEnable.Text = "bTopSenderEnable";
            this.bTopSenderEnable.Top = 0.063F;
            this.bTopSenderEnable.Visible = false;
            this.bTopSenderEnable.Width = 0.3125F;
            // 
            // Label22
            // 
            this.Label22.Height = 0.3125F;
            this.Label22.HyperLink = null;
            this.Label22.Left = 0.125F;
            this.Label22.Name = "Label22";
            this.Label22.Style = "font-size: 16pt; font-weight: bold; ddo-char-set: 1";
            this.Label22.Text = "Data Loss Prevention for File Report";
            this.Label22.Top = 0.063F;
            this.Label22.Width = 4.8125F;
            // 
            // Line10
            // 
            this.Line10.Height = 0F;
            this.Line10.Left = 0.125F;
            this.Line10.LineWeight = 2F;
            this.Line10.Name = "Line10";
            this.Line10.Top = 0.375F;
            this.Line10.Width = 6.375F;
            this.Line10.X1 = 0.125F;
            this.Line10.X2 = 6.5F;
            this.Line10.Y1 = 0.375F;
            this.Line10.Y2 = 0.375F;
            // 
            // PageBreakDLPFileSummaryEnd
            // 
            this.PageBreakDLPFileSummaryEnd.Height = 0.05555556F;
            this.PageBreakDLPFileSummaryEnd.Left = 0F;
            this.PageBreakDLPFileSummaryEnd.Name = "PageBreakDLPFileSummaryEnd";
            this.PageBreakDLPFileSummaryEnd.Size = new System.Drawing.SizeF(6.5F, 0.05555556F);
            this.PageBreakDLPFileSummaryEnd.Top = 0.5625F;
            this.PageBreakDLPFileSummaryEnd.Width = 6.5F;
            // 
            // PageBreakDLPFileTopRuleEnd
            // 
            this.PageBreakDLPFileTopRuleEnd.Height = 0.05555556F;
            this.PageBreakDLPFileTopRuleEnd.Left = 0F;
            this.PageBreakDLPFileTopRuleEnd.Name = "PageBreakDLPFileTopRuleEnd";
            this.PageBreakDLPFileTopRuleEnd.Size = new System.Drawing.SizeF(6.5F, 0.05555556F);
            this.PageBreakDLPFileTopRuleEnd.Top = 0.75F;
            this.PageBreakDLPFileTopRuleEnd.Width = 6.5F;
            // 
            // PageBreakDLPFileTopSenderEnd
            // 
            this.PageBreakDLPFileTopSenderEnd.Height = 0.05555556F;
            this.PageBreakDLPFileTopSenderEnd.Left = 0F;
            this.PageBreakDLPFileTopSenderEnd.Name = "PageBreakDLPFileTopSenderEnd";
            this.PageBreakDLPFileTopSenderEnd.Size = new System.Drawing.SizeF(6.5F, 0.05555556F);
            this.PageBreakDLPFileTopSenderEnd.Top = 0.9375F;
            this.PageBreakDLPFileTopSenderEnd.Width = 6.5F;
            // 
            // ReportFooter
            // 
            this.ReportFooter.Height = 0F;
            this.ReportFooter.Name = "ReportFooter";
            // 
            // PageHeader
            // 
            this.PageHeader.Height = 0F;
            this.PageHeader.Name = "PageHeader";
            // 
            // PageFooter
            // 
            this.PageFooter.Height = 0F;
            this.PageFooter.Name = "PageFooter";
            // 
            // srptTopTemplate
            // 
            this.srptTopTemplate.CloseBorder = false;
            this.srptTopTemplate.Height = 0.063F;
            this.srptTopTemplate.Left = 0.063F;
            this.srptTopTemplate.Name = "srptTopTemplate";
            this.srptTopTemplate.Report = null;
            this.srptTopTemplate.Top = 1.001F;
            this.srptTopTemplate.Width = 6.375F;
            // 
            // PageBreakDLPFileTopTemplateEnd
            // 
            this.PageBreakDLPFileTopTemplateEnd.Height = 0.01F;
            this.PageBreakDLPFileTopTemplateEnd.Left = 0F;
            this.PageBreakDLPFileTopTemplateEnd.Name = "PageBreakDLPFileTopTemplateEnd";
            this.PageBreakDLPFileTopTemplateEnd.Size = new System.Drawing.SizeF(6.5F, 0.01F);
            this.PageBreakDLPFileTopTemplateEnd.Top = 1.135F;
            this.PageBreakDLPFileTopTemplateEnd.Width = 6.5F;
            // 
            // bTopTemplateEnable
            // 
            this.bTopTemplateEnable.Height = 0.2F;
            this.bTopTemplateEnable.Left = 6.125F;
            this.bTopTemplateEnable.Name = "bTopTemplateEnable";
            this.bTopTemplateEnable.Tag = "GardeVan.Params.DLPFileReportTopTemplateEnable";
            this.bTopTemplateEnable.Text = "bTopTemplateEnable";
            this.bTopTemplateEnable.Top = 0.06299999F;
            this.bTopTemplateEnable.Visible = false;
            this.bTopTemplateEnable.Width = 0.3125F;
            // 
            // DLPFileReport
            // 
            this.MasterReport = false;
            this.PageSettings.PaperHeight = 11F;
            this.PageSettings.PaperWidth = 8.5F;
            this.Sections.Add(this.ReportHeader);
            this.Sections.Add(this.PageHeader);
            this.Sections.Add(this.Detail);
            this.Sections.Add(this.PageFooter);
            this.Sections.Add(this.ReportFooter);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule(resources.GetString("$this.StyleSheet"), "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: inherit; font-style: inherit; font-variant: inherit; font-weight: bold; font-size" +
                    ": 16pt; font-size-adjust: inherit; font-stretch: inherit", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-style: italic; font-variant: inherit; font-weight: bold; f" +
                    "ont-size: 14pt; font-size-adjust: inherit; font-stretch: inherit", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: inherit; font-style: inherit; font-variant: inherit; font-weight: bold; font-si" +
                    "ze: 13pt; font-size-adjust: inherit; font-stretch: inherit", "Heading3", "Normal"));
            this.ReportStart += new System.EventHandler(this.DLPFileReport_ReportStart);
            ((System.ComponentModel.ISupportInitialize)(this.bSummaryEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bTopRuleEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bTopSenderEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bTopTemplateEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
		#endregion
        private SubReport srptTopTemplate;
        private PageBreak PageBreakDLPFileTopTemplateEnd;
        private TextBox bTopTemplateEnable;
        private void ReportHeader_Format(object sender, System.EventArgs eArgs)
        {
            ReportHeader.AddBookmark(m_ResourceMgr.GetString("IDS_DLP_FILE_REPORT_BOOKMARK"));
        }
    }
}
