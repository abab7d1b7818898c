/*
 * Encodes each block of an input stream as a difference against the matching block of a reference
 * ("use") stream, and rebuilds the input from that encoding plus the same reference. Both streams
 * are read in lockstep in 1 MiB blocks. Each output block holds the reference block size, a label
 * byte and CRCs, then either raw bytes or two buffers: literal bytes and 12-byte match records
 * pointing into the reference block. Matches are found through hash chains over 3-byte prefixes of
 * the reference block. Buffers are 1-based with index 0 unused, and integers go through the shared
 * _Bytes array, so one instance must not run two operations at once.
 */
using System;
using System.IO;

namespace TORTALIX.General
{
	public class DiffMaker
	{
		/// <summary>
		/// Block size for both streams; every buffer is one byte longer because data starts at
		/// index 1.
		/// </summary>
		const int BufSize = 1048576;
		/// <summary>
		/// Largest value the 3-byte hash can take: C1 &lt;&lt; 9 fills bits 9 to 16, so the XOR
		/// never exceeds 2^17 - 1.
		/// </summary>
		const int MaxHashValue = 131071;
		/// <summary>
		/// Maximum number of hash-chain candidates tried at each input position; larger values can
		/// find longer matches but cost more time.
		/// </summary>
		int _CompLevel = 25;
		/// <summary>
		/// Size of a match record from T3Write: 2 length bytes, 2 zero bytes, 4 bytes of reference
		/// offset and 4 bytes of output position.
		/// </summary>
		const int T3Size = 12;
		byte[] _Bytes = new byte[4];

		public DiffMaker()
		{
		}

		public int CompLevel
		{
			get { return _CompLevel; }
			set { _CompLevel = value; }
		}


		public void CompressFile(string InFileName, string UseFileName, string OutFileName)
		{
            using (Stream InFile = FileTools.NewFileStream(InFileName, FileMode.Open, FileAccess.Read, FileShare.Read, false, 0))
            {
                using (Stream UseFile = FileTools.NewFileStream(UseFileName, FileMode.Open, FileAccess.Read, FileShare.Read, false, 0))
                {
                    using (Stream OutFile = FileTools.NewFileStream(OutFileName, FileMode.Create, FileAccess.Write, FileShare.None, false, 0))
                    {
                        CompressStream(InFile, UseFile, OutFile, CompLevel);
                    }
                }
            }
		}


        public void CompressStream(Stream InStream, Stream UseStream, Stream OutStream)
        {
            CompressStream(InStream, UseStream, OutStream, CompLevel);
        }

        private void CompressStream(Stream InStream, Stream UseStream, Stream OutStream, int MaxLev)
        {
            int InBufSize, UseBufSize;

            byte[] InBuf = new byte[BufSize + 1];
            byte[] UseBuf = new byte[BufSize + 1];
            byte[] OutBuf = new byte[BufSize + 1];
            byte[] OutSpBuf = new byte[BufSize + 1];

            InBufSize = 1;
            while (InBufSize != 0)
            {
                // Block n of the input is only ever compared with block n of the reference.
                InBufSize = InStream.Read(InBuf, 1, BufSize);
                UseBufSize = UseStream.Read(UseBuf, 1, BufSize);
                // The reference block size is written for every block, raw ones too, so that
                // extraction reads the same amount from the reference and stays aligned with it.
                IntToBytes(UseBufSize);
                OutStream.Write(_Bytes, 0, 4);
                // Too little data to hash, or a reference block smaller than a quarter of the
                // input block, gives a raw block: 1,000,000 input bytes against 200,000 reference
                // bytes gives 250,000 > 200,000. The last pass reads 0 bytes and so writes a raw
                // block of size 0, which ends this loop and the one in ExtractStream.
                if ((InBufSize < 4) || (UseBufSize < 4) || (InBufSize / 4 > UseBufSize))
                {
                    _Bytes[0] = 0;
                    OutStream.Write(_Bytes, 0, 1); //Save Label
                    //Save an uncompressed block
                    IntToBytes(InBufSize);
                    OutStream.Write(_Bytes, 0, 4);
                    if (InBufSize > 0)
                    {
                        UIntToBytes(Crc32.GetBytesCRC32(InBuf, 1, InBufSize));
                        OutStream.Write(_Bytes, 0, 4);
                        OutStream.Write(InBuf, 1, InBufSize);
                    }
                }
                else
                {
                    //Save a compressed block
                    _Bytes[0] = 1;
                    OutStream.Write(_Bytes, 0, 1); //Save Label
                    // The input CRC lets extraction check the rebuilt bytes, and the reference CRC
                    // lets it reject a wrong reference file.
                    UIntToBytes(Crc32.GetBytesCRC32(InBuf, 1, InBufSize));
                    OutStream.Write(_Bytes, 0, 4);
                    UIntToBytes(Crc32.GetBytesCRC32(UseBuf, 1, UseBufSize));
                    OutStream.Write(_Bytes, 0, 4);
                    CompressBuf(OutStream, InBuf, UseBuf, InBufSize, UseBufSize, MaxLev, OutBuf, OutSpBuf);
                }
            }
        }


