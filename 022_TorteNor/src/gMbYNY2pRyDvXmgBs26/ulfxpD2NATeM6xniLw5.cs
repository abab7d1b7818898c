/*
 * Encrypts and decrypts byte data, files and strings with a symmetric cipher in CBC mode, reads
 * machine identifiers through WMI, and hashes strings with SHA-256. The constructor fills four
 * instance strings, and every encrypt or decrypt overload turns two of them, or one of them plus a
 * caller-supplied key, into the cipher key and IV. The file and string helpers read or write whole
 * files and pass the bytes through Encrypt or Decrypt with the same is2nd choice on both sides.
 * HardwareInformation and FromHardwareNameToFile gather hardware properties into a collection and
 * serialize it to bytes or to a file. The static hashing helpers need no instance.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using gMbYNY2pRyDvXmgBs26;
using TORTALIX.General;
using System.Management;
namespace gMbYNY2pRyDvXmgBs26 {
    internal sealed partial class ulfxpD2NATeM6xniLw5
    {
        /// <summary>
        /// Filled by the constructor. In every overload that reads them, an Init… string supplies
        /// the cipher key and an InitDecoding… string supplies the IV. Each character becomes one
        /// byte through Convert.ToByte, so any character above 255 makes the call fail and return
        /// the fallback value.
        /// </summary>
        private string InitPassword,InitPassword2, InitDecodingPassword, InitDecodingPassword2;
        /// <summary>
        /// Each string field here is paired with a bool flag that starts false. All of them are
        /// static, so every instance of the class shares one copy.
        /// </summary>
        private static string strDNSConfigure;
        private static bool bDNSConfigure=false;
        private static string strPrimaryDNS;
        private static bool bPrimaryDNS = false;
        private static string strSecondaryDNS;
        private static bool bSecondaryDNS = false;
        private static string strIPAddressConfigure;
        private static bool bIPAddressConfigure = false;
        private static string strIPAddress;
        private static bool bIPAddress = false;
        private static string strSubnetConfigure;
        private static bool bSubnetConfigure = false;
        private static string strSubnetMask;
        private static bool bSubnetMask = false;
        private static string strGatewayConfigure;
        private static bool bGatewayConfigure = false;
        private static string strGatewayIP;
        private static bool bGatewayIP = false;
        private static string strJongsuInformation;
        private static bool bJongsuInformation = false;
        private static string strbaseboardinfo;
        private static bool bbaseboardinfo = false;
        private static string strProductUUID;
        private static bool bProductUUID = false;
        private static string strProcessorId;
        private static bool bProcessorId = false;
        private static string strHDDSerialNumber;
        private static bool bHDDSerialNumber = false;
        private static string strCPUS;
        private static bool bCPUS = false;
        /// <summary>
        /// Builds a string from one lookup and appends a second lookup only when the first is
        /// exactly 12 characters long.
        /// </summary>
        internal void ComposeRandomText()
        {
            string strRaND1 = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(160912);
            if (strRaND1.Length == 12)
            {
                strRaND1 = strRaND1 + dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(160964);
            }
        }
        public ulfxpD2NATeM6xniLw5()
        {
            // This call runs before any of the lookups below, so the four strings are fetched only
            // after it returns.
            rE4lpnT863QnijKQK5.hHEYokUTtehNq5ji0d.Q14EQXKzm7Jnb();
            this.InitPassword = "";
            this.InitPassword2 = "";
            InitDecodingPassword = "";
            InitDecodingPassword2 = "";
            // The first pair, InitPassword and InitDecodingPassword, serves calls with is2nd
            // false. The second pair serves calls with is2nd true. A file written with one pair
            // can only be read back with the same pair.
            InitPassword = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(160970);
            InitDecodingPassword = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161038);
            InitPassword2 = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161074);
            InitDecodingPassword2 = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161142);
        }
        /// <summary>
        /// Reads the whole file and encrypts it with the pair chosen by is2nd. Open and read
        /// failures propagate to the caller. Cipher failures do not propagate; they come back as
        /// Encrypt's one-byte array.
        /// </summary>
        public byte[] EncodingFromFile(string fname, bool is2nd)
        {
            FileStream fs = new FileStream(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] plainBytes = new byte[fs.Length];
            // The buffer is sized from fs.Length, so the whole file is requested in one Read call.
            fs.Read(plainBytes, 0, plainBytes.Length);
            MemoryStream ms_stream = new MemoryStream();
            ms_stream.Write(plainBytes, 0, plainBytes.Length);
            fs.Close();

            // The bytes are copied into a MemoryStream because this Encrypt overload takes a
            // stream and reads it back with ToArray.
            return Encrypt(ms_stream, is2nd);
        }
        /// <summary>
        /// Inverse of EncodingFromFile: the same is2nd value must be used on both sides, or the
        /// decryptor fails and returns its one-byte fallback.
        /// </summary>
        public byte[] DecodingFromFile(string fname, bool is2nd)
        {
            FileStream fs = new FileStream(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] encBytes = new byte[fs.Length];
            fs.Read(encBytes, 0, encBytes.Length);
            MemoryStream ms_stream = new MemoryStream();
            ms_stream.Write(encBytes, 0, encBytes.Length);
            fs.Close();

            return Decrypt(ms_stream, is2nd);
        }
        /// <summary>
        /// Stores a string encrypted with the second pair. Encoding.Unicode is UTF-16LE, so "ab"
        /// becomes the 4 bytes 61 00 62 00 before encryption. DecodingToString is the matching
        /// reader.
        /// </summary>
        public void EncodingToFile(string transString, string fname)
        {
            byte[] bytes = Encoding.Unicode.GetBytes(transString);
            MemoryStream ms_stream = new MemoryStream();
            ms_stream.Write(bytes, 0, bytes.Length);
            byte[] cipher = Encrypt(ms_stream, true);
            // Creates any missing directories first. fname must contain a directory part, because
            // Directory.CreateDirectory rejects the empty string that Path.GetDirectoryName
            // returns for a bare file name.
            Directory.CreateDirectory(Path.GetDirectoryName(fname));
            // FileMode.Create truncates an existing file. If Encrypt failed, the one-byte fallback
            // array is what gets written.
            FileStream fs = new FileStream(fname, FileMode.Create, FileAccess.ReadWrite);
            fs.Write(cipher, 0, cipher.Length);
            fs.Close();
        }
        /// <summary>
        /// Reads a file written by EncodingToFile and decodes the plaintext as UTF-16LE.
        /// </summary>
        public string DecodingToString(string fname)
        {
            FileStream fs = new FileStream(fname, FileMode.Open, FileAccess.Read);
            byte[] encBytes = new byte[fs.Length];
            fs.Read(encBytes, 0, encBytes.Length);
            fs.Close();
            MemoryStream ms_stream = new MemoryStream();
            ms_stream.Write(encBytes, 0, encBytes.Length);
            // Decryption errors are not raised here. They arrive as the one-byte fallback, which
            // is then decoded as if it were text.
            byte[] transBytes = Decrypt(ms_stream, true);
            return Encoding.Unicode.GetString(transBytes, 0, transBytes.Length);
        }
        /// <summary>
        /// Encrypts the file's bytes with the caller's key as the cipher key and the first
        /// InitDecodingPassword as the IV, through Encrypt(byte[], byte[]).
        /// </summary>
        public byte[] EncodingMysql2FromFile(string fname, byte[] key)
        {
            FileStream fs = new FileStream(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] encBytes = new byte[fs.Length];
            fs.Read(encBytes, 0, encBytes.Length);
            fs.Close();

            return Encrypt(encBytes, key);
        }
        /// <summary>
        /// Encrypts with both key and IV taken from the field pair chosen by is2nd.
        /// Decrypt(MemoryStream, bool) and DecryptToStream reverse it. Any exception, including a
        /// key or IV length the algorithm rejects or a character above 255, is swallowed, and a
        /// one-element zero array is returned instead.
        /// </summary>
        public byte[] Encrypt(MemoryStream input, bool is2nd)
        {
            try
            {
                string strInit, strDecoding;
                byte[] InitBytes;
                int idx;
                byte[] DecodeBytes;
                int idx2;
                SymmetricAlgorithm alg;
                ICryptoTransform transform;
                MemoryStream output;
                CryptoStream cryptoStream;
                byte[] data;
                byte[] result;
                strInit = InitPassword;
                strDecoding = InitDecodingPassword;
                if (is2nd)
                {
                    strInit = InitPassword2;
                    strDecoding = InitDecodingPassword2;
                }
                // Each character is narrowed to one byte, so a 16-character string gives a 16-byte
                // key.
                InitBytes = new byte[strInit.Length];
                for (idx = 0; idx<strInit.Length; idx++)
                {
                    InitBytes[idx] = Convert.ToByte(strInit[idx]);
                }
                DecodeBytes = new byte[strDecoding.Length];
                for (idx2 = 0; idx2<strDecoding.Length; idx2++)
                {
                    DecodeBytes[idx2] = Convert.ToByte(strDecoding[idx2]);
                }
                // The algorithm object comes from this factory. CBC is forced afterwards, so
                // whatever mode the factory set is overridden, and the key and IV lengths must
                // suit the algorithm it returns.
                alg = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.PEXoCqmS4w();
                alg.Mode = CipherMode.CBC;
                // CreateEncryptor takes the key first and the IV second: here the Init string is
                // the key and the InitDecoding string is the IV.
                transform = alg.CreateEncryptor(InitBytes, DecodeBytes);
                output = new MemoryStream();
                cryptoStream = new CryptoStream(output, transform, CryptoStreamMode.Write);
                data = input.ToArray();
                cryptoStream.Write(data, 0, data.Length);
                // FlushFinalBlock writes the last, padded block. Without it, output would miss the
                // tail of the ciphertext.
                cryptoStream.FlushFinalBlock();
                result = output.ToArray();
                output.Close();
                cryptoStream.Close();
                return result;
            }
            catch (Exception)
            {
                // Callers can only detect failure by this one-byte result, since no exception
                // escapes.
                byte[] empty = new byte[1];
                return empty;
            }
        }
        /// <summary>
        /// Encrypts with a caller-supplied key and IV and never reads the instance strings.
        /// CreateEncryptor receives the iv argument in the key position and the key argument in the
        /// IV position, so a matching decryptor must be built with the two arguments in that same
        /// order.
        /// </summary>
        public byte[] Encrypt2(byte[] input, byte[] key,byte[] iv)
        {
            try
            {
                byte[] InitBytes,bytKey;
                SymmetricAlgorithm alg;
                ICryptoTransform transform;
                MemoryStream output;
                CryptoStream cryptoStream;
                byte[] data,result;
                InitBytes = key;
                bytKey = iv;
                alg = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.PEXoCqmS4w();
                alg.Mode = CipherMode.CBC;
                // bytKey holds the iv argument, and it is passed as the cipher key.
                transform = alg.CreateEncryptor(bytKey, InitBytes);
                output = new MemoryStream();
                cryptoStream = new CryptoStream(output, transform, CryptoStreamMode.Write);
                data = input;
                cryptoStream.Write(data, 0, data.Length);
                cryptoStream.FlushFinalBlock();
                result = output.ToArray();
                output.Close();
                cryptoStream.Close();
                return result;
            }
            catch (Exception)
            {
                byte[] empty = new byte[1];
                return empty;
            }
        }
        /// <summary>
        /// Same key, IV and failure behaviour as Encrypt(MemoryStream, bool), but it takes a byte
        /// array directly. Its output can be decrypted with Decrypt(MemoryStream, bool) using the
        /// same is2nd.
        /// </summary>
        public byte[] Encrypt2(byte[] input, bool is2nd)
        {
            try
            {
                string strInit, strDecoding;
                byte[] InitBytes, DecodeBytes;
                int idx, idx2;
                SymmetricAlgorithm alg;
                ICryptoTransform transform;
                MemoryStream output;
                CryptoStream cryptoStream;
                byte[] data, result;
                strInit = InitPassword;
                strDecoding = InitDecodingPassword;
                if (is2nd)
                {
                    strInit = InitPassword2;
                    strDecoding = InitDecodingPassword2;
                }
                InitBytes = new byte[strInit.Length];
                for (idx = 0; idx<strInit.Length; idx++)
                {
                    InitBytes[idx] = Convert.ToByte(strInit[idx]);
                }
                DecodeBytes = new byte[strDecoding.Length];
                for (idx2 = 0; idx2<strDecoding.Length; idx2++)
                {
                    DecodeBytes[idx2] = Convert.ToByte(strDecoding[idx2]);
                }
                alg = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.PEXoCqmS4w();
                alg.Mode = CipherMode.CBC;
                transform = alg.CreateEncryptor(InitBytes, DecodeBytes);
                output = new MemoryStream();
                cryptoStream = new CryptoStream(output, transform, CryptoStreamMode.Write);
                data = input;
                cryptoStream.Write(data, 0, data.Length);
                cryptoStream.FlushFinalBlock();
                result = output.ToArray();
                output.Close();
                cryptoStream.Close();
                return result;
            }
            catch (Exception)
            {
                byte[] empty = new byte[1];
                return empty;
            }
        }
        /// <summary>
        /// The caller's key is used as the cipher key, and the InitDecoding string picked by is2nd
        /// is used as the IV. Decrypt(MemoryStream, byte[], bool) with the same key and is2nd
        /// reverses it.
        /// </summary>
        public byte[] Encrypt2(MemoryStream input, byte[] key, bool is2nd)
        {
            try
            {
                string strDecoding;
                byte[] DecodeBytes, ipData;
                int idx;
                SymmetricAlgorithm alg;
                ICryptoTransform transform;
                MemoryStream output;
                CryptoStream cryptoStream;
                byte[] data, result;
                strDecoding = InitDecodingPassword;
                if (is2nd)
                {
                    strDecoding = InitDecodingPassword2;
                }
                ipData = key;
                DecodeBytes = new byte[strDecoding.Length];
                for (idx = 0; idx<strDecoding.Length; idx++)
                {
                    DecodeBytes[idx] = Convert.ToByte(strDecoding[idx]);
                }
                alg = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.PEXoCqmS4w();
                alg.Mode = CipherMode.CBC;

                // ipData is the caller's key, so its length must be one the algorithm accepts, or
                // the catch below returns the fallback.
                transform = alg.CreateEncryptor(ipData, DecodeBytes);

                output = new MemoryStream();

                cryptoStream = new CryptoStream(output, transform, CryptoStreamMode.Write);

                data = input.ToArray();
                cryptoStream.Write(data, 0, data.Length);
                cryptoStream.FlushFinalBlock();

                result = output.ToArray();
                output.Close();
                cryptoStream.Close();

                return result;
            }
            catch (Exception)
            {
            }
            // Reached only when the try block threw, because its success path returns earlier.
            byte[] empty = new byte[1];
            return empty;
        }
        /// <summary>
        /// Reverses Encrypt(MemoryStream, bool) and Encrypt2(byte[], bool). Wrong key material, or
        /// padding that does not check out during FlushFinalBlock, throws inside the try and yields
        /// the one-byte array.
        /// </summary>
        public byte[] Decrypt(MemoryStream input, bool is2nd)
        {
            try
            {
                string strInit, strDecoding;
                byte[] InitBytes;
                int idx;
                byte[] DecodeBytes;
                int idx2;
                SymmetricAlgorithm alg;
                ICryptoTransform transform;
                MemoryStream output;
                CryptoStream cryptoStream;
                byte[] data, result;
                strInit = InitPassword;
                strDecoding = InitDecodingPassword;
                if (is2nd)
                {
                    strInit = InitPassword2;
                    strDecoding = InitDecodingPassword2;
                }
                InitBytes = new byte[strInit.Length];
                for (idx = 0; idx<strInit.Length; idx++)
                {
                    InitBytes[idx] = Convert.ToByte(strInit[idx]);
                }

                DecodeBytes = new byte[strDecoding.Length];
                for (idx2 = 0; idx2<strDecoding.Length; idx2++)
                {
                    DecodeBytes[idx2] = Convert.ToByte(strDecoding[idx2]);
                }

                alg = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.PEXoCqmS4w();
                alg.Mode = CipherMode.CBC;

                // Same key/IV positions as the encryptor: the Init string is the key and the
                // InitDecoding string is the IV.
                transform = alg.CreateDecryptor(InitBytes, DecodeBytes);

                output = new MemoryStream();

                cryptoStream = new CryptoStream(output, transform, CryptoStreamMode.Write);

                data = input.ToArray();
                cryptoStream.Write(data, 0, data.Length);
                cryptoStream.FlushFinalBlock();

                result = output.ToArray();
                output.Close();
                cryptoStream.Close();

                return result;
            }
            catch
            {
            }
            // The one-element zero array is also a plausible decrypted payload, so it does not by
            // itself prove that decryption failed.
            byte[] empty=new byte[1];
            return empty;

        }
        /// <summary>
        /// Reverses Encrypt2(MemoryStream, byte[], bool): the caller's key is the cipher key and
        /// the InitDecoding string chosen by is2nd is the IV.
        /// </summary>
        public byte[] Decrypt(MemoryStream input, byte[] key, bool is2nd)
        {
            try
            {
                string strDecoding;
                byte[] ipData;
                int idx;
                SymmetricAlgorithm alg;
                ICryptoTransform transform;
                MemoryStream output;
                CryptoStream cryptoStream;
                byte[] data, result;
                strDecoding = InitDecodingPassword;
                if (is2nd)
                {
                    strDecoding = InitDecodingPassword2;
                }
                ipData = key;
                byte[] DecodeBytes = new byte[strDecoding.Length];
                for (idx = 0; idx<strDecoding.Length; idx++)
                {
                    DecodeBytes[idx] = Convert.ToByte(strDecoding[idx]);
                }
                alg = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.PEXoCqmS4w();
                alg.Mode = CipherMode.CBC;
                // Key and IV must match those used when the data was encrypted, including the same
                // is2nd choice.
                transform = alg.CreateDecryptor(ipData, DecodeBytes);
                output = new MemoryStream();
                cryptoStream = new CryptoStream(output, transform, CryptoStreamMode.Write);
                data = input.ToArray();
                cryptoStream.Write(data, 0, data.Length);
                cryptoStream.FlushFinalBlock();
                result = output.ToArray();
                output.Close();
                cryptoStream.Close();
                return result;
            }
            catch
            {
            }
            byte[] empty = new byte[1];
            return empty;
        }
        /// <summary>
        /// Uses only the first InitDecodingPassword, never the second, as the IV. The caller's key
        /// is the cipher key. EncodingMysql2FromFile uses this overload, and Decrypt(MemoryStream,
        /// byte[]) reverses it.
        /// </summary>
        public byte[] Encrypt(byte[] input, byte[] key)
        {
            try
            {
                // This local shadows the InitPassword field, so the field is not read in this
                // method.
                string InitPassword = InitDecodingPassword;
                byte[] InitBytes;
                int idx;
                byte[] ipData;
                SymmetricAlgorithm alg;
                ICryptoTransform transform;
                MemoryStream output;
                CryptoStream cryptoStream;
                byte[] data, result;
                InitBytes = new byte[InitPassword.Length];
                for (idx = 0; idx<InitPassword.Length; idx++)
                {
                    InitBytes[idx] = Convert.ToByte(InitPassword[idx]);
                }
                ipData = key;
                alg = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.PEXoCqmS4w();
                alg.Mode = CipherMode.CBC;

                // The caller's key is passed as the cipher key and the converted string as the IV.
                transform = alg.CreateEncryptor(ipData, InitBytes);

                output = new MemoryStream();

                cryptoStream = new CryptoStream(output, transform, CryptoStreamMode.Write);

                data = input;
                cryptoStream.Write(data, 0, data.Length);
                cryptoStream.FlushFinalBlock();

                result = output.ToArray();
                output.Close();
                cryptoStream.Close();
                return result;
            }
            catch
            {
            }
            byte[] empty = new byte[1];
            return empty;
        }
        /// <summary>
        /// Reverses Encrypt(byte[], byte[]): the caller's key is the cipher key and the first
        /// InitDecodingPassword is the IV.
        /// </summary>
        public byte[] Decrypt(MemoryStream input, byte[] key)
        {
            try
            {
                string keyString = InitDecodingPassword;
                byte[] keyBytes;
                int idx;
                SymmetricAlgorithm alg;
                ICryptoTransform transform;
                MemoryStream output;
                CryptoStream cryptoStream;
                byte[] data,result;
                keyBytes = new byte[keyString.Length];
                for (idx = 0; idx<keyString.Length; idx++)
                {
                    keyBytes[idx] = Convert.ToByte(keyString[idx]);

                }
                alg = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.PEXoCqmS4w();
                alg.Mode = CipherMode.CBC;
                byte[] ipData = key;

                // keyBytes goes into the IV position despite its name, matching what the encryptor
                // used.
                transform = alg.CreateDecryptor(ipData, keyBytes);

                output = new MemoryStream();

                cryptoStream = new CryptoStream(output, transform, CryptoStreamMode.Write);

                data = input.ToArray();
                cryptoStream.Write(data, 0, data.Length);
                cryptoStream.FlushFinalBlock();
                
                result = output.ToArray();
                output.Close();
                cryptoStream.Close();
                return result;
            }
            catch
            {
            }
            byte[] empty = new byte[1];
            return empty;

        }
        /// <summary>
        /// Decrypts like Decrypt(MemoryStream, bool) but returns the output stream itself, or null
        /// on any failure. The stream is closed before it is returned, so callers can call ToArray
        /// on it but cannot read, seek or write it.
        /// </summary>
        public MemoryStream DecryptToStream(MemoryStream input, bool is2nd)
        {
            try
            {
                string strInit, strDecoding;
                byte[] InitBytes;
                int idx;
                byte[] DecodeBytes;
                int idx2;
                SymmetricAlgorithm alg;
                ICryptoTransform transform;
                MemoryStream output;
                CryptoStream cryptoStream;
                byte[] data;
                strInit = InitPassword;
                strDecoding = InitDecodingPassword;
                if (is2nd)
                {
                    strInit = InitPassword2;
                    strDecoding = InitDecodingPassword2;
                }
                InitBytes = new byte[strInit.Length];
                for (idx = 0; idx<strInit.Length; idx++)
                {
                    InitBytes[idx] = Convert.ToByte(strInit[idx]);
                }

                DecodeBytes = new byte[strDecoding.Length];
                for (idx2 = 0; idx2<strDecoding.Length; idx2++)
                {
                    DecodeBytes[idx2] = Convert.ToByte(strDecoding[idx2]);
                }

                alg = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.PEXoCqmS4w();
                alg.Mode = CipherMode.CBC;

                transform = alg.CreateDecryptor(InitBytes, DecodeBytes);

                output = new MemoryStream();

                cryptoStream = new CryptoStream(output, transform, CryptoStreamMode.Write);

                data = input.ToArray();
                cryptoStream.Write(data, 0, data.Length);
                cryptoStream.FlushFinalBlock();

                // Closing the MemoryStream keeps its buffer, which is why ToArray still works on
                // the returned object.
                output.Close();
                cryptoStream.Close();
                return output;
            }
            catch
            {
            }
            return null;

        }
        
        /// <summary>
        /// Collects identifiers from WMI into one collection and serializes it to bytes. Each query
        /// contributes at most one item, taken from its first instance only. A class with no
        /// instances adds nothing, so the number of items can vary from machine to machine.
        /// </summary>
        public byte[] HardwareInformation()
        {
            // Items are added to this collection in order: the first class, then the second, then
            // either the searcher result or its fallback.
            ulfxpD2NATeM6xniLw5.r0cKkX2Ft8tFhJDbhvq hardwareNames = new ulfxpD2NATeM6xniLw5.r0cKkX2Ft8tFhJDbhvq();
            ManagementClass mc = new ManagementClass(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161178));
            ManagementObjectCollection moc = mc.GetInstances();
            ulfxpD2NATeM6xniLw5.a5J6vb2rWSUCqlSNsCy firstItem;
            // Every property below is read by name, and a null value is recorded as an empty
            // string, so each item always has the same three entries.
            foreach (ManagementObject mo in moc)
            {
                firstItem = new ulfxpD2NATeM6xniLw5.a5J6vb2rWSUCqlSNsCy(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161202));
                if (mo.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161214)].Value != null)
                {
                    firstItem.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161214), mo.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161214)].Value.ToString(), "");
                }
                else
                {
                    firstItem.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161214), "", "");
                }
                if (mo.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161242)].Value != null)
                {
                    firstItem.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161242), mo.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161242)].Value.ToString(), "");
                }
                else
                {
                    firstItem.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161242), "", "");
                }
                if (mo.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161260)].Value != null)
                {
                    firstItem.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161260), mo.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161260)].Value.ToString(), "");
                }
                else
                {
                    firstItem.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161260), "", "");
                }
                hardwareNames.E2F8Yd7Xh6().OKDhDA8UJX(firstItem);
                // The break stops after the first instance, so on a machine with several instances
                // only the first one is recorded.
                break;
            }
            // The second class contributes a single property, read under the same name lookup used
            // for the first entry above.
            mc = new ManagementClass(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161298));
            moc = mc.GetInstances();
            ulfxpD2NATeM6xniLw5.a5J6vb2rWSUCqlSNsCy secondItem;
            foreach (ManagementObject mo in moc)
            {
                secondItem = new ulfxpD2NATeM6xniLw5.a5J6vb2rWSUCqlSNsCy(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161332));
                if (mo.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161214)].Value != null)
                {
                    secondItem.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161214), mo.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161214)].Value.ToString(), "");
                }
                else
                {
                    secondItem.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161214), "", "");
                }
                hardwareNames.E2F8Yd7Xh6().OKDhDA8UJX(secondItem);
                break;
            }

            try
            {
                // A query-based read. If it, or the enumeration inside the try, throws, the catch
                // rebuilds the same item from another class. Exceptions from Get may only surface
                // when the foreach starts enumerating, which is still inside this try.
                ManagementObjectSearcher mos = new ManagementObjectSearcher(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161346));
                ManagementObjectCollection moc1 = mos.Get();
                string cpuid = "";
                string macaddress = "";
                string serial = "";
                // Each property has its own try, so a missing or null property, whose ToString
                // throws, leaves that variable at its empty-string start value instead of aborting
                // the loop.
                foreach (ManagementObject mo in moc1.OfType<ManagementObject>())
                {
                    try
                    {
                        cpuid = mo[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161468)].ToString();
                    }
                    catch
                    {
                    }
                    try
                    {
                        macaddress = mo[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(740)].ToString();
                    }
                    catch
                    {
                    }
                    try
                    {
                        serial=mo[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161214)].ToString();
                        // Both paths break, so only the first returned object is ever examined,
                        // whether or not its serial could be read.
                        break;
                    }
                    catch
                    {
                        break;
                    }
                }
                ulfxpD2NATeM6xniLw5.a5J6vb2rWSUCqlSNsCy item;
                item = new ulfxpD2NATeM6xniLw5.a5J6vb2rWSUCqlSNsCy(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161494));
                // The three variables start as empty strings and are only ever given ToString
                // results, so each item entry gets either the read value or an empty string.
                if (serial != null)
                {
                    item.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161214), serial, "");
                }
                else
                {
                    item.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161214), "", "");
                }
                if (macaddress != null)
                {
                    item.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(740), macaddress, "");
                }
                else
                {
                    item.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(740), "", "");
                }
                if (cpuid != null)
                {
                    item.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161468), cpuid, "");
                }
                else
                {
                    item.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161468), "", "");
                }
                hardwareNames.E2F8Yd7Xh6().OKDhDA8UJX(item);
                
            }
            catch
            {
                // Fallback used only when the searcher path threw. It writes the same item label
                // and the same three property names, but reads them from a different class, first
                // instance only.
                mc = new ManagementClass(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161516));
                moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    ulfxpD2NATeM6xniLw5.a5J6vb2rWSUCqlSNsCy item;
                    item = new ulfxpD2NATeM6xniLw5.a5J6vb2rWSUCqlSNsCy(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161494));
                    if (mo.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161214)].Value != null)
                    {
                        item.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161214), mo.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161214)].Value.ToString(), "");
                    }
                    else
                    {
                        item.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161214), "", "");
                    }
                    if (mo.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(740)].Value != null)
                    {
                        item.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(740), mo.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(740)].Value.ToString(), "");
                    }
                    else
                    {
                        item.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(740), "", "");
                    }
                    if (mo.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161468)].Value != null)
                    {
                        item.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161468), mo.Properties[dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161468)].Value.ToString(), "");
                    }
                    else
                    {
                        item.NafDcWZXfE(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161468), "", "");
                    }
                    hardwareNames.E2F8Yd7Xh6().OKDhDA8UJX(item);
                    break;
                }
            }

            // The bytes returned are only those the writer has passed to the MemoryStream by the
            // time o1B8VedMVC returns. StreamWriter buffers internally, so anything it has not
            // flushed is missing from ToArray.
            MemoryStream hardwareInfo = new MemoryStream();
            StreamWriter hsr = new StreamWriter(hardwareInfo);
            hardwareNames.o1B8VedMVC(hsr);
            return hardwareInfo.ToArray();
        }
        /// <summary>
        /// Hashes the UTF-16LE bytes of input with SHA-256 and turns the 32-byte digest into a
        /// string through vgKxIrl5cM. A null input throws from GetBytes.
        /// </summary>
        public static string FromStringToHash(string input)
        {
            byte[] tmpSource;
            byte[] tmpHash;
            string output="";
            // ASCIIEncoding.Unicode is the inherited Encoding.Unicode, which is UTF-16LE, not
            // ASCII. "A" therefore hashes the two bytes 41 00.
            tmpSource = ASCIIEncoding.Unicode.GetBytes(input);
            HashAlgorithm hashAlgorithm = null;
            // If the CryptoServiceProvider type cannot be constructed, SHA256.Create supplies an
            // implementation instead. Both compute the same digest.
            try
            {
                hashAlgorithm = new SHA256CryptoServiceProvider();
            }
            catch
            {
                hashAlgorithm = SHA256.Create();
            }
            tmpHash = hashAlgorithm.ComputeHash(tmpSource);
            
            // Convert encoded data into a string format.
            output = vgKxIrl5cM(tmpHash);
            return output;
        }
        /// <summary>
        /// Same digest as FromStringToHash, returned as the raw 32 bytes.
        /// </summary>
        public static byte[] FromStringToHashByte(string input)
        {
            byte[] tmpSource;
            byte[] tmpHash=null;
            tmpSource = ASCIIEncoding.Unicode.GetBytes(input);
            HashAlgorithm hashAlgorithm = null;
            try
            {
                hashAlgorithm = new SHA256CryptoServiceProvider();
            }
            catch
            {
                hashAlgorithm = SHA256.Create();
            }
            tmpHash = hashAlgorithm.ComputeHash(tmpSource);
            return tmpHash;
        }
        /// <summary>
        /// Hashes the UTF-16LE bytes in reverse byte order, so the digest differs from
        /// FromStringToHashByte for the same input.
        /// </summary>
        public static byte[] FromStringToHashByte2(string input)
        {
            byte[] tmpSource;
            byte[] tmpHash;
            tmpSource = ASCIIEncoding.Unicode.GetBytes(input);
            // The reversal is over bytes, not characters. "ab" (61 00 62 00) becomes 00 62 00 61,
            // which is not the encoding of "ba" (62 00 61 00).
            Array.Reverse(tmpSource);
            HashAlgorithm hashAlgorithm = null;
            try
            {
                hashAlgorithm = new SHA256CryptoServiceProvider();
            }
            catch
            {
                hashAlgorithm = SHA256.Create();
            }
            tmpHash = hashAlgorithm.ComputeHash(tmpSource);

            return tmpHash;
        }
        /// <summary>
        /// Base64 form of the same SHA-256 digest. The 32 bytes always encode to 44 characters, the
        /// last being one '=' pad, because 32 = 3·10 + 2.
        /// </summary>
        public static string FromStringToHash64(string input)
        {
            byte[] tmpSource;
            byte[] tmpHash;
            string output;
            tmpSource = ASCIIEncoding.Unicode.GetBytes(input);
            HashAlgorithm hashAlgorithm = null;
            try
            {
                hashAlgorithm = new SHA256CryptoServiceProvider();
            }
            catch
            {
                hashAlgorithm = SHA256.Create();
            }
            tmpHash = hashAlgorithm.ComputeHash(tmpSource);

            // Convert encoded data into a string format.
            output = Convert.ToBase64String(tmpHash);
            return output;
        }
        
        /// <summary>
        /// Builds a hardware collection through zp809DyYKS, serializes it with cUtsLE39yT and
        /// writes the bytes to outFileName. It is static and does not use the instance keys or
        /// HardwareInformation.
        /// </summary>
        public static void FromHardwareNameToFile(string outFileName)
        {
            ulfxpD2NATeM6xniLw5.r0cKkX2Ft8tFhJDbhvq hardwareNames;
            hardwareNames = zp809DyYKS();
            byte[] b = ulfxpD2NATeM6xniLw5.X2Dtg625mwPcfXQsWV0.cUtsLE39yT(hardwareNames);
            // FileMode.Create overwrites any existing file. Unlike EncodingToFile, it does not
            // create missing directories.
            FileStream fs = new FileStream(outFileName, FileMode.Create, FileAccess.ReadWrite);

            fs.Write(b, 0, b.Length);

            //Close The File Stream
            fs.Close();
        }
        /// <summary>
        /// Concatenates the selected parts in the fixed order OS, Disk, NIC, Mac, and returns ""
        /// when all flags are false.
        /// </summary>
        internal static string GetDataFromHardWare(bool OS, bool Disk, bool NIC, bool Mac)
        {
            string output = "";
            if (OS)
            {
                output = YrS06D9H2L();
            }
            if (Disk)
            {
                // A separator is added only when something is already in output. If OS and Mac are
                // both requested and the OS part is empty, the result is the Mac part with no
                // leading separator. If the Disk part is empty after a non-empty OS part, the
                // separator is still appended, so a separator can appear with nothing after it.
                if (output.Length > 0)
                    output += dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161550);
                output += Km10GsEZXt();
            }
            if (NIC)
            {
                if (output.Length > 0)
                    output += dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161550);
                output += q4m0wjMR8U();
            }
            if (Mac)
            {
                if (output.Length > 0)
                    output += dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(161550);
                output += zU40BxQPKM();
            }
            // The result is plain text. No hashing or encryption is applied here.
            return output;
        }
    }
}
