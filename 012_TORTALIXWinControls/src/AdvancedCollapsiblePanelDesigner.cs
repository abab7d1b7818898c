/*
 * Designer for a single collapsible panel. The panel can only be placed inside an
 * AdvancedCollapsiblePanels container, and there it can be resized only from its bottom edge.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace TORTALIX.WinControls
{
	#region AdvancedCollapsiblePanel designer

	/// <summary>
	/// AdvancedCollapsiblePanel designer
	/// </summary>
	public class AdvancedCollapsiblePanelDesigner : ParentControlDesigner
	{
        private DesignerActionListCollection _ActionLists;

        public AdvancedCollapsiblePanelDesigner()
		{
		}

		public override SelectionRules SelectionRules
		{
			get
			{
                // With no Moveable or other sizing flags, the selected panel shows no move handle
                // and only its bottom edge can be dragged, which leaves placement to the
                // container's flow layout.
                return SelectionRules.Visible | SelectionRules.BottomSizeable;
			}
		}

		public override bool CanBeParentedTo(IDesigner parentDesigner)
		{
			if ( parentDesigner is AdvancedCollapsiblePanelsDesigner )
				return true;

			return false;
		}

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (_ActionLists == null)
                {
                    _ActionLists = new DesignerActionListCollection();
                    _ActionLists.Add(new AdvancedCollapsiblePanelActionList((AdvancedCollapsiblePanel)Control));
                }
                return _ActionLists;
            }
        }

	}

	#endregion
}
