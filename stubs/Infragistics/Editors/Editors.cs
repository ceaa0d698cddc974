// Stand-in for Infragistics.Win.UltraWinEditors: text, check, combo, numeric and colour editors on the
// System.Windows.Forms controls, with the Value types and ValueChanged the program relies on.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraTextEditor : TextBox, ISupportInitialize
    {
        public event EventHandler ValueChanged;

        /// <summary>
        /// Stored only: this stub draws the plain TextBox border whatever the value, unlike
        /// Infragistics, which draws the chosen border style.
        /// </summary>
        public new UIElementBorderStyle BorderStyle { get; set; }
        public ScrollBars Scrollbars { get { return ScrollBars; } set { ScrollBars = value; } }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class UltraCheckEditor : CheckBox
    {
    }

    public class UltraComboEditor : ComboBox, ISupportInitialize
    {
        private readonly ItemList m_items;
        private bool m_changingItems;

        // ValueChanged fires when an item becomes selected; not while the list is filled or
        // cleared, nor when the selection goes to none.
        public event EventHandler ValueChanged;

        public UltraComboEditor()
        {
            m_items = new ItemList(this);
            base.DropDownStyle = ComboBoxStyle.DropDown;
        }

        public new ValueListItemsCollection Items { get { return m_items; } }

        public new ValueListItem SelectedItem { get { return base.SelectedItem as ValueListItem; } }

        public new DropDownStyle DropDownStyle
        {
            get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? DropDownStyle.DropDownList : DropDownStyle.DropDown; }
            set { base.DropDownStyle = value == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!m_changingItems && SelectedIndex >= 0 && ValueChanged != null)
                ValueChanged(this, e);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        // Keeps the ComboBox's own list in step with the value list.
        private class ItemList : ValueListItemsCollection
        {
            private readonly UltraComboEditor m_owner;
            public ItemList(UltraComboEditor owner) { m_owner = owner; }

            private void Change(Action a)
            {
                m_owner.m_changingItems = true;
                try { a(); }
                finally { m_owner.m_changingItems = false; }
            }

            protected override void InsertItem(int index, ValueListItem item)
            {
                base.InsertItem(index, item);
                Change(() => ((ComboBox)m_owner).Items.Insert(index, item));
            }
            protected override void ClearItems()
            {
                base.ClearItems();
                Change(() => { ((ComboBox)m_owner).Items.Clear(); m_owner.Text = ""; });
            }
        }
    }

    public class UltraNumericEditor : TextBox, ISupportInitialize
    {
        /// <summary>
        /// MinValue is used only as the value for empty text, and PromptChar and
        /// SpinButtonDisplayStyle have no effect in this stub; the Infragistics editor enforces the
        /// minimum, shows the prompt character and draws spin buttons as set.
        /// </summary>
        public object MinValue { get; set; }
        public char PromptChar { get; set; }
        public ButtonDisplayStyle SpinButtonDisplayStyle { get; set; }
        public bool SpinWrap { get; set; }

        // A boxed int when the text is a whole number (MinValue or 0 when empty), else a double.
        public object Value
        {
            get
            {
                string t = Text.Trim();
                int i;
                double d;
                if (t.Length == 0)
                    return MinValue == null ? 0 : Convert.ToInt32(MinValue, CultureInfo.InvariantCulture);
                if (int.TryParse(t, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                    return i;
                if (double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    return d;
                return t;
            }
            set { Text = Convert.ToString(value, CultureInfo.InvariantCulture); }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    // A button that shows its colour and picks a new one with a ColorDialog.
    public class UltraColorPicker : Button, ISupportInitialize
    {
        private Color m_color;

        public Color Color
        {
            get { return m_color; }
            set
            {
                m_color = value;
                BackColor = value;
                ForeColor = value.GetBrightness() < 0.5f ? Color.White : Color.Black;
                Text = value.IsNamedColor ? value.Name : string.Format("{0}, {1}, {2}", value.R, value.G, value.B);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (ColorDialog dlg = new ColorDialog())
            {
                dlg.Color = m_color;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    Color = dlg.Color;
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
