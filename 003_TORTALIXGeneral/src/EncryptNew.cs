/*
 * Encrypts strings or streams with AES and derives the key and IV from a password with
 * Rfc2898DeriveBytes; it also offers a Base64 password hash and an output size estimate. The
 * string entry points encode to UTF-8 and go through StreamToStream. When no salt is given, a
 * random 32-byte salt is made and written ahead of the cipher text, where DecryptNew reads it
 * back.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace TORTALIX.General
{
    public static class EncryptNew
    {
        public const int SaltSize = 32;

        public static string MakePasswordHash(string Password, string Salt, int LengthRequired)
        {
            // Base64 turns every 3 bytes into 4 characters, so 44 characters need 33 derived
            // bytes; 10 is rejected because 10 / 4 * 3 = 6 and 6 / 3 * 4 = 8.
            int TempLengthRequired = LengthRequired / 4 * 3;
            if (TempLengthRequired / 3 * 4 != LengthRequired)
                throw new ArgumentException("LengthRequired must be a multiple of 4");

            using (Rfc2898DeriveBytes rfc = new Rfc2898DeriveBytes(System.Text.Encoding.UTF8.GetBytes(Password), System.Text.Encoding.UTF8.GetBytes(Salt), 5000))
            {
                return Convert.ToBase64String(rfc.GetBytes(TempLengthRequired));
            }
        }

        public static string StringToString64(string Source, string Password, string Salt)
        {
            return StrTools.BytesToString64(StringToBytes(Source, Password, Salt), true);
        }

        public static byte[] StringToBytes(string Source, string Password, string Salt)
        {
            using (MemoryStream Encrypted = new MemoryStream())
            {
                StringToStream(Source, Encrypted, Password, Salt);
                return Encrypted.ToArray();
            }
        }


        public static void StringToStream(string Source, Stream EncryptedStream, string Password, string Salt)
        {
            using (var Original = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(Source)))
            {
                StreamToStream(Original, EncryptedStream, Password, Salt);
            }
        }

        public static void StreamToStream(Stream SourceStream, Stream EncryptedStream, string Password,
            string Salt, long NoOfBytes = 0, StreamTools.StreamProgressCallback ProgressCallback = null)
        {
            Rfc2898DeriveBytes rfc;
            bool RandomSalt = string.IsNullOrEmpty(Salt);
            if (RandomSalt)
                rfc = new Rfc2898DeriveBytes(Password, SaltSize);
            else
                rfc = new Rfc2898DeriveBytes(Password, System.Text.Encoding.UTF8.GetBytes(Salt));
            using (rfc)
            {
                using (AesManaged aes = new AesManaged())
                {
                    aes.KeySize = 256;
                    // The random salt goes out unencrypted in front of the data, since decryption
                    // needs it to rebuild the key.
                    if (RandomSalt)
                        EncryptedStream.Write(rfc.Salt, 0, SaltSize);
                    // 32 key bytes match KeySize 256, then 16 bytes form the IV; DecryptNew draws
                    // them in the same order.
                    using (ICryptoTransform encryptor = aes.CreateEncryptor(rfc.GetBytes(SaltSize), rfc.GetBytes(16)))
                    {
                        using (CryptoStream cs = new CryptoStream(EncryptedStream, encryptor, CryptoStreamMode.Write))
                        {
                            StreamTools.Copy(SourceStream, cs, NoOfBytes, ProgressCallback, 262144);
                            cs.Flush();
                        }
                    }
                }
            }
        }



        public static long CalcEncryptedSize(long NoBytes, bool RandomSalt)
        {
            // Models PKCS7 padding, which always adds 1 to 16 bytes: 20 bytes gets 12 bytes of
            // padding for a total of 32 (64 with a random salt), and 32 bytes gets a full extra
            // block for 48.
            long Padding = 16 - (NoBytes % 16);
            if (RandomSalt)
                return SaltSize + NoBytes + Padding;
            else
                return NoBytes + Padding;
        }
    }
}
