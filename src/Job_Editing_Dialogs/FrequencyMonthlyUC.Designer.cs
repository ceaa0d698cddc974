namespace SQLjm.Job_Editing_Dialogs
{
    partial class FrequencyMonthlyUC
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
            this.rbDay = new System.Windows.Forms.RadioButton();
            this.rbThe = new System.Windows.Forms.RadioButton();
            this.umeDayNumber = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.umeRelativeMonthCount = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.comboRelative = new System.Windows.Forms.ComboBox();
            this.comboRelativeDay = new System.Windows.Forms.ComboBox();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.umeMonthCount = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.pnThe = new DevComponents.DotNetBar.PanelEx();
            this.pnDay = new DevComponents.DotNetBar.PanelEx();
            this.pnThe.SuspendLayout();
            this.pnDay.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbDay
            // 
            this.rbDay.AutoSize = true;
            this.rbDay.Location = new System.Drawing.Point(3, 18);
            this.rbDay.Name = "rbDay";
            this.rbDay.Size = new System.Drawing.Size(44, 17);
            this.rbDay.TabIndex = 0;
            this.rbDay.TabStop = true;
            this.rbDay.Text = "&Day";
            this.rbDay.UseVisualStyleBackColor = true;
            this.rbDay.CheckedChanged += new System.EventHandler(this.rbDay_CheckedChanged);
            // 
            // rbThe
            // 
            this.rbThe.AutoSize = true;
            this.rbThe.Location = new System.Drawing.Point(3, 55);
            this.rbThe.Name = "rbThe";
            this.rbThe.Size = new System.Drawing.Size(44, 17);
            this.rbThe.TabIndex = 2;
            this.rbThe.TabStop = true;
            this.rbThe.Text = "T&he";
            this.rbThe.UseVisualStyleBackColor = true;
            this.rbThe.CheckedChanged += new System.EventHandler(this.rbThe_CheckedChanged);
            // 
            // umeDayNumber
            // 
            this.umeDayNumber.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
            this.umeDayNumber.Location = new System.Drawing.Point(5, 3);
            this.umeDayNumber.MaxValue = ((short)(31));
            this.umeDayNumber.MinValue = ((short)(1));
            this.umeDayNumber.Name = "umeDayNumber";
            this.umeDayNumber.PromptChar = ' ';
            this.umeDayNumber.Size = new System.Drawing.Size(100, 20);
            this.umeDayNumber.SpinButtonDisplayStyle = Infragistics.Win.SpinButtonDisplayStyle.OnRight;
            this.umeDayNumber.TabIndex = 0;
            this.umeDayNumber.Text = "1";
            this.umeDayNumber.ValueChanged += new System.EventHandler(this.umeDayNumber_ValueChanged);
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(111, 6);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(44, 14);
            this.ultraLabel5.TabIndex = 31;
            this.ultraLabel5.Text = "of e&very";
            // 
            // umeRelativeMonthCount
            // 
            this.umeRelativeMonthCount.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
            this.umeRelativeMonthCount.Location = new System.Drawing.Point(288, 4);
            this.umeRelativeMonthCount.MaxValue = ((short)(9999));
            this.umeRelativeMonthCount.MinValue = ((short)(1));
            this.umeRelativeMonthCount.Name = "umeRelativeMonthCount";
            this.umeRelativeMonthCount.PromptChar = ' ';
            this.umeRelativeMonthCount.Size = new System.Drawing.Size(100, 20);
            this.umeRelativeMonthCount.SpinButtonDisplayStyle = Infragistics.Win.SpinButtonDisplayStyle.OnRight;
            this.umeRelativeMonthCount.TabIndex = 2;
            this.umeRelativeMonthCount.Text = "1";
            this.umeRelativeMonthCount.ValueChanged += new System.EventHandler(this.umeRelativeMonthCount_ValueChanged);
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(394, 8);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(49, 14);
            this.ultraLabel2.TabIndex = 35;
            this.ultraLabel2.Text = "month(s)";
            // 
            // comboRelative
            // 
            this.comboRelative.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboRelative.FormattingEnabled = true;
            this.comboRelative.Location = new System.Drawing.Point(5, 5);
            this.comboRelative.Name = "comboRelative";
            this.comboRelative.Size = new System.Drawing.Size(100, 21);
            this.comboRelative.TabIndex = 0;
            this.comboRelative.SelectedIndexChanged += new System.EventHandler(this.comboRelative_SelectedIndexChanged);
            // 
            // comboRelativeDay
            // 
            this.comboRelativeDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboRelativeDay.FormattingEnabled = true;
            this.comboRelativeDay.Location = new System.Drawing.Point(111, 5);
            this.comboRelativeDay.Name = "comboRelativeDay";
            this.comboRelativeDay.Size = new System.Drawing.Size(121, 21);
            this.comboRelativeDay.TabIndex = 1;
            this.comboRelativeDay.SelectedIndexChanged += new System.EventHandler(this.comboRelativeDay_SelectedIndexChanged);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(238, 8);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(44, 14);
            this.ultraLabel3.TabIndex = 39;
            this.ultraLabel3.Text = "o&f every";
            // 
            // umeMonthCount
            // 
            this.umeMonthCount.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
            this.umeMonthCount.Location = new System.Drawing.Point(164, 3);
            this.umeMonthCount.MaxValue = ((short)(9999));
            this.umeMonthCount.MinValue = ((short)(1));
            this.umeMonthCount.Name = "umeMonthCount";
            this.umeMonthCount.PromptChar = ' ';
            this.umeMonthCount.Size = new System.Drawing.Size(100, 20);
            this.umeMonthCount.SpinButtonDisplayStyle = Infragistics.Win.SpinButtonDisplayStyle.OnRight;
            this.umeMonthCount.TabIndex = 1;
            this.umeMonthCount.Text = "1";
            this.umeMonthCount.ValueChanged += new System.EventHandler(this.umeMonthCount_ValueChanged);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(270, 7);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(49, 14);
            this.ultraLabel1.TabIndex = 40;
            this.ultraLabel1.Text = "month(s)";
            // 
            // pnThe
            // 
            this.pnThe.CanvasColor = System.Drawing.Color.Transparent;
            this.pnThe.Controls.Add(this.comboRelativeDay);
            this.pnThe.Controls.Add(this.ultraLabel2);
            this.pnThe.Controls.Add(this.umeRelativeMonthCount);
            this.pnThe.Controls.Add(this.ultraLabel3);
            this.pnThe.Controls.Add(this.comboRelative);
            this.pnThe.Location = new System.Drawing.Point(49, 50);
            this.pnThe.Name = "pnThe";
            this.pnThe.Size = new System.Drawing.Size(473, 31);
            this.pnThe.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.pnThe.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.pnThe.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.pnThe.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.pnThe.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.pnThe.Style.GradientAngle = 90;
            this.pnThe.TabIndex = 3;
            // 
            // pnDay
            // 
            this.pnDay.CanvasColor = System.Drawing.Color.Transparent;
            this.pnDay.Controls.Add(this.umeMonthCount);
            this.pnDay.Controls.Add(this.ultraLabel5);
            this.pnDay.Controls.Add(this.umeDayNumber);
            this.pnDay.Controls.Add(this.ultraLabel1);
            this.pnDay.Location = new System.Drawing.Point(50, 15);
            this.pnDay.Name = "pnDay";
            this.pnDay.Size = new System.Drawing.Size(329, 28);
            this.pnDay.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.pnDay.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.pnDay.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.pnDay.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.pnDay.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.pnDay.Style.GradientAngle = 90;
            this.pnDay.TabIndex = 1;
            // 
            // FrequencyMonthlyUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnDay);
            this.Controls.Add(this.pnThe);
            this.Controls.Add(this.rbThe);
            this.Controls.Add(this.rbDay);
            this.Name = "FrequencyMonthlyUC";
            this.Size = new System.Drawing.Size(556, 98);
            this.Load += new System.EventHandler(this.FrequencyMonthlyUC_Load);
            this.pnThe.ResumeLayout(false);
            this.pnThe.PerformLayout();
            this.pnDay.ResumeLayout(false);
            this.pnDay.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.RadioButton rbDay;
        private System.Windows.Forms.RadioButton rbThe;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit umeDayNumber;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit umeRelativeMonthCount;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private System.Windows.Forms.ComboBox comboRelative;
        private System.Windows.Forms.ComboBox comboRelativeDay;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit umeMonthCount;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private DevComponents.DotNetBar.PanelEx pnThe;
        private DevComponents.DotNetBar.PanelEx pnDay;
    }
}
