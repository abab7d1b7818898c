using System;
using System.IO;
using System.Text;

namespace TORTALIX.General
{
    /// <summary>
    /// Standard CRC-32 (polynomial 0xEDB88320, as used by zip), of bytes, streams, files and text.
    /// </summary>
    public static class Crc32
    {
        private static readonly uint[] _Table = MakeTable();

        private static uint[] MakeTable()
        {
            uint[] Table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint Entry = i;
                for (int Bit = 0; Bit < 8; Bit++)
                {
                    if ((Entry & 1) == 1)
                        Entry = (Entry >> 1) ^ 0xEDB88320;
                    else
                        Entry >>= 1;
                }
                Table[i] = Entry;
            }
            return Table;
        }

        private static uint Update(uint Crc, byte[] Bytes, int Start, int Count)
        {
            for (int i = Start; i < Start + Count; i++)
                Crc = (Crc >> 8) ^ _Table[(Crc ^ Bytes[i]) & 0xFF];
            return Crc;
        }

        /// <summary>
        /// CRC of Count bytes from Start.
        /// </summary>
        public static uint GetBytesCRC32(byte[] Bytes, int Start, int Count)
        {
            return ~Update(0xFFFFFFFF, Bytes, Start, Count);
        }

        public static uint GetBytesCRC32(byte[] Bytes)
        {
            return GetBytesCRC32(Bytes, 0, Bytes.Length);
        }

        /// <summary>
        /// CRC of the stream from its current position to its end.
        /// </summary>
        public static uint GetStreamCRC32(Stream Stream)
        {
            byte[] Buffer = new byte[65536];
            uint Crc = 0xFFFFFFFF;
            int Count;
            while ((Count = Stream.Read(Buffer, 0, Buffer.Length)) > 0)
                Crc = Update(Crc, Buffer, 0, Count);
            return ~Crc;
        }

        public static uint GetFileCRC32(string FileName)
        {
            using (FileStream Stream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return GetStreamCRC32(Stream);
        }

        /// <summary>
        /// CRC of the text's UTF-8 bytes.
        /// </summary>
        public static uint StringToCrc32(string Text)
        {
            return GetBytesCRC32(Encoding.UTF8.GetBytes(Text));
        }
    }
}
