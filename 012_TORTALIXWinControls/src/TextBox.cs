using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using TORTALIX.General;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace TORTALIX.WinControls
{
    // This designer is necessary to make the custom smart tag appear.
    public class AdvancedTextBoxDesigner : ControlDesigner
    {
        // Caches an instance of DesignerActionListCollection.
        private DesignerActionListCollection _ActionLists;

        public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
        {
            base.InitializeNewComponent(defaultValues);
            // A new control would otherwise start with its generated name as its text.
            this.Control.Text = string.Empty;
        }

        // Overrides the ActionLists property of the base designer
        // to add support for a custom ActionList.
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // The list is built once and cached, and the same instance is returned on every
                // later call.
                if (null == _ActionLists)
                {
                    // lazy initialization necessary
                    // as the base designer can only
                    // refer to the wrapped control here.
                    _ActionLists = new DesignerActionListCollection();

                    // Add the ActionList and let the base designer
                    // collection those lists for us.

                    // Don't forget to cast the control here as well,
                    // or else you will encounter infinite recursion
                    _ActionLists.Add(new AdvancedTextBoxActionList((AdvancedTextBox)this.Control));
                }

                return _ActionLists;
            }
        }
    }

    public class AdvancedTextBoxActionList : DesignerActionList
    {
        private AdvancedTextBox _LinkedControl;

        public AdvancedTextBoxActionList(AdvancedTextBox Ctrl)
            : base(Ctrl)
        {
            _LinkedControl = Ctrl;
        }

        /// <summary>
        /// Declares what is in the custom smart tag. See how the items in
        /// smart tag are created and added.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            // Each name here must match a public property on this action list. The designer binds
            // the smart tag items to those properties by name.
            DesignerActionItemCollection SmartTagItems = new DesignerActionItemCollection();

            // Add a property item for Name
            SmartTagItems.Add(new DesignerActionPropertyItem("Name", "Name"));

            // Add a property (and boolean) to let the user choose Multiline
            SmartTagItems.Add(new DesignerActionPropertyItem("Multiline", "Multiline"));

            // Add a property (and boolean) to let the user choose Required
            SmartTagItems.Add(new DesignerActionPropertyItem("Required", "Required"));

            return SmartTagItems;
        }

        /// <summary>
        /// Gets the property by it's name
        /// </summary>
        private PropertyDescriptor GetPropertyByName(String PropName)
        {
            // Going through the PropertyDescriptor, rather than assigning directly, lets the
            // designer see the change, so it can be undone and is serialized.
            PropertyDescriptor PropDesc = TypeDescriptor.GetProperties(_LinkedControl)[PropName];
            if (PropDesc == null)
                throw new ArgumentException("Matching property not found.", PropName);
            else
                return PropDesc;
        }

        #region Properties

        public String Name
        {
            get { return _LinkedControl.Name; }
            set { GetPropertyByName("Name").SetValue(_LinkedControl, value); }
        }

        public bool Multiline
        {
            get { return _LinkedControl.Multiline; }
            set { GetPropertyByName("Multiline").SetValue(_LinkedControl, value); }
        }

        public bool Required
        {
            get { return _LinkedControl.Required; }
            set { GetPropertyByName("Required").SetValue(_LinkedControl, value); }
        }
        #endregion
    }


    /// <summary>
    /// Works in just the same way as the normal TextBox, but holds text properly 
    /// which updating data in strange situations.  For example changing the 
    /// selected record in a multi-select grid, or deleting a record from the bound 
    /// data source (which will put the grid on a new record).
    /// Also holds extended features such as formatting (useFormat), validation 
    /// (through Valid())...et al.
    /// </summary>
    [Designer(typeof(AdvancedTextBoxDesigner))]
    [System.Drawing.ToolboxBitmap(typeof(TextBox))]
    public class AdvancedTextBox : TextBox, IValidateable
    {
        public delegate void FormatTextEventHandler(object Sender, FormatTextEventArgs e);

        private string _StripChars = string.Empty;
        private string _InvalidChars = string.Empty;
        private string _IgnoreChars = string.Empty;
        private string _ErrorMessage = string.Empty;
        private string _WarningMessage = string.Empty;
        private bool _TrimText = true;
        private Color _BackColor;
        private IButtonControl _ReturnClickButton;
        private bool _DoNotFormat = false;
        private bool _Required = false;
        private System.Windows.Forms.Binding _MainBinding = null;

        public AdvancedTextBox()
            : base()
        {
            this.DataBindings.CollectionChanged += DataBindingsCollectionChanged;
        }

        #region NotSelectableTextboxControl

        /// <summary>
        /// TextBox greys the background when it becomes read-only. The colour is captured while the
        /// box is still editable and reapplied afterwards, so a read-only box keeps its look.
        /// </summary>
        public new bool ReadOnly
        {
            get { return base.ReadOnly; }
            set
            {
                if (!base.ReadOnly)
                {
                    _BackColor = this.BackColor;
                }

                base.ReadOnly = value;
                
                if (base.ReadOnly)
                {
                    this.BackColor = _BackColor;
                }
            }
        }

        /// <summary>
        /// What to do when the control is entered...
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            ControlEntered();
        }

        /// <summary>
        /// Y'know what to do
        /// </summary>
        internal virtual void ControlEntered()
        {

        }

        [DefaultValue(null)]
        public IButtonControl ReturnClickButton
        {
            get { return _ReturnClickButton; }
            set { _ReturnClickButton = value; }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // KeyDown subscribers see every key before the special handling below runs.
            base.OnKeyDown(e);


            // allow return to click the parent form button
            if (e.KeyCode == Keys.Return)
            {
                if (ReturnClickButton != null)
                {
                    ReturnClickButton.PerformClick();
                }

                // Return is not marked handled here; OnKeyPress swallows the '\r' when
                // AcceptsReturn is false.
                return;
            }


            // ctrl + a select all functionality
            if (e.KeyCode == Keys.A && e.Control)
            {
                this.SelectAll();
                e.Handled = true;
                // SuppressKeyPress stops the key from also reaching KeyPress as a control
                // character.
                e.SuppressKeyPress = true;
                return;
            }


            // ignore ctrl + s
            if (e.KeyCode == Keys.S && e.Control)
            {
                // Ctrl+S is swallowed so it is not typed into the box as a control character.
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }
        }
        #endregion

        /// <summary>
        /// Added for MultiLineAutoComplete editbox
        /// </summary>
        public void InsertTextAtCursor(string NewText)
        {
            // old cursor position
            int Pos = this.SelectionStart;

            // insert text
            this.Text = base.Text.Insert(Pos, NewText);

            // set cursor back to start + length of inserted text
            this.SelectionStart = Pos + NewText.Length;
        }

        #region FormatText

        /// <summary>
        /// Return the text in a formatted state
        /// </summary>
        public override string Text
        {
            get
            {
                // Both reading and writing Text go through formatting unless _DoNotFormat is set,
                // so Text always returns the trimmed, stripped and event-processed value.
                if (_DoNotFormat)
                {
                    return base.Text;
                }
                else
                {
                    return FormatTheText(base.Text);
                }
            }
            set
            {
                // deal with null sent in (i.e replacing textall with null)
                if (value == null)
                {
                    value = string.Empty;
                }

                // format the text...
                if (_DoNotFormat)
                {
                    base.Text = value;
                }
                else
                {
                    base.Text = FormatTheText(value);
                }
            }
        }

        // if we have formatting enabled then use FormattedText 
        // to return unformatted value
        internal string UnformattedText
        {
            // _DoNotFormat is reset in finally so that a throwing TextChanged or FormatText
            // handler cannot leave formatting switched off.
            get
            {
                // turn formatting off
                _DoNotFormat = true;

                // get the original value
                try
                {
                    return Text;
                }
                finally
                {
                    // turn formatting back on
                    _DoNotFormat = false;
                }
            }
            set
            {
                // turn formatting off
                _DoNotFormat = true;

                // set the original value
                try
                {
                    Text = value;
                }
                finally
                {
                    // turn formatting back on
                    _DoNotFormat = false;
                }
            }
        }

        [DefaultValue(true)]
        [Description("Automatically trim the text")]
        public bool TrimText
        {
            get { return _TrimText; }
            set { _TrimText = value; }
        }

        [DefaultValue("")]
        [Description("Holds chars that should be stripped out on exit/validation etc")]
        public string StripChars
        {
            get { return _StripChars; }
            set { _StripChars = value; }
        }

        /// <summary>
        /// If we are formatting input text then we need to replace the text in the box 
        /// with the formatted version once the control loses focus...
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            // Formatting runs before base.OnLeave so that Leave handlers already see the cleaned
            // text.
            FormatTheTextInPlace();
            base.OnLeave(e);
        }


        public void FormatTheTextInPlace()
        {
            // reformat the attached text
            string NewText = FormatTheText(UnformattedText);

            // make sure it compares evenly...
            if (NewText != this.UnformattedText)
            {
                this.UnformattedText = NewText;
            }
        }

        /// <summary>
        /// Run the inputted text through all the required formats, and return it
        /// </summary>
        protected string FormatTheText(string TextToFormat)
        {
            // strip empty spaces - ward off any problems...
            if (_TrimText)
            {
                // Trimming happens before stripping, so stripping can bring spaces back to the
                // ends. For example, with StripChars "-", the text "- 12" becomes " 12".
                TextToFormat = TextToFormat.Trim();
            }

            // remove stripchars and ignorechars
            string InvalidChars = _StripChars + _IgnoreChars;

            // Each character is removed individually, in any position. For example, StripChars "-"
            // and IgnoreChars "/" turn "12-34/5" into "12345".
            for (int i = 0; i < InvalidChars.Length; i++)
            {
                char InvalidChar = InvalidChars[i];
                TextToFormat = TextToFormat.Replace(InvalidChar.ToString(), string.Empty);
            }

            FormatTextEventArgs evnt = new FormatTextEventArgs(TextToFormat);

            OnFormatText(evnt);
            // A FormatText handler has the last word on the text and may replace it completely.
            return evnt.Text;
        }

        protected virtual void OnFormatText(FormatTextEventArgs e)
        {
            if (FormatText != null)
            {
                FormatText(this, e);
            }
        }
        #endregion


        public event FormatTextEventHandler FormatText;

        #region Validation
        [DefaultValue(false)]
        [Description("Set this to true if data entry is required in this field")]
        public bool Required
        {
            get { return _Required; }
            set { _Required = value; }
        }

        [DefaultValue("")]
        [Description("Holds characters that will fail validation on this edit box")]
        public string InvalidChars
        {
            get { return _InvalidChars; }
            set { _InvalidChars = value; }
        }

        [DefaultValue("")]
        [Description("Holds chars to ignore on input")]
        public string IgnoreChars
        {
            get { return _IgnoreChars; }
            set { _IgnoreChars = value; }
        }

        /// <summary>
        /// ignore - yes, people that know what im talking about can use this...
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Ignored characters are blocked while typing. They are also removed in FormatTheText,
            // which catches text that arrives by paste or assignment.
            if (_IgnoreChars.IndexOf(e.KeyChar) > -1)
            {
                e.Handled = true;
                return;
            }

            // if return is fired off, and we don't use it then ignore it...
            if (!this.AcceptsReturn && e.KeyChar == '\r')
            {
                // Handled stops the beep a single-line box gives on Enter. base.OnKeyPress still
                // runs, so subscribers see the key with Handled already true.
                e.Handled = true;
            }

            base.OnKeyPress(e);
        }


        [Browsable(false)]
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
        }

        [Browsable(false)]
        public string WarningMessage
        {
            get { return _WarningMessage; }
        }


        /// <summary>
        /// Check the validity of the value...
        /// </summary>
        public virtual bool Valid()
        {
            _ErrorMessage = string.Empty;
            _WarningMessage = string.Empty;

            // format the text before doing anything...
            FormatTheTextInPlace();

            // do we require entry in this field...
            if (_Required && this.Text == string.Empty)
            {
                ShowError("This field must be filled in");
                return false;
            }

            // do we have restricted input characters...
            if (this.Text.IndexOfAny(_InvalidChars.ToCharArray()) > -1)
            {
                ShowError("You cannot enter the characters \"" + _InvalidChars + "\"");
                return false;
            }

            // do we validation of the extra info is available
            if (HasExtraBindingInfo)
            {
                // The value is written to the data source before the field check, so the source
                // holds the edit even when the check fails.
                _MainBinding.WriteValue();
                if (!ExtraBindingInfo.FieldValid(_MainBinding.BindingManagerBase.Position, _MainBinding.BindingMemberInfo.BindingField, out _ErrorMessage, out _WarningMessage))
                {
                    if (_ErrorMessage.Length > 0)
                    {
                        ShowError(_ErrorMessage);
                    }
                    return false;
                }
            }

            ValidationEventArgs args = new ValidationEventArgs();
            OnValidation(args);
            _ErrorMessage = args.ErrorMessage;

            // add to already validated warnings...
            if (_WarningMessage != string.Empty)
            {
                // Warnings from the data source come first, joined to the event's warnings with
                // "\r".
                _WarningMessage = _WarningMessage + "\r" + args.WarningMessage;
            }
            else
            {
                _WarningMessage = args.WarningMessage;
            }

            // show error if one's been set
            if (_ErrorMessage.Length > 0)
            {
                ShowError(_ErrorMessage);
            }

            return args.IsValid;
        }

        protected virtual void OnValidation(ValidationEventArgs e)
        {
            if (Validation != null)
            {
                Validation(this, e);
            }
        }

        /// <summary>
        /// bespoke validation handler
        /// </summary>
        [Description("Performs validation of the control using the preferred method")]
        public event ValidationEventHandler Validation;


        public virtual void ShowError(string ErrorMessage)
        {
            _ErrorMessage = ErrorMessage;

            // if cant' set focus on me then bring it to view (if on a form)
            if (!this.Focus())
            {
                if (this.TopLevelControl is AdvancedForm)
                {
                    ((AdvancedForm)this.TopLevelControl).FocusControl(this);
                }
            }

            // select this text for easy editing...
            this.SelectAll();
            // The error is reported through Prompt.Error only after focus and selection are set,
            // so the user lands straight on the field to correct.
            ControlEntered();
            Prompt.Error(_ErrorMessage);
        }
        #endregion

        #region Binding stuff
        /// <summary>
        /// the main binding for this control...
        /// </summary>
        protected System.Windows.Forms.Binding MainBinding
        {
            get { return this._MainBinding; }
        }

        /// <summary>
        /// Returns the property name to databind the main binding to...
        /// </summary>
        protected virtual string MainBindingPropertyName()
        {
            // default to text
            return "Text";
        }

        /// <summary>
        /// Called when the list of available data bindings changes. 
        /// We check to see if the passed item's PropertyName==MainBindingPropertyName(), 
        /// and if it is then map it as the text box's main bound value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataBindingsCollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            // At design time bindings are only being edited, so no data-driven state is applied.
            if (this.DesignMode)
            {
                return;
            }

            foreach (Binding bind in this.DataBindings)
            {
                // Property names are compared case-insensitively, and only the first matching
                // binding becomes the main binding. If none matches, the main binding is cleared.
                if (bind.PropertyName.ToLower() == this.MainBindingPropertyName().ToLower())
                {
                    this._MainBinding = bind;
                    _MainBinding.BindingComplete += BindingComplete;
                    // BindingComplete is called straight away with a synthetic success, so the
                    // enabled, read-only and length state applies without waiting for the first
                    // data push. Handlers must not rely on sender, which is null here.
                    this.BindingComplete(null, new BindingCompleteEventArgs(bind, BindingCompleteState.Success, BindingCompleteContext.ControlUpdate));
                    return;
                }
            }

            this._MainBinding = null;
        }


        protected virtual void BindingComplete(object sender, BindingCompleteEventArgs e)
        {
            // The checks run in order, and each early return leaves the later settings (ReadOnly,
            // MaxLength, CharacterCasing) as they were.
            this.Enabled = true;

            // if we have a data source that can have no rows then if there are no
            // rows then disable...
            if (MainBinding.DataSource is ICollection)
            {
                if (((ICollection)MainBinding.DataSource).Count == 0)
                {
                    this.Enabled = false;
                }
            }

            if (!this.Enabled)
            {
                return;
            }

            // next step, check that we actually have extra info we can use to enable/disable 
            // readonly etc...
            if (!HasExtraBindingInfo)
            {
                return;
            }

            // if we aren't live then disable...
            this.Enabled = ExtraBindingInfo.Live;
            if (!this.Enabled)
            {
                return;
            }

            // should this field be readonly?
            this.ReadOnly = ExtraBindingInfo.FieldReadOnly(_MainBinding.BindingManagerBase.Position, _MainBinding.BindingMemberInfo.BindingField);

            // set the maximum text length
            int TextMaxLength = ExtraBindingInfo.FieldMaxLength(_MainBinding.BindingMemberInfo.BindingField);
            // A length of zero or less from the source keeps the current MaxLength.
            if (TextMaxLength > 0)
            {
                this.MaxLength = TextMaxLength;
            }

            this.CharacterCasing = ExtraBindingInfo.FieldCharacterCase(_MainBinding.BindingMemberInfo.BindingField);
        }

        protected bool HasExtraBindingInfo
        {
            get
            {
                // if we don't have main binding then return false
                return this._MainBinding != null && ExtraBindingInfo != null;
            }
        }

        protected IExtraBindingInfo ExtraBindingInfo
        {
            get
            {
                // make sure the DataSource implements IExtraBindingInfo
                if (_MainBinding.DataSource is IExtraBindingInfo)
                {
                    return (IExtraBindingInfo)_MainBinding.DataSource;
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion
    }


    #region Subclasses
    public class FormatTextEventArgs : EventArgs
    {
        private string _Text;

        public FormatTextEventArgs(string Text)
        {
            _Text = Text;
        }

        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }
    }
    #endregion
}
