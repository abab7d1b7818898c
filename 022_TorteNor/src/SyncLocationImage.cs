/*
 * Maps sync-location kinds and file-system types to bitmap resources for display, and reports the
 * pixel size for each image size option. GetImage chooses first by the Left flag, then by location
 * kind, then by size, and returns one of two resource families: names ending in Red for the left
 * side and in Green for the other. GetImageSize returns square sizes of 48 or 96 pixels, the same
 * numbers that end the resource names GetImage picks for Small and Large. GetFileSystemImage is
 * separate: it matches a runtime Type against a fixed list and returns a resource whose name ends
 * in 32. No method returns null for an unhandled value; each throws an exception with a localized
 * message.
 */
using System;
using LorneTor;
using System.Drawing;

using TORTALIX.General;
using TORTALIX.FTP;
using TORTALIX.AWS;
using TORTALIX.Cloud;
using ValvaZo;

namespace TorteNor
{
    /// <summary>
    /// Holds no fields, so every call depends only on its arguments and the resources it reads, and
    /// the three methods can be called in any order.
    /// </summary>
    public static class SyncLocationImage
    {
        #region Get image

        /// <summary>
        /// This method returns the size in pixels of the pair image for the sync pair editor
        /// </summary>
        public static Size GetImageSize(SyncPairImageSize Size)
        {
            // Only Small and Large are handled. Any other value, such as a number cast to the
            // enum, falls to the default and throws. Both results are square: Small gives 48 by 48
            // and Large gives 96 by 96.
            switch (Size)
            {
                case SyncPairImageSize.Small:
                    // Keep this in step with the 48 suffix of the resources GetImage returns for
                    // Small. If one changes without the other, the reported size no longer matches
                    // the name of the image picked, for example a 48 by 48 size beside a resource
                    // ending in 96.
                    return new Size(48, 48);
                case SyncPairImageSize.Large:
                    // Matches the 96 suffix of the Large resources in GetImage, such as OpenRed96
                    // and OpenGreen96.
                    return new Size(96, 96);

                // Uses the same message key, MSG00043, as every size default in GetImage, so an
                // unknown size gives the same text from both methods. The exception is a plain
                // System.Exception, so a caller can only tell it apart from the other failures by
                // its message.
                default:
                    throw new Exception(LanguageMSG.GetMessage("MSG00043"));
            }
        }

