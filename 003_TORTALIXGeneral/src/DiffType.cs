namespace TORTALIX.General
{
	/// <summary>
	/// Selects how much of the compared files a difference report shows, from everything down to
	/// changed rows only.
	/// </summary>
	public enum DiffType
	{
		/// <summary>
		/// A full re-creation of the source file
		/// </summary>
		Full,
		/// <summary>
		/// Rows that have changed, plus the preceeding and subcequent rows
		/// </summary>
		Context,
		/// <summary>
		/// Only rows that have changes
		/// </summary>
		ChangesOnly,
		/// <summary>
		/// Only rows that have changes, except they show changed contents for both source and destination files in the same table (using column span).
		/// </summary>
		ChangesOnlySingleSide,
	}
}
