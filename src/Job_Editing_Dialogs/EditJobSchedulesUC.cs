using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Microsoft.SqlServer.Management.Smo.Agent;
using Utility;

namespace SQLjm.Job_Editing_Dialogs
{
	public partial class EditJobSchedulesUC : UserControlWithLoadAndSave
	{
		private readonly Job m_job;
		private readonly DataTable m_dtSchedules;
		readonly List<JobSchedule> m_jobSchedulesToDrop;
		readonly List<JobSchedule> m_jobSchedulesToAdd;
		readonly List<JobSchedule> m_jobNewSchedules;
		readonly List<JobSchedule> m_jobSchedulesToAlter;	
		
		public EditJobSchedulesUC(Job job)
		{
			m_job = job;
			InitializeComponent();

			m_dtSchedules = new DataTable("Schedules");
			m_jobSchedulesToDrop = new List<JobSchedule>();
			m_jobSchedulesToAdd = new List<JobSchedule>();
			m_jobNewSchedules	= new List<JobSchedule>();
			m_jobSchedulesToAlter = new List<JobSchedule>();
		}

		#region "Overrides"
		public override string ToString()
		{
			return "Schedules";
		}

		public override void OnOK()
		{
			base.OnOK();

			if(m_jobSchedulesToDrop.Count>0)
			{
				foreach(JobSchedule jobSchedule in m_jobSchedulesToDrop)
				{
					// Drops run before any Alter, so the Contains checks below can skip schedules
					// that are gone.
					jobSchedule.Drop();
				}
			}

			if(m_jobSchedulesToAdd.Count>0)
			{
				foreach(JobSchedule jobSchedule in m_jobSchedulesToAdd)
				{
					jobSchedule.Alter();
					// A picked shared schedule is first saved, then attached to the job by its ID.
					// Removing it from the grid before OK takes it off this list and the alter list,
					// so the server is never touched.
					m_job.AddSharedSchedule(jobSchedule.ID);
				}
			}

			if(m_jobSchedulesToAlter.Count>0)
			{
				foreach(JobSchedule jobSchedule in m_jobSchedulesToAlter)
				{
					if(!m_jobSchedulesToDrop.Contains(jobSchedule))
						jobSchedule.Alter();
				}
			}

			if(m_jobNewSchedules.Count>0)
			{
				foreach(JobSchedule jobSchedule in m_jobNewSchedules)
				{
					// New schedules already exist on the server from New. This saves changes made
					// after that, unless the user removed the schedule again.
					if(!m_jobSchedulesToDrop.Contains(jobSchedule))
						jobSchedule.Alter();
				}
			}
		}

		public override void OnCancel()
		{
			base.OnCancel ();
			// Schedules made by New were created on the server at once, so cancelling has to drop
			// them to leave no trace.
			if(m_jobNewSchedules.Count>0)
			{
				foreach(JobSchedule jobSchedule in m_jobNewSchedules)
				{
					jobSchedule.Drop();
				}
			}
		}
		#endregion

		#region "EventHandler"
		private void EditJobSchedulesUC_Load(object sender, EventArgs e)
		{

		}
		#endregion

		#region "Private Methods"
		public override void LoadSettings()
		{
			RefreshControls();

			// Picking a shared schedule is offered only when the server's major version is 9 or
			// higher.
			bnPick.Enabled = m_job.Parent.Parent.Information.Version.Major>=9;
		}

		public override void SaveSettings()
		{

		}

		private void RefreshControls()
		{
			LoadupDataSource();

			//load up the grid
			ugSchedules.SetDataBinding(m_dtSchedules, null, true);
			HandleGreyItems();
		}

		private void LoadupDataSource()
		{
			// RefreshControls runs after every change, so the columns are built only once while
			// the rows are rebuilt each time.
			if(m_dtSchedules.Columns.Count==0)
			{
				m_dtSchedules.Columns.Add("ID", typeof(int));
				m_dtSchedules.Columns.Add("Name", typeof(string));
				m_dtSchedules.Columns.Add("Enabled", typeof(bool));
				m_dtSchedules.Columns.Add("Description", typeof(string));
				m_dtSchedules.Columns.Add("JobsInSchedule", typeof(string));
				// The row keeps the schedule object itself, so the handlers can get it back from
				// the grid.
				m_dtSchedules.Columns.Add("JobSchedule", typeof(JobSchedule));
			}

			m_dtSchedules.Rows.Clear();

			//load existing schedules
			foreach(JobSchedule jobSchedule in m_job.JobSchedules)
			{
				// Schedules marked for removal stay hidden until OK drops them.
				if (!m_jobSchedulesToDrop.Contains(jobSchedule))
				{
					try
					{
						m_dtSchedules.Rows.Add(jobSchedule.ID,
							jobSchedule.Name,
							jobSchedule.IsEnabled,
							CalendarSupportHelpers.JobScheduleToString(new ControlledJobSchedule(jobSchedule)),
							"view",
							jobSchedule);
					}
					catch (Exception exc)
					{
						// A schedule that cannot be described is logged and left out of the grid,
						// so it cannot be edited or removed here.
						SQLjmLog.Log.Error(exc);
						//JobSchedule is not correct (e.g. empty calendar)
					}
				}
			}
			//new schedules are being added
			foreach (JobSchedule jobSchedule in m_jobSchedulesToAdd)
			{
				try
				{
					m_dtSchedules.Rows.Add(jobSchedule.ID,
						jobSchedule.Name,
						jobSchedule.IsEnabled,
						CalendarSupportHelpers.JobScheduleToString(new ControlledJobSchedule(jobSchedule)),
						"view",
						jobSchedule);
				}
				catch (Exception exc)
				{
					SQLjmLog.Log.Error(exc);
					//JobSchedule is not correct (e.g. empty calendar)
				}
			}
		}
		#endregion

