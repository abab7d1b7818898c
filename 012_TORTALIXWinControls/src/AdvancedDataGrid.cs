/*
 * Extends the Windows Forms DataGridView with read-only, full-row-select defaults, a saved column
 * layout, a column chooser, lookup buttons inside text cells, row drag and drop, and its own
 * painting for typed values. Column widths, order, visibility and fill mode flow to and from a
 * top-level form that implements IControlStateStorer: LoadGridInfo runs once from OnCreateControl,
 * and later width or order changes call SaveGridInfo. When the data source implements
 * IExtraBindingInfo, the grid keeps its current row and the source's current index in step,
 * restores a bookmark after sorting, and asks the source for per-field formatting and row moves.
 * User actions surface as the ViewItem, DeleteItem, AddItem, LookupButtonClick and drag events;
 * the key, double-click and lookup handlers do nothing while AppStatus.Busy is set.
 */
namespace TORTALIX.WinControls
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;


	/// <summary>
	/// Reuses the DataGridView toolbox icon for this control.
	/// </summary>
	[System.Drawing.ToolboxBitmap(typeof(System.Windows.Forms.DataGridView))]
	public class AdvancedDataGrid : System.Windows.Forms.DataGridView
	{

		// The column details as shipped with this grid
		private List<ColumnInfo> _DefaultColumns;

		/// <summary>
		/// Each value set here matches the DefaultValue attribute on the redeclared property below,
		/// so the designer sees these settings as unchanged and does not write them into form code;
		/// the WhiteSmoke alternating row colour has no such attribute.
		/// </summary>
		public AdvancedDataGrid()
			: base()
		{
			RowHeadersVisible = false;
			AllowUserToAddRows = false;
			ReadOnly = true;
			AllowUserToDeleteRows = false;
			AllowUserToOrderColumns = true;
			AllowUserToResizeRows = false;
			MultiSelect = false;
			StandardTab = true;
			SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			BackgroundColor = System.Drawing.SystemColors.Window;
			GridColor = System.Drawing.SystemColors.ControlLight;
			CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
			AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.WhiteSmoke;
		} // End of AdvancedDataGrid()


		#region "Properties"
		/// <summary>
		/// The base properties are redeclared with new only to carry DefaultValue attributes that
		/// agree with the constructor; both accessors pass straight through to the base grid.
		/// </summary>
		[DefaultValue(false)]
		public new bool RowHeadersVisible
		{
			get
			{
				return base.RowHeadersVisible;
			} // End of get RowHeadersVisible
			set
			{
				base.RowHeadersVisible = value;
			} // End of set RowHeadersVisible
		} // End of Property RowHeadersVisible

		[DefaultValue(false)]
		public new bool AllowUserToAddRows
		{
			get
			{
				return base.AllowUserToAddRows;
			} // End of get AllowUserToAddRows
			set
			{
				base.AllowUserToAddRows = value;
			} // End of set AllowUserToAddRows
		} // End of Property AllowUserToAddRows

		[DefaultValue(true)]
		public new bool ReadOnly
		{
			get
			{
				return base.ReadOnly;
			} // End of ReadOnly
			set
			{
				base.ReadOnly = value;
			} // End of set ReadOnly
		} // End of Property ReadOnly

		[DefaultValue(false)]
		public new bool AllowUserToDeleteRows
		{
			get
			{
				return base.AllowUserToDeleteRows;
			} // End of get AllowUserToDeleteRows
			set
			{
				base.AllowUserToDeleteRows = value;
			} // End of set AllowUserToDeleteRows
		} // End of Property AllowUserToDeleteRows

		[DefaultValue(true)]
		public new bool AllowUserToOrderColumns
		{
			get
			{
				return base.AllowUserToOrderColumns;
			} // End of get AllowUserToOrderColumns
			set
			{
				base.AllowUserToOrderColumns = value;
			} // End of set AllowUserToOrderColumns
		} // End of Property AllowUserToOrderColumns

		[DefaultValue(false)]
		public new bool AllowUserToResizeRows
		{
			get
			{
				return base.AllowUserToResizeRows;
			} // End of get AllowUserToResizeRows
			set
			{
				base.AllowUserToResizeRows = value;
			} // End of set AllowUserToResizeRows
		} // End of Property AllowUserToResizeRows

		[DefaultValue(false)]
		public new bool MultiSelect
		{
			get
			{
				return base.MultiSelect;
			} // End of get MultiSelect
			set
			{
				base.MultiSelect = value;
			} // End of set MultiSelect
		} // End of Property MultiSelect

		[DefaultValue(true)]
		public new bool StandardTab
		{
			get
			{
				return base.StandardTab;
			} // End of get StandardTab
			set
			{
				base.StandardTab = value;
			} // End of set StandardTab
		} // End of Property StandardTab

		[DefaultValue(typeof(System.Windows.Forms.DataGridViewSelectionMode), "FullRowSelect")]
		public new System.Windows.Forms.DataGridViewSelectionMode SelectionMode
		{
			get
			{
				return base.SelectionMode;
			} // End of get SelectionMode
			set
			{
				base.SelectionMode = value;
			} // End of set SelectionMode
		} // End of Property SelectionMode

		[DefaultValue(typeof(System.Drawing.Color), "Window")]
		public new System.Drawing.Color BackgroundColor
		{
			get
			{
				return base.BackgroundColor;
			} // End of get BackgroundColor
			set
			{
				base.BackgroundColor = value;
			} // End of set BackgroundColor
		} // End of Property BackgroundColor

		[DefaultValue(typeof(System.Drawing.Color), "ControlLight")]
		public new System.Drawing.Color GridColor
		{
			get
			{
				return base.GridColor;
			} // End of get GridColor
			set
			{
				base.GridColor = value;
			} // End of set GridColor
		} // End of Property GridColor

		[DefaultValue(typeof(System.Windows.Forms.DataGridViewCellBorderStyle), "SingleHorizontal")]
		public new System.Windows.Forms.DataGridViewCellBorderStyle CellBorderStyle
		{
			get
			{
				return base.CellBorderStyle;
			} // End of get CellBorderStyle
			set
			{
				base.CellBorderStyle = value;
			} // End of set CellBorderStyle
		} // End of Property CellBorderStyle

		/// <summary>
		/// Read in OnCellMouseClick; while false, right clicks on the header open nothing.
		/// </summary>
		private bool _AllowUserToChooseColumns = false;
		[DefaultValue(false)]
		[Description("Allow the user to choose which columns to display when theyright click on the header")]
		public bool AllowUserToChooseColumns
		{
			get
			{
				return _AllowUserToChooseColumns;
			} // End of get AllowUserToChooseColumns
			set
			{
				_AllowUserToChooseColumns = value;
			} // End of set AllowUserToChooseColumns
		} // End of Property AllowUserToChooseColumns

		/// <summary>
		/// Gates SaveGridInfo and the restoring half of LoadGridInfo; the default layout snapshot
		/// in LoadGridInfo is taken whether or not this is set.
		/// </summary>
		private bool _SaveColumnDetails = false;
		[DefaultValue(false)]
		[Description("Save the column widths, positions and visible settings for next time if on an IControlStateStorer")]
		public bool SaveColumnDetails
		{
			get
			{
				return _SaveColumnDetails;
			} // End of get SaveColumnDetails
			set
			{
				_SaveColumnDetails = value;
			} // End of set SaveColumnDetails
		} // End of Property SaveColumnDetails

		#endregion


		#region "After creation"
		/// <summary>
		/// Stays true until OnCreateControl has applied the stored layout, so the width and display
		/// index changes made by LoadGridInfo, which fire OnColumnWidthChanged and
		/// OnColumnDisplayIndexChanged, do not write back into the stored info halfway through
		/// loading.
		/// </summary>
		private bool _Loading = true;
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			// Loading happens here and not in the constructor because TopLevelControl can only be
			// an IControlStateStorer once the grid is placed on a form.
			LoadGridInfo();
			_Loading = false;
		} // End of OnCreateControl
		#endregion


		#region "Right mouse clicking"
		/// <summary>
		/// Opens the column chooser only when choosing is allowed, the button is the right one and
		/// the click lands on a column header cell: RowIndex -1 is the header row and ColumnIndex
		/// -1 the row header, so the top-left corner is excluded.
		/// </summary>
		protected override void OnCellMouseClick(System.Windows.Forms.DataGridViewCellMouseEventArgs e)
		{
			base.OnCellMouseClick(e);
			if (!_AllowUserToChooseColumns)
				return;
			if (e.RowIndex != -1 || e.ColumnIndex < 0)
				return;
			if (e.Button != System.Windows.Forms.MouseButtons.Right)
				return;

			AdvancedDataGridChooseColumns Form = new AdvancedDataGridChooseColumns();
			// e.Location is relative to the clicked cell, so adding the header's X offset from
			// ColumnLocationX turns it into a grid client point before it is converted to screen
			// coordinates.
			Form.Show(this, PointToScreen(new System.Drawing.Point(ColumnLocationX(Columns[e.ColumnIndex]) + e.Location.X, e.Location.Y)));
		} // End of OnCellMouseClick

		/// <summary>
		/// The X position within the grid of a column so that the right clicking display aligns with the header
		/// </summary>
		private int ColumnLocationX(System.Windows.Forms.DataGridViewColumn Column)
		{
			// Sums the widths of the visible columns shown before this one in display order; for
			// visible columns at display indexes 0, 1 and 2 with widths 100, 80 and 60, the third
			// gives 180, or 100 if the second is hidden. The column's own width is never included.
			int ColumnLocationX = 0;
			foreach (System.Windows.Forms.DataGridViewColumn GridColumn in Columns)
				if (GridColumn.Visible && (GridColumn.DisplayIndex < Column.DisplayIndex))
					ColumnLocationX = ColumnLocationX + GridColumn.Width;
			return ColumnLocationX;
		} // End of ColumnLocationX
		#endregion


		#region "Save/load grid info"
		/// <summary>
		/// Each width change is passed on to be saved at once; SaveGridInfo itself ignores calls
		/// made while loading or while saving is off.
		/// </summary>
		protected override void OnColumnWidthChanged(System.Windows.Forms.DataGridViewColumnEventArgs e)
		{
			base.OnColumnWidthChanged(e);
			SaveGridInfo();
		} // End of OnColumnWidthChanged


		protected override void OnColumnDisplayIndexChanged(System.Windows.Forms.DataGridViewColumnEventArgs e)
		{
			base.OnColumnDisplayIndexChanged(e);
			SaveGridInfo();
		} // End of OnColumnDisplayIndexChanged


		/// <summary>
		/// Save the column details if on a suitable state sorer
		/// </summary>
		internal void SaveGridInfo()
		{
			if (_Loading)
				return;
			if (!_SaveColumnDetails)
				return;
			// Only a top-level form implementing IControlStateStorer can hold the layout; on any
			// other form nothing is saved.
			if (!(TopLevelControl is IControlStateStorer))
				return;

			// GetGridSaveInfo hands back the record for this grid, and the loop writes each
			// column's current width, display index, visibility and fill mode into the per-column
			// entry it returns.
			GridInfo Info = ((IControlStateStorer)TopLevelControl).GetGridSaveInfo(this);

			foreach (System.Windows.Forms.DataGridViewColumn Column in Columns)
			{
				ColumnInfo Column1 = Info.GetColumnSaveInfo(Column);
				Column1.Width = Column.Width;
				Column1.Position = Column.DisplayIndex;
				Column1.Visible = Column.Visible;
				Column1.Fill = (Column.AutoSizeMode == System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill);
			} // End of loop for each column
		} // End of SaveGridInfo


		/// <summary>
		/// load the column details if on a suitable state sorer and update the grid
		/// </summary>
		internal void LoadGridInfo()
		{
			// The original grid settings

			if (TopLevelControl is IControlStateStorer)
			{
				// The defaults are captured once, on the first load and before any saved layout is
				// applied, so ResetGridInfo later restores the layout as built by the designer or
				// code rather than a saved one; every entry here has Visible and Fill filled in.
				if (_DefaultColumns == null)
				{
					_DefaultColumns = new List<ColumnInfo>();
					foreach (System.Windows.Forms.DataGridViewColumn Column in Columns)
					{
						ColumnInfo Info1 = new ColumnInfo();
						_DefaultColumns.Add(Info1);
						Info1.Width = Column.Width;
						Info1.Position = Column.DisplayIndex;
						Info1.Visible = Column.Visible;
						Info1.Fill = (Column.AutoSizeMode == System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill);
					} // End of loop for each column
				} // End of if not default columns
			} // End of if state storer

			// Restoring needs saving switched on, a storer as top-level control and an existing
			// record for this grid; without a record the designed layout stays as it is.
			if (!_SaveColumnDetails)
				return;

			IControlStateStorer Storer;
			if (!(TopLevelControl is IControlStateStorer))
				return;
			Storer = (IControlStateStorer)TopLevelControl;
			if (!Storer.GridSaveInfoExists(this))
				return;

			GridInfo Info = Storer.GetGridSaveInfo(this);

			// Each stored value is applied only when known: a null Fill or Visible, or a Width or
			// Position below zero, leaves that setting alone. Position must also fall inside the
			// column range, so with five columns a stored position of 5 is skipped.
			foreach (System.Windows.Forms.DataGridViewColumn Column in Columns)
			{
				ColumnInfo Column1 = Info.GetColumnSaveInfo(Column);
				if (Column1.Fill != null)
				{
					if ((bool)Column1.Fill)
						Column.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
					else
						Column.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.NotSet;
				} // End of if fill known
				if (Column1.Width > -1)
					Column.Width = Column1.Width;
				if ((Column1.Position > -1) && (Column1.Position < Columns.Count))
					Column.DisplayIndex = Column1.Position;
				if (Column1.Visible != null)
					Column.Visible = (bool)Column1.Visible;
			} // End of loop for each column
		} // End of LoadGridInfo


		/// <summary>
		/// Reset the column details to the default
		/// </summary>
		internal void ResetGridInfo()
		{
			// Pairs columns with _DefaultColumns by their place in the Columns collection, so it
			// expects LoadGridInfo to have captured one entry per column in the same order;
			// afterwards it saves the restored layout so the stored record matches the grid.
			int Index = 0;
			ColumnInfo Info;
			foreach (System.Windows.Forms.DataGridViewColumn Column in Columns)
			{
				Info = _DefaultColumns[Index];
				Column.Width = Info.Width;
				Column.DisplayIndex = Info.Position;
				Column.Visible = (bool)Info.Visible;
				if ((bool)Info.Fill)
				{
					Column.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
				}
				else
				{
					Column.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.NotSet;
				} // End of Column fill
				Index++;
			} // End of loop for each column
			SaveGridInfo();
		} // End of ResetGridInfo
		#endregion


		#region "Colouring the rows"
		/// <summary>
		/// Names a property of each row's bound item whose Color value becomes the row's fore
		/// colour in OnCellPainting; the setter only stores the name and does not repaint.
		/// </summary>
		private string _RowForeColorDataField;
		[TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[Description("The data field to display in the link")]
		public string RowForeColorDataField
		{
			get
			{
				return _RowForeColorDataField;
			} // End of get RowForeColorDataField
			set
			{
				if (_RowForeColorDataField == value)
					return;
				_RowForeColorDataField = value;
			} // End of set RowForeColorDataField
		} // End of Property RowForeColorDataField

		/// <summary>
		/// Names a property of each row's bound item whose Color value becomes the row's back
		/// colour in OnCellPainting.
		/// </summary>
		private string _RowBackColorDataField;
		[TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[Description("The data field to display in the link")]
		public string RowBackColorDataField
		{
			get
			{
				return _RowBackColorDataField;
			} // End of get RowBackColorDataField
			set
			{
				if (_RowBackColorDataField == value)
					return;
				_RowBackColorDataField = value;
			} // End of set RowBackColorDataField
		} // End of Property RowBackColorDataField
		#endregion


		#region "Colouring the rows"
		/// <summary>
		/// Names a property of each row's bound item whose FontStyle value is applied to the row
		/// font in OnCellPainting.
		/// </summary>
		private string _RowFontStyleDataField;
		[TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[Description("The data field to display in the link")]
		public string RowFontStyleDataField
		{
			get
			{
				return _RowFontStyleDataField;
			} // End of get RowFontStyleDataField
			set
			{
				if (_RowFontStyleDataField == value)
					return;
				_RowFontStyleDataField = value;
			} // End of set RowFontStyleDataField
		} // End of Property RowFontStyleDataField
		#endregion


		#region "Lookup columns"
		/// <summary>
		/// Only AdvancedDataGridViewTextBoxColumn columns can carry a lookup button; any other
		/// column type reports none.
		/// </summary>
		protected bool ColumnHasLookupButton(System.Windows.Forms.DataGridViewColumn Column)
		{
			if (!(Column is AdvancedDataGridViewTextBoxColumn))
				return false;
			return ((AdvancedDataGridViewTextBoxColumn)Column).LookupButton;
		} // End of ColumnHasLookupButton
		#endregion


		#region "Bindingsource"
		/// <summary>
		/// Setting DataSource to null and back makes the grid drop and rebuild its rows from the
		/// source, and raises OnDataSourceChanged for each assignment.
		/// </summary>
		public void RefreshData()
		{
			object X = DataSource;
			DataSource = null;
			DataSource = X;
		} // End of RefreshData()


		/// <summary>
		/// When the new source exposes a current index, the grid listens for changes to it so it
		/// can move its own current cell to match; nothing is hooked up in design mode.
		/// </summary>
		protected override void OnDataSourceChanged(EventArgs e)
		{
			base.OnDataSourceChanged(e);
			if (DesignMode)
				return;

			if (HasExtraBindingInfo)
				if (ExtraBindingInfo.HasCurrentIndex())
				{
					ExtraBindingInfo.CurrentIndexChanged += DataSourceCurrentIndexChanged;
				}
		} // End of OnDataSourceChanged


		/// <summary>
		/// True only when a source is set and it implements IExtraBindingInfo; callers test this
		/// before using ExtraBindingInfo, which returns null otherwise.
		/// </summary>
		private bool HasExtraBindingInfo
		{
			get
			{
				return DataSource != null && ExtraBindingInfo != null;
			}
		} // End of HasExtraBindingInfo


		private TORTALIX.General.IExtraBindingInfo ExtraBindingInfo
		{
			get
			{
				if (DataSource is TORTALIX.General.IExtraBindingInfo)
				{
					return (TORTALIX.General.IExtraBindingInfo)DataSource;
				} // End of if IExtraBindingInfo
				return null;
			} // End of get ExtraBindingInfo
		} // End of Property ExtraBindingInfo


		/// <summary>
		/// Guard shared with OnRowEnter: setting CurrentCell here fires OnRowEnter, which would
		/// otherwise push the index back to the source, whose change event would call this method
		/// again.
		/// </summary>
		private bool _ChangingCurrentIndex;
		private void DataSourceCurrentIndexChanged(object sender, EventArgs e)
		{
			if (DesignMode)
				return;
			if (_ChangingCurrentIndex)
				return;
			_ChangingCurrentIndex = true;
			try
			{
				int Index = ExtraBindingInfo.GetCurrentIndex();

				// Indexes outside the current rows are ignored, so with 10 rows an index of 10
				// leaves the current cell where it is; the finally block clears the guard on these
				// early returns too.
				if (Index < 0)
					return;
				if (Index > Rows.Count - 1)
					return;
				// Making the row's first cell current moves the current row, which FullRowSelect
				// highlights as a whole.
				CurrentCell = Rows[Index].Cells[0];
			}
			catch
			{
			}
			finally
			{
				_ChangingCurrentIndex = false;
			}
		} // End of DataSourceCurrentIndexChanged


		/// <summary>
		/// The other half of the index sync: entering a row passes its index to the source, unless
		/// the entry was caused by DataSourceCurrentIndexChanged.
		/// </summary>
		protected override void OnRowEnter(System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			base.OnRowEnter(e);
			if (DesignMode)
				return;
			if (_ChangingCurrentIndex)
				return;

			if (HasExtraBindingInfo)
				if (ExtraBindingInfo.HasCurrentIndex())
				{
					_ChangingCurrentIndex = true;
					try
					{
						ExtraBindingInfo.SetCurrentIndex(e.RowIndex);
					}
					finally
					{
						_ChangingCurrentIndex = false;
					}
				}
		} // End of OnRowEnter


		private bool _EditCommitImmediate = false;
		[DefaultValue(false)]
		[Description("When the user edits a data cell the changes will be committed to the attached data source immediately")]
		public bool EditCommitImmediate
		{
			get
			{
				return _EditCommitImmediate;
			} // End of get EditCommitImmediate
			set
			{
				_EditCommitImmediate = value;
			} // End of set EditCommitImmediate
		} // End of Property EditCommitImmediate


		/// <summary>
		/// With EditCommitImmediate set, a cell's value is committed as soon as it turns dirty, so
		/// each change reaches the bound source without the user leaving the cell.
		/// </summary>
		protected override void OnCurrentCellDirtyStateChanged(EventArgs e)
		{
			base.OnCurrentCellDirtyStateChanged(e);
			if (IsCurrentCellDirty)
				if (_EditCommitImmediate)
				{
					CommitEdit(System.Windows.Forms.DataGridViewDataErrorContexts.Commit);
				}
		} // End of OnCurrentCellDirtyStateChanged
		#endregion


		#region "KeyDown"
		/// <summary>
		/// When true, Return raises ViewItem for the current row instead of being handled by the
		/// base grid.
		/// </summary>
		private bool _ReturnKeyViewsItem = true;
		[DefaultValue(true)]
		public bool ReturnKeyViewsItem
		{
			get
			{
				return _ReturnKeyViewsItem;
			} // End of get ReturnKeyViewsItem
			set
			{
				_ReturnKeyViewsItem = value;
			} // End of set ReturnKeyViewsItem
		} // End of Property ReturnKeyViewsItem


		private bool _ProcessingKeyDown;
		/// <summary>
		/// _ProcessingKeyDown stops a key-down raised while another is still being handled from
		/// running the handling again.
		/// </summary>
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			if (TORTALIX.General.AppStatus.Busy)
				return;
			if (_ProcessingKeyDown)
				return;
			_ProcessingKeyDown = true;
			try
			{
				// When the source reports it is not live, or there are no rows, keys get only the
				// base grid's handling and no item events are raised; with no rows there is no
				// CurrentCell to read.
				if (HasExtraBindingInfo)
					if (!ExtraBindingInfo.Live)
					{
						base.OnKeyDown(e);
						return;
					} // End of if not live
				if (Rows.Count == 0)
				{
					base.OnKeyDown(e);
					return;
				} // End of if no rows

				// Return is consumed here when ReturnKeyViewsItem is set: base.OnKeyDown is
				// skipped, so the base grid's own Return handling does not run.
				if (e.KeyCode == System.Windows.Forms.Keys.Return)
					if (ReturnKeyViewsItem)
					{
						if (!TORTALIX.General.AppStatus.Busy)
							OnViewItem(new AdvancedDataGridActionItemEventArgs(CurrentCell.RowIndex));
						return;
					} // End of if ReturnViewsItem
				// Delete and Insert go through the base grid first, then raise DeleteItem with the
				// current row index or AddItem.
				base.OnKeyDown(e);
				if ((e.KeyCode == System.Windows.Forms.Keys.Delete) && (TORTALIX.General.AppStatus.Busy == false))
					OnDeleteItem(new AdvancedDataGridActionItemEventArgs(CurrentCell.RowIndex));

				if (e.KeyCode == System.Windows.Forms.Keys.Insert)
					if (!TORTALIX.General.AppStatus.Busy)
						OnAddItem();
			}
			finally
			{
				_ProcessingKeyDown = false;
			}
		} // End of OnKeyDown
		#endregion


		#region "Double click"
		/// <summary>
		/// Busy is tested before and after the base call, since handlers of the base
		/// CellDoubleClick event may start work that sets it; double clicks on the header row
		/// (RowIndex -1) raise no ViewItem.
		/// </summary>
		protected override void OnCellDoubleClick(System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			if (TORTALIX.General.AppStatus.Busy)
				return;
			base.OnCellDoubleClick(e);
			if (TORTALIX.General.AppStatus.Busy)
				return;
			if (HasExtraBindingInfo)
				if (!ExtraBindingInfo.Live)
					return;
			if (Rows.Count == 0)
				return;
			if (e.RowIndex < 0)
				return;
			OnViewItem(new AdvancedDataGridActionItemEventArgs(e.RowIndex));
		} // End of OnCellDoubleClick
		#endregion


		#region "ViewItem"
		public delegate void ViewItemEventHandler(object Sender, AdvancedDataGridActionItemEventArgs e);
		[Description("Write code in here to view the current item.  This happens when the user double clicks or presses the Return key.")]
		public event ViewItemEventHandler ViewItem;
		protected virtual void OnViewItem(AdvancedDataGridActionItemEventArgs e)
		{
			if (ViewItem != null)
				ViewItem(this, e);
		} // End of OnViewItem
		#endregion


		#region "DeleteItem"
		/// <summary>
		/// When the source is not live or the grid is empty, the base method is skipped, so
		/// handlers of UserDeletingRow are not called.
		/// </summary>
		protected override void OnUserDeletingRow(System.Windows.Forms.DataGridViewRowCancelEventArgs e)
		{
			if (HasExtraBindingInfo)
				if (!ExtraBindingInfo.Live)
					return;
			if (Rows.Count == 0)
				return;
			base.OnUserDeletingRow(e);
		} // End of OnUserDeletingRow


		public delegate void DeleteItemEventHandler(object Sender, AdvancedDataGridActionItemEventArgs e);
		[Description("Write code in here to delete the current item.  This happens when the user presses the Delete key.")]
		public event DeleteItemEventHandler DeleteItem;
		protected virtual void OnDeleteItem(AdvancedDataGridActionItemEventArgs e)
		{
			if (DeleteItem != null)
				DeleteItem(this, e);
		} // End of OnDeleteItem
		#endregion


		#region "AddItem"
		[Description("Write code in here to add a new item.  This happens when the user presses the Insert key.")]
		public event EventHandler AddItem;
		/// <summary>
		/// AddItem is raised with a null sender and empty EventArgs, so handlers cannot reach the
		/// grid through the sender.
		/// </summary>
		protected virtual void OnAddItem()
		{
			if (AddItem != null)
				AddItem(null, new EventArgs());
		} // End of OnAddItem
		#endregion


		#region "Mouse events"
		private object _Bookmark;
		protected override void OnCellMouseDown(System.Windows.Forms.DataGridViewCellMouseEventArgs e)
		{
			// The bookmark is taken from the source on a press in the header row, before the base
			// call that may sort, so OnSorted can return the source to the item that was current.
			if ((e.RowIndex == -1) && (HasExtraBindingInfo))
				_Bookmark = ExtraBindingInfo.GetBookmark();

			base.OnCellMouseDown(e);
			// A press on a lookup cell only counts as a button click when the LookupButtonState
			// handlers report the button visible and enabled for that row and the press lies in
			// the button strip at the cell's right edge.
			if (e.ColumnIndex > -1 && Columns[e.ColumnIndex] is AdvancedDataGridViewTextBoxColumn)
			{
				if (TORTALIX.General.AppStatus.Busy)
					return;
				AdvancedDataGridViewTextBoxColumn Column = (AdvancedDataGridViewTextBoxColumn)Columns[e.ColumnIndex];
				if (Column.LookupButton)
					if (e.RowIndex > -1)
					{
						bool Visible;
						bool Enabled;
						GetLookupButtonState(e.RowIndex, e.ColumnIndex, out Visible, out Enabled);

						if (Visible && Enabled)
							if (e.X > Column.Width - Column.LookupButtonWidth)
							{
								LookupButtonClickEventArgs e1 = new LookupButtonClickEventArgs();
								e1.Column = Column;
								e1.ColumnIndex = e.ColumnIndex;
								e1.RowIndex = e.RowIndex;
								// Location is the press point and ButtonLocation the button's
								// top-left, both in screen coordinates, so handlers can place a
								// popup next to the button.
								System.Drawing.Rectangle Rect = GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
								e1.Location = PointToScreen(new System.Drawing.Point(Rect.Left + e.X, Rect.Top + e.Y));
								e1.ButtonLocation = PointToScreen(new System.Drawing.Point(Rect.Left + Column.Width - Column.LookupButtonWidth, Rect.Top));
								OnLookupButtonClick(e1);
							} // End of if below button
					} // End of if no header
			} // End of if suitable column
		} // End of OnCellMouseDown


		/// <summary>
		/// Repaints only when the hover state flips, and records which cell it belongs to so
		/// OnCellPainting draws the hover look on that cell alone.
		/// </summary>
		private void SetMouseOverButton(bool MouseOverButton, int ColumnIndex, int RowIndex)
		{
			if (_MouseOverButton == MouseOverButton)
				return;
			_MouseOverButton = MouseOverButton;
			_MouseOverButtonCol = ColumnIndex;
			_MouseOverButtonRow = RowIndex;
			InvalidateCell(ColumnIndex, RowIndex);
		} // End of SetMouseOverButton


		private bool _MouseOverButton;
		private int _MouseOverButtonCol;
		private int _MouseOverButtonRow;
		protected override void OnCellMouseMove(System.Windows.Forms.DataGridViewCellMouseEventArgs e)
		{
			base.OnCellMouseMove(e);
			if (e.ColumnIndex < 0)
				return;
			System.Windows.Forms.DataGridViewColumn Column = Columns[e.ColumnIndex];
			if (!(ColumnHasLookupButton(Column)))
				return;
			// Hover is true while the pointer is over the right-hand ButtonWidth pixels of a
			// lookup cell; header cells are tracked too, though OnCellPainting never draws buttons
			// on them.
			int ButtonWidth = ((AdvancedDataGridViewTextBoxColumn)Columns[e.ColumnIndex]).LookupButtonWidth;
			SetMouseOverButton((e.X > Column.Width - ButtonWidth), e.ColumnIndex, e.RowIndex);
		} // End of OnCellMouseMove


		protected override void OnCellMouseLeave(System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			base.OnCellMouseLeave(e);
			// Leaving any cell clears the hover state and repaints the cell that was left.
			SetMouseOverButton(false, e.ColumnIndex, e.RowIndex);
		} // End of OnCellMouseLeave
		#endregion


		#region "Lookup column button"
		public delegate void LookupButtonClickEventHandler(object Sender, LookupButtonClickEventArgs e);
		public event LookupButtonClickEventHandler LookupButtonClick;
		protected virtual void OnLookupButtonClick(LookupButtonClickEventArgs e)
		{
			if (LookupButtonClick != null)
				LookupButtonClick(this, e);
		} // End of OnLookupButtonClick


		private void GetLookupButtonState(int RowIndex, int ColumnIndex, out bool Visible, out bool Enabled)
		{
			// The args carry the row's bound item, and whatever Visible and Enabled the
			// LookupButtonState handlers leave in them is returned; painting and click testing
			// both use this, so a drawn button and a clickable one always agree.
			LookupButtonStateEventArgs e = new LookupButtonStateEventArgs(RowIndex, ColumnIndex, Columns[ColumnIndex], Rows[RowIndex].DataBoundItem);
			OnLookupButtonState(e);
			Visible = e.Visible;
			Enabled = e.Enabled;
		} // End of GetLookupButtonState


		public delegate void LookupButtonStateEventHandler(object Sender, LookupButtonStateEventArgs e);
		public event LookupButtonStateEventHandler LookupButtonState;
		protected virtual void OnLookupButtonState(LookupButtonStateEventArgs e)
		{
			if (LookupButtonState != null)
				LookupButtonState(this, e);
		} // End of OnLookupButtonState
		#endregion


		#region "Bookmarks"
		protected override void OnSorted(System.EventArgs e)
		{
			base.OnSorted(e);

			// Returns the source to the item captured in OnCellMouseDown once the grid has sorted;
			// only presses in the header row refresh _Bookmark.
			if (HasExtraBindingInfo)
				ExtraBindingInfo.GoToBookmark(_Bookmark);
		} // End of OnSorted
		#endregion


		#region "Dragging rows"
		private bool _RowDragging = false;
		[DefaultValue(false)]
		[Description("Can a row be dragged")]
		public bool RowDragging
		{
			get
			{
				return _RowDragging;
			} // End of get RowDragging
			set
			{
				// Turning dragging on also enables AllowDrop so the grid accepts its own rows;
				// turning it off leaves AllowDrop as it was.
				_RowDragging = value;
				if (_RowDragging)
					AllowDrop = true;
			} // End of set RowDragging
		} // End of Property RowDragging


		private RowDragOperation _RowDragOperation;
		[DefaultValue(typeof(RowDragOperation), "Move")]
		[Description("When a row is dragged what happens to it")]
		public RowDragOperation RowDragOperation
		{
			get
			{
				return _RowDragOperation;
			} // End of get RowDragOperation
			set
			{
				_RowDragOperation = value;
			} // End of set RowDragOperation
		} // End of Property RowDragOperation

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// A wait cursor left on the grid is reset on the first mouse move after AppStatus.Busy
			// clears.
			if ((!TORTALIX.General.AppStatus.Busy) && (Cursor == System.Windows.Forms.Cursors.WaitCursor))
				Cursor = System.Windows.Forms.Cursors.Default;

			if (!RowDragging)
				return;

			// A drag starts only with the left button held, a drag box recorded by OnMouseDown and
			// the pointer moved outside that box; the pressed row is the drag data, with the
			// effect chosen by RowDragOperation.
			if (((e.Button & System.Windows.Forms.MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left) && (_DragBoxFromMouseDown != System.Drawing.Rectangle.Empty) && !_DragBoxFromMouseDown.Contains(e.X, e.Y))
			{
				switch (RowDragOperation)
				{
					case RowDragOperation.Move:
						DoDragDrop(Rows[_RowIndexFromMouseDown], System.Windows.Forms.DragDropEffects.Move);
						break;
					case RowDragOperation.Link:
						DoDragDrop(Rows[_RowIndexFromMouseDown], System.Windows.Forms.DragDropEffects.Link);
						break;
					default:
						throw new Exception("Invalid operation");
				}
			} // End of drag from last location
		} // End of OnMouseMove


		private System.Drawing.Rectangle _DragBoxFromMouseDown;
		private int _RowIndexFromMouseDown;
		private int _RowIndexOfItemUnderMouseToDrop;
		private bool _ProcessingMouseDown;
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			if (TORTALIX.General.AppStatus.Busy)
				return;
			// _ProcessingMouseDown keeps a mouse-down raised during the base handling from
			// re-entering.
			if (_ProcessingMouseDown)
				return;
			_ProcessingMouseDown = true;
			try
			{
				base.OnMouseDown(e);
				if (!RowDragging)
					return;

				// Records the row under the press and a drag-threshold box centred on it; with a 4
				// by 4 DragSize a press at (100, 50) gives a box from (98, 48) to (102, 52). A
				// press outside the rows gives RowIndex -1 and an empty box, so no drag can start.
				_RowIndexFromMouseDown = HitTest(e.X, e.Y).RowIndex;
				if (_RowIndexFromMouseDown != -1)
				{
					System.Drawing.Size dragSize = System.Windows.Forms.SystemInformation.DragSize;
					_DragBoxFromMouseDown = new System.Drawing.Rectangle(new System.Drawing.Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);

				}
				else
				{
					_DragBoxFromMouseDown = System.Drawing.Rectangle.Empty;
				} // End if drag possible
			}
			finally
			{
				_ProcessingMouseDown = false;
			}
		} // End of OnMouseDown


		protected override void OnDragOver(System.Windows.Forms.DragEventArgs drgevent)
		{
			base.OnDragOver(drgevent);
			// Every drag over the grid is offered the effect matching RowDragOperation, without
			// checking the dragged data.
			if (!RowDragging)
				return;
			// It can be moved
			switch (RowDragOperation)
			{
				case RowDragOperation.Move:
					drgevent.Effect = System.Windows.Forms.DragDropEffects.Move;
					break;
				case RowDragOperation.Link:
					drgevent.Effect = System.Windows.Forms.DragDropEffects.Link;
					break;
				default:
					throw new Exception("Invalid operation");
			}
		} // End of OnDragOver


		protected override void OnDragDrop(System.Windows.Forms.DragEventArgs drgevent)
		{
			base.OnDragDrop(drgevent);
			if (!RowDragging)
				return;
			try
			{
				// The drop point arrives in screen coordinates and is converted before hit
				// testing; a drop below the last row gives -1, and a drop onto the starting row
				// does nothing.
				System.Drawing.Point ClientPoint = PointToClient(new System.Drawing.Point(drgevent.X, drgevent.Y));
				_RowIndexOfItemUnderMouseToDrop = HitTest(ClientPoint.X, ClientPoint.Y).RowIndex;
				if (_RowIndexFromMouseDown == _RowIndexOfItemUnderMouseToDrop)
					return;
				if (drgevent.Effect == System.Windows.Forms.DragDropEffects.Move)
				{
					// BeforeDragRow handlers can set AllowMove false to cancel. A bound source
					// moves the item itself through ShiftObject with the args' indexes; unbound
					// rows are removed and re-inserted at the target, or appended when the target
					// was -1.
					AdvancedDataGridRowDragEventArgs e = new AdvancedDataGridRowDragEventArgs(_RowIndexFromMouseDown, _RowIndexOfItemUnderMouseToDrop);
					OnBeforeDragRow(e);
					if (!e.AllowMove)
						return;
					if (HasExtraBindingInfo)
					{
						ExtraBindingInfo.ShiftObject(e.FromIndex, e.ToIndex);
					}
					else
					{
						System.Windows.Forms.DataGridViewRow rowToMove = drgevent.Data.GetData(typeof(System.Windows.Forms.DataGridViewRow)) as System.Windows.Forms.DataGridViewRow;
						Rows.RemoveAt(_RowIndexFromMouseDown);
						if (_RowIndexOfItemUnderMouseToDrop < 0)
							Rows.Add(rowToMove);
						else
							Rows.Insert(_RowIndexOfItemUnderMouseToDrop, rowToMove);
					} // End of if binding info
					OnAfterDragRow(e);
				}
				else
					if (drgevent.Effect == System.Windows.Forms.DragDropEffects.Link)
				{
					// Link drops move nothing; they only tell AfterDragRow handlers which row was
					// dropped onto which.
					OnAfterDragRow(new AdvancedDataGridRowDragEventArgs(_RowIndexFromMouseDown, _RowIndexOfItemUnderMouseToDrop));
				} // End of if linking
			}
			catch (Exception X)
			{
				// Any failure during the drop is shown through WinExceptionHandler instead of
				// leaving the drag-drop call.
				WinExceptionHandler.ShowException(X);
			}
		} // End of OnDragDrop


		public delegate void BeforeDragRowEventHandler(object Sender, AdvancedDataGridRowDragEventArgs e);
		public event BeforeDragRowEventHandler BeforeDragRow;
		protected virtual void OnBeforeDragRow(AdvancedDataGridRowDragEventArgs e)
		{
			if (BeforeDragRow != null)
				BeforeDragRow(this, e);
		} // End of OnBeforeDragRow


		public delegate void AfterDragRowEventHandler(object Sender, AdvancedDataGridRowDragEventArgs e);
		public event AfterDragRowEventHandler AfterDragRow;
		protected virtual void OnAfterDragRow(AdvancedDataGridRowDragEventArgs e)
		{
			if (AfterDragRow != null)
				AfterDragRow(this, e);
		} // End of OnAfterDragRow
		#endregion


		#region "Formatting data"
		/// <summary>
		/// When false, cells keep the base grid's text and tooltips; the row colouring and lookup
		/// buttons in OnCellPainting still apply.
		/// </summary>
		private bool _StandardDataTypeFormatting = true;
		[DefaultValue(true)]
		public bool StandardDataTypeFormatting
		{
			get
			{
				return _StandardDataTypeFormatting;
			} // End of get StandardDataTypeFormatting
			set
			{
				_StandardDataTypeFormatting = value;
			} // End of set StandardDataTypeFormatting
		} // End of Property StandardDataTypeFormatting

		/// <summary>
		/// Negative Decimal and Time values are drawn in Standard.NegativeColor when this is set
		/// and that colour is not Empty.
		/// </summary>
		private bool _UseNegativeColor = true;
		[DefaultValue(true)]
		public bool UseNegativeColor
		{
			get
			{
				return _UseNegativeColor;
			} // End of get UseNegativeColor
			set
			{
				_UseNegativeColor = value;
			} // End of set UseNegativeColor
		} // End of Property UseNegativeColor


		private TORTALIX.General.DataTypeFormatting ColumnDataTypeFormatting(int ColumnNo)
		{
			// Without extended binding info every column reports None, which sends painting to the
			// base grid's own text rendering; otherwise the source is asked by the column's
			// DataPropertyName.
			if (!HasExtraBindingInfo)
				return TORTALIX.General.DataTypeFormatting.None;
			return ExtraBindingInfo.FieldDataTypeFormatting(Columns[ColumnNo].DataPropertyName);
		} // End of ColumnDataTypeFormatting


		private int ColumnDecimalPlaces(int ColumnNo)
		{
			// Decimal places come from the source by field name, or 2 when there is no extended
			// binding info.
			if (!HasExtraBindingInfo)
				return 2;
			return ExtraBindingInfo.FieldDecimalPlaces(Columns[ColumnNo].DataPropertyName);
		} // End of ColumnDecimalPlaces


		protected override void OnCellToolTipTextNeeded(System.Windows.Forms.DataGridViewCellToolTipTextNeededEventArgs e)
		{
			base.OnCellToolTipTextNeeded(e);
			if (!StandardDataTypeFormatting)
				return;
			if (e.RowIndex < 0 || e.ColumnIndex < 0)
				return;
			object CellValue = Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
			if (CellValue == null)
				return;

			TORTALIX.General.DataTypeFormatting DataTypeFormatting = ColumnDataTypeFormatting(e.ColumnIndex);
			if (DataTypeFormatting == TORTALIX.General.DataTypeFormatting.None)
				return;
			// Only RTF cells get a tooltip of their own, the plain text of the value; the other
			// known formats keep the base tooltip, and an unknown format throws.
			switch (DataTypeFormatting)
			{
				case TORTALIX.General.DataTypeFormatting.Rtf:
					e.ToolTipText = TORTALIX.General.RtfTools.ToPlainText((string)CellValue);
					break;
				case TORTALIX.General.DataTypeFormatting.Int:
				case TORTALIX.General.DataTypeFormatting.Decimal:
				case TORTALIX.General.DataTypeFormatting.Date:
				case TORTALIX.General.DataTypeFormatting.DateTime:
				case TORTALIX.General.DataTypeFormatting.Time:
					break;
				default:
					throw new Exception("Unknown standard data type formatting");
			}
		} // End of OnCellToolTipTextNeeded



		protected override void OnCellPainting(System.Windows.Forms.DataGridViewCellPaintingEventArgs e)
		{
			base.OnCellPainting(e);
			if (e.Handled)
				return;
			if (e.RowIndex < 0)
				return;

			object newValue;

			// Colour the row
			if (_RowForeColorDataField != null)
			{
				// Row colours are read by reflection from the bound item's property each time a
				// cell in the row paints and written into the row's DefaultCellStyle, so they
				// follow data changes on the next repaint; a value of any other type leaves the
				// style as it was.
				newValue = Rows[e.RowIndex].DataBoundItem.GetType().GetProperty(_RowForeColorDataField).GetValue(Rows[e.RowIndex].DataBoundItem, null);
				if (newValue is System.Drawing.Color)
					Rows[e.RowIndex].DefaultCellStyle.ForeColor = (System.Drawing.Color)newValue;
			}
			if (_RowBackColorDataField != null)
			{
				newValue = Rows[e.RowIndex].DataBoundItem.GetType().GetProperty(_RowBackColorDataField).GetValue(Rows[e.RowIndex].DataBoundItem, null);
				if (newValue is System.Drawing.Color)
					Rows[e.RowIndex].DefaultCellStyle.BackColor = (System.Drawing.Color)newValue;
			}
			if (_RowFontStyleDataField != null)
			{
				newValue = Rows[e.RowIndex].DataBoundItem.GetType().GetProperty(_RowFontStyleDataField).GetValue(Rows[e.RowIndex].DataBoundItem, null);
				// The row's font, or the grid's default when the row has none, is replaced only
				// when the style differs, so repeated paints do not keep building new Font
				// objects.
				System.Drawing.Font Font1 = DefaultCellStyle.Font;
				if (Rows[e.RowIndex].DefaultCellStyle.Font != null)
					Font1 = Rows[e.RowIndex].DefaultCellStyle.Font;
				if (newValue is System.Drawing.FontStyle)
					if (Font1.Style != (System.Drawing.FontStyle)newValue)
						Rows[e.RowIndex].DefaultCellStyle.Font = new System.Drawing.Font(Font1, (System.Drawing.FontStyle)newValue);
			}



			// Row header cells and columns that are not text box columns keep the base painting
			// once the row colours are set.
			if (e.ColumnIndex < 0 || !(Columns[e.ColumnIndex] is System.Windows.Forms.DataGridViewTextBoxColumn))
			{
				return;
			}

			TORTALIX.General.DataTypeFormatting DataTypeFormatting = TORTALIX.General.DataTypeFormatting.None;
			// A null value, or StandardDataTypeFormatting switched off, leaves the format at None,
			// which takes the default branch below.
			if (e.Value != null)
				if (StandardDataTypeFormatting)
					DataTypeFormatting = ColumnDataTypeFormatting(e.ColumnIndex);



			// Prepare for our painting

			e.Handled = true;
			// From here the grid paints the cell itself: Handled stops the base painting, and
			// every part except ContentForeground is drawn now so the text or RTF can go on top.
			e.Paint(e.CellBounds, System.Windows.Forms.DataGridViewPaintParts.Background | System.Windows.Forms.DataGridViewPaintParts.Border | System.Windows.Forms.DataGridViewPaintParts.ContentBackground | System.Windows.Forms.DataGridViewPaintParts.ErrorIcon | System.Windows.Forms.DataGridViewPaintParts.Focus | System.Windows.Forms.DataGridViewPaintParts.SelectionBackground);

			bool DisplayLookupButton = false;
			int ButtonWidth = 0;
			System.Drawing.Image Image = null;
			bool Enabled = true;
			// Lookup data is only read for AdvancedDataGridViewTextBoxColumn; for other text box
			// columns ButtonWidth stays 0 and no room is reserved.
			if (Columns[e.ColumnIndex] is AdvancedDataGridViewTextBoxColumn)
			{
				DisplayLookupButton = ColumnHasLookupButton(Columns[e.ColumnIndex]);

				// Find out if we are displaying the button
				if (DisplayLookupButton)
					GetLookupButtonState(e.RowIndex, e.ColumnIndex, out DisplayLookupButton, out Enabled);

				// Data to display on the lookup button
				Image = ((AdvancedDataGridViewTextBoxColumn)Columns[e.ColumnIndex]).LookupButtonDisplayImage;
				ButtonWidth = ((AdvancedDataGridViewTextBoxColumn)Columns[e.ColumnIndex]).LookupButtonWidth;
			}

			// Do our own painting

			string Text = string.Empty;

			// Get the correct colours

			System.Drawing.Color ForeColor;
			// Selected cells use the selection colours, which feed both the plain text and the RTF
			// renderer.
			if ((e.State & System.Windows.Forms.DataGridViewElementStates.Selected) == System.Windows.Forms.DataGridViewElementStates.Selected)
			{
				ForeColor = e.CellStyle.SelectionForeColor;
			}
			else
			{
				ForeColor = e.CellStyle.ForeColor;
			}

			System.Drawing.Color BackColor;
			if ((e.State & System.Windows.Forms.DataGridViewElementStates.Selected) == System.Windows.Forms.DataGridViewElementStates.Selected)
			{
				BackColor = e.CellStyle.SelectionBackColor;
			}
			else
			{
				BackColor = e.CellStyle.BackColor;
			}

			// Display the text

			System.Drawing.StringFormat StringFormat = new System.Drawing.StringFormat();
			StringFormat.LineAlignment = System.Drawing.StringAlignment.Center;

			switch (DataTypeFormatting)
			{
				// Int shows the grid's own formatted text, read as a string and right aligned like
				// Decimal and Time.
				case TORTALIX.General.DataTypeFormatting.Int:
					Text = (string)e.FormattedValue;
					StringFormat.Alignment = System.Drawing.StringAlignment.Far;
					break;
				case TORTALIX.General.DataTypeFormatting.Decimal:
					// Decimal text comes from FormatCurrency with the field's decimal places and a
					// minus sign for negatives; a negative value switches the fore colour when
					// UseNegativeColor allows.
					Text = TORTALIX.General.StrTools.FormatCurrency((decimal)e.Value, ColumnDecimalPlaces(e.ColumnIndex), TORTALIX.General.NegativeFormat.MinusSign, true, false);
					StringFormat.Alignment = System.Drawing.StringAlignment.Far;
					if ((decimal)e.Value < decimal.Zero)
						if (UseNegativeColor)
							if (TORTALIX.General.Standard.NegativeColor != System.Drawing.Color.Empty)
								ForeColor = TORTALIX.General.Standard.NegativeColor;
					break;
				case TORTALIX.General.DataTypeFormatting.Date:
					// Date uses the short date pattern "d" and DateTime the general pattern "G" of
					// the current culture.
					Text = ((DateTime)e.Value).ToString("d");
					break;
				case TORTALIX.General.DataTypeFormatting.DateTime:
					Text = ((DateTime)e.Value).ToString("G");
					break;
				case TORTALIX.General.DataTypeFormatting.Time:
					Text = TORTALIX.General.StrTools.FormatTimeDisplay((TimeSpan)e.Value);
					StringFormat.Alignment = System.Drawing.StringAlignment.Far;
					if ((TimeSpan)e.Value < TimeSpan.Zero)
						if (UseNegativeColor)
							if (TORTALIX.General.Standard.NegativeColor != System.Drawing.Color.Empty)
								ForeColor = TORTALIX.General.Standard.NegativeColor;
					break;
				// RTF is drawn one pixel inside the cell and clipped to the visible client area:
				// with a client width of 500, a visible 17-pixel vertical scroll bar and a cell at
				// left 400 that is 120 wide, MaxX is 481 and the drawing width min(118, 81) = 81.
				case TORTALIX.General.DataTypeFormatting.Rtf:
					// Rtf formatted text, we will do our own painting

					int MaxX = this.ClientRectangle.Width - 2;
					if (VerticalScrollBar.Visible)
						MaxX -= VerticalScrollBar.Width;
					int MaxY = this.ClientRectangle.Height - 2;
					if (HorizontalScrollBar.Visible)
						MaxY -= HorizontalScrollBar.Height;
					TORTALIX.General.RtfTools.DrawRichText(
						(string)e.Value, 
						this, 
						e.Graphics, 
						new System.Drawing.Rectangle(
							e.CellBounds.Left + 1, 
							e.CellBounds.Top + 1, 
							System.Math.Min(e.CellBounds.Width - 2, MaxX - e.CellBounds.Left), 
							System.Math.Min(e.CellBounds.Height - 2, MaxY - e.CellBounds.Top)
							), 
						ForeColor, 
						BackColor,
						(e.State & System.Windows.Forms.DataGridViewElementStates.Selected) == System.Windows.Forms.DataGridViewElementStates.Selected
					);
					// The scroll bars are invalidated so they repaint over anything the rich text
					// drew beneath them, and border and focus are then painted again on top of the
					// text.
					if (VerticalScrollBar.Visible)
						VerticalScrollBar.Invalidate();
					if (HorizontalScrollBar.Visible)
						HorizontalScrollBar.Invalidate();

					// Paint the border and focus
					e.Paint(e.ClipBounds, System.Windows.Forms.DataGridViewPaintParts.Border | System.Windows.Forms.DataGridViewPaintParts.Focus);

					return;
				// Unformatted values go back to the base painter for the text, with the right
				// padding enlarged by ButtonWidth so the text stops short of the lookup button
				// drawn afterwards.
				default:
					// Just let Windows Forms do the work
					e.CellStyle.Padding = new System.Windows.Forms.Padding(e.CellStyle.Padding.Left,
							e.CellStyle.Padding.Top,
							e.CellStyle.Padding.Right + ButtonWidth,
							e.CellStyle.Padding.Bottom
					);
					e.Paint(e.CellBounds, System.Windows.Forms.DataGridViewPaintParts.ContentForeground);

					// Display the button if needed
					if (DisplayLookupButton)
						DrawLookupButton(e.Graphics, e.CellBounds, Image, ButtonWidth, Enabled, _MouseOverButton && (_MouseOverButtonCol == e.ColumnIndex) && (_MouseOverButtonRow == e.RowIndex));

					return;
			}

			// Text for Int, Decimal, Date, DateTime and Time is drawn here into the cell less 2
			// pixels and the button width on the right, ending in an ellipsis when too long.
			System.Drawing.Rectangle TextRectangle = new System.Drawing.Rectangle(e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width - 2 - ButtonWidth, e.CellBounds.Height);
			// With the default flags of a new StringFormat this XOR sets NoWrap, keeping the text
			// to one line.
			StringFormat.FormatFlags = StringFormat.FormatFlags ^ System.Drawing.StringFormatFlags.NoWrap;
			StringFormat.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			using (System.Drawing.Brush b = new System.Drawing.SolidBrush(ForeColor))
				e.Graphics.DrawString(Text, e.CellStyle.Font, b, TextRectangle, StringFormat);

			// Display the button if needed
			if (DisplayLookupButton)
				DrawLookupButton(e.Graphics, e.CellBounds, Image, ButtonWidth, Enabled, _MouseOverButton && (_MouseOverButtonCol == e.ColumnIndex) && (_MouseOverButtonRow == e.RowIndex));
		} // End of OnCellPainting


		private void DrawLookupButton(System.Drawing.Graphics Graphics, System.Drawing.Rectangle CellRectangle, System.Drawing.Image ButtonImage, int ButtonWidth, bool Enabled, bool Hover)
		{
			// The button sits one pixel in from the cell's right edge: for a cell at left 200,
			// width 120 and height 22 with a button width of 20, it starts at X 299, is 20 wide,
			// and sits one pixel below the cell top with a height of 19.
			int ButtonLeft = CellRectangle.Left + CellRectangle.Width - ButtonWidth - 1;
			int ButtonTop = CellRectangle.Top + 1;
			int ButtonHeight = CellRectangle.Height - 3;
			System.Drawing.Rectangle ButtonRectangle = new System.Drawing.Rectangle(ButtonLeft, ButtonTop, ButtonWidth, ButtonHeight);
			// ButtonImage must be a Bitmap; MakeTransparent turns the colour of its bottom-left
			// pixel transparent and alters the passed bitmap in place.
			System.Drawing.Bitmap Image = (System.Drawing.Bitmap)ButtonImage;
			Image.MakeTransparent(Image.GetPixel(0, Image.Height - 1));
			TORTALIX.General.ShapeAttributes Attributes = new TORTALIX.General.ShapeAttributes();
			// The hover and normal styles differ only in the gradient end colour, LightBlue when
			// hovered and enabled against CornflowerBlue otherwise.
			if (Hover & Enabled)
			{
				Attributes.LineColor = System.Drawing.Color.LightSteelBlue;
				Attributes.Shape = TORTALIX.General.ShapeType.RoundedRectangle;
				Attributes.CornerRadius = 2;
				Attributes.Fill = TORTALIX.General.FillStyle.GradientLinear;
				Attributes.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
				Attributes.GradientStartColor = System.Drawing.Color.White;
				Attributes.GradientEndColor = System.Drawing.Color.LightBlue;
				Attributes.Visible = true;
			}
			else
			{
				Attributes.LineColor = System.Drawing.Color.LightSteelBlue;
				Attributes.Shape = TORTALIX.General.ShapeType.RoundedRectangle;
				Attributes.CornerRadius = 2;
				Attributes.Fill = TORTALIX.General.FillStyle.GradientLinear;
				Attributes.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
				Attributes.GradientStartColor = System.Drawing.Color.White;
				Attributes.GradientEndColor = System.Drawing.Color.CornflowerBlue;
				Attributes.Visible = true;
			} // End of if hover





			// A disabled button greys every colour, including FillColor, which is not otherwise
			// set here, and its image is drawn in the disabled mode below.
			if (!Enabled)
			{
				Attributes.FillColor = TORTALIX.General.DrawTools.ColorToGrey(Attributes.FillColor);
				Attributes.LineColor = TORTALIX.General.DrawTools.ColorToGrey(Attributes.LineColor);
				Attributes.GradientStartColor = TORTALIX.General.DrawTools.ColorToGrey(Attributes.GradientStartColor);
				Attributes.GradientEndColor = TORTALIX.General.DrawTools.ColorToGrey(Attributes.GradientEndColor);
			} // End of if not enabled

			TORTALIX.General.DrawTools.DrawShape(Graphics, ButtonRectangle, Attributes);

			// The image is centred within the button rectangle with no padding.
			System.Drawing.Point Point = TORTALIX.General.DrawTools.CalcAlignPosition(new System.Drawing.Size(ButtonWidth, ButtonHeight), new System.Windows.Forms.Padding(), Image.Size, System.Drawing.ContentAlignment.MiddleCenter, ButtonLeft, ButtonTop);
			if (Enabled)
				TORTALIX.General.DrawTools.DrawImage(Graphics, Image, Point.X, Point.Y, TORTALIX.General.ImageDrawMode.Normal);
			else
				TORTALIX.General.DrawTools.DrawImage(Graphics, Image, Point.X, Point.Y, TORTALIX.General.ImageDrawMode.Disabled);
		} // End DrawLookupButton
		#endregion

	} // End of Class AdvancedDataGrid
} // End of Namespace
