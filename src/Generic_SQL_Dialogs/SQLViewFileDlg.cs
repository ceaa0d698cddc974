using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace SQLjm.Generic_SQL_Dialogs
{
    /// <summary>
    /// Shows a text file of the SQL Server machine (a step's output file), read by the server
    /// through the given connection.
    /// </summary>
    public partial class SQLViewFileDlg : Form
    {
        /// <summary>
        /// OPENROWSET(BULK ...) takes only a literal path, so the statement is built on the server
        /// from the @file parameter, with its quotes doubled.
        /// </summary>
        private const string READFILESQL =
            "DECLARE @sql nvarchar(max);\n" +
            "SET @sql = N'SELECT BulkColumn FROM OPENROWSET(BULK N''' + REPLACE(@file, N'''', N'''''') + N''', SINGLE_CLOB) AS f';\n" +
            "EXEC (@sql);";

        private readonly SqlConnection m_connection;
        private readonly string m_fileName;

        public SQLViewFileDlg(SqlConnection connection, string fileName)
        {
            m_connection = connection;
            m_fileName = (fileName == null) ? "" : fileName.Trim();
            InitializeComponent();
            this.Text = m_fileName;
        }

        private void SQLViewFileDlg_Load(object sender, EventArgs e)
        {
            LoadFile();
        }

        private void bnRefresh_Click(object sender, EventArgs e)
        {
            LoadFile();
        }

        private void LoadFile()
        {
            string text = "";
            bool bOpened = false;
            try
            {
                if (m_connection.State != ConnectionState.Open)
                {
                    m_connection.Open();
                    bOpened = true;
                }
                using (SqlCommand cmd = new SqlCommand(READFILESQL, m_connection))
                {
                    cmd.Parameters.Add("@file", SqlDbType.NVarChar, 4000).Value = m_fileName;
                    object o = cmd.ExecuteScalar();
                    if (o != null && o != DBNull.Value)
                    {
                        text = Convert.ToString(o);
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.SQLjmLog.Log.Error(ex);
                text = "Unable to read " + m_fileName + ":\r\n" + ex.Message;
            }
            finally
            {
                if (bOpened)
                {
                    m_connection.Close();
                }
            }
            // The text box breaks lines only at CR LF.
            txtContents.Text = text.Replace("\r\n", "\n").Replace("\n", "\r\n");
            txtContents.Select(0, 0);
        }
    }
}
