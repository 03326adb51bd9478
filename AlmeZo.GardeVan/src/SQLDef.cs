/*
 * Describes SQL queries and gathers them in an ordered list. SQLDef holds a database type, table
 * name, statement text and command type as plain settable properties. It starts with SQL92, an
 * empty statement and the command type "Text". SQLDefList stores definitions in an ArrayList in
 * insertion order and declares IEnumerable, so it works wherever that interface is expected. It
 * serves items by index or through a nested enumerator that reads through the same indexer.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace AlmeZo.GardeVan
{
    #region SQLDef Definition
    public class SQLDef
    {
        private DatabaseType m_dbType;
        /// <summary>
        /// The constructor does not set this field, so TableName is null until assigned, whereas
        /// SqlStmt starts empty.
        /// </summary>
        private string m_tblName;
        private string m_sqlStmt;
        /// <summary>
        /// Held as a plain string, so any text is accepted; no value is checked here.
        /// </summary>
        private string m_cmdType;

        public SQLDef()
        {
            m_dbType = DatabaseType.SQL92;
            m_sqlStmt = string.Empty;
            m_cmdType = "Text";
        }

        public DatabaseType DbType
        {
            get
            {
                return this.m_dbType;
            }
            set
            {
                this.m_dbType = value;
            }
        }

        public string SqlStmt
        {
            get
            {
                return this.m_sqlStmt;
            }
            set
            {
                this.m_sqlStmt = value;
            }
        }

        public string TableName
        {
            get
            {
                return this.m_tblName;
            }
            set
            {
                this.m_tblName = value;
            }
        }

        public string CmdType
        {
            get
            {
                return this.m_cmdType;
            }
            set
            {
                this.m_cmdType = value;
            }
        }
    }

    #endregion

    #region SQLDefList for Managing All SQLDef

    public class SQLDefList : IEnumerable
    {
        /// <summary>
        /// Starts at -1 and advances one position per MoveNext, checking against the list's current
        /// Count. Current is valid only after MoveNext has returned true.
        /// </summary>
        public class SQLDefListEnumerator : IEnumerator
        {
            private SQLDefList defList;
            private int index;

            public SQLDefListEnumerator(SQLDefList defList)
            {
                this.defList = defList;
                this.index = -1;
            }

            #region IEnumerator Members

            public bool MoveNext()
            {
                index++;

                if (index < this.defList.m_sqlDefList.Count)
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
                get { return defList[index]; }
            }

            #endregion
        }

        private ArrayList m_sqlDefList = new ArrayList();

        public SQLDefList()
        {
        }

        public IEnumerator GetEnumerator()
        {
            return new SQLDefListEnumerator(this);
        }

        /// <summary>
        /// Appends without checks, so null and repeated definitions are kept.
        /// </summary>
        public void Add(SQLDef sqlDef)
        {
            m_sqlDefList.Add(sqlDef);
        }

        public SQLDef this[int index]
        {
            get
            {
                return (SQLDef)m_sqlDefList[index];
            }
            set
            {
                m_sqlDefList[index] = value;
            }
        }

        public int Count
        {
            get
            {
                return m_sqlDefList.Count;
            }
        }
    }

    #endregion
}
