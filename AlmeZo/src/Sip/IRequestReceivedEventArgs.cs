/*
 * Carries a received request and its server transaction to the OnRequest and OnRequestCompleted
 * handlers.
 */
using System.Runtime.InteropServices;

namespace AlmeZo.Sip {
	[ComVisible(true)]
	[GuidAttribute("7C54E2DD-9352-4fcc-ADA1-61C870900C33")]
	public interface IRequestReceivedEventArgs {
		IRequest Request { get; }
		IServerTransaction ServerTransaction { get; }
	}
}