        private void CompressBuf(Stream OutStream, byte [] InBuf, byte[] UseBuf, int BufSize, int UseSize, int MaxLev, 
            byte [] OutBuf, byte [] OutSpBuf)
        {
            int OutBufSize = 0;
            int OutSpBufSize = 0;

            // The minimum match length is 20, so shorter repeats stay literal.
            DiffCompress(InBuf, UseBuf, BufSize, UseSize,
                MaxLev, 65535, 20, OutBuf, OutSpBuf, ref OutBufSize, ref OutSpBufSize, 1024);

            // Both sizes come before the data so that ExtractBuf can read each buffer in one
            // piece.
            IntToBytes(OutBufSize);
            OutStream.Write(_Bytes, 0, 4);
            IntToBytes(OutSpBufSize);
            OutStream.Write(_Bytes, 0, 4);
            OutStream.Write(OutBuf, 1, OutBufSize);
            OutStream.Write(OutSpBuf, 1, OutSpBufSize);
        }


        private void DiffCompress(byte [] InBuf, byte[] UseBuf, int InBufSize, int UseBufSize, int MaxLevel, int MaxLength, int MinLength, 
            byte [] OutBuf, byte [] OutSpBuf, ref int OutBufSize, ref int OutSpBufSize, int EnoughLen)
        {
            int	[] HashEntries;
            int	[] UseNext;
            int BufPos, Hash, Index;
            byte C0, C1, C2, C3;
            int Temp_lWNext;
            int Len, InSamePos = 0, CurLength, LenSame;
            int OutPos = 1;
            int OutSpPos = 1;

            // HashEntries[h] holds the newest indexed reference position with hash h, and UseNext
            // links each position to the previous one with the same hash; 0 ends a chain, which
            // works because positions start at 1.
            HashEntries = new int [MaxHashValue + 1];
            UseNext = new int [BufSize + 1];

            if ((InBufSize < 4) || (UseBufSize < 4))
                throw new Exception("Buffer size should be at least 4 bytes");

            C1 = UseBuf[1];
            C2 = UseBuf[2];
            C3 = UseBuf[3];
            Index = int.MaxValue;
            for (BufPos = 1; BufPos <= UseBufSize - 4; BufPos++)
            {
                Hash = (int)(((uint)C1 << 9) ^ ((uint)C2 << 5) ^ C3);
                // Where consecutive positions share a hash, as in a run of one repeated byte, only
                // the first is chained, which keeps the chains short.
                if (Hash != Index)
                {
                    UseNext[BufPos] = HashEntries[Hash];
                    HashEntries[Hash] = BufPos;
                    Index = Hash;
                }
                C1 = C2;
                C2 = C3;
                C3 = UseBuf[BufPos + 3];
            }

            BufPos = 1;
            while (BufPos <= InBufSize)
            {
                C0 = InBuf[BufPos];
                // The last 3 input bytes cannot form a hash, so they are copied as literals.
                if (BufPos > InBufSize - 3)
                {
                    OutBuf[OutPos] = C0;
                    OutPos++;
                    BufPos++;
                }
                else
                {
                    Hash = (int)(((uint)C0 << 9) ^ ((uint)InBuf[BufPos + 1] << 5) ^ InBuf[BufPos + 2]);
                    // Starting at MinLength - 1 means that only a match of at least MinLength is
                    // ever taken.
                    CurLength = MinLength - 1;

                    Temp_lWNext = HashEntries[Hash];
                    int ThisMaxLevel = MaxLevel;
                    // Walks at most MaxLevel candidates, newest first, and keeps the longest
                    // match; on a tie the newer position found first stays.
                    while ((Temp_lWNext != 0) && (ThisMaxLevel > 0))
                    {
                        ThisMaxLevel--;
                        // Limits the comparison to the shorter of the two remaining ranges, so
                        // neither buffer is read past its filled part.
                        LenSame = Math.Min(InBufSize - BufPos, UseBufSize - Temp_lWNext);
                        // Only the low 16 bits are kept, since a match record stores just two
                        // bytes of length.
                        Len = CompareBytes(InBuf, UseBuf, BufPos, Temp_lWNext, LenSame) & 65535;
                        if (Len > CurLength)
                        {
                            CurLength = Len;
                            InSamePos = Temp_lWNext;
                        }
                        Temp_lWNext = UseNext[Temp_lWNext];
                    }
                    if (CurLength < MinLength)
                    {
                        OutBuf[OutPos] = C0;
                        OutPos++;
                        BufPos++;
                    }
                    else
                    {
                        // The record holds the length, the reference position and BufPos, the
                        // 1-based output position where the match starts; literals carry no
                        // marker, and the gaps between records imply them.
                        T3Write(CurLength, InSamePos, BufPos, OutSpBuf, OutSpPos);
                        OutSpPos += 12;
                        BufPos += CurLength;
                    }
                }
            }
            // A closing record of length 0 at InBufSize + 1 makes ExtractBuf copy the trailing
            // literals. Example: 100 input bytes with one 30-byte match at 11 from reference
            // position 501 give the records (30, 501, 11) and (0, 0, 101) plus 70 literals.
            T3Write(0,0,InBufSize + 1,OutSpBuf, OutSpPos);
            OutSpPos += 12;

            /* the -1 is because OutPos and OutSpPos are advanced by one too many bytes and never used */
            OutBufSize = OutPos - 1;
            OutSpBufSize = OutSpPos - 1;
        }


