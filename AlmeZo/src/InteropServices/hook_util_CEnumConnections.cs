using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
namespace AlmeZo.InteropServices
{
    //
    // Summary:
    //     --- Connection Point Implementation of C# since BCL doesn't support it ---
    //
    // Remarks:
    // We implement a PART of the IConnectionPoint/IEnumConnections/IConnectionPointContainer
    // to serve our purpose by customizing the DuplicateConnections API into a protected method
    //
    public class CConnectionPointImpl : System.Runtime.InteropServices.ComTypes.IConnectionPoint
    {
        #region Member variable

        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_Owner;

        /// The underlying IID that the COM sink interface should expose
        private Guid m_Guid;

        //
        // Summary: We'll implement the Advise/Unadvise mechanism with ArrayList due to its efficiency 
        // with its easy-to-use interfaces
        private ArrayList m_UnkSinks;

        /// <summary>
        /// This implementation doesn't support Pre-allocated pool of connection slots
        /// One advantage of having dedicated connection slots is that a call to Unadvise does
        /// not require compaction of connections in the pool
        /// </summary>
        private Int32 m_ceCapacity;	///< Indicates the number of empty connections slots
        // in the m_UnkSinks

        #endregion

        #region Constructor

        // COM interface method IConnectionPoint::GetConnectionInterface can
        // use this information to report the IID which connection points are managing 
        public CConnectionPointImpl(System.Runtime.InteropServices.ComTypes.IConnectionPointContainer owner, Guid iid)
        {
            m_UnkSinks = new ArrayList();
            m_Owner = owner;
            m_Guid = iid;
            m_ceCapacity = 0;
        }

        #endregion

        #region Protected Implementation of IConnectionPoint a IEnumConnections

        //
        // Converting each active connection in the pool into a CONNECTDATA object
        // The array is used by the IEnumConnection interface to implement enumeration
        // of the connections
        protected System.Runtime.InteropServices.ComTypes.CONNECTDATA[] DuplicateConnections()
        {
            System.Runtime.InteropServices.ComTypes.CONNECTDATA[] ret;

            lock(m_UnkSinks.SyncRoot)
            {
                // Freed slots stay in the list as nulls, and m_ceCapacity counts them, so this
                // difference is the number of live sinks.
                Int32 ConnectionCount = m_UnkSinks.Count - m_ceCapacity;
                System.Runtime.InteropServices.ComTypes.CONNECTDATA[] CData = new System.Runtime.InteropServices.ComTypes.CONNECTDATA[ConnectionCount];

                if (0 < ConnectionCount)
                {
                    Int32 NextConnection = 0;

                    for (Int32 i=0; i< m_UnkSinks.Count; i++)
                    {
                        if (null != m_UnkSinks[i])
                        {
                            // A sink's cookie is its slot index, which stays stable because
                            // Unadvise nulls the slot instead of removing it.
                            CData[NextConnection].dwCookie = i;
                            CData[NextConnection].pUnk = m_UnkSinks[i];
                            NextConnection++;
                        }
                    }
                }
                ret = CData;
            }

            return ret;
        }

        public void Advise(Object pUnkSink, out Int32 dwCookie)
        {
            dwCookie = 0;

            // Add the connection
            lock(m_UnkSinks.SyncRoot)
            {
                // Reusing a null slot keeps cookies as small indexes; the scan always finds one,
                // because m_ceCapacity is above zero only while nulls exist.
                if (0 == m_ceCapacity)  // No free connections in the pool - put it on the end
                {
                    dwCookie = m_UnkSinks.Add(pUnkSink);
                }
                else	// We have free connections in the pool, find one
                {
                    int i;
                    for (i = 0; i < m_UnkSinks.Count; i++)
                    {
                        if (null == m_UnkSinks[i])
                        {
                            break;
                        }
                    }
                    // Overwrite the freed entry
                    m_UnkSinks[i] = pUnkSink;
                    dwCookie = i;
                    m_ceCapacity--;
                }
            }
        }

