/*
 * Drives the heartbeat. Start creates a HeartBeatSender for the output file and attaches its Send
 * to a repeating System.Timers.Timer, and Stop disposes that timer. Validation must be set before
 * Start, because Start copies the flag into the sender once.
 */
namespace AlmeZo.GardeVan
{
	/// <summary>
	/// TimerRegister 的摘要描述。
	/// </summary>
	public class TimerRegister
	{
		/// <summary>Property declare.</summary>
		private System.Timers.Timer m_timer = null;
		/// <summary>成品報表輸出檔案，預期要周期性寫入成果報表，比較可靠性；或許未來該可靠性也由 Crystal Report 提供。</summary>
		private string m_outputPath = string.Empty;
		/// <summary>XML 檔驗證格式。</summary>
		private string m_configXsd = string.Empty;
		/// <summary>心跳週期。</summary>
		private long m_heartBeatInterval = 60;

		private bool m_bValidate = true;
		public bool Validation { set {m_bValidate = value;} }

		public TimerRegister(string outputPath, string configXsd, long heartBeatInterval)
		{
			m_outputPath  = outputPath;
			m_configXsd   = configXsd;
			m_heartBeatInterval = heartBeatInterval;
		}
	
		public void Start()
		{
			HeartBeatSender beater = new HeartBeatSender(m_outputPath, m_configXsd);
			beater.Validation = m_bValidate;
			
			m_timer = new System.Timers.Timer();
			// The interval is kept in seconds, so the default 60 becomes 60000 ms. A zero or
			// negative value makes the Interval setter throw.
			m_timer.Interval  = m_heartBeatInterval*1000; // in milliseconds
			m_timer.AutoReset = true;   // Tur auto reset
			m_timer.Elapsed += new System.Timers.ElapsedEventHandler(beater.Send);
			m_timer.Enabled = true;
		}

		public void Stop()
		{
			if (m_timer != null)
			{
				// Before Start this does nothing; after disposal the timer raises no further
				// Elapsed events.
				m_timer.Dispose();
			}
		}
	}
}
