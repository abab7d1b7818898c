/*
 * Gives a WinForms tool strip the DotNetBar Office 2007 look. The constructor installs a
 * professional renderer backed by Office2007ColorScheme. That scheme maps the three tool strip
 * gradient colours onto ribbon panel and ribbon bar colours, which it reads from the global
 * renderer's colour table.
 */
using System.Drawing;
using System.Windows.Forms;
using TORTALIX.WinControls;
using DevComponents.DotNetBar.Rendering;

using DevComponents.DotNetBar;

namespace TORTALIX.DotNetBar
{
    [ToolboxBitmap(typeof(ToolStrip))]
    public class AdvancedDotNetBarToolStrip : AdvancedToolStrip
    {
        public AdvancedDotNetBarToolStrip()
        {

            this.Renderer = new ToolStripProfessionalRenderer(new Office2007ColorScheme());
        }

        
    }

    public class Office2007ColorScheme : ProfessionalColorTable
    {
        public  Office2007ColorTable ColorTable
        {
            get
            {
                // This requires GlobalManager.Renderer to be an Office2007Renderer, or the cast
                // throws. Each property reads the table anew rather than caching it.
                return ((Office2007Renderer)GlobalManager.Renderer).ColorTable;

            }


          
        }

        public override Color ToolStripGradientBegin 
        {
            get
            {
                return ColorTable.RibbonControl.PanelTopBackground.Start;
            }
        }

        public override Color ToolStripGradientMiddle 
        {
            get
            {
                return ColorTable.RibbonControl.PanelBottomBackground.Start;
            }
        }
        

        public override Color ToolStripGradientEnd 
        {
            get
            {
                // The end colour is the ribbon bar title end colour after DrawTools.ColorLightness
                // with an adjustment of -10.
                return TORTALIX.General.DrawTools.ColorLightness(ColorTable.RibbonBar.Default.TitleBackground.End, -10);
            }
        }
        
    }
}
