// Stand-in for the report engine (DataDynamics.ActiveReports), which is not to be had here.
// A plain replacement: it holds only the members that GardeVan and its templates call. LoadLayout
// reads a plain .rpx, Run walks the records and collects the text of visible controls into the
// Document's pages, and each exporter writes those lines into its file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Xml;

namespace DataDynamics.ActiveReports
{
    public class ActiveReport : ISupportInitialize
    {
        public delegate void FetchEventHandler(object sender, FetchEventArgs eArgs);

        public class FetchEventArgs : EventArgs
        {
            public bool EOF = true;
        }

        public event EventHandler ReportStart;
        public event EventHandler DataInitialize;
        public event FetchEventHandler FetchData;

        public string DataMember { get; set; }
        public object UserData { get; set; }
        public object DataSource { get; set; }
        public SectionCollection Sections { get; } = new SectionCollection();
        public FieldCollection Fields { get; } = new FieldCollection();
        public Document.Document Document { get; private set; }
        public List<DDCssLib.StyleSheetRule> StyleSheet { get; } = new List<DDCssLib.StyleSheetRule>();
        public PageSettings PageSettings { get; } = new PageSettings();
        public bool MasterReport { get; set; }
        public float PrintWidth { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// Layout: a root element with DataMember and UserData attributes, holding
        /// Sections/Section (Type, Name) and in each Control elements (Type, Name, DataField,
        /// Tag, Text, Visible). Type names a control class of this assembly, e.g. TextBox.
        /// </summary>
        public void LoadLayout(XmlReader reader)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(reader);
            reader.Close();
            XmlElement root = doc.DocumentElement;
            DataMember = root.GetAttribute("DataMember");
            if (root.HasAttribute("UserData"))
                UserData = root.GetAttribute("UserData");
            foreach (XmlElement s in root.SelectNodes("Sections/Section"))
            {
                Section section = (Section)Create(s.GetAttribute("Type"), s);
                Sections.Add(section);
                foreach (XmlElement c in s.SelectNodes("Control"))
                {
                    ARControl ctrl = (ARControl)Create(c.GetAttribute("Type"), c);
                    if (c.HasAttribute("DataField")) ctrl.DataField = c.GetAttribute("DataField");
                    if (c.HasAttribute("Tag")) ctrl.Tag = c.GetAttribute("Tag");
                    if (c.HasAttribute("Text")) ctrl.Text = c.GetAttribute("Text");
                    section.Controls.Add(ctrl);
                }
            }
        }

        private static object Create(string type, XmlElement e)
        {
            Type t = typeof(ActiveReport).Assembly.GetType("DataDynamics.ActiveReports." + type, true);
            object o = Activator.CreateInstance(t);
            ((INamed)o).Name = e.GetAttribute("Name");
            ((INamed)o).Visible = e.GetAttribute("Visible") != "false";
            return o;
        }

        /// <summary>
        /// Runs the report: headers once, the detail once per record, footers once. Records come
        /// from the DataSet table named by DataMember, else from FetchData until EOF; with neither,
        /// the detail prints once.
        /// </summary>
        public void Run()
        {
            Document = new Document.Document();
            ReportStart?.Invoke(this, EventArgs.Empty);
            DataInitialize?.Invoke(this, EventArgs.Empty);
            // Page and group headers print once at the start and page and group footers once at
            // the end here, whereas ActiveReports repeats page headers and footers on every page.
            foreach (Section s in Sections)
                if (!(s is Detail || s is ReportFooter || s is PageFooter || s is GroupFooter))
                    Print(s);
            DataSet ds = DataSource as DataSet;
            if (ds != null && !string.IsNullOrEmpty(DataMember) && ds.Tables.Contains(DataMember))
            {
                foreach (DataRow row in ds.Tables[DataMember].Rows)
                {
                    foreach (DataColumn col in row.Table.Columns)
                        Fields[col.ColumnName].Value = row[col];
                    PrintDetails();
                }
            }
            else if (FetchData != null && ds == null)
            {
                FetchEventArgs args = new FetchEventArgs();
                for (FetchData(this, args); !args.EOF; FetchData(this, args = new FetchEventArgs()))
                    PrintDetails();
            }
            else
                PrintDetails();
            foreach (Section s in Sections)
                if (s is ReportFooter || s is PageFooter || s is GroupFooter)
                    Print(s);
        }

        private void PrintDetails()
        {
            foreach (Section s in Sections)
                if (s is Detail)
                    Print(s);
        }

