namespace SQLjm.Job_Editing_Dialogs
{
    partial class EditJobStepAdvancedUC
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

        private void InitializeComponent()
        {
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.comboFailureAction = new System.Windows.Forms.ComboBox();
            this.UCPanel = new DevComponents.DotNetBar.PanelEx();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.nlPanelName = new Utility.Niceline();
            this.umeRetryInterval = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.umeRetryAttemps = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.comboSuccessAction = new System.Windows.Forms.ComboBox();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(4, 90);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(90, 14);
            this.ultraLabel3.TabIndex = 2;
            this.ultraLabel3.Text = "On &failure action:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(4, 5);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(97, 14);
            this.ultraLabel2.TabIndex = 1;
            this.ultraLabel2.Text = "On &success action";
            // 
            // comboFailureAction
            // 
            this.comboFailureAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFailureAction.FormattingEnabled = true;
            this.comboFailureAction.Location = new System.Drawing.Point(4, 110);
            this.comboFailureAction.Name = "comboFailureAction";
            this.comboFailureAction.Size = new System.Drawing.Size(500, 21);
            this.comboFailureAction.TabIndex = 3;
            // 
            // UCPanel
            // 
            this.UCPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.UCPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.UCPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UCPanel.Location = new System.Drawing.Point(0, 151);
            this.UCPanel.Name = "UCPanel";
            this.UCPanel.Size = new System.Drawing.Size(507, 379);
            this.UCPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.UCPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.None;
            this.UCPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.UCPanel.Style.GradientAngle = 90;
            this.UCPanel.TabIndex = 1;
            this.UCPanel.SizeChanged += new System.EventHandler(this.UCPanel_SizeChanged);
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.panelEx1.Controls.Add(this.nlPanelName);
            this.panelEx1.Controls.Add(this.umeRetryInterval);
            this.panelEx1.Controls.Add(this.umeRetryAttemps);
            this.panelEx1.Controls.Add(this.ultraLabel4);
            this.panelEx1.Controls.Add(this.ultraLabel1);
            this.panelEx1.Controls.Add(this.comboFailureAction);
            this.panelEx1.Controls.Add(this.comboSuccessAction);
            this.panelEx1.Controls.Add(this.ultraLabel3);
            this.panelEx1.Controls.Add(this.ultraLabel2);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(507, 151);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.None;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 0;
            // 
            // nlPanelName
            // 
            this.nlPanelName.Caption = "ActiveX Script";
            this.nlPanelName.CaptionMarginSpace = 0;
            this.nlPanelName.CaptionPadding = 0;
            this.nlPanelName.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.nlPanelName.Location = new System.Drawing.Point(0, 136);
            this.nlPanelName.Name = "nlPanelName";
            this.nlPanelName.Size = new System.Drawing.Size(507, 15);
            this.nlPanelName.TabIndex = 10;
            // 
            // umeRetryInterval
            // 
            this.umeRetryInterval.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
            this.umeRetryInterval.Location = new System.Drawing.Point(418, 63);
            this.umeRetryInterval.Name = "umeRetryInterval";
            this.umeRetryInterval.PromptChar = ' ';
            this.umeRetryInterval.Size = new System.Drawing.Size(86, 20);
            this.umeRetryInterval.SpinButtonDisplayStyle = Infragistics.Win.SpinButtonDisplayStyle.OnRight;
            this.umeRetryInterval.TabIndex = 2;
            this.umeRetryInterval.Text = "0";
            // 
            // umeRetryAttemps
            // 
            this.umeRetryAttemps.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
            this.umeRetryAttemps.InputMask = "nnnnnnnnn";
            this.umeRetryAttemps.Location = new System.Drawing.Point(4, 63);
            this.umeRetryAttemps.Name = "umeRetryAttemps";
            this.umeRetryAttemps.PromptChar = ' ';
            this.umeRetryAttemps.Size = new System.Drawing.Size(81, 20);
            this.umeRetryAttemps.SpinButtonDisplayStyle = Infragistics.Win.SpinButtonDisplayStyle.OnRight;
            this.umeRetryAttemps.TabIndex = 1;
            this.umeRetryAttemps.Text = "0";
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(383, 47);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(121, 14);
            this.ultraLabel4.TabIndex = 7;
            this.ultraLabel4.Text = "Retry &interval (minutes)";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(4, 47);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(81, 14);
            this.ultraLabel1.TabIndex = 6;
            this.ultraLabel1.Text = "&Retry attempts:";
            // 
            // comboSuccessAction
            // 
            this.comboSuccessAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSuccessAction.FormattingEnabled = true;
            this.comboSuccessAction.Location = new System.Drawing.Point(4, 20);
            this.comboSuccessAction.Name = "comboSuccessAction";
            this.comboSuccessAction.Size = new System.Drawing.Size(500, 21);
            this.comboSuccessAction.TabIndex = 0;
            // 
            // EditJobStepAdvancedUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.UCPanel);
            this.Controls.Add(this.panelEx1);
            this.Name = "EditJobStepAdvancedUC";
            this.Size = new System.Drawing.Size(507, 530);
            this.Load += new System.EventHandler(this.EditJobStepAdvancedUC_Load);
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            this.ResumeLayout(false);
        }

        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private System.Windows.Forms.ComboBox comboFailureAction;
        private DevComponents.DotNetBar.PanelEx UCPanel;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit umeRetryAttemps;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private System.Windows.Forms.ComboBox comboSuccessAction;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit umeRetryInterval;
        private Utility.Niceline nlPanelName;
    }
}
