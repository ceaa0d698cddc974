// Stand-in for Infragistics.Win (shared base types): Appearance, FontData and the enums the program names.
// Appearance is plain storage; the stand-in controls read it where the program relies on it.
using System;
using System.Drawing;

namespace Infragistics.Win
{
    public class Appearance
    {
        private Color m_backColor, m_backColor2, m_borderColor, m_foreColor;
        private GradientStyle m_backGradientStyle;
        private object m_image;
        private readonly FontData m_fontData = new FontData();

        // Raised on every change, so a control can show the new look (tree nodes, tooltips).
        internal event EventHandler Changed;

        private void OnChanged()
        {
            EventHandler h = Changed;
            if (h != null)
                h(this, EventArgs.Empty);
        }

        public Color BackColor { get { return m_backColor; } set { m_backColor = value; OnChanged(); } }
        public Color BackColor2 { get { return m_backColor2; } set { m_backColor2 = value; OnChanged(); } }
        public Color BorderColor { get { return m_borderColor; } set { m_borderColor = value; OnChanged(); } }
        public Color ForeColor { get { return m_foreColor; } set { m_foreColor = value; OnChanged(); } }
        public GradientStyle BackGradientStyle { get { return m_backGradientStyle; } set { m_backGradientStyle = value; OnChanged(); } }
        public GradientAlignment BackGradientAlignment { get; set; }
        // An Image, or an int index into the owning control's image list.
        public object Image { get { return m_image; } set { m_image = value; OnChanged(); } }
        public HAlign ImageHAlign { get; set; }
        public VAlign ImageVAlign { get; set; }
        public string TextHAlignAsString { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public short AlphaLevel { get; set; }
        public Alpha ForegroundAlpha { get; set; }
        public FontData FontData { get { return m_fontData; } }
    }

    public class FontData
    {
        public string BoldAsString { get; set; }
        public float SizeInPoints { get; set; }
    }

    public enum DefaultableBoolean { Default, True, False }

    public enum Alpha { Opaque }

    // The full list in its order: ConfigureDlg lists 0..34 by name and settings store the number.
    public enum GradientStyle
    {
        Default, None, Vertical, Horizontal, BackwardDiagonal, ForwardDiagonal, Elliptical, Rectangular, Circular,
        VerticalBump, HorizontalBump,
        GlassTop20, GlassTop37, GlassTop50, GlassTop20Bright, GlassTop37Bright, GlassTop50Bright,
        GlassBottom20, GlassBottom37, GlassBottom50, GlassBottom20Bright, GlassBottom37Bright, GlassBottom50Bright,
        GlassLeft20, GlassLeft37, GlassLeft50, GlassLeft20Bright, GlassLeft37Bright, GlassLeft50Bright,
        GlassRight20, GlassRight37, GlassRight50, GlassRight20Bright, GlassRight37Bright, GlassRight50Bright
    }

    public enum GradientAlignment { Element }
    public enum HAlign { Center }
    public enum VAlign { Middle }
    public enum TextTrimming { EllipsisCharacter }
    public enum UIElementBorderStyle { Solid, Dotted }
    public enum UIElementButtonStyle { Border3DSoft, VisualStudio2005ToolbarButton }
    public enum SpinButtonDisplayStyle { OnRight }
    public enum ButtonDisplayStyle { Never }
    public enum DropDownStyle { DropDown, DropDownList }
    public enum HeaderStyle { WindowsXPCommand, XPThemed }
    public enum ColorRenderMode { Color }
    public enum ToolTipImage { Custom }
}
