/*
 * Edits an SQL Server Agent alert's performance condition, stored as one pipe-separated string:
 * object|counter|instance|comparison|value. The constructor reads the server's performance counter
 * table once, then fills the object list and the three comparison choices. Choosing an object
 * fills the counter list for it, and choosing a counter fills the instance list. Each step
 * reselects the remembered choice from the m_*Str fields. LoadSettings parses the condition into
 * those fields before selecting the object, so this cascade restores the counter and instance.
 * SaveSettings reads the selections back and rebuilds the string.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.Agent;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Utility;
using Utility.SQLjmLog;

namespace SQLjm.Job_Editing_Dialogs
{
    public class EditAlertSQLPerformanceUC : UserControlWithLoadAndSave
    {
        #region --- Member variables ---

        Alert m_alert;
        /// <summary>
        /// Rows from EnumPerformanceCounters, read here as column 0 object, column 1 counter and
        /// column 2 instance; the cascade handlers filter this table rather than querying the
        /// server again.
        /// </summary>
        DataTable m_counters;
        /// <summary>
        /// These five fields hold the parts of the condition; they also carry the counter and
        /// instance that the cascade handlers reselect.
        /// </summary>
        string m_objectStr;
        string m_counterStr;
        string m_instanceStr;
        string m_ifStr;
        string m_valStr;

        #endregion

        #region --- Construction and destruction ---

        public EditAlertSQLPerformanceUC(Alert alert)
        {
            m_alert = alert;
            InitializeComponent();

            uceObject.Items.Clear();

            m_counters = m_alert.Parent.Parent.EnumPerformanceCounters();
            foreach (DataRow counter in m_counters.Rows)
            {
                string objectStr = (string)counter[0];
                // The table has one row per counter and instance, so an object repeats across
                // rows; FindStringExact keeps one entry per object.
                if (uceObject.FindStringExact(objectStr) < 0)
                    uceObject.Items.Add(objectStr);
            }

            uceAlertIf.Items.Clear();
            uceAlertIf.Items.Add("falls below");
            uceAlertIf.Items.Add("becomes equal to");
            uceAlertIf.Items.Add("rises above");
            // Defaults to "falls below"; a blank condition in LoadSettings leaves this default in
            // place.
            uceAlertIf.SelectedIndex = 0;

        }

        #endregion

        #region --- Notification events ---

        private void EditAlertSQLPerformanceUC_Load(object sender, EventArgs e)
        {
            
        }

        private void uceObject_ValueChanged(object sender, EventArgs e)
        {
            uceCounter.Items.Clear();
            // Stored so that uceCounter_ValueChanged filters instances by the current object.
            m_objectStr = uceObject.SelectedItem.DisplayText;
            foreach (DataRow counter in m_counters.Rows)
            {
                string objectStr = (string)counter[0];
                if (objectStr == m_objectStr)
                    uceCounter.Items.Add((string)counter[1]);
            }

            // Reselects the remembered counter; a selection change raises uceCounter_ValueChanged,
            // which fills the instance list in turn.
            uceCounter.SelectedIndex = uceCounter.FindString(m_counterStr);
        }

        private void uceCounter_ValueChanged(object sender, EventArgs e)
        {
            uceInstance.Items.Clear();
            // Clearing the counter list for another object leaves no counter selected: the
            // remembered counter is kept for uceObject_ValueChanged to reselect.
            if (uceCounter.SelectedItem == null)
                return;
            m_counterStr = uceCounter.SelectedItem.DisplayText;
            foreach (DataRow counter in m_counters.Rows)
            {
                string objectStr = (string)counter[0];
                string counterStr = (string)counter[1];
                if (objectStr == m_objectStr && counterStr == m_counterStr)
                    uceInstance.Items.Add((string)counter[2]);
            }

            // The remembered instance is selected if present; otherwise the editable box is
            // blanked.
            int index = uceInstance.FindString(m_instanceStr);
            if (index > -1)
                uceInstance.SelectedIndex = index;
            else
                uceInstance.Text = "";
        }

        #endregion

        #region --- Virtual methods ---

        public override string ToString()
        {
            return "SQL Server performance condition alert";
        }

        public override void LoadSettings()
        {
            // A blank condition selects the first object, which fills the counter list through the
            // cascade.
            if (m_alert.PerformanceCondition.Trim().Length == 0)
            {
                uceObject.SelectedIndex = 0;
                return;
            }

            // Example: "ObjX|CtrY|InstZ|>|50" gives the five parts in order. Fewer than five parts
            // throw here.
            string[] pcParts = m_alert.PerformanceCondition.Split('|');
            m_objectStr      = pcParts[0];
            m_counterStr     = pcParts[1];
            m_instanceStr    = pcParts[2];
            m_ifStr          = pcParts[3];
            m_valStr         = pcParts[4];

            // The fields above must be set first, because this selection starts the cascade that
            // reads m_counterStr and m_instanceStr.
            uceObject.SelectedIndex = uceObject.FindString(m_objectStr);

            uneValue.Value = m_valStr;

            // Only the first character of the comparison is checked; any other character leaves
            // the current choice unchanged.
            switch (m_ifStr[0])
            {
                case '<':
                    uceAlertIf.SelectedIndex = 0;
                    break;
                case '=':
                    uceAlertIf.SelectedIndex = 1;
                    break;
                case '>':
                    uceAlertIf.SelectedIndex = 2;
                    break;
            }
        }

        public override void SaveSettings()
        {
            try
            {
                m_objectStr = uceObject.SelectedItem.DisplayText.Trim();
                m_counterStr = uceCounter.SelectedItem != null ? uceCounter.SelectedItem.DisplayText.Trim() : "";
                // Only a selected list item is saved, so a typed instance that matches no item
                // saves as empty.
                m_instanceStr = uceInstance.SelectedItem != null ? uceInstance.SelectedItem.DisplayText.Trim() : "";
                m_valStr = Convert.ToString(uneValue.Value);

                switch (uceAlertIf.SelectedIndex)
                {
                    case 0:
                        m_ifStr = "<";
                        break;
                    case 1:
                        m_ifStr = "=";
                        break;
                    case 2:
                        m_ifStr = ">";
                        break;
                }

                // Example: object ObjX, counter CtrY, no instance, "rises above" and 50 give
                // "ObjX|CtrY||>|50".
                m_alert.PerformanceCondition = String.Format("{0}|{1}|{2}|{3}|{4}", m_objectStr, m_counterStr, m_instanceStr, m_ifStr, m_valStr);
            }
            catch (Exception e)
            {
                // Errors are logged and rethrown, so the dialog shows them and stays open. If
                // anything before the assignment throws, the alert keeps its previous condition.
                Log.Error(e);
                throw;
            }
        }

        #endregion


        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls and wires the ValueChanged handlers that drive the
        /// object-to-counter-to-instance cascade. The object, counter and comparison boxes are
        /// drop-down lists; the instance box also accepts typed text.
        /// </summary>
        private void InitializeComponent()
        {
            this.uneValue = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.uceAlertIf = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.uceObject = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.niceline1 = new Utility.Niceline();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.uceCounter = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.uceInstance = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            ((System.ComponentModel.ISupportInitialize)(this.uneValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceAlertIf)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceObject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceCounter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceInstance)).BeginInit();
            this.SuspendLayout();
            // 
            // uneValue
            // 
            this.uneValue.Location = new System.Drawing.Point(391, 184);
            this.uneValue.Name = "uneValue";
            this.uneValue.Size = new System.Drawing.Size(100, 21);
            this.uneValue.TabIndex = 4;
            // 
            // uceAlertIf
            // 
            this.uceAlertIf.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.uceAlertIf.Location = new System.Drawing.Point(35, 184);
            this.uceAlertIf.Name = "uceAlertIf";
            this.uceAlertIf.Size = new System.Drawing.Size(282, 21);
            this.uceAlertIf.TabIndex = 3;
            // 
            // uceObject
            // 
            this.uceObject.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.uceObject.Location = new System.Drawing.Point(35, 43);
            this.uceObject.Name = "uceObject";
            this.uceObject.Size = new System.Drawing.Size(456, 21);
            this.uceObject.TabIndex = 0;
            this.uceObject.ValueChanged += new System.EventHandler(this.uceObject_ValueChanged);
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(332, 188);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(36, 14);
            this.ultraLabel4.TabIndex = 17;
            this.ultraLabel4.Text = "&Value:";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(35, 70);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(44, 14);
            this.ultraLabel3.TabIndex = 16;
            this.ultraLabel3.Text = "&Counter";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(35, 23);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(37, 14);
            this.ultraLabel2.TabIndex = 15;
            this.ultraLabel2.Text = "&Object";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(19, 3);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(191, 14);
            this.ultraLabel1.TabIndex = 14;
            this.ultraLabel1.Text = "Performance condition alert definition";
            // 
            // niceline1
            // 
            this.niceline1.Location = new System.Drawing.Point(214, 2);
            this.niceline1.Name = "niceline1";
            this.niceline1.Size = new System.Drawing.Size(293, 15);
            this.niceline1.TabIndex = 13;
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(35, 164);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(77, 14);
            this.ultraLabel5.TabIndex = 25;
            this.ultraLabel5.Text = "Al&ert if counter";
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(35, 117);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(47, 14);
            this.ultraLabel6.TabIndex = 26;
            this.ultraLabel6.Text = "&Instance";
            // 
            // uceCounter
            // 
            this.uceCounter.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.uceCounter.Location = new System.Drawing.Point(35, 90);
            this.uceCounter.Name = "uceCounter";
            this.uceCounter.Size = new System.Drawing.Size(456, 21);
            this.uceCounter.TabIndex = 1;
            this.uceCounter.ValueChanged += new System.EventHandler(this.uceCounter_ValueChanged);
            // 
            // uceInstance
            // 
            this.uceInstance.Location = new System.Drawing.Point(35, 137);
            this.uceInstance.Name = "uceInstance";
            this.uceInstance.Size = new System.Drawing.Size(456, 21);
            this.uceInstance.TabIndex = 2;
            // 
            // EditAlertSQLPerformanceUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uceInstance);
            this.Controls.Add(this.uceCounter);
            this.Controls.Add(this.ultraLabel6);
            this.Controls.Add(this.ultraLabel5);
            this.Controls.Add(this.uneValue);
            this.Controls.Add(this.uceAlertIf);
            this.Controls.Add(this.uceObject);
            this.Controls.Add(this.ultraLabel4);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.niceline1);
            this.Name = "EditAlertSQLPerformanceUC";
            this.Size = new System.Drawing.Size(507, 460);
            this.Load += new System.EventHandler(this.EditAlertSQLPerformanceUC_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uneValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceAlertIf)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceObject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceCounter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceInstance)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneValue;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceAlertIf;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceObject;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Utility.Niceline niceline1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceCounter;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceInstance;
    }
}
