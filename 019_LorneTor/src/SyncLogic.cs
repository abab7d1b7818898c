/*
 * Holds the options that decide which files a sync between a left and a right side selects and how
 * it acts on them, and keeps those options consistent as they change. Every setter returns early
 * when the value is unchanged; otherwise it stores the value and calls NotifyChanged, which passes
 * the change on to the owning SyncPair when one is attached. LogicType picks a preset that
 * SetOptionsUsingAutoLogic writes into many options, and changing SyncDirection or finishing a
 * load applies the preset again. ToString builds a readable summary, Clone copies the options, and
 * GenericSerialize and GenericDeSerialize write and read them as a SyncLogic section of name/value
 * items.
 */
using TORTALIX.General;
using System;
using System.Text;
using System.Xml.Serialization;

namespace LorneTor
{
    /// <summary>
    /// SyncPair is the one field that neither Clone nor GenericSerialize carries over, so copies
    /// and loaded instances start without an owner.
    /// </summary>
    public class SyncLogic : ICloneable, ISupportsObjectGenericSerializer
    {
        /// <summary>
        /// Defaults to both directions. The SyncDirection setter turns MoveFiles off whenever the
        /// direction becomes Both.
        /// </summary>
        private SyncDirectionType _SyncDirection = SyncDirectionType.Both;

        private bool _SnapshotDetectDateChange = true;

        /// <summary>
        /// A new instance selects on Newer only. The Mirror, Synchronize and FullCompare presets
        /// also turn Newer on, and for Mirror the Older flag depends on the direction.
        /// </summary>
        private bool _ModificationDateNewer = true;
        private bool _ModificationDateOlder;
        private bool _ModificationDateEqual;

        /// <summary>
        /// Size criteria all start off. SizeCheckIfDateEqual is the one option here that
        /// GenericSerialize does not write, so after a load it comes from the preset: true for
        /// Mirror and Synchronize, false for FullCompare and Custom.
        /// </summary>
        private bool _SizeLarger;
        private bool _SizeSmaller;
        private bool _SizeEqual;
        private bool _SizeCheckIfDateEqual;

        private SyncFileContentType _SyncFileContent;

        /// <summary>
        /// False means the criteria are combined with Or. SyncLogicOr is only the negation of this
        /// field and has no state of its own.
        /// </summary>
        private bool _SyncLogicAnd;

        private bool _ExistOnOneSide;
        private bool _ExistOnBothSides;

        /// <summary>
        /// Deletions default to on and MoveFiles to off. The two setters never let both be true at
        /// once.
        /// </summary>
        private bool _SynchronizeDeletions = true;
        private bool _MoveFiles;
        private bool _MoveDeleteEmptyDir;

        private bool _RecurseSubDirs = true;
        private bool _IncludeEmptyDirs = true;

        private bool _DeleteReadOnlyFiles;

        private ModifiedBothSidesActionType _ModifiedBothSidesAction;

        private bool _VerifyAfterCopy;

        /// <summary>
        /// Timestamp tolerances default to one hour and two seconds. ToString reports the seconds
        /// only when they are above zero.
        /// </summary>
        private bool _AllowAnHourDifference = true;
        private int _AllowSecondsDifference = 2;

        private bool _IncludeHiddenFiles = true;
        private bool _IncludeSystemFiles = true;
        private bool _OnlyItemsReadyForArchiving;

        /// <summary>
        /// The pattern arrays start empty rather than null, so ToString can read Length on a fresh
        /// instance and SerializeFilePatterns writes no section for them.
        /// </summary>
        private string[] _FileIncludePatterns = new string[0];
        private string[] _FileExcludePatterns = new string[0];
        private string[] _FolderIncludePatterns = new string[0];
        private string[] _FolderExcludePatterns = new string[0];

        private bool _DateRangeRelative;
        /// <summary>
        /// The relative date window defaults to one unit of a day. A stored 0 is raised to 1 when
        /// loading.
        /// </summary>
        private int _DateRangeNo = 1;
        private TimePeriodType _DateRangeType = TimePeriodType.Day;

        private bool _DateRangeStart;
        private DateTime _DateRangeStartDate;

        private bool _DateRangeEnd;
        private DateTime _DateRangeEndDate;

        public SyncLogic()
        {

        }

        /// <summary>
        /// Stores the owner so that every later change is forwarded through NotifyChanged.
        /// </summary>
        public SyncLogic(SyncPair SyncPair)
        {
            _SyncPair = SyncPair;
        }

        /// <summary>
        /// Reads every option through the property setters. SyncPair is still null at this point,
        /// so none of those assignments notifies an owner, and the final preset pass inside
        /// GenericDeSerialize still runs.
        /// </summary>
        public SyncLogic(ObjectGenericDeSerializer DeSerializer)
        {
            GenericDeSerialize(DeSerializer);
        }

        /// <summary>
        /// XmlIgnore keeps XmlSerializer from writing this back-reference. It is also not written
        /// by GenericSerialize nor assigned by Clone, so a copied or loaded instance stays detached
        /// until a caller sets it.
        /// </summary>
        [XmlIgnore()]
        public SyncPair SyncPair
        {
            get { return _SyncPair; }
            set { _SyncPair = value; }
        }

        private SyncPair _SyncPair;

        /// <summary>
        /// Forwards a change to the owning pair; with no owner the change is simply kept. Every
        /// setter calls this after storing a new value.
        /// </summary>
        public void NotifyChanged()
        {
            if (SyncPair == null)
                return;
            SyncPair.NotifyChanged();
        }

