// Stands in for the style objects of DevComponents DotNetBar (ElementStyle, ItemStyle, ColorEx):
// bags of the values the designer files set; the controls read the colours and borders they can show.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Background, border and padding of a bar, panel or item container.
    /// </summary>
    public class ElementStyle
    {
        public string Class { get; set; } = "";
        public eCornerType CornerType { get; set; } = eCornerType.Inherit;
        public Color BackColor { get; set; } = Color.Empty;
        public eColorSchemePart BackColor2SchemePart { get; set; } = eColorSchemePart.None;
        public int BackColorGradientAngle { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public int BorderBottomWidth { get; set; }
        public int BorderLeftWidth { get; set; }
        public int BorderRightWidth { get; set; }
        public int BorderTopWidth { get; set; }
        public Color BorderColor { get; set; } = Color.Empty;
        public int PaddingBottom { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public int PaddingTop { get; set; }

        /// <summary>
        /// Space taken by the borders and padding on each side.
        /// </summary>
        internal Padding Spacing
        {
            get
            {
                return new Padding(
                    PaddingLeft + (BorderLeft == eStyleBorderType.Solid ? BorderLeftWidth : 0),
                    PaddingTop + (BorderTop == eStyleBorderType.Solid ? BorderTopWidth : 0),
                    PaddingRight + (BorderRight == eStyleBorderType.Solid ? BorderRightWidth : 0),
                    PaddingBottom + (BorderBottom == eStyleBorderType.Solid ? BorderBottomWidth : 0));
            }
        }

        /// <summary>
        /// Draws the solid borders inside the given bounds.
        /// </summary>
        internal void PaintBorders(Graphics g, Rectangle Bounds)
        {
            Color c = BorderColor.IsEmpty ? SystemColors.ControlDark : BorderColor;
            using (SolidBrush b = new SolidBrush(c))
            {
                if (BorderLeft == eStyleBorderType.Solid && BorderLeftWidth > 0)
                    g.FillRectangle(b, Bounds.Left, Bounds.Top, BorderLeftWidth, Bounds.Height);
                if (BorderTop == eStyleBorderType.Solid && BorderTopWidth > 0)
                    g.FillRectangle(b, Bounds.Left, Bounds.Top, Bounds.Width, BorderTopWidth);
                if (BorderRight == eStyleBorderType.Solid && BorderRightWidth > 0)
                    g.FillRectangle(b, Bounds.Right - BorderRightWidth, Bounds.Top, BorderRightWidth, Bounds.Height);
                if (BorderBottom == eStyleBorderType.Solid && BorderBottomWidth > 0)
                    g.FillRectangle(b, Bounds.Left, Bounds.Bottom - BorderBottomWidth, Bounds.Width, BorderBottomWidth);
            }
        }
    }

    /// <summary>
    /// A colour given either directly or as a part of the colour scheme.
    /// </summary>
    public class ColorEx
    {
        public Color Color { get; set; } = Color.Empty;
        public eColorSchemePart ColorSchemePart { get; set; } = eColorSchemePart.None;

        /// <summary>
        /// The colour to draw with: the direct colour, else the system colour that plays the
        /// scheme part's role, else the fallback.
        /// </summary>
        internal Color Resolve(Color Fallback)
        {
            if (!Color.IsEmpty)
                return Color;

            switch (ColorSchemePart)
            {
                case eColorSchemePart.PanelBackground:
                    return SystemColors.Control;
                case eColorSchemePart.PanelBackground2:
                case eColorSchemePart.ItemBackground2:
                    return SystemColors.ControlLight;
                case eColorSchemePart.PanelBorder:
                    return SystemColors.ControlDark;
                case eColorSchemePart.PanelText:
                    return SystemColors.ControlText;
            }
            return Fallback;
        }
    }

    /// <summary>
    /// Colours, border and text alignment of a PanelEx.
    /// </summary>
    public class ItemStyle
    {
        public StringAlignment Alignment { get; set; } = StringAlignment.Near;
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BackColor2 { get; } = new ColorEx();
        public ColorEx BorderColor { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
        public eBorderType Border { get; set; } = eBorderType.None;
        public int GradientAngle { get; set; }
        public eCornerType CornerType { get; set; } = eCornerType.Inherit;
    }

    /// <summary>
    /// Texts of the ribbon's own menus and dialogs.
    /// </summary>
    public class RibbonLocalization
    {
        public string MaximizeRibbonText { get; set; } = "";
        public string MinimizeRibbonText { get; set; } = "";
        public string QatAddItemText { get; set; } = "";
        public string QatCustomizeMenuLabel { get; set; } = "";
        public string QatCustomizeText { get; set; } = "";
        public string QatDialogAddButton { get; set; } = "";
        public string QatDialogCancelButton { get; set; } = "";
        public string QatDialogCaption { get; set; } = "";
        public string QatDialogCategoriesLabel { get; set; } = "";
        public string QatDialogOkButton { get; set; } = "";
        public string QatDialogPlacementCheckbox { get; set; } = "";
        public string QatDialogRemoveButton { get; set; } = "";
        public string QatPlaceAboveRibbonText { get; set; } = "";
        public string QatPlaceBelowRibbonText { get; set; } = "";
        public string QatRemoveItemText { get; set; } = "";
    }
}
