/*
 * Event data for moving a grid row from one index to another. Both indices are fixed at
 * construction, and AllowMove is the only writable member, so a handler can answer by clearing it.
 */
using System;

namespace TORTALIX.WinControls
{
    public class AdvancedDataGridRowDragEventArgs : EventArgs
    {
        private int _FromIndex;
        private int _ToIndex;
        /// <summary>
        /// Starts true; only a handler that sets it to false changes it.
        /// </summary>
        private bool _AllowMove = true;
            public AdvancedDataGridRowDragEventArgs(int FromIndex, int ToIndex)
        {
            _FromIndex = FromIndex;
            _ToIndex = ToIndex;
        }
        public int FromIndex
        {
            get
            {
                return _FromIndex;
            }
        }
        public int ToIndex
        {
            get
            {
                return _ToIndex;
            }
        }
        public bool AllowMove
        {
            get
            {
                return _AllowMove;
            }
            set
            {
                _AllowMove = value;
            }
        }
    }
}
