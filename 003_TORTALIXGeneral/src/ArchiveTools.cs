/*
 * Holds the in-memory index of a revision archive: an ordered list of revision records, the
 * metadata for each stored revision, and the event data for comparing two revisions.
 * RevisionArchiveItems.Add ties a record to its list by storing the list as the record's owner and
 * the record's position as Index. IndexFromBottom then derives the reverse position from those two
 * values. Constructors and most setters are internal, so values are filled in within this assembly
 * and outside code only reads them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.ComponentModel;

namespace TORTALIX.General
{
    /// <summary>
    /// Add records each item's position as it is appended; Insert, Remove and the other List
    /// methods are inherited unchanged and do not touch Index.
    /// </summary>
    public class RevisionArchiveItems : List<RevisionArchiveItem>
    {
        protected internal RevisionArchiveItems() : base()
        {
        }

        /// <summary>
        /// This hides List.Add rather than overriding it, so owner and Index are set only when
        /// called through a RevisionArchiveItems reference. Index is read after appending, so the
        /// first item gets 0 and the fifth gets 4.
        /// </summary>
        public void Add(RevisionArchiveItem Item)
        {
            base.Add(Item);
            Item.Items = this;
            Item.Index = Count - 1;
        }

        /// <summary>
        /// Entry at index 0; on an empty list the indexer throws ArgumentOutOfRangeException.
        /// </summary>
        public RevisionArchiveItem Top
        {
            get
            {
                return this[0];
            }
        }

        /// <summary>
        /// Entry at Count - 1; on an empty list that is -1 and the indexer throws.
        /// </summary>
        public RevisionArchiveItem Bottom
        {
            get
            {
                return this[Count - 1];
            }
        }

        /// <summary>
        /// Lazy iterator from last to first; Count is read when enumeration begins, not when the
        /// method is called.
        /// </summary>
        public IEnumerable<RevisionArchiveItem> GetItemsBackwards()
        {
            for (var I = Count - 1; I >= 0; I--)
            {
                yield return this[I];
            }
        }

    }

    /// <summary>
    /// Metadata for one stored revision; file timestamps are kept in both local and UTC form, and
    /// ArchivePosition locates its data in the archive.
    /// </summary>
    public class RevisionArchiveItem
    {
        private RevisionArchiveItems _Items;
        private int _Index;
        private string _FileName;
        private DateTime _Added;
        private string _Description = string.Empty;
        private DateTime _FileCreated;
        private DateTime _FileCreatedUtc;
        private DateTime _FileModified;
        private DateTime _FileModifiedUtc;
        private long _FileSize;
        private long _StoredSize;
        private uint _CheckSum;
        private int? _OldCheckSum;
        /// <summary>
        /// Created with the record and handed out as the live list by SymbolicRevisionIds, so
        /// callers that add to it change the record directly.
        /// </summary>
        private List<string> _SymbolicRevisionIds = new List<string>();
        private bool _Zip;
        private long _ArchivePosition;
        private string _Custom = string.Empty;
        private bool _SearchMatch;

        protected internal RevisionArchiveItem()
        {
        }

        internal RevisionArchiveItems Items
        {
            get
            {
                return _Items;
            }
            set
            {
                _Items = value;
            }
        }

        public int Index
        {
            get
            {
                return _Index;
            }
            internal set
            {
                _Index = value;
            }
        }

        /// <summary>
        /// Counts from the end: with 5 items, Index 1 gives 5 - 1 - 1 = 3. Needs Items, which only
        /// Add sets, so a record that was never added throws NullReferenceException here.
        /// </summary>
        public int IndexFromBottom
        {
            get
            {
                return Items.Count - Index - 1;
            }
        }

        public string FileName
        {
            get
            {
                return _FileName;
            }
            internal set
            {
                _FileName = value;
            }
        }

        public DateTime Added
        {
            get
            {
                return _Added;
            }
            internal set
            {
                _Added = value;
            }
        }

        public string Description
        {
            get
            {
                return _Description;
            }
            internal set
            {
                _Description = value;
            }
        }

        public DateTime FileCreated
        {
            get
            {
                return _FileCreated;
            }
            internal set
            {
                _FileCreated = value;
            }
        }

        public DateTime FileCreatedUtc
        {
            get
            {
                return _FileCreatedUtc;
            }
            internal set
            {
                _FileCreatedUtc = value;
            }
        }

        public DateTime FileModified
        {
            get
            {
                return _FileModified;
            }
            internal set
            {
                _FileModified = value;
            }
        }

        public DateTime FileModifiedUtc
        {
            get
            {
                return _FileModifiedUtc;
            }
            internal set
            {
                _FileModifiedUtc = value;
            }
        }

        public long FileSize
        {
            get
            {
                return _FileSize;
            }
            internal set
            {
                _FileSize = value;
            }
        }

        /// <summary>
        /// Formatting of the byte count is left to FileTools.BytesToDispStr.
        /// </summary>
        public string FileSizeDisplay
        {
            get
            {
                return FileTools.BytesToDispStr(FileSize);
            }
        }

        /// <summary>
        ///  Compressed file size, only :Zip then has it value
        /// </summary>
        public long StoredSize
        {
            get
            {
                return _StoredSize;
            }
            internal set
            {
                _StoredSize = value;
            }
        }

        public uint CheckSum
        {
            get
            {
                return _CheckSum;
            }
            internal set
            {
                _CheckSum = value;
            }
        }

        public int? OldCheckSum
        {
            get
            {
                return _OldCheckSum;
            }
            internal set
            {
                _OldCheckSum = value;
            }
        }

        public List<string> SymbolicRevisionIds
        {
            get
            {
                return _SymbolicRevisionIds;
            }
        }

        /// <summary>
        /// The getter writes a tab after each id and then drops the last one, so ids a and b give
        /// a, tab, b, and an empty list gives an empty string. The setter clears the list and
        /// splits on tabs, so setting an empty string gives one empty id rather than none, and
        /// setting null throws.
        /// </summary>
        public string SymbolicRevisionIdsAsString
        {
            get
            {
                var B = new StringBuilder();
                foreach (var Id in SymbolicRevisionIds)
                {
                    B.Append(Id);
                    B.Append('\t');
                }
                if (B.Length > 0)
                    B.Length -= 1;
                return B.ToString();
            }
            set
            {
                SymbolicRevisionIds.Clear();
                foreach (var Id in value.Split('\t'))
                    SymbolicRevisionIds.Add(Id);
            }
        }

        internal bool Zip
        {
            get
            {
                return _Zip;
            }
            set
            {
                _Zip = value;
            }
        } // True if revision is zipped

        internal long ArchivePosition // position from start of archive in bytes, not including header
        {
            get
            {
                return _ArchivePosition;
            }
            set
            {
                _ArchivePosition = value;
            }
        }

        public string Custom // Archive client application can store a string in each revisions of the archive
        {
            get
            {
                return _Custom;
            }
            internal set
            {
                _Custom = value;
            }
        }

        public bool SearchMatch
        {
            get
            {
                return _SearchMatch;
            }
            internal set
            {
                _SearchMatch = value;
            }
        }
    }

    /// <summary>
    /// Carries two file names and a comment for each; all four are fixed at construction and
    /// read-only afterwards.
    /// </summary>
    public class RevisionArchiveDiffEventArgs : EventArgs
    {
        private string _FileName1;
        private string _FileName2;
        private string _Comment1;
        private string _Comment2;
        public RevisionArchiveDiffEventArgs(string FileName1, string FileName2, string Comment1, string Comment2)
        {
            _FileName1 = FileName1;
            _FileName2 = FileName2;
            _Comment1 = Comment1;
            _Comment2 = Comment2;
        }

        public string FileName1
        {
            get
            {
                return _FileName1;
            }
        }

        public string FileName2
        {
            get
            {
                return _FileName2;
            }
        }

        public string Comment1
        {
            get
            {
                return _Comment1;
            }
        }

        public string Comment2
        {
            get
            {
                return _Comment2;
            }
        }
    }


}
