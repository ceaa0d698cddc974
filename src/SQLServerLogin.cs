using System;
using Microsoft.SqlServer.Management.Common;
using Utility.SQLjmLog;

namespace SQLjm
{
	/// <summary>
	/// How to reach a registered server: its name and either Windows authentication or a SQL
	/// login. It is saved with the server's settings and edited in place when the user changes
	/// the login.
	/// </summary>
	[Serializable]
	public class SQLServerLogin
	{
		public string m_serverName;
		public bool m_bWindowsAuthentication;
		public string m_userName;
		public string m_password;

		/// <summary>
		/// A login that uses Windows authentication.
		/// </summary>
		public SQLServerLogin(string serverName)
		{
			m_serverName = serverName;
			m_bWindowsAuthentication = true;
			m_userName = "";
			m_password = "";
		}

		/// <summary>
		/// A login that uses SQL Server authentication.
		/// </summary>
		public SQLServerLogin(string serverName, string userName, string password)
		{
			m_serverName = serverName;
			m_bWindowsAuthentication = false;
			m_userName = userName;
			m_password = password;
		}

		/// <summary>
		/// A new connection each call: the refresh thread and the user's actions must not share
		/// one.
		/// </summary>
		public ServerConnection GetServerConnection()
		{
			if (m_bWindowsAuthentication)
			{
				return new ServerConnection(m_serverName);
			}
			return new ServerConnection(m_serverName, m_userName, m_password);
		}

		/// <summary>
		/// The name the server gives itself (@@SERVERNAME), so that two spellings of one server
		/// are known as one. Empty when the server can't be reached.
		/// </summary>
		public string GetRealName()
		{
			try
			{
				ServerConnection conn = GetServerConnection();
				try
				{
					return conn.TrueName;
				}
				finally
				{
					conn.Disconnect();
				}
			}
			catch (Exception e)
			{
				Log.Error("Unable to reach " + m_serverName + ": " + e.Message);
				return "";
			}
		}
	}
}
