using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utility;

namespace SQLjm.Wizard_Pages
{
    /// <summary>
    /// Shown at the first start, when no server is registered: a welcome page, then the pages of
    /// the register server wizard. On Finish the servers are registered into the settings; the
    /// main window then gives them calendar owners and loads their jobs.
    /// </summary>
    public partial class QuickStartWizard : RegisterServerWizard
    {
        public QuickStartWizard(SQLjmContext context)
            : base(context)
        {
            InitializeComponent();
            m_pages.Insert(0, pnWelcome);
        }

        protected override bool OnFinish()
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                foreach (string serverName in m_serverName.Split(new char[] { ';' }))
                {
                    SQLServerLogin sl = MakeLogin(serverName);

                    // A server already registered under the name it resolves to is not added twice.
                    string realName = sl.GetRealName();
                    bool bKnown = false;
                    foreach (TwoStrings ts in m_context.m_settings.GetRegisteredServersPairList())
                    {
                        if (realName.Length > 0 && ts.m_str2 == realName)
                        {
                            bKnown = true;
                            break;
                        }
                    }

                    if (!bKnown)
                    {
                        m_context.m_settings.RegisterServer(new JobServerViewConfiguration(sl, null));
                    }
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            return true;
        }
    }
}
