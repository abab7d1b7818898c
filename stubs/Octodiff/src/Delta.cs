// Stand-in for Octodiff's deltas (Octodiff.Core DeltaBuilder, BinaryDeltaWriter,
// AggregateCopyOperationsDecorator, BinaryDeltaReader, DeltaApplier). A delta turns a basis file
// into a new file with two commands: copy a range of the basis, or insert literal data. It starts
// with the SHA1 hash of the basis file it was made against, and applying it checks that hash.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Octodiff.Diagnostics;

namespace Octodiff.Core
{
    public interface IDeltaWriter
    {
        void WriteMetadata(byte[] BasisFileHash);
        void WriteCopyCommand(long Offset, long Length);
        void WriteDataCommand(Stream Source, long Offset, long Length);
        void Finish();
    }

    internal static class DeltaFormat
    {
        public static readonly byte[] Header = new byte[] { (byte)'T', (byte)'D', (byte)'L', (byte)'T', 1 };
        public const byte CopyCommand = 0x60;
        public const byte DataCommand = 0x80;

        public static void CopyRange(Stream Source, Stream Dest, long Length)
        {
            byte[] Buffer = new byte[(int)Math.Min(Math.Max(Length, 1), 81920)];
            while (Length > 0)
            {
                int Read = Source.Read(Buffer, 0, (int)Math.Min(Buffer.Length, Length));
                if (Read <= 0)
                    throw new InvalidDataException("Unexpected end of data");
                Dest.Write(Buffer, 0, Read);
                Length -= Read;
            }
        }
    }

    public class BinaryDeltaWriter : IDeltaWriter
    {
        private Stream _DeltaStream;
        private BinaryWriter _Writer;

        public BinaryDeltaWriter(Stream DeltaStream)
        {
            _DeltaStream = DeltaStream;
            _Writer = new BinaryWriter(DeltaStream);
        }

        public void WriteMetadata(byte[] BasisFileHash)
        {
            _Writer.Write(DeltaFormat.Header);
            _Writer.Write(BasisFileHash.Length);
            _Writer.Write(BasisFileHash);
        }

        public void WriteCopyCommand(long Offset, long Length)
        {
            _Writer.Write(DeltaFormat.CopyCommand);
            _Writer.Write(Offset);
            _Writer.Write(Length);
        }

        public void WriteDataCommand(Stream Source, long Offset, long Length)
        {
            _Writer.Write(DeltaFormat.DataCommand);
            _Writer.Write(Length);
            _Writer.Flush();
            Source.Seek(Offset, SeekOrigin.Begin);
            DeltaFormat.CopyRange(Source, _DeltaStream, Length);
        }

        public void Finish()
        {
            _Writer.Flush();
        }
    }

    /// <summary>
    /// Joins copy commands for adjacent basis ranges into one before they reach the writer.
    /// </summary>
    public class AggregateCopyOperationsDecorator : IDeltaWriter
    {
        private IDeltaWriter _Decorated;
        private long _CopyOffset;
        private long _CopyLength;

        public AggregateCopyOperationsDecorator(IDeltaWriter Decorated)
        {
            _Decorated = Decorated;
        }

        public void WriteMetadata(byte[] BasisFileHash)
        {
            _Decorated.WriteMetadata(BasisFileHash);
        }

        public void WriteCopyCommand(long Offset, long Length)
        {
            if (_CopyLength > 0 && _CopyOffset + _CopyLength == Offset)
            {
                _CopyLength += Length;
                return;
            }
            FlushCopy();
            _CopyOffset = Offset;
            _CopyLength = Length;
        }

        public void WriteDataCommand(Stream Source, long Offset, long Length)
        {
            FlushCopy();
            _Decorated.WriteDataCommand(Source, Offset, Length);
        }

        public void Finish()
        {
            FlushCopy();
            _Decorated.Finish();
        }

