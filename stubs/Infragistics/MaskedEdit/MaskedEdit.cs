// Stand-in for Infragistics.Win.UltraWinMaskedEdit: UltraMaskedEdit as a TextBox whose Value is a boxed int.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinMaskedEdit
{
    /// <summary>
    /// The number is kept only as text and parsed on each Value read; ValueChanged fires on every
    /// text change.
    /// </summary>
    public enum EditAsType { Integer, Double }

    public class UltraMaskedEdit : TextBox
    {
        public event EventHandler ValueChanged;

        public EditAsType EditAs { get; set; }
        /// <summary>
        /// These are only stored here; the real control applies InputMask, PromptChar and spin
        /// buttons.
        /// </summary>
        public string InputMask { get; set; }
        public object MinValue { get; set; }
        public object MaxValue { get; set; }
        public char PromptChar { get; set; }
        public SpinButtonDisplayStyle SpinButtonDisplayStyle { get; set; }

        // Every caller reads it with (int): the whole part of the text, kept within MinValue..MaxValue.
        public object Value
        {
            get
            {
                double d;
                int v = double.TryParse(Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)
                    ? (int)Math.Truncate(d) : (MinValue == null ? 0 : ToInt(MinValue));
                if (MinValue != null)
                    v = Math.Max(v, ToInt(MinValue));
                if (MaxValue != null)
                    v = Math.Min(v, ToInt(MaxValue));
                return v;
            }
            set { Text = Convert.ToString(value, CultureInfo.InvariantCulture); }
        }

        private static int ToInt(object o) { return Convert.ToInt32(o, CultureInfo.InvariantCulture); }

        // Numbers only, as the mask allows.
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            if (!char.IsControl(c) && !char.IsDigit(c) && c != '-' && !(EditAs == EditAsType.Double && c == '.'))
                e.Handled = true;
            base.OnKeyPress(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (ValueChanged != null)
                ValueChanged(this, e);
        }
    }
}
