namespace SQLjm.Job_Editing_Dialogs
{
    partial class EditOperatorGeneralUC
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteEmail;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteNetSend;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor utePager;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceEnabled;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceMonday;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceTuesday;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceWednesday;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceThursday;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceFriday;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceSaturday;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceSunday;
        private System.Windows.Forms.DateTimePicker dtWorkdayBegin;
        private System.Windows.Forms.DateTimePicker dtWorkdayEnd;
        private System.Windows.Forms.DateTimePicker dtSaturdayEnd;
        private System.Windows.Forms.DateTimePicker dtSaturdayBegin;
        private System.Windows.Forms.DateTimePicker dtSundayEnd;
        private System.Windows.Forms.DateTimePicker dtSundayBegin;
        private Utility.Niceline niceline1;
        private Utility.Niceline niceline2;
        private Utility.Niceline niceline3;
        private Utility.Niceline niceline4;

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
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.uteName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.uteEmail = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.uteNetSend = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.utePager = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.uceEnabled = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uceMonday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uceTuesday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uceWednesday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uceThursday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uceFriday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uceSaturday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uceSunday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.dtWorkdayBegin = new System.Windows.Forms.DateTimePicker();
            this.dtWorkdayEnd = new System.Windows.Forms.DateTimePicker();
            this.dtSaturdayEnd = new System.Windows.Forms.DateTimePicker();
            this.dtSaturdayBegin = new System.Windows.Forms.DateTimePicker();
            this.dtSundayEnd = new System.Windows.Forms.DateTimePicker();
            this.dtSundayBegin = new System.Windows.Forms.DateTimePicker();
            this.niceline1 = new Utility.Niceline();
            this.niceline2 = new Utility.Niceline();
            this.niceline3 = new Utility.Niceline();
            this.niceline4 = new Utility.Niceline();
            ((System.ComponentModel.ISupportInitialize)(this.uteName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteNetSend)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.utePager)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(21, 20);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(34, 14);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "&Name";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(21, 44);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(100, 14);
            this.ultraLabel2.TabIndex = 1;
            this.ultraLabel2.Text = "Notification options";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(21, 64);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(71, 14);
            this.ultraLabel3.TabIndex = 2;
            this.ultraLabel3.Text = "E-&mail name:";
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(21, 91);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(96, 14);
            this.ultraLabel4.TabIndex = 3;
            this.ultraLabel4.Text = "Ne&t send address:";
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(21, 118);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(103, 14);
            this.ultraLabel5.TabIndex = 4;
            this.ultraLabel5.Text = "&Pager e-mail name:";
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(21, 151);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(123, 14);
            this.ultraLabel6.TabIndex = 5;
            this.ultraLabel6.Text = "Pa&ger on duty schedule";
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.AutoSize = true;
            this.ultraLabel7.Location = new System.Drawing.Point(283, 262);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(80, 14);
            this.ultraLabel7.TabIndex = 6;
            this.ultraLabel7.Text = "Workday begin";
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.AutoSize = true;
            this.ultraLabel8.Location = new System.Drawing.Point(390, 262);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(71, 14);
            this.ultraLabel8.TabIndex = 7;
            this.ultraLabel8.Text = "Workday end";
            // 
            // uteName
            // 
            this.uteName.Location = new System.Drawing.Point(85, 17);
            this.uteName.Name = "uteName";
            this.uteName.Size = new System.Drawing.Size(299, 21);
            this.uteName.TabIndex = 0;
            // 
            // uteEmail
            // 
            this.uteEmail.Location = new System.Drawing.Point(177, 60);
            this.uteEmail.Name = "uteEmail";
            this.uteEmail.Size = new System.Drawing.Size(314, 21);
            this.uteEmail.TabIndex = 2;
            // 
            // uteNetSend
            // 
            this.uteNetSend.Location = new System.Drawing.Point(177, 87);
            this.uteNetSend.Name = "uteNetSend";
            this.uteNetSend.Size = new System.Drawing.Size(314, 21);
            this.uteNetSend.TabIndex = 3;
            // 
            // utePager
            // 
            this.utePager.Location = new System.Drawing.Point(177, 114);
            this.utePager.Name = "utePager";
            this.utePager.Size = new System.Drawing.Size(314, 21);
            this.utePager.TabIndex = 4;
            // 
            // uceEnabled
            // 
            this.uceEnabled.Location = new System.Drawing.Point(390, 17);
            this.uceEnabled.Name = "uceEnabled";
            this.uceEnabled.Size = new System.Drawing.Size(90, 20);
            this.uceEnabled.TabIndex = 1;
            this.uceEnabled.Text = "Enabled";
            // 
            // uceMonday
            // 
            this.uceMonday.Location = new System.Drawing.Point(44, 177);
            this.uceMonday.Name = "uceMonday";
            this.uceMonday.Size = new System.Drawing.Size(120, 20);
            this.uceMonday.TabIndex = 5;
            this.uceMonday.Text = "Monday";
            this.uceMonday.CheckedChanged += new System.EventHandler(this.uceMonday_CheckedChanged);
            // 
            // uceTuesday
            // 
            this.uceTuesday.Location = new System.Drawing.Point(44, 203);
            this.uceTuesday.Name = "uceTuesday";
            this.uceTuesday.Size = new System.Drawing.Size(120, 20);
            this.uceTuesday.TabIndex = 6;
            this.uceTuesday.Text = "Tuesday";
            this.uceTuesday.CheckedChanged += new System.EventHandler(this.uceTuesday_CheckedChanged);
            // 
            // uceWednesday
            // 
            this.uceWednesday.Location = new System.Drawing.Point(44, 229);
            this.uceWednesday.Name = "uceWednesday";
            this.uceWednesday.Size = new System.Drawing.Size(120, 20);
            this.uceWednesday.TabIndex = 7;
            this.uceWednesday.Text = "Wednesday";
            this.uceWednesday.CheckedChanged += new System.EventHandler(this.uceWednesday_CheckedChanged);
            // 
            // uceThursday
            // 
            this.uceThursday.Location = new System.Drawing.Point(44, 255);
            this.uceThursday.Name = "uceThursday";
            this.uceThursday.Size = new System.Drawing.Size(120, 20);
            this.uceThursday.TabIndex = 8;
            this.uceThursday.Text = "Thursday";
            this.uceThursday.CheckedChanged += new System.EventHandler(this.uceThursday_CheckedChanged);
            // 
            // uceFriday
            // 
            this.uceFriday.Location = new System.Drawing.Point(44, 281);
            this.uceFriday.Name = "uceFriday";
            this.uceFriday.Size = new System.Drawing.Size(120, 20);
            this.uceFriday.TabIndex = 9;
            this.uceFriday.Text = "Friday";
            this.uceFriday.CheckedChanged += new System.EventHandler(this.uceFriday_CheckedChanged);
            // 
            // uceSaturday
            // 
            this.uceSaturday.Location = new System.Drawing.Point(44, 320);
            this.uceSaturday.Name = "uceSaturday";
            this.uceSaturday.Size = new System.Drawing.Size(120, 20);
            this.uceSaturday.TabIndex = 12;
            this.uceSaturday.Text = "Saturday";
            this.uceSaturday.CheckedChanged += new System.EventHandler(this.uceSaturday_CheckedChanged);
            // 
            // uceSunday
            // 
            this.uceSunday.Location = new System.Drawing.Point(44, 359);
            this.uceSunday.Name = "uceSunday";
            this.uceSunday.Size = new System.Drawing.Size(120, 20);
            this.uceSunday.TabIndex = 15;
            this.uceSunday.Text = "Sunday";
            this.uceSunday.CheckedChanged += new System.EventHandler(this.uceSunday_CheckedChanged);
            // 
            // dtWorkdayBegin
            // 
            this.dtWorkdayBegin.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtWorkdayBegin.Location = new System.Drawing.Point(283, 281);
            this.dtWorkdayBegin.Name = "dtWorkdayBegin";
            this.dtWorkdayBegin.ShowUpDown = true;
            this.dtWorkdayBegin.Size = new System.Drawing.Size(101, 20);
            this.dtWorkdayBegin.TabIndex = 10;
            // 
            // dtWorkdayEnd
            // 
            this.dtWorkdayEnd.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtWorkdayEnd.Location = new System.Drawing.Point(390, 281);
            this.dtWorkdayEnd.Name = "dtWorkdayEnd";
            this.dtWorkdayEnd.ShowUpDown = true;
            this.dtWorkdayEnd.Size = new System.Drawing.Size(101, 20);
            this.dtWorkdayEnd.TabIndex = 11;
            // 
            // dtSaturdayEnd
            // 
            this.dtSaturdayEnd.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtSaturdayEnd.Location = new System.Drawing.Point(390, 320);
            this.dtSaturdayEnd.Name = "dtSaturdayEnd";
            this.dtSaturdayEnd.ShowUpDown = true;
            this.dtSaturdayEnd.Size = new System.Drawing.Size(101, 20);
            this.dtSaturdayEnd.TabIndex = 14;
            // 
            // dtSaturdayBegin
            // 
            this.dtSaturdayBegin.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtSaturdayBegin.Location = new System.Drawing.Point(283, 320);
            this.dtSaturdayBegin.Name = "dtSaturdayBegin";
            this.dtSaturdayBegin.ShowUpDown = true;
            this.dtSaturdayBegin.Size = new System.Drawing.Size(101, 20);
            this.dtSaturdayBegin.TabIndex = 13;
            // 
            // dtSundayEnd
            // 
            this.dtSundayEnd.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtSundayEnd.Location = new System.Drawing.Point(390, 356);
            this.dtSundayEnd.Name = "dtSundayEnd";
            this.dtSundayEnd.ShowUpDown = true;
            this.dtSundayEnd.Size = new System.Drawing.Size(101, 20);
            this.dtSundayEnd.TabIndex = 17;
            // 
            // dtSundayBegin
            // 
            this.dtSundayBegin.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtSundayBegin.Location = new System.Drawing.Point(283, 356);
            this.dtSundayBegin.Name = "dtSundayBegin";
            this.dtSundayBegin.ShowUpDown = true;
            this.dtSundayBegin.Size = new System.Drawing.Size(101, 20);
            this.dtSundayBegin.TabIndex = 16;
            // 
            // niceline1
            // 
            this.niceline1.Location = new System.Drawing.Point(127, 43);
            this.niceline1.Name = "niceline1";
            this.niceline1.Size = new System.Drawing.Size(364, 15);
            this.niceline1.TabIndex = 43;
            // 
            // niceline2
            // 
            this.niceline2.Location = new System.Drawing.Point(21, 341);
            this.niceline2.Name = "niceline2";
            this.niceline2.Size = new System.Drawing.Size(470, 15);
            this.niceline2.TabIndex = 44;
            // 
            // niceline3
            // 
            this.niceline3.Location = new System.Drawing.Point(21, 304);
            this.niceline3.Name = "niceline3";
            this.niceline3.Size = new System.Drawing.Size(470, 15);
            this.niceline3.TabIndex = 45;
            // 
            // niceline4
            // 
            this.niceline4.Location = new System.Drawing.Point(150, 151);
            this.niceline4.Name = "niceline4";
            this.niceline4.Size = new System.Drawing.Size(341, 15);
            this.niceline4.TabIndex = 46;
            // 
            // EditOperatorGeneralUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.niceline4);
            this.Controls.Add(this.niceline3);
            this.Controls.Add(this.niceline2);
            this.Controls.Add(this.niceline1);
            this.Controls.Add(this.dtSundayEnd);
            this.Controls.Add(this.dtSundayBegin);
            this.Controls.Add(this.dtSaturdayEnd);
            this.Controls.Add(this.dtSaturdayBegin);
            this.Controls.Add(this.dtWorkdayEnd);
            this.Controls.Add(this.dtWorkdayBegin);
            this.Controls.Add(this.uceSunday);
            this.Controls.Add(this.uceSaturday);
            this.Controls.Add(this.uceFriday);
            this.Controls.Add(this.uceThursday);
            this.Controls.Add(this.uceWednesday);
            this.Controls.Add(this.uceTuesday);
            this.Controls.Add(this.uceMonday);
            this.Controls.Add(this.uceEnabled);
            this.Controls.Add(this.utePager);
            this.Controls.Add(this.uteNetSend);
            this.Controls.Add(this.uteEmail);
            this.Controls.Add(this.uteName);
            this.Controls.Add(this.ultraLabel8);
            this.Controls.Add(this.ultraLabel7);
            this.Controls.Add(this.ultraLabel6);
            this.Controls.Add(this.ultraLabel5);
            this.Controls.Add(this.ultraLabel4);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel1);
            this.Name = "EditOperatorGeneralUC";
            this.Size = new System.Drawing.Size(507, 530);
            this.Load += new System.EventHandler(this.EditOperatorGeneralUC_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uteName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteNetSend)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.utePager)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
