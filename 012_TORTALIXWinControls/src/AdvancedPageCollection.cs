/*
 * Holds the pages of an AdvancedPages container and the event arguments used when moving between
 * pages. The collection keeps the container in step with its list. Inserting a page also makes it
 * a child control, sizes it to the container and activates it. Removing a page asks the container
 * to activate the page at the removed index.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using TORTALIX.General;

namespace TORTALIX.WinControls
{
  #region Events

  public class AdvancedPageInitEventArgs : EventArgs
  {	
		private bool _GoingForwards;
    /// <summary>
    /// Starts true, so a page is entered unless a handler sets it to false.
    /// </summary>
    private bool _AllowEnterPage = true;
    
    public AdvancedPageInitEventArgs(bool GoingForwards)
		{
      _GoingForwards = GoingForwards;
		}
		
	public bool GoingForwards
    {
      get { return _GoingForwards; }
      set { _GoingForwards = value; }
    }

		public bool AllowEnterPage
		{
			get { return _AllowEnterPage; }
			set { _AllowEnterPage = value; }
		}
	}

  public class AdvancedPageShownEventArgs : EventArgs
  {	
		private bool _GoingForwards;

    public AdvancedPageShownEventArgs(bool GoingForwards)
		{
      _GoingForwards = GoingForwards;
		}
		
	public bool GoingForwards
    {
      get { return _GoingForwards; }
      set { _GoingForwards = value; }
    }
  }

  #endregion
  
  #region AdvancedPageCollection

  public class AdvancedPageCollection : CollectionBase
  {
    /// <summary>
    /// Owning container; the insert and remove hooks below use its Controls, ClientSize and
    /// ActivatePage.
    /// </summary>
    private AdvancedPages _Parent;
    
    public AdvancedPageCollection(AdvancedPages Parent)
    {
      _Parent = Parent;
    }
    
    #region Properties

    public AdvancedPage this[int index]
    {
      get { return (AdvancedPage)this.List[index]; }
      set { List[index] = value; }
    }

    #endregion

    #region Methods

    public void Add(AdvancedPage Item)
    {
      this.List.Add(Item);
    }

    public void Remove(AdvancedPage Item)
    {
      this.List.Remove(Item);
    }

    public int IndexOf(AdvancedPage Item)
    {
      return this.List.IndexOf(Item);
    }

    public bool Contains(AdvancedPage Item)
    {
      return this.List.Contains(Item);
    }

    protected override void OnInsertComplete(int index, Object value)
    {
      // needed because can't intercept _Pages.Add() !

      base.OnInsertComplete(index, value);

      // Runs for Add and for indexed inserts alike. A page that is already one of the container's
      // controls is left alone, so it is not added, resized or activated a second time.
      if (!_Parent.Controls.Contains((AdvancedPage)value))
      {
        _Parent.Controls.Add((AdvancedPage)value);
        ((AdvancedPage)value).Size = _Parent.ClientSize;
        _Parent.ActivatePage((AdvancedPage)value);
      }
    }

    protected override void OnRemoveComplete(int index, Object value)
    {
      base.OnRemoveComplete(index, value);

      // Passes the old index, which after removal holds the page that followed the removed one;
      // removing index 1 of three pages hands over the former page 2.
      _Parent.ActivatePage(index);
    }

    #endregion
  }

  #endregion
}
