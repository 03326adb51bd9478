/*
 * Holds the settings of one configuration XML file, whose root is GardeVan, and reads or writes
 * them under a named global lock. The filename constructor validates the file against
 * GardeVanCfg.xsd beside the executable and then fills each field through one Get helper per
 * element; the empty constructor starts from field defaults. Each setter of a non-string scalar
 * value also raises a bSet flag, and both Save overloads consult those flags, non-empty strings
 * and list counts to decide which elements to write. Save(filename) builds a fresh document, while
 * Save() edits the loaded file in place and appends only list entries added after Load.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Collections;
using System.Diagnostics;

namespace AlmeZo.GardeVan
{
    public class GardeVanCfg
    {
        /// <summary>
        /// Path given to the constructor; it stays empty with the parameterless constructor, and
        /// Save() then throws GardeVanCfg_MissSaveRoute.
        /// </summary>
        private string m_filename = string.Empty;
        /// <summary>
        /// Save(filename) refuses to write while this is empty, and Save() only overwrites the
        /// DebugLogFile element when it is non-empty.
        /// </summary>
        private string m_dbgLogFile = string.Empty;
        /// <summary>
        /// Stored as 0 to 3 and mapped to LOGLEVEL by DbgLevel. The default 1 is LL_FOR_RELEASE.
        /// </summary>
        private int m_DbgLevel = 1;
        /// <summary>
        /// Default 60; it is written out only once the setter or Load has raised bSet_m_heartBeat.
        /// </summary>
        private uint m_heartBeat = 60;
        private bool m_enableHeartBeat = false;
        private bool m_gardeVanCancelable = false;

        /// <summary>
        /// ConfigXsd and MetaXsd paths; an empty string keeps the element out of Save(filename) and
        /// leaves any existing element untouched in Save().
        /// </summary>
        private string m_configXsd = string.Empty;
        private string m_metaXsd = string.Empty;
        private bool m_cfgValidation = true;
        private OptimizationType m_optimization = OptimizationType.size;
        /// <summary>
        /// EventHandler strings in file order; Load appends the file's entries and the property
        /// setter appends more, so entries from index origin_eventhandler_count on are the ones
        /// added since Load.
        /// </summary>
        private ArrayList m_eventHandler = new ArrayList();
        private CustomizationHandlerDefs m_customizationHandlers = new CustomizationHandlerDefs();
        private bool m_enableprofiling = false;

        FormosaDebug dbg = FormosaDebug.Instance;
        /// <summary>
        /// The bSet flags record which values were assigned through a setter (or, for the
        /// heart-beat interval, found by Load). Save() writes an element only when its flag is
        /// true, and Save(filename) does the same for all of them except DebugLogLevel, which it
        /// always writes, so defaults that were never set stay out of the file.
        /// </summary>
        private bool bSet_enableHeartBeat = false;
        private bool bSet_gardeVanCancelable = false;
        private bool bSet_m_heartBeat = false;
        private bool bSet_m_enableprofiling = false;
        private bool bSet_m_cfgValidation = false;
        private bool bSet_m_optimization = false;
        private bool bSet_m_DbgLevel = false;
        /// <summary>
        /// Number of list entries read by Load. Save() treats these as already present in the file
        /// and appends only entries from this index on; with the parameterless constructor both
        /// stay 0. For example, 2 loaded handlers plus 1 added through the property gives Count 3,
        /// so Save() appends only index 2.
        /// </summary>
        private int origin_eventhandler_count = 0;
        private int origin_customizationHandler_count = 0;


        /// <summary>
        /// Loads at once, so validation, parse and conversion failures from Load surface as
        /// exceptions from this constructor.
        /// </summary>
        public GardeVanCfg(string filename)
        {
            m_filename = filename;
            Load();
        }

        /// <summary>
        /// Leaves every field at its default and reads nothing; only Save(filename) can write from
        /// such an instance, since Save() needs m_filename.
        /// </summary>
        public GardeVanCfg()
        {
            dbg.DbgMsg("Start setting NormeDexCfg.xml value ...");
        }

        /// <summary>
        /// Builds a new document from scratch and overwrites the given file. A debug log file is
        /// required; without one, GardeVanCfg_MissSaveRoute is thrown.
        /// </summary>
        public void Save(string filename)
        {
            dbg.DbgMsg("Saveing " + filename + " ...");
            // Dispose runs at the end of the using block even when an exception leaves it,
            // including the missing-log-file exception thrown below.
            using (GlobalLocker glklocker = new GlobalLocker(GlobalLockerNames.GardeVanCfg))
            {
                try
                {
                    // Nothing is read from disk; any existing content in filename is replaced by
                    // doc.Save.
                    XmlDocument doc = new XmlDocument();
                    if (m_dbgLogFile != string.Empty)
                    {
                        // The root points at GardeVanCfg.xsd as its no-namespace schema, the
                        // same file name that Validate checks against.
                        doc.LoadXml("<GardeVan version='1.0' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xsi:noNamespaceSchemaLocation='GardeVanCfg.xsd'></GardeVan>");
                        int i = 0;
                        XmlNode root = doc.DocumentElement;
                        XmlElement ele = doc.CreateElement("DebugLogFile");
                        ele.InnerText = m_dbgLogFile;
                        root.AppendChild(ele);

                        ele = doc.CreateElement("DebugLogLevel");
                        // Written unconditionally here, unlike in Save(), as the stored number 0
                        // to 3.
                        ele.InnerText = m_DbgLevel.ToString();
                        root.AppendChild(ele);

                        if (bSet_m_heartBeat)
                        {
                            ele = doc.CreateElement("HeartBeatInterval");
                            ele.InnerText = m_heartBeat.ToString();
                            root.AppendChild(ele);
                        }

                        if (m_configXsd != string.Empty)
                        {
                            ele = doc.CreateElement("ConfigSchema");
                            ele.InnerText = m_configXsd;
                            root.AppendChild(ele);
                        }

                        if (m_metaXsd != string.Empty)
                        {
                            ele = doc.CreateElement("MetaSchema");
                            ele.InnerText = m_metaXsd;
                            root.AppendChild(ele);
                        }

                        if (bSet_m_cfgValidation)
                        {
                            ele = doc.CreateElement("ConfigValidation");
                            // Booleans are written as "true" or "false", which Convert.ToBoolean
                            // accepts when the file is loaded again.
                            ele.InnerText = m_cfgValidation.ToString().ToLower();
                            root.AppendChild(ele);
                        }

                        if (bSet_m_enableprofiling)
                        {
                            ele = doc.CreateElement("EnableProfiling");
                            ele.InnerText = m_enableprofiling.ToString().ToLower();
                            root.AppendChild(ele);
                        }

                        if (bSet_m_optimization)
                        {
                            ele = doc.CreateElement("Optimization");
                            // Enum names are written lowercased, so "speed" is the exact text that
                            // GetOptimization compares against.
                            ele.InnerText = m_optimization.ToString().ToLower();
                            root.AppendChild(ele);
                        }

                        if (bSet_enableHeartBeat)
                        {
                            ele = doc.CreateElement("EnableHeartBeatInterval");
                            ele.InnerText = m_enableHeartBeat.ToString().ToLower();
                            root.AppendChild(ele);
                        }

                        if (bSet_gardeVanCancelable)
                        {
                            ele = doc.CreateElement("GardeVanCancelable");
                            ele.InnerText = m_gardeVanCancelable.ToString().ToLower();
                            root.AppendChild(ele);
                        }

                        // Every entry is written here, loaded or added, each through ToString on
                        // the stored object.
                        if (m_eventHandler.Count != 0)
                        {
                            ele = doc.CreateElement("EventHandlers");
                            root.AppendChild(ele);
                            for (i = 0; i < m_eventHandler.Count; i++)
                            {
                                XmlNode newNode = doc.CreateNode(XmlNodeType.Element, "EventHandler", null);
                                newNode.InnerText = m_eventHandler[i].ToString();
                                ele.AppendChild(newNode);
                            }
                        }

                        // customization handlers with empty attributes are not written
                        if (m_customizationHandlers.Count > 0
                            && m_customizationHandlers[m_customizationHandlers.Count - 1].Name != string.Empty
                            && m_customizationHandlers[m_customizationHandlers.Count - 1].AssemblyName != string.Empty
                            && m_customizationHandlers[m_customizationHandlers.Count - 1].ClassName != string.Empty)

                        {
                            // Only the last handler is tested for non-empty name, assembly and
                            // class; when it passes, every handler is written, earlier ones
                            // whatever their attributes. When it fails, the CustomizationHandlers
                            // element is skipped but the file is still saved.
                            ele = doc.CreateElement("CustomizationHandlers");
                            root.AppendChild(ele);
                            for (i = 0; i < m_customizationHandlers.Count; i++)
                            {
                                XmlNode newNode = doc.CreateNode(XmlNodeType.Element, "CustomizationHandler", null);
                                ele.AppendChild(newNode);
                                XmlAttribute name = doc.CreateAttribute("name");
                                name.Value = m_customizationHandlers[i].Name;
                                XmlAttribute assembly = doc.CreateAttribute("assembly");
                                assembly.Value = m_customizationHandlers[i].AssemblyName;
                                XmlAttribute classname = doc.CreateAttribute("class");
                                classname.Value = m_customizationHandlers[i].ClassName;
                                XmlAttribute isdefault = doc.CreateAttribute("default");
                                // Lowercased to match the text GetCustomizationHandler parses with
                                // Convert.ToBoolean.
                                isdefault.Value = m_customizationHandlers[i].Default.ToString().ToLower();
                                XmlAttributeCollection attrs = newNode.Attributes;
                                attrs.Append(name);
                                attrs.Append(assembly);
                                attrs.Append(classname);
                                attrs.Append(isdefault);
                            }
                        }
                        else
                            dbg.DbgMsg("CustomizationHandlers' attributes shouldn't be empty !!! CustomizationHandlers Element didn't add !!!");
                        // Reached only with a non-empty m_dbgLogFile; elements appear in the order
                        // they were appended above.
                        doc.Save(filename);
                    }
                    else
                    {
                        throw new GardeVanException(ErrorCode.GardeVanCfg_MissSaveRoute, ResReader.GetString(ErrorCode.GardeVanCfg_MissSaveRoute.ToString()));
                    }
                    doc = null;
                }
                catch (XmlException xe)
                {
                    // An XmlException is printed to the console and swallowed. The
                    // missing-log-file GardeVanException is not an XmlException, so it still
                    // reaches the caller.
                    Console.WriteLine(xe.Message);
                }
            }
            dbg.DbgMsg("End of saving " + filename + " ...");
        }

        /// <summary>
        /// Edits the file this instance was loaded from, in place. Existing elements get new text,
        /// and missing ones are appended at the end of the root. An instance built with the empty
        /// constructor has no file name and always throws GardeVanCfg_MissSaveRoute here.
        /// </summary>
        public void Save()
        {
            dbg.DbgMsg("Saveing data to " + m_filename + " ...");
            using (GlobalLocker glklocker = new GlobalLocker(GlobalLockerNames.GardeVanCfg))
            {
                try
                {
                    if (m_filename != string.Empty)
                    {
                        int i = 0;
                        XmlDocument doc = new XmlDocument();
                        // A null resolver keeps Load from fetching external resources, such as a
                        // DTD the file refers to.
                        doc.XmlResolver = null;
                        // Re-reads the current file, so elements this class does not model stay as
                        // they are when it is written back.
                        doc.Load(m_filename);
                        XmlNode root = doc.DocumentElement;
                        XmlNode tmpNode = null;
                        if (m_dbgLogFile != string.Empty)
                        {
                            // DebugLogFile is only overwritten, never created, so the element must
                            // already be in the file.
                            root.SelectSingleNode("//DebugLogFile").InnerText = m_dbgLogFile;
                        }

                        if (bSet_m_DbgLevel)
                        {
                            // The XPath // finds the first DebugLogLevel anywhere in the document,
                            // not only under the root; a missing one is created as the last child
                            // of the root.
                            tmpNode = root.SelectSingleNode("//DebugLogLevel");
                            if (tmpNode == null)
                                tmpNode = root.AppendChild(doc.CreateElement("DebugLogLevel"));
                            tmpNode.InnerText = m_DbgLevel.ToString();
                        }

                        if (bSet_m_heartBeat)
                        {
                            tmpNode = root.SelectSingleNode("//HeartBeatInterval");
                            if (tmpNode != null)
                            {
                                tmpNode.InnerText = m_heartBeat.ToString();
                            }
                            else
                            {
                                XmlElement ele = doc.CreateElement("HeartBeatInterval");
                                ele.InnerText = m_heartBeat.ToString();
                                root.AppendChild(ele);
                            }
                        }

                        // String settings are skipped when empty, so clearing one does not remove
                        // its element from the file.
                        if (m_configXsd != string.Empty)
                        {
                            tmpNode = root.SelectSingleNode("//ConfigSchema");
                            if (tmpNode != null)
                            {
                                tmpNode.InnerText = m_configXsd;
                            }
                            else
                            {
                                XmlElement ele = doc.CreateElement("ConfigSchema");
                                ele.InnerText = m_configXsd;
                                root.AppendChild(ele);
                            }
                        }

                        if (m_metaXsd != string.Empty)
                        {
                            tmpNode = root.SelectSingleNode("//MetaSchema");
                            if (tmpNode != null)
                            {
                                tmpNode.InnerText = m_metaXsd;
                            }
                            else
                            {
                                XmlElement ele = doc.CreateElement("MetaSchema");
                                ele.InnerText = m_metaXsd;
                                root.AppendChild(ele);
                            }
                        }

                        if (bSet_m_cfgValidation)
                        {
                            tmpNode = root.SelectSingleNode("//ConfigValidation");
                            if (tmpNode != null)
                            {
                                tmpNode.InnerText = m_cfgValidation.ToString().ToLower();
                            }
                            else
                            {
                                XmlElement ele = doc.CreateElement("ConfigValidation");
                                ele.InnerText = m_cfgValidation.ToString().ToLower();
                                root.AppendChild(ele);

                            }
                        }

                        if (bSet_m_enableprofiling)
                        {
                            tmpNode = root.SelectSingleNode("//EnableProfiling");
                            if (tmpNode != null)
                            {
                                tmpNode.InnerText = m_enableprofiling.ToString().ToLower();
                            }
                            else
                            {
                                XmlElement ele = doc.CreateElement("EnableProfiling");
                                ele.InnerText = m_enableprofiling.ToString().ToLower();
                                root.AppendChild(ele);
                            }
                        }

                        if (bSet_m_optimization)
                        {
                            tmpNode = root.SelectSingleNode("//Optimization");
                            if (tmpNode != null)
                            {
                                tmpNode.InnerText = m_optimization.ToString().ToLower();
                            }
                            else
                            {
                                XmlElement ele = doc.CreateElement("Optimization");
                                ele.InnerText = m_optimization.ToString().ToLower();
                                root.AppendChild(ele);
                            }
                        }

                        if (bSet_enableHeartBeat)
                        {
                            tmpNode = root.SelectSingleNode("//EnableHeartBeatInterval");
                            if (tmpNode != null)
                            {
                                tmpNode.InnerText = m_enableHeartBeat.ToString().ToLower();
                            }
                            else
                            {
                                XmlElement ele = doc.CreateElement("EnableHeartBeatInterval");
                                ele.InnerText = m_enableHeartBeat.ToString().ToLower();
                                root.AppendChild(ele);
                            }
                        }

                        if (bSet_gardeVanCancelable)
                        {
                            tmpNode = root.SelectSingleNode("//GardeVanCancelable");
                            if (tmpNode != null)
                            {
                                tmpNode.InnerText = m_gardeVanCancelable.ToString().ToLower();
                            }
                            else
                            {
                                XmlElement ele = doc.CreateElement("GardeVanCancelable");
                                ele.InnerText = m_gardeVanCancelable.ToString().ToLower();
                                root.AppendChild(ele);
                            }
                        }

                        // Compares with the count seen by Load: 2 loaded and 3 now appends index 2
                        // under the existing EventHandlers element. When none were loaded, the
                        // container is created first so the //EventHandlers lookup below finds it.
                        if (m_eventHandler.Count != origin_eventhandler_count)
                        {
                            if (origin_eventhandler_count == 0)
                            {
                                XmlElement ele = doc.CreateElement("EventHandlers");
                                root.AppendChild(ele);
                            }
                            // Loaded entries are never rewritten, and a count below the loaded one
                            // makes this loop run zero times.
                            for (i = origin_eventhandler_count; i < m_eventHandler.Count; i++)
                            {
                                XmlNode newNode = doc.CreateNode(XmlNodeType.Element, "EventHandler", null);
                                newNode.InnerText = m_eventHandler[i].ToString();
                                root.SelectSingleNode("//EventHandlers").AppendChild(newNode);
                            }
                        }

                        /** customization handlers' attribute values can't be empty **/
                        if (m_customizationHandlers.Count > 0
                             && m_customizationHandlers[m_customizationHandlers.Count - 1].Name != string.Empty
                             && m_customizationHandlers[m_customizationHandlers.Count - 1].AssemblyName != string.Empty
                             && m_customizationHandlers[m_customizationHandlers.Count - 1].ClassName != string.Empty)
                        {
                            // Same last-entry test as Save(filename), but only handlers from index
                            // origin_customizationHandler_count on are appended; when no handler
                            // was loaded, the CustomizationHandlers container is created first.
                            if (origin_customizationHandler_count == 0)
                            {
                                XmlElement ele = doc.CreateElement("CustomizationHandlers");
                                root.AppendChild(ele);
                            }

                            for (i = origin_customizationHandler_count; i < m_customizationHandlers.Count; i++)
                            {
                                XmlNode newNode = doc.CreateNode(XmlNodeType.Element, "CustomizationHandler", null);
                                root.SelectSingleNode("//CustomizationHandlers").AppendChild(newNode);
                                XmlAttribute name = doc.CreateAttribute("name");
                                name.Value = m_customizationHandlers[i].Name;
                                XmlAttribute assembly = doc.CreateAttribute("assembly");
                                assembly.Value = m_customizationHandlers[i].AssemblyName;
                                XmlAttribute classname = doc.CreateAttribute("class");
                                classname.Value = m_customizationHandlers[i].ClassName;
                                XmlAttribute isdefault = doc.CreateAttribute("default");
                                isdefault.Value = m_customizationHandlers[i].Default.ToString().ToLower();
                                XmlAttributeCollection attrs = newNode.Attributes;
                                attrs.Append(name);
                                attrs.Append(assembly);
                                attrs.Append(classname);
                                attrs.Append(isdefault);
                            }
                        }
                        // Writes back to the same path the instance was loaded from.
                        doc.Save(m_filename);
                        doc = null;
                    }
                    else
                    {
                        throw new GardeVanException(ErrorCode.GardeVanCfg_MissSaveRoute, ResReader.GetString(ErrorCode.GardeVanCfg_MissSaveRoute.ToString()));
                    }
                }
                catch (XmlException xe)
                {
                    // Unlike Save(filename), the XmlException is rethrown after printing, so a
                    // failed read or write reaches the caller.
                    Console.WriteLine(xe.Message);
                    throw;
                }
            }
            // Reached only when no exception left the using block.
            dbg.DbgMsg("End of saving " + m_filename + " ...");
        }

        public bool EnableProfiling
        {
            set
            {
                m_enableprofiling = value;
                bSet_m_enableprofiling = true;
            }
            get { return m_enableprofiling; }
        }

        /// <summary>
        /// Setting this raises no flag; emptiness alone decides whether a save writes it.
        /// </summary>
        public string DebugLogFile
        {
            set
            {
                m_dbgLogFile = value;

            }
            get { return m_dbgLogFile; }
        }

        public LOGLEVEL DbgLevel
        {
            set
            {
                // The flag is raised before the switch, so an unmatched value still marks the
                // level as set while m_DbgLevel keeps its old number.
                bSet_m_DbgLevel = true;
                switch (value)
                {
                    case LOGLEVEL.LL_FOR_ALL:
                        m_DbgLevel = 0;
                        break;
                    case LOGLEVEL.LL_FOR_RELEASE:
                        m_DbgLevel = 1;
                        break;
                    case LOGLEVEL.LL_FOR_HIGH:
                        m_DbgLevel = 2;
                        break;
                    case LOGLEVEL.LL_FOR_NONE:
                        m_DbgLevel = 3;
                        break;
                    default:
                        dbg.DbgMsg("m_DbgLevel setting error !!!");
                        break;
                }
            }
            get
            {
                // A stored number outside 0 to 3, possible after Load, reads back as LL_FOR_RELEASE.
                LOGLEVEL temp = LOGLEVEL.LL_FOR_RELEASE;
                switch (m_DbgLevel)
                {
                    case 0:
                        temp = LOGLEVEL.LL_FOR_ALL;
                        break;
                    case 1:
                        temp = LOGLEVEL.LL_FOR_RELEASE;
                        break;
                    case 2:
                        temp = LOGLEVEL.LL_FOR_HIGH;
                        break;
                    case 3:
                        temp = LOGLEVEL.LL_FOR_NONE;
                        break;
                }
                return temp;
            }
        }

        public string ConfigXsd
        {
            set
            {
                m_configXsd = value;
            }
            get { return m_configXsd; }
        }

        public string MetaXsd
        {
            set
            {
                m_metaXsd = value;
            }
            get { return m_metaXsd; }
        }

        public uint HeartBeatInterval
        {
            set
            {
                m_heartBeat = value;
                bSet_m_heartBeat = true;
            }
            get { return m_heartBeat; }
        }

        /// <summary>
        /// The getter hands out the live list, so Add calls on it count as additions for Save()
        /// just like the setter's appended entries.
        /// </summary>
        public ArrayList EventHandler
        {
            set
            {
                // The setter appends the entries of the assigned list instead of replacing the
                // list, so Save() writes them after those that were loaded.
                m_eventHandler.AddRange(value);
            }
            get { return m_eventHandler; }
        }

        /// <summary>
        /// Get-only, but the returned collection is live; handlers added to it after Load are
        /// appended by Save() and all are written by Save(filename).
        /// </summary>
        public CustomizationHandlerDefs CustomizationHandlers
        {
            get { return m_customizationHandlers; }
        }

        public bool ConfigValidation
        {
            set
            {
                m_cfgValidation = value;
                bSet_m_cfgValidation = true;
            }
            get { return m_cfgValidation; }
        }

        public OptimizationType Optimization
        {
            set
            {
                m_optimization = value;
                bSet_m_optimization = true;
            }
            get { return m_optimization; }
        }

        public bool EnableHeartBeat
        {
            set
            {
                m_enableHeartBeat = value;
                bSet_enableHeartBeat = true;
            }
            get { return m_enableHeartBeat; }
        }

        public bool GardeVanCancelable
        {
            set
            {
                m_gardeVanCancelable = value;
                bSet_gardeVanCancelable = true;
            }
            get { return m_gardeVanCancelable; }

        }

        /// <summary>
        /// The same lock name as Save is used, so loading and saving this file do not overlap.
        /// Parse and IO errors become GardeVanCfg_OpenFail, while schema errors arrive as
        /// GardeVanCfg_NotWellFormat.
        /// </summary>
        private void Load()
        {
            using (GlobalLocker glklocker = new GlobalLocker(GlobalLockerNames.GardeVanCfg))
            {
                try
                {
                    // Validate reads the whole file with schema checking before it is parsed into
                    // doc, so a schema error stops the load before any field changes.
                    Validate();
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(m_filename);
                    // The Get helpers only overwrite fields whose element exists; others keep
                    // their defaults. Conversion failures, e.g. "yes" for a boolean or "-1" for
                    // the heart-beat interval, throw FormatException or OverflowException, which
                    // the catches below do not translate.
                    GetDbgLogFile(doc);
                    GetDbgLevel(doc);
                    GetHeartBeatInterval(doc);
                    GetConfigXsd(doc);
                    GetMetaXsd(doc);
                    GetCfgValidation(doc);
                    GetEnableProfiling(doc);
                    GetOptimization(doc);
                    // These two also record the loaded counts that Save() relies on.
                    GetEventHandler(doc);
                    GetCustomizationHandler(doc);
                    GetEnableHeartBeat(doc);
                    GetGardeVanCancelable(doc);
                }
                catch (System.IO.IOException ex)
                {
                    ErrorCode en = ErrorCode.GardeVanCfg_OpenFail;
                    string errDesc = ResReader.GetString(en.ToString());
                    throw new GardeVanException(en, errDesc, ex);
                }
                catch (XmlException ex)
                {
                    ErrorCode en = ErrorCode.GardeVanCfg_OpenFail;
                    string errDesc = ResReader.GetString(en.ToString());
                    throw new GardeVanException(en, errDesc, ex);
                }
            }
        }

        /// <summary>
        /// Leaves m_enableHeartBeat alone when the element is missing, and unlike the setter does
        /// not raise bSet_enableHeartBeat, so Save(filename) omits the element unless it is set
        /// again.
        /// </summary>
        private void GetEnableHeartBeat(XmlDocument doc)
        {
            XmlNode enableHeartBeatNode = doc.SelectSingleNode(@"//GardeVan/EnableHeartBeatInterval");
            if (enableHeartBeatNode != null)
            {
                m_enableHeartBeat = Convert.ToBoolean(enableHeartBeatNode.InnerText);
            }
        }

        private void GetGardeVanCancelable(XmlDocument doc)
        {
            XmlNode cancelableNode = doc.SelectSingleNode(@"//GardeVan/GardeVanCancelable");
            if (cancelableNode != null)
            {
                m_gardeVanCancelable = Convert.ToBoolean(cancelableNode.InnerText);
            }
        }

        private void GetDbgLogFile(XmlDocument doc)
        {
            XmlNode dbgLogFileNode = doc.SelectSingleNode(@"//GardeVan/DebugLogFile");
            if (dbgLogFileNode != null)
            {
                m_dbgLogFile = dbgLogFileNode.InnerText;
            }
        }

        private void GetDbgLevel(XmlDocument doc)
        {
            XmlNode dbgLevelNode = doc.SelectSingleNode(@"//GardeVan/DebugLogLevel");
            if (dbgLevelNode != null)
            {
                // Any integer is accepted, even outside 0 to 3; text that is not an integer throws
                // FormatException.
                m_DbgLevel = Convert.ToInt32(dbgLevelNode.InnerText);
            }
        }

        private void GetHeartBeatInterval(XmlDocument doc)
        {
            XmlNode heartbeatNode = doc.SelectSingleNode(@"//GardeVan/HeartBeatInterval");
            if (heartbeatNode != null)
            {
                m_heartBeat = Convert.ToUInt32(heartbeatNode.InnerText);
                // Unlike the other loaders this raises its flag, so a loaded interval is written
                // again by Save(filename).
                bSet_m_heartBeat = true;
            }
        }

        private void GetConfigXsd(XmlDocument doc)
        {
            XmlNode configXsdNode = doc.SelectSingleNode(@"//GardeVan/ConfigSchema");
            if (configXsdNode != null)
            {
                m_configXsd = configXsdNode.InnerText;
            }
        }

        private void GetMetaXsd(XmlDocument doc)
        {
            XmlNode metaXsdNode = doc.SelectSingleNode(@"//GardeVan/MetaSchema");
            if (metaXsdNode != null)
            {
                m_metaXsd = metaXsdNode.InnerText;
            }
        }

        private void GetCfgValidation(XmlDocument doc)
        {
            XmlNode cfgValidationNode = doc.SelectSingleNode(@"//GardeVan/ConfigValidation");
            if (cfgValidationNode != null)
            {
                m_cfgValidation = Convert.ToBoolean(cfgValidationNode.InnerText);
            }
        }

        private void GetEnableProfiling(XmlDocument doc)
        {
            XmlNode enableProfilingNode = doc.SelectSingleNode(@"//GardeVan/EnableProfiling");
            if (enableProfilingNode != null)
            {
                m_enableprofiling = Convert.ToBoolean(enableProfilingNode.InnerText);
            }
        }

        private void GetOptimization(XmlDocument doc)
        {
            XmlNode optimizationNode = doc.SelectSingleNode(@"//GardeVan/Optimization");
            if (optimizationNode != null)
            {
                // The comparison is exact and case-sensitive. Any other text, including "SPEED",
                // yields size.
                if (optimizationNode.InnerText == "speed")
                    m_optimization = OptimizationType.speed;
                else
                    m_optimization = OptimizationType.size;
            }
        }

        private void GetEventHandler(XmlDocument doc)
        {
            // Entries are appended in document order without clearing the list first.
            XmlNodeList eventlist = doc.SelectNodes(@"//GardeVan/EventHandlers/EventHandler");
            foreach (XmlNode e in eventlist)
                if (e != null) m_eventHandler.Add(e.InnerText);
            origin_eventhandler_count = m_eventHandler.Count;
        }

        /// <summary>
        /// Each CustomizationHandler element becomes one definition; a missing attribute leaves its
        /// value empty or false, and unknown attributes are ignored. The count rises per element,
        /// so, starting from the empty list after construction, it matches the number loaded.
        /// </summary>
        private void GetCustomizationHandler(XmlDocument doc)
        {
            XmlNodeList list = doc.SelectNodes(@"//GardeVan/CustomizationHandlers/CustomizationHandler");
            foreach (XmlNode node in list)
            {
                if (node != null)
                {
                    string name = string.Empty;
                    string assemblyName = string.Empty;
                    string className = string.Empty;
                    bool isdefault = false;
                    foreach (XmlAttribute attr in node.Attributes)
                    {
                        if (attr.Name == "name")
                        {
                            name = attr.Value;
                        }
                        else if (attr.Name == "assembly")
                        {
                            assemblyName = attr.Value;
                        }
                        else if (attr.Name == "class")
                        {
                            className = attr.Value;
                        }
                        else if (attr.Name == "default")
                        {
                            // "true" or "false" in any case parse; other text throws
                            // FormatException.
                            isdefault = Convert.ToBoolean(attr.Value);
                        }
                    }
                    m_customizationHandlers.Add(new CustomizationHandlerDef(name, assemblyName, className, isdefault));
                    origin_customizationHandler_count++;
                }
            }
        }

        /// <summary>
        /// Streams the file through a validating reader only to trigger schema checks; the content
        /// read is discarded.
        /// </summary>
        private void Validate()
        {
            XmlReaderSettings xmlSettings = new XmlReaderSettings();
            xmlSettings.ValidationType = ValidationType.Schema;
            string exeFolder = EnvSetting.ExeFolder;
            // The schema is always the GardeVanCfg.xsd beside the executable. ConfigSchema and
            // ConfigValidation from the file do not change it.
            string fullpath = System.IO.Path.Combine(exeFolder, "GardeVanCfg.xsd");
            // Registers the schema for elements without a namespace, as the GardeVan root has
            // none.
            xmlSettings.Schemas.Add("", fullpath);

            xmlSettings.ValidationEventHandler += new ValidationEventHandler(ValidationCallBack);
            // A null resolver stops the reader from fetching external entities or a DTD named by
            // the file.
            XmlTextReader textReader = new XmlTextReader(m_filename);
            textReader.XmlResolver = null;
            XmlReader xmlReader = XmlReader.Create(textReader, xmlSettings);
            // Each Read validates as it advances; the callback throws on the first reported error,
            // which ends the loop and leaves this method through the exception.
            while (xmlReader.Read()) { }
            xmlReader.Close();
        }

        /// <summary>
        /// Logs the message through DbgFal, then turns the validation error into GardeVanException
        /// with the schema exception kept as inner exception.
        /// </summary>
        private static void ValidationCallBack(object sender, ValidationEventArgs args)
        {
            FormosaDebug dbg = FormosaDebug.Instance;
            dbg.DbgFal(args.Message);

            ErrorCode en = ErrorCode.GardeVanCfg_NotWellFormat;
            string desc = ResReader.GetString(en.ToString());
            throw new GardeVanException(en, desc, args.Exception);
        }
    }
}
