using System.Drawing;
using System.Windows.Forms;

namespace TORTALIX.WinControls
{
  /// <summary>
  /// The numeric up-down the forms use for counts; Minimum, Maximum and Value as the base control.
  /// </summary>
  [ToolboxBitmap(typeof(NumericUpDown))]
  public class AdvancedNumericUpDown : NumericUpDown
  {
    #region other

    public AdvancedNumericUpDown()
    {
    }
    #endregion
  }
}
