// Stand-in for Infragistics UltraWinSchedule UltraCalendarCombo (a DateTimePicker; its date buttons are
// kept only) and UltraCalendarLook (look settings, kept only).
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule.CalendarCombo;

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
    public class DateButton
    {
    }
}

namespace Infragistics.Win.UltraWinSchedule
{
    public class DateButtonsCollection
    {
        private readonly List<DateButton> m_list = new List<DateButton>();
        public void Add(DateButton button) { m_list.Add(button); }
    }

    public class UltraCalendarCombo : DateTimePicker, ISupportInitialize
    {
        public UltraCalendarCombo()
        {
            DateButtons = new DateButtonsCollection();
            Format = DateTimePickerFormat.Short;
        }
        /// <summary>
        /// AllowNull is only stored here, since a DateTimePicker always holds a date, whereas the
        /// library's combo can be left empty when AllowNull is set.
        /// </summary>
        public bool AllowNull { get; set; }
        public DateButtonsCollection DateButtons { get; private set; }
        public int NonAutoSizeHeight { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UltraCalendarLook : Component
    {
        public UltraCalendarLook(IContainer container) { container.Add(this); }
        public ViewStyle ViewStyle { get; set; }
    }
}
