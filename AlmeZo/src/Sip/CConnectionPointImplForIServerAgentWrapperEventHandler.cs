/*
 * Delivers server agent events to every sink on this connection point, with one Fire method per
 * handler callback. Each method takes the array from DuplicateConnections and calls the sinks in
 * array order, passing its arguments through unchanged.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Permissions;

using AlmeZo.InteropServices;
using AlmeZo.Timers;

using CONNECTDATA = System.Runtime.InteropServices.ComTypes.CONNECTDATA;


using AlmeZo.Diagnostics;

namespace AlmeZo.Sip {
	public class CConnectionPointImplForIServerAgentWrapperEventHandler : CConnectionPointImpl {
		public CConnectionPointImplForIServerAgentWrapperEventHandler(IConnectionPointContainer owner, Guid iid)
			: base(owner, iid) {
		}


		public void FireOnCustomEvent(
			int eventId,
			IntPtr param,
			ref bool bExit) {
			// bExit only ever becomes true here: it is set once any sink returns true and
			// otherwise keeps the caller's value. Later sinks are still called after one returns
			// true.
			CONNECTDATA[] pConnections = DuplicateConnections();
            for (int i = 0; i < pConnections.Length; ++i) {
                // The cast throws if a sink does not support IServerAgentWrapperEventHandler. That
                // exception, like one thrown by a handler, ends the loop before the remaining
                // sinks are called.
                if (((IServerAgentWrapperEventHandler)pConnections[i].pUnk).OnCustomEvent(eventId, param)) {
                    bExit = true;
                }
            }
		}

		public void FireOnRequest(
			IRequestReceivedEventArgs args,
			IRequestAction action,
			IntPtr param) {
			CONNECTDATA[] pConnections = DuplicateConnections();
			for (int i = 0; i < pConnections.Length; ++i) {
                ((IServerAgentWrapperEventHandler)pConnections[i].pUnk).OnRequest(args, action, param);
			}
		}

		public void FireOnResponse(
			IResponseReceivedEventArgs args,
			IResponseAction action,
			IntPtr param) {
			CONNECTDATA[] pConnections = DuplicateConnections();
			for (int i = 0; i < pConnections.Length; ++i) {
                ((IServerAgentWrapperEventHandler)pConnections[i].pUnk).OnResponse(args, action, param);
			}
		}

		public void FireOnRequestCompleted(
			IRequestReceivedEventArgs args,
			IRequestAction action,
			IntPtr param) {
			CONNECTDATA[] pConnections = DuplicateConnections();
			for (int i = 0; i < pConnections.Length; ++i) {
                ((IServerAgentWrapperEventHandler)pConnections[i].pUnk).OnRequestCompleted(args, action, param);
			}
		}

		public void FireOnResponseCompleted(
			IResponseReceivedEventArgs args,
			IResponseAction action,
			IntPtr param) {
			CONNECTDATA[] pConnections = DuplicateConnections();
			for (int i = 0; i < pConnections.Length; ++i) {
                ((IServerAgentWrapperEventHandler)pConnections[i].pUnk).OnResponseCompleted(args, action, param);
			}
		}
	}
}
