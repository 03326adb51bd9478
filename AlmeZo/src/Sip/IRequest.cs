/*
 * Read-only view of a request's method, its numeric form, and its request URI.
 */
using System;
using System.Runtime.InteropServices;

namespace AlmeZo.Sip {
	[ComVisible(true)]
	[GuidAttribute("27097F69-FDA4-47dd-96D0-0C51C2C0C943")]
	public interface IRequest {
		int StandardMethod { get; }
		String Method { get; }

		String RequestUri { get; }
	}
}
