namespace TORTALIX.General
{
	/// <summary>
	/// How the change log was updated.
	/// </summary>
	public enum ChangeLogUpdateType
	{
		Added,
		Updated,
		Removed,
	}
}
