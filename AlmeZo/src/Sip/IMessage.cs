/*
 * Declares the COM-visible interfaces for a message, its headers and its application stamps.
 * IMessage reaches headers through AllHeaders, a positional IHeaderCollection, and through
 * GetHeaders, an IHeaderEnumerator over one type. AppStamps returns the IAppStamps contract that
 * AppStampsImpl implements.
 */
using System;
using System.Runtime.InteropServices;
using AlmeZo.Timers;

namespace AlmeZo.Sip {
	[ComVisible(true)]
	[GuidAttribute("44459DD0-996F-4794-8B17-EE315411E86A")]
	public interface IAppStamps {
		void Clear();

		StampSourceType SourceType { set; get; }
		StampDisclaimerType DisclaimerType { set; get; }

		INameValueCollection Stamps { get; }
		String StampsString { set; get; }
	}

	[ComVisible(true)]
	[GuidAttribute("BEE5F9F1-8A97-4ce9-8DA6-7184D129B7F2")]
	public interface IHeaderCollection {
		int Count { get; }
		IHeader this[int index] { set; get; }
		IHeader FindByType(String type);
	}

	[ComVisible(true)]
	[GuidAttribute("4B37073C-A2EF-45fc-830C-EB42EE750B62")]
	public interface IHeader {
		String Type { get; }
		String Value { set; get; }
		String ValueNoParameters { set; get; }

		INameValueCollection Parameters { set; get; }
	}

	[ComVisible(true)]
	[GuidAttribute("667734AC-BB78-4923-91B4-0E8A06E02FDE")]
	public interface IHeaderEnumerator {
		void Reset();
		bool MoveNext();
		IHeader Current { get; }
	}

	[ComVisible(true)]
	[GuidAttribute("28ACF8BC-909D-47f4-8913-9115E49EEB64")]
	public interface IMessage {
		IHeader CreateHeader(String type, String value);
		void ReplaceHeader(String type, String value, int index);
		void RemoveHeaders(String type);
		IHeaderEnumerator GetHeaders(String type);
		
		IHeaderCollection AllHeaders { get; }

		String Content { set; get; }
		byte[] RawContent { set; get; }

		String Stamp { set; get; }

		DateTime TimeReceived { get; }

		IAppStamps AppStamps { get; }
	}
}
