// Stand-in for Octodiff's signatures (Octodiff.Core SignatureBuilder, SignatureWriter,
// SignatureReader). A signature describes a basis file as a list of fixed-size chunks, each with
// a rolling checksum and a SHA1 hash, plus the SHA1 hash of the whole basis file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Octodiff.Diagnostics;

namespace Octodiff.Core
{
    /// <summary>
    /// One chunk of the basis file as described by a signature.
    /// </summary>
    public class ChunkSignature
    {
        public long StartOffset;
        public int Length;
        public uint RollingChecksum;
        public byte[] Hash;
    }

    /// <summary>
    /// A signature as read back by SignatureReader.
    /// </summary>
    public class Signature
    {
        public int ChunkSize;
        public byte[] BasisFileHash;
        public List<ChunkSignature> Chunks = new List<ChunkSignature>();
    }

    /// <summary>
    /// Adler-style checksum that can be rolled one byte at a time over a window.
    /// </summary>
    public static class RollingChecksum
    {
        public static uint Calculate(byte[] Block, int Offset, int Count)
        {
            uint A = 0;
            uint B = 0;
            for (int i = 0; i < Count; i++)
            {
                A += Block[Offset + i];
                B += (uint)(Count - i) * Block[Offset + i];
            }
            return ((B & 0xffff) << 16) | (A & 0xffff);
        }

        /// <summary>
        /// Moves a window of Count bytes on by one: Remove leaves it and Add joins it.
        /// </summary>
        public static uint Rotate(uint Checksum, byte Remove, byte Add, int Count)
        {
            uint A = Checksum & 0xffff;
            uint B = Checksum >> 16;
            A = (A - Remove + Add) & 0xffff;
            B = (B - (uint)Count * Remove + A) & 0xffff;
            return (B << 16) | A;
        }
    }

    internal static class SignatureFormat
    {
        public static readonly byte[] Header = new byte[] { (byte)'T', (byte)'S', (byte)'I', (byte)'G', 1 };
        public const int HashLength = 20;
    }

    public class SignatureWriter
    {
        private BinaryWriter _Writer;

        public SignatureWriter(Stream SignatureStream)
        {
            _Writer = new BinaryWriter(SignatureStream);
        }

        public void WriteMetadata(int ChunkSize, byte[] BasisFileHash)
        {
            _Writer.Write(SignatureFormat.Header);
            _Writer.Write(ChunkSize);
            _Writer.Write(BasisFileHash);
        }

        public void WriteChunk(ChunkSignature Chunk)
        {
            _Writer.Write(Chunk.Length);
            _Writer.Write(Chunk.RollingChecksum);
            _Writer.Write(Chunk.Hash);
        }

        public void Finish()
        {
            // A zero length marks the end of the chunk list.
            _Writer.Write(0);
            _Writer.Flush();
        }
    }

    public class SignatureBuilder
    {
        public const int DefaultChunkSize = 2048;

        private int _ChunkSize = DefaultChunkSize;

        public int ChunkSize
        {
            get { return _ChunkSize; }
            set { _ChunkSize = value; }
        }

        /// <summary>
        /// Reads the basis stream from its current position to its end. The whole-file hash is
        /// written ahead of the chunks, so the chunks are collected first.
        /// </summary>
        public void Build(Stream BasisStream, SignatureWriter Writer)
        {
            List<ChunkSignature> Chunks = new List<ChunkSignature>();
            byte[] Block = new byte[ChunkSize];
            long Offset = 0;
            using (SHA1 FileHash = SHA1.Create())
            using (SHA1 ChunkHash = SHA1.Create())
            {
                int Read;
                while ((Read = ReadFull(BasisStream, Block, ChunkSize)) > 0)
                {
                    FileHash.TransformBlock(Block, 0, Read, null, 0);
                    Chunks.Add(new ChunkSignature()
                    {
                        StartOffset = Offset,
                        Length = Read,
                        RollingChecksum = RollingChecksum.Calculate(Block, 0, Read),
                        Hash = ChunkHash.ComputeHash(Block, 0, Read)
                    });
                    Offset += Read;
                }
                FileHash.TransformFinalBlock(Block, 0, 0);
                Writer.WriteMetadata(ChunkSize, FileHash.Hash);
            }
            foreach (ChunkSignature Chunk in Chunks)
                Writer.WriteChunk(Chunk);
            Writer.Finish();
        }

        internal static int ReadFull(Stream S, byte[] Buffer, int Count)
        {
            int Total = 0;
            while (Total < Count)
            {
                int Read = S.Read(Buffer, Total, Count - Total);
                if (Read <= 0)
                    break;
                Total += Read;
            }
            return Total;
        }
    }

    public class SignatureReader
    {
        private Stream _SignatureStream;
        private IProgressReporter _Reporter;

        public SignatureReader(Stream SignatureStream, IProgressReporter Reporter)
        {
            _SignatureStream = SignatureStream;
            _Reporter = Reporter ?? new NullProgressReporter();
        }

        public Signature ReadSignature()
        {
            BinaryReader Reader = new BinaryReader(_SignatureStream);
            byte[] Header = Reader.ReadBytes(SignatureFormat.Header.Length);
            for (int i = 0; i < SignatureFormat.Header.Length; i++)
                if (i >= Header.Length || Header[i] != SignatureFormat.Header[i])
                    throw new InvalidDataException("The signature is not in the expected format");
            Signature Result = new Signature();
            Result.ChunkSize = Reader.ReadInt32();
            Result.BasisFileHash = Reader.ReadBytes(SignatureFormat.HashLength);
            long Offset = 0;
            for (int Length = Reader.ReadInt32(); Length != 0; Length = Reader.ReadInt32())
            {
                if (Length < 0 || Length > Result.ChunkSize)
                    throw new InvalidDataException("The signature is corrupt");
                ChunkSignature Chunk = new ChunkSignature();
                Chunk.StartOffset = Offset;
                Chunk.Length = Length;
                Chunk.RollingChecksum = Reader.ReadUInt32();
                Chunk.Hash = Reader.ReadBytes(SignatureFormat.HashLength);
                Result.Chunks.Add(Chunk);
                Offset += Length;
                if (_SignatureStream.CanSeek)
                    _Reporter.ReportProgress("Reading signature", _SignatureStream.Position, _SignatureStream.Length);
            }
            return Result;
        }
    }
}
