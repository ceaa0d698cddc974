using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Microsoft.Win32;
using Xunit;

namespace SQLjm.Tests
{
    /// <summary>
    /// The main window started as Program starts it, on saved settings that register the given
    /// servers; the test thread is its UI thread. Closing it saves the settings, so the saved
    /// value is put back afterwards.
    /// </summary>
    public sealed class ConsoleHarness : IDisposable
    {
        private const string VALUE = "Settings";
        private readonly byte[] m_savedBefore;
        private readonly HashSet<JobServerViewConfiguration> m_historyPassed = new HashSet<JobServerViewConfiguration>();
        public readonly SQLjmConsole Form;
        public readonly SQLjmContext Context;

        public ConsoleHarness(params SQLServerLogin[] servers)
        {
            m_savedBefore = Registry.GetValue(SQLjmConfiguration.USERREGKEY, VALUE, null) as byte[];
            SQLjmSettings s = new SQLjmSettings();
            s.m_serverRefreshRate = 3;
            UltraCalendarInfo uci = new UltraCalendarInfo();
            foreach (SQLServerLogin sl in servers)
            {
                s.RegisterServer(new JobServerViewConfiguration(sl, uci.Owners.Add(sl.m_serverName)));
            }
            s.Save();

            Form = new SQLjmConsole();
            Form.Show();
            Context = (SQLjmContext)typeof(SQLjmConsole).GetField("m_context", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
            // The history is flagged loaded before its runs are built; a pass that ends after it has them.
            Context.m_jam.m_refreshCompleted += delegate(JobServerViewConfiguration jsvc)
            {
                if (jsvc.IsHistoryLoaded())
                {
                    lock (m_historyPassed) m_historyPassed.Add(jsvc);
                }
            };
            WaitFor(() => Context.m_jam.m_servers.Count == servers.Length && Context.m_jam.m_servers.All(Synced), "the servers loading");
        }

        /// <summary>
        /// The server's jobs and history are loaded and shown: its jobs in the tree with their
        /// status, their schedules and past runs in the calendar.
        /// </summary>
        public bool Synced(JobServerViewConfiguration jsvc)
        {
            UltraTreeNode n = Node(jsvc);
            if (!jsvc.IsSyncComplete() || n == null || n.Nodes.Count != jsvc.m_jobViews.Count)
            {
                return false;
            }
            if (jsvc.GetStatus() == JobStatus.ServiceUnknown)
            {
                return true;
            }
            try
            {
                HashSet<ulong> shown = new HashSet<ulong>(Context.m_uci.Appointments.Cast<Appointment>()
                    .Where(a => !a.IsRemoved).Select(a => ((JobContext)a.Tag).m_jobContextID));
                lock (m_historyPassed)
                {
                    if (!m_historyPassed.Contains(jsvc)) return false;
                }
                return jsvc.m_jobViews.ToArray().All(j => Equals(Node(j).DataKey, (int)j.GetStatus())
                    && j.m_appts.Concat(j.m_historicAppts).Concat(j.m_allDayHistoricAppts).ToArray().All(a => shown.Contains(((JobContext)a.Tag).m_jobContextID)));
            }
            catch (InvalidOperationException)
            {
                // a list changed by the refresh thread
                return false;
            }
        }

        public UltraTree Tree { get { return Context.m_jobTree; } }
        public UltraToolbarsManager Tools { get { return Context.m_settings.m_ribbonBar; } }

        public JobServerViewConfiguration Server(string name)
        {
            return Context.m_jam.FindServerByName(name);
        }

        public UltraTreeNode Node(WatchItem wi)
        {
            foreach (UltraTreeNode s in Tree.Nodes[0].Nodes)
            {
                if (s.Tag == wi) return s;
                foreach (UltraTreeNode j in s.Nodes)
                {
                    if (j.Tag == wi) return j;
                }
            }
            return null;
        }

        /// <summary>Runs the message loop of the test thread for a while.</summary>
        public static void Pump(int ms)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Runs the message loop until the condition holds, at most 60 s.</summary>
        public static void WaitFor(Func<bool> done, string what, int seconds = 60)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(sw.ElapsedMilliseconds < seconds * 1000, what + " within " + seconds + " s");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Opens the tree's context menu with the pointer over the node, as a right click does.</summary>
        public ContextMenuStrip Menu(UltraTreeNode node)
        {
            Tree.ContextMenuStrip.Close();
            Pump(50);
            // the user opens the server's branch first
            node.EnsureVisible();
            Rectangle b = node.Bounds;
            Cursor.Position = Tree.PointToScreen(new Point(b.Left + 5, b.Top + b.Height / 2));
            Tree.ContextMenuStrip.Show(Cursor.Position);
            WaitFor(() => Tree.ContextMenuStrip.Visible, "the context menu opening", 5);
            return Tree.ContextMenuStrip;
        }

        /// <summary>The keys of the tools the open context menu shows.</summary>
        public string[] Shown()
        {
            return Tree.ContextMenuStrip.Items.Cast<ToolStripItem>().Where(i => i.Tag is ToolBase && i.Visible)
                .Select(i => ((ToolBase)i.Tag).Key).ToArray();
        }

        /// <summary>
        /// A user's click on the tool with this key: from the open context menu if it shows the
        /// tool, else from the window's menus and toolbars with the node selected in the tree.
        /// </summary>
        public void Click(string key, UltraTreeNode node = null, Action<Form> answer = null)
        {
            ToolStripItem item = null;
            if (Tree.ContextMenuStrip.Visible)
            {
                item = Tree.ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Tag is ToolBase && ((ToolBase)i.Tag).Key == key);
                Assert.True(item.Visible, key + " is not in the context menu");
            }
            else
            {
                Tree.SelectedNode = node;
                item = Items(Form).First(i => i.Tag is ToolBase && ((ToolBase)i.Tag).Key == key);
            }
            Answering(() => item.PerformClick(), answer);
            Tree.ContextMenuStrip.Close();
        }

