/*
 * Holds named customization entries and an ordered list of them. Customization pairs a name with a
 * handler flag, both set only by its constructor and exposed read-only. Customizations stores
 * entries in an untyped ArrayList in insertion order and hands them out by index or through its
 * nested enumerator, which reads through the same indexer. Customizations does not declare
 * IEnumerable, but foreach still works on it because it has a public GetEnumerator whose result
 * has MoveNext and Current.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace AlmeZo.GardeVan
{
    #region Customization
    public class Customization
    {
        private string m_name = string.Empty;
        private bool m_bHandler = false; //it means this customization is customizationHandler

        public Customization(string name, bool bHandler)
        {
            m_name = name;
            m_bHandler = bHandler;
        }

        public string Name
        {
            get
            {
                return this.m_name;
            }
        }

        public bool IsHandler
        {
            get
            {
                return this.m_bHandler;
            }
        }
    }

    public class Customizations
    {
        /// <summary>
        /// Walks the owning list by position, starting before the first item. It holds a reference
        /// to the list rather than a copy, so MoveNext compares against the live Count and items
        /// added during a walk are also visited.
        /// </summary>
        public class CustomizationEnumerator : IEnumerator
        {
            private Customizations m_customizations;
            private int index;

            public CustomizationEnumerator(Customizations customs)
            {
                m_customizations = customs;
                this.index = -1;
            }

            #region IEnumerator Members

            public bool MoveNext()
            {
                index++;

                if (index < m_customizations.m_customizationList.Count)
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

            /// <summary>
            /// Valid only after MoveNext returned true; before that, or past the end, the index is
            /// out of range and the ArrayList throws ArgumentOutOfRangeException.
            /// </summary>
            public object Current
            {
                get { return m_customizations[index]; }
            }
            
            #endregion
        }

        private ArrayList m_customizationList = new ArrayList();

        public IEnumerator GetEnumerator()
        {
            return new CustomizationEnumerator(this);
        }

        /// <summary>
        /// Appends without checks, so null and duplicate entries are kept and counted.
        /// </summary>
        public void Add(Customization customization)
        {
            m_customizationList.Add(customization);
        }

        /// <summary>
        /// The getter casts each stored object back to Customization. The setter replaces an
        /// existing item but cannot grow the list, so the index must be below Count.
        /// </summary>
        public Customization this[int index]
        {
            get
            {
                return (Customization)m_customizationList[index];
            }
            set
            {
                m_customizationList[index] = value;
            }
        }

        public int Count
        {
            get
            {
                return m_customizationList.Count;
            }
        }
    }
    #endregion
}
