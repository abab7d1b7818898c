/*
 * Enumerates four transfer protocol choices: plain FTP, explicit and implicit FTPS, and SFTP.
 */
namespace TORTALIX.FTP
{
    public enum FTPProtocol
    {
        Normal,
        FTPSExplicit,
        FTPSImplicit,
        SFTP
    }
}
