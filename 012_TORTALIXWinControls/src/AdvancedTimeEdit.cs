/*
 * Text box for entering a time span, with design-time support. Keystrokes are filtered to digits,
 * separators and, when allowed, sign characters. Value parses the text through StrTools.ParseTime
 * using Format, UnitSize, MaxValue and RoundUpToUnits, and the control rewrites the text in
 * display form when the user leaves. Each text change recolours negative values and raises
 * ValueChanged when the parsed value differs from the last one seen. The designer classes clear
 * the text of new controls and offer a smart-tag panel whose setters go through property
 * descriptors.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using TORTALIX.General;
using System.ComponentModel.Design;

namespace TORTALIX.WinControls
{
  #region AdvancedTimeEditDesigner
  
  public class AdvancedTimeEditDesigner : System.Windows.Forms.Design.ControlDesigner
	{
    #region Fields

    private DesignerActionListCollection _ActionLists;

    #endregion
    
    #region Methods

    public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
    {
      base.InitializeNewComponent (defaultValues);
      // Clears whatever text the base initialisation gave the new control, so it starts empty.
      Control.Text = string.Empty;
    }

    public override DesignerActionListCollection ActionLists
    {
      get
      {
        // Built on the first request and reused afterwards.
        if (_ActionLists == null)
        {
          _ActionLists = new DesignerActionListCollection();
          _ActionLists.Add(new AdvancedTimeEditActionList((AdvancedTimeEdit)this.Control));
        }

        return _ActionLists;
      }
    }
    #endregion
  }
  
  public class AdvancedTimeEditActionList : DesignerActionList
  {
    #region Fields

    private AdvancedTimeEdit _LinkedControl;
  
    #endregion

    #region Methods

    public AdvancedTimeEditActionList(AdvancedTimeEdit Ctrl) : base((IComponent)Ctrl)
    {
      _LinkedControl = Ctrl;
    }

    public override DesignerActionItemCollection GetSortedActionItems()
    {
      DesignerActionItemCollection items = new DesignerActionItemCollection();

      // Items appear in the panel in this order, and each name must match a public property of
      // this action list.
      items.Add(new DesignerActionPropertyItem("Name", "Name"));
      items.Add(new DesignerActionPropertyItem("Format", "Format"));
      items.Add(new DesignerActionPropertyItem("UnitSize", "UnitSize"));
      items.Add(new DesignerActionPropertyItem("AllowNegative", "AllowNegative"));
      items.Add(new DesignerActionPropertyItem("Required", "Required"));
      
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

    public new string Name
    {
      get { return _LinkedControl.Name; }

      set 
      {
        // Writing through the descriptor lets the designer see and record the change, unlike
        // assigning the control's property directly.
        GetPropertyByName("Name").SetValue(_LinkedControl, value);
      }
    }

    public TimeFormat Format
    {
      get { return _LinkedControl.Format; }
      
      set
      {
        GetPropertyByName("Format").SetValue(_LinkedControl, value);
      }
    }

    public int UnitSize
    {
      get { return _LinkedControl.UnitSize; }
      
      set
      {
        GetPropertyByName("UnitSize").SetValue(_LinkedControl, value);
      }
    }

    public bool AllowNegative
    {
      get { return _LinkedControl.AllowNegative; }
      
      set
      {
        GetPropertyByName("AllowNegative").SetValue(_LinkedControl, value);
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

  #region AdvancedTimeEdit

  [Designer(typeof(AdvancedTimeEditDesigner))]
  [ToolboxBitmap("AdvancedTimeEdit.bmp")]
  public class AdvancedTimeEdit : AdvancedTextBox
  {
    #region Fields
    /// <summary>
    /// Passed unchanged to ParseTime on every parse; starts at zero.
    /// </summary>
    private TimeSpan _MaxValue = TimeSpan.Zero;
    /// <summary>
    /// Last value announced through ValueChanged; it starts at zero, so the first non-zero text
    /// raises the event.
    /// </summary>
    private TimeSpan _LastValue = TimeSpan.Zero;
    private TimeFormat _Format;
    private int _UnitSize;
    private bool _AllowNegative;
    private bool _RoundUpToUnits = true;
    private Color _NegativeColor = Color.Empty;
    /// <summary>
    /// Colour restored when the value is not negative; only the ForeColor setter assigns it, so it
    /// stays Color.Empty until that setter is used.
    /// </summary>
    private Color _NormalColor;
    private NegativeFormat _NegativeFormat;
    private bool _UseNegativeColor = true;
    #endregion

    #region Construction
    public AdvancedTimeEdit() 
    {
      this.TextAlign = HorizontalAlignment.Right;
    }
    #endregion

    #region Methods

    protected override Size DefaultSize
    {
      // Defaults to 50 pixels wide with the base height.
      get{ return new Size(50, base.DefaultSize.Height); }
    }

    [Bindable(true)]
    public TimeSpan Value
    {
      get
      {
        // Blank or whitespace-only text reads as zero without parsing.
        if (this.UnformattedText.Trim() == string.Empty) return TimeSpan.Zero;
        TimeSpan R;
        Parse(out R);
        return R; 
      }
      // The text receives the display form for the current Format, UnitSize and NegativeFormat.
      set{ this.Text = ValueDisplayText(value); }
    }

    /// <summary>
    /// Not bindable, so data binding goes through Value, the name MainBindingPropertyName returns.
    /// </summary>
    [Bindable(false)]
    public override string Text
    {
      get { return base.Text; }
      set { base.Text = value; }
    }

    /// <summary>
    /// Redeclared to give the designer a default of Right, which matches the constructor.
    /// </summary>
    [DefaultValue(typeof(HorizontalAlignment), "Right")]
    public new HorizontalAlignment TextAlign
    {
      get { return base.TextAlign; }
      set { base.TextAlign = value; }
    }

    [DefaultValue(typeof(TimeFormat), "Standard")]
    public TimeFormat Format
    {
      get { return _Format; }
      set {  _Format = value; }
    }

    [DefaultValue(0)]
    public int UnitSize
    {
      get { return _UnitSize; }
      set 
      {
        // A negative unit size throws ArgumentException and leaves the current size unchanged.
        if (value < 0) throw new ArgumentException("UnitSize must be 0 for standard or positive");
        _UnitSize = value; 
      }
    }

    [DefaultValue(true)]
    public bool RoundUpToUnits
    {
      get { return  _RoundUpToUnits; }
      set { _RoundUpToUnits = value; }
    }

    [DefaultValue(false)]
    public bool AllowNegative
    {
      get { return _AllowNegative; }
      set { _AllowNegative = value; }
    }

    public TimeSpan MaxValue
    {
      get { return _MaxValue; }
      set { _MaxValue = value; }
    }

    internal override void ControlEntered()
    {
      // An editable control showing zero is emptied on entry, so typing does not append to the
      // zero; blank text still reads as zero.
      if (!this.ReadOnly && this.Value == TimeSpan.Zero) this.Text = string.Empty;
    }

    public override Color ForeColor
    {
      get { return base.ForeColor; }
      set 
      { 
        base.ForeColor = value; 
        // Records the colour read back after assignment, so the colour restored for non-negative
        // values is what ForeColor actually reports.
        _NormalColor = ForeColor;
      }
    }

    [DefaultValue(typeof(Color), "Empty")]
    public Color NegativeColor
    {
      get { return _NegativeColor; }
      set { _NegativeColor = value; }
    }

    [DefaultValue(true)]
    public bool UseNegativeColor
    {
      get { return _UseNegativeColor; }
      set { _UseNegativeColor = value; }
    }

    protected override void OnTextChanged(EventArgs e)
    {
      base.OnTextChanged (e);
      
      Color NegCol = NegativeColor;
      // An unset NegativeColor falls back to Standard.NegativeColor; if that is also empty, the
      // colour is left alone.
      if (NegCol == Color.Empty) NegCol = Standard.NegativeColor;

      if (this.UseNegativeColor && NegCol != Color.Empty)
      {
        // Writes base.ForeColor, bypassing the override above, so the recorded normal colour is
        // not replaced by the negative one.
        if (this.Value < TimeSpan.Zero)
          base.ForeColor = NegCol;
        else
          base.ForeColor = _NormalColor;
      }

      // Compares parsed values rather than text, so rewriting the text into another form of the
      // same time raises no event.
      if (this.Value != _LastValue)
      {
        _LastValue = this.Value;
        OnValueChanged();
      }
    }

    protected virtual void OnValueChanged()
    {
      // Raised with a null sender, so handlers cannot use sender to find the control.
      if (ValueChanged != null) ValueChanged(null, new EventArgs());
    }

    public event EventHandler ValueChanged;

    protected override void OnLeave(EventArgs e)
    {
      base.OnLeave (e);
      // Replaces the typed text with the display form of its value when the user leaves.
      if (Parse()) this.Text = ValueDisplayText(Value);
    }

    private string ValueDisplayText(TimeSpan Value)
    {
      return StrTools.FormatTimeEntry(Value, _Format, _UnitSize, _NegativeFormat);
    }

    [DefaultValue(typeof(NegativeFormat), "Standard")]
    public NegativeFormat NegativeFormat
    {
      get { return _NegativeFormat; }
      set { _NegativeFormat = value; }
    }

    protected override void OnKeyPress(KeyPressEventArgs e)
    {
      // Control characters below 32, such as Backspace, pass, and so do digits, '.' and ':'. The
      // characters '-', '(' and ')' pass only with AllowNegative. Any other key is marked handled
      // and dropped.
      if (e.KeyChar < 32)
        base.OnKeyPress (e);
      else if (e.KeyChar >= '0' && e.KeyChar <= '9')
        base.OnKeyPress (e);
      else if (this.AllowNegative && (e.KeyChar == '-' || e.KeyChar == '(' || e.KeyChar == ')'))
        base.OnKeyPress (e);
      else if (e.KeyChar == '.' || e.KeyChar == ':')
        base.OnKeyPress (e);
      else
        e.Handled = true; // ultimately can't put in invalid characters
    }

    protected override void OnValidation(ValidationEventArgs e)
    {
      if (!Parse()) e.ErrorMessage = "Invalid value";

      // A zero value counts as not filled in, so both blank text and an entry of zero fail when
      // Required. This message replaces any earlier one before the base handler runs.
      if (this.Required && Value == TimeSpan.Zero) e.ErrorMessage = "This field must be filled in";
      base.OnValidation(e);
    }

    private bool Parse(out TimeSpan ParsedValue)
    {
      // Converts the unformatted text using the current Format, UnitSize, MaxValue and
      // RoundUpToUnits. When AllowNegative is off, a negative result is flipped to its magnitude,
      // so minus 90 minutes becomes plus 90 minutes.
      ParsedValue = StrTools.ParseTime(UnformattedText, _Format, _UnitSize, _MaxValue, _RoundUpToUnits, false);

      // don't allow negatives
      if (!AllowNegative && ParsedValue < TimeSpan.Zero) ParsedValue = TimeSpan.Zero - ParsedValue;

      return true;
    }

    private bool Parse()
    {
      // Discards the parsed span and returns only the outcome.
      TimeSpan Dummy; return Parse(out Dummy);
    }

    protected override string MainBindingPropertyName()
    {
      // Names Value as the property that data binding attaches to.
      return "Value";
    }


    #endregion
  }

	#endregion

}
