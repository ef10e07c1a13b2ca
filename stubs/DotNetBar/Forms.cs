// Stand-in for DevComponents DotNetBar: the form bases and the style managers the forms use.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    // Stands for DotNetBar's OfficeForm, a form with Office-styled chrome: here a plain form.
    public class OfficeForm : Form
    {
    }

    // Stands for DotNetBar's Office2007RibbonForm, the form that hosts a ribbon: here a plain form.
    public class Office2007RibbonForm : Form
    {
        public void Redraw()
        {
            Invalidate(true);
            Update();
        }
    }

    // Stands for DotNetBar's StyleManagerAmbient, which applies the application style to a form's controls.
    public class StyleManagerAmbient : Component
    {
        public StyleManagerAmbient(IContainer container)
        {
            container.Add(this);
        }
    }

    // Stands for DotNetBar's StyleManager, which picks the application-wide style.
    public class StyleManager : Component
    {
        public StyleManager(IContainer container)
        {
            container.Add(this);
        }

        public eStyle ManagerStyle { get; set; }
        public Metro.ColorTables.MetroColorGeneratorParameters MetroColorParameters { get; set; }
    }
}

namespace DevComponents.DotNetBar.Metro.ColorTables
{
    // Stands for DotNetBar's MetroColorGeneratorParameters: the two colours a Metro colour table is made from.
    public class MetroColorGeneratorParameters
    {
        public MetroColorGeneratorParameters(Color canvasColor, Color baseColor)
        {
            CanvasColor = canvasColor;
            BaseColor = baseColor;
        }

        public Color CanvasColor { get; private set; }
        public Color BaseColor { get; private set; }
    }
}