        private void Print(Section section)
        {
            if (!section.Visible)
                return;
            foreach (ARControl c in section.Controls)
            {
                // A DataField starting with "=" is skipped here and the control keeps its text,
                // whereas ActiveReports evaluates it as an expression.
                if (string.IsNullOrEmpty(c.DataField) || c.DataField.StartsWith("=") || !Fields.Contains(c.DataField))
                    continue;
                object value = Fields[c.DataField].Value is DBNull ? null : Fields[c.DataField].Value;
                if (c is TextBox)
                    ((TextBox)c).Value = value;
                else
                    c.Text = Convert.ToString(value);
            }
            section.RaiseFormat();
            section.RaiseBeforePrint();
            Document.Bookmarks.AddRange(section.Bookmarks);
            section.Bookmarks.Clear();
            if (!section.Visible)
                return;
            // Controls print from the top of the section down.
            foreach (ARControl c in section.Controls.OrderBy(x => x.Top))
            {
                if (!c.Visible)
                    continue;
                SubReport sub = c as SubReport;
                if (sub != null)
                {
                    if (sub.Report == null)
                        continue;
                    sub.Report.Run();
                    Document.Bookmarks.AddRange(sub.Report.Document.Bookmarks);
                    foreach (Document.Page p in sub.Report.Document.Pages)
                        Document.CurrentPage.Lines.AddRange(p.Lines);
                }
                else if (c is PageBreak && ((PageBreak)c).Enabled)
                    Document.Pages.Add(new Document.Page());
                else if (!string.IsNullOrEmpty(c.Text))
                    Document.CurrentPage.Lines.Add(c.Text);
            }
        }
    }

    internal interface INamed
    {
        string Name { get; set; }
        bool Visible { get; set; }
    }

    public class SectionCollection : List<Section> { }

    public class PageSettings
    {
        public float PaperHeight { get; set; }
        public float PaperWidth { get; set; }
    }

    public class Field
    {
        public object Value { get; set; }
    }

    public class FieldCollection
    {
        private readonly Dictionary<string, Field> m_fields = new Dictionary<string, Field>();

        public void Add(string name)
        {
            m_fields[name] = new Field();
        }

        public bool Contains(string name)
        {
            return m_fields.ContainsKey(name);
        }

        public Field this[string name]
        {
            get
            {
                if (!m_fields.ContainsKey(name))
                    Add(name);
                return m_fields[name];
            }
        }
    }

    public class Section : INamed
    {
        public event EventHandler Format;
        public event EventHandler BeforePrint;

        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public List<ARControl> Controls { get; } = new List<ARControl>();
        public float Height { get; set; }
        public float ColumnSpacing { get; set; }
        public Color BackColor { get; set; }
        internal readonly List<string> Bookmarks = new List<string>();

        public void AddBookmark(string text) { Bookmarks.Add(text); }

        internal void RaiseFormat() { Format?.Invoke(this, EventArgs.Empty); }
        internal void RaiseBeforePrint() { BeforePrint?.Invoke(this, EventArgs.Empty); }
    }

    public class Detail : Section { }
    public class ReportHeader : Section { }
    public class ReportFooter : Section { }
    public class PageHeader : Section { }
    public class PageFooter : Section { }
    public class GroupHeader : Section { }
    public class GroupFooter : Section { }

