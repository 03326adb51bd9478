/*
 * Defines HRESULT-style return codes in ComException and an enumerator over a fixed snapshot of
 * connection points. CEnumConnectionPointsImpl copies the array once when it is built. After that,
 * Next, Skip and Reset move a single cursor, m_nCurrent, through that copy. Clone builds a new
 * enumerator over the same snapshot, and its cursor starts at zero. Next and Skip return COR_S_OK
 * when the full requested count was served and COR_S_FALSE when the end of the array cut it short.
 */
using System;
using System.Runtime.InteropServices;
namespace AlmeZo.InteropServices
{
    //
    // Description:
    //  Some easy access classes and interface for COM
    //
    public static class ComException
    {
        /// <summary>
        /// The error codes have the high bit set, so they are negative as int and need unchecked
        /// casts to compile.
        /// </summary>
        public static int COR_S_OK							=0x00000000;	// No error
        public static int COR_S_FALSE						=0x00000001;	// A value can be both seccuess and error,
        // Ex. 'found' or 'not found' when find
        public static int COR_E_NOTIMPL						=unchecked((int)0x80000001);	// No implementation

        public static int COR_E_INVALIDARG					= unchecked((int)0x80000003);	// Invalid Parameter
        public static int COR_E_NOINTERFACE					= unchecked((int)0x80000004);	// No interface of specified name
        public static int COR_CONNECT_E_NOCONNECTION		= unchecked((int)0x80040200);	// No connection error
    }

    public class CEnumConnectionPointsImpl : System.Runtime.InteropServices.ComTypes.IEnumConnectionPoints
    {
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint[] m_connPoints;
        private int m_nCurrent;

        public CEnumConnectionPointsImpl(System.Runtime.InteropServices.ComTypes.IConnectionPoint[] connPoints)
        {
            // The array is copied so that later changes to the caller's array do not shift what
            // this enumerator returns.
            m_connPoints = new System.Runtime.InteropServices.ComTypes.IConnectionPoint[connPoints.Length];
            connPoints.CopyTo(m_connPoints, 0);
        }

        public void Clone(out System.Runtime.InteropServices.ComTypes.IEnumConnectionPoints ppenum)
        {
            ppenum = new CEnumConnectionPointsImpl(m_connPoints);
        }

        public int Next(int celt, [Out] System.Runtime.InteropServices.ComTypes.IConnectionPoint[] rgelt, IntPtr pceltFetched)
        {
            // The fetched count is cleared first so that it reads 0 when nothing is copied; a zero
            // pointer means the caller did not ask for the count.
            if (IntPtr.Zero != pceltFetched)
            {
                Marshal.WriteInt32(pceltFetched, 0);
            }
            // With 5 points, the cursor at 3 and celt 4, nAvailable is 2: items 3 and 4 are
            // copied, the cursor becomes 5, the fetched count is 2, and the call returns
            // COR_S_FALSE because 4 != 2.
            int nAvailable = Math.Min(celt, m_connPoints.Length - m_nCurrent);
            if (0 < nAvailable)
            {
                Array.Copy(m_connPoints, m_nCurrent, rgelt, 0, nAvailable);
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
            return ComException.COR_S_FALSE;
        }

        public void Reset()
        {
            m_nCurrent = 0;
        }

        public int Skip(int celt)
        {
            // The cursor moves only if it stays strictly below the length; with 5 points and the
            // cursor at 2, Skip(3) reaches 5, so the cursor is clamped to 5 and COR_S_FALSE is
            // returned even though exactly three were skipped.
            if ((m_nCurrent + celt) < m_connPoints.Length)
            {
                m_nCurrent += celt;
                return ComException.COR_S_OK;
            }
            m_nCurrent = m_connPoints.Length;
            return ComException.COR_S_FALSE;
        }
    }

} // namespace AlmeZo.InteropServices
