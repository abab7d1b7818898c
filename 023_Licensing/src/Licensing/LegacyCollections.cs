/*
 * Encrypts and decrypts byte buffers, streams and files with a symmetric algorithm in CBC mode,
 * and gathers machine data and SHA-256 digests. The constructor loads two key/IV string pairs from
 * StringResources.StringLookup. Each crypto method works in one of three ways: it picks the
 * primary or secondary pair, takes caller key bytes with a stored IV, or takes both key and IV
 * from the caller. It turns each chosen character into one byte and runs the data through a
 * CryptoStream into a MemoryStream. The file helpers read whole files into memory and pass them
 * on, so decryption must repeat the flag or key chosen at encryption. CollectSystemInfo writes WMI
 * property values into sections of a ConfigDocument, and BuildSystemSummary joins selected
 * identifier strings with a separator.
 */
namespace Licensing
{
    using System.IO;
    using System.Linq;
    using System.Management;
    using System.Text;
    using System.Windows.Forms;
    using RuntimeInitializer;

    internal sealed partial class LegacyCollections
    {
        /// <summary>
        /// Key text for the primary pair. Each character becomes one key byte, so the string length
        /// is the key size in bytes. A character above 255 makes Convert.ToByte throw, and the
        /// crypto methods then return their one-byte failure array.
        /// </summary>
        private string PrimaryKey;

        /// <summary>
        /// Key text for the secondary pair. It is converted one character per byte, the same way as
        /// PrimaryKey, and is chosen when a useSecondary flag is true.
        /// </summary>
        private string SecondaryKey;

        /// <summary>
        /// IV text for the primary pair. It is also the only IV used by EncryptBytesWithKey and
        /// DecryptStreamWithKey, and by the IvChoice methods when their flag is false.
        /// </summary>
        private string PrimaryIv;

        /// <summary>
        /// IV text for the secondary pair. It is chosen by useSecondary, or by useSecondaryIv in
        /// the methods that take caller key bytes.
        /// </summary>
        private string SecondaryIv;

        private static string deviceIdCache;

        private static bool deviceIdLoaded;

        private static string volumeIdCache;

        private static bool volumeIdLoaded;

        private static string CachedTextC;

        private static bool CachedFlagC;

        private static string CachedTextD;

        private static bool CachedFlagD;

        private static string CachedTextE;

        private static bool CachedFlagE;

        private static string CachedTextF;

        private static bool CachedFlagF;

        private static string CachedTextG;

        private static bool CachedFlagG;

        private static string CachedTextH;

        private static bool CachedFlagH;

        private static string CachedTextI;

        private static bool CachedFlagI;

        private static string CachedTextJ;

        private static bool CachedFlagJ;

        private static string CachedTextK;

        private static bool CachedFlagK;

        private static string CachedTextL;

        private static bool CachedFlagL;

        private static string CachedTextM;

        private static bool CachedFlagM;

        private static string CachedTextN;

        private static bool CachedFlagN;

        private static string CachedTextO;

        private static bool CachedFlagO;

        internal void NormalizeKey()
        {
            string str = StringResources.StringLookup.L3hoFlcqP6(2054);
            if (str.Length == 12)
            {
                str = str + StringResources.StringLookup.L3hoFlcqP6(2106);
            }
        }

        public LegacyCollections()
        {
            // Initializer.rcgKVmhzVhsOU is called before any field is assigned, so it runs ahead
            // of the StringLookup calls below.
            Initializer.rcgKVmhzVhsOU();
            // The fields are set to empty strings and then overwritten from StringLookup. After
            // construction, callers only ever see the looked-up values.
            this.PrimaryKey = "";
            this.SecondaryKey = "";
            this.PrimaryIv = "";
            this.SecondaryIv = "";
            // Each key is loaded together with its IV. Data can only be decrypted with the same
            // key and IV text it was encrypted with, so changing either lookup index makes earlier
            // output unreadable.
            this.PrimaryKey = StringResources.StringLookup.L3hoFlcqP6(2112);
            this.PrimaryIv = StringResources.StringLookup.L3hoFlcqP6(2180);
            this.SecondaryKey = StringResources.StringLookup.L3hoFlcqP6(2216);
            this.SecondaryIv = StringResources.StringLookup.L3hoFlcqP6(2284);
        }

        /// <summary>
        /// Reads the whole file into a buffer sized from the stream length, copies it into a
        /// MemoryStream and encrypts it with the pair chosen by useSecondary. FileShare.Read lets
        /// other readers keep the file open. A missing or locked file throws here, outside the try
        /// block in EncryptStream, so that exception reaches the caller.
        /// </summary>
        public byte[] EncryptFileBytes(string path, bool useSecondary)
        {
            FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] buffer = new byte[fileStream.Length];
            fileStream.Read(buffer, 0, buffer.Length);
            MemoryStream ms = new MemoryStream();

