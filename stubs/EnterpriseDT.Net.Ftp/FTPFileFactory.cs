// Stand-in for EnterpriseDT.Net.Ftp.FTPFileFactory and its parsers: turns LIST lines into FTPFile
// entries, handing the parsing on to FluentFTP's listing parser.
using System;
using System.Collections.Generic;
using System.Globalization;
using FluentFTP;
using FluentFTP.Helpers;

namespace EnterpriseDT.Net.Ftp
{
    /// <summary>
    /// Names the listing format found; callers look at the type name ("UnixFileParser",
    /// "WindowsFileParser").
    /// </summary>
    public class FTPFileParser
    {
    }

    public class UnixFileParser : FTPFileParser
    {
    }

    public class WindowsFileParser : FTPFileParser
    {
    }

    public class FTPFileFactory
    {
        private readonly SecureFTPConnection _Connection;
        private FtpListParser _Parser;

        internal FTPFileFactory(SecureFTPConnection Connection)
        {
            _Connection = Connection;
        }

        private CultureInfo _ParsingCulture = CultureInfo.InvariantCulture;
        public CultureInfo ParsingCulture
        {
            get { return _ParsingCulture; }
            set { _ParsingCulture = value; }
        }

        /// <summary>
        /// The parser of the format that the last Parse found.
        /// </summary>
        public FTPFileParser FileParser
        {
            get
            {
                if (_Parser == null) return new FTPFileParser();
                switch (_Parser.CurrentParser)
                {
                    case FtpParser.Unix:
                    case FtpParser.UnixAlt:
                        return new UnixFileParser();
                    case FtpParser.Windows:
                        return new WindowsFileParser();
                    default:
                        return new FTPFileParser();
                }
            }
        }

        /// <summary>
        /// Lines that cannot be read are left out, so the result can be shorter than the input.
        /// </summary>
        public FTPFile[] Parse(string[] Lines)
        {
            FtpClient Client = _Connection.Client;
            if (Client == null) throw new FileTransferException("Not connected", -1);
            if (_Parser == null)
            {
                _Parser = new FtpListParser(Client);
                _Parser.Init(Client.ServerOS, FtpParser.Auto);
            }
            List<FTPFile> Files = new List<FTPFile>();
            foreach (string Line in Lines)
            {
                if (string.IsNullOrWhiteSpace(Line)) continue;
                FtpListItem Item = _Parser.ParseSingleLine("/", Line, Client.Capabilities, false);
                if (Item == null) continue;
                DateTime Modified = Item.Modified == DateTime.MinValue ? DateTime.MinValue : Item.Modified - _Connection.TimeDifference;
                Files.Add(new FTPFile(Line, Item.Name, Item.Size < 0 ? 0 : Item.Size,
                    Item.Type == FtpObjectType.Directory, Item.Type == FtpObjectType.Link, Modified));
            }
            return Files.ToArray();
        }
    }
}
