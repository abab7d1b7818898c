// Stands in for Infralution VirtualTree's data-binding events (GetChildren, GetParent, GetCellData,
// GetRowData, RowExpand), their argument classes, CellData and RowData: only the members the parts
// call, written from their call sites.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using Infralution.Controls;

namespace Infralution.Controls.VirtualTree
{
    public delegate void GetChildrenHandler(object sender, GetChildrenEventArgs e);
    public delegate void GetParentHandler(object sender, GetParentEventArgs e);
    public delegate void GetCellDataHandler(object sender, GetCellDataEventArgs e);
    public delegate void GetRowDataHandler(object sender, GetRowDataEventArgs e);
    public delegate void RowEventHandler(object sender, RowEventArgs e);

    /// <summary>
    /// Asks for the items shown as children of a row; leaving Children null means none.
    /// </summary>
    public class GetChildrenEventArgs : EventArgs
    {
        private Row _Row;
        private IList _Children;

        public GetChildrenEventArgs(Row row)
        {
            _Row = row;
        }

        public Row Row { get { return _Row; } }
        public IList Children { get { return _Children; } set { _Children = value; } }
    }

    /// <summary>
    /// Asks for the parent item of an item, so the tree can find rows not yet loaded.
    /// </summary>
    public class GetParentEventArgs : EventArgs
    {
        private object _Item;
        private object _Parent;

        public GetParentEventArgs(object item)
        {
            _Item = item;
        }

        public object Item { get { return _Item; } }
        public object Parent { get { return _Parent; } set { _Parent = value; } }
    }

    /// <summary>
    /// Asks for what one cell shows.
    /// </summary>
    public class GetCellDataEventArgs : EventArgs
    {
        private Row _Row;
        private Column _Column;
        private CellData _CellData;

        public GetCellDataEventArgs(Row row, Column column, CellData cellData)
        {
            _Row = row;
            _Column = column;
            _CellData = cellData;
        }

        public Row Row { get { return _Row; } }
        public Column Column { get { return _Column; } }
        public CellData CellData { get { return _CellData; } }
    }

    /// <summary>
    /// Asks for the data of a whole row (icon, height).
    /// </summary>
    public class GetRowDataEventArgs : EventArgs
    {
        private Row _Row;
        private RowData _RowData;

        public GetRowDataEventArgs(Row row, RowData rowData)
        {
            _Row = row;
            _RowData = rowData;
        }

        public Row Row { get { return _Row; } }
        public RowData RowData { get { return _RowData; } }
    }

    public class RowEventArgs : EventArgs
    {
        private Row _Row;

        public RowEventArgs(Row row)
        {
            _Row = row;
        }

        public Row Row { get { return _Row; } }
    }

    /// <summary>
    /// What a cell shows: its value, styles for even and odd rows, tooltip, and an optional
    /// preview painted by a type editor.
    /// </summary>
    public class CellData
    {
        private object _Value;
        private Style _EvenStyle;
        private Style _OddStyle;
        private bool _AlwaysDisplayToolTip;
        private string _ToolTip;
        private UITypeEditor _TypeEditor;
        private bool _ShowText = true;
        private bool _ShowPreview;
        private Size _PreviewSize = new Size(16, 16);
        private bool _DrawPreviewBorder = true;
        private Exception _Error;

        public CellData(Style evenStyle, Style oddStyle)
        {
            _EvenStyle = evenStyle;
            _OddStyle = oddStyle;
        }

        public object Value { get { return _Value; } set { _Value = value; } }
        public Style EvenStyle { get { return _EvenStyle; } set { _EvenStyle = value; } }
        public Style OddStyle { get { return _OddStyle; } set { _OddStyle = value; } }
        public bool AlwaysDisplayToolTip { get { return _AlwaysDisplayToolTip; } set { _AlwaysDisplayToolTip = value; } }
        public string ToolTip { get { return _ToolTip; } set { _ToolTip = value; } }
        public UITypeEditor TypeEditor { get { return _TypeEditor; } set { _TypeEditor = value; } }
        public bool ShowText { get { return _ShowText; } set { _ShowText = value; } }
        public bool ShowPreview { get { return _ShowPreview; } set { _ShowPreview = value; } }
        public Size PreviewSize { get { return _PreviewSize; } set { _PreviewSize = value; } }
        public bool DrawPreviewBorder { get { return _DrawPreviewBorder; } set { _DrawPreviewBorder = value; } }

        /// <summary>
        /// The exception raised while getting the cell's data, when the tree suppresses binding exceptions.
        /// </summary>
        public Exception Error { get { return _Error; } set { _Error = value; } }

        /// <summary>
        /// The text shown for the value.
        /// </summary>
        internal string Text
        {
            get { return _Value == null ? string.Empty : _Value.ToString(); }
        }

        public string GetErrorText()
        {
            return _Error == null ? null : _Error.Message;
        }

        /// <summary>
        /// The tooltip set for the cell, else the cell's text.
        /// </summary>
        public string GetToolTipText()
        {
            return _ToolTip ?? Text;
        }
    }

    /// <summary>
    /// Data of a whole row: the icon drawn before the main cell and whether the row grows to fit
    /// wrapped text.
    /// </summary>
    public class RowData
    {
        private Icon _Icon;
        private bool _AutoFitHeight;

        public Icon Icon { get { return _Icon; } set { _Icon = value; } }
        public bool AutoFitHeight { get { return _AutoFitHeight; } set { _AutoFitHeight = value; } }
    }
}