            // The stream is not rewound after this write, and it does not need to be:
            // EncryptStream calls ToArray, which copies the whole buffer regardless of position.
            ms.Write(buffer, 0, buffer.Length);
            fileStream.Close();

            return this.EncryptStream(ms, useSecondary);
        }

        /// <summary>
        /// Encodes the text as UTF-16 little-endian (two bytes per character), encrypts it with the
        /// secondary pair and writes the result to path. DecryptFileToText reverses this with the
        /// same pair and encoding.
        /// </summary>
        public void EncryptTextToFile(string text, string path)
        {
            byte[] bytes = Encoding.Unicode.GetBytes(text);
            MemoryStream ms = new MemoryStream();
            ms.Write(bytes, 0, bytes.Length);

            byte[] array = this.EncryptStream(ms, true);

            // The path must include a directory part. CreateDirectory creates every missing parent
            // folder and does nothing if the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(path));

            // FileMode.Create truncates an existing file, so shorter output never leaves stale
            // bytes from an older, longer file.
            FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
            fileStream.Write(array, 0, array.Length);
            fileStream.Close();
        }

        /// <summary>
        /// Reads the whole file, decrypts it with the secondary pair and decodes the plaintext as
        /// UTF-16. This matches what EncryptTextToFile writes.
        /// </summary>
        public string DecryptFileToText(string path)
        {
            FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
            byte[] buffer = new byte[fileStream.Length];
            fileStream.Read(buffer, 0, buffer.Length);
            fileStream.Close();

            MemoryStream ms = new MemoryStream();
            ms.Write(buffer, 0, buffer.Length);

            byte[] bytes = this.DecryptStream(ms, true);
            return Encoding.Unicode.GetString(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Reads the file the same way as EncryptFileBytes. It then passes the raw buffer and the
        /// caller's key bytes to EncryptBytesWithKey, which pairs them with the primary IV.
        /// </summary>
        public byte[] EncryptFileWithKey(string path, byte[] keyBytes)
        {
            FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] buffer = new byte[fileStream.Length];
            fileStream.Read(buffer, 0, buffer.Length);
            fileStream.Close();

            return this.EncryptBytesWithKey(buffer, keyBytes);
        }

        /// <summary>
        /// Encrypts the full contents of input with the primary pair, or with the secondary pair
        /// when useSecondary is true; ToArray ignores the stream position. Any exception is
        /// swallowed, for example a character above 255 or a key or IV length the algorithm
        /// rejects. In that case the method returns new byte[1], a single zero byte.
        /// </summary>
        public byte[] EncryptStream(MemoryStream input, bool useSecondary)
        {
            try
            {
                string value = this.PrimaryKey;
                string value2 = this.PrimaryIv;

                if (useSecondary == true)
                {
                    value = this.SecondaryKey;
                    value2 = this.SecondaryIv;
                }

                // Worked example: a 32-character key string gives a 32-byte key, and each byte is
                // the character's code, so 'A' becomes 65.
                byte[] key = new byte[value.Length];

                for (int i = 0; i < value.Length; i++)
                {
                    key[i] = System.Convert.ToByte(value[i]);
                }

                byte[] iv = new byte[value2.Length];

                for (int i2 = 0; i2 < value2.Length; i2++)
                {
                    iv[i2] = System.Convert.ToByte(value2[i2]);
                }

                // StringLookup.PEXoCqmS4w supplies a fresh algorithm instance on every call. Only
                // the mode is set here, so padding and block size are whatever that method
                // configures.
                System.Security.Cryptography.SymmetricAlgorithm rijndaelManaged = StringResources.StringLookup.PEXoCqmS4w();
                rijndaelManaged.Mode = System.Security.Cryptography.CipherMode.CBC;

                // The explicit key and IV passed here are the ones used, not the Key and IV
                // properties held by the algorithm instance.
                System.Security.Cryptography.ICryptoTransform cryptoTransform = rijndaelManaged.CreateEncryptor(key, iv);
                MemoryStream memoryStream = new MemoryStream();

                System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, cryptoTransform, System.Security.Cryptography.CryptoStreamMode.Write);

                byte[] array = input.ToArray();
                cryptoStream.Write(array, 0, array.Length);
                // FlushFinalBlock has to run before memoryStream.ToArray because it writes the
                // final block. Without it the output would be missing its last block and could not
                // be decrypted.
                cryptoStream.FlushFinalBlock();

                byte[] result = memoryStream.ToArray();
                memoryStream.Close();
                cryptoStream.Close();

                return result;
            }
            catch (System.Exception ex)
            {
            }

            // Reached only when something in the try block throws.
            return new byte[1];
        }

