/*
 * Keeps an ordered list of ErrorCode values. Add boxes each value into an ArrayList and the
 * indexer unboxes it. The nested enumerator walks positions through that indexer, so foreach over
 * the public GetEnumerator yields each code in insertion order, duplicates included.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace AlmeZo.GardeVan
{
    #region ErrorCodes for Managing All ErrorCodes

    public class ErrorCodes
    {
        /// <summary>
        /// Reads the live list at each step, so codes added during a walk are also returned.
        /// Reading Current outside 0..Count-1 throws.
        /// </summary>
        public class ErrorCodeEnumerator : IEnumerator
        {
            private ErrorCodes m_errCodes;
            private int index;

            public ErrorCodeEnumerator(ErrorCodes errCodes)
            {
                this.m_errCodes = errCodes;
                this.index = -1;
            }

            #region IEnumerator Members

            public bool MoveNext()
            {
                index++;

                if (index < this.m_errCodes.m_errCodeList.Count)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            public void Reset()
            {
                this.index = -1;
            }

            public object Current
            {
                get { return m_errCodes[index]; }
            }

            #endregion
        }

        private ArrayList m_errCodeList = new ArrayList();

        public IEnumerator GetEnumerator()
        {
            return new ErrorCodeEnumerator(this);
        }

        /// <summary>
        /// Accepts any value, including ints cast to ErrorCode that name no member.
        /// </summary>
        public void Add(ErrorCode errCode)
        {
            this.m_errCodeList.Add(errCode);
        }

        public ErrorCode this[int index]
        {
            get
            {
                return (ErrorCode)m_errCodeList[index];
            }
            set
            {
                m_errCodeList[index] = value;
            }
        }

        public int Count
        {
            get
            {
                return m_errCodeList.Count;
            }
        }
    }

    #endregion
}
