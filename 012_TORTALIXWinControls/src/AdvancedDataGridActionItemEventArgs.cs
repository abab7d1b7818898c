/*
 * Carries the index of the grid row that an action-item event refers to; the index is set once by
 * the constructor and then only read.
 */
using System;

namespace TORTALIX.WinControls
{
   public class AdvancedDataGridActionItemEventArgs:EventArgs
    {
        private int _RowIndex; 
            public AdvancedDataGridActionItemEventArgs(int RowIndex)
        {
            _RowIndex = RowIndex;
        }
        public int RowIndex
        {
            get
            {
                return _RowIndex;
            }
        }
    }
}
