/*
 * Event data for a click on a lookup button in a grid cell: the column, its index, the row index
 * and two points. The setters are internal, so the values are filled in after the parameterless
 * constructor by code in this assembly, and outside handlers can only read them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace TORTALIX.WinControls
{
    public class LookupButtonClickEventArgs : EventArgs
    {
        /// <summary>
        /// Null until the raiser assigns it.
        /// </summary>
        private DataGridViewColumn _Column = null;
        private int _ColumnIndex;
        private int _RowIndex;
        private Point _Location;
        private Point _ButtonLocation;
        /// <summary>
        /// Every field keeps its default (null, 0, or a Point at 0,0) until it is set.
        /// </summary>
        public LookupButtonClickEventArgs()
        {
        }
        public DataGridViewColumn Column
        {
            get
            {
                return _Column;
            }
            internal set
            {
                _Column = value;
            }
        }
        public int ColumnIndex
        {
            get
            {
                return _ColumnIndex;
            }
            internal set
            {
                _ColumnIndex = value;
            }
        }
        public int RowIndex
        {
            get
            {
                return _RowIndex;
            }
            internal set
            {
                _RowIndex = value;
            }
        }
        public Point Location
        {
            get
            {
                return _Location;
            }
            internal set
            {
                _Location = value;
            }
        }
        public Point ButtonLocation
        {
            get
            {
                return _ButtonLocation;
            }
            internal set
            {
                _ButtonLocation = value;
            }
        }
    }
}
