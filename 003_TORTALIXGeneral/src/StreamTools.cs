/*
 * Stream helpers for copying in blocks to one or more outputs, comparing two streams for equality
 * or for every difference, comparing byte arrays quickly, and reading text that is split on a
 * terminator or wrapped to a maximum line length. All Copy overloads feed into the array form, and
 * Compare uses ReadFull and CompareBytes to locate the first difference. Long loops call
 * AppStatus.LongOperationEx and an optional StreamProgressCallback; a false return from the
 * callback stops the work, with Copy throwing CancelOperationException and the comparers throwing
 * a general exception. StreamToString and Search read the rest of a stream through Copy and hand
 * the text to StrTools.
 */
using System;
using System.Collections.Generic;
using System.IO;

#nullable enable

namespace TORTALIX.General
{
    public static class StreamTools
    {
        /// <summary>
        /// Receives the running count of bytes processed; returning false asks the operation to
        /// stop.
        /// </summary>
        public delegate bool StreamProgressCallback(long BytesProcessed);
        /// <summary>
        /// Blocks of 262144 bytes, used by both Copy and Compare.
        /// </summary>
        private const int DefaultCopyBlockSize = 65536 * 4;
        private const int CompareBlockBase = 32768;

        /// <summary>
        /// A NoOfBytes of 0 copies until the input ends; a positive value copies exactly that many
        /// bytes and throws if the input ends first. Each block read is written to every output in
        /// array order.
        /// </summary>
        public static long Copy(Stream InStream, Stream[] OutStreams, long NoOfBytes, StreamProgressCallback? ProgressCallback, int CopyBlockSize = DefaultCopyBlockSize)
        {
            if (NoOfBytes < 0)
            {
                throw new Exception("Invalid no of bytes to copy: " + NoOfBytes);
            }
            var Buffer = new byte[CopyBlockSize + 1];
            var Copied = 0L;
            var BytesLeft = NoOfBytes;
            while (true)
            {
                var BlockSize = CopyBlockSize;
                // Shortens the last read so that a counted copy never consumes past NoOfBytes; for
                // example, 300000 bytes with 262144-byte blocks reads 262144 and then at most
                // 37856.
                if ((NoOfBytes > 0) && BytesLeft < BlockSize)
                {
                    BlockSize = (int)BytesLeft;
                }
                int BytesRead = InStream.Read(Buffer, 0, BlockSize);
                // A zero-byte read marks the end of the input.
                if (BytesRead == 0)
                {
                    break;
                }

                    foreach (var OutStream in OutStreams)
                    {
                        OutStream.Write(Buffer, 0, BytesRead);
                    }
                Copied += BytesRead;
                BytesLeft -= BytesRead;
                // Leaves the loop before the progress step once a counted copy is complete, so the
                // callback is not called for the final block.
                if ((NoOfBytes > 0) && BytesLeft == 0)
                    break;
                    
                // Called once for each block, whether or not a callback was given.
                AppStatus.LongOperationEx();
                if ((ProgressCallback != null) && !ProgressCallback(Copied))
                {
                    throw new CancelOperationException();
                }
            }
            // Only counted copies check for an input that ended too soon.
            if ((NoOfBytes > 0) && (Copied != NoOfBytes))
                throw new Exception("Unexpected end of stream");
            return Copied;
        }

        public static long Copy(Stream InStream, Stream[] OutStreams, long NoOfBytes)
        {
            return Copy(InStream, OutStreams, NoOfBytes, null, DefaultCopyBlockSize);
        }

        public static long Copy(Stream InStream, Stream OutStream, long NoOfBytes, StreamProgressCallback? ProgressCallback, int CopyBlockSize = DefaultCopyBlockSize)
        {
            return Copy(InStream, new Stream[] { OutStream}, NoOfBytes, ProgressCallback, CopyBlockSize);
        }

        public static long Copy(Stream InStream, Stream OutStream, long NoOfBytes)
        {
            return Copy(InStream, new Stream[] { OutStream }, NoOfBytes, null, DefaultCopyBlockSize);
        }

