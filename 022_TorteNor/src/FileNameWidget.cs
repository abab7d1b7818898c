/*
 * Paints one name cell of a two-sided directory tree: an icon picked by folder-or-file and by
 * which side holds the entry, then the name in a colour that flags special attention or hidden and
 * system entries. The constructor stores the form, primary side and list item that painting reads.
 * With a null form, cut-fading and red text are skipped. The tooltip shows the error text first,
 * otherwise the full text only when forced or when the name does not fit.
 */
using System;
using TORTALIX.WinControls;
using TORTALIX.WinTree;
using System.Windows.Forms;
using System.Drawing;
using Infralution.Controls.VirtualTree;
using LorneTor;
using TORTALIX.DotNetBar;
using TorteNor.Properties;
using TORTALIX.General;
using System.IO;
using TORTALIX.RevisionArchiveApp;
namespace TorteNor
{
    public class FileNameWidget : CellWidget
    {
        private ExplorerForm _ExplorerForm;
        private Side _PrimarySide;
        private DualDirectoryListItem _File;

        public FileNameWidget(RowWidget rowWidget, Column column,
            ExplorerForm ExplorerForm, Side PrimarySide, DualDirectoryListItem File) : base(rowWidget, column)
        {
            _ExplorerForm = ExplorerForm;
            _PrimarySide = PrimarySide;
            _File = File;
        }

        protected override string GetToolTipText()
        {
            CellData cellData = CellData;
            if (cellData.Error != null) {
                return cellData.GetErrorText();
            }
            string toolTipText = null;

            if (cellData.AlwaysDisplayToolTip) {
                toolTipText = cellData.GetToolTipText();
            }
            else {
                using (Graphics g = WidgetControl.CreateGraphics()) {
                    Rectangle textBounds = GetTextBounds();
                    // Takes 18 pixels off the width before the fit test, so a name that fits only
                    // within those last 18 pixels still gets a tooltip.
                    textBounds.Width -= 18;
                    if (!TextFits(g, GetActiveStyle(), textBounds, Text)) {
                        toolTipText = cellData.GetToolTipText();
                    } 
                }
            }
            return toolTipText;
        }

        public override void OnPaint(Graphics graphics)
        {
            Image fileIcon;
            // Only images created in this call, the converted file icon and the faded copy, are
            // marked for disposal.
            bool disposeIcon = false;
            if (_File.Directory) {
                switch (_File.Side) {
                    case Side.Both:
                        fileIcon = Resources.Folder16;
                        break;
                    case Side.Left:
                        fileIcon = Resources.RedFolder16;
                        break;
                    case Side.Right:
                        fileIcon = Resources.GreenFolder16;
                        break;
                    // Folders on any other side value are rejected with an exception.
                    default:
                        throw new Exception("Error 12182");
                }
            }
            else {
                fileIcon = DualFileIcons.GetFileIcon16(_File.GetExtension(_PrimarySide), _File.Side).ToBitmap();
                disposeIcon = true;
            }
            if (_ExplorerForm != null && _ExplorerForm.MainForm.FileHasBeenCut(_ExplorerForm.SyncPair, FileTools.CombinePath(_ExplorerForm.SelectedCombinedDirPath, _File.GetFileName(_PrimarySide)))) {
                // The faded copy replaces the icon; the old icon is disposed only if this call
                // created it.
                Image fadedIcon = DrawTools.ChangeImageBrightness(fileIcon, 40);
                if (disposeIcon) fileIcon.Dispose();
                fileIcon = fadedIcon;
                disposeIcon = true;
            }
            // Centres the icon in the row: a 20-pixel row with a 16-pixel icon gives top = 2.
            int top = (Tree.RowHeight - fileIcon.Height)/2;

            DrawTools.DrawImage(graphics, fileIcon, this.Bounds.Left, this.Bounds.Top + top);
            top = (Tree.RowHeight - Tree.Font.Height) / 2;
            // The name starts 2 pixels to the right of the icon and is clipped to the remaining
            // width without wrapping.
            int left = fileIcon.Width + 2;
            Color textColor = SystemColors.WindowText;
            // Red for special attention wins over the grey used for hidden or system entries.
            if (_ExplorerForm != null && _ExplorerForm.HasSpecialAttention(_ExplorerForm.FileSpecialAttentionPath(_File))) {
                textColor = Color.Red;
            }
            else if (_File.Hidden || _File.System) {
                textColor = SystemColors.ControlDarkDark;
            }
            using (Brush textBrush = new SolidBrush(textColor)) {
                StringFormat stringFormat = new StringFormat(StringFormatFlags.NoWrap);
                graphics.DrawString(_File.GetFileName(_PrimarySide), Tree.Font, textBrush, new RectangleF(this.Bounds.Left + left, this.Bounds.Top + top, this.Bounds.Width - left, this.Bounds.Height), stringFormat);
            }
            // Disposed only after drawing, since DrawImage still reads it.
            if (disposeIcon) fileIcon.Dispose();
        }


    }
}
