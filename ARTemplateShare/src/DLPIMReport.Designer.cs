namespace ARTemplateShare
{
	/// <summary>
	/// Summary description for DLPIMReport.
	/// </summary>
	partial class DLPIMReport : DataDynamics.ActiveReports.ActiveReport
	{
		public DLPIMReport()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            srptSummary.Report = new ARTemplateShare.DLPIMReportSummary();
            srptTopRule.Report = new ARTemplateShare.DLPIMReportTopRule();
            srptTopSender.Report = new ARTemplateShare.DLPIMReportTopSender();
            srptTopTemplate.Report = new ARTemplateShare.DLPIMReportTopTemplate();
		}

        #region ActiveReports Designer generated code
        private DataDynamics.ActiveReports.ReportHeader ReportHeader = null;
        private DataDynamics.ActiveReports.Detail Detail = null;
        private DataDynamics.ActiveReports.PageFooter PageFooter = null;
        #endregion

        #region ActiveReports Designer generated code

        private DataDynamics.ActiveReports.SubReport srptSummary;
        private DataDynamics.ActiveReports.SubReport srptTopRule;
        private DataDynamics.ActiveReports.SubReport srptTopSender;
        private DataDynamics.ActiveReports.TextBox bSummaryEnable;
        private DataDynamics.ActiveReports.TextBox bTopRuleEnable;
        private DataDynamics.ActiveReports.TextBox bTopSenderEnable;
        private DataDynamics.ActiveReports.Label Label22;
        private DataDynamics.ActiveReports.Line Line10;
        private DataDynamics.ActiveReports.PageBreak PageBreakDLPIMSummaryEnd;
        private DataDynamics.ActiveReports.PageBreak PageBreakDLPIMTopRuleEnd;
        private DataDynamics.ActiveReports.PageBreak PageBreakDLPIMTopSenderEnd;
        private DataDynamics.ActiveReports.PageHeader PageHeader;
        private DataDynamics.ActiveReports.SubReport srptTopTemplate;
        private DataDynamics.ActiveReports.PageBreak PageBreakDLPIMTopTemplateEnd;
        private DataDynamics.ActiveReports.TextBox bTopTemplateEnable;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;
        public void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DLPIMReport));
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
            this.PageBreakDLPIMSummaryEnd = new DataDynamics.ActiveReports.PageBreak();
            this.PageBreakDLPIMTopRuleEnd = new DataDynamics.ActiveReports.PageBreak();
            this.PageBreakDLPIMTopSenderEnd = new DataDynamics.ActiveReports.PageBreak();
            this.ReportFooter = new DataDynamics.ActiveReports.ReportFooter();
            this.PageHeader = new DataDynamics.ActiveReports.PageHeader();
            this.PageFooter = new DataDynamics.ActiveReports.PageFooter();
            this.srptTopTemplate = new DataDynamics.ActiveReports.SubReport();
            this.PageBreakDLPIMTopTemplateEnd = new DataDynamics.ActiveReports.PageBreak();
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
            this.PageBreakDLPIMSummaryEnd,
            this.PageBreakDLPIMTopRuleEnd,
            this.PageBreakDLPIMTopSenderEnd,
            this.srptTopTemplate,
            this.PageBreakDLPIMTopTemplateEnd,
            this.bTopTemplateEnable});
            this.ReportHeader.Height = 1.196528F;
            this.ReportHeader.Name = "ReportHeader";
            this.ReportHeader.Format += new System.EventHandler(this.ReportHeader_Format);
            // 
            // srptSummary
            // 
            this.srptSummary.CloseBorder = false;
            this.srptSummary.Height = 0.0625F;
            this.srptSummary.Left = 0.0625F;
            this.srptSummary.Name = "srptSummary";
            this.srptSummary.Report = null;
            this.srptSummary.Top = 0.4375F;
            this.srptSummary.Width = 6.375F;
            // 
            // srptTopRule
            // 
            this.srptTopRule.CloseBorder = false;
            this.srptTopRule.Height = 0.0625F;
            this.srptTopRule.Left = 0.0625F;
            this.srptTopRule.Name = "srptTopRule";
            this.srptTopRule.Report = null;
            this.srptTopRule.Top = 0.625F;
            this.srptTopRule.Width = 6.375F;
            // 
            // srptTopSender
            // 
            this.srptTopSender.CloseBorder = false;
            this.srptTopSender.Height = 0.0625F;
            this.srptTopSender.Left = 0.0625F;
            this.srptTopSender.Name = "srptTopSender";
            this.srptTopSender.Report = null;
            this.srptTopSender.Top = 0.8125F;
            this.srptTopSender.Width = 6.375F;
            // 
            // bSummaryEnable
            // 
            this.bSummaryEnable.Height = 0.2F;
            this.bSummaryEnable.Left = 5.062F;
            this.bSummaryEnable.Name = "bSummaryEnable";
            this.bSummaryEnable.Tag = "GardeVan.Params.DLPIMReportSummaryEnable";
            this.bSummaryEnable.Text = "bSummaryEnable";
            this.bSummaryEnable.Top = 0.125F;
            this.bSummaryEnable.Visible = false;
            this.bSummaryEnable.Width = 0.3125F;
            // 
            // bTopRuleEnable
            // 
            this.bTopRuleEnable.Height = 0.2F;
            this.bTopRuleEnable.Left = 5.375F;
            this.bTopRuleEnable.Name = "bTopRuleEnable";
            this.bTopRuleEnable.Tag = "GardeVan.Params.DLPIMReportTopRuleEnable";
            this.bTopRuleEnable.Text = "bTopRuleEnable";
            this.bTopRuleEnable.Top = 0.125F;
            this.bTopRuleEnable.Visible = false;
            this.bTopRuleEnable.Width = 0.3125F;
            // 
            // bTopSenderEnable
            // 
            this.bTopSenderEnable.Height = 0.2F;
            this.bTopSenderEnable.Left = 5.74F;
            this.bTopSenderEnable.Name = "bTopSenderEnable";
            this.bTopSenderEnable.Tag = "GardeVan.Params.DLPIMReportTopSenderEnable";
            this.bTopSenderEnable.Text = "bTopSenderEnable";
            this.bTopSenderEnable.Top = 0.125F;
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
            this.Label22.Text = "Data Loss Prevention for IM Report";
            this.Label22.Top = 0.063F;
            this.Label22.Width = 4.9375F;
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
            // PageBreakDLPIMSummaryEnd
            // 
            this.PageBreakDLPIMSummaryEnd.Height = 0.05555556F;
            this.PageBreakDLPIMSummaryEnd.Left = 0F;
            this.PageBreakDLPIMSummaryEnd.Name = "PageBreakDLPIMSummaryEnd";
            this.PageBreakDLPIMSummaryEnd.Size = new System.Drawing.SizeF(6.5F, 0.05555556F);
            this.PageBreakDLPIMSummaryEnd.Top = 0.5625F;
            this.PageBreakDLPIMSummaryEnd.Width = 6.5F;
            // 
            // PageBreakDLPIMTopRuleEnd
            // 
            this.PageBreakDLPIMTopRuleEnd.Height = 0.05555556F;
            this.PageBreakDLPIMTopRuleEnd.Left = 0F;
            this.PageBreakDLPIMTopRuleEnd.Name = "PageBreakDLPIMTopRuleEnd";
            this.PageBreakDLPIMTopRuleEnd.Size = new System.Drawing.SizeF(6.5F, 0.05555556F);
            this.PageBreakDLPIMTopRuleEnd.Top = 0.75F;
            this.PageBreakDLPIMTopRuleEnd.Width = 6.5F;
            // 
            // PageBreakDLPIMTopSenderEnd
            // 
            this.PageBreakDLPIMTopSenderEnd.Height = 0.05555556F;
            this.PageBreakDLPIMTopSenderEnd.Left = 0F;
            this.PageBreakDLPIMTopSenderEnd.Name = "PageBreakDLPIMTopSenderEnd";
            this.PageBreakDLPIMTopSenderEnd.Size = new System.Drawing.SizeF(6.5F, 0.05555556F);
            this.PageBreakDLPIMTopSenderEnd.Top = 0.9375F;
            this.PageBreakDLPIMTopSenderEnd.Width = 6.5F;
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
            this.srptTopTemplate.Height = 0.0625F;
            this.srptTopTemplate.Left = 0.063F;
            this.srptTopTemplate.Name = "srptTopTemplate";
            this.srptTopTemplate.Report = null;
            this.srptTopTemplate.Top = 1.001F;
            this.srptTopTemplate.Width = 6.375F;
            // 
            // PageBreakDLPIMTopTemplateEnd
            // 
            this.PageBreakDLPIMTopTemplateEnd.Height = 0.01F;
            this.PageBreakDLPIMTopTemplateEnd.Left = 0F;
            this.PageBreakDLPIMTopTemplateEnd.Name = "PageBreakDLPIMTopTemplateEnd";
            this.PageBreakDLPIMTopTemplateEnd.Size = new System.Drawing.SizeF(6.5F, 0.01F);
            this.PageBreakDLPIMTopTemplateEnd.Top = 1.135F;
            this.PageBreakDLPIMTopTemplateEnd.Width = 6.5F;
            // 
            // bTopTemplateEnable
            // 
            this.bTopTemplateEnable.Height = 0.2F;
            this.bTopTemplateEnable.Left = 6.125F;
            this.bTopTemplateEnable.Name = "bTopTemplateEnable";
            this.bTopTemplateEnable.Tag = "GardeVan.Params.DLPIMReportTopTemplateEnable";
            this.bTopTemplateEnable.Text = "bTopTemplateEnable";
            this.bTopTemplateEnable.Top = 0.125F;
            this.bTopTemplateEnable.Visible = false;
            this.bTopTemplateEnable.Width = 0.3125F;
            // 
            // DLPIMReport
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
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: inherit; font-style: inherit; font-variant: inherit; font-weig" +
                        "ht: bold; font-size: 16pt; font-size-adjust: inherit; font-stretch: inherit", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-style: italic; font-variant: inherit; fon" +
                        "t-weight: bold; font-size: 14pt; font-size-adjust: inherit; font-stretch: inher" +
                        "it", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: inherit; font-style: inherit; font-variant: inherit; font-weig" +
                        "ht: bold; font-size: 13pt; font-size-adjust: inherit; font-stretch: inherit", "Heading3", "Normal"));
            this.ReportStart += new System.EventHandler(this.DLPIMReport_ReportStart);
            ((System.ComponentModel.ISupportInitialize)(this.bSummaryEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bTopRuleEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bTopSenderEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bTopTemplateEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion
	}
}
