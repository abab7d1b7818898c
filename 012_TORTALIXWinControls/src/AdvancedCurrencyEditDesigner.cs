/*
 * Configures design-time behaviour for AdvancedCurrencyEdit: a new instance starts with empty
 * text, it can be moved and resized only horizontally, and its smart tag shows
 * AdvancedCurrencyEditActionList.
 */
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace TORTALIX.WinControls
{
    public class AdvancedCurrencyEditDesigner
        : ControlDesigner
    {

        #region Fields
        private DesignerActionListCollection _ActionLists;
        #endregion

        #region Methods
        public override void InitializeNewComponent
            (System.Collections.IDictionary defaultValues)
        {
            base.InitializeNewComponent(defaultValues);
            // After base initialisation, the text is cleared so a newly dropped control starts
            // with no amount.
            Control.Text = string.Empty;
        }
        #endregion

        #region Properties
        public override SelectionRules SelectionRules
        {
            get
            {
                // Omitting the top and bottom sizing rules means the height cannot be dragged in
                // the designer.
                return SelectionRules.Moveable | SelectionRules.Visible 
                    | SelectionRules.LeftSizeable 
                    | SelectionRules.RightSizeable;
            }
        }
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built on first access and cached, so every later request returns the same action
                // list.
                if (_ActionLists == null)
                {
                    _ActionLists = new DesignerActionListCollection();
                    _ActionLists.Add(
                        new AdvancedCurrencyEditActionList(
                            (AdvancedCurrencyEdit)this.Control
                        )
                    );
                }
                return _ActionLists;
            }
        }
        #endregion
    }
}
