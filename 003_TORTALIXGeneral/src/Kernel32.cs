using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace TORTALIX.General
{
    /// <summary>
    /// File system functions via kernel32.dll (and PathCompactPathEx from shlwapi.dll). Strings
    /// marshal as UTF-16, so long "\\?\" paths work.
    /// </summary>
    internal static class Kernel32
    {
        internal const int GENERIC_READ = unchecked((int)0x80000000);
        internal const int GENERIC_WRITE = 0x40000000;

        /// <summary>
        /// CopyProgressRoutine return values: PROGRESS_CONTINUE goes on, and 1 (PROGRESS_CANCEL,
        /// which the callers name COPY_FILE_FAIL_IF_EXISTS) cancels the copy.
        /// </summary>
        internal const int PROGRESS_CONTINUE = 0;
        internal const int COPY_FILE_FAIL_IF_EXISTS = 1;

        [Flags]
        internal enum CopyFileOptions : int
        {
            None = 0x0,
            FailIfDestinationExists = 0x1,
            Restartable = 0x2,
            AllowDecryptedDestination = 0x8,
        }

        [Flags]
        internal enum EFileAccess : uint
        {
            GenericRead = 0x80000000,
            GenericWrite = 0x40000000,
            GenericExecute = 0x20000000,
            GenericAll = 0x10000000,
        }

        [Flags]
        internal enum EFileShare : uint
        {
            None = 0x0,
            Read = 0x1,
            Write = 0x2,
            Delete = 0x4,
        }

        /// <summary>
        /// Values 1 to 5 equal FileMode CreateNew to Truncate.
        /// </summary>
        internal enum ECreationDisposition : uint
        {
            New = 1,
            CreateAlways = 2,
            OpenExisting = 3,
            OpenAlways = 4,
            TruncateExisting = 5,
        }

        [Flags]
        internal enum EFileAttributes : uint
        {
            Readonly = 0x00000001,
            Hidden = 0x00000002,
            System = 0x00000004,
            Directory = 0x00000010,
            Archive = 0x00000020,
            Normal = 0x00000080,
            Temporary = 0x00000100,
            ReparsePoint = 0x00000400,
            OpenReparsePoint = 0x00200000,
            BackupSemantics = 0x02000000,
            RandomAccess = 0x10000000,
            NoBuffering = 0x20000000,
            Overlapped = 0x40000000,
            Write_Through = 0x80000000,
        }

        /// <summary>
        /// A FILETIME: 100 ns intervals since 1 January 1601 UTC, split into two halves.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct FILE_TIME
        {
            public uint dwLowDateTime;
            public uint dwHighDateTime;

            public FILE_TIME(long FileTime)
            {
                dwLowDateTime = (uint)(FileTime & 0xFFFFFFFF);
                dwHighDateTime = (uint)(FileTime >> 32);
            }
        }

        /// <summary>
        /// Field order and types must match the native WIN32_FIND_DATAW layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct WIN32_FIND_DATA
        {
            public FileAttributes dwFileAttributes;
            public FILE_TIME ftCreationTime;
            public FILE_TIME ftLastAccessTime;
            public FILE_TIME ftLastWriteTime;
            public int nFileSizeHigh;
            public int nFileSizeLow;
            public int dwReserved0;
            public int dwReserved1;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string cFileName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
            public string cAlternateFileName;
        }

        internal delegate int CopyProgressRoutine(long TotalFileSize, long TotalBytesTransferred, long StreamSize, long StreamBytesTransferred, int StreamNumber, int CallbackReason, IntPtr SourceFile, IntPtr DestinationFile, IntPtr Data);

        [DllImport("kernel32.dll", EntryPoint = "CreateFileW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern SafeFileHandle CreateFile(string lpFileName, EFileAccess dwDesiredAccess, EFileShare dwShareMode, IntPtr lpSecurityAttributes, ECreationDisposition dwCreationDisposition, EFileAttributes dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern unsafe bool SetFileTime(SafeFileHandle hFile, FILE_TIME* lpCreationTime, FILE_TIME* lpLastAccessTime, FILE_TIME* lpLastWriteTime);

        [DllImport("kernel32.dll", EntryPoint = "GetLongPathNameW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern uint GetLongPathName(string lpszShortPath, StringBuilder lpszLongPath, int cchBuffer);

        [DllImport("shlwapi.dll", EntryPoint = "PathCompactPathExW", CharSet = CharSet.Unicode)]
        internal static extern bool PathCompactPathEx(StringBuilder pszOut, string pszSrc, int cchMax, int dwFlags);

        [DllImport("kernel32.dll", EntryPoint = "GetFileAttributesW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern uint GetFileAttributes(string lpFileName);

        [DllImport("kernel32.dll", EntryPoint = "SetFileAttributesW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool SetFileAttributes(string lpFileName, FileAttributes dwFileAttributes);

        [DllImport("kernel32.dll", EntryPoint = "DeleteFileW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool DeleteFile(string lpFileName);

        [DllImport("kernel32.dll", EntryPoint = "RemoveDirectoryW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool RemoveDirectory(string lpPathName);

        [DllImport("kernel32.dll", EntryPoint = "CreateDirectoryW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool CreateDirectory(string lpPathName, IntPtr lpSecurityAttributes);

        [DllImport("kernel32.dll", EntryPoint = "MoveFileW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool MoveFile(string lpExistingFileName, string lpNewFileName);

        [DllImport("kernel32.dll", EntryPoint = "FindFirstFileW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr FindFirstFile(string lpFileName, out WIN32_FIND_DATA lpFindFileData);

        [DllImport("kernel32.dll", EntryPoint = "FindNextFileW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool FindNextFile(IntPtr hFindFile, out WIN32_FIND_DATA lpFindFileData);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool FindClose(IntPtr hFindFile);

        [DllImport("kernel32.dll", EntryPoint = "GetFinalPathNameByHandleW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern uint GetFinalPathNameByHandle(SafeFileHandle hFile, StringBuilder lpszFilePath, uint cchFilePath, uint dwFlags);

        [DllImport("kernel32.dll", EntryPoint = "CopyFileExW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool CopyFileEx(string lpExistingFileName, string lpNewFileName, CopyProgressRoutine lpProgressRoutine, IntPtr lpData, ref bool pbCancel, int dwCopyFlags);

        [DllImport("kernel32.dll", EntryPoint = "GetDiskFreeSpaceExW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool GetDiskFreeSpaceEx(string lpDirectoryName, out ulong lpFreeBytesAvailable, out ulong lpTotalNumberOfBytes, out ulong lpTotalNumberOfFreeBytes);
    }
}