        private void T3Write(int Len, int UseOfs, int BufOfs, byte[] Dest, int DestPos)
        {
            // Only the low two bytes of the length are stored, and T3Read rebuilds it from those
            // two.
            IntToBytes(Len);
            Dest[DestPos] = _Bytes[0];
            Dest[DestPos + 1] = _Bytes[1];
            Dest[DestPos + 2] = 0;
            Dest[DestPos + 3] = 0;

            IntToBytes(UseOfs);
            Dest[DestPos + 4] = _Bytes[0];
            Dest[DestPos + 5] = _Bytes[1];
            Dest[DestPos + 6] = _Bytes[2];
            Dest[DestPos + 7] = _Bytes[3];

            IntToBytes(BufOfs);
            Dest[DestPos + 8] = _Bytes[0];
            Dest[DestPos + 9] = _Bytes[1];
            Dest[DestPos + 10] = _Bytes[2];
            Dest[DestPos + 11] = _Bytes[3];
        }


        private void T3Read(out int Len, out int UseOfs, out int BufOfs, byte [] Source, int SourcePos)
        {
            Len = Source[SourcePos] + (Source[SourcePos + 1] << 8);
            UseOfs = BytesToInt(Source, SourcePos + 4);
            BufOfs = BytesToInt(Source, SourcePos + 8);
        }


