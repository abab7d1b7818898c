/*
 * Time display formats: standard, hours-minutes, hours-minutes-seconds, or units.
 */
namespace TORTALIX.General
{
	public enum TimeFormat
	{
		Standard,
		HoursMinutes,
		HoursMinutesSeconds,
		Units,
	}
}
