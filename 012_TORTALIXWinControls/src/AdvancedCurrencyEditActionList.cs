/*
 * Supplies the smart-tag panel for AdvancedCurrencyEdit, listing four of its properties for
 * editing in the designer. Each getter reads the linked control directly. Each setter writes
 * through the control's PropertyDescriptor, so the change goes through the designer's property
 * system and is not assigned to the control directly.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace TORTALIX.WinControls
{
    public class AdvancedCurrencyEditActionList
        : DesignerActionList
    {
        private AdvancedCurrencyEdit _LinkedControl;
        
        /// <summary>
        /// The control is passed to the base class as the component and kept for the property
        /// wrappers below.
        /// </summary>
        public AdvancedCurrencyEditActionList(AdvancedCurrencyEdit Ctrl) 
            : base(Ctrl)
        {
            _LinkedControl = Ctrl;
        }

        /// <summary>
        /// Each item's first argument must match a property of this class, because the designer
        /// finds the panel's values by that member name.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            return new DesignerActionItemCollection()
            {
                new DesignerActionPropertyItem("Name", "Name"),
                new DesignerActionPropertyItem("AllowNegative", "AllowNegative"),
                new DesignerActionPropertyItem("DecimalPlaces", "DecimalPlaces"),
                new DesignerActionPropertyItem("Required", "Required")
            };
        }
        #region Private Methods
        /// <summary>
        /// Looks up the descriptor on the control, not on this list, and throws ArgumentException
        /// if the control has no property of that name.
        /// </summary>
        private PropertyDescriptor GetPropertyByName(String PropName)
        {
            PropertyDescriptor prop =
                TypeDescriptor.GetProperties(_LinkedControl)[PropName];

            if (prop == null)
            {
                throw new ArgumentException("Matching property not found.", PropName);
            }

            return prop;
        }
        #endregion

        #region Public Properties
        public String Name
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
        public Boolean AllowNegative
        {
            get
            {
                return _LinkedControl.AllowNegative;
            }
            set
            {
                GetPropertyByName("AllowNegative").SetValue(_LinkedControl, value);
            }
        }
        public Int32 DecimalPlaces
        {
            get
            {
                return _LinkedControl.DecimalPlaces;
            }
            set
            {
                GetPropertyByName("DecimalPlaces").SetValue(_LinkedControl, value);
            }
        }
        public bool Required
        {
            get
            {
                return _LinkedControl.Required;
            }
            set
            {
                GetPropertyByName("Required").SetValue(_LinkedControl, value);
            }
        }
        #endregion
    }
}
