/*
 * Provides a drop-down list of named colors, each drawn with a colored swatch, which code can read
 * and select as a Color. The constructor loads the sorted colors, switches to fixed owner drawing
 * and DropDownList, and fills the items with color names. SetupList rebuilds the items whenever
 * AllowNone changes and puts "<None>" first when it is on. SelectedColor converts between the
 * selected item's name and a Color. Every change of selected index raises SelectedColorChanged.
 * OnDrawItem paints the swatch and the name for each entry.
 */
using TORTALIX.General;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TORTALIX.WinControls
{
    public class AdvancedColorComboBox : AdvancedComboBox
    {
        private const int ColorBoxWidth = 20;
        /// <summary>
        /// Filled once in the constructor. Item i shows _Colors[i], or _Colors[i - 1] when
        /// "&lt;None&gt;" occupies slot 0.
        /// </summary>
        private System.Collections.Generic.List<System.Drawing.Color> _Colors = new System.Collections.Generic.List<System.Drawing.Color>();

        private Boolean _AllowNone;

        public AdvancedColorComboBox() : base()
        {
            _Colors.AddRange(TORTALIX.General.DrawTools.GetColorsSorted());
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            SetupList();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Selects the first entry, which is "<None>" when AllowNone is on.
            if (this.SelectedIndex < 0)
            {
                this.SelectedIndex = 0;
            }
        }

        #region Hide unwanted properties

        /// <summary>
        /// Hidden from the property grid and from serialization, because SetupList generates the
        /// items.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ObjectCollection Items
        {
            get
            {
                return base.Items;
            }
        }

        [DefaultValue(typeof(ComboBoxStyle), "DropDownList")]
        public new ComboBoxStyle DropDownStyle
        {
            get { return base.DropDownStyle; }
            set { base.DropDownStyle = value; }
        }

        #endregion

        #region Add choices

        #region Allow no color

        [DefaultValue(false)]
        [Description("Allow no color to be selected")]
        public Boolean AllowNone
        {
            get { return _AllowNone; }
            set
            {
                if (_AllowNone == value)
                {
                    return;
                }
                _AllowNone = value;
                SetupList();
            }
        }

        #endregion

        #region Regenerate list

        /// <summary>
        /// Does nothing in design mode, so the list is empty in the designer. Text is saved before
        /// Clear and set again afterwards, which reselects the same name. "&lt;None&gt;" is not
        /// reselected once AllowNone is off, and an empty Text is not restored.
        /// </summary>
        private void SetupList()
        {
            if (this.DesignMode)
            {
                return;
            }

            String SelText = this.Text;
            this.Items.Clear();

            if (this.AllowNone)
            {
                this.Items.Add("<None>");
            }

            foreach (System.Drawing.Color Clr in _Colors)
            {
                this.Items.Add(Clr.Name);
            }

            if (SelText.Length > 0)
            {
                this.Text = SelText;
            }
        }

        #endregion

        #endregion

        #region Color selection

        [Browsable(false),
        Bindable(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Drawing.Color SelectedColor
        {
            get
            {
                return IndexToColor(this.SelectedIndex);
            }
            // Color.Empty returns without change while AllowNone is off.
            set
            {
                if (value == System.Drawing.Color.Empty)
                {
                    if (this.AllowNone)
                    {
                        this.SelectedIndex = 0;
                    }
                    else
                    {
                        return;
                    }
                }

                // A color built from ARGB values is replaced by the list color with the same ARGB
                // so that its Name matches an item. Example: FromArgb(255, 0, 0) becomes Red. The
                // loop has no break, so the last match wins.
                if (! value.IsNamedColor)
                {
                    foreach (System.Drawing.Color UnnamedColor in _Colors)
                    {
                        if (UnnamedColor.ToArgb() == value.ToArgb())
                        {
                            value = UnnamedColor;
                        }
                    }
                }

                this.Text = value.Name;
            }
        }

        /// <summary>
        /// Programmatic changes raise SelectedColorChanged too, because all index changes pass
        /// through here.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);

            this.OnSelectedColorChanged();
        }

        protected virtual void OnSelectedColorChanged()
        {
            if (SelectedColorChanged != null)
            {
                // The sender passed to handlers is null, not this control.
                SelectedColorChanged(null, new EventArgs());
            }
        }

        public event EventHandler SelectedColorChanged;

        /// <summary>
        /// Returns Color.Empty for no selection (-1) and for the "&lt;None&gt;" slot. Otherwise it
        /// rebuilds the color from the item's text with Color.FromName.
        /// </summary>
        private System.Drawing.Color IndexToColor(int Index)
        {
            if (Index < 0)
            {
                return System.Drawing.Color.Empty;
            }

            if (this.AllowNone && Index == 0)
            {
                return System.Drawing.Color.Empty;
            }

            return System.Drawing.Color.FromName(this.Items[Index].ToString());
        }

        #endregion

        /// <summary>
        /// Example: bounds at (0,0) with height 16 give an outline (1,1,20,14), a fill (2,2,19,13)
        /// and text at x = 24, centered vertically by (16 - font height) / 2. The "&lt;None&gt;"
        /// entry gets no swatch, and its text starts at the left edge.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);

            if (this.DesignMode)
            {
                return;
            }

            if (e.Index < 0)
            {
                return;
            }

            int x = e.Bounds.Left;
            int y = e.Bounds.Top;

            e.DrawBackground();

            int TextXOffset = x;

            if (! this.AllowNone || e.Index > 0)
            {
                using (System.Drawing.Pen OutlinePen = new System.Drawing.Pen(System.Drawing.Color.Black))
                {
                    e.Graphics.DrawRectangle(OutlinePen,
                        new System.Drawing.Rectangle(x + 1, y + 1, ColorBoxWidth, e.Bounds.Height - 2));
                }

                using (System.Drawing.SolidBrush ColorBrush = new System.Drawing.SolidBrush(this.IndexToColor(e.Index)))
                {
                    e.Graphics.FillRectangle(ColorBrush,
                        new System.Drawing.Rectangle(x + 2, y + 2, ColorBoxWidth - 1, e.Bounds.Height - 3));  // Draw the color rectangle
                }

                TextXOffset = x + ColorBoxWidth + 4;
            }

            System.Drawing.Color TextColor = this.ForeColor;
            // Selected entries use the highlight text color, to match the highlight that
            // DrawBackground paints.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                TextColor = System.Drawing.SystemColors.HighlightText;
            }

            using (System.Drawing.SolidBrush TextBrush = new System.Drawing.SolidBrush(TextColor))
            {
                // Redefine the point of origin that is equal to the rectangle for the color plus a pixel
                // for outlining the Color-rectangle. Padding on the left is 4 pixels.
                e.Graphics.DrawString(this.Items[e.Index].ToString(), this.Font, TextBrush,
                    new System.Drawing.Point(TextXOffset, y + (e.Bounds.Height - this.Font.Height) / 2));
            }
            e.DrawFocusRectangle();
        }
    }
}
