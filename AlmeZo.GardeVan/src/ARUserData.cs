/*
 * Reads and copies tables stored in an XML file with a GardeVan root element. XmlDataReader takes
 * the column list for one table from the file's inline schema, then streams that table's record
 * elements one at a time into a name-to-value table. AdoNetXml copies the root into a new file
 * with only the chosen tables' elements, while unprefixed elements of other tables are dropped.
 * ARUserData holds a flag that round-trips through the strings "1" and "-1".
 */
using System;
using System.Data;
using System.Globalization;
using System.Xml;

namespace AlmeZo.GardeVan
{
	public class ARUserData
	{
		/// <summary>
		/// Only the string forms "1" and "-1" set the flag; null or any other value leaves it
		/// false, so ToString gives "-1".
		/// </summary>
		public ARUserData(object userData)
		{
			if (userData != null)
			{
				if (userData.ToString() == "1")
				{
					_useDataSet = true;
				}
				else if (userData.ToString() == "-1")
				{
					_useDataSet = false;
				}
			}
		}

		private bool _useDataSet = false;

		public bool UseDataSet
		{
			get
			{
				return _useDataSet;
			}
			set
			{
				_useDataSet = value;
			}
		}

		public override string ToString()
		{
			return (_useDataSet) ? "1" : "-1";
		}
	}

	public class XmlDataReader
	{
		private XmlTextReader _xtr;
		private string        _tableName;
		private string        _xmlFile;
		private bool          _EOF = false;
		private DataSet       _dataSetSchema = new DataSet();
		private bool          _FoundTable = false;

		private System.Collections.ArrayList    _fieldNames = new System.Collections.ArrayList();
		private System.Collections.Hashtable    _fields = new System.Collections.Hashtable();

		public XmlDataReader(string xmlFile, string tableName)
		{
			_tableName = tableName;
			_xmlFile = xmlFile;

			_xtr = new XmlTextReader(xmlFile);
			_xtr.XmlResolver = null;
			_xtr.WhitespaceHandling = WhitespaceHandling.None;

			// The stream is first left on the root element, then a separate reader loads the
			// schema, so reading records never disturbs the schema read.
			_GardeVan_Node();
			_Schema_Node();
		}

		~XmlDataReader()
		{
			_xtr.Close();
		}

		public bool EOF
		{
			get
			{ 
				return _xtr.EOF || _EOF;
			}
		}

		/// <summary>
		/// Call this before each record and check EOF afterwards; Fields is refreshed only when a
		/// record element is found.
		/// </summary>
		public void MoveNext()
		{
			if (_Table_Node())
				_Field_Node();
		}

		private void _GardeVan_Node()
		{
			while (_xtr.Read())
			{
				if (_xtr.Name == "GardeVan")
					break;
			}
		}

		private void _Schema_Node()
		{
			XmlTextReader schemaReader = new XmlTextReader(_xmlFile);
			schemaReader.XmlResolver = null;
			try
			{
				_dataSetSchema.ReadXmlSchema(schemaReader);
			}
			finally
			{
				schemaReader.Close();
			}
			foreach (DataColumn dc in _dataSetSchema.Tables[_tableName].Columns)
				_fieldNames.Add(dc.ColumnName);
		}

		private bool _Table_Node()
		{
			// The first Read moves past the current node, either the root start or the end of the
			// previous record.
			_xtr.Read();
			while (!_xtr.EOF)
			{
				if (_xtr.Name != _tableName)
				{
					if (_FoundTable)
					{
						// Rows of the table must sit next to each other, so the first other
						// element after them ends the read.
						_EOF = true;
						return false;
					}
					else
						_xtr.Skip();
				}
				else
				{
					_FoundTable = true;
					return true;
				}
			}

			return false;
		}

		public string[] FieldNames
		{
			get
			{
				return (string[])_fieldNames.ToArray(typeof(string));
			}
		}

		public System.Collections.Hashtable Fields
		{
			get
			{
				return _fields;
			}
		}

		private void _Field_Node()
		{
			// Columns absent from the record stay null rather than keeping the previous record's
			// values.
			foreach (string name in _fieldNames)
				_fields[name] = null;

			// An empty record element, such as a row whose columns are all null, has no children.
			if (_xtr.IsEmptyElement)
				return;

			_xtr.Read();
			while (!_xtr.EOF)
			{
				if (_xtr.NodeType == XmlNodeType.EndElement)
					return;

				string name = _xtr.Name;
				string value = _xtr.ReadElementString();

				DataColumn dc = _dataSetSchema.Tables[_tableName].Columns[name];
				if (dc != null)
					_fields[name] = Convert.ChangeType(value, dc.DataType, CultureInfo.InvariantCulture);
			}
		}
	}

	public class AdoNetXml
	{
		public const string AdoNetXmlRootElementName = "GardeVan";

		public static void ExtractTables(string sourceXml, 
			System.Collections.ArrayList tableNames, string targetXml)
		{
			XmlTextReader xtr = new XmlTextReader(sourceXml);
			xtr.XmlResolver = null;
			xtr.WhitespaceHandling = WhitespaceHandling.None;

			// Both files are closed on every path, an exception included.
			XmlTextWriter writer = null;
			try
			{
				writer = new XmlTextWriter(targetXml, null);
				writer.Formatting = Formatting.Indented;

				xtr.ReadStartElement(AdoNetXmlRootElementName);
				writer.WriteStartElement(AdoNetXmlRootElementName);

				while (!xtr.EOF)
				{
					// Prefixed elements, the root end tag and other nodes are copied as they are.
					if (xtr.NodeType == XmlNodeType.Element && xtr.Prefix == String.Empty)
					{
						if (tableNames.Contains(xtr.Name))
							writer.WriteNode(xtr, true);
						else
							xtr.Skip();
					}
					else
						writer.WriteNode(xtr, true);
				}
			}
			finally
			{
				if (writer != null)
					writer.Close();
				xtr.Close();
			}
		}
	}
}
