/*
 * Event data carrying one SyncTree item and an optional message; the constructor sets only the
 * item, so Message stays null until a sender or handler assigns it.
 */
using System;
using System.Windows.Forms;

using TORTALIX.General;
using TORTALIX.AWS;
using TORTALIX.Cloud;
using VELSAVAN;

namespace LorneTor
{
	public class SyncItemInfoEventArgs : EventArgs
	{
		private SyncTree _Item;
		private string _Message;

		public SyncItemInfoEventArgs(SyncTree Item)
		{
			_Item = Item;
		}

		public SyncTree Item
		{
			get { return _Item; }
			set { _Item = value; }
		}

		public string Message
		{
			get { return _Message; }
			set { _Message = value; }
		}
	}
}
