using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml;
using System.Diagnostics;

namespace AlmeZo.GardeVan
{
	/// <summary>
	/// ReportTask 使用 GardeVanCfg.xml config
	/// 使用 FileMonitor 监控 cancel.txt
	/// 使用 TimerRegister 监控死机
	/// </summary>
	public class ReportTask
	{
		/// <summary>
		/// Native comparison. A non-zero return means the comparison failed, and bSame is
		/// meaningful only when it returns 0.
		/// </summary>
		[DllImport("NativeUtils.dll", CharSet=CharSet.Unicode)]
		 private static extern int IsTheSameFile(string src, string dest,
			 								 ref bool bSame);

		#region 成员变量
		private string m_inputPath = string.Empty;
		private string m_outputPath = string.Empty;
		private string m_cfgPath = string.Empty;
		private string m_dashLine = string.Empty;
		private GardeVanCfg m_cfg = null;
		private ErrorCodes m_errCodes = new ErrorCodes();
		private FormosaDebug dbg = FormosaDebug.Instance;
		private FileMonitor fileMon = null;
		private TimerRegister timerReg = null;

		// Generate reports
		private ReportMgr m_rptMgr = null;
		#endregion

		#region 构造函数
		/// <summary>
		/// An empty cfgPath selects GardeVanCfg.xml in the executable folder; see InitMembers.
		/// Paths are only stored here and are checked and made absolute in Init.
		/// </summary>
		public ReportTask(string inputPath, string outputPath, 
			string cfgPath)
		{
			m_inputPath = inputPath;
			m_outputPath = outputPath;
			m_cfgPath = cfgPath;
		}
		#endregion

		#region ExportXML工作流程

		/// <summary>
		/// Runs the whole task and never throws: every failure becomes an entry in m_errCodes, and
		/// the result is folded by GetReturnCode.
		/// </summary>
		public MainErrCode Start()
		{
			ErrorCode errCode = ErrorCode.UnExpectedError;

			try
			{
				errCode = Init();

				if (errCode == ErrorCode.Success)
				{
					// Create thread for generating reports
					ThreadStart job = new ThreadStart(GenerateReports);
					// Reports run on their own thread so the cancel monitor can stop them. A stop
					// reaches GenerateReports as a ThreadAbortException and is recorded as
					// TaskAborted.
					Thread thread = new Thread(job);

					// Start monitoring assembly changes
					AssemblyMoniker.Start();

					// Start monitoring cancel.ini
					if (m_cfg.GardeVanCancelable)
					{
						// The monitor is given the worker thread, so it must be created before
						// thread.Start.
						fileMon = new FileMonitor(m_inputPath, thread, m_cfg);				
						fileMon.Start();
					}

					// Start monitoring heart beat
					if (m_cfg.EnableHeartBeat)
					{
						// The heartbeat needs the output path and schema, so it is started only
						// after Init has made those paths absolute.
						timerReg = new TimerRegister(m_outputPath, m_cfg.ConfigXsd, 
							m_cfg.HeartBeatInterval);
						timerReg.Start();
					}

					// Start generating reports
					thread.Start();
					// Blocks until the reports are done, so the monitors in finally are stopped
					// only after the worker has ended.
					thread.Join();
				}
				else
				{
					// When Init fails, no thread or monitor is started and only Init's code is
					// recorded.
					m_errCodes.Add(errCode);
				}
			}
			catch (GardeVanException e)
			{
				// This is read from the singleton again because Init may have failed before the
				// field was refreshed.
				FormosaDebug dbg = FormosaDebug.Instance;
				// Add error code
				m_errCodes.Add(e.ErrorCode);
				if (dbg != null)
				{
					dbg.DbgEpn("ErrorCode: " + e.ErrorCode.ToString());
					ExceptionDump.Dump(e);
				}
			}
			catch (Exception e)
			{
				FormosaDebug dbg = FormosaDebug.Instance;
				// Add error code
				m_errCodes.Add(ErrorCode.UnExpectedError);

				if (dbg != null)
				{
					dbg.DbgEpn("ErrorCode: " + ErrorCode.UnExpectedError.ToString());
					ExceptionDump.Dump(e);
				}
			}
			finally
			{
				// End of the transformation
				if (AssemblyMoniker.IsStarted)
					AssemblyMoniker.Stop();

				// The monitors stay null when their option is off or when Init failed.
				if(fileMon!=null)
					fileMon.Stop();

				if(timerReg!=null)
					timerReg.Stop();
			}

			// Compute the return value of the main process
			MainErrCode retCode = GetReturnCode();

			return retCode;
		}

