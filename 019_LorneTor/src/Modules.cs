using TORTALIX.Company;

namespace LorneTor
{
    /// <summary>
    /// The optional modules of the program. Each flag is read from the licence each time, so a
    /// copy without a licence, or a licence that does not list the module, gets false.
    /// </summary>
    public static class Modules
    {
        public static bool CloudAllowed
        {
            get { return TORTALIXLicense.ModuleLicensed("Cloud"); }
        }

        public static bool FTPAllowed
        {
            get { return TORTALIXLicense.ModuleLicensed("FTP"); }
        }

        public static bool TransformsAllowed
        {
            get { return TORTALIXLicense.ModuleLicensed("Transforms"); }
        }

        public static bool SpecialAttentionAllowed
        {
            get { return TORTALIXLicense.ModuleLicensed("SpecialAttention"); }
        }

        public static bool CacheAllowed
        {
            get { return TORTALIXLicense.ModuleLicensed("Cache"); }
        }

        public static bool VSSAllowed
        {
            get { return TORTALIXLicense.ModuleLicensed("VSS"); }
        }

        /// <summary>
        /// The edition modules. Portable licences go with the standalone version only.
        /// </summary>
        public static bool Portable
        {
            get { return TORTALIXLicense.ModuleLicensed("Portable"); }
        }

        public static bool Pro
        {
            get { return TORTALIXLicense.ModuleLicensed("Pro"); }
        }

        public static bool Server
        {
            get { return TORTALIXLicense.ModuleLicensed("Server"); }
        }
    }
}
