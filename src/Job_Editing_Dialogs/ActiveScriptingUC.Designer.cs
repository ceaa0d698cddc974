using QWhale.Syntax;
using QWhale.Syntax.Parsers;

namespace SQLjm.Job_Editing_Dialogs
{
	partial class ActiveScriptingUC
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActiveScriptingUC));
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.rbVBScript = new System.Windows.Forms.RadioButton();
			this.rbJScript = new System.Windows.Forms.RadioButton();
			this.rbOther = new System.Windows.Forms.RadioButton();
			this.uteOther = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.bnOpen = new Infragistics.Win.Misc.UltraButton();
			this.bnSelectAll = new Infragistics.Win.Misc.UltraButton();
			this.bnCopy = new Infragistics.Win.Misc.UltraButton();
			this.bnPaste = new Infragistics.Win.Misc.UltraButton();
			this.vbScriptParser = new QWhale.Syntax.Parsers.VbScriptParser();
			this.jsParser = new QWhale.Syntax.Parsers.JsParser();
			this.seEditor = new QWhale.Editor.SyntaxEdit(this.components);
			((System.ComponentModel.ISupportInitialize)(this.uteOther)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.AutoSize = true;
			this.ultraLabel1.Location = new System.Drawing.Point(3, 15);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(58, 14);
			this.ultraLabel1.TabIndex = 0;
			this.ultraLabel1.Text = "Language:";
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.AutoSize = true;
			this.ultraLabel2.Location = new System.Drawing.Point(3, 70);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(60, 14);
			this.ultraLabel2.TabIndex = 1;
			this.ultraLabel2.Text = "Command:";
			// 
			// rbVBScript
			// 
			this.rbVBScript.AutoSize = true;
			this.rbVBScript.Location = new System.Drawing.Point(81, 15);
			this.rbVBScript.Name = "rbVBScript";
			this.rbVBScript.Size = new System.Drawing.Size(66, 17);
			this.rbVBScript.TabIndex = 0;
			this.rbVBScript.TabStop = true;
			this.rbVBScript.Text = "&VBScript";
			this.rbVBScript.UseVisualStyleBackColor = true;
			this.rbVBScript.CheckedChanged += new System.EventHandler(this.rbVBScript_CheckedChanged);
			// 
			// rbJScript
			// 
			this.rbJScript.AutoSize = true;
			this.rbJScript.Location = new System.Drawing.Point(163, 15);
			this.rbJScript.Name = "rbJScript";
			this.rbJScript.Size = new System.Drawing.Size(57, 17);
			this.rbJScript.TabIndex = 1;
			this.rbJScript.TabStop = true;
			this.rbJScript.Text = "&JScript";
			this.rbJScript.UseVisualStyleBackColor = true;
			this.rbJScript.CheckedChanged += new System.EventHandler(this.rbJScript_CheckedChanged);
			// 
			// rbOther
			// 
			this.rbOther.AutoSize = true;
			this.rbOther.Location = new System.Drawing.Point(240, 15);
			this.rbOther.Name = "rbOther";
			this.rbOther.Size = new System.Drawing.Size(51, 17);
			this.rbOther.TabIndex = 2;
			this.rbOther.TabStop = true;
			this.rbOther.Text = "Oth&er";
			this.rbOther.UseVisualStyleBackColor = true;
			this.rbOther.CheckedChanged += new System.EventHandler(this.rbOther_CheckedChanged);
			// 
			// uteOther
			// 
			this.uteOther.Location = new System.Drawing.Point(298, 13);
			this.uteOther.Name = "uteOther";
			this.uteOther.Size = new System.Drawing.Size(127, 21);
			this.uteOther.TabIndex = 3;
			// 
			// bnOpen
			// 
			this.bnOpen.Location = new System.Drawing.Point(3, 90);
			this.bnOpen.Name = "bnOpen";
			this.bnOpen.Size = new System.Drawing.Size(75, 23);
			this.bnOpen.TabIndex = 5;
			this.bnOpen.Text = "&Open";
			this.bnOpen.Click += new System.EventHandler(this.bnOpen_Click);
			// 
			// bnSelectAll
			// 
			this.bnSelectAll.Location = new System.Drawing.Point(3, 119);
			this.bnSelectAll.Name = "bnSelectAll";
			this.bnSelectAll.Size = new System.Drawing.Size(75, 23);
			this.bnSelectAll.TabIndex = 6;
			this.bnSelectAll.Text = "Select &All";
			this.bnSelectAll.Click += new System.EventHandler(this.bnSelectAll_Click);
			// 
			// bnCopy
			// 
			this.bnCopy.Location = new System.Drawing.Point(3, 148);
			this.bnCopy.Name = "bnCopy";
			this.bnCopy.Size = new System.Drawing.Size(75, 23);
			this.bnCopy.TabIndex = 7;
			this.bnCopy.Text = "&Copy";
			this.bnCopy.Click += new System.EventHandler(this.bnCopy_Click);
			// 
			// bnPaste
			// 
			this.bnPaste.Location = new System.Drawing.Point(3, 177);
			this.bnPaste.Name = "bnPaste";
			this.bnPaste.Size = new System.Drawing.Size(75, 23);
			this.bnPaste.TabIndex = 8;
			this.bnPaste.Text = "&Paste";
			this.bnPaste.Click += new System.EventHandler(this.bnPaste_Click);
			// 
			// vbScriptParser
			// 
			this.vbScriptParser.DefaultState = ((byte)(0));
			this.vbScriptParser.Options = ((QWhale.Syntax.SyntaxOptions)(95));
			this.vbScriptParser.XmlScheme = resources.GetString("vbScriptParser.XmlScheme");
			// 
			// jsParser
			// 
			this.jsParser.DefaultState = ((byte)(0));
			this.jsParser.Options = ((QWhale.Syntax.SyntaxOptions)(15));
			this.jsParser.XmlScheme = resources.GetString("jsParser.XmlScheme");
			// 
			// seEditor
			// 
			this.seEditor.BackColor = System.Drawing.SystemColors.Window;
			this.seEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.seEditor.Font = new System.Drawing.Font("Courier New", 10F);
			this.seEditor.Gutter.Visible = false;
			this.seEditor.Location = new System.Drawing.Point(81, 39);
			this.seEditor.Name = "seEditor";
			this.seEditor.Size = new System.Drawing.Size(423, 350);
			this.seEditor.TabIndex = 4;
			this.seEditor.Text = "";
			// 
			// ActiveScriptingUC
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.seEditor);
			this.Controls.Add(this.bnPaste);
			this.Controls.Add(this.bnCopy);
			this.Controls.Add(this.bnSelectAll);
			this.Controls.Add(this.bnOpen);
			this.Controls.Add(this.uteOther);
			this.Controls.Add(this.rbOther);
			this.Controls.Add(this.rbJScript);
			this.Controls.Add(this.rbVBScript);
			this.Controls.Add(this.ultraLabel2);
			this.Controls.Add(this.ultraLabel1);
			this.Name = "ActiveScriptingUC";
			this.Size = new System.Drawing.Size(507, 396);
			((System.ComponentModel.ISupportInitialize)(this.uteOther)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private System.Windows.Forms.RadioButton rbVBScript;
		private System.Windows.Forms.RadioButton rbJScript;
		private System.Windows.Forms.RadioButton rbOther;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor uteOther;
		private Infragistics.Win.Misc.UltraButton bnOpen;
		private Infragistics.Win.Misc.UltraButton bnSelectAll;
		private Infragistics.Win.Misc.UltraButton bnCopy;
		private Infragistics.Win.Misc.UltraButton bnPaste;
		private QWhale.Editor.SyntaxEdit seEditor;
		private QWhale.Syntax.Parsers.VbScriptParser vbScriptParser;
		private QWhale.Syntax.Parsers.JsParser jsParser;
	}
}
