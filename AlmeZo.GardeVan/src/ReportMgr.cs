/*
 * Runs a batch of report builds. Start loads the report definitions and the output report list,
 * then builds each report in order through ReportProc. It raises PreStart before the loop,
 * PreItemStart and PostItemStart around each report, Fail on an error, and PostStart after the
 * loop. Both lists are loaded with the schema and validation flag taken from the shared
 * GardeVanCfg. One error code per attempted report is appended to ErrCodes in report order, for
 * callers to read after Start returns.
 */
using System;

namespace AlmeZo.GardeVan
{
	/// <summary>
	/// ReportMgr 的摘要描述。
	/// </summary>
	public class ReportMgr
	{
		#region Properties declare
		private string m_configFile = string.Empty;
		private string m_outputFile = string.Empty; 
		private string m_configXsd = string.Empty;
		/// <summary>
		/// Never cleared, so a second call to Start appends its codes after those of the first run.
		/// </summary>
		private ErrorCodes m_errCodes = new ErrorCodes();
		/// <summary>
		/// Loaded at the beginning of Start and reused as the separator in the log blocks of the
		/// On* methods.
		/// </summary>
		private string dashLine = string.Empty;

		private GardeVanCfg m_cfg = null;

		private System.Diagnostics.FormosaDebug dbg = System.Diagnostics.FormosaDebug.Instance;
		#endregion

		/// <summary>預設建構子，指定設定檔案名稱以及報表清單輸出檔案。</summary>
		/// <param name="configFile">設定檔檔名（含路徑）</param>
		/// <param name="outputFile">報表清單輸出檔名（含路徑）</param>
		public ReportMgr(string configFile, string outputFile, GardeVanCfg cfg)
		{
			m_configFile = configFile;
			m_outputFile = outputFile;
			m_cfg        = cfg;
			// Read once here; a null cfg makes this line throw NullReferenceException.
			m_configXsd  = m_cfg.ConfigXsd;
		}

		/// <summary>啟動報表建置程序。</summary>
		public void Start()
		{
			// Both paths are required; an empty one throws ReportMgr_NotInitialize before any file is read
			// or any event is raised.
			if (m_configFile != string.Empty && m_outputFile != string.Empty)
			{
				dashLine = ResReader.GetString("DashLine");

				dbg.DbgMultiLine(System.Diagnostics.LOGTYPE.MSG, "\nRead report configuration file");
				dbg.DbgUsr("Filename: " + m_configFile);
				dbg.DbgUsr("Xsd: " + m_configXsd);

				ReportsConfig  rptCfgs = RptCfgLoader.Load(m_configFile, m_configXsd, GlobalLockerNames.ConfigXml, m_cfg.ConfigValidation);
				// 如果輸出檔案不存在，則建立之。
				ReportsConfig outputRptCfgs = RptCfgLoader.Load(m_outputFile, m_configXsd, GlobalLockerNames.OutXml, m_cfg.ConfigValidation);

				// The loop is bounded by rptCfgs.Count, but outputRptCfgs[rptIndex] is read with
				// the same index. The output list therefore needs at least as many entries as the
				// definition list.
				dbg.DbgUsr("Report count: " + rptCfgs.Count.ToString());

				// *** 觸發報表建置程序執行前事件。***
				this.OnPreStart(new ProcessingEventArgs(outputRptCfgs));

				for (int rptIndex = 0; rptIndex < rptCfgs.Count; ++rptIndex)
				{
					dbg.DbgUsr(dashLine);
					dbg.DbgUsr("Processing report " + (rptIndex + 1).ToString());

					// Preset to UnExpectedError and set to Success only after rptProc.Start and
					// PostItemStart both return. A report whose PostItemStart handler throws is
					// therefore recorded as a failure.
					ErrorCode errCode = ErrorCode.UnExpectedError;

					ReportProc rptProc = null;
					try
					{
						// Built inside the try, so a failure while constructing ReportProc is
						// handled like a failed build, and PreItemStart is not raised for that
						// report.
						rptProc = new ReportProc(rptCfgs, outputRptCfgs, rptIndex, m_cfg);
						
						// *** 觸發「報表內容建置忙前事件」。***
						this.OnPreItemStart(new ItemProcessingEventArgs(outputRptCfgs[rptIndex]));

						rptProc.Start();

						// *** 觸發「報表內容建置結束後事件」。***
						this.OnPostItemStart(new ItemProcessingEventArgs(outputRptCfgs[rptIndex]));

						errCode = ErrorCode.Success;
					}
					catch (GardeVanException tmEx)
					{
						// *** 觸發報表建置程序發生錯誤事件。***
						this.OnFail(new ProcessingEventArgs(outputRptCfgs));

						// A GardeVanException only fails this report: its own code is recorded,
						// and the loop continues with the next report.
						errCode = tmEx.ErrorCode;

						// The dump happens after Fail has been raised and the code recorded.
						ExceptionDump.Dump(tmEx);
					}
					catch (System.Threading.ThreadAbortException)
					{
						errCode = ErrorCode.TaskAborted;

						// Recorded as TaskAborted and rethrown without raising Fail; the abort
						// ends the batch and PostStart is not raised.
						throw;
					}
					catch (Exception)
					{
						// *** 觸發報表建置程序發生錯誤事件。***
						this.OnFail(new ProcessingEventArgs(outputRptCfgs));

						errCode = ErrorCode.UnExpectedError;

						// Non-GardeVan exceptions raise Fail, are recorded as UnExpectedError, then
						// rethrown, ending the batch without PostStart.
						throw;
					}
					finally 
					{
						// Runs for every outcome, including rethrown ones, so the report that ends
						// the batch still gets its entry. Example: with three reports where the
						// second throws a GardeVanException, ErrCodes gains Success, that
						// exception's code, then Success.
						m_errCodes.Add(errCode);

						dbg.DbgMultiLine(System.Diagnostics.LOGTYPE.MSG, "\nErrorCode: " + errCode.ToString());
						dbg.DbgUsr("End of report process " + (rptIndex + 1).ToString());
					}
				} // for loop

				// *** 觸發報表建置程序結束前事件。***
				this.OnPostStart(new ProcessingEventArgs(outputRptCfgs));
			} // if
			else
			{
				ErrorCode errCode = ErrorCode.ReportMgr_NotInitialize;
				// The message is looked up in the resources by the enum name, here the key
				// ReportMgr_NotInitialize.
				throw new GardeVanException(errCode, ResReader.GetString(errCode.ToString()));
			}
		} // void Start()

