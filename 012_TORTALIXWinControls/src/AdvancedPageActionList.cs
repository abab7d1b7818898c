using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace TORTALIX.WinControls
{
	/// <summary>
	/// Smart-tag panel for an AdvancedPage in the designer. Its property items bind by name to the
	/// properties below, and its method items bind by name to the public methods, so renaming
	/// either breaks the panel.
	/// </summary>
	public class AdvancedPageActionList : DesignerActionList 
  {
    private AdvancedPage _LinkedControl;

    public AdvancedPageActionList(AdvancedPage Ctrl) : base(Ctrl) 
    {
      _LinkedControl = Ctrl;
    }

    public override DesignerActionItemCollection GetSortedActionItems()
    {
      DesignerActionItemCollection coll = new DesignerActionItemCollection()
      {
        new DesignerActionPropertyItem("Name", "Name"),
        new DesignerActionPropertyItem("Title", "Title"),
        new DesignerActionPropertyItem("Description", "Description"),
        new DesignerActionPropertyItem("ClearHistory", "ClearHistory"),
        new DesignerActionPropertyItem("FinishPage", "FinishPage"),
        new DesignerActionPropertyItem("ToolButton", "ToolButton"),
        new DesignerActionPropertyItem( "AdvancedImageButton", "AdvancedImageButton"),
        new DesignerActionMethodItem(this, "AddPage", "Add page", true ),
        new DesignerActionMethodItem(this, "RemovePage", "Remove page", true ),
        new DesignerActionMethodItem(this, "FirstPage", "First page", true ),
        new DesignerActionMethodItem(this, "NextPage", "Next page", true ),
        new DesignerActionMethodItem(this, "PreviousPage", "Previous page", true ),
        new DesignerActionMethodItem(this, "LastPage", "Last page", true )
      };

      return coll;
    }

    /// <summary>
    /// Helper method to retrieve a property by name.
    /// </summary>
    private PropertyDescriptor GetPropertyByName( string PropName )
    {
      PropertyDescriptor prop;
      // Setting values through the PropertyDescriptor rather than the control itself lets the
      // designer record the change for undo and serialization.
      prop = TypeDescriptor.GetProperties(_LinkedControl)[PropName];
      if (null == prop)
        throw new ArgumentException("Matching property not found.", PropName);
      return prop;
    }
        
    
    public string Name
    {
      get { return _LinkedControl.Name; }
      // Name is the component's site name, so it goes through the descriptor like the other
      // properties.
      set { GetPropertyByName("Name").SetValue(_LinkedControl, value); }
    }
    public string Title
    {
      get { return _LinkedControl.Title; }
      set { GetPropertyByName("Title").SetValue(_LinkedControl, value); }
    }
    public string Description
    {
      get { return _LinkedControl.Description; }
      set { GetPropertyByName("Description").SetValue(_LinkedControl, value); }
    }
    public bool ClearHistory
    {
      get { return _LinkedControl.ClearHistory; }
      set { GetPropertyByName("ClearHistory").SetValue(_LinkedControl, value); }
    }
    public bool FinishPage
    {
      get { return _LinkedControl.FinishPage; }
      set { GetPropertyByName("FinishPage").SetValue(_LinkedControl, value); }
    }
    public ToolStripButton ToolButton
    {
      get { return _LinkedControl.ToolButton; }
      set { GetPropertyByName("ToolButton").SetValue(_LinkedControl, value); }
    }
    public AdvancedImageButton AdvancedImageButton
    {
      get { return _LinkedControl.AdvancedImageButton; }
      set { GetPropertyByName("AdvancedImageButton").SetValue(_LinkedControl, value); }
    }

    /// <summary>
    /// Designer Method - Add a new page after the currently selected page
    /// </summary>
    public void AddPage()
    {
      // Pages can only be added next to a sibling inside an AdvancedPages container. A stand-alone
      // page does nothing here.
      if (! (_LinkedControl.Parent is AdvancedPages) )
        return;

      AdvancedPages Pages = _LinkedControl.Parent as AdvancedPages;
      IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost) );
      IComponentChangeService cs = (IComponentChangeService)GetService( typeof(IComponentChangeService ) );
      // Everything up to Commit forms one undoable step. An exception before Commit leaves the
      // transaction open.
      DesignerTransaction t = host.CreateTransaction( "Add Page" );

      // CreateComponent sites the page in the designer, so it gets a name and is serialized. A
      // page made with new would not be.
      AdvancedPage NewPage = (AdvancedPage)host.CreateComponent( typeof( AdvancedPage ) );
      // Changing must come before the Pages and Controls edits and Changed after them, so that
      // undo captures both states.
      cs.OnComponentChanging( Pages , null );
      // Sized to the container's client area to match what OnSizeChanged enforces for a page
      // inside AdvancedPages.
      NewPage.Size = Pages.ClientSize;
      // The page goes into both the Pages list and Controls. Page order comes from Pages, and
      // display comes from Controls.
      Pages.Pages.Add( NewPage );
      Pages.Controls.Add( NewPage );
      // The new page is activated as soon as it is added.
      Pages.ActivatePage( NewPage );
      cs.OnComponentChanged( Pages, null, null, null );

      t.Commit();
    }

    /// <summary>
    /// Designer Method - Remove the currently selected page
    /// </summary>
    public void RemovePage()
    {
      AdvancedPage RemovedPage = _LinkedControl;
      IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost) );
      IComponentChangeService cs = (IComponentChangeService)GetService( typeof(IComponentChangeService ) );
      DesignerTransaction t = host.CreateTransaction( "Remove Page" );

      // A page outside AdvancedPages is disposed directly, and its own change notifications are
      // raised around it.
      if ( RemovedPage.Parent is AdvancedPages )
      {
        AdvancedPages Pages = RemovedPage.Parent as AdvancedPages;
        cs.OnComponentChanging( Pages, null );
        // The page is taken out of both collections before DestroyComponent. If one is skipped, a
        // destroyed page stays referenced.
        Pages.Pages.Remove( RemovedPage );
        Pages.Controls.Remove( RemovedPage );
        cs.OnComponentChanged( Pages, null, null, null );
        host.DestroyComponent( RemovedPage );
      }
      else
      {
        cs.OnComponentChanging( RemovedPage, null );
        RemovedPage.Dispose();
        cs.OnComponentChanged( RemovedPage, null, null, null );
      }
      t.Commit();
    }

    /// <summary>
    /// Designer Method - Send OnComponentChanged to the parent if possible AND
    /// Activate the first page ONLY IF it is a parent (Need to do this so that the
    /// Designer refreshes properly)
    /// </summary>
    public void FirstPage()
    {
      // Navigation only applies inside an AdvancedPages container.
      if ( !(_LinkedControl.Parent is AdvancedPages ) )
        return;
      ((AdvancedPages)_LinkedControl.Parent).FirstPage();
      IComponentChangeService cs = (IComponentChangeService)GetService( typeof(IComponentChangeService ) );
      // The Changed notification is raised only after the page switch, and only on the parent, so
      // the designer redraws with the new page showing.
      cs.OnComponentChanged( _LinkedControl.Parent, null, null, null );
    }

    /// <summary>
    /// Designer Method - Send OnComponentChanged to the parent if possible AND
    /// Activate the NEXT page ONLY IF it is a parent (Need to do this so that the
    /// Designer refreshes properly)
    /// </summary>
    public void NextPage()
    {
      if ( !(_LinkedControl.Parent is AdvancedPages ) )
        return;
      ((AdvancedPages)_LinkedControl.Parent).NextPage();
      IComponentChangeService cs = (IComponentChangeService)GetService( typeof(IComponentChangeService ) );
      cs.OnComponentChanged( _LinkedControl.Parent, null, null, null );
    }

    /// <summary>
    /// Designer Method - Send OnComponentChanged to the parent if possible AND
    /// Activate the PREVIOUS page ONLY IF it is a parent (Need to do this so that the
    /// Designer refreshes properly)
    /// </summary>
    public void PreviousPage()
    {
      if ( !(_LinkedControl.Parent is AdvancedPages ) )
        return;
      ((AdvancedPages)_LinkedControl.Parent).PreviousPage();
      IComponentChangeService cs = (IComponentChangeService)GetService( typeof(IComponentChangeService ) );
      cs.OnComponentChanged( _LinkedControl.Parent, null, null, null );
    }

    /// <summary>
    /// Designer Method - Send OnComponentChanged to the parent if possible AND
    /// Activate the LAST page ONLY IF it is a parent (Need to do this so that the
    /// Designer refreshes properly)
    /// </summary>
    public void LastPage()
    {
      if ( !(_LinkedControl.Parent is AdvancedPages ) )
        return;
      ((AdvancedPages)_LinkedControl.Parent).LastPage();
      IComponentChangeService cs = (IComponentChangeService)GetService( typeof(IComponentChangeService ) );
      cs.OnComponentChanged( _LinkedControl.Parent, null, null, null );
    }
  }
}