        /// <summary>
        /// Setting a different type stores it, notifies, then runs SetOptionsUsingAutoLogic, so
        /// choosing a preset overwrites the options that preset controls. Setting the same type
        /// again does nothing, even if those options were edited since.
        /// </summary>
        public SyncLogicType LogicType
        {
            get { return _LogicType; }
            set
            {
                if (_LogicType == value)
                    return;

                // The type change is stored and announced before the preset runs. The owner
                // therefore hears it first, then once more for each option the preset actually
                // changes.
                _LogicType = value;
                NotifyChanged();

                SetOptionsUsingAutoLogic();
            }
        }

        private SyncLogicType _LogicType;

        /// <summary>
        /// Writes the preset for the current LogicType through the public setters, so each real
        /// change notifies the owner. Mirror, Synchronize and FullCompare set the date, size,
        /// content, And/Or, existence, deletion and move options. Mirror keeps deletions on, while
        /// FullCompare checks content as Different and turns SizeCheckIfDateEqual off. Custom
        /// touches only SizeCheckIfDateEqual, and any other value throws. Filters, patterns, date
        /// ranges, MoveDeleteEmptyDir and the remaining options are left as they are.
        /// </summary>
        private void SetOptionsUsingAutoLogic()
        {
            switch (_LogicType)
            {
                case SyncLogicType.Mirror:
                    SnapshotDetectDateChange = true;

                    ModificationDateNewer = true;
                    // With LeftToRight or RightToLeft this evaluates to true, and with Both it is
                    // false. Because the SyncDirection setter reruns this method, changing the
                    // direction flips the value while Mirror is selected.
                    ModificationDateOlder = SyncDirection != SyncDirectionType.Both; // Usually false, but true if overwrite newer
                    ModificationDateEqual = false;

                    SizeLarger = false;
                    SizeSmaller = false;
                    SizeEqual = false;
                    SizeCheckIfDateEqual = true;

                    SyncFileContent = SyncFileContentType.Any;

                    SyncLogicAnd = false;

                    ExistOnOneSide = false;
                    ExistOnBothSides = false;

                    // Turning deletions on also clears MoveFiles through the SynchronizeDeletions
                    // setter. The explicit MoveFiles assignment below still covers the case where
                    // deletions were already on.
                    SynchronizeDeletions = true;
                    MoveFiles = false;

                    break;

                case SyncLogicType.Synchronize:
                    SnapshotDetectDateChange = true;

                    ModificationDateNewer = true;
                    ModificationDateOlder = false;
                    ModificationDateEqual = false;

                    SizeLarger = false;
                    SizeSmaller = false;
                    SizeEqual = false;
                    SizeCheckIfDateEqual = true;

                    SyncFileContent = SyncFileContentType.Any;

                    SyncLogicAnd = false;

                    ExistOnOneSide = false;
                    ExistOnBothSides = false;

                    // Matches Mirror except that deletions are off and Older is false whatever the
                    // direction.
                    SynchronizeDeletions = false;
                    MoveFiles = false;

                    break;

                case SyncLogicType.FullCompare:
                    SnapshotDetectDateChange = true;

                    ModificationDateNewer = true;
                    ModificationDateOlder = false;
                    ModificationDateEqual = false;

                    SizeLarger = false;
                    SizeSmaller = false;
                    SizeEqual = false;
                    SizeCheckIfDateEqual = false;

                    // Selects on differing content, with the equal-date size check turned off on
                    // the lines above.
                    SyncFileContent = SyncFileContentType.Different;

                    SyncLogicAnd = false;

                    ExistOnOneSide = false;
                    ExistOnBothSides = false;

                    SynchronizeDeletions = false;
                    MoveFiles = false;

                    break;

                case SyncLogicType.Custom:
                    // Custom leaves every user-set option alone except this one. It is cleared
                    // each time the preset is applied again, including on direction changes and
                    // after a load.
                    SizeCheckIfDateEqual = false;
                    break;

                // Reached when _LogicType holds a value outside the four cases. GenericDeSerialize
                // and the SyncDirection setter both call this method, so such a value makes them
                // throw too.
                default:
                    throw new Exception("Invalid SyncLogicType");
            }
        }

        /// <summary>
        /// A different direction is stored and notified first. A value of Both then forces
        /// MoveFiles off, and the preset is applied again so that Mirror's ModificationDateOlder
        /// follows the new direction.
        /// </summary>
        public SyncDirectionType SyncDirection
        {
            get { return _SyncDirection; }
            set
            {
                if (_SyncDirection == value)
                    return;

                _SyncDirection = value;
                NotifyChanged();

                if (_SyncDirection == SyncDirectionType.Both)
                    MoveFiles = false;

                SetOptionsUsingAutoLogic();
            }
        }

        /// <summary>
        /// Every preset turns this on. ToString mentions it only for Custom logic.
        /// </summary>
        public bool SnapshotDetectDateChange
        {
            get { return _SnapshotDetectDateChange; }
            set
            {
                if (_SnapshotDetectDateChange == value)
                    return;

                _SnapshotDetectDateChange = value;
                NotifyChanged();
            }
        }

        public bool ModificationDateNewer
        {
            get { return _ModificationDateNewer; }
            set
            {
                if (_ModificationDateNewer == value)
                    return;

                _ModificationDateNewer = value;
                NotifyChanged();
            }
        }

        public bool ModificationDateOlder
        {
            get { return _ModificationDateOlder; }
            set
            {
                if (_ModificationDateOlder == value)
                    return;

                _ModificationDateOlder = value;
                NotifyChanged();
            }
        }

        public bool ModificationDateEqual
        {
            get { return _ModificationDateEqual; }
            set
            {
                if (_ModificationDateEqual == value)
                    return;

                _ModificationDateEqual = value;
                NotifyChanged();
            }
        }

