using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using DataDynamics.ActiveReports.Chart;

namespace ARTemplateShare
{
    #region CFFileReport
    public partial class CFFileReport : DataDynamics.ActiveReports.ActiveReport
    {
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        private DataDynamics.ActiveReports.SubReport srptSummary;
        private DataDynamics.ActiveReports.SubReport srptTopRule;
        private DataDynamics.ActiveReports.SubReport srptTopSender;
        private DataDynamics.ActiveReports.TextBox bSummaryEnable;
        private DataDynamics.ActiveReports.TextBox bTopRuleEnable;
        private DataDynamics.ActiveReports.TextBox bTopSenderEnable;
        private DataDynamics.ActiveReports.Label Label22;
        private DataDynamics.ActiveReports.Line Line10;
        private DataDynamics.ActiveReports.PageBreak PageBreakCFFileSummaryEnd;
        private DataDynamics.ActiveReports.PageBreak PageBreakCFFileTopRuleEnd;
        private DataDynamics.ActiveReports.PageBreak PageBreakCFFileTopSenderEnd;
        private DataDynamics.ActiveReports.PageHeader PageHeader;
        private DataDynamics.ActiveReports.Detail Detail;
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;

        #region ActiveReport Designer generated code
        public void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CFFileReport));
            this.Detail = new DataDynamics.ActiveReports.Detail();
            this.ReportHeader = new DataDynamics.ActiveReports.ReportHeader();
            this.ReportFooter = new DataDynamics.ActiveReports.ReportFooter();
            this.PageHeader = new DataDynamics.ActiveReports.PageHeader();
            this.PageFooter = new DataDynamics.ActiveReports.PageFooter();
            this.srptSummary = new DataDynamics.ActiveReports.SubReport();
            this.srptTopRule = new DataDynamics.ActiveReports.SubReport();
            this.srptTopSender = new DataDynamics.ActiveReports.SubReport();
            this.bSummaryEnable = new DataDynamics.ActiveReports.TextBox();
            this.bTopRuleEnable = new DataDynamics.ActiveReports.TextBox();
            this.bTopSenderEnable = new DataDynamics.ActiveReports.TextBox();
            this.Label22 = new DataDynamics.ActiveReports.Label();
            this.Line10 = new DataDynamics.ActiveReports.Line();
            this.PageBreakCFFileSummaryEnd = new DataDynamics.ActiveReports.PageBreak();
            this.PageBreakCFFileTopRuleEnd = new DataDynamics.ActiveReports.PageBreak();
            this.PageBreakCFFileTopSenderEnd = new DataDynamics.ActiveReports.PageBreak();
            ((System.ComponentModel.ISupportInitialize)(this.bSummaryEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bTopRuleEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bTopSenderEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label22)).BeginInit();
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
            this.PageBreakCFFileSummaryEnd,
            this.PageBreakCFFileTopRuleEnd,
            this.PageBreakCFFileTopSenderEnd});
            this.ReportHeader.Height = 0.9875F;
            this.ReportHeader.Name = "ReportHeader";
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
            this.bSummaryEnable.Left = 5.125F;
            this.bSummaryEnable.Name = "bSummaryEnable";
            this.bSummaryEnable.Tag = "GardeVan.Params.CFFileReportSummaryEnable";
            this.bSummaryEnable.Text = "bSummaryEnable";
            this.bSummaryEnable.Top = 0.0625F;
            this.bSummaryEnable.Visible = false;
            this.bSummaryEnable.Width = 0.3125F;
            // 
            // bTopRuleEnable
            // 
            this.bTopRuleEnable.Height = 0.2F;
            this.bTopRuleEnable.Left = 5.5625F;
            this.bTopRuleEnable.Name = "bTopRuleEnable";
            this.bTopRuleEnable.Tag = "GardeVan.Params.CFFileReportTopRuleEnable";
            this.bTopRuleEnable.Text = "bTopRuleEnable";
            this.bTopRuleEnable.Top = 0.0625F;
            this.bTopRuleEnable.Visible = false;
            this.bTopRuleEnable.Width = 0.3125F;
            // 
            // bTopSenderEnable
            // 
            this.bTopSenderEnable.Height = 0.2F;
            this.bTopSenderEnable.Left = 6.0625F;
            this.bTopSenderEnable.Name = "bTopSenderEnable";
            this.bTopSenderEnable.Tag = "GardeVan.Params.CFFileReportTopSenderEnable";
            this.bTopSenderEnable.Text = "bTopSenderEnable";
            this.bTopSenderEnable.Top = 0.0625F;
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
            this.Label22.Text = "Content Filtering for File Report";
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
            // PageBreakCFFileSummaryEnd
            // 
            this.PageBreakCFFileSummaryEnd.Height = 0.05555556F;
            this.PageBreakCFFileSummaryEnd.Left = 0F;
            this.PageBreakCFFileSummaryEnd.Name = "PageBreakCFFileSummaryEnd";
            this.PageBreakCFFileSummaryEnd.Size = new System.Drawing.SizeF(6.5F, 0.05555556F);
            this.PageBreakCFFileSummaryEnd.Top = 0.5625F;
            this.PageBreakCFFileSummaryEnd.Width = 6.5F;
            // 
            // PageBreakCFFileTopRuleEnd
            // 
            this.PageBreakCFFileTopRuleEnd.Height = 0.05555556F;
            this.PageBreakCFFileTopRuleEnd.Left = 0F;
            this.PageBreakCFFileTopRuleEnd.Name = "PageBreakCFFileTopRuleEnd";
            this.PageBreakCFFileTopRuleEnd.Size = new System.Drawing.SizeF(6.5F, 0.05555556F);
            this.PageBreakCFFileTopRuleEnd.Top = 0.75F;
            this.PageBreakCFFileTopRuleEnd.Width = 6.5F;
            // 
            // PageBreakCFFileTopSenderEnd
            // 
            this.PageBreakCFFileTopSenderEnd.Height = 0.05555556F;
            this.PageBreakCFFileTopSenderEnd.Left = 0F;
            this.PageBreakCFFileTopSenderEnd.Name = "PageBreakCFFileTopSenderEnd";
            this.PageBreakCFFileTopSenderEnd.Size = new System.Drawing.SizeF(6.5F, 0.05555556F);
            this.PageBreakCFFileTopSenderEnd.Top = 0.9375F;
            this.PageBreakCFFileTopSenderEnd.Width = 6.5F;
            // 
            // CFFileReport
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
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: inherit; font-style: inherit; font-variant: inherit; font-weight: bold; font" +
                        "-size: 16pt; font-size-adjust: inherit; font-stretch: inherit", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-style: italic; font-variant: inherit; font-weight: " +
                        "bold; font-size: 14pt; font-size-adjust: inherit; font-stretch: inherit", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: inherit; font-style: inherit; font-variant: inherit; font-weight: bold; font" +
                        "-size: 13pt; font-size-adjust: inherit; font-stretch: inherit", "Heading3", "Normal"));
            ((System.ComponentModel.ISupportInitialize)(this.bSummaryEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bTopRuleEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bTopSenderEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ReportStart += new System.EventHandler(this.CFFileReport_ReportStart);
            this.ReportHeader.Format += new System.EventHandler(this.ReportHeader_Format);
        }
        #endregion
    }
    #endregion
}
