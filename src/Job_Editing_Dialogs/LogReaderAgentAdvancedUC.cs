/*
 * Gives a replication transaction-log reader job step a settings panel with nothing to edit. The
 * constructor stores the step and builds a single label reporting that there are no options.
 * LoadSettings and SaveSettings are empty overrides, so the step is neither read nor modified.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using Microsoft.SqlServer.Management.Common;
using System.Data.SqlClient;

namespace SQLjm.Job_Editing_Dialogs
{
    public class LogReaderAgentAdvancedUC : Utility.UserControlWithLoadAndSave
    {
        JobStep m_jobStep;

        private System.ComponentModel.IContainer components = null;
        
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;

        public LogReaderAgentAdvancedUC(JobStep js)
        {
            m_jobStep = js;
            InitializeComponent();
        }

        /// <summary>
        /// Supplies the command-type name for this panel's string form.
        /// </summary>
        public override string ToString()
        {
            return "Replication Transaction-Log Reader";
        }

        /// <summary>
        /// An empty override, so loading puts nothing from the step into the panel.
        /// </summary>
        public override void LoadSettings()
        {
        }

        /// <summary>
        /// An empty override, so a save through this panel never alters the step.
        /// </summary>
        public override void SaveSettings()
        {
        }

        private void LogReaderAgentAdvancedUC_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Base cleanup always runs, even when there is no component container to dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.SuspendLayout();

            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(140, 191);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(226, 14);
            this.ultraLabel1.TabIndex = 1;
            this.ultraLabel1.Text = "There are no options for this command type.";

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraLabel1);
            this.Name = "LogReaderAgentAdvancedUC";
            this.Size = new System.Drawing.Size(507, 396);
            this.Load += new System.EventHandler(this.LogReaderAgentAdvancedUC_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
