/*
 * Supplies a check box that can be made read-only, tracks a data binding on its Checked property
 * and validates itself, plus the designer smart-tag panel for it. The designer builds one action
 * list whose setters write through property descriptors. Its Text setter also renames the control
 * with a "chk" prefix while automatic naming is on. At run time, each change to DataBindings looks
 * for the binding on Checked. BindingComplete then enables or disables the box and sets a
 * data-driven read-only flag when the source implements IExtraBindingInfo. Valid() writes the
 * value back, has the source check the field, then raises Validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using TORTALIX.General;

///TORTALIX.WinControls.AdvancedCheckBox
namespace TORTALIX.WinControls
{
    public class AdvancedCheckBoxDesigner : ControlDesigner
    {
        private DesignerActionListCollection _ActionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (_ActionLists == null)
                {
                    _ActionLists = new DesignerActionListCollection();
                    _ActionLists.Add(new AdvancedCheckBoxActionList((AdvancedCheckBox)Control));
                }
                return _ActionLists;
            }
        }
    }

    public class AdvancedCheckBoxActionList : DesignerActionList
    {
        AdvancedCheckBox _LinkedControl;
        /// <summary>
        /// True until Name is set through this list or AutoChangeName is switched off.
        /// </summary>
        private bool _AutoChangeName = true;

        public AdvancedCheckBoxActionList(AdvancedCheckBox Ctrl)
            : base(Ctrl)
        {
            _LinkedControl = Ctrl;
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection Items = new DesignerActionItemCollection();
            Items.Add(new DesignerActionPropertyItem("Text", "Text"));
            Items.Add(new DesignerActionPropertyItem("AutoChangeName", "Auto change name"));
            Items.Add(new DesignerActionPropertyItem("AutoSize", "AutoSize"));
            Items.Add(new DesignerActionPropertyItem("Checked", "Checked"));
            Items.Add(new DesignerActionPropertyItem("Name", "Name"));
            return Items;
        }

        private PropertyDescriptor GetPropertyByName(String PropName)
        {
            PropertyDescriptor Result = TypeDescriptor.GetProperties(_LinkedControl)[PropName];
            if (Result == null)
            {
                throw new ArgumentException("Matching property not found.", PropName);
            }
            return Result;
        }

        public String Text
        {
            get { return _LinkedControl.Text; }
            set
            {
                GetPropertyByName("Text").SetValue(_LinkedControl, (value));
                if (_AutoChangeName)
                    GetPropertyByName("Name").SetValue(_LinkedControl, "chk" + StrTools.TextToIdentifierName(value,"",false));
            }
        }

        public string Name
        {
            get
            {
                return _LinkedControl.Name;
            }
            set
            {
                GetPropertyByName("Name").SetValue(_LinkedControl, value);
                // An explicitly chosen name stops later Text edits from overwriting it.
                _AutoChangeName = false;
            }
        }

        public bool AutoChangeName
        {
            get
            {
                return _AutoChangeName;
            }
            set
            {
                _AutoChangeName = value;
            }
        }

        public bool AutoSize
        {
            get { return _LinkedControl.AutoSize; }
            set
            { GetPropertyByName("AutoSize").SetValue(_LinkedControl, value); }
        }

        public bool Checked
        {
            get { return _LinkedControl.Checked; }
            set
            { GetPropertyByName("Checked").SetValue(_LinkedControl, value); }
        }

    }

    [Designer(typeof(AdvancedCheckBoxDesigner))]
    [ToolboxBitmap(typeof(System.Windows.Forms.CheckBox))]
    public class AdvancedCheckBox : System.Windows.Forms.CheckBox, IValidateable
    {
        private bool _ReadOnly;
        private Binding _MainBinding;
        /// <summary>
        /// Set from the data source in BindingComplete; ReadOnly reports true if either this flag
        /// or the designer-set _ReadOnly is true.
        /// </summary>
        private bool _DataReadOnly;
        private String _ErrorMessage = String.Empty;
        private String _WarningMessage = String.Empty;

        public AdvancedCheckBox()
        {
            // Subscribed in the constructor so every later change to DataBindings re-detects the
            // Checked binding.
            DataBindings.CollectionChanged += new CollectionChangeEventHandler(this.DataBindingsCollectionChanged);            
        }

        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool ReadOnly
        {
            get { return _ReadOnly || _DataReadOnly; }
            set { _ReadOnly = value; }
        }

        protected override void OnClick(EventArgs e)
        {
            // Skipping base.OnClick while read-only stops the box from toggling when it is
            // clicked.
            if(!ReadOnly)
                base.OnClick(e);
        }

        public bool EnabledChecked
        {
            get
            {
                // True only when the box is both checked and enabled, so a box disabled because
                // its data source is empty counts as unchecked.
                return Checked && Enabled;
            }
        }


        #region Validation

        [Browsable(false)]
        public String ErrorMessage
        {
            get
            {
                return _ErrorMessage;
            }
        }

        [Browsable(false)]
        public String WarningMessage
        {
            get
            {
                return _WarningMessage;
            }
        }
        /// <summary>
        /// Messages are cleared first so results from an earlier call never carry over. With
        /// binding info, WriteValue pushes the current Checked value into the source before
        /// FieldValid checks the field at the current row, and a failed check returns false at once
        /// without raising Validation. Otherwise the Validation event decides: its error replaces
        /// any field error, and warnings are joined with a carriage return, so a field warning "A"
        /// and an event warning "B" give "A\rB".
        /// </summary>
        public virtual bool Valid()
        {
            // Just a basic check "as supplied by developer" that then allows you to (optionally) quick check table constraints:
            _ErrorMessage = String.Empty;
            _WarningMessage = string.Empty;
            if (HasExtraBindingInfo)
            {
                MainBinding.WriteValue();
                if (!ExtraBindingInfo.FieldValid(MainBinding.BindingManagerBase.Position, MainBinding.BindingMemberInfo.BindingField, out _ErrorMessage, out _WarningMessage))
                {
                    if ((_ErrorMessage.Length) > 0) ShowError(_ErrorMessage);
                    return false;
                }
            }
            ValidationEventArgs v = new ValidationEventArgs();
            OnValidation(v);
            _ErrorMessage = v.ErrorMessage;
            if (_WarningMessage != String.Empty)
            {
                _WarningMessage = _WarningMessage + "\r" + v.WarningMessage;
            }
            else
            {
                _WarningMessage = v.WarningMessage;
            }
            if ((_ErrorMessage.Length) > 0) ShowError(_ErrorMessage);
           
            
            return v.IsValid;   
        }

        protected virtual void OnValidation(ValidationEventArgs e)
        {
            if (Validation != null)
            {
                Validation(this, e);
            }
        }

        [Description("Performs validation of the control using the preferred method")]
        public event ValidationEventHandler Validation;

        /// <summary>
        /// Stores the message so ErrorMessage matches what was shown; Prompt.Error runs whether or
        /// not focusing succeeded.
        /// </summary>
        public virtual void ShowError(String ErrorMessage)
        {
            _ErrorMessage = ErrorMessage;
            // Move the focus  to this control
            if (!Focus())
            {
                if (this.TopLevelControl is AdvancedForm)
                    ((AdvancedForm)this.TopLevelControl).FocusControl(this);
                // If couldn't focus then get parent form to do it
            }
            Prompt.Error(_ErrorMessage);
        }
        #endregion

        protected Binding MainBinding
        {
            get { return _MainBinding; }
        }

        // Other data binding collection changes will cause issues, so we only detect whether there is none, or if Checked is bound.
        private void DataBindingsCollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            // At design time no binding is tracked, so no BindingComplete handler runs in the
            // designer.
            if (DesignMode) return;
            foreach (Binding b in DataBindings)
            {                
                // The comparison is done in lower case, so a binding to "Checked" in any casing is
                // picked, and the first match wins.
                if (b.PropertyName.ToLower() == "checked")
                {
                    _MainBinding = b;
                    // The handler is also called once by hand with a Success state, so Enabled and
                    // the read-only flag are set right away rather than at the binding's next
                    // update.
                    _MainBinding.BindingComplete += new BindingCompleteEventHandler(BindingComplete);

                    // Also force call 
                    BindingComplete(null, new BindingCompleteEventArgs(b, BindingCompleteState.Success, BindingCompleteContext.ControlUpdate));

                    return;
                }
            }
            // Reached only when no binding targets Checked, so MainBinding becomes null and the
            // data-source checks in Valid and BindingComplete are skipped.
            _MainBinding = null;
        }

       /// <summary>
       /// Order matters here. Enabled is reset to true, then an empty ICollection data source
       /// disables it, then IExtraBindingInfo.Live can disable it. Only while the box is still
       /// enabled is _DataReadOnly refreshed for the current row. For example, a list source with
       /// Count 0 leaves the box disabled and returns before Live is read.
       /// </summary>
       public void BindingComplete(object sender, BindingCompleteEventArgs e)
        {
        // update null data bound controls
            Enabled = true;
            if (MainBinding.DataSource is System.Collections.ICollection) if (((System.Collections.ICollection)MainBinding.DataSource).Count == 0) { Enabled = false; }

            if (!Enabled) return; // no data bound

            if (!HasExtraBindingInfo) return;
            Enabled = ExtraBindingInfo.Live;

            if (!Enabled) return; // Allow override of Live flag

            _DataReadOnly = ExtraBindingInfo.FieldReadOnly(_MainBinding.BindingManagerBase.Position, _MainBinding.BindingMemberInfo.BindingField);
        }

        /// <summary>
        /// False when nothing is bound to Checked or the bound source does not implement
        /// IExtraBindingInfo. It is tested before ExtraBindingInfo, which reads _MainBinding
        /// without a null check.
        /// </summary>
        private bool HasExtraBindingInfo { get { return _MainBinding != null && ExtraBindingInfo != null;} }

        private IExtraBindingInfo ExtraBindingInfo
        {
            get
            {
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
    }
}
