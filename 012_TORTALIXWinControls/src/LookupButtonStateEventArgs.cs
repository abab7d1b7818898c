/*
 * Event data for deciding whether a cell's lookup button is shown and usable. The row, column
 * index, column and data object are fixed at construction, while Visible and Enabled stay writable
 * so a handler can switch the button off.
 */
using System;
using System.Windows.Forms;

namespace TORTALIX.WinControls
{
    public class LookupButtonStateEventArgs : EventArgs
    {
        private int _RowIndex;
        private int _ColumnIndex;
        private DataGridViewColumn _Column;
        /// <summary>
        /// Stored as given; nothing here checks it for null.
        /// </summary>
        private object _DataObject;
        /// <summary>
        /// Both flags start true, so they change only if a handler explicitly sets one of them to
        /// false.
        /// </summary>
        private bool _Visible = true;
	private bool _Enabled = true;
	
        public LookupButtonStateEventArgs(int RowIndex, int ColumnIndex, DataGridViewColumn Column, object DataObject)
        {
            _RowIndex = RowIndex;
            _ColumnIndex = ColumnIndex;
            _Column = Column;
            _DataObject = DataObject;
        }
        public int RowIndex
        {
            get
            {
                return _RowIndex;
            }
        }
        public int ColumnIndex
        {
            get
            {
                return _ColumnIndex;
            }
        }
        public DataGridViewColumn Column
        {
            get
            {
                return _Column;
            }
        }
        public object DataObject
        {
            get
            {
                return _DataObject;
            }
        }
        public bool Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                _Visible = value;
            }
        }
        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                _Enabled = value;
            }
        }
    }
}
