/*
 * Carries a transfer's byte counts to TransferProgress handlers and lets a handler ask to stop.
 * AdvancedWebClient creates a new instance for each event and reads Cancel after the handlers
 * return. Setting Cancel to true makes the client cancel the transfer on its next progress
 * callback. The byte counts are settable, but the client does not read them back.
 */
using System;

namespace TORTALIX.General
{
	//===========================================================================================
	/// <summary>
	/// Summary description for AdvancedWebClientTransferProgressEventArgs.
	/// </summary>
	public class AdvancedWebClientTransferProgressEventArgs : EventArgs
	{
		private long _TotalBytes;
		private long _BytesProcessed;
		/// <summary>
		/// False by default, so a progress event cancels nothing unless a handler sets it.
		/// </summary>
		private bool _Cancel;

		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for AdvancedWebClientTransferProgressEventArgs constructor
		/// </summary>            
		public AdvancedWebClientTransferProgressEventArgs(long TotalBytes, long BytesProcessed)
		{
			_TotalBytes = TotalBytes;
			_BytesProcessed = BytesProcessed;
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for TotalBytes
		/// </summary>
		public long TotalBytes
		{
			get { return _TotalBytes; }
			set { _TotalBytes = value; }
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for BytesProcessed
		/// </summary>
		public long BytesProcessed
		{
			get { return _BytesProcessed; }
			set { _BytesProcessed = value; }
		}
		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Summary description for Cancel
		/// </summary>
		public bool Cancel
		{
			get { return _Cancel; }
			set { _Cancel = value; }
		}
		//-------------------------------------------------------------------------------------------
	}
	//===========================================================================================
}
