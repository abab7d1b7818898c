using System.Windows.Forms.Design;

namespace TORTALIX.WinControls
{
  /// <summary>
  /// Designer for the file edit. A newly dropped control starts with empty text and can only be
  /// sized in width, like the other lookup edits.
  /// </summary>
  public class AdvancedFileEditDesigner : ControlDesigner
  {
    #region Methods

    public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
    {
      base.InitializeNewComponent(defaultValues);
      Control.Text = string.Empty;
    }

    public override SelectionRules SelectionRules
    {
      get
      {
        return SelectionRules.Moveable | SelectionRules.Visible
          | SelectionRules.LeftSizeable
          | SelectionRules.RightSizeable;
      }
    }
    #endregion
  }
}
