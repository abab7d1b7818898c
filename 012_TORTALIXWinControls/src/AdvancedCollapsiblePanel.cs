/*
 * Implements a panel with a clickable caption bar that shrinks the panel to the bar's height and
 * restores it, plus a smart-tag action list for the designer. The action list reads the panel's
 * properties directly, writes them through TypeDescriptor, and forwards its two move actions to
 * the panel. The panel checks whether its parent is an AdvancedCollapsiblePanels. When it is, the
 * panel takes its colors and width from that container, reorders itself in the container's Panels
 * collection, calls InvalidatePanels on the container when collapse or visibility changes, and
 * paints its own caption. Outside such a container it only invalidates itself and paints nothing
 * of its own. The Collapsed setter, UpdateCollapsed and the AutoSize override share the saved
 * height and the saved AutoSize flag.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;
using System.Reflection;

namespace TORTALIX.WinControls
{
    #region ActionList
    /// <summary>
    /// The designer binds each DesignerActionPropertyItem by member name to a property of this
    /// class, so every name listed in GetSortedActionItems needs a matching property below.
    /// </summary>
    public class AdvancedCollapsiblePanelActionList : DesignerActionList
    {
        /// <summary>
        /// Set once in the constructor; every property and action below reads or changes this
        /// panel.
        /// </summary>
        private AdvancedCollapsiblePanel _LinkedControl;

        public AdvancedCollapsiblePanelActionList(AdvancedCollapsiblePanel Ctrl) : base(Ctrl)
        {
            _LinkedControl = Ctrl;
        }

        /// <summary>
        /// Builds the smart-tag entries in display order: four property editors, then two actions.
        /// The trailing true on the method items also lists them as designer verbs.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection Items = new DesignerActionItemCollection();

            Items.Add(new DesignerActionPropertyItem("Name", "Name"));

            Items.Add(new DesignerActionPropertyItem("Text", "Text"));

            Items.Add(new DesignerActionPropertyItem("AutoSize", "AutoSize"));

            Items.Add(new DesignerActionPropertyItem("Collapsed", "Collapsed"));

            Items.Add(new DesignerActionMethodItem(this, "MoveUp", "Move up", true));

            Items.Add(new DesignerActionMethodItem(this, "MoveDown", "Move down", true));

            return Items;
        }

        /// <summary>
        /// Setting a value through the descriptor from TypeDescriptor makes the change the way the
        /// designer sees it, not by plain assignment. Throws ArgumentException when the panel has
        /// no property with that name.
        /// </summary>
        private PropertyDescriptor GetPropertyByName(String PropName)
        {
            PropertyDescriptor Prop = TypeDescriptor.GetProperties(_LinkedControl)[PropName];
            if (Prop == null)
            {
                throw new ArgumentException("Matching property not found.", PropName);
            }
            return Prop;
        }

        public String Name
        {
            get { return _LinkedControl.Name; }
            // Reads go straight to the control; writes go through the property descriptor.
            set { GetPropertyByName("Name").SetValue(_LinkedControl, value); }
        }

        public String Text
        {
            get { return _LinkedControl.Text; }
            set { GetPropertyByName("Text").SetValue(_LinkedControl, value); }
        }

        public Boolean AutoSize
        {
            get { return _LinkedControl.AutoSize; }
            set { GetPropertyByName("AutoSize").SetValue(_LinkedControl, value); }
        }

        public Boolean Collapsed
        {
            get { return _LinkedControl.Collapsed; }
            set { GetPropertyByName("Collapsed").SetValue(_LinkedControl, value); }
        }

        /// <summary>
        /// Forwards to the panel, which does nothing when it is not inside an
        /// AdvancedCollapsiblePanels container or is already at that end of the list.
        /// </summary>
        public void MoveUp()
        {
            _LinkedControl.MoveUp();
        }

        public void MoveDown()
        {
            _LinkedControl.MoveDown();
        }
    }
    #endregion

    [Designer(typeof(AdvancedCollapsiblePanelDesigner))]
    [ToolboxItem(false)]
    public class AdvancedCollapsiblePanel : Panel
    {
        /// <summary>
        /// Pixel length of the diagonal cut at both top corners of the caption path in OnPaint.
        /// </summary>
        private const int CurveSize = 3;

        /// <summary>
        /// Toggled by clicks on the caption and by the Collapsed property; UpdateCollapsed acts on
        /// it.
        /// </summary>
        private bool _Collapsed;
        /// <summary>
        /// Height saved when collapsing and restored when expanding. It stays zero until the first
        /// collapse, and while it is zero, expanding leaves the height unchanged.
        /// </summary>
        private int _OriginalHeight;
        /// <summary>
        /// Cursor in effect before the pointer entered the caption, put back when the pointer
        /// leaves it.
        /// </summary>
        private Cursor _OriginalCursor;
        private bool _MouseOverCaption;
        /// <summary>
        /// Last value given to the public AutoSize property. Collapsing forces base AutoSize off,
        /// and expanding restores this value.
        /// </summary>
        private bool _OriginalAutoSize;
        private Image _Image;
        private Padding _CaptionMargin = new Padding(8, 4, 4, 4);
        private Font _CaptionFont;
        /// <summary>
        /// When true and the parent is the container, the background and the Work* caption colors
        /// come from the container instead of this panel's own properties.
        /// </summary>
        private Boolean _UseParentColors = true;
        /// <summary>
        /// The panel's own background, shown only while UseParentColors is off.
        /// </summary>
        private Color _BackColor = Color.AliceBlue;
        /// <summary>
        /// Last background color pushed by the container through SetBackColorFromParent.
        /// </summary>
        private Color _BackColorFromParent;
        private Color _CaptionFontColor = Color.RoyalBlue;
        private Color _CaptionFontRolloverColor = Color.DodgerBlue;
        private Color _CaptionGradientStartColor = Color.White;
        private Color _CaptionGradientEndColor = Color.DodgerBlue;

        /// <summary>
        /// The new BackColor property writes to base only when UseParentColors is false, and it is
        /// true by default. The constructor therefore sets base.BackColor directly. The caption
        /// font is a bold copy of the control's Font.
        /// </summary>
        public AdvancedCollapsiblePanel()
        {
            base.BackColor = Color.AliceBlue;
            this.CaptionFont = new Font(this.Font, FontStyle.Bold);
        }

        private Boolean ParentIsPanels
        {
            get { return (this.Parent is AdvancedCollapsiblePanels); }
        }

        /// <summary>
        /// Returns null outside the container, so callers test ParentIsPanels first.
        /// </summary>
        private AdvancedCollapsiblePanels Panels
        {
            get
            {
                if (! ParentIsPanels)
                {
                    return null;
                }

                return (this.Parent as AdvancedCollapsiblePanels);
            }
        }

        #region Captionclick

        private void ButtonClick(Object sender, EventArgs e)
        {
            this.Collapsed = (! this.Collapsed);
        }

        #endregion

        #region Caption margins

        // Margin inside of the caption bar

        [DefaultValue(typeof(Padding), "8, 4, 4, 4")]
        public Padding CaptionMargin
        {
            get { return _CaptionMargin; }
            set
            {
                _CaptionMargin = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Return the height of the caption contents, including the margin
        /// </summary>
        private int CaptionBarContentsHeight()
        {
            // Stays 0 without an image, so the font alone sets the height.
            int IconHeight = 0;

            if (this.Image != null)
            {
                IconHeight = this.Image.Height;
            }

            // Example: font height 15, a 16-pixel image, default margins 4 and 4 give max(15, 16)
            // + 8 = 24.
            return (System.Math.Max(this.CaptionFont.Height, IconHeight) + this.CaptionMargin.Top + this.CaptionMargin.Bottom);
        }

        /// <summary>
        /// Return the total height of the caption bar, with a minimum height
        /// </summary>
        public int CaptionBarHeight()
        {
            // Lower bound for the bar. With the default margins, any font or image shorter than 15
            // pixels still yields a 23-pixel bar.
            const int MinBarHeight = 23;

            int ContentsHeight = this.CaptionBarContentsHeight();

            int BarHeight = ContentsHeight;

            // Example: font height 13 and no image give 13 + 8 = 21, which is raised to 23.
            if (BarHeight < MinBarHeight)
            {
                BarHeight = MinBarHeight;
            }

            return BarHeight;
        }

        /// <summary>
        /// Return how many pixel the caption bar contents are offset to keep it centered in the caption bar
        /// </summary>
        private int CaptionBarContentsOffset()
        {
            // Non-zero only when the minimum bar height was applied.
            int ContentsHeight = this.CaptionBarContentsHeight();
            int BarHeight = this.CaptionBarHeight();

            if (BarHeight > ContentsHeight)
            {
                // Example: contents 21 in a bar of 23 give an offset of 1. Integer division drops
                // the odd pixel, so a difference of 3 also gives 1.
                return (BarHeight - ContentsHeight) / 2;
            }
            else
            {
                return 0;
            }
        }

        #endregion

        #region Collapsing

        [DefaultValue(false)]
        public Boolean Collapsed
        {
            get { return _Collapsed; }
            set
            {
                // Repeats must stop here. A second collapse would run UpdateCollapsed again and
                // save the already shrunk height as _OriginalHeight, and expanding would then keep
                // the panel at bar height.
                if (_Collapsed == value)
                {
                    return;
                }

                _Collapsed = value;
                UpdateCollapsed();
            }
        }

        /// <summary>
        /// In design mode the collapse branch is skipped, so a collapsed panel keeps its full size
        /// in the designer. Expanding restores the saved height only when the panel was not
        /// auto-sized and a height has been saved. It then reinstates the AutoSize value recorded
        /// by the AutoSize override. In every case, the container or the panel itself is then asked
        /// to repaint.
        /// </summary>
        protected internal void UpdateCollapsed()
        {
            if (_Collapsed && !this.DesignMode)
            {
                _OriginalHeight = this.Height;

                // With AutoSize left on, the panel could grow back to fit its children instead of
                // staying at bar height.
                base.AutoSize = false;
                this.Height = this.CaptionBarHeight();
            }
            else
            {
                if (!_OriginalAutoSize)
                {
                    if (_OriginalHeight > 0)
                    {
                        this.Height = _OriginalHeight;
                    }
                }

                base.AutoSize = _OriginalAutoSize;
            }

            if (this.ParentIsPanels)
            {
                this.Panels.InvalidatePanels();
            }
            else
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// Hides Control.Visible with new, so only calls made through this type reach the container
        /// notification. Setting Visible through a Control reference changes visibility without
        /// calling InvalidatePanels.
        /// </summary>
        public new Boolean Visible
        {
            get { return base.Visible; }
            set
            {
                base.Visible = value;

                if (this.ParentIsPanels)
                {
                    this.Panels.InvalidatePanels();
                }
                else
                {
                    this.Invalidate();
                }
            }
        }
        #endregion

        #region Basic appearance

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            Point ClickPoint = e.Location;
            // The Y coordinate is measured from the top of the client area, so any click within
            // the caption bar's height toggles the panel, including on its bottom row.
            if (ClickPoint.Y <= this.CaptionBarHeight())
            {
                this.Collapsed = (! this.Collapsed);
            }
        }

        /// <summary>
        /// Tracks whether the pointer is over the caption; OnPaint switches to rollover colors and
        /// the rollover image mode while it is true.
        /// </summary>
        protected Boolean MouseOverCaption
        {
            get { return _MouseOverCaption; }
            set
            {
                // Without this early return, a second true would save the Hand cursor as
                // _OriginalCursor, and leaving the caption would then keep the hand.
                if (_MouseOverCaption == value)
                {
                    return;
                }
                _MouseOverCaption = value;

                // The cursor is left alone in the designer, but the repaint below still runs, so
                // rollover colors show there too.
                if (! this.DesignMode)
                {
                    if (_MouseOverCaption)
                    {
                        _OriginalCursor = this.Cursor;
                        this.Cursor = Cursors.Hand;
                    }
                    else
                    {
                        this.Cursor = _OriginalCursor;
                    }
                }

                this.Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Runs on every mouse move; the setter ignores values that do not change.
            this.MouseOverCaption = (e.Y <= this.CaptionBarHeight());
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.MouseOverCaption = false;
        }

        /// <summary>
        /// Records the value so that expanding can reinstate it after collapsing forced base
        /// AutoSize off.
        /// </summary>
        public override Boolean AutoSize
        {
            get { return base.AutoSize; }
            set
            {
                _OriginalAutoSize = value;
                base.AutoSize = value;
            }
        }

        /// <summary>
        /// The caption displayed in the caption bar
        /// </summary>
        [Browsable(true)]
        public override String Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Drawn left of the caption text. An image taller than the caption font also raises the
        /// caption bar height.
        /// </summary>
        public Image Image
        {
            get { return _Image; }
            set
            {
                _Image = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Its Height, together with the image height, decides the caption bar height.
        /// </summary>
        public Font CaptionFont
        {
            get { return _CaptionFont; }
            set
            {
                _CaptionFont = value;
                this.Invalidate();
            }
        }

        #endregion

        #region Colors

        [DefaultValue(true)]
        public Boolean UseParentColors
        {
            get { return _UseParentColors; }
            set
            {
                if (_UseParentColors == value)
                {
                    return;
                }

                _UseParentColors = value;

                // Turning parent colors on inside the container copies the container's
                // BackColorPanels. Turning them off, or any change outside the container, applies
                // the panel's own _BackColor.
                if (_UseParentColors && ParentIsPanels)
                {
                    this.SetBackColorFromParent(this.Panels.BackColorPanels);
                }
                else
                {
                    base.BackColor = _BackColor;
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// Hides Control.BackColor. The getter returns the panel's own color, which can differ from
        /// the color actually shown (base.BackColor) while parent colors are in use.
        /// </summary>
        [DefaultValue(typeof(Color), "AliceBlue")]
        public new Color BackColor
        {
            get { return _BackColor; }
            set
            {
                _BackColor = value;

                if (! this.UseParentColors)
                {
                    base.BackColor = _BackColor;
                }
            }
        }

        /// <summary>
        /// Always records the container's color, but displays it only while UseParentColors is on.
        /// </summary>
        protected internal void SetBackColorFromParent(Color NewBackColor)
        {
            _BackColorFromParent = NewBackColor;

            if (this.UseParentColors)
            {
                base.BackColor = NewBackColor;
            }
        }

        [DefaultValue(typeof(Color), "RoyalBlue")]
        public Color CaptionFontColor
        {
            get { return _CaptionFontColor; }
            set
            {
                _CaptionFontColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Like the two gradient properties below, this picks the container's color or the panel's
        /// own by the same test as UseParentColors, and passes it through ColorToGrey while the
        /// panel is disabled.
        /// </summary>
        protected Color WorkCaptionFontColor
        {
            get
            {
                if (this.ParentIsPanels && this.UseParentColors)
                {
                    if (this.Enabled)
                    {
                        return this.Panels.CaptionFontColor;
                    }
                    else
                    {
                        return TORTALIX.General.DrawTools.ColorToGrey(this.Panels.CaptionFontColor);
                    }
                }
                else
                {
                    if (this.Enabled)
                    {
                        return this.CaptionFontColor;
                    }
                    else
                    {
                        return TORTALIX.General.DrawTools.ColorToGrey(this.CaptionFontColor);
                    }
                }
            }
        }

        [DefaultValue(typeof(Color), "DodgerBlue")]
        public Color CaptionFontRolloverColor
        {
            get { return _CaptionFontRolloverColor; }
            set
            {
                _CaptionFontRolloverColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Unlike the other Work* colors, this one has no disabled variant.
        /// </summary>
        protected Color WorkCaptionFontRolloverColor
        {
            get
            {
                if (this.ParentIsPanels && this.UseParentColors)
                {
                    return this.Panels.CaptionFontRolloverColor;
                }
                else
                {
                    return this.CaptionFontRolloverColor;
                }
            }
        }

        [DefaultValue(typeof(Color), "White")]
        public Color CaptionGradientStartColor
        {
            get { return _CaptionGradientStartColor; }
            set
            {
                _CaptionGradientStartColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Used for the gradient start, the lower border and the button fill in OnPaint.
        /// </summary>
        protected Color WorkStartGradientColor
        {
            get
            {
                if (this.ParentIsPanels && this.UseParentColors)
                {
                    if (this.Enabled)
                    {
                        return this.Panels.CaptionGradientStartColor;
                    }
                    else
                    {
                        return TORTALIX.General.DrawTools.ColorToGrey(this.Panels.CaptionGradientStartColor);
                    }
                }
                else
                {
                    if (this.Enabled)
                    {
                        return this.CaptionGradientStartColor;
                    }
                    else
                    {
                        return TORTALIX.General.DrawTools.ColorToGrey(this.CaptionGradientStartColor);
                    }
                }
            }
        }

        [DefaultValue(typeof(Color), "DodgerBlue")]
        public Color CaptionGradientEndColor
        {
            get { return _CaptionGradientEndColor; }
            set
            {
                _CaptionGradientEndColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Used for the gradient end and the initial pen color of the button outline.
        /// </summary>
        protected Color WorkEndGradientColor
        {
            get
            {
                if (this.ParentIsPanels && this.UseParentColors)
                {
                    if (this.Enabled)
                    {
                        return this.Panels.CaptionGradientEndColor;
                    }
                    else
                    {
                        return TORTALIX.General.DrawTools.ColorToGrey(this.Panels.CaptionGradientEndColor);
                    }
                }
                else
                {
                    if (this.Enabled)
                    {
                        return this.CaptionGradientEndColor;
                    }
                    else
                    {
                        return TORTALIX.General.DrawTools.ColorToGrey(this.CaptionGradientEndColor);
                    }
                }
            }
        }

        #endregion

        #region General

        // I know overrides are never a good idea, but it's a lot more elegant to place the child
        // controls as the right size when the user tries to change the control's width.

        protected override void OnSizeChanged(EventArgs e)
        {
            // SetSize can change Width, which raises this handler again. On that second pass the
            // width already matches, so the recursion stops after one extra call.
            base.OnSizeChanged(e);
            this.SetSize();
            this.Invalidate();
        }

        /// <summary>
        /// Inside the container, forces the width to the container's client width minus its Margin.
        /// Example: client width 300 with margins 3 and 3 gives 294.
        /// </summary>
        protected internal void SetSize()
        {
            if (! this.ParentIsPanels)
            {
                return;
            }

            int CorrectWidth = this.Panels.ClientSize.Width - this.Panels.Margin.Left - this.Panels.Margin.Right;

            if (this.Width != CorrectWidth)
            {
                this.Width = CorrectWidth;
            }
        }

        /// <summary>
        /// Position in the container's Panels collection, not in its Controls order, or -1 outside
        /// the container.
        /// </summary>
        public int Index
        {
            get
            {
                if (! this.ParentIsPanels)
                {
                    return -1;
                }

                return this.Panels.Panels.IndexOf(this);
            }
        }

        /// <summary>
        /// Example: Index 2 gives NewIndex 1. The panel is removed and then re-inserted there.
        /// NewIndex has to be read before Remove, because Index returns -1 once the panel has left
        /// the list.
        /// </summary>
        public void MoveUp()
        {
            if (! this.ParentIsPanels)
            {
                return;
            }

            if (this.Index <= 0)
            {
                return;
            }

            int NewIndex = this.Index - 1;

            // Removing from the list leaves the panel in the container's Controls, so the
            // following Insert skips the add-and-setup step in OnInsertComplete.
            this.Panels.Panels.Remove(this);
            this.Panels.Panels.Insert(NewIndex, this);
            this.Panels.SetOrderOfPanels();
        }

        public void MoveDown()
        {
            if (! this.ParentIsPanels)
            {
                return;
            }

            // Example: with 4 panels, Index 3 stops here. Index 1 is removed, which leaves 3
            // entries, and is re-inserted at 2, right after its former next neighbour.
            if (this.Index >= (this.Panels.Panels.Count - 1))
            {
                return;
            }

            int NewIndex = this.Index + 1;

            this.Panels.Panels.Remove(this);
            this.Panels.Panels.Insert(NewIndex, this);
            this.Panels.SetOrderOfPanels();
        }

        /// <summary>
        /// Together with the empty OnPaintBackground, the transparent extended style means nothing
        /// erases the client area before OnPaint. The corner triangles outside the caption path are
        /// never painted by this control.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams Params = base.CreateParams;
                Params.ExStyle |= 0x00000020;  // WS_EX_TRANSPARENT
                return Params;
            }
        }

        /// <summary>
        /// The background is painted in OnPaint, and only below the caption bar.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Outside the container, the panel draws no caption, border or background of its own.
            if (!this.ParentIsPanels)
            {
                return;
            }

            using (SolidBrush BackgroundBrush = new SolidBrush(base.BackColor))
            {
                // Fills the body from the bottom of the caption down. While collapsed, Height
                // equals the bar height, so this rectangle has zero height.
                e.Graphics.FillRectangle(BackgroundBrush, new Rectangle(0, this.CaptionBarHeight(), this.Width, this.Height - this.CaptionBarHeight()));
            }

            using (GraphicsPath CaptionPath = new GraphicsPath())
            {
                // Example with Width 200: the outline runs (0,3)→(3,0), (3,0)→(194,0),
                // (196,0)→(200,3), then down the right side to the bar's bottom, across it, and
                // back up to (0,3).
                CaptionPath.AddLine(new Point(0, CurveSize), new Point(CurveSize, 0));
                CaptionPath.AddLine(new Point(CurveSize, 0), new Point(this.Width - CurveSize - CurveSize, 0));
                CaptionPath.AddLine(new Point(this.Width - CurveSize - 1, 0), new Point(this.Width, CurveSize));
                CaptionPath.AddLine(new Point(this.Width, CurveSize), new Point(this.Width, this.CaptionBarHeight()));
                CaptionPath.AddLine(new Point(this.Width, this.CaptionBarHeight()), new Point(0, this.CaptionBarHeight()));
                CaptionPath.AddLine(new Point(0, this.CaptionBarHeight()), new Point(0, CurveSize));

                using (Pen BorderPen = new Pen(this.WorkStartGradientColor))
                {
                    // The border starts one row above the caption's bottom and ends at Width - 1.
                    // It is drawn before the gradient so the caption fill covers its top edge.
                    e.Graphics.DrawRectangle(BorderPen, new Rectangle(0, this.CaptionBarHeight() - 1, this.Width - 1, this.Height - this.CaptionBarHeight()));
                }

                using (LinearGradientBrush HeaderBrush = new LinearGradientBrush(new Rectangle(0, 0, Width, CaptionBarHeight()), this.WorkStartGradientColor, this.WorkEndGradientColor, LinearGradientMode.Horizontal))
                {
                    // At 70 percent of the width, the color has moved only 30 percent of the way
                    // to the end color. It reaches the full end color at the right edge.
                    Blend HeaderBlend = new Blend();
                    HeaderBlend.Positions = new float[]{0.0f, 0.7f, 1.0f};
                    HeaderBlend.Factors = new float[]{0.0f, 0.3f, 1.0f};
                    HeaderBrush.Blend = HeaderBlend;
                    e.Graphics.FillPath(HeaderBrush, CaptionPath);
                }
            }

            // Both offsets start at the bar's centering offset. With an image, the shorter of
            // image and text gets half the height difference instead, lining it up against the
            // taller one. Example: image 16, font 12 gives TextYOffset 2.
            int IconYOffset = this.CaptionBarContentsOffset();
            int TextYOffset = this.CaptionBarContentsOffset();
            int TextXOffset = this.CaptionMargin.Left;

            if (this.Image != null)
            {
                if (this.Image.Height > this.CaptionFont.Height)
                {
                    TextYOffset = (this.Image.Height - this.CaptionFont.Height) / 2;
                }
                else if (this.CaptionFont.Height > this.Image.Height)
                {
                    IconYOffset = (this.CaptionFont.Height - this.Image.Height) / 2;
                }

                TORTALIX.General.ImageDrawMode DrawMode;

                // A disabled panel uses the disabled mode even while the pointer is over the
                // caption.
                if (this.Enabled)
                {
                    if (this.MouseOverCaption)
                    {
                        DrawMode = TORTALIX.General.ImageDrawMode.Rollover;
                    }
                    else
                    {
                        DrawMode = TORTALIX.General.ImageDrawMode.Normal;
                    }
                }
                else
                {
                    DrawMode = TORTALIX.General.ImageDrawMode.Disabled;
                }

                TORTALIX.General.DrawTools.DrawImage(e.Graphics, this.Image, this.CaptionMargin.Left, this.CaptionMargin.Top + IconYOffset, DrawMode);
                // Moves the text past the image, with a 4-pixel gap.
                TextXOffset = TextXOffset + this.Image.Width + 4;
            }

            using (SolidBrush TextBrush = new SolidBrush(this.WorkCaptionFontColor))
            {
                if (this.MouseOverCaption)
                {
                    TextBrush.Color = this.WorkCaptionFontRolloverColor;
                }

                e.Graphics.DrawString(this.Text, this.CaptionFont, TextBrush, new Point(TextXOffset, this.CaptionMargin.Top + TextYOffset));
            }

            const int ButtonSize = 16;

            // Example: Width 200 and right margin 4 place the 16-pixel circle at x = 180. Its top
            // is CaptionMargin.Top, without the centering offset.
            int ButtonXPos = this.Width - this.CaptionMargin.Right - ButtonSize;

            using (Pen ArrowPen = new Pen(this.WorkEndGradientColor))
            {
                ArrowPen.Width = 2.0f;
                // The circle is drawn with anti-aliasing; the arrows are drawn afterwards with
                // HighQuality.
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                using (SolidBrush BGBrush = new SolidBrush(this.WorkStartGradientColor))
                {
                    e.Graphics.FillEllipse(BGBrush, new Rectangle(ButtonXPos, this.CaptionMargin.Top, ButtonSize, ButtonSize));
                }

                e.Graphics.DrawEllipse(ArrowPen, new Rectangle(ButtonXPos, this.CaptionMargin.Top, ButtonSize, ButtonSize));

                e.Graphics.SmoothingMode = SmoothingMode.HighQuality;

                if (this.MouseOverCaption)
                {
                    ArrowPen.Color = this.WorkCaptionFontRolloverColor;
                }
                else
                {
                    ArrowPen.Color = this.WorkCaptionFontColor;
                }

                ArrowPen.Width = 2.0f;
                int Centerpoint = ButtonXPos + ButtonSize / 2;

                using (GraphicsPath Arrow = new GraphicsPath())
                {
                    // The arrow is two strokes through (C-3, mid-1), (C, mid-4) and (C+3, mid-1),
                    // where mid is CaptionMargin.Top + 8. Example: Top 4 and C 188 give (185,11),
                    // (188,8), (191,11).
                    Arrow.AddLine(new Point(Centerpoint - 3, this.CaptionMargin.Top + ButtonSize / 2 - 1), new Point(Centerpoint, this.CaptionMargin.Top + ButtonSize / 2 - 4));
                    Arrow.AddLine(new Point(Centerpoint, this.CaptionMargin.Top + ButtonSize / 2 - 4), new Point(Centerpoint + 3, this.CaptionMargin.Top + ButtonSize / 2 - 1));

                    // The path is drawn twice, the second time after MovePath with (0, 5). When
                    // collapsed, it is first passed to RotatePath with 180.
                    if (this.Collapsed)
                    {
                        TORTALIX.General.DrawTools.RotatePath(Arrow, 180);
                        e.Graphics.DrawPath(ArrowPen, Arrow);
                        TORTALIX.General.DrawTools.MovePath(Arrow, 0, 5);
                        e.Graphics.DrawPath(ArrowPen, Arrow);
                    }
                    else
                    {
                        e.Graphics.DrawPath(ArrowPen, Arrow);
                        TORTALIX.General.DrawTools.MovePath(Arrow, 0, 5);
                        e.Graphics.DrawPath(ArrowPen, Arrow);
                    }
                }
            }

            // Repaint the controls in the panel that aren't painted correctly
            foreach (Control Ctrl in this.Controls)
            {
                // Runs on every paint of the panel, so each child is invalidated each time.
                Ctrl.Invalidate();
            }
        }

        #endregion
    }
}
