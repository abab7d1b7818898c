namespace TORTALIX.General
{
	/// <summary>
	/// Whether a changed item is a file or a directory; Unknown until it has been looked at.
	/// </summary>
	public enum AdvancedFileSystemWatcherItemType
	{
		Unknown,
		File,
		Dir,
	}
}
