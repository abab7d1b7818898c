using System;
using System.IO;
using TORTALIX.General;
using Xunit;

namespace TorteNor.Tests.General
{
    /// <summary>
    /// The content comparison the sync runs on two files, one read from a network stream.
    /// </summary>
    public class StreamToolsTests
    {
        /// <summary>
        /// Returns at most 1000 bytes a read, as a network stream may.
        /// </summary>
        private class ShortReadStream : MemoryStream
        {
            public ShortReadStream(byte[] Bytes) : base(Bytes) { }

            public override int Read(byte[] Buffer, int Offset, int Count)
            {
                return base.Read(Buffer, Offset, Math.Min(Count, 1000));
            }
        }

        [Fact]
        public void SameContentCompareEqualWhenOneSideReadsShort()
        {
            byte[] Bytes = new byte[100000];
            new Random(1).NextBytes(Bytes);
            Assert.Equal(-1, StreamTools.Compare(new MemoryStream(Bytes), new ShortReadStream(Bytes), false));
        }
    }
}
