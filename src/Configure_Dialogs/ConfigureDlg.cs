/*
 * Lets the user edit settings held in a shared context. The Load handler copies the auto-hide
 * threshold, tooltip colors, gradient style and server refresh rate from the context into the
 * controls, and the OK click handler writes every one of them back before closing with OK. Cancel
 * writes nothing, so the settings stay as they were.
 */
using System;
using System.Windows.Forms;
using Utility;

namespace SQLjm.Configure_Dialogs
{
    public partial class ConfigureDlg : Form
    {
        /// <summary>
        /// Owns the settings; read on Load and changed in place on OK.
        /// </summary>
        private SQLjmContext m_context;

        public ConfigureDlg(SQLjmContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        private void ConfigureDlg_Load(object sender, EventArgs e)
        {
            umeAutoHide.Value = m_context.m_settings.m_vs.m_hideRecurringFasterThanMin;
            ucpBackground1.Color = m_context.m_settings.m_vs.m_toolTipBackground1;
            ucpBackground2.Color = m_context.m_settings.m_vs.m_toolTipBackground2;
            ucpForeground.Color = m_context.m_settings.m_vs.m_toolTipForeground;

            // Fill gradient style combo box
            for (int style = 0; style <= (int)Infragistics.Win.GradientStyle.GlassRight50Bright; style++)
            {
                // Each item pairs a style's integer with its enum name, for every integer from 0
                // through GlassRight50Bright.
                comboGradient.Items.Add(new IntString(style, ((Infragistics.Win.GradientStyle)style).ToString()));
            }
            // Selects the item whose integer equals the stored style.
            WinFormFunctions.SelectIntString(comboGradient, (int)m_context.m_settings.m_vs.m_toolTipGradientStyle);

            uneRefreshRate.Value = m_context.m_settings.m_serverRefreshRate;
        }

        private void bnOK_Click(object sender, EventArgs e)
        {
            m_context.m_settings.m_vs.m_hideRecurringFasterThanMin = (int)umeAutoHide.Value;
            m_context.m_settings.m_vs.m_toolTipBackground1 = ucpBackground1.Color;
            m_context.m_settings.m_vs.m_toolTipBackground2 = ucpBackground2.Color;
            m_context.m_settings.m_vs.m_toolTipForeground = ucpForeground.Color;
            // Turns the selected item's integer back into the gradient style.
            m_context.m_settings.m_vs.m_toolTipGradientStyle = (Infragistics.Win.GradientStyle)WinFormFunctions.SelectedIntString(comboGradient).m_iValue;
            m_context.m_settings.m_serverRefreshRate = (int)uneRefreshRate.Value;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }
    }
}
