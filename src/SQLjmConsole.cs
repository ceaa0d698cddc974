/*
 * Runs the main console window: a tree of registered servers and their jobs on the left, and a
 * day-view calendar on the right. Load builds the shared SQLjmContext from saved settings, starts
 * job loading on a background thread and fills the tree. When a server's refresh completes,
 * JobsRefreshCompleted marshals SyncAppointments onto the UI thread, which diffs that server's
 * calendar appointments against its job views and then refreshes the tree. A 15-second timer and
 * most user actions end in HandleGreyItems, which re-syncs filter buttons, tool enablement, the
 * tree and the calendar state. The m_bInToolClick flag stops ToolClick events raised by
 * programmatic button changes from being handled again, and NodeMatchup reconciles each tree
 * branch with its watch items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;

using UltraWinSchedule_Outlook_CS;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.Misc;
using Day = Infragistics.Win.UltraWinSchedule.Day;

using SQLjm.User_Controls;

using Utility;
using SQLjm.Generic_SQL_Dialogs;
using SQLjm.Printing;
using SQLjm.Misc_Dialogs;


namespace SQLjm
{
    public partial class SQLjmConsole : Form
    {
        /// <summary>
        /// Shared state for the whole window: the calendar info, the settings, the job tree and the
        /// appointment manager. It is created in SetupContext during Load, so handlers that can
        /// fire earlier (such as pnNav_SizeChanged) must check it for null.
        /// </summary>
        SQLjmContext m_context;
        /// <summary>
        /// The single day-view control, created late in Load. It is null before then, which is why
        /// the timer tick and SyncAppointments test it before use.
        /// </summary>
        ucDayView m_DayViewUC;
        /// <summary>
        /// Image index equals the int value of a JobStatus, because UpdateTreeStatus assigns
        /// (int)status as each node's image; the list order in Load must therefore follow the enum
        /// order.
        /// </summary>
        ImageList m_treeImages;
        /// <summary>
        /// Parallel to m_treeImages: a node's DataKey holds its (int)JobStatus, and
        /// MouseEnterElement uses that number to pick the tooltip text.
        /// </summary>
        List<string> m_toolTips;
        /// <summary>
        /// Set while a tool click is handled or while button states are changed in code. While it
        /// is set, ToolClick events raised by assigning Checked are ignored and UpdateTreeStatus
        /// returns at once.
        /// </summary>
        bool m_bInToolClick = false;
        /// <summary>
        /// Stays false until the end of Load, so HandleGreyItems does nothing while Load is still
        /// building the context, tree and day view.
        /// </summary>
        bool m_bFormLoadComplete = false;
        /// <summary>
        /// The user control currently hosted in ucPanel. It is null until the first SwitchView, and
        /// ucPanel_ClientSizeChanged skips resizing while it is null.
        /// </summary>
        UserControlWithLoadAndSave m_currentUC;
        /// <summary>
        /// Per-server time of the last SyncAppointments run. A sync arriving less than 2 seconds
        /// after the previous one for the same server is dropped.
        /// </summary>
        Dictionary<JobServerViewConfiguration, DateTime> m_lastForcedUpdate = new Dictionary<JobServerViewConfiguration,DateTime>();
        /// <summary>
        /// Created on the splash thread. Load polls until it is non-null, and Shown closes it with
        /// ForceClose.
        /// </summary>
        Splash m_splash;
        
        
        /// <summary>
        /// Win32 call used in Load to bring the process's main window forward before the quick
        /// start wizard opens.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern Boolean SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Only logs the product version and builds the designer controls; the context and data are
        /// set up later in the Load handler.
        /// </summary>
        public SQLjmConsole()
        {
            
            SQLjmLog.Log.InfoFormat("Starting up - Version: {0}", Application.ProductVersion);
            // Designer setup wires the size-changed handlers, which can fire here before m_context
            // or m_currentUC exist; both handlers guard against that.
            InitializeComponent();
        }


        /// <summary>
        /// Mirrors the six filter flags from the view settings onto the ribbon state buttons.
        /// Assigning Checked raises ToolClick, so inside a tool click these nested clicks are
        /// skipped by the m_bInToolClick guard.
        /// </summary>
        void SetFilterStateButtonsToSettings()
        {
            ((StateButtonTool)utm_Menus.Tools["Failed Jobs"]).Checked = m_context.m_settings.m_vs.m_bFailed;
            ((StateButtonTool)utm_Menus.Tools["Auto Start"]).Checked = m_context.m_settings.m_vs.m_bShowAgent;
            ((StateButtonTool)utm_Menus.Tools["Idle"]).Checked = m_context.m_settings.m_vs.m_bShowIdle;
            ((StateButtonTool)utm_Menus.Tools["Running Jobs"]).Checked = m_context.m_settings.m_vs.m_bShowRunning;
            ((StateButtonTool)utm_Menus.Tools["Successful Jobs"]).Checked = m_context.m_settings.m_vs.m_bShowSuccessful;
            ((StateButtonTool)utm_Menus.Tools["All Jobs"]).Checked = m_context.m_settings.m_vs.m_bShowAll;
            
        }

        /// <summary>
        /// Builds the context and wires its parts to this form's controls. It subscribes to the
        /// manager's refresh-completed callback, loads saved settings and restores the saved window
        /// geometry; it must run before anything else touches m_context.
        /// </summary>
        void SetupContext()
        {
            m_context = new SQLjmContext();
            m_context.m_uci = this.uciJobs;
            m_context.m_settings = new SQLjmSettings();
            m_context.m_settings.m_ribbonBar = this.utm_Menus;
            m_context.m_license = new SQLjmLicense();
            m_context.m_jobTree = utJobs;
            // The appointment manager receives the context and the calendar info it will fill.
            m_context.m_jam = new JobAppointmentManager(m_context, m_context.m_uci);
            // This callback fires on the refresh threads, so JobsRefreshCompleted must hand the
            // work to the UI thread.
            m_context.m_jam.m_refreshCompleted += new JobsRefreshCompleted(JobsRefreshCompleted);

            bool bLoaded = false;

            // Holding Shift at start-up skips loading saved settings. bLoaded then stays false, so
            // no saved size or position is applied and the filter buttons keep their designer
            // states.
            if (ModifierKeys != Keys.Shift)
            {
                bLoaded = m_context.m_settings.Load();
                SetFilterStateButtonsToSettings();
            }

            if (bLoaded)
            {
                // A stored width of zero means no saved nav-panel size, so the designer size of
                // 159 wide is kept.
                if (m_context.m_settings.m_navPanelFormWidth > 0)
                {
                    pnNav.Size = new Size(
                        m_context.m_settings.m_navPanelFormWidth,
                        m_context.m_settings.m_navPanelFormHeigth);
                }

                // Same rule for the main window: a zero stored width keeps the designer client
                // size.
                if (m_context.m_settings.m_mainFormWidth > 0)
                {
                    this.Size = new Size(
                        m_context.m_settings.m_mainFormWidth,
                        m_context.m_settings.m_mainFormHeigth);
                }

                // Position and window state are restored only when settings loaded. FormClosing
                // never stores Minimized, so the window does not reopen minimized.
                this.Location = m_context.m_settings.m_mainFormUpperLeft;
                this.WindowState = m_context.m_settings.m_formState;

            }


        }

        /// <summary>
        /// Shows newUC in ucPanel. If it is already current, it is only refreshed. Otherwise the
        /// outgoing control saves its settings and is removed, and the new one is added and sized
        /// to the panel. RefreshView receives the previous control before m_currentUC is replaced,
        /// and LoadSettings then runs last.
        /// </summary>
        void SwitchView(UserControlWithLoadAndSave newUC)
        {
            if (m_currentUC == newUC)
            {
                m_currentUC.RefreshView(m_currentUC);

                return;
            }

            // The panel is empty on the first switch, when m_currentUC is still null, so the
            // save-and-remove step is skipped.
            if (ucPanel.Controls.Count > 0)
            {
                m_currentUC.SaveSettings();
                ucPanel.Controls.Remove(m_currentUC);
            }

            ucPanel.Controls.Add(newUC);
            newUC.Size = new Size(ucPanel.Size.Width, ucPanel.Size.Height);

            // On the first switch this passes null, because m_currentUC has not been assigned yet.
            newUC.RefreshView(m_currentUC);

            m_currentUC = newUC;

            m_currentUC.LoadSettings();
        }

        /// <summary>
        /// Discards all server and job nodes under the root and recreates them from
        /// m_jam.m_servers, tagging each node with its configuration object. It assumes the root
        /// node exists at index 0. Unlike RefreshTree, it keeps no existing nodes.
        /// </summary>
        void RebuildTree()
        {
           
            
            UltraTreeNode rootNode = utJobs.Nodes[0];

            rootNode.Nodes.Clear();

            

            foreach(JobServerViewConfiguration server in m_context.m_jam.m_servers)
            {
                 UltraTreeNode nserv = rootNode.Nodes.Add();
                 nserv.Text = server.m_Name;

                 if(server.IsWatched())
                 {
                     nserv.CheckedState = System.Windows.Forms.CheckState.Checked;
                 }
                 else
                 {
                     nserv.CheckedState = System.Windows.Forms.CheckState.Unchecked;
                 }

                nserv.Tag = server;

                foreach(JobViewConfiguration jvc in server.m_jobViews)
                {
                    UltraTreeNode jn = nserv.Nodes.Add();

                    jn.Text = jvc.m_Name;

                    if (jvc.IsWatched())
                    {
                        jn.CheckedState = System.Windows.Forms.CheckState.Checked;
                    }
                    else
                    {
                        jn.CheckedState = System.Windows.Forms.CheckState.Unchecked;
                    }

                   jn.Tag = jvc;
                }
            }

            // Expands every level, whereas RefreshTree expands only the root.
            rootNode.ExpandAll();
        }

        // Iterative matching of the nodes with the work objects (Jobs, jobServers)
        void RefreshTree()
        {
            // Something is wrong if the tree doesn't already have a root node
            if (utJobs.Nodes.Count < 1)
            {
                // bad news
                return;
            }

            // Works in two passes: servers directly under the root first, then the jobs under each
            // surviving server node.
            UltraTreeNode rootNode = utJobs.Nodes[0];

            // Collects the current server nodes on one side and the manager's server list on the
            // other, then pairs them by the node's Tag.
            NodeMatchup nodeMatchUp = new NodeMatchup();

            // Load up lists
            foreach (UltraTreeNode node in rootNode.Nodes)
            {
                nodeMatchUp.AddNode(node);
            }

            // Iterates over an array copy of the server list rather than the list itself.
            JobServerViewConfiguration [] jsvcs = m_context.m_jam.m_servers.ToArray();

            foreach (JobServerViewConfiguration jsvc in jsvcs)
            {
                nodeMatchUp.AddWatchItem(jsvc);
            }
            
            // Make the matching pairs
            nodeMatchUp.MatchEmUp();

            // Updates the text and check state of matched nodes, removes nodes whose item is gone
            // and adds nodes for new items. It returns true only if something was added or
            // removed.
            bool bModified = nodeMatchUp.LoadBranch(rootNode);

            
            // now handle the children

            foreach (UltraTreeNode serverNode in rootNode.Nodes)
            {
                // A fresh matcher per server node, so the job matching is scoped to that server's
                // m_jobViews.
                NodeMatchup nodeJobMatchUp = new NodeMatchup();

                foreach (UltraTreeNode jobNode in serverNode.Nodes)
                {
                    nodeJobMatchUp.AddNode(jobNode);
                }

                // After LoadBranch, every child of the root is either a matched node tagged with a
                // server from the list or a newly added node tagged with one, so this cast holds.
                JobServerViewConfiguration jsvc = (JobServerViewConfiguration)serverNode.Tag;

                foreach (JobViewConfiguration jvc in jsvc.m_jobViews)
                {
                    nodeJobMatchUp.AddWatchItem(jvc);
                }

                nodeJobMatchUp.MatchEmUp();

                // The |= keeps bModified true if any level changed. Example: no server changes,
                // but one job added under one server, still triggers the calendar rebuild.
                bModified |= nodeJobMatchUp.LoadBranch(serverNode);

            }


            // Rebuilds calendar time slots only when tree membership changed; text or check-state
            // updates alone do not trigger it.
            if (bModified)
            {
                m_context.m_jam.TimeSlotChanged(m_context.m_dayView, m_context.m_uci); // will rebuild conflicts too
            }

            // Only the root is forced open; server nodes keep whatever expansion the user left
            // them in.
            rootNode.Expanded = true;
        }

        /// <summary>
        /// Used by ListDiffs as its equality test: two appointments match when their JobContext
        /// tags share m_jobContextID. Both Tags must be JobContext objects or the casts throw.
        /// </summary>
        static bool CompareAppointments(Object lo, Object ro)
        {
            Appointment la = (Appointment)lo;
            JobContext ljc = (JobContext)la.Tag;

            Appointment ra = (Appointment)ro;
            JobContext rjc = (JobContext)ra.Tag;

            return (ljc.m_jobContextID == rjc.m_jobContextID);
        }

        /// <summary>
        /// Makes a calendar appointment reflect a job view's appointment while the calendar keeps
        /// owning its own object.
        /// </summary>
        void CopyAppointment(Appointment target, Appointment source)
        {
            // The source's context is cloned with the target's current context passed in, and the
            // result becomes the target's Tag.
            JobContext sourceJc = (JobContext)source.Tag;

            // Keep the target tag
            target.Tag = sourceJc.Clone((JobContext)target.Tag);

            // Copy data from the source appointment
            target.Subject = source.Subject;
            // Text, visibility, removal and all-day flags are copied for every appointment,
            // recurring roots included.
            target.Description = source.Description;
            target.Visible = source.Visible;
            target.IsRemoved = source.IsRemoved;
            target.AllDayEvent = source.AllDayEvent;

            // Only non-root appointments take the source's times; a recurring root keeps its own
            // start and end.
            if (!source.IsRecurringAppointmentRoot)
            {
                // don't want the roots start and end date marching with the occurrances
                target.StartDateTime = source.StartDateTime;
                target.EndDateTime = source.EndDateTime;
            }
        }

        /// <summary>
        /// Repaints status icons and colours on server and job nodes. It has no effect while
        /// m_bInToolClick is set or before the root node exists.
        /// </summary>
        void UpdateTreeStatus()
        {
            // Something is wrong if the tree doesn't already have a root node
            if (utJobs.Nodes.Count == 0)
            {
                // bad news
                return;
            }

            if(m_bInToolClick)
            {
                // We are attempting to update the tree from a tool click, this will cause the tree
                // to update again causing another tool click event.  This causes some goofy stuff on screen
                // As the tree update function will disable/enable tools;  thus make the toll click handler
                // to get a call even though it is the same tool (Delete job tool where there is no JVC worked this way)
                return;
            }

            UltraTreeNode rootNode = utJobs.Nodes[0];

            foreach(UltraTreeNode nserv in rootNode.Nodes)
            {
                // Server nodes are tagged with their JobServerViewConfiguration by RebuildTree or
                // NodeMatchup.LoadBranch.
                JobServerViewConfiguration jsvcTreeServer = (JobServerViewConfiguration)nserv.Tag;

                // Need to recompute server status based on job states
                jsvcTreeServer.RollupStatus();

                // The enum value doubles as the image index into m_treeImages (entries 0 to 14)
                // and, through DataKey, as the tooltip index.
                JobStatus jstat = jsvcTreeServer.GetStatus();

                nserv.Override.NodeAppearance.Image = (int)jstat;
                nserv.DataKey = (int)jstat;  // used for tooltip

                // Colour precedence: a stopped service gives red; otherwise history not yet loaded
                // gives gray; otherwise black. Example: a server whose service is stopped shows
                // red even before its history loads.
                Color cl = Color.Black;

                if (jstat == JobStatus.ServiceStopped)
                {
                    cl = Color.Red;
                }
                else if (!jsvcTreeServer.IsHistoryLoaded())
                {
                    cl = Color.Gray;
                }

                

                // Job nodes are enabled only when their server node is fully Checked; unchecking a
                // server greys out and disables all its jobs.
                bool bEnableChildren = nserv.CheckedState == System.Windows.Forms.CheckState.Checked;

                nserv.Override.NodeAppearance.ForeColor = cl;

                foreach (UltraTreeNode jobNode in nserv.Nodes)
                {
                    JobViewConfiguration jvcTreeJob = (JobViewConfiguration)jobNode.Tag;

                    JobStatus jobStat = jvcTreeJob.GetStatus();

                    jobNode.Override.NodeAppearance.Image = (int)jobStat;
                    jobNode.DataKey = (int)jobStat;  // used for tooltip

                    // Jobs take their server's colour, not one based on their own status; only the
                    // icon reflects the job's status.
                    jobNode.Override.NodeAppearance.ForeColor = cl;

                    jobNode.Enabled = bEnableChildren;
                }


            }
        }

        /// <summary>
        /// Runs on the LoadJobs thread started by Load. It asks the manager to load jobs for each
        /// configured server whose name is not blank; for example, a name of spaces trims to length
        /// 0 and is skipped.
        /// </summary>
        void LoadJobs()
        {
            // Under Mono a form reports InvokeRequired only after its Load has returned; until then
            // JobsRefreshCompleted would run SyncAppointments on the refresh threads.
            while (!this.InvokeRequired) Thread.Sleep(100);

            // Iterates the settings' server list, not m_jam.m_servers.
            foreach (JobServerViewConfiguration jsvc in m_context.m_settings.m_serverConfigurations)
            {
                if (jsvc.m_Name != null && jsvc.m_Name.Trim().Length > 0)
                {
                    m_context.m_jam.LoadJobs(jsvc);
                }
            }

        }

        /// <summary>
        /// Runs on its own thread. ShowDialog gives the splash its own message loop on that thread,
        /// which ends when Shown calls ForceClose.
        /// </summary>
        void ShowSplashScreen()
        {
            m_splash = new Splash();
            m_splash.ShowDialog();
        }

        /// <summary>
        /// Start-up sequence: context and settings first, then splash, tree images and tooltips.
        /// After that come the first-run wizard if no servers exist, the root node, calendar owners
        /// and the background job load. Last are the tree, the day view, the time slot, and then
        /// enabling HandleGreyItems and the refresh timer. Later steps depend on earlier ones, so
        /// the order matters.
        /// </summary>
        private void SQLjmConsole_Load(object sender, EventArgs e)
        {
            SetupContext();

            // The splash appears only when servers are configured. On a first run the quick start
            // wizard opens instead, and no splash is waiting to be closed.
            if (m_context.m_settings.m_serverConfigurations.Count > 0)
            {
                Thread splashThread = new Thread(new ThreadStart(this.ShowSplashScreen));
                splashThread.Name = "ShowSplashScreen";
                splashThread.Start();

                // Waits until the splash thread has assigned m_splash, so Shown always finds an
                // object to close. The field is set before ShowDialog, so the loop does not wait
                // for the dialog itself.
                while ( m_splash == null )
                {
                    Thread.Sleep(100);
                }
            }

          

            // Index order matters: entry n is the icon for JobStatus value n. Several statuses
            // share the same picture (for example 1, 4, 8 and 11 all use OK).
            m_treeImages = new ImageList();
            m_treeImages.ColorDepth = ColorDepth.Depth32Bit;
            m_treeImages.Images.Add(SQLjm.Properties.Resources.Critical);               // 0
            m_treeImages.Images.Add(SQLjm.Properties.Resources.OK);                     // 1
            m_treeImages.Images.Add(SQLjm.Properties.Resources.StatusWarningSmall);     // 2
            m_treeImages.Images.Add(SQLjm.Properties.Resources.StatusWarningSmall);     // 3
            m_treeImages.Images.Add(SQLjm.Properties.Resources.OK);                     // 4
            m_treeImages.Images.Add(SQLjm.Properties.Resources.StatusWarningSmall);     // 5
            m_treeImages.Images.Add(SQLjm.Properties.Resources.StatusWarningSmall);     // 6
            m_treeImages.Images.Add(SQLjm.Properties.Resources.Critical);               // 7
            m_treeImages.Images.Add(SQLjm.Properties.Resources.OK);                     // 8
            m_treeImages.Images.Add(SQLjm.Properties.Resources.StatusWarningSmall);     // 9
            m_treeImages.Images.Add(SQLjm.Properties.Resources.AgentNotFound);          // 10
            m_treeImages.Images.Add(SQLjm.Properties.Resources.OK);                     // 11
            m_treeImages.Images.Add(SQLjm.Properties.Resources.AgentNotFound);          // 12
            m_treeImages.Images.Add(SQLjm.Properties.Resources.AgentNotFound);          // 13
            m_treeImages.Images.Add(SQLjm.Properties.Resources.Critical);               // 14


            // Must stay the same length and order as m_treeImages (15 entries). MouseEnterElement
            // ignores any status index at or beyond this count.
            m_toolTips = new List<string>();
            m_toolTips.Add("Job failed to complete successfully");                   // 0
            m_toolTips.Add("Job completed successfully");                           // 1
            m_toolTips.Add("SQL job manager is not able to determine the status of this job");
            m_toolTips.Add("Job has been stopped");                                 // 3
            m_toolTips.Add("Job is running");                                       // 4
            m_toolTips.Add("SQL job manager is not able to determine the status of this job");
            m_toolTips.Add("Job has been disabled");                                // 6
            m_toolTips.Add("Job has failed to complete successfully");              // 7
            m_toolTips.Add("Agent is running");                                     // 8
            m_toolTips.Add("Agent status is unknown");
            m_toolTips.Add("Agent status is unknown");
            m_toolTips.Add("Agent is running");
            m_toolTips.Add("Agent status is unknown");
            m_toolTips.Add("Agent status is unknown");
            m_toolTips.Add("Agent has been stopped");                               // 14


            
            // Replaces the designer's empty ilJobTree with the 32-bit status images, so node image
            // numbers refer to the list above.
            utJobs.ImageList = m_treeImages;

            // No registered servers means a first run: the window is brought forward and the quick
            // start wizard runs. Settings are saved only if the wizard returns OK.
            if (m_context.m_settings.m_serverConfigurations.Count == 0)
            {
                try
                {
                    // Any failure getting the process or its window handle is swallowed, so the
                    // wizard still opens.
                    Process p = Process.GetCurrentProcess();
                    SQLjmConsole.SetForegroundWindow(p.MainWindowHandle);
                }
                catch{}

                // Kick off quick start wizard
                SQLjmLog.Log.Info("Launching quickstart dialog");
                SQLjm.Wizard_Pages.QuickStartWizard wizD = new SQLjm.Wizard_Pages.QuickStartWizard(m_context);
                if (wizD.ShowDialog() == DialogResult.OK)
                {
                    SQLjmLog.Log.Info("Saving Settings");
                    m_context.m_settings.Save();
                }
            }

            // The root node is created here, before any refresh. RefreshTree and UpdateTreeStatus
            // return early without it. It has no Tag, and BeforeToolDropdown relies on that to
            // offer only Register Server on it.
            UltraTreeNode treeNode = utJobs.Nodes.Add();

            treeNode.Text = "SQL job manager";
            // Standard style removes the checkbox the designer override gives every node, so only
            // server and job nodes are checkable.
            treeNode.Override.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.Standard;

            // Each configured server gets a calendar owner keyed by its name. An existing owner of
            // that name is reused rather than duplicated.
            foreach (JobServerViewConfiguration jsvc in m_context.m_settings.m_serverConfigurations)
            {
                if (m_context.m_uci.Owners.Exists(jsvc.m_Name))
                {
                    jsvc.m_jobOwner = m_context.m_uci.Owners[jsvc.m_Name];
                }
                else
                {
                    jsvc.m_jobOwner = m_context.m_uci.Owners.Add(jsvc.m_Name);
                }
            }

            // Job loading runs off the UI thread while Load continues; results reach the calendar
            // later through JobsRefreshCompleted.
            Thread jobReLoadThread = new Thread(new ThreadStart(this.LoadJobs));
            jobReLoadThread.Name = "LoadJobs";
            jobReLoadThread.Start();
            
            // Fills server nodes from whatever m_jam.m_servers holds at this moment. Later syncs
            // add anything the background load registers afterwards.
            RefreshTree();

            // create usercontrol
            m_DayViewUC = new ucDayView(m_context);
            // Selecting an appointment in the day view updates the EnableJob button.
            m_DayViewUC.AppointmentSelected += new AppointmentSelectedEventHandler(AppointmentSelectedOnDayView);
            // Puts today into the alternate selection, so the day view starts on the current date.
            m_context.m_uci.AlternateSelectedDateRanges.Add(DateTime.Now);

            // The day view becomes the hosted control and receives the panel's size.
            SwitchView(m_DayViewUC);
            // Restores the saved interval. Its HandleGreyItems call returns early here because
            // m_bFormLoadComplete is still false.
            ChangeTimeSlot(m_context.m_settings.m_vs.m_timeSlot);

           m_bFormLoadComplete = true;

          // form load is now near completion, allow the app to process 
          // and toolclick events and start the timer to update the tree
           HandleGreyItems();
           // The timer (15000 ms in the designer) is started only after the first full
           // HandleGreyItems pass.
           tmTreeRefresh.Enabled = true;
        }

        /// <summary>
        /// Closes the splash once the window is actually on screen, then lets the manager show its
        /// start-up status window.
        /// </summary>
        private void SQLjmConsole_Shown(object sender, EventArgs e)
        {
            if (m_splash != null)
            {
                m_splash.ForceClose();
            }

            m_context.m_jam.ShowStartupStatusWindow();
        }



        /// <summary>
        /// Keeps the hosted control filling ucPanel. Resize exceptions are only written to the
        /// console.
        /// </summary>
        private void ucPanel_ClientSizeChanged(object sender, EventArgs e)
        {
            if (m_currentUC == null)
            {
                return;
            }

            // The resize may be happening for min-restore etc,
            // The UC may not be ready to be resized, if an exception happens we are going to get a really cruddy user experiance
            try
            {
                m_currentUC.Size = new Size(ucPanel.Size.Width, ucPanel.Size.Height);
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            // The form size is recorded only in Normal state, so a maximized or minimized size is
            // never saved as the restore size.
            if (this.WindowState == FormWindowState.Normal)
            {
                m_context.m_settings.m_mainFormHeigth = this.Size.Height;
                m_context.m_settings.m_mainFormWidth = this.Size.Width;
            }

        }

        /// <summary>
        /// Central refresh. It re-syncs five filter buttons and works out which job the tools act
        /// on. It enables or disables the job tools, then refreshes the tree, status icons, time
        /// marker and calendar visual state. It does nothing before Load completes or while the day
        /// view is dragging.
        /// </summary>
        void HandleGreyItems()
        {
            if (m_bFormLoadComplete == false)
            {
                // im loading, do nothing if one of the tools is clicked
                return;
            }

            if (m_DayViewUC.InDragDrop())
            {
                return;
            }

            // Assigning Checked and Enabled below raises tool events, and this flag makes
            // ToolClick ignore them. All Jobs is not reset here.
            m_bInToolClick = true;

            ((StateButtonTool)utm_Menus.Tools["Failed Jobs"]).Checked = m_context.m_settings.m_vs.m_bFailed;
            ((StateButtonTool)utm_Menus.Tools["Auto Start"]).Checked = m_context.m_settings.m_vs.m_bShowAgent;
            ((StateButtonTool)utm_Menus.Tools["Idle"]).Checked = m_context.m_settings.m_vs.m_bShowIdle;
            ((StateButtonTool)utm_Menus.Tools["Running Jobs"]).Checked = m_context.m_settings.m_vs.m_bShowRunning;
            ((StateButtonTool)utm_Menus.Tools["Successful Jobs"]).Checked = m_context.m_settings.m_vs.m_bShowSuccessful;

            JobViewConfiguration jvcForFocusing = null;

            // Focus source: if the tree selection exists, its first watch item is used only when
            // it is a job; otherwise the first selected calendar appointment's job is used.
            if (m_context.m_settings.m_vs.m_selectedWatchItems.Count > 0)
            {
                WatchItem wi = m_context.m_settings.m_vs.m_selectedWatchItems[0];

                if (wi != null && wi.NodeType() == "Job")
                {
                    jvcForFocusing = (JobViewConfiguration)wi;
                }
            }
            else if(m_context.m_uci.SelectedAppointments.Count > 0)
            {
                jvcForFocusing = ((JobContext)m_context.m_uci.SelectedAppointments[0].Tag).m_jvc;
            }


            // Example: one server node selected gives a count of 1 with no focus job, so the tools
            // are enabled but EnableJob shows unchecked. With nothing selected and no appointment
            // selected, all seven tools are disabled.
            if (m_context.m_settings.m_vs.m_selectedWatchItems.Count == 1 || jvcForFocusing != null)
            {
                utm_Menus.Tools["EnableJob"].SharedProps.Enabled = true;
                ((StateButtonTool)utm_Menus.Tools["EnableJob"]).Checked = jvcForFocusing != null && jvcForFocusing.m_isEnabled;
                utm_Menus.Tools["DeleteJob"].SharedProps.Enabled = true;
                utm_Menus.Tools["ViewHistory"].SharedProps.Enabled = true;
                
                utm_Menus.Tools["Start Job"].SharedProps.Enabled = true;
                utm_Menus.Tools["Stop Job"].SharedProps.Enabled = true;
                utm_Menus.Tools["EditJob"].SharedProps.Enabled = true;
                utm_Menus.Tools["AddJob"].SharedProps.Enabled = true;
            }
            else
            {
                utm_Menus.Tools["EnableJob"].SharedProps.Enabled = false;
                utm_Menus.Tools["DeleteJob"].SharedProps.Enabled = false;
                utm_Menus.Tools["ViewHistory"].SharedProps.Enabled = false;
               
                utm_Menus.Tools["Start Job"].SharedProps.Enabled = false;
                utm_Menus.Tools["Stop Job"].SharedProps.Enabled = false;
                utm_Menus.Tools["EditJob"].SharedProps.Enabled = false;
                utm_Menus.Tools["AddJob"].SharedProps.Enabled = false;
            }

             
            // AddJob is made visible on every pass, undoing the hiding done when the tree context
            // menu opens.
            utm_Menus.Tools["AddJob"].SharedProps.Visible = true;
            
            // Cleared before the refresh calls, because UpdateTreeStatus returns immediately while
            // the flag is set.
            m_bInToolClick = false;

            RefreshTree();
            UpdateTreeStatus();
            TimeUpdate();

            // Pushes the current filter and view settings into the calendar's appointments.
            m_context.m_jam.UpdateVisualState(m_context.m_settings.m_vs, m_context.m_uci);

            
        }

        /// <summary>
        /// Asks the manager to mark conflicts for every day in every alternate selected range.
        /// Example: a Monday-to-Friday work week makes five calls.
        /// </summary>
        void IndentifyConflicts()
        {
            if (m_context.m_uci.AlternateSelectedDateRanges.Count > 0)
            {
                foreach (DateRange dr in m_context.m_uci.AlternateSelectedDateRanges)
                {
                    foreach (Day day in dr.Days)
                    {
                        m_context.m_jam.IndentifyConflicts(day.Date, m_context.m_uci);
                    }
                }
            }
        }
        /// <summary>
        /// Tree selection replaces both the calendar's appointment selection and the stored
        /// watch-item selection. The root node has no Tag, so selecting it leaves nothing selected,
        /// and the tools grey out.
        /// </summary>
        private void utJobs_AfterSelect(object sender, SelectEventArgs e)
        {
            m_context.m_uci.SelectedAppointments.Clear();
            m_context.m_settings.m_vs.m_selectedWatchItems.Clear();

            if (e.NewSelections.Count > 0)
            {
                WatchItem wi = (WatchItem)e.NewSelections[0].Tag;

                if (wi != null)
                {
                    wi.Select(m_context.m_settings.m_vs);
                }

                HandleGreyItems();
            }
        }

        private void upbClearAll_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Clear all children");
        }

        private void upbCheckAll_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Check all children");
        }

        /// <summary>
        /// Checking a node shows its item and unchecking hides it, through the settings. The
        /// manager then recomputes calendar visibility. A check also clears the calendar's
        /// appointment selection.
        /// </summary>
        private void utJobs_AfterCheck(object sender, NodeEventArgs e)
        {
            WatchItem wi = (WatchItem)e.TreeNode.Tag;

            if (wi != null)
            {
                if (e.TreeNode.CheckedState == System.Windows.Forms.CheckState.Checked)
                {
                    wi.Show(m_context.m_settings);
                    m_context.m_jam.ShowHide(m_context.m_settings, m_context.m_uci);
                    m_context.m_uci.SelectedAppointments.Clear();
                }
                else
                {
                    wi.Hide(m_context.m_settings);
                    m_context.m_jam.ShowHide(m_context.m_settings, m_context.m_uci);
                }

                // For a job, the calendar copies of its appointments are refreshed from the job's
                // own appointments, so the visible state matches.
                if (wi.NodeType() == "Job")
                {
                    // update visual state
                    UpdateJobVisualState((JobViewConfiguration)wi);
                }

                UpdateTreeStatus();
                TimeUpdate();

            }

        }

        /// <summary>
        /// Walks every calendar appointment. For those owned by jvc, it copies the matching
        /// job-view appointment onto the calendar one. Every calendar appointment must carry a
        /// JobContext Tag for the cast to succeed.
        /// </summary>
        private void UpdateJobVisualState(JobViewConfiguration jvc)
        {
            // update visual state
            foreach (Appointment appt in m_context.m_uci.Appointments)
            {
                JobContext jc = (JobContext)appt.Tag;

                if (jc.m_jvc == jvc)
                {
                    Appointment jobAppt = jvc.FindCorrespondingAppointment(appt);

                    if (jobAppt != null)
                    {
                        CopyAppointment(appt, jobAppt);
                    }
                }
            }
        }



        /// <summary>
        /// Replaces the chosen range set (alternate or main) with a single day: the active day, or
        /// today when no day is active.
        /// </summary>
        void SelectActiveDay(bool alternate)
        {
            SelectedDateRanges sDR;

            if (alternate)
            {
                sDR = m_context.m_uci.AlternateSelectedDateRanges;
            }
            else
            {
                sDR = m_context.m_uci.SelectedDateRanges;
            }

            sDR.Clear();

            DateTime date = m_context.m_uci.ActiveDay == null ? DateTime.Today : m_context.m_uci.ActiveDay.Date;

            sDR.Add(date, 0);
        }


        /// <summary>
        /// Walks back at most six days to reach Monday, then selects Monday through Monday plus 4
        /// (Friday). Example: a Thursday steps back three days; a Sunday steps back six to the
        /// Monday before it.
        /// </summary>
        void SelectWorkWeek(DateTime date, bool alternate)
        {
            int i;
            for (i = 0; i <= 6; i++)
            {
                if (date.DayOfWeek == DayOfWeek.Monday)
                {
                    break;
                }
                date = date.AddDays(-1);
            }

            SelectedDateRanges sDR;

            if (alternate)
            {
                sDR = m_context.m_uci.AlternateSelectedDateRanges;
            }
            else
            {
                sDR = m_context.m_uci.SelectedDateRanges;
            }


            sDR.Clear();

            sDR.Add(date, date.AddDays(4));
        }

        /// <summary>
        /// Makes today the active day, then selects either its work week or just the day, following
        /// the WorkWeek button's state.
        /// </summary>
        void ShowToday()
        {
            Day prevActiveDay = m_context.m_uci.ActiveDay;

            DateTime prevActiveDate = (prevActiveDay == null ? DateTime.Today : prevActiveDay.Date);

            prevActiveDay = null;

            Day day = m_context.m_uci.GetDay(DateTime.Today, true);

            m_context.m_uci.ActiveDay = day;

            StateButtonTool sbt = (StateButtonTool)utm_Menus.Tools["WorkWeek"];

            if (sbt.Checked)
            {
                SelectWorkWeek(DateTime.Today, true);
            }
            else
            {
               SelectActiveDay(true);
            }

        }

        /// <summary>
        /// Applies a new time-slot interval. It saves the interval, sets the ribbon buttons to
        /// match and passes the interval to the day view. It then re-applies the tree selection,
        /// runs HandleGreyItems and recomputes conflicts. The wait cursor is shown for the
        /// duration.
        /// </summary>
        void ChangeTimeSlot(TimeSlotInterval newSlot)
        {
            this.Cursor = Cursors.WaitCursor;

            // Saved before the UI changes, so FormClosing persists it.
            m_context.m_settings.m_vs.m_timeSlot = newSlot;

            ((StateButtonTool)utm_Menus.Tools["1 Minute"]).Checked = false;
            ((StateButtonTool)utm_Menus.Tools["5 Minute"]).Checked = false;
            ((StateButtonTool)utm_Menus.Tools["15 Minute"]).Checked = false;
            ((StateButtonTool)utm_Menus.Tools["30 Minute"]).Checked = false;
            ((StateButtonTool)utm_Menus.Tools["1 Hour"]).Checked = false;

            // Only five intervals map to buttons; any other value leaves all five unchecked.
            switch (newSlot)
            {
                case TimeSlotInterval.OneMinute:
                    ((StateButtonTool)utm_Menus.Tools["1 Minute"]).Checked = true;
                    break;

                case TimeSlotInterval.FiveMinutes:
                    ((StateButtonTool)utm_Menus.Tools["5 Minute"]).Checked = true;
                    break;

                case TimeSlotInterval.FifteenMinutes:
                    ((StateButtonTool)utm_Menus.Tools["15 Minute"]).Checked = true;
                    break;

                case TimeSlotInterval.ThirtyMinutes:
                    ((StateButtonTool)utm_Menus.Tools["30 Minute"]).Checked = true;
                    break;

                case TimeSlotInterval.SixtyMinutes:
                    ((StateButtonTool)utm_Menus.Tools["1 Hour"]).Checked = true;
                    break;
            }


            // Can't change time slots only valid values are (1, 2, 3, 4, 5, 6, 10, 12, 15, 20, 30, 60
            m_DayViewUC.ChangeTimeSlot(newSlot);

            // The tree's selected node is re-applied to the view settings, so HandleGreyItems
            // works from the current selection.
            if (utJobs.SelectedNodes.Count > 0)
            {
                WatchItem wi = (WatchItem)utJobs.SelectedNodes[0].Tag;

                m_context.m_uci.SelectedAppointments.Clear();
                m_context.m_settings.m_vs.m_selectedWatchItems.Clear();
                if (wi != null) wi.Select(m_context.m_settings.m_vs);
            }

            HandleGreyItems();
            
            // Runs after the day view has taken the new slot size.
            IndentifyConflicts();

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// showAllJobs true: each specific filter button is set to the opposite of All Jobs'
        /// checked state. showAllJobs false: All Jobs is unchecked. Example: All Jobs just checked
        /// clears Failed, Auto Start, Idle, Running, Successful and the remaining filter button,
        /// and stores m_bShowAll true.
        /// </summary>
        void HandleFilters(bool showAllJobs)
        {
            if (showAllJobs)
            {
                ((StateButtonTool)utm_Menus.Tools["Failed Jobs"]).Checked = !((StateButtonTool)utm_Menus.Tools["All Jobs"]).Checked;
                ((StateButtonTool)utm_Menus.Tools["Auto Start"]).Checked = !((StateButtonTool)utm_Menus.Tools["All Jobs"]).Checked;
                ((StateButtonTool)utm_Menus.Tools["Idle"]).Checked = !((StateButtonTool)utm_Menus.Tools["All Jobs"]).Checked;
                ((StateButtonTool)utm_Menus.Tools["Running Jobs"]).Checked = !((StateButtonTool)utm_Menus.Tools["All Jobs"]).Checked;
                ((StateButtonTool)utm_Menus.Tools["SQL Safe Jobs"]).Checked = !((StateButtonTool)utm_Menus.Tools["All Jobs"]).Checked;
                ((StateButtonTool)utm_Menus.Tools["Successful Jobs"]).Checked = !((StateButtonTool)utm_Menus.Tools["All Jobs"]).Checked;
            }
            else
            {
                ((StateButtonTool)utm_Menus.Tools["All Jobs"]).Checked = false;
            }

            // Five button states are copied back into the view settings, and m_bShowAll takes the
            // argument. Nothing in the settings is written from the remaining filter button.
            m_context.m_settings.m_vs.m_bFailed = ((StateButtonTool)utm_Menus.Tools["Failed Jobs"]).Checked;
            m_context.m_settings.m_vs.m_bShowAgent = ((StateButtonTool)utm_Menus.Tools["Auto Start"]).Checked;
            m_context.m_settings.m_vs.m_bShowIdle = ((StateButtonTool)utm_Menus.Tools["Idle"]).Checked;
            m_context.m_settings.m_vs.m_bShowRunning = ((StateButtonTool)utm_Menus.Tools["Running Jobs"]).Checked;
            m_context.m_settings.m_vs.m_bShowSuccessful = ((StateButtonTool)utm_Menus.Tools["Successful Jobs"]).Checked;
            m_context.m_settings.m_vs.m_bShowAll = showAllJobs;

            HandleGreyItems();
        }

        /// <summary>
        /// Dispatches every ribbon, menu and context-menu tool by key. The target item is the
        /// right-clicked node if a context menu was used, otherwise the first selected tree node.
        /// The re-entrancy flag and the right-click node are reset after the switch.
        /// </summary>
        private void utm_Menus_ToolClick(object sender, ToolClickEventArgs e)
        {
            // Ignores clicks raised by code that is changing button states while the flag is set.
            if (m_bInToolClick)
            {
                return;

            }
            UltraTreeNode focusedTreeNode = null;

            if (utJobs.SelectedNodes.Count > 0)
            {
                focusedTreeNode = utJobs.SelectedNodes[0];
            }
  
            // While set, UpdateTreeStatus calls in the cases below return at once.
            // HandleGreyItems, which several cases call, clears the flag itself.
            m_bInToolClick = true;

            // The active day, or today, is needed only by the WorkWeek case.
            Day day = this.uciJobs.ActiveDay;
            DateTime date = day == null ? DateTime.Today : day.Date;

            // A node captured when the tree's context menu opened overrides the tree selection, so
            // context commands act on the node that was right-clicked.
            if (m_rightClickNode != null)
            {
                focusedTreeNode = m_rightClickNode;
            }

            // Stays null for the root node, whose Tag is null, so job and server commands do
            // nothing there.
            WatchItem wi = null;

            if (focusedTreeNode != null)
            {
                wi = (WatchItem)focusedTreeNode.Tag;
            }

            switch (e.Tool.Key)
            {
                case ("Print"):
                    
                    PrintSettingsDlg pDlg = new PrintSettingsDlg(m_context);

                    pDlg.ShowDialog();

                    break;

                case ("About"):

                    AboutDlg aDlg = new AboutDlg(m_context);
                    aDlg.ShowDialog();
                    break;

                case ("EnterLicense"):
                    EnterLicenseDlg licDlg = new EnterLicenseDlg(m_context);
                    licDlg.ShowDialog();
                    break;

                case ("cmRefresh"):
                    UpdateTreeStatus();
                    RefreshTree();
                    break;

                // After the rename, the node shows m_jobName at once; RefreshTree then resets the
                // text from m_Name.
                case ("cmRename"):
                    if (wi != null && wi.NodeType() == "Job")
                    {
                        JobViewConfiguration jvc = (JobViewConfiguration)wi;

                        RenameJob(jvc);

                        if(focusedTreeNode != null)
                        {
                            focusedTreeNode.Text = jvc.m_jobName;

                        }
                        
                         RefreshTree();   

                    }

                    break;

                // Properties, the context edit and the ribbon edit all open the same job editor.
                case ("cmProperties"):
                case ("cmEditJob"):
                case ("EditJob"):
                    if (wi != null && wi.NodeType() == "Job")
                    {
                        JobViewConfiguration jvc = (JobViewConfiguration)wi;

                        EditJob(jvc);

                        if (focusedTreeNode != null)
                        {
                            focusedTreeNode.Text = jvc.m_jobName;

                        }

                        RefreshTree();

                    }

                    break;

                case ("Today"):
                    ShowToday();
                    break;

                // Changing the alternate selection raises AfterAlternateSelectedDateRangeChange,
                // which may switch on All Jobs for future days.
                case ("Day"):
                case ("WorkWeek"):
                    if (e.Tool.Key == "WorkWeek")
                    {
                        SelectWorkWeek(date, true);
                    }
                    else
                    {
                        SelectActiveDay(true);
                    }
                    break;

                // Registers each server named in the wizard. The name field is split on ';' and
                // trimmed, and blanks are skipped. Example: "srvA; srvB;" gives srvA and srvB, and
                // the trailing empty entry is ignored.
                case ("cmRegister Server"):
                case ("Register Server"):
                    {
                        SQLjm.Wizard_Pages.RegisterServerWizard wizD = new SQLjm.Wizard_Pages.RegisterServerWizard(m_context);

                        if (wizD.ShowDialog() == DialogResult.OK)
                        {
                            string[] serverNames = wizD.m_serverName.Split(new char[] { ';' });

                            foreach (string rawServerName in serverNames)
                            {
                                string serverName = rawServerName.Trim();
                                List<TwoStrings> registeredServerTS = m_context.m_settings.GetRegisteredServersPairList();
                                if (serverName.Trim().Length == 0)
                                {
                                    continue;
                                }


                                // Windows authentication uses only the server name; otherwise the
                                // wizard's user name and password go into the login.
                                SQLServerLogin sl;

                                if (wizD.m_bWindowsAuthenication)
                                {
                                    sl = new SQLServerLogin(serverName);
                                }
                                else
                                {
                                    sl = new SQLServerLogin(serverName, wizD.m_userName, wizD.m_password);
                                }

                                // Check if server is already registered:

                                // get the real server name for the admittedly obscure serverName that the user input
                                string realName = sl.GetRealName();

                                // check to see if the real server name is already registrered
                                TwoStrings knownEntry = null;
                                // Duplicates are detected by resolved real name against the second
                                // string of each registered pair, so two different spellings of
                                // one server are caught.
                                foreach(TwoStrings ts in registeredServerTS)
                                {
                                    if(ts.m_str2 == realName)
                                    {
                                        // the server is already known
                                        knownEntry = ts;
                                        break;
                                    }
                                }

                                // A duplicate is reported only when the real name is non-empty; an
                                // empty resolved name skips the check and the server is
                                // registered.
                                if (knownEntry != null && realName.Length > 0)
                                {
                                    System.Windows.Forms.MessageBox.Show("This server is already registered. Resolved name: " + realName, "Server already registered.", MessageBoxButtons.OK);
                                }
                                else
                                {
                                    // Determine if owner is already known
                                    //   This is important for Idle Jobs;  you can register a server twice.  Once for Job and then again for automated jobs;  IdleJobs should appear once
                                    //   That is why there is code below to prefer explicitly regisution and leave it out for Idle Jobs;  they shouldn't be explicit
                                    bool bOwnerKnow = false;


                                    // The calendar owner is keyed by the name as typed, not the
                                    // resolved real name, matching the keys Load uses from m_Name.
                                    foreach (Infragistics.Win.UltraWinSchedule.Owner o in m_context.m_uci.Owners)
                                    {
                                        if (o.Key == serverName)
                                        {
                                            bOwnerKnow = true;
                                            break;
                                        }
                                    }

                                    Infragistics.Win.UltraWinSchedule.Owner calendarOwner;

                                    if (bOwnerKnow)
                                    {
                                        calendarOwner = m_context.m_uci.Owners[serverName];
                                    }
                                    else
                                    {
                                        // First time we have encountered this Owner
                                        // get some more information from it, then add it to our local dict
                                        calendarOwner = m_context.m_uci.Owners.Add(serverName);

                                    }
                                    
                                    // Each new registration gets a fresh view configuration that
                                    // shares the calendar owner found or created above.
                                    JobServerViewConfiguration jsvc = new JobServerViewConfiguration(sl, calendarOwner);

                                    // The server is recorded in settings before its jobs are
                                    // requested, and the loaded jobs arrive later through the
                                    // refresh-completed callback.
                                    m_context.m_settings.RegisterServer(jsvc);
                                    m_context.m_jam.LoadJobs(jsvc);

                                    UpdateTreeStatus();
                                }
                            }
                        }


                        break;

                    } // end case Register Server


                // Acts only on server nodes. The false argument to StartStopAgent starts the
                // agent, and the Stop Agent case below passes true. The status is re-read whether
                // or not the call succeeded.
                case ("Start Agent"):
                    if (wi != null && wi.NodeType() == "Server")
                    {
                        JobServerViewConfiguration jsvc = (JobServerViewConfiguration)wi;

                        if (!SQLJmSupport.StartStopAgent(jsvc.m_server.JobServer, false))
                        {
                            System.Windows.Forms.MessageBox.Show("Unable to Start Agent on " + jsvc.m_Name);
                        }

                        jsvc.UpdateStatus();

                        UpdateTreeStatus();
                    }


                    break;

                // Stopping needs an explicit Yes; any other answer leaves the agent alone.
                case ("Stop Agent"):
                    if (wi != null && wi.NodeType() == "Server")
                    {
                        // Prompt: are you sure we want to do this?
                        string promptMsg = String.Format("You are about to stop the SQL Server Agent service on {0}.\nDo you want to continue?", wi.m_Name);

                        if (MessageBox.Show(promptMsg, "Melretro SQL job manager", MessageBoxButtons.YesNo) != DialogResult.Yes)
                        {
                            break;
                        }

                        JobServerViewConfiguration jsvc = (JobServerViewConfiguration)wi;

                        if (!SQLJmSupport.StartStopAgent(jsvc.m_server.JobServer, true))
                        {
                            System.Windows.Forms.MessageBox.Show("Unable to Stop Agent on " + jsvc.m_Name);
                        }

                        jsvc.UpdateStatus();

                        UpdateTreeStatus();
                    }


                    break;

                // Unregistering needs a server item and a Yes. The server is shut down and
                // removed, and then the right-clicked node is taken out of the tree.
                case ("Unregister"):
                    if (wi == null || wi.NodeType() != "Server")
                    {
                        break;
                    }

                    if (MessageBox.Show("Are you sure?", "Unregister server", MessageBoxButtons.YesNo) != DialogResult.Yes)
                    {
                        break;

                    }

                    JobServerViewConfiguration jsvcUnregister = (JobServerViewConfiguration)wi;


                    UnregisterServer(jsvcUnregister);

                    m_rightClickNode.Parent.Nodes.Remove(m_rightClickNode);
                    break;

                case ("Configure"):
                    {
                        SQLjm.Configure_Dialogs.ConfigureDlg confD = new SQLjm.Configure_Dialogs.ConfigureDlg(m_context);
                        confD.ShowDialog();

                        break;
                    }


                // Each slot button maps to one TimeSlotInterval; the 4 Hour button has no case and
                // does nothing.
                case ("1 Minute"):
                    ChangeTimeSlot(TimeSlotInterval.OneMinute);
                    break;

                case ("5 Minute"):
                    ChangeTimeSlot(TimeSlotInterval.FiveMinutes);
                    break;

                case ("15 Minute"):
                    ChangeTimeSlot(TimeSlotInterval.FifteenMinutes);
                    break;

                case ("30 Minute"):
                    ChangeTimeSlot(TimeSlotInterval.ThirtyMinutes);
                    break;

                case ("1 Hour"):
                    ChangeTimeSlot(TimeSlotInterval.SixtyMinutes);
                    break;

                case ("All Jobs"):
                    // Once all jobs are shown, clicking All Jobs re-checks it, so it can only be
                    // turned off by choosing a specific filter.
                    if (m_context.m_settings.m_vs.m_bShowAll)
                    {
                        // do not allow deselect of this in this state
                        ((StateButtonTool)utm_Menus.Tools["All Jobs"]).Checked = true;
                    }
                    else
                    {
                        // Turn off all the others
                        HandleFilters(true);
                    }

                    break;

                case ("Failed Jobs"):
                    // Specific filters are exclusive: all are cleared, one is set, and the buttons
                    // are re-synced from settings (All Jobs included). Example: clicking Running
                    // Jobs leaves only Running Jobs checked.
                    m_context.m_settings.m_vs.TurnOffAllFilters();
                    m_context.m_settings.m_vs.m_bFailed = true;
                    SetFilterStateButtonsToSettings();
                    HandleGreyItems();
                    break;

                case ("Running Jobs"):
                    m_context.m_settings.m_vs.TurnOffAllFilters();
                    m_context.m_settings.m_vs.m_bShowRunning = true;
                    SetFilterStateButtonsToSettings();
                    HandleGreyItems();
                    break;

                case ("Auto Start"):
                    m_context.m_settings.m_vs.TurnOffAllFilters();
                    m_context.m_settings.m_vs.m_bShowAgent = true;
                    SetFilterStateButtonsToSettings();
                    HandleGreyItems();
                    break;

                case ("Idle"):
                    m_context.m_settings.m_vs.TurnOffAllFilters();
                    m_context.m_settings.m_vs.m_bShowIdle = true;
                    SetFilterStateButtonsToSettings();
                    HandleGreyItems();
                    break;

                case ("Successful Jobs"):
                    m_context.m_settings.m_vs.TurnOffAllFilters();
                    m_context.m_settings.m_vs.m_bShowSuccessful = true;
                    SetFilterStateButtonsToSettings();
                    HandleGreyItems();
                    break;

                case ("AddJob"):
                case ("cmAddJob"):
                    {
                        // With a server node targeted, the job is added there. Otherwise, with
                        // more than one registered server, a list dialog picks one; with exactly
                        // one, it is used directly.
                        JobServerViewConfiguration jsvc = null;

                        bool bSelectServer = false;

                        if (wi != null && wi.NodeType() == "Server")
                        {
                            bSelectServer = false;
                            jsvc = (JobServerViewConfiguration)wi;
                        }
                        else
                        {
                            bSelectServer = true;
                        }

                        if (bSelectServer)
                        {
                            List<string> regServs = m_context.m_settings.GetRegisteredServersList();

                            if (regServs.Count > 1)
                            {
                                DisplayListDlg servSelectDlg = new DisplayListDlg(regServs, "");
                                servSelectDlg.m_title = "Select server";
                                servSelectDlg.m_prompt = "Please select the server to add the job to:";

                                servSelectDlg.Icon = SQLjm.Properties.Resources.SQLjm;

                                // Cancelling the server choice ends the command without adding a
                                // job.
                                if (servSelectDlg.ShowDialog() != DialogResult.OK)
                                {
                                    break;
                                }

                                jsvc = m_context.m_jam.FindServerByName(servSelectDlg.m_selectedItem);

                            }
                            else
                            {
                                jsvc = m_context.m_jam.FindServerByName(regServs[0]);
                            }

                        }

                        // A good way to prevent the wrong thing from happening
                        if (jsvc == null)
                        {
                            break;
                        }

                        // The server opens its own add-job flow; RefreshTree then adds any new job
                        // node.
                        jsvc.AddJob(m_context.m_settings);

                        RefreshTree();

                        break;
                    }

                case ("cmDeleteJob"):
                case ("DeleteJob"):
                    {
                        // Prompt: are you sure we want to do this?
                        WatchItem delWi = wi;

                        // Deletion needs a job item and a Yes on the prompt below.
                        if (delWi == null || delWi.NodeType() != "Job")
                        {
                            // requires a valid job as the selected item
                            break;
                        }

                        JobViewConfiguration jvc = (JobViewConfiguration)delWi;

                        string promptMsg = String.Format("Are you sure you want to delete job {0}?\nDo you want to continue?", jvc.m_Name);

                        if (MessageBox.Show(promptMsg, "Melretro SQL job manager", MessageBoxButtons.YesNo) != DialogResult.Yes)
                        {
                            break;
                        }

                        // Hide the job then have it removed from the system
                        jvc.Hide(m_context.m_settings);

                        // The server's refresh is paused before the drop and removal, and the
                        // finally block releases it even if Drop throws. An immediate refresh then
                        // reloads the server's state.
                        jvc.m_parent.PauseRefreshingAndWait();

                        try
                        {
                            jvc.Drop(m_context.m_uci);

                            jvc.m_parent.RemoveJob(jvc);
                        }
                        finally
                        {
                            jvc.m_parent.ReleasePausedRefreshing();
                        }

                        jvc.m_parent.RefreshNow();

                        RefreshTree();
                    }
                    break;

                case ("cmEnable"):
                case ("cmDisable"):
                case ("EnableJob"):
                    {
                        if (wi == null || wi.NodeType() != "Job")
                        {
                            break;
                        }

                        // Prompt: are you sure we want to do this?
                        JobViewConfiguration jvc = (JobViewConfiguration)wi;

                        // Toggles from the current state, so cmEnable, cmDisable and EnableJob all
                        // flip it. Only disabling asks for confirmation.
                        bool jobEnabled = jvc.m_isEnabled;

                        if (jobEnabled)
                        {
                            string promptMsg = String.Format("Are you sure you want to disable job {0}?\nDo you want to continue?", wi.m_Name);

                            // Only an explicit No cancels the disable; closing the dialog any
                            // other way proceeds.
                            if (MessageBox.Show(promptMsg, "Melretro SQL job manager", MessageBoxButtons.YesNo) == DialogResult.No)
                            {
                                break;
                            }
                        }

                        jvc.Enable(!jobEnabled);

                    }
                    break;

                case ("View"):
                case ("cmViewHistory"):
                case ("ViewHistory"):
                    {
                        if (wi == null || wi.NodeType() != "Job")
                        {
                            break;
                        }

                        // View Job History
                        JobViewConfiguration jvc = (JobViewConfiguration)wi;

                        // The dialog is built from the job's complete history.
                        ViewHistoryDlg viewHistDlg = new ViewHistoryDlg(jvc.GetCompleteJobHistory());

                        viewHistDlg.ShowDialog();

                    }
                    break;

                case ("cmStart"):
                case ("Start Job"):
                    {
                        if (wi == null || wi.NodeType() != "Job")
                        {
                            break;
                        }

                        JobViewConfiguration jvc = (JobViewConfiguration)wi;

                        // Starting needs no confirmation; stopping below needs a Yes.
                        jvc.Start();
                        UpdateTreeStatus();

                    }
                    break;

                case ("cmStop"):
                case ("Stop Job"):
                    {
                        if (wi == null || wi.NodeType() != "Job")
                        {
                            break;
                        }

                        // Prompt: are you sure we want to do this?
                        string promptMsg = String.Format("Are you sure you want to stop job {0}?\nDo you want to continue?", wi.m_Name);

                        if (MessageBox.Show(promptMsg, "Melretro SQL job manager", MessageBoxButtons.YesNo) != DialogResult.Yes)
                        {
                            break;
                        }

                        JobViewConfiguration jvc = (JobViewConfiguration)wi;

                        jvc.Stop();
                        UpdateTreeStatus();
                    }
                    break;

                case ("ChangeLogin"):
                    {
                        if (wi == null || wi.NodeType() != "Server")
                        {
                            break;
                        }

                        JobServerViewConfiguration jsvc = (JobServerViewConfiguration)wi;

                        // Show the dialog
                        ChangeRegisterServerLoginDlg login = new ChangeRegisterServerLoginDlg();

                        // The dialog receives the server's current login object. After OK the
                        // server reconnects and refreshes immediately so the new login takes
                        // effect.
                        login.m_login = jsvc.m_login;

                        if (login.ShowDialog() != DialogResult.OK)
                        {
                            break;
                        }

                        jsvc.Connect();
                        jsvc.RefreshNow(); // Force an update with our new priviledges

                    }
                    break;

                case ("menuMain_File_Exit"):
                    // Closing raises FormClosing, which shuts down the manager and saves settings.
                    this.Close();
                    break;

                default:
                    break;

            } 

            m_bInToolClick = false;
            // Clears the captured right-click node, so the next ribbon click uses the tree
            // selection again.
            m_rightClickNode = null;
        }

        /// <summary>
        /// Stops a server's refresh and removes it everywhere. It signals a stop, then waits up to
        /// 100 polls of 250 ms (25 seconds) for the refresh to end and aborts it if still alive.
        /// The server is then removed from the manager and calendar and from settings, and hidden.
        /// </summary>
        void UnregisterServer(JobServerViewConfiguration jsvc)
        {
            string statusTxt = "Canceling job refresh.";

           // The status window opens only if a refresh is running, but it is closed at the end in
           // either case.
           if(jsvc.IsRefreshing())
           {
               SQLjm.Misc_Dialogs.StatusForm.ShowStatusWindow();
           }

            
            // Try real hard and try to get the server refresh to terminate gracefully
            // before aborting the job refresh

            jsvc.SingalStop();

            int num = 0;

            // num++ < 100 allows at most 100 sleeps; a refresh that ends sooner exits the loop
            // early.
            while (jsvc.IsAlive() && num++ < 100)
            {
                StatusForm.SetStatusText(statusTxt);
                Thread.Sleep(250);
            }

            // assume that the job refresh is done, or as done as it will get
            if(jsvc.IsAlive())
            {
                jsvc.AbortRefresh();
            }

            // Removal from the manager and calendar happens before the settings entry is dropped
            // by server name.
            m_context.m_jam.RemoveServer(jsvc, m_context.m_uci);

            m_context.m_settings.UnregisterServer(jsvc.m_server.Name);


            jsvc.Hide(m_context.m_settings);

            StatusForm.CloseStatusWindow();
        }

        /// <summary>
        /// Handles drops onto the tree of two kinds of data: an appointment dragged from the day
        /// view, and a job node dragged within the tree. The target server is the dropped-on
        /// server, or the parent of the dropped-on job. Shift selects move, otherwise copy.
        /// Crossing servers asks for confirmation first.
        /// </summary>
        private void utJobs_DragDrop(object sender, DragEventArgs e)
        {
            // Ensure that the list item index is contained in the data. 
            e.Data.GetDataPresent(typeof(JobViewConfiguration));
            e.Data.GetDataPresent(typeof(SQLJmDragDropData));

            // Clears the day view's drag state, so the timer, HandleGreyItems and SyncAppointments
            // resume work.
            m_DayViewUC.ResetInDragDrop();

            if (e.Data.GetDataPresent(typeof(SQLJmDragDropData)))
            {
                // Perform drag-and-drop, depending upon the effect. 

                SQLJmDragDropData sddd = null;
                sddd = (SQLJmDragDropData)e.Data.GetData(typeof(SQLJmDragDropData));

                // Only drops onto the job tree itself are handled.
                if (sender == utJobs)
                {
                    UltraTreeNode ultNode = utJobs.GetNodeFromPoint(utJobs.PointToClient(new Point(e.X, e.Y)));
                    WatchItem wi = (WatchItem)ultNode.Tag;

                    if (wi == null)
                    {
                        // shouldn't happen
                        return;
                    }

                    JobServerViewConfiguration jsvcTarget = null;
                    if (wi.NodeType() == "Job")
                    {
                        jsvcTarget = ((JobViewConfiguration)wi).m_parent;
                    }
                    else
                    {
                        jsvcTarget = (JobServerViewConfiguration)wi;
                    }

                    // Bit 4 of KeyState is the Shift key: held means move, otherwise copy,
                    // matching DragEnter and DragOver.
                    bool bMove = (e.KeyState & 4) > 0;

                    // Disaster check:  make sure we don't wipe a job off of an available server

                    JobContext jc = (JobContext)sddd.m_appt.Tag;

                    // A prompt appears only when the job's server differs from the target.
                    // DragOver already shows no effect for same-server targets.
                    if (jc.m_jvc.m_parent != jsvcTarget)
                    {
                        // check prompt to see about actually doing the move

                        MessageBoxButtons mbb = MessageBoxButtons.YesNo;

                        DialogResult dr;

                        if (bMove)
                        {
                            dr = MessageBox.Show("Are you sure?", "Move job", mbb);
                        }
                        else
                        {
                            dr = MessageBox.Show("Are you sure?", "Copy job", mbb);
                        }

                        if (dr != DialogResult.Yes)
                        {
                            return;
                        }
                    }

                    // The status window is closed in the catch, so a failure does not leave it
                    // open behind the error message.
                    m_context.m_jam.ShowLoadingStatusWindow();

                    try
                    {
                        if (bMove)
                        {
                            m_context.m_jam.MoveAppointment(jsvcTarget, sddd.m_appt);

                            // After a cross-server move, the source server is refreshed too, so
                            // the job disappears there.
                            if (jc.m_jvc.m_parent != jsvcTarget)
                            {
                                jc.m_jvc.m_parent.RefreshNow();
                            }
                        }
                        else
                        {
                            m_context.m_jam.CopyAppointment(jsvcTarget, sddd.m_appt);
                        }


                        // The target server is always refreshed after an appointment drop, so the
                        // moved or copied job appears.
                        jsvcTarget.RefreshNow();

                    }
                    catch (Exception ex)
                    {
                        m_context.m_jam.CloseLoadingStatusWindow();

                        MessageBox.Show(ex.Message, "Unable to copy job");
                    }
                   
                }
            }

            // Second format: a job node dragged within the tree.
            if (e.Data.GetDataPresent(typeof(JobViewConfiguration)))
            {
                JobViewConfiguration dragJob = (JobViewConfiguration)(e.Data.GetData(typeof(JobViewConfiguration)));

                if (sender == utJobs)
                {

                    UltraTreeNode ultNode = utJobs.GetNodeFromPoint(utJobs.PointToClient(new Point(e.X, e.Y)));

                    if (ultNode == null)
                    {
                        return;
                    }

                    WatchItem wi = (WatchItem)ultNode.Tag;

                    if (wi == null)
                    {
                        // shouldn't happen
                        return;
                    }

                    JobServerViewConfiguration jsvcTarget = null;
                    if (wi.NodeType() == "Job")
                    {
                        jsvcTarget = ((JobViewConfiguration)wi).m_parent;
                    }
                    else
                    {
                        jsvcTarget = (JobServerViewConfiguration)wi;
                    }

                    bool bMove = (e.KeyState & 4) > 0;

                    // Disaster check:  make sure we don't wipe a job off of an available server



                    if (dragJob.m_parent != jsvcTarget)
                    {
                        // check prompt to see about actually doing the move
                        MessageBoxButtons mbb = MessageBoxButtons.YesNo;
                        // Same confirmation rule as above: only a cross-server drop asks Move or
                        // Copy.
                        DialogResult dr;

                        if (bMove)
                        {
                            dr = MessageBox.Show("Are you sure?", "Move job", mbb);
                        }
                        else
                        {
                            dr = MessageBox.Show("Are you sure?", "Copy job", mbb);
                        }

                        if (dr != DialogResult.Yes)
                        {
                            return;
                        }
                    }

                    m_context.m_jam.ShowLoadingStatusWindow();

                    try
                    {
                        if (bMove)
                        {
                            m_context.m_jam.MoveAppointment(jsvcTarget, dragJob);

                            if (dragJob.m_parent != jsvcTarget)
                            {
                                dragJob.m_parent.RefreshNow();
                            }

                        }
                        else if (jsvcTarget != dragJob.m_parent)
                        {

                            // A copy onto the job's own server is skipped entirely; only a
                            // cross-server copy happens and refreshes the target.
                            m_context.m_jam.CopyAppointment(jsvcTarget, dragJob);
                            jsvcTarget.RefreshNow();
                        }

                    }
                    catch (Exception ex)
                    {
                        m_context.m_jam.CloseLoadingStatusWindow();
                        MessageBox.Show(ex.Message, "Unable to copy job");
                    }
                }
            }
        }

        /// <summary>
        /// Always answers Continue, so this handler itself never cancels or completes the drag.
        /// </summary>
        private void utJobs_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            e.Action = DragAction.Continue;
        }

        /// <summary>
        /// Sets the initial effect when the drag enters: Shift (bit 4) gives Move, otherwise Copy.
        /// DragOver then refines it per node.
        /// </summary>
        private void utJobs_DragEnter(object sender, DragEventArgs e)
        {
            // Move (for shift key press) or copy (normally).
            if ((e.KeyState & 4) > 0)
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.Copy;
            }


        }

        /// <summary>
        /// Node under the cursor when the tree's context menu opened. ToolClick prefers it over the
        /// selection and clears it afterwards.
        /// </summary>
        UltraTreeNode m_rightClickNode;

        /// <summary>
        /// Prepares the tree's context menu. It finds the node under the mouse and cancels the menu
        /// if there is none. It makes that node active, hides every context tool, then shows only
        /// the tools that fit the node's kind.
        /// </summary>
        private void utm_Menus_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            UltraToolbarsManager utmm = (UltraToolbarsManager)sender;

            // When the toolbars manager already has an active tool, the dropdown is left alone and
            // treated as not coming from the tree.
            if(utmm.ActiveTool != null)
            {
                return;
            }

            m_rightClickNode = null;

            // Cursor.Position is in screen coordinates and is converted to tree client coordinates
            // before the hit test.
            Point screenMouse = Cursor.Position;

            Point clientMouse = utJobs.PointToClient(screenMouse);

            m_rightClickNode = utJobs.GetNodeFromPoint(clientMouse);

            if (m_rightClickNode == null)
            {
                e.Cancel = true;
                return;
            }

            // The right-clicked node becomes the tree's active node.
            utJobs.ActiveNode = m_rightClickNode;


            utm_Menus.Tools["Unregister"].SharedProps.Visible = false;
            utm_Menus.Tools["cmAddJob"].SharedProps.Visible = false;
            utm_Menus.Tools["cmEditJob"].SharedProps.Visible = false;
            utm_Menus.Tools["cmDeleteJob"].SharedProps.Visible = false;
            utm_Menus.Tools["cmViewHistory"].SharedProps.Visible = false;
            utm_Menus.Tools["cmStart"].SharedProps.Visible = false;
            utm_Menus.Tools["cmStop"].SharedProps.Visible = false;
            utm_Menus.Tools["cmEnable"].SharedProps.Visible = false;
            utm_Menus.Tools["cmDisable"].SharedProps.Visible = false;
            utm_Menus.Tools["cmRename"].SharedProps.Visible = false;
            utm_Menus.Tools["cmRefresh"].SharedProps.Visible = false;
            utm_Menus.Tools["cmProperties"].SharedProps.Visible = false;
            utm_Menus.Tools["EditJob"].SharedProps.Visible = false;
            utm_Menus.Tools["DeleteJob"].SharedProps.Visible = false;
            utm_Menus.Tools["ViewHistory"].SharedProps.Visible = false;
            utm_Menus.Tools["cmRegister Server"].SharedProps.Visible = false;
            utm_Menus.Tools["Start Agent"].SharedProps.Visible = false;
            utm_Menus.Tools["Stop Agent"].SharedProps.Visible = false;
            utm_Menus.Tools["ChangeLogin"].SharedProps.Visible = false;


            WatchItem wi = (WatchItem)m_rightClickNode.Tag;

            // Only the root node has no Tag, and its menu offers just Register Server.
            if (wi == null)
            {
                utm_Menus.Tools["cmRegister Server"].SharedProps.Visible = true;

                return;
            }

            string nodeType = wi.NodeType();
            if (nodeType == "Job")
            {
                JobViewConfiguration jvc = (JobViewConfiguration)wi;
                utm_Menus.Tools["cmProperties"].SharedProps.Visible = true;
                utm_Menus.Tools["cmDeleteJob"].SharedProps.Visible = true;
                utm_Menus.Tools["cmViewHistory"].SharedProps.Visible = true;

                // Exactly one of Enable or Disable is shown, the one that flips the current state.
                if (jvc.m_isEnabled)
                {
                    utm_Menus.Tools["cmDisable"].SharedProps.Visible = true;
                }
                else
                {
                    utm_Menus.Tools["cmEnable"].SharedProps.Visible = true;
                }

                utm_Menus.Tools["cmRename"].SharedProps.Visible = true;
                utm_Menus.Tools["cmRefresh"].SharedProps.Visible = true;
                utm_Menus.Tools["EditJob"].SharedProps.Visible = true;
                utm_Menus.Tools["DeleteJob"].SharedProps.Visible = true;
                utm_Menus.Tools["ViewHistory"].SharedProps.Visible = true;

                // Stop appears only while the job is Running; every other status offers Start.
                if (jvc.GetStatus() == JobStatus.Running)
                {
                    utm_Menus.Tools["cmStop"].SharedProps.Visible = true;
                }
                else
                {
                    utm_Menus.Tools["cmStart"].SharedProps.Visible = true;
                }

            }
            else if (nodeType == "Server")
            {
                JobServerViewConfiguration jsvc = (JobServerViewConfiguration)wi;
                utm_Menus.Tools["ChangeLogin"].SharedProps.Visible = true;
                utm_Menus.Tools["Unregister"].SharedProps.Visible = true;

                // An unknown service status shows only Change Login and Unregister. Otherwise Add
                // Job is shown, plus Start Agent when stopped or Stop Agent in any other known
                // state.
                if (jsvc.GetStatus() != JobStatus.ServiceUnknown)
                {
                    utm_Menus.Tools["cmAddJob"].SharedProps.Visible = true;
                    utm_Menus.Tools["cmAddJob"].SharedProps.Enabled = true;

                    if (jsvc.GetStatus() == JobStatus.ServiceStopped)
                    {
                        utm_Menus.Tools["Start Agent"].SharedProps.Visible = true;
                    }
                    else
                    {
                        utm_Menus.Tools["Stop Agent"].SharedProps.Visible = true;
                    }
                }
            }
            else
            {
                // A tagged node that is neither Job nor Server gets no menu.
                e.Cancel = true;
            }
        }

        void EditJob(JobViewConfiguration jvc)
        {
            jvc.Edit();
        }

        void RenameJob(JobViewConfiguration jvc)
        {
            jvc.Rename();
        }

        /// <summary>
        /// Records the nav panel size for saving. The null check covers events fired during
        /// InitializeComponent, and sizes are kept only in Normal window state.
        /// </summary>
        private void pnNav_SizeChanged(object sender, EventArgs e)
        {
            if (m_context == null)
            {
                return;
            }

            if (WindowState == FormWindowState.Normal)
            {
                m_context.m_settings.m_navPanelFormWidth = pnNav.Size.Width;
                m_context.m_settings.m_navPanelFormHeigth = pnNav.Size.Height;
            }
        }

        /// <summary>
        /// Shutdown sequence: store window state (never Minimized) and, in Normal state, the
        /// position. Stop the manager behind a status window, copy the manager's live server list
        /// into settings, then save.
        /// </summary>
        private void SQLjmConsole_FormClosing(object sender, FormClosingEventArgs e)
        {
            SQLjmLog.Log.Info("Form Closing");

            if(this.WindowState != FormWindowState.Minimized)
            {
                m_context.m_settings.m_formState = this.WindowState;
            }

            if (this.WindowState == FormWindowState.Normal)
            {
                m_context.m_settings.m_mainFormUpperLeft = this.Location;
            }

            if(m_context.m_jam.IsRefreshing())
            {
                SQLjm.Misc_Dialogs.StatusForm.ShowStatusWindow();
            }

            StatusForm.SetStatusText("Shutting down...");

            SQLjmLog.Log.Info("Form Closing: shutting down jam");
            m_context.m_jam.Shutdown();

            StatusForm.CloseStatusWindow();

            // Servers registered or unregistered at runtime are saved, because the manager's list
            // replaces the one loaded at start-up.
            m_context.m_settings.m_serverConfigurations = m_context.m_jam.m_servers;

            SQLjmLog.Log.Info("Form Closing: saving settings");
            m_context.m_settings.Save();
        }

        void TimeUpdate()
        {
            m_context.m_jam.TimeUpdate(m_context.m_uci);
        }


        /// <summary>
        /// Fires every 15 seconds once Load enables it. Refreshes are skipped while the day view is
        /// dragging or before it exists.
        /// </summary>
        private void tmTreeRefresh_Tick(object sender, EventArgs e)
        {
            if(m_DayViewUC == null || m_DayViewUC.InDragDrop()) 
            {
                return;
            }

            HandleGreyItems();
        }

        /// <summary>
        /// Reacts to changes in the calendar's alternate date selection. It switches to All Jobs if
        /// any selected day is after today, then re-applies the tree selection and refreshes the
        /// tools.
        /// </summary>
        private void uciJobs_AfterAlternateSelectedDateRangeChange(object sender, EventArgs e)
        {
            // This event is handled so that we don't hamper regular operations
            // if a range is selected on the calendar at runtime
            //
            // This will cause Past days not to be process, but if you ask the calendar
            // for days in the past, you cannot retrieve them for the jobs.  less processing

            foreach (DateRange dr in this.uciJobs.AlternateSelectedDateRanges)
            {
                foreach (Day day in dr.Days)
                {
                    // Strictly later than today. Example: selecting tomorrow forces All Jobs,
                    // while selecting today or a past day does not.
                    if (day.Date > DateTime.Today)
                    {
                        // By design, using this foreach loop would be wasted effort.  
                        // If one day triggers us, the rule is to process it.
                        // and processing it will process all, so we can quit.
                        ((StateButtonTool)this.utm_Menus.Tools["All Jobs"]).Checked = true;
                        // Inside a ToolClick (Today, Day, Work week) the click this raises is skipped,
                        // so the filter is applied here.
                        if (!m_context.m_settings.m_vs.m_bShowAll) HandleFilters(true);
                        break;
                    }
                }
            }

            // The tree's node selection is re-applied, so the stored watch items match what the
            // tree shows.
            if (this.utJobs.SelectedNodes.Count > 0)
            {
                WatchItem wi = (WatchItem)this.utJobs.SelectedNodes[0].Tag;
                m_context.m_uci.SelectedAppointments.Clear();
                m_context.m_settings.m_vs.m_selectedWatchItems.Clear();
                if (wi != null)
                {
                    wi.Select(m_context.m_settings.m_vs);
                }

                HandleGreyItems();
            }
        }

        /// <summary>
        /// Runs on the UI thread through JobsRefreshCompleted. It reconciles this server's calendar
        /// appointments with its job views: stale ones are removed, new ones are added as clones,
        /// and matching ones are updated. The tree and conflicts are then refreshed.
        /// </summary>
        void SyncAppointments(JobServerViewConfiguration jsvc)
        {

            if (m_DayViewUC == null || m_DayViewUC.InDragDrop())
            {
                return;
            }

            // Sometimes, the unregister works so fast that it pulls in the sync from the end of the refresh cylcle
            // this will cause errant behavior including re-adding the server to the calendar and pulling in the jobs.
            DateTime lastUpdateTime = DateTime.MinValue;

            // A server with no entry uses DateTime.MinValue, so its first sync always passes the
            // 2-second check.
            if (m_lastForcedUpdate.ContainsKey(jsvc))
            {
                lastUpdateTime = m_lastForcedUpdate[jsvc];
            }

            TimeSpan sinceLastUpdate = DateTime.Now - lastUpdateTime;

            // Example: completions 1.5 seconds apart for the same server run the first sync and
            // skip the second; 3 seconds apart, both run.
            if (sinceLastUpdate.TotalSeconds < 2)
            {
                return;
            }

            // The time is stored before the work starts, so a callback arriving during this sync
            // is throttled as well.
            m_lastForcedUpdate[jsvc] = DateTime.Now;

            SQLjmLog.Log.Info("SyncAppointments. " + jsvc.m_Name);

            // ListDiffs matches by JobContext id through CompareAppointments and sorts entries
            // into to-remove, to-add and matching lists.
            ListDiffs ld = new ListDiffs(CompareAppointments);

            // Left side: calendar appointments whose job belongs to this server by name. Sub-day
            // events, variances and already-removed appointments are excluded.
            foreach (Appointment appt in m_context.m_uci.Appointments)
            {
                JobContext jContext = (JobContext)appt.Tag;

                // only consider the parent and not its occurances or its the parent of occurances
                if (jContext.m_jvc.m_parent.m_Name.CompareTo(jsvc.m_Name) == 0 && 
                    jContext.m_contextType != JobContextTypes.SubDayEvent &&
                    appt.IsVariance == false &&
                    appt.IsRemoved == false)
                {
                    // Every calendar appointment's Tag must be a JobContext for this loop's cast
                    // to succeed.
                    ld.AddToLeft(appt);
                }
            }

            // Right side: each job's scheduled, historic and all-day historic appointments plus
            // its currently running one.
            foreach (JobViewConfiguration jvc in jsvc.m_jobViews)
            {
                foreach (Appointment jobAppt in jvc.m_appts)
                {
                    ld.AddToRight(jobAppt);
                }

                foreach (Appointment histAppt in jvc.m_historicAppts)
                {
                    ld.AddToRight(histAppt);
                }

                foreach (Appointment histAppt in jvc.m_allDayHistoricAppts)
                {
                    ld.AddToRight(histAppt);
                }

                ld.AddToRight(jvc.m_currentlyRunningAppt);
            }

            // Left-only entries go to m_toRemove, right-only entries to m_toAdd, and pairs found
            // on both sides to m_matching.
            ld.MatchEmUp();

            System.Diagnostics.Trace.WriteLine("Sync Matchup results: to remove " + ld.m_toRemove.Count.ToString() + " to add: " + ld.m_toAdd.Count.ToString() + " matching:" + ld.m_matching.Count.ToString() + " Server: " + jsvc.m_Name);
            // Remove:
            foreach (Appointment appt in ld.m_toRemove)
            {
                // Skips appointments already flagged removed, so none is removed twice.
                if (appt.IsRemoved)
                {
                    continue;
                }

                // The context also removes the appointment from its day, so the day view stops
                // refreshing it.
                JobContext jc = (JobContext)appt.Tag;

                // Remove it from the proper day, so that the day view will not continue to refresh the removed appts
                jc.RemoveAppointment(m_context.m_uci, appt);

                // A recurring root leaves the collection outright; any other appointment is only
                // flagged IsRemoved.
                if(appt.IsRecurringAppointmentRoot == true)
                {
                    m_context.m_uci.Appointments.Remove(appt);
                }
                else
                {
                    appt.IsRemoved = true; // Will remove it form the main calendar
                }
                
            }

            // Add
            foreach (Appointment appt in ld.m_toAdd)
            {
                // The calendar receives the object returned by CloneAppointment, not the job
                // view's own appointment.
                Appointment clonedAppt = SQLJmSupport.CloneAppointment(appt);

                JobContext newJC = (JobContext)clonedAppt.Tag;

                m_context.m_uci.Appointments.Add(clonedAppt);

                // Visible only when the job is watched and passes the current filters. The &
                // evaluates both sides.
                clonedAppt.Visible = newJC.m_jvc.IsWatched() & newJC.ShouldShow(m_context.m_settings.m_vs);

                // For all-day appointments other than historical ones, each selected day is
                // checked for an all-day event with the same id; where one is found, the context
                // refreshes that day's display.
                if (m_context.m_uci.AlternateSelectedDateRanges.Count > 0)
                {
                    foreach (DateRange dr in m_context.m_uci.AlternateSelectedDateRanges)
                    {
                        // do not add to the day view unless its valid for the given day
                        foreach (Day day in dr.Days)
                        {
                            DateTime date = day.Date;

                            if (clonedAppt.AllDayEvent == true && newJC.m_contextType != JobContextTypes.AllDayHistoricalEvent)
                            {
                                // All day event - look at day view to see if screen updates.
                                // For some reason you can't check for existance since the appointment objects will change period by grabbing the all date events.
                                IList<Appointment> adList = SQLJmSupport.GetAllDayEvents(m_context.m_uci, date);

                                foreach (Appointment adAppt in adList)
                                {
                                    if (CompareAppointments(adAppt, clonedAppt))
                                    {
                                        // the appointment is actually there, update should happen
                                        newJC.HandleShowDay(m_context.m_dayView, m_context.m_uci, date, m_context.m_settings.m_vs);
                                        break;
                                    }
                                }
                            }
                        }
                    }

                }
            }

            // Unchanged:
            foreach (Appointment appt in ld.m_matching)
            {
                {
                    // Matching appointments are refreshed from their context's appointment, except
                    // historical ones, which are left as they are.
                    JobContext jc = (JobContext)appt.Tag;
                    // Don't bother copying if it is already there
                    if (jc.m_contextType != JobContextTypes.HistoricalEvent)
                    {
                        CopyAppointment(appt, jc.m_appt);
                    }

                    // Visibility is recomputed for every matching appointment, so filter or watch
                    // changes take effect even when nothing else changed.
                    appt.Visible = jc.m_jvc.IsWatched() & jc.ShouldShow(m_context.m_settings.m_vs);
                }
            }

            // Tree, status icons and time marker are refreshed after every sync that passes the
            // throttle.
            RefreshTree();

            UpdateTreeStatus();

            TimeUpdate();
            
            // Conflicts are recomputed only when appointments were added or removed.
            if (ld.m_toAdd.Count + ld.m_toRemove.Count > 0)
            {
                IndentifyConflicts();
            }

            SQLjmLog.Log.Info("Exiting SyncAppointments. " + jsvc.m_Name);
            SQLjmLog.Log.Info("Appointments count: " + this.uciJobs.Appointments.Count.ToString());

            return;
        }

        /// <summary>
        /// Called on a refresh thread. Invoke runs SyncAppointments on the UI thread and blocks
        /// until it returns, and any exception is logged rather than thrown back into the refresh
        /// thread.
        /// </summary>
        private void JobsRefreshCompleted(JobServerViewConfiguration jsvc)
        {
            JobsRefreshCompleted safe_SyncAppointments = new JobsRefreshCompleted(SyncAppointments);

            try
            {
                this.Invoke(safe_SyncAppointments, new Object[] { jsvc });
            }
            catch (Exception ex)
            {
                SQLjmLog.Log.Error("An exception happened in SyncAppointments" + ex);
            }
            
        }

        /// <summary>
        /// Selecting a calendar appointment clears the tree selection and sets the EnableJob button
        /// from the job's state. The flag makes the ToolClick raised by that change be ignored.
        /// </summary>
        private void AppointmentSelectedOnDayView(object sender, AppointmentSelectedEventArgs e)
        {
            this.m_bInToolClick = true;
            this.utJobs.SelectedNodes.Clear();

            JobViewConfiguration jvc = null;
            jvc = ((JobContext)e.m_selectedAppointment.Tag).m_jvc;

            if (jvc != null)
            {
                ((StateButtonTool)this.utm_Menus.Tools["EnableJob"]).Checked = jvc.m_isEnabled;
            }
            else
            {
                ((StateButtonTool)this.utm_Menus.Tools["EnableJob"]).Checked = false;
            }

            this.m_bInToolClick = false;
        }



        private void uciJobs_BeforeAppointmentAdded(object sender, CancelableAppointmentEventArgs e)
        {
        }

        /// <summary>
        /// Decides the drop effect over each tree node. None is the default. A node without a Tag
        /// or on the dragged job's own server also gives None; otherwise Shift gives Move and no
        /// Shift gives Copy.
        /// </summary>
        private void utJobs_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;

            // Ensure that the list item index is contained in the data. 
            if (e.Data.GetDataPresent(typeof(SQLJmDragDropData)))
            {
                // Perform drag-and-drop, depending upon the effect. 

                SQLJmDragDropData sddd = null;
                // The dragged appointment's JobContext identifies the source server.
                sddd = (SQLJmDragDropData)e.Data.GetData(typeof(SQLJmDragDropData));

                if (sender == utJobs)
                {
                    UltraTreeNode ultNode = utJobs.GetNodeFromPoint(utJobs.PointToClient(new Point(e.X, e.Y)));

                    if (ultNode == null)
                    {
                        return;
                    }

                    WatchItem wi = (WatchItem)ultNode.Tag;

                    if (wi == null)
                    {
                        // shouldn't happen
                        return;
                    }

                    // Only valid to drop onto server node or onto other job.
                    // The onto other job will eventualy drop onto the server node
                    JobServerViewConfiguration jsvcTarget = null;
                    if (wi.NodeType() == "Job")
                    {
                        jsvcTarget = ((JobViewConfiguration)wi).m_parent;
                    }
                    else
                    {
                        jsvcTarget = (JobServerViewConfiguration)wi;
                    }
                    JobContext jc = (JobContext)sddd.m_appt.Tag;

                    // Not valid to drop into the same server that this job originated from
                    if (jc.m_jvc.m_parent == jsvcTarget)
                    {
                        // Dropping onto the job's own server is refused for appointments.
                        e.Effect = DragDropEffects.None;
                        return;
                    }

                    // Move (for shift key press) or copy (normally).  Making sure we don't move from the same the job
                    if ((e.KeyState & 4) > 0)
                    {
                        // Move when Shift (KeyState bit 4) is held.
                        e.Effect = DragDropEffects.Move;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.Copy;
                    }

                }

            }

            if (e.Data.GetDataPresent(typeof(JobViewConfiguration)))
            {
                JobViewConfiguration dragJob = (JobViewConfiguration)(e.Data.GetData(typeof(JobViewConfiguration)));

                if (sender == utJobs)
                {
                    UltraTreeNode ultNode = utJobs.GetNodeFromPoint(utJobs.PointToClient(new Point(e.X, e.Y)));

                    if (ultNode == null)
                    {
                        return;
                    }

                    WatchItem wi = (WatchItem)ultNode.Tag;

                    if (wi == null)
                    {
                        // shouldn't happen
                        return;
                    }

                    // Only valid to drop onto server node or onto other job.
                    // The onto other job will eventualy drop onto the server node
                    JobServerViewConfiguration jsvcTarget = null;
                    if (wi.NodeType() == "Job")
                    {
                        jsvcTarget = ((JobViewConfiguration)wi).m_parent;
                    }
                    else
                    {
                        jsvcTarget = (JobServerViewConfiguration)wi;
                    }

                    // A tree job dragged onto its own server, or onto a sibling job, is refused
                    // the same way.
                    if (dragJob.m_parent == jsvcTarget)
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }

                    // Move (for shift key press) or copy (normally).  Making sure we don't move from the same the job
                    if ((e.KeyState & 4) > 0)
                    {
                        e.Effect = DragDropEffects.Move;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                }
            }
        }



        /// <summary>
        /// Starts a drag when the left button is held over a job node and exactly one watch item is
        /// selected. DoDragDrop carries the job's configuration object and returns only when the
        /// drag ends.
        /// </summary>
        private void utJobs_MouseMove(object sender, MouseEventArgs e)
        {
            // Get the node at the current mouse pointer location.
            UltraTreeNode ultNode = utJobs.GetNodeFromPoint(e.Location);

            if ((e.Button & MouseButtons.Left) == MouseButtons.Left && ultNode != null)
            {
                WatchItem wi = (WatchItem)ultNode.Tag;

                if (wi != null)
                {
                    if (wi.NodeType() == "Job")
                    {
                        if (m_context.m_settings.m_vs.m_selectedWatchItems.Count == 1)
                        {
                            JobViewConfiguration jvc = (JobViewConfiguration)wi;
                            DoDragDrop(jvc, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll);
                        }
                    }
                }

            }
        }

        private void utm_Menus_AfterToolCloseup(object sender, ToolDropdownEventArgs e)
        {
            // Records when a toolbar dropdown closed.
            m_toolCloseUpTime = DateTime.Now;
        }

        private void utJobs_KeyDown(object sender, KeyEventArgs e)
        {
            // F5 on the tree refreshes status icons and reconciles nodes with the server list.
            if (e.KeyCode == Keys.F5)
            {
                UpdateTreeStatus();
                RefreshTree();
                e.Handled = true;
            }
        }

        DateTime m_toolCloseUpTime;


        /// <summary>
        /// Double-clicking a job opens its editor. Level 0 is the root and level 1 a server, so
        /// only level 2 or deeper nodes respond.
        /// </summary>
        private void utJobs_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                UltraTreeNode ultNode = utJobs.GetNodeFromPoint(e.Location);
                
                if(ultNode == null)
                {
                    return;
                }

                WatchItem wi = (WatchItem)ultNode.Tag;

                if (wi == null)
                {
                    return;
                }
                else
                {
                    if (ultNode.Level < 2)
                    {
                       // no double click for registered servers
                       return;
                    }
                }

                
                {
                    JobViewConfiguration jvc = (JobViewConfiguration)wi;
                    
                    jvc.Edit();
                }
            }
        }

        /// <summary>
        /// Over a node's status image, shows a tooltip for the node's status. The DataKey (set by
        /// UpdateTreeStatus to the int status) indexes m_toolTips, and colours come from view
        /// settings. Over any other element the tooltip is hidden.
        /// </summary>
        private void utJobs_MouseEnterElement(object sender, UIElementEventArgs e)
        {
            if (e.Element.GetType() == typeof(Infragistics.Win.ImageUIElement))
            { 
                UltraTreeNode ultNode = (UltraTreeNode)e.Element.GetContext();

                int statusIndex = (int)ultNode.DataKey;

                // A status number beyond the tooltip list shows no tooltip, instead of throwing.
                if (statusIndex >= m_toolTips.Count)
                {
                    return;
                }

                string tipTxt = m_toolTips[statusIndex];

                UltraToolTipInfo tipInfo = new UltraToolTipInfo(
                    tipTxt,
                    ToolTipImage.Custom,
                    "Details:",
                    DefaultableBoolean.True);

                Trace.WriteLine("Tooltip: " + tipTxt + "  " + statusIndex.ToString());
                tipInfo.Appearance.BackColor = m_context.m_settings.m_vs.m_toolTipBackground1;
                tipInfo.Appearance.BackColor2 = m_context.m_settings.m_vs.m_toolTipBackground2;
                tipInfo.Appearance.BackGradientStyle = m_context.m_settings.m_vs.m_toolTipGradientStyle;
                tipInfo.Appearance.ForeColor = m_context.m_settings.m_vs.m_toolTipForeground;

                // Each tooltip stays up for 15 seconds unless the mouse leaves the image first.
                uttmJobTree.AutoPopDelay = 15000;

                uttmJobTree.SetUltraToolTip(utJobs, tipInfo);
                
                // Re-enables the manager, which AfterToolDropdown switches off while a menu is
                // open.
                uttmJobTree.Enabled = true;

                uttmJobTree.ShowToolTip(utJobs);
            }
            else
            {
                uttmJobTree.HideToolTip();
            }
        }

        private void utJobs_MouseLeaveElement(object sender, UIElementEventArgs e)
        {
            // Leaving the status image hides the tooltip right away.
            if (e.Element.GetType() == typeof(Infragistics.Win.ImageUIElement))
            {
                uttmJobTree.HideToolTip();
            }
        }

        /// <summary>
        /// Switches the tree's tooltips off while a toolbar menu is open, so they do not pop up
        /// over it.
        /// </summary>
        private void utm_Menus_AfterToolDropdown(object sender, ToolDropdownEventArgs e)
        {
            uttmJobTree.Enabled = false;
        }

        /// <summary>
        /// One tree node paired with the watch item it already displays, as found by NodeMatchup.
        /// </summary>
        public class NodeWatchItemPair
        {
            public UltraTreeNode m_node;
            public WatchItem m_wi;

            public NodeWatchItemPair(UltraTreeNode node, WatchItem wi)
            {
                m_node = node;
                m_wi = wi;
            }
        }

        // Matches the nodes of one tree branch with the watch items that should be shown there
        public class NodeMatchup
        {
            /// <summary>
            /// Filled by MatchEmUp with nodes whose Tag is still among the watch items.
            /// </summary>
            public List<NodeWatchItemPair> m_matching = new List<NodeWatchItemPair>();
            /// <summary>
            /// Null until MatchEmUp runs, so LoadBranch must not be called before it.
            /// </summary>
            public List<WatchItem> m_toAdd = null;
            /// <summary>
            /// Nodes whose Tag is not among the watch items; LoadBranch removes them.
            /// </summary>
            public List<UltraTreeNode> m_toDelete = new List<UltraTreeNode>();

            List<UltraTreeNode> m_nodeList = new List<UltraTreeNode>();
            List<WatchItem> m_wiList = new List<WatchItem>();

            public void AddNode(UltraTreeNode node)
            {
                m_nodeList.Add(node);
            }

            public void AddWatchItem(WatchItem wi)
            {
                m_wiList.Add(wi);
            }

            /// <summary>
            /// Pairs each node with its Tag if that item is still listed, removing the item so it
            /// pairs only once. Any other node goes to m_toDelete, and the leftover items become
            /// m_toAdd. Example: nodes tagged A and B with items B and C give B matched, A's node
            /// deleted and C added.
            /// </summary>
            public void MatchEmUp()
            {
                foreach (UltraTreeNode node in m_nodeList)
                {
                    WatchItem wi = (WatchItem)node.Tag;

                    // Contains and Remove use the items' equality, and Remove drops only the first
                    // occurrence, so a second node tagged with the same item is deleted.
                    if (m_wiList.Contains(wi))
                    {
                        m_matching.Add(new NodeWatchItemPair(node, wi));
                        m_wiList.Remove(wi);
                    }
                    else
                    {
                        m_toDelete.Add(node);
                    }
                }

                // whatever is left has no node yet
                m_toAdd = m_wiList;
            }

            /// <summary>
            /// Applies the match to parent's children. Matched nodes get the current name and check
            /// state, stale nodes are removed, and new nodes are added, tagged and checked by watch
            /// state. New nodes go at the end of the branch.
            /// </summary>
            public bool LoadBranch(UltraTreeNode parent)
            {
                foreach (NodeWatchItemPair pair in m_matching)
                {
                    pair.m_node.Text = pair.m_wi.m_Name;

                    if (pair.m_wi.IsWatched())
                    {
                        pair.m_node.CheckedState = System.Windows.Forms.CheckState.Checked;
                    }
                    else
                    {
                        pair.m_node.CheckedState = System.Windows.Forms.CheckState.Unchecked;
                    }
                }

                foreach (UltraTreeNode node in m_toDelete)
                {
                    parent.Nodes.Remove(node);
                }

                foreach (WatchItem wi in m_toAdd)
                {
                    UltraTreeNode newNode = parent.Nodes.Add();
                    newNode.Text = wi.m_Name;
                    newNode.Tag = wi;

                    if (wi.IsWatched())
                    {
                        newNode.CheckedState = System.Windows.Forms.CheckState.Checked;
                    }
                    else
                    {
                        newNode.CheckedState = System.Windows.Forms.CheckState.Unchecked;
                    }
                }

                // True when membership changed; RefreshTree uses this to decide whether the
                // calendar needs rebuilding.
                return m_toAdd.Count > 0 || m_toDelete.Count > 0;
            }
        }
    }
}
