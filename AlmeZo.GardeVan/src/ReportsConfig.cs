/*
 * Loads and saves the whole report list from one XML file: the DataSource Connection attribute
 * plus every Report element, each read into its own ReportConfig. Compile and Save both hold a
 * GlobalLocker built from the lock file path for the whole load, modify and write cycle. Reports
 * are kept in two collections: a Hashtable by ID for the string indexer, and an ArrayList in
 * document order for the int indexer and for Save.
 */
using System.Diagnostics;
using System;
using System.Xml;
using System.Collections;
using System.IO;


namespace AlmeZo.GardeVan
{
	public class ReportsConfig
	{ 
		private string m_configFile;
		private Hashtable m_reports = new Hashtable();
		private ArrayList m_seqRpts = new ArrayList();
		private string m_lockFile = string.Empty;
		private DataSource m_DSN = new DataSource();
		private FormosaDebug dbg = FormosaDebug.Instance;
		private bool m_IsOutXmlFile = false;
		
		/// <summary>
		/// The file is compiled at construction only when a path is given.
		/// </summary>
		public ReportsConfig(string configFile, string lockFile)
		{
			m_lockFile = lockFile;
			m_configFile = configFile;
			if (m_configFile != string.Empty)
				Compile();
		}
	
		public void Compile()
		{
			dbg.DbgMsg("Compiling " + m_configFile + "...");
			
			// The using block releases the lock when the block ends, even when an exception
			// propagates.
			using (GlobalLocker locker=new GlobalLocker(m_lockFile))
			{
				try
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(m_configFile);

					//Get a DataSource
					XmlNode node;
					node = doc.SelectSingleNode("/GardeVan/Reports/DataSource");
					// Without a DataSource element, the current m_DSN values stay as they are; a
					// missing Connection attribute gives an empty string.
					if (node != null)
					{
						XmlAttribute item;
					
						//Get Connection
						item = (XmlAttribute) doc.SelectSingleNode("/GardeVan/Reports/DataSource/@Connection");
						m_DSN.Connection = (item==null)? string.Empty : item.InnerText;
					}

					//Get a Report List
					XmlNodeList list;
					list = doc.SelectNodes("/GardeVan/Reports/Report");

					// With duplicate IDs, the table keeps the last report for each ID while the
					// list keeps every one, so Count can be smaller than the number of entries the
					// int indexer reaches. A second Compile replaces what the first one read.
					m_reports.Clear();
					m_seqRpts.Clear();
					foreach(XmlNode rpt in list)
					{
						ReportConfig rptCfg=new ReportConfig();
						rptCfg.Compile(rpt);
					
						m_reports[rptCfg.ID]=rptCfg;
						m_seqRpts.Add(rptCfg);
					}
				}
				catch(XmlException e)
				{
					Console.WriteLine(e.Message);
					throw;
				}
			}

			dbg.DbgMsg("End of compilation.");
		}

		public void Save()
		{
			dbg.DbgMsg("Saving " + m_configFile + "...");

			using (GlobalLocker locker=new GlobalLocker(m_lockFile))
			{
				try
				{
					XmlDocument doc=new XmlDocument();
					doc.Load(m_configFile);

					XmlNode reports=doc.SelectSingleNode("/GardeVan/Reports");
					XmlNode dsn=doc.SelectSingleNode("/GardeVan/Reports/DataSource");

					// The new DataSource goes before the first child when that child is not an
					// element, such as whitespace or a comment; otherwise it is appended after the
					// existing reports.
					if (dsn==null)
					{
						//create node
						if (reports.FirstChild != null && reports.FirstChild.NodeType != XmlNodeType.Element)
							dsn=reports.InsertBefore(doc.CreateElement("DataSource"), reports.FirstChild);
						else
							dsn=reports.AppendChild(doc.CreateElement("DataSource"));
					}
					// IsOutXmlFile works for one save only: it writes an empty Connection and
					// resets itself, while m_DSN keeps its value for the next Save.
					if (!m_IsOutXmlFile)
						((XmlElement) dsn).SetAttribute("Connection", m_DSN.Connection);
					else
					{
						((XmlElement) dsn).SetAttribute("Connection", "");
						m_IsOutXmlFile = false;
					}
				
					reports=doc.SelectSingleNode("/GardeVan/Reports");
								
					foreach (ReportConfig rpt in m_seqRpts)
					{
						// Reports are matched by their trimmed ID, and Report elements in the file
						// that have no matching entry in the list are left untouched.
						XmlNode rptNode=reports.SelectSingleNode(string.Format("Report[@ID='{0}']", rpt.ID));

						if (rptNode == null)
							rptNode=reports.AppendChild(doc.CreateElement("Report"));
						
						rpt.Save(rptNode);

					}
					doc.Save(m_configFile);
					doc=null;
				}
				catch(XmlException e)
				{
					Console.WriteLine(e.Message);				
					throw;
				}
			}			

			dbg.DbgMsg("End of Saving File");
		}
	
		public ReportConfig this[string key]
		{
			get
			{
				ReportConfig rpt=null;
				// An unknown key gives null instead of throwing, but a null key makes
				// Hashtable.Contains throw an ArgumentNullException.
				if (m_reports.Contains(key))
					rpt=(ReportConfig) m_reports[key];
				return rpt;
			}
		}
		
		public ReportConfig this[int idx]
		{
			get
			{
				ReportConfig rpt=null;
				// An index at or past the end gives null; a negative index reaches ArrayList,
				// which throws an ArgumentOutOfRangeException.
				if (m_seqRpts.Count>idx)
					rpt=(ReportConfig) m_seqRpts[idx];
				return rpt;
			}
		}

		/// <summary>
		/// Replacing the object changes the Connection written by the next Save.
		/// </summary>
		public DataSource DataSource
		{
			get
			{
				return m_DSN;
			}
			set
			{
				m_DSN = value;
			}
		}

		public string ConfigFile
		{
			get
			{
				return m_configFile;
			}
			// Setting a new path does not recompile, so the loaded reports stay until Compile is
			// called.
			set
			{
				m_configFile=value;
			}
		}

		public bool IsOutXmlFile
		{
			get
			{
				return m_IsOutXmlFile;
			}
			set
			{
				m_IsOutXmlFile = value;
			}
		}


		public int Count
		{
			get
			{
				return m_reports.Count;
			}
		}

		}
}
