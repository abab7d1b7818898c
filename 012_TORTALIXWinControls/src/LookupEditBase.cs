/*
 * Builds a lookup-style edit control from an inner AdvancedTextBox and a small image button hosted
 * in a container, and forwards most text, key and validation properties to the text box. Clicking
 * the button or pressing F4 raises ButtonClick for subclasses, and Enter calls OnReturnKey.
 * SetControlsStatus maps Enabled, ReadOnly and CanEnterData onto colours and child enablement, and
 * every setter that changes one of these calls it. Valid runs its checks in a fixed order: the
 * text box's own rules, then OnTextValidation, then field rules from a data source implementing
 * IExtraBindingInfo, then the Validation event. Changes to DataBindings pick the main binding, and
 * BindingComplete derives enabled state, read-only state and maximum length from it.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;
using TORTALIX.General;

namespace TORTALIX.WinControls
{
    [Designer(typeof(LookupEditBaseDesigner))]
    public abstract class LookupEditBase : ContainerControl, TORTALIX.General.IValidateable
    {
        #region Construction
        public LookupEditBase()
        {
            this.BackColor = SystemColors.Window;
            //Main button
            _Button = new AdvancedImageButton();
            _Button.Parent = this;
            _Button.BringToFront();
            // The button is 17 pixels wide with a 2-pixel margin top, right and bottom; for a
            // width of 100 its Left is 100 - 17 - 2 = 81.
            _Button.Size = new Size(17, ClientSize.Height - 4);
            _Button.Top = 2;
            _Button.Left = Width - _Button.Width - 2;
            _Button.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            _Button.BackgroundAttributes.LineColor = Color.LightSteelBlue;
            _Button.BackgroundAttributes.Shape = ShapeType.RoundedRectangle;
            _Button.BackgroundAttributes.CornerRadius = 2;
            _Button.BackgroundAttributes.Fill = FillStyle.GradientLinear;
            _Button.BackgroundAttributes.LinearGradientMode = LinearGradientMode.ForwardDiagonal;
            _Button.BackgroundAttributes.GradientStartColor = Color.White;
            _Button.BackgroundAttributes.GradientEndColor = Color.CornflowerBlue;
            _Button.BackgroundAttributes.Visible = true;

            _Button.HoverBackgroundAttributes.LineColor = Color.LightSteelBlue;
            _Button.HoverBackgroundAttributes.Shape = ShapeType.RoundedRectangle;
            _Button.HoverBackgroundAttributes.CornerRadius = 2;
            _Button.HoverBackgroundAttributes.Fill = FillStyle.GradientLinear;
            _Button.HoverBackgroundAttributes.LinearGradientMode = LinearGradientMode.ForwardDiagonal;
            _Button.HoverBackgroundAttributes.GradientStartColor = Color.White;
            _Button.HoverBackgroundAttributes.GradientEndColor = Color.LightBlue;
            _Button.HoverBackgroundAttributes.Visible = true;

            _Button.DisabledGreysBackground = true;
            _Button.TabStop = false;
            // Clicks go through InternalButtonClick, which ignores them while ReadOnly is true.
            _Button.Click += new EventHandler(InternalButtonClick);

            //The text box that displays the main data
            _TextBox = new AdvancedTextBox();
            _TextBox.Parent = this;
            _TextBox.BringToFront();
            _TextBox.Left = 2;
            _TextBox.Top = 3;
            // Leaves room for the button plus margins: for a width of 100 the text box is 100 - 17
            // - 6 = 77 wide, starting at 2.
            _TextBox.Width = Width - _Button.Width - 6;
            _TextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _TextBox.Text = string.Empty;
            _TextBox.BorderStyle = BorderStyle.None;
            // These text box events are re-raised as this control's own events, so subscribers
            // attach to the container rather than the inner box.
            _TextBox.FormatText +=new AdvancedTextBox.FormatTextEventHandler(TextBoxFormatText);
            _TextBox.KeyDown += new KeyEventHandler(TextBoxKeyDown);
            _TextBox.KeyPress +=new KeyPressEventHandler(TextBoxKeyPress);
            _TextBox.TextChanged+=new EventHandler(TextBoxTextChanged);

            // Lets the control find its main binding again whenever a binding is added or removed.
            DataBindings.CollectionChanged += new System.ComponentModel.CollectionChangeEventHandler(DataBindingsCollectionChanged);

        }
        #endregion

        #region Custom drawing
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            // The clip rectangle is reduced by one pixel in width and height so that the right and
            // bottom edges of the border fall inside it.
            ControlPaint.DrawVisualStyleBorder(e.Graphics, new Rectangle(e.ClipRectangle.Location, new Size(e.ClipRectangle.Width - 1, e.ClipRectangle.Height - 1)));
        }
        #endregion

        #region Size stuff
        protected override Size DefaultSize
        {
            get
            {
                // A separate, unparented box is measured here, so the shown text box is untouched.
                AdvancedTextBox SizeBox = new AdvancedTextBox();
                return new Size(SizeBox.Width,SizeBox.Height);
            }
        }
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Applies the colour and enablement rules once the control exists, covering properties
            // set before creation.
            SetControlsStatus();
        }
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            AdjustHeight();
        }
        private void AdjustHeight()
        {
            // The height follows the text box: a 20-pixel text box gives a 27-pixel control, which
            // leaves room for its 3-pixel top offset and the border.
            Size = new Size(Width, _TextBox.Height + 7);
        }
        #endregion

        #region TextBox handling
        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        [Localizable(true)]
        [DefaultValue("")]
        public override string Text
        {
            // The control keeps no text of its own; Text reads and writes the inner text box.
            get { return _TextBox.Text; }
            set { _TextBox.Text = value; }
        }
        protected internal string UnformattedText
        {
            get { return _TextBox.UnformattedText; }
            set { _TextBox.UnformattedText = value; }
        }
        protected HorizontalAlignment TextAlign
        {
            get { return _TextBox.TextAlign; }
            set { _TextBox.TextAlign = value; }
        }
        public virtual Color TextForeColor
        {
            get { return _TextBox.ForeColor; }
            set { _TextBox.ForeColor=value; }
        }
        public virtual Color TextBackColor
        {
            get { return _TextBox.BackColor; }
            set { _TextBox.BackColor = value; }
        }
        private AdvancedTextBox _TextBox = null;
        #endregion

        #region Control properties
        private bool _ReadOnly = false;
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set { _ReadOnly = value;SetControlsStatus(); }
        }
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            SetControlsStatus();
        }
        private bool _CanEnterData=true;
        protected bool CanEnterData
        {
            get { return _CanEnterData; }
            // Switching CanEnterData off also clears the text before the status is refreshed.
            set { _CanEnterData = value; if (!_CanEnterData) { Text = string.Empty; }; SetControlsStatus(); } 
        }
        /// <summary>
        /// For example, Enabled with ReadOnly true keeps the Window background, makes the text box
        /// read-only and disables the button. Disabling the control, or turning CanEnterData off,
        /// switches the background to ButtonFace.
        /// </summary>
        private void SetControlsStatus()
        {
            if (Enabled)
            {
                if (CanEnterData)
                {
                    BackColor = SystemColors.Window;
                }
                else
                {
                    BackColor = SystemColors.ButtonFace;
                }
            }
            else
            {
                BackColor = SystemColors.ButtonFace;
            }
            // The text box always takes the container's background, so any colour set through
            // TextBackColor is replaced here.
            _TextBox.BackColor = BackColor;
            _TextBox.Enabled = Enabled;
            _TextBox.ReadOnly = _ReadOnly || !CanEnterData;
            // The button works only when the text can be edited, so a read-only control cannot
            // open the lookup.
            _Button.Enabled = Enabled && !_TextBox.ReadOnly;
        }
        #endregion

        #region Button handling
        private AdvancedImageButton _Button = null;
        private bool _ShowButton = true;
        [DefaultValue(true)]
        public bool ShowButton
        {
            get { return _ShowButton; }
            set
            {
                _ShowButton = value;
                _Button.Visible = value;
                if (_ShowButton)
                {
                    _TextBox.Width = Width - _Button.Width - 6;
                }
                else
                {
                    // Without the button the text box fills the width less a 2-pixel margin on
                    // each side.
                    _TextBox.Width = Width - 4;
                }
            }
        }
        private bool _LabelMode = false;
        [DefaultValue(false)]
        public bool LabelMode
        {
            get { return _LabelMode; }
            set
            {
                // Turning label mode off resets ShowButton, ReadOnly and TabStop to their editing
                // defaults, whatever they were before label mode.
                _LabelMode = value;
                if (_LabelMode)
                {
                    ShowButton = false;
                    TextBackColor = BackColor;
                    // The ReadOnly setter calls SetControlsStatus, which sets the text box
                    // background from BackColor again.
                    ReadOnly = true;
                    TabStop = false;
                }
                else
                {
                    ShowButton = true;
                    TextBackColor = SystemColors.Window;
                    ReadOnly = false;
                    TabStop = true;
                }
            }
        }

        protected Image ButtonImage
        {
            get { return _Button.Image; }
            set
            {
                _Button.Image = value;
                if (_Button.Image is System.Drawing.Bitmap)
                {
                    Bitmap Bmp = (Bitmap)_Button.Image;
                    // The bottom-left pixel's colour becomes transparent in the bitmap returned by
                    // the button's Image.
                    Bmp.MakeTransparent(Bmp.GetPixel(0, Bmp.Height - 1));
                }
            }
        }
        protected string ButtonToolTipText
        {
            get { return _Button.ToolTipText; }
            set { _Button.ToolTipText = value; }
        }
        private void InternalButtonClick(object sender, EventArgs e)
        {
            if (ReadOnly) { return; }
            // Focus is moved to the text box before the lookup handlers run.
            _TextBox.Focus();
            OnButtonClick();
        }
        protected virtual void OnButtonClick()
        {
            if (ButtonClick != null)
            {
                // Subscribers receive null as the sender, not this control.
                ButtonClick(null, new System.EventArgs());
            }
        }
        protected event EventHandler ButtonClick;
        #endregion

        #region Text box stuff
        public void SelectAll()
        {
            _TextBox.SelectAll();
        }

        #endregion

        #region Keyboard handling
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            ControlEntered();
        }
        [DefaultValue(null)]
        public IButtonControl ReturnClickButton
        {
            get { return _TextBox.ReturnClickButton; }
            set { _TextBox.ReturnClickButton=value; }
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Enter first lets the subclass act through OnReturnKey, then selects all text. After
            // that the base call raises KeyDown for subscribers.
            if (e.KeyCode == Keys.Enter)
            {
                OnReturnKey();
                SelectAll();
            }
            base.OnKeyDown(e);
        }
        protected virtual void OnReturnKey()
        {
        }
        #endregion

        #region General enter / focus
        internal virtual void ControlEntered()
        {
        }
        #endregion

        #region Focus / Entry stuff
        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);
            // Focus given to the container is passed straight on to the inner text box.
            _TextBox.Focus();
        }
        public Rectangle ControlScreenRectangle
        {
            // Converts Location from the parent's coordinates to screen coordinates, so a control
            // without a parent throws here.
            get { return new Rectangle(Parent.PointToScreen(Location), Size); }
        }

        #endregion

        #region Text Box Events
        [DefaultValue("")]
        [Description("Holds chars that should be stripped out on exit/validation etc")]
        public string StripChars
        {
            get { return _TextBox.StripChars; }
            set { _TextBox.StripChars = value; }
        }
        private void TextBoxFormatText(object sender, FormatTextEventArgs e)
        {
            OnFormatText(e);
        }
        protected virtual void OnFormatText(FormatTextEventArgs e)
        {
            if (FormatText != null)
            {
                // Re-raised with this control as the sender, not the inner text box.
                FormatText(this, e); 
            }
        }
        public delegate void FormatTextEventHandler(object Sender, FormatTextEventArgs e);
        public event FormatTextEventHandler FormatText;
        private void TextBoxKeyDown(object sender, KeyEventArgs e)
        {
            // Text box keys pass through this control's OnKeyDown first, so Enter handling and
            // KeyDown subscribers run there. F4 opens the lookup only if none of them marked the
            // key handled and the control is not read-only.
            OnKeyDown(e);
            if (!e.Handled)
            {
                if (e.KeyCode == Keys.F4 && !ReadOnly)
                {
                    OnButtonClick();
                }
            }
        }
        private void TextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            OnKeyPress(e);
        }
        private void TextBoxTextChanged(object sender, EventArgs e)
        {
            // A fresh EventArgs is passed on in place of the text box's own.
            OnTextChanged(new EventArgs()); ;
        }
        #endregion

        #region Validation properties
        [DefaultValue(false)]
        [Description("Set this to true if data entry is required in this field")]
        public bool Required
        {
            get { return _TextBox.Required; }
            set { _TextBox.Required = value; }
        }

        [DefaultValue("")]
        [Description("Holds characters that will fail validation on this edit box")]
        public string InvalidChars
        {
            get { return _TextBox.InvalidChars; }
            set { _TextBox.InvalidChars = value; }
        }

        [DefaultValue("")]
        [Description("Holds chars to ignore on input")]
        public string IgnoreChars
        {
            get { return _TextBox.IgnoreChars; }
            set { _TextBox.IgnoreChars = value; }
        }

        /// <summary>
        /// Holds the message from the last failing Valid step or ShowError call; Valid resets it at
        /// the start of every call.
        /// </summary>
        private string _ErrorMessage = string.Empty;
        [Browsable(false)]
        public string ErrorMessage
        {
            get { return _ErrorMessage;}
        }
        private string _WarningMessage = string.Empty;
        [Browsable(false)]
        public string WarningMessage
        {
            get { return _WarningMessage; }
        }
        /// <summary>
        /// Validation stops at the first failing stage. A failure in the text box's own rules
        /// returns false without calling ShowError, while the later stages show their errors when
        /// CanShowError is true.
        /// </summary>
        public virtual bool Valid(bool CanShowError)
        {
            _ErrorMessage = string.Empty;
            _WarningMessage = string.Empty;
            // The text is reformatted in place before checking, so validation sees the formatted
            // value.
            _TextBox.FormatTheTextInPlace();
            if (!_TextBox.Valid())
            {
                _ErrorMessage = _TextBox.ErrorMessage;
                _WarningMessage = _TextBox.WarningMessage;
                return false;
            }
            TORTALIX.General.ValidationEventArgs e = new TORTALIX.General.ValidationEventArgs();
            OnTextValidation(e);
            _ErrorMessage = e.ErrorMessage;
            _WarningMessage = e.WarningMessage;
            // Errors from the subclass check are shown only when CanShowError is true.
            if (CanShowError && _ErrorMessage.Length > 0) { ShowError(_ErrorMessage); }
            if (!e.IsValid) { return false;}

            //if we are bound to someting then see if we are OK with that
            if (HasExtraBindingInfo)
            {
                // Pushes the current text into the data source so that the source judges the value
                // actually typed, at the current row position.
                _MainBinding.WriteValue();
                // The out parameters replace both messages, discarding any warning from
                // OnTextValidation.
                if (!ExtraBindingInfo.FieldValid(_MainBinding.BindingManagerBase.Position, _MainBinding.BindingMemberInfo.BindingField, out _ErrorMessage, out _WarningMessage))
                {
                    if (CanShowError && _ErrorMessage.Length > 0) { ShowError(_ErrorMessage); }
                    return false;
                }
            }

            //Now we perform user defined validation
            e = new TORTALIX.General.ValidationEventArgs();
            OnValidation(e);
            // The event's error replaces earlier ones, while warnings accumulate with a carriage
            // return between them, e.g. "A" then "B" gives "A\rB".
            _ErrorMessage = e.ErrorMessage;
            if (_WarningMessage != string.Empty) { _WarningMessage += "\r"; }
            _WarningMessage += e.WarningMessage;
            if (CanShowError && _ErrorMessage.Length > 0) { ShowError(_ErrorMessage);} 
            return e.IsValid;
        }
        public virtual bool Valid()
        {
            // The parameterless form always shows errors.
            return Valid(true);
        }
        protected virtual void OnTextValidation(TORTALIX.General.ValidationEventArgs e)
        {
        }
        protected virtual void OnValidation(TORTALIX.General.ValidationEventArgs e)
        {
            if (Validation!=null)
            {
                Validation(this, e); 
            }
        }
        [Description("Performs validation of the control using the preferred method")]
        public event TORTALIX.General.ValidationEventHandler Validation;
        public virtual void ShowError(string ErrorMessage)
        {
            _ErrorMessage = ErrorMessage;
            // If Focus returns false and the top-level control is an AdvancedForm, that form is
            // asked to focus this control.
            if (!Focus())
            {
                if (TopLevelControl is AdvancedForm)
                {
                    ((AdvancedForm)TopLevelControl).FocusControl(this);
                }
            }
            _TextBox.SelectAll();
            // Runs the same entry hook as OnEnter before the error is shown, with the text already
            // selected.
            ControlEntered();
            Prompt.Error(_ErrorMessage);
        }
        #endregion

        #region Data Binding

        private Binding _MainBinding = null;
        protected Binding MainBinding
        {
            get { return _MainBinding; }
        }
        protected virtual string MainBindingPropertyName()
        {
            return "Text";
        }
        /// <summary>
        /// Matches binding property names without regard to case against MainBindingPropertyName,
        /// which is "Text" by default. The first match becomes the main binding and BindingComplete
        /// is called at once so state is applied without waiting for data. If nothing matches, the
        /// main binding is cleared.
        /// </summary>
        private void DataBindingsCollectionChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e)
        {
            if (DesignMode) { return; }
            foreach(Binding B in this.DataBindings)
            {
                if (B.PropertyName.ToLower() == MainBindingPropertyName().ToLower())
                {
                    _MainBinding = B;
                    _MainBinding.BindingComplete += new System.Windows.Forms.BindingCompleteEventHandler(BindingComplete);
                    BindingComplete(null, new System.Windows.Forms.BindingCompleteEventArgs(B, System.Windows.Forms.BindingCompleteState.Success, System.Windows.Forms.BindingCompleteContext.ControlUpdate));
                    return;
                }
            }
            //Only get here if no binding found
            _MainBinding = null;
        }
        protected virtual void BindingComplete(object sender, System.Windows.Forms.BindingCompleteEventArgs e)
        {
            //Enable or disable based on whether we have data in the list
            Enabled = true;
            // An empty collection as data source disables the control; for example, a bound list
            // with Count 0 leaves Enabled false and skips the remaining steps.
            if (MainBinding.DataSource is System.Collections.ICollection)
            {
                if (((System.Collections.ICollection)MainBinding.DataSource).Count==0)
                {
                    Enabled = false;
                }
            }
            // Each Enabled change also runs SetControlsStatus through OnEnabledChanged.
            if (!Enabled) { return; }
            if (!HasExtraBindingInfo) { return; }
            // With binding metadata, the control stays enabled only when the source reports Live.
            Enabled = ExtraBindingInfo.Live;
            if (!Enabled) { return; }

            //Read only?
            ReadOnly = ExtraBindingInfo.FieldReadOnly(_MainBinding.BindingManagerBase.Position, _MainBinding.BindingMemberInfo.BindingField); ;

            //Max length
            int Max = ExtraBindingInfo.FieldMaxLength(_MainBinding.BindingMemberInfo.BindingField);
            // A maximum of zero or less leaves the text box's current MaxLength in place.
            if (Max>0) { _TextBox.MaxLength = Max;}
        }

        protected bool HasExtraBindingInfo
        {
            // The null test on _MainBinding comes first, which matters because ExtraBindingInfo
            // dereferences it.
            get { return _MainBinding != null && ExtraBindingInfo != null; }
        }
        protected TORTALIX.General.IExtraBindingInfo ExtraBindingInfo
        {
            get
            {
                // Returns the data source only when it implements IExtraBindingInfo, otherwise
                // null.
                if (_MainBinding.DataSource is TORTALIX.General.IExtraBindingInfo)
                {
                    return (TORTALIX.General.IExtraBindingInfo)_MainBinding.DataSource;
                }
                return null;
            }
        }

        #endregion
    }
}
