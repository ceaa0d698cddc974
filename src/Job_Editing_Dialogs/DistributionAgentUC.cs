/*
 * Lets the user view and edit the command text of a SQL Server Agent job step held by reference.
 * LoadSettings copies the step's Command into the syntax editor, and SaveSettings writes the
 * trimmed editor text back to that same step object. The step must be set in the constructor
 * before any load or save runs, and the side buttons act only on the editor's selection and the
 * clipboard.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using QWhale.Editor;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo.Agent;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Utility;
using QWhale.Syntax;



namespace SQLjm.Job_Editing_Dialogs
{
	public class DistributionAgentUC : UserControlWithLoadAndSave
	{
		Microsoft.SqlServer.Management.Smo.Agent.JobStep m_jobStep = null;

		private System.ComponentModel.IContainer components;
		private Infragistics.Win.Misc.UltraButton bnCopy;
		private Infragistics.Win.Misc.UltraButton bnSelectAll;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private QWhale.Editor.SyntaxEdit seEditor;
		private Infragistics.Win.Misc.UltraButton bnPaste;

		public DistributionAgentUC(Microsoft.SqlServer.Management.Smo.Agent.JobStep js)
		{
			m_jobStep = js;

			InitializeComponent();
		}

		public override string ToString()
		{
			return "Replication Distribution";
		}

		public override void LoadSettings()
		{
			this.seEditor.Text = m_jobStep.Command;
		}

		public override void SaveSettings()
		{
			try
			{
				// Trimming drops leading and trailing whitespace and line breaks, so a command of
				// only blanks is saved as an empty string; any exception here is logged and not
				// rethrown.
				m_jobStep.Command = this.seEditor.Text.Trim();
			}
			catch (Exception ex)
			{
				SQLjmLog.Log.Error(ex);
			}
		}

		private void bnSelectAll_Click(object sender, System.EventArgs e)
		{
			seEditor.Selection.SelectAll();
			seEditor.Focus();
		}

		private void bnCopy_Click(object sender, System.EventArgs e)
		{
			seEditor.Selection.Copy();
		}

		private void bnPaste_Click(object sender, System.EventArgs e)
		{
			seEditor.Selection.Paste();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					// InitializeComponent creates the syntax editor with this container, so
					// disposing the container also releases the editor.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.bnCopy = new Infragistics.Win.Misc.UltraButton();
			this.bnSelectAll = new Infragistics.Win.Misc.UltraButton();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.seEditor = new QWhale.Editor.SyntaxEdit(this.components);
			this.bnPaste = new Infragistics.Win.Misc.UltraButton();
			this.SuspendLayout();
			// 
			// bnCopy
			// 
			this.bnCopy.Location = new System.Drawing.Point(3, 74);
			this.bnCopy.Name = "bnCopy";
			this.bnCopy.Size = new System.Drawing.Size(75, 23);
			this.bnCopy.TabIndex = 2;
			this.bnCopy.Text = "&Copy";
			this.bnCopy.Click += new System.EventHandler(this.bnCopy_Click);
			// 
			// bnSelectAll
			// 
			this.bnSelectAll.Location = new System.Drawing.Point(3, 45);
			this.bnSelectAll.Name = "bnSelectAll";
			this.bnSelectAll.Size = new System.Drawing.Size(75, 23);
			this.bnSelectAll.TabIndex = 1;
			this.bnSelectAll.Text = "Select &All";
			this.bnSelectAll.Click += new System.EventHandler(this.bnSelectAll_Click);
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.AutoSize = true;
			this.ultraLabel2.Location = new System.Drawing.Point(3, 15);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(60, 14);
			this.ultraLabel2.TabIndex = 22;
			this.ultraLabel2.Text = "Co&mmand:";
			// 
			// seEditor
			// 
			this.seEditor.BackColor = System.Drawing.SystemColors.Window;
			this.seEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.seEditor.Font = new System.Drawing.Font("Courier New", 10F);
			this.seEditor.Gutter.Visible = false;
			this.seEditor.Location = new System.Drawing.Point(81, 15);
			this.seEditor.Name = "seEditor";
			this.seEditor.Size = new System.Drawing.Size(423, 377);
			this.seEditor.TabIndex = 0;
			this.seEditor.Text = "";
			// 
			// bnPaste
			// 
			this.bnPaste.Location = new System.Drawing.Point(3, 103);
			this.bnPaste.Name = "bnPaste";
			this.bnPaste.Size = new System.Drawing.Size(75, 23);
			this.bnPaste.TabIndex = 3;
			this.bnPaste.Text = "&Paste";
			this.bnPaste.Click += new System.EventHandler(this.bnPaste_Click);
			// 
			// DistributionAgentUC
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.bnCopy);
			this.Controls.Add(this.bnSelectAll);
			this.Controls.Add(this.ultraLabel2);
			this.Controls.Add(this.seEditor);
			this.Controls.Add(this.bnPaste);
			this.Name = "DistributionAgentUC";
			this.Size = new System.Drawing.Size(507, 396);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
