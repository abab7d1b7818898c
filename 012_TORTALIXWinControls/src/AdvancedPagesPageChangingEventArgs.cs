/*
 * Names the page about to be shown, which handlers can only read, together with an AllowLeavePage
 * flag that starts true, so a handler must set it false to refuse the change.
 */
using System;

namespace TORTALIX.WinControls
{

  #region EventTypesArgs
  public class AdvancedPagesPageChangingEventArgs : EventArgs
  {
    private AdvancedPage _NextPage;
    private bool _AllowLeavePage = true;
    public AdvancedPagesPageChangingEventArgs( AdvancedPage NextPage )
    {
      _NextPage = NextPage;
    }
    public AdvancedPage NextPage
    {
      get { return _NextPage; }
    }
    public bool AllowLeavePage
    {
      get { return _AllowLeavePage; }
      set { _AllowLeavePage = value; }
    }
  }
	
  #endregion EventTypesArgs

}
