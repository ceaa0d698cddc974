namespace SQLjm.Misc_Dialogs
{
    partial class EnterLicenseDlg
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
            this.label1 = new System.Windows.Forms.Label();
            this.lbCurrent = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbKey = new System.Windows.Forms.TextBox();
            this.lbResult = new System.Windows.Forms.Label();
            this.bnTest = new System.Windows.Forms.Button();
            this.bnApply = new System.Windows.Forms.Button();
            this.bnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Current license:";
            // 
            // lbCurrent
            // 
            this.lbCurrent.Location = new System.Drawing.Point(12, 30);
            this.lbCurrent.Name = "lbCurrent";
            this.lbCurrent.Size = new System.Drawing.Size(400, 30);
            this.lbCurrent.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(98, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "New license key:";
            // 
            // tbKey
            // 
            this.tbKey.Location = new System.Drawing.Point(15, 84);
            this.tbKey.Multiline = true;
            this.tbKey.Name = "tbKey";
            this.tbKey.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbKey.Size = new System.Drawing.Size(397, 60);
            this.tbKey.TabIndex = 3;
            this.tbKey.TextChanged += new System.EventHandler(this.tbKey_TextChanged);
            // 
            // lbResult
            // 
            this.lbResult.Location = new System.Drawing.Point(12, 150);
            this.lbResult.Name = "lbResult";
            this.lbResult.Size = new System.Drawing.Size(400, 30);
            this.lbResult.TabIndex = 4;
            // 
            // bnTest
            // 
            this.bnTest.Location = new System.Drawing.Point(175, 186);
            this.bnTest.Name = "bnTest";
            this.bnTest.Size = new System.Drawing.Size(75, 23);
            this.bnTest.TabIndex = 5;
            this.bnTest.Text = "Test";
            this.bnTest.Click += new System.EventHandler(this.bnTest_Click);
            // 
            // bnApply
            // 
            this.bnApply.Location = new System.Drawing.Point(256, 186);
            this.bnApply.Name = "bnApply";
            this.bnApply.Size = new System.Drawing.Size(75, 23);
            this.bnApply.TabIndex = 6;
            this.bnApply.Text = "Apply";
            this.bnApply.Click += new System.EventHandler(this.bnApply_Click);
            // 
            // bnClose
            // 
            this.bnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bnClose.Location = new System.Drawing.Point(337, 186);
            this.bnClose.Name = "bnClose";
            this.bnClose.Size = new System.Drawing.Size(75, 23);
            this.bnClose.TabIndex = 7;
            this.bnClose.Text = "Close";
            // 
            // EnterLicenseDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bnClose;
            this.ClientSize = new System.Drawing.Size(424, 221);
            this.Controls.Add(this.bnClose);
            this.Controls.Add(this.bnApply);
            this.Controls.Add(this.bnTest);
            this.Controls.Add(this.lbResult);
            this.Controls.Add(this.tbKey);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbCurrent);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnterLicenseDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manage Licenses";
            this.Load += new System.EventHandler(this.EnterLicenseDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbCurrent;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbKey;
        private System.Windows.Forms.Label lbResult;
        private System.Windows.Forms.Button bnTest;
        private System.Windows.Forms.Button bnApply;
        private System.Windows.Forms.Button bnClose;
    }
}
