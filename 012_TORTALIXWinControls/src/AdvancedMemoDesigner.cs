using System.Windows.Forms.Design;

namespace TORTALIX.WinControls
{
  /// <summary>
  /// Designer for the memo. A newly dropped memo starts with empty text.
  /// </summary>
  public class AdvancedMemoDesigner : ControlDesigner
  {
    #region Methods

    public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
    {
      base.InitializeNewComponent(defaultValues);
      Control.Text = string.Empty;
    }
    #endregion
  }
}
