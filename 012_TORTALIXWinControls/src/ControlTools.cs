using System.Windows.Forms;

namespace TORTALIX.WinControls
{
  /// <summary>
  /// Helpers that work on any control tree.
  /// </summary>
  public static class ControlTools
  {
    /// <summary>
    /// Focuses the first control in tab order that can take focus, searching nested containers.
    /// A control that already holds the focus inside Container is left where it is.
    /// </summary>
    public static void FocusFirstControl(Control Container)
    {
      if (Container.ContainsFocus)
        return;
      Container.SelectNextControl(null, true, true, true, false);
    }
  }
}
