/*
 * Maps one Report element of an XML config file to typed fields and back: State, EngineType and
 * Format become enum values, the two date elements become DateTime values, TemplateFile and
 * OutputPath stay strings, and each element under Parameters becomes a Hashtable entry keyed by
 * element name. There are two paths. The public Compile and Save load the file at m_configFile
 * themselves, find /GardeVan/Reports/Report by m_id, and (for Save) write the file back. The
 * internal overloads work on a node that ReportsConfig passes in from a document it loads, locks
 * and saves. Dates are written with the sortable "s" pattern and read back with DateTime.Parse.
 */
using System.Diagnostics;
using System;
using System.Collections;
using System.Globalization;
using System.Xml;


namespace AlmeZo.GardeVan
{
	public class ReportConfig
	{
		/// <summary>
		/// Goes into the XPath lookups untrimmed, while ID returns it trimmed.
		/// </summary>
		private string m_id = string.Empty;
		/// <summary>
		/// Values are read as element text, and both Save overloads cast keys and values to string,
		/// so every entry must be a string pair.
		/// </summary>
		private Hashtable m_parameters;
		/// <summary>
		/// File path used only by the public Compile and Save; it is set by the two-argument
		/// constructor or by Compile(string).
		/// </summary>
		private string m_configFile;
		private ReportState m_state;
		private ReportGeneratorType m_engineType;
		private ExportFormatType m_format;
		private DateTime m_issuedDate;
		private DateTime m_finishedDate;

		private string m_templateFile = string.Empty;
		private string m_outputPath = string.Empty;

		private FormosaDebug dbg = FormosaDebug.Instance;

		/// <summary>
		/// Leaves the ID empty and the file path null; ReportsConfig uses this constructor and then
		/// fills the object through Compile(XmlNode).
		/// </summary>
		public ReportConfig()
		{
			m_parameters=new Hashtable();
			
		}

		public ReportConfig(string config, string id):this()
		{
			m_configFile=config;
			m_id=id;
			
			// With either argument empty nothing is read, and the fields keep their defaults until
			// a Compile call.
			if (m_configFile!=string.Empty && id!=string.Empty)
				Compile(m_configFile);
		}

		public string ID
		{
			get
			{
				return m_id.Trim();
			}
			set
			{
				m_id = value;
			}
		}

		public ReportState ReportState
		{
			get
			{
				return m_state;
			}
			set
			{
				m_state=value;
			}
		}

		public ReportGeneratorType EngineType
		{
			get
			{
				return m_engineType;
			}
			set
			{
				m_engineType = value;
			}
		}
	
		public ExportFormatType ExportType
		{
			get
			{
				return m_format;
			}
			set
			{
				m_format = value;
			}
		}
	
		/// <summary>
		/// The getter returns the live table, so entries added by callers are written by the next
		/// Save.
		/// </summary>
		public Hashtable Parameters
		{
			get
			{
				return m_parameters;
			}
			set
			{
				m_parameters=value;
			}
		}

		public DateTime IssuedDate
		{
			get
			{
				return m_issuedDate;
			}
			set
			{
				m_issuedDate=value;
			}
		}

		public DateTime FinishedDate
		{
			get
			{
				return m_finishedDate;
			}
			set
			{
				m_finishedDate=value;
			}
		}

		/// <summary>
		/// Trimmed on read but written raw by Save, so surrounding spaces survive a round trip
		/// through the file.
		/// </summary>
		public string TemplateFile
		{
			get
			{
				return m_templateFile.Trim();
			}
			set
			{
				m_templateFile = value;
			}
		}

		public string OutputPath
		{
			get
			{
				return m_outputPath.Trim();
			}
			set
			{
				m_outputPath=value;
			}
		}


