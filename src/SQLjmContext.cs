using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinTree;

namespace SQLjm
{
	/// <summary>
	/// The objects of the running session that the main window hands to its managers and
	/// dialogs. The day view sets m_dayView when it is created.
	/// </summary>
	public class SQLjmContext
	{
		public UltraCalendarInfo m_uci;
		public SQLjmSettings m_settings;
		public SQLjmLicense m_license;
		public UltraTree m_jobTree;
		public JobAppointmentManager m_jam;
		public UltraDayView m_dayView;

		public SQLjmContext()
		{
		}
	}
}