        /// <summary>
        /// True when any of the three date criteria is on. It is computed each time, not stored or
        /// serialized.
        /// </summary>
        public bool HaveModificationLogic
        {
            get
            {
                return ModificationDateNewer || ModificationDateOlder || ModificationDateEqual;
            }
        }

        public bool SizeLarger
        {
            get { return _SizeLarger; }
            set
            {
                if (_SizeLarger == value)
                    return;

                _SizeLarger = value;
                NotifyChanged();
            }
        }

        public bool SizeSmaller
        {
            get { return _SizeSmaller; }
            set
            {
                if (_SizeSmaller == value)
                    return;

                _SizeSmaller = value;
                NotifyChanged();
            }
        }

        public bool SizeEqual
        {
            get { return _SizeEqual; }
            set
            {
                if (_SizeEqual == value)
                    return;

                _SizeEqual = value;
                NotifyChanged();
            }
        }

        public bool SizeCheckIfDateEqual
        {
            get { return _SizeCheckIfDateEqual; }
            set
            {
                if (_SizeCheckIfDateEqual == value)
                    return;

                _SizeCheckIfDateEqual = value;
                NotifyChanged();
            }
        }

        /// <summary>
        /// True when Larger, Smaller or Equal is on; SizeCheckIfDateEqual does not count toward it.
        /// </summary>
        public bool HaveSizeLogic
        {
            get
            {
                return SizeLarger || SizeSmaller || SizeEqual;
            }
        }

        /// <summary>
        /// The presets set Any for Mirror and Synchronize and Different for FullCompare. Only
        /// Custom keeps a user value.
        /// </summary>
        public SyncFileContentType SyncFileContent
        {
            get { return _SyncFileContent; }
            set
            {
                if (_SyncFileContent == value)
                    return;

                _SyncFileContent = value;
                NotifyChanged();
            }
        }

        /// <summary>
        /// Every preset sets this to false (Or), so a user value survives a preset pass only under
        /// Custom.
        /// </summary>
        public bool SyncLogicAnd
        {
            get { return _SyncLogicAnd; }
            set
            {
                if (_SyncLogicAnd == value)
                    return;

                _SyncLogicAnd = value;
                NotifyChanged();
            }
        }

        /// <summary>
        /// Inverse view of SyncLogicAnd with no field of its own. GenericDeSerialize accepts a
        /// SyncLogicOr item, but GenericSerialize writes only SyncLogicAnd.
        /// </summary>
        public bool SyncLogicOr
        {
            get { return !SyncLogicAnd; }
            set { SyncLogicAnd = !value; }
        }

        /// <summary>
        /// ExistOnOneSide and ExistOnBothSides are independent flags. No setter keeps them
        /// exclusive, and every preset except Custom clears both.
        /// </summary>
        public bool ExistOnOneSide
        {
            get { return _ExistOnOneSide; }
            set
            {
                if (_ExistOnOneSide == value)
                    return;

                _ExistOnOneSide = value;
                NotifyChanged();
            }
        }

        public bool ExistOnBothSides
        {
            get { return _ExistOnBothSides; }
            set
            {
                if (_ExistOnBothSides == value)
                    return;

                _ExistOnBothSides = value;
                NotifyChanged();
            }
        }

        /// <summary>
        /// Turning deletions on clears MoveFiles; turning them off leaves MoveFiles as it is. The
        /// call back into the MoveFiles setter passes false, which never reaches that setter's own
        /// reset, so the pair cannot loop.
        /// </summary>
        public bool SynchronizeDeletions
        {
            get { return _SynchronizeDeletions; }
            set
            {
                if (_SynchronizeDeletions == value)
                    return;

                _SynchronizeDeletions = value;
                NotifyChanged();

                if (_SynchronizeDeletions)
                    MoveFiles = false;
            }
        }

        /// <summary>
        /// Turning moves on clears SynchronizeDeletions, so after any setter call at most one of
        /// the two is true. The inner call passes false and stops there. SyncDirection Both also
        /// clears this flag.
        /// </summary>
        public bool MoveFiles
        {
            get { return _MoveFiles; }
            set
            {
                if (_MoveFiles == value)
                    return;

                _MoveFiles = value;
                NotifyChanged();

                if (_MoveFiles)
                    SynchronizeDeletions = false;
            }
        }

        /// <summary>
        /// No preset changes this flag, and ToString reports it only in the Custom breakdown.
        /// </summary>
        public bool MoveDeleteEmptyDir
        {
            get { return _MoveDeleteEmptyDir; }
            set
            {
                if (_MoveDeleteEmptyDir == value)
                    return;

                _MoveDeleteEmptyDir = value;
                NotifyChanged();
            }
        }

        public bool RecurseSubDirs
        {
            get { return _RecurseSubDirs; }
            set
            {
                if (_RecurseSubDirs == value)
                    return;

                _RecurseSubDirs = value;
                NotifyChanged();
            }
        }

        public bool IncludeEmptyDirs
        {
            get { return _IncludeEmptyDirs; }
            set
            {
                if (_IncludeEmptyDirs == value)
                    return;

                _IncludeEmptyDirs = value;
                NotifyChanged();
            }
        }

        public bool DeleteReadOnlyFiles
        {
            get { return _DeleteReadOnlyFiles; }
            set
            {
                if (_DeleteReadOnlyFiles == value)
                    return;

                _DeleteReadOnlyFiles = value;
                NotifyChanged();
            }
        }

        /// <summary>
        /// No preset touches this value. It is printed for every logic type and loaded by enum
        /// name.
        /// </summary>
        public ModifiedBothSidesActionType ModifiedBothSidesAction
        {
            get { return _ModifiedBothSidesAction; }
            set
            {
                if (_ModifiedBothSidesAction == value)
                    return;

                _ModifiedBothSidesAction = value;
                NotifyChanged();
            }
        }

