using System;

namespace TORTALIX.General
{
    public static class TypeTools
    {
        /// <summary>
        /// Return true if our object 'TestType' is of type OfType (either directly or from a descendant)
        /// </summary>
        public static bool IsOfType(Type TestType, Type OfType)
        {
            //Is it exactly the same type? - Yes, so return true
            if (TestType == OfType)
                return true;

            //see if Of Check type is one of our ancestor types
            if (TestType.IsSubclassOf(OfType))
                return true;

            //Not found - return false
            return false;
        }

        /// <summary>
        /// Return true if our object 'TestObject' is of type OfType (either directly or from a descendant)
        /// </summary>
        public static bool IsOfType(object TestObject, Type OfType)
        {
            // A null object has no type, so it never counts as being of any type.
            if (TestObject == null)
                return false;

            return IsOfType(TestObject.GetType(), OfType);
        }

        /// <summary>
        /// Return true if TestType is a 16/32/64 bit integer, a double or a decimal
        /// </summary>
        public static bool IsNumericType(Type TestType)
        {
            // Single, Byte, SByte and nullable numeric types fall to the default case and return
            // false.
            switch (Type.GetTypeCode(TestType))
            {
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                case TypeCode.Decimal:
                case TypeCode.Double:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Return true if the type of Value is numeric (see IsNumericType(Type))
        /// </summary>
        public static bool IsNumericType(object Value)
        {
            // Throws when Value is null.
            return IsNumericType(Value.GetType());
        }
    }
}
