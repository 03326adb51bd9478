using System.Diagnostics;
namespace AlmeZo.GardeVan
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Xml.Schema;

    /// <summary>
    /// This class load the report configuration from XML to in-memory objects.
    /// </summary>
    public class RptCfgLoader
    {
        private static FormosaDebug dbg = FormosaDebug.Instance;

        /// <summary>
        /// Load report configuration
        /// </summary>
        /// <param name="configPath">Config file path</param>
        /// <param name="configXsd">Config XSD file path</param>
        /// <param name="mutexName">Mutex name to protect concurrent access</param>
        /// <param name="bValidate">If true, validate the config XML against the XSD</param>
        public static ReportsConfig Load(string configPath, string configXsd, string mutexName, bool bValidate)
        {
            ReportsConfig nRpts = null;

            // Only IOException, XmlException and ArgumentException are wrapped into
            // GardeVanException; any other exception, including the GardeVanException thrown
            // by ValidationCallBack, passes through unchanged.
            try
            {
                // Validation runs before the config is built, so an invalid file never produces a
                // ReportsConfig.
                if (bValidate)
                    Validate(configPath, configXsd);

                nRpts = new ReportsConfig(configPath, mutexName);
            }
            catch (IOException ex)
            {
                ErrorCode ec = ErrorCode.ReportConfig_FileIOError;
                throw new GardeVanException(ec, ResReader.GetString(ec.ToString()), ex);
            }
            catch (XmlException ex)
            {
                ErrorCode ec = ErrorCode.ReportConfig_XmlNotWellFormat;
                throw new GardeVanException(ec, ResReader.GetString(ec.ToString()), ex);
            }
            catch (ArgumentException ex)
            {
                // An ArgumentException here is reported as an XSD validation failure, whichever
                // step raised it.
                ErrorCode ec = ErrorCode.ReportConfig_ArgumentsError;
                throw new GardeVanException(ec, ResReader.GetString(ec.ToString()), ex);
            }

            return nRpts;
        }

        /// <summary>
        /// Throwing from the handler stops validation at the first schema error or warning, instead
        /// of letting the reader collect them.
        /// </summary>
        private static void ValidationCallBack(object sender, ValidationEventArgs args)
        {
            dbg.DbgFal(args.Message);

            // Validation errors are as same as XML errors.
            ErrorCode ec = ErrorCode.ReportConfig_XmlNotWellFormat;
            string msg = ResReader.GetString(ec.ToString());
            throw new GardeVanException(ec, msg);
        }

        /// <summary>
        /// Sets up a schema validating reader for the file.
        /// </summary>
        /// <param name="filename">filename</param>
        /// <param name="configXsd">XSD file path; the default path is used when empty</param>
        public static void Validate (string filename, string configXsd) 
        {
            dbg.DbgMsg("Validating " + filename + "...");

            // The config file lock is held for the whole validation and released in the finally
            // block even when the callback throws.
            GlobalLocker l = new GlobalLocker(GlobalLockerNames.ConfigXml);
            try
            {
                // Configure our XSD validator
                XmlReaderSettings xmlSettings = new XmlReaderSettings();
                xmlSettings.ValidationType = ValidationType.Schema;
                 
                // Add the schema we will be testing our XML against
                if (configXsd == string.Empty)
                {
                    // The path of the schema file is not given.
                    // Using default path.
                    string exePath = EnvSetting.ExeFolder;
                    configXsd = Path.Combine(exePath, "Config.xsd");
                }

                // The empty namespace means the schema applies to elements with no target
                // namespace.
                xmlSettings.Schemas.Add("", configXsd);
                 
                // Handle any validation errors which we think may occur
                xmlSettings.ValidationEventHandler += new ValidationEventHandler(ValidationCallBack);
                    
                // The whole file is read, so the callback fires on the first schema error.
                XmlTextReader tr=new XmlTextReader (filename);
                
                // Create our validator using our custom settings
                XmlReader xmlReader = XmlReader.Create(tr,xmlSettings);
                while (xmlReader.Read()) { }
                
                // Close the XML reader
                xmlReader.Close();
            }
            finally
            {
                if (l != null)
                    l.Dispose();
            }
            
            dbg.DbgMsg("End of Validation.");
        }

    }
}