        /// <summary>
        /// Get a sync pair image in a specified size
        /// </summary>
        public static Image GetImage(SyncLocationImageType ImageType, SyncPairImageSize Size, bool Left)
        {
            // The Left flag picks the family: true reads resources ending in Red, and false reads
            // those ending in Green. Both branches list the same twenty location kinds in the same
            // order. A kind added to one branch needs a matching case in the other, or calls for
            // that side fall to the outer default and throw MSG00044.
            if (Left)
            {
                // The location kind is checked before the size. A call with an unknown kind
                // therefore throws MSG00044 even when the size is also invalid, and the size is
                // only examined inside a matched kind.
                switch (ImageType)
                {
                    // Folder maps to resources named Open, not Folder. GetFileSystemImage likewise
                    // returns Open32 for FileSystemWindows.
                    case SyncLocationImageType.Folder:
                        // Each kind has its own inner switch on Size. For example,
                        // GetImage(Folder, Large, true) enters the Left branch, matches Folder,
                        // takes the Large case here and returns OpenRed96.
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.OpenRed48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.OpenRed96;

                            // Reached when Size is neither Small nor Large. Every inner switch in
                            // both branches ends this way, so an invalid size throws MSG00043 for
                            // any known kind on either side.
                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    // Cloud has its own CloudRed pair, separate from the named cloud providers
                    // further down. For example, GetImage(Cloud, Small, true) returns CloudRed48.
                    case SyncLocationImageType.Cloud:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.CloudRed48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.CloudRed96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    // Computer, Laptop, Pda, Server, UsbDrive, UsbStick, Cd, IPad and IPhone each
                    // map to a resource named after the device word, with the exact spellings used
                    // here: Pda uses PDA, the USB kinds use USBDrive and USBStick, and Cd uses CD.
                    // Renaming a resource means changing the matching return here and in the Green
                    // branch.
                    case SyncLocationImageType.Computer:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.ComputerRed48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.ComputerRed96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    case SyncLocationImageType.Laptop:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.LaptopRed48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.LaptopRed96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    case SyncLocationImageType.Pda:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.PDARed48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.PDARed96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    case SyncLocationImageType.Server:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.ServerRed48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.ServerRed96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    // UsbDrive and UsbStick are distinct kinds with distinct resources. Swapping
                    // the two cases would show each device with the other's picture without any
                    // error.
                    case SyncLocationImageType.UsbDrive:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.USBDriveRed48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.USBDriveRed96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    case SyncLocationImageType.UsbStick:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.USBStickRed48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.USBStickRed96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    case SyncLocationImageType.Cd:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.CDRed48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.CDRed96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    case SyncLocationImageType.IPad:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.IPadRed48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.IPadRed96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    case SyncLocationImageType.IPhone:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.IPhoneRed48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.IPhoneRed96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    // OneDrive uses the resources named SkyDrive, here and in the Green branch.
                    // GetFileSystemImage also returns a SkyDrive resource, SkyDrive32, for
                    // FileSystemMSGraphTorteNor.
                    case SyncLocationImageType.OneDrive:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.SkyDriveRed48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.SkyDriveRed96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    // FTP has Red and Green resources in both sizes, and GetFileSystemImage
                    // returns FTP32 for FileSystemFTP. One name therefore appears with three
                    // suffixes across the class.
                    case SyncLocationImageType.FTP:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.FTPRed48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.FTPRed96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    // AmazonS3 has its own pair. The two kinds in the region below keep separate
                    // resources rather than reusing these.
                    case SyncLocationImageType.AmazonS3:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.AmazonS3Red48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.AmazonS3Red96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;
                    #region AmazonS3 Compatible Storages
                    // Wasabi and Pilvio sit under the AmazonS3 Compatible Storages region, yet
                    // each returns its own Red and Green resources. GetFileSystemImage likewise
                    // has separate entries for FileSystemWasabi and FileSystemPilvio, so adding
                    // another kind to this region also needs its own resources.
                    case SyncLocationImageType.Wasabi:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.WasabiRed48;
                            case SyncPairImageSize.Large:
                                return Properties.Resources.WasabiRed96;
                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;
                    case SyncLocationImageType.Pilvio:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.PilvioRed48;
                            case SyncPairImageSize.Large:
                                return Properties.Resources.PilvioRed96;
                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;
                    #endregion AmazonS3 Compatible Storages

                    // GoogleDrive resources are returned here and, with the 32 suffix, for
                    // FileSystemGoogleDriveTorteNor in GetFileSystemImage.
                    case SyncLocationImageType.GoogleDrive:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.GoogleDriveRed48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.GoogleDriveRed96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    // BackblazeB2 resource names end in the size after the B2, for example
                    // BackblazeB2Red48. The 32-suffixed file-system image is therefore
                    // BackblazeB232.
                    case SyncLocationImageType.BackblazeB2:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.BackblazeB2Red48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.BackblazeB2Red96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    // TORTALIXFileServer maps to resources named TORTALIX, without the FileServer
                    // part, in both sizes.
                    case SyncLocationImageType.TORTALIXFileServer:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.TORTALIXRed48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.TORTALIXRed96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    // MultiDrive resources are also used by GetFileSystemImage, which returns
                    // MultiDrive32 for FileSystemMulti.
                    case SyncLocationImageType.MultiDrive:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.MultiDriveRed48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.MultiDriveRed96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    // Reached by any location kind not listed above, including numbers cast to the
                    // enum. It uses MSG00044, not the size key MSG00043, so the two kinds of bad
                    // argument give different message keys.
                    default:
                        throw new Exception(LanguageMSG.GetMessage("MSG00044"));
                }
            }
            else
            {
                // Same structure and case order as the Left branch, with Green resources. For
                // example, GetImage(Cd, Large, false) matches Cd and returns CDGreen96, and
                // GetImage(Cd, Small, false) returns CDGreen48.
                switch (ImageType)
                {
                    // As on the left, Folder maps to the Open resources, here OpenGreen48 and
                    // OpenGreen96.
                    case SyncLocationImageType.Folder:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.OpenGreen48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.OpenGreen96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    case SyncLocationImageType.Cloud:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.CloudGreen48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.CloudGreen96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    case SyncLocationImageType.Computer:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.ComputerGreen48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.ComputerGreen96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    case SyncLocationImageType.Laptop:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.LaptopGreen48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.LaptopGreen96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    case SyncLocationImageType.Pda:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.PDAGreen48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.PDAGreen96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    case SyncLocationImageType.Server:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.ServerGreen48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.ServerGreen96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    // The USB kinds keep the USBDrive and USBStick spellings on this side too.
                    case SyncLocationImageType.UsbDrive:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.USBDriveGreen48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.USBDriveGreen96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    case SyncLocationImageType.UsbStick:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.USBStickGreen48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.USBStickGreen96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    case SyncLocationImageType.Cd:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.CDGreen48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.CDGreen96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    case SyncLocationImageType.IPad:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.IPadGreen48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.IPadGreen96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    case SyncLocationImageType.IPhone:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.IPhoneGreen48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.IPhoneGreen96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    // The SkyDrive naming for OneDrive holds on this side as well, as
                    // SkyDriveGreen48 and SkyDriveGreen96.
                    case SyncLocationImageType.OneDrive:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.SkyDriveGreen48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.SkyDriveGreen96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    case SyncLocationImageType.FTP:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.FTPGreen48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.FTPGreen96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    case SyncLocationImageType.AmazonS3:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.AmazonS3Green48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.AmazonS3Green96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;
                    #region AmazonS3 Compatible Storages
                    // These two kinds mirror the left region, returning WasabiGreen and
                    // PilvioGreen resources.
                    case SyncLocationImageType.Wasabi:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.WasabiGreen48;
                            case SyncPairImageSize.Large:
                                return Properties.Resources.WasabiGreen96;
                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;
                    case SyncLocationImageType.Pilvio:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.PilvioGreen48;
                            case SyncPairImageSize.Large:
                                return Properties.Resources.PilvioGreen96;
                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;
                    #endregion AmazonS3 Compatible Storages


                    case SyncLocationImageType.GoogleDrive:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.GoogleDriveGreen48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.GoogleDriveGreen96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    case SyncLocationImageType.BackblazeB2:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.BackblazeB2Green48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.BackblazeB2Green96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    // As on the left, this kind uses the resources named TORTALIX, not
                    // TORTALIXFileServer. By contrast, GetFileSystemImage returns
                    // TORTALIXFileServer32 for FileSystemTORTALIXFileServer, so the two methods
                    // read differently named resources for the same server.
                    case SyncLocationImageType.TORTALIXFileServer:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.TORTALIXGreen48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.TORTALIXGreen96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    case SyncLocationImageType.MultiDrive:
                        switch (Size)
                        {
                            case SyncPairImageSize.Small:
                                return Properties.Resources.MultiDriveGreen48;

                            case SyncPairImageSize.Large:
                                return Properties.Resources.MultiDriveGreen96;

                            default:
                                throw new Exception(LanguageMSG.GetMessage("MSG00043"));
                        }
                        break;

                    // Mirrors the left default: a kind with no case in this branch throws
                    // MSG00044, even when the same kind has a case in the Left branch.
                    default:
                        throw new Exception(LanguageMSG.GetMessage("MSG00044"));
                }
            }
        }

