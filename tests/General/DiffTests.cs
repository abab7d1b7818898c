using System;
using System.IO;
using System.Text;
using TORTALIX.General;
using Xunit;

namespace TorteNor.Tests.General
{
    /// <summary>
    /// Line diffs of two texts, and the delta that rebuilds one file from another.
    /// </summary>
    public class DiffTests
    {
        private static DiffResult Compare(string[] Left, string[] Right, bool IgnoreCase = false)
        {
            Diff Diff = new Diff();
            Diff.Lines1.AddRange(Left);
            Diff.Lines2.AddRange(Right);
            Diff.IgnoreCase = IgnoreCase;
            return Diff.Compare();
        }

        [Fact]
        public void ChangedInsertedAndDeletedLinesAreFound()
        {
            DiffResult Result = Compare(
                new[] { "one", "two", "three", "four", "five" },
                new[] { "one", "2", "three", "five", "six" });
            // "two" changed to "2", "four" deleted, "six" inserted.
            Assert.Equal(3, Result.ChangeCount);
            DiffLines Left = Result.Diff1(DiffType.Full);
            DiffLines Right = Result.Diff2(DiffType.Full);
            Assert.Equal(Left.Count, Right.Count);
            Assert.Equal(DiffLine.DiffLineState.Same, Left[0].State);
            Assert.Equal(DiffLine.DiffLineState.Changed, Left[1].State);
            Assert.Equal("2", Right[1].Text);
            Assert.Equal(DiffLine.DiffLineState.Same, Left[2].State);
        }

        [Fact]
        public void SameTextsHaveNoChanges()
        {
            Assert.Equal(0, Compare(new[] { "a", "b" }, new[] { "a", "b" }).ChangeCount);
            Assert.Equal(0, Compare(new[] { "Abc" }, new[] { "aBC" }, true).ChangeCount);
            Assert.Equal(1, Compare(new[] { "Abc" }, new[] { "aBC" }).ChangeCount);
        }

        [Fact]
        public void DeltaRebuildsTheNewFile()
        {
            StringBuilder Old = new StringBuilder();
            for (int i = 0; i < 2000; i++) Old.AppendLine("line " + i.ToString());
            string New = Old.ToString().Replace("line 1000", "changed 1000") + "appended";
            byte[] OldBytes = Encoding.UTF8.GetBytes(Old.ToString());
            byte[] NewBytes = Encoding.UTF8.GetBytes(New);

            MemoryStream Delta = new MemoryStream();
            new DiffMaker().CompressStream(new MemoryStream(NewBytes), new MemoryStream(OldBytes), Delta);
            Assert.True(Delta.Length < NewBytes.Length / 4);

            MemoryStream Rebuilt = new MemoryStream();
            new DiffMaker().ExtractStream(new MemoryStream(Delta.ToArray()), new MemoryStream(OldBytes), Rebuilt);
            Assert.Equal(NewBytes, Rebuilt.ToArray());

            // A delta applied to another base file fails its CRC check.
            byte[] OtherBytes = (byte[])OldBytes.Clone();
            OtherBytes[10] ^= 1;
            Assert.ThrowsAny<Exception>(() => new DiffMaker().ExtractStream(new MemoryStream(Delta.ToArray()), new MemoryStream(OtherBytes), new MemoryStream()));
        }

        /// <summary>A stream that hands out at most three bytes per Read, as network and zip streams may.</summary>
        private class TrickleStream : MemoryStream
        {
            public TrickleStream(byte[] Bytes) : base(Bytes) { }
            public override int Read(byte[] Buffer, int Offset, int Count) { return base.Read(Buffer, Offset, Math.Min(Count, 3)); }
        }

        [Fact]
        public void DeltaRebuildsFromAStreamThatReadsInPieces()
        {
            byte[] OldBytes = Encoding.UTF8.GetBytes("first line\nsecond line\nthird line\n");
            byte[] NewBytes = Encoding.UTF8.GetBytes("first line\nchanged line\nthird line\n");
            MemoryStream Delta = new MemoryStream();
            new DiffMaker().CompressStream(new MemoryStream(NewBytes), new MemoryStream(OldBytes), Delta);

            MemoryStream Rebuilt = new MemoryStream();
            new DiffMaker().ExtractStream(new TrickleStream(Delta.ToArray()), new TrickleStream(OldBytes), Rebuilt);
            Assert.Equal(NewBytes, Rebuilt.ToArray());
        }

        [Fact]
        public void CopiedChangesLeaveTheChangesView()
        {
            DiffResult Result = Compare(new[] { "one", "two", "three" }, new[] { "one", "2", "three" });
            Assert.Equal(1, Result.Diff1(DiffType.ChangesOnlySingleSide).Count);
            int LinesChanged, LinesDeleted;
            Result.CopyChanges1To2(1, out LinesChanged, out LinesDeleted);
            Assert.Equal(0, Result.Diff1(DiffType.ChangesOnlySingleSide).Count);
        }

        [Fact]
        public void RegexSearchIgnoringCaseKeepsUpperCaseEscapes()
        {
            DiffLines Left = Compare(new[] { "abc" }, new[] { "123" }).Diff1(DiffType.Full);
            // \D is any non-digit; lowercased it would become \d, any digit.
            Assert.True(Left.Search(@"\D", true, true));
            Assert.False(Left.Search(@"\d", true, true));
        }
    }
}
