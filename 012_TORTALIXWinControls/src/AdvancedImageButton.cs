/*
 * A painted button control that picks an image and a background shape for its current state, lays
 * out its image and text, and can drop down a context menu. Most property setters, and the Changed
 * event of each attached ShapeAttributes, call Invalidate. OnPaint resolves the state in a fixed
 * order: normal, then checked, then hover, then pressed, with disabled replacing all of them.
 * Mouse handlers track hover and press through MouseOverButton and MouseClicked, which repaint
 * only when their value changes. OnClick is skipped while AppStatus.Busy when IgnoreClickWhenBusy
 * is set, and otherwise opens DropDownMenu above or below the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TORTALIX.General;

namespace TORTALIX.WinControls
{
    [Designer(typeof(AdvancedImageButtonDesigner))]
    public class AdvancedImageButton : Control, IAdvancedToolTip, IAdvancedButtonCommon
    {
        /// <summary>
        /// The normal-state image. OnPaint reserves image space only when this one is set, using
        /// the size of whichever image is drawn.
        /// </summary>
        private Image _Image;
        private Image _HoverImage;
        private Image _DisabledImage;
        private Image _ClickImage;
        private Image _CheckedImage;
        private Image _CheckedHoverImage;
        private bool _DisabledGreysBackground;
        private bool _Checked;
        private ContentAlignment _ImageAlign = ContentAlignment.MiddleCenter;
        private ContentAlignment _TextAlign = ContentAlignment.MiddleCenter;
        private bool _ClickOffsetDrawing;
        private bool _HoverLightenImage;
        /// <summary>
        /// Five ShapeAttributes describe the background for the normal, hover, pressed, checked and
        /// checked-hover states; a state's attributes replace the normal ones only when their
        /// Visible flag is set.
        /// </summary>
        private ShapeAttributes _BackgroundAttributes;
        private ShapeAttributes _HoverBackgroundAttributes;
        private ShapeAttributes _ClickBackgroundAttributes;
        private ShapeAttributes _CheckedBackgroundAttributes;
        private ShapeAttributes _CheckedHoverBackgroundAttributes;
        /// <summary>
        /// Image draws only the image, Text only the text, and ImageAndText both, laid out by
        /// TextImageRelation; None draws neither, leaving only the background shape.
        /// </summary>
        private ToolStripItemDisplayStyle _DisplayStyle = ToolStripItemDisplayStyle.Image;
        private TextImageRelation _TextImageRelation = TextImageRelation.ImageBeforeText;
        private int _ImageTextGap = 5;
        private ContextMenuStrip _DropDownMenu;
        /// <summary>
        /// True while DropDownMenu is open; this keeps the hover look until the menu's Closed event
        /// clears it.
        /// </summary>
        private bool _ShowingDropdownMenu;
        private bool _MouseOverButton;
        private bool _MouseClicked;
        private bool _IgnoreClickWhenBusy = true;
        private bool _Transparent;
        private string _ToolTipText = string.Empty;

        /// <summary>
        /// Double buffering avoids flicker from the frequent Invalidate calls. Each background
        /// starts hidden and is subscribed so that any change to its settings repaints the control.
        /// </summary>
        public AdvancedImageButton()
        {
            DoubleBuffered = true;

            _BackgroundAttributes = new ShapeAttributes();
            _BackgroundAttributes.Visible = false;
            _BackgroundAttributes.Changed += BackgroundAttributesChanged;

            _HoverBackgroundAttributes = new ShapeAttributes();
            _HoverBackgroundAttributes.Visible = false;
            _HoverBackgroundAttributes.Changed += BackgroundAttributesChanged;

            _ClickBackgroundAttributes = new ShapeAttributes();
            _ClickBackgroundAttributes.Visible = false;
            _ClickBackgroundAttributes.Changed += BackgroundAttributesChanged;

            _CheckedBackgroundAttributes = new ShapeAttributes();
            _CheckedBackgroundAttributes.Visible = false;
            _CheckedBackgroundAttributes.Changed += BackgroundAttributesChanged;

            _CheckedHoverBackgroundAttributes = new ShapeAttributes();
            _CheckedHoverBackgroundAttributes.Visible = false;
            _CheckedHoverBackgroundAttributes.Changed += BackgroundAttributesChanged;
        }

        private void BackgroundAttributesChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        public Image Image
        {
            get { return this._Image; }
            set
            {
                this._Image = value;
                this.Invalidate();
            }
        }

        public Image HoverImage
        {
            get { return this._HoverImage; }
            set
            {
                this._HoverImage = value;
                this.Invalidate();
            }
        }

        public Image DisabledImage
        {
            get { return this._DisabledImage; }
            set
            {
                _DisabledImage = value;
                this.Invalidate();
            }
        }

        public Image ClickImage
        {
            get { return this._ClickImage; }
            set
            {
                this._ClickImage = value;
                this.Invalidate();
            }
        }

        public Image CheckedImage
        {
            get { return this._CheckedImage; }
            set
            {
                this._CheckedImage = value;
                this.Invalidate();
            }
        }

        public Image CheckedHoverImage
        {
            get { return this._CheckedHoverImage; }
            set
            {
                this._CheckedHoverImage = value;
                this.Invalidate();
            }
        }

        [DefaultValue(false)]
        [Description("If the control becomes disabled the background attributes are greyed")]
        public bool DisabledGreysBackground
        {
            get { return this._DisabledGreysBackground; }
            set { this._DisabledGreysBackground = value; }
        }

        [DefaultValue(typeof(ContentAlignment), "MiddleCenter")]
        public ContentAlignment ImageAlign
        {
            get { return this._ImageAlign; }
            set
            {
                this._ImageAlign = value;
                this.Invalidate();
            }
        }

        [DefaultValue(typeof(ContentAlignment), "MiddleCenter")]
        public ContentAlignment TextAlign
        {
            get { return this._TextAlign; }
            set
            {
                this._TextAlign = value;
                this.Invalidate();
            }
        }

        [DefaultValue(typeof(ToolStripItemDisplayStyle), "Image")]
        public ToolStripItemDisplayStyle DisplayStyle
        {
            get { return this._DisplayStyle; }
            set
            {
                this._DisplayStyle = value;
                this.Invalidate();
            }
        }

        [DefaultValue(typeof(TextImageRelation), "ImageBeforeText")]
        public TextImageRelation TextImageRelation
        {
            get { return this._TextImageRelation; }
            set
            {
                this._TextImageRelation = value;
                this.Invalidate();
            }
        }

        [DefaultValue(5)]
        public int ImageTextGap
        {
            get { return this._ImageTextGap; }
            set
            {
                this._ImageTextGap = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Hides the base property to add a repaint; a set made through a Control-typed reference
        /// bypasses it, as it does for Enabled below.
        /// </summary>
        public new Padding Padding
        {
            get { return base.Padding; }
            set
            {
                base.Padding = value;
                this.Invalidate();
            }
        }

        [DefaultValue(false)]
        public bool Checked
        {
            get { return this._Checked; }
            set
            {
                this._Checked = value;
                this.Invalidate();
            }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                this.Invalidate();
            }
        }

        public new bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                base.Enabled = value;
                this.Invalidate();
            }
        }

        [DefaultValue(false)]
        public bool ClickOffsetDrawing
        {
            get { return this._ClickOffsetDrawing; }
            set { this._ClickOffsetDrawing = value; }
        }

        [DefaultValue(false)]
        public bool HoverLightenImage
        {
            get { return this._HoverLightenImage; }
            set { this._HoverLightenImage = value; }
        }

        [TypeConverter(typeof(ShapeAttributesConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ShapeAttributes BackgroundAttributes
        {
            get
            {
                return this._BackgroundAttributes;
            }
            set
            {
                // The old attributes are unhooked before the new ones are hooked, so a replaced
                // instance no longer repaints this control.
                if (this._BackgroundAttributes != null)
                    this._BackgroundAttributes.Changed -= BackgroundAttributesChanged;
                this._BackgroundAttributes = value;
                if (this._BackgroundAttributes != null)
                    this._BackgroundAttributes.Changed += BackgroundAttributesChanged;
                this.Invalidate();
            }
        }

        [TypeConverter(typeof(ShapeAttributesConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ShapeAttributes HoverBackgroundAttributes
        {
            get
            {
                return this._HoverBackgroundAttributes;
            }
            set
            {
                if (this._HoverBackgroundAttributes != null)
                    this._HoverBackgroundAttributes.Changed -= BackgroundAttributesChanged;
                this._HoverBackgroundAttributes = value;
                if (this._HoverBackgroundAttributes != null)
                    this._HoverBackgroundAttributes.Changed += BackgroundAttributesChanged;
                this.Invalidate();
            }
        }

        [TypeConverter(typeof(ShapeAttributesConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ShapeAttributes ClickBackgroundAttributes
        {
            get
            {
                return this._ClickBackgroundAttributes;
            }
            set
            {
                if (this._ClickBackgroundAttributes != null)
                    this._ClickBackgroundAttributes.Changed -= BackgroundAttributesChanged;
                this._ClickBackgroundAttributes = value;
                if (this._ClickBackgroundAttributes != null)
                    this._ClickBackgroundAttributes.Changed += BackgroundAttributesChanged;
                this.Invalidate();
            }
        }

        [TypeConverter(typeof(ShapeAttributesConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ShapeAttributes CheckedBackgroundAttributes
        {
            get
            {
                return _CheckedBackgroundAttributes;
            }
            set
            {
                if (_CheckedBackgroundAttributes != null)
                    _CheckedBackgroundAttributes.Changed -= BackgroundAttributesChanged;
                _CheckedBackgroundAttributes = value;
                if (_CheckedBackgroundAttributes != null)
                    _CheckedBackgroundAttributes.Changed += BackgroundAttributesChanged;
                this.Invalidate();
            }
        }

        [TypeConverter(typeof(ShapeAttributesConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ShapeAttributes CheckedHoverBackgroundAttributes
        {
            get
            {
                return this._CheckedHoverBackgroundAttributes;
            }
            set
            {
                if (_CheckedHoverBackgroundAttributes != null)
                    _CheckedHoverBackgroundAttributes.Changed -= BackgroundAttributesChanged;
                _CheckedHoverBackgroundAttributes = value;
                if (_CheckedHoverBackgroundAttributes != null)
                    _CheckedHoverBackgroundAttributes.Changed += BackgroundAttributesChanged;
                this.Invalidate();
            }
        }

        public ContextMenuStrip DropDownMenu
        {
            get { return this._DropDownMenu; }
            set
            {
                // Returning early for the same menu avoids subscribing its Closed handler twice.
                if (this._DropDownMenu == value)
                    return;
                if (this._DropDownMenu != null)
                    this._DropDownMenu.Closed -= DropDownMenuClosed;
                this._DropDownMenu = value;
                if (this._DropDownMenu != null)
                    this._DropDownMenu.Closed += DropDownMenuClosed;
            }
        }

        private void DropDownMenuClosed(object sender, EventArgs e)
        {
            this._ShowingDropdownMenu = false;
            this.Invalidate();
        }

        [DefaultValue(true)]
        public bool IgnoreClickWhenBusy
        {
            get { return this._IgnoreClickWhenBusy; }
            set { this._IgnoreClickWhenBusy = value; }
        }

        protected override void OnClick(EventArgs e)
        {
            // Clicks made while AppStatus.Busy are dropped before the Click event is raised.
            if (IgnoreClickWhenBusy && AppStatus.Busy)
                return;
            base.OnClick(e);

            // Converts the control's top-left corner to screen coordinates and shows the menu
            // below the control, or above it when the menu's bottom would pass the working-area
            // height. For example, at Y 700 with Height 25, a 100-pixel menu and a 768-pixel area,
            // 825 exceeds 768, so the menu opens at -100.
            if (this._DropDownMenu != null)
            {
                // Display the drop down below the control
                Point controlLocation = this.PointToScreen(Point.Empty);

                // Dont close when clicking
                this._ShowingDropdownMenu = true;

                // if below bottom of screen, display above
                if (controlLocation.Y + Height + this._DropDownMenu.Height > Screen.FromControl(this).WorkingArea.Height)
                    this._DropDownMenu.Show(this, new Point(0, 0 - _DropDownMenu.Height));
                else
                    this._DropDownMenu.Show(this, new Point(0, Height));
            }
        }

        /// <summary>
        /// Reports hover while the dropdown is open, even after the mouse has left.
        /// </summary>
        protected bool MouseOverButton
        {
            get { return this._MouseOverButton || this._ShowingDropdownMenu; }
            set
            {
                // Skipping unchanged values keeps every mouse move from forcing a repaint.
                if (this._MouseOverButton == value)
                    return;
                this._MouseOverButton = value;
                this.Invalidate();
            }
        }

        protected bool MouseClicked
        {
            get { return this._MouseClicked; }
            set
            {
                if (this._MouseClicked == value)
                    return;
                this._MouseClicked = value;
                this.Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            this.MouseOverButton = true;
        }

        /// <summary>
        /// Leaving also clears the pressed state, so dragging out while pressed stops the click
        /// image from showing.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.MouseOverButton = false;
            this.MouseClicked = false;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.MouseClicked = true;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this.MouseClicked = false;
        }

        [DefaultValue("")]
        public string ToolTipText
        {
            get { return _ToolTipText; }
            set
            {
                _ToolTipText = value;
                // Registers the text with the form only if the control already sits on an
                // AdvancedForm; if set earlier, the text is only stored.
                if (TopLevelControl is AdvancedForm)
                    ((AdvancedForm)TopLevelControl).SetToolTipText(this, _ToolTipText);
            }
        }

        [DefaultValue(false)]
        public bool Transparent
        {
            get
            {
                return this._Transparent;
            }
            set
            {
                this._Transparent = value;
                this.UpdateStyles();
                this.DoubleBuffered = !(value == this._Transparent);
            }
        }

        /// <summary>
        /// When Transparent is set, the window gets that extended style, which has Windows paint
        /// the sibling windows beneath it first.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                if (this._Transparent)
                {
                    cp.ExStyle = cp.ExStyle | 0x00000020;  //WS_EX_TRANSPARENT
                }
                return cp;
            }
        }

        /// <summary>
        /// Skipping the background fill lets whatever lies behind show through where the shape and
        /// image do not paint.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            if (!this._Transparent)
                base.OnPaintBackground(pevent);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Draws a dashed outline in the designer so the control's bounds stay visible when it
            // has no background.
            if (this.DesignMode)
            {
                using (Brush brush = new SolidBrush(SystemColors.GrayText))
                {
                    using (Pen pen = new Pen(brush))
                    {
                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        e.Graphics.DrawRectangle(pen, new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 1));
                    }
                }
            }

            Image clckImage = Image;
            ShapeAttributes attribs = BackgroundAttributes;

            // Each later check overrides the earlier ones. For example, a checked button that is
            // pressed draws ClickImage if it is set; without it, the image chosen by the earlier
            // checks is kept.
            if (Enabled)
            {
                if (Checked)
                {
                    if (CheckedImage != null)
                        clckImage = CheckedImage;
                    if (CheckedBackgroundAttributes.Visible)
                        attribs = CheckedBackgroundAttributes;
                }

                if (this.MouseOverButton)
                {
                    // A checked button under the mouse prefers CheckedHoverImage and otherwise
                    // uses HoverImage, which then replaces CheckedImage.
                    if (Checked & CheckedHoverImage != null)
                        clckImage = CheckedHoverImage;
                    else if (this.HoverImage != null)
                        clckImage = this.HoverImage;
                    if (Checked & CheckedHoverBackgroundAttributes.Visible)
                        attribs = CheckedHoverBackgroundAttributes;
                    else if (this.HoverBackgroundAttributes.Visible)
                        attribs = this.HoverBackgroundAttributes;
                }

                if (this.MouseClicked)
                {
                    if (this.ClickImage != null)
                        clckImage = this.ClickImage;
                    if (this.ClickBackgroundAttributes.Visible)
                        attribs = this.ClickBackgroundAttributes;
                }
            }
            else
            {
                if (DisabledImage != null)
                    clckImage = DisabledImage;

                // Greying works on a clone so that painting does not alter the control's own
                // attributes.
                if (DisabledGreysBackground)
                {
                    attribs = (ShapeAttributes)attribs.Clone();
                    attribs.FillColor = DrawTools.ColorToGrey(attribs.FillColor);
                    attribs.LineColor = DrawTools.ColorToGrey(attribs.LineColor);
                    attribs.GradientStartColor = DrawTools.ColorToGrey(attribs.GradientStartColor);
                    attribs.GradientEndColor = DrawTools.ColorToGrey(attribs.GradientEndColor);
                }
            }

            // Resolve positions
            SizeF stringsize = e.Graphics.MeasureString(Text, Font);
            // The text size is truncated to whole pixels for layout.
            Size textsize = new Size((int)stringsize.Width, (int)stringsize.Height);
            Size imagesize;
            if (Image != null)
                imagesize = clckImage.Size;
            else
                imagesize = new Size(0, 0);

            Point imagelocat;
            Point textlocat;

            // Image and text are first aligned on their own inside the padded client area; the
            // relation below moves them apart only when they would overlap.
            imagelocat = DrawTools.CalcAlignPosition(ClientSize, Padding, imagesize, ImageAlign);
            textlocat = DrawTools.CalcAlignPosition(ClientSize, Padding, textsize, TextAlign);

            bool starttexttop = false;
            bool starttextleft = false;

            // starttexttop is set when both alignments are in the centre column, and starttextleft
            // when both are in the middle row. In those cases image and text are placed as one
            // block aligned by ImageAlign, instead of one item simply being pushed aside.
            if (((ImageAlign == ContentAlignment.TopCenter) | (ImageAlign == ContentAlignment.MiddleCenter) | (ImageAlign == ContentAlignment.BottomCenter)) &
                ((TextAlign == ContentAlignment.TopCenter) | (TextAlign == ContentAlignment.MiddleCenter) | (TextAlign == ContentAlignment.BottomCenter)))
                starttexttop = true;

            if (((ImageAlign == ContentAlignment.MiddleLeft) | (ImageAlign == ContentAlignment.MiddleCenter) | (ImageAlign == ContentAlignment.MiddleRight)) &
                ((TextAlign == ContentAlignment.MiddleLeft) | (TextAlign == ContentAlignment.MiddleCenter) | (TextAlign == ContentAlignment.MiddleRight)))
                starttextleft = true;

            if (DisplayStyle == ToolStripItemDisplayStyle.ImageAndText)
            {
                // Adds both sizes and the gap in each direction; for example, a 16 by 16 image, 40
                // by 13 text and a gap of 5 give 61 by 34.
                Size combinedsize = new Size(imagesize.Width + textsize.Width + ImageTextGap,
                    imagesize.Height + textsize.Height + ImageTextGap);

                switch (TextImageRelation)
                {
                    // Overlay keeps the separate positions, so the text is drawn over the image.
                    case TextImageRelation.Overlay:
                        break;
                    case TextImageRelation.ImageAboveText:
                        if (textlocat.Y < imagelocat.Y + imagesize.Height + ImageTextGap)
                        {
                            if (starttextleft)
                            {
                                Point textposition = DrawTools.CalcAlignPosition(ClientSize, Padding, combinedsize, ImageAlign);
                                imagelocat.Y = textposition.Y;
                                textlocat.Y = imagelocat.Y + imagesize.Height + ImageTextGap;
                            }
                            else
                                textlocat.Y = imagelocat.Y + imagesize.Height + ImageTextGap;
                        }
                        break;
                    case TextImageRelation.ImageBeforeText:
                        // The two overlap when the text starts before the image's right edge plus
                        // the gap. The text then starts at the image's X plus its width plus the
                        // gap, for example 16 + 5 = 21 pixels after the image's X.
                        if (textlocat.X < imagelocat.X + imagesize.Width + ImageTextGap)
                        {
                            if (starttexttop)
                            {
                                Point textposition = DrawTools.CalcAlignPosition(ClientSize, Padding, combinedsize, ImageAlign);
                                imagelocat.X = textposition.X;
                                textlocat.X = imagelocat.X + imagesize.Width + ImageTextGap;
                            }
                            else
                                textlocat.X = imagelocat.X + imagesize.Width + ImageTextGap;
                        }
                        break;
                    // The text-first cases mirror the image-first ones, with text and image
                    // swapped.
                    case TextImageRelation.TextAboveImage:
                        if (imagelocat.Y < textlocat.Y + textsize.Height + ImageTextGap)
                        {
                            if (starttextleft)
                            {
                                Point textposition = DrawTools.CalcAlignPosition(ClientSize, Padding, combinedsize, ImageAlign);
                                textlocat.Y = textposition.Y;
                                imagelocat.Y = textlocat.Y + textsize.Height + ImageTextGap;
                            }
                            else
                                imagelocat.Y = textlocat.Y + textsize.Height + ImageTextGap;
                        }
                        break;
                    case TextImageRelation.TextBeforeImage:
                        if (imagelocat.X < textlocat.X + textsize.Width + ImageTextGap)
                        {
                            if (starttexttop)
                            {
                                Point textposition = DrawTools.CalcAlignPosition(ClientSize, Padding, combinedsize, ImageAlign);
                                textlocat.X = textposition.X;
                                imagelocat.X = textlocat.X + textsize.Width + ImageTextGap;
                            }
                            else
                                imagelocat.X = textlocat.X + textsize.Width + ImageTextGap;
                        }
                        break;
                    default:
                        break;
                }
            }

            // If clickoffset enabled and button is clicked then push stuff
            if (this.MouseClicked && this.ClickOffsetDrawing)
            {
                // Pressed drawing shifts image and text one pixel right and down; the background
                // shape stays where it is.
                imagelocat.X = imagelocat.X + 1;
                imagelocat.Y = imagelocat.Y + 1;
                textlocat.X = textlocat.X + 1;
                textlocat.Y = textlocat.Y + 1;
            }

            // The background is drawn first so that image and text appear on top of it.
            DrawTools.DrawShape(e.Graphics, ClientRectangle, attribs);

            // draw the particular items
            switch (this.DisplayStyle)
            {
                case ToolStripItemDisplayStyle.Image:
                case ToolStripItemDisplayStyle.ImageAndText:
                    if (clckImage != null)
                    {
                        ImageDrawMode drawmode;
                        if (Enabled)
                        {
                            // Rollover mode is used only when hovering with HoverLightenImage set;
                            // a disabled control always uses Disabled mode, DisabledImage
                            // included.
                            if (this.MouseOverButton && HoverLightenImage)
                                drawmode = ImageDrawMode.Rollover;
                            else
                                drawmode = ImageDrawMode.Normal;
                        }
                        else
                            drawmode = ImageDrawMode.Disabled;
                        DrawTools.DrawImage(e.Graphics, clckImage, imagelocat.X, imagelocat.Y, drawmode);
                    }
                    break;
            }

            switch (this.DisplayStyle)
            {
                case ToolStripItemDisplayStyle.Text:
                case ToolStripItemDisplayStyle.ImageAndText:
                    if (!string.IsNullOrEmpty(Text))
                    {
                        // Text is drawn in ForeColor from its resolved point, without wrapping or
                        // clipping to the button.
                        using (SolidBrush brush = new SolidBrush(ForeColor))
                        {
                            e.Graphics.DrawString(Text, Font, brush, textlocat);
                        }
                    }
                    break;
            }
        }

        #region IAdvancedButtonCommon Members

        /// <summary>
        /// The explicit interface members map onto the control's own Visible property and Click
        /// event.
        /// </summary>
        bool IAdvancedButtonCommon.Visible
        {
            get
            {
                return this.Visible;
            }
            set
            {
                this.Visible = value;
            }
        }

        event EventHandler IAdvancedButtonCommon.Click
        {
            add { Click += value; }
            remove { Click -= value; }
        }

        #endregion

    }
}
