namespace SQLjm.Job_Editing_Dialogs
{
    partial class AnalysisCommandAdvancedUC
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
            this.bnViewLogToTable = new Infragistics.Win.Misc.UltraButton();
            this.cbAppendToTable = new System.Windows.Forms.CheckBox();
            this.cbLogToTable = new System.Windows.Forms.CheckBox();
            this.cbAppendToOutputFile = new System.Windows.Forms.CheckBox();
            this.bnViewOutputFile = new Infragistics.Win.Misc.UltraButton();
            this.uteOutputFile = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.bnOutputFileBrowse = new Infragistics.Win.Misc.UltraButton();
            this.cbIncludeStepOutputnHistory = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.uteOutputFile)).BeginInit();
            this.SuspendLayout();
            // 
            // bnViewLogToTable
            // 
            this.bnViewLogToTable.Location = new System.Drawing.Point(413, 51);
            this.bnViewLogToTable.Name = "bnViewLogToTable";
            this.bnViewLogToTable.Size = new System.Drawing.Size(54, 23);
            this.bnViewLogToTable.TabIndex = 5;
            this.bnViewLogToTable.Text = "&View";
            this.bnViewLogToTable.Click += new System.EventHandler(this.bnViewLogToTable_Click);
            // 
            // cbAppendToTable
            // 
            this.cbAppendToTable.AutoSize = true;
            this.cbAppendToTable.Location = new System.Drawing.Point(32, 80);
            this.cbAppendToTable.Name = "cbAppendToTable";
            this.cbAppendToTable.Size = new System.Drawing.Size(209, 17);
            this.cbAppendToTable.TabIndex = 6;
            this.cbAppendToTable.Text = "Append output to existing entry in &table";
            this.cbAppendToTable.UseVisualStyleBackColor = true;
            // 
            // cbLogToTable
            // 
            this.cbLogToTable.AutoSize = true;
            this.cbLogToTable.Location = new System.Drawing.Point(3, 57);
            this.cbLogToTable.Name = "cbLogToTable";
            this.cbLogToTable.Size = new System.Drawing.Size(82, 17);
            this.cbLogToTable.TabIndex = 4;
            this.cbLogToTable.Text = "&Log to table";
            this.cbLogToTable.UseVisualStyleBackColor = true;
            this.cbLogToTable.CheckedChanged += new System.EventHandler(this.cbLogToTable_CheckedChanged);
            // 
            // cbAppendToOutputFile
            // 
            this.cbAppendToOutputFile.AutoSize = true;
            this.cbAppendToOutputFile.Location = new System.Drawing.Point(32, 34);
            this.cbAppendToOutputFile.Name = "cbAppendToOutputFile";
            this.cbAppendToOutputFile.Size = new System.Drawing.Size(162, 17);
            this.cbAppendToOutputFile.TabIndex = 3;
            this.cbAppendToOutputFile.Text = "Append output to existing &file";
            this.cbAppendToOutputFile.UseVisualStyleBackColor = true;
            // 
            // bnViewOutputFile
            // 
            this.bnViewOutputFile.Location = new System.Drawing.Point(413, 8);
            this.bnViewOutputFile.Name = "bnViewOutputFile";
            this.bnViewOutputFile.Size = new System.Drawing.Size(54, 23);
            this.bnViewOutputFile.TabIndex = 2;
            this.bnViewOutputFile.Text = "&View";
            this.bnViewOutputFile.Click += new System.EventHandler(this.bnViewOutputFile_Click);
            // 
            // uteOutputFile
            // 
            this.uteOutputFile.Location = new System.Drawing.Point(75, 10);
            this.uteOutputFile.Name = "uteOutputFile";
            this.uteOutputFile.Size = new System.Drawing.Size(293, 21);
            this.uteOutputFile.TabIndex = 0;
            this.uteOutputFile.ValueChanged += new System.EventHandler(this.uteOutputFile_ValueChanged);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(3, 14);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(59, 14);
            this.ultraLabel1.TabIndex = 45;
            this.ultraLabel1.Text = "Out&put file:";
            // 
            // bnOutputFileBrowse
            // 
            this.bnOutputFileBrowse.Location = new System.Drawing.Point(379, 8);
            this.bnOutputFileBrowse.Name = "bnOutputFileBrowse";
            this.bnOutputFileBrowse.Size = new System.Drawing.Size(28, 23);
            this.bnOutputFileBrowse.TabIndex = 1;
            this.bnOutputFileBrowse.Text = "...";
            this.bnOutputFileBrowse.Click += new System.EventHandler(this.bnOutputFileBrowse_Click);
            // 
            // cbIncludeStepOutputnHistory
            // 
            this.cbIncludeStepOutputnHistory.AutoSize = true;
            this.cbIncludeStepOutputnHistory.Location = new System.Drawing.Point(3, 115);
            this.cbIncludeStepOutputnHistory.Name = "cbIncludeStepOutputnHistory";
            this.cbIncludeStepOutputnHistory.Size = new System.Drawing.Size(161, 17);
            this.cbIncludeStepOutputnHistory.TabIndex = 7;
            this.cbIncludeStepOutputnHistory.Text = "Include step output in &history";
            this.cbIncludeStepOutputnHistory.UseVisualStyleBackColor = true;
            // 
            // AnalysisCommandAdvancedUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bnViewLogToTable);
            this.Controls.Add(this.cbAppendToTable);
            this.Controls.Add(this.cbLogToTable);
            this.Controls.Add(this.cbAppendToOutputFile);
            this.Controls.Add(this.bnViewOutputFile);
            this.Controls.Add(this.uteOutputFile);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.bnOutputFileBrowse);
            this.Controls.Add(this.cbIncludeStepOutputnHistory);
            this.Name = "AnalysisCommandAdvancedUC";
            this.Size = new System.Drawing.Size(507, 396);
            this.Load += new System.EventHandler(this.AnalysisCommandAdvancedUC_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uteOutputFile)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.Misc.UltraButton bnViewLogToTable;
        private System.Windows.Forms.CheckBox cbAppendToTable;
        private System.Windows.Forms.CheckBox cbLogToTable;
        private System.Windows.Forms.CheckBox cbAppendToOutputFile;
        private Infragistics.Win.Misc.UltraButton bnViewOutputFile;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteOutputFile;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraButton bnOutputFileBrowse;
        private System.Windows.Forms.CheckBox cbIncludeStepOutputnHistory;
    }
}
