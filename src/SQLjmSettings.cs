using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Win32;
using Utility;
using Utility.SQLjmLog;

namespace SQLjm
{
	/// <summary>
	/// The user's settings: the view filters, the window and panel sizes, the refresh rate and
	/// the registered servers with their logins and job views. The whole graph is serialized,
	/// compressed, into one binary value under SQLjmConfiguration.USERREGKEY.
	/// </summary>
	[Serializable]
	public class SQLjmSettings
	{
		private const string SETTINGSVALUE = "Settings";

		public VisualSettings m_vs;
		public List<JobServerViewConfiguration> m_serverConfigurations;
		public int m_navPanelFormWidth;
		public int m_navPanelFormHeigth;
		public int m_mainFormWidth;
		public int m_mainFormHeigth;
		public Point m_mainFormUpperLeft;
		public FormWindowState m_formState;
		// Seconds between two refresh passes of a server.
		public int m_serverRefreshRate;

		[NonSerialized]
		public UltraToolbarsManager m_ribbonBar;

		public SQLjmSettings()
		{
			m_vs = new VisualSettings();
			m_serverConfigurations = new List<JobServerViewConfiguration>();
			m_formState = FormWindowState.Normal;
			m_serverRefreshRate = 30;
		}

		/// <summary>
		/// Reads the saved settings. Returns false, and keeps the defaults, when none were saved
		/// or they can't be read.
		/// </summary>
		public bool Load()
		{
			byte[] data;
			try
			{
				data = Registry.GetValue(SQLjmConfiguration.USERREGKEY, SETTINGSVALUE, null) as byte[];
			}
			catch (Exception e)
			{
				Log.Error(e);
				return false;
			}
			if (null == data)
			{
				return false;
			}

			SQLjmSettings saved;
			try
			{
				using (MemoryStream ms = new MemoryStream(data))
				using (GZipStream zs = new GZipStream(ms, CompressionMode.Decompress))
				{
					saved = (SQLjmSettings)new BinaryFormatter().Deserialize(zs);
				}
			}
			catch (Exception e)
			{
				Log.Error("Saved settings could not be read, the defaults are used.");
				Log.Error(e);
				return false;
			}

			if (null != saved.m_vs)
			{
				m_vs = saved.m_vs;
			}
			if (null != saved.m_serverConfigurations)
			{
				m_serverConfigurations = saved.m_serverConfigurations;
			}
			m_navPanelFormWidth = saved.m_navPanelFormWidth;
			m_navPanelFormHeigth = saved.m_navPanelFormHeigth;
			m_mainFormWidth = saved.m_mainFormWidth;
			m_mainFormHeigth = saved.m_mainFormHeigth;
			m_mainFormUpperLeft = saved.m_mainFormUpperLeft;
			m_formState = saved.m_formState;
			if (saved.m_serverRefreshRate > 0)
			{
				m_serverRefreshRate = saved.m_serverRefreshRate;
			}
			return true;
		}

		/// <summary>
		/// Writes the settings to the registry.
		/// </summary>
		public void Save()
		{
			try
			{
				using (MemoryStream ms = new MemoryStream())
				{
					using (GZipStream zs = new GZipStream(ms, CompressionMode.Compress, true))
					{
						new BinaryFormatter().Serialize(zs, this);
					}
					Registry.SetValue(SQLjmConfiguration.USERREGKEY, SETTINGSVALUE, ms.ToArray(), RegistryValueKind.Binary);
				}
			}
			catch (Exception e)
			{
				Log.Error("Unable to save the settings.");
				Log.Error(e);
			}
		}

		public void RegisterServer(JobServerViewConfiguration jsvc)
		{
			m_serverConfigurations.Add(jsvc);
		}

		public void UnregisterServer(string serverName)
		{
			int i = m_serverConfigurations.FindIndex(delegate(JobServerViewConfiguration jsvc)
			{
				return String.Compare(jsvc.m_Name, serverName, StringComparison.OrdinalIgnoreCase) == 0;
			});
			if (i >= 0)
			{
				m_serverConfigurations.RemoveAt(i);
			}
		}

		/// <summary>
		/// The names of the registered servers.
		/// </summary>
		public List<string> GetRegisteredServersList()
		{
			List<string> names = new List<string>();
			foreach (JobServerViewConfiguration jsvc in m_serverConfigurations)
			{
				names.Add(jsvc.m_Name);
			}
			return names;
		}

		/// <summary>
		/// The registered servers as pairs: the name in m_str1 and the name the server resolved
		/// to in m_str2.
		/// </summary>
		public List<TwoStrings> GetRegisteredServersPairList()
		{
			List<TwoStrings> pairs = new List<TwoStrings>();
			foreach (JobServerViewConfiguration jsvc in m_serverConfigurations)
			{
				pairs.Add(new TwoStrings(jsvc.m_Name, jsvc.m_sRealName));
			}
			return pairs;
		}
	}
}
