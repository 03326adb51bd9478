namespace ARTemplateShare
{
    partial class VirusReport
    {
        private DataDynamics.ActiveReports.SubReport srptSummary;
        private DataDynamics.ActiveReports.SubReport srpTopVirus;
        private DataDynamics.ActiveReports.SubReport srptVirusAction;
        private DataDynamics.ActiveReports.SubReport srptVirusType;
        private DataDynamics.ActiveReports.TextBox bSummaryEnable;
        private DataDynamics.ActiveReports.TextBox bTopEnable;
        private DataDynamics.ActiveReports.TextBox bActionEnable;
        private DataDynamics.ActiveReports.TextBox bTypeEnable;
        private DataDynamics.ActiveReports.Label Label8;
        private DataDynamics.ActiveReports.Line Line4;
        private DataDynamics.ActiveReports.PageBreak PageBreakVSSummaryEnd;
        private DataDynamics.ActiveReports.PageBreak PageBreakVSTopVirusEnd;
        private DataDynamics.ActiveReports.PageBreak PageBreakVSActionEnd;
        private DataDynamics.ActiveReports.PageBreak PageBreakVSTypeEnd;
        private DataDynamics.ActiveReports.PageHeader PageHeader;
        private DataDynamics.ActiveReports.Detail Detail;
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;

        public void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VirusReport));
            this.Detail = new DataDynamics.ActiveReports.Detail();
            this.ReportHeader = new DataDynamics.ActiveReports.ReportHeader();
            this.ReportFooter = new DataDynamics.ActiveReports.ReportFooter();
            this.PageHeader = new DataDynamics.ActiveReports.PageHeader();
            this.PageFooter = new DataDynamics.ActiveReports.PageFooter();
            this.srptSummary = new DataDynamics.ActiveReports.SubReport();
            this.srpTopVirus = new DataDynamics.ActiveReports.SubReport();
            this.srptVirusAction = new DataDynamics.ActiveReports.SubReport();
            this.srptVirusType = new DataDynamics.ActiveReports.SubReport();
            this.bSummaryEnable = new DataDynamics.ActiveReports.TextBox();
            this.bTopEnable = new DataDynamics.ActiveReports.TextBox();
            this.bActionEnable = new DataDynamics.ActiveReports.TextBox();
            this.bTypeEnable = new DataDynamics.ActiveReports.TextBox();
            this.Label8 = new DataDynamics.ActiveReports.Label();
            this.Line4 = new DataDynamics.ActiveReports.Line();
            this.PageBreakVSSummaryEnd = new DataDynamics.ActiveReports.PageBreak();
            this.PageBreakVSTopVirusEnd = new DataDynamics.ActiveReports.PageBreak();
            this.PageBreakVSActionEnd = new DataDynamics.ActiveReports.PageBreak();
            this.PageBreakVSTypeEnd = new DataDynamics.ActiveReports.PageBreak();
            ((System.ComponentModel.ISupportInitialize)(this.bSummaryEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bTopEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bActionEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bTypeEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label8)).BeginInit();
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
            this.srpTopVirus,
            this.srptVirusAction,
            this.srptVirusType,
            this.bSummaryEnable,
            this.bTopEnable,
            this.bActionEnable,
            this.bTypeEnable,
            this.Label8,
            this.Line4,
            this.PageBreakVSSummaryEnd,
            this.PageBreakVSTopVirusEnd,
            this.PageBreakVSActionEnd,
            this.PageBreakVSTypeEnd});
            this.ReportHeader.Height = 1.177083F;
            this.ReportHeader.Name = "ReportHeader";
            this.ReportHeader.Format += new System.EventHandler(this.ReportHeader_Format);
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
            this.srptSummary.Top = 0.4375F;
            this.srptSummary.Width = 6.375F;
            // 
            // srpTopVirus
            // 
            this.srpTopVirus.CloseBorder = false;
            this.srpTopVirus.Height = 0.063F;
            this.srpTopVirus.Left = 0.063F;
            this.srpTopVirus.Name = "srpTopVirus";
            this.srpTopVirus.Report = null;
            this.srpTopVirus.Top = 0.625F;
            this.srpTopVirus.Width = 6.375F;
            // 
            // srptVirusAction
            // 
            this.srptVirusAction.CloseBorder = false;
            this.srptVirusAction.Height = 0.063F;
            this.srptVirusAction.Left = 0.063F;
            this.srptVirusAction.Name = "srptVirusAction";
            this.srptVirusAction.Report = null;
            this.srptVirusAction.Top = 0.8125F;
            this.srptVirusAction.Width = 6.375F;
            // 
            // srptVirusType
            // 
            this.srptVirusType.CloseBorder = false;
            this.srptVirusType.Height = 0.063F;
            this.srptVirusType.Left = 0.063F;
            this.srptVirusType.Name = "srptVirusType";
            this.srptVirusType.Report = null;
            this.srptVirusType.Top = 1.0005F;
            this.srptVirusType.Width = 6.375F;
            // 
            // bSummaryEnable
            // 
            this.bSummaryEnable.Height = 0.2F;
            this.bSummaryEnable.Left = 4.375F;
            this.bSummaryEnable.Name = "bSummaryEnable";
            this.bSummaryEnable.Tag = "GardeVan.Params.VSReportSummaryEnable";
            this.bSummaryEnable.Text = "bSummaryEnable";
            this.bSummaryEnable.Top = 0.0625F;
            this.bSummaryEnable.Visible = false;
            this.bSummaryEnable.Width = 0.3125F;
            // 
            // bTopEnable
            // 
            this.bTopEnable.Height = 0.2F;
            this.bTopEnable.Left = 4.8125F;
            this.bTopEnable.Name = "bTopEnable";
            this.bTopEnable.Tag = "GardeVan.Params.VSReportTopEnable";
            this.bTopEnable.Text = "bTopEnable";
            this.bTopEnable.Top = 0.0625F;
            this.bTopEnable.Visible = false;
            this.bTopEnable.Width = 0.3125F;
            // 
            // bActionEnable
            // 
            this.bActionEnable.Height = 0.2F;
            this.bActionEnable.Left = 5.3125F;
            this.bActionEnable.Name = "bActionEnable";
            this.bActionEnable.Tag = "GardeVan.Params.VSReportActionEnable";
            this.bActionEnable.Text = "bActionEnable";
            this.bActionEnable.Top = 0.0625F;
            this.bActionEnable.Visible = false;
            this.bActionEnable.Width = 0.3125F;
            // 
            // bTypeEnable
            // 
            this.bTypeEnable.Height = 0.2F;
            this.bTypeEnable.Left = 5.8125F;
            this.bTypeEnable.Name = "bTypeEnable";
            this.bTypeEnable.Tag = "GardeVan.Params.VSReportTypeEnable";
            this.bTypeEnable.Text = "bTypeEnable";
            this.bTypeEnable.Top = 0.0625F;
            this.bTypeEnable.Visible = false;
            this.bTypeEnable.Width = 0.3125F;
            // 
            // Label8
            // 
            this.Label8.Height = 0.3125F;
            this.Label8.HyperLink = null;
            this.Label8.Left = 0.125F;
            this.Label8.Name = "Label8";
            this.Label8.Style = "font-size: 16pt; font-weight: bold; ddo-char-set: 1";
            this.Label8.Text = "Virus Scan Report";
            this.Label8.Top = 0.063F;
            this.Label8.Width = 3.5F;
            // 
            // Line4
            // 
            this.Line4.Height = 0F;
            this.Line4.Left = 0.125F;
            this.Line4.LineWeight = 2F;
            this.Line4.Name = "Line4";
            this.Line4.Top = 0.3755F;
            this.Line4.Width = 6.375F;
            this.Line4.X1 = 0.125F;
            this.Line4.X2 = 6.5F;
            this.Line4.Y1 = 0.3755F;
            this.Line4.Y2 = 0.3755F;
            // 
            // PageBreakVSSummaryEnd
            // 
            this.PageBreakVSSummaryEnd.Height = 0.05555556F;
            this.PageBreakVSSummaryEnd.Left = 0F;
            this.PageBreakVSSummaryEnd.Name = "PageBreakVSSummaryEnd";
            this.PageBreakVSSummaryEnd.Size = new System.Drawing.SizeF(6.5F, 0.05555556F);
            this.PageBreakVSSummaryEnd.Top = 0.5625F;
            this.PageBreakVSSummaryEnd.Width = 6.5F;
            // 
            // PageBreakVSTopVirusEnd
            // 
            this.PageBreakVSTopVirusEnd.Height = 0.05555556F;
            this.PageBreakVSTopVirusEnd.Left = 0F;
            this.PageBreakVSTopVirusEnd.Name = "PageBreakVSTopVirusEnd";
            this.PageBreakVSTopVirusEnd.Size = new System.Drawing.SizeF(6.5F, 0.05555556F);
            this.PageBreakVSTopVirusEnd.Top = 0.75F;
            this.PageBreakVSTopVirusEnd.Width = 6.5F;
            // 
            // PageBreakVSActionEnd
            // 
            this.PageBreakVSActionEnd.Height = 0.05555556F;
            this.PageBreakVSActionEnd.Left = 0F;
            this.PageBreakVSActionEnd.Name = "PageBreakVSActionEnd";
            this.PageBreakVSActionEnd.Size = new System.Drawing.SizeF(6.5F, 0.05555556F);
            this.PageBreakVSActionEnd.Top = 0.9375F;
            this.PageBreakVSActionEnd.Width = 6.5F;
            // 
            // PageBreakVSTypeEnd
            // 
            this.PageBreakVSTypeEnd.Height = 0.05555556F;
            this.PageBreakVSTypeEnd.Left = 0F;
            this.PageBreakVSTypeEnd.Name = "PageBreakVSTypeEnd";
            this.PageBreakVSTypeEnd.Size = new System.Drawing.SizeF(6.5F, 0.05555556F);
            this.PageBreakVSTypeEnd.Top = 1.125F;
            this.PageBreakVSTypeEnd.Width = 6.5F;
            // 
            // VirusReport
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
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: inherit; font-style: inherit; font-variant: inherit; font-weight: bol" +
                        "d; font-size: 16pt; font-size-adjust: inherit; font-stretch: inherit", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-style: italic; font-variant: inherit; font-" +
                        "weight: bold; font-size: 14pt; font-size-adjust: inherit; font-stretch: inherit", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: inherit; font-style: inherit; font-variant: inherit; font-weight: bol" +
                        "d; font-size: 13pt; font-size-adjust: inherit; font-stretch: inherit", "Heading3", "Normal"));
            ((System.ComponentModel.ISupportInitialize)(this.bSummaryEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bTopEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bActionEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bTypeEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

            this.ReportStart += new System.EventHandler(this.VirusReport_ReportStart);

        }
    }
}