        /// <summary>
        /// Encrypts data with a caller-supplied IV and key and ignores both stored pairs. The
        /// parameter order is IV first, then key, while CreateEncryptor takes the key first.
        /// Failure returns the same one-byte array as the other encrypt methods.
        /// </summary>
        public byte[] EncryptBytesWithKeyAndIv(byte[] data, byte[] ivBytes, byte[] keyBytes)
        {
            try
            {
                byte[] iv = ivBytes;
                byte[] key = keyBytes;

                System.Security.Cryptography.SymmetricAlgorithm rijndaelManaged = StringResources.StringLookup.PEXoCqmS4w();
                rijndaelManaged.Mode = System.Security.Cryptography.CipherMode.CBC;
                System.Security.Cryptography.ICryptoTransform cryptoTransform = rijndaelManaged.CreateEncryptor(key, iv);
                MemoryStream memoryStream = new MemoryStream();

                System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, cryptoTransform, System.Security.Cryptography.CryptoStreamMode.Write);

                // data is written as is. The caller's array is passed to the CryptoStream
                // directly, not copied into a MemoryStream first.
                byte[] buffer = data;
                cryptoStream.Write(buffer, 0, buffer.Length);
                cryptoStream.FlushFinalBlock();

                byte[] result = memoryStream.ToArray();
                memoryStream.Close();
                cryptoStream.Close();

                return result;
            }
            catch (System.Exception ex)
            {
            }

