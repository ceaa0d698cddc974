/*
 * Edits a replication queue reader job step: the database it runs in and its command text.
 * LoadSettings walks up from the step to the SMO Server and fills the database combo with one
 * entry per database on that server. It then asks for the step's current database to be selected
 * and copies the step's Command into the editor. SaveSettings writes the trimmed editor text back
 * and, when an entry is selected, also that entry's value as the step's database. Exceptions in
 * SaveSettings are logged, not thrown. The side buttons act on the editor's selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Utility;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using Utility.SQLjmLog;

namespace SQLjm.Job_Editing_Dialogs
{
	public class QueueReaderAgentUC : UserControlWithLoadAndSave
	{
		private JobStep m_jobStep;
		private QWhale.Editor.SyntaxEdit seEditor;
		private UltraButton bnSelectAll;
		private UltraButton bnCopy;
		private UltraButton bnPaste;
		private UltraButton ultraButton3;
		private UltraButton ultraButton2;
		private UltraLabel ultraLabel2;
		private QWhale.Editor.SyntaxEdit syntaxEdit;
		private UltraButton ultraButton4;
		private UltraLabel ultraLabel1;
		private ComboBox comboBox1;
		private UltraLabel ultraLabel3;
		private System.ComponentModel.IContainer components;

		public QueueReaderAgentUC(JobStep js)
		{
			m_jobStep = js;
			InitializeComponent();
		}

		public override string ToString()
		{
			return "Replication Queue Reader";
		}

		public override void LoadSettings()
		{
			#region load databases

			// JobStep.Parent is the Job, whose Parent is the JobServer, whose Parent is the Server
			// whose databases are listed.
			Server server = m_jobStep.Parent.Parent.Parent;
			string sDatabase = m_jobStep.DatabaseName;

			foreach(Database db in server.Databases)
			{
				// Each entry pairs the DropBrackets form of the database's ToString() with the
				// Database object itself.
				comboDatabases.Items.Add(new StringObject(SQLJmSupport.DropBrackets(db.ToString()), db));
			}
			WinFormFunctions.SelectStringObject(comboDatabases, sDatabase);

			#endregion

			seEditor.Text = m_jobStep.Command;
		}

		public override void SaveSettings()
		{
			try
			{
				m_jobStep.Command = seEditor.Text.Trim();
				// With nothing selected, the step keeps its previous database name. A failure
				// while setting Command skips this assignment, because both share one try.
				if(comboDatabases.SelectedItem != null)
				{
					m_jobStep.DatabaseName = WinFormFunctions.SelectedStringObject(comboDatabases).m_sValue;
				}
			}
			catch(System.Exception ex)
			{
				SQLjmLog.Log.Error(ex);
			}
		}

		#region Events

		private void bnSelectAll_Click(object sender, EventArgs e)
		{
			seEditor.Selection.SelectAll();
			seEditor.Focus();
		}

		private void bnCopy_Click(object sender, EventArgs e)
		{
			seEditor.Selection.Copy();
		}

		private void bnPaste_Click(object sender, EventArgs e)
		{
			seEditor.Selection.Paste();
		}

		#endregion
		private ComboBox comboDatabases;
		private UltraLabel ultraLabel4;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.ultraButton3 = new Infragistics.Win.Misc.UltraButton();
            this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.syntaxEdit = new QWhale.Editor.SyntaxEdit(this.components);
            this.ultraButton4 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.bnCopy = new Infragistics.Win.Misc.UltraButton();
            this.bnSelectAll = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.seEditor = new QWhale.Editor.SyntaxEdit(this.components);
            this.bnPaste = new Infragistics.Win.Misc.UltraButton();
            this.comboDatabases = new System.Windows.Forms.ComboBox();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.SuspendLayout();
            // 
            // ultraButton3
            // 
            this.ultraButton3.Location = new System.Drawing.Point(0, 107);
            this.ultraButton3.Name = "ultraButton3";
            this.ultraButton3.Size = new System.Drawing.Size(75, 23);
            this.ultraButton3.TabIndex = 30;
            this.ultraButton3.Text = "&Copy";
            // 
            // ultraButton2
            // 
            this.ultraButton2.Location = new System.Drawing.Point(0, 78);
            this.ultraButton2.Name = "ultraButton2";
            this.ultraButton2.Size = new System.Drawing.Size(75, 23);
            this.ultraButton2.TabIndex = 29;
            this.ultraButton2.Text = "Select &All";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(4, 58);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(60, 14);
            this.ultraLabel2.TabIndex = 28;
            this.ultraLabel2.Text = "Co&mmand:";
            // 
            // syntaxEdit
            // 
            this.syntaxEdit.BackColor = System.Drawing.SystemColors.Window;
            this.syntaxEdit.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.syntaxEdit.Font = new System.Drawing.Font("Courier New", 10F);
            this.syntaxEdit.Location = new System.Drawing.Point(86, 45);
            this.syntaxEdit.Name = "syntaxEdit";
            this.syntaxEdit.Size = new System.Drawing.Size(408, 353);
            this.syntaxEdit.TabIndex = 32;
            this.syntaxEdit.Text = "syntaxEdit1";
            // 
            // ultraButton4
            // 
            this.ultraButton4.Location = new System.Drawing.Point(0, 136);
            this.ultraButton4.Name = "ultraButton4";
            this.ultraButton4.Size = new System.Drawing.Size(75, 23);
            this.ultraButton4.TabIndex = 31;
            this.ultraButton4.Text = "&Paste";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(4, 21);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(56, 14);
            this.ultraLabel1.TabIndex = 33;
            this.ultraLabel1.Text = "&Database:";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(86, 18);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(408, 21);
            this.comboBox1.TabIndex = 34;
            // 
            // bnCopy
            // 
            this.bnCopy.Location = new System.Drawing.Point(3, 110);
            this.bnCopy.Name = "bnCopy";
            this.bnCopy.Size = new System.Drawing.Size(75, 23);
            this.bnCopy.TabIndex = 3;
            this.bnCopy.Text = "&Copy";
            this.bnCopy.Click += new System.EventHandler(this.bnCopy_Click);
            // 
            // bnSelectAll
            // 
            this.bnSelectAll.Location = new System.Drawing.Point(3, 81);
            this.bnSelectAll.Name = "bnSelectAll";
            this.bnSelectAll.Size = new System.Drawing.Size(75, 23);
            this.bnSelectAll.TabIndex = 2;
            this.bnSelectAll.Text = "Select &All";
            this.bnSelectAll.Click += new System.EventHandler(this.bnSelectAll_Click);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(3, 61);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(60, 14);
            this.ultraLabel3.TabIndex = 33;
            this.ultraLabel3.Text = "Co&mmand:";
            // 
            // seEditor
            // 
            this.seEditor.BackColor = System.Drawing.SystemColors.Window;
            this.seEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.seEditor.Font = new System.Drawing.Font("Courier New", 10F);
            this.seEditor.Gutter.Visible = false;
            this.seEditor.Location = new System.Drawing.Point(81, 39);
            this.seEditor.Name = "seEditor";
            this.seEditor.Size = new System.Drawing.Size(423, 353);
            this.seEditor.TabIndex = 1;
            this.seEditor.Text = "";
            // 
            // bnPaste
            // 
            this.bnPaste.Location = new System.Drawing.Point(3, 139);
            this.bnPaste.Name = "bnPaste";
            this.bnPaste.Size = new System.Drawing.Size(75, 23);
            this.bnPaste.TabIndex = 4;
            this.bnPaste.Text = "&Paste";
            this.bnPaste.Click += new System.EventHandler(this.bnPaste_Click);
            // 
            // comboDatabases
            // 
            this.comboDatabases.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboDatabases.FormattingEnabled = true;
            this.comboDatabases.Location = new System.Drawing.Point(81, 12);
            this.comboDatabases.Name = "comboDatabases";
            this.comboDatabases.Size = new System.Drawing.Size(423, 21);
            this.comboDatabases.TabIndex = 0;
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(3, 15);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(56, 14);
            this.ultraLabel4.TabIndex = 47;
            this.ultraLabel4.Text = "&Database:";
            // 
            // QueueReaderAgentUC
            // 
            this.Controls.Add(this.comboDatabases);
            this.Controls.Add(this.ultraLabel4);
            this.Controls.Add(this.bnCopy);
            this.Controls.Add(this.bnSelectAll);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.seEditor);
            this.Controls.Add(this.bnPaste);
            this.Name = "QueueReaderAgentUC";
            this.Size = new System.Drawing.Size(507, 396);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

	}
}
