/*
 * StatusStrip subclass that adds only its toolbox image, no behaviour.
 */
using System.Windows.Forms;
using System.Drawing;

namespace TORTALIX.WinControls
{
  [ToolboxBitmap(typeof(StatusStrip))]
  public class AdvancedStatusStrip : StatusStrip
  {

  }
}
