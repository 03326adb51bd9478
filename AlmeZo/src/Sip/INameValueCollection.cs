/*
 * Exposes a NameValueCollection-shaped set of string pairs to COM; AppStampsImpl.Stamps returns
 * one built around its internal collection.
 */
using System;
using System.Runtime.InteropServices;


namespace AlmeZo.Sip {
	[ComVisible(true)]
	[GuidAttribute("9029F513-B75E-4132-A5C1-FBA7AE503555")]
	public interface INameValueCollection {
		void Add(String sType, String sValue);
		void Set(String sType, String sValue);
		void Clear();
		void Remove(String sType);

		String GetKey(int index);
		String Get(int index);

		int Count { get; }
		String[] AllKeys { get; }

		String this[int index] { get; }
		String this[String name] { get; set; }
	}
}
