/*
 * RadioButton with a smart-tag panel. The action list exposes the linked button's Text, Name,
 * AutoSize and Checked, plus an AutoChangeName switch of its own. While that switch is on, setting
 * Text from the panel also renames the control to "rb" followed by an identifier made from the
 * text. Setting Name by hand turns the switch off.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using System.ComponentModel.Design;
using TORTALIX.General;

namespace TORTALIX.WinControls
{
  public class AdvancedRadioButtonDesigner : ControlDesigner
	{
    #region Fields

    private DesignerActionListCollection _ActionLists;

    #endregion
    
    #region Methods

    public override DesignerActionListCollection ActionLists
    {
      get
      {
        // Created on the first request and reused for later ones.
        if (_ActionLists == null)
        {
          _ActionLists = new DesignerActionListCollection();
          _ActionLists.Add(new AdvancedRadioButtonActionList((AdvancedRadioButton)this.Control));
        }

        return _ActionLists;
      }
    }
    #endregion
  }
  
  public class AdvancedRadioButtonActionList : DesignerActionList
  {
    #region Fields

    private AdvancedRadioButton _LinkedControl;
    /// <summary>
    /// Held by this action list rather than by the control, so each new list starts with renaming
    /// turned on.
    /// </summary>
    private bool _AutoChangeName = true;
  
    #endregion

    #region Methods

    public AdvancedRadioButtonActionList(AdvancedRadioButton Ctrl) : base((IComponent)Ctrl)
    {
      _LinkedControl = Ctrl;
    }

    public override DesignerActionItemCollection GetSortedActionItems()
    {
      DesignerActionItemCollection items = new DesignerActionItemCollection();

      // Items appear in the panel in this order, and each name must match a public property of
      // this action list.
      items.Add(new DesignerActionPropertyItem("Text", "Text"));
      items.Add(new DesignerActionPropertyItem("AutoChangeName", "Auto change name"));
      items.Add(new DesignerActionPropertyItem("AutoSize", "AutoSize"));
      items.Add(new DesignerActionPropertyItem("Checked", "Checked"));
      items.Add(new DesignerActionPropertyItem("Name", "Name"));
      
      return items;
    }

    private PropertyDescriptor GetPropertyByName(string PropName)
    {
      PropertyDescriptor prop = TypeDescriptor.GetProperties(_LinkedControl)[PropName];
      // An absent property name surfaces as an ArgumentException naming that property.
      if (prop == null) throw new ArgumentException("Matching property not found.", PropName);

      return prop;
    }
    
    #endregion
    
    #region Properties

    public string Text
    {
      get { return _LinkedControl.Text; }

      set 
      { 
        // Text is written first so the name below is derived from the value just set.
        GetPropertyByName("Text").SetValue(_LinkedControl, value);
        if (_AutoChangeName) GetPropertyByName("Name").SetValue(_LinkedControl, 
          "rb" + StrTools.TextToIdentifierName(value, "", false));
      }
    }

    public new string Name
    {
      get { return _LinkedControl.Name; }

      set 
      {
        GetPropertyByName("Name").SetValue(_LinkedControl, value);
        // A hand-typed name stops later Text edits from overwriting it; ticking AutoChangeName
        // turns renaming back on.
        _AutoChangeName = false;
      }
    }

    public bool AutoChangeName
    {
      get { return _AutoChangeName; }
      
      set { _AutoChangeName = value; }
    }
  
    public bool AutoSize
    {
      get { return _LinkedControl.AutoSize; }
      
      set { GetPropertyByName("AutoSize").SetValue(_LinkedControl, value); }
    }

    public bool Checked
    {
      get { return _LinkedControl.Checked; }
      
      set { GetPropertyByName("Checked").SetValue(_LinkedControl, value); }
    }

    #endregion
	}

  /// <summary>
  /// Adds nothing to RadioButton beyond the toolbox image and the designer above.
  /// </summary>
  [Designer(typeof(AdvancedRadioButtonDesigner))]
  [ToolboxBitmap(typeof(RadioButton))]
  public class AdvancedRadioButton : RadioButton
	{
    #region other

    public AdvancedRadioButton()
    {
    }
    #endregion
	}
}
