/*
 * Decides whether one compared item, a file or directory seen on the left and/or right file
 * system, needs synchronizing, and which action and delete flag apply. RequiresSync wraps
 * RequiresSyncInternal with an optional trace buffer. The internal method filters by checked
 * status and MatchesPatterns, then dispatches on the item's side to RequiresSyncBoth,
 * RequiresSyncLeftOnly or RequiresSyncRightOnly. It then rewrites copies into moves and applies
 * archive-bit and date-range filters. The side-specific methods funnel into DecideAction, which
 * turns a direction into an action, sets Delete and compares against the snapshot item OldFile to
 * spot changes and conflicts. The only shared state is the StringBuilder passed down the chain,
 * which is null when tracing is off and is tested before each append.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using TORTALIX.General;

namespace LorneTor
{
    /// <summary>
    /// Has no fields, so each decision depends only on the arguments and on what the item and file
    /// system objects report, and the methods need no particular call order.
    /// </summary>
    public static class SyncAction
    {
        /// <summary>
        /// Public entry point. Returns true when the item needs work, with Action and Delete
        /// carrying what to do. When the "SyncAction" trace is enabled, the inputs are recorded
        /// first and the inner method appends its reasoning to the same buffer. The result is then
        /// added and the whole text is written as a single entry.
        /// </summary>
        public static bool RequiresSync(
            SyncPair SyncPair, 
            SyncLogic SyncLogic,
            string DirPath,
            string LeftPath,
            string RightPath,
            TORTALIX.General.GenericFileSystem LeftFileSystem,
            TORTALIX.General.GenericFileSystem RightFileSystem, 
            List<DualDirectoryListItem> ParentDirs,
            DualDirectoryListItem File, 
            DualDirectoryListItem OldFile,
            bool OldFileSetBySyncAction,
            FileCheckedStatus CheckedStatus,
            out SyncActionType Action, 
            out bool Delete)
        {
            // Judging whether a file requires syncing is difficult to diagnose, therefore provide full log to trace
            // an error, output to separate trace file

            StringBuilder log = null;

            // Leaving log null when tracing is off is what tells each inner method to skip its
            // appends, so normal runs do no string building for the decision.
            if(Logging.WantTraceName("SyncAction"))
            {
                log = new StringBuilder();
                log.AppendLine("SyncAction.RequiresSync:");
                log.AppendLine("LeftFileName=" + File.LeftFileName);
                log.AppendLine("RightFileName=" + File.RightFileName);
                log.AppendLine("LeftPath=" + LeftPath);
                log.AppendLine("RightPath=" + RightPath);
                // Side info is only formatted when the item reports having that side, matching the
                // HasLeft and HasRight guards used throughout the decision code.
                if(File.HasLeft)
                    log.AppendLine("File.LeftInfo=" + File.LeftInfo.ToString());
                if (File.HasRight)
                    log.AppendLine("File.RightInfo=" + File.RightInfo.ToString());
                // OldFile is the item recorded in the snapshot; it is null when there is no
                // earlier record to compare with, which the null checks further down also allow
                // for.
                if (OldFile != null)
                {
                    if(OldFile.HasLeft)
                        log.AppendLine("OldFile.LeftInfo=" + OldFile.LeftInfo.ToString());
                    if(OldFile.HasRight)
                        log.AppendLine("OldFile.RightInfo=" + OldFile.RightInfo.ToString());
                }
                log.AppendLine("OldFileSetBySyncAction=" + OldFileSetBySyncAction.ToString());
                log.AppendLine("CheckedStatus=" + CheckedStatus.ToString());
            }

            // The out values pass straight through to the caller, and log may be null here.
            bool ret = RequiresSyncInternal(
                          SyncPair, 
                          SyncLogic,
                          DirPath,
                          LeftPath,
                          RightPath,
                          LeftFileSystem,
                          RightFileSystem, 
                          ParentDirs,
                          File, 
                          OldFile,
                          OldFileSetBySyncAction,
                          CheckedStatus, 
                          out Action, 
                          out Delete, 
                          log);

            if(log != null)
            {
                // The result line is added last, so the trace reads as inputs, then reasoning,
                // then outcome.
                log.AppendLine("RequiresSync Result=" + ret.ToString());

                Logging.WriteLine(log.ToString(), "SyncAction");
            }

            return ret;
        }

        /// <summary>
        /// Runs the decision pipeline in a fixed order: checked status, attribute and pattern
        /// filters, side-specific direction choice, copy-to-move rewrite, archive-bit filter, then
        /// date-range filter. The side-specific step sets the initial result, and each later filter
        /// can only turn a true result false. Log may be null and is passed on unchanged.
        /// </summary>
        public static bool RequiresSyncInternal(
            SyncPair SyncPair,
            SyncLogic SyncLogic,
            string DirPath,
            string LeftPath,
            string RightPath,
            TORTALIX.General.GenericFileSystem LeftFileSystem,
            TORTALIX.General.GenericFileSystem RightFileSystem,
            List<DualDirectoryListItem> ParentDirs,
            DualDirectoryListItem File,
            DualDirectoryListItem OldFile,
            bool OldFileSetBySyncAction,
            FileCheckedStatus CheckedStatus,
            out SyncActionType Action,
            out bool Delete,
            StringBuilder Log)
        {
            // The out parameters must be assigned before the early returns below, so a rejected
            // item reports Unknown and no delete.
            Action = SyncActionType.Unknown;
            Delete = false;

            // We want files and dirs to be checked if those dirs match the criteria

            // Special case:
            // If item is a directory and it is partially checked, we need to return value so that any files checked
            // within directory will be processed
            // I.E. "Include only items in following directories" is checked and item is within a parent directory of 
            // that item, but the item is not in the item list

            if (File.Directory)
            {
                // A directory passes when only partly checked, so processing continues into it and
                // any checked items inside are reached; files must be fully checked. For example,
                // a folder with one checked file among unchecked siblings reports CheckedPartially
                // and goes on to the pattern checks.
                if (CheckedStatus != FileCheckedStatus.Checked && CheckedStatus != FileCheckedStatus.CheckedPartially)
                {
                    if (Log != null)
                        Log.AppendLine("Is dir and CheckedStatus not checked or partial");

                    return false;
                }
            }
            else
            {
                if (CheckedStatus != FileCheckedStatus.Checked)
                {
                    if (Log != null)
                        Log.AppendLine("Is file and CheckedStatus not checked");

                    return false;
                }
            }

            // Check file patterns

            if(!MatchesPatterns(
                                SyncPair,
                                SyncLogic,
                                DirPath,
                                File,
                                Log))
            {
                return false;
            }

            // Check whether file exists on both sides

            bool ret = false;

            // Each branch sets Action and Delete through its out parameters and returns false when
            // it declines the item.
            switch (File.Side)
            {
                case Side.Both:

                    ret = RequiresSyncBoth(
                                SyncPair,
                                SyncLogic,
                                DirPath,
                                LeftPath,
                                RightPath,
                                LeftFileSystem,
                                RightFileSystem,
                                File,
                                OldFile,
                                OldFileSetBySyncAction,
                                out Action,
                                out Delete,
                                Log);
                    break;

                case Side.Left:

                    ret = RequiresSyncLeftOnly(
                                SyncPair,
                                SyncLogic,
                                DirPath,
                                LeftFileSystem,
                                RightFileSystem,
                                File,
                                OldFile,
                                out Action,
                                out Delete,
                                Log);
                    break;

                case Side.Right:

                    ret = RequiresSyncRightOnly(
                                SyncPair,
                                SyncLogic,
                                DirPath,
                                LeftFileSystem,
                                RightFileSystem,
                                File,
                                OldFile,
                                out Action,
                                out Delete,
                                Log);
                    break;

                default:

                    // Any Side value other than Both, Left or Right stops processing with an
                    // exception instead of being skipped.
                    throw new Exception("Invalid side");
            }

            // Move the file instead of copy it

            if(SyncLogic.MoveFiles)
            {
                // Only the two copy actions have move counterparts; Stamp, Unknown and
                // ModifiedOnBothSides stay as they are. The rewrite runs before the archive and
                // date checks, which is why those checks list the move actions too. It also runs
                // when ret is false, so a rejected item can still report a move action.
                switch(Action)
                {
                    case SyncActionType.CopyLeftToRight:

                        Action = SyncActionType.MoveLeftToRight;
                        break;

                    case SyncActionType.CopyRightToLeft:

                        Action = SyncActionType.MoveRightToLeft;
                        break;
                }
            }

            // MatchesPatterns already tested the item's own Archive attribute. This step tests the
            // source side of the chosen action and the parent folder entries on that side, so
            // nothing is taken from a folder whose archive bit is clear.
            if (ret && SyncLogic.OnlyItemsReadyForArchiving)
            {
                switch (Action)
                {
                    case SyncActionType.CopyLeftToRight:
                    case SyncActionType.StampLeftToRight:
                    case SyncActionType.MoveLeftToRight:

                        // The HasLeft guard means a left-to-right action is not rejected here when
                        // the item has no left info.
                        if (File.HasLeft && !File.LeftInfo.Archive)
                        {
                            if (Log != null)
                                Log.AppendLine("Only files ready for archiving and left side is not");

                            ret = false;
                        }

                        if (ret)
                        {
                            // Scans from the last parent entry down to index 1 and stops at the
                            // first folder without the archive bit. With three entries, indices 2
                            // and 1 are checked; with one entry or none the loop does nothing.
                            for (int index = ParentDirs.Count - 1; index > 0/*item at index 0 is the root folder level, it does not have an item*/; index--)
                            {
                                // Reads LeftInfo without a HasLeft test, so each parent entry from
                                // index 1 up must carry left info whenever a left-sourced action
                                // reaches this point.
                                if (!ParentDirs[index].LeftInfo.Archive)
                                {
                                    if (Log != null)
                                        Log.AppendLine("Only files ready for archiving and left side parent dir is not");

                                    ret = false;
                                    break;
                                }
                            }
                        }

                        break;

                    case SyncActionType.CopyRightToLeft:
                    case SyncActionType.StampRightToLeft:
                    case SyncActionType.MoveRightToLeft:

                        // Mirror of the left-side check, using the right info of the item and of
                        // the parent folder entries.
                        if (File.HasRight && !File.RightInfo.Archive)
                        {
                            if (Log != null)
                                Log.AppendLine("Only files ready for archiving and right side is not");

                            ret = false;
                        }

                        if (ret)
                        {
                            for (int index = ParentDirs.Count - 1; index > 0/*item at index 0 is the root folder level, it does not have an item*/; index--)
                            {
                                if (!ParentDirs[index].RightInfo.Archive)
                                {
                                    if (Log != null)
                                        Log.AppendLine("Only files ready for archiving and right side parent dir is not");

                                    ret = false;
                                    break;
                                }
                            }
                        }

                        break;
                }
            }

            // We want only files if there is a date range specified

            if (ret)
            {
                // Directories skip the date filter and keep their result; for a file, the last
                // write time of the action's source side must fall within the range.
                if(File.File)
                {
                    switch(Action)
                    {
                        case SyncActionType.CopyLeftToRight:
                        case SyncActionType.StampLeftToRight:
                        case SyncActionType.MoveLeftToRight:

                            // If the item has no left info, ret stays true and the date filter
                            // does not apply.
                            if (File.HasLeft)
                                ret = DateInRange(SyncLogic, File.LeftInfo.LastWriteTimeLocal);

                            break;

                        case SyncActionType.CopyRightToLeft:
                        case SyncActionType.StampRightToLeft:
                        case SyncActionType.MoveRightToLeft:

                            if (File.HasRight)
                                ret = DateInRange(SyncLogic, File.RightInfo.LastWriteTimeLocal);

                            break;

                        case SyncActionType.Unknown:
                        case SyncActionType.ModifiedOnBothSides:

                            // For undecided or conflicting items, either side being in range is
                            // enough. For example, a left write time inside the range and a right
                            // one outside give true.
                            ret = File.HasLeft && DateInRange(SyncLogic, File.LeftInfo.LastWriteTimeLocal)
                                ||File.HasRight && DateInRange(SyncLogic, File.RightInfo.LastWriteTimeLocal);

                            break;
                    }
                }

                // One message covers each date rejection, since inside this block only the date
                // branch can turn ret false.
                if (!ret)
                {
                    if (Log != null)
                        Log.AppendLine("File last write time was not in specified date range");
                }
            }

            return ret;
        }

        /// <summary>
        /// Each enabled bound must hold and disabled bounds are ignored, so with all three off any
        /// date passes. The relative bound reaches back from the current local time by DateRangeNo
        /// periods of DateRangeType, negated so that AddTimePeriod moves into the past. This
        /// matches the local write times passed in. Start and end are inclusive: a date exactly
        /// equal to either bound passes, because only strictly earlier or later dates are rejected.
        /// </summary>
        private static bool DateInRange(SyncLogic SyncLogic, DateTime ModifiedDate)
        {
            if (SyncLogic.DateRangeRelative && ModifiedDate < DateTools.AddTimePeriod(DateTime.Now, SyncLogic.DateRangeType, 0 - SyncLogic.DateRangeNo))
                return false;

            if (SyncLogic.DateRangeStart && ModifiedDate < SyncLogic.DateRangeStartDate)
                return false;

            if (SyncLogic.DateRangeEnd && ModifiedDate > SyncLogic.DateRangeEndDate)
                return false;

            return true;
        }

        /// <summary>
        /// Applies the hidden, system and archive attribute filters, then the include and exclude
        /// patterns, returning false at the first rejection. Patterns are matched against the
        /// directory path joined with the item's name on the pair's primary side. A name that
        /// differs between the two sides is therefore judged by that one side only.
        /// </summary>
        private static bool MatchesPatterns(
                                            SyncPair SyncPair,
                                            SyncLogic SyncLogic,
                                            string DirPath,
                                            DualDirectoryListItem File,
                                            StringBuilder Log)
        {
            // Hidden

            if (!SyncLogic.IncludeHiddenFiles && File.Hidden)
            {
                if (Log != null)
                    Log.AppendLine("Not including hidden files and file is hidden");

                return false;
            }

            // System

            if (!SyncLogic.IncludeSystemFiles && File.System)
            {
                if (Log != null)
                    Log.AppendLine("Not including system files and file is system");

                return false;
            }

            // Archive

            if(SyncLogic.OnlyItemsReadyForArchiving && !File.Archive)
            {
                if (Log != null)
                    Log.AppendLine("Only files ready for archiving and file is not");

                return false;
            }

            // Joining DirPath lets patterns test folder parts of the path as well as the name
            // itself.
            string FileName = FileTools.CombinePath(DirPath, File.GetFileName(SyncPair.PrimaryFileNameSide));

            string[] IncludePatterns;
            string[] ExcludePatterns;

            // Folders and files have separate pattern lists, so a file pattern never filters a
            // folder and a folder pattern never filters a file.
            if (File.Directory)
            {
                IncludePatterns = SyncLogic.FolderIncludePatterns;
                ExcludePatterns = SyncLogic.FolderExcludePatterns;
            }
            else
            {
                IncludePatterns = SyncLogic.FileIncludePatterns;
                ExcludePatterns = SyncLogic.FileExcludePatterns;
            }

            try
            {
                bool Match = false;

                // An empty include list accepts everything; otherwise the first matching include
                // pattern accepts the item and the scan stops.
                if (IncludePatterns.Length == 0)
                    Match = true;
                else
                {
                    foreach (string Pattern in IncludePatterns)
                    {
                        if (FileTools.PathPatternMatch(Pattern, FileName, true, File.Directory))
                        {
                            if (Log != null)
                                Log.AppendLine("Matched include pattern: " + Pattern);

                            Match = true;
                            break;
                        }
                    }
                }

                if (!Match)
                {
                    if (Log != null)
                        Log.AppendLine("No match to include patterns: " + string.Join(", ", IncludePatterns));

                    return false;
                }

                // Exclude patterns are tested only after an include matched, and any single match
                // rejects the item. Here the last argument to PathPatternMatch is false for files
                // and folders alike, while the include test passes File.Directory.
                foreach (string Pattern in ExcludePatterns)
                {
                    if (FileTools.PathPatternMatch(Pattern, FileName, true, false))
                    {
                        if (Log != null)
                            Log.AppendLine("Matched exclude pattern: " + Pattern);

                        return false;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                // Rethrows with the path and both pattern counts so a failing pattern can be
                // traced; the first exception is kept as the inner one.
                throw new Exception("SyncAction.MatchesPatterns failed:" + Environment.NewLine +
                                        "FileName=" + FileName + Environment.NewLine +
                                        "IncludePatterns.Length=" + IncludePatterns.Length.ToString() + Environment.NewLine +
                                        "ExcludePatterns.Length=" + ExcludePatterns.Length.ToString()
                                        , e);
            }
        }

        /// <summary>
        /// Handles an item present on both sides. A date rule yields ModDir from the last write
        /// time comparison, possibly overridden by snapshot changes, and a size rule yields
        /// SizeDir. The two are combined into CopyDir with And or Or logic. An optional content
        /// comparison can then confirm, supply or clear CopyDir, and DecideAction is called only
        /// when a direction remains.
        /// </summary>
        private static bool RequiresSyncBoth(
                    SyncPair SyncPair,
                    SyncLogic SyncLogic,
                    string DirPath,
                    string LeftPath,
                    string RightPath,
                    TORTALIX.General.GenericFileSystem LeftFileSystem,
                    TORTALIX.General.GenericFileSystem RightFileSystem,
                    DualDirectoryListItem File,
                    DualDirectoryListItem OldFile,
                    bool OldFileSetBySyncAction,
                    out SyncActionType Action,
                    out bool Delete,
                    StringBuilder Log)
        {
            if (Log != null)
                Log.AppendLine("RequiresSyncBoth");

            Action = SyncActionType.Unknown;
            Delete = false;

            // Only want files which exist on one side of the sync

            if (SyncLogic.ExistOnOneSide)
            {
                if (Log != null)
                    Log.AppendLine("Only want items on one side and item exists on both sides");

                // With the option to keep only items that exist on one side, an item found on both
                // sides is rejected.
                return false;
            }

            // If both sides both sides are directories so no further checking required

            if (File.Directory)
            {
                if (Log != null)
                    Log.AppendLine("Is a dir on both sides so no action needed");

                // Folders present on both sides need no copy of their own, so they are rejected
                // here.
                return false;
            }

            SyncDirectionType ModDir = SyncDirectionType.None;
            SyncDirectionType SizeDir = SyncDirectionType.None;
            SyncDirectionType CopyDir = SyncDirectionType.None;

            // -1 means a file system sets no such value. When both sides have one, the smaller
            // wins; otherwise whichever exists is used. For example, left 30 and right 10 give 10,
            // left -1 and right 10 give 10, and both -1 stay -1.
            int DaysOldFileDateNoTime = -1;
            if (LeftFileSystem.DaysOldFileDateNoTime > - 1 && RightFileSystem.DaysOldFileDateNoTime > - 1)
            {
                DaysOldFileDateNoTime = Math.Min(LeftFileSystem.DaysOldFileDateNoTime, RightFileSystem.DaysOldFileDateNoTime);
            }
            else if (LeftFileSystem.DaysOldFileDateNoTime > - 1)
            {
                DaysOldFileDateNoTime = LeftFileSystem.DaysOldFileDateNoTime;
            }
            else if (RightFileSystem.DaysOldFileDateNoTime > - 1)
            {
                DaysOldFileDateNoTime = RightFileSystem.DaysOldFileDateNoTime;
            }

            if (DaysOldFileDateNoTime > -1 && Log != null)
                Log.AppendLine("CombinedDaysOldFileDateNoTime=" + DaysOldFileDateNoTime.ToString());



            // A tolerant comparison using the hour and seconds allowances and the combined day
            // value. The switch below handles only -1, 0 and 1, with 1 meaning left is newer and
            // -1 meaning right is newer, and throws on any other value.
            int TimeCompare = File.CompareLastWriteTime(SyncLogic.AllowAnHourDifference,
                                                        SyncLogic.AllowSecondsDifference, 
                                                        DaysOldFileDateNoTime);

            if (Log != null)
                Log.AppendLine("TimeCompareResult=" + TimeCompareResultToString(TimeCompare));

            // The snapshot override needs the option, an earlier record, and that record being a
            // file on both sides. Each side is compared with its own earlier time using that
            // side's own day value rather than the combined one, so the override reflects which
            // side changed since the snapshot.
            if(SyncLogic.SnapshotDetectDateChange && OldFile != null && OldFile.HasBoth && OldFile.File)
            {
                bool LeftSideChanged = File.CompareLeftLastWriteTime(OldFile, 
                                                                     SyncLogic.AllowAnHourDifference,
                                                                     SyncLogic.AllowSecondsDifference, 
                                                                     LeftFileSystem.DaysOldFileDateNoTime) != 0;
                bool RightSideChanged = File.CompareRightLastWriteTime(OldFile, 
                                                                        SyncLogic.AllowAnHourDifference,
                                                                        SyncLogic.AllowSecondsDifference, 
                                                                        RightFileSystem.DaysOldFileDateNoTime) != 0;

                bool AnyFileSystemHasUnreliableTimestamps = LeftFileSystem.SetFileTimesIsUnreliable || RightFileSystem.SetFileTimesIsUnreliable;



                // If both sides changed, the plain comparison above stands and the later steps
                // decide.
                if (LeftSideChanged && RightSideChanged)
                {
                    if(Log != null)
                        Log.AppendLine("Last write time has changed on both sides since snapshot");
                }
                else if (!LeftSideChanged && !RightSideChanged)
                {
                    if (Log != null)
                        Log.AppendLine("Last write time has not changed on either side since snapshot");


                    // Equality is forced only when neither side changed, a file system cannot set
                    // times reliably, and the snapshot was recorded by a sync action.
                    if(AnyFileSystemHasUnreliableTimestamps == true && OldFileSetBySyncAction == true)
                    {
                        TimeCompare = 0;//to avoid endless syncing of same item, e.g. left side has different latest version (because it remains modified or because not set properly by sync action) , then each time we sync we override timestamp and ignore the change on left side as other side has changed

                        if (Log != null)
                            Log.AppendLine("Timestamps are unreliable and snapshot data was recorded by a sync action so set TimeCompareResult=" + TimeCompareResultToString(0));
                    }
                }
                else if (LeftSideChanged)
                {
                    // Only the left side changed, so left is treated as newer whatever the stored
                    // times say. For example, a left file whose new write time is still earlier
                    // than the right one's is copied left to right under a Newer rule.
                    TimeCompare = 1;

                    if (Log != null)
                        Log.AppendLine("Override time compare result because date since snapshot has changed on left TimeCompareResult=" + TimeCompareResultToString(1));
                }
                else if(RightSideChanged)
                {
                    // Mirror case: only the right side changed, so right counts as newer.
                    TimeCompare = -1;

                    if (Log != null)
                        Log.AppendLine("Override time compare result because date since snapshot has changed on right TimeCompareResult=" + TimeCompareResultToString(-1));
                }
            }

            switch (TimeCompare)
            {
                case 0:

                    // Ignore modification date

                    if(File.CompareLastWriteTime() == 0)
                    {
                        // Besides the tolerant result, the call without allowance arguments must
                        // also return 0 before the equal-date rule can apply. The rule applies
                        // only to one-way directions, so with direction Both it selects nothing.
                        if (SyncLogic.SyncDirection == SyncDirectionType.LeftToRight && SyncLogic.ModificationDateEqual)
                            ModDir = SyncDirectionType.LeftToRight;
                        else if (SyncLogic.SyncDirection == SyncDirectionType.RightToLeft && SyncLogic.ModificationDateEqual)
                            ModDir = SyncDirectionType.RightToLeft;
                    }

                    break;

                // The Newer rule is tried first, and its break skips the Older rule. With
                // direction Both and both rules on, a newer right file gives RightToLeft. With
                // only Older on, it gives LeftToRight, copying the older left file over the newer
                // right one.
                case -1:

                    // Right is newer

                    if (SyncLogic.SyncDirection == SyncDirectionType.RightToLeft || SyncLogic.SyncDirection == SyncDirectionType.Both)
                    {
                        if (SyncLogic.ModificationDateNewer)
                        {
                            ModDir = SyncDirectionType.RightToLeft;
                            break;
                        }
                    }

                    if (SyncLogic.SyncDirection == SyncDirectionType.LeftToRight || SyncLogic.SyncDirection == SyncDirectionType.Both)
                    {
                        if (SyncLogic.ModificationDateOlder)
                            ModDir = SyncDirectionType.LeftToRight;
                    }

                    break;

                // Mirror with left newer: the Newer rule gives LeftToRight and the Older rule
                // gives RightToLeft.
                case 1:

                    // Left is newer

                    if (SyncLogic.SyncDirection == SyncDirectionType.LeftToRight || SyncLogic.SyncDirection == SyncDirectionType.Both)
                    {
                        if (SyncLogic.ModificationDateNewer)
                        {
                            ModDir = SyncDirectionType.LeftToRight;
                            break;
                        }
                    }

                    if (SyncLogic.SyncDirection == SyncDirectionType.RightToLeft || SyncLogic.SyncDirection == SyncDirectionType.Both)
                    {
                        if (SyncLogic.ModificationDateOlder)
                            ModDir = SyncDirectionType.RightToLeft;
                    }

                    break;

                default:

                    // Only reached when the comparison returns a value other than -1, 0 or 1.
                    throw new Exception("Invalid compare");
            }

            if (Log != null)
                Log.AppendLine("ModDirection=" + ModDir.ToString());

            //Check file size

            bool IfSizeEqualUseDateCompare = false;

            // Size rules follow the same pattern as the date rules: the equal-size rule applies
            // only to one-way directions, and Larger is tried before Smaller.
            switch (File.CompareSize())
            {
                case 0:

                    // Same size

                    if (SyncLogic.SyncDirection == SyncDirectionType.LeftToRight && SyncLogic.SizeEqual)
                        SizeDir = SyncDirectionType.LeftToRight;
                    else if (SyncLogic.SyncDirection == SyncDirectionType.RightToLeft && SyncLogic.SizeEqual)
                        SizeDir = SyncDirectionType.RightToLeft;

                    break;

                case -1:

                    // Right is larger

                    if (SyncLogic.SyncDirection == SyncDirectionType.RightToLeft || SyncLogic.SyncDirection == SyncDirectionType.Both)
                    {
                        if (SyncLogic.SizeLarger)
                        {
                            SizeDir = SyncDirectionType.RightToLeft;
                            break;
                        }
                    }

                    if (SyncLogic.SyncDirection == SyncDirectionType.LeftToRight || SyncLogic.SyncDirection == SyncDirectionType.Both)
                    {
                        if (SyncLogic.SizeSmaller)
                        {
                            SizeDir = SyncDirectionType.LeftToRight;
                            break;
                        }
                    }

                    // Reached only when neither size rule picked a direction. If sizes differ
                    // while the times compare equal, after any snapshot override, this option asks
                    // for the size difference alone to count.
                    if (SyncLogic.SizeCheckIfDateEqual && TimeCompare == 0)
                        IfSizeEqualUseDateCompare = true;

                    break;

                case 1:

                    // Left is larger

                    if (SyncLogic.SyncDirection == SyncDirectionType.LeftToRight || SyncLogic.SyncDirection == SyncDirectionType.Both)
                    {
                        if (SyncLogic.SizeLarger)
                        {
                            SizeDir = SyncDirectionType.LeftToRight;
                            break;
                        }
                    }

                    if (SyncLogic.SyncDirection == SyncDirectionType.RightToLeft || SyncLogic.SyncDirection == SyncDirectionType.Both)
                    {
                        if (SyncLogic.SizeSmaller)
                        {
                            SizeDir = SyncDirectionType.RightToLeft;
                            break;
                        }
                    }

                    if (SyncLogic.SizeCheckIfDateEqual && TimeCompare == 0)
                        IfSizeEqualUseDateCompare = true;

                    break;

                default:

                    throw new Exception("Invalid compare");
            }

            // The flag takes effect only when neither file system says sizes may not match and no
            // transform can change content, since otherwise a size difference need not mean
            // different content. For example, equal times, sizes 100 and 120, the option on and
            // plain file systems give SizeDir Both. If that becomes CopyDir, DecideAction maps it
            // to Unknown.
            if (IfSizeEqualUseDateCompare)
            {
                if(!LeftFileSystem.FileSizeMayNotMatch(File.GetFileName(SyncPair.PrimaryFileNameSide))
                    && !RightFileSystem.FileSizeMayNotMatch(File.GetFileName(SyncPair.PrimaryFileNameSide))
                    && !(SyncPair.HaveTransforms && SyncPair.SyncTransforms.CanTransformFileContent))
                {
                    SizeDir = SyncDirectionType.Both;
                }
            }

            //Check comparison logic

            if (Log != null)
                Log.AppendLine("SizeDirection=" + SizeDir.ToString());

            // With And logic, a missing rule kind lets the other kind decide alone. With both
            // kinds present, both must pick a direction and ModDir's direction is used even if
            // SizeDir differs. For example, ModDir LeftToRight and SizeDir None give None. With Or
            // logic, ModDir wins whenever it is set and SizeDir is the fallback.
            if (SyncLogic.SyncLogicAnd)
            {
                // 'And' logic

                if (!SyncLogic.HaveModificationLogic)
                    CopyDir = SizeDir;
                else if (!SyncLogic.HaveSizeLogic)
                    CopyDir = ModDir;
                else if (ModDir != SyncDirectionType.None && SizeDir != SyncDirectionType.None)
                    CopyDir = ModDir;
            }
            else
            {
                // 'Or' logic

                if (ModDir != SyncDirectionType.None)
                    CopyDir = ModDir;
                else if (SizeDir != SyncDirectionType.None)
                    CopyDir = SizeDir;
            }

            if (Log != null)
                Log.AppendLine("CopyDirection=" + CopyDir.ToString());

            // Check file contents

            if (SyncLogic.SyncFileContent != SyncFileContentType.Any)
            {
                // Under And, the content test can only confirm or cancel a direction already
                // chosen. Under Or, it runs only when no direction was found, and it can supply
                // one.
                if ((SyncLogic.SyncLogicAnd && CopyDir != SyncDirectionType.None) || (SyncLogic.SyncLogicOr && CopyDir == SyncDirectionType.None))
                {
                    bool Different;

                    // When sizes are unreliable or content may be transformed, only a full
                    // comparison counts. Otherwise, a size difference marks the files as different
                    // without reading them, because the || stops evaluating early.
                    if(LeftFileSystem.FileSizeMayNotMatch(File.GetFileName(SyncPair.PrimaryFileNameSide))
                        || RightFileSystem.FileSizeMayNotMatch(File.GetFileName(SyncPair.PrimaryFileNameSide))
                        || (SyncPair.HaveTransforms && SyncPair.SyncTransforms.CanTransformFileContent))
                    {
                        Different = !ContentIsTheSame(SyncPair,
                                                 LeftFileSystem,
                                                 RightFileSystem,
                                                 FileTools.CombinePath(LeftPath, File.LeftFileName),
                                                 FileTools.CombinePath(RightPath, File.RightFileName));
                    }
                    else
                    {
                        Different = (File.CompareSize() != 0
                                        || !ContentIsTheSame(SyncPair,
                                                             LeftFileSystem,
                                                             RightFileSystem,
                                                             FileTools.CombinePath(LeftPath, File.LeftFileName),
                                                             FileTools.CombinePath(RightPath, File.RightFileName)));
                    }

                    if (Log != null)
                        Log.AppendLine("FilesDifferent=" + Different.ToString());

                    // Match if same and want same or if different and want different

                    if ((SyncLogic.SyncFileContent == SyncFileContentType.Same && !Different)
                        || (SyncLogic.SyncFileContent == SyncFileContentType.Different & Different))
                    {
                        // A match keeps an existing direction or, under Or, falls back to the
                        // configured SyncDirection. For example, Or logic, content rule Different,
                        // differing files, CopyDir None and direction LeftToRight give
                        // LeftToRight. A mismatch clears the direction under And; under Or it
                        // simply stays None.
                        if (CopyDir == SyncDirectionType.None)
                            CopyDir = SyncLogic.SyncDirection;
                    }
                    else if (SyncLogic.SyncLogicAnd)
                        CopyDir = SyncDirectionType.None;

                    if (Log != null)
                        Log.AppendLine("CopyDirection=" + CopyDir.ToString());
                }
            }

            // DecideAction runs only when a direction was chosen; otherwise Action stays Unknown
            // and Delete stays false, as set at the start of this method.
            return (CopyDir != SyncDirectionType.None) &&
                    DecideAction(
                                SyncPair,
                                SyncLogic,
                                DirPath,
                                LeftFileSystem,
                                RightFileSystem,
                                File, 
                                OldFile,
                                CopyDir,
                                out Action, 
                                out Delete, 
                                Log);                
        }

        /// <summary>
        /// Turns a comparison result into "=", "&lt;" or "&gt;" for the trace; only the sign of the
        /// value matters.
        /// </summary>
        private static string TimeCompareResultToString(int TimeCompareResult)
        {
            if (TimeCompareResult == 0)
                return "=";
            else if (TimeCompareResult < 0)
                return "<";
            else
                return ">";
        }

        /// <summary>
        /// Handles an item present only on the left. It proceeds when copying left to right is
        /// allowed, or when deletions are synchronized, since a one-way right-to-left sync may then
        /// delete the item. LeftToRight is passed as the direction in every case, and DecideAction
        /// sets Delete where the item should be removed instead.
        /// </summary>
        private static bool RequiresSyncLeftOnly(
                   SyncPair SyncPair,
                   SyncLogic SyncLogic,
                   string DirPath,
                   TORTALIX.General.GenericFileSystem LeftFileSystem,
                   TORTALIX.General.GenericFileSystem RightFileSystem,
                   DualDirectoryListItem File,
                   DualDirectoryListItem OldFile,
                   out SyncActionType Action,
                   out bool Delete,
                   StringBuilder Log)
        {
            if (Log != null)
                Log.AppendLine("RequiresSyncLeftOnly");

            Action = SyncActionType.Unknown;
            Delete = false;

            // Only want files which exist on both sides

            if (SyncLogic.ExistOnBothSides)
            {
                if (Log != null)
                    Log.AppendLine("Only syncing if exists on both sides");

                return false;
            }

            return (SyncLogic.SyncDirection == SyncDirectionType.LeftToRight ||
                     SyncLogic.SyncDirection == SyncDirectionType.Both ||
                     SyncLogic.SynchronizeDeletions) &&
                    DecideAction((SyncPair),
                                 SyncLogic,
                                 DirPath,
                                 LeftFileSystem,
                                 RightFileSystem,
                                File, 
                                OldFile,
                                SyncDirectionType.LeftToRight,
                                out Action,
                                out Delete,
                                Log);
        }

        /// <summary>
        /// Mirror for right-only items, passing RightToLeft as the direction.
        /// </summary>
        private static bool RequiresSyncRightOnly(
                    SyncPair SyncPair,
                    SyncLogic SyncLogic,
                    string DirPath,
                    TORTALIX.General.GenericFileSystem LeftFileSystem,
                    TORTALIX.General.GenericFileSystem RightFileSystem,
                    DualDirectoryListItem File,
                    DualDirectoryListItem OldFile,
                    out SyncActionType Action,
                    out bool Delete,
                    StringBuilder Log)
        {
            if (Log != null)
                Log.AppendLine("RequiresSyncRightOnly");

            Action = SyncActionType.Unknown;
            Delete = false;

            // Only want files which exist on both sides

            if (SyncLogic.ExistOnBothSides)
            {
                if (Log != null)
                    Log.AppendLine("Only syncing if exists on both sides");

                return false;
            }

            return (SyncLogic.SyncDirection == SyncDirectionType.RightToLeft ||
                     SyncLogic.SyncDirection == SyncDirectionType.Both ||
                     SyncLogic.SynchronizeDeletions) &&
                    DecideAction(SyncPair,
                                 SyncLogic,
                                 DirPath,
                                 LeftFileSystem,
                                 RightFileSystem,
                                 File, 
                                 OldFile,
                                 SyncDirectionType.RightToLeft,
                                 out Action,
                                 out Delete,
                                 Log);
        }

        /// <summary>
        /// Always returns true; the decision is carried in Action and Delete. It maps CopyDirection
        /// to a copy action, works out whether each side changed since the snapshot, and sets
        /// Delete for deletion sync. For two-way date or size rules, it turns a copy that would
        /// overwrite a changed side into a conflict, resolved by ModifiedBothSidesAction.
        /// </summary>
        private static bool DecideAction(
                   SyncPair SyncPair,
                   SyncLogic SyncLogic,
                   string DirPath,
                   TORTALIX.General.GenericFileSystem LeftFileSystem,
                   TORTALIX.General.GenericFileSystem RightFileSystem,
                   DualDirectoryListItem File,
                   DualDirectoryListItem OldFile,
                   SyncDirectionType CopyDirection,
                   out SyncActionType Action,
                   out bool Delete,
                   StringBuilder Log)
        {
            Action = SyncActionType.Unknown;
            Delete = false;

            if (Log != null)
                Log.AppendLine("Selected for sync DecideAction");

            // Action

            switch (CopyDirection)
            {
                // Both means no single direction was settled, so the action stays Unknown. None
                // reaches the default and throws; the callers above pass only directions other
                // than None.
                case SyncDirectionType.Both:
                    Action = SyncActionType.Unknown;
                    break;

                case SyncDirectionType.LeftToRight:
                    Action = SyncActionType.CopyLeftToRight;
                    break;

                case SyncDirectionType.RightToLeft:
                    Action = SyncActionType.CopyRightToLeft;
                    break;

                default:
                    throw new Exception("Invalid CopyDirection");
            }

            if (Log != null)
                Log.AppendLine("Action=" + Action.ToString());

            // Check whether hte file has changed on either side since the last snapshot

            bool LeftSideChangedSinceLastSync = false;
            bool RightSideChangedSinceLastSync = false;

            // Change is measured only against a snapshot record that is a file. Time is tested
            // when date rules exist or when there are no size rules at all, so time is the default
            // test; size is tested when size rules exist. A side missing from the snapshot counts
            // as unchanged.
            if (OldFile != null && OldFile.File)
            {
                // Check last write time

                if (OldFile.HasLeft)
                {
                    if (SyncLogic.HaveModificationLogic || !SyncLogic.HaveSizeLogic)
                    {
                        if (File.CompareLeftLastWriteTime(OldFile, 
                                                          SyncLogic.AllowAnHourDifference, 
                                                          SyncLogic.AllowSecondsDifference, 
                                                          LeftFileSystem.DaysOldFileDateNoTime) != 0)
                        {
                            LeftSideChangedSinceLastSync = true;
                        }
                    }

                    if (SyncLogic.HaveSizeLogic && File.CompareLeftSize(OldFile) != 0)
                        LeftSideChangedSinceLastSync = true;
                }

                if (OldFile.HasRight)
                {
                    if (SyncLogic.HaveModificationLogic || !SyncLogic.HaveSizeLogic)
                    {
                        if (File.CompareRightLastWriteTime(OldFile, 
                                                           SyncLogic.AllowAnHourDifference, 
                                                           SyncLogic.AllowSecondsDifference, 
                                                           RightFileSystem.DaysOldFileDateNoTime) != 0)
                        {
                            RightSideChangedSinceLastSync = true;
                        }
                    }

                    if (SyncLogic.HaveSizeLogic && File.CompareRightSize(OldFile) != 0)
                        RightSideChangedSinceLastSync = true;
                }
            }

            if (Log != null)
            {
                Log.AppendLine("LeftSideChangedSinceLastSync=" + LeftSideChangedSinceLastSync.ToString());
                Log.AppendLine("RightSideChangedSinceLastSync=" + RightSideChangedSinceLastSync.ToString());
            }

            // Specify that we want to delete a file instead of copying it

            if (SyncLogic.SynchronizeDeletions)
            {
                switch (SyncLogic.SyncDirection)
                {
                    case SyncDirectionType.LeftToRight:

                        if (File.Side == Side.Right)
                        {
                            Delete = true;

                            if (Log != null)
                                Log.AppendLine("Only on right so Delete=true");
                        }

                        break;

                    case SyncDirectionType.RightToLeft:

                        if (File.Side == Side.Left)
                        {
                            Delete = true;

                            if (Log != null)
                                Log.AppendLine("Only on left so Delete=true");
                        }

                        break;

                    case SyncDirectionType.Both:

                        // In two-way mode, a one-sided item is deleted only if the snapshot shows
                        // it once existed on the other side, meaning it was removed there. It is
                        // kept if it changed on its own side since the snapshot, unless the
                        // snapshot lacks that side or recorded a directory. Without a snapshot,
                        // nothing is deleted.
                        if (OldFile != null)
                        {
                            switch (File.Side)
                            {
                                case Side.Left:

                                    if (OldFile.HasRight)
                                    {
                                        if (!OldFile.HasLeft || OldFile.Directory || !LeftSideChangedSinceLastSync)
                                        {
                                            Delete = true;

                                            if (Log != null)
                                                Log.AppendLine("Only on left + Left side has no files info OR its a dir OR left side has not changed since last sync Delete=true");
                                        }
                                    }

                                    break;

                                case Side.Right:

                                    if (OldFile.HasLeft)
                                    {
                                        if (!OldFile.HasRight || OldFile.Directory || !RightSideChangedSinceLastSync)
                                        {
                                            Delete = true;

                                            if (Log != null)
                                                Log.AppendLine("Only on right + Right side has no files info OR its a dir OR right side has not changed since last sync Delete=true");
                                        }
                                    }

                                    break;
                            }
                        }

                        break;

                    default:
                        // Reached for any other direction, such as None, but only while deletion
                        // sync is on.
                        throw new Exception("Invalid SyncDirection");
                }
            }

            // Check whether both sides have been modified in comparison to snapshot and flag for either special action or no action

            if (SyncLogic.SyncDirection == SyncDirectionType.Both
                && File.Side == Side.Both
                && (SyncLogic.ModificationDateNewer
                    || SyncLogic.ModificationDateOlder
                    || SyncLogic.SizeLarger
                    || SyncLogic.SizeSmaller))

            {
                // Conflict detection needs a snapshot and is limited above to two-way sync, items
                // on both sides, and at least one date or size rule. This local CopyDir is a flag,
                // unrelated to the direction variable in RequiresSyncBoth.
                if (OldFile != null)
                {
                    bool CopyDir = false;

                    // Only copy actions are examined. A copy that would overwrite a side which
                    // itself changed since the snapshot is a conflict, for example a left-to-right
                    // copy where the right file's time or size differs from its snapshot.
                    switch (Action)
                    {
                        case SyncActionType.CopyLeftToRight:

                            if (OldFile.HasRight)
                            {
                                if (RightSideChangedSinceLastSync)
                                    CopyDir = true;
                            }

                            break;

                        case SyncActionType.CopyRightToLeft:

                            if (OldFile.HasLeft)
                            {
                                if (LeftSideChangedSinceLastSync)
                                    CopyDir = true;
                            }

                            break;
                    }

                    if (CopyDir)
                    {
                        Action = SyncActionType.ModifiedOnBothSides;

                        if (Log != null)
                            Log.AppendLine("Action=" + Action.ToString());

                        switch (SyncLogic.ModifiedBothSidesAction)
                        {
                            // Manual resolution leaves ModifiedOnBothSides as the reported action.
                            case ModifiedBothSidesActionType.Manual:

                                if (Log != null)
                                    Log.AppendLine("User must manually select");

                                break;

                            case ModifiedBothSidesActionType.Newest:

                                // Uses the comparison without allowance arguments; equal times
                                // fall to the else branch, so a tie copies left to right.
                                if (File.CompareLastWriteTime() < 0)
                                    Action = SyncActionType.CopyRightToLeft;
                                else
                                    Action = SyncActionType.CopyLeftToRight;

                                if (Log != null)
                                    Log.AppendLine("Take the newest Action=" + Action.ToString());

                                break;

                            case ModifiedBothSidesActionType.Oldest:

                                // Mirror of Newest; here a tie copies right to left.
                                if (File.CompareLastWriteTime() < 0)
                                    Action = SyncActionType.CopyLeftToRight;
                                else
                                    Action = SyncActionType.CopyRightToLeft;

                                if (Log != null)
                                    Log.AppendLine("Take the oldest Action=" + Action.ToString());

                                break;

                            case ModifiedBothSidesActionType.LeftToRight:

                                Action = SyncActionType.CopyLeftToRight;

                                if (Log != null)
                                    Log.AppendLine("Action=" + Action.ToString());

                                break;

                            case ModifiedBothSidesActionType.RightToLeft:

                                Action = SyncActionType.CopyRightToLeft;

                                if (Log != null)
                                    Log.AppendLine("Action=" + Action.ToString());

                                break;

                            default:
                                throw new Exception("Invalid ModifiedBothSidesAction");
                        }
                    }
                }
            }            

            // Returns true even when Action is Unknown or ModifiedOnBothSides, and
            // RequiresSyncInternal still applies its archive and date filters afterwards.
            return true;
        }

        /// <summary>
        /// A missing file on either side counts as different content. Any exception from the
        /// comparison is swallowed and also reported as different, so a read failure leans toward
        /// copying under a Different rule and toward rejection under a Same rule. The pair's
        /// transforms are passed along to the comparison.
        /// </summary>
        private static bool ContentIsTheSame(
                                SyncPair SyncPair,
                                TORTALIX.General.GenericFileSystem LeftFileSystem,
                                TORTALIX.General.GenericFileSystem RightFileSystem,
                                string LeftFileName,
                                string RightFileName)
        {
            if (!LeftFileSystem.FileExists(LeftFileName))
                return false;

            if (!RightFileSystem.FileExists(RightFileName))
                return false;

            try
            {
                return CompareTools.ContentIsTheSame(
                                                    LeftFileSystem,
                                                    RightFileSystem,
                                                    SyncPair.SyncTransforms,
                                                    LeftFileName,
                                                    RightFileName);
            }
            catch
            {
                return false;
            }
        }
    }
}