        public bool VerifyAfterCopy
        {
            get { return _VerifyAfterCopy; }
            set
            {
                if (_VerifyAfterCopy == value)
                    return;

                _VerifyAfterCopy = value;
                NotifyChanged();
            }
        }

        public bool AllowAnHourDifference
        {
            get { return _AllowAnHourDifference; }
            set
            {
                if (_AllowAnHourDifference == value)
                    return;

                _AllowAnHourDifference = value;
                NotifyChanged();
            }
        }

        /// <summary>
        /// Any int is stored without a range check. ToString reports the value only when it is
        /// above zero, and loading reads it with ValueAsInt.
        /// </summary>
        public int AllowSecondsDifference
        {
            get { return _AllowSecondsDifference; }
            set
            {
                if (_AllowSecondsDifference == value)
                    return;

                _AllowSecondsDifference = value;
                NotifyChanged();
            }
        }

        public bool IncludeHiddenFiles
        {
            get { return _IncludeHiddenFiles; }
            set
            {
                if (_IncludeHiddenFiles == value)
                    return;

                _IncludeHiddenFiles = value;
                NotifyChanged();
            }
        }

        public bool IncludeSystemFiles
        {
            get { return _IncludeSystemFiles; }
            set
            {
                if (_IncludeSystemFiles == value)
                    return;

                _IncludeSystemFiles = value;
                NotifyChanged();
            }
        }

        public bool OnlyItemsReadyForArchiving
        {
            get { return _OnlyItemsReadyForArchiving; }
            set
            {
                if (_OnlyItemsReadyForArchiving == value)
                    return;

                _OnlyItemsReadyForArchiving = value;
                NotifyChanged();
            }
        }

        /// <summary>
        /// The array is replaced only when ObjectTools.EnumerableEqual reports a difference from
        /// the current one. It is kept by reference and the getter returns that same array, so
        /// editing its elements in place changes the option without a NotifyChanged call.
        /// </summary>
        public string[] FileIncludePatterns
        {
            get { return _FileIncludePatterns; }
            set
            {
                if (ObjectTools.EnumerableEqual(_FileIncludePatterns, value))
                    return;

                _FileIncludePatterns = value;
                NotifyChanged();
            }
        }

        /// <summary>
        /// Follows the same compare-then-store rule as FileIncludePatterns. Like all four pattern
        /// lists, it is serialized only when it is non-empty.
        /// </summary>
        public string[] FileExcludePatterns
        {
            get { return _FileExcludePatterns; }
            set
            {
                if (ObjectTools.EnumerableEqual(_FileExcludePatterns, value))
                    return;

                _FileExcludePatterns = value;
                NotifyChanged();
            }
        }

        public string[] FolderIncludePatterns
        {
            get { return _FolderIncludePatterns; }
            set
            {
                if (ObjectTools.EnumerableEqual(_FolderIncludePatterns, value))
                    return;

                _FolderIncludePatterns = value;
                NotifyChanged();
            }
        }

        public string[] FolderExcludePatterns
        {
            get { return _FolderExcludePatterns; }
            set
            {
                if (ObjectTools.EnumerableEqual(_FolderExcludePatterns, value))
                    return;

                _FolderExcludePatterns = value;
                NotifyChanged();
            }
        }

        public bool DateRangeRelative
        {
            get { return _DateRangeRelative; }
            set
            {
                if (_DateRangeRelative == value)
                    return;

                _DateRangeRelative = value;
                NotifyChanged();
            }
        }

        /// <summary>
        /// No range check here; only GenericDeSerialize maps a stored 0 to 1. ToString prints the
        /// number unchanged.
        /// </summary>
        public int DateRangeNo
        {
            get { return _DateRangeNo; }
            set
            {
                if (_DateRangeNo == value)
                    return;

                _DateRangeNo = value;
                NotifyChanged();
            }
        }

        public TimePeriodType DateRangeType
        {
            get { return _DateRangeType; }
            set
            {
                if (_DateRangeType == value)
                    return;

                _DateRangeType = value;
                NotifyChanged();
            }
        }

        public bool DateRangeStart
        {
            get { return _DateRangeStart; }
            set
            {
                if (_DateRangeStart == value)
                    return;

                _DateRangeStart = value;
                NotifyChanged();
            }
        }

        /// <summary>
        /// DateTime equality compares ticks and ignores Kind, so assigning the same instant with a
        /// different Kind does not notify.
        /// </summary>
        public DateTime DateRangeStartDate
        {
            get { return _DateRangeStartDate; }
            set
            {
                if (_DateRangeStartDate == value)
                    return;

                _DateRangeStartDate = value;
                NotifyChanged();
            }
        }

        public bool DateRangeEnd
        {
            get { return _DateRangeEnd; }
            set
            {
                if (_DateRangeEnd == value)
                    return;

                _DateRangeEnd = value;
                NotifyChanged();
            }
        }

        public DateTime DateRangeEndDate
        {
            get { return _DateRangeEndDate; }
            set
            {
                if (_DateRangeEndDate == value)
                    return;

                _DateRangeEndDate = value;
                NotifyChanged();
            }
        }

