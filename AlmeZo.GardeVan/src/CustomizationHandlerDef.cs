/*
 * Describes handler definitions, each naming an assembly and a class, and gathers them in a
 * filtered, ordered list. CustomizationHandlerDef takes a name, assembly name, class name and
 * default flag at construction and exposes them read-only. CustomizationHandlerDefs keeps only
 * definitions whose three strings are all non-empty and stores them in an ArrayList in insertion
 * order. It serves them by index or through a nested enumerator that reads through the same
 * indexer.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace AlmeZo.GardeVan
{
    #region CustomizationHandlerDef
    public class CustomizationHandlerDef
    {
        private string m_name = string.Empty;
        private string m_assemblyName = string.Empty;
        private string m_className = string.Empty;
        /// <summary>
        /// Stored and returned as given; nothing in this type acts on it, and several definitions
        /// in one list may all carry true.
        /// </summary>
        private bool m_default = false;

        public CustomizationHandlerDef(string name, string assemblyName, 
            string className, bool bDefault)
        {
            this.m_name = name;
            this.m_assemblyName = assemblyName;
            this.m_className = className;
            this.m_default = bDefault;
        }

        public string Name
        {
            get
            {
                return this.m_name;
            }
        }

        public string AssemblyName
        {
            get
            {
                return this.m_assemblyName;
            }
        }

        public string ClassName
        {
            get
            {
                return this.m_className;
            }
        }

        public bool Default
        {
            get
            {
                return this.m_default;
            }
        }
    }

    public class CustomizationHandlerDefs
    {
        /// <summary>
        /// The position starts at -1, so the first MoveNext lands on index 0, and Reset returns it
        /// there. Reading Current outside 0..Count-1 throws from the ArrayList.
        /// </summary>
        public class CustomizationHandlerDefsEnumerator : IEnumerator
        {
            private CustomizationHandlerDefs m_customizationDefs;
            private int index;

            public CustomizationHandlerDefsEnumerator(CustomizationHandlerDefs customsDef)
            {
                m_customizationDefs = customsDef;
                this.index = -1;
            }
            #region IEnumerator Members

            public bool MoveNext()
            {
                index++;

                if (index < m_customizationDefs.m_customizationDefList.Count)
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
                get { return m_customizationDefs[index]; }
            }
            
            #endregion
        }

        private ArrayList m_customizationDefList = new ArrayList();

        public IEnumerator GetEnumerator()
        {
            return new CustomizationHandlerDefsEnumerator(this);
        }

        /// <summary>
        /// Silently drops a definition when any of its three strings equals string.Empty, so Count
        /// may be lower than the number of calls. For example, a definition with an empty ClassName
        /// is ignored and no error is raised. A null string does not equal string.Empty, so it
        /// passes. A null definition throws NullReferenceException when Name is read.
        /// </summary>
        public void Add(CustomizationHandlerDef customizationDef)
        {
            if (customizationDef.Name != string.Empty
                && customizationDef.AssemblyName != string.Empty
                && customizationDef.ClassName != string.Empty)
            {
                this.m_customizationDefList.Add(customizationDef);
            }
        }

        public CustomizationHandlerDef this[int index]
        {
            get
            {
                return (CustomizationHandlerDef)m_customizationDefList[index];
            }
            // Stores the value as given, without the empty-string check that Add applies.
            set
            {
                m_customizationDefList[index] = value;
            }
        }

        public int Count
        {
            get
            {
                return m_customizationDefList.Count;
            }
        }
    }
    #endregion
}
