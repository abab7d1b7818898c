/*
 * Splits delimited text (comma-separated by default, or tab-separated) into Parameters records by
 * walking it one character at a time. The static helpers build a configured ParameterParser, feed
 * it each line through Parse, and then read back Parameters and IsUnterminatedString. When
 * multi-line input is allowed, lines whose quoted field is still open are merged with
 * AppendParameters until a line closes the quote. Parse resets all per-call state and builds a
 * fresh Parameters each time, so one parser instance is reused across lines without disturbing
 * records already yielded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace TORTALIX.General
{
	public class ParameterParser
	{
		public static IEnumerable<Parameters> CSVLinesToParametersList(string CSVLines, bool AllowMultiLine = false, char Delimiter = ',')
		{
			ParameterParser Parser = new ParameterParser()
			{
				KeepBackslash = false,
				Delimiter = Delimiter,
				AllowUnterminatedStrings = AllowMultiLine,
			};
			Parameters PrevParams = null;
			foreach (string Line in StrTools.Split(CSVLines, Environment.NewLine, true, true))
			{
				string L2 = Line.Trim();
				if (string.IsNullOrEmpty(L2))
					continue;
				// A pending record means the previous line ended inside quotes, so this line is
				// parsed as already in a string. Without AllowMultiLine, an unterminated line
				// throws here.
				Parser.Parse(L2, PrevParams != null);
				// Example: the line a,"x gives [a, "x] and is still open, so it is held. The next
				// line y",b is parsed in string mode, gives [y", b], and is merged into the held
				// record before that record is yielded.
				if (AllowMultiLine && Parser.IsUnterminatedString)
				{
					if (PrevParams == null)
					{
						PrevParams = Parser.Parameters;
					}
					else
					{
						PrevParams.AppendParameters(Parser.Parameters, true, true);
					}
				}
				else
				{
					if (PrevParams != null)
					{
						PrevParams.AppendParameters(Parser.Parameters, true, true);
						yield return PrevParams;
						PrevParams = null;
					}
					else
					{
						yield return Parser.Parameters;
					}
				}
			}
		}

		/// <summary>
		/// Parses a single line with the default ',' delimiter. To follow a quoted field across
		/// lines, the caller passes the returned IsUnterminatedString back in as AlreadyInString on
		/// the next call.
		/// </summary>
		public static Parameters CSVLineToParametersList(string CSVLine, bool AllowMultiLine, bool AlreadyInString, bool KeepBackslash, out bool IsUnterminatedString)
		{
			ParameterParser Parser = new ParameterParser()
			{
				KeepBackslash = KeepBackslash,
				AllowUnterminatedStrings = AllowMultiLine,
			};
			Parser.Parse(CSVLine, AlreadyInString);
			IsUnterminatedString = Parser.IsUnterminatedString;
			return Parser.Parameters;
		}

		/// <summary>
		/// Each line is parsed on its own, with no merging. Unterminated strings are allowed, so an
		/// unbalanced quote never throws. Only spaces are trimmed, so leading or trailing tabs
		/// still mark empty fields.
		/// </summary>
		public static IEnumerable<Parameters> TSVLinesToParametersList(string TSVLines, bool KeepBackslash = true, bool DoubleQuoteIsString = true)
		{
			ParameterParser Parser = new ParameterParser()
			{
				KeepBackslash = KeepBackslash,
				DoubleQuoteIsString = DoubleQuoteIsString,
				Delimiter = '\t',
				AllowUnterminatedStrings = true,
			};
			foreach (var Line in StrTools.Split(TSVLines, Environment.NewLine, true, false))
			{
				string L2 = Line.Trim(new[] { ' ' });
				if (string.IsNullOrEmpty(L2))
					continue;
				Parser.Parse(L2);
				yield return Parser.Parameters;
			}
		}

		/// <summary>
		/// Returns null for a line that is empty after trimming spaces.
		/// </summary>
		public static Parameters TSVLineToParameters(string Line, bool KeepBackslash = true, bool DoubleQuoteIsString = true)
		{
			string L2 = Line.Trim(new[] { ' ' });
			if (string.IsNullOrEmpty(L2))
				return null;
			ParameterParser Parser = new ParameterParser()
			{
				KeepBackslash = KeepBackslash,
				DoubleQuoteIsString = DoubleQuoteIsString,
				Delimiter = '\t',
				AllowUnterminatedStrings = true,
			};
			Parser.Parse(L2);
			return Parser.Parameters;
		}

		/// <summary>
		/// Unlike CSVLinesToParametersList, lines are neither trimmed nor skipped. A blank line
		/// outside a string yields an empty Parameters. The open-string state is carried from each
		/// line to the next.
		/// </summary>
		public static IEnumerable<Parameters> ReadCSVFile(string FileName, bool AllowMultiLine = false, bool KeepBackslash = false)
		{
			ParameterParser Parser = new ParameterParser()
			{
				KeepBackslash = KeepBackslash,
				AllowUnterminatedStrings = AllowMultiLine,
			};
			using (var FS = FileTools.NewFileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read, false, 0))
			using (StreamReader Reader = new StreamReader(FS))
			{
				Parameters PrevParams = null;
				bool IsUnterminatedString = false;
				while (!Reader.EndOfStream)
				{
					Parser.Parse(Reader.ReadLine(), IsUnterminatedString);
					IsUnterminatedString = Parser.IsUnterminatedString;
					Parameters Parms = Parser.Parameters;
					if (AllowMultiLine && IsUnterminatedString)
					{
						if (PrevParams == null)
						{
							PrevParams = Parms;
						}
						else
						{
							PrevParams.AppendParameters(Parms, true, true);
						}
					}
					else if (PrevParams != null)
					{
						PrevParams.AppendParameters(Parms, true, true);
						yield return PrevParams;
						PrevParams = null;
					}
					else
					{
						yield return Parms;
					}
				}
			}
		}

		/// <summary>
		/// Each physical line goes through TSVLinesToParametersList, which yields at most one
		/// record for it.
		/// </summary>
		public static IEnumerable<Parameters> ReadTSVFile(string FileName)
		{
			using (var FS = FileTools.NewFileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read, false, 0))
			using (StreamReader Reader = new StreamReader(FS))
			{
				while (!Reader.EndOfStream)
				{
					foreach (var Parms in TSVLinesToParametersList(Reader.ReadLine()))
					{
						yield return Parms;
					}
				}
			}
		}

		#region Parse

		#region *IEnumrator and utility

		CharEnumerator _CEnnum;
		StringBuilder _Parameter = new StringBuilder();
		StringBuilder _ParsedText = new StringBuilder();

		private bool _IsUnterminatedString;

		/// <summary>
		/// Nesting depth of OpenerChar outside strings. While it is above zero, delimiters and
		/// terminators are treated as text.
		/// </summary>
		private int _OpenersCount;

		private bool CEnnumMoveNext()
		{
			bool Result = _CEnnum.MoveNext();
			if (Result)
			{
				_ParsedText.Append(_CEnnum.Current);
			}
			return Result;
		}
		#endregion

		bool _InParameter;
		bool _InString;
		bool _KeepBackslash = true;
		bool _AllowUnterminatedStrings;
		bool _DoubleQuoteIsString = true;
		char _Delimiter = ',';

		Parameters _Parameters;

		/// <summary>
		/// Reads fields until input ends or TerminatorChar appears outside a string with no opener
		/// left open. That terminator is consumed from the enumerator but is not kept.
		/// </summary>
		public void Parse(CharEnumerator CEnnum, char? TerminatorChar, char? OpenerChar, bool AlreadyInString = false)
		{
			_ParsedText.Length = 0;
			_Parameters = new Parameters(true);
			_InParameter = false;
			_InString = AlreadyInString;
			_Parameter.Length = 0;
			_CEnnum = CEnnum;
			_OpenersCount = 0;

			_IsUnterminatedString = false;

			// Example with opener '(' and terminator ')': for a(b),c) the first ')' drops the
			// depth from 1 to 0 and stays in the field, the comma splits, and the last ')' stops
			// the loop, giving [a(b), c].
			while (_CEnnum.MoveNext() && (_InString || _CEnnum.Current != TerminatorChar || _OpenersCount > 0))
			{
				if (!_InString)
				{
					if (OpenerChar != null)
					{
						if (_CEnnum.Current == OpenerChar)
						{
							_OpenersCount++;
						}
					}
					if (TerminatorChar != null)
					{
						if (_CEnnum.Current == TerminatorChar)
						{
							_OpenersCount--;
						}
					}
				}

				_ParsedText.Append(_CEnnum.Current);

				ProcessParameterChar(_CEnnum.Current);
			}

			// Adds the last field. A trailing delimiter sets _InParameter, so a, gives [a, ""],
			// while empty input gives no fields.
			if (_InParameter)
			{
				_Parameters.Add(_Parameter.ToString());
			}

			// Input ending inside quotes is recorded. It throws unless AllowUnterminatedStrings is
			// set.
			if (_InString)
			{
				_IsUnterminatedString = true;
				if (!AllowUnterminatedStrings)
					throw new Exception("Unterminated string");
			}
		}

		public bool IsUnterminatedString => _IsUnterminatedString;

		public void Parse(CharEnumerator CEnnum, bool AlreadyInString = false)
		{
			Parse(CEnnum, null, null, AlreadyInString);
		}

		public void Parse(string ParameterString, bool AlreadyInString = false)
		{
			Parse(ParameterString.GetEnumerator(), null, null, AlreadyInString);
		}

		public bool KeepBackslash
		{
			get => _KeepBackslash; set => _KeepBackslash = value;
		}

		public bool AllowUnterminatedStrings
		{
			get => _AllowUnterminatedStrings; set => _AllowUnterminatedStrings = value;
		}

		public bool DoubleQuoteIsString
		{
			get => _DoubleQuoteIsString; set => _DoubleQuoteIsString = value;
		}

		/// <summary>
		/// Routes one character into the current field or ends the field. Quote characters are kept
		/// in the field text.
		/// </summary>
		private void ProcessParameterChar(char ParameterChar)
		{
			if ((ParameterChar == Delimiter))
			{
				// A delimiter inside quotes or inside an open opener is plain text.
				if ((_InString || _OpenersCount != 0))
				{
					_Parameter.Append(_CEnnum.Current);
				}
				else
				{
					_Parameters.Add(_Parameter.ToString());
					_Parameter.Length = 0;
					_InParameter = true;
				}
			}
			else if (ParameterChar == '\"')
			{
				_InParameter = true;
				// With DoubleQuoteIsString off, quotes are kept but never shield delimiters.
				if (DoubleQuoteIsString)
					_InString = !_InString;
				_Parameter.Append(_CEnnum.Current);
			}
			else if (ParameterChar == '\\')
			{
				if (_KeepBackslash)
					_Parameter.Append(_CEnnum.Current);
				_InParameter = true;
				if (_CEnnum.MoveNext())
				{
					_Parameter.Append(_CEnnum.Current);
				}
			}
			else
			{
				_InParameter = true;
				_Parameter.Append(_CEnnum.Current);
			}
		}

		public char Delimiter
		{
			get => _Delimiter; set => _Delimiter = value;
		}

		/// <summary>
		/// The characters the main loop consumed, excluding the terminator that stopped it.
		/// </summary>
		public string ParsedText => _ParsedText.ToString();

		public Parameters Parameters => _Parameters;

		#endregion Parse
	}
}