		#region PreStart event, PostStart event, Fail event
		public delegate void PreStartEventHandler(object sender, ProcessingEventArgs args);
		public delegate void PostStartEventHandler(object sender, ProcessingEventArgs args);
		public delegate void FailEventHandler(object sender, ProcessingEventArgs args);

		/// <summary>
		/// Carries the whole output list; within one Start call every batch-level event receives
		/// the outputRptCfgs that call loaded.
		/// </summary>
		public class ProcessingEventArgs : EventArgs
		{
			private readonly ReportsConfig m_cfgs;
			
			/// <summary>建構子</summary>
			/// <param name="cfgs"></param>
			public ProcessingEventArgs(ReportsConfig cfgs) 
			{
				m_cfgs = cfgs;
			}

			public ReportsConfig Configs
			{
				get { return m_cfgs; }
			}
		} // public class ProcessingEventArgs : EventArgs



		/// <summary>
		/// The explicit accessors are Synchronized, so subscribing and unsubscribing lock on this
		/// instance. The On* methods read the field without taking that lock.
		/// </summary>
		private PreStartEventHandler m_preStartHandler = null;
		public event PreStartEventHandler PreStart
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_preStartHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_preStartHandler -= value;
			}
		}

		private PostStartEventHandler m_postStartHandler = null;
		public event PostStartEventHandler PostStart
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add 
			{
				m_postStartHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_postStartHandler -= value;
			}
		}

		private FailEventHandler m_failHandler = null;
		public event FailEventHandler Fail
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_failHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_failHandler -= value;
			}
		}

		//------------------------------------------------------------------
		// Trigger the On[EventName] event
		// For each event, invoke appropriate user-defined event handles.
		//------------------------------------------------------------------

		// *** Trigger pre-start event ***
		//
		protected virtual void OnPreStart(ProcessingEventArgs args) 
		{
			// With no subscriber nothing is logged, so PreStart blocks appear in the log only when
			// a handler is attached.
			if (m_preStartHandler != null)
			{
				dbg.DbgUsr(dashLine);
				dbg.DbgUsr("PreStart event start");

				m_preStartHandler(this, args);

				dbg.DbgUsr("End of PreStart event");
			}
		}

		// *** Trigger post-start event ***
		//
		protected virtual void OnPostStart(ProcessingEventArgs args) 
		{
			if (m_postStartHandler != null)
			{
				dbg.DbgUsr(dashLine);
				dbg.DbgUsr("PostStart event start");

				m_postStartHandler(this, args);

				dbg.DbgUsr("End of PostStart event");
			}
		}

		// *** Trigger fail event ***
		//
		protected virtual void OnFail(ProcessingEventArgs args) 
		{
			if (m_failHandler != null)
			{
				dbg.DbgUsr(dashLine);
				dbg.DbgUsr("Fail event start");

				// Called from inside Start's catch blocks. If a handler throws, the new exception
				// leaves Start. For a GardeVanException the finally then records UnExpectedError,
				// because errCode is assigned only after OnFail returns.
				m_failHandler(this, args);

				dbg.DbgUsr("End of Fail event");
				dbg.DbgUsr(dashLine);
			}
		}
		#endregion


		#region PreItemStart event, PostItemStart event
		public delegate void PreItemStartEventHandler(object sender, ItemProcessingEventArgs args);
		public delegate void PostItemStartEventHandler(object sender, ItemProcessingEventArgs args);

		/// <summary>
		/// Carries the single output entry outputRptCfgs[rptIndex] for the report being built.
		/// </summary>
		public class ItemProcessingEventArgs : EventArgs 
		{
			private ReportConfig m_cfg;

			public ItemProcessingEventArgs(ReportConfig cfg)
			{
				m_cfg=cfg;
			}

			public ReportConfig Config
			{
				get
				{
					return m_cfg;
				}
			}
		}

		private PreItemStartEventHandler m_preItemStartHandler = null;
		public event PreItemStartEventHandler PreItemStart
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_preItemStartHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_preItemStartHandler -= value;
			}
		}

		private PostItemStartEventHandler m_postItemStartHandler = null;
		public event PostItemStartEventHandler PostItemStart
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add 
			{
				m_postItemStartHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_postItemStartHandler -= value;
			}
		}

		// *** 引發在呼叫 Cr...Report.SaveAs()前事件 ***
		protected virtual void OnPreItemStart(ItemProcessingEventArgs args) 
		{
			// Unlike the batch-level events, the item events write nothing to the log.
			if (m_preItemStartHandler != null)
				m_preItemStartHandler(this, args);
		}

		// *** 引發在呼叫 Cr...Report.SaveAs()後事件 ***
		protected virtual void OnPostItemStart(ItemProcessingEventArgs args) 
		{
			if (m_postItemStartHandler != null)
				m_postItemStartHandler(this, args);
		}
		#endregion

		public ErrorCodes ErrCodes { get { return m_errCodes; } }
	}
}