        /// <summary>
        /// Runs the action; dialogs it opens are handed to answer (each modal form once) until it
        /// closes them; any still open after 20 s, or with no answer given, are cancelled.
        /// </summary>
        public void Answering(Action action, Action<Form> answer)
        {
            List<Form> seen = new List<Form>();
            Exception failure = null;
            Stopwatch sw = Stopwatch.StartNew();
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f == Form || !f.Visible || !f.Modal) continue;
                    if (sw.ElapsedMilliseconds > 20000 || answer == null)
                    {
                        f.DialogResult = DialogResult.Cancel;
                    }
                    else if (!seen.Contains(f))
                    {
                        seen.Add(f);
                        try
                        {
                            answer(f);
                        }
                        catch (Exception e)
                        {
                            // not the dialog expected: it is closed, and the test fails after the action
                            failure = failure ?? e;
                            f.DialogResult = DialogResult.Cancel;
                        }
                    }
                }
            };
            t.Start();
            try
            {
                action();
            }
            finally
            {
                t.Dispose();
            }
            if (failure != null)
            {
                throw new Exception("answering a dialog", failure);
            }
        }

        /// <summary>
        /// Raises the tree's drag handler (DragOver or DragDrop) for the data held over the node,
        /// with Shift or not, answering the dialogs it opens; returns the effect it chose.
        /// </summary>
        public DragDropEffects Drag(string handler, object data, UltraTreeNode node, bool shift, Action<Form> answer = null)
        {
            node.EnsureVisible();
            Rectangle b = node.Bounds;
            Point p = Tree.PointToScreen(new Point(b.Left + 5, b.Top + b.Height / 2));
            DragEventArgs e = new DragEventArgs(new DataObject(data), shift ? 4 : 0, p.X, p.Y, DragDropEffects.All, DragDropEffects.None);
            MethodInfo m = typeof(SQLjmConsole).GetMethod("utJobs_" + handler, BindingFlags.NonPublic | BindingFlags.Instance);
            Answering(() => m.Invoke(Form, new object[] { Tree, e }), answer);
            return e.Effect;
        }

        /// <summary>Answers a question box with Yes.</summary>
        public static void Yes(Form f)
        {
            f.DialogResult = DialogResult.Yes;
        }

        /// <summary>The control of a dialog with this name.</summary>
        public static T Find<T>(Form f, string name) where T : Control
        {
            return (T)f.Controls.Find(name, true).Single();
        }

        private static IEnumerable<ToolStripItem> Items(Control c)
        {
            ToolStrip ts = c as ToolStrip;
            if (ts != null)
            {
                foreach (ToolStripItem i in ts.Items)
                {
                    foreach (ToolStripItem d in Flatten(i)) yield return d;
                }
            }
            foreach (Control child in c.Controls)
            {
                foreach (ToolStripItem i in Items(child)) yield return i;
            }
        }

        private static IEnumerable<ToolStripItem> Flatten(ToolStripItem i)
        {
            yield return i;
            ToolStripDropDownItem dd = i as ToolStripDropDownItem;
            if (dd != null)
            {
                foreach (ToolStripItem c in dd.DropDownItems)
                {
                    foreach (ToolStripItem d in Flatten(c)) yield return d;
                }
            }
        }

        public void Dispose()
        {
            try
            {
                Form.Close();
                Form.Dispose();
                Pump(100);
            }
            finally
            {
                if (m_savedBefore != null)
                {
                    Registry.SetValue(SQLjmConfiguration.USERREGKEY, VALUE, m_savedBefore, RegistryValueKind.Binary);
                }
                else
                {
                    using (RegistryKey k = Registry.CurrentUser.OpenSubKey(SQLjmConfiguration.USERREGKEYNOROOT, true))
                    {
                        if (k != null) k.DeleteValue(VALUE, false);
                    }
                }
            }
        }
    }
}
