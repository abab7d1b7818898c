/*
 * Extends the VirtualTree control with column layout that persists through the top-level form,
 * tooltips that can be vetoed, keyboard and double-click shortcuts, incremental search and ordered
 * selection queries. Column widths and positions are restored once when the control is created,
 * and saved after each column change from then on, but only when SaveColumnDetails is set and the
 * top-level control implements IControlStateStorer. Double-click, Enter, Delete and Ctrl+A raise
 * ViewItem or DeleteItem or select all rows, and they do nothing while AppStatus.Busy is set.
 * Typed characters build up a search string that is passed to IncrementalSearch handlers, and any
 * item they return is selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TORTALIX.General;
using TORTALIX.WinControls;
using Infralution.Controls;
using Infralution.Controls.VirtualTree;
namespace TORTALIX.WinTree
{
    /// <summary>
    /// Wrapper of the Infralution VirtualTree.VirtualTree control
    /// </summary>
    public class AdvancedVirtualTree : VirtualTree
    {
        /// <summary>
        /// Starts true so that the width changes and the remove/insert moves made by LoadGridInfo
        /// fire OnColumnsChanged without SaveGridInfo writing a half-restored layout back to
        /// storage.
        /// </summary>
        private bool _Loading = true;
        private bool _SaveColumnDetails = false;
        private string _SearchText = string.Empty;
        /// <summary>
        /// Starts at DateTime.MinValue, so the first keypress always begins a new search string.
        /// </summary>
        private DateTime _SearchTime;

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Loading runs while _Loading is still true; the flag is cleared only afterwards, so
            // changes after this point are saved.
            LoadGridInfo();
            _Loading = false;
        }

        #region Public Properties
        [DefaultValue(false)]
        [Description("Save the column widths, positions and visible settings for next time if on an AdvancedForm or descendant")]
        public bool SaveColumnDetails { get => _SaveColumnDetails; set => _SaveColumnDetails = value; }
        #endregion

        #region Saving / Restoring column widths
        protected override void OnColumnsChanged(System.Object sender, System.ComponentModel.ListChangedEventArgs e)
        {

            base.OnColumnsChanged(sender, e);
            // Runs for every change to the column list, including each Remove and Insert made
            // during loading, hence the _Loading guard in SaveGridInfo.
            SaveGridInfo();
        }
        private void SaveGridInfo()
        {
            if (_Loading)
                return;
            if (!_SaveColumnDetails)
                return;
            if (!(TopLevelControl is IControlStateStorer))
                return;
            GridInfo Info = ((IControlStateStorer)TopLevelControl).GetGridSaveInfo(this);
            ColumnInfo cInfo;
            int i = 0;
            // Position is the column's current index in Columns, and non-movable columns store -1
            // so loading leaves them alone; for A (movable), B (fixed), C (movable) the stored
            // positions are 0, -1, 2.
            foreach (Column col in Columns)
            {
                cInfo = Info.GetColumnSaveInfo(col.Name);
                cInfo.Width = col.Width;
                if (col.Movable)
                {
                    cInfo.Position = i;
                }
                else
                {
                    cInfo.Position = -1;
                }
                i += 1;
            }
        }
        private void LoadGridInfo()
        {
            if (!(TopLevelControl is IControlStateStorer))
                return;
            if (!_SaveColumnDetails)
                return;
            IControlStateStorer Storer = (IControlStateStorer)TopLevelControl;
            if (!Storer.GridSaveInfoExists(this))
                return;
            GridInfo SaveInfo = Storer.GetGridSaveInfo(this);
            ColumnInfo cInfo;
            SortedDictionary<int, Column> ColPosRearrange = new SortedDictionary<int, Column>(); // to store out of position columns to be moved later
            foreach (Column col in Columns)
            {
                cInfo = SaveInfo.GetColumnSaveInfo(col.Name);
                // A negative saved width is skipped, so the column keeps its designed width.
                if (cInfo.Width > -1)
                {
                    col.Width = cInfo.Width;
                }
                // store outliers to move later
                if (col.Movable)
                {
                    // Positions outside the current column range are ignored; with 3 columns, a
                    // saved position of 3 or more leaves the column where it is.
                    if (cInfo.Position > -1 && cInfo.Position < Columns.Count)
                    {
                        ColPosRearrange.Add(cInfo.Position, col);
                    }
                }
            }
            // move out of position columns now,
            foreach (KeyValuePair<int, Column> pair in ColPosRearrange)
            {
                // The SortedDictionary yields ascending positions, so lower slots are filled
                // first; from A,B,C with C→0 and A→2, moving C gives C,A,B and then moving A gives
                // C,B,A.
                Column col = pair.Value;
                Columns.Remove(col);
                Columns.Insert(pair.Key, col);
            }
        }
        #endregion

        #region Alerts to Hover Events
        /// <summary>
        /// Gets the object for the row currently being hovered at
        /// </summary>
        public object HoveredItem
        {
            get
            {
                // The cursor is converted to client coordinates for the hit test, and the result
                // is null whenever the point is not over a cell, such as a header or empty space.
                Point CursorLocation = PointToClient(Cursor.Position);
                Widget wid = GetWidget(CursorLocation.X, CursorLocation.Y);
                CellWidget cwid;
                if (wid is CellWidget)
                {
                    cwid = (CellWidget)wid;
                }
                else
                {
                    return null;
                }
                return cwid.Row.Item;
            }
        }
        /// <summary>
        /// Gets the column currently being hovered at
        /// </summary>
        public Column HoveredColumn
        {
            get
            {
                // Uses the same hit test as HoveredItem, returning the cell's column or null when
                // no cell is under the cursor.
                Point CursorLocation = PointToClient(Cursor.Position);
                Widget wi = GetWidget(CursorLocation.X, CursorLocation.Y);
                CellWidget cwid;
                if (wi is CellWidget)
                {
                    cwid = (CellWidget)wi;
                }
                else
                {
                    return null;
                }
                return cwid.Column;
            }
        }
        /// <summary>
        /// Clients may be called Show Tool Tip when multiple controls are shown, so provides a method of suppressing this
        /// </summary>
        [DefaultValue(true)]
        public bool CanShowToolTip
        {
            get => _CanShowToolTip;
            set => _CanShowToolTip = value;
        }
        private bool _CanShowToolTip = true;
        public override void ShowToolTip(string text)
        {
            // The CanShowToolTip property is checked first; handlers then get a chance to veto
            // through e.CanShowToolTip, which starts true.
            if (!CanShowToolTip)
                return;
            AdvancedVirtualTreeBeforeShowToolTipEventArgs e = new AdvancedVirtualTreeBeforeShowToolTipEventArgs(text);
            OnBeforeShowToolTip(e);
            if (!e.CanShowToolTip)
                return;
            base.ShowToolTip(text);
        }
        public override void HideToolTip()
        {
            // Handlers are only notified and cannot stop the tooltip from hiding.
            OnBeforeHideToolTip();
            base.HideToolTip();
        }
        public delegate void BeforeShowToolTipEventHandler(object Sender, AdvancedVirtualTreeBeforeShowToolTipEventArgs e);
        public event BeforeShowToolTipEventHandler BeforeShowToolTip;
        protected virtual void OnBeforeShowToolTip(AdvancedVirtualTreeBeforeShowToolTipEventArgs e)
        {
            if (BeforeShowToolTip != null)
                BeforeShowToolTip(this, e);
        }
        public event EventHandler BeforeHideToolTip;
        protected virtual void OnBeforeHideToolTip()
        {
            // The event is raised with a null sender, unlike BeforeShowToolTip, which passes this.
            if (BeforeHideToolTip != null)
                BeforeHideToolTip(null, new EventArgs());
        }
        #endregion

        #region Key & Mouse Events
        protected override void OnCellDoubleClick(CellWidget sender, EventArgs e)
        {
            // if app is busy, do nothing
            if (AppStatus.Busy)
                return;

            // The base double-click handling and ViewItem both run only when the application is
            // not busy.
            base.OnCellDoubleClick(sender, e);
            OnViewItem();
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Base key handling always runs; only the extra shortcuts below are skipped while
            // busy.
            base.OnKeyDown(e);
            if (AppStatus.Busy)
                return;
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    {
                        if (SelectedItem != null)
                            OnDeleteItem();
                        break;
                    }
                case Keys.Return:
                    {
                        if (SelectedItem != null)
                            OnViewItem();
                        break;
                    }
                case Keys.A:
                    {
                        // Only Ctrl+A selects all rows; a plain A is left to OnKeyPress for
                        // incremental search.
                        if (e.Control)
                            SelectAllRows();
                        break;
                    }
            }
        }
        protected virtual void OnViewItem()
        {
            // ViewItem and DeleteItem are raised with a null sender, so handlers must reach the
            // tree some other way.
            if (ViewItem != null)
                ViewItem(null, new System.EventArgs());
        }
        public event EventHandler ViewItem;
        protected virtual void OnDeleteItem()
        {
            if (DeleteItem != null)
                DeleteItem(null, new System.EventArgs());
        }
        public event EventHandler DeleteItem;
        #endregion

        #region Incremental Search
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (AppStatus.Busy)
                return;
            // Control characters and space (codes below 33) neither extend nor reset the search
            // text.
            if (e.KeyChar < 33)
            { return; }
            else
            {
                // The search text restarts if more than one second has passed since the last
                // accepted key; typing "a" then "b" 0.5 s later searches "ab", but 1.5 s later
                // searches "b".
                if (_SearchTime.AddSeconds(1) < DateTime.Now)
                {
                    _SearchText = string.Empty;
                }

                _SearchText += e.KeyChar.ToString();
                // Handlers receive the lower-cased text and must set FoundItem themselves; with no
                // handler or no match, the selection is left unchanged.
                AdvancedVirtualTreeIncrementalSearchEventArgs Args = new AdvancedVirtualTreeIncrementalSearchEventArgs(_SearchText.ToLower());
                OnIncrementalSearch(Args);
                if (Args.FoundItem != null)
                {
                    SelectedItem = Args.FoundItem;
                }
                // The timestamp is taken after the search, so the one-second window runs from when
                // the last key was handled.
                _SearchTime = DateTime.Now;
            }
        }

        public delegate void IncrementalSearchEventHandler(object Sender, AdvancedVirtualTreeIncrementalSearchEventArgs e);
        public event IncrementalSearchEventHandler IncrementalSearch;
        protected virtual void OnIncrementalSearch(AdvancedVirtualTreeIncrementalSearchEventArgs e)
        {
            if (IncrementalSearch != null)
                IncrementalSearch(this, e);
        }
        #endregion
        public bool IsChildRowOf(Row Child, Row PossibleParentRow)
        {
            // Starts at the child's parent, so a row is never its own child; a root row or a null
            // PossibleParentRow gives false.
            Row r = Child.ParentRow;
            while (r != null)
            {
                if (r == PossibleParentRow)
                {
                    return true;
                }
                else
                {
                    r = r.ParentRow;
                }
            }
            return false;
        }
        public IEnumerable<Row> GetSelectedRowsInOrder(bool IncludeRoot, bool IncludeChildren)
        {
            // Keying by RowIndex sorts the selection into display order and drops repeated rows;
            // root rows (no ParentRow) are kept only when IncludeRoot is set.
            SortedList<int, Row> Rows = new SortedList<int, Row>();
            foreach (Row SelRow in SelectedRows)
            {
                if (IncludeRoot || SelRow.ParentRow != null)
                {
                    if (!Rows.ContainsKey(SelRow.RowIndex))
                    {
                        Rows.Add(SelRow.RowIndex, SelRow);
                    }
                }
            }
            Row LastRow = null;
            foreach (Row SelRow in Rows.Values)
            {
                // With IncludeChildren false, a row is skipped when it descends from the last
                // yielded row. LastRow moves only on a yield, so with selected rows 1, 2 (child of
                // 1) and 3 (grandchild of 1), only row 1 is returned.
                if (IncludeChildren || (LastRow == null || !IsChildRowOf(SelRow, LastRow)))
                {
                    yield return SelRow;
                    LastRow = SelRow;
                }
            }
        }
        public IEnumerable<object> GetSelectedItemsInOrder(bool IncludeRoot, bool IncludeChildren)
        {
            // Same order and filtering as GetSelectedRowsInOrder, yielding each row's bound item;
            // like it, SelectedRows is read only when the result is enumerated.
            foreach (Row Row in GetSelectedRowsInOrder(IncludeRoot, IncludeChildren))
            {
                yield return Row.Item;
            }
        }
        public IEnumerable<object> GetSelectedItemsInOrder(bool IncludeRoot)
        {
            return GetSelectedItemsInOrder(IncludeRoot, true);
        }
        public IEnumerable<object> GetSelectedItemsInOrder()
        {
            return GetSelectedItemsInOrder(true, true);
        }
    }

    #region IncrementalSearch EventArgs
    public class AdvancedVirtualTreeIncrementalSearchEventArgs : EventArgs
    {
        private string _SearchText;
        private object _FoundItem;
        /// <summary>
        /// SearchText is fixed at construction, while FoundItem is filled in by a handler for
        /// OnKeyPress to select.
        /// </summary>
        public AdvancedVirtualTreeIncrementalSearchEventArgs(string SearchText)
        {
            _SearchText = SearchText;
        }
        public string SearchText
        {
            get { return _SearchText; }
        }
        public object FoundItem { get => _FoundItem; set => _FoundItem = value; }
    }

    public class AdvancedVirtualTreeBeforeShowToolTipEventArgs : EventArgs
    {
        private string _Text;
        private bool _CanShowToolTip = true;
        /// <summary>
        /// CanShowToolTip starts true, and any single handler setting it false stops the tooltip.
        /// </summary>
        public AdvancedVirtualTreeBeforeShowToolTipEventArgs(string Text)
        {
            _Text = Text;
        }
        public string Text
        {
            get { return _Text; }
        }
        public bool CanShowToolTip
        {
            get { return _CanShowToolTip; }
            set
            {
                _CanShowToolTip = value;
            }
        }
    }
    #endregion
}
