namespace SQLjm.Job_Editing_Dialogs
{
    partial class FrequencyDailyUC
    {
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
            this.lblRecurs = new System.Windows.Forms.Label();
            this.nudDays = new System.Windows.Forms.NumericUpDown();
            this.lblDays = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudDays)).BeginInit();
            this.SuspendLayout();
            this.lblRecurs.AutoSize = true;
            this.lblRecurs.Location = new System.Drawing.Point(3, 12);
            this.lblRecurs.Name = "lblRecurs";
            this.lblRecurs.Size = new System.Drawing.Size(74, 13);
            this.lblRecurs.TabIndex = 0;
            this.lblRecurs.Text = "&Recurs every:";
            this.nudDays.Location = new System.Drawing.Point(83, 9);
            this.nudDays.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.nudDays.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudDays.Name = "nudDays";
            this.nudDays.Size = new System.Drawing.Size(100, 20);
            this.nudDays.TabIndex = 1;
            this.nudDays.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudDays.ValueChanged += new System.EventHandler(this.nudDays_ValueChanged);
            this.lblDays.AutoSize = true;
            this.lblDays.Location = new System.Drawing.Point(189, 12);
            this.lblDays.Name = "lblDays";
            this.lblDays.Size = new System.Drawing.Size(36, 13);
            this.lblDays.TabIndex = 2;
            this.lblDays.Text = "day(s)";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblRecurs);
            this.Controls.Add(this.nudDays);
            this.Controls.Add(this.lblDays);
            this.Name = "FrequencyDailyUC";
            this.Size = new System.Drawing.Size(400, 100);
            ((System.ComponentModel.ISupportInitialize)(this.nudDays)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblRecurs;
        private System.Windows.Forms.NumericUpDown nudDays;
        private System.Windows.Forms.Label lblDays;
    }
}
