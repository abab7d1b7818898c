/*
 * Wraps the library's string encrypt and decrypt calls with one fixed key, and passes empty
 * strings through without calling them.
 */
using TORTALIX.General;

namespace LorneTor
{
    static class SimpleEncrypt
    {
        private const string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";

        internal static string EncryptText(string Text)
        {
            if (Text == string.Empty)
            {
                return string.Empty;
            }

            // DecryptText reverses this through String64ToString with the same key.
            return Encrypt.StringToString64(Text, EncryptionKey);
        }

        internal static string DecryptText(string Text)
        {
            if (Text == string.Empty)
            {
                return string.Empty;
            }

            return Decrypt.String64ToString(Text, EncryptionKey);
        }
    }
}
