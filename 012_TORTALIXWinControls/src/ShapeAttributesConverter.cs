/*
 * Lets ShapeAttributes values appear in a property grid as a one-line summary while still
 * expanding into their members through ExpandableObjectConverter. Conversion to string is the only
 * target added; every other target is passed to the base converter. A visible value whose Shape
 * prints as X shows as "Visible, X".
 */
using System;
using System.ComponentModel;
using System.Text;

using Microsoft.Win32;
using TORTALIX.General;

namespace TORTALIX.WinControls
{
    /// <summary>
    /// Type info for the ShapeAttributes type
    /// </summary>
    public class ShapeAttributesConverter : ExpandableObjectConverter
    {
        public ShapeAttributesConverter()
            : base()
        {
        }
        
        public override bool CanConvertTo (ITypeDescriptorContext context, Type destinationType)
        {
            // allow conversions to strings
            if (destinationType == typeof(System.String)) {
                // Reporting string support is what makes the grid ask ConvertTo for the summary
                // text.
                return true;
            }            
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // convert to string...
            if (destinationType == typeof (System.String))
            {
                // std convert - just stringify this object directly
                return ObjectToString((ShapeAttributes)value);
            }

            // default/fall-back
            return base.ConvertTo(context, culture, value, destinationType);
        }

        private string ObjectToString (ShapeAttributes Value)
        {
            System.Text.StringBuilder strValue = new StringBuilder();

			//build up string
            if (Value.Visible)
                strValue.Append ("Visible");
            else
                strValue.Append ("Not visible");
            // The comma separator is appended whether or not the value is visible.
            strValue.Append(", " + Value.Shape.ToString());
            return strValue.ToString();
        }
    }
}
