/*
 * Event data describing one update to a change log: the kind of update, the affected change item
 * and an index. UpdateType is fixed at construction, while a handler can replace the item and the
 * index.
 */
using System;

namespace TORTALIX.General
{
	//===========================================================================================
	/// <summary>
	/// Summary description for ChangeLogUpdatedEventArgs.
	/// </summary>
	public class ChangeLogUpdatedEventArgs : EventArgs
	{
		/// <summary>
		/// Read-only after construction, unlike ChangeItem and Index.
		/// </summary>
		private ChangeLogUpdateType _UpdateType;
		private AdvancedFileSystemWatcherChangeItem _ChangeItem;
		/// <summary>
		/// Stored as given; this class does not check it against any list.
		/// </summary>
		private int _Index;

		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for ChangelogUpdatedEventArgs constructor
		/// </summary>
		public ChangeLogUpdatedEventArgs(ChangeLogUpdateType UpdateType, AdvancedFileSystemWatcherChangeItem ChangeItem, int Index)
		{
			_UpdateType = UpdateType;
			_ChangeItem = ChangeItem;
			_Index = Index;
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for UpdateType
		/// </summary>
		public ChangeLogUpdateType UpdateType
		{
			get { return _UpdateType; }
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
