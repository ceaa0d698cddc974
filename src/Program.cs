/*
 * Runs the Windows Forms console behind a single-instance guard: a named mutex taken at startup
 * makes a second copy show a message and exit before any form is created.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace SQLjm
{
    static class Program
    {
        private static Mutex m_onlyOnce;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // make sure we only start up once
            Boolean isNew;
            // isNew is false when another process already holds this name; the static field keeps
            // the mutex referenced for as long as the form runs.
            m_onlyOnce = new Mutex(true,"SQLJMONLYONCE", out isNew);
            if (!isNew)
            {
                MessageBox.Show("Another instance of SQL job manager is already running.", "Melretro SQL job manager", MessageBoxButtons.OK);
                return;
            }


            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SQLjmConsole());

            m_onlyOnce.ReleaseMutex();

        }
    }
}
