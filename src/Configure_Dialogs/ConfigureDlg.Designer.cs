namespace SQLjm.Configure_Dialogs
{
    partial class ConfigureDlg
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureDlg));
            this.umeAutoHide = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.bnCancel = new Infragistics.Win.Misc.UltraButton();
            this.bnOK = new Infragistics.Win.Misc.UltraButton();
            this.ucpBackground1 = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.comboGradient = new System.Windows.Forms.ComboBox();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ucpForeground = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ucpBackground2 = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.uneRefreshRate = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            ((System.ComponentModel.ISupportInitialize)(this.ucpBackground1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ucpForeground)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpBackground2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uneRefreshRate)).BeginInit();
            this.SuspendLayout();
            // 
            // umeAutoHide
            // 
            this.umeAutoHide.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Double;
            this.umeAutoHide.Location = new System.Drawing.Point(231, 9);
            this.umeAutoHide.MaxValue = 1440;
            this.umeAutoHide.MinValue = 0;
            this.umeAutoHide.Name = "umeAutoHide";
            this.umeAutoHide.PromptChar = ' ';
            this.umeAutoHide.Size = new System.Drawing.Size(84, 20);
            this.umeAutoHide.SpinButtonDisplayStyle = Infragistics.Win.SpinButtonDisplayStyle.OnRight;
            this.umeAutoHide.TabIndex = 0;
            this.umeAutoHide.Text = "5";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(12, 12);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(213, 14);
            this.ultraLabel1.TabIndex = 1;
            this.ultraLabel1.Text = "Autohide jobs that occur faster than every ";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(321, 12);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(47, 14);
            this.ultraLabel2.TabIndex = 2;
            this.ultraLabel2.Text = "minutes.";
            // 
            // bnCancel
            // 
            this.bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bnCancel.Location = new System.Drawing.Point(293, 47);
            this.bnCancel.Name = "bnCancel";
            this.bnCancel.Size = new System.Drawing.Size(75, 23);
            this.bnCancel.TabIndex = 3;
            this.bnCancel.Text = "Cancel";
            // 
            // bnOK
            // 
            this.bnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bnOK.Location = new System.Drawing.Point(212, 47);
            this.bnOK.Name = "bnOK";
            this.bnOK.Size = new System.Drawing.Size(75, 23);
            this.bnOK.TabIndex = 4;
            this.bnOK.Text = "OK";
            this.bnOK.Click += new System.EventHandler(this.bnOK_Click);
            // 
            // ucpBackground1
            // 
            this.ucpBackground1.Location = new System.Drawing.Point(123, 15);
            this.ucpBackground1.Name = "ucpBackground1";
            this.ucpBackground1.Size = new System.Drawing.Size(215, 21);
            this.ucpBackground1.TabIndex = 5;
            this.ucpBackground1.Text = "Control";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(12, 19);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(105, 14);
            this.ultraLabel3.TabIndex = 6;
            this.ultraLabel3.Text = "Background color 1:";
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.comboGradient);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel6);
            this.ultraGroupBox1.Controls.Add(this.ucpForeground);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel5);
            this.ultraGroupBox1.Controls.Add(this.ucpBackground2);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel4);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox1.Controls.Add(this.ucpBackground1);
            this.ultraGroupBox1.Location = new System.Drawing.Point(12, 272);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(351, 124);
            this.ultraGroupBox1.TabIndex = 7;
            this.ultraGroupBox1.Text = "Tooltips (just for Dana)";
            this.ultraGroupBox1.Visible = false;
            // 
            // comboGradient
            //
            this.comboGradient.FormattingEnabled = true;
            this.comboGradient.Location = new System.Drawing.Point(123, 94);
            this.comboGradient.Name = "comboGradient";
            this.comboGradient.Size = new System.Drawing.Size(215, 21);
            this.comboGradient.TabIndex = 12;
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(42, 97);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(75, 14);
            this.ultraLabel6.TabIndex = 11;
            this.ultraLabel6.Text = "Gradient type:";
            // 
            // ucpForeground
            // 
            this.ucpForeground.Location = new System.Drawing.Point(123, 66);
            this.ucpForeground.Name = "ucpForeground";
            this.ucpForeground.Size = new System.Drawing.Size(215, 21);
            this.ucpForeground.TabIndex = 10;
            this.ucpForeground.Text = "Control";
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(23, 70);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(94, 14);
            this.ultraLabel5.TabIndex = 9;
            this.ultraLabel5.Text = "Foreground color:";
            // 
            // ucpBackground2
            // 
            this.ucpBackground2.Location = new System.Drawing.Point(123, 42);
            this.ucpBackground2.Name = "ucpBackground2";
            this.ucpBackground2.Size = new System.Drawing.Size(215, 21);
            this.ucpBackground2.TabIndex = 8;
            this.ucpBackground2.Text = "Control";
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(12, 46);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(105, 14);
            this.ultraLabel4.TabIndex = 7;
            this.ultraLabel4.Text = "Background color 2:";
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Controls.Add(this.ultraLabel8);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel7);
            this.ultraGroupBox2.Controls.Add(this.uneRefreshRate);
            this.ultraGroupBox2.Location = new System.Drawing.Point(13, 403);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(350, 61);
            this.ultraGroupBox2.TabIndex = 8;
            this.ultraGroupBox2.Text = "Tweaks for QA to use.  ";
            this.ultraGroupBox2.Visible = false;
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.AutoSize = true;
            this.ultraLabel8.Location = new System.Drawing.Point(218, 22);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(46, 14);
            this.ultraLabel8.TabIndex = 13;
            this.ultraLabel8.Text = "seconds";
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.AutoSize = true;
            this.ultraLabel7.Location = new System.Drawing.Point(15, 22);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(101, 14);
            this.ultraLabel7.TabIndex = 12;
            this.ultraLabel7.Text = "Server refresh rate:";
            // 
            // uneRefreshRate
            // 
            this.uneRefreshRate.Location = new System.Drawing.Point(122, 19);
            this.uneRefreshRate.MinValue = 10;
            this.uneRefreshRate.Name = "uneRefreshRate";
            this.uneRefreshRate.Size = new System.Drawing.Size(90, 21);
            this.uneRefreshRate.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;
            this.uneRefreshRate.SpinWrap = true;
            this.uneRefreshRate.TabIndex = 0;
            // 
            // ConfigureDlg
            // 
            this.AcceptButton = this.bnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bnCancel;
            this.ClientSize = new System.Drawing.Size(376, 79);
            this.Controls.Add(this.ultraGroupBox2);
            this.Controls.Add(this.ultraGroupBox1);
            this.Controls.Add(this.bnOK);
            this.Controls.Add(this.bnCancel);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.umeAutoHide);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ConfigureDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configure";
            this.Load += new System.EventHandler(this.ConfigureDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ucpBackground1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ucpForeground)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpBackground2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uneRefreshRate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit umeAutoHide;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraButton bnCancel;
        private Infragistics.Win.Misc.UltraButton bnOK;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker ucpBackground1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker ucpBackground2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker ucpForeground;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private System.Windows.Forms.ComboBox comboGradient;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneRefreshRate;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
    }
}
