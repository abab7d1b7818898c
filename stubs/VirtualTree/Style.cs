// Stands in for Infralution.Controls (Style, StandardValueEditor, NotificationList<T>) of the Infralution
// VirtualTree package: only the members the parts call, written from their call sites.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Infralution.Controls
{
    /// <summary>
    /// Colours, alignment and wrapping used to draw a header, row or cell.
    /// </summary>
    public class Style
    {
        private Style _Parent;
        private Color? _ForeColor;
        private Color? _BackColor;
        private Color? _GradientColor;
        private StringAlignment? _HorzAlignment;
        private StringAlignment? _VertAlignment;
        private bool? _WordWrap;
        private int? _BorderWidth;
        private Font _Font;

        public Style()
        {
        }

        /// <summary>
        /// A style that takes every value it does not set itself from the parent style, so
        /// changing it leaves the (shared) parent alone while later changes of the parent still show.
        /// </summary>
        public Style(Style parentStyle)
        {
            _Parent = parentStyle;
        }

        public Color ForeColor
        {
            get { return _ForeColor ?? (_Parent != null ? _Parent.ForeColor : SystemColors.WindowText); }
            set { _ForeColor = value; }
        }

        public Color BackColor
        {
            get { return _BackColor ?? (_Parent != null ? _Parent.BackColor : Color.Empty); }
            set { _BackColor = value; }
        }

        public Color GradientColor
        {
            get { return _GradientColor ?? (_Parent != null ? _Parent.GradientColor : Color.Empty); }
            set { _GradientColor = value; }
        }

        public StringAlignment HorzAlignment
        {
            get { return _HorzAlignment ?? (_Parent != null ? _Parent.HorzAlignment : StringAlignment.Near); }
            set { _HorzAlignment = value; }
        }

        public StringAlignment VertAlignment
        {
            get { return _VertAlignment ?? (_Parent != null ? _Parent.VertAlignment : StringAlignment.Center); }
            set { _VertAlignment = value; }
        }

        public bool WordWrap
        {
            get { return _WordWrap ?? (_Parent != null && _Parent.WordWrap); }
            set { _WordWrap = value; }
        }

        public int BorderWidth
        {
            get { return _BorderWidth ?? (_Parent != null ? _Parent.BorderWidth : 1); }
            set { _BorderWidth = value; }
        }

        /// <summary>
        /// The font the style draws with; null means the parent's, else the owning control's font.
        /// </summary>
        internal Font Font
        {
            get { return _Font ?? (_Parent != null ? _Parent.Font : null); }
            set { _Font = value; }
        }

        internal Font GetFont()
        {
            return Font ?? Control.DefaultFont;
        }

        internal StringFormat GetStringFormat()
        {
            StringFormat format = new StringFormat();
            format.Alignment = HorzAlignment;
            format.LineAlignment = VertAlignment;
            format.Trimming = StringTrimming.EllipsisCharacter;
            if (!WordWrap)
                format.FormatFlags |= StringFormatFlags.NoWrap;
            return format;
        }

        /// <summary>
        /// Size of the text drawn in this style on one line.
        /// </summary>
        public SizeF MeasureString(Graphics graphics, string text)
        {
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
                return graphics.MeasureString(text ?? string.Empty, GetFont(), new PointF(0, 0), format);
        }

        /// <summary>
        /// Fills the rectangle with the back colour, blending into the gradient colour when one is set.
        /// </summary>
        internal void DrawBackground(Graphics graphics, Rectangle rect)
        {
            Color Back = BackColor;
            Color Gradient = GradientColor;
            if (rect.Width <= 0 || rect.Height <= 0 || Back.IsEmpty)
                return;
            if (Gradient.IsEmpty || Gradient == Back)
            {
                using (Brush brush = new SolidBrush(Back))
                    graphics.FillRectangle(brush, rect);
            }
            else
            {
                using (Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, Back, Gradient, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
                    graphics.FillRectangle(brush, rect);
            }
        }
    }

    /// <summary>
    /// Type editor base for values shown in a tree cell; the cell passes itself as the context
    /// when asking the editor to paint the value.
    /// </summary>
    public class StandardValueEditor : UITypeEditor
    {
    }

    /// <summary>
    /// List handed out by the tree for its selected items, typed by the items it holds.
    /// </summary>
    public class NotificationList<T> : Collection<T>
    {
    }
}
