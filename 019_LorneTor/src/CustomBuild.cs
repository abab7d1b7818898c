using TORTALIX.General;

namespace LorneTor
{
    /// <summary>
    /// Data that differs between builds of the programs. A custom build changes the constants
    /// below; the standard build is the installed (not standalone) version with no affiliate.
    /// Licensing is not touched here.
    /// </summary>
    public static class CustomBuild
    {
        private const bool StandaloneVersion = false;
        private const string AffiliateId = null;

        /// <summary>
        /// Called first by each program's Main, before the licence is initialized.
        /// </summary>
        public static void AddData()
        {
            ProgramInfo.StandaloneVersion = StandaloneVersion;
            ProgramInfo.AffiliateId = AffiliateId;
        }
    }
}
