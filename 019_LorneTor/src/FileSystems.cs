/*
 * Keeps one process-wide list of file system types, each described by a FileSystemTypeInfo. The
 * static constructor fills the list once, before any member is first used. Registering a type
 * instantiates it to read its name and description, and rejects classes not derived from
 * GenericFileSystem. The Windows type is always licensed, while the FTP and cloud types take their
 * licensed flag from Modules, which RefreshLicensed can re-read later. Lookups by class walk the
 * list in registration order and return null or -1 when the type is absent.
 */
using System;
using System.Collections.Generic;
using TORTALIX.General;
using TORTALIX.FTP;
using TORTALIX.AWS;
using TORTALIX.Cloud;
using ValvaZo;

namespace LorneTor
{
    public static class FileSystems
    {
        static FileSystems()
        {
            // The list must exist first, because every AddFileSystemType call appends to it
            // through AvailableTypes.
            _AvailableTypes = new List<FileSystemTypeInfo>();

            // These File Systems will always be loaded
            AddFileSystemType(typeof(FileSystemWindows), true, true);

            // Add the extra File Systems if licenced
            AddFileSystemType(typeof(FileSystemFTP), Modules.FTPAllowed, false);
            // The cloud types take their licence from CloudAllowed as read at this moment. Most of
            // them are marked as usable in a multi drive.
            AddFileSystemType(typeof(FileSystemAmazonS3), Modules.CloudAllowed, true);
            AddFileSystemType(typeof(FileSystemWasabi), Modules.CloudAllowed, true);
            AddFileSystemType(typeof(FileSystemMSGraphTorteNor), Modules.CloudAllowed, true);
            AddFileSystemType(typeof(FileSystemDropboxTorteNor), Modules.CloudAllowed, true);
            AddFileSystemType(typeof(FileSystemGoogleDriveTorteNor), Modules.CloudAllowed, true);
            AddFileSystemType(typeof(FileSystemBackblazeB2), Modules.CloudAllowed, true);
            AddFileSystemType(typeof(FileSystemTORTALIXFileServer), Modules.CloudAllowed, true);
            // FileSystemMulti is registered with CanUseInMultiDrive false, as FTP is above.
            AddFileSystemType(typeof(FileSystemMulti), Modules.CloudAllowed, false);
            AddFileSystemType(typeof(FileSystemPilvio), Modules.CloudAllowed, true);
        }

        /// <summary>
        /// Re-reads the module flags for the listed types and updates any entry whose Licensed
        /// value differs. It returns true if at least one entry changed, and false otherwise. Every
        /// type looked up here is registered in the static constructor, so GetInfo does not return
        /// null for them.
        /// </summary>
        public static bool RefreshLicensed()
        {
            // Add the extra File Systems if licenced
            bool CausedChange = false;
            FileSystemTypeInfo Info;

            Info = GetInfo(typeof(FileSystemFTP));
            if (Info.Licensed != Modules.FTPAllowed)
            {
                Info.Licensed = Modules.FTPAllowed;
                CausedChange = true;
            }

            Info = GetInfo(typeof(FileSystemAmazonS3));
            if (Info.Licensed != Modules.CloudAllowed)
            {
                Info.Licensed = Modules.CloudAllowed;
                CausedChange = true;
            }

            Info = GetInfo(typeof(FileSystemWasabi));
            if (Info.Licensed != Modules.CloudAllowed)
            {
                Info.Licensed = Modules.CloudAllowed;
                CausedChange = true;
            }

            Info = GetInfo(typeof(FileSystemPilvio));
            if (Info.Licensed != Modules.CloudAllowed)
            {
                Info.Licensed = Modules.CloudAllowed;
                CausedChange = true;
            }

            Info = GetInfo(typeof(FileSystemMSGraphTorteNor));
            if (Info.Licensed != Modules.CloudAllowed)
            {
                Info.Licensed = Modules.CloudAllowed;
                CausedChange = true;
            }

            Info = GetInfo(typeof(FileSystemDropboxTorteNor));
            if (Info.Licensed != Modules.CloudAllowed)
            {
                Info.Licensed = Modules.CloudAllowed;
                CausedChange = true;
            }

            Info = GetInfo(typeof(FileSystemGoogleDriveTorteNor));
            if (Info.Licensed != Modules.CloudAllowed)
            {
                Info.Licensed = Modules.CloudAllowed;
                CausedChange = true;
            }

            Info = GetInfo(typeof(FileSystemTORTALIXFileServer));
            if (Info.Licensed != Modules.FTPAllowed)
            {
                Info.Licensed = Modules.FTPAllowed;
                CausedChange = true;
            }

            Info = GetInfo(typeof(FileSystemMulti));
            if (Info.Licensed != Modules.FTPAllowed)
            {
                Info.Licensed = Modules.FTPAllowed;
                CausedChange = true;
            }

            return CausedChange;
        }

