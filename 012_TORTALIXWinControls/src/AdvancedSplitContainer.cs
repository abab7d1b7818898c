/*
 * SplitContainer subclass that adds only its toolbox image, no behaviour.
 */
using System.Windows.Forms;
using System.Drawing;

namespace TORTALIX.WinControls
{
  [ToolboxBitmap(typeof(SplitContainer))]
  public class AdvancedSplitContainer : SplitContainer
  {

  }
}
