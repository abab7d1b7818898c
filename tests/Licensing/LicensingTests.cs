using System;
using System.Collections;
using System.IO;
using System.Reflection;
using TORTALIX.Company;
using TORTALIX.General;
using Xunit;

namespace TorteNor.Tests.Licensing
{
    /// <summary>
    /// The programs' licence pieces: the protection runtime stand-in they start from, and the rule
    /// each program's validity handler adds.
    /// </summary>
    [Collection("TORTALIXLicense")]
    public class LicensingTests
    {
        private class Reactor : IDotNetReactor
        {
            public bool Evaluation_Lock_Enabled { get; set; }
            public bool Licensed { get; set; }
            public SortedList KeyValueList { get; set; } = new SortedList();
            public int Evaluation_Time { get; set; }
            public int Evaluation_Time_Current { get; set; }
            public void LoadLicense(byte[] license) { }
        }

        /// <summary>
        /// TORTALIXLicense keeps what it read for the whole run; each start clears that first.
        /// </summary>
        private static void Start(IDotNetReactor DotNetReactor)
        {
            Type T = typeof(TORTALIXLicense);
            BindingFlags F = BindingFlags.NonPublic | BindingFlags.Static;
            T.GetField("_EvaluationLock", F).SetValue(null, null);
            T.GetField("_Licensed", F).SetValue(null, null);
            T.GetField("_LicenseName", F).SetValue(null, null);
            T.GetField("_LicenseModules", F).SetValue(null, null);
            T.GetField("_LicenseUsers", F).SetValue(null, -1);
            T.GetField("_LicenseExpiryDate", F).SetValue(null, (DateTime?)DateTime.MinValue);
            T.GetField("_LicenseSoftwareUpToDate", F).SetValue(null, (DateTime?)DateTime.MinValue);
            TORTALIXLicense.Initialize(DotNetReactor);
        }

        [Fact]
        public void ProgramsOwnRuntimeLeavesRunNotAllowedAndRefusesAMadeLicence()
        {
            Start(new global::BelraTro.DotNetReactor());
            Assert.True(TORTALIXLicense.Protected);
            Assert.False(TORTALIXLicense.Licensed);
            Assert.Equal(0, TORTALIXLicense.TrialDaysLeft);
            Assert.True(TORTALIXLicense.RunNotAllowed);

            string Made = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ajcl");
            File.WriteAllLines(Made, new[] { "TORTALIX Software License", "Product=" + SystemInfo.ProductName, "Name=Test Ltd", "Users=1", "Key=0A1B2C3D" });
            try
            {
                string ErrorMessage;
                Assert.False(TORTALIXLicense.RegisterLicense(Made, out ErrorMessage));
                Assert.Equal("License is invalid", ErrorMessage);
                Assert.True(TORTALIXLicense.RunNotAllowed);
            }
            finally
            {
                File.Delete(Made);
            }
        }

        /// <summary>
        /// BelraTro's handler as its Main attaches it: a free licence never runs it, and the
        /// portable module must match the standalone build.
        /// </summary>
        [Fact]
        public void BelraTroNeedsAFullLicenceOfItsOwnEdition()
        {
            MethodInfo Handler = typeof(global::BelraTro.DotNetReactor).Assembly.GetType("BelraTro.Program").GetMethod("TORTALIXLicenseTORTALIXLicenseValid", BindingFlags.NonPublic | BindingFlags.Static);
            var Valid = (TORTALIXLicense.TORTALIXLicenseNotValidEventHandler)Delegate.CreateDelegate(typeof(TORTALIXLicense.TORTALIXLicenseNotValidEventHandler), Handler);
            bool Standalone = ProgramInfo.StandaloneVersion;
            TORTALIXLicense.TORTALIXLicenseValid += Valid;
            try
            {
                Func<bool, string, string> Reason = (StandaloneBuild, Modules) =>
                {
                    ProgramInfo.StandaloneVersion = StandaloneBuild;
                    Reactor Licence = new Reactor { Evaluation_Lock_Enabled = true, Licensed = true };
                    Licence.KeyValueList.Add("LicenseName", "Test Ltd");
                    Licence.KeyValueList.Add("Users", "1");
                    Licence.KeyValueList.Add("Modules", Modules);
                    Start(Licence);
                    string Given;
                    Assert.Equal(TORTALIXLicense.LicenseInvalidForOtherReason(out Given), TORTALIXLicense.RunNotAllowed);
                    return Given;
                };

                Assert.Null(Reason(false, "Pro"));
                Assert.Equal("This command line version requires a non-portable version license.", Reason(false, "Portable"));
                Assert.Null(Reason(true, "Portable"));
                Assert.Equal("This command line version requires a portable version license.", Reason(true, "Pro"));
                Assert.Equal("This command line version requires a full TORTALIX Sync license.", Reason(false, "Free"));
            }
            finally
            {
                TORTALIXLicense.TORTALIXLicenseValid -= Valid;
                ProgramInfo.StandaloneVersion = Standalone;
            }
        }
    }
}
