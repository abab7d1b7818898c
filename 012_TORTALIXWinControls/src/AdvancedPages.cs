using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TORTALIX.WinControls
{
  /// <summary>
  /// Container of AdvancedPage controls that shows one page at a time. It serves option dialogs
  /// (pages chosen by their ToolButton or AdvancedImageButton) and wizards (WizardNextButton and
  /// WizardBackButton move through the pages, with an optional history for going back).
  /// </summary>
  [ToolboxBitmap(typeof(Panel))]
  public class AdvancedPages : Panel, ISupportInitialize
  {
    #region Fields

    private AdvancedPageCollection _Pages;
    private AdvancedPage _ActivePage;
    private CheckInitPageType _CheckInitPage = CheckInitPageType.Always;
    private CheckLeavePageType _CheckLeavePage = CheckLeavePageType.Always;
    private bool _KeepHistory;
    private Stack<AdvancedPage> _History = new Stack<AdvancedPage>();
    private Label _TitleLabel;
    private Label _DescriptionLabel;
    private Button _WizardBackButton;
    private Button _WizardNextButton;
    private string _WizardNextButtonText;
    private bool _Initializing;

    #endregion

    #region Construction

    public AdvancedPages()
    {
      _Pages = new AdvancedPageCollection(this);
    }

    #endregion

    #region Properties

    /// <summary>
    /// The pages in their order. Adding a page that is not yet on the control places it there and
    /// activates it.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public AdvancedPageCollection Pages
    {
      get { return _Pages; }
    }

    /// <summary>
    /// The page shown. Setting it moves to the page like ActivatePage; while initializing, or for a
    /// page not yet in Pages, the page is only recorded and shown.
    /// </summary>
    public AdvancedPage ActivePage
    {
      get { return _ActivePage; }
      set
      {
        if (_Initializing || value == null || !_Pages.Contains(value))
        {
          _ActivePage = value;
          ShowActivePage();
          return;
        }
        ActivatePage(value);
      }
    }

    [Description("When a page's PageInit is raised before entering it")]
    [DefaultValue(typeof(CheckInitPageType), "Always")]
    public CheckInitPageType CheckInitPage
    {
      get { return _CheckInitPage; }
      set { _CheckInitPage = value; }
    }

    [Description("When a page's PageLeave is raised (and its controls validated) before leaving it")]
    [DefaultValue(typeof(CheckLeavePageType), "Always")]
    public CheckLeavePageType CheckLeavePage
    {
      get { return _CheckLeavePage; }
      set { _CheckLeavePage = value; }
    }

    /// <summary>
    /// With history kept, PreviousPage returns to the pages in the order they were left; without
    /// it, PreviousPage goes to the page before in Pages.
    /// </summary>
    [DefaultValue(false)]
    public bool KeepHistory
    {
      get { return _KeepHistory; }
      set
      {
        _KeepHistory = value;
        if (!_KeepHistory)
          _History.Clear();
        UpdateWizardButtons();
      }
    }

    /// <summary>
    /// Shows the active page's Title.
    /// </summary>
    public Label TitleLabel
    {
      get { return _TitleLabel; }
      set
      {
        _TitleLabel = value;
        ShowTitles();
      }
    }

    /// <summary>
    /// Shows the active page's Description.
    /// </summary>
    public Label DescriptionLabel
    {
      get { return _DescriptionLabel; }
      set
      {
        _DescriptionLabel = value;
        ShowTitles();
      }
    }

    /// <summary>
    /// Clicking it calls PreviousPage. It is enabled only when there is a page to go back to.
    /// </summary>
    public Button WizardBackButton
    {
      get { return _WizardBackButton; }
      set
      {
        if (_WizardBackButton == value)
          return;
        if (_WizardBackButton != null)
          _WizardBackButton.Click -= WizardBackButtonClick;
        _WizardBackButton = value;
        if (_WizardBackButton != null)
          _WizardBackButton.Click += WizardBackButtonClick;
        UpdateWizardButtons();
      }
    }

    /// <summary>
    /// Clicking it calls NextPage. On a finish page it reads "&amp;Finish".
    /// </summary>
    public Button WizardNextButton
    {
      get { return _WizardNextButton; }
      set
      {
        if (_WizardNextButton == value)
          return;
        if (_WizardNextButton != null)
        {
          _WizardNextButton.Click -= WizardNextButtonClick;
          if (_WizardNextButtonText != null)
            _WizardNextButton.Text = _WizardNextButtonText;
        }
        _WizardNextButton = value;
        _WizardNextButtonText = null;
        if (_WizardNextButton != null)
          _WizardNextButton.Click += WizardNextButtonClick;
        UpdateWizardButtons();
      }
    }

    /// <summary>
    /// True for the last page and for any page marked FinishPage.
    /// </summary>
    [Browsable(false)]
    public bool IsFinishPage
    {
      get
      {
        if (_ActivePage == null)
          return false;
        return _ActivePage.FinishPage || _Pages.IndexOf(_ActivePage) == _Pages.Count - 1;
      }
    }

    #endregion

    #region Moving between pages

    /// <summary>
    /// Moves to Page. It counts as a forward move when Page comes after the active page. Returns
    /// false when the move was refused.
    /// </summary>
    public bool ActivatePage(AdvancedPage Page)
    {
      if (Page == null || !_Pages.Contains(Page))
        return false;
      bool GoingForwards = _ActivePage == null || _Pages.IndexOf(Page) > _Pages.IndexOf(_ActivePage);
      return ChangePage(Page, GoingForwards, true);
    }

    /// <summary>
    /// Moves to the page at Index; an index past the end means the last page.
    /// </summary>
    public bool ActivatePage(int Index)
    {
      if (Index >= _Pages.Count)
        Index = _Pages.Count - 1;
      if (Index < 0)
      {
        _ActivePage = null;
        UpdateWizardButtons();
        return false;
      }
      return ActivatePage(_Pages[Index]);
    }

    public bool FirstPage()
    {
      if (_Pages.Count == 0)
        return false;
      return ActivatePage(_Pages[0]);
    }

    public bool LastPage()
    {
      if (_Pages.Count == 0)
        return false;
      return ActivatePage(_Pages[_Pages.Count - 1]);
    }

    /// <summary>
    /// Moves forward to the page the active page names (its PageNext event, else the next in
    /// order). On a finish page nothing follows: only leaving is checked, so a PageLeave handler
    /// can finish the wizard.
    /// </summary>
    public bool NextPage()
    {
      if (_ActivePage == null)
        return FirstPage();
      if (IsFinishPage)
        return _ActivePage.CanLeavePage(true);

      AdvancedPage Next = _ActivePage.FindNextPage();
      if (Next == null || Next == _ActivePage)
        return false;
      if (!ChangePage(Next, true, true))
        return false;
      // A page marked ClearHistory has no way back.
      if (Next.ClearHistory)
      {
        _History.Clear();
        UpdateWizardButtons();
      }
      return true;
    }

    /// <summary>
    /// Moves back to the page last left when history is kept, else to the page before in order.
    /// </summary>
    public bool PreviousPage()
    {
      if (_KeepHistory)
      {
        // Pages taken out of Pages since they were left are skipped.
        while (_History.Count > 0 && !_Pages.Contains(_History.Peek()))
          _History.Pop();
        if (_History.Count == 0)
          return false;
        if (!ChangePage(_History.Peek(), false, false))
          return false;
        _History.Pop();
        UpdateWizardButtons();
        return true;
      }

      int Index = _Pages.IndexOf(_ActivePage) - 1;
      if (Index < 0)
        return false;
      return ChangePage(_Pages[Index], false, false);
    }

    public void ClearHistory()
    {
      _History.Clear();
      UpdateWizardButtons();
    }

    /// <summary>
    /// The pages that PreviousPage would return to, the next one first.
    /// </summary>
    [Browsable(false)]
    public AdvancedPage[] History
    {
      get { return _History.ToArray(); }
    }

    private bool ChangePage(AdvancedPage NewPage, bool GoingForwards, bool AddToHistory)
    {
      if (NewPage == _ActivePage)
        return true;

      AdvancedPage OldPage = _ActivePage;
      if (OldPage != null && _Pages.Contains(OldPage) && !OldPage.CanLeavePage(GoingForwards))
        return false;

      AdvancedPagesPageChangingEventArgs e = new AdvancedPagesPageChangingEventArgs(NewPage);
      OnPageChanging(e);
      if (!e.AllowLeavePage)
        return false;

      if (!NewPage.CanInitPage(GoingForwards))
        return false;

      if (_KeepHistory && AddToHistory && OldPage != null && _Pages.Contains(OldPage))
        _History.Push(OldPage);

      _ActivePage = NewPage;
      ShowActivePage();

      NewPage.OnShowPage();
      NewPage.OnPageShown(new AdvancedPageShownEventArgs(GoingForwards));
      return true;
    }

    public delegate void PageChangingEventHandler(object Sender, AdvancedPagesPageChangingEventArgs e);

    /// <summary>
    /// Raised before the active page changes; clearing AllowLeavePage keeps the current page.
    /// </summary>
    public event PageChangingEventHandler PageChanging;

    protected virtual void OnPageChanging(AdvancedPagesPageChangingEventArgs e)
    {
      if (PageChanging != null)
        PageChanging(this, e);
    }

    #endregion

    #region Showing the active page

    private void ShowActivePage()
    {
      foreach (Control Ctrl in Controls)
        if (Ctrl is AdvancedPage)
          Ctrl.Visible = Ctrl == _ActivePage;
      if (_ActivePage != null && _ActivePage.Parent == this)
        _ActivePage.BringToFront();
      ShowTitles();
      UpdateWizardButtons();
    }

    private void ShowTitles()
    {
      if (_TitleLabel != null && _ActivePage != null)
        _TitleLabel.Text = _ActivePage.Title;
      if (_DescriptionLabel != null && _ActivePage != null)
        _DescriptionLabel.Text = _ActivePage.Description;
    }

    private void UpdateWizardButtons()
    {
      // While initializing the buttons may not have their text yet.
      if (_Initializing)
        return;
      if (_WizardBackButton != null)
      {
        if (_KeepHistory)
          _WizardBackButton.Enabled = _History.Count > 0;
        else
          _WizardBackButton.Enabled = _ActivePage != null && _Pages.IndexOf(_ActivePage) > 0;
      }
      if (_WizardNextButton != null)
      {
        if (_WizardNextButtonText == null)
          _WizardNextButtonText = _WizardNextButton.Text;
        _WizardNextButton.Text = IsFinishPage ? "&Finish" : _WizardNextButtonText;
      }
    }

    private void WizardBackButtonClick(object sender, EventArgs e)
    {
      if (TORTALIX.General.AppStatus.Busy)
        return;
      PreviousPage();
    }

    private void WizardNextButtonClick(object sender, EventArgs e)
    {
      if (TORTALIX.General.AppStatus.Busy)
        return;
      NextPage();
    }

    protected override void OnControlAdded(ControlEventArgs e)
    {
      base.OnControlAdded(e);
      if (e.Control is AdvancedPage)
      {
        e.Control.Size = ClientSize;
        e.Control.Visible = e.Control == _ActivePage;
      }
    }

    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged(e);
      // Pages always fill the client area (AdvancedPage.OnSizeChanged takes the parent's size).
      foreach (Control Ctrl in Controls)
        if (Ctrl is AdvancedPage)
          Ctrl.Size = ClientSize;
    }

    protected override void OnCreateControl()
    {
      base.OnCreateControl();
      if (_ActivePage == null && _Pages.Count > 0)
        _ActivePage = _Pages[0];
      ShowActivePage();
    }

    #endregion

    #region ISupportInitialize

    public void BeginInit()
    {
      _Initializing = true;
    }

    public void EndInit()
    {
      _Initializing = false;
      if (_ActivePage == null && _Pages.Count > 0)
        _ActivePage = _Pages[0];
      ShowActivePage();
    }

    #endregion
  }
}
