/*
 * Declares the COM contract between the server agent and its handlers: StartHook on
 * IServerAgentWrapper, and the callbacks on IServerAgentWrapperEventHandler, which
 * CConnectionPointImplForIServerAgentWrapperEventHandler calls on each connected sink.
 */
using System;
using System.Runtime.InteropServices;


using AlmeZo.Timers;

namespace AlmeZo.Sip {
    [ComVisible(true)]
    [GuidAttribute("5445E30E-5DEF-4723-958A-F1B771A0A616")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IServerAgentWrapperEventHandler {
		bool OnCustomEvent(
			int eventId,
			IntPtr param);

		void OnRequest(
			[MarshalAs(UnmanagedType.Interface)]
			IRequestReceivedEventArgs args,
			[MarshalAs(UnmanagedType.Interface)]
			IRequestAction action,
			IntPtr param);

		void OnResponse(
			[MarshalAs(UnmanagedType.Interface)]
			IResponseReceivedEventArgs args,
			[MarshalAs(UnmanagedType.Interface)]
			IResponseAction action,
			IntPtr param);

		void OnRequestCompleted(
			[MarshalAs(UnmanagedType.Interface)]
			IRequestReceivedEventArgs args,
			[MarshalAs(UnmanagedType.Interface)]
			IRequestAction action,
			IntPtr param);

		void OnResponseCompleted(
			[MarshalAs(UnmanagedType.Interface)]
			IResponseReceivedEventArgs args,
			[MarshalAs(UnmanagedType.Interface)]
			IResponseAction action,
			IntPtr param);
	}

	[ComVisible(true)]
	[GuidAttribute("4F9F1D61-E7AE-46e9-8447-5180A7B1ECB4")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IServerAgentWrapper {
		HookResult StartHook(
			String sManifest,
			String customEventNames,
			IntPtr customParam,
			ref int connDroppedReason);
	}
}
