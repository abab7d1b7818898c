using System.Drawing;
using System.Windows.Forms;

namespace TORTALIX.WinControls
{
  /// <summary>
  /// The panel the forms group their controls on.
  /// </summary>
  [ToolboxBitmap(typeof(Panel))]
  public class AdvancedPanel : Panel
  {
    #region other

    public AdvancedPanel()
    {
    }
    #endregion
  }
}
