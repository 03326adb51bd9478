/*
 * Adapts Microsoft.Rtc.Sip message parts to this library's interfaces: name/value parameters,
 * headers, header collections, header enumerators and whole messages. Each wrapper keeps a
 * reference to the underlying SIP object and forwards calls to it, so any change made through a
 * wrapper changes that object. Getters that return an interface build a new wrapper on each call.
 * Setters that take an interface cast it back to the concrete wrapper and store its RawData.
 * MessageWrapperImpl adds helpers for editing headers and an AppStampsImpl built from the
 * message's Stamp.
 */
using System;
using System.Collections.Specialized;
using Microsoft.Rtc.Sip;
namespace AlmeZo.Sip
{
    //
    // Description:
    //  Implementation of INameValueCollection interface
    //
	// Remarks:
    //  This class is NOT thread-safe
    //
    public class NameValueCollectionWrapperImpl : INameValueCollection
    {
        #region Private members
        /// <summary>
        /// Holds the collection as passed in, for example a header's live Parameters collection.
        /// </summary>
        private NameValueCollection m_Collection;
        #endregion Private members

        #region Constructors
        private NameValueCollectionWrapperImpl()
        { }

        public NameValueCollectionWrapperImpl(NameValueCollection collection)
        {
            m_Collection = collection;
        }
        #endregion Constructors

        #region INameValueCollection members

        public void Add(string sName, string sValue)
        {
            // Add appends another value under the name, because NameValueCollection keeps several
            // values per name; Set replaces all of them.
            m_Collection.Add(sName, sValue);
        }

        public void Set(string sName, string sValue)
        {
            m_Collection.Set(sName, sValue);
        }

        public void Clear()
        {
            m_Collection.Clear();
        }

        public void Remove(string sName)
        {
            m_Collection.Remove(sName);
        }

        public string GetKey(int index)
        {
            return m_Collection.GetKey(index);
        }

        public string Get(int index)
        {
            // Returns all values at that index joined with commas, as NameValueCollection.Get(int)
            // does.
            return m_Collection.Get(index);
        }

        public int Count
        {
            get
            {
                return m_Collection.Count;
            }
        }

        public String[] AllKeys
        {
            get
            {
                return m_Collection.AllKeys;
            }
        }

        public string this[int index]
        {
            get
            {
                return m_Collection[index];
            }
        }

        public string this[string name]
        {
            get
            {
                return m_Collection[name];
            }
            set
            {
                // Assigning through the indexer replaces every value stored under the name, like
                // Set.
                m_Collection[name] = value;
            }
        }

        public NameValueCollection RawData
        {
            get
            {
                // Lets HeaderWrapperImpl.Parameters unwrap the collection it receives back into
                // the raw SIP type.
                return m_Collection;
            }
        }
        #endregion INameValueCollection members
    }
    
    //
    // Description:
    //  Implementation of IHeader interface
    //
	// Remarks:
    //  This class is NOT thread-safe
    //
    public class HeaderWrapperImpl : IHeader
    {
        #region Private members
        private Header m_Header;
        #endregion Private members

        #region Constructors
        public HeaderWrapperImpl(Header header)
        {
            m_Header = header;
        }
        #endregion Constructors

        #region IHeader members

        public string Type
        {
            get
            {
                return m_Header.Type;
            }
        }

        public string Value
        {
            get
            {
                return m_Header.Value;
            }
            set
            {
                m_Header.Value = value;
            }
        }

        public string ValueNoParameters
        {
            get
            {
                return m_Header.ValueNoParameters;
            }
            set
            {
                m_Header.ValueNoParameters = value;
            }
        }

        public INameValueCollection Parameters
        {
            get
            {
                // A new wrapper is built on each read over the header's live collection, so edits
                // made through it change the header.
                return new NameValueCollectionWrapperImpl(m_Header.Parameters);
            }
            set
            {
                // The cast throws InvalidCastException for any INameValueCollection other than
                // NameValueCollectionWrapperImpl.
                m_Header.Parameters = ((NameValueCollectionWrapperImpl)value).RawData;
            }
        }

        public Header RawData
        {
            get
            {
                return m_Header;
            }
        }
        #endregion IHeader members
    }

    //
    // Description:
    //  Implementation of IHeaderCollection interface
    //
	// Remarks:
    //  This class is NOT thread-safe
    //
    public class HeaderCollectionWrapperImpl : IHeaderCollection
    {
        #region Private members
        private HeaderCollection m_Headers;
        #endregion Private members

        #region Constructors
        public HeaderCollectionWrapperImpl(HeaderCollection headers)
        {
            m_Headers = headers;
        }
        #endregion Constructors

        #region IHeaderCollection members
        public int Count
        {
            get
            {
                return m_Headers.Count;
            }
        }

