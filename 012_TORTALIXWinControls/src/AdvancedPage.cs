/*
 * Provides a panel page that, while its parent is an AdvancedPages container, pins itself to the
 * parent's top-left corner and fills its client area. A linked ToolStripButton and
 * AdvancedImageButton activate the page through the parent when clicked, and their Enabled state
 * follows the page's. CanInitPage, CanLeavePage and FindNextPage read the parent's CheckInitPage,
 * CheckLeavePage and page list. They then raise PageInit, PageLeave or PageNext, whose arguments
 * handlers may change to refuse entry, refuse leaving or pick another next page. At design time
 * the page paints a dotted outline with its name and position.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace TORTALIX.WinControls
{
	/// <summary>
  /// A control that can be added to an AdvancedPages control
	/// </summary>
  [ToolboxItem(false)]
  [Designer(typeof(AdvancedPageDesigner))]
  public class AdvancedPage : Panel
	{
    public AdvancedPage()
      : base()
    {}
		#region Page properties

    private string _Title = string.Empty;
    /// <summary>
    /// The title to display on the page
    /// </summary>
    [Description("Title of page")]
    [DefaultValue("")]
    public string Title
    {
      get { return _Title; }
      set { _Title = value; }
    }

    private string _Description = string.Empty;
    /// <summary>
    /// A description for the page
    /// </summary>
    [Description("Description of page")]
    [DefaultValue("")]
    public string Description
    {
      get { return _Description; }
      set { _Description = value; }
    }

    private bool _FinishPage = false;
    /// <summary>
    /// When used as a wizard this indicates that it is a finish page that should have a Finish button
    /// </summary>
    [Description("Indicates that this is a finish page when using as a wizard.  The last page does not need this setting as it will always be classed as the finish page.")]
    [DefaultValue(false)]
    public bool FinishPage
    {
      get { return _FinishPage; }
      set { _FinishPage = value; }
    }

    private bool _ClearHistory = false;
    /// <summary>
    /// This page does not have a previous page so returning to it should clear history
    /// </summary>
    [Description("Set this to true to clear the history when moving forward to this page with NextPage.")]
    [DefaultValue(false)]
    public bool ClearHistory
    {
      get { return _ClearHistory; }
      set { _ClearHistory = value; }
    }

    #endregion Page properties

    #region Properties Enabled, ToolButton and AdvancedImageButton
    
    /// <summary>
    /// Hides rather than overrides Control.Enabled, so only assignments made through an
    /// AdvancedPage reference copy the value to both linked buttons; assigning through a Control or
    /// Panel reference changes the page alone.
    /// </summary>
    public new bool Enabled
    {
      get { return base.Enabled; }
      set 
      {
        base.Enabled = value;
        if ( ToolButton != null )
          ToolButton.Enabled = value;
        if ( AdvancedImageButton != null )
          AdvancedImageButton.Enabled = value;
      }
    }

    private ToolStripButton _ToolButton;
    /// <summary>
    /// A ToolStripButton button to activate this page
    /// </summary>
    [Description("A ToolStripButton button control that will activate this page")]
    public ToolStripButton ToolButton
    {
      get { return _ToolButton; }
      set 
      {
        // Assigning the same button again returns early. Otherwise Click is unhooked from the old
        // button before the new one is hooked, so a replaced button stops activating this page,
        // and the new button takes the page's current Enabled state.
        if ( value == _ToolButton )
          return;
        if ( _ToolButton != null )
          _ToolButton.Click -= ToolButtonClick;
        _ToolButton = value;
        if ( _ToolButton != null )
        {
          _ToolButton.Click += ToolButtonClick;
          _ToolButton.Enabled = this.Enabled;
        }
      }
    }

    private AdvancedImageButton _AdvancedImageButton;
    /// <summary>
    /// An AdvancedImageButton button to activate this page
    /// </summary>
    [Description("An AdvancedImageButton control that will activate this page")]
    public AdvancedImageButton AdvancedImageButton
    {
      get { return _AdvancedImageButton; }
      set 
      {
        // Same swap as ToolButton; both buttons share the ToolButtonClick handler, so either one
        // activates this page.
        if ( value == _AdvancedImageButton )
          return;
        if ( _AdvancedImageButton != null )
          _AdvancedImageButton.Click -= ToolButtonClick;
        _AdvancedImageButton = value;
        if ( _AdvancedImageButton != null )
        {
          _AdvancedImageButton.Click += ToolButtonClick;
          _AdvancedImageButton.Enabled = this.Enabled;
        }
      }
    }

    #endregion Properties Enabled, ToolButton and AdvancedImageButton

    #region Private/protected helper properties and methods/event handlers
    
		/// <summary>
		/// Activate this page
		/// </summary>
		public bool Activate()
		{
			// Returns false when the page has no AdvancedPages parent; otherwise the result is
			// whatever the parent's ActivatePage reports.
			if ( Pages == null )
				return false;
			return Pages.ActivatePage( this );
		}

    private bool ParentIsPages
    {
      get { return this.Parent is AdvancedPages; }
    }

    private AdvancedPages Pages
    {
      get 
      {
        if ( !( ParentIsPages ) )
          return null;
        return ((AdvancedPages)this.Parent);
      }
    }
    #endregion Private/protected helper properties and methods/event handlers

    #region EventHandlers

    /// <summary>
    /// Clicks are ignored while AppStatus.Busy is set. Pages is not checked for null here, so a
    /// linked button is expected to be clicked only while the page sits in an AdvancedPages parent.
    /// </summary>
    private void ToolButtonClick(object sender, EventArgs e)
    {
      if ( TORTALIX.General.AppStatus.Busy )
        return;
      Pages.ActivatePage( this );
    }

    /// <summary>
    /// Any size change snaps back to the parent's client size; for example, a parent with a 400x300
    /// client area forces the page back to 400x300 whatever Size was assigned.
    /// </summary>
    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged (e);
      if ( ParentIsPages )
        this.Size = this.Parent.ClientSize;
    }

    /// <summary>
    /// Together with OnSizeChanged, this keeps a hosted page covering the whole client area,
    /// because any move is reset to (0, 0).
    /// </summary>
    protected override void OnLocationChanged(EventArgs e)
    {
      base.OnLocationChanged (e);
      if ( ParentIsPages )
        this.Location = new Point(0, 0);
    }

    /// <summary>
    /// Raises ShowPage with a null sender, unlike the other page events, which pass this page.
    /// </summary>
    protected internal virtual void OnShowPage()
    {
      if (ShowPage != null)
        ShowPage( null, new EventArgs() );
    }

    public event EventHandler ShowPage;

    /// <summary>
    /// Returns false outright when the page has no AdvancedPages parent. With CheckInitPage set to
    /// Never, or to MovingForwards while going backwards, entry is allowed without raising
    /// PageInit. Otherwise PageInit fires, and a handler can set AllowEnterPage to false to refuse
    /// entry.
    /// </summary>
    protected internal bool CanInitPage(bool GoingForwards)
    {
      if ( !(this.Parent is AdvancedPages) )
        return false;
      if ( ((AdvancedPages)(this.Parent)).CheckInitPage == CheckInitPageType.Never )
        return true;
      if ( ((AdvancedPages)(this.Parent)).CheckInitPage == CheckInitPageType.MovingForwards && !GoingForwards )
        return true;
      AdvancedPageInitEventArgs e = new AdvancedPageInitEventArgs( GoingForwards );
      OnPageInit( e );
      return e.AllowEnterPage;
    }

    /// <summary>
    /// Raises PageInit as if moving forwards, bypassing the parent's CheckInitPage setting and
    /// ignoring whatever AllowEnterPage the handlers set.
    /// </summary>
    public void InitializePage()
    {
      OnPageInit( new AdvancedPageInitEventArgs( true )  );
    }
    /// <summary>
    /// Unlike CanInitPage, this lets a page without an AdvancedPages parent always be left. When
    /// the checks apply outside design mode, an AdvancedForm top-level control first validates this
    /// page's controls. A failure blocks leaving before PageLeave is raised.
    /// </summary>
    protected internal bool CanLeavePage(bool GoingForwards)
    {
      if ( !(this.Parent is AdvancedPages) )
        return true;
      if ( ((AdvancedPages)(this.Parent)).CheckLeavePage == CheckLeavePageType.Never )
        return true;
      if ( ((AdvancedPages)(this.Parent)).CheckLeavePage == CheckLeavePageType.MovingForwards && !GoingForwards )
        return true;
      if ( !this.DesignMode && (this.TopLevelControl is AdvancedForm) && !((AdvancedForm)(this.TopLevelControl)).ValidControls( this ) )
        return false;
      AdvancedPageLeaveEventArgs e = new AdvancedPageLeaveEventArgs( GoingForwards );
      OnPageLeave( e );
      return e.AllowLeavePage;
    }

    /// <summary>
    /// Returns null when there is no AdvancedPages parent or the page is missing from its Pages
    /// list. The proposed next page wraps around: with 3 pages and this page at index 2, the index
    /// becomes 3, which is not below Count, so page 0 is proposed. PageNext handlers may replace
    /// the proposal, including with null.
    /// </summary>
    public AdvancedPage FindNextPage()
    {
      if ( !(this.Parent is AdvancedPages) )
        return null;
      int index =  ((AdvancedPages)(this.Parent)).Pages.IndexOf( this );
      if ( index < 0 )
        return null;
      index++;
      if ( index >= ((AdvancedPages)(this.Parent)).Pages.Count )
        index = 0;
      AdvancedPageNextEventArgs e = new AdvancedPageNextEventArgs( ((AdvancedPages)(this.Parent)).Pages[index] );
      OnPageNext(e);
      return e.NextPage;
    }

    public delegate void AdvancedPageInitEventHandler(object Sender, AdvancedPageInitEventArgs e);
    protected virtual void OnPageInit(AdvancedPageInitEventArgs e)
    {
      if ( PageInit != null )
        PageInit( this, e );
    }
    [Description("Initialize the page.  This is called depending on the parent CheckInitPage property.")]
    public event AdvancedPageInitEventHandler PageInit;

    public delegate void AdvancedPageShownEventHandler(object Sender, AdvancedPageShownEventArgs e);
    protected internal virtual void OnPageShown(AdvancedPageShownEventArgs e)
    {
      if ( PageShown != null )
        PageShown( this, e );
    }
    [Description("Shownialize the page.  This is called depending on the parent CheckShownPage property.")]
    public event AdvancedPageShownEventHandler PageShown;

    public delegate void AdvancedPageLeaveEventHandler(object Sender, AdvancedPageLeaveEventArgs e);
    protected virtual void OnPageLeave(AdvancedPageLeaveEventArgs e)
    {
      if ( PageLeave != null )
        PageLeave( this, e );
    }
    [Description("Called when leaving the page.  This is called depending on the parent CheckLeavePage property.")]
    public event AdvancedPageLeaveEventHandler PageLeave;

    public delegate void AdvancedPageNextEventHandler(object Sender, AdvancedPageNextEventArgs e);
    protected virtual void OnPageNext(AdvancedPageNextEventArgs e)
    {
      if ( PageNext != null )
        PageNext( this, e );
    }
    [Description("Called to find out what the next page is")]
    public event AdvancedPageNextEventHandler PageNext;


    #endregion EventHandlers

    /// <summary>
    /// Draws only at design time. The rectangle is one pixel smaller than the client area so its
    /// right and bottom edges stay visible. The label gives the zero-based index and one-based
    /// position; the second of 3 pages shows its name followed by "  -  Index 1  -  Page 2 of 3
    /// pages".
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      if ( !this.DesignMode )
        return;
      using (Brush b = new SolidBrush(SystemColors.GrayText))
      {
        using (Pen p = new Pen(b) )
        {
          p.DashStyle = DashStyle.Dot;
          e.Graphics.DrawRectangle( p, new Rectangle( 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1 ));
        }

        string ptext = String.Empty;
        if ( ParentIsPages )
          ptext = "  -  Index " + Pages.Pages.IndexOf( this ).ToString() + "  -  Page " + (Pages.Pages.IndexOf( this ) + 1).ToString() + " of " + Pages.Pages.Count.ToString() + " pages";
        e.Graphics.DrawString( this.Name + ptext, this.Font, b, new PointF(1f, 1f));
      }
    }

	}
  #region AdvancedPageNextEventArgs
  /// <summary>
  /// Event Args for the FindNextPage event
  /// </summary>
  public class AdvancedPageNextEventArgs : EventArgs
  {
    /// <summary>
    /// Starts as the page after the raising page, wrapping to the first, and FindNextPage returns
    /// whatever a PageNext handler leaves here.
    /// </summary>
    private AdvancedPage _NextPage;
    public AdvancedPageNextEventArgs(AdvancedPage NextPage)
    {
      _NextPage = NextPage;
    }
    public AdvancedPage NextPage
    {
      get { return _NextPage; }
      set { _NextPage = value; }
    }
  }
  #endregion AdvancedPageNextEventArgs
}
