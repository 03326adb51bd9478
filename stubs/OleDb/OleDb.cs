// Stand-in for System.Data.OleDb, which Mono does not implement. Compiled into GardeVan.exe from
// source so that it takes the framework's place; it hands every call on to PostgreSQL through
// Npgsql. Only the members that DataManager calls are here. The Provider part of a connection
// string is dropped, `?` placeholders bind the parameters in order, and a stored procedure is
// called as a set-returning function.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace System.Data.OleDb
{
    public class OleDbException : Exception
    {
        /// <summary>
        /// Public here, whereas the framework's OleDbException is sealed and has no public
        /// constructor.
        /// </summary>
        public OleDbException(string message, Exception inner) : base(message, inner) { }
    }

    public class OleDbConnection : IDisposable
    {
        internal readonly NpgsqlConnection Inner = new NpgsqlConnection();

        public string ConnectionString
        {
            // Returns the rewritten Npgsql string without its Provider part, whereas
            // OleDbConnection returns the string as it was set.
            get { return Inner.ConnectionString; }
            set
            {
                NpgsqlConnectionStringBuilder b = new NpgsqlConnectionStringBuilder();
                foreach (string part in value.Split(';'))
                {
                    int eq = part.IndexOf('=');
                    if (eq > 0 && part.Substring(0, eq).Trim().ToLowerInvariant() != "provider")
                        b[part.Substring(0, eq).Trim()] = part.Substring(eq + 1).Trim();
                }
                Inner.ConnectionString = b.ConnectionString;
            }
        }

        public void Open()
        {
            OleDbCommand.Wrap(() => { Inner.Open(); return 0; });
        }

        public void Close() { Inner.Close(); }

        public void Dispose() { Inner.Dispose(); }
    }

    public class OleDbParameter
    {
        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    public class OleDbParameterCollection
    {
        internal readonly List<OleDbParameter> Items = new List<OleDbParameter>();

        public OleDbParameter Add(OleDbParameter p) { Items.Add(p); return p; }
        public OleDbParameter AddWithValue(string name, object value) { return Add(new OleDbParameter(name, value)); }
        public void Remove(object p) { Items.Remove((OleDbParameter)p); }
        public void Clear() { Items.Clear(); }
    }

    public class OleDbCommand : IDisposable
    {
        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }
        public CommandType CommandType { get; set; } = CommandType.Text;
        public int CommandTimeout { get; set; } = 30;
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        /// <summary>The Npgsql command for the current text: `?` outside quotes becomes @p1, @p2, ...</summary>
        internal NpgsqlCommand Build()
        {
            StringBuilder sql = new StringBuilder();
            int n = 0;
            if (CommandType == CommandType.StoredProcedure)
            {
                sql.Append("SELECT * FROM ").Append(CommandText).Append('(');
                for (int i = 1; i <= Parameters.Items.Count; i++)
                    sql.Append(i > 1 ? ", " : "").Append("@p").Append(i);
                sql.Append(')');
                n = Parameters.Items.Count;
            }
            else
            {
                bool quoted = false;
                foreach (char c in CommandText)
                {
                    if (c == '\'') quoted = !quoted;
                    if (c == '?' && !quoted) sql.Append("@p").Append(++n);
                    else sql.Append(c);
                }
            }
            NpgsqlCommand cmd = new NpgsqlCommand(sql.ToString(), Connection.Inner);
            cmd.CommandTimeout = CommandTimeout;
            for (int i = 0; i < n && i < Parameters.Items.Count; i++)
            {
                object v = Parameters.Items[i].Value;
                // Text goes as an untyped literal, so the server fits it to the column or argument.
                NpgsqlParameter p = v is string ? new NpgsqlParameter("p" + (i + 1), NpgsqlDbType.Unknown) : new NpgsqlParameter("p" + (i + 1), v);
                p.Value = v ?? DBNull.Value;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        /// <summary>Runs a call, turning the driver's errors into OleDbException.</summary>
        internal static T Wrap<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (NpgsqlException e)
            {
                throw new OleDbException(e.Message, e);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                throw new OleDbException(e.Message, e);
            }
        }

        public int ExecuteNonQuery()
        {
            using (NpgsqlCommand cmd = Build())
                return Wrap(() => cmd.ExecuteNonQuery());
        }

        public OleDbDataReader ExecuteReader()
        {
            NpgsqlCommand cmd = Build();
            return new OleDbDataReader(Wrap(() => cmd.ExecuteReader()));
        }

        /// <summary>
        /// Does nothing here, whereas OleDbCommand's Dispose releases the command.
        /// </summary>
        public void Dispose() { }
    }

    public class OleDbDataReader
    {
        private readonly NpgsqlDataReader m_reader;

        internal OleDbDataReader(NpgsqlDataReader reader) { m_reader = reader; }

        public int FieldCount { get { return m_reader.FieldCount; } }
        public bool Read() { return OleDbCommand.Wrap(() => m_reader.Read()); }
        public object GetValue(int i) { return m_reader.GetValue(i); }
        public Type GetFieldType(int i) { return m_reader.GetFieldType(i); }
        public string GetName(int i) { return m_reader.GetName(i); }
        public DateTime GetDateTime(int i) { return m_reader.GetDateTime(i); }
        public void Close() { m_reader.Close(); }
    }

    public class OleDbDataAdapter
    {
        public OleDbCommand SelectCommand { get; set; }
        public event FillErrorEventHandler FillError;

        public int Fill(DataSet dataSet, string srcTable)
        {
            using (NpgsqlDataAdapter a = new NpgsqlDataAdapter(SelectCommand.Build()))
            {
                if (FillError != null)
                    a.FillError += FillError;
                return OleDbCommand.Wrap(() => a.Fill(dataSet, srcTable));
            }
        }
    }
}
