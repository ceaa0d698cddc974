// Stand-in for SMO's Microsoft.SqlServer.Management.Common (ServerConnection and its exceptions): a connection
// resolves its server name against the stand-in's server files (State.cs) instead of the network; its
// SqlConnectionObject points System.Data.SqlClient at the stand-in's TDS endpoint on 127.0.0.1.
using System;
using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo;

namespace Microsoft.SqlServer.Management.Common
{
	public class ServerConnection
	{
		SqlConnection m_sql;
		ServerState m_state;

		public string ServerInstance { get; set; }
		public bool LoginSecure { get; set; }
		public string Login { get; set; }
		public string Password { get; set; }
		public string DatabaseName { get; set; }
		public bool MultipleActiveResultSets { get; set; }

		public SqlConnection SqlConnectionObject
		{
			get
			{
				lock (this)
					return m_sql ?? (m_sql = new SqlConnection(Smo.Tds.SqlEndpoint.ConnectionString(ServerInstance, LoginSecure ? null : Login, LoginSecure ? null : Password)));
			}
		}

		/// <summary>@@SERVERNAME of the server this connection reaches.</summary>
		public string TrueName { get { return State.Name; } }

		public void Connect() { ServerState s = State; }

		/// <summary>
		/// SMO closes the connection here; this stub only drops the cached state and leaves
		/// SqlConnectionObject as it is.
		/// </summary>
		public void Disconnect() { lock (this) m_state = null; }

		internal ServerState State
		{
			get
			{
				lock (this)
					return m_state ?? (m_state = ServerState.Connect(ServerInstance, LoginSecure, Login, Password));
			}
		}

		// The name the Agent records for work done through this connection (SUSER_SNAME()).
		internal string UserName { get { return LoginSecure ? Environment.UserDomainName + "\\" + Environment.UserName : Login; } }

		public ServerConnection(string serverInstance)
		{
			ServerInstance = serverInstance;
			LoginSecure = true;
			Login = "";
			Password = "";
			DatabaseName = "";
		}

		public ServerConnection(string serverInstance, string userName, string password) : this(serverInstance)
		{
			LoginSecure = false;
			Login = userName;
			Password = password;
		}

		public ServerConnection Copy()
		{
			ServerConnection c = new ServerConnection(ServerInstance);
			c.LoginSecure = LoginSecure;
			c.Login = Login;
			c.Password = Password;
			c.DatabaseName = DatabaseName;
			c.MultipleActiveResultSets = MultipleActiveResultSets;
			return c;
		}

		/// <summary>
		/// Login, Password and DatabaseName are not passed on, unlike SMO, which runs the command
		/// over this connection.
		/// </summary>
		public object ExecuteScalar(string sqlCommand)
		{
			Connect();
			return Smo.Sql.SqlStatementReader.ExecuteScalar(ServerInstance, sqlCommand);
		}

		public int ExecuteNonQuery(string sqlCommand)
		{
			Connect();
			return Smo.Sql.SqlStatementReader.ExecuteNonQuery(ServerInstance, sqlCommand);
		}
	}

	public class ConnectionFailureException : Exception
	{
		public ConnectionFailureException(string message, Exception innerException) : base(message, innerException) { }
	}

	public class ExecutionFailureException : Exception
	{
		public ExecutionFailureException(string message, Exception innerException) : base(message, innerException) { }
	}
}