        /// <summary>
        /// Get the branded image of a file system
        /// </summary>
        public static Image GetFileSystemImage(Type FileSystemType)
        {
            // Compares types with ==, so only an exact match counts. A class derived from one of
            // these types falls through to the exception instead of getting its parent's image. A
            // null argument equals none of the typeof values and also throws MSG00045. Tests run
            // top to bottom and the first match returns, for example FileSystemWasabi gives
            // Wasabi32 and FileSystemDropboxTorteNor gives Dropbox32.
            if (FileSystemType == typeof(FileSystemWindows))
                return Properties.Resources.Open32;
            else if (FileSystemType == typeof(FileSystemFTP))
                return Properties.Resources.FTP32;
            else if (FileSystemType == typeof(FileSystemAmazonS3))
                return Properties.Resources.AmazonS332;
            else if (FileSystemType == typeof(FileSystemWasabi))
                return Properties.Resources.Wasabi32;
            else if (FileSystemType == typeof(FileSystemPilvio))
                return Properties.Resources.Pilvio32;
            else if (FileSystemType == typeof(FileSystemMSGraphTorteNor))
                return Properties.Resources.SkyDrive32;
            else if (FileSystemType == typeof(FileSystemDropboxTorteNor))
                return Properties.Resources.Dropbox32;
            else if (FileSystemType == typeof(FileSystemGoogleDriveTorteNor))
                return Properties.Resources.GoogleDrive32;
            else if (FileSystemType == typeof(FileSystemBackblazeB2))
                return Properties.Resources.BackblazeB232;
            else if (FileSystemType == typeof(FileSystemTORTALIXFileServer))
                return Properties.Resources.TORTALIXFileServer32;
            else if (FileSystemType == typeof(FileSystemMulti))
                return Properties.Resources.MultiDrive32;
            else
                throw new Exception(LanguageMSG.GetMessage("MSG00045"));
        }

        #endregion
    }
}
