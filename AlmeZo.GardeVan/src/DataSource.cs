/*
 * Holds a connection value and a password, both empty at start; ReportsConfig reads and writes
 * only Connection, never Password.
 */
namespace AlmeZo.GardeVan
{
	public class DataSource
	{
		private string m_connection;
		private string m_pwd;

		public DataSource()
		{
			m_connection = string.Empty;
			m_pwd = string.Empty;
		}

		public string Connection
		{
			get
			{
				return m_connection;
			}
			set
			{
				m_connection = value;
			}
		}

		public string Password
		{
			get
			{
				return m_pwd;
			}
			set
			{
				m_pwd=value;
			}
		}

	}
}
