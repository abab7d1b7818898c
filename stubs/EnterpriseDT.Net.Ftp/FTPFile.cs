// Stand-in for EnterpriseDT.Net.Ftp.FTPFile: one entry of a server's directory listing.
using System;

namespace EnterpriseDT.Net.Ftp
{
    public class FTPFile
    {
        public FTPFile(string Raw, string Name, long Size, bool Dir, bool Link, DateTime LastModified)
        {
            this.Raw = Raw;
            this.Name = Name;
            this.Size = Size;
            this.Dir = Dir;
            this.Link = Link;
            this.LastModified = LastModified;
        }

        /// <summary>
        /// The listing line this entry was read from.
        /// </summary>
        public string Raw { get; private set; }
        public string Name { get; private set; }
        public long Size { get; private set; }
        public bool Dir { get; private set; }
        public bool Link { get; private set; }

        /// <summary>
        /// Client time: the server's time less the connection's TimeDifference.
        /// </summary>
        public DateTime LastModified { get; set; }
    }
}
