using System;

namespace TORTALIX.General
{
	/// <summary>Assemble documents from templates</summary>
	/// <remarks>
	/// Assembles a document (the output) by replacing commands in a template (text). Commands are code in the C# programming language.
	///
	/// Documents are assembled with a two stage process:
	///
	/// - The commands in the template are converted into a program - a program is code written in the C# programming language. This code is then compiled.
	/// - The compiled program is then executed to assemble the document.
	///
	/// For each document, the compile stage is only carried out once, the assemble stage can be carried out multiple times. Therefore it is not efficient
	/// to create multiple instances of this class for each document.
	///
	/// </remarks>
	public class DocumentAssembler : IDisposable
	{
		/// <summary>Dispose object</summary>
		public void Dispose()
		{
			// Clear has already run here, so the finalizer has nothing left to do.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>Destructor</summary>
		~DocumentAssembler()
		{
			// Runs with Disposing false, so Clear is skipped and no remote domain is unloaded from
			// here. Call Dispose to release it.
			Dispose(false);
		}

		/// <summary>Dispose</summary>
		protected virtual void Dispose(bool Disposing)
		{
			if (_Disposed) return;

			if (Disposing)
			{
				Clear();
			}

			_Disposed = true;
		}

		private bool _Disposed = false;

		private string _CommandSectionStartString = "$";
		private string _CommandSectionEndString = "$";
		private char _LiteralEscapeChar = '\\';

		/// <summary>Template formats</summary>
		public enum Format { PlainText, RichText, WordXML }

		/// <summary>Setup formats</summary>
		public void SetupFormat(Format Format)
		{
			// Removes every existing replacement, including ones added directly to
			// CommandReplaceFormatText, so custom entries must be added after this call.
			CommandReplaceFormatText.Clear();

			switch (Format)
			{
				case Format.PlainText:
					LiteralEscapeChar = '\\';
					NewLineFormatString = EscapedNewLine;
					ParagraphFormatString = EscapedNewLine;
					break;

				case Format.RichText:
					LiteralEscapeChar = '^';
					// The verbatim string holds two backslashes. Once it is embedded in the
					// generated C# string literal it reads as the RTF control word "\line ".
					NewLineFormatString = @"\\line ";
					ParagraphFormatString = @"\\par ";

					// Braces typed in an RTF command arrive as "\{" and "\}". These turn them back
					// into C# braces and drop the paragraph and line marks the editor inserted.
					CommandReplaceFormatText.Add(new Replacement(@"\{", "{"));
					CommandReplaceFormatText.Add(new Replacement(@"\}", "}"));
					CommandReplaceFormatText.Add(new Replacement(@"\par", string.Empty));
					CommandReplaceFormatText.Add(new Replacement(@"\line", string.Empty));
					break;

				case Format.WordXML:
					LiteralEscapeChar = '^';
					NewLineFormatString = @"</w:t></w:r><w:r><w:br/><w:t>";
					ParagraphFormatString = @"</w:t></w:r></w:p><w:p><w:r><w:t>";

					// Word escapes angle brackets in run text, so comparisons typed in a command
					// arrive as "&lt;" and "&gt;".
					CommandReplaceFormatText.Add(new Replacement("&lt;", "<"));
					CommandReplaceFormatText.Add(new Replacement("&gt;", ">"));
					CommandReplaceFormatText.Add(new Replacement("&amp;", "&"));
					// These patterns match on the tag-name prefix, so "<w:r.*?>" also removes tags
					// such as "<w:rPr>". A paragraph start becomes a line break, so a command
					// spread over paragraphs turns into several program lines.
					CommandReplaceFormatText.Add(new Replacement("</w:t.*?>", string.Empty, true));
					CommandReplaceFormatText.Add(new Replacement("</w:r.*?>", string.Empty, true));
					CommandReplaceFormatText.Add(new Replacement("</w:p.*?>", string.Empty, true));
					CommandReplaceFormatText.Add(new Replacement("<w:p.*?>", Environment.NewLine, true));
					CommandReplaceFormatText.Add(new Replacement("<w:r.*?>", string.Empty, true));
					CommandReplaceFormatText.Add(new Replacement("<w:t.*?>", string.Empty, true));
					CommandReplaceFormatText.Add(new Replacement("<w:s.*?>", string.Empty, true));
					CommandReplaceFormatText.Add(new Replacement("<w:br/>", Environment.NewLine));
					break;

				default:
					throw new Exception("Unknown format");
			}
		}

		/// <summary>Setup the start of the command section</summary>
		public string CommandSectionStartString
		{
			get { return _CommandSectionStartString; }
			set { _CommandSectionStartString = value; }
		}

		/// <summary>Setup the end of the command section</summary>
		public string CommandSectionEndString
		{
			get { return _CommandSectionEndString; }
			set { _CommandSectionEndString = value; }
		}

		/// <summary>Setup the literal escape character</summary>
		public char LiteralEscapeChar
		{
			get { return _LiteralEscapeChar; }
			set { _LiteralEscapeChar = value; }
		}

		/// <summary>Setup the new-line format string</summary>
		public string NewLineFormatString
		{
			get { return _NewLineFormatString; }
			set { _NewLineFormatString = value; }
		}
		/// <summary>Setup the paragraph format string</summary>
		public string ParagraphFormatString
		{
			get { return _ParagraphFormatString; }
			set { _ParagraphFormatString = value; }
		}
		/// <summary>Setup the RTF prefix</summary>
		public string RtfPrefix
		{
			get { return _RtfPrefix; }
			set { _RtfPrefix = value; }
		}
		/// <summary>Setup the RTF suffix</summary>
		public string RtfSuffix
		{
			get { return _RtfSuffix; }
			set { _RtfSuffix = value; }
		}

		// A new line as escaped text, as the generated source code needs it.
		private static readonly string EscapedNewLine = Environment.NewLine.Replace("\r", @"\r").Replace("\n", @"\n");
		private string _NewLineFormatString = EscapedNewLine;
		private string _ParagraphFormatString = EscapedNewLine;
		private string _RtfPrefix = string.Empty;
		private string _RtfSuffix = string.Empty;
		private bool _Base64EncodeRtf = false;
		private System.Text.StringBuilder _ProgramSourceCode = null;
		private int _ProgramSourceCodeLineNo = 0;
		private int _IndentChars = 0;
		private System.AppDomain _RemoteDomain = null;
		private TORTALIX.General.DocumentAssemblerRemote _DocumentAssemblerRemote = null;
		private string _NameSpace = null;

		/// <summary>Base 64 encode RTF to prevent issues with XML parsers. Needed for .Net Framework but not .Net 3.5</summary>
		/// <remarks>When producing RTF with this code and then passing the produced code through an XML parser (only .NET Framework, not .NET 3.5), characters that are invalid in
		/// XML will be replaced with an \\u{unicode number}, for example an RTF output of "In the {\i US{" will be changed to "In the {\i US\u123{" by the XML parser (unless Base64EncodeRtf
		/// has been set to true). Setting Base64EncodeRtf to true "protects" the RTF from processing by an XML parser, therefore "\u123{" will not appear in the output. If the RTF output 
		/// then needs to be parsed then the TORTALIX.General.StrTools.Rtf2Text method can be used to convert any Base64 encoded RTF back to plain text.</remarks>
		public bool Base64EncodeRtf
		{
			get { return _Base64EncodeRtf; }
			set { _Base64EncodeRtf = value; }
		}

		/// <summary>Replacements applied to each command to remove the template's formatting</summary>
		public System.Collections.Generic.List<Replacement> CommandReplaceFormatText { get { return _CommandReplaceFormatText; } set { _CommandReplaceFormatText = value; } }
		private System.Collections.Generic.List<Replacement> _CommandReplaceFormatText = new System.Collections.Generic.List<Replacement>();

		/// <summary>Replacement</summary>
		public class Replacement
		{
			/// <summary>Constructor</summary>
			public Replacement(string Text, string ReplaceWith)
			{
				_Text = Text;
				_ReplaceWith = ReplaceWith;
			}

			/// <summary>Constructor</summary>
			public Replacement(string Text, string ReplaceWith, bool UseRegularExpressions)
			{
				_Text = Text;
				_ReplaceWith = ReplaceWith;
				_UseRegularExpressions = UseRegularExpressions;
			}

			public string Text { get { return _Text; } set { _Text = value; } }
			public string ReplaceWith { get { return _ReplaceWith; } set { _ReplaceWith = value; } }
			public bool UseRegularExpressions { get { return _UseRegularExpressions; } set { _UseRegularExpressions = value; } }

			private string _Text;
			private string _ReplaceWith;
			private bool _UseRegularExpressions;
		}


		private DocumentDataTree _DataTree = null;

		/// <summary>The template to assemble. Setting clears program (forcing recompile)</summary>
		public string DocumentTemplate
		{
			get { return _DocumentTemplate; }
			set
			{
				_DocumentTemplate = value;
				// Any template change makes the generated program and the compiled domain stale.
				ClearProgram();
			}
		}
		private string _DocumentTemplate = string.Empty;

		/// <summary>The plain text version of the template. This is used if the template contains formatting commands, such as making a reference in bold text</summary>
		/// <remarks>If a plain text version of the template is provided then a more complicated algorithm is used. If the plain text version of the template
		/// is provided then the plain text template is parsed first for commands. It is expected this will contain no formatting commands and therefore be very quick.
		/// Commands are then extracted from the plain-text template and saved. The MAIN TEMPLATE is then parsed for commands again, but when the commands are executed they are checked
		/// for being the same as the commands in the plain-text version of the template and then the commands from the plain-text version are used.</remarks>
		public string DocumentTemplatePlainText
		{
			get { return _DocumentTemplatePlainText; }
			set
			{
				_DocumentTemplatePlainText = value;
				ClearProgram();
			}
		}
		private string _DocumentTemplatePlainText = string.Empty;

		private string _AssembliesLocation = string.Empty;

		private int _CommandNo = 0;

		/// <summary>Directory containing DocumentAssember's assemblies</summary>
		/// <remarks>Set this to the location of the assemblies that DocumentAssembler requires. To run from within Visual Studio, set this to Environemnt.CurrentDirectory. This
		/// property is a work around because Program.CurrentDirectory does not work in an 'appdomained' environment.</remarks>
		public string AssembliesLocation
		{
			get { return _AssembliesLocation; }
			set { _AssembliesLocation = value; }
		}

		/// <summary>The generated source-code program that will assemble the document</summary>
		public string Program
		{
			get
			{
				// Stays null until BuildProgram runs, and again after ClearProgram.
				if (_ProgramSourceCode == null) return string.Empty;
				else return _ProgramSourceCode.ToString();
			}
		}

		/// <summary>The generated source-code program with line numbers added</summary>
		public string ProgramWithLineNumbers
		{
			get
			{
				// Numbering starts at 1, the same numbering used for the _CommandLog keys.
				string[] ProgramParts = Program.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
				System.Text.StringBuilder ProgramWithLineNumbers = new System.Text.StringBuilder();
				int LineNo = 0;
				foreach (string ProgramPart in ProgramParts)
				{
					LineNo++;
					ProgramWithLineNumbers.AppendLine(LineNo + " " + ProgramPart);
				}
				return ProgramWithLineNumbers.ToString();
			}
		}

		private System.Collections.Generic.Dictionary<int, string> _CommandLog = new System.Collections.Generic.Dictionary<int,string>();

		/// <summary>Clear program, DocumentTemplate and DataObjects</summary>
		public void Clear()
		{
			DocumentTemplate = string.Empty;
			DocumentTemplatePlainText = string.Empty;
			_DataObjects.Clear();
			_DataTree = null;
			ClearProgram();
		}

		/// <summary>Clear generated source-code program</summary>
		public void ClearProgram()
		{
			_ProgramSourceCode = null;
			_ProgramSourceCodeLineNo = 0;
			_CommandLog.Clear();
			ClearCompiledProgram();
		}

		/// <summary>Clear compiled program</summary>
		public void ClearCompiledProgram()
		{
			if (_RemoteDomain != null)
			{
				// The proxy is dropped first because it points into the domain being unloaded.
				_DocumentAssemblerRemote = null;
				// Unloading the domain also unloads everything loaded into it, including the
				// compiled program.
				System.AppDomain.Unload(_RemoteDomain);
				_RemoteDomain = null;
			}
		}

		private DocumentDataObjectsCollection _DataObjects = new DocumentDataObjectsCollection();
		/// <summary>The data, in the form of objects</summary>
		public DocumentDataObjectsCollection DataObjects { get { return _DataObjects; } }
		/// <summary>The data objects in a strongly typed hierarchy</summary>
		public DocumentDataTree DataTree
		{
			get
			{
				// Built once and cached. Only Clear resets it, so data objects added later do not
				// appear in it.
				if (_DataTree == null)
				{
					_DataTree = new DocumentDataTree(null);
					foreach (System.Collections.Generic.KeyValuePair<string, DocumentDataObject> KeyValuePair in this.DataObjects)
					{
						DocumentDataTreeInfo varNode = new DocumentDataTreeInfo(KeyValuePair.Key, KeyValuePair.Value.DataType);
						_DataTree.AppendChild(varNode);
					}
				}
				return _DataTree;
			}
		}

		private string DataObjectParameterList()
		{
			var Parameters = new System.Text.StringBuilder();

			// SortedDictionary enumerates in key order, so parameters come out sorted by name.
			// Assemble exports values in this same order. A nullable array type gets "?" before
			// "[]".
			foreach (System.Collections.Generic.KeyValuePair<string, DocumentDataObject> KeyValuePair in this.DataObjects)
			{
				ClassSafeWrapper.ObjectDefinition ObjectInfo = ClassSafeWrapper.Definition(KeyValuePair.Value.DataType);

				Parameters.Append(ObjectInfo.DataType.Name);
				if (ObjectInfo.IsNullable) Parameters.Append("?");
				if (ObjectInfo.IsArray) Parameters.Append("[]");
				Parameters.Append(" " + KeyValuePair.Key + ", ");
			}

			// Drops the trailing ", ". With no data objects the list stays empty and
			// ProduceDocument takes no parameters.
			if (Parameters.Length > 0) Parameters.Length -= 2;
			return Parameters.ToString();
		}

		private string DeclareClasses()
		{
			System.Collections.Generic.List<Type> Classes = new System.Collections.Generic.List<Type>();
			foreach (System.Collections.Generic.KeyValuePair<string, DocumentDataObject> KeyValuePair in this.DataObjects)
				Classes.Add(KeyValuePair.Value.DataType);

			return ClassSafeWrapper.DeclareClasses(Classes.ToArray());
		}

		private void AddProgramLine(string Line, bool FinishOutputText)
		{
			if (FinishOutputText) FinishProgramOutputText();

			string Indent = string.Empty;
			// Blank lines are written without indentation.
			if (Line != string.Empty) Indent = StrTools.Repeat(" ", _IndentChars);

			_ProgramSourceCode.AppendLine(Indent + Line);
			// After this increment the counter is the 1-based number of the line just written.
			_ProgramSourceCodeLineNo ++;
		}

		private void AddProgramLine(string Line)
		{
			AddProgramLine(Line, true);
		}

		private void AddProgramLine(string Line, string LogCommand)
		{
			AddProgramLine(Line, true);
			if (LogCommand == string.Empty) return;
			// Keyed by that line number so Compile can walk back from a compiler error to the
			// nearest logged command. Each number occurs once per build, and ClearProgram empties
			// the log before a rebuild.
			_CommandLog.Add(_ProgramSourceCodeLineNo, LogCommand);
		}

		private void AddProgramLine()
		{
			AddProgramLine(string.Empty, true);
		}

		private void Indent()
		{
			// Pending literal text is flushed first so it is written at the indentation of the
			// block it belongs to.
			FinishProgramOutputText();
			_IndentChars += 4;
		}

		private void Outdent()
		{
			FinishProgramOutputText();
			// An unmatched Outdent would make the indent negative. BuildProgram separately checks
			// that the indent returns to zero.
			if (_IndentChars == 0) throw new Exception("Outdent() called too many times");
			_IndentChars -= 4;
		}

		private System.Text.StringBuilder _ProgramOutputText = null;
		private void AddProgramOutputText(char C)
		{
			// The pre-parse pass only collects commands, so its literal text must not enter the
			// program.
			if (_PreParse) return;

			if (_ProgramOutputText != null)
			{
				// Literal text is split into OutputText calls of roughly 40 escaped characters
				// each.
				if (_ProgramOutputText.Length > 39) FinishProgramOutputText();
			}

			if (_ProgramOutputText == null)
				_ProgramOutputText = new System.Text.StringBuilder();

			if (char.IsControl(C)) _ProgramOutputText.Append(@"\u" + StrTools.RightJustify(((int)C).ToString("X"), 4, '0'));

			//https://stackoverflow.com/questions/14861491/why-dosent-only-dquote-character-get-preinterpretedpre-while-both-backslash
			else if (C == '"') _ProgramOutputText.Append("\\\"");
			else if (C == '\\') _ProgramOutputText.Append("\\\\");

			else _ProgramOutputText.Append(C);
		}

		private void FinishProgramOutputText()
		{
			if (_ProgramOutputText == null) return;
			// Passes false so this call does not recurse back into FinishProgramOutputText.
			AddProgramLine("OutputText(\"" + _ProgramOutputText.ToString() + "\");", false);
			_ProgramOutputText = null;
		}

		/// <summary>Build program now (it will be built automatically as part of Compile, so there is usually no reason to call this method)</summary>
		public void BuildProgram()
		{
			ClearProgram();

			if (DocumentTemplate == string.Empty) throw new Exception("DocumentTemplate has not been specified");

			_ProgramSourceCode = new System.Text.StringBuilder();
			_IndentChars = 0;

			AddProgramLine("using System;");
			AddProgramLine("using System.Text;");
			AddProgramLine("using System.Collections.Generic;");
			AddProgramLine("using TORTALIX.General;");
			AddProgramLine();
			_NameSpace = "DocumentAssembly";
			AddProgramLine("namespace " + _NameSpace);
			AddProgramLine("{");
			Indent();

			AddProgramLine("static class Program");
			AddProgramLine("{");
			Indent();
			AddProgramLine("static public void ProduceDocument(" + DataObjectParameterList() + ")");
			AddProgramLine("{");
			Indent();

			//Initliaise output. Output must be built in a separate StringBuilder to stop document template commands affecting the output
			AddProgramLine("_Output = new StringBuilder();");
			AddProgramLine();

			// Pre-parsed commands must be collected before the main parse, which consumes them by
			// position.
			_PreParsedCommands.Clear();
			if (DocumentTemplatePlainText != string.Empty)
			{
				PreParseTemplate();
			}
			ParseTemplate();

			Outdent();
			AddProgramLine("}");
			AddProgramLine();

			AddProgramLine("private static StringBuilder _Output;");

			AddProgramLine("");
			AddProgramLine("private static void Output(Object Value, string Format)");
			AddProgramLine("{");
			Indent();

			// In the generated helper a null value prints nothing. "lower" and "upper" apply only
			// to strings. A bool format is split at "/" into the two texts passed to
			// StrTools.BoolToStr. Any other format is used only for IFormattable values.
			AddProgramLine("if (Value == null)");
			AddProgramLine("    return;");
			AddProgramLine("");
			AddProgramLine("if (Format != null)");
			AddProgramLine("{");
			AddProgramLine("    if (Value is string)");
			AddProgramLine("    {");
			AddProgramLine("        if (Format.ToLower() == \"lower\")");
			AddProgramLine("        {");
			AddProgramLine("            _Output.Append(((string)Value).ToLower());");
			AddProgramLine("            return;");
			AddProgramLine("        }");
			AddProgramLine("        else if (Format.ToLower() == \"upper\")");
			AddProgramLine("        {");
			AddProgramLine("            _Output.Append(((string)Value).ToUpper());");
			AddProgramLine("            return;");
			AddProgramLine("        }");
			AddProgramLine("    }");
			AddProgramLine("    else if (Value is bool)");
			AddProgramLine("    {");
			AddProgramLine("        _Output.Append(StrTools.BoolToStr((bool)Value, ");
			AddProgramLine("            StrTools.ExtractStr(Format, \"/\", 0), ");
			AddProgramLine("            StrTools.ExtractStr(Format, \"/\", 1)));");
			AddProgramLine("        return;");
			AddProgramLine("    }");
			AddProgramLine("");
			AddProgramLine("}");
			AddProgramLine("");
			AddProgramLine("if (Format != null && Value is IFormattable)");
			AddProgramLine("    OutputText(((IFormattable)Value).ToString(Format, null));");
			// Text starting with "{\rtf" is inserted as RTF, wrapped in RtfPrefix and RtfSuffix
			// and optionally Base64 encoded. Other text has its line breaks converted to the
			// format's NewLine.
			AddProgramLine("else if (IsRtf(Value.ToString()))");
			AddProgramLine("    OutputRtf(Value.ToString());");
			AddProgramLine("else");
			AddProgramLine("    OutputText(Value.ToString().Replace(Environment.NewLine, NewLine));");

			Outdent();
			AddProgramLine("}");
			AddProgramLine("");
			AddProgramLine("private static void Output(Object Value)");
			AddProgramLine("{");
			Indent();
			AddProgramLine("Output(Value, null);");
			Outdent();
			AddProgramLine("}");
			AddProgramLine("");
			AddProgramLine("");
			AddProgramLine("private static void OutputText(string Text)");
			AddProgramLine("{");
			Indent();
			AddProgramLine("_Output.Append(Text);");
			Outdent();
			AddProgramLine("}");
			AddProgramLine("");
			AddProgramLine("");
			AddProgramLine("private static void OutputRtf(string Text)");
			AddProgramLine("{");
			Indent();
			AddProgramLine("if (Base64EncodeRtf)");
			AddProgramLine("    Text = StrTools.StringToString64(Text);");
			AddProgramLine("");
			AddProgramLine("_Output.Append(RtfPrefix + Text + RtfSuffix);");
			Outdent();
			AddProgramLine("}");
			AddProgramLine("");
			AddProgramLine("");
			AddProgramLine("private static bool IsRtf(string Text)");
			AddProgramLine("{");
			Indent();
			AddProgramLine(@"return Text.StartsWith(""{\\rtf"");");
			Outdent();
			AddProgramLine("}");
			AddProgramLine("");
			AddProgramLine("");
			// The format string is pasted verbatim into a C# string literal, so any backslashes
			// and quotes in it are read with C# escaping.
			AddProgramLine(@"private static string _NewLine = """ + NewLineFormatString + @""";");
			AddProgramLine("public static string NewLine");
			AddProgramLine("{");
			AddProgramLine("    get");
			AddProgramLine("    {");
			AddProgramLine("        return _NewLine;");
			AddProgramLine("    }");
			AddProgramLine("}");
			AddProgramLine("");
			AddProgramLine(@"private static string _Paragraph = """ + ParagraphFormatString + @""";");
			AddProgramLine("public static string Paragraph");
			AddProgramLine("{");
			AddProgramLine("    get");
			AddProgramLine("    {");
			AddProgramLine("        return _Paragraph;");
			AddProgramLine("    }");
			AddProgramLine("}");
			AddProgramLine("");
			AddProgramLine(@"private static string _RtfPrefix = """ + RtfPrefix + @""";");
			AddProgramLine("public static string RtfPrefix");
			AddProgramLine("{");
			AddProgramLine("    get");
			AddProgramLine("    {");
			AddProgramLine("        return _RtfPrefix;");
			AddProgramLine("    }");
			AddProgramLine("}");
			AddProgramLine("");
			AddProgramLine(@"private static string _RtfSuffix = """ + RtfSuffix + @""";");
			AddProgramLine("public static string RtfSuffix");
			AddProgramLine("{");
			AddProgramLine("    get");
			AddProgramLine("    {");
			AddProgramLine("        return _RtfSuffix;");
			AddProgramLine("    }");
			AddProgramLine("}");
			AddProgramLine("");
			// bool.ToString gives "True" or "False"; lowering it yields the C# literals true and
			// false.
			AddProgramLine(@"private static bool _Base64EncodeRtf = " + Base64EncodeRtf.ToString().ToLower() + ";");
			AddProgramLine("public static bool Base64EncodeRtf");
			AddProgramLine("{");
			AddProgramLine("    get");
			AddProgramLine("    {");
			AddProgramLine("        return _Base64EncodeRtf;");
			AddProgramLine("    }");
			AddProgramLine("}");
			AddProgramLine("public static string Document");
			AddProgramLine("{");
			Indent();
			AddProgramLine("get");
			AddProgramLine("{");
			Indent();

			// Reading Document hands over the output and clears it, so it can be read once per
			// ProduceDocument run.
			AddProgramLine("string Doc = _Output.ToString();");
			AddProgramLine("_Output = null;");
			AddProgramLine("return Doc;");

			Outdent();
			AddProgramLine("}");
			Outdent();
			AddProgramLine("}");

			Outdent();
			AddProgramLine("}");

			// The data-type declarations are placed after the Program class, inside the same
			// namespace.
			foreach (string Part in DeclareClasses().Split(new string[] { Environment.NewLine }, StringSplitOptions.None))
				AddProgramLine(Part);

			Outdent();
			AddProgramLine("}");
			// Every Indent across the whole build must be matched by an Outdent.
			if (_IndentChars != 0) throw new Exception("Not enough calls to Outdent");
		}

		private System.CharEnumerator _CEnnum;
		private bool _PreParse;
		private System.Collections.Generic.List<string> _PreParsedCommands = new System.Collections.Generic.List<string>();
		private void ParseTemplate(CharEnumerator CEnnum)
		{
			// ProcessCommand reads from this same enumerator, so after it returns, scanning
			// resumes just past the end string.
			_CEnnum = CEnnum;

			// The escape character makes the next character literal and is itself dropped. The
			// start string is matched one character at a time. If a partial match fails, its
			// characters are flushed as literal text: with start "$$", the text "$a" outputs "$a".
			bool NextCharIsLiteral = false;
			string EndCommandSection = string.Empty;
			while (_CEnnum.MoveNext())
			{
				if (NextCharIsLiteral == false &&
					_CEnnum.Current == LiteralEscapeChar)
				{
					NextCharIsLiteral = true;
				}
				else if (NextCharIsLiteral == true)
				{
					AddProgramOutputText(_CEnnum.Current);
					NextCharIsLiteral = false;
				}
				else if (
					EndCommandSection + _CEnnum.Current.ToString() ==
					CommandSectionStartString.Substring(0, EndCommandSection.Length + 1))
				{
					EndCommandSection = EndCommandSection + _CEnnum.Current.ToString();
					if (EndCommandSection == CommandSectionStartString)
					{
						ProcessCommand();
						EndCommandSection = string.Empty;
					}
				}
				else
				{
					if (EndCommandSection != string.Empty)
					{
						foreach (char C in EndCommandSection) AddProgramOutputText(C);
						EndCommandSection = string.Empty;
					}
					AddProgramOutputText(_CEnnum.Current);
				}
			}
		}

		private void PreParseTemplate()
		{
			_PreParse = true;
			ParseTemplate(this.DocumentTemplatePlainText.GetEnumerator());
		}

		private void ParseTemplate()
		{
			_CommandNo = 0;
			_PreParse = false;
			ParseTemplate(this.DocumentTemplate.GetEnumerator());
		}

		private void ProcessCommand()
		{
			string Command = string.Empty;
			string EndCommandSection = string.Empty;
			bool NextCharIsLiteral = false;
			System.Text.StringBuilder CommandSB = new System.Text.StringBuilder();

			// Reads up to the end string. If the template ends first, whatever was collected is
			// used as the command. An escaped character is kept without its escape character.
			while (_CEnnum.MoveNext())
			{
				if (NextCharIsLiteral == false &&
					_CEnnum.Current == LiteralEscapeChar)
				{
					NextCharIsLiteral = true;
				}
				else if (NextCharIsLiteral == true)
				{
					CommandSB.Append(_CEnnum.Current);
					NextCharIsLiteral = false;
				}
				else
				{
					if (EndCommandSection + _CEnnum.Current.ToString() ==
						CommandSectionEndString.Substring(0, EndCommandSection.Length + 1))
					{
						EndCommandSection = EndCommandSection + _CEnnum.Current.ToString();
						if (EndCommandSection == CommandSectionEndString) break;
						continue;
					}
					else
					{
						// A partial end-string match that fails is put back into the command text.
						if (EndCommandSection != string.Empty) CommandSB.Append(EndCommandSection);
						EndCommandSection = string.Empty;
					}

					CommandSB.Append(_CEnnum.Current);
				}
			}

			Command = CommandSB.ToString().Trim();

			if (_PreParse)
			{
				// The pre-parse pass only records the plain-text command and generates no code.
				_PreParsedCommands.Add(Command);
				return;
			}

			// Applied in list order, so each replacement sees the result of the ones before it.
			foreach (Replacement R in CommandReplaceFormatText)
			{
				if (R.UseRegularExpressions)
					Command = System.Text.RegularExpressions.Regex.Replace(Command, R.Text, R.ReplaceWith);
				else
					Command = Command.Replace(R.Text, R.ReplaceWith);
			}

			// With a plain-text template, the Nth command here is paired with the Nth pre-parsed
			// command. The formatted command must contain the plain command's characters in order,
			// and the plain command is then used as is.
			if (DocumentTemplatePlainText != string.Empty)
			{
				if (_CommandNo > _PreParsedCommands.Count - 1)
				{
					System.Threading.Thread.Sleep(1000);
					throw new Exception("Parsed command number is more than the total pre-parsed commands (" + _PreParsedCommands.Count + ")");
				}

				if (!CharsInText(_PreParsedCommands[_CommandNo], Command))
					throw new Exception("The pre parsed command \"" + _PreParsedCommands[_CommandNo] + "\" does not match the parsed command \"" + Command + "\"");

				Command = _PreParsedCommands[_CommandNo];

				_CommandNo ++;
			}

			string Variable = TORTALIX.General.StrTools.TextBeforeItem(Command, ".", true);
			Variable = TORTALIX.General.StrTools.TextBeforeItem(Variable, "[", true);

			// Kept from before the "[]" rewrite so error messages show the command as the template
			// had it.
			string OriginalCommand = Command;

			string UpDotName = string.Empty;
			{
				// Each "Name[]" gets the index variable of its LoopOn loop, so "Items[]" becomes
				// "Items[Items_IndexZZ]". A name starting with "." continues the previous match.
				// "Order.Items[].Lines[]" therefore indexes Lines with
				// "Order_Items_Lines_IndexZZ", the same name LoopOn builds for
				// "Order.Items[].Lines".
				var Matches = System.Text.RegularExpressions.Regex.Matches(Command, @"(^|(?<=\W))[a-zA-Z0-9_.]+\[\]");
				foreach (System.Text.RegularExpressions.Match Match in Matches)
				{
					string TheDotName = Match.Value.Substring(0, Match.Value.Length - 2);
					string DotName = TheDotName;
					if (DotName.StartsWith(".")) DotName = UpDotName + DotName;

					// Replaces every occurrence of this name in the command at once.
					Command = Command.Replace(TheDotName + "[]", TheDotName + "[" + MakeIndexName(DotName) + "]");

					UpDotName = DotName;
				}
			}

			if (ProcessSpecialCommand(Command))
				return;

			// A command naming a data object is converted to a string and printed. Any other
			// command is copied into the program as C# code.
			if (this.DataObjects.ContainsKey(Variable))
				AddProgramLine("Output(" + Command + ".ToString());", OriginalCommand);
			else
			{
				// Multi-line code commands are split so each program line is logged with its own
				// original line. The "[]" rewrite adds no line breaks, so both arrays have the
				// same length.
				string[] CommandParts = Command.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
				string[] OriginalCommandParts = OriginalCommand.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

				for (int N = 0; N <= CommandParts.Length - 1; N++)
					AddProgramLine(CommandParts[N], OriginalCommandParts[N]);
			}
		}

		private bool ProcessSpecialCommand(string Command)
		{
			// Keywords match case-insensitively by prefix. The lengths cut off ("output " 7,
			// "loopon " 7, "if " 3) must equal the keyword lengths.
			if (Command.ToLower().StartsWith("output "))
			{
				var PP = new ParameterParser();

				try
				{
					PP.Parse(StrTools.Right(Command, Command.Length - 7), false);
				}
				catch (Exception Exc)
				{
					throw new Exception("There is a problem with command: " + Command, Exc);
				}

				if (PP.Parameters.Count == 0) throw new Exception("Output command has no following variable name");
				string Format = "null";
				// The second parameter is quoted into a string literal and passed as the format.
				if (PP.Parameters.Count > 1) Format = "\"" + PP.Parameters[1] + "\"";
				AddProgramLine("Output(" + PP.Parameters[0] + ", " + Format + ");", Command);
				return true;
			}
			else if (Command.ToLower().StartsWith("loopon "))
			{
				string Parameter = StrTools.Right(Command, Command.Length - 7).Trim();
				if (Parameter == string.Empty) throw new Exception("Missing variable name for LoopOn command");
				string IndexName = MakeIndexName(Parameter);
				// The loop runs over .Length, so the variable must have a Length. The index name
				// is the one "[]" expands to.
				AddProgramLine("for (int " + IndexName + " = 0; " + IndexName + " < " + Parameter + ".Length; " + IndexName + "++) {", Command);
				return true;
			}
			else if (Command.ToLower().StartsWith("endloop"))
			{
				AddProgramLine("}", Command);
				return true;
			}
			else if (Command.ToLower().StartsWith("if ") && !StrTools.Right(Command, Command.Length - 3).Trim().StartsWith("("))
			{
				AddProgramLine("if (" + StrTools.Right(Command, Command.Length - 3) + ") {", Command);
				return true;
			}
			else if (Command.ToLower().StartsWith("else"))
			{
				AddProgramLine("} else {", Command);
				return true;
			}
			else if (Command.ToLower().StartsWith("endif"))
			{
				AddProgramLine("}", Command);
				return true;
			}
			else
				return false;
		}

		private string MakeIndexName(string VariableName)
		{
			// For example, "Order.Items" gives "Order_Items_IndexZZ". Bracketed parts are removed
			// after the dots are replaced.
			return System.Text.RegularExpressions.Regex.Replace(VariableName.Replace('.', '_') + "_IndexZZ", @"\[.*?\]", string.Empty);
		}

		/// <summary>
		/// True when every character of Chars appears in Text in the same order, with other
		/// characters allowed in between. For example, "ab" is found in "xaxb". An empty Chars
		/// always matches.
		/// </summary>
		private bool CharsInText(string Chars, string Text)
		{
			int StartPos = 0;

			foreach (char C in Chars)
			{
				bool CharFound = false;
				for (int N = StartPos; N <= Text.Length - 1; N++)
				{
					if (Text[N] == C)
					{
						CharFound = true;
						StartPos = N + 1;
						break;
					}
				}

				if (!CharFound) return false;
			}

			return true;
		}

		/// <summary>Compile program (or recompile if this DocumentAssembler instance has already been compiled)</summary>
		/// <remarks>If this DocumentAssembler has already been compiled. then Compile will automatically recompile</remarks>
		public void Compile()
		{
			// Always starts from a fresh domain. The source is rebuilt only if it was cleared.
			ClearCompiledProgram();
			if (_ProgramSourceCode == null) BuildProgram();

			_RemoteDomain = System.AppDomain.CreateDomain("Document Assembly");
			// The remote object is created inside the new domain and used through a proxy.
			_DocumentAssemblerRemote = (DocumentAssemblerRemote)(_RemoteDomain.CreateInstanceAndUnwrap(typeof(DocumentAssemblerRemote).Assembly.FullName, typeof(DocumentAssemblerRemote).FullName));
			_DocumentAssemblerRemote.AssembliesLocation = this.AssembliesLocation;
			_DocumentAssemblerRemote.Program = _ProgramSourceCode.ToString();

			if (!_DocumentAssemblerRemote.TryCompile())
			{
				Exception Exc = new DetailedException("Program compile failed:" + Environment.NewLine + _DocumentAssemblerRemote.CompileErrorMessage, "Program:" + Environment.NewLine + this.ProgramWithLineNumbers);
				string Info = string.Empty;
				string Msg = _DocumentAssemblerRemote.CompileErrorFirstLine;

				if (Msg.Contains("} expected"))
					Info = Environment.NewLine + Environment.NewLine +
						"A loop, if statement or other block has not been terminated correctly with an end command.";

				string More = string.Empty;

				if (Msg.Contains("; expected"))
					Info = Environment.NewLine + Environment.NewLine +
						"A command has not been terminated correctly with a ;";

				// Walks back to the nearest line produced by a template command. If none is found,
				// the generic message is used.
				int CommandLineNo = _DocumentAssemblerRemote.CompileErrorFirstLineNo;
				while (!_CommandLog.ContainsKey(CommandLineNo) && CommandLineNo > 0) CommandLineNo --;
				if (_CommandLog.ContainsKey(CommandLineNo))
					throw new Exception("The document cannot be assembled because there is a problem at (or above) the command: " +
                        Environment.NewLine + _CommandLog[CommandLineNo] + Info + More +
						Environment.NewLine + Environment.NewLine + "Please correct the command and try again.", Exc);
				else
					throw new Exception("The document cannot be assembled because there is a problem."  + Info + More, Exc);

			}
		}

		/// <summary>Assemble the document</summary>
		/// <returns>The assembled document</returns>
		public virtual string Assemble()
		{
			// Compiles on first use only. Changing DataObjects does not clear the compiled
			// program.
			if (_DocumentAssemblerRemote == null) Compile();

			var DataItems = new System.Collections.Generic.List<ClassSafeWrapper.DataItem>();
			// Exported in DataObjects key order, which must match the ProduceDocument parameter
			// list the program was compiled with.
			foreach (System.Collections.Generic.KeyValuePair<string, DocumentDataObject> KeyValuePair in DataObjects)
			{
				DataItems.Add(ClassSafeWrapper.ExportClassInstance(KeyValuePair.Key, KeyValuePair.Value.DataType, KeyValuePair.Value.Value));
			}

			try
			{
				return _DocumentAssemblerRemote.Assemble(DataItems.ToArray());
			}
			catch (Exception Exc)
			{
				throw new DetailedException("Document assembly failed", "Program:" + Environment.NewLine + this.ProgramWithLineNumbers, Exc);
			}
		}
	}
}