		/// <summary>
		/// Writes every field into the given node, creating any missing element. It does not save
		/// the document; the caller does. An XmlException is printed and swallowed rather than
		/// rethrown, so the node may be left partly updated.
		/// </summary>
		internal void Save(XmlNode rptNode)
		{
			try
			{
				XmlDocument doc = rptNode.OwnerDocument;

				//save attribute
				rptNode.Attributes["ID"].InnerText=m_id;

				//save elements
				XmlNode curNode,parentNode;
				XmlNode paramNode;

				//State
				curNode=rptNode.SelectSingleNode("State");
				if (curNode==null)
				{
					curNode=doc.CreateElement("State");
					
					// State goes first only when the first child is an element; when the first
					// child is text or a comment, State is appended at the end.
					if (rptNode.FirstChild != null && rptNode.FirstChild.NodeType == XmlNodeType.Element)
						parentNode=rptNode.InsertBefore(curNode, rptNode.FirstChild);
					else
						parentNode=rptNode.AppendChild(curNode);
				}
				else
					parentNode=curNode;

				// Each later element found missing is inserted after the previous one, which keeps
				// the order State, EngineType, Format, IssuedDate, FinishedDate, TemplateFile,
				// OutputPath, Parameters.
				parentNode.InnerText=m_state.ToString();
				
				//EngineType
				curNode=rptNode.SelectSingleNode("EngineType");
				if (curNode==null)
					parentNode=rptNode.InsertAfter(doc.CreateElement("EngineType"), parentNode);
				else
					parentNode=curNode;
				parentNode.InnerText=m_engineType.ToString();

				//Format
				curNode=rptNode.SelectSingleNode("Format");
				if (curNode==null)
					parentNode=rptNode.InsertAfter(doc.CreateElement("Format"), parentNode);
				else
					parentNode=curNode;
				parentNode.InnerText=m_format.ToString();

				//IssuedDate
				curNode=rptNode.SelectSingleNode("IssuedDate");
				if (curNode==null)
					parentNode=rptNode.InsertAfter(doc.CreateElement("IssuedDate"), parentNode);
				else
					parentNode=curNode;
				// The "s" pattern gives yyyy-MM-ddTHH:mm:ss, and the fixed culture keeps the text
				// independent of machine settings.
				parentNode.InnerText=m_issuedDate.ToString("s", new CultureInfo("en-US"));

				//FinishedDate
				curNode=rptNode.SelectSingleNode("FinishedDate");
				if (curNode==null)
					parentNode=rptNode.InsertAfter(doc.CreateElement("FinishedDate"), parentNode);
				else
					parentNode=curNode;
				parentNode.InnerText=m_finishedDate.ToString("s", new CultureInfo("en-US"));

				//TemplateFile
				curNode=rptNode.SelectSingleNode("TemplateFile");
				if (curNode==null)
					parentNode=rptNode.InsertAfter(doc.CreateElement("TemplateFile"), parentNode);
				else
					parentNode=curNode;
				parentNode.InnerText=m_templateFile;
			
				//OutputPath
				curNode=rptNode.SelectSingleNode("OutputPath");
				if (curNode==null)
					parentNode=rptNode.InsertAfter(doc.CreateElement("OutputPath"), parentNode);
				else
					parentNode=curNode;
				parentNode.InnerText=m_outputPath;

				//Parameters
				curNode=rptNode.SelectSingleNode("Parameters");
				// When Parameters exists already it is left where it is; otherwise it is placed
				// after OutputPath.
				if (curNode==null)
					curNode=rptNode.InsertAfter(doc.CreateElement("Parameters"), parentNode);
			
				// Each key names a child element under Parameters; a missing one is appended.
				foreach(DictionaryEntry param in m_parameters)
				{
					// The key serves both as an XPath and as an element name, so it must be a
					// plain element name. Parameter elements that have no key in the table are
					// left in place.
					paramNode=curNode.SelectSingleNode((string) param.Key);
					if (paramNode==null)
						paramNode=curNode.AppendChild(doc.CreateElement((string) param.Key));
					paramNode.InnerText=(string) param.Value;

				}
			}
			catch(XmlException e)
			{
				Console.WriteLine(e.Message);	
			}
		}
	
		/// <summary>
		/// Updates the report in its own file without taking a lock. Unlike Save(XmlNode), it
		/// creates nothing, so the Report, each of its elements and an element for every parameter
		/// key must already exist, or a NullReferenceException follows. Only an XmlException is
		/// printed before it is rethrown.
		/// </summary>
		public void Save()
		{
			dbg.DbgMsg("ReportConfig: Saving " + m_configFile + "...");

			try
			{
				XmlDocument doc=new XmlDocument();
				doc.Load(m_configFile);
	
				// The ID sits inside a single-quoted XPath literal.
				XmlNode rptNode=doc.SelectSingleNode(string.Format("/GardeVan/Reports/Report[@ID='{0}']", m_id));
	
				//save attribute
				rptNode.Attributes["ID"].InnerText=m_id;

				//save elements
				rptNode.SelectSingleNode("State").InnerText=m_state.ToString();
				rptNode.SelectSingleNode("EngineType").InnerText=m_engineType.ToString();
				rptNode.SelectSingleNode("Format").InnerText=m_format.ToString();
				rptNode.SelectSingleNode("IssuedDate").InnerText=m_issuedDate.ToString("s", new CultureInfo("en-US"));
				rptNode.SelectSingleNode("FinishedDate").InnerText=m_finishedDate.ToString("s", new CultureInfo("en-US"));
				rptNode.SelectSingleNode("TemplateFile").InnerText=m_templateFile;
				rptNode.SelectSingleNode("OutputPath").InnerText=m_outputPath;
				
				XmlNode paramRoot=rptNode.SelectSingleNode("Parameters");
				XmlNode paramNode;
				
				foreach(DictionaryEntry param in m_parameters)
				{
					paramNode=paramRoot.SelectSingleNode((string) param.Key);
					paramNode.InnerText=(string) param.Value;

				}

				doc.Save(m_configFile);
				doc=null;
			}
			catch(XmlException e)
			{
				Console.WriteLine(e.Message);
				throw;
			}
			
			dbg.DbgMsg("ReportConfig: End of saving file.");
		}

