/*
 * Maps real file paths to archive names under a base directory and back. MakeArchiveDirName
 * encodes drive, UNC and "/"-rooted paths, MakeArchiveFileName adds the ".aja" extension, and
 * ArchiveFileNameToRealFileName decodes such names. FindArchiveForFile builds candidate names
 * under the base directories from the shared options store and probes them on disk.
 */
using System;

using TORTALIX.General;

namespace TORTALIX.ArchiveCommon
{
    public class ArchivePath
    {
        public enum PathType {
            FullPath,
            DirOnly,
            FileNameOnly
        }
        public static ArchiveCommonOptions CommonOptions { get { return ArchiveCommonOptionsStore.Options; } }

        public const string ArchiveExtension = "aja";

        /// <summary>
        /// Drive paths become "DRIVE_" plus the upper-cased letter plus the text after the colon,
        /// so "c:\dir\f" gives "DRIVE_C\dir\f". UNC paths drop their two leading backslashes, so
        /// "\\srv\s\f" gives "UNC_srv\s\f".
        /// </summary>
        public static string MakeArchiveDirName(string BasePath, string FileName)
        {
            string D;
            switch(FileTools.GetPathType(FileName)) {
                case FileTools.DirPathType.Drive:
					D = @"DRIVE_" + FileName[0].ToString().ToUpper() + StrTools.Right(FileName, FileName.Length-2);
                    break;
                case FileTools.DirPathType.Network:
                    D = @"UNC_" + StrTools.Right(FileName, FileName.Length-2);
                    break;
                default:
                    // A path rooted at "/" is the local root on hosts other than Windows.
                    if(FileName.StartsWith("/")) { D = "ROOT" + FileName; break; }
                    throw new Exception("Unknown path type");
            }
            return FileTools.CombinePath(BasePath, D);
        }
        
        public static string MakeArchiveFileName(string BasePath, string FileName)
        {
            return MakeArchiveDirName(BasePath, FileName) + "." + ArchiveExtension;
        }

        /// <summary>
        /// Decodes what MakeArchiveFileName built. "DRIVE_C\dir\f.aja" loses its extension, "C:\"
        /// is built from the letter at index 6, the separator at index 7 is skipped and "dir\f" is
        /// appended. A name with no known prefix returns null.
        /// </summary>
        public static string ArchiveFileNameToRealFileName(string ArchiveFileName, PathType PathType, string BasePath = null)
        {
            // Skipped for DirOnly, so a directory name ending in ".aja" is decoded as it is.
            if(PathType != PathType.DirOnly && 
               FileTools.GetFileExt(ArchiveFileName) == "." + ArchiveExtension) {
                ArchiveFileName = FileTools.GetFileNameNoExt(ArchiveFileName);
            }
            // FileNameOnly returns here, without base path removal or prefix decoding.
            if(PathType == PathType.FileNameOnly) return ArchiveFileName;
            // ArchiveFileName must begin with BasePath and one separator, and that many characters
            // are cut. So "X:\Arc\DRIVE_C\f" with BasePath "X:\Arc" leaves "DRIVE_C\f".
            if(BasePath != null && BasePath != "") {
                ArchiveFileName = StrTools.Right(ArchiveFileName, ArchiveFileName.Length - BasePath.Length - 1);
            }
            string Result;
            int NameOffset;
            // DRIVE_ and UNC_ match in any case, but ROOT/ must be upper case, as
            // MakeArchiveDirName writes it.
            if(ArchiveFileName.ToUpper().StartsWith("DRIVE_")) {
                Result = ArchiveFileName[6].ToString() + @":\";
                NameOffset = 7;
            } else if(ArchiveFileName.ToUpper().StartsWith("UNC_")) {
                Result = @"\\";
                NameOffset = 3;
            } else if(ArchiveFileName.StartsWith("ROOT/")) {
                Result = "/";
                NameOffset = 4;
            } else {
                return null;
            }
            // For "UNC_srv\x" everything after the prefix is kept, giving "\\" plus "srv\x".
            if(ArchiveFileName.Length > NameOffset) Result += StrTools.Right(ArchiveFileName, ArchiveFileName.Length - (NameOffset+1));
            return Result;            
        }

        /// <summary>
        /// Tries FileName itself first if it is an existing ".aja" file, which leaves
        /// ArchiveBasePath null. It then tries the main base directory, the active backup
        /// directories and the other directories, in that order. The first archive found wins, and
        /// the result is null when none exists.
        /// </summary>
        public static string FindArchiveForFile(string FileName, out string ArchiveBasePath)
        {
            ArchiveBasePath = null;
            if(FileTools.GetFileExt(FileName).ToLower() == "." + ArchiveExtension && FileTools.FileExists(FileName)) return FileName;
            string Archive = MakeArchiveFileName(CommonOptions.ArchiveBaseDir, FileName);
            if(FileTools.FileExists(Archive)) {
                ArchiveBasePath = CommonOptions.ArchiveBaseDir;
                return Archive;
            }
            foreach(string BaseDir in CommonOptions.ActiveBackupArchiveBaseDirs) {
                Archive = MakeArchiveFileName(BaseDir, FileName);
                if(FileTools.FileExists(Archive)) {
                    ArchiveBasePath = BaseDir;
                    return Archive;
                }
            }
            foreach(string BaseDir in CommonOptions.OtherArchiveBaseDirs) {
                Archive = MakeArchiveFileName(BaseDir, FileName);
                if(FileTools.FileExists(Archive)) {
                    ArchiveBasePath = BaseDir;
                    return Archive;
                }
            }
            return null;
        }

        public static string FindArchiveForFile(string FileName)
        {
            string BaseDir;
            return FindArchiveForFile(FileName, out BaseDir);
        }
    }
}
