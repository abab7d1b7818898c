/*
 * Provides a list box whose DataSource, DisplayMember and ValueMember are kept in its own fields
 * and passed to the base ListBox only at run time, so the designer can store and show them without
 * binding the list. The designer class empties the text of a newly dropped control and supplies a
 * smart-tag panel. That panel holds one action list, which exposes the control's Name and writes
 * it back through the property descriptor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;


namespace TORTALIX.WinControls
{
    public class AdvancedListBoxDesigner : ControlDesigner
    {
        /// <summary>
        /// Built on the first read of ActionLists and returned unchanged on every later read.
        /// </summary>
        private DesignerActionListCollection _ActionLists;
        public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
        {
            base.InitializeNewComponent(defaultValues);
            // Runs after the base initialisation, so any default text it assigned is replaced with
            // an empty string.
            Control.Text = string.Empty;
        }
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (this._ActionLists == null)
                {
                    // Create the list if necessary.
                    this._ActionLists = new DesignerActionListCollection();
                    // Add the list. 
                    this._ActionLists.Add(new AdvancedListBoxActionList((AdvancedListBox)Control));
                }
                return this._ActionLists;
            }
        }
    }
    public class AdvancedListBoxActionList : DesignerActionList
    {
        AdvancedListBox _LinkedControl;

        public AdvancedListBoxActionList(AdvancedListBox Ctrl)
            : base(Ctrl)
        {
            _LinkedControl = Ctrl;
        }
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            // Create a new collection.
            DesignerActionItemCollection Items = new DesignerActionItemCollection();
            // Add an action item for each property.
            Items.Add(new DesignerActionPropertyItem("Name", "Name"));
            // Return the collection.
            return Items;
        }
        // Helper method to retrieve control properties by name.
        private PropertyDescriptor GetPropertyByName(String PropName)
        {
            PropertyDescriptor Prop;

            // The indexer returns null when no property has that name, which the next check turns
            // into an ArgumentException.
            Prop = TypeDescriptor.GetProperties(_LinkedControl)[PropName];
            if (null == Prop)
                throw new ArgumentException("Matching property not found.", PropName);
            else
                return Prop;
        }

        // Properties that are bound to the targeted list box.
        public String Name
        {
            get { return _LinkedControl.Name; }
            // Writing through the PropertyDescriptor rather than assigning Name directly lets a
            // designer see the change as a component change.
            set { GetPropertyByName("Name").SetValue(_LinkedControl, value); }
        }
    }

    [Designer(typeof(AdvancedListBoxDesigner))]
    [ToolboxBitmap(typeof(ListBox))]
    public class AdvancedListBox :  ListBox 
    {
        /// <summary>
        /// These fields shadow the base values, so the getters return what was set even in design
        /// mode, where the base is never updated.
        /// </summary>
        private object _DataSource = null;
        [DefaultValue("")]
        private string _DisplayMember = string.Empty;
        [DefaultValue("")]
        private string _ValueMember = string.Empty;

        [TypeConverter("System.Windows.Forms.Design.DataSourceConverter, System.Design")]
        public new object DataSource
        {
            get { return _DataSource; }
            set
            {
                _DataSource = value;
                // In design mode the value is only stored, so the base ListBox never binds to the
                // data source inside the designer.
                if (!DesignMode) { base.DataSource = value; }
            }
        }
        [TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design")]
        [Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
        public new string DisplayMember
        {
            get { return _DisplayMember; }
            set
            {
                _DisplayMember = value;
                // As with DataSource, the base member is set only outside design mode.
                if (!DesignMode) { base.DisplayMember = value; }
            }
        }
        [TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design")]
        [Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
        public new string ValueMember
        {
            get { return _ValueMember; }
            set
            {
                _ValueMember = value;
                // Same pattern: stored always, forwarded to the base only at run time.
                if (!DesignMode) { base.ValueMember = value; }
            }
        }
    }
  }
