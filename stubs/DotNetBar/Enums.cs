// Stand-in for DevComponents DotNetBar: the enumerations the designer code sets, with the values it uses.
namespace DevComponents.DotNetBar
{
    public enum eCornerType { Square }

    public enum eDotNetBarStyle { StyleManagerControlled, Metro, Office2007 }

    public enum eImagePosition { Top }

    public enum eOrientation { Horizontal, Vertical }

    public enum eShortcut { F1, CtrlC, CtrlA, CtrlV, CtrlX, CtrlZ, CtrlY, Del, Ins }

    public enum eGrabHandleStyle { Caption }

    public enum eLayoutType { DockContainer }

    public enum eColorSchemePart { BarBackground, BarDockedBorder, ItemText, PanelBackground, PanelBackground2, PanelBorder, PanelText }

    public enum eBorderType { SingleLine }

    public enum eStyle { VisualStudio2010Blue }

    public enum eButtonColor { OrangeWithBackground }
}