		#endregion

		#region 属性

		public ErrorCodes ErrCodes
		{
			get {return m_errCodes;}
		}
		public ReportMgr RptMgr
		{
			get { return m_rptMgr; }
		}

		#endregion

		#region 私有函数
		// Register all event handler
		private void RegisterEventHandlers(ReportMgr rptMgr)
		{
			// Every configured handler file must yield at least one handler, or LoadEventHandler
			// throws and the run stops before any report starts.
			FormosaDebug dbg = FormosaDebug.Instance;
			ProcessingHandlerComposite composite 
				= new ProcessingHandlerComposite(rptMgr);
			ArrayList eventHandlers = m_cfg.EventHandler;
			foreach (string eventHandlerName in eventHandlers)
			{
				dbg.DbgUsr("Loading the event handler: " + eventHandlerName);
				ArrayList handlers = LoadEventHandler(eventHandlerName);
				foreach (IProgressIndicator handler in handlers)
				{
					composite.Add(handler);				
				}
			}
		}

		/// <summary>
		/// Load the dll file and add the handler to the event handler container.
		/// </summary>
		/// <param name="handlerFileName">path</param>
		/// <returns>all found handlers</returns>
		private ArrayList LoadEventHandler(string handlerFileName)
		{
			// Any handler file that yields no IProgressIndicator class is treated as an error, not
			// skipped.
			FormosaDebug dbg = FormosaDebug.Instance;
			// Declare a handler container
			ArrayList handlers = new ArrayList();

			// Declare a object for storing instance
			IProgressIndicator handler = null;			
 			
			try
			{
				// Load assembly
				Assembly asm = LoadAssembly(handlerFileName);
				string filePath = Path.GetDirectoryName(handlerFileName);
								
				// Types are matched by the full interface name string, so a handler must implement
				// exactly this interface.
				string interfaceName = "AlmeZo.GardeVan.IProgressIndicator";
				
				// Get the class in the Assembly
				foreach(Type controller in asm.GetTypes())
				{
					// IsClass
					if(controller.IsClass)
					{
						// IProgressIndicator
						Type t = controller.GetInterface(interfaceName);
						if(t!=null)
						{
							// Requires a public parameterless constructor; otherwise
							// CreateInstance throws, and that exception is not an IOException.
							handler = (IProgressIndicator)Activator.CreateInstance(controller);
							if(handler != null)
							{
								dbg.DbgUsr("Add one event handler: " + controller.Name);
								handlers.Add(handler);
								// Add the DLL search path
								AppDomain.CurrentDomain.AppendPrivatePath(filePath);
								dbg.DbgImp("Add Relative search path: " 
									+ AppDomain.CurrentDomain.RelativeSearchPath);
							}
						}
					}
				}
			}
			catch (IOException e)
			{
				// Only I/O failures are mapped to EventHandler_OpenFail, and any other
				// exception propagates unchanged.
				ErrorCode errCode = ErrorCode.EventHandler_OpenFail;
				string errMsg = ResReader.GetString(errCode.ToString());
				throw new GardeVanException(errCode, errMsg, e);
			}

			// Verify whether event handlers exist
			if (handlers.Count == 0)
			{
				ErrorCode errCode = ErrorCode.EventHandler_InterfaceNotImplemented;
				string errMsg = ResReader.GetString(errCode.ToString());
				throw new GardeVanException(errCode, errMsg);
			}
		
			return handlers;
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
		/// Load the specified Assembly
		/// </summary>
		/// <param name="assemblyName"></param>
		/// <returns>Loadded Assembly</returns>
		private Assembly LoadAssembly(string assemblyName)
		{
			Assembly asm = null;
			// A relative name is resolved against the executable folder. A rooted name is used as
			// it stands, because Path.Combine returns the second path when it is rooted.
			string fullPath = Path.Combine(EnvSetting.ExeFolder, 
				assemblyName);
			 
			// Get a collection of assemblies currently loaded in my App Domain
			Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
				
			// If it already exists of this controller assembly
			for(int i = 0; i < asms.Length; i++)
			{
				Assembly a = asms[i];
				// Reuses an assembly that is already loaded from the same file. The comparison
				// ignores case, as Windows paths do.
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
				// Loading from bytes keeps no lock on the file on disk.
				asm = AppDomain.CurrentDomain.Load(controllerBytes);
			}

			return asm;
		}

		/// <summary>
		/// Commission report generation and return the list of errors code.
		/// </summary>
		private void GenerateReports()
		{
			// Set initial ErrorCode
			ErrorCode errCode = ErrorCode.UnExpectedError;

			// Start to generate reports
			try
			{
				// Runs on the worker thread, so exceptions are recorded here rather than thrown to
				// Start.
				dbg.DbgUsr(m_dashLine);
				dbg.DbgUsr("Report generation start.");

				// Create report manager
				m_rptMgr = new ReportMgr(m_inputPath, m_outputPath, m_cfg);				
				// register the event handlers
				this.RegisterEventHandlers(m_rptMgr);
				// generate reports
				m_rptMgr.Start();

				dbg.DbgUsr(m_dashLine);
				dbg.DbgUsr("End of report generation.");
				
				// Set return code to ErrorCode.Success
				errCode = ErrorCode.Success;
			}
			catch (GardeVanException e)
			{
				// Set error code
				errCode = e.ErrorCode;
				dbg.DbgEpn("ErrorCode: " + errCode.ToString());
				ExceptionDump.Dump(e);
			}
			catch (ThreadAbortException e)
			{
				// Set error code
				errCode = ErrorCode.TaskAborted;
				dbg.DbgEpn("ErrorCode: " + errCode.ToString());
				dbg.DbgEpn("ErrorMsg: " + ResReader.GetString(errCode.ToString()));
				ExceptionDump.Dump(e);
			}
			catch (Exception e)
			{
				// Set error code
				errCode = ErrorCode.UnExpectedError;
				dbg.DbgEpn("ErrorCode: " + errCode.ToString());
				ExceptionDump.Dump(e);
			}
			finally
			{
				// Add new error from the report manager
				if (m_rptMgr != null)
				{
					// The manager's per-report codes are added first. Then exactly one code for
					// this thread is added, which is Success when nothing failed.
					foreach (ErrorCode c in m_rptMgr.ErrCodes)
					{
						m_errCodes.Add(c);
					}
				}

				// Add new error from the current route
				m_errCodes.Add(errCode);
			}

			dbg.DbgUsr(m_dashLine);
		}

		/// <summary>
		///  Retrieve version number form the assembly 
		/// </summary>
		private string GetVersion()
		{
			Assembly asm = Assembly.GetExecutingAssembly();
			string version 
				= FileVersionInfo.GetVersionInfo(asm.Location).FileVersion;
			return version;
		}

		/// <summary>
		/// Init the members in this class
		/// </summary>
		private void InitMembers()
		{
			// An empty path means the default config. The GardeVanCfg constructor reports a
			// missing file.
			if(m_cfgPath==string.Empty)
			{
				m_cfgPath = Path.GetFullPath(Path.Combine(
					EnvSetting.ExeFolder, "GardeVanCfg.xml"));

				// The file existence will be checked in constructing 
				// GardeVanCfg object.
			}
			else
			{
				// Check the config file path for config validation
				this.CheckCfgPath(m_cfgPath);

				// The path is checked first and made absolute afterwards, so CheckPath sees the
				// path as given, including any UNC prefix.
				m_cfgPath = Path.GetFullPath(m_cfgPath);
			}

			// Set the config object
			m_cfg = new GardeVanCfg(m_cfgPath);
		
			// Check the file paths for config validation
			this.CheckInputPath(m_inputPath);
			// Both files are checked before GetFullPath, so UNC input is rejected in its original
			// form.
			this.CheckOutputPath(m_outputPath);
			
			// Transform from relative path to absolute path
			m_inputPath     = Path.GetFullPath(m_inputPath);
			m_outputPath    = Path.GetFullPath(m_outputPath);

			// Check the input/ouput files are the same
			if (File.Exists(m_inputPath) && File.Exists(m_outputPath))
			{
				// Avoid the plugin can not write result files.
				bool isSamePath = false;
				// Compared only when both files exist, because a copy onto itself would destroy
				// the input.
				int errCode = 
					IsTheSameFile(m_inputPath, m_outputPath, ref isSamePath);
				// A comparison that fails is handled like a match, so the run stops instead of
				// risking the copy.
				if (errCode != 0 || isSamePath)
				{
					if (errCode != 0)
					{
						dbg.DbgFal("Failed to compare input and output files. Error Code = " 
									+ errCode);
					}
					if (isSamePath)
					{
						dbg.DbgFal("The input file is the same as output file.");
					}

					// Reported with the output-file error code, whatever the cause.
					ErrorCode outputErrCode = ErrorCode.InvalidOutputPath;
					string msg = ResReader.GetString(outputErrCode.ToString());
					throw new GardeVanException(outputErrCode, msg);
				}
			}
			// Verify whether the existence of input file
			if (File.Exists(m_inputPath))
			{
				// Verify the input file through config validation
				if (m_cfg.ConfigValidation)
				{
					// Schema validation runs before the copy, so an invalid task file never
					// reaches the output path.
					RptCfgLoader.Validate(m_inputPath, m_cfg.ConfigXsd);
				}

				// Copy the input file to the output file
				File.Copy(m_inputPath, m_outputPath, true);
			}
			else
			{
				// If not, throw an exception.
				ErrorCode errCode = ErrorCode.InvalidInputPath;
				string msg = ResReader.GetString(errCode.ToString());
				throw new GardeVanException(errCode, msg);
			}
		}

		/// <summary>
		/// Returns an error code instead of throwing. Until the log is set up, dbg may be null, so
		/// logging is guarded.
		/// </summary>
		private ErrorCode Init()
		{
			// Set the return value is UnExpectedError
			ErrorCode retVal = ErrorCode.UnExpectedError;
	
			try
			{
				// Init the members and config report profile
				InitMembers();

				// Check profiling flag
				GlobalSetting.EnableProfiling = m_cfg.EnableProfiling;

				#region debug log settings
				// The log path is checked before the logger is pointed at it.
				this.CheckDebugLogPath(m_cfg.DebugLogFile);
				// Transform from relative path to absolute path
				string debugLogFile = Path.GetFullPath(m_cfg.DebugLogFile);
				if (dbg == null)
				{
					FormosaDebug.Instance.Init(debugLogFile, true, true);
				}
				else
				{
					dbg.FilePath = debugLogFile;
				}
				// Refreshes the field in case the singleton was null when this object was built.
				dbg = FormosaDebug.Instance;
				dbg.LogLevel = m_cfg.DbgLevel;

				// Set ResMan
				m_dashLine = ResReader.GetString(
					"DashLine");
				dbg.DbgUsr(m_dashLine);
				dbg.DbgUsr("GardeVan Start. Version: " + this.GetVersion());
				dbg.DbgUsr(m_dashLine);
				dbg.DbgUsr("Input Xml: " + m_inputPath);
				dbg.DbgUsr("Configuration File: " + m_cfgPath);
				dbg.DbgUsr("Debug Log: " + debugLogFile);
				#endregion

				// The function is set to success.
				retVal = ErrorCode.Success;
			}
			catch (GardeVanException e)
			{
				// Set error code
				retVal = e.ErrorCode;

				if (dbg != null)
				{
					dbg.DbgEpn("ErrorCode: " + retVal.ToString());
					ExceptionDump.Dump(e);
				}
			}
			catch (Exception e)
			{
				// Set error code
				retVal = ErrorCode.UnExpectedError;

				if (dbg != null)
				{
					dbg.DbgEpn("ErrorCode: " + retVal.ToString());
					ExceptionDump.Dump(e);
				}
			}

			return retVal;
		}

		/// <summary>
		/// Check debug log file path whether valid
		/// </summary>
		/// <param name="path">debug log file path</param>
		private void CheckDebugLogPath(string path)
		{
			CheckPath(path, ErrorCode.InvalidDebugLogPath);
		}

		/// <summary>
		/// Check input file path whether valid
		/// </summary>
		/// <param name="path">input file path</param>
		private void CheckInputPath(string path)
		{
			CheckPath(path, ErrorCode.InvalidInputPath);
		}

		/// <summary>
		/// Check output file path whether valid
		/// </summary>
		/// <param name="path">output file path</param>
		private void CheckOutputPath(string path)
		{
			CheckPath(path, ErrorCode.InvalidOutputPath);
		}

		/// <summary>
		/// Check configuration file path whether valid
		/// </summary>
		/// <param name="path">configuration file path</param>
		private void CheckCfgPath(string path)
		{
			CheckPath(path, ErrorCode.InvalidConfigPath);
		}

		/// <summary>
		/// Check file path whether valid
		/// </summary>
		/// <param name="path">file path</param>
		private void CheckPath(string path, ErrorCode errCode)
		{
			// If path is not valid or it is UNC
			if (!IsPathValid(path) || IsUNC(path))
			{
				string msg = ResReader.GetString(errCode.ToString());
				throw new GardeVanException(errCode, msg);
			}
		}

		/// <summary>
		/// Verify whether the path is valid including
		/// local path and UNC integrating with IsUNC function
		/// </summary>
		/// <param name="path">file path used to verify</param>
		/// <returns>true if path is valid, else false</returns>
		private bool IsPathValid(string path)
		{
			bool isValid = false;

			try
			
			{
				// Only the parent folder must exist. The file itself may be absent.
				string temp = Path.GetFullPath(path);
				if (Directory.Exists(Path.GetDirectoryName(temp)))
				{
					isValid = true;
				}
			}
			catch (ArgumentException)
			{
				isValid = false;
			}
			catch (NotSupportedException)
			{
				isValid = false;
			}
		
			return isValid;
		}

		/// <summary>
		/// Verify whether the path is UNC
		/// </summary>
		/// <param name="path">path used to verify</param>
		/// <returns>true if the path is UNC, else false</returns>
		private bool IsUNC(string path)
		{
			bool isUNC = false;
			// Only a leading double backslash counts as UNC. A mapped drive letter passes.
			if(path.StartsWith(@"\\"))
			{
				isUNC = true;
			}

			return isUNC;
		}

		/// <summary>
		/// Compute the return code of the main process
		/// </summary>
		private MainErrCode GetReturnCode()
		{
			// Return Value of the main process
			MainErrCode retCode = MainErrCode.Fail;

			// Flag for fatal error and warning
			bool isExistFatalError = false;
			bool isExistWarning = false;
				
			// Check error code from error code container
			foreach (ErrorCode temp in m_errCodes)
			{
				// Check fatal error
				if (temp == ErrorCode.TaskAborted)
				{
					isExistFatalError = true;
				}
				// Check warnning status
				else if (temp != ErrorCode.Success)
				{
					isExistWarning = true;
				}
			}

			if (isExistFatalError)
			{
				retCode = MainErrCode.Cancel;
			}
			else if (isExistWarning)
			{
				retCode = MainErrCode.Fail;
			}
			else
			{
				retCode = MainErrCode.Success;
			}		
	
			return retCode;
		}

		#endregion

	}
}
