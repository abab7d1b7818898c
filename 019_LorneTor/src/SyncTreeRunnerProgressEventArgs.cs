/*
 * Progress event data holding a message, two byte counters and a Cancel flag, all writable after
 * construction.
 */
using System;

namespace LorneTor
{
	public class SyncTreeRunnerProgressEventArgs : EventArgs
	{
		#region Private variables
		private string _Message;
		private long _BytesProcessed;
		private long _BytesProcessedProgress;
		private bool _Cancel;
		#endregion Private variables

		#region Constructors & Destructors
		public SyncTreeRunnerProgressEventArgs(string Message)
		{
			_Message = Message;
		}

		#endregion Constructors & Destructors

		#region Public Members
		public string Message
		{
			get { return _Message; }
			set { _Message = value; }
		}

		public long BytesProcessed
		{
			get { return _BytesProcessed; }
			set { _BytesProcessed = value; }
		}
		
		public long BytesProcessedProgress
		{
			get { return _BytesProcessedProgress; }
			set { _BytesProcessedProgress = value; }
		}

		/// <summary>
		/// Starts false; because the args object is shared by reference, a value set by a handler
		/// is visible to the code that raised the event once the handler returns.
		/// </summary>
		public bool Cancel
		{
			get { return _Cancel; }
			set { _Cancel = value; }
		}
		#endregion Public Members
	}
}
