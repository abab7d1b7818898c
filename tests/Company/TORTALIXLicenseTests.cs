using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using TORTALIX.Company;
using Xunit;

namespace TorteNor.Tests.Company
{
    /// <summary>
    /// The rules both programs start behind, with the protection state supplied by the test.
    /// </summary>
    [Collection("TORTALIXLicense")]
    public class TORTALIXLicenseTests : IDisposable
    {
        private class TestReactor : IDotNetReactor
        {
            public bool Evaluation_Lock_Enabled { get; set; }
            public bool Licensed { get; set; }
            public SortedList KeyValueList { get; set; } = new SortedList();
            public int Evaluation_Time { get; set; }
            public int Evaluation_Time_Current { get; set; }
            public void LoadLicense(byte[] license) { }
        }

        private TORTALIXLicense.TORTALIXLicenseNotValidEventHandler _Handler;

        /// <summary>
        /// TORTALIXLicense keeps what it read in static caches for the whole run; each test
        /// starts it afresh on its own protection state.
        /// </summary>
        internal static void Start(bool EvaluationLock, bool Licensed, int TrialDays, int DaysUsed)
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
            TestReactor Reactor = new TestReactor { Evaluation_Lock_Enabled = EvaluationLock, Licensed = Licensed, Evaluation_Time = TrialDays, Evaluation_Time_Current = DaysUsed };
            Reactor.KeyValueList.Add("LicenseName", "Test Ltd");
            Reactor.KeyValueList.Add("Users", "3");
            TORTALIXLicense.Initialize(Reactor);
        }

        public void Dispose()
        {
            if (_Handler != null)
                TORTALIXLicense.TORTALIXLicenseValid -= _Handler;
        }

        [Fact]
        public void TrialCountsDownAndThenBlocksTheRun()
        {
            Start(true, false, 30, 10);
            Assert.True(TORTALIXLicense.Protected);
            Assert.Equal(20, TORTALIXLicense.TrialDaysLeft);
            Assert.False(TORTALIXLicense.TrialExpired);
            Assert.False(TORTALIXLicense.RunNotAllowed);
            Assert.Equal("Unlicensed", TORTALIXLicense.LicenseName);

            Start(true, false, 30, 30);
            Assert.Equal(0, TORTALIXLicense.TrialDaysLeft);
            Assert.True(TORTALIXLicense.TrialExpired);
            Assert.True(TORTALIXLicense.RunNotAllowed);

            // Days left never go below zero.
            Start(true, false, 30, 35);
            Assert.Equal(0, TORTALIXLicense.TrialDaysLeft);
            Assert.True(TORTALIXLicense.RunNotAllowed);
        }

        [Fact]
        public void LicensedCopyIsNeverTrialExpired()
        {
            Start(true, true, 30, 40);
            Assert.False(TORTALIXLicense.TrialExpired);
            Assert.False(TORTALIXLicense.RunNotAllowed);
            Assert.Equal("Test Ltd", TORTALIXLicense.LicenseName);
            Assert.Equal(3, TORTALIXLicense.LicenseUsers);
        }

        [Fact]
        public void UnprotectedBuildIsNeverBlocked()
        {
            Start(false, false, 0, 0);
            Assert.False(TORTALIXLicense.Protected);
            Assert.True(TORTALIXLicense.TrialExpired);
            Assert.False(TORTALIXLicense.RunNotAllowed);
        }

        [Fact]
        public void ValidityEventsReasonRejectsALicence()
        {
            string Reason = null;
            _Handler = e => e.Reason = Reason;
            TORTALIXLicense.TORTALIXLicenseValid += _Handler;
            Start(true, true, 30, 0);

            Assert.False(TORTALIXLicense.LicenseInvalidForOtherReason(out string Given));
            Assert.Null(Given);
            Assert.False(TORTALIXLicense.RunNotAllowed);

            Reason = "Licence is for another edition";
            Assert.True(TORTALIXLicense.LicenseInvalidForOtherReason(out Given));
            Assert.Equal(Reason, Given);
            Assert.True(TORTALIXLicense.RunNotAllowed);

            // An unlicensed copy is not asked.
            Start(true, false, 30, 0);
            Assert.False(TORTALIXLicense.LicenseInvalidForOtherReason(out Given));
            Assert.False(TORTALIXLicense.RunNotAllowed);
        }
    }

    /// <summary>
    /// The licence dialog both programs open first, built from its resources.
    /// </summary>
    [Collection("TORTALIXLicense")]
    public class AboutFormTests
    {
        private static T Field<T>(object Form, string Name)
        {
            return (T)Form.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        [Fact]
        public void LicenceDialogLoadsItsImagesAndTellsAnExpiredTrial()
        {
            TORTALIXLicenseTests.Start(true, false, 30, 30);
            using (AboutForm Form = new AboutForm())
            {
                Form.ShowAsAppMainForm = true;
                Form.Splash = TORTALIXLicense.Licensed && !TORTALIXLicense.RunNotAllowed;
                Assert.NotNull(Field<PictureBox>(Form, "pbLogo").Image);
                Assert.NotNull(Field<Button>(Form, "butRegister").Image);
                Assert.StartsWith("Your trial run period has expired", Field<Label>(Form, "labLicense").Text);
            }
        }
    }
}
