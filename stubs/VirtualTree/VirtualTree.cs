// Stands in for Infralution VirtualTree's VirtualTree control (plus StyleTemplate and SelectionMode): an
// owner-drawn tree grid on plain WinForms that asks its GetChildren, GetParent, GetCellData and GetRowData
// handlers for what to show. Only the members the parts call, written from their call sites.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Infralution.Controls;

namespace Infralution.Controls.VirtualTree
{
    /// <summary>
    /// Predefined look of the tree.
    /// </summary>
    public enum StyleTemplate
    {
        Default,
        Vista,
        Explorer
    }

    /// <summary>
    /// What is highlighted for a selected row.
    /// </summary>
    public enum SelectionMode
    {
        FullRow,
        MainCellText
    }

    /// <summary>
    /// Tree grid whose rows come from its handlers: the DataSource is the root item, GetChildren
    /// gives the items below a row, GetParent the item above an item (to find rows not yet
    /// loaded), GetCellData what a cell shows and GetRowData the row's icon and height. Rows are
    /// loaded when first shown and kept (with their expanded and selected state) until updated.
    /// </summary>
    public class VirtualTree : Control, ISupportInitialize
    {
        #region Fields

        private const int GlyphWidth = 16;
        private const int IconWidth = 18;
        private const int Indent = 16;

        private ColumnList _Columns;
        private Collection<CellEditor> _Editors = new Collection<CellEditor>();
        private PanelWidget _PanelWidget;

        private object _DataSource;
        private Row _RootRow;
        private bool _ShowRootRow = true;
        private Dictionary<object, Row> _RowsByItem = new Dictionary<object, Row>(ReferenceComparer.Instance);

        private List<Row> _VisibleRows = new List<Row>();
        private Dictionary<Row, int> _RowIndexes = new Dictionary<Row, int>();
        private List<int> _RowTops = new List<int>();
        private List<int> _RowHeights = new List<int>();
        private int _ContentHeight;
        private bool _RowsDirty = true;
        private bool _ShowGlyphs;

        private List<Row> _SelectedRows = new List<Row>();
        private IList _SelectedItems;        // handed-out list, dropped when the selection changes
        private Row _FocusRow;
        private Row _AnchorRow;
        private bool _AllowMultiSelect = true;
        private SelectionMode _SelectionMode = SelectionMode.FullRow;

        private Column _SortColumn;
        private Column _MainColumn;
        private Column _PrefixColumn;

        private Style _RowEvenStyle = new Style();
        private Style _RowOddStyle = new Style();
        private Style _RowSelectedStyle = new Style();
        private StyleTemplate _StyleTemplate = StyleTemplate.Default;
        private Icon _ExpandIcon;
        private Icon _CollapseIcon;
        private Icon _ErrorIcon;
        private bool _ShowColumnHeaders = true;
        private bool _AutoFitColumns;
        private bool _ExpandOnDoubleClick = true;
        private bool _SuppressBindingExceptions = true;
        private int _RowHeight;

        private VScrollBar _VScroll;
        private HScrollBar _HScroll;
        private int _ScrollY;
        private int _ScrollX;

        private ToolTip _ToolTip;
        private Timer _ToolTipTimer;
        private CellWidget _HoverCell;
        private bool _ToolTipShown;

        private Column _ResizeColumn;
        private int _ResizeStartX;
        private int _ResizeStartWidth;
        private Column _PressedHeader;

        private int _PaintVersion;

        #endregion

        #region Construction

        public VirtualTree()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.StandardClick |
                     ControlStyles.StandardDoubleClick, true);
            BackColor = SystemColors.Window;
            _Columns = new ColumnList(this);
            _Columns.ListChanged += delegate (object sender, ListChangedEventArgs e) { OnColumnsChanged(sender, e); };
            _PanelWidget = new PanelWidget(this);
            _RowOddStyle.BackColor = SystemColors.Window;
            _RowEvenStyle.BackColor = SystemColors.Window;
            ApplyStyleTemplate();

            _VScroll = new VScrollBar();
            _VScroll.Visible = false;
            _VScroll.ValueChanged += delegate { _ScrollY = _VScroll.Value; Invalidate(); };
            _HScroll = new HScrollBar();
            _HScroll.Visible = false;
            _HScroll.ValueChanged += delegate { _ScrollX = _HScroll.Value; Invalidate(); };
            Controls.Add(_VScroll);
            Controls.Add(_HScroll);

            _ToolTip = new ToolTip();
            _ToolTipTimer = new Timer();
            _ToolTipTimer.Interval = 600;
            _ToolTipTimer.Tick += ToolTipTimer_Tick;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            RowsChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _ToolTipTimer.Dispose();
                _ToolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Events

        public event GetChildrenHandler GetChildren;
        public event GetParentHandler GetParent;
        public event GetCellDataHandler GetCellData;
        public event GetRowDataHandler GetRowData;
        public event RowEventHandler RowExpand;
        public event EventHandler SelectionChanged;
        public event EventHandler FocusRowChanged;
        public event EventHandler CellDoubleClick;
        public event EventHandler SortColumnChanged;

        protected virtual void OnSelectionChanged(EventArgs e)
        {
            if (SelectionChanged != null)
                SelectionChanged(this, e);
        }

        protected virtual void OnFocusRowChanged(EventArgs e)
        {
            if (FocusRowChanged != null)
                FocusRowChanged(this, e);
        }

        protected virtual void OnRowExpand(RowEventArgs e)
        {
            if (RowExpand != null)
                RowExpand(this, e);
        }

        protected virtual void OnSortColumnChanged(EventArgs e)
        {
            if (SortColumnChanged != null)
                SortColumnChanged(this, e);
        }

        /// <summary>
        /// Raised with the double-clicked cell as sender.
        /// </summary>
        protected virtual void OnCellDoubleClick(CellWidget sender, EventArgs e)
        {
            if (CellDoubleClick != null)
                CellDoubleClick(sender, e);
        }

        /// <summary>
        /// Called for every change of the column list or of a column.
        /// </summary>
        protected virtual void OnColumnsChanged(object sender, ListChangedEventArgs e)
        {
            RowsChanged();
        }

        #endregion

        #region Properties

        public ColumnList Columns { get { return _Columns; } }

        public Collection<CellEditor> Editors { get { return _Editors; } }

        /// <summary>
        /// The root item of the tree; its row is the root row.
        /// </summary>
        [DefaultValue(null)]
        public object DataSource
        {
            get { return _DataSource; }
            set
            {
                bool HadSelection = _SelectedRows.Count > 0;
                bool HadFocus = _FocusRow != null;
                _DataSource = value;
                _RowsByItem.Clear();
                _SelectedRows.Clear();
                _SelectedItems = null;
                _FocusRow = null;
                _AnchorRow = null;
                _HoverCell = null;
                _ScrollY = 0;
                _ScrollX = 0;
                if (value == null)
                {
                    _RootRow = null;
                }
                else
                {
                    _RootRow = new Row(this, null, value);
                    _RowsByItem[value] = _RootRow;
                    _RootRow.SetExpanded(true);
                }
                RowsChanged();
                if (HadFocus)
                    OnFocusRowChanged(EventArgs.Empty);
                if (HadSelection)
                    OnSelectionChanged(EventArgs.Empty);
            }
        }

