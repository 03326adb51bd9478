/*
 * Reloads the output report list, sets every entry's FinishedDate to the current time and saves
 * the list, as the handler for each timer tick. Exceptions are logged and dumped, and none leaves
 * the handler.
 */
using System;

namespace AlmeZo.GardeVan
{
	/// <summary>
	/// HeartBeatSender 的摘要描述。
	/// </summary>
	public class HeartBeatSender
	{
		/// <summary>Dynamic link to workload file - output file.</summary>
		private string m_outputPath = string.Empty;
		/// <summary>XML 檔驗證格式。</summary>
		private string m_configXsd = string.Empty;

		private bool m_bValidate = true;
		public bool Validation { set {m_bValidate = value;} }

        private System.Diagnostics.FormosaDebug dbg = System.Diagnostics.FormosaDebug.Instance;

		public HeartBeatSender(string outputPath, string configXsd)
		{
			m_outputPath = outputPath;
			m_configXsd  = configXsd;
		}

		public void Send(object source, System.Timers.ElapsedEventArgs e)
		{
			try
			{
				// The list is reloaded on each tick rather than kept, so each save starts from the
				// file's current contents. It uses the same OutXml locker name that ReportMgr uses
				// when it loads the output file.
				ReportsConfig outputCfg = RptCfgLoader.Load(m_outputPath, m_configXsd, GlobalLockerNames.OutXml, m_bValidate);

				// 寫入心跳時間。
				for(int rptIndex=0; rptIndex < outputCfg.Count; ++rptIndex)
				{
					outputCfg[rptIndex].FinishedDate = DateTime.Now; 
				}

				outputCfg.Save();
			}
			catch (GardeVanException ex)
			{
				dbg.DbgEpn("Encounter an exception in FileMonitor.");
				dbg.DbgEpn("ErrorCode: " + ex.ErrorCode);

				ExceptionDump.Dump(ex);
			} // try-catch
			catch (Exception ex)
			{
				dbg.DbgEpn("Encounter an exception in FileMonitor.");
				// Non-GardeVan exceptions carry no error code, so UnExpectedError is logged in its
				// place.
				dbg.DbgEpn("ErrorCode: " + ErrorCode.UnExpectedError.ToString());

				ExceptionDump.Dump(ex);
			} // try-catch
		} // void Send()
	}
}
