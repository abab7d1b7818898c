// Stands in for Infralution VirtualTree's widgets (Widget, PanelWidget, RowWidget, SpanningRowWidget,
// CellWidget), the objects that lay out and paint the parts of the tree: only the members the parts
// call, written from their call sites.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Infralution.Controls;

namespace Infralution.Controls.VirtualTree
{
    /// <summary>
    /// A painted part of the tree with its bounds in client coordinates.
    /// </summary>
    public abstract class Widget
    {
        private VirtualTree _Tree;
        private Rectangle _Bounds;

        protected Widget(VirtualTree tree)
        {
            _Tree = tree;
        }

        public VirtualTree Tree { get { return _Tree; } }

        /// <summary>
        /// The control the widget is drawn on.
        /// </summary>
        public Control WidgetControl { get { return _Tree; } }

        public Rectangle Bounds
        {
            get { return _Bounds; }
            internal set { _Bounds = value; }
        }

        public virtual void OnPaint(Graphics graphics)
        {
        }

        protected virtual string GetToolTipText()
        {
            return null;
        }

        internal string ToolTipText()
        {
            return GetToolTipText();
        }
    }

    /// <summary>
    /// The area holding the rows.
    /// </summary>
    public class PanelWidget : Widget
    {
        internal PanelWidget(VirtualTree tree) : base(tree)
        {
        }
    }

    /// <summary>
    /// Lays out and paints one row: background, expand glyph, prefix cell, row icon and one cell
    /// widget per column.
    /// </summary>
    public class RowWidget : Widget
    {
        private PanelWidget _PanelWidget;
        private Row _Row;
        internal Dictionary<Column, CellWidget> Cells = new Dictionary<Column, CellWidget>();
        internal List<CellWidget> LaidOutCells = new List<CellWidget>();
        internal CellWidget PrefixCell;
        internal CellWidget MainCell;
        internal Rectangle GlyphBounds;
        internal Rectangle IconBounds;
        internal int DisplayIndex;

        public RowWidget(PanelWidget panelWidget, Row row) : base(panelWidget.Tree)
        {
            _PanelWidget = panelWidget;
            _Row = row;
        }

        public PanelWidget PanelWidget { get { return _PanelWidget; } }

        public Row Row { get { return _Row; } }

        /// <summary>
        /// Whether the main cell spans the whole row instead of one cell per column.
        /// </summary>
        internal virtual bool Spanning { get { return false; } }

        internal CellWidget GetCellWidget(Column column)
        {
            CellWidget Cell;
            if (!Cells.TryGetValue(column, out Cell))
            {
                Cell = Tree.NewCellWidget(this, column);
                Cells[column] = Cell;
            }
            return Cell;
        }

        public override void OnPaint(Graphics graphics)
        {
            Tree.PaintRow(this, graphics);
        }
    }

    /// <summary>
    /// A row whose main cell spans all the columns, e.g. for a line of wrapped text.
    /// </summary>
    public class SpanningRowWidget : RowWidget
    {
        public SpanningRowWidget(PanelWidget panelWidget, Row row) : base(panelWidget, row)
        {
        }

        internal override bool Spanning { get { return true; } }

        public override void OnPaint(Graphics graphics)
        {
            base.OnPaint(graphics);
        }
    }

    /// <summary>
    /// Paints one cell from the data the tree's GetCellData event gives for it: an optional
    /// preview painted by the cell's type editor, then the text in the cell's style. It is also
    /// the context handed to that type editor.
    /// </summary>
    public class CellWidget : Widget, ITypeDescriptorContext
    {
        private RowWidget _RowWidget;
        private Column _Column;
        private CellData _CellData;
        private int _CellDataVersion = -1;
        private int _PrefixWidth;

        public CellWidget(RowWidget rowWidget, Column column) : base(rowWidget.Tree)
        {
            _RowWidget = rowWidget;
            _Column = column;
        }

        internal RowWidget RowWidget { get { return _RowWidget; } }
        public Row Row { get { return _RowWidget.Row; } }
        public Column Column { get { return _Column; } }

        /// <summary>
        /// The cell's data, asked for once per paint of the tree.
        /// </summary>
        public CellData CellData
        {
            get
            {
                if (_CellData == null || _CellDataVersion != Tree.PaintVersion)
                {
                    _CellData = Tree.GetCellDataFor(Row, _Column);
                    _CellDataVersion = Tree.PaintVersion;
                }
                return _CellData;
            }
        }

        public string Text { get { return CellData.Text; } }

        /// <summary>
        /// Width taken in the column before the cell's bounds (indent, expand glyph, prefix cell, row icon).
        /// </summary>
        protected int PrefixWidth { get { return _PrefixWidth; } }

        internal void SetPrefixWidth(int value)
        {
            _PrefixWidth = value;
        }

        protected bool ShowPreview
        {
            get
            {
                CellData Data = CellData;
                return Data.ShowPreview && Data.TypeEditor != null && Data.TypeEditor.GetPaintValueSupported(this);
            }
        }

        protected bool ShowErrorIndicator { get { return CellData.Error != null; } }

        internal bool IsSelected { get { return Tree.IsRowSelected(Row); } }

        /// <summary>
        /// The cell's style for its row when not selected; rows alternate odd and even, counted from one.
        /// </summary>
        protected Style GetUnselectedStyle()
        {
            CellData Data = CellData;
            Style style = (_RowWidget.DisplayIndex % 2 == 1) ? Data.EvenStyle : Data.OddStyle;
            return style ?? new Style(_Column.CellStyle);
        }

