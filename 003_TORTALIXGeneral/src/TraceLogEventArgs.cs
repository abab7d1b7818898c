/*
 * Read-only event data for a trace message: the message text, an optional change item, and the
 * local time at which the args object was created.
 */
using System;

namespace TORTALIX.General
{
	//===========================================================================================
	/// <summary>
	/// Summary description for TraceLogEventArgs.
	/// </summary>
	public class TraceLogEventArgs : EventArgs
	{
		/// <summary>
		/// May be null; neither the constructor nor the getter checks it.
		/// </summary>
		private AdvancedFileSystemWatcherChangeItem _ChangeItem;
		/// <summary>
		/// Set from the local clock when the object is built, not when a handler reads it.
		/// </summary>
		private DateTime _Occurred = DateTime.Now;
		private string _Message = string.Empty;

		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for TraceLogEventArgs constructor
		/// </summary>
		public TraceLogEventArgs(AdvancedFileSystemWatcherChangeItem ChangeItem, string Message)
		{
			_ChangeItem = ChangeItem;
			_Message = Message;
		}
		//-------------------------------------------------------------------------------------------
		public DateTime Occurred
		{
			get { return _Occurred; }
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
		/// Summary description for Message
		/// </summary>
		public string Message
		{
			get { return _Message; }
		}
		//-------------------------------------------------------------------------------------------
	}
	//===========================================================================================
}
