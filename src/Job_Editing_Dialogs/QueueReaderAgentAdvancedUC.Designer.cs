namespace SQLjm.Job_Editing_Dialogs
{
    partial class QueueReaderAgentAdvancedUC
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
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.uteServer = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.uteDatabase = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.uteServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteDatabase)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(3, 12);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(41, 14);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Server:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(3, 59);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(56, 14);
            this.ultraLabel2.TabIndex = 1;
            this.ultraLabel2.Text = "Database:";
            // 
            // uteServer
            // 
            this.uteServer.Location = new System.Drawing.Point(3, 32);
            this.uteServer.Name = "uteServer";
            this.uteServer.Size = new System.Drawing.Size(434, 21);
            this.uteServer.TabIndex = 0;
            // 
            // uteDatabase
            // 
            this.uteDatabase.Enabled = false;
            this.uteDatabase.Location = new System.Drawing.Point(3, 79);
            this.uteDatabase.Name = "uteDatabase";
            this.uteDatabase.Size = new System.Drawing.Size(434, 21);
            this.uteDatabase.TabIndex = 1;
            // 
            // QueueReaderAgentAdvancedUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uteDatabase);
            this.Controls.Add(this.uteServer);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel1);
            this.Name = "QueueReaderAgentAdvancedUC";
            this.Size = new System.Drawing.Size(507, 396);
            this.Load += new System.EventHandler(this.QueueReaderAgentAdvancedUC_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uteServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteDatabase)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteServer;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteDatabase;
    }
}
