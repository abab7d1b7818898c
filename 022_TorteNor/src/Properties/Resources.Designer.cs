namespace TorteNor.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal partial class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TorteNor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap AddSyncPair128 { get { return GetBitmap("AddSyncPair128"); } }
        internal static System.Drawing.Bitmap AddSyncPair16 { get { return GetBitmap("AddSyncPair16"); } }
        internal static System.Drawing.Bitmap AddSyncPair32 { get { return GetBitmap("AddSyncPair32"); } }
        internal static System.Drawing.Bitmap TORTALIXDiff32 { get { return GetBitmap("TORTALIXDiff32"); } }
        internal static System.Drawing.Bitmap TORTALIXFileServer32 { get { return GetBitmap("TORTALIXFileServer32"); } }
        internal static System.Drawing.Bitmap TORTALIXGreen128 { get { return GetBitmap("TORTALIXGreen128"); } }
        internal static System.Drawing.Bitmap TORTALIXGreen48 { get { return GetBitmap("TORTALIXGreen48"); } }
        internal static System.Drawing.Bitmap TORTALIXGreen96 { get { return GetBitmap("TORTALIXGreen96"); } }
        internal static System.Drawing.Bitmap TORTALIXRed128 { get { return GetBitmap("TORTALIXRed128"); } }
        internal static System.Drawing.Bitmap TORTALIXRed48 { get { return GetBitmap("TORTALIXRed48"); } }
        internal static System.Drawing.Bitmap TORTALIXRed96 { get { return GetBitmap("TORTALIXRed96"); } }
        
        internal static System.Drawing.Icon TorteNor {
            get {
                return (System.Drawing.Icon)ResourceManager.GetObject("TorteNor", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap TorteNor32 { get { return GetBitmap("TorteNor32"); } }
        internal static System.Drawing.Bitmap TorteNor96 { get { return GetBitmap("TorteNor96"); } }
        internal static System.Drawing.Bitmap AmazonS332 { get { return GetBitmap("AmazonS332"); } }
        internal static System.Drawing.Bitmap AmazonS3Green128 { get { return GetBitmap("AmazonS3Green128"); } }
        internal static System.Drawing.Bitmap AmazonS3Green48 { get { return GetBitmap("AmazonS3Green48"); } }
        internal static System.Drawing.Bitmap AmazonS3Green96 { get { return GetBitmap("AmazonS3Green96"); } }
        internal static System.Drawing.Bitmap AmazonS3Red128 { get { return GetBitmap("AmazonS3Red128"); } }
        internal static System.Drawing.Bitmap AmazonS3Red48 { get { return GetBitmap("AmazonS3Red48"); } }
        internal static System.Drawing.Bitmap AmazonS3Red96 { get { return GetBitmap("AmazonS3Red96"); } }
        internal static System.Drawing.Bitmap Archive128 { get { return GetBitmap("Archive128"); } }
        internal static System.Drawing.Bitmap Archive16 { get { return GetBitmap("Archive16"); } }
        internal static System.Drawing.Bitmap Archive48 { get { return GetBitmap("Archive48"); } }
        internal static System.Drawing.Bitmap ArrowBothYellow16 { get { return GetBitmap("ArrowBothYellow16"); } }
        internal static System.Drawing.Bitmap ArrowBothYellowWarn16 { get { return GetBitmap("ArrowBothYellowWarn16"); } }
        internal static System.Drawing.Bitmap ArrowDelete16 { get { return GetBitmap("ArrowDelete16"); } }
        internal static System.Drawing.Bitmap ArrowDelete32 { get { return GetBitmap("ArrowDelete32"); } }
        internal static System.Drawing.Bitmap ArrowLeftGreen16 { get { return GetBitmap("ArrowLeftGreen16"); } }
        internal static System.Drawing.Bitmap ArrowLeftGreenMove16 { get { return GetBitmap("ArrowLeftGreenMove16"); } }
        internal static System.Drawing.Bitmap ArrowLeftYellow16 { get { return GetBitmap("ArrowLeftYellow16"); } }
        internal static System.Drawing.Bitmap ArrowLeftYellowMove16 { get { return GetBitmap("ArrowLeftYellowMove16"); } }
        internal static System.Drawing.Bitmap ArrowLeftYellowMoveWarn16 { get { return GetBitmap("ArrowLeftYellowMoveWarn16"); } }
        internal static System.Drawing.Bitmap ArrowLeftYellowWarn16 { get { return GetBitmap("ArrowLeftYellowWarn16"); } }
        internal static System.Drawing.Bitmap ArrowRightRed16 { get { return GetBitmap("ArrowRightRed16"); } }
        internal static System.Drawing.Bitmap ArrowRightRedMove16 { get { return GetBitmap("ArrowRightRedMove16"); } }
        internal static System.Drawing.Bitmap ArrowRightYellow16 { get { return GetBitmap("ArrowRightYellow16"); } }
        internal static System.Drawing.Bitmap ArrowRightYellowMove16 { get { return GetBitmap("ArrowRightYellowMove16"); } }
        internal static System.Drawing.Bitmap ArrowRightYellowMoveWarn16 { get { return GetBitmap("ArrowRightYellowMoveWarn16"); } }
        internal static System.Drawing.Bitmap ArrowRightYellowWarn16 { get { return GetBitmap("ArrowRightYellowWarn16"); } }
        internal static System.Drawing.Bitmap ArrowSyncBoth { get { return GetBitmap("ArrowSyncBoth"); } }
        internal static System.Drawing.Bitmap ArrowSyncBothTransform { get { return GetBitmap("ArrowSyncBothTransform"); } }
        internal static System.Drawing.Bitmap ArrowSyncLeft { get { return GetBitmap("ArrowSyncLeft"); } }
        internal static System.Drawing.Bitmap ArrowSyncLeftTransform { get { return GetBitmap("ArrowSyncLeftTransform"); } }
        internal static System.Drawing.Bitmap ArrowSyncRight { get { return GetBitmap("ArrowSyncRight"); } }
        internal static System.Drawing.Bitmap ArrowSyncRightTransform { get { return GetBitmap("ArrowSyncRightTransform"); } }
        internal static System.Drawing.Bitmap BackblazeB232 { get { return GetBitmap("BackblazeB232"); } }
        internal static System.Drawing.Bitmap BackblazeB2Green128 { get { return GetBitmap("BackblazeB2Green128"); } }
        internal static System.Drawing.Bitmap BackblazeB2Green48 { get { return GetBitmap("BackblazeB2Green48"); } }
        internal static System.Drawing.Bitmap BackblazeB2Green96 { get { return GetBitmap("BackblazeB2Green96"); } }
        internal static System.Drawing.Bitmap BackblazeB2Red128 { get { return GetBitmap("BackblazeB2Red128"); } }
        internal static System.Drawing.Bitmap BackblazeB2Red48 { get { return GetBitmap("BackblazeB2Red48"); } }
        internal static System.Drawing.Bitmap BackblazeB2Red96 { get { return GetBitmap("BackblazeB2Red96"); } }
        internal static System.Drawing.Bitmap BlackCross16 { get { return GetBitmap("BlackCross16"); } }
        internal static System.Drawing.Bitmap BlackHyphen16 { get { return GetBitmap("BlackHyphen16"); } }
        internal static System.Drawing.Bitmap Cancel16 { get { return GetBitmap("Cancel16"); } }
        internal static System.Drawing.Bitmap Cancel32 { get { return GetBitmap("Cancel32"); } }
        internal static System.Drawing.Bitmap CDGreen48 { get { return GetBitmap("CDGreen48"); } }
        internal static System.Drawing.Bitmap CDGreen96 { get { return GetBitmap("CDGreen96"); } }
        internal static System.Drawing.Bitmap CDRed48 { get { return GetBitmap("CDRed48"); } }
        internal static System.Drawing.Bitmap CDRed96 { get { return GetBitmap("CDRed96"); } }
        internal static System.Drawing.Bitmap CheckBoxCross13 { get { return GetBitmap("CheckBoxCross13"); } }
        internal static System.Drawing.Bitmap CheckBoxCrossGray13 { get { return GetBitmap("CheckBoxCrossGray13"); } }
        internal static System.Drawing.Bitmap CheckBoxTick13 { get { return GetBitmap("CheckBoxTick13"); } }
        internal static System.Drawing.Bitmap CheckBoxTickGray13 { get { return GetBitmap("CheckBoxTickGray13"); } }
        internal static System.Drawing.Bitmap Clear32 { get { return GetBitmap("Clear32"); } }
        internal static System.Drawing.Bitmap ClockLeftYellow16 { get { return GetBitmap("ClockLeftYellow16"); } }
        internal static System.Drawing.Bitmap ClockLeftYellowWarn16 { get { return GetBitmap("ClockLeftYellowWarn16"); } }
        internal static System.Drawing.Bitmap ClockRightYellow16 { get { return GetBitmap("ClockRightYellow16"); } }
        internal static System.Drawing.Bitmap ClockRightYellowWarn16 { get { return GetBitmap("ClockRightYellowWarn16"); } }
        internal static System.Drawing.Bitmap Close32 { get { return GetBitmap("Close32"); } }
        internal static System.Drawing.Bitmap CloudGreen48 { get { return GetBitmap("CloudGreen48"); } }
        internal static System.Drawing.Bitmap CloudGreen96 { get { return GetBitmap("CloudGreen96"); } }
        internal static System.Drawing.Bitmap CloudRed48 { get { return GetBitmap("CloudRed48"); } }
        internal static System.Drawing.Bitmap CloudRed96 { get { return GetBitmap("CloudRed96"); } }
        internal static System.Drawing.Bitmap Colors16 { get { return GetBitmap("Colors16"); } }
        internal static System.Drawing.Bitmap Colors32 { get { return GetBitmap("Colors32"); } }
        internal static System.Drawing.Bitmap ComputerGreen48 { get { return GetBitmap("ComputerGreen48"); } }
        internal static System.Drawing.Bitmap ComputerGreen96 { get { return GetBitmap("ComputerGreen96"); } }
        internal static System.Drawing.Bitmap ComputerRed48 { get { return GetBitmap("ComputerRed48"); } }
        internal static System.Drawing.Bitmap ComputerRed96 { get { return GetBitmap("ComputerRed96"); } }
        internal static System.Drawing.Bitmap Copy16 { get { return GetBitmap("Copy16"); } }
        internal static System.Drawing.Bitmap Copy32 { get { return GetBitmap("Copy32"); } }
        internal static System.Drawing.Bitmap CopyLeft32 { get { return GetBitmap("CopyLeft32"); } }
        internal static System.Drawing.Bitmap CopyRight32 { get { return GetBitmap("CopyRight32"); } }
        internal static System.Drawing.Bitmap CustomSyncPlan16 { get { return GetBitmap("CustomSyncPlan16"); } }
        internal static System.Drawing.Bitmap CustomSyncPlan32 { get { return GetBitmap("CustomSyncPlan32"); } }
        internal static System.Drawing.Bitmap Cut16 { get { return GetBitmap("Cut16"); } }
        internal static System.Drawing.Bitmap Cut32 { get { return GetBitmap("Cut32"); } }
        internal static System.Drawing.Bitmap Delete16 { get { return GetBitmap("Delete16"); } }
        internal static System.Drawing.Bitmap Delete32 { get { return GetBitmap("Delete32"); } }
        internal static System.Drawing.Bitmap Dropbox32 { get { return GetBitmap("Dropbox32"); } }
        internal static System.Drawing.Bitmap DropboxGreen128 { get { return GetBitmap("DropboxGreen128"); } }
        internal static System.Drawing.Bitmap DropboxGreen48 { get { return GetBitmap("DropboxGreen48"); } }
        internal static System.Drawing.Bitmap DropboxGreen96 { get { return GetBitmap("DropboxGreen96"); } }
        internal static System.Drawing.Bitmap DropboxRed128 { get { return GetBitmap("DropboxRed128"); } }
        internal static System.Drawing.Bitmap DropboxRed48 { get { return GetBitmap("DropboxRed48"); } }
        internal static System.Drawing.Bitmap DropboxRed96 { get { return GetBitmap("DropboxRed96"); } }
        internal static System.Drawing.Bitmap EmailSupport16 { get { return GetBitmap("EmailSupport16"); } }
        internal static System.Drawing.Bitmap Exclaim16 { get { return GetBitmap("Exclaim16"); } }
        internal static System.Drawing.Bitmap Exclaim32 { get { return GetBitmap("Exclaim32"); } }
        internal static System.Drawing.Bitmap ExclaimTick16 { get { return GetBitmap("ExclaimTick16"); } }
        internal static System.Drawing.Bitmap ExclaimTick32 { get { return GetBitmap("ExclaimTick32"); } }
        internal static System.Drawing.Bitmap Explorer32 { get { return GetBitmap("Explorer32"); } }
        internal static System.Drawing.Bitmap ExplorerTab { get { return GetBitmap("ExplorerTab"); } }
        internal static System.Drawing.Bitmap File16 { get { return GetBitmap("File16"); } }
        internal static System.Drawing.Bitmap FileInfo32 { get { return GetBitmap("FileInfo32"); } }
        internal static System.Drawing.Bitmap Find16 { get { return GetBitmap("Find16"); } }
        internal static System.Drawing.Bitmap Find32 { get { return GetBitmap("Find32"); } }
        internal static System.Drawing.Bitmap First32 { get { return GetBitmap("First32"); } }
        internal static System.Drawing.Bitmap Folder16 { get { return GetBitmap("Folder16"); } }
        internal static System.Drawing.Bitmap FolderAdd16 { get { return GetBitmap("FolderAdd16"); } }
        internal static System.Drawing.Bitmap FolderAdd32 { get { return GetBitmap("FolderAdd32"); } }
        internal static System.Drawing.Bitmap FolderUp16 { get { return GetBitmap("FolderUp16"); } }
        internal static System.Drawing.Bitmap FolderUp32 { get { return GetBitmap("FolderUp32"); } }
        internal static System.Drawing.Bitmap Forum16 { get { return GetBitmap("Forum16"); } }
        internal static System.Drawing.Bitmap Forum32 { get { return GetBitmap("Forum32"); } }
        internal static System.Drawing.Bitmap FTP32 { get { return GetBitmap("FTP32"); } }
        internal static System.Drawing.Bitmap FTPGreen128 { get { return GetBitmap("FTPGreen128"); } }
        internal static System.Drawing.Bitmap FTPGreen48 { get { return GetBitmap("FTPGreen48"); } }
        internal static System.Drawing.Bitmap FTPGreen96 { get { return GetBitmap("FTPGreen96"); } }
        internal static System.Drawing.Bitmap FTPRed128 { get { return GetBitmap("FTPRed128"); } }
        internal static System.Drawing.Bitmap FTPRed48 { get { return GetBitmap("FTPRed48"); } }
        internal static System.Drawing.Bitmap FTPRed96 { get { return GetBitmap("FTPRed96"); } }
        internal static System.Drawing.Bitmap FullPage16 { get { return GetBitmap("FullPage16"); } }
        internal static System.Drawing.Bitmap FullSize16 { get { return GetBitmap("FullSize16"); } }
        internal static System.Drawing.Bitmap GoogleDrive32 { get { return GetBitmap("GoogleDrive32"); } }
        internal static System.Drawing.Bitmap GoogleDriveGreen128 { get { return GetBitmap("GoogleDriveGreen128"); } }
        internal static System.Drawing.Bitmap GoogleDriveGreen48 { get { return GetBitmap("GoogleDriveGreen48"); } }
        internal static System.Drawing.Bitmap GoogleDriveGreen96 { get { return GetBitmap("GoogleDriveGreen96"); } }
        internal static System.Drawing.Bitmap GoogleDriveRed128 { get { return GetBitmap("GoogleDriveRed128"); } }
        internal static System.Drawing.Bitmap GoogleDriveRed48 { get { return GetBitmap("GoogleDriveRed48"); } }
        internal static System.Drawing.Bitmap GoogleDriveRed96 { get { return GetBitmap("GoogleDriveRed96"); } }
        internal static System.Drawing.Bitmap GreenFile16 { get { return GetBitmap("GreenFile16"); } }
        internal static System.Drawing.Bitmap GreenFolder16 { get { return GetBitmap("GreenFolder16"); } }
        internal static System.Drawing.Bitmap Help16 { get { return GetBitmap("Help16"); } }
        internal static System.Drawing.Bitmap Help32 { get { return GetBitmap("Help32"); } }
        internal static System.Drawing.Bitmap HScroll16 { get { return GetBitmap("HScroll16"); } }
        internal static System.Drawing.Bitmap IntegrityCheck16 { get { return GetBitmap("IntegrityCheck16"); } }
        internal static System.Drawing.Bitmap IntegrityCheck32 { get { return GetBitmap("IntegrityCheck32"); } }
        internal static System.Drawing.Bitmap IPadGreen48 { get { return GetBitmap("IPadGreen48"); } }
        internal static System.Drawing.Bitmap IPadGreen96 { get { return GetBitmap("IPadGreen96"); } }
        internal static System.Drawing.Bitmap IPadRed48 { get { return GetBitmap("IPadRed48"); } }
        internal static System.Drawing.Bitmap IPadRed96 { get { return GetBitmap("IPadRed96"); } }
        internal static System.Drawing.Bitmap IPhoneGreen48 { get { return GetBitmap("IPhoneGreen48"); } }
        internal static System.Drawing.Bitmap IPhoneGreen96 { get { return GetBitmap("IPhoneGreen96"); } }
        internal static System.Drawing.Bitmap IPhoneRed48 { get { return GetBitmap("IPhoneRed48"); } }
        internal static System.Drawing.Bitmap IPhoneRed96 { get { return GetBitmap("IPhoneRed96"); } }
        internal static System.Drawing.Bitmap LaptopGreen48 { get { return GetBitmap("LaptopGreen48"); } }
        internal static System.Drawing.Bitmap LaptopGreen96 { get { return GetBitmap("LaptopGreen96"); } }
        internal static System.Drawing.Bitmap LaptopRed48 { get { return GetBitmap("LaptopRed48"); } }
        internal static System.Drawing.Bitmap LaptopRed96 { get { return GetBitmap("LaptopRed96"); } }
        internal static System.Drawing.Bitmap Last32 { get { return GetBitmap("Last32"); } }
        internal static System.Drawing.Bitmap LessSpaceGreen { get { return GetBitmap("LessSpaceGreen"); } }
        internal static System.Drawing.Bitmap LessSpaceRed { get { return GetBitmap("LessSpaceRed"); } }
        internal static System.Drawing.Bitmap LineNos16 { get { return GetBitmap("LineNos16"); } }
        internal static System.Drawing.Bitmap List32 { get { return GetBitmap("List32"); } }
        internal static System.Drawing.Bitmap Logo32 { get { return GetBitmap("Logo32"); } }
        internal static System.Drawing.Bitmap Logo96 { get { return GetBitmap("Logo96"); } }
        internal static System.Drawing.Bitmap MoreSpaceGreen { get { return GetBitmap("MoreSpaceGreen"); } }
        internal static System.Drawing.Bitmap MoreSpaceRed { get { return GetBitmap("MoreSpaceRed"); } }
        internal static System.Drawing.Bitmap MultiDrive32 { get { return GetBitmap("MultiDrive32"); } }
        internal static System.Drawing.Bitmap MultiDriveGreen128 { get { return GetBitmap("MultiDriveGreen128"); } }
        internal static System.Drawing.Bitmap MultiDriveGreen48 { get { return GetBitmap("MultiDriveGreen48"); } }
        internal static System.Drawing.Bitmap MultiDriveGreen96 { get { return GetBitmap("MultiDriveGreen96"); } }
        internal static System.Drawing.Bitmap MultiDriveRed128 { get { return GetBitmap("MultiDriveRed128"); } }
        internal static System.Drawing.Bitmap MultiDriveRed48 { get { return GetBitmap("MultiDriveRed48"); } }
        internal static System.Drawing.Bitmap MultiDriveRed96 { get { return GetBitmap("MultiDriveRed96"); } }
        internal static System.Drawing.Bitmap MyDocs16 { get { return GetBitmap("MyDocs16"); } }
        internal static System.Drawing.Bitmap MyMusic16 { get { return GetBitmap("MyMusic16"); } }
        internal static System.Drawing.Bitmap MyPictures16 { get { return GetBitmap("MyPictures16"); } }
        internal static System.Drawing.Bitmap MyVideos16 { get { return GetBitmap("MyVideos16"); } }
        internal static System.Drawing.Bitmap Next32 { get { return GetBitmap("Next32"); } }
        internal static System.Drawing.Bitmap NextChange32 { get { return GetBitmap("NextChange32"); } }
        internal static System.Drawing.Bitmap NoEntry16 { get { return GetBitmap("NoEntry16"); } }
        internal static System.Drawing.Bitmap Office365Green128 { get { return GetBitmap("Office365Green128"); } }
        internal static System.Drawing.Bitmap Office365Green48 { get { return GetBitmap("Office365Green48"); } }
        internal static System.Drawing.Bitmap Office365Green96 { get { return GetBitmap("Office365Green96"); } }
        internal static System.Drawing.Bitmap Office365Red128 { get { return GetBitmap("Office365Red128"); } }
        internal static System.Drawing.Bitmap Office365Red48 { get { return GetBitmap("Office365Red48"); } }
        internal static System.Drawing.Bitmap Office365Red96 { get { return GetBitmap("Office365Red96"); } }
        internal static System.Drawing.Bitmap Open128 { get { return GetBitmap("Open128"); } }
        internal static System.Drawing.Bitmap Open16 { get { return GetBitmap("Open16"); } }
        internal static System.Drawing.Bitmap Open32 { get { return GetBitmap("Open32"); } }
        internal static System.Drawing.Bitmap OpenGreen32 { get { return GetBitmap("OpenGreen32"); } }
        internal static System.Drawing.Bitmap OpenGreen48 { get { return GetBitmap("OpenGreen48"); } }
        internal static System.Drawing.Bitmap OpenGreen96 { get { return GetBitmap("OpenGreen96"); } }
        internal static System.Drawing.Bitmap OpenRed32 { get { return GetBitmap("OpenRed32"); } }
        internal static System.Drawing.Bitmap OpenRed48 { get { return GetBitmap("OpenRed48"); } }
        internal static System.Drawing.Bitmap OpenRed96 { get { return GetBitmap("OpenRed96"); } }
        internal static System.Drawing.Bitmap Options128 { get { return GetBitmap("Options128"); } }
        internal static System.Drawing.Bitmap Options16 { get { return GetBitmap("Options16"); } }
        internal static System.Drawing.Bitmap Options32 { get { return GetBitmap("Options32"); } }
        internal static System.Drawing.Bitmap Padlock16 { get { return GetBitmap("Padlock16"); } }
        internal static System.Drawing.Bitmap Padlock32 { get { return GetBitmap("Padlock32"); } }
        internal static System.Drawing.Bitmap Padlock48 { get { return GetBitmap("Padlock48"); } }
        internal static System.Drawing.Bitmap PadlockWinzip16 { get { return GetBitmap("PadlockWinzip16"); } }
        internal static System.Drawing.Bitmap Paste16 { get { return GetBitmap("Paste16"); } }
        internal static System.Drawing.Bitmap Paste32 { get { return GetBitmap("Paste32"); } }
        internal static System.Drawing.Bitmap PDAGreen48 { get { return GetBitmap("PDAGreen48"); } }
        internal static System.Drawing.Bitmap PDAGreen96 { get { return GetBitmap("PDAGreen96"); } }
        internal static System.Drawing.Bitmap PDARed48 { get { return GetBitmap("PDARed48"); } }
        internal static System.Drawing.Bitmap PDARed96 { get { return GetBitmap("PDARed96"); } }
        internal static System.Drawing.Bitmap Pilvio32 { get { return GetBitmap("Pilvio32"); } }
        internal static System.Drawing.Bitmap PilvioGreen128 { get { return GetBitmap("PilvioGreen128"); } }
        internal static System.Drawing.Bitmap PilvioGreen48 { get { return GetBitmap("PilvioGreen48"); } }
        internal static System.Drawing.Bitmap PilvioGreen96 { get { return GetBitmap("PilvioGreen96"); } }
        internal static System.Drawing.Bitmap PilvioRed128 { get { return GetBitmap("PilvioRed128"); } }
        internal static System.Drawing.Bitmap PilvioRed48 { get { return GetBitmap("PilvioRed48"); } }
        internal static System.Drawing.Bitmap PilvioRed96 { get { return GetBitmap("PilvioRed96"); } }
        internal static System.Drawing.Bitmap Previous32 { get { return GetBitmap("Previous32"); } }
        internal static System.Drawing.Bitmap PreviousChange32 { get { return GetBitmap("PreviousChange32"); } }
        internal static System.Drawing.Bitmap Print16 { get { return GetBitmap("Print16"); } }
        internal static System.Drawing.Bitmap Print32 { get { return GetBitmap("Print32"); } }
        internal static System.Drawing.Bitmap PrintPreview16 { get { return GetBitmap("PrintPreview16"); } }
        internal static System.Drawing.Bitmap PrintPreview32 { get { return GetBitmap("PrintPreview32"); } }
        internal static System.Drawing.Bitmap Purge16 { get { return GetBitmap("Purge16"); } }
        internal static System.Drawing.Bitmap Purge32 { get { return GetBitmap("Purge32"); } }
        internal static System.Drawing.Bitmap Question16 { get { return GetBitmap("Question16"); } }
        internal static System.Drawing.Bitmap QuickStart16 { get { return GetBitmap("QuickStart16"); } }
        internal static System.Drawing.Bitmap QuickStart32 { get { return GetBitmap("QuickStart32"); } }
        internal static System.Drawing.Bitmap Ram16 { get { return GetBitmap("Ram16"); } }
        internal static System.Drawing.Bitmap Ram32 { get { return GetBitmap("Ram32"); } }
        internal static System.Drawing.Bitmap RamGreen16 { get { return GetBitmap("RamGreen16"); } }
        internal static System.Drawing.Bitmap RamGreen32 { get { return GetBitmap("RamGreen32"); } }
        internal static System.Drawing.Bitmap RamRed16 { get { return GetBitmap("RamRed16"); } }
        internal static System.Drawing.Bitmap RamRed32 { get { return GetBitmap("RamRed32"); } }
        internal static System.Drawing.Bitmap RedFile16 { get { return GetBitmap("RedFile16"); } }
        internal static System.Drawing.Bitmap RedFolder16 { get { return GetBitmap("RedFolder16"); } }
        internal static System.Drawing.Bitmap Refresh32 { get { return GetBitmap("Refresh32"); } }
        internal static System.Drawing.Bitmap Remove16 { get { return GetBitmap("Remove16"); } }
        internal static System.Drawing.Bitmap Remove32 { get { return GetBitmap("Remove32"); } }
        internal static System.Drawing.Bitmap RemovePermanent16 { get { return GetBitmap("RemovePermanent16"); } }
        internal static System.Drawing.Bitmap RemovePermanent32 { get { return GetBitmap("RemovePermanent32"); } }
        internal static System.Drawing.Bitmap Rename16 { get { return GetBitmap("Rename16"); } }
        internal static System.Drawing.Bitmap Rename32 { get { return GetBitmap("Rename32"); } }
        internal static System.Drawing.Bitmap ReportFull32 { get { return GetBitmap("ReportFull32"); } }
        internal static System.Drawing.Bitmap ReportSummary32 { get { return GetBitmap("ReportSummary32"); } }
        internal static System.Drawing.Bitmap SameSpaceGreen { get { return GetBitmap("SameSpaceGreen"); } }
        internal static System.Drawing.Bitmap SameSpaceRed { get { return GetBitmap("SameSpaceRed"); } }
        internal static System.Drawing.Bitmap Save16 { get { return GetBitmap("Save16"); } }
        internal static System.Drawing.Bitmap Save32 { get { return GetBitmap("Save32"); } }
        internal static System.Drawing.Bitmap SaveLeft16 { get { return GetBitmap("SaveLeft16"); } }
        internal static System.Drawing.Bitmap SaveLeft32 { get { return GetBitmap("SaveLeft32"); } }
        internal static System.Drawing.Bitmap SaveRight16 { get { return GetBitmap("SaveRight16"); } }
        internal static System.Drawing.Bitmap SaveRight32 { get { return GetBitmap("SaveRight32"); } }
        internal static System.Drawing.Bitmap Schedule128 { get { return GetBitmap("Schedule128"); } }
        internal static System.Drawing.Bitmap Schedule16 { get { return GetBitmap("Schedule16"); } }
        internal static System.Drawing.Bitmap Schedule32 { get { return GetBitmap("Schedule32"); } }
        internal static System.Drawing.Bitmap ServerGreen48 { get { return GetBitmap("ServerGreen48"); } }
        internal static System.Drawing.Bitmap ServerGreen96 { get { return GetBitmap("ServerGreen96"); } }
        internal static System.Drawing.Bitmap ServerRed48 { get { return GetBitmap("ServerRed48"); } }
        internal static System.Drawing.Bitmap ServerRed96 { get { return GetBitmap("ServerRed96"); } }
        internal static System.Drawing.Bitmap Settings128 { get { return GetBitmap("Settings128"); } }
        internal static System.Drawing.Bitmap Settings32 { get { return GetBitmap("Settings32"); } }
        internal static System.Drawing.Bitmap Settings48 { get { return GetBitmap("Settings48"); } }
        internal static System.Drawing.Bitmap SetTranDirection32 { get { return GetBitmap("SetTranDirection32"); } }
        internal static System.Drawing.Bitmap SkyDrive32 { get { return GetBitmap("SkyDrive32"); } }
        internal static System.Drawing.Bitmap SkyDriveGreen48 { get { return GetBitmap("SkyDriveGreen48"); } }
        internal static System.Drawing.Bitmap SkyDriveGreen96 { get { return GetBitmap("SkyDriveGreen96"); } }
        internal static System.Drawing.Bitmap SkyDriveRed48 { get { return GetBitmap("SkyDriveRed48"); } }
        internal static System.Drawing.Bitmap SkyDriveRed96 { get { return GetBitmap("SkyDriveRed96"); } }
        internal static System.Drawing.Bitmap StampEqual16 { get { return GetBitmap("StampEqual16"); } }
        internal static System.Drawing.Bitmap StampEqual32 { get { return GetBitmap("StampEqual32"); } }
        internal static System.Drawing.Bitmap Survey16 { get { return GetBitmap("Survey16"); } }
        internal static System.Drawing.Bitmap Sync16 { get { return GetBitmap("Sync16"); } }
        internal static System.Drawing.Bitmap Sync32 { get { return GetBitmap("Sync32"); } }
        internal static System.Drawing.Bitmap SyncNow16 { get { return GetBitmap("SyncNow16"); } }
        internal static System.Drawing.Bitmap SyncNow32 { get { return GetBitmap("SyncNow32"); } }
        internal static System.Drawing.Bitmap SyncPairSettngs32 { get { return GetBitmap("SyncPairSettngs32"); } }
        internal static System.Drawing.Bitmap SyncPlan16 { get { return GetBitmap("SyncPlan16"); } }
        internal static System.Drawing.Bitmap SyncPlan32 { get { return GetBitmap("SyncPlan32"); } }
        internal static System.Drawing.Bitmap SyncPlanning1 { get { return GetBitmap("SyncPlanning1"); } }
        internal static System.Drawing.Bitmap SyncPlanning2 { get { return GetBitmap("SyncPlanning2"); } }
        internal static System.Drawing.Bitmap SyncPlanning3 { get { return GetBitmap("SyncPlanning3"); } }
        internal static System.Drawing.Bitmap SyncPlanning4 { get { return GetBitmap("SyncPlanning4"); } }
        internal static System.Drawing.Bitmap SyncRunning1 { get { return GetBitmap("SyncRunning1"); } }
        internal static System.Drawing.Bitmap SyncRunning2 { get { return GetBitmap("SyncRunning2"); } }
        internal static System.Drawing.Bitmap SyncRunning3 { get { return GetBitmap("SyncRunning3"); } }
        internal static System.Drawing.Bitmap SyncRunning4 { get { return GetBitmap("SyncRunning4"); } }
        internal static System.Drawing.Bitmap SystemInfo16 { get { return GetBitmap("SystemInfo16"); } }
        internal static System.Drawing.Bitmap Trash32 { get { return GetBitmap("Trash32"); } }
        internal static System.Drawing.Bitmap TrashGreen16 { get { return GetBitmap("TrashGreen16"); } }
        internal static System.Drawing.Bitmap TrashRed16 { get { return GetBitmap("TrashRed16"); } }
        internal static System.Drawing.Bitmap TrashYellow16 { get { return GetBitmap("TrashYellow16"); } }
        internal static System.Drawing.Bitmap Tree32 { get { return GetBitmap("Tree32"); } }
        internal static System.Drawing.Bitmap TreeCollapseVista16 { get { return GetBitmap("TreeCollapseVista16"); } }
        internal static System.Drawing.Bitmap TreeExpandVista16 { get { return GetBitmap("TreeExpandVista16"); } }
        internal static System.Drawing.Bitmap Undo16 { get { return GetBitmap("Undo16"); } }
        internal static System.Drawing.Bitmap Undo32 { get { return GetBitmap("Undo32"); } }
        internal static System.Drawing.Bitmap USBDriveGreen48 { get { return GetBitmap("USBDriveGreen48"); } }
        internal static System.Drawing.Bitmap USBDriveGreen96 { get { return GetBitmap("USBDriveGreen96"); } }
        internal static System.Drawing.Bitmap USBDriveRed48 { get { return GetBitmap("USBDriveRed48"); } }
        internal static System.Drawing.Bitmap USBDriveRed96 { get { return GetBitmap("USBDriveRed96"); } }
        internal static System.Drawing.Bitmap USBStickGreen48 { get { return GetBitmap("USBStickGreen48"); } }
        internal static System.Drawing.Bitmap USBStickGreen96 { get { return GetBitmap("USBStickGreen96"); } }
        internal static System.Drawing.Bitmap USBStickRed48 { get { return GetBitmap("USBStickRed48"); } }
        internal static System.Drawing.Bitmap USBStickRed96 { get { return GetBitmap("USBStickRed96"); } }
        internal static System.Drawing.Bitmap View32 { get { return GetBitmap("View32"); } }
        internal static System.Drawing.Bitmap ViewArchive16 { get { return GetBitmap("ViewArchive16"); } }
        internal static System.Drawing.Bitmap ViewArchive32 { get { return GetBitmap("ViewArchive32"); } }
        internal static System.Drawing.Bitmap ViewContext16 { get { return GetBitmap("ViewContext16"); } }
        internal static System.Drawing.Bitmap ViewDiffOnly16 { get { return GetBitmap("ViewDiffOnly16"); } }
        internal static System.Drawing.Bitmap ViewFullText16 { get { return GetBitmap("ViewFullText16"); } }
        internal static System.Drawing.Bitmap Wasabi32 { get { return GetBitmap("Wasabi32"); } }
        internal static System.Drawing.Bitmap WasabiGreen128 { get { return GetBitmap("WasabiGreen128"); } }
        internal static System.Drawing.Bitmap WasabiGreen48 { get { return GetBitmap("WasabiGreen48"); } }
        internal static System.Drawing.Bitmap WasabiGreen96 { get { return GetBitmap("WasabiGreen96"); } }
        internal static System.Drawing.Bitmap WasabiRed128 { get { return GetBitmap("WasabiRed128"); } }
        internal static System.Drawing.Bitmap WasabiRed48 { get { return GetBitmap("WasabiRed48"); } }
        internal static System.Drawing.Bitmap WasabiRed96 { get { return GetBitmap("WasabiRed96"); } }
        internal static System.Drawing.Bitmap WinZip16 { get { return GetBitmap("WinZip16"); } }
        internal static System.Drawing.Bitmap WinZip32 { get { return GetBitmap("WinZip32"); } }
        internal static System.Drawing.Bitmap WinZip48 { get { return GetBitmap("WinZip48"); } }
        
        private static System.Drawing.Bitmap GetBitmap(string name) {
            return (System.Drawing.Bitmap)ResourceManager.GetObject(name, resourceCulture);
        }
    }
}
