/*
 * Names engine-neutral field types used when converting stored values.
 */
using System;

namespace TORTALIX.Database
{
    public enum GenericDBDataType
    {
        Unkown, String, Int, Short, Long, Decimal, Currency, Float, DateTime, Date, Bool, Guid, Memo, Blob
    }
}
