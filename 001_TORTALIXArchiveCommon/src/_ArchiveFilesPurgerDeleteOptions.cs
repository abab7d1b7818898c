/*
 * Defines the unit enums for purge age cutoffs and for thinning intervals.
 */
using TORTALIX.General;


namespace TORTALIX.ArchiveCommon
{
    public enum DeleteOldType
    {
        Days,
        Weeks,
        Months,
        Years,
    }
    public enum ThinOutType
    {
        Hour,
        Day,
        Week,
        Month,
        Year
    }
}
