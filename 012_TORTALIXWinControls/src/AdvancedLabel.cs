using System.Drawing;
using System.Windows.Forms;

namespace TORTALIX.WinControls
{
  /// <summary>
  /// The label the forms are built from.
  /// </summary>
  [ToolboxBitmap(typeof(Label))]
  public class AdvancedLabel : Label
  {
    #region other

    public AdvancedLabel()
    {
    }
    #endregion
  }
}
