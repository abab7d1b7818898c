/*
 * Declares the enumerations used across the sync code. Each enum starts at zero with its first
 * member, so an unassigned field of one of these types holds that member, such as Side.Both or
 * SyncDirectionType.None.
 */
namespace LorneTor
{
	public enum AbortReason
	{
		None,
		UserCancelled,
		LostConnection,
		LicenseExceeded,
		OutOfMemory
	}

	public enum CmdMode
	{
		Windows,
		WindowsBackground,
		DosCommand
	}

	public enum CmdOperation
	{
		CreatePlan,
		RunSyncNow
	}

	public enum FileCheckedStatus
	{
		UnChecked,
		UnCheckedPartially,
		Checked,
		CheckedPartially
	}

	public enum FileSystemSnapshotFileState
	{
		New,
		Unchanged,
		Updated,
		Delete
	}

	public enum HomePairDoubleClick
	{
		Settings,
		Explorer,
		SyncPlan,
		SyncNow
	}

	public enum InstantSyncSideType
	{
		None,
		Both,
		Left,
		Right
	}

	public enum ModifiedBothSidesActionType
	{
		Manual,
		Newest,
		Oldest,
		LeftToRight,
		RightToLeft
	}

	/// <summary>
	/// WorkFiles turns only Left and Right into a transform direction and throws for Both or None.
	/// Note that default(Side) is Both, not None.
	/// </summary>
	public enum Side
	{
		Both,
		Left,
		Right,
		None
	}

	public enum SyncActionType
	{
		None,
		Unknown,
		ModifiedOnBothSides,
		CopyLeftToRight,
		CopyRightToLeft,
		StampLeftToRight,
		StampRightToLeft,
		MoveLeftToRight,
		MoveRightToLeft,
		MoveLeftToRightDeleteStage,
		MoveRightToLeftDeleteStage,
		Delete
	}

	public enum SyncArchiveType
	{
		None,
		Off,
		NoPatternMatch,
		No,
		Yes
	}

	/// <summary>
	/// WorkFiles uses LeftToRight and RightToLeft as transform directions: a left file is
	/// transformed LeftToRight on opening and back RightToLeft on saving, and the right side does
	/// the reverse.
	/// </summary>
	public enum SyncDirectionType
	{
		None,
		Both,
		LeftToRight,
		RightToLeft
	}

	public enum SyncFileContentType
	{
		Any,
		Same,
		Different
	}

	public enum SyncLocationImageType
	{
		Folder,
		Cloud,
		Computer,
		Laptop,
		Pda,
		Server,
		UsbDrive,
		UsbStick,
		Cd,
		IPad,
		IPhone,
		OneDrive,
		FTP,
		AmazonS3,
		Wasabi,
		Pilvio,
		GoogleDrive,
		BackblazeB2,
		TORTALIXFileServer,
		MultiDrive
	}

	public enum SyncLocationStatus
	{
		Unknown,
		Disabled,
		Available,
		NotAvailable
	}

	public enum SyncLocationType
	{
		FileSystem,
		Outlook
	}

	public enum SyncLogicType
	{
		Mirror,
		Synchronize,
		FullCompare,
		Custom
	}

	public enum SyncPairImageSize
	{
		Small,
		Large
	}

	public enum SyncPairStatus
	{
		None,
		PreparingPlan,
		Synchronizing
	}

	public enum SyncResult
	{
		NotStarted,
		InProgress,
		Succeeded,
		Failed
	}
}
