/*
 * Edits an SQL Server Agent alert that fires on an SQL Server event, matched either by error
 * number or by severity, optionally limited to one database and to messages containing a keyword.
 * LoadSettings fills the database and severity lists, then copies the alert's values into the
 * controls. SaveSettings writes the controls back to the same Alert object. HandleGreyItems
 * enables each input only while its radio button or checkbox is on; it runs on load and on each
 * CheckedChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.Agent;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Utility;
using Utility.SQLjmLog;

namespace SQLjm.Job_Editing_Dialogs
{
    public class EditAlertSQLEventUC : UserControlWithLoadAndSave
    {
        #region --- Member variables ---

        /// <summary>
        /// The alert is edited in place; its Parent.Parent is the server whose Databases fill the
        /// database list.
        /// </summary>
        Alert m_alert;

        #endregion

        #region --- Construction and destruction ---

        public EditAlertSQLEventUC(Alert alert)
        {
            m_alert = alert;
            InitializeComponent();
        }

        #endregion

        #region --- Notification events ---

        private void EditAlertSQLEventUC_Load(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        private void uceRaiseAlert_CheckedChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        private void rbSeverity_CheckedChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        private void rbErrorNumber_CheckedChanged(object sender, EventArgs e)
        {
            HandleGreyItems();
        }

        #endregion

        #region --- Virtual methods ---

        public override string ToString()
        {
            return "SQL Server event alert";
        }

        public override void LoadSettings()
        {
            // The lists are cleared first so a repeated call adds no duplicates, and they must be
            // filled before any SelectedIndex below is set.
            uceDatabaseName.Items.Clear();
            uceDatabaseName.Items.Add("<all databases>");
            foreach (Microsoft.SqlServer.Management.Smo.Database database in m_alert.Parent.Parent.Databases)
                uceDatabaseName.Items.Add(database.Name);

            uceSeverity.Items.Clear();
            // An item's position encodes its severity as index = severity - 1, so severity 16 is
            // index 15, "016 – Miscellaneous User Error"; SaveSettings adds the 1 back.
            uceSeverity.Items.Add("001 – Miscellaneous System Information");
            uceSeverity.Items.Add("002 – Reserved");
            uceSeverity.Items.Add("003 – Reserved");
            uceSeverity.Items.Add("004 – Reserved");
            uceSeverity.Items.Add("005 – Reserved");
            uceSeverity.Items.Add("006 – Reserved");
            uceSeverity.Items.Add("007 – Notification: Status Information");
            uceSeverity.Items.Add("008 – Notification: User Intervention Required");
            uceSeverity.Items.Add("009 – User Defined");
            uceSeverity.Items.Add("010 – Information");
            uceSeverity.Items.Add("011 – Specified Database Object Not Found");
            uceSeverity.Items.Add("012 – Unused");
            uceSeverity.Items.Add("013 – User Transaction Syntax Error");
            uceSeverity.Items.Add("014 – Insufficient Permission");
            uceSeverity.Items.Add("015 – Syntax Error In SQL Statements");
            uceSeverity.Items.Add("016 – Miscellaneous User Error");
            uceSeverity.Items.Add("017 - Insufficient Resources");
            uceSeverity.Items.Add("018 – NonFatal Internal Error");
            uceSeverity.Items.Add("019 – Fatal Error In Resource");
            uceSeverity.Items.Add("020 – Fatal Error In Current Process");
            uceSeverity.Items.Add("021 – Fatal Error In Database Processes");
            uceSeverity.Items.Add("022 – Fatal Error: Table Integrity Suspect");
            uceSeverity.Items.Add("023 – Fatal Error: Database Integrity Suspect");
            uceSeverity.Items.Add("024 – Fatal Error: Hardware Error");
            uceSeverity.Items.Add("025 – Fatal Error");

            // Only the getter is tested here; if reading DatabaseName throws, no other alert
            // property is read and the controls get defaults: all databases, error number 1, and
            // no keyword filter.
            try
            {
                string databaseName = m_alert.DatabaseName;
            }
            catch (Exception)
            {
                uceDatabaseName.SelectedIndex = 0;
                rbErrorNumber.Checked = true;
                uneErrorNumber.Value = 1;
                uceRaiseAlert.Checked = false;
                uteMessage.Text = "";
                return;
            }

            // A blank name maps to the "<all databases>" entry at index 0, which SaveSettings
            // turns back into an empty name.
            if (m_alert.DatabaseName.Trim().Length == 0)
                uceDatabaseName.SelectedIndex = 0;
            else
                uceDatabaseName.SelectedIndex = uceDatabaseName.FindString(m_alert.DatabaseName);

            // A positive severity means severity mode; checking a radio button raises
            // CheckedChanged, so HandleGreyItems updates which inputs are enabled.
            if (m_alert.Severity > 0)
                rbSeverity.Checked = true;
            else
                rbErrorNumber.Checked = true;

            uneErrorNumber.Value  = m_alert.MessageID;
            // For an error-number alert Severity is 0, so the index set here is -1.
            uceSeverity.SelectedIndex = m_alert.Severity - 1;
            // The keyword checkbox is ticked only when the keyword has non-space characters.
            uceRaiseAlert.Checked     = m_alert.EventDescriptionKeyword.Trim().Length > 0;
            uteMessage.Text           = m_alert.EventDescriptionKeyword;
        }

        public override void SaveSettings()
        {
            try
            {
                // A name typed into the box selects no item, so the box's text is what is saved.
                if (uceDatabaseName.SelectedIndex == 0)
                    m_alert.DatabaseName = "";
                else
                    m_alert.DatabaseName = uceDatabaseName.Text;

                // The value for the chosen mode is written and the other trigger is cleared, as
                // an alert fires on a severity or an error number, not both.
                m_alert.Severity = rbSeverity.Checked ? uceSeverity.SelectedIndex + 1 : 0;
                // Example: severity mode with item 15 selected saves Severity 16 and MessageID 0,
                // while error mode with 1234 entered saves Severity 0 and MessageID 1234.
                m_alert.MessageID = rbSeverity.Checked ? 0 : (int)uneErrorNumber.Value;

                // With the checkbox off the keyword is cleared, even if text is still in the box.
                if (uceRaiseAlert.Checked)
                    m_alert.EventDescriptionKeyword = uteMessage.Text.Trim();
                else
                    m_alert.EventDescriptionKeyword = "";
            }
            catch (Exception e)
            {
                // Errors are logged and rethrown, so the dialog shows them and stays open.
                // Properties assigned before the failure keep their new values.
                Log.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Each input follows its own choice: the error number box follows its radio button, the
        /// severity list follows its radio button, and the message box follows the checkbox.
        /// </summary>
        public override void HandleGreyItems()
        {
            uneErrorNumber.Enabled = rbErrorNumber.Checked;
            uceSeverity.Enabled = rbSeverity.Checked;
            uteMessage.Enabled = uceRaiseAlert.Checked;
        }

        #endregion

        #region --- Window management ---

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
        /// Lays out the controls and wires the Load and CheckedChanged handlers. uceSeverity is a
        /// drop-down list, so only listed severities can be chosen, while uceDatabaseName also
        /// accepts a typed name. uneErrorNumber has a minimum of 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.niceline1 = new Utility.Niceline();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.uceRaiseAlert = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.rbSeverity = new System.Windows.Forms.RadioButton();
            this.rbErrorNumber = new System.Windows.Forms.RadioButton();
            this.uceDatabaseName = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.uceSeverity = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.uteMessage = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.uneErrorNumber = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            ((System.ComponentModel.ISupportInitialize)(this.uceDatabaseName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceSeverity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uneErrorNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // niceline1
            // 
            this.niceline1.Location = new System.Drawing.Point(129, 3);
            this.niceline1.Name = "niceline1";
            this.niceline1.Size = new System.Drawing.Size(375, 15);
            this.niceline1.TabIndex = 0;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(16, 4);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(107, 14);
            this.ultraLabel1.TabIndex = 1;
            this.ultraLabel1.Text = "Event alert definition";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(54, 38);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(87, 14);
            this.ultraLabel2.TabIndex = 2;
            this.ultraLabel2.Text = "Data&base name:";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(54, 70);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(154, 14);
            this.ultraLabel3.TabIndex = 3;
            this.ultraLabel3.Text = "Alerts will be raised based on:";
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(77, 178);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(75, 14);
            this.ultraLabel4.TabIndex = 6;
            this.ultraLabel4.Text = "&Message text:";
            // 
            // uceRaiseAlert
            // 
            this.uceRaiseAlert.Location = new System.Drawing.Point(54, 152);
            this.uceRaiseAlert.Name = "uceRaiseAlert";
            this.uceRaiseAlert.Size = new System.Drawing.Size(234, 20);
            this.uceRaiseAlert.TabIndex = 5;
            this.uceRaiseAlert.Text = "Raise alert when message contains:";
            this.uceRaiseAlert.CheckedChanged += new System.EventHandler(this.uceRaiseAlert_CheckedChanged);
            // 
            // rbSeverity
            // 
            this.rbSeverity.AutoSize = true;
            this.rbSeverity.Location = new System.Drawing.Point(77, 113);
            this.rbSeverity.Name = "rbSeverity";
            this.rbSeverity.Size = new System.Drawing.Size(63, 17);
            this.rbSeverity.TabIndex = 3;
            this.rbSeverity.TabStop = true;
            this.rbSeverity.Text = "Se&verity";
            this.rbSeverity.UseVisualStyleBackColor = true;
            this.rbSeverity.CheckedChanged += new System.EventHandler(this.rbSeverity_CheckedChanged);
            // 
            // rbErrorNumber
            // 
            this.rbErrorNumber.AutoSize = true;
            this.rbErrorNumber.Location = new System.Drawing.Point(77, 90);
            this.rbErrorNumber.Name = "rbErrorNumber";
            this.rbErrorNumber.Size = new System.Drawing.Size(88, 17);
            this.rbErrorNumber.TabIndex = 1;
            this.rbErrorNumber.TabStop = true;
            this.rbErrorNumber.Text = "E&rror number:";
            this.rbErrorNumber.UseVisualStyleBackColor = true;
            this.rbErrorNumber.CheckedChanged += new System.EventHandler(this.rbErrorNumber_CheckedChanged);
            // 
            // uceDatabaseName
            // 
            this.uceDatabaseName.Location = new System.Drawing.Point(211, 34);
            this.uceDatabaseName.Name = "uceDatabaseName";
            this.uceDatabaseName.Size = new System.Drawing.Size(282, 21);
            this.uceDatabaseName.TabIndex = 0;
            this.uceDatabaseName.Text = "ultraComboEditor1";
            // 
            // uceSeverity
            // 
            this.uceSeverity.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.uceSeverity.Location = new System.Drawing.Point(211, 117);
            this.uceSeverity.Name = "uceSeverity";
            this.uceSeverity.Size = new System.Drawing.Size(282, 21);
            this.uceSeverity.TabIndex = 4;
            // 
            // uteMessage
            // 
            this.uteMessage.Location = new System.Drawing.Point(211, 178);
            this.uteMessage.Name = "uteMessage";
            this.uteMessage.Size = new System.Drawing.Size(282, 21);
            this.uteMessage.TabIndex = 7;
            // 
            // uneErrorNumber
            // 
            this.uneErrorNumber.Location = new System.Drawing.Point(211, 90);
            this.uneErrorNumber.MinValue = 0;
            this.uneErrorNumber.Name = "uneErrorNumber";
            this.uneErrorNumber.PromptChar = ' ';
            this.uneErrorNumber.Size = new System.Drawing.Size(100, 21);
            this.uneErrorNumber.TabIndex = 2;
            // 
            // EditAlertSQLEventUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uneErrorNumber);
            this.Controls.Add(this.uteMessage);
            this.Controls.Add(this.uceSeverity);
            this.Controls.Add(this.uceDatabaseName);
            this.Controls.Add(this.rbErrorNumber);
            this.Controls.Add(this.rbSeverity);
            this.Controls.Add(this.uceRaiseAlert);
            this.Controls.Add(this.ultraLabel4);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.niceline1);
            this.Name = "EditAlertSQLEventUC";
            this.Size = new System.Drawing.Size(507, 460);
            this.Load += new System.EventHandler(this.EditAlertSQLEventUC_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uceDatabaseName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceSeverity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uneErrorNumber)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Utility.Niceline niceline1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceRaiseAlert;
        private System.Windows.Forms.RadioButton rbSeverity;
        private System.Windows.Forms.RadioButton rbErrorNumber;
        /// <summary>
        /// Index 0 is the "&lt;all databases&gt;" entry; the server's database names follow in
        /// enumeration order.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceDatabaseName;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceSeverity;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteMessage;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneErrorNumber;

        #endregion
    }
}
