namespace TORTALIX.General
{
	/// <summary>
	/// Unit of a time period, shortest first.
	/// </summary>
	public enum TimePeriodType
	{
		Second,
		Minute,
		Hour,
		Day,
		Week,
		Month,
		Year,
	}
}