        /// <summary>
        /// Filled by the static constructor. AvailableTypes hands out this same list, so callers
        /// see and can change the live registry.
        /// </summary>
        private static List<FileSystemTypeInfo> _AvailableTypes;

        public static List<FileSystemTypeInfo> AvailableTypes
        {
            get { return _AvailableTypes; }
        }

        public static FileSystemTypeInfo GetInfo(Type ClassType)
        {
            // Returns null when the class was never registered, which IndexOf signals with -1.
            int Index = IndexOf(ClassType);
            if (Index < 0)
            {
                return null;
            }
            return AvailableTypes[Index];
        }

        public static int IndexOf(Type ClassType)
        {
            // Linear scan in registration order; the first match wins.
            for (int Index=0; Index<AvailableTypes.Count; Index++)
            {
                if (AvailableTypes[Index].ClassType == ClassType)
                {
                    return Index;
                }
            }
            return -1;
        }

        private static void AddFileSystemType(Type ClassType, bool Licensed, Type SetupFormType, Type ShowFilePropertiesType, bool CanUseInMultiDrive)
        {
            // Only classes derived from GenericFileSystem can be registered; anything else throws
            // before an instance is created.
            if (!ClassType.IsSubclassOf(typeof(GenericFileSystem)))
            {
                throw new Exception("File system ClassType must be inherited from GenericFileSystem");
            }
            // Building the info object instantiates the class, so a class that cannot be created
            // with no arguments fails here.
            AvailableTypes.Add(new FileSystemTypeInfo(ClassType, SetupFormType, ShowFilePropertiesType, Licensed, CanUseInMultiDrive));
        }

        private static void AddFileSystemType(Type ClassType, bool Licensed, bool CanUseInMultiDrive)
        {
            // Types registered through this overload start with no setup form type and no file
            // properties type; both can be set later on the info object.
            AddFileSystemType(ClassType, Licensed, null, null, CanUseInMultiDrive);
        }

        /// <summary>
        /// Searches the same list as GetInfo and likewise returns null when the type is absent.
        /// </summary>
        public static FileSystemTypeInfo GetFileSystemTypeInfo(Type ClassType)
        {
            foreach (FileSystemTypeInfo Info in AvailableTypes)
            {
                if (Info.ClassType == ClassType)
                {
                    return Info;
                }
            }
            return null;
        }
    }

    public class FileSystemTypeInfo
    {
        private string _TypeName;
        private string _Description;
        private Type _ClassType;
        private Type _SetupFormType;
        /// <summary>
        /// Not set by the constructor, so it holds the enum's default value until it is assigned.
        /// </summary>
        private SyncLocationImageType _DefaultImageType;
        private Type _ShowFilePropertiesType;
        /// <summary>
        /// FileSystems.RefreshLicensed may overwrite this after registration.
        /// </summary>
        private bool _Licensed;
        private bool _CanUseInMultiDrive;

        public FileSystemTypeInfo(Type ClassType, Type SetupFormType, Type ShowFilePropertiesType, bool Licensed, bool CanUseInMultiDrive)
        {
            // A temporary instance is created only to read its type name and description, which
            // then stay fixed for the life of this info object.
            GenericFileSystem FS = (GenericFileSystem)System.Activator.CreateInstance(ClassType);
            _ClassType = ClassType;
            _TypeName = FS.FileSystemTypeName;
            _Description = FS.Description;
            _SetupFormType = SetupFormType;
            _ShowFilePropertiesType = ShowFilePropertiesType;
            _Licensed = Licensed;
            _CanUseInMultiDrive = CanUseInMultiDrive;
        }

        public string TypeName
        {
            get { return _TypeName; }
        }

        public string Description
        {
            get { return _Description; }
        }

        public Type ClassType
        {
            get { return _ClassType; }
        }

        public Type SetupFormType
        {
            get { return _SetupFormType; }
            set
            {
                _SetupFormType = value;
            }
        }

        public SyncLocationImageType DefaultImageType
        {
            get { return _DefaultImageType; }
            set
            {
                _DefaultImageType = value;
            }
        }

        public Type ShowFilePropertiesType
        {
            get { return _ShowFilePropertiesType; }
            set
            {
                _ShowFilePropertiesType = value;
            }
        }

        public bool Licensed
        {
            get { return _Licensed; }
            set
            {
                _Licensed = value;
            }
        }

        public bool CanUseInMultiDrive
        {
            get { return _CanUseInMultiDrive; }
            set
            {
                _CanUseInMultiDrive = value;
            }
        }
    }
}
