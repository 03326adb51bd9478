/*
 * Reads one meta-data XML file, whose root is GardeVanMeta, as soon as it is constructed and
 * exposes the results through get-only properties. Loading holds the MetaData global lock,
 * validates the file against a schema, then parses it and fills the SQL definitions, the Schema
 * element's inner XML, the parameter names and the customizations in that order. The properties
 * return the live collections, so callers see what Load collected and can change it.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Diagnostics;

namespace AlmeZo.GardeVan
{
    public class MetaWrapper
    {
        FormosaDebug dbg = FormosaDebug.Instance;
        private SQLDefList m_sqlDefList = new SQLDefList();
        private ArrayList m_parameterList = new ArrayList();
        private Customizations m_customizations = new Customizations();
        /// <summary>
        /// Inner XML of the Schema element, kept as a string without the Schema tags themselves.
        /// </summary>
        private string m_schema = string.Empty;

        private string m_filename = string.Empty;
        /// <summary>
        /// Schema path from the caller; Validate replaces it with a full path, so after
        /// construction it holds the path actually used.
        /// </summary>
        private string m_metaXsd = string.Empty;

        public MetaWrapper(string filename, string metaXsd)
        {
            m_filename = filename;
            m_metaXsd = metaXsd;
            Load();
        }

        public SQLDefList SqlDefList
        {
            get { return m_sqlDefList; }
        }

        public Customizations CustomizationList
        {
            get { return m_customizations; }
        }

        public ArrayList ParameterList
        {
            get { return m_parameterList; }
        }

        public string Schema
        {
            get { return m_schema; }
        }

        private void Load()
        {
            using (GlobalLocker glklocker = new GlobalLocker(GlobalLockerNames.MetaData))
            {
                try
                {
                    // Validation runs before parsing. A schema error surfaces through
                    // ValidationCallBack as MetaData_NotWellFormat. It is not caught below, so it
                    // reaches the caller as is.
                    Validate();
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(m_filename);
                    dbg.DbgMsg("Meta-data: ");
                    dbg.DbgMsg(doc.InnerXml);
                    GetSqlDefs(doc);
                    GetSchema(doc);
                    GetParameters(doc);
                    GetCustomizations(doc);
                }
                catch (System.IO.IOException ex)
                {
                    // IO and XML parse errors become MetaData_OpenFail with the original as inner
                    // exception. Other exceptions, such as a FormatException from
                    // Convert.ToBoolean, pass through untranslated.
                    ErrorCode en = ErrorCode.MetaData_OpenFail;
                    string errDesc = ResReader.GetString(en.ToString());
                    throw new GardeVanException(en, errDesc, ex);
                }
                catch (XmlException ex)
                {
                    ErrorCode en = ErrorCode.MetaData_OpenFail;
                    string errDesc = ResReader.GetString(en.ToString());
                    throw new GardeVanException(en, errDesc, ex);
                }
            }
        }

        private void GetSqlDefs(XmlDocument doc)
        {

            // Each SQL element under DataBank becomes one SQLDef in document order, with its text,
            // CDATA included, as the statement.
            XmlNodeList SQLList = doc.SelectNodes(@"//GardeVanMeta/DataBank/SQL");
            foreach (XmlNode sqlNode in SQLList)
            {
                SQLDef sqlDef = new SQLDef();
                sqlDef.SqlStmt = sqlNode.InnerText;
                // Attributes other than type, tblname and command_type are skipped.
                foreach (XmlAttribute attr in sqlNode.Attributes)
                {
                    if (attr.Name == "type")
                    {
                        // An unknown type value throws MetaData_NotWellFormat and ends the whole
                        // load.
                        sqlDef.DbType = this.TransferToDbType(attr.Value);
                    }
                    else if (attr.Name == "tblname")
                    {
                        sqlDef.TableName = attr.Value;
                    }
                    else if (attr.Name == "command_type")
                    {
                        sqlDef.CmdType = attr.Value;
                    }
                }
                m_sqlDefList.Add(sqlDef);
            }
        }

        private void GetSchema(XmlDocument doc)
        {
            XmlNode schemaNode = doc.SelectSingleNode(@"//GardeVanMeta/Schema");
            // InnerXml gives the children's markup, e.g. <Schema><a/></Schema> yields "<a/>".
            m_schema = schemaNode.InnerXml;
        }

        private void GetParameters(XmlDocument doc)
        {
            XmlNodeList paraList = doc.SelectNodes(@"//GardeVanMeta/Parameters/Parameter");
            foreach (XmlNode para in paraList)
            {
                string name = string.Empty;
                foreach (XmlAttribute attr in para.Attributes)
                {
                    if (attr.Name == "name")
                    {
                        name = attr.Value;
                    }
                }
                // A Parameter without a name attribute adds an empty string; duplicates are kept
                // in order.
                m_parameterList.Add(name);
            }
        }

        private void GetCustomizations(XmlDocument doc)
        {
            XmlNodeList customizationList = doc.SelectNodes(@"//GardeVanMeta/Customizations/Customization");
            foreach (XmlNode cust in customizationList)
            {
                string name = string.Empty;
                // A Customization without a handler attribute gets false.
                bool handler = false;

                foreach (XmlAttribute attr in cust.Attributes)
                {
                    if (attr.Name == "name")
                    {
                        name = attr.Value;
                    }
                    else if (attr.Name == "handler")
                    {
                        handler = Convert.ToBoolean(attr.Value);
                    }
                }
                m_customizations.Add(new Customization(name, handler));
            }
        }

        /// <summary>
        /// Maps the meta-data type text to DatabaseType: MSSQL, ORACLE or SQL92. The match is
        /// case-sensitive, so "mssql" is rejected.
        /// </summary>
        private DatabaseType TransferToDbType(string dbTypeString)
        {
            switch (dbTypeString)
            {
                case "MSSQL":
                    return DatabaseType.SQLServer;
                case "ORACLE":
                    return DatabaseType.Oracle;
                case "SQL92":
                    return DatabaseType.SQL92;
                default: break;
            }
            Trace.WriteLine("Not support database type!");
            throw new GardeVanException(ErrorCode.MetaData_NotWellFormat, ResReader.GetString(ErrorCode.MetaData_NotWellFormat.ToString()));
        }

        private void Validate()
        {
            XmlReaderSettings xmlSettings = new XmlReaderSettings();
            xmlSettings.ValidationType = ValidationType.Schema;
            // An empty path falls back to meta.xsd beside the executable; a relative one is
            // resolved against the current directory by GetFullPath.
            if (m_metaXsd == String.Empty)
            {
                string exeFolder = EnvSetting.ExeFolder;
                m_metaXsd = System.IO.Path.Combine(exeFolder, "meta.xsd");
            }
            else
            {
                m_metaXsd = System.IO.Path.GetFullPath(m_metaXsd);
            }
            xmlSettings.Schemas.Add("", m_metaXsd);

            xmlSettings.ValidationEventHandler += new ValidationEventHandler(ValidationCallBack);
            XmlTextReader textReader = new XmlTextReader(m_filename);
            textReader.XmlResolver = null;
            XmlReader xmlReader = XmlReader.Create(textReader, xmlSettings);
            // Reading to the end drives validation; ValidationCallBack throws on the first
            // reported error.
            while (xmlReader.Read()) { }
            xmlReader.Close();
        }

        /// <summary>
        /// Unlike the configuration callback, no inner exception is attached, so only the logged
        /// message keeps the schema error's details.
        /// </summary>
        private static void ValidationCallBack(object sender, ValidationEventArgs args)
        {
            FormosaDebug dbg = FormosaDebug.Instance;
            dbg.DbgFal(args.Message);

            ErrorCode en = ErrorCode.MetaData_NotWellFormat;
            string desc = ResReader.GetString(en.ToString());
            throw new GardeVanException(en, desc);
        }
    }
}
