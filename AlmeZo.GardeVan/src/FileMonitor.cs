using System.Diagnostics;
namespace AlmeZo.GardeVan
{
    using System;
    using System.IO;
    using System.Threading;

    /// <summary>
    /// FileMonitor monitors the change of the report configuration file and
    /// aborts the report generation thread when a cancel command is detected.
    /// </summary>
    public class FileMonitor
    {
        private FileSystemWatcher watcher = new FileSystemWatcher();
        private FormosaDebug dbg = FormosaDebug.Instance;
        private Thread m_genRptThread = null;
        private GardeVanCfg m_cfg = null;
        private bool m_isStarted = false;

        /// <summary>
        /// The watcher is configured here but raises nothing until Start is called.
        /// </summary>
        public FileMonitor(string configPath, Thread genRptThread, GardeVanCfg cfg)
        {
            m_genRptThread = genRptThread;
            m_cfg = cfg;

            // Assign the folder to be monitored to watcher.Path
            watcher.Path = Path.GetDirectoryName(Path.GetFullPath(configPath));
            dbg.DbgImp("File Monitor Path: " + watcher.Path);

            /* Watch for changes in LastWrite times. */   
            watcher.NotifyFilter = NotifyFilters.LastWrite;

            // Only watch files with the configuration file name.
            watcher.Filter = Path.GetFileName(configPath);
            dbg.DbgImp("File Monitor Filter: " + watcher.Filter);

            // Just watch the specified folder, not include its children.
            watcher.IncludeSubdirectories = false;
        }

        public void Start()
        {
            // The flag is set before events are enabled, so OnChanged never skips an early event
            // because of it.
            m_isStarted = true;

            // Subscribe the file change event
            watcher.Changed += new FileSystemEventHandler(OnChanged);

            // Start watch for changes in the specified directory.
            watcher.EnableRaisingEvents = true;
        }

        public void Stop()
        {
            // The flag is cleared first, so a handler already running on a watcher thread skips
            // its logging once Stop has begun.
            m_isStarted = false;

            // Close the monitor
            watcher.EnableRaisingEvents = false;

            watcher.Changed -= new FileSystemEventHandler(OnChanged);
            
            // Clearing the thread reference means a cancel detected after Stop cannot abort the
            // generation thread.
            m_genRptThread = null;
        }

        // Define the event handler. 
        private void OnChanged(object source, FileSystemEventArgs e)
        {
            dbg.DbgMsg("File changed detected.");
            if (m_isStarted == true)
            {
                try
                {
                    dbg.DbgMsg("Try to load report configuration file: " + e.FullPath);
                    // The file is reloaded on each change, and validated only when
                    // m_cfg.ConfigValidation is set.
                    ReportsConfig rs = RptCfgLoader.Load(e.FullPath, m_cfg.ConfigXsd, GlobalLockerNames.ConfigXml, m_cfg.ConfigValidation);
                    bool cancelFlag = false;

                    dbg.DbgMsg("Checking report state. Report Counts: " + rs.Count);
                    // A single report in the Cancel state is enough to abort the whole generation.
                    for (int i = 0; i < rs.Count; i++)
                    {
                        dbg.DbgMsg("ReportState " + i + " :" + rs[i].ReportState);
							if (rs[i].ReportState == ReportState.CANCELED)
							{
								cancelFlag = true;
								break;
							}
                    }

				    if (cancelFlag)
					{
						dbg.DbgUsr("Cancel command detected. Abort report generation process.");
						if (m_genRptThread != null)
						{
							// Thread.Abort raises ThreadAbortException in the generation thread,
							// which ends all remaining reports.
							m_genRptThread.Abort();
						}
					}
                }
                catch (GardeVanException ec)
                {
                    // Errors raised after Stop are not logged, since the monitor is then being
                    // shut down.
                    if (m_isStarted == true)
                    {
                        dbg.DbgEpn("Encounter an exception in FileMonitor.");
                        dbg.DbgEpn("ErrorCode: " + ec.ErrorCode);
                        ExceptionDump.Dump(ec);
                    }
                }
                catch (Exception ex)
                {
                    if (m_isStarted == true)
                    {
                        dbg.DbgEpn("Encounter an exception in FileMonitor.");
                        dbg.DbgEpn("ErrorCode: " + ErrorCode.UnExpectedError);
                        ExceptionDump.Dump(ex);
                    }
                }
            }

            dbg.DbgMsg("End of FileMonitor.OnChanged.");
        }
    }
}
