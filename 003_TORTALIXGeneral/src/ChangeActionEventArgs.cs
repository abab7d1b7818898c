using System;

namespace TORTALIX.General
{
	//===========================================================================================
	/// <summary>
	/// Summary description for ChangeActionEventArgs.
	/// </summary>
	public class ChangeActionEventArgs : EventArgs
	{
		private AdvancedFileSystemWatcherChangeItem _ChangeItem;
		/// <summary>
		/// Set by the handler to have the item taken out of the queue.
		/// </summary>
		private bool _RemoveItem;
		/// <summary>
		/// Set by the handler when it changed the item.
		/// </summary>
		private bool _ItemUpdated;
		private string _Message = string.Empty;

		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for ChangeActionEventArgs constructor
		/// </summary>
		public ChangeActionEventArgs(AdvancedFileSystemWatcherChangeItem ChangeItem)
		{
			_ChangeItem = ChangeItem;
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for ChangeItem
		/// </summary>
		public AdvancedFileSystemWatcherChangeItem ChangeItem
		{
			get { return _ChangeItem; }
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for RemoveItem
		/// </summary>
		public bool RemoveItem
		{
			get { return _RemoveItem; }
			set { _RemoveItem = value; }
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for ItemUpdated
		/// </summary>
		public bool ItemUpdated
		{
			get { return _ItemUpdated; }
			set { _ItemUpdated = value; }
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for Message
		/// </summary>
		public string Message
		{
			get { return _Message; }
			set { _Message = value; }
		}
		//-------------------------------------------------------------------------------------------    
	}
	//===========================================================================================
}
