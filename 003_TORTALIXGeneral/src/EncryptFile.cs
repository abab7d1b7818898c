using System;
using System.IO;

namespace TORTALIX.General
{
    /// <summary>
    /// Encrypts and Decrypts files
    /// </summary>
    /// <remarks>
    /// This is a wrapper around the EncryptNew and DecryptNew classes with code to include version information
    ///   and separate some other stuff.  All functions manipulate stream type objects.
    /// </remarks>
    public class EncryptFile
    {
        /// <summary>
        /// Written and read as the first section of the header, and also matched byte for byte by
        /// IsEncryptedFile.
        /// </summary>
        const string ArchiveHeaderText = "TORTALIX Encrypted";
        const string ArchiveSoftwareVersion = "2.0";
        /// <summary>
        /// The version is padded to this width so the header length stays fixed; see
        /// FixedHeaderLength.
        /// </summary>
        const int VersionLength = 10;
        private string _Password;
        private string _Salt;

        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }

        /// <summary>
        /// The salt to use when deriving the encryption key.  If no salt is specified,
        ///   a salt will be created automatically (of length EncryptNew.SaltSize) and stored with
        ///   the data.
        /// </summary>
        public string Salt
        {
            get { return _Salt; }
            set { _Salt = value; }
        }

        public void Create(string SourceFile, string DestFile)
        {
            if (string.IsNullOrEmpty(Password))
                throw new Exception("You must specify a Password");
            bool DestOpened = false;
            try
            {
                using (FileStream SourceStream = new FileStream(SourceFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (FileStream EncryptedStream = new FileStream(DestFile, FileMode.Create, FileAccess.Write, FileShare.Read))
                    {
                        DestOpened = true;
                        Create(SourceStream, EncryptedStream);
                    }
                }
            }
            catch
            {
                // A partly written output file is removed on any failure after it was opened, and
                // the exception is then passed on.
                if (DestOpened)
                    FileTools.DeleteFile(DestFile);
                throw;
            }
        }


        public void Create(Stream InStream, Stream OutStream)
        {
            // Write the fixed length header
            ArchiveFormatter.WriteSectionString(OutStream, ArchiveHeaderText);
            ArchiveFormatter.WriteSectionString(OutStream, StrTools.LeftJustify(ArchiveSoftwareVersion, VersionLength, ' '));
            // Write the encrypted part
            EncryptNew.StreamToStream(InStream, OutStream, _Password, this.Salt, 0, new StreamTools.StreamProgressCallback(StreamProgress));
        }


        private int FixedHeaderLength()
        {
            // Each section string is taken as its text plus one extra byte. Example: 17 + 1 + 10 +
            // 1 = 29 bytes.
            return ArchiveHeaderText.Length + 1 + VersionLength + 1;
        }


        /// <summary>
        /// Calculates the size of the encrypted file that will be created
        /// </summary>
        /// <param name="NoBytes">The size of source file</param>
        /// <returns>The file size of the encrypted file that would be created</returns>
        public long CalcEncryptedSize(long NoBytes)
        {
            return FixedHeaderLength() + EncryptNew.CalcEncryptedSize(NoBytes, string.IsNullOrEmpty(Salt));
        }


        public static bool IsEncryptedFile(string FileName)
        {
            using (FileStream InStream = FileTools.NewFileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read, false, 0))
            {
                return IsEncryptedFile(InStream);
            }
        }

        /// <summary>
        /// Returns a boolean indicating whether an encrypted stream has an encrypted file header
        /// </summary>
        public static bool IsEncryptedFile(Stream InStream)
        {
            byte[] Header = new byte[ArchiveHeaderText.Length];
            // Reads from the current position and advances the stream, and it reads the raw bytes
            // instead of going through ArchiveFormatter.
            if (InStream.Read(Header, 0, ArchiveHeaderText.Length) < ArchiveHeaderText.Length)
                return false;
            else
                return (StrTools.BytesToString(Header) == ArchiveHeaderText);
        }


        public void Extract(string SourceFile, string DestFile)
        {
            if (string.IsNullOrEmpty(Password))
                throw new Exception("You must specify a Password");
            bool DestOpened = false;
            try
            {
                using (FileStream SourceStream = new FileStream(SourceFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (FileStream DecryptedStream = new FileStream(DestFile, FileMode.Create, FileAccess.Write, FileShare.Read))
                    {
                        DestOpened = true;
                        Extract(SourceStream, DecryptedStream);
                    }
                }
            }
            catch
            {
                if (DestOpened)
                    FileTools.DeleteFile(DestFile);
                throw;
            }

        }


        public void Extract(Stream InStream, Stream OutStream)
        {
            //Check the header and software version
            if (ArchiveFormatter.ReadSectionString(InStream, null) != ArchiveHeaderText)
                throw new Exception("Invalid encrypted file format");
            string Version = ArchiveFormatter.ReadSectionString(InStream, null);
            // A file written by a newer version is rejected before the version switch, so the user
            // gets a clear upgrade message.
            if (AppVersion.CompareVersions(Version, ArchiveSoftwareVersion) == 1)
                throw new Exception("The TORTALIX encrypted file version is " + Version + " but the software reader is only version " + ArchiveSoftwareVersion + ".  Please upgrade your software to a newer version.");

            // Trim removes the LeftJustify padding before the version is matched.
            switch (Version.Trim())
            {
                case "1.0":
                    // Files of version 1.0 use the older Decrypt format, which takes no salt.
                    Decrypt.StreamToStream(InStream, OutStream, _Password, 0, new StreamTools.StreamProgressCallback(StreamProgress));
                    break;
                case ArchiveSoftwareVersion:
                    DecryptNew.StreamToStream(InStream, OutStream, _Password, this.Salt, 0, new StreamTools.StreamProgressCallback(StreamProgress));
                    break;
                default:
                    throw new Exception("Unknown encrypted file version: " + Version);
            }
        }


        private bool StreamProgress(long BytesProcessed)
        {
            EncryptFileProgressEventArgs E = new EncryptFileProgressEventArgs(BytesProcessed);
            OnProgress(E);
            // Returning false asks the copy to stop. This happens when a Progress handler sets
            // Cancel.
            return !E.Cancel;
        }


        public delegate void ProgressEventHandler(Object Sender, EncryptFileProgressEventArgs e);
        public event ProgressEventHandler Progress;
        protected virtual void OnProgress(EncryptFileProgressEventArgs e)
        {
            if (Progress != null)
                Progress(this, e);
        }
    }


    public class EncryptFileProgressEventArgs : EventArgs
    {
        private long _BytesProcessed;
        private bool _Cancel;

        public EncryptFileProgressEventArgs(long BytesProcessed)
        {
            _BytesProcessed = BytesProcessed;
        }

        public long BytesProcessed { get { return _BytesProcessed; } }
        public bool Cancel
        {
            get { return _Cancel; }
            set { _Cancel = value; }
        }
    }
}