        public object RootItem { get { return _DataSource; } }

        public Row RootRow { get { return _RootRow; } }

        [DefaultValue(true)]
        public bool ShowRootRow
        {
            get { return _ShowRootRow; }
            set
            {
                _ShowRootRow = value;
                if (!value && _RootRow != null && !_RootRow.Expanded)
                    _RootRow.SetExpanded(true);
                RowsChanged();
            }
        }

        [DefaultValue(true)]
        public bool ShowColumnHeaders
        {
            get { return _ShowColumnHeaders; }
            set { _ShowColumnHeaders = value; RowsChanged(); }
        }

        /// <summary>
        /// Stretches the last column so the columns fill the width of the tree.
        /// </summary>
        [DefaultValue(false)]
        public bool AutoFitColumns
        {
            get { return _AutoFitColumns; }
            set { _AutoFitColumns = value; RowsChanged(); }
        }

        public int RowHeight
        {
            get { return _RowHeight > 0 ? _RowHeight : Font.Height + 5; }
            set { _RowHeight = value; RowsChanged(); }
        }

        [DefaultValue(null)]
        public Column MainColumn
        {
            get { return GetMainColumn(); }
            set { _MainColumn = value; RowsChanged(); }
        }

        /// <summary>
        /// A column whose cells are drawn inside the main column, after the indent and expand
        /// glyph and before the row icon (e.g. a check box), instead of as a column of their own.
        /// </summary>
        [DefaultValue(null)]
        public Column PrefixColumn
        {
            get { return _PrefixColumn; }
            set { _PrefixColumn = value; RowsChanged(); }
        }

        [DefaultValue(true)]
        public bool ExpandOnDoubleClick
        {
            get { return _ExpandOnDoubleClick; }
            set { _ExpandOnDoubleClick = value; }
        }

        /// <summary>
        /// When set, an exception thrown by a GetCellData or GetRowData handler is kept in the
        /// cell's Error (shown with the error icon) instead of being thrown on.
        /// </summary>
        [DefaultValue(true)]
        public bool SuppressBindingExceptions
        {
            get { return _SuppressBindingExceptions; }
            set { _SuppressBindingExceptions = value; }
        }

        public StyleTemplate StyleTemplate
        {
            get { return _StyleTemplate; }
            set { _StyleTemplate = value; ApplyStyleTemplate(); Invalidate(); }
        }

        public Style RowEvenStyle { get { return _RowEvenStyle; } }
        public Style RowSelectedStyle { get { return _RowSelectedStyle; } }

        public Icon ExpandIcon
        {
            get { return _ExpandIcon; }
            set { _ExpandIcon = value; Invalidate(); }
        }

        public Icon CollapseIcon
        {
            get { return _CollapseIcon; }
            set { _CollapseIcon = value; Invalidate(); }
        }

        public Icon ErrorIcon
        {
            get
            {
                if (_ErrorIcon == null)
                    _ErrorIcon = SystemIcons.Error;
                return _ErrorIcon;
            }
        }

        [DefaultValue(true)]
        public bool AllowMultiSelect
        {
            get { return _AllowMultiSelect; }
            set
            {
                _AllowMultiSelect = value;
                if (!value && _SelectedRows.Count > 1)
                {
                    Row Keep = SelectedRow;
                    _SelectedRows.Clear();
                    _SelectedRows.Add(Keep);
                    _SelectedItems = null;
                    Invalidate();
                    OnSelectionChanged(EventArgs.Empty);
                }
            }
        }

        [DefaultValue(SelectionMode.FullRow)]
        public SelectionMode SelectionMode
        {
            get { return _SelectionMode; }
            set { _SelectionMode = value; Invalidate(); }
        }

        /// <summary>
        /// The column the rows are sorted by (the handlers sort their items); null for none.
        /// Changing it raises SortColumnChanged and reloads the rows.
        /// </summary>
        [DefaultValue(null)]
        public Column SortColumn
        {
            get { return _SortColumn; }
            set
            {
                if (_SortColumn == value)
                    return;
                _SortColumn = value;
                SortChanged();
            }
        }

        internal void SortChanged()
        {
            OnSortColumnChanged(EventArgs.Empty);
            UpdateRows();
        }

        #endregion

        #region Selection and focus

        /// <summary>
        /// The row with the keyboard focus.
        /// </summary>
        public Row FocusRow
        {
            get { return _FocusRow; }
        }

        /// <summary>
        /// The focused row if selected, else the first selected row.
        /// </summary>
        public Row SelectedRow
        {
            get
            {
                if (_FocusRow != null && _SelectedRows.Contains(_FocusRow))
                    return _FocusRow;
                return _SelectedRows.Count > 0 ? _SelectedRows[0] : null;
            }
        }

        public IList<Row> SelectedRows
        {
            get { return new ReadOnlyCollection<Row>(new List<Row>(_SelectedRows)); }
        }

