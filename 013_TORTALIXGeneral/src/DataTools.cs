using System;
using System.Windows.Forms;
using static TORTALIX.General.Cons;
using static TORTALIX.General.WinControls;
using static TORTALIX.General.StrTools;
using System.Diagnostics.Eventing.Reader;
using System.Runtime.CompilerServices;

namespace TORTALIX.General
{
    /// <summary>
    /// Selects how negative numbers are shown: standard, in brackets, or with a minus sign.
    /// </summary>
    public enum NegativeFormat
    {
        Standard,
        Brackets,
        MinusSign
    };

    public enum TimeFormat
    {
        Standard,
        HoursMinutes,
        HoursMinutesSeconds,
        Units
    }

    /// <summary>
    /// Data type a cell's content is formatted as; None applies no type-specific formatting.
    /// </summary>
    public enum DataTypeFormatting
    {
        None,
        Int,
        Decimal,
        Date,
        DateTime,
        Time,
        Rtf
    }

    /// <summary>
    /// Number base used when dumping bytes.
    /// </summary>
    public enum ByteDumpNumberBase
    {
        Decimal,
        Hex
    }
}