        public void EnumConnections(out System.Runtime.InteropServices.ComTypes.IEnumConnections ppEnum)
        {
            ppEnum = new CEnumConnectionsImpl(DuplicateConnections());
        }

        public void GetConnectionInterface(out Guid iid)
        {
            iid = m_Guid;
        }

        public void GetConnectionPointContainer(out System.Runtime.InteropServices.ComTypes.IConnectionPointContainer cpc)
        {
            cpc = m_Owner;
        }

        public void Unadvise(int dwCookie)
        {
            // Remove the connection
            lock(m_UnkSinks.SyncRoot)
            {
                if (0 <= dwCookie && dwCookie < m_UnkSinks.Count)
                {
                    Object PrevUnkSink = m_UnkSinks[dwCookie];
                    // The slot is nulled before the release, so the cookie is already free even if
                    // the release throws.
                    m_UnkSinks[dwCookie] = null;

                    if (null != PrevUnkSink)
                    {
                        // The freed slot is counted so that Advise reuses it and
                        // DuplicateConnections leaves it out.
                        m_ceCapacity++;
                        try
                        {
                            Marshal.ReleaseComObject(PrevUnkSink);
                        }
                        catch(Exception){}
                    }
                    else
                    {
                        // Unadvising a cookie that was already freed throws
                        // CONNECT_E_NOCONNECTION, but a cookie out of range is silently ignored.
                        Marshal.ThrowExceptionForHR(ComException.COR_CONNECT_E_NOCONNECTION);
                    }

                }
            }
        }

        #endregion
    }

    //
    // Summary:
    //  Implementation of IEnumConnections
    //
    // Remarks:
    //  Downwards compatible implementation of IEnumConnections as part of connection point
    //
    public class CEnumConnectionsImpl : System.Runtime.InteropServices.ComTypes.IEnumConnections
    {
        #region Member variable
        private Int32 m_nCurrent;
        private System.Runtime.InteropServices.ComTypes.CONNECTDATA[] m_connData;
        #endregion

        public CEnumConnectionsImpl()
        {
            m_connData = new System.Runtime.InteropServices.ComTypes.CONNECTDATA[0];
        }

        public CEnumConnectionsImpl(System.Runtime.InteropServices.ComTypes.CONNECTDATA[] connData)
        {
            m_connData = new System.Runtime.InteropServices.ComTypes.CONNECTDATA[connData.Length];
            connData.CopyTo(m_connData, 0);
        }

        public void Clone(out System.Runtime.InteropServices.ComTypes.IEnumConnections ppenum)
        {
            ppenum = new CEnumConnectionsImpl(m_connData);
        }

        public int Next(int celt, [Out] System.Runtime.InteropServices.ComTypes.CONNECTDATA[] rgelt, IntPtr pceltFetched)
        {
            //pceltFeteched may be null
            if (IntPtr.Zero != pceltFetched)
            {
                Marshal.WriteInt32(pceltFetched, 0);
            }

            // The same partial-fetch rule applies here: a short read copies whatever remains and
            // returns S_FALSE.
            Int32 nAvailable = Math.Min(celt, m_connData.Length - m_nCurrent);
            if (0 < nAvailable)
            {
                Array.Copy(m_connData, m_nCurrent, rgelt, 0, nAvailable);
                m_nCurrent += nAvailable;

                if (IntPtr.Zero != pceltFetched)
                {
                    Marshal.WriteInt32(pceltFetched, nAvailable);
                }
            }
            if (celt == nAvailable)
            {
                return ComException.COR_S_OK;
            }
            else
            {
                return ComException.COR_S_FALSE;
            }
        }

        public void Reset()
        {
            m_nCurrent = 0;
        }

        public int Skip(int celt)
        {
            // Reaching the end exactly is treated the same as overrunning it: the position is set
            // to Length and S_FALSE is returned.
            if ((m_nCurrent + celt) < m_connData.Length)
            {
                m_nCurrent += celt;
                return ComException.COR_S_OK;
            }
            m_nCurrent = m_connData.Length;
            return ComException.COR_S_FALSE;
        }
    }
}
