/*
 * Holds an ordered list of text values, such as the fields a parser splits from its input, and
 * reads each one back as a string, number, boolean, GUID or enum. Every typed accessor parses the
 * result of AsString, which can strip surrounding double quotes and then remove disallowed
 * characters. Accessors come in three styles: the numeric and GUID As* methods throw on blank or
 * bad text, the AsN* methods return null for blank text but throw on bad text, and the TryAs*
 * methods return a caller default in both cases. IsEmpty treats an index past the end as blank, so
 * the blank-tolerant styles also accept missing trailing values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace TORTALIX.General
{
    // Use with parser
    public class Parameters : IEnumerable
    {
        /// <summary>
        /// Set only by the constructor; when true, AsString treats a leading double quote as the
        /// start of a quoted value.
        /// </summary>
        private bool _StringsMayBeInDoubleQuotes;
        #nullable enable
        private List<string> _Parameters;
        #nullable restore
        public Parameters(bool StringsMayBeInDoubleQuotes = false)
        {
            _StringsMayBeInDoubleQuotes = StringsMayBeInDoubleQuotes;
            _Parameters = new List<string>();
        }
        #nullable enable
        /// <summary>
        /// Returns the raw stored text, before any quote stripping or character removal; an index
        /// outside 0 to Count - 1 throws from the underlying list.
        /// </summary>
        public string? this[int Index]
        #nullable restore
        {
            get { return _Parameters[Index]; }
            set { _Parameters[Index] = value!; }
        }
        public bool StringsMayBeInDoubleQuotes
        {
            get { return _StringsMayBeInDoubleQuotes; }
        }
        /// <summary>
        /// Defaults to true, so AsString and every accessor built on it drop disallowed characters
        /// unless a caller turns this off.
        /// </summary>
        private bool _RemoveDisallowedCharacters = true;
        public bool RemoveDisallowedCharacters
        {
            get { return _RemoveDisallowedCharacters; }
            set { _RemoveDisallowedCharacters = value; }
        }

        /// <summary>
        /// Virtual so that a derived parser can change which characters are removed; AsString calls
        /// it only when RemoveDisallowedCharacters is true.
        /// </summary>
        protected virtual string? ReplaceDisallowedInputChars(string? InputText)
        {
            // replaces zero width space with nothing
            if (InputText == null) return null;
            return InputText.Replace("\u200b", "");
        }

        public string AsString(int Index)
        {
            string? Str;
            var ConstStr = this[Index]!;
            // When quoting is allowed and the value starts with a double quote, the first and last
            // characters are dropped, so "abc" becomes abc. Other values, and all values when
            // quoting is off, pass through unchanged.
            if (StringsMayBeInDoubleQuotes && (ConstStr != null))
                if (ConstStr.StartsWith("\"", StringComparison.Ordinal))
                {
                    Str = ConstStr.Substring(1, ConstStr.Length - 2);
                }
                else
                {
                    Str = ConstStr;
                }
            else
            {
                Str = ConstStr;
            }
            // There's a problem deleting any user data before we've established whether
            // it's allowed by the user or not
            if (RemoveDisallowedCharacters)
            {
                return ReplaceDisallowedInputChars(Str)!;
            }
            return Str!;
        }

        public string AsStringTrim(int Index)
        {
            return AsString(Index).Trim();
        }

        /// <summary>
        /// Checks the raw stored value, so it reports a leading quote even when
        /// StringsMayBeInDoubleQuotes is false.
        /// </summary>
        public bool IsQuoted(int Index)
        {
            return this[Index]!.StartsWith("\"");
        }

        /// <summary>
        /// Blank, whitespace-only and out-of-range entries give Default; any other entry goes
        /// through AsString without trimming.
        /// </summary>
        public string? TryAsString(int Index, string? Default = null)
        {
            if (IsEmpty(Index))
            {
                return Default;
            }
            else
            {
                return AsString(Index);
            }

        }

        public string? TryAsStringTrim(int Index, string? Default = null)
        {
            if (IsEmpty(Index))
            {
                return Default;
            }
            else
            {
                return AsStringTrim(Index);
            }

        }
        /// <summary>
        /// Parses with int.Parse under the current culture; blank or non-numeric text is rethrown
        /// as a general exception that names the index and shows the text.
        /// </summary>
        public int AsInt(int Index)
        {
            try
            {
                return int.Parse(AsString(Index));
            }
            catch
            {
                throw new Exception($"Expected a whole number in parameter {Index} but found the text: {AsString(Index)}");
            }
        }
        /// <summary>
        /// Blank entries and indexes past the end give null, while text that does not parse still
        /// throws.
        /// </summary>
        public int? AsNInt(int Index)
        {
            if (IsEmpty(Index)) return null;
            try
            {
                return int.Parse(AsString(Index));
            }
            catch
            {
                throw new Exception($"Expected blank or a whole number in parameter {Index} but found the text: {AsString(Index)}");
            }
        }
        /// <summary>
        /// Never throws for bad text: blank, missing and unparsable entries all give Default, so
        /// "12a" with a Default of 0 gives 0.
        /// </summary>
        public int? TryAsNInt(int Index, int? Default = null)
        {
            if (IsEmpty(Index)) return Default;
            if (int.TryParse(AsString(Index), out int VInt))
            {
                return VInt;
            }
            else
            {
                return Default;
            }
        }
        /// <summary>
        /// True only when the entry parses as an int; a blank entry counts as not an int.
        /// </summary>
        public bool IsInt(int Index)
        {
            return TryAsNInt(Index) != null;
        }
        /// <summary>
        /// Same rules as the int accessors but with the long range, so a value such as 3000000000,
        /// which overflows int, parses here.
        /// </summary>
        public long AsLong(int Index)
        {
            try
            {
                return long.Parse(AsString(Index));
            }
            catch
            {
                throw new Exception($"Expected a whole number in parameter {Index} but found the text: {AsString(Index)}");
            }
        }
        public long? AsNLong(int Index)
        {
            if (IsEmpty(Index)) return null;
            try
            {
                return long.Parse(AsString(Index));
            }
            catch
            {
                throw new Exception($"Expected blank or a whole number in parameter {Index} but found the text: {AsString(Index)}");
            }
        }
        public long? TryAsNLong(int Index, long? Default = null)
        {
            if (IsEmpty(Index)) return Default;
            if (long.TryParse(AsString(Index), out long VInt))
            {
                return VInt;
            }
            else
            {
                return Default;
            }
        }
        public bool IsLong(int Index)
        {
            return TryAsNLong(Index) != null;
        }
        /// <summary>
        /// Uses decimal.Parse under the current culture, so which decimal separator is accepted
        /// follows that culture.
        /// </summary>
        public decimal AsDecimal(int Index)
        {
            try
            {
                return decimal.Parse(AsString(Index));
            }
            catch
            {
                throw new Exception($"Expected a number in parameter {Index} but found the text: {AsString(Index)}");
            }
        }
        public decimal? AsNDecimal(int Index)
        {
            if (IsEmpty(Index)) return null;
            try
            {
                return decimal.Parse(AsString(Index));
            }
            catch
            {
                throw new Exception($"Expected blank or a number in parameter {Index} but found the text: {AsString(Index)}");
            }
        }
        /// <summary>
        /// Default is declared as long? and converted to decimal when it is returned.
        /// </summary>
        public decimal? TryAsNDecimal(int Index, long? Default = null)
        {
            if (IsEmpty(Index)) return Default;
            if (decimal.TryParse(AsString(Index), out decimal VDecimal))
            {
                return VDecimal;
            }
            else
            {
                return Default;
            }
        }
        public bool IsDecimal(int Index)
        {
            return TryAsNDecimal(Index) != null;
        }
        /// <summary>
        /// DefaultValue applies only when the entry is blank or missing; without a default, the
        /// text, even if blank, goes to StrTools.ToBool.
        /// </summary>
        public bool AsBool(int Index, bool? DefaultValue = null)
        {
            if (DefaultValue!=null && IsEmpty(Index)) return DefaultValue.Value;
            return StrTools.ToBool(AsString(Index));
        }
        /// <summary>
        /// Blank or missing entries give null; any other text goes to StrTools.ToBool.
        /// </summary>
        public bool? AsNBool(int Index)
        {
            if (IsEmpty(Index)) return null;
            return StrTools.ToBool(AsString(Index));
        }
        /// <summary>
        /// Any text that Guid.Parse rejects is rethrown with the index and the text.
        /// </summary>
        public Guid AsGuid(int Index)
        {
            try
            {
                return Guid.Parse(AsString(Index));
            }
            catch
            {
                throw new Exception($"Expected a GUID in parameter {Index} but found the text: {AsString(Index)}");
            }
        }
        public Guid? AsNGuid(int Index)
        {
            if (IsEmpty(Index)) return null;
            try
            {
                return Guid.Parse(AsString(Index));
            }
            catch
            {
                throw new Exception($"Expected blank or a GUID in parameter {Index} but found the text: {AsString(Index)}");
            }
        }
        /// <summary>
        /// Blank or missing entries give DefaultValue. Other text is first converted by
        /// StrTools.TextToIdentifierName and then matched with Enum.TryParse, which is
        /// case-sensitive in this overload and also accepts numeric text. A failed match throws,
        /// naming PromptName, which defaults to the enum type's name.
        /// </summary>
        public T? ToEnum<T>(int Index, string? PromptName = null, T? DefaultValue = null) where T : struct, IConvertible
        {
            var EnumStr = TryAsString(Index, null);
            if (EnumStr == null) return DefaultValue;
            if (PromptName == null)
            {
                PromptName = typeof(T).Name;
            }
            if (Enum.TryParse(StrTools.TextToIdentifierName(EnumStr)!, out T Result))
            {
                return Result;
            }
            else
            {
                throw new Exception($"Unknown {PromptName}: {EnumStr}");
            }
        }

        /// <summary>
        /// An index at or past Count counts as empty rather than throwing, which lets the Try and
        /// AsN accessors read optional trailing parameters.
        /// </summary>
        public bool IsEmpty(int Index)
        {
            if (Count <= Index) return true;
            return string.IsNullOrWhiteSpace(this[Index]);
        }
        /// <summary>
        /// True for an empty list as well as for a list whose entries are all blank.
        /// </summary>
        public bool AllEmpty
        {
            get
            {
                for (int i = 0; i < this.Count; i++)
                {
                    if (!this.IsEmpty(i)) return false;
                }
                return true;
            }
        }
        public int Count
        {
            get { return _Parameters.Count; }
        }
        // Use this after trimming as blanks at the end won't be needed
        public void StripTrailingBlanks()
        {
            // Removes entries from the end while the last one is blank, so ["a","","b"," ",""]
            // becomes ["a","","b"]; blanks between values stay.
            while (Count > 0 && IsEmpty(Count - 1))
            {
                RemoveAt(Count - 1);
            }
        }

        internal void Clear()
        {
            _Parameters.Clear();
        }

        public void Add(string Item)
        {
            #nullable enable
            _Parameters.Add(Item!);
            #nullable restore
        }
        public void RemoveAt(int Index)
        {
            _Parameters.RemoveAt(Index);
        }
        public bool Contains(string Item)
        {
            return _Parameters.Contains(Item);
        }
        /// <summary>
        /// Returns the raw stored values; ToStringArray instead returns each value as processed by
        /// AsString.
        /// </summary>
        public string[] ToArray()
        {
            return _Parameters.ToArray();
        }
        public string?[] ToStringArray()
        {
            var StrList = new List<string?>();
            for (int i = 0; i < Count; i++)
            {
                StrList.Add(AsString(i));
            }
            return StrList.ToArray();
        }
        /// <summary>
        /// AddLineEnd and JoinFirstValueToExistingLastValue both write to index Count - 1, so they
        /// need at least one existing entry. For example, ["a","b"] joined with ["c","d"] gives
        /// ["a","bc","d"]; with AddLineEnd as well, the middle entry becomes b, then a newline,
        /// then c.
        /// </summary>
        public void AppendParameters(Parameters MoreParameters, bool JoinFirstValueToExistingLastValue = false, bool AddLineEnd = false)
        {
            var StartAt = 0;
            if (AddLineEnd)
            {
                this[Count - 1] += Environment.NewLine;
            }
            if (MoreParameters.Count > 0)
            {
                if (JoinFirstValueToExistingLastValue)
                {
                    this[Count - 1] += MoreParameters[0];
                    StartAt = 1;
                }
            }
            for (var i = StartAt; i < MoreParameters.Count; i++)
            {
                Add(MoreParameters[i]!);
            }
        }

        #region Implementations

        /// <summary>
        /// Enumerates the raw stored strings, not their AsString forms.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _Parameters.GetEnumerator();
        }
        #endregion
    }
}
