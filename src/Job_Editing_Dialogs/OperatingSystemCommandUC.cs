/*
 * Edits the command text and the success exit code of a SQL Server Agent job step passed in by
 * reference. LoadSettings fills the syntax editor and the numeric exit-code box from the step, and
 * SaveSettings writes both back, trimming the command. The command can also be replaced with a
 * file's contents through an open-file dialog, and the other buttons act on the editor's selection
 * and the clipboard.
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
	public class OperatingSystemCommandUC : UserControlWithLoadAndSave
	{

		Microsoft.SqlServer.Management.Smo.Agent.JobStep m_jobStep = null;

		private System.ComponentModel.IContainer components;
		private QWhale.Editor.SyntaxEdit seEditor;
		private Infragistics.Win.Misc.UltraButton bnPaste;
		private Infragistics.Win.Misc.UltraButton bnCopy;
		private Infragistics.Win.Misc.UltraButton bnSelectAll;
		private Infragistics.Win.Misc.UltraButton bnOpen;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private DevComponents.DotNetBar.PanelEx panelEx1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneExitCode;

		public OperatingSystemCommandUC(Microsoft.SqlServer.Management.Smo.Agent.JobStep js)
		{
			m_jobStep = js;

			InitializeComponent();
		}

		public override string ToString()
		{
			return "Operating system (CmdExec)";
		}

		public override void LoadSettings()
		{
			this.seEditor.Text = m_jobStep.Command;
			this.uneExitCode.Value = m_jobStep.CommandExecutionSuccessCode;
		}

		public override void SaveSettings()
		{
			try
			{
				m_jobStep.Command = this.seEditor.Text.Trim();
				// Value is an object, so the int cast throws if it is null or not an int. In that
				// case Command has already been assigned on the line above, the exit code keeps
				// its old value, and the exception is only logged.
				m_jobStep.CommandExecutionSuccessCode = (int)this.uneExitCode.Value;
			}
			catch (Exception ex)
			{
				SQLjmLog.Log.Error(ex);
			}
		}

		private void OperatingSystemCommandUC_Load(object sender, System.EventArgs e)
		{
		}

		private void bnOpen_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "All files (*.*)|*.*";
			dlg.FilterIndex = 1;
			// RestoreDirectory puts the process's current directory back after the dialog closes.
			dlg.RestoreDirectory = true;

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// This replaces the editor text with the chosen file's contents; the job step
					// is not changed until SaveSettings runs.
					seEditor.LoadFile(dlg.FileName);
				}
				catch (Exception exp)
				{
					string message = exp.InnerException != null ? exp.InnerException.Message : exp.Message;
					MessageBox.Show(message, "Unable to load file");
				}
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
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.seEditor = new QWhale.Editor.SyntaxEdit(this.components);
			this.bnPaste = new Infragistics.Win.Misc.UltraButton();
			this.bnCopy = new Infragistics.Win.Misc.UltraButton();
			this.bnSelectAll = new Infragistics.Win.Misc.UltraButton();
			this.bnOpen = new Infragistics.Win.Misc.UltraButton();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.uneExitCode = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.panelEx1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uneExitCode)).BeginInit();
			this.SuspendLayout();
			// 
			// seEditor
			// 
			this.seEditor.BackColor = System.Drawing.SystemColors.Window;
			this.seEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.seEditor.Font = new System.Drawing.Font("Courier New", 10F);
			this.seEditor.Gutter.Visible = false;
			this.seEditor.Location = new System.Drawing.Point(81, 39);
			this.seEditor.Name = "seEditor";
			this.seEditor.Size = new System.Drawing.Size(423, 293);
			this.seEditor.TabIndex = 1;
			this.seEditor.Text = "";
			// 
			// bnPaste
			// 
			this.bnPaste.Location = new System.Drawing.Point(3, 177);
			this.bnPaste.Name = "bnPaste";
			this.bnPaste.Size = new System.Drawing.Size(75, 23);
			this.bnPaste.TabIndex = 5;
			this.bnPaste.Text = "&Paste";
			this.bnPaste.Click += new System.EventHandler(this.bnPaste_Click);
			// 
			// bnCopy
			// 
			this.bnCopy.Location = new System.Drawing.Point(3, 148);
			this.bnCopy.Name = "bnCopy";
			this.bnCopy.Size = new System.Drawing.Size(75, 23);
			this.bnCopy.TabIndex = 4;
			this.bnCopy.Text = "&Copy";
			this.bnCopy.Click += new System.EventHandler(this.bnCopy_Click);
			// 
			// bnSelectAll
			// 
			this.bnSelectAll.Location = new System.Drawing.Point(3, 119);
			this.bnSelectAll.Name = "bnSelectAll";
			this.bnSelectAll.Size = new System.Drawing.Size(75, 23);
			this.bnSelectAll.TabIndex = 3;
			this.bnSelectAll.Text = "Select &All";
			this.bnSelectAll.Click += new System.EventHandler(this.bnSelectAll_Click);
			// 
			// bnOpen
			// 
			this.bnOpen.Location = new System.Drawing.Point(3, 90);
			this.bnOpen.Name = "bnOpen";
			this.bnOpen.Size = new System.Drawing.Size(75, 23);
			this.bnOpen.TabIndex = 2;
			this.bnOpen.Text = "&Open";
			this.bnOpen.Click += new System.EventHandler(this.bnOpen_Click);
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.AutoSize = true;
			this.ultraLabel2.Location = new System.Drawing.Point(3, 70);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(60, 14);
			this.ultraLabel2.TabIndex = 12;
			this.ultraLabel2.Text = "Co&mmand:";
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.AutoSize = true;
			this.ultraLabel1.Location = new System.Drawing.Point(162, 18);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(231, 14);
			this.ultraLabel1.TabIndex = 11;
			this.ultraLabel1.Text = "Process e&xit code for a successful command:";
			// 
			// panelEx1
			// 
			this.panelEx1.CanvasColor = System.Drawing.Color.Yellow;
			this.panelEx1.Controls.Add(this.ultraLabel3);
			this.panelEx1.Location = new System.Drawing.Point(9, 339);
			this.panelEx1.Name = "panelEx1";
			this.panelEx1.Size = new System.Drawing.Size(490, 46);
			this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx1.Style.BackColor1.Color = System.Drawing.Color.Yellow;
			this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.DoubleLine;
			this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.panelEx1.Style.GradientAngle = 90;
			this.panelEx1.TabIndex = 23;
			// 
			// ultraLabel3
			// 
			this.ultraLabel3.Location = new System.Drawing.Point(46, 7);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(427, 36);
			this.ultraLabel3.TabIndex = 0;
			this.ultraLabel3.Text = "Tip: Enclose command names that contain spaces in quotation marks. For example: \"c" +
				"ommand name\" <arguments>. ";
			// 
			// uneExitCode
			// 
			this.uneExitCode.Location = new System.Drawing.Point(399, 14);
			this.uneExitCode.MinValue = 0;
			this.uneExitCode.Name = "uneExitCode";
			this.uneExitCode.Size = new System.Drawing.Size(100, 21);
			this.uneExitCode.TabIndex = 0;
			// 
			// OperatingSystemCommandUC
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.uneExitCode);
			this.Controls.Add(this.panelEx1);
			this.Controls.Add(this.seEditor);
			this.Controls.Add(this.bnPaste);
			this.Controls.Add(this.bnCopy);
			this.Controls.Add(this.bnSelectAll);
			this.Controls.Add(this.bnOpen);
			this.Controls.Add(this.ultraLabel2);
			this.Controls.Add(this.ultraLabel1);
			this.Name = "OperatingSystemCommandUC";
			this.Size = new System.Drawing.Size(507, 396);
			this.Load += new System.EventHandler(this.OperatingSystemCommandUC_Load);
			this.panelEx1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uneExitCode)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
