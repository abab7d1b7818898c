/*
 * Implements a sync transformer that encrypts file contents, and optionally file and folder names,
 * and can reverse both. A forward file name transform encrypts the name first and then appends the
 * .ajce extension. The reverse transform strips the extension first and then decrypts, so the two
 * orders mirror each other. Content work and size calculation go to one EncryptFile instance,
 * whose progress events are relayed to this transformer's own progress event. Flags and both
 * passwords round-trip through GetCustomParams and SetCustomParams, and the passwords pass through
 * SimpleEncrypt on the way out and back in.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TORTALIX.General;

namespace LorneTor
{
    public class EncryptTransformer : SyncTransformer
    {
        /// <summary>
        /// Content encryption is on by default, while file and folder name encryption start off.
        /// CanTransformFileContent and both file name transforms follow this flag.
        /// </summary>
        private bool _EncryptFileContent = true;
        private bool _EncryptFileNames;
        private bool _EncryptDirNames;
        /// <summary>
        /// One encryptor per transformer holds the content password and does the content work. Its
        /// progress event is hooked once, in the constructor.
        /// </summary>
        private EncryptFile _Encrypt = new EncryptFile();
        /// <summary>
        /// Used only for file and folder names, and kept apart from the content password held by
        /// _Encrypt.
        /// </summary>
        private string _NamePassword;

        /// <summary>
        /// Appended to encrypted file names, and removed again on the reverse path by cutting its
        /// length (five characters) off the end.
        /// </summary>
        private const string EncryptedExt = ".ajce";

        public EncryptTransformer()
        {
            // Relays each progress report from the encryptor to this transformer's listeners
            // through EncryptProgress.
            _Encrypt.Progress += new EncryptFile.ProgressEventHandler(EncryptProgress);
        }

        // Properties

        public override string TransformTypeName
        {
            get { return "Encryption"; }
        }

        public override string Description
        {
            get { return "Encrypt the file"; }
        }

        public override string ActionDescription
        {
            get { return "Encrypt"; }
        }

        public override string ReverseActionDescription
        {
            get { return "Decrypt"; }
        }

        public override bool CanTransformFileContent
        {
            get { return EncryptFileContent; }
        }

         public bool EncryptFileContent
        {
            get { return _EncryptFileContent; }
            set
            {
                _EncryptFileContent = value;
            }
        }

        public bool EncryptFileNames
        {
            get { return _EncryptFileNames; }
            set
            {
                _EncryptFileNames = value;
            }
        }

        public bool EncryptDirNames
        {
            get { return _EncryptDirNames; }
            set
            {
                _EncryptDirNames = value;
            }
        }

        /// <summary>
        /// Stored inside the encryptor rather than in a field here, so reading it returns whatever
        /// the encryptor holds.
        /// </summary>
        public string Password
        {
            get { return _Encrypt.Password; }
            set
            {
                _Encrypt.Password = value;
            }
        }

        public string NamePassword
        {
            get { return _NamePassword; }
            set
            {
                _NamePassword = value;
            }
        }

        protected override string DoTransformFileName(string SourceFileName)
        {
            // NOTE:
            // The source file must be of the form MyFile.ext,
            // then the destination file will be MyFile.ext.ajce
            // --
            // Encrypt the name if we must
            //
            if (EncryptFileNames)
            {
                SourceFileName = EncryptName(SourceFileName);
            }

            // Example: with content on and names off, Report.txt becomes Report.txt.ajce. With
            // names on as well, the encrypted name gets the extension appended, so the extension
            // itself stays readable.
            if (EncryptFileContent)
            {
                return SourceFileName + EncryptedExt;
            }
            else
            {
                return SourceFileName;
            }
        }

        protected override string DoReverseTransformFileName(string SourceFileName)
        {
            if (EncryptFileContent)
            {
                // When content encryption is on, a name without the extension throws instead of
                // being cut short. Example: Report.txt.ajce loses its last 5 characters and
                // becomes Report.txt.
                if (!IsEncryptedFile(SourceFileName))
                {
                    throw new Exception("File name is not the name of an encrypted file:" + SourceFileName);
                }
                // Remove .ajce from the file name
                SourceFileName = TORTALIX.General.StrTools.Left(SourceFileName, SourceFileName.Length - EncryptedExt.Length);
            }

            // Name decryption runs only after the extension is removed, because the encrypted name
            // was produced before the extension was added.
            if (EncryptFileNames)
            {
                return DecryptName(SourceFileName);
            }
            else
            {
                return SourceFileName;
            }
        }

        /// <summary>
        /// Lower-cases the name before comparing it with the lower-case constant, so a name ending
        /// in .AJCE also counts.
        /// </summary>
        private bool IsEncryptedFile(string FileName)
        {
            return FileName.ToLower().EndsWith(EncryptedExt);
        }

        protected override string DoTransformDirName(string SourceDirName)
        {
            // Folder names never get the extension; only name encryption applies here, whatever
            // the content flag says.
            if (EncryptDirNames)
            {
                SourceDirName = EncryptName(SourceDirName);
            }

            return SourceDirName;
        }

        protected override string DoReverseTransformDirName(string SourceDirName)
        {
            if (EncryptDirNames)
            {
                SourceDirName = DecryptName(SourceDirName);
            }

            return SourceDirName;
        }

        private string EncryptName(string Name)
        {
            // Encrypts the name with the name password, which is passed for both password
            // arguments, to Base64 text. It then swaps '/' for '~' so the result can serve as a
            // file or folder name.
            return Base64ToFileName64(EncryptNew.StringToString64(Name, _NamePassword, _NamePassword));
        }

        private string DecryptName(string EncryptedName)
        {
            // Undoes EncryptName in reverse order: '~' goes back to '/' before the Base64 text is
            // decrypted with the same name password.
            return TORTALIX.General.DecryptNew.String64ToString(FileName64ToBase64(EncryptedName), _NamePassword, _NamePassword);
        }

        /// <summary>
        /// Replace characters that are illegal in filenames so we can save the Base64 in the file system
        /// '/' is the only character that has to be replaced
        /// We must replace the '/' because we are saving the encrypted Base64 in a file system
        /// </summary>
        private string Base64ToFileName64(string Base64)
        {
            return Base64.Replace("/", "~");
        }

        /// <summary>
        /// Replace the characters back to their Base64 values
        /// </summary>
        private string FileName64ToBase64(string FileName64)
        {
            return FileName64.Replace("~", "/");
        }

        private void EncryptProgress(object sender, EncryptFileProgressEventArgs e)
        {
            // Wraps the encryptor's byte count in transformer progress args and raises OnProgress.
            // It then copies the listener's Cancel choice back onto the encryptor's args, so a
            // cancel request on the transformer side reaches the encryptor.
            SyncTransformerProgressEventArgs ea = new SyncTransformerProgressEventArgs(e.BytesProcessed);
            OnProgress(ea);
            e.Cancel = ea.Cancel;
        }

        public override bool CalcDestFileSizeSupported()
        {
            return true;
        }

        protected override long DoCalcDestFileSize(string SourceFileName, long SourceFileSize)
        {
            // The encrypted size is derived from the source size alone; the file name plays no
            // part.
            return _Encrypt.CalcEncryptedSize(SourceFileSize);
        }

        protected override void DoTransformFileContent(string SourceFileName, string DestFileName)
        {
            // Encryption and decryption of the content go to the encryptor's Create and Extract,
            // both using the password set through Password.
            _Encrypt.Create(SourceFileName, DestFileName);
        }

        protected override void DoReverseTransformFileContent(string SourceFileName, string DestFileName)
        {
            _Encrypt.Extract(SourceFileName, DestFileName);
        }

        public override Dictionary<string, string> GetCustomParams()
        {
            Dictionary<string, string> List = new Dictionary<string, string>();
            // bool.ToString writes the flags as "True" or "False", which bool.Parse in
            // SetCustomParams reads back.
            List.Add("EncryptFileContent", EncryptFileContent.ToString());
            List.Add("EncryptFileNames", EncryptFileNames.ToString());
            List.Add("EncryptDirNames", EncryptDirNames.ToString());
            // A password is stored only when it is non-empty, and then as SimpleEncrypt text. When
            // loading, a missing key leaves the current password unchanged.
            if (!string.IsNullOrEmpty(Password))
            {
                List.Add("Password", LorneTor.SimpleEncrypt.EncryptText(Password));
            }
            if (!string.IsNullOrEmpty(NamePassword))
            {
                List.Add("NamePassword", LorneTor.SimpleEncrypt.EncryptText(NamePassword));
            }
            return List;
        }

        public override void SetCustomParams(Dictionary<string, string> List)
        {
            foreach (KeyValuePair<string, string> Item in List)
            {
                // Keys are matched in lower case, so "Password" and "password" reach the same
                // branch. Unknown keys are skipped, and a flag value that bool.Parse cannot read
                // throws.
                switch (Item.Key.ToLower())
                {
                    case "encryptfilecontent":
                        EncryptFileContent = bool.Parse(Item.Value);
                        break;
                    case "encryptfilenames":
                        EncryptFileNames = bool.Parse(Item.Value);
                        break;
                    case "encryptdirnames":
                        EncryptDirNames = bool.Parse(Item.Value);
                        break;
                    case "password":
                        Password = LorneTor.SimpleEncrypt.DecryptText(Item.Value);
                        break;
                    case "namepassword":
                        NamePassword = LorneTor.SimpleEncrypt.DecryptText(Item.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Produces a summary of the enabled options only; neither password appears in it.
        /// </summary>
        public override string ParamsToPublicString()
        {
            StringBuilder SB = new StringBuilder();

            SB.Append("Encrypt=");

            if (EncryptFileContent)
            {
                SB.Append("Content+");
            }
            if (EncryptFileNames)
            {
                SB.Append("File names+");
            }
            if (EncryptDirNames)
            {
                SB.Append("Folder names+");
            }

            // Example: with content and file names on, "Encrypt=Content+File names+" loses its
            // last character and becomes "Encrypt=Content+File names".
            if (SB.Length > 0)
            {
                // Remove the last '+'
                SB.Length--;
            }

            return SB.ToString();
        }
    }
}
