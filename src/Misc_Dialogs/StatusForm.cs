#region File comment
/////////////////////////////////////////////////////////////////////////////////////////////
//
/// <summary>
/// class StatusForm - responsible for showing status form while waiting for server response
/// </summary>
//
/////////////////////////////////////////////////////////////////////////////////////////////
#endregion

using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Drawing.Printing;
using System.Timers;

namespace SQLjm.Misc_Dialogs
{
	/// <summary>
	/// Summary description for StatusForm.
	/// </summary>
	public class StatusForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Written by SetStatusText from any thread and read only on timer ticks, so a new value
		/// appears on the next tick at the earliest.
		/// </summary>
		private static string m_statusText = "";

		private bool m_bClose = false;

		private static StatusForm m_statusWnd = null;

		/// <summary>
		/// Non-null while a status window thread exists. ShowStatusWindow refuses to start a second
		/// one until CloseStatusWindow clears it.
		/// </summary>
		private static Thread ms_oThread = null;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lbStatusText;
		private System.Windows.Forms.PictureBox pbGif;
		private System.Windows.Forms.Timer timer1;
		public StatusForm()
		{
			//
			// Required for Windows Form Designer support
			//
			m_bClose = false;
			InitializeComponent();
		}


		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// this order important: if m_bClose comes in between, status text will be not updated
			lbStatusText.Text = m_statusText;			
			Invalidate();

			if ( m_bClose )
				Close();
		}


		/// <summary>
		/// Runs on the dedicated thread. Application.Run gives the form its own message loop, so it
		/// keeps painting while the calling thread is blocked on the server.
		/// </summary>
		private static void ShowForm()
		{
			m_statusWnd = new StatusForm();
			m_statusWnd.Show();
			System.Windows.Forms.Application.Run(m_statusWnd);
		}

		private static void CloseForm()
		{
			m_statusWnd.Close();
		}

		#region  Public methods (to show and close Status window)

		/// <summary>
		/// Show status window. Creates thread that monitors the status.
		/// </summary>
		/// <returns>
		/// If there is already status window within thread, return false,
		/// otherwise return true.
		/// </returns>
		public static bool ShowStatusWindow()
		{
			if ( ms_oThread != null )
				return false;

			m_statusWnd = null;
			m_statusText = "";

			ms_oThread = new Thread(new ThreadStart(ShowForm));			
			ms_oThread.Name = "StatusForm.ShowForm";
			ms_oThread.IsBackground = true;
			// Windows Forms needs an STA thread, and the apartment can only be set before Start.
			// Being a background thread, it does not keep the process alive.
			ms_oThread.SetApartmentState( ApartmentState.STA );
			ms_oThread.Start();

			// wait until the Form is created
			while (m_statusWnd == null)
			{
				Thread.Sleep(10);
			}

			m_statusWnd.timer1.Enabled = true;

			return true;
		}

		/// <summary>
		/// Closes the status window
		/// </summary>
		public static void CloseStatusWindow()
		{
			//if form is not there, however was there before, it means - was closed by user
			//so, just close the thread and return
			if(m_statusWnd != null)
				m_statusWnd.m_bClose = true;

			if ( ms_oThread == null )
				return;

			// Waits up to 10 × 100 ms, about one second, for a tick to see m_bClose and close the
			// form. Closing the form ends the message loop and the thread.
			for ( int iTry = 0; ms_oThread !=null && ms_oThread.IsAlive && iTry < 10; iTry++ )
			{
				if ( m_statusWnd != null )
					m_statusWnd.timer1.Enabled = true;
				Thread.Sleep( 100 );
			}

			if ( ms_oThread != null && ms_oThread.IsAlive )
				ms_oThread.Abort(); // should never happen
        
			ms_oThread = null;
		}

		/// <summary>
		/// Sets the text to be displayed within Status window.
		/// The text is picked up by the window on its next timer tick.
		/// Should be called after ShowStatusWindow function call.
		/// Function can be called in any thread, it does not matter, which one - uses static variables
		///
		/// </summary>
		/// <param name="newText">
		/// Text to be displayed by status window.
		/// </param>
		public static void SetStatusText(string newText)
		{
			// Text set before the window exists is logged and dropped, not kept for later.
			if(m_statusWnd != null)
			{
				m_statusText = newText;
			}
			else 
				Utility.SQLjmLog.Log.Error("unable to set status text to " + newText);
		}
		#endregion


		#region Windows Form Designer generated code
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusForm));
			this.lbStatusText = new System.Windows.Forms.Label();
			this.pbGif = new System.Windows.Forms.PictureBox();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.pbGif)).BeginInit();
			this.SuspendLayout();
			// 
			// lbStatusText
			// 
			this.lbStatusText.Location = new System.Drawing.Point(86, 29);
			this.lbStatusText.Name = "lbStatusText";
			this.lbStatusText.Size = new System.Drawing.Size(331, 19);
			this.lbStatusText.TabIndex = 1;
			this.lbStatusText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lbStatusText.UseWaitCursor = true;
			// 
			// pbGif
			// 
			this.pbGif.Image = ((System.Drawing.Image)(resources.GetObject("pbGif.Image")));
			this.pbGif.Location = new System.Drawing.Point(7, 1);
			this.pbGif.Name = "pbGif";
			this.pbGif.Size = new System.Drawing.Size(72, 75);
			this.pbGif.TabIndex = 2;
			this.pbGif.TabStop = false;
			this.pbGif.UseWaitCursor = true;
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// StatusForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(421, 70);
			this.ControlBox = false;
			this.Controls.Add(this.pbGif);
			this.Controls.Add(this.lbStatusText);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StatusForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Please wait...";
			this.UseWaitCursor = true;
			((System.ComponentModel.ISupportInitialize)(this.pbGif)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