		/// <summary>
		/// Reads each field from the given node. A missing element raises a NullReferenceException,
		/// and an enum name that does not match raises an ArgumentException; enum names match
		/// without regard to case. Unlike Compile(), a missing Parameters element is allowed, and
		/// the table is not cleared, so entries are merged into it.
		/// </summary>
		internal void Compile(XmlNode rptNode)
		{
		
			//compile attribute
			m_id=rptNode.Attributes["ID"].InnerText;

			//compile elements
			m_state=(ReportState) Enum.Parse(typeof(ReportState), rptNode.SelectSingleNode("State").InnerText, true);
			m_engineType=(ReportGeneratorType) Enum.Parse(typeof(ReportGeneratorType), rptNode.SelectSingleNode("EngineType").InnerText, true);
			m_format=(ExportFormatType) Enum.Parse(typeof(ExportFormatType), rptNode.SelectSingleNode("Format").InnerText, true);
			m_issuedDate=DateTime.Parse(rptNode.SelectSingleNode("IssuedDate").InnerText);
			m_finishedDate=DateTime.Parse(rptNode.SelectSingleNode("FinishedDate").InnerText);
			m_templateFile=rptNode.SelectSingleNode("TemplateFile").InnerText;
			m_outputPath=rptNode.SelectSingleNode("OutputPath").InnerText;

			//compile parameters
			XmlNode paramRoot=rptNode.SelectSingleNode("Parameters");

			if (paramRoot == null)
				return;

			foreach(XmlNode paramNode in paramRoot.ChildNodes)
			{
				// Skips whitespace, comment and text children. When two elements share a name, the
				// later one overwrites the earlier.
				if (paramNode.NodeType==XmlNodeType.Element)
				{
					//add a parameter to hashtable
					m_parameters[paramNode.Name]=paramNode.InnerText;
				}
			}
		}

		/// <summary>
		/// Fills the fields from the file, using the ID set earlier. The Parameters element is
		/// required here. Missing-node errors are not caught; an XmlException is printed and
		/// rethrown.
		/// </summary>
		public void Compile()
		{
			dbg.DbgMsg("ReportConfig: Compiling " + m_configFile + "...");
			
			try
			{
				XmlDocument doc=new XmlDocument();
				doc.Load(m_configFile);
	
				XmlNode rptNode=doc.SelectSingleNode(string.Format("/GardeVan/Reports/Report[@ID='{0}']", m_id));
	
				//compile attribute
				m_id=rptNode.Attributes["ID"].InnerText;
	
				//compile elements
				m_state=(ReportState) Enum.Parse(typeof(ReportState), rptNode.SelectSingleNode("State").InnerText, true);
				m_engineType=(ReportGeneratorType) Enum.Parse(typeof(ReportGeneratorType), rptNode.SelectSingleNode("EngineType").InnerText, true);
				m_format=(ExportFormatType) Enum.Parse(typeof(ExportFormatType), rptNode.SelectSingleNode("Format").InnerText, true);
				m_issuedDate=DateTime.Parse(rptNode.SelectSingleNode("IssuedDate").InnerText);
				m_finishedDate=DateTime.Parse(rptNode.SelectSingleNode("FinishedDate").InnerText);
				m_templateFile=rptNode.SelectSingleNode("TemplateFile").InnerText;
				m_outputPath=rptNode.SelectSingleNode("OutputPath").InnerText;

				//compile parameters
				XmlNode paramRoot=rptNode.SelectSingleNode("Parameters");

				// Clearing first means parameters removed from the file do not linger from an
				// earlier compile.
				m_parameters.Clear();
				foreach(XmlNode paramNode in paramRoot.ChildNodes)
				{
					if (paramNode.NodeType==XmlNodeType.Element)
					{
						//add a parameter to hashtable
						m_parameters[paramNode.Name]=paramNode.InnerText;
					}
				}
			}
			catch(XmlException e)
			{
				Console.WriteLine(e.Message);
				throw;
			}

			dbg.DbgMsg("ReportConfig: End of Compile.");
		}
	
		/// <summary>
		/// Only the path changes, so m_id must already name the wanted report.
		/// </summary>
		public void Compile(string configFile)
		{
			m_configFile=configFile;
			Compile();
		}
	}
}
