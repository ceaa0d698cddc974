// Stand-in for DevComponents.DotNetBar.PanelEx: a Panel that paints its Style (gradient between the two back
// colours, border, and its Text); the colour-scheme parts map to system colours.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class PanelEx : Panel
    {
        private readonly ItemStyle m_style = new ItemStyle();
        private readonly ItemStyle m_styleMouseDown = new ItemStyle();
        private readonly ItemStyle m_styleMouseOver = new ItemStyle();

        public PanelEx()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public Color CanvasColor { get; set; }
        /// <summary>
        /// ColorSchemeStyle is only stored in this stub, whereas in DotNetBar it picks the colour
        /// scheme that scheme-part colours are taken from.
        /// </summary>
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public ItemStyle Style { get { return m_style; } }
        public ItemStyle StyleMouseDown { get { return m_styleMouseDown; } }
        public ItemStyle StyleMouseOver { get { return m_styleMouseOver; } }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            Rectangle r = ClientRectangle;
            if (r.Width <= 0 || r.Height <= 0)
                return;
            Color c1 = m_style.BackColor1.Resolve(), c2 = m_style.BackColor2.Resolve();
            if (!c1.IsEmpty)
            {
                using (Brush b = c2.IsEmpty ? (Brush)new SolidBrush(c1) : new LinearGradientBrush(r, c1, c2, m_style.GradientAngle))
                    e.Graphics.FillRectangle(b, r);
            }
            Color border = m_style.BorderColor.Resolve();
            if (m_style.Border != eBorderType.None && !border.IsEmpty)
                using (Pen p = new Pen(border))
                {
                    e.Graphics.DrawRectangle(p, 0, 0, r.Width - 1, r.Height - 1);
                    if (m_style.Border == eBorderType.DoubleLine)
                        e.Graphics.DrawRectangle(p, 2, 2, r.Width - 5, r.Height - 5);
                }
            if (!string.IsNullOrEmpty(Text))
            {
                Color fore = m_style.ForeColor.Resolve();
                TextFormatFlags f = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis |
                    (m_style.Alignment == StringAlignment.Center ? TextFormatFlags.HorizontalCenter
                    : m_style.Alignment == StringAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left);
                TextRenderer.DrawText(e.Graphics, Text, Font, Rectangle.Inflate(r, -3, 0), fore.IsEmpty ? ForeColor : fore, f);
            }
        }
    }

    public class ItemStyle
    {
        private readonly ColorEx m_backColor1 = new ColorEx(), m_backColor2 = new ColorEx(), m_borderColor = new ColorEx(), m_foreColor = new ColorEx();

        public StringAlignment Alignment { get; set; }
        public ColorEx BackColor1 { get { return m_backColor1; } }
        public ColorEx BackColor2 { get { return m_backColor2; } }
        public ColorEx BorderColor { get { return m_borderColor; } }
        public ColorEx ForeColor { get { return m_foreColor; } }
        public eBorderType Border { get; set; }
        public int GradientAngle { get; set; }
    }

    public class ColorEx
    {
        public eColorSchemePart ColorSchemePart { get; set; }
        public Color Color { get; set; }

        /// <summary>
        /// Scheme parts resolve to fixed system colours in this stub, and any part not listed gives
        /// no colour; DotNetBar takes them from the panel's colour scheme instead.
        /// </summary>
        internal Color Resolve()
        {
            if (!Color.IsEmpty)
                return Color;
            switch (ColorSchemePart)
            {
                case eColorSchemePart.Panel:
                case eColorSchemePart.PanelBackground:
                case eColorSchemePart.BarBackground:
                    return SystemColors.Control;
                case eColorSchemePart.PanelBackground2:
                case eColorSchemePart.BarBackground2:
                    return SystemColors.ControlLight;
                case eColorSchemePart.PanelBorder:
                case eColorSchemePart.BarDockedBorder:
                    return SystemColors.ControlDark;
                case eColorSchemePart.PanelText:
                case eColorSchemePart.ItemText:
                case eColorSchemePart.BarDockedText:
                case eColorSchemePart.BarDockedCustomizeText:
                    return SystemColors.ControlText;
                default:
                    return Color.Empty;
            }
        }
    }

    public enum eColorSchemePart
    {
        None, Panel, PanelText, PanelBackground, PanelBackground2, PanelBorder, BarBackground, BarBackground2,
        BarDockedBorder, BarDockedText, BarDockedCustomizeText, ItemText
    }

    public enum eDotNetBarStyle { Office2000, Office2003 }

    public enum eBorderType { None, SingleLine, DoubleLine }
}
