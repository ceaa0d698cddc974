namespace SQLjm
{
	/// <summary>
	/// Status of a job or of a server's agent. Values 0 to 4 are the run_status codes of the
	/// job history, and every value is the index of its image and tooltip in the console's tree
	/// tables, so the order must not change.
	/// </summary>
	public enum JobStatus
	{
		Failed = 0,
		Success = 1,
		Wierdness = 2,	// history "retry"
		Cancelled = 3,
		Running = 4,
		Unknown = 5,
		Disabled = 6,
		ServiceFailed = 7,
		ServiceSuccess = 8,
		ServiceWierdness = 9,
		ServiceCancelled = 10,
		ServiceRunning = 11,
		ServiceUnknown = 12,
		ServiceDisabled = 13,
		ServiceStopped = 14
	}

	/// <summary>
	/// What kind of calendar entry a JobContext stands for.
	/// </summary>
	public enum JobContextTypes
	{
		HistoricalEvent,
		AllDayHistoricalEvent,
		RunningEvent,
		OneTimeEvent,
		RecurrentEvent,
		RecurrentEventWithSubDay,
		SubDayEvent,
		IdleEvent,
		AutoStartEvent,
		UnknownEvent
	}

	/// <summary>
	/// The day selector of a monthly relative schedule, as the agent stores it in
	/// FrequencyInterval.
	/// </summary>
	public enum SQLDMOMonthDay
	{
		Sunday = 1,
		Monday = 2,
		Tuesday = 3,
		Wednesday = 4,
		Thursday = 5,
		Friday = 6,
		Saturday = 7,
		Day = 8,
		WeekDays = 9,
		WeekendDays = 10
	}

	/// <summary>Raised by a server's refresh thread after a pass that changed something.</summary>
	public delegate void PassComplete(JobServerViewConfiguration jsvc);

	/// <summary>Raised by the JobAppointmentManager when a server's refresh pass completed.</summary>
	public delegate void JobsRefreshCompleted(JobServerViewConfiguration jsvc);
}
