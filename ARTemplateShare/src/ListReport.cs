using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;
using DataDynamics.ActiveReports;

namespace ARTemplateShare
{
    ///<summary>
    ///A section of the IM report that lists the records of one data table under its title, as
    ///CFFileReportTopRule and DLPFileReportTopSender do. A top list ranks its records, shows each
    ///one's share of the total and hides the records past the top count of its task parameter.
    ///</summary>
    public class ListReport : ActiveReport
    {
        private int m_nTopN = 10;
        private int _iRow = 0;
        private readonly ResourceManager m_ResourceMgr;
        private readonly string[] m_bookmarkIds;
        private readonly ReportHeader ReportHeader = new ReportHeader { Name = "ReportHeader" };
        private readonly Detail Detail = new Detail { Name = "Detail" };
        private readonly TextBox nTopN = new TextBox { Name = "nTopN", Visible = false };
        private readonly Label lblRanking = new Label { Name = "lblRanking" };
        private readonly TextBox txtViolation = new TextBox { Name = "txtViolation", DataField = "SumViolations", OutputFormat = "#,##0" };
        private readonly TextBox txtPercentage = new TextBox { Name = "txtPercentage", OutputFormat = "0.00%" };
        private readonly TextBox txtTotal = new TextBox { Name = "txtTotal", DataField = "TotalCount", Visible = false };

        private ListReport(string dataMember, string title, string[] bookmarkIds)
        {
            m_ResourceMgr = new ResourceManager("rptIMSReportTemplate.rptIMSReportTemplate", Assembly.GetExecutingAssembly());
            m_bookmarkIds = bookmarkIds;
            ReportHeader.Controls.Add(new Label { Name = "lblTitle", Text = title, Style = "font-size: 13pt; font-weight: bold" });
            this.DataMember = dataMember;
            // The records come from the DataSet that GardeVan hands over.
            this.UserData = "1";
            this.Sections.Add(ReportHeader);
            this.Sections.Add(new PageHeader { Name = "PageHeader" });
            this.Sections.Add(Detail);
            this.Sections.Add(new PageFooter { Name = "PageFooter" });
            this.Sections.Add(new ReportFooter { Name = "ReportFooter" });
            this.ReportHeader.Format += new EventHandler(this.ReportHeader_Format);
        }

        /// <summary>A list of the given fields, one row a record.</summary>
        protected ListReport(string dataMember, string title, string[] bookmarkIds, string[] fields)
            : this(dataMember, title, bookmarkIds)
        {
            foreach (string field in fields)
                AddColumn(field, new TextBox { Name = "txt" + field, DataField = field });
        }

        /// <summary>A top list: rank, the named field, its count and its share of the total.</summary>
        protected ListReport(string dataMember, string title, string[] bookmarkIds, string topNParameter, string nameField, string nameLabel)
            : this(dataMember, title, bookmarkIds)
        {
            nTopN.Tag = "GardeVan.Params." + topNParameter;
            ReportHeader.Controls.Add(nTopN);
            AddColumn("Top", lblRanking);
            AddColumn(nameLabel, new TextBox { Name = "txt" + nameField, DataField = nameField });
            AddColumn("Total", txtViolation);
            AddColumn("Percentage", txtPercentage);
            Detail.Controls.Add(txtTotal);
            this.Detail.Format += new EventHandler(this.Detail_Format);
            this.ReportStart += new EventHandler(this.ListReport_ReportStart);
        }

        private void AddColumn(string header, ARControl control)
        {
            ReportHeader.Controls.Add(new Label { Name = "lbl" + control.Name, Text = header });
            Detail.Controls.Add(control);
        }

        private void Detail_Format(object sender, EventArgs eArgs)
        {
            // Records missing a count or total take no rank.
            if (txtViolation.Value == null || txtTotal.Value == null)
                return;
            _iRow++;
            if (_iRow <= m_nTopN)
            {
                Detail.BackColor = (_iRow % 2) == 0 ? Color.Gainsboro : Color.LightGray;
                lblRanking.Text = _iRow.ToString(CultureInfo.CurrentCulture);
                int nTotal = Convert.ToInt32(txtTotal.Value, CultureInfo.CurrentCulture);
                txtPercentage.Value = nTotal == 0 ? 0 : ((double)Convert.ToInt32(txtViolation.Value, CultureInfo.CurrentCulture)) / nTotal;
            }
            else
                Detail.Visible = false;
        }

        private void ListReport_ReportStart(object sender, EventArgs eArgs)
        {
            m_nTopN = Convert.ToInt32(nTopN.Text);
        }

        private void ReportHeader_Format(object sender, EventArgs eArgs)
        {
            // Each bookmark nests under the one before it, parent section first.
            string[] names = Array.ConvertAll(m_bookmarkIds, id => m_ResourceMgr.GetString(id));
            ReportHeader.AddBookmark(string.Join("\\", names));
        }
    }
}
