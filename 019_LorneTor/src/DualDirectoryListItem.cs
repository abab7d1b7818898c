/*
 * Holds one directory entry as seen on two sides of a comparison and merges two sorted listings
 * into a sequence of such entries. A single stored name carries either the shared name or the left
 * and right names joined by a delimiter. Each side's file information is optional, and most
 * properties and comparisons branch on which sides are present. The static merge walks both lists
 * in step, optionally renaming one side first through sync transforms, so that matching entries
 * pair up. The items also clone themselves and read and write themselves through the generic
 * serializer.
 */
using System;
using System.Collections.Generic;

using TORTALIX.General;

using LorneTor;

namespace LorneTor {
public class DualDirectoryListItem
	: ICloneable, ISupportsObjectGenericSerializer {
	/// <summary>
	/// Joins differing left and right names inside _FileName, so a name containing this character
	/// cannot be told apart from a joined pair.
	/// </summary>
	private const string FileNameSideDelimiter = "|";
	private string _FileName;
	private FileInfoCache _LeftInfo;
	private FileInfoCache _RightInfo;
	/// <summary>
	/// Static, so one setting governs every item's comparisons and every Merge call; changing it
	/// between sorting the input lists and merging can stop equal names from pairing.
	/// </summary>
	private static bool _CaseSensitiveFileNameCompare;

	public DualDirectoryListItem() {
	}

	/// <summary>
	/// An empty or null left name takes the right name alone, and names that are exactly equal are
	/// stored once; otherwise both are kept, so "a.txt" and "A.TXT" become "a.txt|A.TXT". The infos
	/// are assigned to the fields directly, so the same-type check in the setters does not run
	/// here.
	/// </summary>
	public DualDirectoryListItem(string LeftFileName, string RightFileName, FileInfoCache LeftInfo, FileInfoCache RightInfo) {
		_FileName = LeftFileName;
		if (string.IsNullOrEmpty(RightFileName) == false) {
			if (string.IsNullOrEmpty(_FileName)) {
				_FileName = RightFileName;
			} else if (StrTools.CompareExact(_FileName, RightFileName) != 0) {
				_FileName = _FileName + DualDirectoryListItem.FileNameSideDelimiter + RightFileName;
			}
		}
		_LeftInfo = LeftInfo;
		_RightInfo = RightInfo;
	}

	public DualDirectoryListItem(string FileName) {
		_FileName = FileName;
	}

	/// <summary>
	/// Either item may be null, but not both. The left item supplies the name first; a right name
	/// that differs even only by case is appended after the delimiter.
	/// </summary>
	public DualDirectoryListItem(DirectoryListItem LeftItem, DirectoryListItem RightItem) {
		_FileName = null;
		if (LeftItem != null) {
			_FileName = LeftItem.FileName;
			_LeftInfo = LeftItem.Info;
		}
		if (RightItem != null) {
			if (_FileName == null) {
				_FileName = RightItem.FileName;
			} else if (StrTools.CompareExact(_FileName, RightItem.FileName) != 0) {
				_FileName = _FileName + FileNameSideDelimiter + RightItem.FileName;
			}
			_RightInfo = RightItem.Info;
		}
		if (_FileName == null) {
			throw new Exception("New DualDirectoryListItem: No left or right side");
		}
	}

	public DualDirectoryListItem(ObjectGenericDeSerializer DeSerializer) {
		GenericDeSerialize(DeSerializer);
	}

	/// <summary>
	/// Splits the stored name at the delimiter, so for a joined pair this returns the left part.
	/// </summary>
	public string LeftFileName {
		get {
			return StrTools.TextBeforeItem(_FileName, DualDirectoryListItem.FileNameSideDelimiter, true);
		}
	}

	public string RightFileName {
		get {
			return StrTools.TextAfterItem(_FileName, DualDirectoryListItem.FileNameSideDelimiter, true);
		}
	}

	public string GetFileName(Side Side) {
		switch (Side) {
		case LorneTor.Side.Left:
			return LeftFileName;
		case LorneTor.Side.Right:
			return RightFileName;
		default:
			throw new Exception("Invalid Side");
		}
	}

	public string LeftExtension {
		get {
			return FileTools.GetFileExt(LeftFileName);
		}
	}

	public string RightExtension {
		get {
			return FileTools.GetFileExt(RightFileName);
		}
	}

	public string GetExtension(Side Side) {
		switch (Side) {
		case LorneTor.Side.Left:
			return LeftExtension;
		case LorneTor.Side.Right:
			return RightExtension;
		default:
			throw new Exception("Invalid Side");
		}
	}

	/// <summary>
	/// Left information wins when present; an item with neither side, such as one built only from a
	/// name, throws here. It does not fall back when the two sides disagree; the setters prevent
	/// that.
	/// </summary>
	public bool Directory {
		get {
			if (LeftInfo != null) {
				return LeftInfo.Directory;
			} else if (RightInfo != null) {
				return RightInfo.Directory;
			} else {
				throw new Exception("DualDirectoryListItem: no file information");
			}
		}
	}

	public bool File {
		get {
			return !Directory;
		}
	}

	/// <summary>
	/// Called from both info setters, so assigning a directory on one side and a file on the other
	/// throws whichever side is set second, including during deserialization.
	/// </summary>
	private void CheckSameFileType() {
		if (LeftInfo != null && RightInfo != null && LeftInfo.Directory != RightInfo.Directory) {
			throw new Exception("DualDirectoryListItem: both sides must be of same type");
		}
	}

	public FileInfoCache LeftInfo {
		get { return _LeftInfo; }
		set {
			_LeftInfo = value;
			CheckSameFileType();
		}
	}

	public FileInfoCache RightInfo {
		get { return _RightInfo; }
		set {
			_RightInfo = value;
			CheckSameFileType();
		}
	}

	public bool HasBoth {
		get {
			return HasLeft && HasRight;
		}
	}

	public bool HasLeft {
		get {
			return LeftInfo != null;
		}
	}

	public bool HasRight {
		get {
			return RightInfo != null;
		}
	}

	/// <summary>
	/// These attribute flags are true when either present side has the attribute set.
	/// </summary>
	public bool Archive {
		get {
			return (HasLeft && LeftInfo.Archive) || (HasRight && RightInfo.Archive);
		}
	}

	public bool Hidden {
		get {
			return (HasLeft && LeftInfo.Hidden) || (HasRight && RightInfo.Hidden);
		}
	}

	public bool System {
		get {
			return (HasLeft && LeftInfo.System) || (HasRight && RightInfo.System);
		}
	}

	public DirectoryListItem CreateLeftDirectoryListItem() {
		return new DirectoryListItem(LeftFileName, LeftInfo);
	}

	public DirectoryListItem CreateRightDirectoryListItem() {
		return new DirectoryListItem(RightFileName, RightInfo);
	}

	/// <summary>
	/// Blank for a missing side and for directories, so the list shows times only for files.
	/// </summary>
	public string LeftLastWriteTimeLocalDisplay {
		get {
			if (LeftInfo == null) {
				return string.Empty;
			}
			if (Directory) {
				return string.Empty;
			}
			return LeftInfo.LastWriteTimeLocal.ToString();
		}
	}

	public string RightLastWriteTimeLocalDisplay {
		get {
			if (RightInfo == null) {
				return string.Empty;
			}
			if (Directory) {
				return string.Empty;
			}
			return RightInfo.LastWriteTimeLocal.ToString();
		}
	}

	public long LeftSize {
		get {
			if (LeftInfo == null) {
				return 0;
			} else {
				return LeftInfo.Size;
			}
		}
	}

	public long RightSize {
		get {
			if (RightInfo == null) {
				return 0;
			} else {
				return RightInfo.Size;
			}
		}
	}

	/// <summary>
	/// Missing sides count as size 0, so a one-sided file reports its own size; e.g. left 10, right
	/// missing gives 10.
	/// </summary>
	public long PrimarySize {
		get {
			return Math.Max(LeftSize, RightSize);
		}
	}

	public string LeftSizeDisplay {
		get {
			if (LeftInfo == null) {
				return string.Empty;
			}
			if (Directory) {
				return string.Empty;
			}
			return LeftInfo.SizeAsDispStr;
		}
	}

	public string RightSizeDisplay {
		get {
			if (RightInfo == null) {
				return string.Empty;
			}
			if (Directory) {
				return string.Empty;
			}
			return RightInfo.SizeAsDispStr;
		}
	}

	/// <summary>
	/// Unlike LeftSizeDisplay these do not blank directories, so a directory's cached size is
	/// shown.
	/// </summary>
	public string LeftDirSizeDisplay {
		get {
			if (LeftInfo == null) {
				return string.Empty;
			}
			return LeftInfo.SizeAsDispStr;
		}
	}

	public string RightDirSizeDisplay {
		get {
			if (RightInfo == null) {
				return string.Empty;
			}
			return RightInfo.SizeAsDispStr;
		}
	}

	/// <summary>
	/// With neither info present this reports Right, since it only checks for Left.
	/// </summary>
	public Side Side {
		get {
			if (LeftInfo != null && RightInfo != null) {
				return LorneTor.Side.Both;
			} if (LeftInfo != null) {
				return LorneTor.Side.Left;
			} else {	// Must be Right
				return LorneTor.Side.Right;
			}
		}
	}

	/// <summary>
	/// Only an item on both sides can take its direction from either side. A one-sided item can
	/// only be copied toward its missing side.
	/// </summary>
	public bool EitherSideCanUpdateDirection() {
		return HasBoth;
	}

	/// <summary>
	/// A one-sided item counts as newer on its present side: left-only gives 1 and right-only gives
	/// -1, matching the "&gt;" and "&lt;" signs.
	/// </summary>
	public int CompareLastWriteTime(bool AllowHourDiff, int AllowSecondsDiff, int DaysOldFileDateNoTime) {
		switch (Side) {
		case LorneTor.Side.Both:
			return CompareFileStamp(LeftInfo.LastWriteTimeUtc, RightInfo.LastWriteTimeUtc, AllowHourDiff, AllowSecondsDiff, DaysOldFileDateNoTime);
		case LorneTor.Side.Left:
			return 1;
		case LorneTor.Side.Right:
			return -1;
		default:
			throw new Exception("Invalid side");
		}
	}

	/// <summary>
	/// Defaults: no one-hour allowance, zero seconds of slack, and -1 turns off date-only
	/// comparison of old files.
	/// </summary>
	public int CompareLastWriteTime() {
		return CompareLastWriteTime(false, 0, -1);
	}

	/// <summary>
	/// When DaysOldFileDateNoTime is 0 or more and either stamp is earlier than today minus that
	/// many days, both stamps are cut to their local date before comparing. E.g. with 30, a file 40
	/// days old that differs by only minutes compares equal.
	/// </summary>
	private int CompareFileStamp(DateTime FileStamp1, DateTime FileStamp2, bool AllowForHourDifference, int SecondsDifferenceAllowed, int DaysOldFileDateNoTime) {
		if (DaysOldFileDateNoTime > -1) {
			if (FileStamp1 < DateTime.Today.AddDays(0 - DaysOldFileDateNoTime) || FileStamp2 < DateTime.Today.AddDays(0 - DaysOldFileDateNoTime)) {
				FileStamp1 = FileStamp1.ToLocalTime().Date;
				FileStamp2 = FileStamp2.ToLocalTime().Date;
			}
		}
		return FileTools.CompareFileStamp(FileStamp1, FileStamp2, AllowForHourDifference, SecondsDifferenceAllowed);
	}

	/// <summary>
	/// The switch accepts only -1, 0 or 1 from the comparison, and any other value throws.
	/// Directories get an empty sign.
	/// </summary>
	public string LastWriteTimeSign {
		get {
			if (Directory) {
				return string.Empty;
			}
			switch (CompareLastWriteTime()) {
			case -1:
				return "<";
			case 0:
				return "=";
			case 1:
				return ">";
			default:
				throw new Exception("Invalid compare result");
			}
		}
	}

	/// <summary>
	/// Sizes are compared only when both sides exist; one-sided items give the same fixed 1 or -1
	/// as the time comparison.
	/// </summary>
	public int CompareSize() {
		switch (Side) {
		case LorneTor.Side.Both:
			return LeftInfo.Size.CompareTo(RightInfo.Size);
		case LorneTor.Side.Left:
			return 1;
		case LorneTor.Side.Right:
			return -1;
		default:
			throw new Exception("Invalid side");
		}
	}

	public string SizeSign {
		get {
			if (Directory) {
				return string.Empty;
			}
			switch (CompareSize()) {
			case -1:
				return "<";
			case 0:
				return "=";
			case 1:
				return ">";
			default:
				throw new Exception("Invalid compare result");
			}
		}
	}

	/// <summary>
	/// Same as SizeSign but directories are included, using their cached sizes.
	/// </summary>
	public string DirSizeSign {
		get {
			switch (CompareSize()) {
			case -1:
				return "<";
			case 0:
				return "=";
			case 1:
				return ">";
			default:
				throw new Exception("Invalid compare result");
			}
		}
	}

	/// <summary>
	/// Only left names take part, and case is ignored by uppercasing both when the static flag is
	/// off.
	/// </summary>
	public int CompareFileName(DualDirectoryListItem AnotherItem) {
		if (CaseSensitiveFileNameCompare) {
			return StrTools.CompareExact(LeftFileName, AnotherItem.LeftFileName);
		} else {
			return StrTools.CompareExact(LeftFileName.ToUpper(), AnotherItem.LeftFileName.ToUpper());
		}
	}

	public int CompareExtension(DualDirectoryListItem AnotherItem) {
		if (CaseSensitiveFileNameCompare) {
			return StrTools.CompareExact(LeftExtension, AnotherItem.LeftExtension);
		} else {
			return StrTools.CompareExact(LeftExtension.ToUpper(), AnotherItem.LeftExtension.ToUpper());
		}
	}

	/// <summary>
	/// Used for sorting by one column: items missing that side sort before items that have it, and
	/// two missing sides are equal.
	/// </summary>
	public int CompareLeftLastWriteTime(DualDirectoryListItem AnotherItem, bool AllowHourDiff, int AllowSecondsDiff, int DaysOldFileDateNoTime) {
		if (LeftInfo == null && AnotherItem.LeftInfo == null) {
			return 0;
		} else if (LeftInfo == null) {
			return -1;
		} else if (AnotherItem.LeftInfo == null) {
			return 1;
		}
		return CompareFileStamp(LeftInfo.LastWriteTimeUtc, AnotherItem.LeftInfo.LastWriteTimeUtc, AllowHourDiff, AllowSecondsDiff, DaysOldFileDateNoTime);
	}

	public int CompareLeftLastWriteTime(DualDirectoryListItem AnotherItem) {
		return CompareLeftLastWriteTime(AnotherItem, false, 0, -1);
	}

	public int CompareRightLastWriteTime(DualDirectoryListItem AnotherItem, bool AllowHourDiff, int AllowSecondsDiff, int DaysOldFileDateNoTime) {
		if (RightInfo == null && AnotherItem.RightInfo == null) {
			return 0;
		} else if (RightInfo == null) {
			return -1;
		} else if (AnotherItem.RightInfo == null) {
			return 1;
		}
		return CompareFileStamp(RightInfo.LastWriteTimeUtc, AnotherItem.RightInfo.LastWriteTimeUtc, AllowHourDiff, AllowSecondsDiff, DaysOldFileDateNoTime);
	}

	public int CompareRightLastWriteTime(DualDirectoryListItem AnotherItem) {
		return CompareRightLastWriteTime(AnotherItem, false, 0, -1);
	}

	public int CompareLeftSize(DualDirectoryListItem AnotherItem) {
		if (LeftInfo == null && AnotherItem.LeftInfo == null) {
			return 0;
		} else if (LeftInfo == null) {
			return -1;
		} else if (AnotherItem.LeftInfo == null) {
			return 1;
		}
		return LeftInfo.Size.CompareTo(AnotherItem.LeftInfo.Size);
	}

	public int CompareRightSize(DualDirectoryListItem AnotherItem) {
		if (RightInfo == null && AnotherItem.RightInfo == null) {
			return 0;
		} else if (RightInfo == null) {
			return -1;
		} else if (AnotherItem.RightInfo == null) {
			return 1;
		}
		return RightInfo.Size.CompareTo(AnotherItem.RightInfo.Size);
	}

	/// <summary>
	/// Orders by the sign text itself, so directories, whose sign is empty, sort before any file.
	/// </summary>
	public int CompareLastWriteTimeSign(DualDirectoryListItem AnotherItem) {
		return LastWriteTimeSign.CompareTo(AnotherItem.LastWriteTimeSign);
	}

	public int CompareSizeSign(DualDirectoryListItem AnotherItem) {
		return SizeSign.CompareTo(AnotherItem.SizeSign);
	}

	public int CompareDirSizeSign(DualDirectoryListItem AnotherItem) {
		return DirSizeSign.CompareTo(AnotherItem.DirSizeSign);
	}

	public override string ToString() {
		throw new Exception("Replace this with left and right versions");
	}

	public static bool CaseSensitiveFileNameCompare {
		get {
			return _CaseSensitiveFileNameCompare;
		}
		set {
			_CaseSensitiveFileNameCompare = value;
		}
	}

	/// <summary>
	/// The renaming of one side runs at once, but merging is lazy and happens only as the result is
	/// enumerated. Without transforms the lists are merged as given.
	/// </summary>
	public static IEnumerable<DualDirectoryListItem> TransformMerge(
		List<DirectoryListItem> LeftItems,
		List<DirectoryListItem> RightItems,
		SyncTransforms Transforms
	) {
		List<DirectoryListItem> TransformedItems;
		List<string> OriginalNames;

		if (Transforms == null || Transforms.Count == 0) {
			return Merge(LeftItems, RightItems, null, null, Transforms);
		}

		// The side being synced from keeps its names; the other side is renamed into its terms so
		// that matching entries compare equal, e.g. for LeftToRight the right items are
		// transformed RightToLeft. The kept original names let each result carry the real name on
		// that side.
		switch (Transforms.SequenceDirection) {
		case SyncDirectionType.LeftToRight:
			TransformItemNames(RightItems, SyncDirectionType.RightToLeft, Transforms, out TransformedItems, out OriginalNames);
			return Merge(LeftItems, TransformedItems, null, OriginalNames, Transforms);
		case SyncDirectionType.RightToLeft:
			TransformItemNames(LeftItems, SyncDirectionType.LeftToRight, Transforms, out TransformedItems, out OriginalNames);
			return Merge(TransformedItems, RightItems, OriginalNames, null, Transforms);
		default:
			throw new Exception("Invalid PrimaryDirection");
		}
	}

	/// <summary>
	/// Renames the given items in place: each DirectoryListItem's FileName is replaced by its
	/// transformed name. Items come back sorted by uppercased transformed name, directories first,
	/// and OriginalNames holds the pre-transform names at the same indexes.
	/// </summary>
	private static void TransformItemNames(
		List<DirectoryListItem> Items,
		SyncDirectionType TransformDirection,
		SyncTransforms Transforms,
		out List<DirectoryListItem> TransformedItems,
		out List<string> OriginalNames
	) {
		FileNameSortedList<DirectoryListItem> TransformedDirs;
		FileNameSortedList<DirectoryListItem> TransformedFiles;
		Dictionary<string, string> OriginalNameDictionary;

		TransformedDirs = new FileNameSortedList<DirectoryListItem>();
		TransformedFiles = new FileNameSortedList<DirectoryListItem>();
		OriginalNameDictionary = new Dictionary<string, string>();
		foreach (DirectoryListItem Item in Items) {
			string TransformedName;
			string UpperName;
			// Two items whose transformed names match ignoring case give the same key, and the
			// dictionary Add then throws.
			TransformedName = TransformItemName(Item.FileName, Item.Info.Directory, TransformDirection, Transforms);
			UpperName = TransformedName.ToUpper();
			// Maps the uppercased key back to the transformed name with its case, since the sorted
			// lists are keyed by the uppercased form.
			OriginalNameDictionary.Add(UpperName, TransformedName);
			if (Item.Info.Directory) {
				TransformedDirs.Add(UpperName, Item);
			} else {
				TransformedFiles.Add(UpperName, Item);
			}
		}

		// Repopulate with original items and transformed names in sorted order
		TransformedItems = new List<DirectoryListItem>();
		OriginalNames = new List<string>();
		// Directories are emitted before files so the output keeps the directory-before-file order
		// that Merge relies on.
		foreach (KeyValuePair<string, DirectoryListItem> KeyValue in TransformedDirs) {
			OriginalNames.Add(KeyValue.Value.FileName);
			KeyValue.Value.FileName = OriginalNameDictionary[KeyValue.Key];
			TransformedItems.Add(KeyValue.Value);
		}
		foreach (KeyValuePair<string, DirectoryListItem> KeyValue in TransformedFiles) {
			OriginalNames.Add(KeyValue.Value.FileName);
			KeyValue.Value.FileName = OriginalNameDictionary[KeyValue.Key];
			TransformedItems.Add(KeyValue.Value);
		}
	}

	private static string TransformItemName(string FileName, bool Directory, SyncDirectionType TransformDirection, SyncTransforms Transforms) {
		if (Directory) {
			return Transforms.TransformDirName(FileName, TransformDirection);
		} else {
			return Transforms.TransformFileName(FileName, TransformDirection);
		}
	}

	/// <summary>
	/// A two-pointer merge that needs both lists sorted the same way: directories before files,
	/// then by name using the current case setting. Each step hands one or both indexes to
	/// MergeMakeDualDirectoryListItem, which advances them through ref. When one list runs out, the
	/// rest of the other is emitted one-sided.
	/// </summary>
	public static IEnumerable<DualDirectoryListItem> Merge(
		List<DirectoryListItem> LeftItems,
		List<DirectoryListItem> RightItems,
		List<string> OriginalLeftNames,
		List<string> OriginalRightNames,
		SyncTransforms Transforms
	) {
		int LeftIndex;
		int RightIndex;
		
		LeftIndex = 0;
		RightIndex = 0;
		while (LeftIndex < LeftItems.Count || RightIndex < RightItems.Count) {
			if (LeftIndex >= LeftItems.Count) {
				yield return MergeMakeDualDirectoryListItem(Side.Right, LeftItems, RightItems, OriginalLeftNames, OriginalRightNames, ref LeftIndex, ref RightIndex, Transforms);
			} else if (RightIndex >= RightItems.Count) {
				yield return MergeMakeDualDirectoryListItem(Side.Left, LeftItems, RightItems, OriginalLeftNames, OriginalRightNames, ref LeftIndex, ref RightIndex, Transforms);
			// Files and folders never have same Name (Directory is always less than File)
			} else if (LeftItems[LeftIndex].Info.Directory != RightItems[RightIndex].Info.Directory) {
				if (LeftItems[LeftIndex].Info.Directory) {
					yield return MergeMakeDualDirectoryListItem(Side.Left, LeftItems, RightItems, OriginalLeftNames, OriginalRightNames, ref LeftIndex, ref RightIndex, Transforms);
				} else {
					yield return MergeMakeDualDirectoryListItem(Side.Right, LeftItems, RightItems, OriginalLeftNames, OriginalRightNames, ref LeftIndex, ref RightIndex, Transforms);
				}
			} else {
				string LeftName;
				string RightName;
				LeftName = LeftItems[LeftIndex].FileName;
				RightName = RightItems[RightIndex].FileName;
				if (CaseSensitiveFileNameCompare == false) {
					LeftName = LeftName.ToUpper();
					RightName = RightName.ToUpper();
				}
				// The switch accepts only -1, 0 or 1, and any other comparison value throws. Lower
				// names are emitted first, one-sided, and equal names pair into a Both item that
				// advances both lists.
				switch (StrTools.CompareExact(LeftName, RightName)) {
				case 0:
					yield return MergeMakeDualDirectoryListItem(Side.Both, LeftItems, RightItems, OriginalLeftNames, OriginalRightNames, ref LeftIndex, ref RightIndex, Transforms);
					break;
				case -1:
					yield return MergeMakeDualDirectoryListItem(Side.Left, LeftItems, RightItems, OriginalLeftNames, OriginalRightNames, ref LeftIndex, ref RightIndex, Transforms);
					break;
				case 1:
					yield return MergeMakeDualDirectoryListItem(Side.Right, LeftItems, RightItems, OriginalLeftNames, OriginalRightNames, ref LeftIndex, ref RightIndex, Transforms);
					break;
				default:
					throw new Exception("Invalid CompareTo result");
				}
			}
		}
	}

	/// <summary>
	/// Builds the item for the chosen side and advances LeftIndex, RightIndex or both, which keeps
	/// Merge's loop moving. With transforms, names come from the original-name lists when that side
	/// was renamed, otherwise from the items.
	/// </summary>
	private static DualDirectoryListItem MergeMakeDualDirectoryListItem(Side Side, List<DirectoryListItem> LeftItems, List<DirectoryListItem> RightItems, List<string> OriginalLeftNames, List<string> OriginalRightNames, ref int LeftIndex, ref int RightIndex, SyncTransforms Transforms) {
		DualDirectoryListItem Item;
		bool HaveTransforms;
		string LeftName;
		string RightName;

		HaveTransforms = (Transforms != null && Transforms.Count > 0);
		LeftName = null;
		RightName = null;

		switch (Side) {
		case Side.Both:
			if (HaveTransforms) {
				if (OriginalLeftNames != null) {
					LeftName = OriginalLeftNames[LeftIndex];
				} else {
					LeftName = LeftItems[LeftIndex].FileName;
				}
				if (OriginalRightNames != null) {
					RightName = OriginalRightNames[RightIndex];
				} else {
					RightName = RightItems[RightIndex].FileName;
				}
				Item = new DualDirectoryListItem(LeftName, RightName, LeftItems[LeftIndex].Info, RightItems[RightIndex].Info);
			} else {
				Item = new DualDirectoryListItem(LeftItems[LeftIndex], RightItems[RightIndex]);
			}
			LeftIndex++;
			RightIndex++;
			break;
		case Side.Left:
			if (HaveTransforms) {
				if (OriginalLeftNames != null) {
					LeftName = OriginalLeftNames[LeftIndex];
				} else {
					LeftName = LeftItems[LeftIndex].FileName;
				}
				// A left-only entry gets the name it would have on the right, derived by
				// transforming its left name LeftToRight, so a later copy knows its destination
				// name.
				RightName = TransformItemName(LeftName, LeftItems[LeftIndex].Info.Directory, SyncDirectionType.LeftToRight, Transforms);
				Item = new DualDirectoryListItem(LeftName, RightName, LeftItems[LeftIndex].Info, null);
			} else {
				Item = new DualDirectoryListItem(LeftItems[LeftIndex], null);
			}
			LeftIndex++;
			break;
		case Side.Right:
			if (HaveTransforms) {
				if (OriginalRightNames != null) {
					RightName = OriginalRightNames[RightIndex];
				} else {
					RightName = RightItems[RightIndex].FileName;
				}
				// Mirrors the left-only case: the missing left name is derived by transforming the
				// right name RightToLeft.
				LeftName = TransformItemName(RightName, RightItems[RightIndex].Info.Directory, SyncDirectionType.RightToLeft, Transforms);
				Item = new DualDirectoryListItem(LeftName, RightName, null, RightItems[RightIndex].Info);
			} else {
				Item = new DualDirectoryListItem(null, RightItems[RightIndex]);
			}
			RightIndex++;
			break;
		default:
			throw new Exception("Invalid Side");
		}
		return Item;
	}

	/// <summary>
	/// Rebuilt from the stored name and cloned infos, so a name such as "a|b" survives the copy.
	/// </summary>
	public object Clone() {
		DirectoryListItem LeftItem = null;
		DirectoryListItem RightItem = null;

		if (HasLeft) {
			LeftItem = new DirectoryListItem(LeftFileName, (FileInfoCache) (this.LeftInfo.Clone()));
		}
		if (HasRight) {
			RightItem = new DirectoryListItem(RightFileName, (FileInfoCache) (this.RightInfo.Clone()));
		}

		// Passing the stored name as the left name with no right name keeps _FileName unchanged
		// instead of joining it again.
		return new DualDirectoryListItem(_FileName, null, LeftItem == null ? null : LeftItem.Info, RightItem == null ? null : RightItem.Info);
	}

	/// <summary>
	/// Writes the name first, then a LeftInfo or RightInfo section only for sides that exist, so a
	/// missing side reads back as null.
	/// </summary>
	public void GenericSerialize(ObjectGenericSerializer Serializer) {
		Serializer.StartSection("DualDirItem");
		Serializer.NameValue("FileName", _FileName);
		if (LeftInfo != null) {
			Serializer.StartSection("LeftInfo");
			LeftInfo.GenericSerialize(Serializer);
			Serializer.EndSection();
		}
		if (RightInfo != null) {
			Serializer.StartSection("RightInfo");
			RightInfo.GenericSerialize(Serializer);
			Serializer.EndSection();
		}
		Serializer.EndSection();
	}

	public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer) {
		DeSerializer.ReadSectionStart("DualDirItem");
		// Peeks before reading so the loop stops at the closing section without consuming it; the
		// final ReadEndSection consumes it.
		for (ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem(); Item.Type != ObjectGenericDeSerializerItemType.EndSection; Item = DeSerializer.PeekItem()) {
			switch (Item.Type) {
			case ObjectGenericDeSerializerItemType.StartSection:
				if (Item.Name == "LeftInfo") {
					DeSerializer.ReadSectionStart("LeftInfo");
					// Assigned through the setters, so reading a LeftInfo and a RightInfo of
					// different types throws.
					LeftInfo = new FileInfoCache(DeSerializer);
					DeSerializer.ReadEndSection();
				} else if (Item.Name == "RightInfo") {
					DeSerializer.ReadSectionStart("RightInfo");
					RightInfo = new FileInfoCache(DeSerializer);
					DeSerializer.ReadEndSection();
				} else {
					// Unknown sections are read and skipped to their end.
					DeSerializer.ReadItem();
					DeSerializer.ReadPastEndSection();
				}
				break;
			case ObjectGenericDeSerializerItemType.NameValue:
				// Name-value items other than FileName are read and ignored.
				Item = DeSerializer.ReadItem();
				if (Item.Name == "FileName") {
					_FileName = Item.ValueAsString;
				}
				break;
			default:
				throw new Exception("Invalid item type");
			}
		}
		DeSerializer.ReadEndSection();
	}
}

}
