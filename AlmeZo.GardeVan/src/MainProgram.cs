/*
 * Console entry point that may pause at startup, opens a log, reads /input:, /outxml: and /config:
 * arguments into static fields, and passes them to a ReportTask whose Start result becomes the
 * process exit code. Any exception is caught, logged with an error code and mapped to Fail.
 * CheckParameters must run before the ReportTask is built, because the constructor takes the
 * static fields it fills. bFinished is set after the return code has been logged.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Timers;
using System.Reflection;
using System.Threading;

namespace AlmeZo.GardeVan
{
	internal class MainProgram
	{
		[STAThread]
		static int Main(string[] args)
		{
			System.Diagnostics.FormosaDebug fdbg = null;
			ReportTask task = null;
			try
			{
                // If this marker file exists, startup waits 20 seconds (20000 ms) before anything
                // else runs, including log setup.
                if (File.Exists(@"c:\IMSDelayStartup.txt"))
                {
                    System.Threading.Thread.Sleep(20000);
                }
                // ExeFolder is set before the log is initialised, so it is in place before any
                // later step runs.
                EnvSetting.ExeFolder = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
				System.Diagnostics.FormosaDebug.Instance.Init("GardeVan.log", true, true);
				fdbg = System.Diagnostics.FormosaDebug.Instance;
				fdbg.DbgUsr("Checking parameters. Version: " + GetVersion());
				// On bad arguments, usage is written to both the console and the log, and no
				// ReportTask is created.
				if (!CheckParameters(args))
				{
					Console.WriteLine("Invalid parameters.");
					DumpUsageToConsole();
					fdbg.DbgFal("Invalid parameters.");
					DumpUsageToLog();
					return (int)MainErrCode.Fail;
				}
				fdbg.DbgUsr("/input:" + m_inputFile);
                fdbg.DbgUsr("/outxml:" + m_outputFile);
                fdbg.DbgUsr("/config:" + m_cfgFile);
				task = new ReportTask(m_inputFile, m_outputFile,m_cfgFile);
				// The exit code comes straight from task.Start(), so its value decides what Main
				// returns.
				m_errCode = task.Start();
			}
			catch (GardeVanException tmrex)
			{
				// The handlers fetch the instance again because fdbg is still null when the
				// failure happens before it is assigned.
				fdbg = System.Diagnostics.FormosaDebug.Instance;
				m_errCode = MainErrCode.Fail;
				if (fdbg != null)
				{
					fdbg.DbgEpn("ErrorCode: " + tmrex.ErrorCode.ToString());
					ExceptionDump.Dump(tmrex);
				}
			}
			catch (Exception ex)
			{
				fdbg = System.Diagnostics.FormosaDebug.Instance;
				m_errCode = MainErrCode.Fail;
				if (fdbg != null)
				{
					fdbg.DbgEpn("ErrorCode: " + ErrorCode.UnExpectedError.ToString());
					ExceptionDump.Dump(ex);
				}
			}
            // The result is logged even on failure. m_errCode stays Fail unless task.Start()
            // returns a value.
            if (System.Diagnostics.FormosaDebug.Instance != null)
			    System.Diagnostics.FormosaDebug.Instance.DbgUsr("Return Code: " + m_errCode.ToString());
			bFinished = true;
			return (int)m_errCode;
		}

        private static bool CheckParameters(string[] args)
		{
			bool bValid = false;
			string szIn = "/input:";
			string szOut = "/outxml:";
            string szCfg = "/config:";
			System.Diagnostics.FormosaDebug fdbg = System.Diagnostics.FormosaDebug.Instance;
			int i;
            string arg;
            // With fewer than two arguments no parsing happens, so the file fields stay empty and
            // validation fails.
            if ( args.Length >= 2 )
            {
                for (i = 0; i < args.Length; i++)
                {
                    arg = args[i];
                    fdbg.DbgUsr("Params["+i+"] = "+arg);
                    // Prefixes are matched case-sensitively, and a repeated prefix overwrites the
                    // earlier value. For example, "/input: a.xml " becomes "a.xml" after Substring
                    // and Trim.
                    if (arg.StartsWith(szIn))
					{
                        m_inputFile = arg.Substring(szIn.Length).Trim();
					} else if (arg.StartsWith(szOut))
					{
						m_outputFile = arg.Substring(szOut.Length).Trim();
					} else if (arg.StartsWith(szCfg))
                    {
                        m_cfgFile = arg.Substring(szCfg.Length).Trim();
                    }
                }
            }
            // Only input and output are required and /config: may be missing. A bare "/input:"
            // trims to an empty string, so it is rejected like an absent one.
            if (m_inputFile != string.Empty && m_outputFile != string.Empty)
            {
                    bValid = true;
            }
			return bValid;
		}

		private static string GetVersion()
		{
			Assembly a = Assembly.GetExecutingAssembly();
			string v = FileVersionInfo.GetVersionInfo(a.Location).FileVersion;
			return v;
		}

		private static void DumpUsageToConsole()
		{
			Console.WriteLine("/input:{input xml}           Report configuration xml file.");
			Console.WriteLine("/outxml:{output xml}         Output xml file.");
            Console.WriteLine("/config:{configuration xml}  GardeVan configuration xml file.");
            Console.WriteLine("Example: GardeVan.exe /input:input.xml /outxml:result.xml /config:GardeVanCfg.xml");
		}

		private static void DumpUsageToLog()
		{
			System.Diagnostics.FormosaDebug fdbg = System.Diagnostics.FormosaDebug.Instance;
            fdbg.DbgUsr("/input:{input xml}           Report configuration xml file.");
            fdbg.DbgUsr("/outxml:{output xml}         Output xml file.");
            fdbg.DbgUsr("/config:{configuration xml}  GardeVan configuration xml file.");
            fdbg.DbgUsr("Example: GardeVan.exe /input:input.xml /outxml:result.xml /config:GardeVanCfg.xml");
		}

		#region private member data
        /// <summary>
        /// Set to true just before Main returns.
        /// </summary>
        internal static bool bFinished = false;
		static string dashLine = string.Empty;
        static string m_inputFile = string.Empty;
        static string m_outputFile = string.Empty;
        static string m_cfgFile = string.Empty;
		static MainErrCode m_errCode = MainErrCode.Fail;
		#endregion
	}
}
