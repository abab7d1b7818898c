/*
 * Applies one PurgeOptions profile to a single archive file. An optional pass deletes revisions by
 * age, and then an optional thinning pass runs; both go through RevisionArchive.Purge with the
 * profile's MinRevisions. The method returns the summed counts from those passes and reports how
 * many bytes the file shrank.
 */
using System;
using TORTALIX.General;

namespace TORTALIX.ArchiveCommon
{
    public static class PurgeArchive
    {
        public static int Purge(string ArchiveFileName, PurgeOptions PurgeOptions, out long DiskSpaceReclaimed)
        {
            int Result = 0;
            DiskSpaceReclaimed = 0;
            // A missing archive yields 0 and no reclaimed space, before any archive object is
            // created.
            FileInfoCache InitialInfo = FileTools.TryGetFileInfo(ArchiveFileName, true);
            if(InitialInfo == null) return Result;
            
            RevisionArchive Archive = new RevisionArchive(ArchiveFileName);
            if(PurgeOptions.DeleteOld) {
                Result += Archive.Purge(RevisionArchivePurgeOption.OldestDate, PurgeOptions.OldestDate, PurgeOptions.DeleteOldDesc, false, PurgeOptions.MinRevisions);
            }
            // The age pass can remove the file entirely. In that case the whole initial size
            // counts as reclaimed and thinning is skipped.
            if(!FileTools.FileExists(ArchiveFileName)) {
                // Archive got deleted
                DiskSpaceReclaimed = InitialInfo.Size;
                return Result;
            }
            if(PurgeOptions.ThinOut) {
                RevisionArchivePurgeOption Opt;
                switch(PurgeOptions.ThinOutType) {
                    case ThinOutType.Hour:
                        Opt = RevisionArchivePurgeOption.OneRevisionPerHour ;
                        break;
                    case ThinOutType.Day:
                        Opt = RevisionArchivePurgeOption.OneRevisionPerDay ;
                        break;
                    case ThinOutType.Week:
                        Opt = RevisionArchivePurgeOption.OneRevisionPerWeek ;
                        break;
                    case ThinOutType.Month:
                        Opt = RevisionArchivePurgeOption.OneRevisionPerMonth ;
                        break;
                    case ThinOutType.Year:
                        Opt = RevisionArchivePurgeOption.OneRevisionPerYear ;
                        break;
                    default:
                        throw new Exception("Invalid PurgeOptions.ThinOutType");
                }
                // The cutoff passed is today's date minus ThinOutDays, so the default 7 gives
                // midnight seven days ago.
                Result += Archive.Purge(Opt, DateTime.Today.AddDays(0-PurgeOptions.ThinOutDays), PurgeOptions.ThinOutDesc, false, PurgeOptions.MinRevisions);
            }
            // Reclaimed space is the size difference, or the full initial size if the file is gone
            // after thinning.
            FileInfoCache FinalInfo = FileTools.TryGetFileInfo(ArchiveFileName, true);
            if(FinalInfo == null) {
                DiskSpaceReclaimed = InitialInfo.Size;
            } else {
                DiskSpaceReclaimed = InitialInfo.Size - FinalInfo.Size;
            }
            return Result;
        }
        
        public static int Purge(string ArchiveFileName, PurgeOptions PurgeOptions)
        {
            long DiskSpaceReclaimed;
            return Purge(ArchiveFileName, PurgeOptions, out DiskSpaceReclaimed);
        }
    }
}
