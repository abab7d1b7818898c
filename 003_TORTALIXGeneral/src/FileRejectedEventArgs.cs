/*
 * Event data holding a single change item, which a handler can read or replace through the
 * settable ChangeItem property.
 */
using System;

namespace TORTALIX.General
{
	//===========================================================================================
	/// <summary>
	/// Summary description for FileRejectedEventArgs.
	/// </summary>
	public class FileRejectedEventArgs : EventArgs
	{
		/// <summary>
		/// The only field; it may be null, since the constructor does not check its argument.
		/// </summary>
		private AdvancedFileSystemWatcherChangeItem _ChangeItem;

		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for FileRejectedEventArgs constructor
		/// </summary>
		public FileRejectedEventArgs(AdvancedFileSystemWatcherChangeItem ChangeItem)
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
			set { _ChangeItem = value; }
		}
		//-------------------------------------------------------------------------------------------    
	}
	//===========================================================================================
}
