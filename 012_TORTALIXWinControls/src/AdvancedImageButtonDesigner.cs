/*
 * Gives the image button a designer smart-tag panel with Text, an auto-rename switch and Name.
 * Changes go through the control's property descriptors, and while auto-rename is on, setting Text
 * also renames the control to "but" followed by an identifier made from the text.
 */
namespace TORTALIX.WinControls
{
    using System;
    using System.Windows.Forms.Design;
    using System.ComponentModel.Design;
    using System.ComponentModel;
    using System.Windows.Forms;
    using TORTALIX.General;

    public class AdvancedImageButtonDesigner : ControlDesigner
    {
        private DesignerActionListCollection _ActionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // The action list is built on the first request and reused afterwards.
                if (_ActionLists == null)
                {
                    _ActionLists = new DesignerActionListCollection();
                    _ActionLists.Add(new AdvancedImageButtonActionList((AdvancedImageButton)Control));
                }
                return _ActionLists;
            }
        }


    }

    public class AdvancedImageButtonActionList : DesignerActionList
    {

        private AdvancedImageButton _LinkedControl;
        private bool _AutoChangeName = true;

        public AdvancedImageButtonActionList(AdvancedImageButton Ctrl)
            : base(Ctrl)

        {
            _LinkedControl = Ctrl;
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();
            items.Add(new DesignerActionPropertyItem("Text", "Text"));
            items.Add(new DesignerActionPropertyItem("AutoChangeName", "Auto change name"));
            items.Add(new DesignerActionPropertyItem("Name", "Name"));

            return items;
        }

        /// <summary>
        /// Throws ArgumentException when the control has no property of that name.
        /// </summary>
        private PropertyDescriptor GetPropertyByName(String PropName)
        {
            PropertyDescriptor prop;
            prop = TypeDescriptor.GetProperties(_LinkedControl)[PropName];
            if (prop == null)
            {
                throw new ArgumentException("Matching property not found.", PropName);
            }
            else
            {
                return prop;
            }
        }

        public string Text
        {
            get { return _LinkedControl.Text; }
            set
            {
                // Setting through the property descriptor, rather than assigning directly, lets
                // the designer register the change.
                GetPropertyByName("Text").SetValue(_LinkedControl, value);

                if (_AutoChangeName)
                {
                    GetPropertyByName("Name").SetValue(_LinkedControl, "but" + StrTools.TextToIdentifierName(value,string.Empty,false));
                }
            }
        }

        public string Name
        {
            get
            {
               // Reading a name that starts with "but" switches auto-renaming off, as setting Name
               // does.
               if (_LinkedControl.Name.StartsWith("but"))
                {
                    _AutoChangeName = false;
                }
                return _LinkedControl.Name;
            }
            set
            {
                GetPropertyByName("Name").SetValue(_LinkedControl, value);
                _AutoChangeName = false;
            }
        }

        public bool AutoChangeName
        {
            get { return _AutoChangeName; }
            set { _AutoChangeName = value; }
        }




    }
}