        /// <summary>
        /// Builds a multi-line summary: one headline per LogicType and SyncDirection, a detailed
        /// breakdown only for Custom, then lines shared by every type. The shared lines cover
        /// options that are on, or that exclude items included by default. An unknown LogicType or
        /// SyncDirection throws instead of returning partial text.
        /// </summary>
        public override string ToString()
        {
            StringBuilder Text = new StringBuilder();

            switch (LogicType)
            {
                case SyncLogicType.Mirror:
                    {
                        // Mirror with Both is described as synchronizing both ways with deletions,
                        // matching the preset, which keeps SynchronizeDeletions on in every
                        // direction.
                        switch (SyncDirection)
                        {
                            case SyncDirectionType.Both:
                                Text.AppendLine("Synchronize both ways with deletions");
                                break;

                            case SyncDirectionType.LeftToRight:
                                Text.AppendLine("Mirror from left to right");
                                break;

                            case SyncDirectionType.RightToLeft:
                                Text.AppendLine("Mirror from right to left");
                                break;

                            default:
                                throw new Exception("Invalid SyncDirection");
                        }

                        break;
                    }

                case SyncLogicType.Synchronize:
                    {
                        switch (SyncDirection)
                        {
                            case SyncDirectionType.Both:
                                Text.AppendLine("Synchronize both ways without deletions");
                                break;

                            case SyncDirectionType.LeftToRight:
                                Text.AppendLine("Synchronize from left to right without deletions");
                                break;

                            case SyncDirectionType.RightToLeft:
                                Text.AppendLine("Synchronize from right to left without deletions");
                                break;

                            default:
                                throw new Exception("Invalid SyncDirection");
                        }

                        break;
                    }

                case SyncLogicType.FullCompare:
                    {
                        switch (SyncDirection)
                        {
                            case SyncDirectionType.Both:
                                Text.AppendLine("Synchronize both ways with file contents check");
                                break;

                            case SyncDirectionType.LeftToRight:
                                Text.AppendLine("Synchronize from left to right with file contents check");
                                break;

                            case SyncDirectionType.RightToLeft:
                                Text.AppendLine("Synchronize from right to left with file contents check");
                                break;

                            default:
                                throw new Exception("Invalid SyncDirection");
                        }

                        break;
                    }

                case SyncLogicType.Custom:
                    {
                        // Only Custom lists the individual criteria; for the presets they follow
                        // from the headline.
                        Text.AppendLine("Custom logic:");

                        switch (SyncDirection)
                        {
                            case SyncDirectionType.Both:
                                Text.AppendLine("  Synchronize both ways");
                                break;

                            case SyncDirectionType.LeftToRight:
                                Text.AppendLine("  Synchronize from left to right");
                                break;

                            case SyncDirectionType.RightToLeft:
                                Text.AppendLine("  Synchronize from right to left");
                                break;

                            default:
                                throw new Exception("Invalid SyncDirection");
                        }

                        // Each flag is followed by a space. With none set, the line reads "
                        // Modification: " with nothing after it; Newer and Equal give "Newer Equal
                        // ".
                        string StrModification = string.Empty;

                        if (ModificationDateNewer)
                            StrModification += "Newer ";

                        if (ModificationDateOlder)
                            StrModification += "Older ";

                        if (ModificationDateEqual)
                            StrModification += "Equal ";

                        Text.AppendLine("  Modification: " + StrModification);

                        if (SnapshotDetectDateChange)
                            Text.AppendLine("  Any date comparison will use snapshot if available to see which file has changed");

                        string StrSize = string.Empty;

                        if (SizeLarger)
                            StrSize += "Larger ";

                        if (SizeSmaller)
                            StrSize += "Smaller ";

                        if (SizeEqual)
                            StrSize += "Equal ";

                        Text.AppendLine("  Size: " + StrSize);

                        // SyncFileContent is printed by its enum name.
                        Text.AppendLine("  Content: " + SyncFileContent);

                        if (SyncLogicAnd)
                            Text.AppendLine("  Logic: And");
                        else
                            Text.AppendLine("  Logic: Or");

                        if (ExistOnOneSide)
                            Text.AppendLine("  Only select items that exist on one side");

                        if (ExistOnBothSides)
                            Text.AppendLine("  Only select items that exist on both sides");

                        if (SynchronizeDeletions)
                            Text.AppendLine("  Synchronize deletions");

                        if (MoveFiles)
                            Text.AppendLine("  Move files/folders - copy from source to destination and then delete from source");

                        if (MoveDeleteEmptyDir)
                            Text.AppendLine("  After moving files, delete empty parent folders");

                        break;
                    }

                default:
                    throw new Exception("Unknown LogicType");
            }

            // The lines from here on apply to every LogicType.
            if (RecurseSubDirs)
                Text.AppendLine("Recurse sub folders");

            if (IncludeEmptyDirs)
                Text.AppendLine("Include empty folders");

            if (DeleteReadOnlyFiles)
                Text.AppendLine("Delete read only files");

            // The enum identifier is passed through StrTools.IdentifierToNiceName before printing.
            Text.AppendLine("Modified both sides action: " + StrTools.IdentifierToNiceName(ModifiedBothSidesAction.ToString(), true));

            if (VerifyAfterCopy)
                Text.AppendLine("Verify after copy");

            if (AllowAnHourDifference)
                Text.AppendLine("Allow an hour difference between modification stamps");

            // With the default of 2 this appends "Allow 2 seconds difference between modification
            // stamps". Zero or a negative value prints nothing.
            if (AllowSecondsDifference > 0)
                Text.AppendLine("Allow " + AllowSecondsDifference + " seconds difference between modification stamps");

            // Hidden and system items are included by default, so only their exclusion is
            // mentioned.
            if (!IncludeHiddenFiles)
                Text.AppendLine("Exclude hidden items");

            if (!IncludeSystemFiles)
                Text.AppendLine("Exclude system items");

            if (OnlyItemsReadyForArchiving)
                Text.AppendLine("Only select items marked ready for archiving");

            // Each non-empty pattern list gets a heading and one indented line per pattern, in
            // stored order.
            if (FileIncludePatterns.Length > 0)
            {
                Text.AppendLine("File include patterns:");

                foreach (string FileIncludePattern in FileIncludePatterns)
                    Text.AppendLine("  " + FileIncludePattern);
            }

            if (FileExcludePatterns.Length > 0)
            {
                Text.AppendLine("File exclude patterns:");

                foreach (string FileExcludePattern in FileExcludePatterns)
                    Text.AppendLine("  " + FileExcludePattern);
            }

            if (FolderIncludePatterns.Length > 0)
            {
                Text.AppendLine("Folder include patterns:");

                foreach (string FolderIncludePattern in FolderIncludePatterns)
                    Text.AppendLine("  " + FolderIncludePattern);
            }

            if (FolderExcludePatterns.Length > 0)
            {
                Text.AppendLine("Folder exclude patterns:");

                foreach (string FolderExcludePattern in FolderExcludePatterns)
                    Text.AppendLine("  " + FolderExcludePattern);
            }

            // With DateRangeNo 3 and DateRangeType Day this gives "less than 3 days ago". The
            // plural s is always added, so 1 reads "1 days".
            if (DateRangeRelative)
                Text.AppendLine("Only select files modified less than " + DateRangeNo + " " + DateRangeType.ToString().ToLower() + "s ago");

            // DateTime.ToString() formats with the current culture, so this text varies by machine
            // settings.
            if (DateRangeStart)
                Text.AppendLine("Only select files modified on or after " + DateRangeStartDate.ToString());

            if (DateRangeEnd)
                Text.AppendLine("Only select files modified on or before " + DateRangeEndDate.ToString());

            return Text.ToString();
        }

