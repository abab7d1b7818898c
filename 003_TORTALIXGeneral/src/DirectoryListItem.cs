using System;

namespace TORTALIX.General
{
    /// <summary>
    /// One entry of a directory listing: the name (no path) and its cached details. Items sort with
    /// directories first, then by upper-cased name in StrTools.CompareExact order, the order that
    /// FileTools.DirectoryGetSortedList returns.
    /// </summary>
    public class DirectoryListItem : IComparable
    {
        private string _FileName;
        private FileInfoCache _Info;

        public DirectoryListItem()
        {
        }

        /// <summary>
        /// Starts with empty details, for the caller to fill in.
        /// </summary>
        public DirectoryListItem(string FileName)
        {
            _FileName = FileName;
            _Info = new FileInfoCache();
        }

        public DirectoryListItem(string FileName, FileInfoCache Info)
        {
            _FileName = FileName;
            _Info = Info;
        }

        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        public FileInfoCache Info
        {
            get { return _Info; }
            set { _Info = value; }
        }

        /// <summary>
        /// Returns only -1, 0 or 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            DirectoryListItem Other = obj as DirectoryListItem;
            if (Other == null) throw new Exception("Can only compare against another DirectoryListItem");
            bool ThisDirectory = _Info != null && _Info.Directory;
            bool OtherDirectory = Other._Info != null && Other._Info.Directory;
            if (ThisDirectory != OtherDirectory)
            {
                return ThisDirectory ? -1 : 1;
            }
            return StrTools.CompareExact((_FileName ?? string.Empty).ToUpper(), (Other._FileName ?? string.Empty).ToUpper());
        }

        public override string ToString()
        {
            return _FileName;
        }

        /// <summary>
        /// The name, and with IncludeInfo the cached details after it, for the log.
        /// </summary>
        public string ToString(bool IncludeInfo)
        {
            if (!IncludeInfo || _Info == null) return _FileName;
            return _FileName + " " + _Info.ToString();
        }
    }
}
