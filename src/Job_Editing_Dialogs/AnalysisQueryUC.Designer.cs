namespace SQLjm.Job_Editing_Dialogs
{
	partial class AnalysisQueryUC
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
			this.seEditor = new QWhale.Editor.SyntaxEdit(this.components);
			this.bnPaste = new Infragistics.Win.Misc.UltraButton();
			this.bnCopy = new Infragistics.Win.Misc.UltraButton();
			this.bnSelectAll = new Infragistics.Win.Misc.UltraButton();
			this.bnOpen = new Infragistics.Win.Misc.UltraButton();
			this.uteServerName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.comboDatabase = new System.Windows.Forms.ComboBox();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			((System.ComponentModel.ISupportInitialize)(this.uteServerName)).BeginInit();
			this.SuspendLayout();
			// 
			// seEditor
			// 
			this.seEditor.BackColor = System.Drawing.SystemColors.Window;
			this.seEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.seEditor.Font = new System.Drawing.Font("Courier New", 10F);
			this.seEditor.Gutter.Visible = false;
			this.seEditor.Location = new System.Drawing.Point(81, 69);
			this.seEditor.Name = "seEditor";
			this.seEditor.Size = new System.Drawing.Size(423, 323);
			this.seEditor.TabIndex = 29;
			this.seEditor.Text = "";
			// 
			// bnPaste
			// 
			this.bnPaste.Location = new System.Drawing.Point(3, 177);
			this.bnPaste.Name = "bnPaste";
			this.bnPaste.Size = new System.Drawing.Size(75, 23);
			this.bnPaste.TabIndex = 28;
			this.bnPaste.Text = "&Paste";
			this.bnPaste.Click += new System.EventHandler(this.bnPaste_Click);
			// 
			// bnCopy
			// 
			this.bnCopy.Location = new System.Drawing.Point(3, 148);
			this.bnCopy.Name = "bnCopy";
			this.bnCopy.Size = new System.Drawing.Size(75, 23);
			this.bnCopy.TabIndex = 27;
			this.bnCopy.Text = "&Copy";
			this.bnCopy.Click += new System.EventHandler(this.bnCopy_Click);
			// 
			// bnSelectAll
			// 
			this.bnSelectAll.Location = new System.Drawing.Point(3, 119);
			this.bnSelectAll.Name = "bnSelectAll";
			this.bnSelectAll.Size = new System.Drawing.Size(75, 23);
			this.bnSelectAll.TabIndex = 26;
			this.bnSelectAll.Text = "Select &All";
			this.bnSelectAll.Click += new System.EventHandler(this.bnSelectAll_Click);
			// 
			// bnOpen
			// 
			this.bnOpen.Location = new System.Drawing.Point(3, 90);
			this.bnOpen.Name = "bnOpen";
			this.bnOpen.Size = new System.Drawing.Size(75, 23);
			this.bnOpen.TabIndex = 25;
			this.bnOpen.Text = "&Open";
			this.bnOpen.Click += new System.EventHandler(this.bnOpen_Click);
			// 
			// uteServerName
			// 
			this.uteServerName.Location = new System.Drawing.Point(81, 15);
			this.uteServerName.Name = "uteServerName";
			this.uteServerName.Size = new System.Drawing.Size(423, 21);
			this.uteServerName.TabIndex = 24;
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.AutoSize = true;
			this.ultraLabel2.Location = new System.Drawing.Point(3, 70);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(60, 14);
			this.ultraLabel2.TabIndex = 23;
			this.ultraLabel2.Text = "Command:";
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.AutoSize = true;
			this.ultraLabel1.Location = new System.Drawing.Point(3, 15);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(41, 14);
			this.ultraLabel1.TabIndex = 22;
			this.ultraLabel1.Text = "&Server:";
			// 
			// comboDatabase
			// 
			this.comboDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.comboDatabase.FormattingEnabled = true;
			this.comboDatabase.Location = new System.Drawing.Point(81, 41);
			this.comboDatabase.Name = "comboDatabase";
			this.comboDatabase.Size = new System.Drawing.Size(423, 21);
			this.comboDatabase.TabIndex = 36;
			// 
			// ultraLabel3
			// 
			this.ultraLabel3.AutoSize = true;
			this.ultraLabel3.Location = new System.Drawing.Point(3, 44);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(56, 14);
			this.ultraLabel3.TabIndex = 35;
			this.ultraLabel3.Text = "&Database:";
			// 
			// AnalysisQueryUC
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.comboDatabase);
			this.Controls.Add(this.ultraLabel3);
			this.Controls.Add(this.seEditor);
			this.Controls.Add(this.bnPaste);
			this.Controls.Add(this.bnCopy);
			this.Controls.Add(this.bnSelectAll);
			this.Controls.Add(this.bnOpen);
			this.Controls.Add(this.uteServerName);
			this.Controls.Add(this.ultraLabel2);
			this.Controls.Add(this.ultraLabel1);
			this.Name = "AnalysisQueryUC";
			this.Size = new System.Drawing.Size(507, 396);
			((System.ComponentModel.ISupportInitialize)(this.uteServerName)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private QWhale.Editor.SyntaxEdit seEditor;
		private Infragistics.Win.Misc.UltraButton bnPaste;
		private Infragistics.Win.Misc.UltraButton bnCopy;
		private Infragistics.Win.Misc.UltraButton bnSelectAll;
		private Infragistics.Win.Misc.UltraButton bnOpen;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor uteServerName;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private System.Windows.Forms.ComboBox comboDatabase;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
	}
}
