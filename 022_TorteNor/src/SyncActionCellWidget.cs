/*
 * Paints the action icon for one tree cell, taken from the SyncTree row. An item marked for
 * deletion shows the Delete icon whatever its stored action. The icon also depends on the item's
 * side, and it is centred within the cell.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TORTALIX.WinTree;
using Infralution.Controls.VirtualTree;
using LorneTor;
using TORTALIX.General;

namespace TorteNor
{
    public class SyncActionCellWidget : CellWidget
    {
        private SyncTree _SyncTree;

        public SyncActionCellWidget(RowWidget rowWidget, Column column, SyncTree SyncTree)
            : base(rowWidget, column)
        {
            this._SyncTree = SyncTree;
        }

        public override void OnPaint(Graphics graphics)
        {
            SyncActionType Action = _SyncTree.Value.Action;

            if (_SyncTree.Value.Delete)
                Action = SyncActionType.Delete;

            Image ActionImage = SyncActionImage.ActionImage(Action, this._SyncTree.Value.Item.Side);
            // When no image exists for this action and side, the cell is left empty.
            if (ActionImage == null)
                return;

            // Integer division centres the icon; with a RowHeight of 20 and a 13-pixel image, Top
            // = (20 - 13) / 2 = 3.
            int Top = (Tree.RowHeight - ActionImage.Height) / 2;
            int Left = (this.Bounds.Width - ActionImage.Width) / 2;

            DrawTools.DrawImage(graphics, ActionImage, this.Bounds.Left + Left, this.Bounds.Top + Top);
        }
    }
}
