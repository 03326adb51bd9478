namespace ARTemplate {
    using System;
    using System.ComponentModel;
    using DataDynamics.ActiveReports;
    using DataDynamics.ActiveReports.Document;
    
    public partial class Main : DataDynamics.ActiveReports.ActiveReport {
        
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        
        private DataDynamics.ActiveReports.Shape Shape3;
        
        private DataDynamics.ActiveReports.Line Line2;
        
        private DataDynamics.ActiveReports.SubReport srptVirusReport;
        
        private DataDynamics.ActiveReports.SubReport srptFileBlockingReport;
        
        private DataDynamics.ActiveReports.SubReport srptCFFileReport;
        
        private DataDynamics.ActiveReports.SubReport srptCFIMReport;
        
        private DataDynamics.ActiveReports.SubReport srptTrafficReport;
        
        private DataDynamics.ActiveReports.TextBox txtName;
        
        private DataDynamics.ActiveReports.TextBox txtDateFrom;
        
        private DataDynamics.ActiveReports.TextBox txtDateTo;
        
        private DataDynamics.ActiveReports.Label Label3;
        
        private DataDynamics.ActiveReports.Label Label4;
        
        private DataDynamics.ActiveReports.Label Label5;
        
        private DataDynamics.ActiveReports.TextBox txtGenerateOn;
        
        private DataDynamics.ActiveReports.Label Label6;
        
        private DataDynamics.ActiveReports.TextBox txtType;
        
        private DataDynamics.ActiveReports.TextBox bVSReportEnable;
        
        private DataDynamics.ActiveReports.TextBox bFBReportEnable;
        
        private DataDynamics.ActiveReports.TextBox bCFFileReportEnable;
        
        private DataDynamics.ActiveReports.TextBox bCFIMReportEnable;
        
        private DataDynamics.ActiveReports.Picture Picture1;
        
        private DataDynamics.ActiveReports.Label Label8;
        
        private DataDynamics.ActiveReports.Line Line1;
        
        private DataDynamics.ActiveReports.Label Label9;
        
        private DataDynamics.ActiveReports.Label Label10;
        
        private DataDynamics.ActiveReports.TextBox bUFIMReportEnable;
        
        private DataDynamics.ActiveReports.SubReport srptUFIMReport;
        
        private DataDynamics.ActiveReports.PageBreak PageBreak1;
        
        private DataDynamics.ActiveReports.PageHeader PageHeader;

        private DataDynamics.ActiveReports.Detail Detail;
        
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        
        private DataDynamics.ActiveReports.SubReport srptUFFileReport;
        
        private DataDynamics.ActiveReports.TextBox bTrafficReportEnable;
        
        private DataDynamics.ActiveReports.TextBox bUFFileReportEnable;
        
        private DataDynamics.ActiveReports.SubReport srptDLPFileReport;
        
        private DataDynamics.ActiveReports.SubReport srptDLPIMReport;
        
        private DataDynamics.ActiveReports.TextBox bDLPFileReportEnable;
        
        private DataDynamics.ActiveReports.TextBox bDLPIMReportEnable;
        
        private DataDynamics.ActiveReports.SubReport rptUnscannableReport;

        private DataDynamics.ActiveReports.TextBox bUnscannableReportEnable;
        
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;
        
        public void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.Detail = new DataDynamics.ActiveReports.Detail();
            this.ReportHeader = new DataDynamics.ActiveReports.ReportHeader();
            this.Shape3 = new DataDynamics.ActiveReports.Shape();
            this.Line2 = new DataDynamics.ActiveReports.Line();
            this.srptVirusReport = new DataDynamics.ActiveReports.SubReport();
            this.srptFileBlockingReport = new DataDynamics.ActiveReports.SubReport();
            this.srptCFFileReport = new DataDynamics.ActiveReports.SubReport();
            this.srptCFIMReport = new DataDynamics.ActiveReports.SubReport();
            this.srptTrafficReport = new DataDynamics.ActiveReports.SubReport();
            this.txtName = new DataDynamics.ActiveReports.TextBox();
            this.txtDateFrom = new DataDynamics.ActiveReports.TextBox();
            this.txtDateTo = new DataDynamics.ActiveReports.TextBox();
            this.Label3 = new DataDynamics.ActiveReports.Label();
            this.Label4 = new DataDynamics.ActiveReports.Label();
            this.Label5 = new DataDynamics.ActiveReports.Label();
            this.txtGenerateOn = new DataDynamics.ActiveReports.TextBox();
            this.Label6 = new DataDynamics.ActiveReports.Label();
            this.txtType = new DataDynamics.ActiveReports.TextBox();
            this.bVSReportEnable = new DataDynamics.ActiveReports.TextBox();
            this.bFBReportEnable = new DataDynamics.ActiveReports.TextBox();
            this.bCFFileReportEnable = new DataDynamics.ActiveReports.TextBox();
            this.bCFIMReportEnable = new DataDynamics.ActiveReports.TextBox();
            this.bTrafficReportEnable = new DataDynamics.ActiveReports.TextBox();
            this.Picture1 = new DataDynamics.ActiveReports.Picture();
            this.Label8 = new DataDynamics.ActiveReports.Label();
            this.Line1 = new DataDynamics.ActiveReports.Line();
            this.Label9 = new DataDynamics.ActiveReports.Label();
            this.Label10 = new DataDynamics.ActiveReports.Label();
            this.bUFIMReportEnable = new DataDynamics.ActiveReports.TextBox();
            this.srptUFIMReport = new DataDynamics.ActiveReports.SubReport();
            this.PageBreak1 = new DataDynamics.ActiveReports.PageBreak();
            this.srptUFFileReport = new DataDynamics.ActiveReports.SubReport();
            this.bUFFileReportEnable = new DataDynamics.ActiveReports.TextBox();
            this.srptDLPFileReport = new DataDynamics.ActiveReports.SubReport();
            this.srptDLPIMReport = new DataDynamics.ActiveReports.SubReport();
            this.bDLPFileReportEnable = new DataDynamics.ActiveReports.TextBox();
            this.bDLPIMReportEnable = new DataDynamics.ActiveReports.TextBox();
            this.rptUnscannableReport = new DataDynamics.ActiveReports.SubReport();
            this.bUnscannableReportEnable = new DataDynamics.ActiveReports.TextBox();
            this.ReportFooter = new DataDynamics.ActiveReports.ReportFooter();
            this.PageHeader = new DataDynamics.ActiveReports.PageHeader();
            this.PageFooter = new DataDynamics.ActiveReports.PageFooter();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDateFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDateTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGenerateOn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bVSReportEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bFBReportEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bCFFileReportEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bCFIMReportEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bTrafficReportEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Picture1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bUFIMReportEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bUFFileReportEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bDLPFileReportEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bDLPIMReportEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bUnscannableReportEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.ColumnSpacing = 0F;
            this.Detail.Height = 3.87F;
            this.Detail.Name = "Detail";
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
                        this.Shape3,
                        this.Line2,
                        this.srptVirusReport,
                        this.srptFileBlockingReport,
                        this.srptCFFileReport,
                        this.srptCFIMReport,
                        this.srptTrafficReport,
                        this.txtName,
                        this.txtDateFrom,
                        this.txtDateTo,
                        this.Label3,
                        this.Label4,
                        this.Label5,
                        this.txtGenerateOn,
                        this.Label6,
                        this.txtType,
                        this.bVSReportEnable,
                        this.bFBReportEnable,
                        this.bCFFileReportEnable,
                        this.bCFIMReportEnable,
                        this.bTrafficReportEnable,
                        this.Picture1,
                        this.Label8,
                        this.Line1,
                        this.Label9,
                        this.Label10,
                        this.bUFIMReportEnable,
                        this.srptUFIMReport,
                        this.PageBreak1,
                        this.srptUFFileReport,
                        this.bUFFileReportEnable,
                        this.srptDLPFileReport,
                        this.srptDLPIMReport,
                        this.bDLPFileReportEnable,
                        this.bDLPIMReportEnable,
                        this.rptUnscannableReport,
                        this.bUnscannableReportEnable});
            this.ReportHeader.Height = 5.198084F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // Shape3
            // 
            this.Shape3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.Solid;
            this.Shape3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.Solid;
            this.Shape3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.Solid;
            this.Shape3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.Solid;
            this.Shape3.Height = 2.300083F;
            this.Shape3.Left = 0.0625F;
            this.Shape3.LineWeight = 2F;
            this.Shape3.Name = "Shape3";
            this.Shape3.RoundingRadius = 9.999999F;
            this.Shape3.Top = 1.322917F;
            this.Shape3.Width = 6.375F;
            // 
            // Line2
            // 
            this.Line2.Height = 0F;
            this.Line2.Left = 0.0625F;
            this.Line2.LineWeight = 2F;
            this.Line2.Name = "Line2";
            this.Line2.Top = 0.875F;
            this.Line2.Width = 6.375F;
            this.Line2.X1 = 0.0625F;
            this.Line2.X2 = 6.4375F;
            this.Line2.Y1 = 0.875F;
            this.Line2.Y2 = 0.875F;
            // 
            // srptVirusReport
            // 
            this.srptVirusReport.CloseBorder = false;
            this.srptVirusReport.Height = 0.0625F;
            this.srptVirusReport.Left = 0F;
            this.srptVirusReport.Name = "srptVirusReport";
            this.srptVirusReport.Report = null;
            this.srptVirusReport.Top = 3.798F;
            this.srptVirusReport.Width = 6.5F;
            // 
            // srptFileBlockingReport
            // 
            this.srptFileBlockingReport.CloseBorder = false;
            this.srptFileBlockingReport.Height = 0.0625F;
            this.srptFileBlockingReport.Left = 0F;
            this.srptFileBlockingReport.Name = "srptFileBlockingReport";
            this.srptFileBlockingReport.Report = null;
            this.srptFileBlockingReport.Top = 3.923F;
            this.srptFileBlockingReport.Width = 6.5F;
            // 
            // srptCFFileReport
            // 
            this.srptCFFileReport.CloseBorder = false;
            this.srptCFFileReport.Height = 0.0625F;
            this.srptCFFileReport.Left = 0F;
            this.srptCFFileReport.Name = "srptCFFileReport";
            this.srptCFFileReport.Report = null;
            this.srptCFFileReport.Top = 4.048F;
            this.srptCFFileReport.Width = 6.5F;
            // 
            // srptCFIMReport
            // 
            this.srptCFIMReport.CloseBorder = false;
            this.srptCFIMReport.Height = 0.0625F;
            this.srptCFIMReport.Left = 0F;
            this.srptCFIMReport.Name = "srptCFIMReport";
            this.srptCFIMReport.Report = null;
            this.srptCFIMReport.Top = 4.152F;
            this.srptCFIMReport.Width = 6.5F;
            // 
            // srptTrafficReport
            // 
            this.srptTrafficReport.CloseBorder = false;
            this.srptTrafficReport.Height = 0.0625F;
            this.srptTrafficReport.Left = 0F;
            this.srptTrafficReport.Name = "srptTrafficReport";
            this.srptTrafficReport.Report = null;
            this.srptTrafficReport.Top = 4.548F;
            this.srptTrafficReport.Width = 6.5F;
            // 
            // txtName
            // 
            this.txtName.Height = 0.25F;
            this.txtName.Left = 0.0625F;
            this.txtName.Name = "txtName";
            this.txtName.Style = "font-size: 16pt; font-weight: bold; ddo-char-set: 1";
            this.txtName.Tag = "GardeVan.Params.Name";
            this.txtName.Text = "txtName";
            this.txtName.Top = 0.5625F;
            this.txtName.Width = 6.375F;
            // 
            // txtDateFrom
            // 
            this.txtDateFrom.Height = 0.2F;
            this.txtDateFrom.Left = 1.3125F;
            this.txtDateFrom.Name = "txtDateFrom";
            this.txtDateFrom.Tag = "GardeVan.Params.DateFrom";
            this.txtDateFrom.Text = "txtDateFrom";
            this.txtDateFrom.Top = 2.0625F;
            this.txtDateFrom.Width = 4.5625F;
            // 
            // txtDateTo
            // 
            this.txtDateTo.Height = 0.2F;
            this.txtDateTo.Left = 1.3125F;
            this.txtDateTo.Name = "txtDateTo";
            this.txtDateTo.Tag = "GardeVan.Params.DateTo";
            this.txtDateTo.Text = "txtDateTo";
            this.txtDateTo.Top = 2.375F;
            this.txtDateTo.Width = 4.5625F;
            // 
            // Label3
            // 
            this.Label3.Height = 0.2F;
            this.Label3.HyperLink = null;
            this.Label3.Left = 0.125F;
            this.Label3.Name = "Label3";
            this.Label3.Style = "";
            this.Label3.Text = "Generated on:";
            this.Label3.Top = 1.75F;
            this.Label3.Width = 1F;
            // 
            // Label4
            // 
            this.Label4.Height = 0.2F;
            this.Label4.HyperLink = null;
            this.Label4.Left = 0.125F;
            this.Label4.Name = "Label4";
            this.Label4.Style = "";
            this.Label4.Text = "Date from:";
            this.Label4.Top = 2.0625F;
            this.Label4.Width = 1F;
            // 
            // Label5
            // 
            this.Label5.Height = 0.2F;
            this.Label5.HyperLink = null;
            this.Label5.Left = 0.125F;
            this.Label5.Name = "Label5";
            this.Label5.Style = "";
            this.Label5.Text = "Date to:";
            this.Label5.Top = 2.375F;
            this.Label5.Width = 1F;
            // 
            // txtGenerateOn
            // 
            this.txtGenerateOn.Height = 0.2F;
            this.txtGenerateOn.Left = 1.3125F;
            this.txtGenerateOn.Name = "txtGenerateOn";
            this.txtGenerateOn.Tag = "GardeVan.Params.GenerateOn";
            this.txtGenerateOn.Text = "txtGenerateOn";
            this.txtGenerateOn.Top = 1.75F;
            this.txtGenerateOn.Width = 4.5625F;
            // 
            // Label6
            // 
            this.Label6.Height = 0.2F;
            this.Label6.HyperLink = null;
            this.Label6.Left = 0.125F;
            this.Label6.Name = "Label6";
            this.Label6.Style = "";
            this.Label6.Text = "Type:";
            this.Label6.Top = 2.6875F;
            this.Label6.Width = 1F;
            // 
            // txtType
            // 
            this.txtType.Height = 0.8525002F;
            this.txtType.Left = 1.312F;
            this.txtType.Name = "txtType";
            this.txtType.Tag = "GardeVan.Params.Type";
            this.txtType.Text = "txtType";
            this.txtType.Top = 2.687F;
            this.txtType.Width = 5F;
            // 
            // bVSReportEnable
            // 
            this.bVSReportEnable.Height = 0.2F;
            this.bVSReportEnable.Left = 5.9375F;
            this.bVSReportEnable.Name = "bVSReportEnable";
            this.bVSReportEnable.Tag = "GardeVan.Params.VSReportEnable";
            this.bVSReportEnable.Text = "bVSReportEnable";
            this.bVSReportEnable.Top = 1.4375F;
            this.bVSReportEnable.Visible = false;
            this.bVSReportEnable.Width = 0.3125F;
            // 
            // bFBReportEnable
            // 
            this.bFBReportEnable.Height = 0.2F;
            this.bFBReportEnable.Left = 5.9375F;
            this.bFBReportEnable.Name = "bFBReportEnable";
            this.bFBReportEnable.Tag = "GardeVan.Params.FBReportEnable";
            this.bFBReportEnable.Text = "bFBReportEnable";
            this.bFBReportEnable.Top = 1.75F;
            this.bFBReportEnable.Visible = false;
            this.bFBReportEnable.Width = 0.3125F;
            // 
            // bCFFileReportEnable
            // 
            this.bCFFileReportEnable.Height = 0.2F;
            this.bCFFileReportEnable.Left = 5.9375F;
            this.bCFFileReportEnable.Name = "bCFFileReportEnable";
            this.bCFFileReportEnable.Tag = "GardeVan.Params.CFFileReportEnable";
            this.bCFFileReportEnable.Text = "bCFFileReportEnable";
            this.bCFFileReportEnable.Top = 2.0625F;
            this.bCFFileReportEnable.Visible = false;
            this.bCFFileReportEnable.Width = 0.3125F;
            // 
            // bCFIMReportEnable
            // 
            this.bCFIMReportEnable.Height = 0.2F;
            this.bCFIMReportEnable.Left = 5.9375F;
            this.bCFIMReportEnable.Name = "bCFIMReportEnable";
            this.bCFIMReportEnable.Tag = "GardeVan.Params.CFIMReportEnable";
            this.bCFIMReportEnable.Text = "bCFIMReportEnable";
            this.bCFIMReportEnable.Top = 2.375F;
            this.bCFIMReportEnable.Visible = false;
            this.bCFIMReportEnable.Width = 0.3125F;
            // 
            // bTrafficReportEnable
            // 
            this.bTrafficReportEnable.Height = 0.2F;
            this.bTrafficReportEnable.Left = 5.937F;
            this.bTrafficReportEnable.Name = "bTrafficReportEnable";
            this.bTrafficReportEnable.Tag = "GardeVan.Params.TrafficReportEnable";
            this.bTrafficReportEnable.Text = "bTrafficReportEnable";
            this.bTrafficReportEnable.Top = 3.34F;
            this.bTrafficReportEnable.Visible = false;
            this.bTrafficReportEnable.Width = 0.3125F;
            // 
            // Picture1
            // 
            this.Picture1.Height = 0.5F;
            this.Picture1.ImageData = ((System.IO.Stream)(resources.GetObject("Picture1.ImageData")));
            this.Picture1.Left = 0F;
            this.Picture1.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.Picture1.Name = "Picture1";
            this.Picture1.SizeMode = DataDynamics.ActiveReports.SizeModes.Stretch;
            this.Picture1.Top = 0.01041651F;
            this.Picture1.Width = 6.5F;
            // 
            // Label8
            // 
            this.Label8.Height = 0.2F;
            this.Label8.HyperLink = null;
            this.Label8.Left = 0.0625F;
            this.Label8.Name = "Label8";
            this.Label8.Style = "font-size: 12pt; ddo-char-set: 1";
            this.Label8.Text = "Report Highlights";
            this.Label8.Top = 1.010417F;
            this.Label8.Width = 6.25F;
            // 
            // Line1
            // 
            this.Line1.Height = 0F;
            this.Line1.Left = 0.125F;
            this.Line1.LineWeight = 1F;
            this.Line1.Name = "Line1";
            this.Line1.Top = 1.635417F;
            this.Line1.Width = 6.25F;
            this.Line1.X1 = 0.125F;
            this.Line1.X2 = 6.375F;
            this.Line1.Y1 = 1.635417F;
            this.Line1.Y2 = 1.635417F;
            // 
            // Label9
            // 
            this.Label9.Height = 0.2F;
            this.Label9.HyperLink = null;
            this.Label9.Left = 0.125F;
            this.Label9.Name = "Label9";
            this.Label9.Style = "";
            this.Label9.Text = "Description";
            this.Label9.Top = 1.385417F;
            this.Label9.Width = 1.0625F;
            // 
            // Label10
            // 
            this.Label10.Height = 0.2F;
            this.Label10.HyperLink = null;
            this.Label10.Left = 1.3125F;
            this.Label10.Name = "Label10";
            this.Label10.Style = "";
            this.Label10.Text = "Information";
            this.Label10.Top = 1.385417F;
            this.Label10.Width = 1.6875F;
            // 
            // bUFIMReportEnable
            // 
            this.bUFIMReportEnable.Height = 0.2F;
            this.bUFIMReportEnable.Left = 5.9375F;
            this.bUFIMReportEnable.Name = "bUFIMReportEnable";
            this.bUFIMReportEnable.Tag = "GardeVan.Params.UFIMReportEnable";
            this.bUFIMReportEnable.Text = "bUFIMReportEnable";
            this.bUFIMReportEnable.Top = 2.6875F;
            this.bUFIMReportEnable.Visible = false;
            this.bUFIMReportEnable.Width = 0.3125F;
            // 
            // srptUFIMReport
            // 
            this.srptUFIMReport.CloseBorder = false;
            this.srptUFIMReport.Height = 0.0625F;
            this.srptUFIMReport.Left = 0F;
            this.srptUFIMReport.Name = "srptUFIMReport";
            this.srptUFIMReport.Report = null;
            this.srptUFIMReport.Top = 4.298F;
            this.srptUFIMReport.Width = 6.5F;
            // 
            // PageBreak1
            // 
            this.PageBreak1.Height = 0.05555556F;
            this.PageBreak1.Left = 0F;
            this.PageBreak1.Name = "PageBreak1";
            this.PageBreak1.Size = new System.Drawing.SizeF(6.5F, 0.05555556F);
            this.PageBreak1.Top = 3.724306F;
            this.PageBreak1.Width = 6.5F;
            // 
            // srptUFFileReport
            // 
            this.srptUFFileReport.CloseBorder = false;
            this.srptUFFileReport.Height = 0.063F;
            this.srptUFFileReport.Left = 0F;
            this.srptUFFileReport.Name = "srptUFFileReport";
            this.srptUFFileReport.Report = null;
            this.srptUFFileReport.ReportName = "";
            this.srptUFFileReport.Top = 4.422F;
            this.srptUFFileReport.Width = 6.5F;
            // 
            // bUFFileReportEnable
            // 
            this.bUFFileReportEnable.Height = 0.2F;
            this.bUFFileReportEnable.Left = 5.937F;
            this.bUFFileReportEnable.Name = "bUFFileReportEnable";
            this.bUFFileReportEnable.Tag = "GardeVan.Params.UFFileReportEnable";
            this.bUFFileReportEnable.Text = "bUFFileReportEnable";
            this.bUFFileReportEnable.Top = 3.01F;
            this.bUFFileReportEnable.Visible = false;
            this.bUFFileReportEnable.Width = 0.3125F;
            // 
            // srptDLPFileReport
            // 
            this.srptDLPFileReport.CloseBorder = false;
            this.srptDLPFileReport.Height = 0.0625F;
            this.srptDLPFileReport.Left = 0F;
            this.srptDLPFileReport.Name = "srptDLPFileReport";
            this.srptDLPFileReport.Report = null;
            this.srptDLPFileReport.Top = 4.67F;
            this.srptDLPFileReport.Width = 6.5F;
            // 
            // srptDLPIMReport
            // 
            this.srptDLPIMReport.CloseBorder = false;
            this.srptDLPIMReport.Height = 0.0625F;
            this.srptDLPIMReport.Left = 0F;
            this.srptDLPIMReport.Name = "srptDLPIMReport";
            this.srptDLPIMReport.Report = null;
            this.srptDLPIMReport.Top = 4.79F;
            this.srptDLPIMReport.Width = 6.5F;
            // 
            // bDLPFileReportEnable
            // 
            this.bDLPFileReportEnable.Height = 0.2F;
            this.bDLPFileReportEnable.Left = 5.937F;
            this.bDLPFileReportEnable.Name = "bDLPFileReportEnable";
            this.bDLPFileReportEnable.Tag = "GardeVan.Params.DLPFileReportEnable";
            this.bDLPFileReportEnable.Text = "bDLPFileReportEnable";
            this.bDLPFileReportEnable.Top = 3.66F;
            this.bDLPFileReportEnable.Visible = false;
            this.bDLPFileReportEnable.Width = 0.3125F;
            // 
            // bDLPIMReportEnable
            // 
            this.bDLPIMReportEnable.Height = 0.2F;
            this.bDLPIMReportEnable.Left = 5.937F;
            this.bDLPIMReportEnable.Name = "bDLPIMReportEnable";
            this.bDLPIMReportEnable.Tag = "GardeVan.Params.DLPIMReportEnable";
            this.bDLPIMReportEnable.Text = "bDLPIMReportEnable";
            this.bDLPIMReportEnable.Top = 3.9225F;
            this.bDLPIMReportEnable.Visible = false;
            this.bDLPIMReportEnable.Width = 0.3125F;
            // 
            // rptUnscannableReport
            // 
            this.rptUnscannableReport.CloseBorder = false;
            this.rptUnscannableReport.Height = 0.1040001F;
            this.rptUnscannableReport.Left = 0F;
            this.rptUnscannableReport.Name = "rptUnscannableReport";
            this.rptUnscannableReport.Report = null;
            this.rptUnscannableReport.ReportName = "";
            this.rptUnscannableReport.Top = 4.925F;
            this.rptUnscannableReport.Width = 6.5F;
            // 
            // bUnscannableReportEnable
            // 
            this.bUnscannableReportEnable.Height = 0.2F;
            this.bUnscannableReportEnable.Left = 5.937F;
            this.bUnscannableReportEnable.Name = "bUnscannableReportEnable";
            this.bUnscannableReportEnable.Tag = "GardeVan.Params.UnscannableReportEnable";
            this.bUnscannableReportEnable.Text = "bUnscannableReportEnable";
            this.bUnscannableReportEnable.Top = 4.222F;
            this.bUnscannableReportEnable.Visible = false;
            this.bUnscannableReportEnable.Width = 0.3125F;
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
            // Main
            // 
            this.MasterReport = false;
            this.PageSettings.PaperHeight = 11F;
            this.PageSettings.PaperWidth = 8.5F;
            this.PrintWidth = 6.53125F;
            this.Sections.Add(this.ReportHeader);
            this.Sections.Add(this.PageHeader);
            this.Sections.Add(this.Detail);
            this.Sections.Add(this.PageFooter);
            this.Sections.Add(this.ReportFooter);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule(resources.GetString("$this.StyleSheet"), "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: inherit; font-style: inherit; font-variant: inherit; font-weight: bold" +
                        "; font-size: 16pt; font-size-adjust: inherit; font-stretch: inherit", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-style: italic; font-variant: inherit; font-weigh" +
                        "t: bold; font-size: 14pt; font-size-adjust: inherit; font-stretch: inherit", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: inherit; font-style: inherit; font-variant: inherit; font-weight: bold" +
                        "; font-size: 13pt; font-size-adjust: inherit; font-stretch: inherit", "Heading3", "Normal"));
            this.ReportStart += new System.EventHandler(this.Main_ReportStart);
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDateFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDateTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGenerateOn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bVSReportEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bFBReportEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bCFFileReportEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bCFIMReportEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bTrafficReportEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Picture1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bUFIMReportEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bUFFileReportEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bDLPFileReportEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bDLPIMReportEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bUnscannableReportEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
    }
}
