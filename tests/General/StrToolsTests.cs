using System;
using System.Globalization;
using System.Threading;
using TORTALIX.General;
using Xunit;

namespace TorteNor.Tests.General
{
    /// <summary>
    /// The string rules the sync report, the location strings and the entry boxes rest on.
    /// </summary>
    public class StrToolsTests : IDisposable
    {
        private readonly CultureInfo _OldCulture = Thread.CurrentThread.CurrentCulture;

        public StrToolsTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _OldCulture;
        }

        [Fact]
        public void ReportColumnsKeepTheirWidth()
        {
            // A long name is cut to the column and the rest taken with Right, as SyncReport does.
            string FileName = "abcdefghij";
            Assert.Equal("abcdef", StrTools.LeftJustify(FileName, 6, ' '));
            Assert.Equal("ghij", StrTools.Right(FileName, FileName.Length - 6));
            Assert.Equal("ab    ", StrTools.LeftJustify("ab", 6, ' '));
            Assert.Equal("    12", StrTools.RightJustify("12", 6, ' '));
            Assert.Equal("5000000", StrTools.LeftJustify("5", 7, '0'));
        }

        [Fact]
        public void LocationStringsSplitIntoFields()
        {
            Assert.Equal("host", StrTools.ExtractStr("FTP:host:/dir", ":", 1));
            Assert.Equal("/dir", StrTools.ExtractStr("FTP:host:/dir", ":", 2));
            Assert.Equal(string.Empty, StrTools.ExtractStr("FTP:host:/dir", ":", 3));
            Assert.Equal(new[] { "a", "b" }, StrTools.Split("a, ,b", ",", true, true));
            Assert.Equal(new[] { "a", " ", "b" }, StrTools.Split("a, ,b", ",", false, false));
            Assert.Equal("b=c", "a=b=c".TextAfterItem("="));
            Assert.Equal("a", "a=b=c".TextBeforeItem("="));
            Assert.Equal(string.Empty, "abc".TextBeforeItem("="));
            Assert.Equal("abc", "abc".TextBeforeItem("=", true));
        }

        [Fact]
        public void CompareExactIsOrdinalAndGivesOnlyMinusOneZeroOne()
        {
            Assert.Equal(-1, StrTools.CompareExact("A", "a"));
            Assert.Equal(1, StrTools.CompareExact("zzz", "a"));
            Assert.Equal(0, "Same".CompareExact("Same"));
        }

        [Fact]
        public void NumbersParseWithSymbolsAndNegativeFormats()
        {
            Assert.Equal(-1234.5m, StrTools.ParseCurrency("(1,234.50)", 2, CurrencyParseFlags.HandleNegativeCurrencyFormats));
            Assert.Equal(-7m, StrTools.ParseCurrency("7-", CurrencyParseFlags.HandleNegativeCurrencyFormats, NumberParseFlags.None));
            Assert.Equal(12.35m, StrTools.ParseCurrency("12.345", 2, 0));
            Assert.Throws<FormatException>(() => StrTools.ParseCurrency("12abc", 2, 0));
            Assert.Equal(12m, StrTools.ParseCurrency("12abc", 2, 0, NumberParseFlags.AllowAllSymbols));
            // "number(10,2)" is split into "10" and "2)".
            Assert.Equal(2, StrTools.ParseInteger("2)"));
            Assert.Equal(0, StrTools.ParseInteger(""));
        }

        [Fact]
        public void CurrencyFormatsFollowNegativeFormat()
        {
            Assert.Equal("1,234.50", StrTools.FormatCurrency(1234.5m, 2, NegativeFormat.Standard, true, false));
            Assert.Equal("-1234.50", StrTools.FormatCurrency(-1234.5m, 2, NegativeFormat.Standard, false, false));
            Assert.Equal("(1,234.50)", StrTools.FormatCurrency(-1234.5m, 2, NegativeFormat.Brackets, true, false));
            Assert.Equal("1,234.50-", StrTools.FormatCurrency(-1234.5m, 2, NegativeFormat.MinusSign, true, false));
        }

        [Fact]
        public void TimesParseAndFormat()
        {
            Assert.Equal(new TimeSpan(1, 30, 0), StrTools.ParseTime("1:30", TimeFormat.Standard, 0, TimeSpan.Zero, true, false));
            Assert.Equal(new TimeSpan(1, 30, 0), StrTools.ParseTime("1.5", TimeFormat.Standard, 0, TimeSpan.Zero, true, false));
            // Three units of 15 minutes, and 20 minutes rounded up to two units.
            Assert.Equal(new TimeSpan(0, 45, 0), StrTools.ParseTime("3", TimeFormat.Units, 15, TimeSpan.Zero, true, false));
            Assert.Equal(new TimeSpan(0, 30, 0), StrTools.ParseTime("0:20", TimeFormat.HoursMinutes, 15, TimeSpan.Zero, true, false));
            Assert.Equal(new TimeSpan(2, 0, 0), StrTools.ParseTime("5:00", TimeFormat.Standard, 0, new TimeSpan(2, 0, 0), true, false));
            Assert.Equal(TimeSpan.Zero, StrTools.ParseTime("x", TimeFormat.Standard, 0, TimeSpan.Zero, true, false));
            Assert.Throws<FormatException>(() => StrTools.ParseTime("x", TimeFormat.Standard, 0, TimeSpan.Zero, true, true));

            Assert.Equal("25:05", StrTools.FormatTimeDisplay(new TimeSpan(1, 1, 5, 0)));
            Assert.Equal("(1:05:09)", StrTools.FormatTimeEntry(new TimeSpan(-1, -5, -9), TimeFormat.HoursMinutesSeconds, 0, NegativeFormat.Brackets));
            Assert.Equal("3", StrTools.FormatTimeEntry(new TimeSpan(0, 45, 0), TimeFormat.Units, 15, NegativeFormat.Standard));
        }

        [Fact]
        public void DetailedSpansShowWholeHours()
        {
            Assert.Equal("28:45:00:0", DateTools.TimeSpanDetailedDispStr(new TimeSpan(28, 45, 0)));
        }

        [Fact]
        public void BooleansReadAndWrite()
        {
            Assert.True(StrTools.ToBool("Y"));
            Assert.True("true".ToBool());
            Assert.True(StrTools.ToBool("1"));
            Assert.False(StrTools.ToBool("N"));
            Assert.False(StrTools.ToBool(null));
            Assert.Equal("D", true.BoolToStr("D", "F"));
        }
    }
}
