using System;

namespace TORTALIX.General
{
	//===========================================================================================
	/// <summary>
	/// Summary description for ValidateChangeItemEventArgs.
	/// </summary>
	public class ValidateChangeItemEventArgs : EventArgs
	{
		private AdvancedFileSystemWatcherChangeItem _ChangeItem;
		/// <summary>
		/// Items are valid unless a handler sets this to false.
		/// </summary>
		private bool _Valid = true;
		private string _Message = string.Empty;

		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for ValidateChangeItemEventArgs constructor
		/// </summary>
		public ValidateChangeItemEventArgs(AdvancedFileSystemWatcherChangeItem ChangeItem)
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
		/// Summary description for Valid
		/// </summary>
		public bool Valid
		{
			get { return _Valid; }
			set { _Valid = value; }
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
