/*
 * Carries the move direction to PageLeave handlers. AllowLeavePage starts true, so leaving goes
 * ahead unless a handler sets it false, and CanLeavePage returns its final value.
 */
using System;

namespace TORTALIX.WinControls
{
  /// <summary>
  /// Arguments used for Leave Page events
  /// </summary>
  public class AdvancedPageLeaveEventArgs : EventArgs
  {
    private bool _GoingForwards = false;
    private bool _AllowLeavePage = true;
    public AdvancedPageLeaveEventArgs(bool GoingForwards)
    {
      _GoingForwards = GoingForwards;
    }
    public bool GoingForwards
    {
      get { return _GoingForwards; }
      set { _GoingForwards = value; }
    }
    public bool AllowLeavePage
    {
      get { return _AllowLeavePage; }
      set { _AllowLeavePage = value; }
    }
  }
}