		#region "Button Handlers"
		private void bnEdit_Click(object sender, EventArgs e)
		{
			if (ugSchedules.ActiveRow != null)
			{
				JobSchedule js = (JobSchedule) ugSchedules.ActiveRow.Cells["JobSchedule"].Value;
				EditScheduleDlg editScheduleDlg = new EditScheduleDlg(new ControlledJobSchedule(js));

				if(editScheduleDlg.ShowDialog() == DialogResult.OK)
				{
					// The check keeps a schedule edited twice from being altered twice on OK.
					if(!m_jobSchedulesToAlter.Contains(js))
						m_jobSchedulesToAlter.Add(js);

					RefreshControls();
				}
			}
			HandleGreyItems();
		}

		private void bnDelete_Click(object sender, EventArgs e)
		{
			// With no selection, Remove acts on the active row. The button is enabled only when
			// there is one.
			if(ugSchedules.Selected.Rows.Count == 0)
			    ugSchedules.Selected.Rows.Add(ugSchedules.ActiveRow);

			if(ugSchedules.Selected.Rows.Count>0)
			{
				foreach(UltraGridRow row in ugSchedules.Selected.Rows)
				{
					JobSchedule js= (JobSchedule) row.Cells["JobSchedule"].Value;

					//here we need to check if in the ToBeAdded list - this is new Schedule
					//In this case we need to delete schedule right away
					if(m_jobSchedulesToAdd.Contains(js))
					{
						m_jobSchedulesToAdd.Remove(js);
						m_jobSchedulesToAlter.Remove(js);
					}
					else
					{
						//otherwise this is existing one - put into the list of the drop
						m_jobSchedulesToDrop.Add(js);
					}
				}
				// The rows are deleted without a confirmation prompt, and the server is only
				// changed on OK.
				ugSchedules.DeleteSelectedRows(false);
			}
			HandleGreyItems();
		}

		private void bnNew_Click(object sender, EventArgs e)
		{
			JobSchedule newSchedule = new JobSchedule(m_job, "New schedule");
			// The defaults give one run each day, at the current time of day.
			newSchedule.FrequencyTypes = FrequencyTypes.Daily;
			newSchedule.FrequencyInterval = 1;
			newSchedule.FrequencySubDayTypes = FrequencySubDayTypes.Once;
			newSchedule.ActiveStartTimeOfDay = DateTime.Now.TimeOfDay;

			// The schedule is created before the edit dialog opens. Cancelling the dialog drops it
			// again, and OK keeps it for OnOK or OnCancel to finish.
			newSchedule.Create();//new schedule has to be created right away

			EditScheduleDlg editScheduleDlg = new EditScheduleDlg(new ControlledJobSchedule(newSchedule));
			if(editScheduleDlg.ShowDialog() != DialogResult.OK)
			{
				//need to remove schedule right away if canceled

				newSchedule.Drop();
			}
			else
			{
				m_jobNewSchedules.Add(newSchedule);
			}
			RefreshControls();
		}

		private void bnPick_Click(object sender, EventArgs e)
		{
			PickScheduleDlg pickSchedule = new PickScheduleDlg(m_job);
			if(pickSchedule.ShowDialog() == DialogResult.OK)
			{
				//ensure schedule is not yet used in this job
				if (!m_jobSchedulesToAdd.Contains(pickSchedule.m_pickedSchedule))
				{
					m_jobSchedulesToAdd.Add(pickSchedule.m_pickedSchedule);
					RefreshControls();
				}
				else
				    MessageBox.Show("Shared schedule already used in this job.");
			}
			HandleGreyItems();
		}
		#endregion

		private void ubnGroupBy_Click(object sender, EventArgs e)
		{
			//allow user to group the content of the grid

			ugSchedules.DisplayLayout.GroupByBox.Hidden = (ugSchedules.DisplayLayout.GroupByBox.Hidden)?false:true;
		}

		private void ubnExpotToExcel_Click(object sender, EventArgs e)
		{
			SQLJmSupport.SaveToExcelFile(ugSchedules, "Job schedules");
		}

		private void ubnPrintGrid_Click(object sender, EventArgs e)
		{
			// Setup the UltraPrintDocument and UltraPrintPreviewDialog
			Infragistics.Win.UltraWinGrid.UltraGridPrintDocument gridPrintDoc = new Infragistics.Win.UltraWinGrid.UltraGridPrintDocument(components);
			Infragistics.Win.Printing.UltraPrintPreviewDialog gridPrintPreviewDlg = new Infragistics.Win.Printing.UltraPrintPreviewDialog(components);

			// Associate the grid with the print document
			gridPrintDoc.Grid = ugSchedules;

			// Setup the desired landscape layout
			gridPrintDoc.DefaultPageSettings.Landscape = true;

			// Setup the UltraPrintPreviewDialog
			gridPrintPreviewDlg.Document = gridPrintDoc;
			gridPrintPreviewDlg.Name = "PrintPreviewDialog";
			gridPrintPreviewDlg.PreviewSettings.Zoom = 1.0;

			// Set the document name
			gridPrintDoc.DocumentName = "Job schedules";

			// Optionally set the text on the Print Preview title bar
			gridPrintPreviewDlg.Text = "text";

			//Display the print preview dialog.
			gridPrintPreviewDlg.ShowDialog(this);
		}

		public override void HandleGreyItems()
		{
			UltraGridRow selectedRow = ugSchedules.ActiveRow;

			// Edit and Remove both act on the active row.
			bnEdit.Enabled = (selectedRow != null);
			bnDelete.Enabled = (selectedRow != null);
		}

		private void ugSchedules_AfterRowActivate(object sender, EventArgs e)
		{
			HandleGreyItems();
		}
		
	}
}
