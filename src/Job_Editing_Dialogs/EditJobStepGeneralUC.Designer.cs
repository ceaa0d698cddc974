using System;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Microsoft.SqlServer.Management.Smo.Agent;
using Utility;

namespace SQLjm.Job_Editing_Dialogs
{
    partial class EditJobStepGeneralUC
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
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.comboRunAs = new System.Windows.Forms.ComboBox();
            this.comboType = new System.Windows.Forms.ComboBox();
            this.uteStepName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.UCPanel = new DevComponents.DotNetBar.PanelEx();
            this.panelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteStepName)).BeginInit();
            base.SuspendLayout();
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.panelEx1.Controls.Add(this.comboRunAs);
            this.panelEx1.Controls.Add(this.comboType);
            this.panelEx1.Controls.Add(this.uteStepName);
            this.panelEx1.Controls.Add(this.ultraLabel3);
            this.panelEx1.Controls.Add(this.ultraLabel2);
            this.panelEx1.Controls.Add(this.ultraLabel1);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(507, 134);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 0;
            this.comboRunAs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboRunAs.FormattingEnabled = true;
            this.comboRunAs.Location = new System.Drawing.Point(4, 106);
            this.comboRunAs.Name = "comboRunAs";
            this.comboRunAs.Size = new System.Drawing.Size(500, 21);
            this.comboRunAs.TabIndex = 5;
            this.comboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboType.FormattingEnabled = true;
            this.comboType.Location = new System.Drawing.Point(4, 59);
            this.comboType.Name = "comboType";
            this.comboType.Size = new System.Drawing.Size(500, 21);
            this.comboType.Sorted = true;
            this.comboType.TabIndex = 4;
            this.comboType.SelectedIndexChanged += new System.EventHandler(this.comboType_SelectedIndexChanged);
            this.uteStepName.Location = new System.Drawing.Point(4, 20);
            this.uteStepName.Name = "uteStepName";
            this.uteStepName.Size = new System.Drawing.Size(500, 21);
            this.uteStepName.TabIndex = 3;
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(4, 86);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(40, 14);
            this.ultraLabel3.TabIndex = 2;
            this.ultraLabel3.Text = "&Run as";
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(4, 44);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(29, 14);
            this.ultraLabel2.TabIndex = 1;
            this.ultraLabel2.Text = "&Type";
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(4, 4);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(59, 14);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Step &name";
            this.UCPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.UCPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.UCPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UCPanel.Location = new System.Drawing.Point(0, 134);
            this.UCPanel.Name = "UCPanel";
            this.UCPanel.Size = new System.Drawing.Size(507, 396);
            this.UCPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.UCPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.UCPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedText;
            this.UCPanel.Style.GradientAngle = 90;
            this.UCPanel.TabIndex = 1;
            this.UCPanel.SizeChanged += new System.EventHandler(this.UCPanel_SizeChanged);
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.UCPanel);
            base.Controls.Add(this.panelEx1);
            base.Name = "EditJobStepGeneralUC";
            base.Size = new System.Drawing.Size(507, 530);
            base.Load += new System.EventHandler(this.EditJobStepGeneralUC_Load);
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteStepName)).EndInit();
            base.ResumeLayout(false);
        }


        #endregion

        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.PanelEx UCPanel;
        private ComboBox comboRunAs;
        private ComboBox comboType;
        private UltraTextEditor uteStepName;
        private UltraLabel ultraLabel3;
        private UltraLabel ultraLabel2;
        private UltraLabel ultraLabel1;
    }
}
