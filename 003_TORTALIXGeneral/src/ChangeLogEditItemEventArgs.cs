/*
 * Event data pairing a change item with an integer Index. Both are settable, so a handler can
 * replace the item or the position it was given; nothing here checks the index against a list.
 */
using System;

namespace TORTALIX.General
{
	//===========================================================================================
	/// <summary>
	/// Summary description for ChangelogEditItemEventArgs.
	/// </summary>
	public class ChangeLogEditItemEventArgs : EventArgs
	{
		private AdvancedFileSystemWatcherChangeItem _ChangeItem;
		/// <summary>
		/// Stored as given; any int, including a negative one, is accepted.
		/// </summary>
		private int _Index;

		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for ChangelogEditItemEventArgs constructor
		/// </summary>
		public ChangeLogEditItemEventArgs(AdvancedFileSystemWatcherChangeItem ChangeItem, int Index)
		{
			_ChangeItem = ChangeItem;
			_Index = Index;
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for ChangeItem
		/// </summary>
		public AdvancedFileSystemWatcherChangeItem ChangeItem
		{
			get { return _ChangeItem; }
			set { _ChangeItem = value; }
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for Index
		/// </summary>
		public int Index
		{
			get { return _Index; }
			set { _Index = value; }
		}
		//-------------------------------------------------------------------------------------------    
	}
	//===========================================================================================
}