        private void IntToBytes(int Value)
        {
            _Bytes[0] = (byte)(Value & 255);
            _Bytes[1] = (byte)((Value & 65280) >> 8);
            _Bytes[2] = (byte)((Value & 16711680) >> 16);
            // The mask is widened to long so that bit 31 can be selected; the top byte comes out
            // as 0 to 255 even for negative values.
            _Bytes[3] = (byte)((Value & ((long)0xff) << 24) >> 24);
        }

        
        private void UIntToBytes(uint Value)
        {
            // A CRC is stored as the same 32 bits, and the cast only changes how they are read.
            IntToBytes((int)Value);
        }


        private int BytesToInt(byte [] Source, int SourcePos)
        {
            // Little-endian, the inverse of IntToBytes; a top byte of 128 or more gives a negative
            // int, which ExtractStream casts back to uint for CRC checks.
            return Source[SourcePos] + (Source[SourcePos + 1] << 8) + (Source[SourcePos + 2] << 16) + (Source[SourcePos + 3] << 24);
        }


        private int BytesToInt()
        {
            return BytesToInt(_Bytes, 0);
        }


        private uint BytesToUInt()
        {
            return (uint)BytesToInt();
        }


        private int CompareBytes(byte[] Bytes1, byte[] Bytes2, int Start1, int Start2, int Len)
        {
            int Result = StreamTools.CompareBytes(Bytes1, Bytes2, Start1, Start2, Len);
            if (Result == -1)
                Result = Len - 1;
            return Result;
        }


        public void ExtractFile(string InFileName, string UseFileName, string OutFileName)
        {
            using (Stream InFile = FileTools.NewFileStream(InFileName, FileMode.Open, FileAccess.Read, FileShare.Read, false, 0))
            {
                using (Stream UseFile = FileTools.NewFileStream(UseFileName, FileMode.Open, FileAccess.Read, FileShare.Read, false, 0))
                {
                    using (Stream OutFile = FileTools.NewFileStream(OutFileName, FileMode.Create, FileAccess.Write, FileShare.None, false, 0))
                    {
                        this.ExtractStream(InFile, UseFile, OutFile);
                    }
                }
            }
        }


        public void ExtractStream(Stream InStream, Stream UseStream, Stream OutStream)
        {
            int InBufSize;
            int UseBufSize;
            int AllCRC, BlockCRC;
            int CurOutPos;

            byte[] InBuf = new byte[BufSize + 1];
            byte[] UseBuf = new byte[BufSize + 1];
            byte[] OutBuf = new byte[BufSize + 1];
            byte[] OutSpBuf = new byte[BufSize + 1];

            InBufSize = 1;
            while (InBufSize != 0)
            {
                // Each block starts with the reference size, and that many reference bytes are
                // read before the label, mirroring CompressStream.
                UseBufSize = ReadInt(InStream);
                ReadStream(UseStream, UseBuf, UseBufSize);

                // type of a block (0=uncompressed, 1=compressed)
                switch (ReadByte(InStream))
                {
                    case 0:
                        // raw data
                        InBufSize = ReadInt(InStream);
                        // A raw block of size 0 is the end marker, and it leaves InBufSize at 0 to
                        // stop the loop; compressed blocks leave InBufSize unchanged, so the loop
                        // goes on.
                        if (InBufSize > 0)
                        {
                            AllCRC = ReadInt(InStream);
                            ReadStream(InStream, InBuf, InBufSize);
                            CheckCRC(InBuf, InBufSize, (uint)AllCRC);
                            OutStream.Write(InBuf, 1, InBufSize);
                        }
                        break;
                    case 1:
                        // compressed block
                        BlockCRC = ReadInt(InStream);
                        AllCRC = ReadInt(InStream);
                        // The reference block is checked before use, so a different reference file
                        // fails with a CRC error and does not produce wrong output.
                        CheckCRC(UseBuf, UseBufSize, (uint)AllCRC);
                        ExtractBuf(InStream, InBuf, OutSpBuf, UseBuf, OutBuf, out CurOutPos);
                        // CurOutPos ends one past the last byte written, so CurOutPos - 1 is the
                        // rebuilt length.
                        CheckCRC(OutBuf, CurOutPos - 1, (uint)BlockCRC);
                        OutStream.Write(OutBuf, 1, CurOutPos - 1);
                        break;
                    default:
                        throw new Exception("Unknown block flag");
                }
            }
        }


