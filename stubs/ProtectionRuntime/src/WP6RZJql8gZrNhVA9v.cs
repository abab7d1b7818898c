// Stand-in for the protection runtime's hidden strings, cipher factory and hash. The strings are
// not decoded: a lookup answers with its own number.
using System.Globalization;
using System.Security.Cryptography;

namespace dg3ypDAonQcOidMs0w
{
    public static class WP6RZJql8gZrNhVA9v
    {
        /// <summary>
        /// The hidden string with the given number. No text is held here, so the number itself is
        /// returned, e.g. 8516 gives "8516".
        /// </summary>
        public static string L3hoFlcqP6(int Id)
        {
            return Id.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A new symmetric cipher; the callers set the mode and pass key and IV.
        /// </summary>
        public static SymmetricAlgorithm PEXoCqmS4w()
        {
            return Rijndael.Create();
        }

        /// <summary>
        /// The hash of the given bytes (16 bytes; callers read single bytes of it by index).
        /// </summary>
        public static byte[] XEDoeIU7mj(byte[] Data)
        {
            using (MD5 Hash = MD5.Create())
            {
                return Hash.ComputeHash(Data);
            }
        }
    }
}
