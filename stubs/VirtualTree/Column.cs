// Stands in for Infralution VirtualTree's Column, its column list and ColumnAutoSizePolicy: only the
// members the parts call, written from their call sites.
using System;
using System.ComponentModel;
using System.Drawing;
using Infralution.Controls;

namespace Infralution.Controls.VirtualTree
{
    /// <summary>
    /// How a column's width follows its content.
    /// </summary>
    public enum ColumnAutoSizePolicy
    {
        /// <summary>The width is only changed by code or by the user.</summary>
        Manual,
        /// <summary>The width is set to the widest visible cell.</summary>
        AutoSize,
        /// <summary>The width grows to the widest visible cell but never shrinks.</summary>
        AutoIncrease
    }

    /// <summary>
    /// A column of the tree: header caption, width, styles, sort direction and optional cell editor.
    /// </summary>
    public class Column
    {
        private string _Name = string.Empty;
        private string _Caption = string.Empty;
        private int _Width = 100;
        private int _MinWidth = 10;
        private bool _Movable = true;
        private bool _Sortable = true;
        private ColumnAutoSizePolicy _AutoSizePolicy = ColumnAutoSizePolicy.Manual;
        private Style _HeaderStyle;
        private Style _CellStyle;
        private CellEditor _CellEditor;
        private ListSortDirection _SortDirection = ListSortDirection.Ascending;
        private VirtualTree _Tree;

        public Column()
        {
            _HeaderStyle = new Style();
            _HeaderStyle.HorzAlignment = StringAlignment.Center;
            _HeaderStyle.ForeColor = SystemColors.ControlText;
            _CellStyle = new Style();
        }

        public string Name { get { return _Name; } set { _Name = value; } }

        public string Caption
        {
            get { return _Caption; }
            set { _Caption = value; Changed(); }
        }

        public int Width
        {
            get { return _Width; }
            set
            {
                int NewWidth = Math.Max(value, _MinWidth);
                if (NewWidth == _Width)
                    return;
                _Width = NewWidth;
                Changed();
            }
        }

        public int MinWidth
        {
            get { return _MinWidth; }
            set
            {
                _MinWidth = Math.Max(0, value);
                if (_Width < _MinWidth)
                    Width = _MinWidth;
            }
        }

        public bool Movable { get { return _Movable; } set { _Movable = value; } }
        public bool Sortable { get { return _Sortable; } set { _Sortable = value; } }

        public ColumnAutoSizePolicy AutoSizePolicy
        {
            get { return _AutoSizePolicy; }
            set { _AutoSizePolicy = value; Changed(); }
        }

        public Style HeaderStyle { get { return _HeaderStyle; } }
        public Style CellStyle { get { return _CellStyle; } }

        public CellEditor CellEditor
        {
            get { return _CellEditor; }
            set { _CellEditor = value; Changed(); }
        }

        /// <summary>
        /// Direction of the sort when this is the tree's sort column; changing it on the sort column
        /// tells the tree the sort changed.
        /// </summary>
        public ListSortDirection SortDirection
        {
            get { return _SortDirection; }
            set
            {
                if (_SortDirection == value)
                    return;
                _SortDirection = value;
                if (_Tree != null && _Tree.SortColumn == this)
                    _Tree.SortChanged();
            }
        }

        internal VirtualTree Tree { get { return _Tree; } set { _Tree = value; } }

        private void Changed()
        {
            if (_Tree != null)
                _Tree.ColumnChanged(this);
        }
    }

    /// <summary>
    /// The tree's columns in display order; every add, remove, move or change is reported through ListChanged.
    /// </summary>
    public class ColumnList : BindingList<Column>
    {
        private VirtualTree _Tree;

        internal ColumnList(VirtualTree tree)
        {
            _Tree = tree;
        }

        protected override void InsertItem(int index, Column item)
        {
            item.Tree = _Tree;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, Column item)
        {
            this[index].Tree = null;
            item.Tree = _Tree;
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            Column Removed = this[index];
            base.RemoveItem(index);
            // The same column object may already be back in the list (remove then insert moves it).
            if (!Contains(Removed))
                Removed.Tree = null;
        }

        protected override void ClearItems()
        {
            foreach (Column col in this)
                col.Tree = null;
            base.ClearItems();
        }
    }
}
