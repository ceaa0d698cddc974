namespace SQLjm.Wizard_Pages
{
    partial class QuickStartWizard
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.pnWelcome = new System.Windows.Forms.Panel();
            this.lbTitle = new System.Windows.Forms.Label();
            this.lbWelcome = new System.Windows.Forms.Label();
            this.pnWelcome.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnWelcome
            // 
            this.pnWelcome.Controls.Add(this.lbWelcome);
            this.pnWelcome.Controls.Add(this.lbTitle);
            this.pnWelcome.Location = new System.Drawing.Point(12, 12);
            this.pnWelcome.Name = "pnWelcome";
            this.pnWelcome.Size = new System.Drawing.Size(416, 220);
            this.pnWelcome.TabIndex = 6;
            // 
            // lbTitle
            // 
            this.lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lbTitle.Location = new System.Drawing.Point(3, 10);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(400, 24);
            this.lbTitle.TabIndex = 0;
            this.lbTitle.Text = "Welcome to Melretro SQL job manager";
            // 
            // lbWelcome
            // 
            this.lbWelcome.Location = new System.Drawing.Point(3, 45);
            this.lbWelcome.Name = "lbWelcome";
            this.lbWelcome.Size = new System.Drawing.Size(400, 120);
            this.lbWelcome.TabIndex = 1;
            this.lbWelcome.Text = "No SQL Server is registered yet.\n\nThis wizard registers the first servers whose SQL Server Agent jobs you want to see and manage. More servers can be registered later with Register Server.\n\nClick Next to continue.";
            // 
            // QuickStartWizard
            // 
            this.Controls.Add(this.pnWelcome);
            this.Name = "QuickStartWizard";
            this.Text = "Quick Start";
            this.pnWelcome.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnWelcome;
        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.Label lbWelcome;
    }
}
