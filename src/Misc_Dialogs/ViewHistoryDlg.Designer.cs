namespace SQLjm.Misc_Dialogs
{
    partial class ViewHistoryDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lvHistory = new System.Windows.Forms.ListView();
            this.chDate = new System.Windows.Forms.ColumnHeader();
            this.chStep = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chDuration = new System.Windows.Forms.ColumnHeader();
            this.chRetries = new System.Windows.Forms.ColumnHeader();
            this.chMessageID = new System.Windows.Forms.ColumnHeader();
            this.chSeverity = new System.Windows.Forms.ColumnHeader();
            this.chServer = new System.Windows.Forms.ColumnHeader();
            this.chMessage = new System.Windows.Forms.ColumnHeader();
            this.tbMessage = new System.Windows.Forms.TextBox();
            this.lbCount = new System.Windows.Forms.Label();
            this.bnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvHistory
            // 
            this.lvHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvHistory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDate,
            this.chStep,
            this.chStatus,
            this.chDuration,
            this.chRetries,
            this.chMessageID,
            this.chSeverity,
            this.chServer,
            this.chMessage});
            this.lvHistory.FullRowSelect = true;
            this.lvHistory.HideSelection = false;
            this.lvHistory.Location = new System.Drawing.Point(12, 12);
            this.lvHistory.MultiSelect = false;
            this.lvHistory.Name = "lvHistory";
            this.lvHistory.Size = new System.Drawing.Size(760, 300);
            this.lvHistory.TabIndex = 0;
            this.lvHistory.View = System.Windows.Forms.View.Details;
            this.lvHistory.SelectedIndexChanged += new System.EventHandler(this.lvHistory_SelectedIndexChanged);
            // 
            // column headers
            // 
            this.chDate.Text = "Run date";
            this.chDate.Width = 130;
            this.chStep.Text = "Step";
            this.chStep.Width = 120;
            this.chStatus.Text = "Status";
            this.chStatus.Width = 70;
            this.chDuration.Text = "Duration";
            this.chDuration.Width = 70;
            this.chRetries.Text = "Retries";
            this.chRetries.Width = 50;
            this.chMessageID.Text = "Message ID";
            this.chMessageID.Width = 70;
            this.chSeverity.Text = "Severity";
            this.chSeverity.Width = 55;
            this.chServer.Text = "Server";
            this.chServer.Width = 80;
            this.chMessage.Text = "Message";
            this.chMessage.Width = 300;
            // 
            // tbMessage
            // 
            this.tbMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbMessage.Location = new System.Drawing.Point(12, 318);
            this.tbMessage.Multiline = true;
            this.tbMessage.Name = "tbMessage";
            this.tbMessage.ReadOnly = true;
            this.tbMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbMessage.Size = new System.Drawing.Size(760, 80);
            this.tbMessage.TabIndex = 1;
            // 
            // lbCount
            // 
            this.lbCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbCount.AutoSize = true;
            this.lbCount.Location = new System.Drawing.Point(12, 411);
            this.lbCount.Name = "lbCount";
            this.lbCount.Size = new System.Drawing.Size(0, 13);
            this.lbCount.TabIndex = 2;
            // 
            // bnClose
            // 
            this.bnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bnClose.Location = new System.Drawing.Point(697, 406);
            this.bnClose.Name = "bnClose";
            this.bnClose.Size = new System.Drawing.Size(75, 23);
            this.bnClose.TabIndex = 3;
            this.bnClose.Text = "Close";
            // 
            // ViewHistoryDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bnClose;
            this.ClientSize = new System.Drawing.Size(784, 441);
            this.Controls.Add(this.bnClose);
            this.Controls.Add(this.lbCount);
            this.Controls.Add(this.tbMessage);
            this.Controls.Add(this.lvHistory);
            this.MinimizeBox = false;
            this.Name = "ViewHistoryDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Job History";
            this.Load += new System.EventHandler(this.ViewHistoryDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView lvHistory;
        private System.Windows.Forms.ColumnHeader chDate;
        private System.Windows.Forms.ColumnHeader chStep;
        private System.Windows.Forms.ColumnHeader chStatus;
        private System.Windows.Forms.ColumnHeader chDuration;
        private System.Windows.Forms.ColumnHeader chRetries;
        private System.Windows.Forms.ColumnHeader chMessageID;
        private System.Windows.Forms.ColumnHeader chSeverity;
        private System.Windows.Forms.ColumnHeader chServer;
        private System.Windows.Forms.ColumnHeader chMessage;
        private System.Windows.Forms.TextBox tbMessage;
        private System.Windows.Forms.Label lbCount;
        private System.Windows.Forms.Button bnClose;
    }
}
