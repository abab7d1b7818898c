/*
 * Supplies a checked list box whose DataSource, DisplayMember and ValueMember are held in its own
 * fields and passed to the base list box only at run time. A designer blanks the Text of newly
 * created instances and offers a smart-tag panel holding only Name. The designer builds its action
 * list on first request and reuses it, and the list renames the control through its property
 * descriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms.Design;
using System.Windows.Forms;

///TORTALIX.WinControls.AdvancedCheckedListBox
namespace TORTALIX.WinControls
{
    public class AdvancedCheckedListBoxDesigner : ControlDesigner
    {
        private DesignerActionListCollection _ActionLists;

        public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
        {
            base.InitializeNewComponent(defaultValues);
            // Runs after the base call, so any Text the base initialization assigned is replaced
            // with an empty string.
            Control.Text = String.Empty;
        }

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (_ActionLists == null)
                {
                    _ActionLists = new DesignerActionListCollection();
                    _ActionLists.Add(new AdvancedCheckedListBoxActionList((AdvancedCheckedListBox)Control));
                }
                return _ActionLists;
            }
        }
    }

    public class AdvancedCheckedListBoxActionList : DesignerActionList
    {
        AdvancedCheckedListBox _LinkedControl;

        public AdvancedCheckedListBoxActionList(AdvancedCheckedListBox Ctrl)
            : base(Ctrl)
        {
            _LinkedControl = Ctrl;
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection Items = new DesignerActionItemCollection();
            Items.Add(new DesignerActionPropertyItem("Name", "Name"));
            return Items;
        }

        /// <summary>
        /// Throws ArgumentException naming PropName when the control lacks the property.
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

        public string Name
        {
            get
            {
                return _LinkedControl.Name;
            }
            set
            {
                // Going through the descriptor lets the designer record the rename for undo and
                // code generation.
                GetPropertyByName("Name").SetValue(_LinkedControl, value);
            }
        }

    }

    [Designer(typeof(AdvancedCheckedListBoxDesigner))]
    [ToolboxBitmap(typeof(System.Windows.Forms.CheckedListBox))]
    public class AdvancedCheckedListBox : System.Windows.Forms.CheckedListBox
    {
        /// <summary>
        /// Holds the value the designer shows and serializes. The base list box receives it only
        /// outside design mode, so no data binding happens at design time.
        /// </summary>
        object _DataSource;
        /// <summary>
        /// The type converter gives this property the standard data-source drop-down in the
        /// property grid.
        /// </summary>
        [global::System.ComponentModel.TypeConverter("System.Windows.Forms.Design.DataSourceConverter, System.Design")]
        public object DataSource
        {
            get{return _DataSource;}
            set
            {
                _DataSource = value;
                if (!this.DesignMode)
                    base.DataSource = value;
            }
        }


        [global::System.ComponentModel.DefaultValueAttribute("")]
        String _DisplayMember = String.Empty;
        [global::System.ComponentModel.TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design")]
        public String DisplayMember
        {
            get { return _DisplayMember; }
            set
            {
                _DisplayMember = value;
                // Like DataSource, the member is forwarded to the base only at run time; at design
                // time the getter still returns the stored string.
                if (!this.DesignMode)
                    base.DisplayMember = value;
            }
        }

        [global::System.ComponentModel.DefaultValueAttribute("")]
        String _ValueMember = String.Empty;
        [global::System.ComponentModel.TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design")]
        public String ValueMember
        {
            get { return _ValueMember; }
            set
            {
                _ValueMember = value;
                if (!this.DesignMode)
                    base.ValueMember = value;
            }
        }
    }
}
