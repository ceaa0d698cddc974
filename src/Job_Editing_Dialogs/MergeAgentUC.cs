/*
 * Edits the command text of a replication merge agent job step held as an SMO JobStep. The
 * constructor keeps the step and builds the controls. LoadSettings copies the step's Command into
 * the syntax editor, and SaveSettings writes the trimmed editor text back, logging any exception
 * instead of throwing it. The three side buttons act on the editor's selection: select all, copy
 * and paste.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Utility;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using Utility.SQLjmLog;

namespace SQLjm.Job_Editing_Dialogs
{
	public class MergeAgentUC : UserControlWithLoadAndSave
	{
		/// <summary>
		/// Step being edited; within this control it is read by LoadSettings and changed only by
		/// SaveSettings.
		/// </summary>
		private JobStep m_jobStep;
		private QWhale.Editor.SyntaxEdit seEditor;
		private UltraButton bnSelectAll;
		private UltraButton bnCopy;
		private UltraButton bnPaste;
		private UltraLabel ultraLabel2;
		private IContainer components;

		public MergeAgentUC(JobStep js)
		{
			m_jobStep = js;
			InitializeComponent();
		}

		public override string ToString()
		{
			return "Replication Merge";
		}

		public override void LoadSettings()
		{
			seEditor.Text = m_jobStep.Command;
		}

		public override void SaveSettings()
		{
			try
			{
				// Leading and trailing whitespace is dropped, so text that is only spaces or
				// newlines saves as an empty command.
				m_jobStep.Command = seEditor.Text.Trim();
			}
			catch (System.Exception ex)
			{
				SQLjmLog.Log.Error(ex);
			}
		}

		#region Events
		private void MergeAgentUC_Load(object sender, EventArgs e)
		{

		}

		private void bnSelectAll_Click(object sender, EventArgs e)
		{
			seEditor.Selection.SelectAll();
			// Focus moves back from the clicked button to the editor, leaving it with keyboard
			// focus and all text selected.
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

		protected override void Dispose(bool disposing)
		{
			// seEditor was created with this container, so disposing components also disposes the
			// editor.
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
			this.ultraLabel2.TabIndex = 28;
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
			// MergeAgentUC
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.bnCopy);
			this.Controls.Add(this.bnSelectAll);
			this.Controls.Add(this.ultraLabel2);
			this.Controls.Add(this.seEditor);
			this.Controls.Add(this.bnPaste);
			this.Name = "MergeAgentUC";
			this.Size = new System.Drawing.Size(507, 396);
			this.Load += new System.EventHandler(this.MergeAgentUC_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