        /// <summary>
        /// Builds a new detached instance by assigning each option through its setter in the order
        /// listed. LogicType and SyncDirection come first, so any preset they trigger is
        /// overwritten by the explicit values that follow. SynchronizeDeletions precedes MoveFiles,
        /// so their mutual reset ends with the source's pair. The four pattern arrays are assigned
        /// by reference, so the copy and the source share them.
        /// </summary>
        public object Clone()
        {
            return new SyncLogic()
            {
                LogicType = LogicType,

                SyncDirection = SyncDirection,
                SnapshotDetectDateChange = SnapshotDetectDateChange,

                ModificationDateNewer = ModificationDateNewer,
                ModificationDateOlder = ModificationDateOlder,
                ModificationDateEqual = ModificationDateEqual,

                SizeLarger = SizeLarger,
                SizeSmaller = SizeSmaller,
                SizeEqual = SizeEqual,
                SizeCheckIfDateEqual = SizeCheckIfDateEqual,

                SyncFileContent = SyncFileContent,

                SyncLogicAnd = SyncLogicAnd,

                ExistOnOneSide = ExistOnOneSide,
                ExistOnBothSides = ExistOnBothSides,

                SynchronizeDeletions = SynchronizeDeletions,
                MoveFiles = MoveFiles,
                MoveDeleteEmptyDir = MoveDeleteEmptyDir,

                RecurseSubDirs = RecurseSubDirs,
                IncludeEmptyDirs = IncludeEmptyDirs,
                DeleteReadOnlyFiles = DeleteReadOnlyFiles,
                ModifiedBothSidesAction = ModifiedBothSidesAction,
                VerifyAfterCopy = VerifyAfterCopy,

                AllowAnHourDifference = AllowAnHourDifference,
                AllowSecondsDifference = AllowSecondsDifference,

                IncludeHiddenFiles = IncludeHiddenFiles,
                IncludeSystemFiles = IncludeSystemFiles,
                OnlyItemsReadyForArchiving = OnlyItemsReadyForArchiving,

                FileIncludePatterns = FileIncludePatterns,
                FileExcludePatterns = FileExcludePatterns,
                FolderIncludePatterns = FolderIncludePatterns,
                FolderExcludePatterns = FolderExcludePatterns,

                DateRangeRelative = DateRangeRelative,
                DateRangeNo = DateRangeNo,
                DateRangeType = DateRangeType,

                DateRangeStart = DateRangeStart,
                DateRangeStartDate = DateRangeStartDate,

                DateRangeEnd = DateRangeEnd,
                DateRangeEndDate = DateRangeEndDate,
            };
        }

        /// <summary>
        /// Writes one SyncLogic section: enums and bools as their ToString text, ints with
        /// ToString, dates via DateTools.ToStandardString, and the pattern lists as sub-sections.
        /// LogicType goes first, so on load its preset runs before the other values arrive.
        /// SizeCheckIfDateEqual and SyncLogicOr are not written.
        /// </summary>
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("SyncLogic");

            Serializer.NameValue("LogicType", LogicType.ToString());

            Serializer.NameValue("SyncDirection", SyncDirection.ToString());

            Serializer.NameValue("SnapshotDetectDateChange", SnapshotDetectDateChange.ToString());

            Serializer.NameValue("ModificationDateNewer", ModificationDateNewer.ToString());
            Serializer.NameValue("ModificationDateOlder", ModificationDateOlder.ToString());
            Serializer.NameValue("ModificationDateEqual", ModificationDateEqual.ToString());

            Serializer.NameValue("SizeLarger", SizeLarger.ToString());
            Serializer.NameValue("SizeSmaller", SizeSmaller.ToString());
            Serializer.NameValue("SizeEqual", SizeEqual.ToString());

            Serializer.NameValue("SyncFileContent", SyncFileContent.ToString());

            Serializer.NameValue("SyncLogicAnd", SyncLogicAnd.ToString());

            Serializer.NameValue("ExistOnOneSide", ExistOnOneSide.ToString());
            Serializer.NameValue("ExistOnBothSides", ExistOnBothSides.ToString());

            Serializer.NameValue("SynchronizeDeletions", SynchronizeDeletions.ToString());
            Serializer.NameValue("MoveFiles", MoveFiles.ToString());
            Serializer.NameValue("MoveDeleteEmptyDir", MoveDeleteEmptyDir.ToString());

