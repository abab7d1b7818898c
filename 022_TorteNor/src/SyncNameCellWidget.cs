/*
 * Paints a sync tree's name cell as an icon followed by the item name, and supplies its tooltip.
 * The name shown, the file icon's extension and the tooltip text all depend on the primary side
 * given at creation. The root row shows both names joined by " : ". Other rows show the file name
 * for the primary side. Folder icons vary by which side the item exists on. Text colour marks
 * items needing special attention and hidden or system items.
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
    public class SyncNameCellWidget : CellWidget
    {
        private Side _PrimarySide;
        private SyncTree _SyncTree;

        public SyncNameCellWidget(RowWidget rowWidget, Column column, Side PrimarySide, SyncTree SyncTree)
            : base(rowWidget, column)
        {
            this._SyncTree = SyncTree;
            this._PrimarySide = PrimarySide;
        }

        public string NameText
        {
            get
            {
                // The root row shows the left and right names side by side instead of picking one
                // side.
                if (_SyncTree.IsRoot)
                    return _SyncTree.Value.Item.LeftFileName + " : " + _SyncTree.Value.Item.RightFileName;
                else
                    return _SyncTree.Value.Item.GetFileName(_PrimarySide);
            }
        }

        /// <summary>
        /// Checks in order: a cell error returns the error text, AlwaysDisplayToolTip returns the
        /// name, and otherwise the name is shown only when it does not fit. Returning null means no
        /// tooltip.
        /// </summary>
        protected override string GetToolTipText()
        {
            string NameDisplayText = NameText;

            // hide standard tool tip text to display results immediately
            CellData CellData = base.CellData;
            if (CellData.Error != null)
            {
                return CellData.GetErrorText();
            }

            string ToolTip = null;
            if (CellData.AlwaysDisplayToolTip)
            {
                // if tool tip is always displayed by Cell data, show standard tool tip
                ToolTip = NameDisplayText;
            }
            else
            {
                // otherwise display tool tip only when the text does not fit
                using (Graphics graphics = this.WidgetControl.CreateGraphics())
                {
                    Rectangle TextBounds = GetTextBounds();

                    // The 18 pixels taken off roughly allow for the icon and gap drawn before the
                    // text, so the fit test uses the width the text actually gets.
                    TextBounds.Width -= 18;

                    if (!TextFits(graphics, GetActiveStyle(), TextBounds, NameDisplayText))
                    {
                        ToolTip = NameDisplayText;
                    }
                }
            }
            return ToolTip;
        }

        public override void OnPaint(Graphics graphics)
        {
            Image Image;
            // Only the bitmap built from the file icon is disposed at the end, because this method
            // created it; the folder images from resources are left alone.
            bool DisposeImage = false;
            if (_SyncTree.Value.Item.Directory)
            {
                switch (_SyncTree.Value.Item.Side)
                {
                    case Side.Both:

                        Image = Properties.Resources.Folder16;
                        break;

                    case Side.Left:

                        Image = Properties.Resources.RedFolder16;
                        break;

                    case Side.Right:

                        Image = Properties.Resources.GreenFolder16;
                        break;

                    // A directory whose Side is not Both, Left or Right makes painting throw.
                    default:

                        throw new Exception("Unkown Side value");
                }
            }
            else
            {
                // A new Bitmap is created from the icon on every paint, which is why DisposeImage
                // is set.
                Image = DualFileIcons.GetFileIcon16(_SyncTree.Value.Item.GetExtension(_PrimarySide), _SyncTree.Value.Item.Side).ToBitmap();
                DisposeImage = true;
            }
            int IconOffSetVertical = (Tree.RowHeight - Image.Height) / 2;

            // Draw image directly
            DrawTools.DrawImage(graphics, Image, this.Bounds.Left, this.Bounds.Top + IconOffSetVertical);

            // Text is centred on the font height; a RowHeight of 20 with a 15-pixel font gives an
            // offset of (20 - 15) / 2 = 2.
            int TextOffSetVertical = (Tree.RowHeight - Tree.Font.Height) / 2;
            // The text starts 2 pixels past the icon's right edge, and its width is reduced by the
            // same amount.
            int IconOffSet = Image.Width + 2;

            // Draw text reduced by size of image
            Color TextColor = SystemColors.WindowText;
            // Special attention takes precedence, so a hidden item that also needs attention is
            // drawn red rather than dark grey.
            if (this._SyncTree.Value.SpecialAttention)
            {
                TextColor = Color.Red;
            }
            else if (this._SyncTree.Value.Item.Hidden || this._SyncTree.Value.Item.System)
            {
                TextColor = SystemColors.ControlDarkDark;
            }
            using (Brush Brush = new SolidBrush(TextColor))
            {
                // NoWrap keeps a long name on one line, clipped to the cell rectangle, which
                // matches the single-line fit test in GetToolTipText.
                StringFormat Format = new StringFormat(StringFormatFlags.NoWrap);

                graphics.DrawString(NameText, Tree.Font, Brush, new RectangleF(
                                         this.Bounds.Left + IconOffSet,
                                         this.Bounds.Top + TextOffSetVertical,
                                         this.Bounds.Width - IconOffSet, this.Bounds.Height),Format);
            }
            if (DisposeImage)
                Image.Dispose();
        }
    }
}
