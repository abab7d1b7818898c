// Stands in for Infralution VirtualTree's Row: only the members the parts call, written from their
// call sites.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infralution.Controls.VirtualTree
{
    /// <summary>
    /// One row of the tree: the item it shows, its place in the hierarchy and whether its
    /// children are shown. Children are asked for through the tree's GetChildren event when first
    /// needed and kept until updated.
    /// </summary>
    public class Row
    {
        private VirtualTree _Tree;
        private Row _ParentRow;
        private object _Item;
        private int _Level;
        private bool _Expanded;
        internal List<Row> ChildRows;        // null until the children have been asked for
        internal bool Detached;              // set once the row has left the tree
        internal RowData Data;               // cached row data, cleared on update
        internal RowWidget Widget;           // cached widget, cleared on update

        internal Row(VirtualTree tree, Row parentRow, object item)
        {
            _Tree = tree;
            _ParentRow = parentRow;
            _Item = item;
            _Level = (parentRow == null) ? 0 : parentRow._Level + 1;
        }

        public object Item { get { return _Item; } }

        public Row ParentRow { get { return _ParentRow; } }

        /// <summary>
        /// Depth in the hierarchy; the root row is level 0.
        /// </summary>
        public int Level { get { return _Level; } }

        internal VirtualTree Tree { get { return _Tree; } }

        /// <summary>
        /// Index of the row among the rows shown, in display order; -1 when the row is not shown.
        /// </summary>
        public int RowIndex { get { return _Tree.GetRowIndex(this); } }

        /// <summary>
        /// Whether the children are shown. Expanding raises the tree's RowExpand event.
        /// </summary>
        public bool Expanded
        {
            get { return _Expanded; }
            set
            {
                if (value)
                    _Tree.ExpandRow(this, true);
                else
                    _Tree.CollapseRow(this);
            }
        }

        internal void SetExpanded(bool value)
        {
            _Expanded = value;
        }

        /// <summary>
        /// Expands this row and the rows above it, so it and its children are shown.
        /// </summary>
        public void Expand()
        {
            Row r = _ParentRow;
            List<Row> Ancestors = new List<Row>();
            while (r != null)
            {
                Ancestors.Insert(0, r);
                r = r._ParentRow;
            }
            foreach (Row Ancestor in Ancestors)
            {
                if (!Ancestor._Expanded)
                    _Tree.ExpandRow(Ancestor, true);
            }
            _Tree.ExpandRow(this, true);
        }

        /// <summary>
        /// Expands the children of this row, and with recursive all rows below them.
        /// </summary>
        public void ExpandChildren(bool recursive)
        {
            if (!_Expanded)
                _Tree.ExpandRow(this, true);
            foreach (Row Child in GetChildRows().ToArray())
            {
                if (Child.HasChildren())
                {
                    _Tree.ExpandRow(Child, true);
                    if (recursive)
                        Child.ExpandChildren(true);
                }
            }
        }

        /// <summary>
        /// Asks the tree for the children of this row again (and, with recursive, of the loaded
        /// rows below it). Rows for items that are still there are kept with their state.
        /// </summary>
        public void UpdateChildren(bool reloadChildren, bool recursive)
        {
            if (reloadChildren || ChildRows != null)
                _Tree.ReloadChildren(this);
            if (recursive && ChildRows != null)
            {
                foreach (Row Child in ChildRows.ToArray())
                    if (Child.ChildRows != null)
                        Child.UpdateChildren(reloadChildren, true);
            }
            _Tree.RowsChanged();
        }

        internal List<Row> GetChildRows()
        {
            if (ChildRows == null)
                _Tree.ReloadChildren(this);
            return ChildRows;
        }

        internal bool HasChildren()
        {
            return GetChildRows().Count > 0;
        }

        internal bool IsAncestorOf(Row row)
        {
            Row r = row._ParentRow;
            while (r != null)
            {
                if (r == this)
                    return true;
                r = r._ParentRow;
            }
            return false;
        }

        public override string ToString()
        {
            return "Row " + _Level + ": " + (_Item == null ? "(null)" : _Item.ToString());
        }
    }
}
