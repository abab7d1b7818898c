using System;
using System.Windows.Forms;
using System.Drawing;

namespace TORTALIX.General
{
    /// <summary>
    /// This static class is to standardise Number/Currency formatting and Time formatting
    /// </summary>
    public static class Standard
    {
        /// <summary>
        /// These settings are static and shared by the whole application, so a change affects every
        /// later format call.
        /// </summary>
        private static NegativeFormat _CurrencyNegativeFormat = NegativeFormat.Brackets;
        /// <summary>
        /// This standardises the formatting of Currency/Number negative values - Standard cannot be selected
        /// </summary>
        public static NegativeFormat CurrencyNegativeFormat
        {
            get { return _CurrencyNegativeFormat; }
            set
            {
                // Standard is refused here so that the shared currency setting always holds a
                // concrete format that callers can fall back to.
                if (value == NegativeFormat.Standard) throw new ArgumentException("The Standard.CurrencyNegativeFormat cannot be Standard");
                _CurrencyNegativeFormat = value;
            }
        }

        private static TimeFormat _TimeEntryFormat = TimeFormat.HoursMinutes;
        /// <summary>
        /// This can be used to standardise between Hours Minutes and Decimal - Standard is not acceptable
        /// </summary>
        public static TimeFormat TimeEntryFormat
        {
            get { return _TimeEntryFormat; }
            set
            {
                if (value == TimeFormat.Standard) throw new ArgumentException("The Standard.TimeEntryFormat cannot be Standard");
                _TimeEntryFormat = value;
            }
        }

        private static TimeFormat _TimeDisplayFormat = TimeFormat.HoursMinutes;
        /// <summary>
        /// This can be used to standardise between Hours Minutes and Decimal - TimeSpan is acceptable - Standard is not acceptable
        /// </summary>
        public static TimeFormat TimeDisplayFormat
        {
            get { return _TimeDisplayFormat; }
            set
            {
                if (value == TimeFormat.Standard) throw new ArgumentException("The Standard.TimeDisplayFormat cannot be Standard");
                _TimeDisplayFormat = value;
            }
        }

        /// <summary>
        /// The rounding step is in minutes. For example, with 15, decimal times round to quarter
        /// hours.
        /// </summary>
        private static int _TimeUnitSize = 1;
        /// <summary>
        /// This is used to specify the standard number of Minutes to round decimal values by - 1 is the MINIMUM
        /// </summary>
        public static int TimeUnitSize
        {
            get { return _TimeUnitSize; }
            set
            {
                // Zero or negative would make the rounding step meaningless, so anything below 1
                // is rejected and the previous value is kept.
                if (value < 1) throw new ArgumentException("Standard.TimeUnitSize must be 1 or more");
                _TimeUnitSize = value;
            }
        }

        private static NegativeFormat _TimeNegativeFormat = NegativeFormat.MinusSign;
        /// <summary>
        /// This standardises the formatting of Time negative values - Standard cannot be selected
        /// </summary>
        public static NegativeFormat TimeNegativeFormat
        {
            get { return _TimeNegativeFormat; }
            set
            {
                if (value == NegativeFormat.Standard) throw new ArgumentException("The Standard.TimeNegativeFormat cannot be Standard");
                _TimeNegativeFormat = value;
            }
        }

        /// <summary>
        /// Negatives are shown in red until the colour is changed, and any colour is accepted.
        /// </summary>
        private static Color _NegativeColor = Color.Red;
        /// <summary>
        /// Specifies the colour number values should be when negative
        /// </summary>
        public static Color NegativeColor { get { return _NegativeColor; } set { _NegativeColor = value; } }

        /// <summary>
        /// Maps a value type to a formatting category by exact type match only, so nullable types,
        /// enums and subclasses fall through to None.
        /// </summary>
        public static DataTypeFormatting GetDataTypeFormatting(Type ObjectType)
        {
            if (ObjectType == typeof(int)) return DataTypeFormatting.Int;
            if (ObjectType == typeof(short)) return DataTypeFormatting.Int;
            if (ObjectType == typeof(long)) return DataTypeFormatting.Int;
            // double is grouped with float and decimal rather than with the integer types.
            if (ObjectType == typeof(double)) return DataTypeFormatting.Decimal;

            if (ObjectType == typeof(float)) return DataTypeFormatting.Decimal;
            if (ObjectType == typeof(decimal)) return DataTypeFormatting.Decimal;

            if (ObjectType == typeof(DateTime)) return DataTypeFormatting.DateTime;

            if (ObjectType == typeof(TimeSpan)) return DataTypeFormatting.Time;
            
            return DataTypeFormatting.None;
        }

        public static DataTypeFormatting GetDataTypeFormatting(object Value)
        {
            // Value must not be null, because GetType is called on it and would throw; use the
            // Type overload when only the type is known.
            return GetDataTypeFormatting(Value.GetType());
        }
    }
}
