using System.Collections;
using X8fwul2ReKxRTUSxO58;

namespace BelraTro
{
    /// <summary>
    /// Holds the licence state that DotNetReactor passes through, in static fields shared by the
    /// whole process. The protection runtime puts in the state of the protected build when it
    /// starts, and loading a licence is passed on to it.
    /// </summary>
    internal static class LicenseCore
    {
        private static bool licensed;

        private static bool evaluationLockEnabled;

        private static int evaluationTime;

        private static int evaluationTimeUsed;

        private static SortedList licenseValues;

        /// <summary>
        /// Starts not licensed with every lock off, then lets the protection runtime start.
        /// </summary>
        static LicenseCore()
        {
            licensed = false;
            evaluationLockEnabled = false;
            evaluationTime = 0;
            evaluationTimeUsed = 0;
            licenseValues = new SortedList();
            Fyg39O2IHvuESp5kIgr.wGCR9c22ul2e3djsBqX.lLHifFIsCLsZtjvFfN0i();
        }

        public static bool GetEvaluation_Lock_Enabled() => evaluationLockEnabled;

        public static void SetEvaluation_Lock_Enabled(bool value)
        {
            evaluationLockEnabled = value;
        }

        public static bool GetLicensed() => licensed;

        public static void SetLicensed(bool value)
        {
            licensed = value;
        }

        public static SortedList GetKeyValueList() => licenseValues;

        public static void SetKeyValueList(SortedList value)
        {
            licenseValues = value;
        }

        public static int GetEvaluation_Time() => evaluationTime;

        public static void SetEvaluation_Time(int value)
        {
            evaluationTime = value;
        }

        public static int GetEvaluation_Time_Current() => evaluationTimeUsed;

        public static void SetEvaluation_Time_Current(int value)
        {
            evaluationTimeUsed = value;
        }

        /// <summary>
        /// The protection runtime decides; the state above reflects its answer afterwards.
        /// </summary>
        public static void LoadLicense(byte[] license)
        {
            new znxYHD2bBXLDxHbbn5Q().norW5Vy72P(license);
        }
    }
}
