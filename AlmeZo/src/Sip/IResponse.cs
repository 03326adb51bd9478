/*
 * Describes a response by reason phrase, status class and status code; only StatusCode can be set.
 */
using System;
using System.Runtime.InteropServices;

namespace AlmeZo.Sip {
	[ComVisible(true)]
	[GuidAttribute("6C7A6CF2-2E8E-4a2a-939B-654D2AD7506C")]
	public interface IResponse {
		String ReasonPhrase { get; }
		int StatusClass { get; }
		int StatusCode { set; get; }
	}
}