            Serializer.NameValue("RecurseSubDirs", RecurseSubDirs.ToString());
            Serializer.NameValue("IncludeEmptyDirs", IncludeEmptyDirs.ToString());

            Serializer.NameValue("DeleteReadOnlyFiles", DeleteReadOnlyFiles.ToString());

            Serializer.NameValue("ModifiedBothSidesAction", ModifiedBothSidesAction.ToString());

            Serializer.NameValue("VerifyAfterCopy", VerifyAfterCopy.ToString());

            Serializer.NameValue("AllowAnHourDifference", AllowAnHourDifference.ToString());
            Serializer.NameValue("AllowSecondsDifference", AllowSecondsDifference.ToString());

            Serializer.NameValue("IncludeHiddenFiles", IncludeHiddenFiles.ToString());
            Serializer.NameValue("IncludeSystemFiles", IncludeSystemFiles.ToString());
            Serializer.NameValue("OnlyItemsReadyForArchiving", OnlyItemsReadyForArchiving.ToString());

            // An empty or null list produces no section at all. On load the target then keeps
            // whatever array it had, which is an empty one for a new instance.
            SerializeFilePatterns(Serializer, "FileIncludePatterns", FileIncludePatterns);
            SerializeFilePatterns(Serializer, "FileExcludePatterns", FileExcludePatterns);
            SerializeFilePatterns(Serializer, "FolderIncludePatterns", FolderIncludePatterns);
            SerializeFilePatterns(Serializer, "FolderExcludePatterns", FolderExcludePatterns);

            Serializer.NameValue("DateRangeRelative", DateRangeRelative.ToString());
            Serializer.NameValue("DateRangeNo", DateRangeNo.ToString());
            Serializer.NameValue("DateRangeType", DateRangeType.ToString());

            Serializer.NameValue("DateRangeStart", DateRangeStart.ToString());
            Serializer.NameValue("DateRangeStartDate", DateTools.ToStandardString(DateRangeStartDate));

            Serializer.NameValue("DateRangeEnd", DateRangeEnd.ToString());
            Serializer.NameValue("DateRangeEndDate", DateTools.ToStandardString(DateRangeEndDate));

            Serializer.EndSection();
        }

        /// <summary>
        /// Writes the patterns as repeated "Pattern" name/value items, in order, inside a section
        /// named after the option. Null and empty arrays write nothing.
        /// </summary>
        private void SerializeFilePatterns(ObjectGenericSerializer Serializer, string Name, string[] Patterns)
        {
            if (Patterns == null)
                return;

            if (Patterns.Length == 0)
                return;

            Serializer.StartSection(Name);

            foreach (string Pattern in Patterns)
                Serializer.NameValue("Pattern", Pattern);

            Serializer.EndSection();
        }

        /// <summary>
        /// Expects the reader at a SyncLogic section start and peeks each item so that the matching
        /// reader consumes it. Known sub-sections go to DeSerializeFilePatterns, unknown ones are
        /// skipped whole, and name/value items pass through the setters, with unknown names
        /// ignored. Any other item type throws. Through the setters, LogicType and SyncDirection
        /// each apply the preset again when read, and MoveFiles and SynchronizeDeletions reset each
        /// other. A final SetOptionsUsingAutoLogic then overrides stored values of
        /// preset-controlled options before the closing section is read.
        /// </summary>
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("SyncLogic");

