/*
 * Keeps the application's license state in static fields, so one copy is shared by every caller in
 * the process. The static constructor fills in defaults, and Reset returns most of them to those
 * defaults. The Get/Set and Is/Set pairs read or overwrite single fields with no checks. License
 * loading goes from LoadLicenseFile, which reads a file into bytes, to LoadLicense, which passes
 * them to znxYHD2bBXLDxHbbn5Q; invalidation, confirmation codes and reactivation also forward to
 * static members of that type. Four events keep their handler lists in private delegate fields,
 * updated with a lock-free compare-and-swap loop.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using X8fwul2ReKxRTUSxO58;

namespace TorteNor.Licensing
{
    /// <summary>
    /// Callers use this type only through its static members, since the constructor is private.
    /// </summary>
    internal class LicenseStatus
    {
        /// <summary>
        /// Stays false until SetLicensed is called; IsLicensed returns it exactly as stored.
        /// </summary>
        private static bool licensed;

        /// <summary>
        /// The five lock flags start false, are changed one at a time by their Set methods, and are
        /// cleared together by Reset.
        /// </summary>
        private static bool evaluationLockEnabled;
        private static bool expirationDateLockEnabled;
        private static bool usesLockEnabled;
        private static bool instancesLockEnabled;
        private static bool hardwareLockEnabled;

        /// <summary>
        /// evaluationTime and evaluationTimeUsed both start at 0; their setters accept any int and
        /// keep no relation between the two.
        /// </summary>
        private static int evaluationTime;

        private static int evaluationTimeUsed;

        private static string licenseFile;

        private static string hardwareId;

        /// <summary>
        /// maxUses and maxInstances default to 1, while usesCount starts at 0, in both the static
        /// constructor and Reset.
        /// </summary>
        private static int maxUses;

        private static int usesCount;

        private static int maxInstances;

        /// <summary>
        /// Starts as Trial_Days in both the static constructor and Reset.
        /// </summary>
        private static bY10BOrcCcxB1PBGAs.bhRGrrgJv0I38gRwBN evaluationType;

        /// <summary>
        /// Set to DateTime.Now, in local time, when the type is first initialized; Reset leaves it
        /// unchanged.
        /// </summary>
        private static DateTime expirationDate;

        /// <summary>
        /// Reset replaces this with a new empty SortedList, so a reference obtained earlier from
        /// GetLicenseValues keeps the old contents.
        /// </summary>
        private static SortedList licenseValues;

        /// <summary>
        /// Starts as an empty array rather than null, so GetLicenseData returns a zero-length array
        /// before any license data is set.
        /// </summary>
        private static byte[] licenseData;

        /// <summary>
        /// Backing fields for the four events below; null means no handler is subscribed.
        /// </summary>
        private static InvalidateLicenseEventHandler invalidateLicenseHandler;

        private static CheckConfirmationCodeEventHandler checkConfirmationCodeHandler;

        private static LoadLicenseEventHandler loadLicenseHandler;

        private static ReactivateLicenseEventHandler reactivateLicenseHandler;

        /// <summary>
        /// Being private, this can only be called from inside the class; it runs the same
        /// initialization call as the static constructor.
        /// </summary>
        private LicenseStatus()
        {
            rE4lpnT863QnijKQK5.hHEYokUTtehNq5ji0d.Q14EQXKzm7Jnb();
        }

        static LicenseStatus()
        {
            // The initialization call runs before any field is assigned, and then every field gets
            // its default.
            rE4lpnT863QnijKQK5.hHEYokUTtehNq5ji0d.Q14EQXKzm7Jnb();
            licensed = false;
            evaluationLockEnabled = false;
            expirationDateLockEnabled = false;
            usesLockEnabled = false;
            instancesLockEnabled = false;
            hardwareLockEnabled = false;
            evaluationTime = 0;
            evaluationTimeUsed = 0;
            // licenseFile and hardwareId both start with the string returned for the same
            // argument.
            licenseFile = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(166488);
            hardwareId = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(166488);
            maxUses = 1;
            usesCount = 0;
            maxInstances = 1;
            evaluationType = bY10BOrcCcxB1PBGAs.bhRGrrgJv0I38gRwBN.Trial_Days;
            expirationDate = DateTime.Now;
            licenseValues = new SortedList();
            licenseData = new byte[0];
        }

        /// <summary>
        /// Restores the static-constructor defaults for every field except licenseFile and
        /// expirationDate, which keep their current values.
        /// </summary>
        internal static void Reset()
        {
            licensed = false;
            evaluationLockEnabled = false;
            expirationDateLockEnabled = false;
            usesLockEnabled = false;
            instancesLockEnabled = false;
            hardwareLockEnabled = false;
            evaluationTime = 0;
            evaluationTimeUsed = 0;
            hardwareId = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(166488);
            maxUses = 1;
            usesCount = 0;
            maxInstances = 1;

            evaluationType = bY10BOrcCcxB1PBGAs.bhRGrrgJv0I38gRwBN.Trial_Days;
            // New instances are created rather than the old ones being cleared, so a list or array
            // handed out earlier is not emptied.
            licenseValues = new SortedList();
            licenseData = new byte[0];
        }

        /// <summary>
        /// Delegate types for the four events: the confirmation check and reactivation return bool,
        /// invalidation returns a string, and loading receives the license bytes.
        /// </summary>
        public delegate bool CheckConfirmationCodeEventHandler(string harwareID, string confirmationCode);

        public delegate string InvalidateLicenseEventHandler();

        public delegate void LoadLicenseEventHandler(byte[] license);

        public delegate bool ReactivateLicenseEventHandler(string code);

        /// <summary>
        /// Subscribes without a lock: copy the current list, build the combined list, and store it
        /// only if the field still holds the copy.
        /// </summary>
        public static event InvalidateLicenseEventHandler InvalidatingLicense
        {
            add
            {
                InvalidateLicenseEventHandler invalidateLicenseEventHandler = invalidateLicenseHandler;
                InvalidateLicenseEventHandler invalidateLicenseEventHandler2;
                do
                {
                    invalidateLicenseEventHandler2 = invalidateLicenseEventHandler;
                    InvalidateLicenseEventHandler value2 = (InvalidateLicenseEventHandler)Delegate.Combine(invalidateLicenseEventHandler2, value);
                    // CompareExchange returns the value it found, and the loop retries when that
                    // differs from the copy. Example: two threads adding A and B at once both read
                    // null; one stores A, the other gets A back, retries, and stores A+B.
                    invalidateLicenseEventHandler = System.Threading.Interlocked.CompareExchange(ref invalidateLicenseHandler, value2, invalidateLicenseEventHandler2);
                }
                while (invalidateLicenseEventHandler != invalidateLicenseEventHandler2);
            }
            remove
            {
                InvalidateLicenseEventHandler invalidateLicenseEventHandler = invalidateLicenseHandler;
                InvalidateLicenseEventHandler invalidateLicenseEventHandler2;
                do
                {
                    invalidateLicenseEventHandler2 = invalidateLicenseEventHandler;
                    // Delegate.Remove returns the list unchanged when the handler is not in it, so
                    // removing an unknown handler ends after one pass.
                    InvalidateLicenseEventHandler value2 = (InvalidateLicenseEventHandler)Delegate.Remove(invalidateLicenseEventHandler2, value);
                    invalidateLicenseEventHandler = System.Threading.Interlocked.CompareExchange(ref invalidateLicenseHandler, value2, invalidateLicenseEventHandler2);
                }
                while (invalidateLicenseEventHandler != invalidateLicenseEventHandler2);
            }
        }

        /// <summary>
        /// The result comes entirely from znxYHD2bBXLDxHbbn5Q.mnXVjhLkuzfP; no field of this class
        /// is read or changed here.
        /// </summary>
        public static string InvalidateLicense() => X8fwul2ReKxRTUSxO58.znxYHD2bBXLDxHbbn5Q.mnXVjhLkuzfP();

        /// <summary>
        /// Same compare-and-swap add and remove pattern as InvalidatingLicense, applied to
        /// checkConfirmationCodeHandler.
        /// </summary>
        public static event CheckConfirmationCodeEventHandler CheckingConfirmationCode
        {
            add
            {
                CheckConfirmationCodeEventHandler checkConfirmationCodeEventHandler = checkConfirmationCodeHandler;
                CheckConfirmationCodeEventHandler checkConfirmationCodeEventHandler2;
                do
                {
                    checkConfirmationCodeEventHandler2 = checkConfirmationCodeEventHandler;
                    CheckConfirmationCodeEventHandler value2 = (CheckConfirmationCodeEventHandler)Delegate.Combine(checkConfirmationCodeEventHandler2, value);
                    checkConfirmationCodeEventHandler = System.Threading.Interlocked.CompareExchange(ref checkConfirmationCodeHandler, value2, checkConfirmationCodeEventHandler2);
                }
                while (checkConfirmationCodeEventHandler != checkConfirmationCodeEventHandler2);
            }
            remove
            {
                CheckConfirmationCodeEventHandler checkConfirmationCodeEventHandler = checkConfirmationCodeHandler;
                CheckConfirmationCodeEventHandler checkConfirmationCodeEventHandler2;
                do
                {
                    checkConfirmationCodeEventHandler2 = checkConfirmationCodeEventHandler;
                    CheckConfirmationCodeEventHandler value2 = (CheckConfirmationCodeEventHandler)Delegate.Remove(checkConfirmationCodeEventHandler2, value);
                    checkConfirmationCodeEventHandler = System.Threading.Interlocked.CompareExchange(ref checkConfirmationCodeHandler, value2, checkConfirmationCodeEventHandler2);
                }
                while (checkConfirmationCodeEventHandler != checkConfirmationCodeEventHandler2);
            }
        }

        /// <summary>
        /// Passes both strings through unchanged and in the same order; the bool result comes from
        /// znxYHD2bBXLDxHbbn5Q.
        /// </summary>
        public static bool CheckConfirmationCode(string hardwareIdentifier, string confirmationCode) => X8fwul2ReKxRTUSxO58.znxYHD2bBXLDxHbbn5Q.ZrRNvHlikiwq(hardwareIdentifier, confirmationCode);

        /// <summary>
        /// Raises LoadingLicense; the null check skips the call when nothing is subscribed, which
        /// would otherwise throw NullReferenceException.
        /// </summary>
        internal void OnLoadLicense(byte[] license)
        {
            if (loadLicenseHandler != null)
            {
                loadLicenseHandler(license);
            }
        }

        /// <summary>
        /// Same compare-and-swap subscription pattern, on loadLicenseHandler.
        /// </summary>
        public static event LoadLicenseEventHandler LoadingLicense
        {
            add
            {
                LoadLicenseEventHandler loadLicenseEventHandler = loadLicenseHandler;
                LoadLicenseEventHandler loadLicenseEventHandler2;
                do
                {
                    loadLicenseEventHandler2 = loadLicenseEventHandler;
                    LoadLicenseEventHandler value2 = (LoadLicenseEventHandler)Delegate.Combine(loadLicenseEventHandler2, value);
                    loadLicenseEventHandler = System.Threading.Interlocked.CompareExchange(ref loadLicenseHandler, value2, loadLicenseEventHandler2);
                }
                while (loadLicenseEventHandler != loadLicenseEventHandler2);
            }
            remove
            {
                LoadLicenseEventHandler loadLicenseEventHandler = loadLicenseHandler;
                LoadLicenseEventHandler loadLicenseEventHandler2;
                do
                {
                    loadLicenseEventHandler2 = loadLicenseEventHandler;
                    LoadLicenseEventHandler value2 = (LoadLicenseEventHandler)Delegate.Remove(loadLicenseEventHandler2, value);
                    loadLicenseEventHandler = System.Threading.Interlocked.CompareExchange(ref loadLicenseHandler, value2, loadLicenseEventHandler2);
                }
                while (loadLicenseEventHandler != loadLicenseEventHandler2);
            }
        }

        /// <summary>
        /// Null and an empty array are both replaced with a one-byte array holding 0, so the next
        /// step never gets either of them; a non-empty array is passed on as the same reference.
        /// </summary>
        public static void LoadLicense(byte[] license)
        {
            byte[] array = license;
            if (license == null || license.Length == 0)
            {
                byte[] array2 = new byte[1];
                array = array2;
            }
            // A new znxYHD2bBXLDxHbbn5Q is created on each call, so no instance is kept between
            // loads.
            new znxYHD2bBXLDxHbbn5Q().norW5Vy72P(array);
        }

        /// <summary>
        /// Same compare-and-swap subscription pattern, on reactivateLicenseHandler.
        /// </summary>
        public static event ReactivateLicenseEventHandler ReactivatingLicense
        {
            add
            {
                ReactivateLicenseEventHandler reactivateLicenseEventHandler = reactivateLicenseHandler;
                ReactivateLicenseEventHandler reactivateLicenseEventHandler2;
                do
                {
                    reactivateLicenseEventHandler2 = reactivateLicenseEventHandler;
                    ReactivateLicenseEventHandler value2 = (ReactivateLicenseEventHandler)Delegate.Combine(reactivateLicenseEventHandler2, value);
                    reactivateLicenseEventHandler = System.Threading.Interlocked.CompareExchange(ref reactivateLicenseHandler, value2, reactivateLicenseEventHandler2);
                }
                while (reactivateLicenseEventHandler != reactivateLicenseEventHandler2);
            }
            remove
            {
                ReactivateLicenseEventHandler reactivateLicenseEventHandler = reactivateLicenseHandler;
                ReactivateLicenseEventHandler reactivateLicenseEventHandler2;
                do
                {
                    reactivateLicenseEventHandler2 = reactivateLicenseEventHandler;
                    ReactivateLicenseEventHandler value2 = (ReactivateLicenseEventHandler)Delegate.Remove(reactivateLicenseEventHandler2, value);
                    reactivateLicenseEventHandler = System.Threading.Interlocked.CompareExchange(ref reactivateLicenseHandler, value2, reactivateLicenseEventHandler2);
                }
                while (reactivateLicenseEventHandler != reactivateLicenseEventHandler2);
            }
        }

        /// <summary>
        /// The code string goes straight to znxYHD2bBXLDxHbbn5Q.goi348hf283zrnAR, which alone
        /// decides the result.
        /// </summary>
        public static bool ReactivateLicense(string code) => X8fwul2ReKxRTUSxO58.znxYHD2bBXLDxHbbn5Q.goi348hf283zrnAR(code);

        /// <summary>
        /// FileMode.Open makes a missing file throw before anything is read; an empty file yields a
        /// zero-length array, which LoadLicense turns into {0}.
        /// </summary>
        public static void LoadLicenseFile(string path)
        {
            System.IO.FileStream fileStream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            // The buffer is sized from the stream length, so a 512-byte file gives a 512-byte
            // array.
            byte[] array = new byte[fileStream.Length];
            fileStream.Read(array, 0, array.Length);
            // The stream is closed before LoadLicense runs, so the file is not held open during
            // loading.
            fileStream.Close();
            LicenseStatus.LoadLicense(array);
        }

        /// <summary>
        /// Reports the stored flag only; nothing here looks at the lock flags, dates or counts.
        /// </summary>
        public static bool IsLicensed() => licensed;

        public static void SetLicensed(bool value)
        {
            licensed = value;
        }

        public static string GetLicenseFile() => licenseFile;

        public static void SetLicenseFile(string value)
        {
            licenseFile = value;
        }

        /// <summary>
        /// Stores and returns the string as given, with no computation; GetHardwareId below is the
        /// method that builds an ID.
        /// </summary>
        public static string License_HardwareID
        {
            get
            {
                return hardwareId;
            }
            set
            {
                hardwareId = value;
            }
        }

        public static bool IsEvaluationLockEnabled() => evaluationLockEnabled;

        public static void SetEvaluationLockEnabled(bool value)
        {
            evaluationLockEnabled = value;
        }

        public static bool IsExpirationDateLockEnabled() => expirationDateLockEnabled;

        public static void SetExpirationDateLockEnabled(bool value)
        {
            expirationDateLockEnabled = value;
        }

        public static bool IsUsesLockEnabled() => usesLockEnabled;

        public static void SetUsesLockEnabled(bool value)
        {
            usesLockEnabled = value;
        }

        public static bool IsInstancesLockEnabled() => instancesLockEnabled;

        public static void SetInstancesLockEnabled(bool value)
        {
            instancesLockEnabled = value;
        }

        public static bool IsHardwareLockEnabled() => hardwareLockEnabled;

        public static void SetHardwareLockEnabled(bool value)
        {
            hardwareLockEnabled = value;
        }

        public static int GetEvaluationTime() => evaluationTime;

        public static void SetEvaluationTime(int value)
        {
            evaluationTime = value;
        }

        public static int GetEvaluationTimeUsed() => evaluationTimeUsed;

        public static void SetEvaluationTimeUsed(int value)
        {
            evaluationTimeUsed = value;
        }

        public static int GetMaxInstances() => maxInstances;

        public static void SetMaxInstances(int value)
        {
            maxInstances = value;
        }

        public static int GetMaxUses() => maxUses;

        public static void SetMaxUses(int value)
        {
            maxUses = value;
        }

        public static int GetUsesCount() => usesCount;

        public static void SetUsesCount(int value)
        {
            usesCount = value;
        }

        public static bY10BOrcCcxB1PBGAs.bhRGrrgJv0I38gRwBN GetEvaluationType() => evaluationType;

        public static void SetEvaluationType(bY10BOrcCcxB1PBGAs.bhRGrrgJv0I38gRwBN value)
        {
            evaluationType = value;
        }

        /// <summary>
        /// Returns and stores the array reference itself, so a caller's later changes to that array
        /// are seen here.
        /// </summary>
        public static byte[] GetLicenseData() => licenseData;

        public static void SetLicenseData(byte[] value)
        {
            licenseData = value;
        }

        /// <summary>
        /// Stored and returned as given; nothing in this class compares it with the current time.
        /// </summary>
        public static DateTime GetExpirationDate() => expirationDate;

        public static void SetExpirationDate(DateTime value)
        {
            expirationDate = value;
        }

        /// <summary>
        /// Returns the live list, so callers adding entries change the shared license values
        /// directly.
        /// </summary>
        public static SortedList GetLicenseValues() => licenseValues;
        public static void SetLicenseValues(SortedList value)
        {
            licenseValues = value;
        }
        /// <summary>
        /// Arguments are passed in a different order than declared: mainboard, network, processor,
        /// disk. Keep that order when editing, because all four are bool and a swap would still
        /// compile.
        /// </summary>
        public static string GetHardwareId(bool includeProcessor, bool includeMainboard, bool includeDisk, bool includeNetwork) => gMbYNY2pRyDvXmgBs26.ulfxpD2NATeM6xniLw5.dX60qSrDD9(includeMainboard, includeNetwork, includeProcessor, includeDisk);
    }
}
