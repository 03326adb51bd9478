/*
 * Passed to request handlers, which set Action, InterceptResponse and EnableStamp and reach the
 * stamps, cloned request and a timer.
 */
using System;
using System.Runtime.InteropServices;
using AlmeZo.Timers;

namespace AlmeZo.Sip {
	[ComVisible(true)]
	[GuidAttribute("A580E34F-5919-46eb-AF1B-257CB8413033")]
	public interface IRequestAction {
		RequestActionType Action { set; get; }
		bool InterceptResponse { set; get; }

		bool EnableStamp { set; get; }

		IRequest ClonedRequest { get; }
		IAppStamps Stamps { get; }
		ITimer Timer { get; }
	}
}
