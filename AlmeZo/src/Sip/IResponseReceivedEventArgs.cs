/*
 * Carries a received response and its client transaction to the OnResponse and OnResponseCompleted
 * handlers.
 */
using System.Runtime.InteropServices;

namespace AlmeZo.Sip {
	[ComVisible(true)]
	[GuidAttribute("5CF2D22A-7892-4404-A03A-98D74B1EE753")]
	public interface IResponseReceivedEventArgs {
        IResponse Response { get; }
        IClientTransaction ClientTransaction { get; }
	}
}