        private void FlushCopy()
        {
            if (_CopyLength > 0)
                _Decorated.WriteCopyCommand(_CopyOffset, _CopyLength);
            _CopyLength = 0;
        }
    }

    public class DeltaBuilder
    {
        /// <summary>
        /// Slides a window of the signature's chunk size over the new file from its current
        /// position. Where the window's rolling checksum and SHA1 match a basis chunk, a copy of
        /// that chunk is written and the window jumps past it; otherwise the window moves on one
        /// byte and the skipped bytes go out as literal data.
        /// </summary>
        public void BuildDelta(Stream NewFileStream, SignatureReader SignatureReader, IDeltaWriter Writer)
        {
            Signature Sig = SignatureReader.ReadSignature();
            Writer.WriteMetadata(Sig.BasisFileHash);

            Dictionary<uint, List<ChunkSignature>> Index = new Dictionary<uint, List<ChunkSignature>>();
            foreach (ChunkSignature Chunk in Sig.Chunks)
            {
                List<ChunkSignature> List;
                if (!Index.TryGetValue(Chunk.RollingChecksum, out List))
                    Index.Add(Chunk.RollingChecksum, List = new List<ChunkSignature>());
                List.Add(Chunk);
            }

            int ChunkSize = Math.Max(Sig.ChunkSize, 1);
            long Start = NewFileStream.Position;
            long Length = NewFileStream.Length - Start;
            byte[] Buffer = new byte[Math.Max(ChunkSize * 4, 1024 * 1024)];
            long BufferStart = 0;
            int BufferLength = 0;
            long Pos = 0;
            long LiteralStart = 0;
            uint Sum = 0;
            bool SumValid = false;

            using (SHA1 Hasher = SHA1.Create())
            {
                while (Pos < Length)
                {
                    int Window = (int)Math.Min(ChunkSize, Length - Pos);
                    // Reading again only when the window (and the byte after it) runs past the
                    // buffer; the stream is sought every time because data commands move it.
                    if (Pos + Math.Min(Window + 1, Length - Pos) > BufferStart + BufferLength)
                    {
                        BufferStart = Pos;
                        NewFileStream.Seek(Start + Pos, SeekOrigin.Begin);
                        BufferLength = SignatureBuilder.ReadFull(NewFileStream, Buffer, (int)Math.Min(Buffer.Length, Length - Pos));
                    }
                    int i = (int)(Pos - BufferStart);
                    if (!SumValid || Window < ChunkSize)
                    {
                        Sum = RollingChecksum.Calculate(Buffer, i, Window);
                        SumValid = true;
                    }

                    ChunkSignature Match = null;
                    List<ChunkSignature> Candidates;
                    if (Index.TryGetValue(Sum, out Candidates))
                    {
                        byte[] Hash = null;
                        foreach (ChunkSignature Candidate in Candidates)
                        {
                            if (Candidate.Length != Window)
                                continue;
                            if (Hash == null)
                                Hash = Hasher.ComputeHash(Buffer, i, Window);
                            if (SameBytes(Hash, Candidate.Hash))
                            {
                                Match = Candidate;
                                break;
                            }
                        }
                    }

                    if (Match != null)
                    {
                        if (Pos > LiteralStart)
                            Writer.WriteDataCommand(NewFileStream, Start + LiteralStart, Pos - LiteralStart);
                        Writer.WriteCopyCommand(Match.StartOffset, Match.Length);
                        Pos += Window;
                        LiteralStart = Pos;
                        SumValid = false;
                    }
                    else
                    {
                        if (Window == ChunkSize && Pos + ChunkSize < Length)
                            Sum = RollingChecksum.Rotate(Sum, Buffer[i], Buffer[i + ChunkSize], ChunkSize);
                        else
                            SumValid = false;
                        Pos++;
                    }
                }
            }
            if (Length > LiteralStart)
                Writer.WriteDataCommand(NewFileStream, Start + LiteralStart, Length - LiteralStart);
            Writer.Finish();
        }

