using System;
using System.Drawing;
using System.Windows.Forms;
using TORTALIX.WinTree;
using Infralution.Controls.VirtualTree;
using LorneTor;
using TORTALIX.General;

namespace TorteNor
{
    /// <summary>
    /// Tree for a run's history that swaps in custom cell widgets for the name and action columns,
    /// picked by column name; every row item must be a HistoryTree.
    /// </summary>
    public class HistoryDisplayTree : AdvancedVirtualTree
    {
        private Side _PrimarySide;

        public Side PrimarySide
        {
            get
            {
                return this._PrimarySide;
            }
            set
            {
                this._PrimarySide = value;
            }
        }

        protected override CellWidget CreateCellWidget(RowWidget rowWidget, Column column)
        {
            if (column.Name == "tcName")
                return new HistoryNameCellWidget(rowWidget, column, PrimarySide, (HistoryTree)rowWidget.Row.Item);
            else if (column.Name == "tcAction")
                return new HistoryActionCellWidget(rowWidget, column, (HistoryTree)rowWidget.Row.Item);

            return base.CreateCellWidget(rowWidget, column);
        }
    }

    /// <summary>
    /// Draws an icon followed by the name from the primary side; the root row shows both folder
    /// names.
    /// </summary>
    public class HistoryNameCellWidget : CellWidget
    {
        private Side _PrimarySide;
        private HistoryTree _HistoryTree;

        public HistoryNameCellWidget(RowWidget rowWidget, Column column, Side PrimarySide, HistoryTree HistoryTree)
            : base(rowWidget, column)
        {
            this._HistoryTree = HistoryTree;
            this._PrimarySide = PrimarySide;
        }

        public string NameText
        {
            get
            {
                if (_HistoryTree.IsRoot)
                    return _HistoryTree.Value.Item.LeftFileName + " : " + _HistoryTree.Value.Item.RightFileName;
                else
                    return _HistoryTree.Value.Item.GetFileName(_PrimarySide);
            }
        }

        public override void OnPaint(Graphics graphics)
        {
            Image Image;
            bool DisposeImage = false;
            if (_HistoryTree.Value.Item.Directory)
            {
                // Same folder colours as the sync plan: red for left only, green for right only.
                switch (_HistoryTree.Value.Item.Side)
                {
                    case Side.Left:
                        Image = Properties.Resources.RedFolder16;
                        break;
                    case Side.Right:
                        Image = Properties.Resources.GreenFolder16;
                        break;
                    default:
                        Image = Properties.Resources.Folder16;
                        break;
                }
            }
            else
            {
                Image = DualFileIcons.GetFileIcon16(_HistoryTree.Value.Item.GetExtension(_PrimarySide), _HistoryTree.Value.Item.Side).ToBitmap();
                DisposeImage = true;
            }
            int IconOffSetVertical = (Tree.RowHeight - Image.Height) / 2;

            DrawTools.DrawImage(graphics, Image, this.Bounds.Left, this.Bounds.Top + IconOffSetVertical);

            int TextOffSetVertical = (Tree.RowHeight - Tree.Font.Height) / 2;
            int IconOffSet = Image.Width + 2;

            Color TextColor = SystemColors.WindowText;
            if (this._HistoryTree.Value.Item.Hidden || this._HistoryTree.Value.Item.System)
            {
                TextColor = SystemColors.ControlDarkDark;
            }
            using (Brush Brush = new SolidBrush(TextColor))
            {
                StringFormat Format = new StringFormat(StringFormatFlags.NoWrap);

                graphics.DrawString(NameText, Tree.Font, Brush, new RectangleF(
                                         this.Bounds.Left + IconOffSet,
                                         this.Bounds.Top + TextOffSetVertical,
                                         this.Bounds.Width - IconOffSet, this.Bounds.Height), Format);
            }
            if (DisposeImage)
                Image.Dispose();
        }
    }

    /// <summary>
    /// Draws the action that the run took, centred in the cell.
    /// </summary>
    public class HistoryActionCellWidget : CellWidget
    {
        private HistoryTree _HistoryTree;

        public HistoryActionCellWidget(RowWidget rowWidget, Column column, HistoryTree HistoryTree)
            : base(rowWidget, column)
        {
            this._HistoryTree = HistoryTree;
        }

        public override void OnPaint(Graphics graphics)
        {
            Image ActionImage = SyncActionImage.ActionImage(_HistoryTree.Value.Action, this._HistoryTree.Value.Item.Side);
            if (ActionImage == null)
                return;

            int Top = (Tree.RowHeight - ActionImage.Height) / 2;
            int Left = (this.Bounds.Width - ActionImage.Width) / 2;

            DrawTools.DrawImage(graphics, ActionImage, this.Bounds.Left + Left, this.Bounds.Top + Top);
        }
    }
}
