/*
 * Holds a message's application stamps as name/value pairs and converts them to and from one text
 * form: "name-value" pairs joined by '+'. SourceType and DisclaimerType read and write reserved
 * keys in the same collection, so they and StampsString work on the same data.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Permissions;
using System.Text;

using AlmeZo.Timers;

using AlmeZo.Diagnostics;

namespace AlmeZo.Sip {
	public class AppStampsImpl : IAppStamps {

		private static String SourceTypeName = "type";
		private static String DisclaimerTypeName = "DisclaimerType";

		private NameValueCollection m_Stamps;

		public AppStampsImpl() {
			m_Stamps = new NameValueCollection();
		}

		public AppStampsImpl(String sStamps) {
			m_Stamps = new NameValueCollection();
			StampsString = sStamps;
		}


		public void Clear() {
			m_Stamps.Clear();
		}

		public void Remove(String sName) {
			m_Stamps.Remove(sName);
		}

		public INameValueCollection Stamps {
			get {
				// A new wrapper is built around m_Stamps on every read.
				return new NameValueCollectionWrapperImpl(m_Stamps);
			}
		}

		public StampSourceType SourceType {
			get {
				try {
					String sSourceType = m_Stamps.Get(SourceTypeName);
					if (sSourceType != null && "" != sSourceType) {
						// Text "0" means TrustyServer and "1" means TrustyAccount, not the enum
						// numbers 1 and 2. The setter writes the same text, so values round-trip.
						// Text that Convert.ToInt32 rejects is logged and gives None, as does any
						// other number.
						switch (Convert.ToInt32(sSourceType)) {
							case 0: {
									return StampSourceType.TrustyServer;
								}
							case 1: {
									return StampSourceType.TrustyAccount;
								}
						}
					}
				} catch (Exception e) {
					utilDebug.LogException(e, "hook_StampsImpl.cs");
				}

				return StampSourceType.None;
			}

			set {
				switch (value) {
					case StampSourceType.TrustyServer: {
							m_Stamps.Set(SourceTypeName, "0");
							break;
						}
					case StampSourceType.TrustyAccount: {
							m_Stamps.Set(SourceTypeName, "1");
							break;
						}
					default: {
							m_Stamps.Set(SourceTypeName, "");
							break;
						}
				}
			}
		}

		public StampDisclaimerType DisclaimerType {
			get {
				try {
					String sDType = m_Stamps.Get(DisclaimerTypeName);
					if (sDType != null && "" != sDType) {
						// Here the stored text is the enum's own number, so "2" reads back as
						// External.
						switch (Convert.ToInt32(sDType)) {
							case (int)StampDisclaimerType.Internal: {
									return StampDisclaimerType.Internal;
								}
							case (int)StampDisclaimerType.External: {
									return StampDisclaimerType.External;
								}
						}
					}
				} catch (Exception e) {
					utilDebug.LogException(e, "hook_StampsImpl.cs");
				}

				return StampDisclaimerType.None;
			}

			set {
				switch (value) {
					case StampDisclaimerType.Internal: {
							m_Stamps.Set(DisclaimerTypeName, "1"); // (Int32)value
							break;
						}
					case StampDisclaimerType.External: {
							m_Stamps.Set(DisclaimerTypeName, "2"); // (Int32)value
							break;
						}
					default: {
							m_Stamps.Set(DisclaimerTypeName, "");
							break;
						}
				}
			}
		}

		public String StampsString {
			get {
				StringBuilder sbStamps = new StringBuilder();

				if (0 < m_Stamps.Count) {
					for (int i = 0; i < m_Stamps.Count; ++i) {
						String sKey = m_Stamps.GetKey(i);
						String sValue = m_Stamps.Get(i);

						// Empty keys, such as one parsed from "-x", are left out of the text.
						if (0 < sKey.Length) {
							// clsid-context+ntlm-ok+type-0+DisclaimerType-1

							if (0 < sbStamps.Length) {
								sbStamps.Append("+");
							}
							sbStamps.Append(sKey);
							sbStamps.Append("-");
							sbStamps.Append(sValue);
						}
					}
				}

				return sbStamps.ToString();
			}

			set {
				// set : Value --> Internal variable(m_Stamps).

				if (null != value) {
					// Parsing adds entries without clearing the collection first, and
					// NameValueCollection.Add appends to a key that is already present. So parsing
					// "type-0" twice stores "0,0", which SourceType then reads as None. Pieces
					// that do not split into exactly two parts on '-', such as "a-b-c", are
					// dropped.
					String[] sPairs = value.Split(new char[] { '+' });
					for (int i = 0; i < sPairs.Length; ++i) {
						String[] sKeyValue = sPairs[i].Split(new char[] { '-' });

						if (2 == sKeyValue.Length) {
							m_Stamps.Add(sKeyValue[0], sKeyValue[1]);
						}
					}
				}
			}
		}
	}
}