        private byte ReadByte(Stream S)
        {
            if (S.Read(_Bytes, 0, 1) != 1)
                throw new Exception("Unexpected end of stream");
            else
                return _Bytes[0];
        }


        private int ReadInt(Stream S)
        {
            if (StreamTools.ReadFull(S, _Bytes, 4) != 4)
                throw new Exception("Unexpected end of stream");
            else
                return BytesToInt();
        }


        private void ReadStream(Stream S, byte[] Buffer, int ExpectedBytesRead)
        {
            //Read an sstream and throw an exception if not the expected number of bytes
            if ((ExpectedBytesRead < 0) || (ExpectedBytesRead > Buffer.Length - 1))
                throw new Exception("Invalid block size");
            if (StreamTools.ReadFull(S, Buffer, ExpectedBytesRead, 1) != ExpectedBytesRead)
                throw new Exception("Unexpected end of stream");
        }


        private void CheckCRC(byte[] Buffer, int BufferSize, uint CRCValue)
        {
            if (CRCValue != Crc32.GetBytesCRC32(Buffer, 1, BufferSize))
                throw new Exception("CRC error");
        }


        private void ExtractBuf(Stream InStream, byte[] Buf, byte[] OutSpBuf, byte[] Temp, byte[] OutBuf, out int CurOutPos)
        {
            int UseOfs;
            int Len;
            int BufOfs;
            int BufpLen; // Length in input buffer

            // extract a buffer from the |nput stream
            int BufSize = ReadInt(InStream);
            int OutSpBufSize = ReadInt(InStream);
            ReadStream(InStream, Buf, BufSize);
            ReadStream(InStream, OutSpBuf, OutSpBufSize);

            // Any bytes beyond a whole number of 12-byte records are ignored.
            int OutSpBufCount = OutSpBufSize / T3Size;

            int BufPos = 1;
            CurOutPos = 1;
            int OutSpPos = 1;
            for (int i = 0; i <= OutSpBufCount - 1; i++)
            {
                T3Read(out Len, out UseOfs, out BufOfs, OutSpBuf, OutSpPos);
                OutSpPos += 12;
                // BufOfs says where the record's match starts in the output, and the literals up
                // to that point come next from Buf. Trace: with CurOutPos 1 and the record (30,
                // 501, 11), 10 literals are copied, then 30 reference bytes, leaving CurOutPos at
                // 41.
                BufpLen = BufOfs - CurOutPos; // Copy data from input buffer
                // Rejects records that go backwards, that need more literals than remain, or that
                // would overrun OutBuf.
                if ((BufpLen < 0) || (BufpLen > BufSize + 1 - BufPos) || (BufpLen > OutBuf.Length - CurOutPos))
                    throw new Exception("Invalid diff data");
                if (BufpLen != 0)
                {
                    System.Buffer.BlockCopy(Buf, BufPos, OutBuf, CurOutPos, BufpLen);
                    BufPos += BufpLen;
                    CurOutPos = CurOutPos + BufpLen;
                }

                //Copy data from the previous buffer
                if ((UseOfs < 0) || (Len < 0) || (Len > Temp.Length - UseOfs) || (Len > OutBuf.Length - CurOutPos))
                    throw new Exception("Invalid diff data");
                System.Buffer.BlockCopy(Temp, UseOfs, OutBuf, CurOutPos, Len);
                CurOutPos = CurOutPos + Len;
            }
        }
    }
}
