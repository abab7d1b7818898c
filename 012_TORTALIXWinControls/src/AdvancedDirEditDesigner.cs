/*
 * Supplies design-time support for AdvancedDirEdit: a control designer that empties the text of
 * newly placed edits and offers a smart-tag panel, and an action list behind that panel. The
 * list's properties read straight from the linked control but write through its property
 * descriptors, so edits made in the panel reach the designer like changes made in the Properties
 * window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using TORTALIX.General;
using System.ComponentModel.Design;

namespace TORTALIX.WinControls
{
  #region AdvancedDirEditDesigner

  public class AdvancedDirEditDesigner : System.Windows.Forms.Design.ControlDesigner
  {
    #region Fields

    /// <summary>
    /// Built on first access to ActionLists and reused afterwards.
    /// </summary>
    private DesignerActionListCollection _ActionLists;

    #endregion

    #region Methods

    public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
    {
      base.InitializeNewComponent(defaultValues);
      // The base initialisation may give a new control default text; clearing it after that call
      // leaves a freshly placed folder edit empty.
      Control.Text = string.Empty;
    }

    public override DesignerActionListCollection ActionLists
    {
      get
      {
        if (_ActionLists == null)
        {
          _ActionLists = new DesignerActionListCollection();
          // Casts the designed control, so this designer can only serve AdvancedDirEdit instances.
          _ActionLists.Add(new AdvancedDirEditActionList((AdvancedDirEdit)this.Control));
        }

        return _ActionLists;
      }
    }
    #endregion
  }

  public class AdvancedDirEditActionList : DesignerActionList
  {
    #region Fields

    private AdvancedDirEdit _LinkedControl;

    #endregion

    #region Methods

    public AdvancedDirEditActionList(AdvancedDirEdit Ctrl)
      : base((IComponent)Ctrl)
    {
      _LinkedControl = Ctrl;
    }

    /// <summary>
    /// Items appear in the panel in this order, and each name must match a public property of this
    /// action list.
    /// </summary>
    public override DesignerActionItemCollection GetSortedActionItems()
    {
      DesignerActionItemCollection items = new DesignerActionItemCollection();

      items.Add(new DesignerActionPropertyItem("Name", "Name"));
      items.Add(new DesignerActionPropertyItem("Description", "Description"));
      items.Add(new DesignerActionPropertyItem("AskCreateNewDir", "AskCreateNewDir"));
      items.Add(new DesignerActionPropertyItem("Required", "Required"));

      return items;
    }

    private PropertyDescriptor GetPropertyByName(string PropName)
    {
      PropertyDescriptor prop = TypeDescriptor.GetProperties(_LinkedControl)[PropName];
      // A misspelt or absent property name surfaces as an ArgumentException naming that property.
      if (prop == null) throw new ArgumentException("Matching property not found.", PropName);

      return prop;
    }

    #endregion

    #region Properties

    public new string Name
    {
      get { return _LinkedControl.Name; }

      set
      {
        // Setting through the descriptor rather than assigning _LinkedControl.Name directly lets
        // the designer see and record the change.
        GetPropertyByName("Name").SetValue(_LinkedControl, value);
      }
    }

    public string Description
    {
      get { return _LinkedControl.Description; }

      set
      {
        GetPropertyByName("Description").SetValue(_LinkedControl, value);
      }
    }

    public bool AskCreateNewDir
    {
      get { return _LinkedControl.AskCreateNewDir; }

      set
      {
        GetPropertyByName("AskCreateNewDir").SetValue(_LinkedControl, value);
      }
    }

    public bool Required
    {
      get { return _LinkedControl.Required; }

      set
      {
        GetPropertyByName("Required").SetValue(_LinkedControl, value);
      }
    }

    #endregion
  }

  #endregion
}
