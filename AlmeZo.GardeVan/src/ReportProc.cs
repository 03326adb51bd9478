using System.Diagnostics;
using System;
using System.Data;
using System.Collections;
using System.Reflection;
using System.IO;
using System.Threading;

namespace AlmeZo.GardeVan
 {
	/// <summary>
	/// ReportProc 主要用來掌控 report 的相關工作。
	///            Load Meta-data        
	///            Retrieve DataSet  
	///            Start to generate report
	///            ErrorCode
	/// </summary>
	public class ReportProc
	{

		/// <summary>
		/// Members  
		/// </summary>
		// Data for Report
		private DataSet m_ds = new DataSet();
		private ReportsConfig m_configFile = null;
		private ReportsConfig m_outputFile = null;
		private ReportConfig m_config = null;
		private ReportConfig m_outCfg = null;
		private string m_configPath = string.Empty;
		// For improving report performance	
		private string m_dataXmlPath = string.Empty;
		// Define error code
		private ErrorCode m_errCode = ErrorCode.UnExpectedError;

		// GardeVan.xml
		private GardeVanCfg m_cfg = null;

		// Singleton instance
		private FormosaDebug dbg = FormosaDebug.Instance;
	
		/// <summary>
		/// 工作程序.Init 需外界傳入三個參數:
		/// ReportsConfig configFile 是當次 Input Xml 的 TaskFile 
		/// ReportsConfig outputFile 是當次 Output Xml 初始化的文件
		/// int i 代表 ReportsConfig 裡的第 i 個 ReportConfig
		/// GardeVanCfg cfg 代表 Task 所使用的設定檔
		/// </summary>
		/// <param name="configFile"></param>
		/// <param name="i"> the index of {"Reports/Report"}</param>
		/// <param name="cfg"></param>
		public ReportProc(ReportsConfig configFile, ReportsConfig outputFile, 
			int i, GardeVanCfg cfg)
		{
			// The same index i is used in both files, so the output file must list its reports in
			// the same order as the task file.
			m_configFile = configFile;
			m_outputFile = outputFile;
			m_config = m_configFile[i];
			m_outCfg = m_outputFile[i];
			m_cfg =cfg;
		}

		public void Start()
		{
			// A missing report config is thrown rather than recorded, and the report state is left
			// untouched.
			if(m_configFile!=null && m_config!=null)
			{
				// Set the initial error code
				m_errCode = ErrorCode.UnExpectedError;

				try
				{
					// Mark the state: In progress
					m_outCfg.ReportState = ReportState.INPROGRESS;
					// This date is written here only so the InProgress entry has a value. It is
					// overwritten when the report ends.
					m_outCfg.FinishedDate = DateTime.Now;
					// XML structure has changed
					m_outputFile.IsOutXmlFile = true;
					// The InProgress state is saved before any work, so the output file shows the
					// running report even if the process dies.
					m_outputFile.Save();

					// Set meta-data path
					string metaPath = RemoveExtension(
						m_config.TemplateFile) + ".xml";
				
					// Load meta-data
					dbg.DbgMultiLine(LOGTYPE.IMP, 
						"\nRead meta-data: " + metaPath);
					MetaWrapper metaData 
						= GetMetaData(metaPath, m_cfg.MetaXsd);

					// Loop Report element
					// Retrieve DataSet
					dbg.DbgMultiLine(LOGTYPE.IMP, 
						"\nRetrieve DataSet");
					RetrieveDataSet(
						m_configFile.DataSource.Connection.ToString(), 
						m_configFile.DataSource.Password.ToString(),
						metaData, m_config);

					// Start to generate report
					dbg.DbgMultiLine(LOGTYPE.IMP, 
						"\nStart to generate report");
					GenerateReport(m_config, metaData);

					// Set to error code: OK
					m_errCode = ErrorCode.Success;
				}
				catch (GardeVanException e)
				{
					// Set error code
					m_errCode = e.ErrorCode;

					// The code is recorded and then rethrown, so ReportMgr sees the failure and
					// the finally block still saves the state.
					throw;
				}
				catch (ThreadAbortException)
				{
					// Set error code
					m_errCode = ErrorCode.TaskAborted;

					throw;
				}
				catch (Exception)
				{
					// Set error code
					m_errCode = ErrorCode.UnExpectedError;

					throw;
				}
				finally
				{
					// Success maps to DONE, TaskAborted to CANCELED, and every other code to
					// FAIL.
					if (m_errCode == ErrorCode.Success)
					{
						m_outCfg.ReportState = ReportState.DONE;
						
					}
					else if (m_errCode == ErrorCode.TaskAborted)
					{
						m_outCfg.ReportState = ReportState.CANCELED;
					}
					else
					{
						m_outCfg.ReportState = ReportState.FAIL;
					}

					m_outCfg.FinishedDate = DateTime.Now;
					m_outputFile.IsOutXmlFile = true;
					// The state is saved on every outcome, including cancellation.
					m_outputFile.Save();
				}
			}
			else
			{
				ErrorCode errCode = ErrorCode.ReportConfig_ArgumentsError;
				throw new GardeVanException(errCode, 
					ResReader.GetString(errCode.ToString()));
			}
		}

		#region Properties
		public ReportsConfig ConfigFile
		{
			get { return m_configFile; }
		}
		public ReportConfig Config
		{
			get { return m_config; }
		}	
		public ErrorCode ErrCode
		{
			get { return m_errCode; }
		}
		#endregion
		/// <summary>
		/// Retrieve meta-data form the specified meta-data path
		/// </summary>
		/// <param name="metaPath">MetaData path</param>
		/// <param name="metaXsd">the schema of the meta-data</param>
		/// <returns></returns>
		private MetaWrapper GetMetaData(string metaPath, 
			string metaXsd)
		{
			dbg.DbgMsg("metaPath=" + metaPath);
			dbg.DbgMsg("metaXsd=" + metaXsd);

			MetaWrapper metaData = new MetaWrapper(metaPath, metaXsd);

			return metaData;
		}

		/// <summary>
		/// 將處理好要給 Report Template 的 Data Set 的 function
		/// </summary>
		/// <param name="connectionStr">db connection string</param>
		/// <param name="metaData">meta-data</param>
		/// <param name="rptCfg">the ReportConfig of the report</param>
		private void RetrieveDataSet(string connectionStr, string Password, 
			MetaWrapper metaData, ReportConfig rptCfg)
		{
			DataManager dm = new DataManager(connectionStr, Password, 
				metaData, rptCfg);
			
			// Check optimization setting
			if (m_cfg.Optimization == OptimizationType.speed)
			{
				// The speed option keeps the data in memory. The other mode writes a data file
				// that the template reads from disk.
				dm.GenerateDataSet(m_ds);
				// The name of dataset is "GardeVan"
				m_ds.DataSetName = "GardeVan";
				dbg.DbgUsr("m_cfg.Optimization == OptimizationType.speed");
			}
			else
			{
				// Check whether the path of the report exists.
				this.CheckOutputPath();				

				// Get data file name
				string dataFile = rptCfg.ID + "Data.xml";
				// For example, ID "R1" gives OutputPath\R1Data.xml, with a debug copy named
				// R1Data.xmlBak.xml.
				m_dataXmlPath = Path.Combine(rptCfg.OutputPath, dataFile);
				dbg.DbgUsr("m_dataXmlPath=" + m_dataXmlPath);
				// To prevent reusing data.xml of last time, delete it at first.
				if (File.Exists(m_dataXmlPath))
				{
					File.Delete(m_dataXmlPath);
				}
				// Generate data.xml		
				dm.GenerateDataSet(m_dataXmlPath);
				// Copy for debug
				if (File.Exists(m_dataXmlPath))
				{
					File.Copy(m_dataXmlPath, m_dataXmlPath+"Bak.xml", true);
				}
				else
				{
					dbg.DbgFal(m_dataXmlPath + " is not generated");
				}
			}
		}

		#region GenerateReport
		/// <summary>
		/// 將處理好要給 Report Template 的 Data Set 、 Report Config 及 Meta-data
		/// 送到實作 IReportor 的工具(如, CrystalReportImpl) 來生出 Report
		/// </summary>
		/// <param name="m_config">Reports.xml 解析後的 Report Config 物件</param>
		/// <param name="meta">Meta-data 解析後的物件</param>
		private void GenerateReport(ReportConfig m_config, 
			MetaWrapper meta)
		{
			GeneralReporter reporter = null;

			try
			{
				reporter = ReportFactory.CreateGenerator(m_config.EngineType);
				
				// Handlers subscribe before the template is opened, so they see every event the
				// reporter raises.
				RegisterCustomizationHandlers(reporter, meta);

				dbg.DbgUsr("Engine type: " + m_config.EngineType.ToString());
				dbg.DbgMultiLine(LOGTYPE.IMP, "\nOpen report template: " + 
					m_config.TemplateFile);
				reporter.Open(m_config.TemplateFile);
				
				dbg.DbgMultiLine(LOGTYPE.IMP, 
					"\nSet the data source to the report template");
				// Check optimization setting
				if (m_cfg.Optimization == OptimizationType.speed)
				{
					// Only the speed path hands over the in-memory DataSet. The field is released
					// afterwards, so this object cannot produce a second report.
					reporter.SetDataSource(m_ds);
					// Release reference:
					m_ds = null;
				}
				else
				{
					reporter.SetDataSource(m_dataXmlPath);
				}
				
				dbg.DbgMultiLine(LOGTYPE.IMP, 
					"\nPass the parameters to the report template");
				reporter.Parameters = m_config.Parameters;
				DumpParameters(reporter.Parameters);

				/*  Check whether the path of the report exists.
				 *  Ex: "C:\GardeVan\Reports\16767\Report2.xml". If the path 
				 *  doesn't exist, crystal reports will throw an exception.
				 *  But if the full path of the target file is too long, 
				 *  it will cause a cross-border. 
				 * */
				// Verify whether the path of the report exists
				this.CheckOutputPath();

				// Set the target file name
				string path = Path.Combine(Path.GetFullPath(m_config.OutputPath), 
					m_config.ID + "." + m_config.ExportType.ToString());
				
				dbg.DbgMultiLine(LOGTYPE.IMP, "\nExport the report to the disk");
				// dump the export data to the log
				dbg.DbgUsr("Export format: " + m_config.ExportType.ToString());
				dbg.DbgUsr("Export path: " + path);
				// Export the report as specified format.
				dbg.DbgUsr("Exporting report.");
				reporter.ExportToDisk(m_config.ExportType, path);
				dbg.DbgUsr("End of report export.");

				// Record the result path
				m_outCfg.OutputPath = path;
			}
			finally
			{
				// close report template
				if (reporter != null)
				{
					// The template is closed on every path, including after an exception, but only
					// if it was opened.
					if (reporter.IsOpen)
					{
						reporter.Close();
					}
				}
			}
		}
		#endregion
		#region private functions
		/// <summary>
		/// Remove the extension name from the file path name and
		/// return the result.
		/// </summary>
		/// <param name="filePathName">the path name of a file
		/// ex. C:\Reports\12345\Report.rpt
		/// </param>
		private string RemoveExtension(string filePathName)
		{
			return Path.Combine(Path.GetDirectoryName(filePathName),
				Path.GetFileNameWithoutExtension(filePathName));
		}

		/// <summary>
		/// Dump GardeVan parameters
		/// </summary>
		/// <param name="parameters"></param>
		private void DumpParameters(Hashtable parameters)
		{
			dbg.DbgMultiLine(LOGTYPE.IMP, "Parameters:");
			IDictionaryEnumerator dicEnum = parameters.GetEnumerator();
			while (dicEnum.MoveNext())
			{
				// Keys and values must be strings, or the cast throws InvalidCastException.
				string key = (string) dicEnum.Key;
				string val = (string) dicEnum.Value;
				dbg.DbgUsr(key + ": " + val);
			}
		}

		/// <summary>
		/// Registe Customization handlers
		/// </summary>
		private void RegisterCustomizationHandlers(GeneralReporter reporter, 
			MetaWrapper meta)
		{
			FormosaDebug dbg = FormosaDebug.Instance;
			Customizations customizationList = meta.CustomizationList;
			CustomizationHandlerDefs handlers = m_cfg.CustomizationHandlers;
			// Only customizations marked as handlers need a definition. The first definition with
			// the same name is used.
			foreach(Customization c in customizationList)
			{
				// Register the valid customization handler
				if(c.IsHandler)				
				{
					dbg.DbgUsr("Finding the customization handler for "
						+ c.Name);

					// Find the customization handler definition
					 BaseHandler handler = null;
					// Check if found the handler definition
					bool isFound = false;
					foreach(CustomizationHandlerDef h in handlers)
					{
						// Find the handler
						if(c.Name==h.Name)
						{
							isFound = true;

							// Load the customization handler
							dbg.DbgUsr("Loading the customization handler: " 
								+ h.AssemblyName);
							handler = LoadCustomizationHandler(
								h.AssemblyName, h.ClassName);
							break;
						}
					}

					// The handler is not found in GardeVanCfg.xml
					if(!isFound)
					{
						// A handler customization with no definition of that name in the config
						// stops the report.
						ErrorCode errCode 
							= ErrorCode.CustomizationHandler_NotDefined;
						string errMsg = ResReader.GetString(errCode.ToString());
						throw new GardeVanException(errCode, errMsg);
					}
					// Check the existence of the handler
					if (handler == null)
					{
						// The definition was found, but no matching class was loaded from its
						// assembly.
						ErrorCode errCode = ErrorCode.CustomizationHandler_InterfaceNotImplemented;
						string msg = ResReader.GetString(errCode.ToString());
						throw new GardeVanException(errCode, msg);
					}
					handler.Subscrible(reporter);
				}				
			}
		}

		/// <summary>
		/// Support customization handler
		/// </summary>
		private BaseHandler LoadCustomizationHandler(string assemblyName, 
			string className)
		{
			FormosaDebug dbg = FormosaDebug.Instance;

			// Declare a object for storing instance
			BaseHandler handler = null;			
 			
			try
			{
				// Load asssembly
				Assembly asm = LoadAssembly(assemblyName);
				string filePath = Path.GetDirectoryName(assemblyName);
								
				// Get the class in the Assembly
				foreach(Type controller in asm.GetTypes())
				{
					// Check controller class and expected  by class name
					if(controller.Name==className && controller.IsClass)
					{
						// Check whether it is inherited form BaseHandler
						string baseName = 
							"AlmeZo.GardeVan.BaseHandler";
						// Only direct subclasses of BaseHandler match. A class deriving through an
						// intermediate type is ignored.
						if (controller.BaseType.FullName == baseName)
						{
							dbg.DbgUsr(
								"Add one customization handler: " 
								+ controller.Name);
							// If several classes match the name, the last one found is returned.
							handler = (BaseHandler)Activator.CreateInstance(
								controller);

							// Add the DLL search path
							AppDomain.CurrentDomain.AppendPrivatePath(filePath);
							dbg.DbgImp("Add Relative search path: " 
								+ AppDomain.CurrentDomain.RelativeSearchPath);
						}
					}
				}
			}
			catch (IOException e)
			{
				// Only I/O failures are mapped here, and other loading errors propagate unchanged.
				ErrorCode errCode 
					= ErrorCode.CustomizationHandler_OpenFail;
				string errMsg = ResReader.GetString(errCode.ToString());
				throw new GardeVanException(errCode, errMsg, e);
			}
			
			return handler;
		}

		/// <summary>
		/// Load the file using the stream
		/// </summary>
		/// <param name="filename">path</param>
		/// <returns>stream</returns>
		private byte[] LoadFile(string filename)
		{			
			// Open the file into a stream
			FileStream fs = new FileStream(filename, FileMode.Open);
			byte[] bytes = new byte[fs.Length];
			// Load the file into the byte
			fs.Read(bytes, 0, bytes.Length);
			fs.Close();

			return bytes;
		}

		/// <summary>
		/// Load the specific Assembly
		/// </summary>
		/// <param name="assemblyName"></param>
		/// <returns>Loadded Assembly</returns>
		private Assembly LoadAssembly(string assemblyName)
		{
			Assembly asm = null;
			string fullPath = Path.Combine(EnvSetting.ExeFolder, 
				assemblyName);
			 
			// Get a collection of assemblies currently loaded in my App Domain
			Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();							

			// If it already exists of this controller assembly
			for(int i = 0; i < asms.Length; i++)
			{
				Assembly a = asms[i];
				if(a.Location.ToLower()==fullPath.ToLower())	
				{
					asm = a;
					break;
				}
			}
			
			// dynamic load(.NET Framework)
			if(asm==null)
			{
				// Load the specific file into the memory
				byte[] controllerBytes = LoadFile(fullPath);
				asm = AppDomain.CurrentDomain.Load(controllerBytes);
			}

			return asm;
		}
		#endregion

		#region Check output path whether existing

		/// <summary>
		/// Check output path whether existing
		/// </summary>
		private void CheckOutputPath()
		{
			// A relative OutputPath is resolved against the current directory, not the executable
			// folder.
			if (!Directory.Exists(Path.GetFullPath(m_config.OutputPath)))
			{
				ErrorCode errCode = ErrorCode.ReportConfig_OutputFolderNotExist;
				string msg = ResReader.GetString(errCode.ToString());
				throw new GardeVanException(errCode, msg);
			}
		}
		#endregion

	}
}