        /// <summary>
        /// Copies the rest of InStream, because a count of 0 means no limit.
        /// </summary>
        public static long Copy(Stream InStream, Stream OutStream)
        {
            return Copy(InStream, OutStream, 0);
        }

        /// <summary>
        /// Compares two streams. If no differences are found, returns -1. Otherwise returns
        /// the approximate offset of the first difference.
        /// </summary>
        public static long Compare(Stream Stream1, Stream Stream2, bool Quick, StreamProgressCallback? ProgressCallback = null)
        {
            int BlockSize = DefaultCopyBlockSize;
            var Block1 = new byte[BlockSize];
            var Block2 = new byte[BlockSize];
            long Pos = 0;
            while (true)
            {
                int n1 = ReadFull(Stream1, Block1, BlockSize);
                int n2 = ReadFull(Stream2, Block2, BlockSize);
                // Each block is filled until it is full or its stream ends, so differing counts
                // mean the stream lengths differ.
                if (n1 != n2)
                {
                    // Quick mode reports only the start of the block that holds the difference.
                    if (Quick) return Pos;
                    var j = CompareBytes(Block1, Block2, Math.Min(n1, n2));
                    // if j == -1, the stream lengths differ
                    if (j > -1) return Pos + j;
                    // The common part matched, so the difference lies where the shorter stream
                    // ended.
                    return Pos + Math.Min(n1, n2);
                }
                // Both streams ended at the same point with no difference found.
                if (n1 == 0)
                {
                    return -1;
                }

                // Compares the block as 8-byte words; for example, a 10-byte block gives 2 words.
                int n3 = (int)(Math.Ceiling((double)n1 / 8));
                for (int i = 0; i < n3; i++)
                {
                    if (BitConverter.ToInt64(Block1, i * 8) != BitConverter.ToInt64(Block2, i * 8))
                    {
                        if (Quick) return Pos;
                        // we found some differences so let's find out where
                        // since it's not worth converting to Int64 again, we'll simply
                        // compare the whole lump again byte by byte
                        return Pos + CompareBytes(Block1, Block2, BlockSize);
                    }
                }

                // Advances by the full block size. Only the last block can be shorter, and the
                // next reads then return zero from both streams.
                Pos += BlockSize;
                // Without a callback the loop ends only when a result is found.
                if (ProgressCallback != null)
                {
                    AppStatus.LongOperationEx();
                    if (!ProgressCallback(Pos))
                    {
                        break;
                    }
                }
            }
            // Reached only when the callback returned false.
            throw new Exception("Stream compare cancelled");
        }
        // returns a map that hold the start + end of each differing block of bytes 
        // compares entire stream
        public static Dictionary<long, long> CompareAllBytes(Stream Stream1, Stream Stream2, StreamProgressCallback? ProgressCallback = null)
        {
            // Each key is the start offset of a run of differing bytes, and its value is the run's
            // length.
            var OutList = new Dictionary<long, long>();
            long Pos = 0;
            long StartDiff = -1;
            while (true)
            {
                // Reading one byte at a time means a stream that ends first gives -1 against the
                // other stream's bytes, so its missing tail is recorded as a difference. For
                // example, abcd against aXYd gives the single entry 1 with length 2.
                var b1 = Stream1.ReadByte();
                var b2 = Stream2.ReadByte();
                if (b1 == -1 && b2 == -1)
                {
                    // if eof & last diff is still active we need to register it
                    // eg when the PDFs data differs up to their eof
                    if (StartDiff > -1)
                    {
                        OutList.Add(StartDiff, Pos - StartDiff);
                    }
                    return OutList;
                }
                if (b1 == b2)
                {
                    if (StartDiff > -1)
                    {
                        OutList.Add(StartDiff, Pos - StartDiff);
                        StartDiff = -1;
                    }
                }
                else
                {
                    if (StartDiff == -1) StartDiff = Pos;
                }
                Pos++;
                // The callback is consulted every 10240 bytes.
                if (Pos % (1024 * 10) == 0)
                {
                    if (ProgressCallback != null)
                    {
                        AppStatus.LongOperationEx();
                        if (!ProgressCallback(Pos))
                        {
                            break;
                        }
                    }
                }
            }
            throw new Exception("Stream compare cancelled");
        }

