using System;
using System.ComponentModel;

namespace BelraTro
{
    /// <summary>
    /// The protection tool's component-licensing hook on Program. LicenseManager.Validate needs a
    /// License from it; the one handed out grants nothing and touches no licence state, so whether
    /// the program may run stays with TORTALIXLicense.
    /// </summary>
    internal class ProgramLicenseProvider : LicenseProvider
    {
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            return new ProgramLicense();
        }

        private class ProgramLicense : License
        {
            public override string LicenseKey => string.Empty;

            public override void Dispose()
            {
            }
        }
    }
}
