/*
 * Design-time behaviour for lookup edit controls: a newly added control starts with empty Text,
 * and it can be moved and resized only at its left and right edges.
 */
using System.Collections;
using System.Windows.Forms.Design;

namespace TORTALIX.WinControls
    {
    public class LookupEditBaseDesigner : ControlDesigner
        {
        public override void InitializeNewComponent(IDictionary defaultValues)
            {
            base.InitializeNewComponent(defaultValues);
            Control.Text = string.Empty;
            }

        public override SelectionRules SelectionRules
            {
            get {return SelectionRules.Moveable | SelectionRules.Visible | SelectionRules.LeftSizeable | SelectionRules.RightSizeable;}
            }
        }
    }