            return new byte[1];
        }

        /// <summary>
        /// Byte-array form of EncryptStream: it chooses the pair, converts the key and reports
        /// failure the same way, but takes data directly instead of reading it out of a
        /// MemoryStream. For the same input and flag its output matches EncryptStream's.
        /// </summary>
        public byte[] EncryptBytes(byte[] data, bool useSecondary)
        {
            try
            {
                string value = this.PrimaryKey;
                string value2 = this.PrimaryIv;

                if (useSecondary == true)
                {
                    value = this.SecondaryKey;
                    value2 = this.SecondaryIv;
                }

                byte[] key = new byte[value.Length];

                for (int i = 0; i < value.Length; i++)
                {
                    key[i] = System.Convert.ToByte(value[i]);
                }

                byte[] iv = new byte[value2.Length];

                for (int i2 = 0; i2 < value2.Length; i2++)
                {
                    iv[i2] = System.Convert.ToByte(value2[i2]);
                }

                System.Security.Cryptography.SymmetricAlgorithm rijndaelManaged = StringResources.StringLookup.PEXoCqmS4w();
                rijndaelManaged.Mode = System.Security.Cryptography.CipherMode.CBC;
                System.Security.Cryptography.ICryptoTransform cryptoTransform = rijndaelManaged.CreateEncryptor(key, iv);
                MemoryStream memoryStream = new MemoryStream();
                System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, cryptoTransform, System.Security.Cryptography.CryptoStreamMode.Write);
                byte[] buffer = data;
                cryptoStream.Write(buffer, 0, buffer.Length);
                cryptoStream.FlushFinalBlock();

                byte[] result = memoryStream.ToArray();
                memoryStream.Close();
                cryptoStream.Close();

                return result;
            }
            catch (System.Exception ex)
            {
            }

            return new byte[1];
        }

        /// <summary>
        /// Uses the caller's key bytes with the primary IV, or with the secondary IV when
        /// useSecondaryIv is true; the stored key strings are not used.
        /// DecryptStreamWithKeyAndIvChoice reverses this when given the same key bytes and flag.
        /// </summary>
        public byte[] EncryptStreamWithKeyAndIvChoice(MemoryStream input, byte[] keyBytes, bool useSecondaryIv)
        {
            try
            {
                string value = this.PrimaryIv;

                if (useSecondaryIv == true)
                {
                    value = this.SecondaryIv;
                }

                // keyBytes is used without any length check. If the algorithm rejects its length,
                // CreateEncryptor throws and the catch returns the one-byte array.
                byte[] key = keyBytes;
                byte[] iv = new byte[value.Length];

                for (int i2 = 0; i2 < value.Length; i2++)
                {
                    iv[i2] = System.Convert.ToByte(value[i2]);
                }

                System.Security.Cryptography.SymmetricAlgorithm rijndaelManaged = StringResources.StringLookup.PEXoCqmS4w();
                rijndaelManaged.Mode = System.Security.Cryptography.CipherMode.CBC;
                System.Security.Cryptography.ICryptoTransform cryptoTransform = rijndaelManaged.CreateEncryptor(key, iv);
                MemoryStream memoryStream = new MemoryStream();
                System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, cryptoTransform, System.Security.Cryptography.CryptoStreamMode.Write);

                byte[] array = input.ToArray();
                cryptoStream.Write(array, 0, array.Length);
                cryptoStream.FlushFinalBlock();

                byte[] result = memoryStream.ToArray();
                memoryStream.Close();
                cryptoStream.Close();

                return result;
            }
            catch (System.Exception ex)
            {
            }

            return new byte[1];
        }

        /// <summary>
        /// Counterpart of EncryptFileBytes. It reads the file whole and decrypts it with the pair
        /// chosen by useSecondary, which must match the flag used when the data was encrypted.
        /// </summary>
        public byte[] DecryptFileBytes(string path, bool useSecondary)
        {
            FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] buffer = new byte[fileStream.Length];
            fileStream.Read(buffer, 0, buffer.Length);
            MemoryStream ms = new MemoryStream();

            ms.Write(buffer, 0, buffer.Length);
            fileStream.Close();

            return this.DecryptStream(ms, useSecondary);
        }

        /// <summary>
        /// Decrypts all of input with the pair chosen by useSecondary. If a wrong key or IV or
        /// damaged data makes the transform throw, the catch returns new byte[1]. That is the same
        /// failure value the encrypt methods use.
        /// </summary>
        public byte[] DecryptStream(MemoryStream input, bool useSecondary)
        {
            try
            {
                string value = this.PrimaryKey;
                string value2 = this.PrimaryIv;

                if (useSecondary == true)
                {
                    value = this.SecondaryKey;
                    value2 = this.SecondaryIv;
                }

                byte[] key = new byte[value.Length];

                for (int i = 0; i < value.Length; i++)
                {
                    key[i] = System.Convert.ToByte(value[i]);
                }

                byte[] iv = new byte[value2.Length];

                for (int i2 = 0; i2 < value2.Length; i2++)
                {
                    iv[i2] = System.Convert.ToByte(value2[i2]);
                }

                System.Security.Cryptography.SymmetricAlgorithm rijndaelManaged = StringResources.StringLookup.PEXoCqmS4w();
                rijndaelManaged.Mode = System.Security.Cryptography.CipherMode.CBC;
                // CreateDecryptor is the only difference from EncryptStream. The key and IV bytes
                // are built the same way, so a round trip with the same flag returns the original
                // bytes.
                System.Security.Cryptography.ICryptoTransform cryptoTransform = rijndaelManaged.CreateDecryptor(key, iv);
                MemoryStream memoryStream = new MemoryStream();
                System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, cryptoTransform, System.Security.Cryptography.CryptoStreamMode.Write);

                byte[] array = input.ToArray();
                cryptoStream.Write(array, 0, array.Length);
                cryptoStream.FlushFinalBlock();

                byte[] result = memoryStream.ToArray();
                memoryStream.Close();
                cryptoStream.Close();

                return result;
            }
            catch
            {
            }

            return new byte[1];
        }

        /// <summary>
        /// Decrypts with the caller's key bytes and the primary IV, or the secondary IV when
        /// useSecondaryIv is true. On any exception it returns a one-byte array.
        /// </summary>
        public byte[] DecryptStreamWithKeyAndIvChoice(MemoryStream input, byte[] keyBytes, bool useSecondaryIv)
        {
            try
            {
                string value = this.PrimaryIv;

                if (useSecondaryIv == true)
                {
                    value = this.SecondaryIv;
                }

                // The key bytes must be the ones used with EncryptStreamWithKeyAndIvChoice, and
                // the IV flag must match as well.
                byte[] key = keyBytes;
                byte[] iv = new byte[value.Length];

                for (int i2 = 0; i2 < value.Length; i2++)
                {
                    iv[i2] = System.Convert.ToByte(value[i2]);
                }

                System.Security.Cryptography.SymmetricAlgorithm rijndaelManaged = StringResources.StringLookup.PEXoCqmS4w();
                rijndaelManaged.Mode = System.Security.Cryptography.CipherMode.CBC;
                System.Security.Cryptography.ICryptoTransform cryptoTransform = rijndaelManaged.CreateDecryptor(key, iv);
                MemoryStream memoryStream = new MemoryStream();

                System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, cryptoTransform, System.Security.Cryptography.CryptoStreamMode.Write);

                byte[] array = input.ToArray();
                cryptoStream.Write(array, 0, array.Length);
                cryptoStream.FlushFinalBlock();

                byte[] result = memoryStream.ToArray();
                memoryStream.Close();
                cryptoStream.Close();

                return result;
            }
            catch
            {
            }

            return new byte[1];
        }

        /// <summary>
        /// Encrypts data with the caller's key bytes and the primary IV in every case.
        /// EncryptFileWithKey calls it, and DecryptStreamWithKey reverses it.
        /// </summary>
        public byte[] EncryptBytesWithKey(byte[] data, byte[] keyBytes)
        {
            try
            {
                string value = this.PrimaryIv;
                byte[] iv = new byte[value.Length];

                for (int i = 0; i < value.Length; i++)
                {
                    iv[i] = System.Convert.ToByte(value[i]);
                }

                System.Security.Cryptography.SymmetricAlgorithm rijndaelManaged = StringResources.StringLookup.PEXoCqmS4w();
                rijndaelManaged.Mode = System.Security.Cryptography.CipherMode.CBC;
                System.Security.Cryptography.ICryptoTransform cryptoTransform = rijndaelManaged.CreateEncryptor(keyBytes, iv);
                MemoryStream memoryStream = new MemoryStream();
                System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, cryptoTransform, System.Security.Cryptography.CryptoStreamMode.Write);

                byte[] buffer = data;
                cryptoStream.Write(buffer, 0, buffer.Length);
                cryptoStream.FlushFinalBlock();

                byte[] result = memoryStream.ToArray();
                memoryStream.Close();
                cryptoStream.Close();

                return result;
            }
            catch
            {
            }

            return new byte[1];
        }

        /// <summary>
        /// Decrypts input with the caller's key bytes and the primary IV, which reverses
        /// EncryptBytesWithKey. Any exception gives the one-byte failure array.
        /// </summary>
        public byte[] DecryptStreamWithKey(MemoryStream input, byte[] keyBytes)
        {
            try
            {
                string value = this.PrimaryIv;

                byte[] iv = new byte[value.Length];

                for (int i = 0; i < value.Length; i++)
                {
                    iv[i] = System.Convert.ToByte(value[i]);
                }

                System.Security.Cryptography.SymmetricAlgorithm rijndaelManaged = StringResources.StringLookup.PEXoCqmS4w();
                rijndaelManaged.Mode = System.Security.Cryptography.CipherMode.CBC;
                System.Security.Cryptography.ICryptoTransform cryptoTransform = rijndaelManaged.CreateDecryptor(keyBytes, iv);
                MemoryStream memoryStream = new MemoryStream();
                System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, cryptoTransform, System.Security.Cryptography.CryptoStreamMode.Write);

                byte[] array = input.ToArray();
                cryptoStream.Write(array, 0, array.Length);
                cryptoStream.FlushFinalBlock();

                byte[] result = memoryStream.ToArray();
                memoryStream.Close();
                cryptoStream.Close();

                return result;
            }
            catch
            {
            }

            return new byte[1];
        }

        /// <summary>
        /// Decrypts like DecryptStream but returns the output MemoryStream instead of a byte array.
        /// On any exception it returns null rather than a one-byte array, so callers must check for
        /// null.
        /// </summary>
        public MemoryStream DecryptToStream(MemoryStream input, bool useSecondary)
        {
            try
            {
                string value = this.PrimaryKey;
                string value2 = this.PrimaryIv;

                if (useSecondary == true)
                {
                    value = this.SecondaryKey;
                    value2 = this.SecondaryIv;
                }

                byte[] key = new byte[value.Length];

                for (int i = 0; i < value.Length; i++)
                {
                    key[i] = System.Convert.ToByte(value[i]);
                }

                byte[] iv = new byte[value2.Length];

                for (int i2 = 0; i2 < value2.Length; i2++)
                {
                    iv[i2] = System.Convert.ToByte(value2[i2]);
                }

                System.Security.Cryptography.SymmetricAlgorithm rijndaelManaged = StringResources.StringLookup.PEXoCqmS4w();
                rijndaelManaged.Mode = System.Security.Cryptography.CipherMode.CBC;
                System.Security.Cryptography.ICryptoTransform cryptoTransform = rijndaelManaged.CreateDecryptor(key, iv);
                MemoryStream memoryStream = new MemoryStream();

                System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, cryptoTransform, System.Security.Cryptography.CryptoStreamMode.Write);

                byte[] array = input.ToArray();
                cryptoStream.Write(array, 0, array.Length);
                cryptoStream.FlushFinalBlock();
                memoryStream.Close();
                cryptoStream.Close();

                return memoryStream;
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Builds a ConfigDocument from WMI data and returns its written form as bytes. The first
        /// two queries each read only the first instance of a class and add one section of named
        /// properties. A null property value is stored as an empty string, so each section always
        /// has all of its property names. The third section comes from a searcher query; if that
        /// throws, a fallback reads another class and adds a section with the same name and the
        /// same three property names.
        /// </summary>
        public byte[] CollectSystemInfo()
        {
            ConfigDocument cert = new ConfigDocument();

            ManagementClass managementClass = new ManagementClass(StringResources.StringLookup.L3hoFlcqP6(2320));
            ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();

            foreach (ManagementObject managementObject in managementObjectCollection)
            {
                // Each property is added through NafDcWZXfE with its name, its value text and an
                // empty string as the third argument.
                ConfigSection certItem = new ConfigSection(StringResources.StringLookup.L3hoFlcqP6(2344));

                if (managementObject.Properties[StringResources.StringLookup.L3hoFlcqP6(2356)].Value != null)
                {
                    certItem.NafDcWZXfE(StringResources.StringLookup.L3hoFlcqP6(2356), managementObject.Properties[StringResources.StringLookup.L3hoFlcqP6(2356)].Value.ToString(), "");
                }
                else
                {
                    certItem.NafDcWZXfE(StringResources.StringLookup.L3hoFlcqP6(2356), "", "");
                }

                if (managementObject.Properties[StringResources.StringLookup.L3hoFlcqP6(2384)].Value != null)
                {
                    certItem.NafDcWZXfE(StringResources.StringLookup.L3hoFlcqP6(2384), managementObject.Properties[StringResources.StringLookup.L3hoFlcqP6(2384)].Value.ToString(), "");
                }
                else
                {
                    certItem.NafDcWZXfE(StringResources.StringLookup.L3hoFlcqP6(2384), "", "");
                }

                if (managementObject.Properties[StringResources.StringLookup.L3hoFlcqP6(2402)].Value != null)
                {
                    certItem.NafDcWZXfE(StringResources.StringLookup.L3hoFlcqP6(2402), managementObject.Properties[StringResources.StringLookup.L3hoFlcqP6(2402)].Value.ToString(), "");
                }
                else
                {
                    certItem.NafDcWZXfE(StringResources.StringLookup.L3hoFlcqP6(2402), "", "");
                }
                // The break stops after the first instance, so only that instance is recorded. An
                // empty collection adds no section for this class.
                cert.GetSections().OKDhDA8UJX(certItem);
                break;
            }

            managementClass = new ManagementClass(StringResources.StringLookup.L3hoFlcqP6(2440));
            managementObjectCollection = managementClass.GetInstances();

            foreach (ManagementObject managementObject2 in managementObjectCollection)
            {
                // The second section stores a single property, read by the same name used for the
                // first property of the first section.
                ConfigSection certItem4 = new ConfigSection(StringResources.StringLookup.L3hoFlcqP6(2474));
                if (managementObject2.Properties[StringResources.StringLookup.L3hoFlcqP6(2356)].Value != null)
                {
                    certItem4.NafDcWZXfE(StringResources.StringLookup.L3hoFlcqP6(2356), managementObject2.Properties[StringResources.StringLookup.L3hoFlcqP6(2356)].Value.ToString(), "");
                }
                else
                {
                    certItem4.NafDcWZXfE(StringResources.StringLookup.L3hoFlcqP6(2356), "", "");
                }

                cert.GetSections().OKDhDA8UJX(certItem4);
                break;
            }

            try
            {
                // The searcher is built from a query string in StringLookup. Any exception from
                // creating the searcher, running it or adding its section sends control to the
                // fallback in the catch block.
                System.Management.ManagementObjectSearcher managementObjectSearcher = new System.Management.ManagementObjectSearcher(StringResources.StringLookup.L3hoFlcqP6(2488));
                System.Management.ManagementObjectCollection managementObjectCollection2 = managementObjectSearcher.Get();
                // The three values start as empty strings. A property read that throws leaves its
                // variable empty instead of null.
                string s_Manufacturer = "";
                string s_ProductName = "";
                string s_Version = "";
                
                foreach (System.Management.ManagementObject managementObject3 in managementObjectCollection2.OfType<System.Management.ManagementObject>())
                {
                    // Each property read has its own catch, so one missing property or null value
                    // (ToString on null throws) does not stop the other reads.
                    try { s_Manufacturer = managementObject3[StringResources.StringLookup.L3hoFlcqP6(2610)].ToString(); } catch {}
                    try { s_ProductName = managementObject3[StringResources.StringLookup.L3hoFlcqP6(2636)].ToString(); } catch {}
                    // The read and the catch both break, so only the first object is used, whether
                    // or not its third property could be read.
                    try { s_Version = managementObject3[StringResources.StringLookup.L3hoFlcqP6(2356)].ToString(); break; } catch {
                        break;
                    }
                }

                ConfigSection certItem2 = new ConfigSection(StringResources.StringLookup.L3hoFlcqP6(2648));

                // All three values are stored under the same property names used by the fallback
                // section, so the document has the same shape whichever path runs.
                if (s_Version != null)
                {
                    certItem2.NafDcWZXfE(StringResources.StringLookup.L3hoFlcqP6(2356), s_Version, "");
                }
                else
                {
                    certItem2.NafDcWZXfE(StringResources.StringLookup.L3hoFlcqP6(2356), "", "");
                }

                if (s_ProductName != null)
                {
                    certItem2.NafDcWZXfE(StringResources.StringLookup.L3hoFlcqP6(2636), s_ProductName, "");
                }
                else
                {
                    certItem2.NafDcWZXfE(StringResources.StringLookup.L3hoFlcqP6(2636), "", "");
                }

                if (s_Manufacturer != null)
                {
                    certItem2.NafDcWZXfE(StringResources.StringLookup.L3hoFlcqP6(2610), s_Manufacturer, "");
                }
                else
                {
                    certItem2.NafDcWZXfE(StringResources.StringLookup.L3hoFlcqP6(2610), "", "");
                }

                // The section is added even when the search returned no objects; in that case all
                // three values are empty strings.
                cert.GetSections().OKDhDA8UJX(certItem2);
            }
            catch
            {
                // The fallback enumerates a different class, takes its first instance only and
                // reads the same three property names with null checks. If that class has no
                // instances, no section is added for this part.
                managementClass = new ManagementClass(StringResources.StringLookup.L3hoFlcqP6(2670));
                managementObjectCollection = managementClass.GetInstances();

                foreach (ManagementObject managementObject4 in managementObjectCollection)
                {
                    ConfigSection certItem3 = new ConfigSection(StringResources.StringLookup.L3hoFlcqP6(2648));

                    if (managementObject4.Properties[StringResources.StringLookup.L3hoFlcqP6(2356)].Value != null)
                    {
                        certItem3.NafDcWZXfE(StringResources.StringLookup.L3hoFlcqP6(2356), managementObject4.Properties[StringResources.StringLookup.L3hoFlcqP6(2356)].Value.ToString(), "");
                    }
                    else
                    {
                        certItem3.NafDcWZXfE(StringResources.StringLookup.L3hoFlcqP6(2356), "", "");
                    }

                    if (managementObject4.Properties[StringResources.StringLookup.L3hoFlcqP6(2636)].Value != null)
                    {
                        certItem3.NafDcWZXfE(StringResources.StringLookup.L3hoFlcqP6(2636), managementObject4.Properties[StringResources.StringLookup.L3hoFlcqP6(2636)].Value.ToString(), "");
                    }
                    else
                    {
                        certItem3.NafDcWZXfE(StringResources.StringLookup.L3hoFlcqP6(2636), "", "");
                    }

                    if (managementObject4.Properties[StringResources.StringLookup.L3hoFlcqP6(2610)].Value != null)
                    {
                        certItem3.NafDcWZXfE(StringResources.StringLookup.L3hoFlcqP6(2610), managementObject4.Properties[StringResources.StringLookup.L3hoFlcqP6(2610)].Value.ToString(), "");
                    }
                    else
                    {
                        certItem3.NafDcWZXfE(StringResources.StringLookup.L3hoFlcqP6(2610), "", "");
                    }
                    cert.GetSections().OKDhDA8UJX(certItem3);
                    break;
                }
            }


            // The document is written through a StreamWriter over a MemoryStream, and the bytes in
            // that stream are returned.
            MemoryStream memoryStream = new MemoryStream();
            StreamWriter streamWriter = new StreamWriter(memoryStream);
            cert.Write(streamWriter);

            return memoryStream.ToArray();
        }

        /// <summary>
        /// Hashes the UTF-16 little-endian bytes of text with SHA-256 and formats the 32-byte
        /// digest with vgKxIrl5cM. Worked example: "ab" is hashed as the four bytes 61 00 62 00,
        /// not as the two ASCII bytes. Null text makes GetBytes throw before any hashing.
        /// </summary>
        public static string ComputeSha256Hex(string text)
        {
            byte[] bytes = Encoding.Unicode.GetBytes(text);
            System.Security.Cryptography.HashAlgorithm hashAlgorithm = null;

            try
            {
                // The CryptoServiceProvider is tried first, and SHA256.Create is used if its
                // constructor throws. Both compute standard SHA-256, so the digest is the same
                // whichever one is used.
                hashAlgorithm = new System.Security.Cryptography.SHA256CryptoServiceProvider();
            }
            catch
            {
                hashAlgorithm = System.Security.Cryptography.SHA256.Create();
            }

            byte[] hash = hashAlgorithm.ComputeHash(bytes);

            return vgKxIrl5cM(hash);
        }
        
        /// <summary>
        /// Returns the raw 32-byte SHA-256 digest of the text's UTF-16 little-endian bytes, with
        /// the same provider fallback as ComputeSha256Hex.
        /// </summary>
        public static byte[] ComputeSha256Bytes(string text)
        {
            byte[] bytes = Encoding.Unicode.GetBytes(text);
            System.Security.Cryptography.HashAlgorithm hashAlgorithm = null;

            try
            {
                hashAlgorithm = new System.Security.Cryptography.SHA256CryptoServiceProvider();
            }
            catch
            {
                hashAlgorithm = System.Security.Cryptography.SHA256.Create();
            }

            return hashAlgorithm.ComputeHash(bytes);
        }

        /// <summary>
        /// Reverses the encoded byte array before hashing, so the digest differs from
        /// ComputeSha256Bytes for the same text.
        /// </summary>
        public static byte[] ComputeReversedSha256Bytes(string text)
        {
            byte[] bytes = Encoding.Unicode.GetBytes(text);

            // The bytes are reversed, not the characters. Worked example: "ab" encodes to 61 00 62
            // 00 and is hashed as 00 62 00 61, so each character's two bytes also swap order.
            System.Array.Reverse(bytes);

            System.Security.Cryptography.HashAlgorithm hashAlgorithm = null;

            try
            {
                hashAlgorithm = new System.Security.Cryptography.SHA256CryptoServiceProvider();
            }
            catch
            {
                hashAlgorithm = System.Security.Cryptography.SHA256.Create();
            }

            return hashAlgorithm.ComputeHash(bytes);
        }

        /// <summary>
        /// Base64 of the 32-byte digest. Worked example: 32 bytes make ten full 3-byte groups plus
        /// 2 bytes, so the result is always 44 characters ending in one '='.
        /// </summary>
        public static string ComputeSha256Base64(string text)
        {
            byte[] bytes = Encoding.Unicode.GetBytes(text);
            System.Security.Cryptography.HashAlgorithm hashAlgorithm = null;

            try
            {
                hashAlgorithm = new System.Security.Cryptography.SHA256CryptoServiceProvider();
            }
            catch
            {
                hashAlgorithm = System.Security.Cryptography.SHA256.Create();
            }

            byte[] hash = hashAlgorithm.ComputeHash(bytes);

            return System.Convert.ToBase64String(hash);
        }

        /// <summary>
        /// Gets a ConfigDocument from zp809DyYKS, serializes it with
        /// ClientSettings.SerializeDocument and writes the bytes to path, truncating any existing
        /// file. Unlike EncryptTextToFile, it does not create missing folders, so the directory
        /// must already exist.
        /// </summary>
        public static void SaveSettings(string path)
        {
            ConfigDocument document = zp809DyYKS();
            byte[] array = ClientSettings.SerializeDocument(document);

            FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
            fileStream.Write(array, 0, array.Length);
            fileStream.Close();
        }
        /// <summary>
        /// Concatenates the results of the selected getters in a fixed order: GetProcessorId,
        /// GetMacAddress, GetCombinedId, GetBaseboardSerial. Worked example: with only the second
        /// and fourth flags set, the result is the GetMacAddress text, the separator from
        /// StringLookup, then the GetBaseboardSerial text. With every flag false it is an empty
        /// string.
        /// </summary>
        internal static string BuildSystemSummary(bool b_IncludeCPU, bool b_IncludeMac, bool b_IncludeCombined, bool b_IncludeBaseboard)
        {
            string text = "";

            if (b_IncludeCPU)
            {
                text = GetProcessorId();
            }

            if (b_IncludeMac)
            {
                // The separator is added only when earlier text is non-empty, so none is placed
                // before the first non-empty part. A later getter that returns an empty string
                // still leaves a trailing separator.
                if (text.Length > 0)
                {
                    text += StringResources.StringLookup.L3hoFlcqP6(2704);
                }
                text += GetMacAddress();
            }

            if (b_IncludeCombined)
            {
                if (text.Length > 0)
                {
                    text += StringResources.StringLookup.L3hoFlcqP6(2704);
                }
                text += GetCombinedId();
            }

            if (b_IncludeBaseboard)
            {
                if (text.Length > 0)
                {
                    text += StringResources.StringLookup.L3hoFlcqP6(2704);
                }
                // The baseboard part always comes last, so changing this order changes every
                // summary string built from the same flags.
                text += GetBaseboardSerial();
            }

            return text;
        }
    }
}