        /// <summary>
        /// The style the cell is drawn in now: the selected style where the row is selected.
        /// </summary>
        protected Style GetActiveStyle()
        {
            Style Unselected = GetUnselectedStyle();
            if (!IsSelected)
                return Unselected;
            Style Selected = new Style(Unselected);
            Style RowSelected = Tree.RowSelectedStyle;
            // A colour given for the cell itself wins over the selection's text colour.
            if (Unselected.ForeColor == SystemColors.WindowText)
                Selected.ForeColor = RowSelected.ForeColor;
            return Selected;
        }

        /// <summary>
        /// The part of the bounds the text is drawn in: after any preview, before any error icon.
        /// </summary>
        protected Rectangle GetTextBounds()
        {
            Rectangle Result = Bounds;
            CellData Data = CellData;
            if (ShowPreview)
            {
                int PreviewWidth = Math.Min(Data.PreviewSize.Width + 2, Result.Width);
                Result.X += PreviewWidth;
                Result.Width -= PreviewWidth;
            }
            if (ShowErrorIndicator)
                Result.Width -= Math.Min(Result.Width, Tree.ErrorIcon.Width + 2);
            int Border = GetUnselectedStyle().BorderWidth + 1;
            Result.Inflate(-Border, 0);
            if (Result.Width < 0)
                Result.Width = 0;
            return Result;
        }

        /// <summary>
        /// Whether the text drawn in the style fits the bounds (on one line unless the style wraps).
        /// </summary>
        protected bool TextFits(Graphics graphics, Style style, Rectangle bounds, string text)
        {
            if (string.IsNullOrEmpty(text))
                return true;
            if (style.WordWrap)
            {
                SizeF Size = graphics.MeasureString(text, style.GetFont(), Math.Max(1, bounds.Width));
                return Size.Height <= bounds.Height + 1;
            }
            return style.MeasureString(graphics, text).Width <= bounds.Width;
        }

        public virtual int GetOptimalWidth(Graphics graphics)
        {
            Style Unselected = GetUnselectedStyle();
            CellData Data = CellData;
            int Width = PrefixWidth;
            if (Data.ShowText)
                Width += (int)Math.Ceiling(Unselected.MeasureString(graphics, Text).Width);
            if (ShowPreview)
                Width += Data.PreviewSize.Width + 2;
            if (ShowErrorIndicator)
                Width += Tree.ErrorIcon.Width + 2;
            Width += 2 * (Unselected.BorderWidth + 1) + 2;
            return Math.Max(Width, _Column.MinWidth);
        }

        /// <summary>
        /// The error, else the tooltip or text when the cell always shows one or its text does not fit.
        /// </summary>
        protected override string GetToolTipText()
        {
            CellData Data = CellData;
            if (Data.Error != null)
                return Data.GetErrorText();
            if (Data.AlwaysDisplayToolTip)
                return Data.GetToolTipText();
            if (!Data.ShowText)
                return Data.ToolTip;
            using (Graphics graphics = WidgetControl.CreateGraphics())
            {
                if (!TextFits(graphics, GetActiveStyle(), GetTextBounds(), Text))
                    return Data.GetToolTipText();
            }
            return null;
        }

        public override void OnPaint(Graphics graphics)
        {
            CellData Data = CellData;
            Style style = GetActiveStyle();
            Rectangle CellBounds = Bounds;
            if (!style.BackColor.IsEmpty)
                style.DrawBackground(graphics, CellBounds);

            if (ShowPreview)
            {
                Size PreviewSize = Data.PreviewSize;
                Rectangle PreviewRect = new Rectangle(CellBounds.Left + 1,
                                                      CellBounds.Top + Math.Max(0, (CellBounds.Height - PreviewSize.Height) / 2),
                                                      Math.Min(PreviewSize.Width, Math.Max(0, CellBounds.Width - 2)),
                                                      Math.Min(PreviewSize.Height, CellBounds.Height));
                Data.TypeEditor.PaintValue(new PaintValueEventArgs(this, Data.Value, graphics, PreviewRect));
                if (Data.DrawPreviewBorder)
                    graphics.DrawRectangle(SystemPens.WindowFrame, PreviewRect.X, PreviewRect.Y, PreviewRect.Width - 1, PreviewRect.Height - 1);
            }

            if (Data.ShowText)
            {
                string text = Text;
                if (text.Length > 0)
                {
                    using (Brush brush = new SolidBrush(style.ForeColor))
                    using (StringFormat format = style.GetStringFormat())
                        graphics.DrawString(text, style.GetFont(), brush, GetTextBounds(), format);
                }
            }

            if (ShowErrorIndicator)
            {
                Icon ErrorIcon = Tree.ErrorIcon;
                int Size = Math.Min(16, CellBounds.Height);
                graphics.DrawIcon(ErrorIcon, new Rectangle(CellBounds.Right - Size - 1, CellBounds.Top + (CellBounds.Height - Size) / 2, Size, Size));
            }
        }

        #region ITypeDescriptorContext

        IContainer ITypeDescriptorContext.Container { get { return null; } }
        object ITypeDescriptorContext.Instance { get { return Row.Item; } }
        PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor { get { return null; } }
        bool ITypeDescriptorContext.OnComponentChanging() { return true; }
        void ITypeDescriptorContext.OnComponentChanged() { }
        object IServiceProvider.GetService(Type serviceType) { return null; }

        #endregion
    }
}
