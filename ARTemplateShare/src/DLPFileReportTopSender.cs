/*
 * Renders a ranked list of senders, each with a violation count and its share of a total, from an
 * XML data source, and shows only the first N counted rows. ReportStart reads N from the header
 * text box into m_nTopN. Each Detail Format call then uses _iRow to advance the rank, shade the
 * row and compute its percentage, and it hides any row past N. The report header adds a nested
 * bookmark built from resource strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Text;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace ARTemplateShare
{
    /// <summary>
    /// Summary description for DLPFileReportTopSender.
    /// </summary>
    public class DLPFileReportTopSender : ActiveReport
    {
        /// <summary>
        /// Holds the rank of the last counted row across Detail_Format calls; nothing in the class
        /// sets it back to zero, it only grows.
        /// </summary>
        private int _iRow = 0;
        /// <summary>
        /// The default of 10 holds only until ReportStart replaces it with the value from the
        /// header.
        /// </summary>
        private int m_nTopN = 10;
        private readonly ResourceManager m_ResourceMgr;

        public DataDynamics.ActiveReports.DataSources.XMLDataSource ds;
        private ReportHeader ReportHeader;
        private Shape Shape1;
        private Label Label1;
        private Label Label2;
        private Label Label3;
        private Label Label4;
        private Line Line1;
        private TextBox nTopN;
        private Label Label5;
        private PageHeader PageHeader;
        private Detail Detail;
        private Label lblRanking;
        private TextBox txtSender;
        private TextBox txtViolation;
        private TextBox txtPercentage;
        private TextBox txtTotal;
        private PageFooter PageFooter;
        private ReportFooter ReportFooter;

        public DLPFileReportTopSender()
        {
            // The resource base name is independent of this class name; these strings supply only
            // the bookmark text.
            m_ResourceMgr = new ResourceManager("rptIMSReportTemplate.rptIMSReportTemplate", Assembly.GetExecutingAssembly());
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        // functionalities to highlight every other row and mark every 5th row
        private void Detail_Format(object sender, EventArgs eArgs)
        {
            // Rows missing either count are skipped before _iRow advances, so they take no rank
            // and are not hidden.
            if (txtViolation.Value == null || txtTotal.Value == null)
            {
                return;
            }
            _iRow++;
            if (_iRow <= m_nTopN)
            {
                // With this parity, ranks 1 and 3 get LightGray and rank 2 gets Gainsboro, so
                // neighbouring rows always differ.
                if (_iRow % 2 == 0)
                    Detail.BackColor = Color.Gainsboro;
                else
                    Detail.BackColor = Color.LightGray;
                lblRanking.Text = _iRow.ToString(CultureInfo.CurrentCulture);
                // Converted, not cast, so counts that arrive as text are read too.
                int nCount = Convert.ToInt32(txtViolation.Value, CultureInfo.CurrentCulture);
                // The total comes from txtTotal, which is hidden in the layout but still bound to
                // TotalCount.
                int nTotal = Convert.ToInt32(txtTotal.Value, CultureInfo.CurrentCulture);
                // A zero total shows 0 instead of dividing; otherwise 3 violations of 12 gives
                // 0.25.
                if (nTotal == 0)
                    txtPercentage.Value = 0;
                else
                    txtPercentage.Value = ((double)nCount) / nTotal;

            }
            else
            {
                // Rows past the top N still come from the data source and are only hidden.
                Detail.Visible = false;
            }
        }

        // Report starts, obtain TopN parameter
        private void DLPFileReportTopSender_ReportStart(object sender, EventArgs eArgs)
        {
            // nTopN.Text must hold a whole number by ReportStart, or Convert.ToInt32 throws;
            // Detail_Format relies on m_nTopN being set here.
            m_nTopN = Convert.ToInt32(nTopN.Text);
        }

        // used to create bookmarks
        private void ReportHeader_Format(object sender, EventArgs eArgs)
        {
            string strBookmark = m_ResourceMgr.GetString("IDS_DLP_FILE_REPORT_BOOKMARK");
            // The backslash places the top-sender bookmark under the DLP file report bookmark.
            strBookmark += @"\" + m_ResourceMgr.GetString("IDS_DLP_FILE_REPORT_TOP_SENDER_BOOKMARK");

            // The header formats once per report, so normally one bookmark entry is added.
            ReportHeader.AddBookmark(strBookmark);
        }

        #region ActiveReports Designer generated code
        /// <summary>
        /// txtPercentage has no DataField, so only Detail_Format fills it. The three event handlers
        /// are attached only after every EndInit call.
        /// </summary>
        public void InitializeComponent()
        {
            DataDynamics.ActiveReports.DataSources.XMLDataSource xmlDataSource = new DataDynamics.ActiveReports.DataSources.XMLDataSource();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DLPFileReportTopSender));
            this.Detail = new Detail();
            this.ReportHeader = new ReportHeader();
            this.ReportFooter = new ReportFooter();
            this.PageHeader = new PageHeader();
            this.PageFooter = new PageFooter();
            this.Shape1 = new Shape();
            this.Label1 = new Label();
            this.Label2 = new Label();
            this.Label3 = new Label();
            this.Label4 = new Label();
            this.Line1 = new Line();
            this.nTopN = new TextBox();
            this.Label5 = new Label();
            this.lblRanking = new Label();
            this.txtSender = new TextBox();
            this.txtViolation = new TextBox();
            this.txtPercentage = new TextBox();
            this.txtTotal = new TextBox();
            ((ISupportInitialize)(this.Label1)).BeginInit();
            ((ISupportInitialize)(this.Label2)).BeginInit();
            ((ISupportInitialize)(this.Label3)).BeginInit();
            ((ISupportInitialize)(this.Label4)).BeginInit();
            ((ISupportInitialize)(this.nTopN)).BeginInit();
            ((ISupportInitialize)(this.Label5)).BeginInit();
            ((ISupportInitialize)(this.lblRanking)).BeginInit();
            ((ISupportInitialize)(this.txtSender)).BeginInit();
            ((ISupportInitialize)(this.txtViolation)).BeginInit();
            ((ISupportInitialize)(this.txtPercentage)).BeginInit();
            ((ISupportInitialize)(this.txtTotal)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            //
            // Detail
            //
            this.Detail.ColumnSpacing = 0F;
            this.Detail.Controls.AddRange(new ARControl[] {
                this.lblRanking,
                this.txtSender,
                this.txtViolation,
                this.txtPercentage,
                this.txtTotal});
            this.Detail.Height = 0.2194444F;
            this.Detail.Name = "Detail";
            //
            // ReportHeader
            //
            this.ReportHeader.Controls.AddRange(new ARControl[] {
                this.Shape1,
                this.Label1,
                this.Label2,
                this.Label3,
                this.Label4,
                this.Line1,
                this.nTopN,
                this.Label5});
            this.ReportHeader.Height = 0.7694445F;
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
            // Shape1
            //
            this.Shape1.BackColor = Color.FromArgb(220, 220, 220);
            this.Shape1.Height = 0.313F;
            this.Shape1.Left = 0.0625F;
            this.Shape1.Name = "Shape1";
            this.Shape1.RoundingRadius = 9.999999F;
            this.Shape1.Top = 0.0625F;
            this.Shape1.Width = 6.31F;
            //
            // Label1
            //
            this.Label1.Height = 0.2F;
            this.Label1.HyperLink = null;
            this.Label1.Left = 0.125F;
            this.Label1.Name = "Label1";
            this.Label1.Style = "font-size: 12pt; ddo-char-set: 1";
            this.Label1.Text = "Top";
            this.Label1.Top = 0.125F;
            this.Label1.Width = 2.875F;
            //
            // Label2
            //
            this.Label2.Height = 0.2F;
            this.Label2.HyperLink = null;
            this.Label2.Left = 0.375F;
            this.Label2.Name = "Label2";
            this.Label2.Style = "";
            this.Label2.Text = "User";
            this.Label2.Top = 0.438F;
            this.Label2.Width = 1F;
            //
            // Label3
            //
            this.Label3.Height = 0.2F;
            this.Label3.HyperLink = null;
            this.Label3.Left = 2.375F;
            this.Label3.Name = "Label3";
            this.Label3.Style = "";
            this.Label3.Text = "Total";
            this.Label3.Top = 0.4375F;
            this.Label3.Width = 1F;
            //
            // Label4
            //
            this.Label4.Height = 0.2F;
            this.Label4.HyperLink = null;
            this.Label4.Left = 4.4375F;
            this.Label4.Name = "Label4";
            this.Label4.Style = "";
            this.Label4.Text = "Percentage";
            this.Label4.Top = 0.4375F;
            this.Label4.Width = 1F;
            //
            // Line1
            //
            this.Line1.Height = 0F;
            this.Line1.Left = 0.0625F;
            this.Line1.LineWeight = 1F;
            this.Line1.Name = "Line1";
            this.Line1.Top = 0.6875F;
            this.Line1.Width = 6.31F;
            this.Line1.X1 = 0.0625F;
            this.Line1.X2 = 6.3725F;
            this.Line1.Y1 = 0.6875F;
            this.Line1.Y2 = 0.6875F;
            //
            // nTopN
            //
            this.nTopN.Height = 0.2F;
            this.nTopN.Left = 0.5625F;
            this.nTopN.Name = "nTopN";
            this.nTopN.Style = "font-size: 12pt";
            this.nTopN.Tag = "GardeVan.Params.DLPFileReportSenderTopN";
            this.nTopN.Text = "nTopN";
            this.nTopN.Top = 0.125F;
            this.nTopN.Width = 0.375F;
            //
            // Label5
            //
            this.Label5.Height = 0.2F;
            this.Label5.HyperLink = null;
            this.Label5.Left = 1F;
            this.Label5.Name = "Label5";
            this.Label5.Style = "font-size: 12pt";
            this.Label5.Text = "Rule Violators";
            this.Label5.Top = 0.125F;
            this.Label5.Width = 1.3125F;
            //
            // lblRanking
            //
            this.lblRanking.Height = 0.2F;
            this.lblRanking.HyperLink = null;
            this.lblRanking.Left = 0.063F;
            this.lblRanking.Name = "lblRanking";
            this.lblRanking.Style = "";
            this.lblRanking.Text = "lblRanking";
            this.lblRanking.Top = 0F;
            this.lblRanking.Width = 0.3125F;
            //
            // txtSender
            //
            this.txtSender.DataField = "Sender";
            this.txtSender.Height = 0.2F;
            this.txtSender.Left = 0.375F;
            this.txtSender.Name = "txtSender";
            this.txtSender.Text = "txtSender";
            this.txtSender.Top = 0F;
            this.txtSender.Width = 1.875F;
            //
            // txtViolation
            //
            this.txtViolation.DataField = "SumViolations";
            this.txtViolation.Height = 0.2F;
            this.txtViolation.Left = 2.375F;
            this.txtViolation.Name = "txtViolation";
            this.txtViolation.OutputFormat = resources.GetString("txtViolation.OutputFormat");
            this.txtViolation.Text = "txtViolation";
            this.txtViolation.Top = 0F;
            this.txtViolation.Width = 1.6875F;
            //
            // txtPercentage
            //
            this.txtPercentage.Height = 0.2F;
            this.txtPercentage.Left = 4.438F;
            this.txtPercentage.Name = "txtPercentage";
            this.txtPercentage.OutputFormat = resources.GetString("txtPercentage.OutputFormat");
            this.txtPercentage.Text = "txtPercentage";
            this.txtPercentage.Top = 0F;
            this.txtPercentage.Width = 1.1245F;
            //
            // txtTotal
            //
            this.txtTotal.DataField = "TotalCount";
            this.txtTotal.Height = 0.2F;
            this.txtTotal.Left = 5.6875F;
            this.txtTotal.Name = "txtTotal";
            this.txtTotal.Text = "txtTotal";
            this.txtTotal.Top = 0F;
            this.txtTotal.Visible = false;
            this.txtTotal.Width = 0.6875F;
            //
            // DLPFileReportTopSender
            //
            this.MasterReport = false;
            this.DataMember = "DLPFileTopSender";
            xmlDataSource.FileURL = "C:\\starteam\\titan\\src\\system\\report\\rptIMSReportTemplate\\DataSource.xml";
            xmlDataSource.RecordsetPattern = "//GardeVan/DLPFileTopSender";
            this.DataSource = xmlDataSource;
            this.PageSettings.PaperHeight = 11F;
            this.PageSettings.PaperWidth = 8.5F;
            this.Sections.Add(this.ReportHeader);
            this.Sections.Add(this.PageHeader);
            this.Sections.Add(this.Detail);
            this.Sections.Add(this.PageFooter);
            this.Sections.Add(this.ReportFooter);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule(resources.GetString("$this.StyleSheet"), "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: inherit; font-style: inherit; font-variant: inherit; font-weight: bold; font-size: 16pt; font-size-adjust: inherit; font-stretch: inherit", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-style: italic; font-variant: inherit; font-weight: bold; font-size: 14pt; font-size-adjust: inherit; font-stretch: inherit", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: inherit; font-style: inherit; font-variant: inherit; font-weight: bold; font-size: 13pt; font-size-adjust: inherit; font-stretch: inherit", "Heading3", "Normal"));
            this.UserData = "1";
            ((ISupportInitialize)(this.Label1)).EndInit();
            ((ISupportInitialize)(this.Label2)).EndInit();
            ((ISupportInitialize)(this.Label3)).EndInit();
            ((ISupportInitialize)(this.Label4)).EndInit();
            ((ISupportInitialize)(this.nTopN)).EndInit();
            ((ISupportInitialize)(this.Label5)).EndInit();
            ((ISupportInitialize)(this.lblRanking)).EndInit();
            ((ISupportInitialize)(this.txtSender)).EndInit();
            ((ISupportInitialize)(this.txtViolation)).EndInit();
            ((ISupportInitialize)(this.txtPercentage)).EndInit();
            ((ISupportInitialize)(this.txtTotal)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
            this.ds = (DataDynamics.ActiveReports.DataSources.XMLDataSource)this.DataSource;
            this.Detail.Format += new EventHandler(this.Detail_Format);
            this.ReportStart += new EventHandler(this.DLPFileReportTopSender_ReportStart);
            this.ReportHeader.Format += new EventHandler(this.ReportHeader_Format);
        }
        #endregion
    }
}
