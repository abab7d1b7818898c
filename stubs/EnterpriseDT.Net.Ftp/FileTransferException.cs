// Stand-in for EnterpriseDT.Net.Ftp.FileTransferException: a failed FTP command with the server's reply code.
using System;

namespace EnterpriseDT.Net.Ftp
{
    public class FileTransferException : Exception
    {
        public FileTransferException(string Message, int ReplyCode, Exception InnerException = null)
            : base(Message, InnerException)
        {
            this.ReplyCode = ReplyCode;
        }

        /// <summary>
        /// The three-digit FTP reply code, or -1 when the failure had none.
        /// </summary>
        public int ReplyCode { get; private set; }
    }

    public class BytesTransferredEventArgs : EventArgs
    {
        public BytesTransferredEventArgs(string RemoteFile, long ByteCount)
        {
            this.RemoteFile = RemoteFile;
            this.ByteCount = ByteCount;
        }

        public string RemoteFile { get; private set; }

        /// <summary>
        /// Bytes moved so far in the current transfer.
        /// </summary>
        public long ByteCount { get; private set; }
    }

    public delegate void BytesTransferredEventHandler(object sender, BytesTransferredEventArgs e);
}
