namespace TORTALIX.General
{
	/// <summary>
	/// State of one watched directory.
	/// </summary>
	public enum AdvancedFileSystemWatchStatus
	{
		NotWatching,
		Watching,
		PathDoesNotExist,
		Error,
		Removed,
	}
}
