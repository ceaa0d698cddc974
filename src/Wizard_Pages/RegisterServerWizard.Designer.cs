namespace SQLjm.Wizard_Pages
{
    partial class RegisterServerWizard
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
            this.pnServers = new System.Windows.Forms.Panel();
            this.lbServers = new System.Windows.Forms.Label();
            this.tbServers = new System.Windows.Forms.TextBox();
            this.pnLogin = new System.Windows.Forms.Panel();
            this.lbLogin = new System.Windows.Forms.Label();
            this.rbWindows = new System.Windows.Forms.RadioButton();
            this.rbSqlLogin = new System.Windows.Forms.RadioButton();
            this.lbUserName = new System.Windows.Forms.Label();
            this.tbUserName = new System.Windows.Forms.TextBox();
            this.lbPassword = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.bnBack = new System.Windows.Forms.Button();
            this.bnNext = new System.Windows.Forms.Button();
            this.bnFinish = new System.Windows.Forms.Button();
            this.bnCancel = new System.Windows.Forms.Button();
            this.pnServers.SuspendLayout();
            this.pnLogin.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnServers
            // 
            this.pnServers.Controls.Add(this.tbServers);
            this.pnServers.Controls.Add(this.lbServers);
            this.pnServers.Location = new System.Drawing.Point(12, 12);
            this.pnServers.Name = "pnServers";
            this.pnServers.Size = new System.Drawing.Size(416, 220);
            this.pnServers.TabIndex = 0;
            // 
            // lbServers
            // 
            this.lbServers.Location = new System.Drawing.Point(3, 10);
            this.lbServers.Name = "lbServers";
            this.lbServers.Size = new System.Drawing.Size(400, 45);
            this.lbServers.TabIndex = 0;
            this.lbServers.Text = "Enter the name of the SQL Server instance whose jobs you want to manage (for example MYSERVER or MYSERVER\\INSTANCE). Separate several names with \';\'.";
            // 
            // tbServers
            // 
            this.tbServers.Location = new System.Drawing.Point(6, 60);
            this.tbServers.Name = "tbServers";
            this.tbServers.Size = new System.Drawing.Size(397, 20);
            this.tbServers.TabIndex = 1;
            this.tbServers.TextChanged += new System.EventHandler(this.Changed);
            // 
            // pnLogin
            // 
            this.pnLogin.Controls.Add(this.tbPassword);
            this.pnLogin.Controls.Add(this.lbPassword);
            this.pnLogin.Controls.Add(this.tbUserName);
            this.pnLogin.Controls.Add(this.lbUserName);
            this.pnLogin.Controls.Add(this.rbSqlLogin);
            this.pnLogin.Controls.Add(this.rbWindows);
            this.pnLogin.Controls.Add(this.lbLogin);
            this.pnLogin.Location = new System.Drawing.Point(12, 12);
            this.pnLogin.Name = "pnLogin";
            this.pnLogin.Size = new System.Drawing.Size(416, 220);
            this.pnLogin.TabIndex = 1;
            // 
            // lbLogin
            // 
            this.lbLogin.Location = new System.Drawing.Point(3, 10);
            this.lbLogin.Name = "lbLogin";
            this.lbLogin.Size = new System.Drawing.Size(400, 20);
            this.lbLogin.TabIndex = 0;
            this.lbLogin.Text = "How should SQL job manager log in to the server?";
            // 
            // rbWindows
            // 
            this.rbWindows.AutoSize = true;
            this.rbWindows.Checked = true;
            this.rbWindows.Location = new System.Drawing.Point(6, 38);
            this.rbWindows.Name = "rbWindows";
            this.rbWindows.Size = new System.Drawing.Size(140, 17);
            this.rbWindows.TabIndex = 1;
            this.rbWindows.TabStop = true;
            this.rbWindows.Text = "Windows authentication";
            this.rbWindows.CheckedChanged += new System.EventHandler(this.Changed);
            // 
            // rbSqlLogin
            // 
            this.rbSqlLogin.AutoSize = true;
            this.rbSqlLogin.Location = new System.Drawing.Point(6, 61);
            this.rbSqlLogin.Name = "rbSqlLogin";
            this.rbSqlLogin.Size = new System.Drawing.Size(150, 17);
            this.rbSqlLogin.TabIndex = 2;
            this.rbSqlLogin.Text = "SQL Server authentication";
            this.rbSqlLogin.CheckedChanged += new System.EventHandler(this.Changed);
            // 
            // lbUserName
            // 
            this.lbUserName.AutoSize = true;
            this.lbUserName.Location = new System.Drawing.Point(24, 90);
            this.lbUserName.Name = "lbUserName";
            this.lbUserName.Size = new System.Drawing.Size(62, 13);
            this.lbUserName.TabIndex = 3;
            this.lbUserName.Text = "Login name:";
            // 
            // tbUserName
            // 
            this.tbUserName.Location = new System.Drawing.Point(110, 87);
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.Size = new System.Drawing.Size(200, 20);
            this.tbUserName.TabIndex = 4;
            this.tbUserName.TextChanged += new System.EventHandler(this.Changed);
            // 
            // lbPassword
            // 
            this.lbPassword.AutoSize = true;
            this.lbPassword.Location = new System.Drawing.Point(24, 116);
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.Size = new System.Drawing.Size(56, 13);
            this.lbPassword.TabIndex = 5;
            this.lbPassword.Text = "Password:";
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(110, 113);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(200, 20);
            this.tbPassword.TabIndex = 6;
            // 
            // bnBack
            // 
            this.bnBack.Location = new System.Drawing.Point(110, 250);
            this.bnBack.Name = "bnBack";
            this.bnBack.Size = new System.Drawing.Size(75, 23);
            this.bnBack.TabIndex = 2;
            this.bnBack.Text = "< Back";
            this.bnBack.Click += new System.EventHandler(this.bnBack_Click);
            // 
            // bnNext
            // 
            this.bnNext.Location = new System.Drawing.Point(191, 250);
            this.bnNext.Name = "bnNext";
            this.bnNext.Size = new System.Drawing.Size(75, 23);
            this.bnNext.TabIndex = 3;
            this.bnNext.Text = "Next >";
            this.bnNext.Click += new System.EventHandler(this.bnNext_Click);
            // 
            // bnFinish
            // 
            this.bnFinish.Location = new System.Drawing.Point(272, 250);
            this.bnFinish.Name = "bnFinish";
            this.bnFinish.Size = new System.Drawing.Size(75, 23);
            this.bnFinish.TabIndex = 4;
            this.bnFinish.Text = "Finish";
            this.bnFinish.Click += new System.EventHandler(this.bnFinish_Click);
            // 
            // bnCancel
            // 
            this.bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bnCancel.Location = new System.Drawing.Point(353, 250);
            this.bnCancel.Name = "bnCancel";
            this.bnCancel.Size = new System.Drawing.Size(75, 23);
            this.bnCancel.TabIndex = 5;
            this.bnCancel.Text = "Cancel";
            // 
            // RegisterServerWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bnCancel;
            this.ClientSize = new System.Drawing.Size(440, 285);
            this.Controls.Add(this.bnCancel);
            this.Controls.Add(this.bnFinish);
            this.Controls.Add(this.bnNext);
            this.Controls.Add(this.bnBack);
            this.Controls.Add(this.pnLogin);
            this.Controls.Add(this.pnServers);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegisterServerWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Register Server";
            this.Load += new System.EventHandler(this.RegisterServerWizard_Load);
            this.pnServers.ResumeLayout(false);
            this.pnServers.PerformLayout();
            this.pnLogin.ResumeLayout(false);
            this.pnLogin.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnServers;
        private System.Windows.Forms.Label lbServers;
        private System.Windows.Forms.TextBox tbServers;
        private System.Windows.Forms.Panel pnLogin;
        private System.Windows.Forms.Label lbLogin;
        private System.Windows.Forms.RadioButton rbWindows;
        private System.Windows.Forms.RadioButton rbSqlLogin;
        private System.Windows.Forms.Label lbUserName;
        private System.Windows.Forms.TextBox tbUserName;
        private System.Windows.Forms.Label lbPassword;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.Button bnBack;
        private System.Windows.Forms.Button bnNext;
        private System.Windows.Forms.Button bnFinish;
        private System.Windows.Forms.Button bnCancel;
    }
}