            for (;;)
            {
                ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();

                // EndSection is only peeked here; ReadEndSection after the loop consumes it.
                if (Item.Type == ObjectGenericDeSerializerItemType.EndSection)
                    break;

                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        {
                            // The section start is left unread because DeSerializeFilePatterns
                            // reads it itself with ReadSectionStart.
                            if (Item.Name == "FileIncludePatterns")
                                this.FileIncludePatterns = DeSerializeFilePatterns(DeSerializer, "FileIncludePatterns");
                            else if (Item.Name == "FileExcludePatterns")
                                this.FileExcludePatterns = DeSerializeFilePatterns(DeSerializer, "FileExcludePatterns");
                            else if (Item.Name == "FolderIncludePatterns")
                                this.FolderIncludePatterns = DeSerializeFilePatterns(DeSerializer, "FolderIncludePatterns");
                            else if (Item.Name == "FolderExcludePatterns")
                                this.FolderExcludePatterns = DeSerializeFilePatterns(DeSerializer, "FolderExcludePatterns");
                            else
                            {
                                // Ignore item, step past it
                                DeSerializer.ReadItem();
                                DeSerializer.ReadPastEndSection();
                            }

                            break;
                        }

                    case ObjectGenericDeSerializerItemType.NameValue:
                        {
                            // A name/value item is consumed before its name is checked, so
                            // unrecognised names are dropped and the loop moves on.
                            Item = DeSerializer.ReadItem();

                            // Enum.Parse throws on text it cannot parse, so a bad LogicType,
                            // SyncDirection, SyncFileContent, ModifiedBothSidesAction or
                            // DateRangeType value aborts the load.
                            if (Item.Name == "LogicType")
                                this.LogicType = (SyncLogicType)Enum.Parse(typeof(SyncLogicType), Item.ValueAsString);
                            else if (Item.Name == "SyncDirection")
                                this.SyncDirection = (SyncDirectionType)Enum.Parse(typeof(SyncDirectionType), Item.ValueAsString);
                            else if (Item.Name == "SnapshotDetectDateChange")
                                this.SnapshotDetectDateChange = Item.ValueAsBool;
                            else if (Item.Name == "ModificationDateNewer")
                                this.ModificationDateNewer = Item.ValueAsBool;
                            else if (Item.Name == "ModificationDateOlder")
                                this.ModificationDateOlder = Item.ValueAsBool;
                            else if (Item.Name == "ModificationDateEqual")
                                this.ModificationDateEqual = Item.ValueAsBool;
                            else if (Item.Name == "SizeLarger")
                                this.SizeLarger = Item.ValueAsBool;
                            else if (Item.Name == "SizeSmaller")
                                this.SizeSmaller = Item.ValueAsBool;
                            else if (Item.Name == "SizeEqual")
                                this.SizeEqual = Item.ValueAsBool;
                            else if (Item.Name == "SyncFileContent")
                                this.SyncFileContent = (SyncFileContentType)Enum.Parse(typeof(SyncFileContentType), Item.ValueAsString);
                            else if (Item.Name == "SyncLogicAnd")
                                this.SyncLogicAnd = Item.ValueAsBool;
                            else if (Item.Name == "SyncLogicOr")
                                this.SyncLogicOr = Item.ValueAsBool;
                            else if (Item.Name == "ExistOnOneSide")
                                this.ExistOnOneSide = Item.ValueAsBool;
                            else if (Item.Name == "ExistOnBothSides")
                                this.ExistOnBothSides = Item.ValueAsBool;
                            else if (Item.Name == "SynchronizeDeletions")
                                this.SynchronizeDeletions = Item.ValueAsBool;
                            else if (Item.Name == "MoveFiles")
                                this.MoveFiles = Item.ValueAsBool;
                            else if (Item.Name == "MoveDeleteEmptyDir")
                                this.MoveDeleteEmptyDir = Item.ValueAsBool;
                            else if (Item.Name == "RecurseSubDirs")
                                this.RecurseSubDirs = Item.ValueAsBool;
                            else if (Item.Name == "IncludeEmptyDirs")
                                this.IncludeEmptyDirs = Item.ValueAsBool;
                            else if (Item.Name == "DeleteReadOnlyFiles")
                                this.DeleteReadOnlyFiles = Item.ValueAsBool;
                            else if (Item.Name == "ModifiedBothSidesAction")
                                this.ModifiedBothSidesAction = (ModifiedBothSidesActionType)Enum.Parse(typeof(ModifiedBothSidesActionType), Item.ValueAsString);
                            else if (Item.Name == "VerifyAfterCopy")
                                this.VerifyAfterCopy = Item.ValueAsBool;
                            else if (Item.Name == "AllowAnHourDifference")
                                this.AllowAnHourDifference = Item.ValueAsBool;
                            else if (Item.Name == "AllowSecondsDifference")
                                this.AllowSecondsDifference = Item.ValueAsInt;
                            else if (Item.Name == "IncludeHiddenFiles")
                                this.IncludeHiddenFiles = Item.ValueAsBool;
                            else if (Item.Name == "IncludeSystemFiles")
                                this.IncludeSystemFiles = Item.ValueAsBool;
                            else if (Item.Name == "OnlyItemsReadyForArchiving")
                                this.OnlyItemsReadyForArchiving = Item.ValueAsBool;
                            else if (Item.Name == "DateRangeRelative")
                                this.DateRangeRelative = Item.ValueAsBool;
                            else if (Item.Name == "DateRangeNo")
                            {
                                // A stored 0 becomes 1, giving a one-unit window; negative values
                                // are kept as read.
                                this.DateRangeNo = Item.ValueAsInt;
                                if (DateRangeNo == 0)
                                    DateRangeNo = 1; // Auto correct for earlier versions
                            }
                            else if (Item.Name == "DateRangeType")
                                this.DateRangeType = (TimePeriodType)Enum.Parse(typeof(TimePeriodType), Item.ValueAsString);
                            else if (Item.Name == "DateRangeStart")
                                this.DateRangeStart = Item.ValueAsBool;
                            else if (Item.Name == "DateRangeStartDate")
                                this.DateRangeStartDate = Item.ValueAsDateTime;
                            else if (Item.Name == "DateRangeEnd")
                                this.DateRangeEnd = Item.ValueAsBool;
                            else if (Item.Name == "DateRangeEndDate")
                                this.DateRangeEndDate = Item.ValueAsDateTime;

                            break;
                        }

                    default:
                        // Item types other than section start, name/value and section end are
                        // rejected with an exception.
                        throw new Exception("Invalid item type");
                }
            }

            // Runs after every item is read so that the preset for the loaded LogicType wins over
            // the stored values it controls; for Custom only SizeCheckIfDateEqual is reset. Throws
            // if LogicType holds none of the four known types.
            SetOptionsUsingAutoLogic();

            DeSerializer.ReadEndSection();
        }

        /// <summary>
        /// Reads the named section and returns its "Pattern" values in file order. Other names and
        /// nested sections are skipped, and an empty section yields an empty array, not null.
        /// </summary>
        private string[] DeSerializeFilePatterns(ObjectGenericDeSerializer DeSerializer, string Name)
        {
            System.Collections.Generic.List<string> List = new System.Collections.Generic.List<string>();

            DeSerializer.ReadSectionStart(Name);

            for (;;)
            {
                ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();

                if (Item.Type == ObjectGenericDeSerializerItemType.EndSection)
                    break;

                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        {
                            // Ignore item, step past it
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                            break;
                        }

                    case ObjectGenericDeSerializerItemType.NameValue:
                        {
                            Item = DeSerializer.ReadItem();

                            // Only items named Pattern are kept; any other name in the section is
                            // consumed and dropped.
                            if (Item.Name == "Pattern")
                                List.Add(Item.ValueAsString);

                            break;
                        }

                    default:
                        throw new Exception("Invalid item type");
                }
            }

            // Consumes the EndSection that stopped the loop, leaving the caller's reader after
            // this sub-section.
            DeSerializer.ReadEndSection();

            return List.ToArray();
        }
    }
}
