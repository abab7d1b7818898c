using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace TORTALIX.WinControls
{
  /// <summary>
  /// Designer for a page: a container that takes child controls, with the smart-tag panel of
  /// AdvancedPageActionList.
  /// </summary>
  public class AdvancedPageDesigner : ScrollableControlDesigner
  {
    #region Fields

    private DesignerActionListCollection _ActionLists;

    #endregion

    #region Methods

    public override DesignerActionListCollection ActionLists
    {
      get
      {
        // The action list is built on first use and then reused.
        if (_ActionLists == null)
        {
          _ActionLists = new DesignerActionListCollection();
          _ActionLists.Add(new AdvancedPageActionList((AdvancedPage)this.Control));
        }

        return _ActionLists;
      }
    }
    #endregion
  }
}
