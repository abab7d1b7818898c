/*
 * Orders controls by ascending TabIndex for sorting before validation; arguments that are not
 * Controls throw InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

namespace TORTALIX.WinControls
{
    public class ControlComparer : IComparer
    {
        public int Compare(Object x, Object y)
        {
            return ((Control)x).TabIndex.CompareTo(((Control)y).TabIndex);
        }
    }
}
