/*
 * Turns a serializable parameter into an encrypted byte array and back. Encrypt pads the binary
 * serialization with random filler bytes on both sides, separated by zero bytes, and encrypts the
 * whole stream with the password. Decrypt reverses the encryption and then reads the object from
 * the plain stream.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.IO;
using TORTALIX.General;
using System.ServiceModel;

namespace TelvoDex
{
    public static class ParameterEncryption
    {
        public static byte[] Encrypt(ISupportsObjectGenericSerializer ParameterData, string Password)
        {
            MemoryStream MS = new MemoryStream();
            // Each filler byte is R.Next(254) + 1, so it lies between 1 and 254 and never equals
            // the zero separator written next.
            WriteRandomBytes(MS, 10, 30);
            MS.WriteByte(0);
            ParameterData.GenericSerialize(new ObjectBinarySerializer(MS));
            MS.WriteByte(0);
            WriteRandomBytes(MS, 10, 30);
            MS.Seek(0, SeekOrigin.Begin);
            MemoryStream MSOut = new MemoryStream();
            EncryptNew.StreamToStream(MS, MSOut, Password, Password, 0, null);
            return MSOut.ToArray();
        }

        private static void WriteRandomBytes(MemoryStream ms, int MinLength, int MaxLength)
        {
            Random R = new Random();
            for (int i = 0; i < R.Next(MaxLength - MinLength) + MinLength; i++)
                ms.WriteByte((byte)(R.Next(255 - 1) + 1));
        }

        public static void Decrypt(ISupportsObjectGenericSerializer ParameterData, string Password, byte[] EncryptedData)
        {
            MemoryStream MSIn = new MemoryStream(EncryptedData);
            MemoryStream MS = new MemoryStream();
            DecryptNew.StreamToStream(MSIn, MS, Password, Password, 0, null);
            MS.Seek(0, SeekOrigin.Begin);
            ArchiveFormatter.ReadSection(MS, null);
            ParameterData.GenericDeSerialize(new ObjectBinaryDeSerializer(MS));
        }
    }
}