    public class ARControl : INamed, ISupportInitialize
    {
        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
        public string DataField { get; set; }
        public virtual string Text { get; set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public SizeF Size { get; set; }
        public string Style { get; set; }
        public Color BackColor { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class Label : ARControl
    {
        public string HyperLink { get; set; }
    }

    public class TextBox : ARControl
    {
        private object m_value;

        public string HyperLink { get; set; }
        public string OutputFormat { get; set; }

        /// <summary>The bound or set value; Text shows it through OutputFormat.</summary>
        public object Value
        {
            get { return m_value; }
            set
            {
                m_value = value;
                IFormattable f = value as IFormattable;
                Text = f != null && !string.IsNullOrEmpty(OutputFormat) ? f.ToString(OutputFormat, null) : Convert.ToString(value);
            }
        }
    }

    public class CheckBox : ARControl { }
    public class Picture : ARControl
    {
        public System.IO.Stream ImageData { get; set; }
        public Color LineColor { get; set; }
        public SizeModes SizeMode { get; set; }
    }

    public enum SizeModes { Clip, Stretch, Zoom }

    public enum BorderLineStyle { None, Solid, Dash, Dot }

    public class Border
    {
        public BorderLineStyle BottomStyle { get; set; }
        public BorderLineStyle LeftStyle { get; set; }
        public BorderLineStyle RightStyle { get; set; }
        public BorderLineStyle TopStyle { get; set; }
    }

    public class Line : ARControl
    {
        public float X1 { get; set; }
        public float X2 { get; set; }
        public float Y1 { get; set; }
        public float Y2 { get; set; }
        public float LineWeight { get; set; }
    }

    public class Shape : ARControl
    {
        public float RoundingRadius { get; set; }
        public float LineWeight { get; set; }
        public Border Border { get; } = new Border();
    }

    public class PageBreak : ARControl
    {
        public bool Enabled { get; set; } = true;
    }

    public class SubReport : ARControl
    {
        public ActiveReport Report { get; set; }
        public bool CloseBorder { get; set; }
        public string ReportName { get; set; }
    }
}

namespace DataDynamics.ActiveReports.Document
{
    public enum RdfFormat { ARNet }

    public class Page
    {
        public List<string> Lines { get; } = new List<string>();
    }

    public class Document
    {
        public List<Page> Pages { get; } = new List<Page> { new Page() };
        public List<string> Bookmarks { get; } = new List<string>();

        internal Page CurrentPage { get { return Pages[Pages.Count - 1]; } }

        /// <summary>
        /// The format is ignored and the pages are written as plain text lines, whereas
        /// ActiveReports saves its RDF document format.
        /// </summary>
        public void Save(string fileName, RdfFormat format)
        {
            Export.TextFileExport.Write(this, fileName);
        }
    }
}

namespace DataDynamics.ActiveReports.Export
{
    /// <summary>Every exporter writes the document's lines, page by page, into the file.</summary>
    public class TextFileExport
    {
        public void Export(Document.Document document, string filePath)
        {
            Write(document, filePath);
        }

        internal static void Write(Document.Document document, string filePath)
        {
            List<string> lines = new List<string>();
            foreach (Document.Page p in document.Pages)
                lines.AddRange(p.Lines);
            System.IO.File.WriteAllLines(filePath, lines);
        }
    }
}

namespace DataDynamics.ActiveReports.Export.Pdf
{
    public enum ImageQuality { Lowest, Medium, Highest }

    public class PdfExport : TextFileExport
    {
        /// <summary>
        /// Stored but unused here, whereas the ActiveReports PDF export applies them to images.
        /// </summary>
        public ImageQuality ImageQuality { get; set; }
        public int ImageResolution { get; set; }
    }
}

namespace DataDynamics.ActiveReports.Export.Rtf { public class RtfExport : TextFileExport { } }
namespace DataDynamics.ActiveReports.Export.Html { public class HtmlExport : TextFileExport { } }
namespace DataDynamics.ActiveReports.Export.Xls { public class XlsExport : TextFileExport { } }
namespace DataDynamics.ActiveReports.Export.Text { public class TextExport : TextFileExport { } }

namespace DataDynamics.ActiveReports.Export.Tiff
{
    public enum CompressionScheme { None, Rle, Ccitt3, Ccitt4, Lzw }

    public class TiffExport : TextFileExport
    {
        /// <summary>
        /// Stored but unused here, whereas the ActiveReports TIFF export compresses with the chosen
        /// scheme.
        /// </summary>
        public CompressionScheme CompressionScheme { get; set; }
    }
}

namespace DataDynamics.ActiveReports.DataSources
{
    /// <summary>Design-time data source of a compiled template; GardeVan replaces it before Run.</summary>
    public class XMLDataSource
    {
        /// <summary>
        /// Setting these loads nothing here, whereas the ActiveReports XMLDataSource reads the file
        /// and selects records by the pattern. Run treats such a source as no DataSet, so it uses
        /// FetchData or prints the detail once.
        /// </summary>
        public string FileURL { get; set; }
        public string RecordsetPattern { get; set; }
    }
}

namespace DDCssLib
{
    public class StyleSheetRule
    {
        public StyleSheetRule(string text, string name) : this(text, name, null) { }

        public StyleSheetRule(string text, string name, string parent)
        {
            Text = text;
            Name = name;
            Parent = parent;
        }

        public string Text { get; }
        public string Name { get; }
        public string Parent { get; }
    }
}

namespace DataDynamics.ActiveReports.Chart
{
    public class ChartControl : ARControl { }
}
