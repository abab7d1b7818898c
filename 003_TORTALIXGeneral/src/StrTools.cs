using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace TORTALIX.General
{
    /// <summary>
    /// String helpers shared by every part: cutting and joining text, justifying columns, and parsing
    /// and formatting numbers, currency and times.
    /// </summary>
    public static class StrTools
    {
        #region Cutting

        /// <summary>
        /// Clamps Count, so an oversized value returns the whole text.
        /// </summary>
        public static string Left(this string Text, int Count)
        {
            if (Count > Text.Length) { Count = Text.Length; }
            if (Count < 0) { Count = 0; }
            return Text.Substring(0, Count);
        }

        /// <summary>
        /// The last Count characters; an oversized Count returns the whole text.
        /// </summary>
        public static string Right(this string Text, int Count)
        {
            if (Count > Text.Length) { Count = Text.Length; }
            if (Count < 0) { Count = 0; }
            return Text.Substring(Text.Length - Count, Count);
        }

        /// <summary>
        /// Returns field Index (0 based) of Text split at Delimiter, or an empty string if there are
        /// fewer fields. "FTP:host:/dir" with ":" gives "FTP", "host" and "/dir".
        /// </summary>
        public static string ExtractStr(this string Text, string Delimiter, int Index)
        {
            if (Text == null || Index < 0) { return string.Empty; }
            string[] Fields = Text.Split(new string[] { Delimiter }, StringSplitOptions.None);
            if (Index >= Fields.Length) { return string.Empty; }
            return Fields[Index];
        }

        /// <summary>
        /// Uses the first match, so "a=b=c" with "=" gives "a".
        /// </summary>
        public static string TextBeforeItem(this string Text, string Item, bool ReturnAllIfItemNotFound = false)
        {
            int Index = Text.IndexOf(Item, StringComparison.Ordinal);
            if (Index < 0)
            {
                if (ReturnAllIfItemNotFound) { return Text; } else { return string.Empty; }
            }
            return Left(Text, Index);
        }

        /// <summary>
        /// Returns the text after the first match, so "a=b=c" gives "b=c".
        /// </summary>
        public static string TextAfterItem(this string Text, string Item, bool ReturnAllIfItemNotFound = false)
        {
            int Index = Text.IndexOf(Item, StringComparison.Ordinal);
            if (Index < 0)
            {
                if (ReturnAllIfItemNotFound) { return Text; } else { return string.Empty; }
            }
            Index += Item.Length;
            return Text.Substring(Index, Text.Length - Index);
        }

        /// <summary>
        /// Returns the text after the last match, so "a.b.c" with "." gives "c".
        /// </summary>
        public static string TextAfterLastItem(this string Text, string Item, bool ReturnAllIfItemNotFound = false)
        {
            int Index = Text.LastIndexOf(Item, StringComparison.Ordinal);
            if (Index < 0)
            {
                if (ReturnAllIfItemNotFound) { return Text; } else { return string.Empty; }
            }
            Index += Item.Length;
            return Text.Substring(Index, Text.Length - Index);
        }

        /// <summary>
        /// Splits Text at Delimiter. RemoveEmptyEntries drops empty items (after trimming, if
        /// TrimEntries), TrimEntries trims white space from each item.
        /// </summary>
        public static string[] Split(string Text, string Delimiter, bool RemoveEmptyEntries, bool TrimEntries)
        {
            if (string.IsNullOrEmpty(Text)) { return new string[0]; }
            List<string> Result = new List<string>();
            foreach (string Item in Text.Split(new string[] { Delimiter }, StringSplitOptions.None))
            {
                string Entry = TrimEntries ? Item.Trim() : Item;
                if (RemoveEmptyEntries && Entry.Length == 0) { continue; }
                Result.Add(Entry);
            }
            return Result.ToArray();
        }

        /// <summary>
        /// Splits text at any of CR LF, LF or CR.
        /// </summary>
        public static IEnumerable<string> SplitIntoLines(string Text, bool RemoveEmptyLines)
        {
            if (Text == null) { yield break; }
            foreach (string Line in Text.Split(new string[] { "\r\n", "\n", "\r" }, StringSplitOptions.None))
            {
                if (RemoveEmptyLines && Line.Length == 0) { continue; }
                yield return Line;
            }
        }

        /// <summary>
        /// Number of times SubText occurs in Text, not overlapping.
        /// </summary>
        public static int Count(string Text, string SubText)
        {
            if (string.IsNullOrEmpty(Text) || string.IsNullOrEmpty(SubText)) { return 0; }
            int Result = 0;
            int Index = Text.IndexOf(SubText, StringComparison.Ordinal);
            while (Index >= 0)
            {
                Result++;
                Index = Text.IndexOf(SubText, Index + SubText.Length, StringComparison.Ordinal);
            }
            return Result;
        }

        /// <summary>
        /// Index of the first match of SearchText in Text (plain text or a regular expression), or -1.
        /// </summary>
        public static int Search(string Text, string SearchText, bool IgnoreCase, bool UseRegularExpressions)
        {
            if (UseRegularExpressions)
            {
                Match M = Regex.Match(Text, SearchText, IgnoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
                return M.Success ? M.Index : -1;
            }
            return Text.IndexOf(SearchText, IgnoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture);
        }

        public static bool StringBuilderEndsWith(StringBuilder Builder, char[] Chars)
        {
            if (Builder.Length < Chars.Length) { return false; }
            int Offset = Builder.Length - Chars.Length;
            for (int i = 0; i < Chars.Length; i++)
            {
                if (Builder[Offset + i] != Chars[i]) { return false; }
            }
            return true;
        }

        #endregion

        #region Comparing, joining and justifying

        /// <summary>
        /// Case sensitive, culture independent comparison that always returns -1, 0 or 1.
        /// </summary>
        public static int CompareExact(this string Text1, string Text2)
        {
            return Math.Sign(string.CompareOrdinal(Text1, Text2));
        }

        public static string Repeat(string Text, int Count)
        {
            StringBuilder Result = new StringBuilder();
            for (int i = 0; i < Count; i++) { Result.Append(Text); }
            return Result.ToString();
        }

        /// <summary>
        /// Joins the items of any list with Delimiter; QuoteItems puts each in double quotes.
        /// </summary>
        public static string ListToString(IEnumerable List, string Delimiter, bool QuoteItems = false)
        {
            StringBuilder Result = new StringBuilder();
            if (List == null) { return string.Empty; }
            foreach (object Item in List)
            {
                if (Result.Length > 0) { Result.Append(Delimiter); }
                string Text = Item == null ? string.Empty : Item.ToString();
                if (QuoteItems) { Text = "\"" + Text + "\""; }
                Result.Append(Text);
            }
            return Result.ToString();
        }

        /// <summary>
        /// Pads Text on the right to exactly Width characters, cutting it if it is longer.
        /// </summary>
        public static string LeftJustify(string Text, int Width, char PadChar)
        {
            if (Text == null) { Text = string.Empty; }
            if (Text.Length >= Width) { return Text.Substring(0, Math.Max(Width, 0)); }
            return Text.PadRight(Width, PadChar);
        }

        /// <summary>
        /// Pads Text on the left to Width characters; a longer text is kept whole.
        /// </summary>
        public static string RightJustify(string Text, int Width, char PadChar)
        {
            if (Text == null) { Text = string.Empty; }
            return Text.PadLeft(Width, PadChar);
        }

        /// <summary>
        /// One CSV line: values holding the delimiter, quotes or line breaks are quoted, with quotes
        /// doubled.
        /// </summary>
        public static string MakeCSVLine(object[] Cols, char Delimiter = ',')
        {
            StringBuilder Result = new StringBuilder();
            for (int i = 0; i < Cols.Length; i++)
            {
                if (i > 0) { Result.Append(Delimiter); }
                string Text = Cols[i] == null ? string.Empty : Cols[i].ToString();
                if (Text.IndexOfAny(new char[] { Delimiter, '"', '\r', '\n' }) >= 0)
                {
                    Text = "\"" + Text.Replace("\"", "\"\"") + "\"";
                }
                Result.Append(Text);
            }
            return Result.ToString();
        }

        /// <summary>
        /// Word wraps Text to lines of at most MaxWidth characters, breaking after a space (or any of
        /// BreakChars) where there is one, else in the middle of the word. Existing line breaks are
        /// kept. A width of zero or less returns the text unwrapped.
        /// </summary>
        public static IEnumerable<string> Wrap(string Text, int MaxWidth, char[] BreakChars = null)
        {
            if (BreakChars == null) { BreakChars = new char[] { ' ', '\t' }; }
            List<string> Result = new List<string>();
            foreach (string Line in SplitIntoLines(Text ?? string.Empty, false))
            {
                string Rest = Line;
                if (MaxWidth <= 0)
                {
                    Result.Add(Rest);
                    continue;
                }
                while (Rest.Length > MaxWidth)
                {
                    int Break = Rest.LastIndexOfAny(BreakChars, MaxWidth);
                    if (Break <= 0)
                    {
                        Result.Add(Rest.Substring(0, MaxWidth));
                        Rest = Rest.Substring(MaxWidth);
                    }
                    else
                    {
                        Result.Add(Rest.Substring(0, Break + 1).TrimEnd());
                        Rest = Rest.Substring(Break + 1).TrimStart(' ');
                    }
                }
                Result.Add(Rest);
            }
            return Result;
        }

        #endregion

        #region Tabs

        /// <summary>
        /// TabStops are ascending columns; past the last one, stops repeat at the last interval.
        /// </summary>
        private static int NextTabStop(int Column, int[] TabStops)
        {
            if (TabStops == null || TabStops.Length == 0) { TabStops = new int[] { 4 }; }
            foreach (int Stop in TabStops)
            {
                if (Stop > Column) { return Stop; }
            }
            int Last = TabStops[TabStops.Length - 1];
            int Interval = TabStops.Length > 1 ? Last - TabStops[TabStops.Length - 2] : Last;
            if (Interval <= 0) { Interval = 1; }
            return Last + ((Column - Last) / Interval + 1) * Interval;
        }

        /// <summary>
        /// The column each character of Text starts at once tabs are expanded.
        /// </summary>
        public static int[] CharacterPositionsExpandingTabs(string Text, int[] TabStops)
        {
            int[] Result = new int[Text.Length];
            int Column = 0;
            for (int i = 0; i < Text.Length; i++)
            {
                Result[i] = Column;
                Column = Text[i] == '\t' ? NextTabStop(Column, TabStops) : Column + 1;
            }
            return Result;
        }

        public static string ExpandTabs(string Text, int[] TabStops)
        {
            StringBuilder Result = new StringBuilder();
            foreach (char C in Text)
            {
                if (C == '\t')
                {
                    Result.Append(' ', NextTabStop(Result.Length, TabStops) - Result.Length);
                }
                else
                {
                    Result.Append(C);
                }
            }
            return Result.ToString();
        }

        #endregion

        #region Names

        /// <summary>
        /// "ModifiedBothSides" or "Modified_Both_Sides" gives "Modified Both Sides"; with
        /// LowerCaseFollowingWords "Modified both sides". Runs of capitals stay together as one word.
        /// </summary>
        public static string IdentifierToNiceName(this string Identifier, bool LowerCaseFollowingWords = false)
        {
            if (string.IsNullOrEmpty(Identifier)) { return string.Empty; }
            List<string> Words = new List<string>();
            StringBuilder Word = new StringBuilder();
            string Text = Identifier.Replace('_', ' ');
            for (int i = 0; i < Text.Length; i++)
            {
                char C = Text[i];
                if (C == ' ')
                {
                    if (Word.Length > 0) { Words.Add(Word.ToString()); Word.Length = 0; }
                    continue;
                }
                bool NewWord = false;
                if (Word.Length > 0)
                {
                    char Prev = Text[i - 1];
                    char Next = i + 1 < Text.Length ? Text[i + 1] : ' ';
                    if (char.IsUpper(C) && (char.IsLower(Prev) || char.IsDigit(Prev))) { NewWord = true; }
                    else if (char.IsUpper(C) && char.IsUpper(Prev) && char.IsLower(Next)) { NewWord = true; }
                    else if (char.IsDigit(C) && char.IsLetter(Prev)) { NewWord = true; }
                }
                if (NewWord) { Words.Add(Word.ToString()); Word.Length = 0; }
                Word.Append(C);
            }
            if (Word.Length > 0) { Words.Add(Word.ToString()); }
            for (int i = 0; i < Words.Count; i++)
            {
                string W = Words[i];
                if (i == 0)
                {
                    Words[i] = char.ToUpper(W[0]) + W.Substring(1);
                }
                else if (LowerCaseFollowingWords && W.ToUpper() != W)
                {
                    Words[i] = W.ToLower();
                }
            }
            return string.Join(" ", Words.ToArray());
        }

        /// <summary>
        /// Makes an identifier from text: "save all files" gives "SaveAllFiles" (each word capitalised
        /// if CapitaliseWords), characters not allowed in identifiers become InvalidCharReplacement.
        /// </summary>
        public static string TextToIdentifierName(string Text, string InvalidCharReplacement = "", bool CapitaliseWords = true)
        {
            if (Text == null) { return null; }
            StringBuilder Result = new StringBuilder();
            bool StartOfWord = true;
            foreach (char C in Text)
            {
                if (char.IsWhiteSpace(C))
                {
                    StartOfWord = true;
                    continue;
                }
                if (char.IsLetterOrDigit(C) || C == '_')
                {
                    Result.Append(StartOfWord && CapitaliseWords ? char.ToUpper(C) : C);
                }
                else
                {
                    Result.Append(InvalidCharReplacement);
                }
                StartOfWord = false;
            }
            if (Result.Length > 0 && char.IsDigit(Result[0])) { Result.Insert(0, '_'); }
            return Result.ToString();
        }

        #endregion

        #region Booleans

        /// <summary>
        /// True for "true", "t", "yes", "y", "on" (any case) and any non-zero whole number; anything
        /// else, including null, is false.
        /// </summary>
        public static bool ToBool(this string Text)
        {
            if (Text == null) { return false; }
            string T = Text.Trim().ToUpperInvariant();
            switch (T)
            {
                case "TRUE":
                case "T":
                case "YES":
                case "Y":
                case "ON":
                    return true;
            }
            long Number;
            if (long.TryParse(T, NumberStyles.Integer, CultureInfo.InvariantCulture, out Number)) { return Number != 0; }
            return false;
        }

        public static string BoolToStr(this bool Value, string TrueText = "True", string FalseText = "False")
        {
            return Value ? TrueText : FalseText;
        }

        #endregion

        #region Bytes

        public static byte[] StringToBytes(string Text)
        {
            return Encoding.UTF8.GetBytes(Text);
        }

        public static string BytesToString(byte[] Bytes)
        {
            return Encoding.UTF8.GetString(Bytes);
        }

        /// <summary>
        /// Base64 text of Bytes; UrlSafe uses '-' and '_' in place of '+' and '/' and drops the '='
        /// padding, so the text can go in file names and URLs.
        /// </summary>
        public static string BytesToString64(byte[] Bytes, bool UrlSafe = false)
        {
            string Result = Convert.ToBase64String(Bytes);
            if (UrlSafe) { Result = Result.TrimEnd('=').Replace('+', '-').Replace('/', '_'); }
            return Result;
        }

        /// <summary>
        /// Reads both plain and URL safe base64.
        /// </summary>
        public static byte[] String64ToBytes(string Text)
        {
            string T = Text.Trim().Replace('-', '+').Replace('_', '/');
            while (T.Length % 4 != 0) { T += "="; }
            return Convert.FromBase64String(T);
        }

        public static string StringToString64(string Text)
        {
            return BytesToString64(StringToBytes(Text));
        }

        public static string BytesToHex(byte[] Bytes)
        {
            StringBuilder Result = new StringBuilder(Bytes.Length * 2);
            foreach (byte B in Bytes) { Result.Append(B.ToString("X2")); }
            return Result.ToString();
        }

        /// <summary>
        /// One line of a byte dump: each byte in hex ("4F") or decimal ("079"), padded to Columns
        /// bytes, then the bytes as characters with non-printing ones shown as '.'.
        /// </summary>
        public static string ByteDumpLine(byte[] Bytes, ByteDumpNumberBase NumberBase, int Columns)
        {
            StringBuilder Numbers = new StringBuilder();
            StringBuilder Chars = new StringBuilder();
            int Width = NumberBase == ByteDumpNumberBase.Hex ? 2 : 3;
            for (int i = 0; i < Math.Max(Columns, Bytes.Length); i++)
            {
                if (i < Bytes.Length)
                {
                    byte B = Bytes[i];
                    Numbers.Append(NumberBase == ByteDumpNumberBase.Hex ? B.ToString("X2") : B.ToString("D3"));
                    Chars.Append(B >= 32 && B < 127 ? (char)B : '.');
                }
                else
                {
                    Numbers.Append(' ', Width);
                }
                Numbers.Append(' ');
            }
            return Numbers.ToString() + " " + Chars.ToString();
        }

        #endregion

        #region Numbers and currency

        /// <summary>
        /// Reads a number. A leading minus is always negative; HandleNegativeFormats also takes a
        /// trailing minus and brackets. Currency symbols, group separators and spaces are skipped;
        /// any other character throws a FormatException unless AllowAllSymbols. Empty text is 0.
        /// </summary>
        private static decimal ParseNumber(string Text, bool HandleNegativeFormats, bool AllowAllSymbols)
        {
            NumberFormatInfo Format = NumberFormatInfo.CurrentInfo;
            string T = (Text ?? string.Empty).Trim();
            bool Negative = false;
            if (T.StartsWith("-") || T.StartsWith(Format.NegativeSign))
            {
                Negative = true;
                T = T.Substring(1).Trim();
            }
            else if (HandleNegativeFormats && T.EndsWith("-"))
            {
                Negative = true;
                T = T.Substring(0, T.Length - 1).Trim();
            }
            else if (HandleNegativeFormats && T.StartsWith("(") && T.EndsWith(")"))
            {
                Negative = true;
                T = T.Substring(1, T.Length - 2).Trim();
            }
            StringBuilder Digits = new StringBuilder();
            bool HaveDecimalPoint = false;
            for (int i = 0; i < T.Length; i++)
            {
                char C = T[i];
                if (char.IsDigit(C))
                {
                    Digits.Append(C);
                }
                else if (!HaveDecimalPoint && string.Compare(T, i, Format.NumberDecimalSeparator, 0, Format.NumberDecimalSeparator.Length, StringComparison.Ordinal) == 0)
                {
                    HaveDecimalPoint = true;
                    Digits.Append('.');
                    i += Format.NumberDecimalSeparator.Length - 1;
                }
                else if (char.IsWhiteSpace(C) || Format.NumberGroupSeparator.IndexOf(C) >= 0 || Format.CurrencySymbol.IndexOf(C) >= 0 || char.GetUnicodeCategory(C) == UnicodeCategory.CurrencySymbol)
                {
                    // skipped
                }
                else if (!AllowAllSymbols)
                {
                    throw new FormatException("\"" + Text + "\" is not a valid number");
                }
            }
            if (Digits.Length == 0 || Digits.ToString() == ".") { return 0; }
            decimal Result = decimal.Parse(Digits.ToString(), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
            return Negative ? -Result : Result;
        }

        /// <summary>
        /// Reads a whole number, skipping any symbols around it, so "2)" gives 2 and "1,024" 1024.
        /// A fraction is dropped.
        /// </summary>
        public static long ParseInteger(string Text)
        {
            return (long)decimal.Truncate(ParseNumber(Text, true, true));
        }

        /// <summary>
        /// Reads an amount rounded to DecimalPlaces (28 at most take effect).
        /// </summary>
        public static decimal ParseCurrency(string Text, int DecimalPlaces, CurrencyParseFlags Flags, NumberParseFlags NumberFlags = NumberParseFlags.None)
        {
            decimal Result = ParseNumber(Text, (Flags & CurrencyParseFlags.HandleNegativeCurrencyFormats) != 0, (NumberFlags & NumberParseFlags.AllowAllSymbols) != 0);
            if (DecimalPlaces >= 0 && DecimalPlaces <= 28)
            {
                Result = Math.Round(Result, DecimalPlaces, MidpointRounding.AwayFromZero);
            }
            return Result;
        }

        public static decimal ParseCurrency(string Text, CurrencyParseFlags Flags = CurrencyParseFlags.None, NumberParseFlags NumberFlags = NumberParseFlags.None)
        {
            return ParseCurrency(Text, 28, Flags, NumberFlags);
        }

        private static string ApplyNegativeFormat(string PositiveText, bool Negative, NegativeFormat Format)
        {
            if (!Negative) { return PositiveText; }
            switch (Format)
            {
                case NegativeFormat.Brackets:
                    return "(" + PositiveText + ")";
                case NegativeFormat.MinusSign:
                    return PositiveText + "-";
                default:
                    return NumberFormatInfo.CurrentInfo.NegativeSign + PositiveText;
            }
        }

        /// <summary>
        /// Formats an amount with DecimalPlaces decimals, negatives as NegativeFormat says (Standard
        /// "-1.00", Brackets "(1.00)", MinusSign "1.00-").
        /// </summary>
        public static string FormatCurrency(decimal Value, int DecimalPlaces, NegativeFormat NegativeFormat = NegativeFormat.Standard, bool ThousandsSeparators = true, bool CurrencySymbol = false)
        {
            NumberFormatInfo Format = NumberFormatInfo.CurrentInfo;
            decimal Amount = Math.Abs(Math.Round(Value, Math.Max(0, Math.Min(DecimalPlaces, 28)), MidpointRounding.AwayFromZero));
            string Text = Amount.ToString((ThousandsSeparators ? "N" : "F") + Math.Max(0, DecimalPlaces).ToString(), Format);
            if (CurrencySymbol) { Text = Format.CurrencySymbol + Text; }
            return ApplyNegativeFormat(Text, Value < 0 && Amount != 0, NegativeFormat);
        }

        #endregion

        #region Times

        /// <summary>
        /// A time for display: "h:mm", negatives with a leading minus.
        /// </summary>
        public static string FormatTimeDisplay(TimeSpan Value)
        {
            return FormatTimeEntry(Value, TimeFormat.Standard, 0, NegativeFormat.Standard);
        }

        /// <summary>
        /// A time for an entry box: Standard and HoursMinutes give "h:mm", HoursMinutesSeconds
        /// "h:mm:ss", and Units the number of units of UnitSize minutes (hours with decimals if
        /// UnitSize is 0).
        /// </summary>
        public static string FormatTimeEntry(TimeSpan Value, TimeFormat Format, int UnitSize, NegativeFormat NegativeFormat)
        {
            bool Negative = Value < TimeSpan.Zero;
            TimeSpan T = Negative ? Value.Negate() : Value;
            string Text;
            switch (Format)
            {
                case TimeFormat.HoursMinutesSeconds:
                    Text = ((long)T.TotalHours).ToString() + ":" + T.Minutes.ToString("00") + ":" + T.Seconds.ToString("00");
                    break;
                case TimeFormat.Units:
                    if (UnitSize > 0)
                    {
                        Text = ((decimal)T.TotalMinutes / UnitSize).ToString("0.##");
                    }
                    else
                    {
                        Text = ((decimal)T.TotalHours).ToString("0.##");
                    }
                    break;
                default:
                    Text = ((long)T.TotalHours).ToString() + ":" + T.Minutes.ToString("00");
                    break;
            }
            return ApplyNegativeFormat(Text, Negative && T != TimeSpan.Zero, NegativeFormat);
        }

        /// <summary>
        /// Reads a time typed as "h:mm[:ss]" or as a number: units of UnitSize minutes in the Units
        /// format, else hours ("1.5" is 1:30). With UnitSize set and RoundUpToUnits, the time is
        /// rounded up to whole units; a non-zero MaxValue caps it. Text that can't be read gives
        /// zero, or throws a FormatException if ExceptionIfInvalid.
        /// </summary>
        public static TimeSpan ParseTime(string Text, TimeFormat Format, int UnitSize, TimeSpan MaxValue, bool RoundUpToUnits, bool ExceptionIfInvalid)
        {
            TimeSpan Result;
            try
            {
                string T = (Text ?? string.Empty).Trim();
                bool Negative = false;
                if (T.StartsWith("(") && T.EndsWith(")")) { Negative = true; T = T.Substring(1, T.Length - 2).Trim(); }
                if (T.StartsWith("-")) { Negative = true; T = T.Substring(1).Trim(); }
                if (T.EndsWith("-")) { Negative = true; T = T.Substring(0, T.Length - 1).Trim(); }
                if (T.Length == 0)
                {
                    Result = TimeSpan.Zero;
                }
                else if (T.Contains(":"))
                {
                    string[] Parts = T.Split(':');
                    if (Parts.Length > 3) { throw new FormatException("\"" + Text + "\" is not a valid time"); }
                    long Hours = Parts[0].Trim().Length == 0 ? 0 : long.Parse(Parts[0].Trim());
                    long Minutes = Parts[1].Trim().Length == 0 ? 0 : long.Parse(Parts[1].Trim());
                    double Seconds = Parts.Length > 2 && Parts[2].Trim().Length > 0 ? double.Parse(Parts[2].Trim()) : 0;
                    Result = TimeSpan.FromHours(Hours) + TimeSpan.FromMinutes(Minutes) + TimeSpan.FromSeconds(Seconds);
                }
                else
                {
                    decimal Number = ParseNumber(T, false, false);
                    if (Format == TimeFormat.Units && UnitSize > 0)
                    {
                        Result = TimeSpan.FromTicks((long)(Number * UnitSize * TimeSpan.TicksPerMinute));
                    }
                    else
                    {
                        Result = TimeSpan.FromTicks((long)(Number * TimeSpan.TicksPerHour));
                    }
                }
                if (UnitSize > 0 && RoundUpToUnits)
                {
                    long UnitTicks = UnitSize * TimeSpan.TicksPerMinute;
                    long Units = (Result.Ticks + UnitTicks - 1) / UnitTicks;
                    Result = TimeSpan.FromTicks(Units * UnitTicks);
                }
                if (MaxValue > TimeSpan.Zero && Result > MaxValue) { Result = MaxValue; }
                if (Negative) { Result = Result.Negate(); }
            }
            catch (Exception Ex)
            {
                if (ExceptionIfInvalid)
                {
                    if (Ex is FormatException) { throw; }
                    throw new FormatException("\"" + Text + "\" is not a valid time", Ex);
                }
                Result = TimeSpan.Zero;
            }
            return Result;
        }

        #endregion

        #region Superscript and subscript

        private const string SuperscriptFrom = "0123456789+-=()ni";
        private const string SuperscriptTo = "\u2070\u00B9\u00B2\u00B3\u2074\u2075\u2076\u2077\u2078\u2079\u207A\u207B\u207C\u207D\u207E\u207F\u2071";
        private const string SubscriptFrom = "0123456789+-=()aeoxhklmnpst";
        private const string SubscriptTo = "\u2080\u2081\u2082\u2083\u2084\u2085\u2086\u2087\u2088\u2089\u208A\u208B\u208C\u208D\u208E\u2090\u2091\u2092\u2093\u2095\u2096\u2097\u2098\u2099\u209A\u209B\u209C";

        private static string MapChars(string Text, string From, string To, bool ExceptionIfNoMapping)
        {
            StringBuilder Result = new StringBuilder();
            foreach (char C in Text)
            {
                int Index = From.IndexOf(C);
                if (Index >= 0)
                {
                    Result.Append(To[Index]);
                }
                else if (ExceptionIfNoMapping)
                {
                    throw new Exception("No Unicode mapping for character '" + C + "'");
                }
                else
                {
                    Result.Append(C);
                }
            }
            return Result.ToString();
        }

        public static string SuperscriptCharsToUnicode(string Text, bool ExceptionIfNoMapping = true)
        {
            return MapChars(Text, SuperscriptFrom, SuperscriptTo, ExceptionIfNoMapping);
        }

        public static string SubscriptCharsToUnicode(string Text, bool ExceptionIfNoMapping = true)
        {
            return MapChars(Text, SubscriptFrom, SubscriptTo, ExceptionIfNoMapping);
        }

        #endregion
    }
}