        /// <summary>
        /// Compares the first Lenth bytes in the specifed arrays at the specified offsets.
        /// If the blocks are the same, returns -1, otherwise returns the index of the first difference
        /// </summary>
        public unsafe static int CompareBytes(byte[] Bytes1, byte[] Bytes2, int Start1, int Start2, int Length)
        {
            if (Length < 1) return -1; // Both crash if Length < 1 which doesn't seem desirable
            // Both range checks keep the word reads below inside the arrays.
            if (Bytes1.Length - Start1 < Length) throw new ArgumentException("CompareBytes out of range");
            if (Bytes2.Length - Start2 < Length) throw new ArgumentException("CompareBytes out of range");

            // CompareBytes is about 15% faster than CompareBytesByByte but if the blocks
            // are very different, it can be about twice as slow. So we will use CompareBytesByByte to
            // check the first 8 bytes first and only if these match do we expect CompareBytes to
            // be beneficial
            if (Length >= 8)
            {
                int j = CompareBytesByByte(Bytes1, Bytes2, Start1, Start2, 8);
                if (j > -1)
                    return j;
            }

            // Pinning lets the loop read 8 bytes at a time as a long; the result is an index
            // relative to Start1 and Start2.
            fixed (byte* p1 = &Bytes1[Start1])
            {
                fixed (byte* p2 = &Bytes2[Start2])
                {
                    // x is Length rounded down to a multiple of 8, and words are compared from
                    // offset 8 because the first 8 bytes were already checked. For example, with
                    // Length 21, bytes 0-7 go byte by byte, 8-15 as one word, and 16-20 in the
                    // tail.
                    var x = Length - (Length % 8);
                    var i = 0;
                    if (Length >= 8)
                    {
                        i = 8;
                        while (i < x)
                        {
                            if (*(long*)(p1 + i) != *(long*)(p2 + i))
                            {
                                // we found some differences so let's find out where
                                // since it's not worth converting to Int64 again, we'll simply
                                // compare the whole lump again byte by byte
                                return CompareBytesByByte(Bytes1, Bytes2, Start1 + i, Start2 + i, 8) + i;
                            }
                            i += 8;
                        }
                        // Leaves only the tail count, so 21 becomes 5, while i already points at
                        // the start of the tail.
                        Length -= x;
                    }
                    if (Length > 0)
                    {
                        // Tail offsets are relative to i, so a hit is shifted to an index from the
                        // start.
                        var z = CompareBytesByByte(Bytes1, Bytes2, Start1 + i, Start2 + i, Length);
                        if (z > -1)
                            z += i;
                        return z;
                    }
                    return -1;
                }
            }
        }

        /// <summary>
        /// Returns the index of the first unequal byte within Length, or -1; callers are expected
        /// to have checked the ranges.
        /// </summary>
        private unsafe static int CompareBytesByByte(byte[] Bytes1, byte[] Bytes2, int Start1, int Start2, int Length)
        {
            fixed (byte* p1 = &Bytes1[Start1])
            {
                fixed (byte* p2 = &Bytes2[Start2])
                {
                    for (int i = 0; i < Length; i++)
                    {
                        if (p1[i] != p2[i]) return i;
                    }
                    return - 1;
                }
            }
        }

        /// <summary>
        /// Compares from the start of both arrays.
        /// </summary>
        private static int CompareBytes(byte[] Bytes1, byte[] Bytes2, int Length)
        {
            return CompareBytes(Bytes1, Bytes2, 0, 0, Length);
        }

