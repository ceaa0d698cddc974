// Stand-in for Infragistics.Win.UltraWinToolTip: UltraToolTipManager on System.Windows.Forms.ToolTip, drawn with
// the tip's Appearance colours and gradient and its title; UltraToolTipInfo.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolTip
{
    public class UltraToolTipManager : Component
    {
        private readonly ToolTip m_tip = new ToolTip();
        private readonly Dictionary<Control, UltraToolTipInfo> m_infos = new Dictionary<Control, UltraToolTipInfo>();
        private UltraToolTipInfo m_shown;
        private Control m_shownOn;
        private bool m_enabled = true;

        public UltraToolTipManager(IContainer container)
        {
            container.Add(this);
            AutoPopDelay = 5000;
            m_tip.OwnerDraw = true;
            m_tip.Popup += Tip_Popup;
            m_tip.Draw += Tip_Draw;
        }

        public ContainerControl ContainingControl { get; set; }
        public int AutoPopDelay { get; set; }

        public bool Enabled
        {
            get { return m_enabled; }
            set
            {
                m_enabled = value;
                if (!value)
                    HideToolTip();
            }
        }

        public void SetUltraToolTip(Control control, UltraToolTipInfo info)
        {
            m_infos[control] = info;
        }

        // Shows the control's tip at once, below the pointer.
        public void ShowToolTip(Control control)
        {
            UltraToolTipInfo info;
            if (!m_enabled || !m_infos.TryGetValue(control, out info) || info == null || info.Enabled == DefaultableBoolean.False)
                return;
            HideToolTip();
            m_shown = info;
            m_shownOn = control;
            Point p = control.PointToClient(Cursor.Position);
            m_tip.Show(info.ToolTipText ?? "", control, p.X, p.Y + 20, AutoPopDelay);
        }

        public void HideToolTip()
        {
            if (m_shownOn != null && !m_shownOn.IsDisposed)
                m_tip.Hide(m_shownOn);
            m_shownOn = null;
        }

        private Font TitleFont { get { return new Font(SystemFonts.DefaultFont, FontStyle.Bold); } }

        private void Tip_Popup(object sender, PopupEventArgs e)
        {
            if (m_shown == null)
                return;
            using (Font title = TitleFont)
            {
                Size t = TextRenderer.MeasureText(m_shown.ToolTipTitle ?? "", title);
                Size b = TextRenderer.MeasureText(m_shown.ToolTipText ?? "", SystemFonts.DefaultFont);
                e.ToolTipSize = new Size(Math.Max(t.Width, b.Width) + 12, t.Height + b.Height + 14);
            }
        }

        private void Tip_Draw(object sender, DrawToolTipEventArgs e)
        {
            Appearance a = m_shown == null ? new Appearance() : m_shown.Appearance;
            Color back1 = a.BackColor.IsEmpty ? SystemColors.Info : a.BackColor;
            Color back2 = a.BackColor2.IsEmpty ? back1 : a.BackColor2;
            Color fore = a.ForeColor.IsEmpty ? SystemColors.InfoText : a.ForeColor;
            Rectangle r = e.Bounds;
            // Only the gradient's direction is kept: the glass and bump styles become a plain
            // two-colour vertical blend, and any other non-empty style becomes a horizontal one.
            // The library draws each style as its own effect.
            bool vertical = a.BackGradientStyle == GradientStyle.Vertical || a.BackGradientStyle == GradientStyle.VerticalBump
                || a.BackGradientStyle.ToString().StartsWith("GlassTop") || a.BackGradientStyle.ToString().StartsWith("GlassBottom");
            if (a.BackGradientStyle == GradientStyle.None || a.BackGradientStyle == GradientStyle.Default)
                back2 = back1;
            using (LinearGradientBrush brush = new LinearGradientBrush(r, back1, back2, vertical ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal))
                e.Graphics.FillRectangle(brush, r);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
            using (Font title = TitleFont)
            {
                string t = m_shown == null ? "" : m_shown.ToolTipTitle ?? "";
                int h = TextRenderer.MeasureText(t, title).Height;
                TextRenderer.DrawText(e.Graphics, t, title, new Point(r.X + 6, r.Y + 5), fore);
                TextRenderer.DrawText(e.Graphics, e.ToolTipText, SystemFonts.DefaultFont, new Point(r.X + 6, r.Y + 9 + h), fore);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_tip.Dispose();
            base.Dispose(disposing);
        }
    }

    public class UltraToolTipInfo
    {
        /// <summary>
        /// The toolTipImage argument is dropped, so no image is ever drawn in the tip, unlike the
        /// library, which shows it beside the text.
        /// </summary>
        public UltraToolTipInfo(string toolTipText, ToolTipImage toolTipImage, string toolTipTitle, DefaultableBoolean enabled)
        {
            ToolTipText = toolTipText;
            ToolTipTitle = toolTipTitle;
            Enabled = enabled;
            Appearance = new Appearance();
        }

        internal string ToolTipText { get; private set; }
        internal string ToolTipTitle { get; private set; }
        internal DefaultableBoolean Enabled { get; private set; }
        public Appearance Appearance { get; set; }
    }
}
