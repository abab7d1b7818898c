/*
 * Keeps running statistics for a sync plan: item counts and byte sizes bucketed by whether the
 * item is a directory and by its planned SyncActionType, plus per-extension change counters used
 * to flag possible mass file changes. IncTotals and DecTotals add or remove one planned item from
 * its bucket, and the many read-only properties sum selected buckets into direction, move, delete
 * and size totals. Separately, CountExtScanned and CountExtOnPlan fill three extension
 * dictionaries, which ManyExtChanged compares against the SyncPair thresholds to build a warning
 * string for one side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TORTALIX.General;
using ValvaZo;

namespace LorneTor
{
    public class SyncPlanStats
    {
        /// <summary>
        /// Lowercased extension to count of files present on both sides while infection detection
        /// is on; it is the denominator side of the ratio checked in ManyExtChanged.
        /// </summary>
        private Dictionary<string, int> _ExtScannedAndOnBothSides = new Dictionary<string, int>();
        /// <summary>
        /// Extension counts of files whose left copy changed or is treated as changed; read only
        /// when ManyExtChanged is asked about the left side.
        /// </summary>
        private Dictionary<string, int> _ExtOnPlanChangedLeftSide = new Dictionary<string, int>();
        private Dictionary<string, int> _ExtOnPlanChangedRightSide = new Dictionary<string, int>();
        /// <summary>
        /// One bucket is allocated per enum name for both directories and files, so an action's
        /// integer value is used directly as the array index; this relies on every SyncActionType
        /// value lying below the name count.
        /// </summary>
        public SyncPlanStats()
        {
            int SyncActionTypes = Enum.GetNames(typeof(SyncActionType)).Length;
            _DirTotals = new SyncPlanStatsTotal[SyncActionTypes];
            _FileTotals = new SyncPlanStatsTotal[SyncActionTypes];
            for (int i = 0; i < SyncActionTypes; i++)
            {
                _DirTotals[i] = new SyncPlanStatsTotal();
                _FileTotals[i] = new SyncPlanStatsTotal();
            }
        }
        /// <summary>
        /// The None action has no bucket to total into and throws rather than returning index 0's
        /// bucket.
        /// </summary>
        private SyncPlanStatsTotal GetTotal(bool Directory, SyncActionType Action)
        {
            if (Action == SyncActionType.None)
                throw new Exception("Cannot total for SyncActionType.None");
            if (Directory)
                return _DirTotals[(int)Action];
            else
                return _FileTotals[(int)Action];
        }
        /// <summary>
        /// A set Delete flag overrides whatever action the item carries, so deletions always land
        /// in the Delete bucket regardless of their recorded action.
        /// </summary>
        private SyncPlanStatsTotal GetTotal(bool Directory, SyncActionType Action, bool Delete)
        {
            if (Delete)
                Action = SyncActionType.Delete;
            return GetTotal(Directory, Action);
        }
        public void IncTotals(SyncTree File)
        {
            IncTotals(File, 1, File.Value.Item.LeftSize, File.Value.Item.RightSize, File.Value.PrimarySize);
        }
        /// <summary>
        /// Undoes an earlier IncTotals by applying the same values negated; it must run while the
        /// item's Directory, Action, Delete, side, OlderDate and SpecialAttention values still
        /// match what they were at increment time, or it subtracts from a different bucket or
        /// counter.
        /// </summary>
        public void DecTotals(SyncTree File)
        {
            IncTotals(File, -1, 0L - File.Value.Item.LeftSize, 0L - File.Value.Item.RightSize, 0L - File.Value.PrimarySize);
        }
        /// <summary>
        /// Exactly one of the three side counters moves per call, which keeps the bucket's derived
        /// Count equal to the number of items added.
        /// </summary>
        private void IncTotals(SyncTree File, int Count, long LeftSize, long RightSize, long PrimarySize)
        {
            SyncPlanStatsTotal Total = GetTotal(File.Value.Item.Directory, File.Value.Action, File.Value.Delete);
            // HasBoth is tested first, so an item present on both sides is never also counted as
            // left-only or right-only.
            if (File.Value.Item.HasBoth)
                Total.BothCount += Count;
            else if (File.Value.Item.HasLeft)
                Total.LeftOnlyCount += Count;
            else if (File.Value.Item.HasRight)
                Total.RightOnlyCount += Count;
            else
                throw new Exception("Item has neither side");
            Total.LeftSize += LeftSize;
            Total.RightSize += RightSize;
            Total.PrimarySize += PrimarySize;
            if (File.Value.OlderDate)
                Total.OlderDateCount += Count;
            if (File.Value.SpecialAttention)
                Total.SpecialAttentionCount += Count;
        }
        private SyncPlanStatsTotal[] _DirTotals;
        private SyncPlanStatsTotal[] _FileTotals;
        /// <summary>
        /// These checked counters are set from outside and are independent of the bucket totals, so
        /// ItemsChecked can differ from TotalItems.
        /// </summary>
        private int _FilesChecked;
        private int _DirsChecked;
        public int FilesChecked
        {
            get { return _FilesChecked; }
            set { _FilesChecked = value; }
        }
        public int DirsChecked
        {
            get { return _DirsChecked; }
            set { _DirsChecked = value; }
        }
        public int ItemsChecked
        {
            get { return FilesChecked + DirsChecked; }
        }
        /// <summary>
        /// Sums every file bucket, including Delete, Unknown and ModifiedOnBothSides, not only
        /// transfers.
        /// </summary>
        public int TotalFiles
        {
            get
            {
                int Count = 0;
                foreach (SyncPlanStatsTotal i in _FileTotals)
                    Count += i.Count;
                return Count;
            }
        }
        public int TotalDirs
        {
            get
            {
                int Count = 0;
                foreach (SyncPlanStatsTotal i in _DirTotals)
                    Count += i.Count;
                return Count;
            }
        }
        public int TotalItems
        {
            get { return TotalFiles + TotalDirs; }
        }
        public int TotalFilesLeftToRight
        {
            // Counts copies, timestamp-only updates and moves as left-to-right file work.
            get { return
                GetTotal(false, SyncActionType.CopyLeftToRight).Count +
                GetTotal(false, SyncActionType.StampLeftToRight).Count +
                GetTotal(false, SyncActionType.MoveLeftToRight).Count; }
        }
        public int TotalFilesRightToLeft
        {
            get { return
                GetTotal(false, SyncActionType.CopyRightToLeft).Count +
                GetTotal(false, SyncActionType.StampRightToLeft).Count +
                GetTotal(false, SyncActionType.MoveRightToLeft).Count; }
        }
        public int TotalFilesMoveLeftToRight
        {
            get { return GetTotal(false, SyncActionType.MoveLeftToRight).Count; }
        }
        public int TotalFilesMoveRightToLeft
        {
            get { return GetTotal(false, SyncActionType.MoveRightToLeft).Count; }
        }
        public long TotalFilesLeftToRightSize
        {
            get
            {
                // Uses the left size because the left copy is the source for these actions; for
                // example a 500-byte copy plus a 200-byte move gives 700.
                return
                    GetTotal(false, SyncActionType.CopyLeftToRight).LeftSize +
                    GetTotal(false, SyncActionType.StampLeftToRight).LeftSize +
                    GetTotal(false, SyncActionType.MoveLeftToRight).LeftSize;
            }
        }
        public long TotalFilesRightToLeftSize
        {
            get
            {
                return
                    GetTotal(false, SyncActionType.CopyRightToLeft).RightSize +
                    GetTotal(false, SyncActionType.StampRightToLeft).RightSize +
                    GetTotal(false, SyncActionType.MoveRightToLeft).RightSize;
            }
        }
        public int TotalDirsLeftToRight
        {
            // Unlike the file totals, directories have no stamp bucket included, only copy and
            // move.
            get { return
                GetTotal(true, SyncActionType.CopyLeftToRight).Count +
                GetTotal(true, SyncActionType.MoveLeftToRight).Count; }
        }
        public int TotalDirsRightToLeft
        {
            get { return
                GetTotal(true, SyncActionType.CopyRightToLeft).Count +
                GetTotal(true, SyncActionType.MoveRightToLeft).Count; }
        }
        public int TotalDirsMoveLeftToRight
        {
            get { return GetTotal(true, SyncActionType.MoveLeftToRight).Count; }
        }
        public int TotalDirsMoveRightToLeft
        {
            get { return GetTotal(true, SyncActionType.MoveRightToLeft).Count; }
        }
        public int TotalItemsLeftToRight
        {
            get { return TotalFilesLeftToRight + TotalDirsLeftToRight; }
        }
        public int TotalItemsRightToLeft
        {
            get { return TotalFilesRightToLeft + TotalDirsRightToLeft; }
        }
        public int TotalItemsMoveLeftToRight
        {
            get { return TotalFilesMoveLeftToRight + TotalDirsMoveLeftToRight; }
        }
        public int TotalItemsMoveRightToLeft
        {
            get { return TotalFilesMoveRightToLeft + TotalDirsMoveRightToLeft; }
        }
        public int TotalItemsToMove
        {
            get { return TotalItemsMoveLeftToRight + TotalItemsMoveRightToLeft; }
        }
        public int TotalFilesToDelete
        {
            get { return GetTotal(false, SyncActionType.Delete).Count; }
        }
        public long TotalFilesToDeleteSize
        {
            // PrimarySize is used here, not LeftSize or RightSize, since a deleted item's
            // meaningful size comes from its primary side value.
            get { return GetTotal(false, SyncActionType.Delete).PrimarySize; }
        }
        public int TotalDirsToDelete
        {
            get { return GetTotal(true, SyncActionType.Delete).Count; }
        }
        public int TotalItemsToTransfer
        {
            get { return TotalItemsLeftToRight + TotalItemsRightToLeft; }
        }
        public long TotalFilesToTransferSize
        {
            get { return TotalFilesLeftToRightSize + TotalFilesRightToLeftSize; }
        }
        public int TotalItemsToDelete
        {
            get { return TotalFilesToDelete + TotalDirsToDelete; }
        }
        public int TotalFilesModifiedOnBothSides
        {
            get { return GetTotal(false, SyncActionType.ModifiedOnBothSides).Count; }
        }
        public long TotalFilesModifiedOnBothSidesSize
        {
            get { return GetTotal(false, SyncActionType.ModifiedOnBothSides).PrimarySize; }
        }
        public int TotalFilesOlderDate
        {
            // Stamp buckets are left out, so only copied or moved files with an older date are
            // counted.
            get { return
                GetTotal(false, SyncActionType.CopyLeftToRight).OlderDateCount +
                GetTotal(false, SyncActionType.CopyRightToLeft).OlderDateCount +
                GetTotal(false, SyncActionType.MoveLeftToRight).OlderDateCount +
                GetTotal(false, SyncActionType.MoveRightToLeft).OlderDateCount; }
        }
        public int TotalItemsSpecialAttention
        {
            get
            {
                int Count = 0;
                foreach (SyncPlanStatsTotal i in _DirTotals)
                    Count += i.SpecialAttentionCount;
                foreach (SyncPlanStatsTotal i in _FileTotals)
                    Count += i.SpecialAttentionCount;
                return Count;
            }
        }
        public int TotalFilesUnknown
        {
            get { return GetTotal(false, SyncActionType.Unknown).Count; }
        }
        public long TotalFilesUnknownSize
        {
            get { return GetTotal(false, SyncActionType.Unknown).PrimarySize; }
        }
        public long TotalFilesSize
        {
            get
            {
                long Size = 0;
                foreach (SyncPlanStatsTotal i in _FileTotals)
                    Size += i.PrimarySize;
                return Size;
            }
        }
        public long SizeIncreaseLeft
        {
            // Net growth of the left side: bytes arriving minus bytes they replace, minus bytes
            // removed by left deletes. For example a right-to-left copy with right size 100 over
            // left size 40 adds 60, and a delete with left size 30 brings the result to 30.
            get
            {
                SyncPlanStatsTotal CopyRightToLeft = GetTotal(false, SyncActionType.CopyRightToLeft);
                SyncPlanStatsTotal MoveRightToLeft = GetTotal(false, SyncActionType.MoveRightToLeft);
                SyncPlanStatsTotal Delete = GetTotal(false, SyncActionType.Delete);
                return CopyRightToLeft.RightSize - CopyRightToLeft.LeftSize +
                    MoveRightToLeft.RightSize - MoveRightToLeft.LeftSize -
                    Delete.LeftSize;
            }
        }
        public long SizeIncreaseRight
        {
            get
            {
                SyncPlanStatsTotal CopyLeftToRight = GetTotal(false, SyncActionType.CopyLeftToRight);
                SyncPlanStatsTotal MoveLeftToRight = GetTotal(false, SyncActionType.MoveLeftToRight);
                SyncPlanStatsTotal Delete = GetTotal(false, SyncActionType.Delete);
                // Mirror of SizeIncreaseLeft for the right side; only file buckets are used, so
                // directory sizes never enter.
                return CopyLeftToRight.LeftSize - CopyLeftToRight.RightSize +
                    MoveLeftToRight.LeftSize - MoveLeftToRight.RightSize -
                    Delete.RightSize;
            }
        }
        private string[] _InfectionDetectionControlFileErrors;
        public string[] InfectionDetectionControlFileErrors
        {
            get { return _InfectionDetectionControlFileErrors; }
            set { _InfectionDetectionControlFileErrors = value; }
        }
        /// <summary>
        /// Only non-directory items present on both sides are counted, and only when the pair has
        /// infection detection enabled; these counts form the baseline each extension is compared
        /// against.
        /// </summary>
        public void CountExtScanned(DualDirectoryListItem Item, SyncPair SyncPair)
        {
            if (!SyncPair.DetectInfectedFiles)
                return;
            if (Item.Directory)
                return;
            if (Item.Side != Side.Both)
                return;
            CountExt(_ExtScannedAndOnBothSides, Item, SyncPair.PrimaryFileNameSide);
        }
        /// <summary>
        /// Without OldItem there is nothing to compare against, so the call counts nothing.
        /// </summary>
        public void CountExtOnPlan(DualDirectoryListItem Item, DualDirectoryListItem OldItem, SyncPair SyncPair, GenericFileSystem LeftFileSystem, GenericFileSystem RightFileSystem, bool Delete)
        {
            if (!SyncPair.DetectInfectedFiles)
                return;
            if (Item.Directory)
                return;
            if (OldItem == null)
                return;
            if (Item.Side == Side.Both)
            {
                // A side counts as changed when the old item had that side and the last-write-time
                // comparison, made with the arguments shown, is nonzero; both sides can be counted
                // for the same item.
                bool LeftOnPlanChanged = OldItem.HasLeft && Item.CompareLeftLastWriteTime(OldItem, true, 2, LeftFileSystem.DaysOldFileDateNoTime) != 0;
                bool RightOnPlanChanged = OldItem.HasRight && Item.CompareRightLastWriteTime(OldItem, true, 2, RightFileSystem.DaysOldFileDateNoTime) != 0;
                if (LeftOnPlanChanged)
                    CountExt(_ExtOnPlanChangedLeftSide, Item, SyncPair.PrimaryFileNameSide);
                if (RightOnPlanChanged)
                    CountExt(_ExtOnPlanChangedRightSide, Item, SyncPair.PrimaryFileNameSide);
            }
            else if (Delete)
                switch (Item.Side)
                {
                    case Side.Left:
                        // An item now only on the left whose old listing had a left copy is
                        // counted as a right-side change, and also added to the scanned baseline,
                        // because CountExtScanned skips items that are not on both sides.
                        if (OldItem.HasLeft)
                        {
                            CountExt(_ExtOnPlanChangedRightSide, Item, SyncPair.PrimaryFileNameSide);
                            CountExt(_ExtScannedAndOnBothSides, Item, SyncPair.PrimaryFileNameSide);
                        }
                        break;
                    case Side.Right:
                        // Symmetric case: now only on the right with an old right copy, counted as
                        // a left-side change and added to the baseline.
                        if (OldItem.HasRight)
                        {
                            CountExt(_ExtOnPlanChangedLeftSide, Item, SyncPair.PrimaryFileNameSide);
                            CountExt(_ExtScannedAndOnBothSides, Item, SyncPair.PrimaryFileNameSide);
                        }
                        break;
                }
        }
        private void CountExt(Dictionary<string, int> Dict, DualDirectoryListItem Item, Side PrimaryFileNameSide)
        {
            // The extension is lowercased and stripped of surrounding dots, so ".DOCX" and "docx"
            // share one key.
            string Ext = Item.GetExtension(PrimaryFileNameSide).ToLower().Trim(new char[] { '.' });
            // Files without an extension are not tracked at all.
            if (Ext == string.Empty)
                return;
            if (Dict.ContainsKey(Ext))
                Dict[Ext]++;
            else
                Dict.Add(Ext, 1);
        }
        /// <summary>
        /// Returns null when detection is off or no extension qualifies; otherwise one line naming
        /// the side's path and the flagged extensions.
        /// </summary>
        public string ManyExtChanged(SyncPair SyncPair, Side Side)
        {
            if (!SyncPair.DetectInfectedFiles)
                return null;
            StringBuilder ExtChanged = new StringBuilder();
            foreach (KeyValuePair<string, int> i in _ExtScannedAndOnBothSides)
            {
                // Extensions seen fewer times than the minimum count are skipped, so small samples
                // cannot trigger the warning.
                if (i.Value >= SyncPair.DetectInfectedFilesMinCount)
                {
                    int j;
                    switch (Side)
                    {
                        case Side.Left:
                            // TryGetValue leaves j at 0 when the extension never changed, and the
                            // j > 0 test below then skips it.
                            _ExtOnPlanChangedLeftSide.TryGetValue(i.Key, out j);
                            break;
                        case Side.Right:
                            _ExtOnPlanChangedRightSide.TryGetValue(i.Key, out j);
                            break;
                        default:
                            throw new Exception("Unknown side");
                    }
                    // The threshold test uses the percentage MathTools.PercentageOf computes from
                    // the baseline count and the changed count; each passing extension is appended
                    // followed by a separator.
                    if ((j > 0) && (MathTools.PercentageOf(i.Value, j) >= SyncPair.DetectInfectedFilesPercentChanged))
                    {
                        ExtChanged.Append(i.Key);
                        ExtChanged.Append(", ");
                    }
                }
            }
            if (ExtChanged.Length == 0)
                return null;
            // Removes the trailing ", " left after the last extension; the empty case has already
            // returned, so at least one entry and its separator are present.
            ExtChanged.Length -= 2;
            switch (Side)
            {
                case Side.Left:
                    // The prefix is inserted at position 0 after the list is built, which keeps
                    // the loop free of first-item handling.
                    ExtChanged.Insert(0, SyncPair.LeftSyncLocation.Path + " - changed/del > " + SyncPair.DetectInfectedFilesPercentChanged.ToString() + "% file extensions:  ");
                    break;
                case Side.Right:
                    ExtChanged.Insert(0, SyncPair.RightSyncLocation.Path + " - changed/del > " + SyncPair.DetectInfectedFilesPercentChanged.ToString() + "% file extensions:  ");
                    break;
                default:
                    throw new Exception("Unknown side");
            }
            return ExtChanged.ToString();
        }
    }
    /// <summary>
    /// One bucket of plan statistics; counts and sizes are plain mutable values adjusted in place
    /// by SyncPlanStats and can go down through DecTotals.
    /// </summary>
    public class SyncPlanStatsTotal
    {
        private int _BothCount;
        private int _LeftOnlyCount;
        private int _RightOnlyCount;
        private long _LeftSize;
        private long _RightSize;
        private long _PrimarySize;
        private int _OlderDateCount;
        private int _SpecialAttentionCount;
        public int BothCount
        {
            get { return _BothCount; }
            set { _BothCount = value; }
        }
        public int LeftOnlyCount
        {
            get { return _LeftOnlyCount; }
            set { _LeftOnlyCount = value; }
        }
        public int RightOnlyCount
        {
            get { return _RightOnlyCount; }
            set { _RightOnlyCount = value; }
        }
        /// <summary>
        /// Derived rather than stored, so it always equals the sum of the three side counters.
        /// </summary>
        public int Count
        {
            get { return BothCount + LeftOnlyCount + RightOnlyCount; }
        }
        public long LeftSize
        {
            get { return _LeftSize; }
            set { _LeftSize = value; }
        }
        public long RightSize
        {
            get { return _RightSize; }
            set { _RightSize = value; }
        }
        /// <summary>
        /// Holds the summed PrimarySize supplied by the caller; SyncPlanStats reads it for delete,
        /// unknown, both-sides-modified and overall file sizes.
        /// </summary>
        public long PrimarySize
        {
            get { return _PrimarySize; }
            set { _PrimarySize = value; }
        }
        public int OlderDateCount
        {
            get { return _OlderDateCount; }
            set { _OlderDateCount = value; }
        }
        public int SpecialAttentionCount
        {
            get { return _SpecialAttentionCount; }
            set { _SpecialAttentionCount = value; }
        }
    }
}
