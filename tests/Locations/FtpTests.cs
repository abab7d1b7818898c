using System;
using TORTALIX.FTP;
using Xunit;

namespace TorteNor.Tests.Locations
{
    /// <summary>
    /// FTP locations against the vsftpd server that .ci/run starts on 127.0.0.1:2121 with the
    /// local user tortftp (password tortftp).
    /// </summary>
    public class FtpTests
    {
        private static FileSystemFTP NewLocation(string Password, bool Passive)
        {
            FileSystemFTP Ftp = new FileSystemFTP();
            Ftp.ConnectionHost = "127.0.0.1";
            Ftp.ConnectionPort = 2121;
            Ftp.PassiveMode = Passive;
            Ftp.ConnectionUserName = "tortftp";
            Ftp.ConnectionPassword = Password;
            Ftp.RootDirectory = "/home/tortftp";
            return Ftp;
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void FtpJobsRun(bool Passive)
        {
            LocationJobs.Run(NewLocation("tortftp", Passive), "/home/tortftp/" + Guid.NewGuid().ToString("N"));
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            FileSystemFTP Ftp = NewLocation("not-the-password", true);
            var Error = Assert.ThrowsAny<EnterpriseDT.Net.Ftp.FileTransferException>(() => Ftp.OpenConnection());
            Assert.Equal(530, Error.ReplyCode);
            Assert.False(Ftp.Connected);
        }
    }
}
