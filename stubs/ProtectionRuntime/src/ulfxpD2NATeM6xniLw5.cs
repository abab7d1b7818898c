// Stand-in for the protection runtime's hardware id reader. Hardware ids are not read here, so it
// answers that it cannot.
using System;

namespace gMbYNY2pRyDvXmgBs26
{
    public static class ulfxpD2NATeM6xniLw5
    {
        public static string dX60qSrDD9(bool IncludeMainboard, bool IncludeNetwork, bool IncludeProcessor, bool IncludeDisk)
        {
            throw new NotSupportedException("Hardware ids are not read by this protection runtime.");
        }
    }
}
