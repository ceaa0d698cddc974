/*
 * Lists the SQL Server Agent alerts of one SMO job in a grid and lets the user add, edit and
 * delete them as one page of a job editing dialog. The grid is bound to a DataTable rebuilt from
 * the job's alerts on each refresh. Adds are created on the server at once and remembered, so
 * OnCancel can drop them again. Deletes and edits are only recorded, and OnOK applies them to the
 * server. The remembered lists outlive each refresh, which lets the list hide alerts that are
 * still pending deletion.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Data;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using Utility;

namespace SQLjm.Job_Editing_Dialogs
{
	/// <summary>
	/// A page of the job editor; the host calls LoadSettings to fill it, and OnOK or OnCancel to
	/// finish it.
	/// </summary>
	public class EditJobAlertsUC : UserControlWithLoadAndSave
	{
		#region Design_Time_Objects
		/// <summary>
		/// Owns udsSteps and the print objects created in ubnPrintGrid_Click, and Dispose releases
		/// them with it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		/// <summary>
		/// Its columns do not match the alert table, and the grid is bound to m_dtAlerts rather
		/// than to this source.
		/// </summary>
		private Infragistics.Win.UltraWinDataSource.UltraDataSource udsSteps;
		#endregion

		#region Data-Members
		private Job		m_job;
		/// <summary>
		/// Alerts deleted on the page; they stay on the server until OnOK drops them.
		/// </summary>
		private List<Alert> m_alertsToDrop;
		/// <summary>
		/// Alerts already created on the server by bnAdd_Click; OnCancel drops them.
		/// </summary>
		private List<Alert> m_alertsToAdd;
		/// <summary>
		/// Alerts changed through the edit dialog; an alert edited twice is listed twice.
		/// </summary>
		private List<Alert> m_alertsToAlter;
		/// <summary>
		/// Holds Name, Enabled and Type, plus the SMO enumeration row in the hidden Alert column.
		/// </summary>
		private DataTable m_dtAlerts;
		#endregion
		private Infragistics.Win.UltraWinGrid.UltraGrid ugSteps;
		private DevComponents.DotNetBar.PanelEx panelEx3;
		private Infragistics.Win.Misc.UltraButton ubnExpotToExcel;
		private Infragistics.Win.Misc.UltraButton ubnPrintGrid;
		private System.Windows.Forms.Label lblSteps;
		private DevComponents.DotNetBar.PanelEx panelEx1;
		private Infragistics.Win.Misc.UltraButton bnDelete;
		private Infragistics.Win.Misc.UltraButton bnEdit;
		private Infragistics.Win.Misc.UltraButton bnAdd;

		#region Constructor, Destructor, Initialization
		public EditJobAlertsUC(Job job)
		{
			m_job = job;
			InitializeComponent();
			m_dtAlerts = new DataTable("Alerts");
			m_alertsToAdd = new List<Alert>(); 
			m_alertsToDrop = new List<Alert>();
			m_alertsToAlter = new List<Alert>();
		}

		public override string ToString()
		{
			return "Alerts";
		}

		/// <summary>
		/// Drops come before alters, and bnDelete_Click has already taken deleted alerts out of the
		/// alter list.
		/// </summary>
		public override void OnOK()
		{
			base.OnOK();
			if (m_alertsToDrop.Count > 0)
			{
				foreach (Alert al in m_alertsToDrop)
				{
					al.Drop();
				}
			}
			if (m_alertsToAlter.Count > 0)
			{
				foreach (Alert al in m_alertsToAlter)
				{
					al.Alter();
				}
			}
		}

		/// <summary>
		/// Only adds are undone, because drops and alters were never sent to the server. Added
		/// alerts that are not dropped here stay in place after OK.
		/// </summary>
		public override void OnCancel()
		{
			base.OnCancel();
			if (m_alertsToAdd.Count > 0)
			{
				foreach (Alert al in m_alertsToAdd)
				{
					al.Drop();
				}
			}
		}
		private void EditJobAlertsUC_Load(object sender, System.EventArgs e)
		{
		}
		#endregion
		 
		#region Save-Load
		public override void LoadSettings()
		{
			RefreshControls();
		}

		/// <summary>
		/// Left empty because changes are applied in OnOK.
		/// </summary>
		public override void SaveSettings()
		{
		}
		#endregion
		 
		#region Setup Controls


		/// <summary>
		/// Data is loaded before binding, and the buttons are greyed after it, because the active
		/// row only exists once the grid is bound.
		/// </summary>
		private void RefreshControls()
		{
			LoadupDataSource();
			ugSteps.SetDataBinding(m_dtAlerts, null, true);
			HandleGreyItems();
		} // RefreshControls

		private void LoadupDataSource()
		{
			// The table is reused on every refresh, so its columns are added on the first call
			// only, while its rows are cleared each time.
			if (m_dtAlerts.Columns.Count == 0)
			{
				m_dtAlerts.Columns.Add("Name", typeof(string));
				m_dtAlerts.Columns.Add("Enabled", typeof(bool));
				m_dtAlerts.Columns.Add("Type", typeof(string));
				m_dtAlerts.Columns.Add("Alert", typeof(DataRow));
			}
			m_dtAlerts.Rows.Clear();
			DataTable dt = m_job.EnumAlerts();		// SMO
			foreach (DataRow dr in dt.Rows)
			{
				string alertName	= (string) dr["Name"];
				// An alert deleted on this page stays on the server until OnOK, but not in the list.
				if (m_alertsToDrop.Contains(m_job.Parent.Alerts[alertName]))
					continue;
				bool enabled		= (bool) dr["IsEnabled"];
				// Alert types outside the four listed cases are shown as "Unknown".
				AlertType type		= (AlertType) dr["AlertType"];
				string typeName = "";
				switch (type)
				{
					case AlertType.SqlServerEvent:		typeName = "SqlServer event"; break;
					case AlertType.NonSqlServerEvent:			typeName = "System event"; break;
					case AlertType.SqlServerPerformanceCondition:		typeName = "Performance condition"; break;
					case AlertType.WmiEvent:		typeName = "WMI event"; break;
					default:							typeName = "Unknown"; break;
				}
				// The SMO row is stored so that edit and delete can read the alert's name back
				// from the hidden column.
				m_dtAlerts.Rows.Add(alertName, enabled, typeName, dr);
			}
		} // LoadupDataSource

		#endregion

		
		#region Grey Items
		public override void HandleGreyItems()
		{
			// Edit and Delete each need an active row.
			bnEdit.Enabled = (ugSteps.ActiveRow != null );
			bnDelete.Enabled = (ugSteps.ActiveRow != null );
		} // HandleGreyItems
		#endregion
		 
		#region Edit Steps
		private void bnAdd_Click(object sender, System.EventArgs e)
		{
			// Tries "New Alert", then "New Alert 0", "New Alert 1" and so on. If the first two
			// names exist, the alert gets "New Alert 1".
			int seqNo = 0;
			string newName = "New Alert";
			while (m_job.Parent.Alerts.Contains(newName))
				newName = string.Format("New Alert {0}", seqNo++);
			Alert al = new Alert(m_job.Parent, newName);
			// A named instance such as "HOST\INST" gives idx 4 and the category "MSSQL$INST",
			// while "HOST" keeps "SQLServer".
			string serverInstance = m_job.Parent.Name;
			string category = "SQLServer";
			int idx = serverInstance.IndexOf('\\');
			if (idx>0)
				category = "MSSQL$"+serverInstance.Substring(idx+1);
			// A placeholder condition of the form object|counter|instance|comparator|value, with a
			// value from 0 to 99999 taken from the clock, lets Create succeed before the user has
			// filled anything in.
			newName = string.Format(category + ":General Statistics|User Connections||>|{0}", DateTime.Now.Ticks % 100000);
			while (true)
			{
				al.PerformanceCondition = newName;
				try
				{
					al.Create();
					break;
				}
				catch (Exception ex)
				{
					// The condition does not change between tries, so a failure would repeat for
					// ever: it is reported and the add given up.
					MessageBox.Show(SQLJmSupport.InnerMost(ex).Message, "Unable to add the alert");
					return;
				}
			}
			try
			{
				// Linking the job is attempted, and a failure is only traced, so the add still
				// goes on.
				al.JobID = m_job.JobID;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(SQLJmSupport.InnerMost(ex).Message);
			}
			// Tracked from here on, so cancelling the whole page also drops the alert.
			m_alertsToAdd.Add(al);
			// These values are set on the local object; nothing in this method sends them to the
			// server with Alter.
			al.DatabaseName = "";
			al.DelayBetweenResponses = 0;
			al.EventDescriptionKeyword = "";
			al.IsEnabled = true;
			al.MessageID = 0;
			al.NotificationMessage = "";
			al.Severity = 1;
			al.PerformanceCondition = "";

			EditAlertDlg dlg = new EditAlertDlg(al, true);
			if (dlg.ShowDialog() == DialogResult.OK )
			{
				RefreshControls();
			}
			else
			{
				// If the dialog is cancelled, the alert is dropped at once and forgotten, so
				// OnCancel does not drop it a second time.
				m_alertsToAdd.Remove(al);
				al.Drop();
			}
		}

		private void bnEdit_Click(object sender, System.EventArgs e)
		{
			if (ugSteps.ActiveRow != null)
			{
				DataRow dr = (DataRow) ugSteps.ActiveRow.Cells["Alert"].Value;
				// The live SMO alert is looked up by name in the server's collection, not taken
				// from the stored row.
				Alert al = m_job.Parent.Alerts[(string) dr["Name"]];
				EditAlertDlg dlg = new EditAlertDlg(al, false);
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					m_alertsToAlter.Add(al);
					RefreshControls();
				}
			}
		}
		private void bnDelete_Click(object sender, System.EventArgs e)
		{
			// With nothing selected, the active row is deleted instead.
			if (ugSteps.Selected.Rows.Count == 0  && ugSteps.ActiveRow != null )
				ugSteps.Selected.Rows.Add(ugSteps.ActiveRow);
			if (ugSteps.Selected.Rows.Count > 0 )
			{
				foreach ( UltraGridRow row in ugSteps.Selected.Rows)
				{
					DataRow dr = (DataRow) row.Cells["Alert"].Value;
					Alert al = m_job.Parent.Alerts[(string) dr["Name"]];
					m_alertsToDrop.Add(al);
					// An edited alert that is then deleted is dropped only, not altered after it.
					m_alertsToAlter.RemoveAll(delegate(Alert x) { return x == al; });
				}
				// The false argument suppresses the confirmation prompt. The rows leave only the
				// grid, and LoadupDataSource keeps them hidden.
				ugSteps.DeleteSelectedRows(false);
			}
		}
		#endregion

		#region Other Event Handlers
		private void ubnGroupBy_Click(object sender, System.EventArgs e)
		{
			if (ugSteps.DisplayLayout.GroupByBox.Hidden )
				ugSteps.DisplayLayout.GroupByBox.Hidden = false;
			else
				ugSteps.DisplayLayout.GroupByBox.Hidden = true;
		}

		#region Excel Export
		private void ubnExpotToExcel_Click(object sender, System.EventArgs e)
		{
			SQLJmSupport.SaveToExcelFile(ugSteps, "Job alerts");
		} // ubnExpotToExcel_Click

		#endregion

		#region Print Grid
		// Print Preview Handling
		private void ubnPrintGrid_Click(object sender, System.EventArgs e)
		{
			Infragistics.Win.UltraWinGrid.UltraGridPrintDocument	udPrintDocument;
			Infragistics.Win.Printing.UltraPrintPreviewDialog		prevDialog;
			// Created in components, and disposed once the preview closes so that each click
			// does not leave another pair there.
			udPrintDocument = new Infragistics.Win.UltraWinGrid.UltraGridPrintDocument(this.components);
			prevDialog		= new Infragistics.Win.Printing.UltraPrintPreviewDialog(this.components);

			udPrintDocument.Grid = ugSteps;
			// set as landscape
			udPrintDocument.DefaultPageSettings.Landscape = true;

			prevDialog.Document = udPrintDocument;
			prevDialog.Name = "PrintPreviewDialog";
			prevDialog.PreviewSettings.Zoom = 1;
			prevDialog.Document.DocumentName = "Job alerts";
			prevDialog.Text = "text";
			prevDialog.ShowDialog(this);
			prevDialog.Dispose();
			udPrintDocument.Dispose();
		} // ubnPrintGrid_Click

		#endregion

		private void ugSteps_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
		{
			HandleGreyItems();
		}

		private void ugSteps_AfterRowActivate(object sender, System.EventArgs e)
		{
			HandleGreyItems();
		}
		#endregion
		 

		#region Dispose, InitializeComponent

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					{
					// Also frees any print document and preview dialog still held in components.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Name");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Type");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn3 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("OnSuccess");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn4 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("OnFailure");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn5 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("ID");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn6 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("startingStepName");
			Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Enabled");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Type");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Alert");
			Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.udsSteps = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
			this.panelEx3 = new DevComponents.DotNetBar.PanelEx();
			this.ubnExpotToExcel = new Infragistics.Win.Misc.UltraButton();
			this.ubnPrintGrid = new Infragistics.Win.Misc.UltraButton();
			this.lblSteps = new System.Windows.Forms.Label();
			this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
			this.bnDelete = new Infragistics.Win.Misc.UltraButton();
			this.bnEdit = new Infragistics.Win.Misc.UltraButton();
			this.bnAdd = new Infragistics.Win.Misc.UltraButton();
			this.ugSteps = new Infragistics.Win.UltraWinGrid.UltraGrid();
			((System.ComponentModel.ISupportInitialize)(this.udsSteps)).BeginInit();
			this.panelEx3.SuspendLayout();
			this.panelEx1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ugSteps)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.AutoSize = true;
			this.ultraLabel1.Location = new System.Drawing.Point(3, 3);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(67, 14);
			this.ultraLabel1.TabIndex = 4;
			this.ultraLabel1.Text = "&Job step list:";
			// 
			// udsSteps
			// 
			ultraDataColumn5.DataType = typeof(int);
			this.udsSteps.Band.Columns.AddRange(new object[] {
																											  ultraDataColumn1,
																											  ultraDataColumn2,
																											  ultraDataColumn3,
																											  ultraDataColumn4,
																											  ultraDataColumn5,
																											  ultraDataColumn6});
			// 
			// panelEx3
			// 
			this.panelEx3.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx3.Controls.Add(this.ubnExpotToExcel);
			this.panelEx3.Controls.Add(this.ubnPrintGrid);
			this.panelEx3.Controls.Add(this.lblSteps);
			this.panelEx3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelEx3.Location = new System.Drawing.Point(0, 0);
			this.panelEx3.Name = "panelEx3";
			this.panelEx3.Size = new System.Drawing.Size(507, 24);
			this.panelEx3.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx3.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.panelEx3.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
			this.panelEx3.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.panelEx3.Style.GradientAngle = 90;
			this.panelEx3.TabIndex = 2;
			// 
			// ubnExpotToExcel
			// 
			this.ubnExpotToExcel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			appearance23.Image = global::SQLjm.Properties.Resources.GridToExcel_16;
			appearance23.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance23.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.ubnExpotToExcel.Appearance = appearance23;
			this.ubnExpotToExcel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005ToolbarButton;
			this.ubnExpotToExcel.Location = new System.Drawing.Point(456, 3);
			this.ubnExpotToExcel.Name = "ubnExpotToExcel";
			this.ubnExpotToExcel.ShowFocusRect = false;
			this.ubnExpotToExcel.ShowOutline = false;
			this.ubnExpotToExcel.Size = new System.Drawing.Size(19, 18);
			this.ubnExpotToExcel.TabIndex = 1;
			this.ubnExpotToExcel.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.ubnExpotToExcel.Click += new System.EventHandler(this.ubnExpotToExcel_Click);
			// 
			// ubnPrintGrid
			// 
			this.ubnPrintGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			appearance1.Image = global::SQLjm.Properties.Resources.Print_16;
			appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
			appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
			this.ubnPrintGrid.Appearance = appearance1;
			this.ubnPrintGrid.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005ToolbarButton;
			this.ubnPrintGrid.Location = new System.Drawing.Point(479, 3);
			this.ubnPrintGrid.Name = "ubnPrintGrid";
			this.ubnPrintGrid.ShowFocusRect = false;
			this.ubnPrintGrid.ShowOutline = false;
			this.ubnPrintGrid.Size = new System.Drawing.Size(19, 18);
			this.ubnPrintGrid.TabIndex = 2;
			this.ubnPrintGrid.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.ubnPrintGrid.Click += new System.EventHandler(this.ubnPrintGrid_Click);
			// 
			// lblSteps
			// 
			this.lblSteps.AutoSize = true;
			this.lblSteps.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSteps.Location = new System.Drawing.Point(3, 6);
			this.lblSteps.Name = "lblSteps";
			this.lblSteps.Size = new System.Drawing.Size(57, 13);
			this.lblSteps.TabIndex = 0;
			this.lblSteps.Text = "Alert &list:";
			// 
			// panelEx1
			// 
			this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
			this.panelEx1.Controls.Add(this.bnDelete);
			this.panelEx1.Controls.Add(this.bnEdit);
			this.panelEx1.Controls.Add(this.bnAdd);
			this.panelEx1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelEx1.Location = new System.Drawing.Point(0, 501);
			this.panelEx1.Name = "panelEx1";
			this.panelEx1.Size = new System.Drawing.Size(507, 29);
			this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.panelEx1.Style.GradientAngle = 90;
			this.panelEx1.TabIndex = 1;
			// 
			// bnDelete
			// 
			this.bnDelete.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.bnDelete.Location = new System.Drawing.Point(164, 3);
			this.bnDelete.Name = "bnDelete";
			this.bnDelete.Size = new System.Drawing.Size(75, 23);
			this.bnDelete.TabIndex = 2;
			this.bnDelete.Text = "&Delete";
			this.bnDelete.Click += new System.EventHandler(this.bnDelete_Click);
			// 
			// bnEdit
			// 
			this.bnEdit.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.bnEdit.Location = new System.Drawing.Point(83, 3);
			this.bnEdit.Name = "bnEdit";
			this.bnEdit.Size = new System.Drawing.Size(75, 23);
			this.bnEdit.TabIndex = 1;
			this.bnEdit.Text = "&Edit...";
			this.bnEdit.Click += new System.EventHandler(this.bnEdit_Click);
			// 
			// bnAdd
			// 
			this.bnAdd.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.bnAdd.Location = new System.Drawing.Point(2, 3);
			this.bnAdd.Name = "bnAdd";
			this.bnAdd.Size = new System.Drawing.Size(75, 23);
			this.bnAdd.TabIndex = 0;
			this.bnAdd.Text = "&Add...";
			this.bnAdd.Click += new System.EventHandler(this.bnAdd_Click);
			// 
			// ugSteps
			// 
			appearance14.BackColor = System.Drawing.SystemColors.Window;
			appearance14.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.ugSteps.DisplayLayout.Appearance = appearance14;
			this.ugSteps.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridColumn6.Header.VisiblePosition = 0;
			ultraGridColumn6.Width = 180;
			ultraGridColumn7.Header.VisiblePosition = 1;
			ultraGridColumn7.Width = 70;
			ultraGridColumn8.Header.VisiblePosition = 2;
			ultraGridColumn8.Width = 255;
			ultraGridColumn9.Header.VisiblePosition = 3;
			ultraGridColumn9.Hidden = true;
			ultraGridColumn9.Width = 128;
			ultraGridBand1.Columns.AddRange(new object[] {
															 ultraGridColumn6,
															 ultraGridColumn7,
															 ultraGridColumn8,
															 ultraGridColumn9});
			this.ugSteps.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.ugSteps.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.ugSteps.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance25.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance25.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance25.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance25.BorderColor = System.Drawing.SystemColors.Window;
			this.ugSteps.DisplayLayout.GroupByBox.Appearance = appearance25;
			appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ugSteps.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
			this.ugSteps.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance2.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance2.BackColor2 = System.Drawing.SystemColors.Control;
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
			appearance2.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ugSteps.DisplayLayout.GroupByBox.PromptAppearance = appearance2;
			this.ugSteps.DisplayLayout.MaxColScrollRegions = 1;
			this.ugSteps.DisplayLayout.MaxRowScrollRegions = 1;
			appearance4.BackColor = System.Drawing.SystemColors.Window;
			appearance4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ugSteps.DisplayLayout.Override.ActiveCellAppearance = appearance4;
			appearance5.BackColor = System.Drawing.SystemColors.Highlight;
			appearance5.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.ugSteps.DisplayLayout.Override.ActiveRowAppearance = appearance5;
			this.ugSteps.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.ugSteps.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance6.BackColor = System.Drawing.SystemColors.Window;
			this.ugSteps.DisplayLayout.Override.CardAreaAppearance = appearance6;
			appearance7.BorderColor = System.Drawing.Color.Silver;
			appearance7.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.ugSteps.DisplayLayout.Override.CellAppearance = appearance7;
			this.ugSteps.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
			this.ugSteps.DisplayLayout.Override.CellPadding = 0;
			appearance8.BackColor = System.Drawing.SystemColors.Control;
			appearance8.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance8.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
			appearance8.BorderColor = System.Drawing.SystemColors.Window;
			this.ugSteps.DisplayLayout.Override.GroupByRowAppearance = appearance8;
			appearance9.TextHAlignAsString = "Left";
			this.ugSteps.DisplayLayout.Override.HeaderAppearance = appearance9;
			this.ugSteps.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.ugSteps.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance10.BackColor = System.Drawing.SystemColors.Window;
			appearance10.BorderColor = System.Drawing.Color.Silver;
			this.ugSteps.DisplayLayout.Override.RowAppearance = appearance10;
			this.ugSteps.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			appearance11.BackColor = System.Drawing.SystemColors.ControlLight;
			this.ugSteps.DisplayLayout.Override.TemplateAddRowAppearance = appearance11;
			this.ugSteps.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.ugSteps.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.ugSteps.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ugSteps.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ugSteps.Location = new System.Drawing.Point(0, 24);
			this.ugSteps.Name = "ugSteps";
			this.ugSteps.Size = new System.Drawing.Size(507, 477);
			this.ugSteps.TabIndex = 0;
			this.ugSteps.Text = "ultraGrid1";
			this.ugSteps.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.ugSteps_AfterSelectChange);
			this.ugSteps.AfterRowActivate += new System.EventHandler(this.ugSteps_AfterRowActivate);
			// 
			// EditJobAlertsUC
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ugSteps);
			this.Controls.Add(this.panelEx1);
			this.Controls.Add(this.panelEx3);
			this.Controls.Add(this.ultraLabel1);
			this.Name = "EditJobAlertsUC";
			this.Size = new System.Drawing.Size(507, 530);
			this.Load += new System.EventHandler(this.EditJobAlertsUC_Load);
			((System.ComponentModel.ISupportInitialize)(this.udsSteps)).EndInit();
			this.panelEx3.ResumeLayout(false);
			this.panelEx3.PerformLayout();
			this.panelEx1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ugSteps)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
