/*
 * Event data for one file name, with a check interval that starts at 5 and that a handler can
 * change; the value is not range checked.
 */
using System;

namespace TORTALIX.General
{
	/// <summary>
	/// Summary description for SetCheckIntervalEventArgs.
	/// </summary>
	public class SetCheckIntervalEventArgs : EventArgs
	{
		private string _FileName;
		private int _CheckInterval = 5;
		public SetCheckIntervalEventArgs(string FileName)
		{
			_FileName = FileName;
		}
		public int CheckInterval { get { return _CheckInterval; } set { _CheckInterval = value; } }
		public string FileName { get { return _FileName; } }
	}
}
