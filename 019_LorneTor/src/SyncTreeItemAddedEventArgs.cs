/*
 * Carries the node just attached to the plan to ItemAdded handlers, before Stats counts it.
 */
using System;
namespace LorneTor
{
	public class SyncTreeItemAddedEventArgs : EventArgs
	{
		public SyncTreeItemAddedEventArgs(SyncTree Item)
		{
			_Item = Item;
		}
		
		private SyncTree _Item;
		public SyncTree Item 
		{
			get
			{
				return _Item;
			}
			set
			{
				_Item = value;
			}
		}
	}
}
