// Stand-in for Infragistics.Win.Misc: UltraButton (a Button, so an IButtonControl), UltraLabel, UltraGroupBox.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraButton : Button
    {
        private Appearance m_appearance;

        // Shows the appearance's image, the rest is storage.
        public Appearance Appearance
        {
            get { return m_appearance; }
            set
            {
                m_appearance = value;
                Image = value == null ? null : value.Image as System.Drawing.Image;
            }
        }
        /// <summary>
        /// These are only stored, and the button draws as a plain Button whatever they hold.
        /// </summary>
        public UIElementButtonStyle ButtonStyle { get; set; }
        public bool ShowFocusRect { get; set; }
        public bool ShowOutline { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
    }

    public class UltraLabel : Label
    {
    }

    public class UltraGroupBox : GroupBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
