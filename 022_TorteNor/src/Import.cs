/*
 * Builds sync pairs from two sources: a project file in the current format, and a legacy INI
 * project. For the current format, the user may be asked for a password and then picks pairs in a
 * dialog. The legacy INI is translated key by key into one new SyncPair and, when a project is
 * passed, into that project's title, email and archiving settings. The legacy path reads the whole
 * INI under a busy indicator first. It then parses sections in a fixed order, because the FTP
 * section is consulted only once the second folder has been found to be an FTP address.
 * ImportImageType and ImportStrings are helpers used only by the legacy path.
 */
using TORTALIX.General;
using TORTALIX.WinControls;
using LorneTor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace TorteNor
{
    /// <summary>
    /// Keeps no fields of its own; each method works on its arguments, the dialogs it shows and the
    /// stores it creates.
    /// </summary>
    internal static class Import
    {
        //###########################################################################################################
        //###########################################################################################################
        internal static SyncPair[]    ImportCurrentProjectFormat (string FileName)
        {
            #region ask for the password if the file is encrypted
            // Returns null when the user cancels the password or picker dialog, or when the file
            // holds no pairs; otherwise it returns the picked pairs. The password stays null for
            // an unencrypted file and is passed unchanged to both stores.
            string EncryptionPassword = null;

            if (EncryptFile.IsEncryptedFile (FileName))
            {
                using (PasswordForm frmPWD = new PasswordForm())
                {
                    // Cancelling the password dialog ends the import with null before any file is
                    // read.
                    if (frmPWD.ShowDialog() != DialogResult.OK) return null;
                    EncryptionPassword = frmPWD.Password;
                }
            }
            #endregion ask for the password if the file is encrypted


            #region load project file - return null if there are no pairs
            // The main store is loaded first because its Settings supply the VolatileInfo object
            // that the second store is aimed at.
            SettingsStore<SyncProject> ss = new SettingsStore<SyncProject>(FileName);

            ss.EncryptionPassword = EncryptionPassword;
            // Load runs only after the password is set, so an encrypted file is read with it.
            ss.Load();

            SyncProject Project = ss.Settings;


            // The volatile data comes from a companion file at the same path with its extension
            // changed, read with the same password and directed at the project's VolatileInfo; the
            // store object itself is not kept.
            new SettingsStore<SyncProjectVolatile>
            {
                EncryptionPassword = EncryptionPassword,
                FileName           = FileTools.FileNameChangeExt (FileName, "ajcsv"),
                Settings           = Project.VolatileInfo
            }.Load (true, true);

            // An empty project informs the user and returns null, so callers get the same result
            // as for a cancel.
            if (Project.SyncPairs.Count == 0)
            {
                Prompt.Info (Strings.Get(30015));
                return null;
            }
            #endregion load project file - return null if there are no pairs


            #region let user pick pairs he wants to import
            // The picker is shown every pair of the loaded project; only the pairs it reports as
            // selected are imported.
            using (SyncPairPickerForm frmPickSyncPair = new SyncPairPickerForm())
            {
                frmPickSyncPair.Title = Strings.Get(30016);
                frmPickSyncPair.SyncPairs = Project.SyncPairs;

                if (frmPickSyncPair.ShowDialog() != DialogResult.OK) return null;

                // The selection is copied into a list so that the ids can be rewritten before the
                // array is built.
                List<SyncPair> PairsToImport = new List<SyncPair> (frmPickSyncPair.GetSelectedPairs());
                foreach (SyncPair SP in PairsToImport)
                {
                    // Each imported pair gets a new Guid, and its volatile info gets the same id
                    // so the two stay linked. This keeps pairs imported from the same file on
                    // different runs from sharing ids.
                    SP.Id = Guid.NewGuid();
                    SP.VolatileInfo.Id = SP.Id;
                }


                return PairsToImport.ToArray();
            }
            #endregion let user pick pairs he wants to import
        }

        //###########################################################################################################
        //###########################################################################################################
        internal static SyncPair  ImportOldProject (string FileName, SyncProject Project)
        {
            #region access INI file and read its contents
            // Converts a legacy INI project into one SyncPair. Project may be null; then only the
            // pair is filled, and the title, email and archiving keys are ignored. A failure in
            // the read propagates unwrapped, since the wrapping try starts after it.
            IniFile ini = new IniFile(FileName);

            // The busy indicator is switched off in the finally block, so a failed read does not
            // leave it on.
            AppStatus.BusyOn(Strings.Get(10061));
            try
            {
                ini.Read();
            }
            finally
            {
                AppStatus.BusyOff();
            }
            #endregion access INI file and read its contents


            // Any failure after the INI is read, including the messages thrown below, is rethrown
            // as one exception with a fixed message and the original as its inner exception.
            try
            {
                // BusyOn sits inside the outer try, and the inner finally turns it off. The busy
                // state is therefore cleared on return and on any parsing error, before that error
                // is wrapped.
                AppStatus.BusyOn(Strings.Get(10062));

                try
                {
                    SyncPair SP = new SyncPair();


                    #region section 'Description'
                    // Description is required; the first and second folders are read from this
                    // same section, not from sections of their own.
                    if (!ini.Sections.ContainsKey ("Description"))  throw new Exception(Strings.Get(10069));
                    IniFileSection Section = ini.Sections["Description"];

                    if (Section.ContainsKey ("ShortDescription")) SP.Description = Section["ShortDescription"];
                    if (Project != null) Project.Title                           = Section["ShortDescription"];
                    #endregion section 'Description'


                    #region first folder
                    if (!Section.ContainsKey ("First Folder")) throw new Exception(Strings.Get(10077));
                    // The first folder is always treated as a local Windows path, taken as
                    // written.
                    SP.LeftSyncLocation.FileSystemClass = typeof(FileSystemWindows);
                    SP.LeftSyncLocation.Path            = Section["First Folder"];
                    // The same ImageType key is applied to both locations.
                    if (Section.ContainsKey ("ImageType")) SP.LeftSyncLocation.ImageType = ImportImageType (Section["ImageType"]);
                    #endregion first folder


                    #region second folder
                    if (!Section.ContainsKey ("Second Folder")) throw new Exception(Strings.Get(10078));
                    if (Section["Second Folder"].StartsWith ("ftp://"))
                    {
                        SP.RightSyncLocation.FileSystemClass = typeof(TORTALIX.FTP.FileSystemFTP);
                        // Only the folder after the host is kept here, with slashes turned into the
                        // platform separator. The FTP root is rebuilt below once the account is known.
                        SP.RightSyncLocation.Path            = ("/" + StrTools.TextAfterItem (Section["Second Folder"].Substring (6), "/")).Replace ('/', Path.DirectorySeparatorChar);
                    }
                    else
                    {
                        SP.RightSyncLocation.FileSystemClass = typeof(FileSystemWindows);
                        // Any other value is taken as a local path exactly as written.
                        SP.RightSyncLocation.Path            = Section["Second Folder"];
                    }

                    if (Section.ContainsKey ("ImageType")) SP.RightSyncLocation.ImageType = ImportImageType (Section["ImageType"]);
                    #endregion second folder


                    #region section 'Second Folder\FTP'
                    // This block runs only after the second folder was judged to be FTP, since it
                    // extends the path built there.
                    if (SP.RightSyncLocation.FileSystemClass == typeof(TORTALIX.FTP.FileSystemFTP))
                    {
                        if (!ini.Sections.ContainsKey ("Second Folder\\FTP")) throw new Exception(Strings.Get(10079));
                        Section = ini.Sections["Second Folder\\FTP"];

                        if (!Section.ContainsKey ("FTPAccount")) throw new Exception(Strings.Get(10080));
                        // The path becomes FTP:, then the account, a colon and the folder from
                        // above. For example, account srv and folder \pub give FTP:srv:\pub on
                        // Windows.
                        SP.RightSyncLocation.Path = "FTP:" + Section["FTPAccount"] + ":" + SP.RightSyncLocation.Path;

                        // Port is parsed and printed again, so a non-numeric value throws and a
                        // padded one such as 0021 is stored as 21.
                        if (Section.ContainsKey ("Port"))         SP.RightSyncLocation.CustomSettings.Add ("Port",           int.Parse (Section["Port"]).ToString());
                        // Flags in this file are true only for the exact text 1; any other value,
                        // blank included, stores False.
                        if (Section.ContainsKey("FTPActive"))     SP.RightSyncLocation.CustomSettings.Add ("Active",          (Section["FTPActive"]     == "1").ToString());
                        // User name and password are both required for FTP pairs; their
                        // missing-key messages are fixed English text, not looked up through
                        // Strings.
                        if (!Section.ContainsKey ("UserName"))    throw new Exception("The FTP user name is missing.");
                                                                  // TrimEnd with an empty character array removes
                                                                  // trailing white space from the value returned by
                                                                  // Decrypt.Legacy.
                                                                  SP.RightSyncLocation.UserName = Decrypt.Legacy(Section["UserName"]).TrimEnd(new char[] {});
                        if (!Section.ContainsKey ("Password"))    throw new Exception("The FTP password is missing.");
                                                                  SP.RightSyncLocation.Password = Decrypt.Legacy(Section["Password"]).TrimEnd(new char[] {});

                        // The stored offset in seconds is negated: TimeOffset 3600 gives a
                        // difference to local time of minus one hour. A non-integer value throws.
                        if (Section.ContainsKey("TimeOffset")) SP.RightSyncLocation.TimeDifferenceToLocalTime = new TimeSpan(0,0,0) -TimeSpan.FromSeconds (int.Parse (Section["TimeOffset"]));
                        if (Section.ContainsKey("PassiveMode"))   SP.RightSyncLocation.CustomSettings.Add ("PassiveMode",   (Section["PassiveMode"]   == "1").ToString());
                    }
                    #endregion section 'Second Folder\FTP'


                    #region section 'Sync Logic'
                    // Sync Logic is required; every pair imported this way starts with Custom
                    // logic, which may be changed to Synchronize below.
                    if (!ini.Sections.ContainsKey ("Sync Logic")) throw new Exception(Strings.Get(10081));
                    Section = ini.Sections["Sync Logic"];

                    SP.SyncLogic.LogicType = SyncLogicType.Custom;
                    if (!Section.ContainsKey ("SyncDirection")) throw new Exception(Strings.Get(10082));
                    // Only 0, 1 and 2 are accepted: 0 left to right, 1 both ways, 2 right to left.
                    // Any other number throws, and non-numeric text fails in int.Parse.
                    int Direction  = int.Parse (Section["SyncDirection"]);
                    switch (Direction)
                    {
                        case 0 : SP.SyncLogic.SyncDirection = SyncDirectionType.LeftToRight; break;
                        case 1 : SP.SyncLogic.SyncDirection = SyncDirectionType.Both;        break;
                        case 2 : SP.SyncLogic.SyncDirection = SyncDirectionType.RightToLeft; break;
                        default: throw new Exception(Strings.Get(10083));
                    }

                    
                    // The value is scanned for digits, so several conditions can be on at once;
                    // for example, 13 sets Newer and Equal but not Older.
                    if (Section.ContainsKey ("ModificationDate"))
                    {
                        string Modificationdate         = Section["ModificationDate"];
                        SP.SyncLogic.ModificationDateNewer = Modificationdate.Contains("1");
                        SP.SyncLogic.ModificationDateOlder = Modificationdate.Contains("2");
                        SP.SyncLogic.ModificationDateEqual = Modificationdate.Contains("3");
                    }


                    // Same digit scheme as ModificationDate: 1 larger, 2 smaller, 3 equal; a value
                    // with none of these digits turns all three off.
                    if (Section.ContainsKey ("Size"))
                    {
                        string Size         = Section["Size"];
                        SP.SyncLogic.SizeLarger = Size.Contains("1");
                        SP.SyncLogic.SizeSmaller = Size.Contains("2");
                        SP.SyncLogic.SizeEqual = Size.Contains("3");
                    }


                    // If both digits are present, 2 wins because it is checked last. With neither,
                    // SyncFileContent keeps the value it already had.
                    if (Section.ContainsKey ("FileRuntime"))
                    {
                        string Size = Section["FileRuntime"];
                        if (Size.Contains("1")) SP.SyncLogic.SyncFileContent = SyncFileContentType.Same;
                        if (Size.Contains("2")) SP.SyncLogic.SyncFileContent = SyncFileContentType.Different;
                    }

                    // Only FTP pairs are tested for plain synchronize logic; local pairs stay
                    // Custom.
                    if (SP.RightSyncLocation.FileSystemClass == typeof(TORTALIX.FTP.FileSystemFTP))
                    {
                        #region detect synchronization
                        // Synchronize replaces Custom only when newer-date is the sole condition
                        // and content is Any. For example, ModificationDate 1 with Size 0 meets
                        // the date and size part, while ModificationDate 12 fails it.
                        if 
                        (
                              (SP.SyncLogic.ModificationDateNewer == true)
                          &&  (SP.SyncLogic.ModificationDateOlder == false)
                          &&  (SP.SyncLogic.ModificationDateEqual == false)
                          &&  (SP.SyncLogic.SizeLarger            == false)
                          &&  (SP.SyncLogic.SizeSmaller           == false)
                          &&  (SP.SyncLogic.SizeEqual             == false)
                          &&  (SP.SyncLogic.SyncFileContent       == SyncFileContentType.Any)
                        )
                        {
                            SP.SyncLogic.LogicType = SyncLogicType.Synchronize;
                        }
                        #endregion detect synchronization
                    }



                    // The remaining keys are optional; absent ones leave the pair's current
                    // values, and numeric ones throw through int.Parse on bad text.
                    if ((Section.ContainsKey("Logic")))                             SP.SyncLogic.SyncLogicOr                  = (Section["Logic"]                             == "1");
                    if ((Section.ContainsKey("AutorizeImpreciseTime")))             SP.SyncLogic.AllowAnHourDifference          = (Section["AutorizeImpreciseTime"]           == "1");
                    if ((Section.ContainsKey("SecondsAccuracy")))                   SP.SyncLogic.AllowSecondsDifference       = int.Parse              (Section["SecondsAccuracy"]);
                    if ((Section.ContainsKey("Complementary")))                     SP.SyncLogic.ExistOnBothSides             = (Section["Complementary"]                     == "1");
                    if ((Section.ContainsKey("Exclusive")))                         SP.SyncLogic.ExistOnOneSide               = (Section["Exclusive"]                         == "1");
                    if ((Section.ContainsKey("Subdirectories")))                    SP.SyncLogic.RecurseSubDirs               = (Section["Subdirectories"]                    == "1");
                    if ((Section.ContainsKey("ModifiedBothSides")))
                    {
                        // A text that matches no case leaves ModifiedBothSidesAction unchanged;
                        // two of the texts map to Newest.
                        switch (Section["ModifiedBothSides"])
                        {
                            case "NotSynchronize"                       : SP.SyncLogic.ModifiedBothSidesAction = ModifiedBothSidesActionType.Manual;        break;
                            case "SynchronizeOlderDeleteNewer"          : SP.SyncLogic.ModifiedBothSidesAction = ModifiedBothSidesActionType.Newest;     break;
                            case "SynchronizeNewerWithBestCopy"         : SP.SyncLogic.ModifiedBothSidesAction = ModifiedBothSidesActionType.Newest;  break;
                            case "SynchronizeOlderWithBestCopy"         : SP.SyncLogic.ModifiedBothSidesAction = ModifiedBothSidesActionType.LeftToRight;      break;
                            case "SynchronizeNewerWithOlderSynchronized": SP.SyncLogic.ModifiedBothSidesAction = ModifiedBothSidesActionType.RightToLeft;      break;
                        }
                    }
                    if ((Section.ContainsKey("SynchronizeRemoves")))                SP.SyncLogic.SynchronizeDeletions          = (Section["SynchronizeRemoves"]               == "1");
                    if ((Section.ContainsKey("AllowDeleteRO")))                     SP.SyncLogic.DeleteReadOnlyFiles          = (Section["AllowDeleteRO"]                    == "1");
                    if ((Section.ContainsKey("VerifyAfterCopy")))                   SP.SyncLogic.VerifyAfterCopy              = (Section["VerifyAfterCopy"]                  == "1");
                    if ((Section.ContainsKey("DateRange")))                         SP.SyncLogic.DateRangeRelative            = (Section["DateRange"]                        == "1");
                    if ((Section.ContainsKey("DateRangeNo")))                       SP.SyncLogic.DateRangeNo                  = int.Parse              (Section["DateRangeNo"]);
                    if ((Section.ContainsKey("DateRangeType")))
                    {
                        // Only these five exact names are recognised; any other name leaves
                        // DateRangeType as it was.
                        switch (Section["DateRangeType"])
                        {
                            case "Hour"   : SP.SyncLogic.DateRangeType          = TORTALIX.General.TimePeriodType.Hour;    break;
                            case "Day"    : SP.SyncLogic.DateRangeType          = TORTALIX.General.TimePeriodType.Day;     break;
                            case "Week"   : SP.SyncLogic.DateRangeType          = TORTALIX.General.TimePeriodType.Week;    break;
                            case "Month"  : SP.SyncLogic.DateRangeType          = TORTALIX.General.TimePeriodType.Month;   break;
                            case "Year"   : SP.SyncLogic.DateRangeType          = TORTALIX.General.TimePeriodType.Year;    break;
                        }
                    }
                    // The start flag is paired with the DateRangeDate key and the end flag with
                    // DateRangeDate2; both dates go through DateTools.FromStandardString.
                    if ((Section.ContainsKey("DateRangeDirectionIsToPast")))          SP.SyncLogic.DateRangeStart               = (Section["DateRangeDirectionIsToPast"]       == "1");
                    if ((Section.ContainsKey("DateRangeDate")))                       SP.SyncLogic.DateRangeStartDate           = DateTools.FromStandardString (Section["DateRangeDate"]);
                    if ((Section.ContainsKey("DateRangeDirectionIsFromPast")))        SP.SyncLogic.DateRangeEnd                 = (Section["DateRangeDirectionIsFromPast"]     == "1");
                    if ((Section.ContainsKey("DateRangeDate2")))                      SP.SyncLogic.DateRangeEndDate             = DateTools.FromStandardString (Section["DateRangeDate2"]);
                    #endregion section 'Sync Logic'


                    #region section 'File name groups'
                    // Each of the four name-group sections is optional and is turned into a
                    // pattern array by ImportStrings; a missing section leaves that pattern list
                    // unchanged.
                    if (ini.Sections.ContainsKey ("File name groups"))
                    {
                        IniFileSection ini_FileNameGroup = ini.Sections["File name groups"];
                        SP.SyncLogic.FileIncludePatterns = ImportStrings (ini_FileNameGroup);
                    }
                    #endregion section 'File name groups'


                    #region section 'File name group not'
                    if (ini.Sections.ContainsKey ("File name group not"))
                    {
                        IniFileSection ini_FileNameGroupNot = ini.Sections["File name group not"];
                        SP.SyncLogic.FileExcludePatterns = ImportStrings (ini_FileNameGroupNot);
                    }
                    #endregion section 'File name group not'


                    #region section 'Dir name groups'
                    if (ini.Sections.ContainsKey ("Dir name groups"))
                    {
                        IniFileSection ini_DirNameGroup = ini.Sections["Dir name groups"];
                        SP.SyncLogic.FolderIncludePatterns = ImportStrings (ini_DirNameGroup);
                    }
                    #endregion section 'Dir name groups'


                    #region section 'Dir name group not'
                    if (ini.Sections.ContainsKey ("Dir name group not"))
                    {
                        IniFileSection ini_DirNameGroupNot = ini.Sections["Dir name group not"];
                        SP.SyncLogic.FolderExcludePatterns = ImportStrings (ini_DirNameGroupNot);
                    }
                    #endregion section 'Dir name group not'


                    #region section 'Files to work on'
                    // Entries in this section are not filters but paths that are marked unchecked
                    // in the pair.
                    if (ini.Sections.ContainsKey ("Files to work on"))
                    {
                        IniFileSection ini_FilesToWorkOn = ini.Sections["Files to work on"];
                        string[] FilesToWorkOn = ImportStrings (ini_FilesToWorkOn);

                        foreach (string FileName2 in FilesToWorkOn)
                        {
                            // Blank entries are skipped. Each legacy name is joined under the check
                            // tree's root, as the Explorer and the plan creator key it, before it
                            // is marked unchecked.
                            if (FileName2.Trim() != string.Empty) SP.SetUnChecked (FileTools.CombinePath (RootForm.CombinePath, FileName2.Replace ('\\', Path.DirectorySeparatorChar)));
                        }
                    }
                    #endregion section 'Files to work on'


                    #region project settings
                    // Email and archiving keys change only the passed project, never the pair, and
                    // are skipped entirely when Project is null.
                    if (Project != null)
                    {
                        #region email
                        if (ini.Sections.ContainsKey ("Email Support"))
                        {
                            Section = ini.Sections["Email Support"];
                            if ((Section.ContainsKey ("EMailNotification")))            Project.EmailReports      = (Section["EMailNotification"]         == "1");
                            // When both keys are present, EMailNotificationActive wins because it
                            // is applied second.
                            if ((Section.ContainsKey ("EMailNotificationActive")))     Project.EmailReports      = (Section["EMailNotificationActive"]   == "1");
                            if ((Section.ContainsKey ("MailServer")))                   Project.EmailSMTPServer   = Section["MailServer"];
                            // A non-numeric MailPort throws, and the outer catch turns that into
                            // the general import failure.
                            if ((Section.ContainsKey ("MailPort")))                     Project.EmailPort         = int.Parse (Section["MailPort"]);
                            if ((Section.ContainsKey ("MailerServerLogon")))            Project.EmailLogon        = (Section["MailerServerLogon"]         == "1");
                            if ((Section.ContainsKey ("MailerUser")))                   Project.EmailUser         = Section["MailerUser"];
                            // The stored mail password goes through Decrypt.Legacy, as the FTP
                            // credentials do, but without the trailing trim.
                            if ((Section.ContainsKey ("MailServerPassword")))           Project.EmailPassword     = Decrypt.Legacy (Section["MailServerPassword"]);
                            if ((Section.ContainsKey ("MailFromAddress")))              Project.EmailFromAddress  = Section["MailFromAddress"];
                            if ((Section.ContainsKey ("MailFromName")))                 Project.EmailFromName     = Section["MailFromName"];

                            // The recipient list lives in its own subsection and is read only when
                            // the Email Support section exists.
                            if (ini.Sections.ContainsKey ("Email Support\\RecipientList")) Project.EmailRecipients = ImportStrings (ini.Sections["Email Support\\RecipientList"]);
                        }
                        #endregion email

                        #region archiving
                        if (ini.Sections.ContainsKey ("Archiving"))
                        {
                            Section = ini.Sections["Archiving"];
                            // The on/off flag is read from a key with the same name as its
                            // section.
                            if ((Section.ContainsKey ("Archiving")))                    Project.ArchivingOn       = (Section["Archiving"]                 == "1");
                            if ((Section.ContainsKey ("ArchiveBaseDir")))               Project.ArchiveBaseDir    = Section["ArchiveBaseDir"];
                        }
                        #endregion archiving
                    }
                    #endregion project settings

                    // Returning passes through the inner finally, which clears the busy state.
                    return SP;
                }
                finally { AppStatus.BusyOff(); }

            }
            catch (Exception ex) { throw new Exception (Strings.Get(10084), ex); }
        }


        //###########################################################################################################
        //###########################################################################################################
        private static SyncLocationImageType   ImportImageType (string ImageType)
        {
            // Matches legacy image names by exact, case-sensitive text: CD and Cd both give Cd,
            // and USB and Usb both give UsbStick. Null and any unknown name give Folder.
            if (ImageType == null)      return SyncLocationImageType.Folder;
            if (ImageType == "C")       return SyncLocationImageType.Computer;
            if (ImageType == "Laptop")  return SyncLocationImageType.Laptop;
            if (ImageType == "Server")  return SyncLocationImageType.Server;
            if (ImageType == "UsbDisk") return SyncLocationImageType.UsbDrive;
            if (ImageType == "USB")     return SyncLocationImageType.UsbStick;
            if (ImageType == "CD")      return SyncLocationImageType.Cd;
            if (ImageType == "Cd")      return SyncLocationImageType.Cd;
            if (ImageType == "Pda")     return SyncLocationImageType.Pda;
            if (ImageType == "Usb")     return SyncLocationImageType.UsbStick;


            return SyncLocationImageType.Folder;
        }


        //###########################################################################################################
        //###########################################################################################################
        private static string[]   ImportStrings (IniFileSection Section)
        {
            // Reads a list section in one of two layouts and returns its entries in order.
            List<string> Result = new List<string>();

            // With an Amount key, entries are read under the keys 0, 1, 2 and on, with Cnt running
            // up to Count minus 2, because Amount itself is one of the section's entries. Each
            // value drops its first and last character. For example, a section holding Amount, 0
            // and 1 has Count 3, so keys 0 and 1 are read, and a five-character value keeps its
            // middle three. A value shorter than two characters makes Substring throw.
            if (Section.ContainsKey ("Amount"))
            {
                for (int Cnt=0; Cnt<Section.Count - 1; Cnt++)
                {
                    string S       = Section[Cnt.ToString()];
                    Result.Add (S.Substring(1, S.Length - 2));
                }
            }
            else
            {
                // Without Amount, the key names themselves form the list and their values are
                // ignored.
                foreach (string S in Section.Keys)
                {
                    Result.Add (S);
                }
            }

            return Result.ToArray();
        }

    }
}
