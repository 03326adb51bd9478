/*
 * Builds a File Blocking Report whose report header holds three subreports (summary, top file
 * types and top extensions), each followed by its own page break. The constructor prepares a
 * resource manager, lays out the header through InitializeComponent, then gives each subreport
 * slot a new report instance. At report start, three hidden text boxes decide which sections stay,
 * and formatting the header adds a bookmark taken from the resources.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Resources;
using System.Reflection;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace ARTemplateShare
{
	public class FBReport : ActiveReport
	{
		private System.Resources.ResourceManager m_ResourceMgr;
		public FBReport()
		{
			// ReportHeader_Format reads its bookmark text from this resource base name.
			m_ResourceMgr = new System.Resources.ResourceManager("rptIMSReportTemplate.rptIMSReportTemplate",System.Reflection.Assembly.GetExecutingAssembly());
			InitializeComponent();
			// These assignments must come after InitializeComponent, which sets each subreport's
			// Report to null.
			srptFBSummary.Report = new FBReportSummary();
			srptFBTopType.Report = new FBReportTopFileType();
			srptTopExtension.Report = new FBReportTopExt();
		}

        private void FBReport_ReportStart(object sender, EventArgs eArgs)
        {
			// The test is exact and case-sensitive, so "false" or any other text leaves the
			// section shown. A hidden section also has its page break disabled so that it adds no
			// page break.
			if (this.bSummaryEnable.Text == "FALSE")
			{
                this.srptFBSummary.Visible = false;
				this.PageBreakFBSummaryEnd.Enabled = false;
			}
			if (this.bTopExtEnable.Text == "FALSE")
			{
				this.srptTopExtension.Visible = false;
				this.PageBreakFBTopExtEnd.Enabled = false;
			}
			if (this.bTopTypeEnable.Text == "FALSE")
			{
				this.srptFBTopType.Visible = false;
				this.PageBreakFBTopTypeEnd.Enabled = false;
			}
		}

        private void ReportHeader_Format(object sender, EventArgs eArgs)
        {
	        this.ReportHeader.AddBookmark(m_ResourceMgr.GetString("IDS_FB_REPORT_BOOKMARK"));
        }
        private DataDynamics.ActiveReports.Detail Detail;
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;
        private DataDynamics.ActiveReports.PageHeader PageHeader;
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.SubReport srptFBSummary;
        private DataDynamics.ActiveReports.SubReport srptFBTopType;
        private DataDynamics.ActiveReports.SubReport srptTopExtension;
        private DataDynamics.ActiveReports.TextBox bSummaryEnable;
        private DataDynamics.ActiveReports.TextBox bTopTypeEnable;
        private DataDynamics.ActiveReports.TextBox bTopExtEnable;
        private DataDynamics.ActiveReports.Label Label22;
        private DataDynamics.ActiveReports.Line Line10;
		private DataDynamics.ActiveReports.PageBreak PageBreakFBSummaryEnd;
		private DataDynamics.ActiveReports.PageBreak PageBreakFBTopTypeEnd;
		private DataDynamics.ActiveReports.PageBreak PageBreakFBTopExtEnd;
        public void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FBReport));
            this.Detail = new DataDynamics.ActiveReports.Detail();
            this.ReportHeader = new DataDynamics.ActiveReports.ReportHeader();
            this.ReportFooter = new DataDynamics.ActiveReports.ReportFooter();
            this.PageHeader = new DataDynamics.ActiveReports.PageHeader();
            this.PageFooter = new DataDynamics.ActiveReports.PageFooter();
            this.srptFBSummary = new DataDynamics.ActiveReports.SubReport();
            this.srptFBTopType = new DataDynamics.ActiveReports.SubReport();
            this.srptTopExtension = new DataDynamics.ActiveReports.SubReport();
            this.bSummaryEnable = new DataDynamics.ActiveReports.TextBox();
            this.bTopTypeEnable = new DataDynamics.ActiveReports.TextBox();
            this.bTopExtEnable = new DataDynamics.ActiveReports.TextBox();
            this.Label22 = new DataDynamics.ActiveReports.Label();
            this.Line10 = new DataDynamics.ActiveReports.Line();
            this.PageBreakFBSummaryEnd = new DataDynamics.ActiveReports.PageBreak();
            this.PageBreakFBTopTypeEnd = new DataDynamics.ActiveReports.PageBreak();
            this.PageBreakFBTopExtEnd = new DataDynamics.ActiveReports.PageBreak();
            ((System.ComponentModel.ISupportInitialize)(this.bSummaryEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bTopTypeEnable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bTopExtEnable)).BeginInit();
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
            this.srptFBSummary,
            this.srptFBTopType,
            this.srptTopExtension,
            this.bSummaryEnable,
            this.bTopTypeEnable,
            this.bTopExtEnable,
            this.Label22,
            this.Line10,
			this.PageBreakFBSummaryEnd,
			this.PageBreakFBTopTypeEnd,
			this.PageBreakFBTopExtEnd});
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
            // srptFBSummary
            // 
            this.srptFBSummary.CloseBorder = false;
            this.srptFBSummary.Height = 0.063F;
            this.srptFBSummary.Left = 0.063F;
            this.srptFBSummary.Name = "srptFBSummary";
            this.srptFBSummary.Report = null;
            this.srptFBSummary.Top = 0.438F;
            this.srptFBSummary.Width = 6.375F;
            // 
            // srptFBTopType
            // 
            this.srptFBTopType.CloseBorder = false;
            this.srptFBTopType.Height = 0.063F;
            this.srptFBTopType.Left = 0.063F;
            this.srptFBTopType.Name = "srptFBTopType";
            this.srptFBTopType.Report = null;
            this.srptFBTopType.Top = 0.625F;
            this.srptFBTopType.Width = 6.375F;
            // 
            // srptTopExtension
            // 
            this.srptTopExtension.CloseBorder = false;
            this.srptTopExtension.Height = 0.063F;
            this.srptTopExtension.Left = 0.063F;
            this.srptTopExtension.Name = "srptTopExtension";
            this.srptTopExtension.Report = null;
            this.srptTopExtension.Top = 0.813F;
            this.srptTopExtension.Width = 6.375F;
            // 
            // bSummaryEnable
            // 
            this.bSummaryEnable.Height = 0.2F;
            this.bSummaryEnable.Left = 5F;
            this.bSummaryEnable.Name = "bSummaryEnable";
            this.bSummaryEnable.Tag = "GardeVan.Params.FBReportSummaryEnable";
            this.bSummaryEnable.Text = "bSummaryEnable";
            this.bSummaryEnable.Top = 0.0625F;
            this.bSummaryEnable.Visible = false;
            this.bSummaryEnable.Width = 0.3125F;
            // 
            // bTopTypeEnable
            // 
            this.bTopTypeEnable.Height = 0.2F;
            this.bTopTypeEnable.Left = 5.4375F;
            this.bTopTypeEnable.Name = "bTopTypeEnable";
            this.bTopTypeEnable.Tag = "GardeVan.Params.FBReportTopTypeEnable";
            this.bTopTypeEnable.Text = "bTopTypeEnable";
            this.bTopTypeEnable.Top = 0.0625F;
            this.bTopTypeEnable.Visible = false;
            this.bTopTypeEnable.Width = 0.3125F;
            // 
            // bTopExtEnable
            // 
            this.bTopExtEnable.Height = 0.2F;
            this.bTopExtEnable.Left = 5.9375F;
            this.bTopExtEnable.Name = "bTopExtEnable";
            this.bTopExtEnable.Tag = "GardeVan.Params.FBReportTopExtEnable";
            this.bTopExtEnable.Text = "bTopExtEnable";
            this.bTopExtEnable.Top = 0.0625F;
            this.bTopExtEnable.Visible = false;
            this.bTopExtEnable.Width = 0.3125F;
            // 
            // Label22
            // 
            this.Label22.Height = 0.3125F;
            this.Label22.HyperLink = null;
            this.Label22.Left = 0.125F;
            this.Label22.Name = "Label22";
            this.Label22.Style = "font-size: 16pt; font-weight: bold; ddo-char-set: 1";
            this.Label22.Text = "File Blocking Report";
            this.Label22.Top = 0.063F;
            this.Label22.Width = 3.5F;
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
		    // PageBreakFBSummaryEnd
		    //
		    this.PageBreakFBSummaryEnd.Height = 0.05555556F;
		    this.PageBreakFBSummaryEnd.Left = 0F;
		    this.PageBreakFBSummaryEnd.Name = "PageBreakFBSummaryEnd";
		    this.PageBreakFBSummaryEnd.Size = new System.Drawing.SizeF(6.510417F, 0.05555556F);
		    this.PageBreakFBSummaryEnd.Top = 0.5625F;
		    this.PageBreakFBSummaryEnd.Width = 6.510417F;
		    //
		    // PageBreakFBTopTypeEnd
		    //
		    this.PageBreakFBTopTypeEnd.Height = 0.05555556F;
		    this.PageBreakFBTopTypeEnd.Left = 0F;
		    this.PageBreakFBTopTypeEnd.Name = "PageBreakFBTopTypeEnd";
		    this.PageBreakFBTopTypeEnd.Size = new System.Drawing.SizeF(6.510417F, 0.05555556F);
		    this.PageBreakFBTopTypeEnd.Top = 0.75F;
		    this.PageBreakFBTopTypeEnd.Width = 6.510417F;
		    //
		    // PageBreakFBTopExtEnd
		    //
		    this.PageBreakFBTopExtEnd.Height = 0.05555556F;
		    this.PageBreakFBTopExtEnd.Left = 0F;
		    this.PageBreakFBTopExtEnd.Name = "PageBreakFBTopExtEnd";
		    this.PageBreakFBTopExtEnd.Size = new System.Drawing.SizeF(6.510417F, 0.05555556F);
		    this.PageBreakFBTopExtEnd.Top = 0.9375F;
		    this.PageBreakFBTopExtEnd.Width = 6.510417F;
		    //
            // FBReport
            // 
            this.MasterReport = false;
            this.PageSettings.PaperHeight = 11F;
            this.PageSettings.PaperWidth = 8.5F;
            this.PrintWidth = 6.510417F;
            this.Sections.Add(this.ReportHeader);
            this.Sections.Add(this.PageHeader);
            this.Sections.Add(this.Detail);
            this.Sections.Add(this.PageFooter);
            this.Sections.Add(this.ReportFooter);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule(resources.GetString("$this.StyleSheet"), "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: inherit; font-style: inherit; font-variant: inherit; font-weight: bold; font-size: 16pt; font-size-adjust: inherit; font-stretch: inherit", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-style: italic; font-variant: inherit; font-weight: bold; font-size: 14pt; font-size-adjust: inherit; font-stretch: inherit", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: inherit; font-style: inherit; font-variant: inherit; font-weight: bold; font-size: 13pt; font-size-adjust: inherit; font-stretch: inherit", "Heading3", "Normal"));
            ((System.ComponentModel.ISupportInitialize)(this.bSummaryEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bTopTypeEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bTopExtEnable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ReportStart += new System.EventHandler(FBReport_ReportStart);
            this.ReportHeader.Format += new System.EventHandler(ReportHeader_Format);
        }
    }
}
