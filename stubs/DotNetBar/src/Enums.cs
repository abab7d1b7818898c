// Stands in for the enumerations of DevComponents DotNetBar that the TORTALIX windows set:
// only the values the callers name.
namespace DevComponents.DotNetBar
{
    /// <summary>Colour scheme of a StyleManager.</summary>
    public enum eStyle
    {
        Office2007Blue,
        Office2007Silver,
        Office2007Black,
        Office2010Blue,
        Office2010Silver,
        Office2010Black,
        Windows7Blue,
        Office2013,
        Metro
    }

    /// <summary>Drawing style of a bar, panel or ribbon.</summary>
    public enum eDotNetBarStyle
    {
        Office2007,
        StyleManagerControlled
    }

    /// <summary>Background colour of a super tooltip.</summary>
    public enum eTooltipColor
    {
        System,
        Gray,
        Yellow
    }

    public enum eColorSchemePart
    {
        None,
        PanelBackground,
        PanelBackground2,
        PanelBorder,
        PanelText,
        ItemBackground2
    }

    public enum eBorderType
    {
        None,
        SingleLine,
        Etched
    }

    public enum eBorderSide
    {
        None,
        Bottom
    }

    public enum eStyleBorderType
    {
        None,
        Solid
    }

    public enum eCornerType
    {
        Inherit,
        Square
    }

    /// <summary>Where the image of a button stands against its text.</summary>
    public enum eImagePosition
    {
        Left,
        Top
    }

    public enum eButtonStyle
    {
        Default,
        ImageAndText
    }

    public enum eButtonColor
    {
        Default,
        OrangeWithBackground
    }

    public enum eOrientation
    {
        Horizontal,
        Vertical
    }

    public enum eCheckBoxStyle
    {
        CheckBox,
        RadioButton
    }

    public enum eItemAlignment
    {
        Near,
        Far
    }

    public enum eHotTrackingStyle
    {
        Default,
        Image
    }

    public enum eHorizontalItemsAlignment
    {
        Left,
        Right
    }

    public enum eGrabHandleStyle
    {
        None,
        ResizeHandle
    }

    /// <summary>Keyboard shortcuts a button answers to.</summary>
    public enum eShortcut
    {
        None,
        F3,
        CtrlF,
        CtrlS
    }
}
