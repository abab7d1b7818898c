// Stands in for DevComponents DotNetBar's StyleManager and Metro.ColorTables.MetroColorGeneratorParameters:
// keeps the colour scheme the windows choose. The stand-in draws with the system colours whatever
// the scheme.
using System.ComponentModel;
using System.Drawing;
using DevComponents.DotNetBar.Metro.ColorTables;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// The colour scheme of the application's windows.
    /// </summary>
    [ToolboxItem(true)]
    public class StyleManager : Component
    {
        public StyleManager()
        {
        }

        public StyleManager(IContainer Container)
            : this()
        {
            Container.Add(this);
        }

        public eStyle ManagerStyle { get; set; } = eStyle.Office2007Blue;

        public MetroColorGeneratorParameters MetroColorParameters { get; set; }
    }
}

namespace DevComponents.DotNetBar.Metro.ColorTables
{
    /// <summary>
    /// The two colours the Metro scheme is made from.
    /// </summary>
    public struct MetroColorGeneratorParameters
    {
        public MetroColorGeneratorParameters(Color CanvasColor, Color BaseColor)
        {
            this.CanvasColor = CanvasColor;
            this.BaseColor = BaseColor;
        }

        public Color CanvasColor { get; private set; }
        public Color BaseColor { get; private set; }
    }
}
