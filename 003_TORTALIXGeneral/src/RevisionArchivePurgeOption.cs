/*
 * Purge rules for archived revisions: maximum items, oldest date, or one per period.
 */
namespace TORTALIX.General
{
	public enum RevisionArchivePurgeOption
	{
		MaxItems,
		OldestDate,
		OneRevisionPerHour,
		OneRevisionPerDay,
		OneRevisionPerWeek,
		OneRevisionPerMonth,
		OneRevisionPerYear,
	}
}
