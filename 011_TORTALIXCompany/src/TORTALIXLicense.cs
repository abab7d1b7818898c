/*
 * Wraps an IDotNetReactor protection object to answer licensing questions: whether the program is
 * protected, licensed, in trial, expired or otherwise barred from running, and what the license
 * grants. Initialize must run first, because every reactor-backed getter dereferences the stored
 * instance; it loads the license file kept in the shared product storage folder and records a
 * summary under the "License" system-info item. License fields are read lazily from the reactor's
 * key/value list and cached in static fields whose sentinels (null, -1, DateTime.MinValue) mean
 * not yet read; LoadStoredLicense resets those sentinels so a newly registered license is reread.
 * Hosts can add their own veto through the TORTALIXLicenseValid event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TORTALIX.General;

namespace TORTALIX.Company
{
    /// <summary>
    /// Represents a product-specific license that specifies the product and the production company.
    /// </summary>
    public static class TORTALIXLicense
    {
        /// <summary>
        /// Set by Initialize; all reactor-backed members below depend on it.
        /// </summary>
        private static IDotNetReactor _DotNetReactor;

        private static bool _TestVersion;
        private static bool _FreeApplication = false;
        /// <summary>
        /// null means not yet asked from the reactor; unlike the license caches, LoadStoredLicense
        /// does not reset this one.
        /// </summary>
        private static bool? _EvaluationLock = null;
        private static bool? _Licensed = null;

        private static string _LicenseName = null;
        private static string _LicenseModules = null;
        /// <summary>
        /// -1 is the not-read sentinel because 0 is a real value meaning no user limit.
        /// </summary>
        private static int _LicenseUsers = -1;
        /// <summary>
        /// DateTime.MinValue rather than null marks these as unread, since null is a valid cached
        /// answer meaning no date.
        /// </summary>
        private static DateTime? _LicenseExpiryDate = DateTime.MinValue;
        private static DateTime? _LicenseSoftwareUpToDate = DateTime.MinValue;
        private static bool _LicenseModuleNeededForServer = false;

        /// <summary>
        /// Initialize the license manager with the Dot Net Reactor protection data.  Also loads the license if the application is protected.
        /// </summary>
        /// <param name="DotNetReactor"></param>
        public static void Initialize(IDotNetReactor DotNetReactor)
        {
            // Stored before Protected is tested, because its getters query this instance.
            _DotNetReactor = DotNetReactor;

            // if protected, load license
            if (Protected)
            {
                string ErrMsg;
                // The result and message are not used here; FillSystemInfo then describes whatever
                // state the reactor reports after the attempt.
                LoadStoredLicense(out ErrMsg);
            }
            FillSystemInfo();
        }

        /// <summary>
        /// Returns true if this is a test version.
        /// </summary>
        public static bool TestVersion
        {
            get
            {
                return _TestVersion;
            }
            set
            {
                _TestVersion = value;
            }
        }

        /// <summary>
        /// Returns true if this is a free version.
        /// </summary>
        public static bool FreeApplication
        {
            get
            {
                return _FreeApplication;
            }
            set
            {
                _FreeApplication = value;
            }
        }

        private static bool EvaluationLock
        {
            get
            {
                // Queried from the reactor on first use and cached for the life of the process.
                if (_EvaluationLock == null)
                    _EvaluationLock = _DotNetReactor.Evaluation_Lock_Enabled;

                return (bool)_EvaluationLock;
            }
        }

        /// <summary>
        /// Returns true if the program is protected (the protection module must be installed).
        /// </summary>
        public static bool Protected
        {
            get
            {
                // Either an evaluation lock or a loaded license counts as protection; with
                // neither, RunNotAllowed skips every run check.
                return EvaluationLock || Licensed;
            }
        }

        /// <summary>
        /// Returns true if there is a valid license loaded.
        /// </summary>
        public static bool Licensed
        {
            get
            {
                // Cached until LoadStoredLicense clears it back to null.
                if (_Licensed == null)
                    _Licensed = _DotNetReactor.Licensed;

                return (bool)_Licensed;
            }
        }

        /// <summary>
        /// If the software is licensed this returns the license name (email address or company name).
        /// </summary>
        public static string LicenseName
        {
            get
            {
                if (_LicenseName == null)
                {
                    // Free applications report an empty name and unlicensed ones the literal
                    // Unlicensed; otherwise the value stored under the LicenseName key is fetched
                    // by index lookup.
                    if (FreeApplication)
                        _LicenseName = string.Empty;
                    else if (!Licensed)
                        _LicenseName = "Unlicensed";
                    else
                        _LicenseName = _DotNetReactor.KeyValueList.GetByIndex(_DotNetReactor.KeyValueList.IndexOfKey("LicenseName")).ToString();
                }
                return _LicenseName;
            }
        }
        /// <summary>
        /// Returns the modules license as a string.
        /// </summary>
        public static string LicenseModules
        {
            get
            {
                if (_LicenseModules == null)
                {
                    // A missing Modules key yields an empty string, so ModuleLicensed then returns
                    // false for any non-empty name.
                    if (FreeApplication)
                        _LicenseModules = string.Empty;
                    else if (!Licensed)
                        _LicenseModules = string.Empty;
                    else if (!(_DotNetReactor.KeyValueList.ContainsKey("Modules")))
                        _LicenseModules = string.Empty;
                    else
                        _LicenseModules = _DotNetReactor.KeyValueList.GetByIndex(_DotNetReactor.KeyValueList.IndexOfKey("Modules")).ToString();
                }
                return _LicenseModules;
            }
        }

        /// <summary>
        /// Returns true of the requested module is included in the license.
        /// </summary>
        /// <param name="ModuleName"></param>
        /// <returns></returns>
        public static bool ModuleLicensed(string ModuleName)
        {
            // Case-insensitive substring test on the whole modules string: with modules
            // "Server;Free", ModuleLicensed("free") lowercases both to "server;free" and "free"
            // and returns true.
            return LicenseModules.ToLower().Contains(ModuleName.ToLower());
        }

        /// <summary>
        /// Returns true if the software is licensed for free.
        /// </summary>
        public static bool FreeLicense
        {
            get
            {
                return Protected && Licensed && ModuleLicensed("Free");
            }
        }

        /// <summary>
        /// Returns the maximum number of users for the license.  If zero, there is no limit.
        /// </summary>
        public static int LicenseUsers
        {
            get
            {
                if (_LicenseUsers == -1)
                {
                    // Zero is returned for free and unlicensed cases; for a licensed copy the
                    // Users value goes through Convert.ToInt32, so a stored "5" gives 5.
                    if (FreeApplication)
                        _LicenseUsers = 0;
                    else if (!Licensed)
                        _LicenseUsers = 0;
                    else
                        _LicenseUsers = System.Convert.ToInt32(_DotNetReactor.KeyValueList.GetByIndex(_DotNetReactor.KeyValueList.IndexOfKey("Users")));
                }
                return _LicenseUsers;
            }
        }

        /// <summary>
        /// Returns the expiry date of the license.  If there is no expiry date, returns null;
        /// </summary>
        public static DateTime? LicenseExpiryDate
        {
            get
            {
                // The comparison is against the MinValue sentinel; once null is cached the test is
                // false and null is returned without rereading.
                if ((DateTime?)_LicenseExpiryDate == DateTime.MinValue)
                {
                    if (FreeApplication)
                        _LicenseExpiryDate = null;
                    else if (!Licensed)
                        _LicenseExpiryDate = null;
                    else if (!(_DotNetReactor.KeyValueList.ContainsKey("Expiry")))
                        _LicenseExpiryDate = null;
                    else
                        _LicenseExpiryDate = _DotNetReactor.KeyValueList.GetByIndex(_DotNetReactor.KeyValueList.IndexOfKey("Expiry")).ToString().Replace('-','/').FromStandardString();
                }
                // Callers compare this nullable with <; a null date makes such a lifted comparison
                // false, so a license without expiry never counts as expired.
                return _LicenseExpiryDate;
            }
        }

        /// <summary>
        /// Returns true if the license has expired.
        /// </summary>
        public static bool LicenseExpired => LicenseExpiryDate < DateTime.Today;

        /// <summary>
        /// Returns true of the license date is earlier than the program build date.
        /// </summary>
        public static bool LicenseNoLongerValidForSoftwareCreatedDate => LicenseSoftwareUpToDate < ProgramInfo.CreatedDate;

        /// <summary>
        /// Returns the date from which to end running software created after the date.
        /// </summary>
        public static DateTime? LicenseSoftwareUpToDate
        {
            get
            {
                if ((DateTime?)_LicenseSoftwareUpToDate == DateTime.MinValue)
                {    
                    // Only the licensed state and presence of the SoftwareUpToDate key decide the
                    // value; without either the result is null, which makes
                    // LicenseNoLongerValidForSoftwareCreatedDate false.
                    if (!Licensed)
                        _LicenseSoftwareUpToDate = null;
                    else if (!(_DotNetReactor.KeyValueList.ContainsKey("SoftwareUpToDate")))
                        _LicenseSoftwareUpToDate = null;
                    else
                        _LicenseSoftwareUpToDate = _DotNetReactor.KeyValueList.GetByIndex(_DotNetReactor.KeyValueList.IndexOfKey("SoftwareUpToDate")).ToString().Replace('-', '/').FromStandardString();
                }
                return _LicenseSoftwareUpToDate;
            }
        }

        /// <summary>
        /// whether specifically a valid license key must be used on a server (a FREE license is always valid)
        /// </summary>
        public static bool LicenseModuleNeededForServer
        {
            get
            {
                return _LicenseModuleNeededForServer;
            }
            set
            {
                _LicenseModuleNeededForServer = value;
            }
        }

        /// <summary>
        /// true if valid for everybody including servers, false if it needs a valid key to run on a server
        /// </summary>
        public static bool LicenseInvalidForServer => Licensed && LicenseModuleNeededForServer && WinTools.IsServer && !ModuleLicensed("server") && !ModuleLicensed("portable");

        /// <summary>
        /// Returns true if the license is invalid because of a custom test on the TORTALIXLicenseValid event.
        /// </summary>
        /// <param name="Reason"></param>
        /// <returns></returns>
        public static bool LicenseInvalidForOtherReason(out string Reason)
        {
            // Reason starts empty so callers get a non-null string when no check runs; unlicensed
            // copies return false without raising the event.
            Reason = string.Empty;
            
            if (!Licensed)
                return false;

            // Reason in the args starts null; a handler vetoes by assigning text, and since every
            // subscriber receives the same args object a later handler can overwrite or clear an
            // earlier one's reason.
            TORTALIXLicenseValidEventArgs e = new TORTALIXLicenseValidEventArgs();

            OnTORTALIXLicenseValid(e);

            Reason = e.Reason;

            // Even an empty string set by a handler counts as a veto, because only null means
            // acceptance.
            return Reason != null;
        }

        /// <summary>
        /// Returns the number of trial days.
        /// </summary>
        public static int TrialDays
        {
            get
            {
                if (FreeApplication) return 0;
                return _DotNetReactor.Evaluation_Time;
            }
        }

        /// <summary>
        /// Returns the number of trial days left.
        /// </summary>
        public static int TrialDaysLeft
        {
            get
            {
                if (FreeApplication) return 0;
                // Clamped at zero: with 30 trial days and the reactor reporting 35 for
                // Evaluation_Time_Current, 30 - 35 = -5 becomes 0.
                return Math.Max(0, TrialDays - _DotNetReactor.Evaluation_Time_Current);
            }
        }

        /// <summary>
        /// Returns true if the trial has expired.
        /// </summary>
        public static bool TrialExpired
        {
            get
            {
                if (FreeApplication)
                    return false;
                // A loaded license overrides the trial count; otherwise the trial is over once no
                // days are left.
                return !Licensed && TrialDaysLeft < 1;
            }
        }
        /// <summary>
        /// returns true if the software should not be run
        /// </summary>
        public static bool RunNotAllowed
        {
            get
            {
                string Reason;
                // Nothing blocks an unprotected build. The checks short-circuit left to right, so
                // the TORTALIXLicenseValid event is raised only when every earlier check passes.
                return Protected && (TrialExpired || LicenseExpired || LicenseNoLongerValidForSoftwareCreatedDate || LicenseInvalidForServer || LicenseInvalidForOtherReason(out Reason));
            }
        }

        /// <summary>
        /// Writes one readable summary of the license state to the "License" system-info item,
        /// checking a licensed copy in the order expiry, build date, server restriction and custom
        /// reason before falling back to the full details.
        /// </summary>
        public static void FillSystemInfo()
        {
            if (!Protected)
                SystemInfo.SetItem("License", "NOT PROTECTED, DO NOT DISTRIBUTE");

            // Free applications keep only the not-protected text, if any; other builds set the
            // item again below, and unprotected ones, being unlicensed, fall into the trial
            // branch.
            if (!FreeApplication)
            {
                if (Licensed)
                {
                    if (LicenseExpired)
                        SystemInfo.SetItem("License", "License expired");
                    else if (LicenseNoLongerValidForSoftwareCreatedDate)
                        SystemInfo.SetItem("License", "License not valid for newer software");
                    else if (LicenseInvalidForServer)
                        SystemInfo.SetItem("License", "License does not permit running on a server");
                    else
                    {
                        string Reason;

                        if (LicenseInvalidForOtherReason(out Reason))
                            SystemInfo.SetItem("License", Reason);
                        else
                        {
                            // Optional parts start empty so absent dates or modules add no label;
                            // a license named X with no modules, 5 users and no dates gives
                            // "Name:X Users:5".
                            string sExpiry = string.Empty;
                            string sUpToDate = string.Empty;
                            if ((DateTime?)LicenseExpiryDate != null)
                                sExpiry = " Expiry:" + DateTools.ToString((DateTime)LicenseExpiryDate);
                            if ((DateTime?)LicenseSoftwareUpToDate != null)
                                sUpToDate = " Run software created up to:" + DateTools.ToString((DateTime)LicenseSoftwareUpToDate);
                            string sModules = string.Empty;

                            if (LicenseModules != string.Empty)
                                sModules = " Modules:" + LicenseModules;
                            SystemInfo.SetItem("License", "Name:" + LicenseName + sModules + " Users:" + LicenseUsers.ToString() + sExpiry + sUpToDate);
                        }
                    }
                }
                else // not licensed so trial
                {
                    // An unexpired trial with 12 days left reads "Trial days left 12".
                    if (TrialExpired)
                        SystemInfo.SetItem("License", "Trial expired");
                    else
                        SystemInfo.SetItem("License", "Trial days left " + TrialDaysLeft.ToString());
                }
            }
        }

        /// <summary>
        /// The all-users product storage folder plus the product-named .ajcl file; RegisterLicense
        /// copies licenses here and LoadStoredLicense reads them from here.
        /// </summary>
        private static string LicenseStoragePath
        {
            get
            {
                char cSep = System.IO.Path.DirectorySeparatorChar;
                return SettingsStore.StorageFolder(SettingsStoreLocation.AllUsersProductLevel) + cSep + LicenseStorageFileName;
            }
        }

        /// <summary>
        /// The same file name placed next to the executable.
        /// </summary>
        private static string LicenseProgramPath
        {
            get
            {
                return FileTools.CombinePath(FileTools.GetFilePath(Application.ExecutablePath), LicenseStorageFileName);
            }
        }
        private static string LicenseStorageFileName
        {
            get
            {
                // Built from SystemInfo.ProductName, the same value the Product line of a license
                // must match.
                return SystemInfo.ProductName + ".ajcl";
            }
        }

        private static bool LoadStoredLicense(out string ErrorMessage)
        {
            // Clearing every cache first makes the getters reread the reactor after LoadLicense
            // below; Licensed in particular must be reset or the check after loading would return
            // the value cached during Initialize.
            _Licensed = null;
            _LicenseName = null;
            _LicenseModules = null;
            _LicenseUsers = -1;
            _LicenseExpiryDate = DateTime.MinValue;
            _LicenseSoftwareUpToDate = DateTime.MinValue;

            ErrorMessage = string.Empty;

            string sPath = LicenseStoragePath;
            // A missing file is the only failure that deletes nothing.
            if (!FileTools.FileExists(sPath))
            {
                ErrorMessage = "License does not exist";
                return false;
            }

            // read the license file
            string sProduct = null;
            string sName = null;
            string sKey = null;
            int iUsers = 0;
            byte[] bytLicense = null;
            try
            {
                using (System.IO.StreamReader myStream = new System.IO.StreamReader(sPath))
                {
                    string sLine;

                    sLine = myStream.ReadLine();
                    // The first line must match exactly, with no trimming, or the file is
                    // rejected.
                    if (sLine != "TORTALIX Software License")
                        throw new Exception("Not an TORTALIX Software license file");

                    while (!myStream.EndOfStream)
                    {
                        // Blank lines are skipped; every other line is split at '=' into a
                        // case-insensitive name and a trimmed value.
                        sLine = myStream.ReadLine().Trim();

                        if (sLine != string.Empty)
                        {
                            string sWhat = sLine.TextBeforeItem("=", true);
                            string sValue = sLine.TextAfterItem("=", false).Trim();
                            switch (sWhat.ToLower())
                            {
                                case "product":
                                    sProduct = sValue;
                                    break;
                                case "modules":
                                    break;
                                case "name":
                                    sName = sValue;
                                    break;
                                case "address":
                                    break;
                                case "users":
                                    // int.Parse throws on non-numeric text, which lands in the
                                    // catch below and rejects the file.
                                    iUsers = int.Parse(sValue);
                                    break;
                                case "expiry":
                                    sValue.Replace('.', '/').FromStandardString();
                                    break;
                                case "created":
                                    sValue.Replace('.', '/').FromStandardString();
                                    break;
                                case "softwareuptodate":
                                    sValue.Replace('.', '/').FromStandardString();
                                    break;
                                case "key":
                                    sKey = sValue;
                                    break;
                                // Any name outside the listed ones rejects the whole file.
                                default:
                                    throw new Exception("Invalid license format, unknown data name: " + sWhat);
                            }
                        }
                    }

                    if (sProduct == null)
                        throw new Exception("Missing Product");

                    if (sName == null)
                        throw new Exception("Missing Name");

                    // Zero doubles as not seen, so Users=0 is rejected the same as a missing line.
                    if (iUsers == 0)
                        throw new Exception("Missing Users");

                    if (sKey == null)
                        throw new Exception("Missing Key");

                }
            }
            catch (Exception myEx)
            {
                // Every failure after the file is found deletes the stored copy, so a rejected
                // license is not read again on the next start.
                ErrorMessage = "Error reading license file: " + myEx.Message;
                FileTools.DeleteFile(sPath, true);
                return false;
            }
            // Compared with the running product name using ordinary case-sensitive string
            // equality.
            if (sProduct != SystemInfo.ProductName)
            {
                ErrorMessage = "License is not for this product";
                FileTools.DeleteFile(sPath, true);
                return false;
            }
            try
            {
                // Non-hex characters or an odd length throw here and are reported as a corrupted
                // key.
                bytLicense = HexStrToBytes(sKey);
            }
            catch (Exception myEx)
            {
                ErrorMessage = "License key is corrupted: " + myEx.Message;
                FileTools.DeleteFile(sPath, true);
                return false;
            }

            try
            {
                // The reactor decides validity; Licensed queries it afresh because its cache was
                // cleared above.
                _DotNetReactor.LoadLicense(bytLicense);
                if (!Licensed)
                {
                    ErrorMessage = "License is invalid";
                    FileTools.DeleteFile(sPath, true);
                    return false;
                }
            }
            catch (Exception myEx)
            {
                ErrorMessage = "License key is corrupted: " + myEx.Message;
                FileTools.DeleteFile(sPath, true);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Reads two characters per byte, so "0AFF" gives 0x0A and 0xFF; an odd-length string fails
        /// when reading the missing second character of the last pair.
        /// </summary>
        private static byte[] HexStrToBytes(string Hex)
        {
            List<byte> myBytes = new List<byte>();
            for (int i = 0; i < Hex.Length; i += 2)
                myBytes.Add(byte.Parse(Hex[i].ToString() + Hex[i + 1].ToString(), System.Globalization.NumberStyles.HexNumber));
            return myBytes.ToArray();
        }

        /// <summary>
        /// Force the program to use the license provided and return true if the license is valid.
        /// </summary>
        /// <param name="NewLicenseFileName"></param>
        /// <param name="ErrorMessage"></param>
        /// <returns></returns>
        public static bool RegisterLicense(string NewLicenseFileName, out string ErrorMessage)
        {
            // Copies the chosen file to the storage path and loads it from there; when loading
            // fails, LoadStoredLicense deletes that copy.
            FileTools.CopyFile(NewLicenseFileName, LicenseStoragePath, true, true);

            return LoadStoredLicense(out ErrorMessage);
        }

        /// <summary>
        /// Prompts the user for their license file and returns true if registration was succesful.
        /// </summary>
        /// <returns></returns>
        public static bool SelectLicenseToRegister()
        {
            // The EULA is shown with acceptance required; Cancel and a refusal confirmed with OK
            // both end registration.
            EulaForm frmEula = new EulaForm(true);
            if (frmEula.ShowDialog() != DialogResult.OK)
                return false;

            if (!frmEula.Accepted)
                return false;

            WinControls.Prompt.Info("To register this software you need a license file which you will have received from TORTALIX Software.  This file needs to be saved onto your disk so you can load it using the following file selector window.");

            OpenFileDialog myDlg = new OpenFileDialog();
            myDlg.Filter = "License files (*.ajcl)|*.ajcl";
            if (myDlg.ShowDialog() != DialogResult.OK)
                return false;


            string ErrorMsg;
            // Load errors are shown with a request to contact support; the checks that follow
            // repeat those of RunNotAllowed except the trial, so a file that loads but cannot be
            // used still returns false.
            if (!RegisterLicense(myDlg.FileName, out ErrorMsg))
            {
                WinControls.Prompt.Error(ErrorMsg + Environment.NewLine + Environment.NewLine + "Please contact support.");
                return false;
            }

            if (LicenseExpired)
            {
                WinControls.Prompt.Info("Your license has expired");
                return false;
            }

            if (LicenseNoLongerValidForSoftwareCreatedDate)
            {
                // LicenseSoftwareUpToDate has a value here, since a null date makes the check
                // above false.
                WinControls.Prompt.Info("Your license is not valid for software created after " + DateTools.ToString((DateTime)LicenseSoftwareUpToDate));
                return false;
            }

            if (LicenseInvalidForServer)
            {
                WinControls.Prompt.Info("This license does not permit you to run the software on a server");
                return false;
            }

            string Reason;
            if (LicenseInvalidForOtherReason(out Reason))
            {
                WinControls.Prompt.Info(Reason);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Allows the abort of a license and specify the reason.
        /// </summary>
        public delegate void TORTALIXLicenseNotValidEventHandler(TORTALIXLicenseValidEventArgs e);
        /// <summary>
        /// Fires when a license is being checked for validity.
        /// </summary>
        public static event TORTALIXLicenseNotValidEventHandler TORTALIXLicenseValid;
        /// <summary>
        /// Raised only from LicenseInvalidForOtherReason, and only for licensed copies.
        /// </summary>
        private static void OnTORTALIXLicenseValid(TORTALIXLicenseValidEventArgs e)
        {
            if (TORTALIXLicenseValid != null)
                TORTALIXLicenseValid(e);
        }
        /// <summary>
        /// Prompts the user of licensed software if a license upgrade is being offered.  Returns true if an upgrade is available and is accepted.
        /// </summary>
        public static bool UpgradeOffer()
        {
            // Offers apply only to licensed copies whose license carries a SoftwareUpToDate date,
            // and only when an upgrade URL is set.
            if (!TORTALIXLicense.Licensed)
                return false;

            if (!TORTALIXLicense.LicenseSoftwareUpToDate.HasValue)
                return false;

            if (ProgramInfo.PuchaseUpgradeURL == null)
                return false;

            string Reason = null;
            DateTime dtExpiry = (DateTime)TORTALIXLicense.LicenseSoftwareUpToDate;

            // Two cases: the running build is newer than the licensed date, so it may not run; or
            // the date is today or earlier, so later builds will be refused. A date still in the
            // future with an older build gets no offer.
            if (TORTALIXLicense.LicenseNoLongerValidForSoftwareCreatedDate)
            {
                Reason = "Your license is not valid for this newer release of the software.  You must either update your license or run a release created before " + DateTools.ToString(dtExpiry) + ".\r\n\r\n" +
                        "Would you like to be able to run this version and get free updates and support for another year for 60% discount?";
            }
            else if (dtExpiry <= DateTime.Today)
            {
                Reason = "Your license only allows you to run versions of this software created before " + DateTools.ToString(dtExpiry) + ".\r\n\r\n" +
                        "Would you like to get free updates and support for another year for 60% discount?";
            }
            if (Reason == null)
                return false;

            if (!WinControls.Prompt.Confirm(
                "60% Upgrade offer" + "\r\n\r\n" +
                Reason + "\r\n\r\n" + "If you answer yes a browser will open and you will be taken to the purchase page.",
                true, !TORTALIXLicense.LicenseNoLongerValidForSoftwareCreatedDate, OptionalDialogStoreType.Cancel))
            {
                return false;
            }
            // The license's user count becomes the quantity, so a 5-user license appends
            // "&quantity=5" to the URL.
            FileTools.RunFile(ProgramInfo.PuchaseUpgradeURL + "&quantity=" + TORTALIXLicense.LicenseUsers.ToString());
            return true;
        }
    }

    /// <summary>
    /// Delivers information about an TORTALIX Software license check.
    /// </summary>
    public class TORTALIXLicenseValidEventArgs : System.EventArgs
    {
        /// <summary>
        /// Stays null until a handler sets it; null means the license is accepted.
        /// </summary>
        string _Reason;
        public TORTALIXLicenseValidEventArgs()
        {
        }
        /// <summary>
        /// Specify this reason why the license is not acceptable.
        /// </summary>
        public string Reason
        {
            get
            {
                return _Reason;
            }
            set
            {
                _Reason = value;
            }
        }
    }
}
