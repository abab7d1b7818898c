using TORTALIX.WinTree;
using LorneTor;
using Infralution.Controls.VirtualTree;
using System.Drawing;

namespace TorteNor
{
    /// <summary>
    /// Tree control that uses DirNameWidget for the folder column (tcDir) so folder cells show
    /// side-coloured icons.
    /// </summary>
    public class DualDirDisplayTree : AdvancedVirtualTree
    {
        private ExplorerForm _ExplorerForm;
        public ExplorerForm ExplorerForm
        {
            get { return _ExplorerForm; }
            set { _ExplorerForm = value; }
        }

        private Side _PrimarySide;
        public Side PrimarySide
        {
            get { return _PrimarySide; }
            set { _PrimarySide = value; }
        }

        protected override CellWidget CreateCellWidget(RowWidget rowWidget, Column column)
        {
            if (column.Name == "tcDir")
                return new DirNameWidget(this, rowWidget, column, ExplorerForm, PrimarySide, (DualDirTree)rowWidget.Row.Item);
            else
                return base.CreateCellWidget(rowWidget, column);
        }
    }

    /// <summary>
    /// Cell that draws a folder icon coloured by the side it exists on, followed by its name from
    /// the primary side.
    /// </summary>
    public class DirNameWidget : CellWidget
    {
        public DirNameWidget(DualDirDisplayTree TreeControl, RowWidget rowWidget, Column column, ExplorerForm ExplorerForm, Side PrimarySide, DualDirTree Dir) :
             base(rowWidget, column)
        {
            _TreeControl = TreeControl;
            _ExplorerForm = ExplorerForm;
            _PrimarySide = PrimarySide;
            _Dir = Dir;
        }

        private DualDirDisplayTree _TreeControl = null;
        private ExplorerForm _ExplorerForm = null;
        private Side _PrimarySide;
        private DualDirTree _Dir;
        public string DirText
        {
            get
            {
                // The root shows both location names because the two sides may differ at the top
                // level.
                if (_Dir.IsRoot)
                    return _Dir.Value.Item.LeftFileName + " / " + _Dir.Value.Item.RightFileName;
                else
                    return _Dir.Value.Item.GetFileName(_PrimarySide);
            }
        }

        public override int GetOptimalWidth(Graphics graphics)
        {
            string Text = DirText;
            int width = PrefixWidth;
            Infralution.Controls.Style unselectedStyle = GetUnselectedStyle();
            CellData cellData = CellData;
            if (cellData.ShowText)
            {
                int textWidth = 0;
                textWidth = (int)unselectedStyle.MeasureString(graphics, Text).Width;
                width += textWidth;
                if (ShowPreview)
                    width += cellData.PreviewSize.Width;
                if (ShowErrorIndicator)
                    width += Tree.ErrorIcon.Width + 2;
            }

            width += 2 * unselectedStyle.BorderWidth + 2;
            width = System.Math.Max(width, Column.MinWidth);
            // The 18 pixels leave room for the 16px icon and its 2px gap that OnPaint draws before
            // the text.
            return width + 18; //Add room for image at left
        }

        protected override System.String GetToolTipText()
        {
            string Text = DirText;
            CellData cellData = CellData;
            if (cellData.Error != null)
                return cellData.GetErrorText();

            string toolTip = null;
            if (cellData.AlwaysDisplayToolTip)
            {
                toolTip = Text;
            }
            else
            {
                using (Graphics graphics = WidgetControl.CreateGraphics())
                {
                    Rectangle bounds = GetTextBounds();
                    // Measures against the space left in the tree after the icon and an indent of
                    // 20 per level, counting from depth 0, not against the cell bounds.
                    bounds.Width = _TreeControl.ClientRectangle.Width - 18 - ((_Dir.Depth + 1) * 20); //the max width is the tree width less the image and indent size
                    if (!TextFits(graphics, GetActiveStyle(), bounds, Text))
                        toolTip = Text;
                }
            }
            return toolTip;
        }

        public override void OnPaint(Graphics graphics)
        {
            System.Drawing.Image icon;

            Side Side = _Dir.Value.Item.Side;
            switch (Side)
            {
                case Side.Both:
                    icon = Properties.Resources.Folder16;
                    break;

                case Side.Left:
                    icon = Properties.Resources.RedFolder16;
                    break;

                case Side.Right:
                    icon = Properties.Resources.GreenFolder16;
                    break;

                default:
                    throw new System.Exception("Unrecognized Side (DirNameWidget.OnPaint)");
            }

            if (_ExplorerForm != null)
            {
                // A folder that is cut and waiting to be pasted is drawn in a different
                // brightness.
                if (_ExplorerForm.MainForm.FileHasBeenCut(_ExplorerForm.SyncPair, TORTALIX.General.FileTools.CombinePath(RootForm.CombinePath, _Dir.FilePath(_PrimarySide, false))))
                    icon = TORTALIX.General.DrawTools.ChangeImageBrightness(icon, 40);
            }
            
            // Centres the icon vertically in the row; the text is then centred separately by font
            // height.
            int textRowPos = (Tree.RowHeight - icon.Height) / 2;
            TORTALIX.General.DrawTools.DrawImage(graphics, icon, Bounds.Left, Bounds.Top + textRowPos);

            textRowPos = (Tree.RowHeight - Tree.Font.Height) / 2;

            int endOfImagePos = icon.Width + 2;

            //Prepare the brush
            System.Drawing.Color textRowColor = System.Drawing.SystemColors.WindowText;
            // Special attention wins over the hidden or system grey. The trailing backslash marks
            // the path as a folder. As in the cut check above, a tree without an Explorer (the file
            // selector) skips it.
            if (_ExplorerForm != null && _ExplorerForm.HasSpecialAttention(_Dir.FilePath(_ExplorerForm.SyncPair.PrimaryFileNameSide, false) + "\\"))
                textRowColor = System.Drawing.Color.Red;
            else if ((_Dir.Value.Item.Hidden) || (_Dir.Value.Item.System))
                textRowColor = System.Drawing.SystemColors.ControlDarkDark;

            using (System.Drawing.Brush textRowBrush = new System.Drawing.SolidBrush(textRowColor))
            {
                //Prepare the string format used
                System.Drawing.StringFormat format = new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.NoWrap);

                graphics.DrawString(DirText,
                                    Tree.Font,
                                    textRowBrush,
                                    new RectangleF(Bounds.Left + endOfImagePos, Bounds.Top + textRowPos, Bounds.Width - endOfImagePos, Bounds.Height),
                                    format);
            }
        }
    }
}
