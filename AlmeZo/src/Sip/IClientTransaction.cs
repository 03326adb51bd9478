using System.Runtime.InteropServices;

namespace AlmeZo.Sip {
	/// <summary>
	/// The transaction of a forwarded request, as OnResponse hands it to a sink.
	/// </summary>
	[ComVisible(true)]
	[GuidAttribute("A6FECE98-9609-4C7A-B53A-DBE2219AD831")]
	public interface IClientTransaction : ITransaction {
	}
}
