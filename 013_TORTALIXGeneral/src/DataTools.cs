/*
 * Defines two number bases, decimal and hexadecimal, for choosing how byte dumps are written.
 */
using System;
using System.Windows.Forms;
using static TORTALIX.General.StrTools;
using System.Diagnostics.Eventing.Reader;
using System.Runtime.CompilerServices;

namespace TORTALIX.General
{
    public enum ByteDumpNumberBase
    {
        Decimal,
        Hex
    }
}
