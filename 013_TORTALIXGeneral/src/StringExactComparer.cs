/*
 * Wraps StrTools.CompareExact as an IComparer<string>, so sorting and ordered-collection APIs can
 * use that exact comparison.
 */
using System.Collections.Generic;
using System.Security.AccessControl;
using System.Security.Principal;

namespace TORTALIX.General
{
    public class StringExactComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            return StrTools.CompareExact(x, y);
        }
    }
}
