/*
 * Supplies a button control and the Windows Forms designer smart-tag panel that edits it.
 * AdvancedButtonDesigner builds one action list bound to the button and reuses it. That list's
 * setters write through the button's property descriptors, or through the parent form, so the
 * designer records each change. At run time the button drops clicks while the application reports
 * itself busy and can be made non-selectable. It also forwards its tooltip text to an AdvancedForm
 * and implements IAdvancedButtonCommon by forwarding to its own Visible, Enabled and Click
 * members.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using TORTALIX.General;

///TORTALIX.WinControls.AdvancedButton
namespace TORTALIX.WinControls
{
    public class AdvancedButtonDesigner : ControlDesigner
    {
        /// <summary>
        /// Created on the first read of ActionLists and reused afterwards, so every read returns
        /// the same collection.
        /// </summary>
        private DesignerActionListCollection _ActionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (_ActionLists == null)
                {
                    _ActionLists = new DesignerActionListCollection();
                    // Control is the designed component; the cast throws InvalidCastException if
                    // this designer is attached to anything other than an AdvancedButton.
                    _ActionLists.Add(new AdvancedButtonActionList((AdvancedButton)Control));
                }
                return _ActionLists;
            }
        }
    }


    public class AdvancedButtonActionList : DesignerActionList
    {
        AdvancedButton _LinkedControl;
        /// <summary>
        /// Starts true, so editing Text renames the button until Name is set directly, Name is read
        /// while it already starts with "but", or this flag is switched off.
        /// </summary>
        private bool _AutoChangeName = true;

        public AdvancedButtonActionList(AdvancedButton Ctrl)
            : base(Ctrl)
        {
            _LinkedControl = Ctrl;
        }

        /// <summary>
        /// Each name must match a public property of this action list, and items appear in the
        /// panel in the order they are added here.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection Items = new DesignerActionItemCollection();
            Items.Add(new DesignerActionPropertyItem("Text", "Text"));
            Items.Add(new DesignerActionPropertyItem("AutoChangeName", "Auto change name"));
            Items.Add(new DesignerActionPropertyItem("DialogResult", "DialogResult"));
            Items.Add(new DesignerActionPropertyItem("FormAcceptButton", "Is form accept button"));
            Items.Add(new DesignerActionPropertyItem("FormCancelButton", "Is form cancel button"));
            Items.Add(new DesignerActionPropertyItem("Name", "Name"));
            return Items;
        }

        /// <summary>
        /// Properties are set through the control's descriptors rather than directly, because
        /// designer descriptors report the change so undo and code serialization see it. Throws
        /// ArgumentException, with PropName as the parameter name, if the control has no such
        /// property.
        /// </summary>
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
                    GetPropertyByName("Name").SetValue(_LinkedControl, "but" + StrTools.TextToIdentifierName(value,"",false));

            }
        }

        public DialogResult DialogResult
        {
            get { return _LinkedControl.DialogResult; }
            set
            { GetPropertyByName("DialogResult").SetValue(_LinkedControl, value); }
        }

        public bool FormAcceptButton
        {
            get { return _LinkedControl.FindForm().AcceptButton == (IButtonControl)_LinkedControl; }
            // The form's AcceptButton is assigned directly, not through a descriptor, so
            // OnComponentChanged is raised on the form by hand to let the designer mark it
            // changed. Passing false sets AcceptButton to null.
            set { if (value) _LinkedControl.FindForm().AcceptButton = (IButtonControl)_LinkedControl; else _LinkedControl.FindForm().AcceptButton = null; ((IComponentChangeService)this.GetService(typeof(IComponentChangeService))).OnComponentChanged(_LinkedControl.FindForm(), null, null, null); }
        }

        public bool FormCancelButton
        {
            get { return _LinkedControl.FindForm().CancelButton == (IButtonControl)_LinkedControl; }
            // Same pattern as FormAcceptButton, applied to the form's CancelButton.
            set { if (value) _LinkedControl.FindForm().CancelButton = (IButtonControl)_LinkedControl; else _LinkedControl.FindForm().CancelButton = null; ((IComponentChangeService)this.GetService(typeof(IComponentChangeService))).OnComponentChanged(_LinkedControl.FindForm(), null, null, null); }
        }

        public string Name
        {
            get
            {
                // Merely reading Name switches automatic renaming off once the name begins with
                // "but", which is the case after the first automatic rename.
                if (_LinkedControl.Name.StartsWith("but"))
                {
                    _AutoChangeName = false;
                }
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

    }

    [global::System.ComponentModel.Designer(typeof(AdvancedButtonDesigner))]
    [ToolboxBitmap(typeof(System.Windows.Forms.Button))]
    public class AdvancedButton : System.Windows.Forms.Button, IAdvancedToolTip, IAdvancedButtonCommon
    {
        private bool _IgnoreClickWhenBusy = true;
        /// <summary>
        /// Param specifies whether to ignore click event when Busy (True by default).
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute(true)]
        public bool IgnoreClickWhenBusy
        {
            get { return _IgnoreClickWhenBusy; }
            set { _IgnoreClickWhenBusy = value; }
        }

        protected override void OnClick(EventArgs e)
        {
            // AppStatus.Busy is read at click time; when it is set and IgnoreClickWhenBusy is
            // true, base.OnClick is skipped, so Click handlers do not run.
            if (IgnoreClickWhenBusy && AppStatus.Busy)
                return;
            base.OnClick(e);
        }

        private bool _CanReceiveFocus = true;
        [global::System.ComponentModel.DefaultValueAttribute(true)]
        public bool CanReceiveFocus
        {
            get { return _CanReceiveFocus; }
            set
            {
                // Returning on an unchanged value avoids a needless style update.
                if (_CanReceiveFocus == value) return;
                _CanReceiveFocus = value;
                if (_CanReceiveFocus)
                    SetStyle(ControlStyles.Selectable, true);
                else
                    SetStyle(ControlStyles.Selectable, false);
                // SetStyle only changes the stored flags; UpdateStyles applies them to the
                // control.
                UpdateStyles();
            }
        }


        private String _ToolTipText = String.Empty;
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public String ToolTipText
        {
            get { return _ToolTipText; }
            set
            {
                _ToolTipText = value;
                // When the top-level control is not an AdvancedForm, for example before the button
                // is placed on one, the text is only stored here.
                if (this.TopLevelControl is AdvancedForm)
                    ((AdvancedForm)this.TopLevelControl).SetToolTipText(this, _ToolTipText);
            }
        }

        /// <summary>
        /// Always reads false and ignores writes; Browsable(false) hides it from the property grid.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool Checked { get { return false; } set { } }

        /// <summary>
        /// These explicit implementations forward the interface members to the button's own
        /// Visible, Enabled and Click.
        /// </summary>
        bool IAdvancedButtonCommon.Visible { get { return this.Visible; } set { this.Visible = value; } }
        bool IAdvancedButtonCommon.Enabled { get { return this.Enabled; } set { this.Enabled = value; } }
        event EventHandler IAdvancedButtonCommon.Click { add { base.Click += value; } remove { base.Click -= value; } }
    }
}
