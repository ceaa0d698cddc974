using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace SQLjm.Generic_SQL_Dialogs
{
    /// <summary>
    /// Browses the folders of the SQL Server machine through the given connection and returns the
    /// chosen path in SelectedFile. The server lists its drives (xp_fixeddrives) and the folders
    /// and files of one folder (xp_dirtree); paths are the server's, not this machine's.
    /// </summary>
    public partial class SQLServerSelectFileDlg : Form
    {
        private readonly SqlConnection m_connection;
        /// <summary>
        /// The folder shown, or "" while the drives are shown.
        /// </summary>
        private string m_folder = "";
        private string m_selectedFile = "";

        private class Entry
        {
            public string m_name;
            public bool m_bFolder;
            public char m_separator;

            public override string ToString()
            {
                // Folders end with the separator, so they stand apart from files.
                return m_bFolder ? m_name + m_separator : m_name;
            }
        }

        public SQLServerSelectFileDlg(SqlConnection connection)
        {
            m_connection = connection;
            InitializeComponent();
        }

        public string SelectedFile
        {
            get { return m_selectedFile; }
        }

        private void SQLServerSelectFileDlg_Load(object sender, EventArgs e)
        {
            ShowFolder("");
            // A server with a single drive or root opens it at once.
            if (lbEntries.Items.Count == 1)
            {
                ShowFolder(((Entry)lbEntries.Items[0]).m_name);
            }
        }

        /// <summary>
        /// Runs one statement and returns its rows. The connection is opened here when the caller
        /// left it closed, and closed again afterwards.
        /// </summary>
        private List<object[]> Query(string sql, string path)
        {
            List<object[]> rows = new List<object[]>();
            bool bOpened = false;
            if (m_connection.State != ConnectionState.Open)
            {
                m_connection.Open();
                bOpened = true;
            }
            try
            {
                using (SqlCommand cmd = new SqlCommand(sql, m_connection))
                {
                    if (path != null)
                    {
                        cmd.Parameters.Add("@path", SqlDbType.NVarChar, 4000).Value = path;
                    }
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            object[] row = new object[reader.FieldCount];
                            reader.GetValues(row);
                            rows.Add(row);
                        }
                    }
                }
            }
            finally
            {
                if (bOpened)
                {
                    m_connection.Close();
                }
            }
            return rows;
        }

        private static char SeparatorOf(string folder)
        {
            // A Windows server uses backslashes; a path with forward slashes only is a Unix one.
            return (folder.IndexOf('/') >= 0 && folder.IndexOf('\\') < 0) ? '/' : '\\';
        }

        private static string Combine(string folder, string name)
        {
            char sep = SeparatorOf(folder);
            return (folder.Length > 0 && folder[folder.Length - 1] == sep) ? folder + name : folder + sep + name;
        }

        /// <summary>
        /// "C:\a\b" gives "C:\a", "C:\a" gives "C:\", and a drive or "/" gives "" (the drives).
        /// </summary>
        private static string ParentOf(string folder)
        {
            string f = folder.TrimEnd('/', '\\');
            if (f.Length == 0 || (f.Length == 2 && f[1] == ':'))
            {
                return "";
            }
            int i = f.LastIndexOfAny(new char[] { '/', '\\' });
            if (i < 0)
            {
                return "";
            }
            return f.Substring(0, (i == 0 || f[i - 1] == ':') ? i + 1 : i);
        }

        private void ShowFolder(string folder)
        {
            List<Entry> entries = new List<Entry>();
            try
            {
                if (folder.Length == 0)
                {
                    foreach (object[] row in Query("EXEC master.dbo.xp_fixeddrives", null))
                    {
                        string drive = Convert.ToString(row[0]).Trim();
                        // A drive letter is shown as its root folder, "C" as "C:\"; a Unix server
                        // gives its root, "/", as it is.
                        Entry en = new Entry();
                        en.m_name = (drive.Length == 1 && Char.IsLetter(drive[0])) ? drive + ":\\" : drive;
                        en.m_bFolder = false;
                        entries.Add(en);
                    }
                }
                else
                {
                    char sep = SeparatorOf(folder);
                    // Depth 1, files included: one row per entry with its name and a file flag.
                    foreach (object[] row in Query("EXEC master.sys.xp_dirtree @path, 1, 1", folder))
                    {
                        Entry en = new Entry();
                        en.m_name = Convert.ToString(row[0]);
                        en.m_bFolder = Convert.ToInt32(row[2]) == 0;
                        en.m_separator = sep;
                        entries.Add(en);
                    }
                    // Folders first, then files, each by name.
                    entries.Sort(delegate(Entry a, Entry b)
                    {
                        if (a.m_bFolder != b.m_bFolder) return a.m_bFolder ? -1 : 1;
                        return String.Compare(a.m_name, b.m_name, StringComparison.OrdinalIgnoreCase);
                    });
                }
            }
            catch (Exception ex)
            {
                Utility.SQLjmLog.Log.Error(ex);
                MessageBox.Show(ex.Message, "Unable to read the folder", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            m_folder = folder;
            txtFolder.Text = folder;
            lbEntries.BeginUpdate();
            lbEntries.Items.Clear();
            foreach (Entry en in entries)
            {
                lbEntries.Items.Add(en);
            }
            lbEntries.EndUpdate();
            HandleGreyItems();
        }

        private void HandleGreyItems()
        {
            bnUp.Enabled = m_folder.Length > 0;
            // A file name needs a folder, unless it is a full path itself.
            string name = txtFileName.Text.Trim();
            bnOK.Enabled = name.Length > 0 && (m_folder.Length > 0 || name.IndexOfAny(new char[] { '/', '\\' }) >= 0);
        }

        private void lbEntries_SelectedIndexChanged(object sender, EventArgs e)
        {
            Entry en = lbEntries.SelectedItem as Entry;
            if (en != null && !en.m_bFolder && m_folder.Length > 0)
            {
                txtFileName.Text = en.m_name;
            }
        }

        private void lbEntries_DoubleClick(object sender, EventArgs e)
        {
            Entry en = lbEntries.SelectedItem as Entry;
            if (en == null)
            {
                return;
            }
            if (m_folder.Length == 0)
            {
                // A drive opens.
                ShowFolder(en.m_name);
            }
            else if (en.m_bFolder)
            {
                ShowFolder(Combine(m_folder, en.m_name));
            }
            else
            {
                txtFileName.Text = en.m_name;
                bnOK_Click(sender, e);
            }
        }

        private void bnUp_Click(object sender, EventArgs e)
        {
            ShowFolder(ParentOf(m_folder));
        }

        private void txtFolder_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
                ShowFolder(txtFolder.Text.Trim());
            }
        }

        private void txtFileName_TextChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        private void bnOK_Click(object sender, EventArgs e)
        {
            string name = txtFileName.Text.Trim();
            m_selectedFile = (name.IndexOfAny(new char[] { '/', '\\' }) >= 0) ? name : Combine(m_folder, name);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
