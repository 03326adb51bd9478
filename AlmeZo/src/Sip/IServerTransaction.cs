using System.Runtime.InteropServices;

namespace AlmeZo.Sip {
	/// <summary>
	/// The transaction of a request that arrived, as OnRequest hands it to a sink.
	/// </summary>
	[ComVisible(true)]
	[GuidAttribute("C208ADE5-AAE1-4FC3-86F4-5A10F040257E")]
	public interface IServerTransaction : ITransaction {
	}
}
