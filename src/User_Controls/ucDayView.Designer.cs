namespace SQLjm.User_Controls
{
    partial class ucDayView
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.udvJobs = new Infragistics.Win.UltraWinSchedule.UltraDayView();
            this.cmsRun = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiDeleteRun = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDeleteJob = new System.Windows.Forms.ToolStripMenuItem();
            this.ttJobs = new System.Windows.Forms.ToolTip(this.components);
            this.cmsRun.SuspendLayout();
            this.SuspendLayout();
            // 
            // udvJobs
            // 
            this.udvJobs.ContextMenuStrip = this.cmsRun;
            this.udvJobs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.udvJobs.GroupingStyle = Infragistics.Win.UltraWinSchedule.DayViewGroupingStyle.OwnerWithinDate;
            this.udvJobs.Location = new System.Drawing.Point(0, 0);
            this.udvJobs.Name = "udvJobs";
            this.udvJobs.Size = new System.Drawing.Size(600, 400);
            this.udvJobs.TabIndex = 0;
            this.udvJobs.AppointmentClicked += new Infragistics.Win.UltraWinSchedule.AppointmentEventHandler(this.udvJobs_AppointmentClicked);
            this.udvJobs.BeforeAppointmentMoved += new Infragistics.Win.UltraWinSchedule.AppointmentMoveEventHandler(this.udvJobs_BeforeAppointmentMoved);
            this.udvJobs.AfterAppointmentMoved += new Infragistics.Win.UltraWinSchedule.AppointmentMoveEventHandler(this.udvJobs_AfterAppointmentMoved);
            this.udvJobs.AppointmentDragOut += new Infragistics.Win.UltraWinSchedule.AppointmentEventHandler(this.udvJobs_AppointmentDragOut);
            this.udvJobs.BeforeAppointmentsDeleted += new Infragistics.Win.UltraWinSchedule.CancelableAppointmentEventHandler(this.udvJobs_BeforeAppointmentsDeleted);
            this.udvJobs.MouseMove += new System.Windows.Forms.MouseEventHandler(this.udvJobs_MouseMove);
            this.udvJobs.MouseLeave += new System.EventHandler(this.udvJobs_MouseLeave);
            this.udvJobs.MouseDown += new System.Windows.Forms.MouseEventHandler(this.udvJobs_MouseLeave);
            this.udvJobs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.udvJobs_MouseLeave);
            // 
            // cmsRun
            // 
            this.cmsRun.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDeleteRun,
            this.tsmiDeleteJob});
            this.cmsRun.Name = "cmsRun";
            this.cmsRun.Size = new System.Drawing.Size(160, 48);
            this.cmsRun.Opening += new System.ComponentModel.CancelEventHandler(this.cmsRun_Opening);
            // 
            // tsmiDeleteRun
            // 
            this.tsmiDeleteRun.Name = "tsmiDeleteRun";
            this.tsmiDeleteRun.Size = new System.Drawing.Size(159, 22);
            this.tsmiDeleteRun.Text = "Delete this run";
            this.tsmiDeleteRun.Click += new System.EventHandler(this.tsmiDeleteRun_Click);
            // 
            // tsmiDeleteJob
            // 
            this.tsmiDeleteJob.Name = "tsmiDeleteJob";
            this.tsmiDeleteJob.Size = new System.Drawing.Size(159, 22);
            this.tsmiDeleteJob.Text = "Delete job";
            this.tsmiDeleteJob.Click += new System.EventHandler(this.tsmiDeleteJob_Click);
            // 
            // ttJobs
            // 
            this.ttJobs.AutoPopDelay = 20000;
            // 
            // ucDayView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.udvJobs);
            this.Name = "ucDayView";
            this.Size = new System.Drawing.Size(600, 400);
            this.cmsRun.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinSchedule.UltraDayView udvJobs;
        private System.Windows.Forms.ContextMenuStrip cmsRun;
        private System.Windows.Forms.ToolStripMenuItem tsmiDeleteRun;
        private System.Windows.Forms.ToolStripMenuItem tsmiDeleteJob;
        private System.Windows.Forms.ToolTip ttJobs;
    }
}
