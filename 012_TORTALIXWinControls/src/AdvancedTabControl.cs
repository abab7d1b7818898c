/*
 * TabControl that hides a page by removing it from its controls and shows it again by rebuilding
 * the page list. _Tabs records every known page in its original order, each with a visible flag.
 * ShowTab clears the controls and re-adds the visible pages in that order, so a shown page returns
 * to its old position. TabVisible offers the same operations through an indexer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace TORTALIX.WinControls
{
  /// <summary>
  /// Allows tabs to be hidden
  /// </summary>
  [ToolboxBitmap(typeof(TabControl))]
  public class AdvancedTabControl : TabControl
  {
    #region Fields
    private TabVisibleInfo _TabVisible;
    /// <summary>
    /// Empty until the first HideTab; pages added later are appended by RecordNewTabs.
    /// </summary>
    private List<TabInfo> _Tabs = new List<TabInfo>();		
    #endregion

    #region Construction
    public AdvancedTabControl() 
    {
      _TabVisible = new TabVisibleInfo(this);
    }
    #endregion

    #region Methods

    private void RecordNewTabs()
    {
      foreach (TabPage T in this.Controls)
        if (!TabInfoContains(T)) _Tabs.Add(new TabInfo(T, true));
    }

    private bool TabInfoContains(TabPage Tab)
    {
      foreach (TabInfo T in _Tabs)
        if (T.Tab == Tab) return true;

      return false;
    }

    public void HideTab(TabPage Tab)
    {
      if (!this.Controls.Contains(Tab)) return;

      // On the first hide every current page is recorded, and only the page being hidden is
      // flagged invisible.
      if (_Tabs.Count == 0)
        foreach (TabPage T in this.Controls)
          _Tabs.Add(new TabInfo(T, T != Tab));
      else
      {
        RecordNewTabs();
        foreach (TabInfo T in _Tabs)
          if (T.Tab == Tab) T.Visible = false;
      }

      this.Controls.Remove(Tab);
    }

    public void ShowTab(TabPage Tab)
    {
      if (this.Controls.Contains(Tab)) return;
      // Only recorded pages, which means pages that went through HideTab, can be shown again; any
      // other page is ignored.
      if (!TabInfoContains(Tab)) return;
      RecordNewTabs();

      // Rebuilds in recorded order: with pages A, B, C and B hidden, showing B gives A, B, C
      // rather than A, C, B.
      this.Controls.Clear();

      foreach (TabInfo T in _Tabs)
      {
        if (T.Tab == Tab) T.Visible = true;
        if (T.Visible) Controls.Add(T.Tab);
      }

    }

    [Browsable(false)]
    public TabVisibleInfo TabVisible
    {
      get { return _TabVisible; }
    }

    #endregion

    #region Classes

    private class TabInfo
    {
      #region Fields
      private TabPage _Tab;
      private bool _Visible = true;
      #endregion

      #region Construction
      public TabInfo(TabPage Tab, bool Visible) 
      {
        _Tab = Tab;
        _Visible = Visible;
      }
      #endregion
      #region Methods
      public TabPage Tab
      {
        get { return _Tab; }
        set { _Tab = value; }
      }

      public bool Visible
      {
        get { return _Visible; }
        set { _Visible = value; }
      }
      #endregion
    }

    public class TabVisibleInfo
    {
      private AdvancedTabControl _Parent;

      internal TabVisibleInfo(AdvancedTabControl Parent)
      {
        _Parent = Parent;
      }

      public bool this[TabPage Tab]
      {
        // Reports whether the page is among the controls, not the recorded flag.
        get { return _Parent.Controls.Contains(Tab); }
        set
        {
          if (value)
            _Parent.ShowTab(Tab);
          else
            _Parent.HideTab(Tab);
        }
      }
    }

    #endregion
  }
}
