/*
 * Read-only, index-based list of responses, as returned by ITransaction.Responses.
 */
using System.Runtime.InteropServices;

namespace AlmeZo.Sip {
	[ComVisible(true)]
	[GuidAttribute("68A0CB42-F8A6-4ed2-97C6-070DE0F3DFA0")]
	public interface IResponseCollection {
		int Count { get; }
		IResponse this[int index] { get; }
	}
}
