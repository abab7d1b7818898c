/*
 * Holds application-wide formatting preferences as static properties with defaults, shared by
 * every caller for the life of the process. Setters reject the Standard value of either enum, and
 * a time unit size below 1. GetDataTypeFormatting sorts a CLR type, or a value's runtime type,
 * into a formatting category.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace TORTALIX.General
{
    /// <summary>
    /// Stores preferences for how to display and enter data.
    /// </summary>
    public static class Standard
    {
        /// <summary>
        /// Defaults to Brackets. The setter refuses NegativeFormat.Standard and keeps the old value
        /// when it throws.
        /// </summary>
        private static NegativeFormat _CurrencyNegativeFormat = NegativeFormat.Brackets;
        public static NegativeFormat CurrencyNegativeFormat
        {
            get { return _CurrencyNegativeFormat; }
            set
            {
                if (value == NegativeFormat.Standard)
                    throw new ArgumentException("The Standard.CurrencyNegativeFormat cannot be Standard");
                else
                    _CurrencyNegativeFormat = value;
            }
        }

        /// <summary>
        /// The entry and display time formats are set separately, and each refuses
        /// TimeFormat.Standard.
        /// </summary>
        private static TimeFormat _TimeEntryFormat = TimeFormat.HoursMinutes;
        public static TimeFormat TimeEntryFormat
        {
            get { return _TimeEntryFormat; }
            set
            {
                if (value == TimeFormat.Standard)
                    throw new ArgumentException("The Standard.TimeEntryFormat cannot be Standard");
                else
                    _TimeEntryFormat = value;
            }
        }

        private static TimeFormat _TimeDisplayFormat = TimeFormat.HoursMinutes;
        public static TimeFormat TimeDisplayFormat
        {
            get { return _TimeDisplayFormat; }
            set
            {
                if (value == TimeFormat.Standard)
                    throw new ArgumentException("The Standard.TimeDisplayFormat cannot be Standard");
                else
                    _TimeDisplayFormat = value;
            }
        }

        /// <summary>
        /// Must be at least 1; the setter throws on 0 or any negative value and leaves the current
        /// size in place.
        /// </summary>
        private static int _TimeUnitSize = 1;
        public static int TimeUnitSize
        {
            get { return _TimeUnitSize; }
            set
            {
                if (value < 1)
                    throw new ArgumentException("Standard.TimeUnitSize must be 1 or more");
                else
                    _TimeUnitSize = value;
            }
        }

        /// <summary>
        /// Time values default to a minus sign, while currency defaults to brackets.
        /// </summary>
        private static NegativeFormat _TimeNegativeFormat = NegativeFormat.MinusSign;
        public static NegativeFormat TimeNegativeFormat
        {
            get { return _TimeNegativeFormat; }
            set
            {
                if (value == NegativeFormat.Standard)
                    throw new ArgumentException("The Standard.TimeNegativeFormat cannot be Standard");
                else
                    _TimeNegativeFormat = value;
            }
        }

        /// <summary>
        /// Accepts any color with no check.
        /// </summary>
        private static Color _NegativeColor = Color.Red;
        public static Color NegativeColor
        {
            get { return _NegativeColor; }
            set { _NegativeColor = value; }
        }

        /// <summary>
        /// Types are compared exactly: int, short and long map to Int; double, float and decimal
        /// map to Decimal. Every other type, including uint, byte and nullable types such as int?,
        /// maps to None.
        /// </summary>
        public static DataTypeFormatting GetDataTypeFormatting(Type ObjectType)
        {
            if (ObjectType == typeof(int))
                return DataTypeFormatting.Int;
            else if (ObjectType == typeof(short))
                return DataTypeFormatting.Int;
            else if (ObjectType == typeof(long))
                return DataTypeFormatting.Int;
            else if (ObjectType == typeof(double))
                return DataTypeFormatting.Decimal;
            else if (ObjectType == typeof(float))
                return DataTypeFormatting.Decimal;
            else if (ObjectType == typeof(decimal))
                return DataTypeFormatting.Decimal;
            else if (ObjectType == typeof(DateTime))
                return DataTypeFormatting.DateTime;
            else if (ObjectType == typeof(TimeSpan))
                return DataTypeFormatting.Time;
            else return DataTypeFormatting.None;
        }

        public static DataTypeFormatting GetDataTypeFormatting(Object Value)
        {
            // A null value throws here. A boxed nullable with a value reports its underlying type,
            // so an int? holding 5 maps to Int.
            return GetDataTypeFormatting(Value.GetType());
        }
    }
}
