// Stand-in for DevComponents DotNetBar: the element, item and colour styles the designer code sets.
using System.Drawing;

namespace DevComponents.DotNetBar
{
    // Stands for DotNetBar's ElementStyle: the look of a control part; only set by designer code.
    public class ElementStyle
    {
        public eCornerType CornerType { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
    }

    // Stands for DotNetBar's ColorEx: a colour taken from a colour-scheme part; only set by designer code.
    public class ColorEx
    {
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    // Stands for DotNetBar's ItemStyle: the look of a panel; only set by designer code.
    public class ItemStyle
    {
        public StringAlignment Alignment { get; set; }
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BackColor2 { get; } = new ColorEx();
        public ColorEx BorderColor { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
        public eBorderType Border { get; set; }
        public int GradientAngle { get; set; }
    }
}
