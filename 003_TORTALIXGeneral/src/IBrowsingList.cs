namespace TORTALIX.General
{
	/// <summary>
	/// Describes the browsable nature of a single object or list of objects, for a list or grid view (like
	/// grid of rows and commmands to navigate through them).
	/// </summary>
	/// <remarks>
	/// The user interface will typically keep track of its own browsing commands (via enumerated values), 
	/// which should all stay internal to the user interface (meaning the list of procedures have no enumerations).
	/// </remarks>
	public interface IBrowsingList
	{
		/// <summary>
		/// Each IsProvided query tells the caller whether the matching operation is supported for
		/// that list, so it should be checked first.
		/// </summary>
		bool BrowsingListCountIsProvided(object ListId);
		int BrowsingListCount(object ListId);
		bool BrowsingListPositionIsProvided(object ListId);
		/// <summary>
		/// Items are identified by a key array rather than a single value, so compound keys are
		/// supported.
		/// </summary>
		int BrowsingListPosition(object ListId, object[] ItemId);
		bool BrowsingListAtStartIsProvided(object ListId);
		bool BrowsingListAtStart(object ListId, object[] ItemId);
		bool BrowsingListAtEndIsProvided(object ListId);
		bool BrowsingListAtEnd(object ListId, object[] ItemId);
		bool BrowsingListMoveFirstIsProvided(object ListId);
		object BrowsingListMoveFirst(object ListId);
		bool BrowsingListMoveLastIsProvided(object ListId);
		object BrowsingListMoveLast(object ListId);
		/// <summary>
		/// Move methods change the current item, while the Peek methods below only return an item
		/// and leave the current one unchanged.
		/// </summary>
		object BrowsingListMoveNext(object ListId, object[] ItemId);
		object BrowsingListMovePrevious(object ListId, object[] ItemId);
		bool BrowsingListMoveToPositionIsProvided(object ListId);
		object BrowsingListMoveToPosition(object ListId, int Position);
		object BrowsingListMoveToId(object ListId, object[] ItemId);
		object BrowsingListCurrent(object ListId);
		int BrowsingListCurrentPosition(object ListId);
		bool BrowsingListPeekFirstIsProvided(object ListId);
		object BrowsingListPeekFirst(object ListId);
		object BrowsingListPeekNext(object ListId, object[] ItemId);
		object BrowsingListPeekPrevious(object ListId, object[] ItemId);
		bool BrowsingListPeekLastIsProvided(object ListId);
		object BrowsingListPeekLast(object ListId);
		object BrowsingListPeekId(object ListId, object[] ItemId);
		/// <summary>
		/// Raised when the browsing list changes, so any cached count or position should be reread.
		/// </summary>
		event BrowsingListChangedEventHandler BrowsingListChanged;
	}
}
