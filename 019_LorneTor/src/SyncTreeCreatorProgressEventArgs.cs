/*
 * Carries a progress message to Progress handlers and a Cancel flag that NotifyProgess turns into
 * a UserCancelled abort.
 */
using System;

namespace LorneTor
{
	public class SyncTreeCreatorProgressEventArgs : EventArgs
	{
		public SyncTreeCreatorProgressEventArgs (string Message)
		{
			_Message = Message;
		}
		private string _Message;
		public string Message
		{
			get { return _Message; }
			set { _Message = value; }
		}

		private bool _Cancel;
		public bool Cancel
		{
			get { return _Cancel; }
			set { _Cancel = value; }
		}
	}
}