        public IHeader this[int index]
        {
            get
            {
                // Two reads of the same index give distinct wrappers over the same Header object.
                return new HeaderWrapperImpl(m_Headers[index]);
            }
            set
            {
                // Only HeaderWrapperImpl values can be assigned; the raw Header is stored in
                // place.
                m_Headers[index] = ((HeaderWrapperImpl)value).RawData;
            }
        }

        public HeaderCollection RawData
        {
            get
            {
                return m_Headers;
            }
        }

        public IHeader FindByType(String type)
        {
            for (int i = 0; i < m_Headers.Count; i++)
            {
                // The comparison ignores case, so "via" matches "Via"; the first match by position
                // is returned, or null if there is none.
                if (0 == String.Compare(m_Headers[i].Type, type, true))
                {
                    return new HeaderWrapperImpl(m_Headers[i]);
                }
            }
            return null;
        }
        #endregion IHeaderCollection members
    }

    //
    // Description:
    //  Implementation of IHeaderEnumerator interface
    //
	// Remarks:
    //  This class is NOT thread-safe
    //
    public class HeaderEnumeratorWrapperImpl : IHeaderEnumerator
    {
        #region Private members
        private System.Collections.IEnumerator m_Enumerator;
        #endregion Private members

        #region Constructors
        public HeaderEnumeratorWrapperImpl(System.Collections.IEnumerator enumerator)
        {
            m_Enumerator = enumerator;
        }
        #endregion Constructors

        #region IHeaderEnumerator members
        public void Reset()
        {
            m_Enumerator.Reset();
        }

        public bool MoveNext()
        {
            return m_Enumerator.MoveNext();
        }

        public IHeader Current
        {
            get
            {
                // Each read wraps the item the underlying enumerator is on, so MoveNext must have
                // returned true first.
                return new HeaderWrapperImpl(m_Enumerator.Current as Header);
            }
        }
        #endregion IHeaderEnumerator members
    }

    //
    // Description:
    //  Implementation of IMessage interface
    //
	// Remarks:
    //  This class is NOT thread-safe
    //
    public class MessageWrapperImpl : IMessage
    {
        #region Private members
        private Microsoft.Rtc.Sip.Message m_Message;
        private AppStampsImpl m_Stamps;
        #endregion Private members

        #region Constructors
        private MessageWrapperImpl()
        { }

        public MessageWrapperImpl(Microsoft.Rtc.Sip.Message message)
        {
            m_Message = message;
            // AppStamps is built once from the Stamp value present at wrapping time; setting Stamp
            // later does not rebuild it.
            m_Stamps = new AppStampsImpl(message.Stamp);
        }
        #endregion Constructors

        #region IMessage members

        public IHeader CreateHeader(string type, string value)
        {
            // The new header is not added to the message; the caller has to insert it.
            return new HeaderWrapperImpl(new Header(type, value));
        }

        public void ReplaceHeader(string type, string value, int index)
        {
            // The header is removed and a new one inserted at the same index, so its position is
            // kept while its type and value may change.
            Header newHeader = new Header(type, value);
            m_Message.AllHeaders.RemoveAt(index);
            m_Message.AllHeaders.Insert(index, newHeader);
        }

        public void RemoveHeaders(string type)
        {
            // i advances only when nothing was removed, because RemoveAt shifts later headers
            // down. For [Via, Via, To] and "via", i stays 0 for two removals, then To does not
            // match, i becomes 1 and the loop ends.
            int i = 0;
            while (i < m_Message.AllHeaders.Count)
            {
                Header oldHeader = m_Message.AllHeaders[i];
                if (0 == String.Compare(type, oldHeader.Type, true))
                {
                    m_Message.AllHeaders.RemoveAt(i);
                }
                else
                {
                    ++i;
                }
            }
        }

        public IHeaderEnumerator GetHeaders(string type)
        {
            // Filtering by type is left to Message.GetHeaders; the result is wrapped so that each
            // item comes out as IHeader.
            return new HeaderEnumeratorWrapperImpl(m_Message.GetHeaders(type));
        }

        public IHeaderCollection AllHeaders
        {
            get
            {
                // A new wrapper over the live header list is built on each read.
                return new HeaderCollectionWrapperImpl(m_Message.AllHeaders);
            }
        }

        public byte[] RawContent
        {
            get
            {
                return m_Message.RawContent;
            }
            set
            {
                m_Message.RawContent = value;
            }
        }
    
        public string Content
        {
            get
            {
                return m_Message.Content;
            }
            set
            {
                m_Message.Content = value;
            }
        }

        public string Stamp
        {
            get
            {
                return m_Message.Stamp;
            }
            set
            {
                m_Message.Stamp = value;
            }
        }

        public DateTime TimeReceived
        {
            get
            {
                return m_Message.TimeReceived;
            }
        }

        public IAppStamps AppStamps
        {
            get
            {
                return m_Stamps;
            }
        }

        public Microsoft.Rtc.Sip.Message RawData
        {
            get
            {
                return m_Message;
            }
        }
        #endregion IMessage members
    }
} // namespace AlmeZo.Sip
