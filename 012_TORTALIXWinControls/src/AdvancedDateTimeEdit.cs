using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TORTALIX.General;

namespace TORTALIX.WinControls
{
  /// <summary>
  /// Date entry box: typed text is read the way users write dates (DateTools.ParseUserInput, so
  /// "today", a day name or a day number work too), blank is no date, and the button drops down a
  /// calendar.
  /// </summary>
  public class AdvancedDateTimeEdit : LookupEditBase
  {
    #region Construction
    public AdvancedDateTimeEdit()
    {
      this.ButtonImage = new Bitmap(Images.CalendarButton);
      this.ButtonToolTipText = "Choose a date";
    }
    #endregion

    #region Properties

    /// <summary>
    /// The date in the text, or null for blank or unreadable text.
    /// </summary>
    [Bindable(true)]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DateTime? Value
    {
      get { return DateTools.ParseUserInput(UnformattedText.Trim()); }
      set { Text = DateTools.ToStringN(value); }
    }

    [Bindable(false)]
    public override string Text
    {
      get { return base.Text; }
      set { base.Text = value; }
    }

    #endregion

    #region Events

    protected override void OnButtonClick()
    {
      base.OnButtonClick();
      ShowCalendar();
    }

    /// <summary>
    /// Drops a calendar down under the box; picking a day sets Value and closes it.
    /// </summary>
    public void ShowCalendar()
    {
      MonthCalendar Calendar = new MonthCalendar();
      Calendar.MaxSelectionCount = 1;
      if (Value != null)
        Calendar.SetDate(Value.Value);

      ToolStripDropDown DropDown = new ToolStripDropDown();
      DropDown.Padding = Padding.Empty;
      DropDown.Items.Add(new ToolStripControlHost(Calendar));
      Calendar.DateSelected += delegate(object sender, DateRangeEventArgs e)
      {
        Value = e.Start;
        DropDown.Close();
      };
      DropDown.Closed += delegate { DropDown.Dispose(); };
      DropDown.Show(this, new Point(0, Height));
    }

    protected override void OnLeave(EventArgs e)
    {
      base.OnLeave(e);
      // Typed text such as "today" is rewritten as the date it stands for; unreadable text is
      // left for validation to report.
      if (Value != null)
        Text = DateTools.ToStringN(Value);
    }

    protected override void OnReturnKey()
    {
      base.OnReturnKey();
      if (Value != null)
        Text = DateTools.ToStringN(Value);
    }

    protected override void OnTextValidation(ValidationEventArgs e)
    {
      base.OnTextValidation(e);
      if (UnformattedText.Trim() != string.Empty && Value == null)
        e.ErrorMessage = "Invalid date";
    }

    protected override void OnValidation(ValidationEventArgs e)
    {
      if (Required && Value == null)
        e.ErrorMessage = "This field must be filled in";
      base.OnValidation(e);
    }

    protected override string MainBindingPropertyName()
    {
      return "Value";
    }

    #endregion
  }
}