        /// <summary>
        /// Item of the selected row. Setting it shows and selects the item's row (found through
        /// GetParent where not yet loaded); an item with no row leaves nothing selected.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                Row row = SelectedRow;
                return row == null ? null : row.Item;
            }
            set
            {
                Row row = value == null ? null : FindRow(value);
                if (row != null)
                    EnsureVisible(row);
                SelectOnly(row, true);
            }
        }

        /// <summary>
        /// Items of the selected rows in the order they were selected, as a NotificationList of
        /// the items' type. Setting it selects the rows of the given items.
        /// </summary>
        public IList SelectedItems
        {
            get
            {
                if (_SelectedItems == null)
                {
                    _SelectedItems = (IList)Activator.CreateInstance(typeof(NotificationList<>).MakeGenericType(GetItemType()));
                    foreach (Row row in _SelectedRows)
                        _SelectedItems.Add(row.Item);
                }
                return _SelectedItems;
            }
            set
            {
                List<Row> Rows = new List<Row>();
                if (value != null)
                {
                    foreach (object item in value)
                    {
                        Row row = FindRow(item);
                        if (row != null && !Rows.Contains(row))
                        {
                            EnsureVisible(row);
                            Rows.Add(row);
                            if (!_AllowMultiSelect)
                                break;
                        }
                    }
                }
                _SelectedRows = Rows;
                _SelectedItems = null;
                _AnchorRow = Rows.Count > 0 ? Rows[0] : null;
                SetFocusRow(_AnchorRow);
                Invalidate();
                OnSelectionChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// The type the selected items are handed out as: the data source's element type (or the
        /// data source's own type for a tree of one type) where every selected item is one,
        /// else the nearest common base type of the selected items.
        /// </summary>
        private Type GetItemType()
        {
            Type Candidate = null;
            if (_DataSource != null)
            {
                Type SourceType = _DataSource.GetType();
                foreach (Type Interface in SourceType.GetInterfaces())
                {
                    if (Interface.IsGenericType && Interface.GetGenericTypeDefinition() == typeof(IList<>))
                    {
                        Candidate = Interface.GetGenericArguments()[0];
                        break;
                    }
                }
                if (Candidate == null && !(_DataSource is IEnumerable))
                    Candidate = SourceType;
            }
            bool AllFit = Candidate != null;
            Type Common = null;
            foreach (Row row in _SelectedRows)
            {
                if (row.Item == null)
                    continue;
                if (AllFit && !Candidate.IsInstanceOfType(row.Item))
                    AllFit = false;
                Type ItemType = row.Item.GetType();
                if (Common == null)
                    Common = ItemType;
                while (!Common.IsAssignableFrom(ItemType))
                    Common = Common.BaseType;
            }
            if (AllFit)
                return Candidate;
            return Common ?? typeof(object);
        }

        public void SelectAllRows()
        {
            if (!_AllowMultiSelect)
                return;
            EnsureRows();
            _SelectedRows = new List<Row>(_VisibleRows);
            _SelectedItems = null;
            Invalidate();
            OnSelectionChanged(EventArgs.Empty);
        }

        internal bool IsRowSelected(Row row)
        {
            return _SelectedRows.Contains(row);
        }

        private void SelectOnly(Row row, bool scroll)
        {
            bool Changed = !(_SelectedRows.Count == (row == null ? 0 : 1) && (row == null || _SelectedRows[0] == row));
            _SelectedRows.Clear();
            if (row != null)
                _SelectedRows.Add(row);
            _SelectedItems = null;
            _AnchorRow = row;
            SetFocusRow(row);
            if (scroll && row != null)
                ScrollIntoView(row);
            Invalidate();
            if (Changed)
                OnSelectionChanged(EventArgs.Empty);
        }

        private void ToggleSelect(Row row)
        {
            if (_SelectedRows.Contains(row))
                _SelectedRows.Remove(row);
            else
                _SelectedRows.Add(row);
            _SelectedItems = null;
            _AnchorRow = row;
            SetFocusRow(row);
            Invalidate();
            OnSelectionChanged(EventArgs.Empty);
        }

        private void SelectRange(Row to)
        {
            EnsureRows();
            Row From = (_AnchorRow != null && _RowIndexes.ContainsKey(_AnchorRow)) ? _AnchorRow : to;
            int a = _RowIndexes[From];
            int b = _RowIndexes[to];
            _SelectedRows.Clear();
            for (int i = Math.Min(a, b); i <= Math.Max(a, b); i++)
                _SelectedRows.Add(_VisibleRows[i]);
            _SelectedItems = null;
            SetFocusRow(to);
            Invalidate();
            OnSelectionChanged(EventArgs.Empty);
        }

        private void SetFocusRow(Row row)
        {
            if (_FocusRow == row)
                return;
            _FocusRow = row;
            Invalidate();
            OnFocusRowChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Drops rows that have left the tree from the selection and focus.
        /// </summary>
        private void PruneSelection()
        {
            int Removed = _SelectedRows.RemoveAll(r => r.Detached);
            _SelectedItems = null;
            if (_AnchorRow != null && _AnchorRow.Detached)
                _AnchorRow = null;
            if (_FocusRow != null && _FocusRow.Detached)
                SetFocusRow(null);
            if (Removed > 0)
                OnSelectionChanged(EventArgs.Empty);
        }

        #endregion

        #region Rows

        /// <summary>
        /// The row showing the item: a loaded row, else found by walking up with GetParent to the
        /// root and down through the children. Null when the item has no row.
        /// </summary>
        public Row FindRow(object item)
        {
            if (_RootRow == null || item == null)
                return null;
            Row Found;
            if (_RowsByItem.TryGetValue(item, out Found) && !Found.Detached)
                return Found;

            List<object> Chain = new List<object>();
            object Current = item;
            while (Current != null && !ReferenceEquals(Current, _RootRow.Item))
            {
                if (Chain.Count > 10000)
                    return null;
                Chain.Insert(0, Current);
                if (GetParent == null)
                {
                    // Without a GetParent handler an item is taken to be a child of the root.
                    Current = _RootRow.Item;
                    break;
                }
                GetParentEventArgs e = new GetParentEventArgs(Current);
                GetParent(this, e);
                Current = e.Parent;
            }
            if (Current == null)
                return null;

            Row row = _RootRow;
            foreach (object ChainItem in Chain)
            {
                Row Next = null;
                foreach (Row Child in row.GetChildRows())
                {
                    if (ReferenceEquals(Child.Item, ChainItem))
                    {
                        Next = Child;
                        break;
                    }
                }
                if (Next == null)
                    return null;
                row = Next;
            }
            return row;
        }

        /// <summary>
        /// Items of the shown rows in display order; with includeChildren also the items below
        /// collapsed rows.
        /// </summary>
        public IEnumerable VisibleItems(bool includeChildren)
        {
            EnsureRows();
            foreach (Row row in _VisibleRows.ToArray())
            {
                yield return row.Item;
                if (includeChildren && !row.Expanded)
                {
                    foreach (object Item in DescendantItems(row))
                        yield return Item;
                }
            }
        }

        private IEnumerable<object> DescendantItems(Row row)
        {
            foreach (Row Child in row.GetChildRows().ToArray())
            {
                yield return Child.Item;
                foreach (object Item in DescendantItems(Child))
                    yield return Item;
            }
        }

        /// <summary>
        /// Asks the handlers again for the children of every loaded row and for all row and cell
        /// data; rows of items that are still there keep their state.
        /// </summary>
        public void UpdateRows()
        {
            if (_RootRow != null)
                UpdateLoadedRows(_RootRow);
            PruneSelection();
            if (_HoverCell != null && _HoverCell.Row.Detached)
                _HoverCell = null;
            RowsChanged();
        }

        private void UpdateLoadedRows(Row row)
        {
            row.Data = null;
            row.Widget = null;
            if (row.ChildRows == null)
                return;
            ReloadChildren(row);
            foreach (Row Child in row.ChildRows.ToArray())
                UpdateLoadedRows(Child);
        }

        /// <summary>
        /// Asks GetChildren for the row's children, reusing the rows of items already shown.
        /// </summary>
        internal void ReloadChildren(Row row)
        {
            IList Items = null;
            if (GetChildren != null)
            {
                GetChildrenEventArgs e = new GetChildrenEventArgs(row);
                GetChildren(this, e);
                Items = e.Children;
            }

            Dictionary<object, List<Row>> OldRows = new Dictionary<object, List<Row>>(ReferenceComparer.Instance);
            if (row.ChildRows != null)
            {
                foreach (Row Old in row.ChildRows)
                {
                    if (Old.Item == null)
                        continue;
                    List<Row> Same;
                    if (!OldRows.TryGetValue(Old.Item, out Same))
                        OldRows[Old.Item] = Same = new List<Row>();
                    Same.Add(Old);
                }
            }

            List<Row> NewRows = new List<Row>();
            if (Items != null)
            {
                foreach (object Item in Items)
                {
                    List<Row> Same;
                    Row Child;
                    if (Item != null && OldRows.TryGetValue(Item, out Same) && Same.Count > 0)
                    {
                        Child = Same[0];
                        Same.RemoveAt(0);
                    }
                    else
                    {
                        Child = new Row(this, row, Item);
                        if (Item != null)
                        {
                            Row Existing;
                            if (!_RowsByItem.TryGetValue(Item, out Existing) || Existing.Detached)
                                _RowsByItem[Item] = Child;
                        }
                    }
                    NewRows.Add(Child);
                }
            }
            if (row.ChildRows != null)
            {
                foreach (Row Old in row.ChildRows)
                    if (!NewRows.Contains(Old))
                        Detach(Old);
            }
            row.ChildRows = NewRows;
            _RowsDirty = true;
        }

        private void Detach(Row row)
        {
            row.Detached = true;
            Row Indexed;
            if (row.Item != null && _RowsByItem.TryGetValue(row.Item, out Indexed) && Indexed == row)
                _RowsByItem.Remove(row.Item);
            if (row.ChildRows != null)
                foreach (Row Child in row.ChildRows)
                    Detach(Child);
        }

        internal void ExpandRow(Row row, bool raiseEvent)
        {
            if (row.Expanded || row.Detached)
                return;
            row.SetExpanded(true);
            if (row.ChildRows == null)
                ReloadChildren(row);
            RowsChanged();
            if (raiseEvent)
                OnRowExpand(new RowEventArgs(row));
        }

        internal void CollapseRow(Row row)
        {
            if (!row.Expanded || (row == _RootRow && !_ShowRootRow))
                return;
            row.SetExpanded(false);
            int Removed = _SelectedRows.RemoveAll(r => row.IsAncestorOf(r));
            _SelectedItems = null;
            if (_FocusRow != null && row.IsAncestorOf(_FocusRow))
                SetFocusRow(row);
            RowsChanged();
            if (Removed > 0)
                OnSelectionChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Expands the rows above the row so it is shown.
        /// </summary>
        private void EnsureVisible(Row row)
        {
            List<Row> Ancestors = new List<Row>();
            for (Row r = row.ParentRow; r != null; r = r.ParentRow)
                Ancestors.Insert(0, r);
            foreach (Row Ancestor in Ancestors)
                if (!Ancestor.Expanded)
                    ExpandRow(Ancestor, true);
        }

        internal void RowsChanged()
        {
            _RowsDirty = true;
            Invalidate();
        }

        internal int GetRowIndex(Row row)
        {
            EnsureRows();
            int Index;
            return _RowIndexes.TryGetValue(row, out Index) ? Index : -1;
        }

        /// <summary>
        /// Rebuilds the list of shown rows and their heights when something changed.
        /// </summary>
        private void EnsureRows()
        {
            if (!_RowsDirty)
                return;
            _RowsDirty = false;
            _VisibleRows.Clear();
            _RowIndexes.Clear();
            if (_RootRow != null)
            {
                if (_ShowRootRow)
                    AddVisible(_RootRow);
                else
                    AddVisibleChildren(_RootRow);
            }
            for (int i = 0; i < _VisibleRows.Count; i++)
                _RowIndexes[_VisibleRows[i]] = i;

            _ShowGlyphs = _ShowRootRow;
            foreach (Row row in _VisibleRows)
            {
                if (_ShowGlyphs)
                    break;
                if (row.Level >= 2 || row.HasChildren())
                    _ShowGlyphs = true;
            }

            _RowTops.Clear();
            _RowHeights.Clear();
            int Top = 0;
            ColumnLayout Layout = GetColumnLayout();
            using (Bitmap Bmp = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(Bmp))
            {
                for (int i = 0; i < _VisibleRows.Count; i++)
                {
                    int Height = MeasureRowHeight(_VisibleRows[i], i, Layout, graphics);
                    _RowTops.Add(Top);
                    _RowHeights.Add(Height);
                    Top += Height;
                }
            }
            _ContentHeight = Top;
            if (_RowsDirty)
                EnsureRows();
        }

        private void AddVisible(Row row)
        {
            _VisibleRows.Add(row);
            if (row.Expanded)
                AddVisibleChildren(row);
        }

        private void AddVisibleChildren(Row row)
        {
            foreach (Row Child in row.GetChildRows())
                AddVisible(Child);
        }

        private int MeasureRowHeight(Row row, int index, ColumnLayout layout, Graphics graphics)
        {
            int Height = RowHeight;
            RowData Data = GetRowDataFor(row);
            if (!Data.AutoFitHeight)
                return Height;
            RowWidget Widget = GetRowWidget(row);
            LayoutRow(Widget, index, layout, 0, 0, Height);
            foreach (CellWidget Cell in Widget.LaidOutCells)
            {
                CellData CellData = Cell.CellData;
                if (!CellData.ShowText)
                    continue;
                Style style = CellData.EvenStyle ?? Cell.Column.CellStyle;
                using (StringFormat format = style.GetStringFormat())
                {
                    SizeF Size = graphics.MeasureString(CellData.Text, style.GetFont(), Math.Max(1, Cell.Bounds.Width - 4), format);
                    Height = Math.Max(Height, (int)Math.Ceiling(Size.Height) + 4);
                }
            }
            return Height;
        }

        #endregion

        #region Data from the handlers

        internal int PaintVersion { get { return _PaintVersion; } }

        internal CellData GetCellDataFor(Row row, Column column)
        {
            Style Even = new Style(column.CellStyle);
            Even.Font = Font;
            Style Odd = new Style(column.CellStyle);
            Odd.Font = Font;
            CellData Data = new CellData(Even, Odd);
            if (GetCellData != null)
            {
                try
                {
                    GetCellData(this, new GetCellDataEventArgs(row, column, Data));
                }
                catch (Exception ex)
                {
                    if (!_SuppressBindingExceptions)
                        throw;
                    Data.Error = ex;
                }
            }
            return Data;
        }

        internal RowData GetRowDataFor(Row row)
        {
            if (row.Data != null)
                return row.Data;
            RowData Data = new RowData();
            if (GetRowData != null)
            {
                try
                {
                    GetRowData(this, new GetRowDataEventArgs(row, Data));
                }
                catch (Exception)
                {
                    if (!_SuppressBindingExceptions)
                        throw;
                }
            }
            row.Data = Data;
            return Data;
        }

        #endregion

        #region Widgets

        protected virtual RowWidget CreateRowWidget(PanelWidget panelWidget, Row row)
        {
            return new RowWidget(panelWidget, row);
        }

        protected virtual CellWidget CreateCellWidget(RowWidget rowWidget, Column column)
        {
            return new CellWidget(rowWidget, column);
        }

        internal CellWidget NewCellWidget(RowWidget rowWidget, Column column)
        {
            return CreateCellWidget(rowWidget, column);
        }

        private RowWidget GetRowWidget(Row row)
        {
            if (row.Widget == null)
                row.Widget = CreateRowWidget(_PanelWidget, row);
            return row.Widget;
        }

        /// <summary>
        /// The widget at a client position: a cell, else a row, else the row panel; null on the header.
        /// </summary>
        public Widget GetWidget(int x, int y)
        {
            if (y < HeaderHeight)
                return null;
            int Index = RowIndexAt(y);
            if (Index < 0)
                return _PanelWidget;
            RowWidget Widget = LayoutVisibleRow(Index);
            if (Widget.PrefixCell != null && Widget.PrefixCell.Bounds.Contains(x, y))
                return Widget.PrefixCell;
            foreach (CellWidget Cell in Widget.LaidOutCells)
                if (Cell.Bounds.Contains(x, y))
                    return Cell;
            return Widget;
        }

        #endregion

        #region Layout

        private class ColumnLayout
        {
            public List<Column> Columns = new List<Column>();
            public List<int> Lefts = new List<int>();
            public List<int> Widths = new List<int>();
            public int TotalWidth;
        }

        private int HeaderHeight { get { return _ShowColumnHeaders ? Font.Height + 8 : 0; } }

        private Column GetMainColumn()
        {
            if (_MainColumn != null && _Columns.Contains(_MainColumn) && _MainColumn != _PrefixColumn)
                return _MainColumn;
            foreach (Column col in _Columns)
                if (col != _PrefixColumn)
                    return col;
            return null;
        }

        private int AvailableWidth
        {
            get { return Math.Max(0, ClientSize.Width - (_VScroll.Visible ? _VScroll.Width : 0)); }
        }

        private ColumnLayout GetColumnLayout()
        {
            ColumnLayout Layout = new ColumnLayout();
            int Left = 0;
            foreach (Column col in _Columns)
            {
                if (col == _PrefixColumn && _Columns.Count > 1)
                    continue;
                Layout.Columns.Add(col);
                Layout.Lefts.Add(Left);
                Layout.Widths.Add(col.Width);
                Left += col.Width;
            }
            if (_AutoFitColumns && Layout.Columns.Count > 0 && Left < AvailableWidth)
            {
                Layout.Widths[Layout.Widths.Count - 1] += AvailableWidth - Left;
                Left = AvailableWidth;
            }
            Layout.TotalWidth = Left;
            return Layout;
        }

        private RowWidget LayoutVisibleRow(int index)
        {
            EnsureRows();
            RowWidget Widget = GetRowWidget(_VisibleRows[index]);
            LayoutRow(Widget, index, GetColumnLayout(), -_ScrollX, HeaderHeight + _RowTops[index] - _ScrollY, _RowHeights[index]);
            return Widget;
        }

        /// <summary>
        /// Sets the bounds of the row and its cells; the main cell starts after the indent, the
        /// expand glyph, the prefix cell and the row icon.
        /// </summary>
        private void LayoutRow(RowWidget widget, int index, ColumnLayout layout, int xOffset, int top, int height)
        {
            Row row = widget.Row;
            widget.DisplayIndex = index;
            widget.Bounds = new Rectangle(xOffset, top, Math.Max(layout.TotalWidth, AvailableWidth), height);
            widget.LaidOutCells.Clear();
            widget.PrefixCell = null;
            widget.MainCell = null;
            widget.GlyphBounds = Rectangle.Empty;
            widget.IconBounds = Rectangle.Empty;
            Column Main = GetMainColumn();
            RowData Data = GetRowDataFor(row);
            int IndentLevel = Math.Max(0, row.Level - (_ShowRootRow ? 0 : 1));

            for (int i = 0; i < layout.Columns.Count; i++)
            {
                Column col = layout.Columns[i];
                Rectangle CellRect = new Rectangle(xOffset + layout.Lefts[i], top, layout.Widths[i], height);
                if (widget.Spanning)
                {
                    if (col != Main)
                        continue;
                    CellRect = new Rectangle(xOffset + (layout.Lefts.Count > 0 ? layout.Lefts[0] : 0), top, widget.Bounds.Right - xOffset, height);
                }
                CellWidget Cell = widget.GetCellWidget(col);
                if (col == Main)
                {
                    int x = CellRect.Left + IndentLevel * Indent;
                    if (_ShowGlyphs)
                    {
                        widget.GlyphBounds = new Rectangle(x, top, GlyphWidth, height);
                        x += GlyphWidth;
                    }
                    if (_PrefixColumn != null && _Columns.Contains(_PrefixColumn) && _PrefixColumn != Main)
                    {
                        CellWidget Prefix = widget.GetCellWidget(_PrefixColumn);
                        Prefix.Bounds = new Rectangle(x, top, _PrefixColumn.Width, height);
                        widget.PrefixCell = Prefix;
                        x += _PrefixColumn.Width;
                    }
                    if (Data.Icon != null)
                    {
                        widget.IconBounds = new Rectangle(x, top, IconWidth, height);
                        x += IconWidth;
                    }
                    x = Math.Min(x, CellRect.Right);
                    Cell.Bounds = new Rectangle(x, top, CellRect.Right - x, height);
                    Cell.SetPrefixWidth(x - CellRect.Left);
                    widget.MainCell = Cell;
                }
                else
                {
                    Cell.Bounds = CellRect;
                    Cell.SetPrefixWidth(0);
                }
                widget.LaidOutCells.Add(Cell);
            }
        }

        private int RowsViewHeight
        {
            get { return Math.Max(0, ClientSize.Height - HeaderHeight - (_HScroll.Visible ? _HScroll.Height : 0)); }
        }

        private int RowIndexAt(int y)
        {
            EnsureRows();
            if (y < HeaderHeight || _VisibleRows.Count == 0)
                return -1;
            int ContentY = y - HeaderHeight + _ScrollY;
            int Lo = 0, Hi = _RowTops.Count - 1, Found = -1;
            while (Lo <= Hi)
            {
                int Mid = (Lo + Hi) / 2;
                if (_RowTops[Mid] <= ContentY)
                {
                    Found = Mid;
                    Lo = Mid + 1;
                }
                else
                {
                    Hi = Mid - 1;
                }
            }
            if (Found < 0 || ContentY >= _RowTops[Found] + _RowHeights[Found])
                return -1;
            return Found;
        }

        private void UpdateScrollBars()
        {
            ColumnLayout Layout = GetColumnLayout();
            bool NeedV = false, NeedH = false;
            for (int Pass = 0; Pass < 2; Pass++)
            {
                int ViewHeight = ClientSize.Height - HeaderHeight - (NeedH ? _HScroll.Height : 0);
                int ViewWidth = ClientSize.Width - (NeedV ? _VScroll.Width : 0);
                NeedV = _ContentHeight > ViewHeight;
                NeedH = !_AutoFitColumns && Layout.TotalWidth > ViewWidth;
            }
            int HBar = NeedH ? _HScroll.Height : 0;
            int VBar = NeedV ? _VScroll.Width : 0;

            _VScroll.Bounds = new Rectangle(ClientSize.Width - _VScroll.Width, 0, _VScroll.Width, Math.Max(0, ClientSize.Height - HBar));
            _HScroll.Bounds = new Rectangle(0, ClientSize.Height - _HScroll.Height, Math.Max(0, ClientSize.Width - VBar), _HScroll.Height);

            int View = Math.Max(1, ClientSize.Height - HeaderHeight - HBar);
            int MaxY = Math.Max(0, _ContentHeight - View);
            _ScrollY = NeedV ? Math.Max(0, Math.Min(_ScrollY, MaxY)) : 0;
            if (NeedV)
            {
                _VScroll.Minimum = 0;
                _VScroll.Maximum = Math.Max(0, _ContentHeight - 1);
                _VScroll.LargeChange = View;
                _VScroll.SmallChange = RowHeight;
                if (_VScroll.Value != _ScrollY)
                    _VScroll.Value = _ScrollY;
            }
            if (_VScroll.Visible != NeedV)
                _VScroll.Visible = NeedV;

            int ViewW = Math.Max(1, ClientSize.Width - VBar);
            int MaxX = Math.Max(0, Layout.TotalWidth - ViewW);
            _ScrollX = NeedH ? Math.Max(0, Math.Min(_ScrollX, MaxX)) : 0;
            if (NeedH)
            {
                _HScroll.Minimum = 0;
                _HScroll.Maximum = Math.Max(0, Layout.TotalWidth - 1);
                _HScroll.LargeChange = ViewW;
                _HScroll.SmallChange = 20;
                if (_HScroll.Value != _ScrollX)
                    _HScroll.Value = _ScrollX;
            }
            if (_HScroll.Visible != NeedH)
                _HScroll.Visible = NeedH;
        }

        private void ScrollIntoView(Row row)
        {
            EnsureRows();
            int Index;
            if (!_RowIndexes.TryGetValue(row, out Index))
                return;
            UpdateScrollBars();
            int View = RowsViewHeight;
            int Top = _RowTops[Index];
            int Bottom = Top + _RowHeights[Index];
            if (Top < _ScrollY)
                _ScrollY = Top;
            else if (Bottom > _ScrollY + View)
                _ScrollY = Math.Max(0, Bottom - View);
            UpdateScrollBars();
            Invalidate();
        }

        #endregion

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            _PaintVersion++;
            EnsureRows();
            UpdateScrollBars();
            Graphics graphics = e.Graphics;
            using (Brush Back = new SolidBrush(BackColor))
                graphics.FillRectangle(Back, ClientRectangle);

            ColumnLayout Layout = GetColumnLayout();
            int HeaderBottom = HeaderHeight;
            Rectangle RowsArea = new Rectangle(0, HeaderBottom, AvailableWidth, RowsViewHeight);
            List<RowWidget> Painted = new List<RowWidget>();

            if (_VisibleRows.Count > 0)
            {
                int First = Math.Max(0, RowIndexAt(HeaderBottom));
                GraphicsState State = graphics.Save();
                graphics.SetClip(RowsArea);
                // A handler run while painting may change the rows; the rest is painted on the next pass.
                for (int i = First; i < _VisibleRows.Count && i < _RowTops.Count; i++)
                {
                    int Top = HeaderBottom + _RowTops[i] - _ScrollY;
                    if (Top >= RowsArea.Bottom)
                        break;
                    RowWidget Widget = GetRowWidget(_VisibleRows[i]);
                    LayoutRow(Widget, i, Layout, -_ScrollX, Top, _RowHeights[i]);
                    Widget.OnPaint(graphics);
                    Painted.Add(Widget);
                }
                graphics.Restore(State);
            }

            if (_ShowColumnHeaders)
                PaintHeader(graphics, Layout);

            AutoSizeColumns(graphics, Painted);
        }

        /// <summary>
        /// Paints a row: its background and selection, expand glyph, prefix cell, row icon, cells
        /// and the focus frame.
        /// </summary>
        internal void PaintRow(RowWidget widget, Graphics graphics)
        {
            Row row = widget.Row;
            Rectangle Bounds = widget.Bounds;
            Style RowStyle = (widget.DisplayIndex % 2 == 1) ? _RowEvenStyle : _RowOddStyle;
            RowStyle.DrawBackground(graphics, Bounds);

            bool Selected = IsRowSelected(row);
            if (Selected)
            {
                if (_SelectionMode == SelectionMode.FullRow || widget.MainCell == null)
                    _RowSelectedStyle.DrawBackground(graphics, Bounds);
                else
                    _RowSelectedStyle.DrawBackground(graphics, widget.MainCell.Bounds);
            }

            if (!widget.GlyphBounds.IsEmpty && row.HasChildren())
                PaintGlyph(graphics, widget.GlyphBounds, row.Expanded);

            if (widget.PrefixCell != null)
                PaintCell(widget.PrefixCell, graphics);

            RowData Data = GetRowDataFor(row);
            if (Data.Icon != null && !widget.IconBounds.IsEmpty)
            {
                Rectangle IconRect = widget.IconBounds;
                graphics.DrawIcon(Data.Icon, new Rectangle(IconRect.Left, IconRect.Top + (IconRect.Height - 16) / 2, 16, 16));
            }

            foreach (CellWidget Cell in widget.LaidOutCells)
                PaintCell(Cell, graphics);

            if (row == _FocusRow && Focused)
            {
                Rectangle FocusRect = (_SelectionMode == SelectionMode.MainCellText && widget.MainCell != null) ? widget.MainCell.Bounds : Bounds;
                ControlPaint.DrawFocusRectangle(graphics, new Rectangle(FocusRect.X, FocusRect.Y, FocusRect.Width - 1, FocusRect.Height - 1));
            }
        }

        private void PaintCell(CellWidget cell, Graphics graphics)
        {
            if (cell.Bounds.Width <= 0 || cell.Bounds.Height <= 0)
                return;
            GraphicsState State = graphics.Save();
            graphics.SetClip(cell.Bounds, System.Drawing.Drawing2D.CombineMode.Intersect);
            CellEditor Editor = cell.Column.CellEditor;
            if (Editor != null && Editor.DisplayMode == CellEditorDisplayMode.Always && Editor.Control != null)
                PaintEditor(cell, Editor, graphics);
            else
                cell.OnPaint(graphics);
            graphics.Restore(State);
        }

        /// <summary>
        /// Draws the editor control in the cell, after SetControlValue has given it the row's value.
        /// </summary>
        private void PaintEditor(CellWidget cell, CellEditor editor, Graphics graphics)
        {
            editor.OnSetControlValue(cell);
            Rectangle EditorRect = GetEditorBounds(cell, editor);
            Control EditorControl = editor.Control;
            if (EditorControl.Size != EditorRect.Size)
                EditorControl.Size = EditorRect.Size;
            GraphicsState State = graphics.Save();
            graphics.TranslateTransform(EditorRect.X, EditorRect.Y);
            graphics.IntersectClip(new Rectangle(0, 0, EditorRect.Width, EditorRect.Height));
            InvokePaint(EditorControl, new PaintEventArgs(graphics, new Rectangle(Point.Empty, EditorRect.Size)));
            graphics.Restore(State);
        }

        private Rectangle GetEditorBounds(CellWidget cell, CellEditor editor)
        {
            Rectangle CellRect = cell.Bounds;
            int Width = editor.UseCellWidth ? CellRect.Width : editor.Control.Width;
            int Height = editor.UseCellHeight ? CellRect.Height : editor.Control.Height;
            return new Rectangle(CellRect.Left + (CellRect.Width - Width) / 2, CellRect.Top + (CellRect.Height - Height) / 2, Width, Height);
        }

        private void PaintGlyph(Graphics graphics, Rectangle bounds, bool expanded)
        {
            Icon GlyphIcon = expanded ? _CollapseIcon : _ExpandIcon;
            if (GlyphIcon != null)
            {
                graphics.DrawIcon(GlyphIcon, new Rectangle(bounds.Left, bounds.Top + (bounds.Height - 16) / 2, 16, 16));
                return;
            }
            Rectangle Box = new Rectangle(bounds.Left + 3, bounds.Top + (bounds.Height - 9) / 2, 8, 8);
            graphics.FillRectangle(SystemBrushes.Window, Box);
            graphics.DrawRectangle(SystemPens.ControlDark, Box);
            int MidY = Box.Top + 4;
            int MidX = Box.Left + 4;
            graphics.DrawLine(SystemPens.ControlText, Box.Left + 2, MidY, Box.Right - 2, MidY);
            if (!expanded)
                graphics.DrawLine(SystemPens.ControlText, MidX, Box.Top + 2, MidX, Box.Bottom - 2);
        }

        private void PaintHeader(Graphics graphics, ColumnLayout layout)
        {
            Rectangle HeaderRect = new Rectangle(0, 0, ClientSize.Width, HeaderHeight);
            using (Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, 0, Math.Max(1, HeaderRect.Width), Math.Max(1, HeaderRect.Height)),
                                                                                 SystemColors.ControlLightLight, SystemColors.Control,
                                                                                 System.Drawing.Drawing2D.LinearGradientMode.Vertical))
                graphics.FillRectangle(brush, HeaderRect);
            for (int i = 0; i < layout.Columns.Count; i++)
            {
                Column col = layout.Columns[i];
                Rectangle ColRect = new Rectangle(layout.Lefts[i] - _ScrollX, 0, layout.Widths[i], HeaderRect.Height);
                graphics.DrawLine(SystemPens.ControlDark, ColRect.Right - 1, 2, ColRect.Right - 1, ColRect.Bottom - 3);
                Rectangle TextRect = new Rectangle(ColRect.Left + 3, ColRect.Top, ColRect.Width - 6, ColRect.Height);
                if (col == _SortColumn)
                {
                    int ArrowX = ColRect.Right - 12;
                    int MidY = ColRect.Top + ColRect.Height / 2;
                    Point[] Arrow = col.SortDirection == ListSortDirection.Ascending
                        ? new Point[] { new Point(ArrowX, MidY + 2), new Point(ArrowX + 8, MidY + 2), new Point(ArrowX + 4, MidY - 2) }
                        : new Point[] { new Point(ArrowX, MidY - 2), new Point(ArrowX + 8, MidY - 2), new Point(ArrowX + 4, MidY + 2) };
                    graphics.FillPolygon(SystemBrushes.ControlDark, Arrow);
                    TextRect.Width -= 12;
                }
                if (!string.IsNullOrEmpty(col.Caption) && TextRect.Width > 0)
                {
                    using (Brush brush = new SolidBrush(col.HeaderStyle.ForeColor))
                    using (StringFormat format = col.HeaderStyle.GetStringFormat())
                        graphics.DrawString(col.Caption, Font, brush, TextRect, format);
                }
            }
            graphics.DrawLine(SystemPens.ControlDark, 0, HeaderRect.Bottom - 1, HeaderRect.Right, HeaderRect.Bottom - 1);
        }

        /// <summary>
        /// Fits AutoSize columns to their widest painted cell; AutoIncrease columns only grow.
        /// </summary>
        private void AutoSizeColumns(Graphics graphics, List<RowWidget> painted)
        {
            if (painted.Count == 0)
                return;
            foreach (Column col in new List<Column>(_Columns))
            {
                if (col.AutoSizePolicy == ColumnAutoSizePolicy.Manual)
                    continue;
                int Widest = 0;
                foreach (RowWidget Widget in painted)
                {
                    if (Widget.Spanning)
                        continue;
                    foreach (CellWidget Cell in Widget.LaidOutCells)
                        if (Cell.Column == col)
                            Widest = Math.Max(Widest, Cell.GetOptimalWidth(graphics));
                }
                if (Widest <= 0)
                    continue;
                if (col.AutoSizePolicy == ColumnAutoSizePolicy.AutoSize ? Widest != col.Width : Widest > col.Width)
                    col.Width = Widest;
            }
        }

        #endregion

        #region Mouse and keyboard

        /// <summary>
        /// The column whose right header edge is near x, for resizing.
        /// </summary>
        private Column HeaderDividerAt(int x)
        {
            ColumnLayout Layout = GetColumnLayout();
            for (int i = 0; i < Layout.Columns.Count; i++)
            {
                int Right = Layout.Lefts[i] + Layout.Widths[i] - _ScrollX;
                if (Math.Abs(x - Right) <= 3)
                    return Layout.Columns[i];
            }
            return null;
        }

        private Column HeaderColumnAt(int x)
        {
            ColumnLayout Layout = GetColumnLayout();
            for (int i = 0; i < Layout.Columns.Count; i++)
            {
                int Left = Layout.Lefts[i] - _ScrollX;
                if (x >= Left && x < Left + Layout.Widths[i])
                    return Layout.Columns[i];
            }
            return null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (CanFocus && !Focused)
                Focus();
            if (_ToolTipShown)
                HideToolTip();
            _ToolTipTimer.Stop();

            if (e.Y < HeaderHeight)
            {
                if (e.Button != MouseButtons.Left)
                    return;
                _ResizeColumn = HeaderDividerAt(e.X);
                if (_ResizeColumn != null)
                {
                    _ResizeStartX = e.X;
                    _ResizeStartWidth = _ResizeColumn.Width;
                }
                else
                {
                    _PressedHeader = HeaderColumnAt(e.X);
                }
                return;
            }

            int Index = RowIndexAt(e.Y);
            if (Index < 0)
                return;
            RowWidget Widget = LayoutVisibleRow(Index);
            Row row = Widget.Row;

            if (e.Button == MouseButtons.Left)
            {
                if (!Widget.GlyphBounds.IsEmpty && Widget.GlyphBounds.Contains(e.X, e.Y) && row.HasChildren())
                {
                    if (row.Expanded)
                        CollapseRow(row);
                    else
                        ExpandRow(row, true);
                    return;
                }
                CellWidget EditorCell = EditorCellAt(Widget, e.X, e.Y);
                if (EditorCell != null)
                {
                    CellEditor Editor = EditorCell.Column.CellEditor;
                    Editor.OnSetControlValue(EditorCell);
                    Editor.OnGetControlValue(EditorCell);
                    Invalidate();
                    return;
                }
                if (_AllowMultiSelect && (ModifierKeys & Keys.Shift) == Keys.Shift)
                    SelectRange(row);
                else if (_AllowMultiSelect && (ModifierKeys & Keys.Control) == Keys.Control)
                    ToggleSelect(row);
                else
                    SelectOnly(row, false);
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A right click keeps a selection it falls inside, so a context menu acts on all of it.
                if (!IsRowSelected(row))
                    SelectOnly(row, false);
            }
        }

        private CellWidget EditorCellAt(RowWidget widget, int x, int y)
        {
            List<CellWidget> Cells = new List<CellWidget>(widget.LaidOutCells);
            if (widget.PrefixCell != null)
                Cells.Add(widget.PrefixCell);
            foreach (CellWidget Cell in Cells)
            {
                CellEditor Editor = Cell.Column.CellEditor;
                if (Editor == null || Editor.Control == null || Editor.DisplayMode != CellEditorDisplayMode.Always)
                    continue;
                if (GetEditorBounds(Cell, Editor).Contains(x, y))
                    return Cell;
            }
            return null;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_ResizeColumn != null)
            {
                _ResizeColumn = null;
                return;
            }
            if (_PressedHeader != null)
            {
                Column Pressed = _PressedHeader;
                _PressedHeader = null;
                if (e.Y < HeaderHeight && HeaderColumnAt(e.X) == Pressed && Pressed.Sortable)
                {
                    if (_SortColumn == Pressed)
                        Pressed.SortDirection = Pressed.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
                    else
                    {
                        Pressed.SortDirection = ListSortDirection.Ascending;
                        SortColumn = Pressed;
                    }
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_ResizeColumn != null)
            {
                _ResizeColumn.Width = Math.Max(_ResizeColumn.MinWidth, _ResizeStartWidth + e.X - _ResizeStartX);
                return;
            }
            if (e.Y < HeaderHeight)
            {
                Cursor = HeaderDividerAt(e.X) != null ? Cursors.VSplit : Cursors.Default;
                SetHoverCell(null);
                return;
            }
            Cursor = Cursors.Default;
            SetHoverCell(GetWidget(e.X, e.Y) as CellWidget);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            SetHoverCell(null);
        }

        private void SetHoverCell(CellWidget cell)
        {
            if (cell == _HoverCell)
                return;
            _HoverCell = cell;
            _ToolTipTimer.Stop();
            if (_ToolTipShown)
                HideToolTip();
            if (cell != null)
                _ToolTipTimer.Start();
        }

        private void ToolTipTimer_Tick(object sender, EventArgs e)
        {
            _ToolTipTimer.Stop();
            CellWidget Cell = _HoverCell;
            if (Cell == null || Cell.Row.Detached)
                return;
            string Text = Cell.ToolTipText();
            if (!string.IsNullOrEmpty(Text))
                ShowToolTip(Text);
        }

        public virtual void ShowToolTip(string text)
        {
            Point Pos = PointToClient(Cursor.Position);
            _ToolTip.Show(text, this, Pos.X + 12, Pos.Y + 18);
            _ToolTipShown = true;
        }

        public virtual void HideToolTip()
        {
            if (!_ToolTipShown)
                return;
            _ToolTip.Hide(this);
            _ToolTipShown = false;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Button != MouseButtons.Left || e.Y < HeaderHeight)
                return;
            int Index = RowIndexAt(e.Y);
            if (Index < 0)
                return;
            RowWidget Widget = LayoutVisibleRow(Index);
            Row row = Widget.Row;
            if (!Widget.GlyphBounds.IsEmpty && Widget.GlyphBounds.Contains(e.X, e.Y))
                return;
            if (EditorCellAt(Widget, e.X, e.Y) != null)
                return;
            CellWidget Cell = null;
            foreach (CellWidget c in Widget.LaidOutCells)
                if (c.Bounds.Contains(e.X, e.Y))
                    Cell = c;
            if (_ExpandOnDoubleClick && row.HasChildren())
            {
                if (row.Expanded)
                    CollapseRow(row);
                else
                    ExpandRow(row, true);
            }
            if (Cell == null)
                Cell = Widget.MainCell;
            if (Cell != null)
                OnCellDoubleClick(Cell, EventArgs.Empty);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            _ScrollY -= Math.Sign(e.Delta) * 3 * RowHeight;
            UpdateScrollBars();
            Invalidate();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageUp:
                case Keys.PageDown:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
                return;
            EnsureRows();
            if (_VisibleRows.Count == 0)
                return;
            int Current = _FocusRow != null && _RowIndexes.ContainsKey(_FocusRow) ? _RowIndexes[_FocusRow] : -1;
            int Page = Math.Max(1, RowsViewHeight / Math.Max(1, RowHeight) - 1);
            int Target = -1;
            switch (e.KeyCode)
            {
                case Keys.Up: Target = Math.Max(0, Current - 1); break;
                case Keys.Down: Target = Math.Min(_VisibleRows.Count - 1, Current + 1); break;
                case Keys.Home: Target = 0; break;
                case Keys.End: Target = _VisibleRows.Count - 1; break;
                case Keys.PageUp: Target = Math.Max(0, Current - Page); break;
                case Keys.PageDown: Target = Math.Min(_VisibleRows.Count - 1, Math.Max(0, Current) + Page); break;
                case Keys.Left:
                    if (_FocusRow != null)
                    {
                        if (_FocusRow.Expanded && _FocusRow.HasChildren())
                            CollapseRow(_FocusRow);
                        else if (_FocusRow.ParentRow != null && _RowIndexes.ContainsKey(_FocusRow.ParentRow))
                            Target = _RowIndexes[_FocusRow.ParentRow];
                    }
                    break;
                case Keys.Right:
                    if (_FocusRow != null && _FocusRow.HasChildren())
                    {
                        if (!_FocusRow.Expanded)
                            ExpandRow(_FocusRow, true);
                        else
                            Target = Math.Min(_VisibleRows.Count - 1, Current + 1);
                    }
                    break;
                case Keys.Space:
                    if (e.Control && _AllowMultiSelect && _FocusRow != null)
                        ToggleSelect(_FocusRow);
                    break;
            }
            if (Target < 0)
                return;
            EnsureRows();
            if (Target >= _VisibleRows.Count)
                return;
            Row row = _VisibleRows[Target];
            if (e.Shift && _AllowMultiSelect)
                SelectRange(row);
            else if (e.Control && _AllowMultiSelect)
                SetFocusRow(row);
            else
                SelectOnly(row, false);
            ScrollIntoView(row);
            e.Handled = true;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            RowsChanged();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            RowsChanged();
        }

        #endregion

        #region Helpers

        internal void ColumnChanged(Column column)
        {
            int Index = _Columns.IndexOf(column);
            if (Index >= 0)
                _Columns.ResetItem(Index);
        }

        private void ApplyStyleTemplate()
        {
            if (_StyleTemplate == StyleTemplate.Default)
            {
                _RowSelectedStyle.BackColor = SystemColors.Highlight;
                _RowSelectedStyle.GradientColor = SystemColors.Highlight;
                _RowSelectedStyle.ForeColor = SystemColors.HighlightText;
            }
            else
            {
                _RowSelectedStyle.BackColor = Color.FromArgb(232, 242, 254);
                _RowSelectedStyle.GradientColor = Color.FromArgb(196, 224, 252);
                _RowSelectedStyle.ForeColor = SystemColors.WindowText;
            }
        }

        /// <summary>
        /// Compares keys by reference, so items with their own Equals still map to their own rows.
        /// </summary>
        private class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();

            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }

        #endregion
    }
}
