using System.Drawing;
using System.Windows.Forms;

namespace TORTALIX.WinControls
{
  /// <summary>
  /// The link label the forms are built from; callers act on LinkClicked.
  /// </summary>
  [ToolboxBitmap(typeof(LinkLabel))]
  public class AdvancedLinkLabel : LinkLabel
  {
    #region other

    public AdvancedLinkLabel()
    {
    }
    #endregion
  }
}
