/*
 * Paints a tree cell's archive icon, looked up from the row's archive value and centred
 * horizontally in the cell and vertically in the row height. A null image leaves the cell blank.
 */
using System.Drawing;
using System.Windows.Forms;
using TORTALIX.WinTree;
using Infralution.Controls.VirtualTree;
using LorneTor;
using TORTALIX.General;

namespace TorteNor
{
    public class SyncArchiveCellWidget : CellWidget
    {
        private SyncTree _SyncTree;

        public SyncArchiveCellWidget(RowWidget rowWidget, Column column, SyncTree SyncTree)
            : base(rowWidget, column)
        {
            this._SyncTree = SyncTree;
        }

        public override void OnPaint(Graphics graphics)
        {
            Image Image = SyncArchiveImage.ArchiveImage(this._SyncTree.Value.Archive);
            if (Image == null)
                return;

            int Top = (Tree.RowHeight - Image.Height) / 2;
            int Left = (this.Bounds.Width - Image.Width) / 2;

            DrawTools.DrawImage(graphics, Image, this.Bounds.Left + Left, this.Bounds.Top + Top);
        }
    }
}
