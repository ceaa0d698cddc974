using System;
using System.Windows.Forms;

namespace SQLjm.Misc_Dialogs
{
    /// <summary>
    /// Start-up window. It is shown with ShowDialog on its own thread while the servers load, and
    /// closed from the UI thread through ForceClose.
    /// </summary>
    public class Splash : Form
    {
        /// <summary>
        /// Set by ForceClose. A close asked for before the window is shown is carried out in Shown.
        /// </summary>
        private volatile bool m_bClose = false;

        private Label lbTitle;
        private Label lbVersion;
        private Label lbStatus;

        public Splash()
        {
            InitializeComponent();
            lbVersion.Text = "Version " + Application.ProductVersion;
        }

        /// <summary>
        /// May be called from any thread.
        /// </summary>
        public void ForceClose()
        {
            m_bClose = true;
            try
            {
                // Without a handle the window is not shown yet; Splash_Shown closes it then.
                if (IsHandleCreated)
                {
                    BeginInvoke(new MethodInvoker(Close));
                }
            }
            catch (InvalidOperationException)
            {
                // the handle went away in between: the window is closing already
            }
        }

        private void Splash_Shown(object sender, EventArgs e)
        {
            if (m_bClose)
            {
                Close();
            }
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lbTitle = new System.Windows.Forms.Label();
            this.lbVersion = new System.Windows.Forms.Label();
            this.lbStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbTitle
            // 
            this.lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
            this.lbTitle.Location = new System.Drawing.Point(12, 20);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(356, 30);
            this.lbTitle.TabIndex = 0;
            this.lbTitle.Text = "Melretro SQL job manager";
            this.lbTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbVersion
            // 
            this.lbVersion.Location = new System.Drawing.Point(12, 55);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new System.Drawing.Size(356, 18);
            this.lbVersion.TabIndex = 1;
            this.lbVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbStatus
            // 
            this.lbStatus.Location = new System.Drawing.Point(12, 95);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(356, 18);
            this.lbStatus.TabIndex = 2;
            this.lbStatus.Text = "Loading the registered servers...";
            this.lbStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Splash
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(380, 130);
            this.ControlBox = false;
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.lbVersion);
            this.Controls.Add(this.lbTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Splash";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Shown += new System.EventHandler(this.Splash_Shown);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