        /// <summary>
        /// Returns fewer than Count bytes only when the stream ends, since a zero-byte Read is
        /// taken as the end.
        /// </summary>
        internal static int ReadFull(Stream S, byte[] Buffer, int Count, int Offset = 0)
        {
            int Total = 0;
            while (Total < Count)
            {
                int n = S.Read(Buffer, Offset + Total, Count - Total);
                if (n == 0) break;
                Total += n;
            }
            return Total;
        }


        // Read to Terminator (not included)
        public static string ReadUpTo(StreamReader Reader, string Terminator, int MaxLineLength = 0, string BreakLinesOn = " ")
        {
            // Reads one character at a time and checks the end of the buffer for the terminator,
            // so a terminator of several characters is found as soon as its last character
            // arrives; if the stream ends first, everything read is returned.
            var sb = new System.Text.StringBuilder();
            var arr = Terminator.ToCharArray();
            while (!Reader.EndOfStream)
            {
                sb.Append((char)(Reader.Read()));
                if (StrTools.StringBuilderEndsWith(sb, arr))
                {
                    sb.Length -= arr.Length;
                    break;
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// One output line of ReadLinesWithMaxLength. Continued marks a line that was cut to fit
        /// the maximum length rather than ended by a newline, and ToString puts "(continued)" in
        /// front of such lines.
        /// </summary>
        public class Line
        {
            private string? _Text;
            private bool _Continued;
            public string? Text
            {
                get { return _Text; }
                set { _Text = value; }
            }
            // if the first part did not end with a \n
            public bool Continued
            {
                get { return _Continued; }
                set { _Continued = value; }
            }

            public override string ToString()
            {
                if (Continued)
                {
                    return "(continued)" + Text;
                }
                else
                {
                    return Text;
                }
            }
        }

        /// <summary>
        /// Yields each piece separated by the terminator; a terminator at the very end gives no
        /// extra empty piece, because the stream is then at its end.
        /// </summary>
        public static IEnumerable<string> ReadLines(StreamReader Reader, string Terminator)
        {
            while (!Reader.EndOfStream)
            {
                yield return ReadUpTo(Reader, Terminator);
            }
        }

        public static IEnumerable<Line> ReadLinesWithMaxLength(StreamReader Reader, int MaxLineLength, string BreakLinesOn = " ", bool RequireLineBreakMatch = false, bool IncludeBreakInLine = true, bool ReturnNewlineRequired = false)
        {
            bool TestBreakOn = !string.IsNullOrEmpty(BreakLinesOn);
            char[]? BreakChars = null;
            if (TestBreakOn)
            {
                BreakChars = BreakLinesOn.ToCharArray();
            }
            // CPos is the index of the character just read. Each finished line is held in Last and
            // yielded only when the next line finishes, so its Continued flag can still be cleared
            // if a break turns out to fall exactly on a real line end.
            long CPos = -1;
            long BrokeLineAt = -1; // position after break has already been broken
            string? Last = null;
            bool LastContinued = false;
            var Line = new System.Text.StringBuilder();
            while (!Reader.EndOfStream)
            {
                var C = (char)(Reader.Read());
                CPos++;
                // A newline ends the line; a carriage return just before it is dropped and LineEnd
                // moved back onto it, so CRLF and LF endings give the same text.
                if (C == '\n')
                {
                    bool NewlineReceived = true;
                    long LineEnd = CPos;
                    if (Line.Length > 0 && Line[Line.Length - 1] == '\r')
                    {
                        Line.Length--;
                        LineEnd--;
                    }
                    else if (ReturnNewlineRequired)
                    {
                        // With ReturnNewlineRequired, a bare LF is not a line end and falls
                        // through to be stored as an ordinary character.
                        NewlineReceived = false;
                    }
                    // The line was already force-broken at this position, for example a line of
                    // exactly MaxLineLength characters followed by CRLF, where the CR triggered
                    // the break. The newline then adds no empty line, and the held line is no
                    // longer marked as continued.
                    if (BrokeLineAt == LineEnd)
                    {
                        // just encountered a linefeed but we broke the line earlier
                        // so just ignore it
                        LastContinued = false;
                        continue;
                    }
                    else
                    {
                        // The held line is yielded and the finished line takes its place, marked
                        // as not continued.
                        if (NewlineReceived)
                        {
                            if (Last != null)
                            {
                                yield return new Line() { Text = Last, Continued = LastContinued };
                            }
                            Last = Line.ToString();
                            LastContinued = false;
                            Line.Clear();
                            continue;
                        }
                    }
                }
                // The line is already at the maximum, so it is broken before the incoming
                // character is appended.
                if (Line.Length >= MaxLineLength)
                {
                    // With no break text, the line is cut exactly at the maximum, and BrokeLineAt
                    // records where so that the newline check above can recognise it.
                    if (!TestBreakOn)
                    {
                        // NOTE, ideally we would HOLD a blank line till we can see if we need to add a continuation character
                        // but we can live with it
                        BrokeLineAt = CPos;
                        if (Last != null)
                        {
                            yield return new Line() { Text = Last, Continued = LastContinued };
                        }
                        Last = Line.ToString();
                        LastContinued = true;
                        Line.Clear();
                    }
                    else
                    {
                        // The result is treated as the start of the break text in the line, and a
                        // negative value means the line contains none.
                        int BreakPosition = Line.LastOccuranceOf(BreakChars);
                        if (BreakPosition < 0)
                        {
                            // With no break text in the line, this either throws, when a match is
                            // required, or cuts at the maximum as in the case without break text.
                            BrokeLineAt = CPos;
                            if (RequireLineBreakMatch)
                            {
                                throw new Exception("Line is over max length and there is nothing to break it on");
                            }
                            if (Last != null)
                            {
                                yield return new Line() { Text = Last, Continued = LastContinued };
                            }
                            Last = Line.ToString();
                            LastContinued = true;
                            Line.Clear();
                        }
                        else
                        {
                            // Carries the text after the break into the next line. For example,
                            // with MaxLineLength 10, break text " ", the line "hello worl" and
                            // next character d, the held line is "hello " (or "hello" without
                            // IncludeBreakInLine) and the next line becomes "world".
                            var NewLine = new System.Text.StringBuilder();
                            for (int j = BreakPosition + BreakLinesOn.Length; j < Line.Length; j++)
                            {
                                NewLine.Append(Line[j]);
                            }

                            if (IncludeBreakInLine)
                            {
                                Line.Length = BreakPosition + BreakLinesOn.Length;
                            }
                            else
                            {
                                Line.Length = BreakPosition;
                            }
                            if (Last != null)
                            {
                                yield return new Line() { Text = Last, Continued = LastContinued };
                            }
                            Last = Line.ToString();
                            LastContinued = true;
                            Line.Clear();
                            Line.Append(NewLine);
                        }
                    }
                }
                Line.Append(C);
            }
            // At the end, the held line keeps its flag, and any remainder without a line end is
            // yielded as a plain line.
            if (Last != null)
            {
                yield return new Line() { Text = Last, Continued = LastContinued };
            }
            if (Line.Length > 0)
            {
                yield return new Line() { Text = Line.ToString() };
            }
        }

        /// <summary>
        /// StrTools turns the text into bytes, and the new MemoryStream starts at position 0.
        /// </summary>
        public static MemoryStream StringToStream(string Text)
        {
            return new MemoryStream(StrTools.StringToBytes(Text));
        }

        /// <summary>
        /// Copies from the stream's current position to its end, so bytes already read are not
        /// included.
        /// </summary>
        public static string StreamToString(Stream Stream)
        {
            var MS = new MemoryStream();
            Copy(Stream, MS);
            return StrTools.BytesToString(MS.ToArray());
        }

        /// <summary>
        /// Loads the whole remaining stream as text and returns StrTools.Search's result for it.
        /// </summary>
        public static int Search(Stream Stream, string SearchText, bool IgnoreCase, bool UseRegularExpressions)
        {
            return StrTools.Search(StreamToString(Stream), SearchText, IgnoreCase, UseRegularExpressions);
        }

    }
}
