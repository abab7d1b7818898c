/*
 * Designer for the AdvancedCollapsiblePanels container. It accepts only AdvancedCollapsiblePanel
 * children and offers a smart-tag panel with the container's Name and an "Add panel" command.
 * AddPanel creates a new panel through the designer host inside one undo transaction. It wraps the
 * changes in component change notifications and adds the panel both to the container's Panels
 * collection and to its Controls.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System;

namespace TORTALIX.WinControls
{
	#region AdvancedCollapsiblePanels designer 
	/// <summary>
	/// AdvancedCollapsiblePanels designer
	/// </summary>
	public class AdvancedCollapsiblePanelsDesigner : ParentControlDesigner
	{
        private DesignerActionListCollection _ActionLists;

        /// <summary>
        /// Both CanParent overloads refuse everything except collapsible panels, so other controls
        /// cannot be dropped into the container.
        /// </summary>
        public override bool CanParent(Control control)
        {
            if (control is AdvancedCollapsiblePanel)
                return true;
            else
                return false;
        }

        public override bool CanParent(ControlDesigner controlDesigner)
        {
            if (controlDesigner is AdvancedCollapsiblePanelDesigner)
                return true;
            else
                return false;            
        }

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (_ActionLists == null)
                {
                    _ActionLists = new DesignerActionListCollection();
                    _ActionLists.Add(new AdvancedCollapsiblePanelsActionList((AdvancedCollapsiblePanels)Control));
                }
                return _ActionLists;
            }
        }
	}

    public class AdvancedCollapsiblePanelsActionList : DesignerActionList
    {
        AdvancedCollapsiblePanels _LinkedControl;

        public AdvancedCollapsiblePanelsActionList(AdvancedCollapsiblePanels Ctrl)
            : base(Ctrl)
        {
            _LinkedControl = Ctrl;
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection Items = new DesignerActionItemCollection();
            Items.Add(new DesignerActionPropertyItem("Name", "Name"));
            // The method item names AddPanel on this list, and the final true also shows it as a
            // designer verb.
            Items.Add(new DesignerActionMethodItem(this, "AddPanel", "Add panel", true));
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

        public string Name
        {
            get
            {
                return _LinkedControl.Name;
            }
            set
            {
                GetPropertyByName("Name").SetValue(_LinkedControl, value);
            }
        }


        public void AddPanel()
        {
            IDesignerHost designerHost = (IDesignerHost)GetService(typeof(IDesignerHost));
            IComponentChangeService changeService = (IComponentChangeService)GetService(typeof(IComponentChangeService));
            // Grouping the steps in one transaction makes the whole addition a single undo step.
            DesignerTransaction transaction = designerHost.CreateTransaction("Add Panel");

            AdvancedCollapsiblePanel NewPanel = (AdvancedCollapsiblePanel)designerHost.CreateComponent(typeof(AdvancedCollapsiblePanel));
            // Changing is raised before any edit and Changed after all of them, so the designer
            // captures the container's state around the whole addition.
            changeService.OnComponentChanging(_LinkedControl, null);
            
            // Both adds are needed: the container's OnControlAdded does not update Panels, while
            // removing a panel from Controls does remove it from Panels.
            _LinkedControl.Panels.Add(NewPanel);
            _LinkedControl.Controls.Add(NewPanel);
            // CreateComponent has already given the panel a unique designer name, which becomes
            // its caption.
            NewPanel.Text = NewPanel.Name;
            // The new panel takes the container's current panel colour, as UpdatePanelColors does
            // for panels that use parent colours.
            NewPanel.SetBackColorFromParent(_LinkedControl.BackColorPanels);

            NewPanel.SetSize();

            changeService.OnComponentChanged(_LinkedControl, null, null, null);

            transaction.Commit();
                        
        }


    }

    #endregion
}
