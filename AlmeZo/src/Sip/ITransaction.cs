/*
 * Pairs a request with an index-based collection of responses.
 */
using System.Runtime.InteropServices;
using AlmeZo.Timers;

namespace AlmeZo.Sip {
	[ComVisible(true)]
	[GuidAttribute("FAADA812-764A-4796-A7F4-C5860C27E830")]
	public interface ITransaction {
		IRequest Request { get; }
		IResponseCollection Responses { get; }
	}
}
