/*
 * Lays out a report whose header holds three subreports, each followed by a page break. The
 * constructor builds the layout through InitializeComponent, then gives each subreport slot its
 * own report instance. When the report starts, three hidden text boxes decide which sections
 * appear. The header adds a bookmark whose title comes from embedded resources.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Drawing;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace ARTemplateShare
{
    public class UFIMReport : ActiveReport
    {
        /// <summary>
        /// Read only by ReportHeader_Format, to get the bookmark title.
        /// </summary>
        private ResourceManager m_ResourceMgr = new ResourceManager("rptIMSReportTemplate.rptIMSReportTemplate", Assembly.GetExecutingAssembly());

        #region ActiveReports Designer generated code

        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.SubReport srptSummary;
		private DataDynamics.ActiveReports.SubReport srptTopMaliciousURL;
		private DataDynamics.ActiveReports.SubReport srptTopSender;
		private DataDynamics.ActiveReports.TextBox bSummaryEnable;
		private DataDynamics.ActiveReports.TextBox bTopMaliciousURLEnable;
		private DataDynamics.ActiveReports.TextBox bTopSenderEnable;
		private DataDynamics.ActiveReports.Label Label22;
		private DataDynamics.ActiveReports.Line Line10;
		private DataDynamics.ActiveReports.PageBreak PageBreakUFIMSummaryEnd;
		private DataDynamics.ActiveReports.PageBreak PageBreakUFIMTopMaliciousURLEnd;
		private DataDynamics.ActiveReports.PageBreak PageBreakUFIMTopSenderEnd;
		private DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.Detail Detail;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

        public UFIMReport()
        {
            // Must run first: it creates the subreport controls, with Report set to null, which
            // the next lines fill.
            InitializeComponent();
			//{{ sub-report in section sub-reports Init
			this.srptSummary.Report = new UFIMReportSummary();
			this.srptTopMaliciousURL.Report = new UFIMReportTopMaliciousURL();
			this.srptTopSender.Report = new UFIMReportTopSender();
			//}} end of sub-report in section sub-reports Init
		}

		private void UFIMReport_ReportStart(object sender, System.EventArgs eArgs)
		{
			// The match is exact and case-sensitive, so any other text, such as the default
			// control name, leaves the section shown. Turning off the page break too means a
			// hidden section leaves no break behind.
			if (bSummaryEnable.Text == "FALSE")
			{
				this.srptSummary.Visible = false;
                this.PageBreakUFIMSummaryEnd.Enabled = false;
			}
			if (bTopMaliciousURLEnable.Text == "FALSE")
			{
				this.srptTopMaliciousURL.Visible = false;
                this.PageBreakUFIMTopMaliciousURLEnd.Enabled = false;
			}
			if (bTopSenderEnable.Text == "FALSE")
			{
				this.srptTopSender.Visible = false;
				this.PageBreakUFIMTopSenderEnd.Enabled = false;
			}

		}

        private void ReportHeader_Format(object sender, System.EventArgs eArgs)
        {
            // The bookmark title is looked up by key each time the header formats.
            this.ReportHeader.AddBookmark(m_ResourceMgr.GetString("IDS_UF_IM_REPORT_BOOKMARK"));
        }

        #region ActiveReport Designer generated code

        /// <summary>
        /// The ReportStart and Format handlers are attached here, so they run only if this method
        /// has been called.
        /// </summary>
        public void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UFIMReport));
            this.Detail = new DataDynamics.ActiveReports.Detail();
			this.ReportHeader = new DataDynamics.ActiveReports.ReportHeader();
			this.srptSummary = new DataDynamics.ActiveReports.SubReport();
			this.srptTopMaliciousURL = new DataDynamics.ActiveReports.SubReport();
			this.srptTopSender = new DataDynamics.ActiveReports.SubReport();
			this.bSummaryEnable = new DataDynamics.ActiveReports.TextBox();
			this.bTopMaliciousURLEnable = new DataDynamics.ActiveReports.TextBox();
			this.bTopSenderEnable = new DataDynamics.ActiveReports.TextBox();
			this.Label22 = new DataDynamics.ActiveReports.Label();
			this.Line10 = new DataDynamics.ActiveReports.Line();
			this.PageBreakUFIMSummaryEnd = new DataDynamics.ActiveReports.PageBreak();
			this.PageBreakUFIMTopMaliciousURLEnd = new DataDynamics.ActiveReports.PageBreak();
			this.PageBreakUFIMTopSenderEnd = new DataDynamics.ActiveReports.PageBreak();
			this.ReportFooter = new DataDynamics.ActiveReports.ReportFooter();
			this.PageHeader = new DataDynamics.ActiveReports.PageHeader();
			this.PageFooter = new DataDynamics.ActiveReports.PageFooter();
			((System.ComponentModel.ISupportInitialize)(this.bSummaryEnable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bTopMaliciousURLEnable)).BeginInit();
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
																								this.srptTopMaliciousURL,
																								this.srptTopSender,
																								this.bSummaryEnable,
																								this.bTopMaliciousURLEnable,
																								this.bTopSenderEnable,
																								this.Label22,
																								this.Line10,
																								this.PageBreakUFIMSummaryEnd,
																								this.PageBreakUFIMTopMaliciousURLEnd,
																								this.PageBreakUFIMTopSenderEnd});
			this.ReportHeader.Format += new System.EventHandler(this.ReportHeader_Format);
			this.ReportHeader.Height = 0.9881945F;
			this.ReportHeader.Name = "ReportHeader";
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
			// srptTopMaliciousURL
			// 
			this.srptTopMaliciousURL.CloseBorder = false;
			this.srptTopMaliciousURL.Height = 0.0625F;
			this.srptTopMaliciousURL.Left = 0.0625F;
			this.srptTopMaliciousURL.Name = "srptTopMaliciousURL";
			this.srptTopMaliciousURL.Report = null;
			this.srptTopMaliciousURL.Top = 0.625F;
			this.srptTopMaliciousURL.Width = 6.375F;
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
			this.bSummaryEnable.Left = 5.1875F;
			this.bSummaryEnable.Name = "bSummaryEnable";
			this.bSummaryEnable.Tag = "GardeVan.Params.UFIMReportSummaryEnable";
			this.bSummaryEnable.Text = "bSummaryEnable";
			this.bSummaryEnable.Top = 0.125F;
			this.bSummaryEnable.Visible = false;
			this.bSummaryEnable.Width = 0.3125F;
			// 
			// bTopMaliciousURLEnable
			// 
			this.bTopMaliciousURLEnable.Height = 0.2F;
			this.bTopMaliciousURLEnable.Left = 5.625F;
			this.bTopMaliciousURLEnable.Name = "bTopMaliciousURLEnable";
			this.bTopMaliciousURLEnable.Tag = "GardeVan.Params.UFIMReportTopMaliciousURLEnable";
			this.bTopMaliciousURLEnable.Text = "bTopMaliciousURLEnable";
			this.bTopMaliciousURLEnable.Top = 0.125F;
			this.bTopMaliciousURLEnable.Visible = false;
			this.bTopMaliciousURLEnable.Width = 0.3125F;
			// 
			// bTopSenderEnable
			// 
			this.bTopSenderEnable.Height = 0.2F;
			this.bTopSenderEnable.Left = 6.125F;
			this.bTopSenderEnable.Name = "bTopSenderEnable";
			this.bTopSenderEnable.Tag = "GardeVan.Params.UFIMReportTopSenderEnable";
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
			this.Label22.Text = "Web Reputation for IM Report";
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
			// PageBreakUFIMSummaryEnd
			// 
			this.PageBreakUFIMSummaryEnd.Height = 0.05555556F;
			this.PageBreakUFIMSummaryEnd.Left = 0F;
			this.PageBreakUFIMSummaryEnd.Name = "PageBreakUFIMSummaryEnd";
			this.PageBreakUFIMSummaryEnd.Size = new System.Drawing.SizeF(6.5F, 0.05555556F);
			this.PageBreakUFIMSummaryEnd.Top = 0.5625F;
			this.PageBreakUFIMSummaryEnd.Width = 6.5F;
			// 
			// PageBreakUFIMTopMaliciousURLEnd
			// 
			this.PageBreakUFIMTopMaliciousURLEnd.Height = 0.05555556F;
			this.PageBreakUFIMTopMaliciousURLEnd.Left = 0F;
			this.PageBreakUFIMTopMaliciousURLEnd.Name = "PageBreakUFIMTopMaliciousURLEnd";
			this.PageBreakUFIMTopMaliciousURLEnd.Size = new System.Drawing.SizeF(6.5F, 0.05555556F);
			this.PageBreakUFIMTopMaliciousURLEnd.Top = 0.75F;
			this.PageBreakUFIMTopMaliciousURLEnd.Width = 6.5F;
			// 
			// PageBreakUFIMTopSenderEnd
			// 
			this.PageBreakUFIMTopSenderEnd.Height = 0.05555556F;
			this.PageBreakUFIMTopSenderEnd.Left = 0F;
			this.PageBreakUFIMTopSenderEnd.Name = "PageBreakUFIMTopSenderEnd";
			this.PageBreakUFIMTopSenderEnd.Size = new System.Drawing.SizeF(6.5F, 0.05555556F);
			this.PageBreakUFIMTopSenderEnd.Top = 0.9375F;
			this.PageBreakUFIMTopSenderEnd.Width = 6.5F;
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
			// UFIMReport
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
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: inherit; font-style: inherit; font-variant: inherit; font-weight: bold; fon" +
																"t-size: 16pt; font-size-adjust: inherit; font-stretch: inherit", "Heading1", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-style: italic; font-variant: inherit; font-weight: bol" +
																"d; font-size: 14pt; font-size-adjust: inherit; font-stretch: inherit", "Heading2", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: inherit; font-style: inherit; font-variant: inherit; font-weight: bold; fon" +
																"t-size: 13pt; font-size-adjust: inherit; font-stretch: inherit", "Heading3", "Normal"));
			this.ReportStart += new System.EventHandler(this.UFIMReport_ReportStart);
			((System.ComponentModel.ISupportInitialize)(this.bSummaryEnable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bTopMaliciousURLEnable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bTopSenderEnable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Label22)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        #endregion
    }
}
