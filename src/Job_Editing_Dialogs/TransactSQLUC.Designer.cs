namespace SQLjm.Job_Editing_Dialogs
{
    partial class TransactSQLUC
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransactSQLUC));
            this.comboDatabases = new System.Windows.Forms.ComboBox();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.seTSQL = new QWhale.Editor.SyntaxEdit(this.components);
            this.mssqlParser = new QWhale.Syntax.Parsers.MSSQLParser();
            this.bnPaste = new Infragistics.Win.Misc.UltraButton();
            this.bnCopy = new Infragistics.Win.Misc.UltraButton();
            this.bnSelectAll = new Infragistics.Win.Misc.UltraButton();
            this.bnOpen = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.bnParse = new Infragistics.Win.Misc.UltraButton();
            this.SuspendLayout();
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
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(3, 15);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(56, 14);
            this.ultraLabel3.TabIndex = 45;
            this.ultraLabel3.Text = "&Database:";
            // 
            // seTSQL
            // 
            this.seTSQL.BackColor = System.Drawing.SystemColors.Window;
            this.seTSQL.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.seTSQL.Font = new System.Drawing.Font("Courier New", 10F);
            this.seTSQL.Gutter.Visible = false;
            this.seTSQL.Lexer = this.mssqlParser;
            this.seTSQL.Location = new System.Drawing.Point(81, 39);
            this.seTSQL.Name = "seTSQL";
            this.seTSQL.Outlining.AllowOutlining = true;
            this.seTSQL.Size = new System.Drawing.Size(423, 350);
            this.seTSQL.SyntaxErrorsHints = false;
            this.seTSQL.TabIndex = 1;
            this.seTSQL.Text = "Execute select * from Master";
            // 
            // mssqlParser
            // 
            this.mssqlParser.CodeCompletionChars = new char[] {
        '.'};
            this.mssqlParser.DefaultState = 0;
            this.mssqlParser.Options = QWhale.Syntax.SyntaxOptions.Outline | QWhale.Syntax.SyntaxOptions.SmartIndent | QWhale.Syntax.SyntaxOptions.CodeCompletion;
            this.mssqlParser.XmlScheme = resources.GetString("mssqlParser.XmlScheme");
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
            this.ultraLabel2.TabIndex = 38;
            this.ultraLabel2.Text = "Command:";
            // 
            // bnParse
            // 
            this.bnParse.Location = new System.Drawing.Point(3, 206);
            this.bnParse.Name = "bnParse";
            this.bnParse.Size = new System.Drawing.Size(75, 23);
            this.bnParse.TabIndex = 6;
            this.bnParse.Text = "Pars&e";
            this.bnParse.Click += new System.EventHandler(this.bnParse_Click);
            // 
            // TransactSQLUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bnParse);
            this.Controls.Add(this.comboDatabases);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.seTSQL);
            this.Controls.Add(this.bnPaste);
            this.Controls.Add(this.bnCopy);
            this.Controls.Add(this.bnSelectAll);
            this.Controls.Add(this.bnOpen);
            this.Controls.Add(this.ultraLabel2);
            this.Name = "TransactSQLUC";
            this.Size = new System.Drawing.Size(507, 396);
            this.Load += new System.EventHandler(this.TransactSQLUC_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox comboDatabases;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private QWhale.Editor.SyntaxEdit seTSQL;
        private Infragistics.Win.Misc.UltraButton bnPaste;
        private Infragistics.Win.Misc.UltraButton bnCopy;
        private Infragistics.Win.Misc.UltraButton bnSelectAll;
        private Infragistics.Win.Misc.UltraButton bnOpen;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraButton bnParse;
        private QWhale.Syntax.Parsers.MSSQLParser mssqlParser;
    }
}
