// Stand-in for the option types of EnterpriseDT's FTP client (edtFTPnet/PRO), with the values that TORTALIX.FTP uses.
namespace EnterpriseDT.Net.Ftp
{
    /// <summary>
    /// Protocols in the order of TORTALIX.FTP.FTPProtocol, which is cast to this type.
    /// </summary>
    public enum FileTransferProtocol
    {
        FTP,
        FTPSExplicit,
        FTPSImplicit,
        SFTP
    }

    public enum FTPConnectMode
    {
        ACTIVE,
        PASV
    }

    public enum FTPTransferType
    {
        ASCII,
        BINARY
    }

    public enum SecureFTPServerValidationType
    {
        None,
        Automatic
    }
}

namespace EnterpriseDT.Util.Debug
{
    public enum LogLevel
    {
        Off,
        Fatal,
        Error,
        Warning,
        Information,
        Debug,
        All
    }
}
