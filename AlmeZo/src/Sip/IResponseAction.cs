/*
 * Passed to response handlers, which set Action and EnableStamp and reach the stamps and a timer.
 */
using System;
using System.Runtime.InteropServices;
using AlmeZo.Timers;

namespace AlmeZo.Sip {
	[ComVisible(true)]
	[GuidAttribute("9773A56F-823F-4be4-B40C-47C09E15EABC")]
	public interface IResponseAction {
		ResponseActionType Action { set; get; }

		bool EnableStamp { set; get; }

		IAppStamps Stamps { get; }
		ITimer Timer { get; }
	}
}
