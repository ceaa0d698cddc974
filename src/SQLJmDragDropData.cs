/*
 * Holds one scheduler Appointment, set through the constructor, in a public field.
 */
using Infragistics.Win.UltraWinSchedule;

namespace SQLjm
{
    class SQLJmDragDropData
    {
        public Appointment m_appt;

        public SQLJmDragDropData(Appointment appt)
        {
            this.m_appt = appt;
        }
    }
}
