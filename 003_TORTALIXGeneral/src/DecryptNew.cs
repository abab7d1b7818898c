/*
 * Decrypts AES data written by EncryptNew, from Base64 text, a byte array or a stream, into a
 * UTF-8 string or another stream. Every entry point ends in StreamToStream, which rebuilds the key
 * and IV from the password and salt the same way encryption did, so both sides need the same
 * password and the same salt choice.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace TORTALIX.General
{
    static public class DecryptNew
    {
        public static string String64ToString(string Source, string Password, string Salt)
        {
            return BytesToString(StrTools.String64ToBytes(Source), Password, Salt);
        }

        public static string BytesToString(Byte[] Source, string Password, string Salt)
        {
            using (var SourceStream = new MemoryStream(Source))
            {
                return StreamToString(SourceStream, Password, Salt);
            }
        }


        public static string StreamToString(Stream Source, string Password, string Salt)
        {
            using (var MS = new MemoryStream())
            {
                StreamToStream(Source, MS, Password, Salt);
                // The bytes are read as UTF-8, the encoding EncryptNew.StringToStream uses for its
                // input.
                return System.Text.Encoding.UTF8.GetString(MS.ToArray());
            }
        }

        public static void StreamToStream(Stream SourceStream, Stream DecryptedStream, string Password,
            string Salt, long NoOfBytes = 0, StreamTools.StreamProgressCallback ProgressCallback = null)
        {
            try
            {
                byte[] Bytes;
                // A null or empty Salt means the stream starts with the EncryptNew.SaltSize (32)
                // random salt bytes that encryption wrote; reading them here leaves the stream at
                // the start of the cipher text.
                if (string.IsNullOrEmpty(Salt))
                {
                    Bytes = new byte[EncryptNew.SaltSize];
                    if (SourceStream.Read(Bytes, 0, EncryptNew.SaltSize) < EncryptNew.SaltSize)
                        throw new Exception("Not enough bytes for salt");
                }
                else
                    Bytes = System.Text.Encoding.UTF8.GetBytes(Salt);

                using (Rfc2898DeriveBytes rfc = new Rfc2898DeriveBytes(Password, Bytes))
                {
                    using (AesManaged aes = new AesManaged())
                    {
                        // The key (32 bytes) and then the IV (16 bytes) must be drawn in this
                        // order to match EncryptNew.
                        using (ICryptoTransform decryptor = aes.CreateDecryptor(rfc.GetBytes(32), rfc.GetBytes(16)))
                        {
                            using (CryptoStream cs = new CryptoStream(SourceStream, decryptor, CryptoStreamMode.Read))
                            {
                                StreamTools.Copy(cs, DecryptedStream, NoOfBytes, ProgressCallback, 262144);
                                cs.Flush();
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any failure, a wrong password included, gives this one message, and the original
                // exception is not kept.
                throw new Exception("Decryption failed");
            }
        }

    }
}