        private static bool SameBytes(byte[] A, byte[] B)
        {
            if (A.Length != B.Length)
                return false;
            for (int i = 0; i < A.Length; i++)
                if (A[i] != B[i])
                    return false;
            return true;
        }
    }

    public class BinaryDeltaReader
    {
        private Stream _DeltaStream;
        private IProgressReporter _Reporter;
        private BinaryReader _Reader;
        private byte[] _ExpectedBasisHash;

        public BinaryDeltaReader(Stream DeltaStream, IProgressReporter Reporter)
        {
            _DeltaStream = DeltaStream;
            _Reporter = Reporter ?? new NullProgressReporter();
            _Reader = new BinaryReader(DeltaStream);
        }

        /// <summary>
        /// The hash of the basis file the delta was made against, read from the delta's header.
        /// </summary>
        public byte[] ExpectedBasisHash
        {
            get
            {
                if (_ExpectedBasisHash == null)
                    ReadMetadata();
                return _ExpectedBasisHash;
            }
        }

        private void ReadMetadata()
        {
            byte[] Header = _Reader.ReadBytes(DeltaFormat.Header.Length);
            for (int i = 0; i < DeltaFormat.Header.Length; i++)
                if (i >= Header.Length || Header[i] != DeltaFormat.Header[i])
                    throw new InvalidDataException("The delta is not in the expected format");
            int HashLength = _Reader.ReadInt32();
            if (HashLength < 0 || HashLength > 64)
                throw new InvalidDataException("The delta is corrupt");
            _ExpectedBasisHash = _Reader.ReadBytes(HashLength);
        }

        /// <summary>
        /// Runs the commands in order: Copy gets a basis range, Data gets the delta stream
        /// positioned at Length bytes of literal data, which it must read.
        /// </summary>
        public void Apply(Action<Stream, long> Data, Action<long, long> Copy)
        {
            if (_ExpectedBasisHash == null)
                ReadMetadata();
            int Command;
            while ((Command = _DeltaStream.ReadByte()) >= 0)
            {
                switch (Command)
                {
                    case DeltaFormat.CopyCommand:
                        {
                            long Offset = _Reader.ReadInt64();
                            long Length = _Reader.ReadInt64();
                            Copy(Offset, Length);
                            break;
                        }
                    case DeltaFormat.DataCommand:
                        {
                            long Length = _Reader.ReadInt64();
                            Data(_DeltaStream, Length);
                            break;
                        }
                    default:
                        throw new InvalidDataException("The delta is corrupt");
                }
                if (_DeltaStream.CanSeek)
                    _Reporter.ReportProgress("Applying delta", _DeltaStream.Position, _DeltaStream.Length);
            }
        }
    }

    public class DeltaApplier
    {
        /// <summary>
        /// Writes the new file to Output from the basis and the delta. The whole basis is hashed
        /// first and must be the file the delta was made against.
        /// </summary>
        public void Apply(Stream BasisStream, BinaryDeltaReader Delta, Stream Output)
        {
            BasisStream.Seek(0, SeekOrigin.Begin);
            byte[] BasisHash;
            using (SHA1 Hasher = SHA1.Create())
                BasisHash = Hasher.ComputeHash(BasisStream);
            byte[] Expected = Delta.ExpectedBasisHash;
            if (Convert.ToBase64String(BasisHash) != Convert.ToBase64String(Expected))
                throw new InvalidDataException("The basis file does not match the file the delta was made against");

            Delta.Apply(
                (Source, Length) => DeltaFormat.CopyRange(Source, Output, Length),
                (Offset, Length) =>
                {
                    if (Offset < 0 || Offset + Length > BasisStream.Length)
                        throw new InvalidDataException("The delta copies beyond the basis file");
                    BasisStream.Seek(Offset, SeekOrigin.Begin);
                    DeltaFormat.CopyRange(BasisStream, Output, Length);
                });
            Output.Flush();
        }
    }
}
