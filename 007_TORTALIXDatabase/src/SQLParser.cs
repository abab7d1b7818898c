/*
 * Rewrites a script written in an extended SQL notation into text for one target database, reading
 * one character at a time. Parse walks a CharEnumerator while tracking string and comment state.
 * It splits the script at semicolons found outside strings and comments, and raises SQLStatement
 * for each non-empty statement with both the rewritten text and the raw characters read. Backslash
 * escapes go to ProcessLiteral. $name(...) commands go to ProcessCommand, which reads arguments
 * through a shared ParameterParser, asks FormatSQL for dialect-specific text, and runs that text
 * through a nested SQLParser whose statements are appended to the current one. Parse resets the
 * scanning state on every call, but _Changed and _LastSQLStatement carry over between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TORTALIX.General;

namespace TORTALIX.Database
{
    public class SQLParser
    {
        /// <summary>
        /// Target dialect, fixed at construction; every quote, escape and command translation below
        /// branches on it.
        /// </summary>
        private DatabaseType _DatabaseType;
        /// <summary>
        /// Only takes effect when FormatSQL.SupportsComments also allows comments for the target
        /// type; see IncludingComments.
        /// </summary>
        private bool _IncludeComments = false;
        /// <summary>
        /// Set to true when a backslash or $ is met outside a comment, even inside a string.
        /// Nothing clears it, so it stays true for all later Parse calls on the same instance.
        /// </summary>
        private bool _Changed = false;

        /// <summary>
        /// Trimmed text of the most recent non-empty statement, which Parse returns. Parse does not
        /// reset it, so an input that produces no statement returns the previous call's value, or
        /// the empty string on a fresh instance.
        /// </summary>
        private string _LastSQLStatement = string.Empty;

        /// <summary>
        /// Shared read position for Parse, ProcessLiteral, ProcessCommand and _ParamParser.
        /// Whatever one of them consumes is skipped by the main loop.
        /// </summary>
        private CharEnumerator _CEnnum;
        /// <summary>
        /// Rewritten text of the statement being built; emptied after each call to
        /// EndOfSQLStatement that finds it non-empty.
        /// </summary>
        private StringBuilder _NewSQL;
        /// <summary>
        /// Raw characters consumed for the current statement, including those read by escapes and
        /// commands. It is emptied only when a ';' terminator ends a statement.
        /// </summary>
        private StringBuilder _OriginalSQL;

        /// <summary>
        /// Toggled only by an unescaped double quote. Single quotes do not affect it, so a ';'
        /// inside single-quoted text still ends a statement.
        /// </summary>
        private bool _InString = false;
        private bool _InSingleLineComment = false;
        private bool _InMultiLineComment = false;
        private char _LastChar = '\0';
        /// <summary>
        /// One ParameterParser is reused for every command; each ProcessCommandX reads its
        /// Parameters right after ProcessCommand has filled them.
        /// </summary>
        private ParameterParser _ParamParser = new ParameterParser();

        /// <summary>
        /// Raised once for each non-empty statement found, including a final one without a
        /// terminator.
        /// </summary>
        public delegate void SQLStatementEventHandler(object Sender, SQLStatementEventArgs e);
        public event SQLStatementEventHandler SQLStatement;

        public SQLParser(DatabaseType DatabaseType)
        {
            _DatabaseType = DatabaseType;
        }

        public DatabaseType DatabaseType
        {
            get
            {
                return _DatabaseType;
            }
        }

        public bool IncludeComments
        {
            set
            {
                _IncludeComments = value;
            }
            get
            {
                return _IncludeComments;
            }
        }
        /// <summary>
        /// True only when the caller asked for comments and the target dialect supports them. When
        /// false, comment text is dropped from the output.
        /// </summary>
        private bool IncludingComments
        {
            get
            {
                return IncludeComments && FormatSQL.SupportsComments(this.DatabaseType);
            }
        }

        private bool InAComment
        {
            get
            {
                return _InSingleLineComment || _InMultiLineComment;
            }
        }
        private bool IgnoringComment
        {
            get
            {
                return InAComment && !IncludingComments;
            }
        }

        public bool Changed
        {
            get
            {
                return _Changed;
            }
        }

        /// <summary>
        /// All reads that belong in the raw text must go through here, so that _OriginalSQL mirrors
        /// exactly what was consumed.
        /// </summary>
        private bool CEnnumMoveNext()
        {
            bool d = _CEnnum.MoveNext();
            if (d)
				_OriginalSQL.Append(_CEnnum.Current);
            return d;
        }

        /// <summary>
        /// Resets scan state, then handles one character per iteration; helpers may consume more
        /// characters from the same enumerator. Throws on an unterminated string or multi-line
        /// comment. A single-line comment left open at end of input is accepted.
        /// </summary>
        public string Parse(CharEnumerator CEnnum)
        {
            _CEnnum = CEnnum;
            _NewSQL = new StringBuilder();
            _OriginalSQL = new StringBuilder();
            _InString = false;
            _InSingleLineComment = false;
            _InMultiLineComment = false;
            _LastChar = '\0';
            while (CEnnumMoveNext())
            {
                switch (_CEnnum.Current)
                {
                    // Outside strings and comments, ';' ends the statement with the terminator
                    // flag set; the ';' itself is never copied into the rewritten text.
                    case ';':
                        if (InAComment)
                        {
                            if (IncludingComments)
                                AddSQL(_CEnnum.Current);
                        }
                        else if (_InString)
                            AddSQL(_CEnnum.Current);
                        else
                            EndOfSQLStatement(true);
                        break;
                    // Escapes are honoured both inside and outside strings; only comments disable
                    // them.
                    case '\\':
                        if (InAComment)
                        {
                            if (IncludingComments)
                                AddSQL(_CEnnum.Current);
                        }
                        else
                        {
                            _Changed = true;
                            ProcessLiteral();
                        }
                        break;
                    // A $ outside a comment always starts a command, even inside a double-quoted
                    // string.
                    case '$':
                        if (InAComment)
                        {
                            if (IncludingComments)
                                AddSQL(_CEnnum.Current);
                        }
                        else
                        {
                            _Changed = true;
                            ProcessCommand();
                        }
                        break;
                    // The double quote is this notation's string delimiter. It is rewritten per
                    // dialect and toggles _InString, so for SQL, MySQL and SQLLite "abc" becomes
                    // 'abc', while Access keeps "abc".
                    case '"':
                        if (InAComment)
                        {
                            if (IncludingComments)
                                AddSQL(_CEnnum.Current);
                        }
                        else
                        {
                            // Replace double quote delimiters with single.
                            switch (this.DatabaseType)
                            {
                                case DatabaseType.Access:
                                    AddSQL(_CEnnum.Current);
                                    break;

                                case DatabaseType.MySQL:
                                case DatabaseType.SQLLite:
                                case DatabaseType.SQL:
                                    AddSQL('\'');
                                    break;

                                // Any other DatabaseType value makes parsing fail here.
                                default:
                                    throw new Exception("Database type not supported");
                            }

                            _InString = !_InString;
                        }
                        break;
                    case '/':
                        if (_InMultiLineComment)
                        {
                            if (_LastChar == '*')
                            // End of multi-line comment
                            {
                                _InMultiLineComment = false;
                                if (IncludingComments)
                                    AddSQL(FormatSQL.EndOfMultiLineComment(this.DatabaseType));
                            }
                        }
                        else if (_InSingleLineComment)
                        {
                            // Ignore
                            if (IncludingComments)
                                AddSQL(_CEnnum.Current);
                        }
                        else if (!_InString && (_LastChar == '/'))
                        {
                            // Start of a single-line comment
                            _InSingleLineComment = true;
                            _NewSQL.Remove(_NewSQL.Length - 1, 1);
                            if (IncludingComments)
                                AddSQL(FormatSQL.StartOfSingleLineComment(this.DatabaseType));
                        }
                        else
                            AddSQL(_CEnnum.Current);
                        break;
                    // A '*' just after '/' outside a string opens a multi-line comment. The '/'
                    // already copied is removed, just as for "//".
                    case '*':
                        if (InAComment)
                        {
                            if (IncludingComments)
                                AddSQL(_CEnnum.Current);
                        }
                        else if (!_InString && (_LastChar == '/'))
                        // Start of a multi-line comment
                        {
                            _InMultiLineComment = true;
                            _NewSQL.Remove(_NewSQL.Length - 1, 1);
                            if (IncludingComments)
                                AddSQL(FormatSQL.StartOfMultiLineComment(this.DatabaseType));
                        }
                        else
                            AddSQL(_CEnnum.Current);
                        break;
                    // A line break ends a single-line comment and is kept in the output. Inside a
                    // multi-line comment it is dropped unless comments are included.
                    case '\n':
                    case '\r':
                        if (_InMultiLineComment)
                        {
                            if (IncludingComments)
                                AddSQL(_CEnnum.Current);
                        }
                        else
                        {
                            _InSingleLineComment = false;
                            AddSQL(_CEnnum.Current);
                        }
                        break;
                    default:
                        if (InAComment)
                        {
                            if (IncludingComments)
                                AddSQL(_CEnnum.Current);
                        }
                        else
                            AddSQL(_CEnnum.Current);
                        break;
                }
                // Recorded after the switch, so a character consumed by a helper becomes the "last
                // char" seen by the next iteration.
                _LastChar = _CEnnum.Current;
            } // while

            // These checks run only after the whole input has been read, so any statements before
            // the error have already been raised as events.
            if (_InString)
                throw new Exception("Unterminated string");
            if (_InMultiLineComment)
                throw new Exception("Unterminated multi line comment");
            // Flushes trailing text that has no ';'. It is raised with the terminator flag false,
            // and _OriginalSQL is kept.
            EndOfSQLStatement(false);

            return _LastSQLStatement;
        }

        /// <summary>
        /// Convenience overload; a null SQL fails on GetEnumerator with a NullReferenceException.
        /// </summary>
        public string Parse(string SQL)
        {
            return Parse(SQL.GetEnumerator());
        }

        /// <summary>
        /// Whitespace-only pieces are skipped while the buffer is empty. This keeps the line breaks
        /// that follow a ';' from starting the next statement.
        /// </summary>
        private void AddSQL(string Text)
        {
            // Don't add blank lines to the beginning of statements.
            if ((_NewSQL.Length == 0) && (Text.Trim() == string.Empty))
                return;
            _NewSQL.Append(Text);
        }

        private void AddSQL(char C)
        {
            AddSQL(C.ToString());
        }

        /// <summary>
        /// Does nothing when the buffer is empty, which covers consecutive ';' characters.
        /// Otherwise it records the trimmed text, raises the event if anyone subscribed, and clears
        /// the buffers. _OriginalSQL is cleared only when a terminator was found.
        /// </summary>
        private void EndOfSQLStatement(bool StatementTerminatorFound)
        {
            if (_NewSQL.Length == 0)
                return;
            _LastSQLStatement = _NewSQL.ToString().Trim();
            if (_LastSQLStatement != string.Empty)
            {
                if (SQLStatement != null)
                {
                    OnSQLStatement(new SQLStatementEventArgs(_LastSQLStatement, _OriginalSQL.ToString(), StatementTerminatorFound));

                }
            }
            _NewSQL.Length = 0;
            if (StatementTerminatorFound)
                _OriginalSQL.Length = 0;
        }

        /// <summary>
        /// Only called after a null check on SQLStatement, so a subscriber is always present here.
        /// </summary>
        protected virtual void OnSQLStatement(SQLStatementEventArgs e)
        {
            SQLStatement(this, e);
        }

        /// <summary>
        /// Examples: for SQL, inside a string, \' gives '' (It\'s → It''s). For Access, inside a
        /// string, \" closes the string, appends the quote-character expression and reopens it. \@
        /// becomes the dialect's parameter character outside strings. Any other character loses its
        /// backslash, so \; and \$ give a plain ';' or '$' without ending the statement or starting
        /// a command. None of these change _InString.
        /// </summary>
        private void ProcessLiteral()
        {
            // Special chars to be processed:
            //      \"      =       database specific string delimiter
            //      \\      =       \
            //              \'      =       database specific character delimiter
            if (!CEnnumMoveNext())
                throw new Exception(@"Found special char \ without following instruction");
            switch (_CEnnum.Current)
            {
                case '\"':
                    switch (this.DatabaseType)
                    {
                        case DatabaseType.Access:

                            if (_InString)
                                AddSQL("\" + ");
                            AddSQL(FormatSQL.ASCIICodeTOSQL(34, this.DatabaseType));
                            if (_InString)
                                AddSQL(" + \"");
                            break;

                        case DatabaseType.MySQL:
                        case DatabaseType.SQLLite:
                        case DatabaseType.SQL:

                            AddSQL("\"");
                            break;

                        default:
                            throw new Exception("Database type not supported");
                    }

                    break;
                case '\'':
                    switch (this.DatabaseType)
                    {
                        case DatabaseType.Access:

                            AddSQL("'");
                            break;

                        case DatabaseType.MySQL:
                        case DatabaseType.SQLLite:
                        case DatabaseType.SQL:

                            if (_InString)
                                AddSQL("''");
                            else
                                AddSQL("'");
                            break;

                        default:

                            throw new Exception("Database type not supported");
                    }
                    break;
                case '\\':
                    // The backslash is doubled only inside strings, and only for dialects where
                    // FormatSQL says backslashes are special there.
                    if (_InString && FormatSQL.BackslashIsSpecialInStrings(this.DatabaseType))
                        AddSQL(@"\\");
                    else
                        AddSQL(_CEnnum.Current);
                    break;
                case '@':
                    if (_InString)
                        AddSQL(_CEnnum.Current);
                    else
                        AddSQL(FormatSQL.ParameterChar(this.DatabaseType));
                    break;
                default:
                    // Default to adding the text after the slash only / the slash is dropped.
                    AddSQL(_CEnnum.Current);
                    break;
            }
        }

        /// <summary>
        /// Syntax is $Name(args). The name is read up to '(' and may not contain a space. "$"
        /// followed directly by "(" or at end of input reports a missing name.
        /// </summary>
        private void ProcessCommand()
        {
            // The command name should be terminated by ( (bracket).
            StringBuilder SB1 = new StringBuilder();
            while (CEnnumMoveNext() && _CEnnum.Current != '(')
            {
                if (_CEnnum.Current == ' ')
                    throw new Exception("$" + SB1.ToString() + " command not followed by (");
                SB1.Append(_CEnnum.Current);
            }
            if (SB1.Length == 0)
                throw new Exception("$ command name missing");
            // If the input ends before '(' is found, the enumerator is past its end and Current
            // throws InvalidOperationException. The catch turns that into the same "not followed
            // by (" message.
            try
            {
                if (_CEnnum.Current != '(')
                    throw new Exception("$" + SB1.ToString() + " command not followed by (");
            }
            catch
            {
                //    CEnnum already at last element of string
                throw new Exception("$" + SB1.ToString() + " command not followed by (");
            }
            // The ParameterParser reads from the shared enumerator directly, bypassing
            // CEnnumMoveNext, so its ParsedText followed by ')' is added to the raw text by hand.
            _ParamParser.Parse(_CEnnum, ')', '(', false);
            _OriginalSQL.Append(_ParamParser.ParsedText + ")");
            string SB2;
            // Command names are matched case-insensitively, so $FText(50) and $ftext(50) are the
            // same.
            switch (SB1.ToString().ToLower())
            {
                case "createprimarykey":
                    SB2 = ProcessCommandCreatePrimaryKey();
                    break;
                case "createindex":
                    SB2 = ProcessCommandCreateIndex();
                    break;
                case "createuniqueindex":
                    SB2 = ProcessCommandCreateUniqueIndex();
                    break;
                case "createrefintegrity":
                    SB2 = ProcessCommandCreateRefIntegrity();
                    break;
                case "dropprimarykey":
                    SB2 = ProcessCommandDropPrimaryKey();
                    break;
                case "dropindex":
                    SB2 = ProcessCommandDropIndex();
                    break;
                case "droprefintegrity":
                    SB2 = ProcessCommandDropRefIntegrity();
                    break;
                case "altercolumn":
                    SB2 = ProcessCommandAlterColumn();
                    break;
                case "ftext":
                    SB2 = ProcessCommandFText();
                    break;
                case "flongint":
                    SB2 = ProcessCommandFLongInt();
                    break;
                case "fint":
                    SB2 = ProcessCommandFInt();
                    break;
                case "fshortint":
                    SB2 = ProcessCommandFShortInt();
                    break;
                case "fdatetime":
                    SB2 = ProcessCommandFDateTime();
                    break;
                case "fdate":
                    SB2 = ProcessCommandFDate();
                    break;
                case "fdecimal":
                    SB2 = ProcessCommandFDecimal();
                    break;
                case "fcurrency":
                    SB2 = ProcessCommandFCurrency();
                    break;
                case "ffloat":
                    SB2 = ProcessCommandFFloat();
                    break;
                case "fmemo":
                    SB2 = ProcessCommandFMemo();
                    break;
                case "fguid":
                    SB2 = ProcessCommandFGuid();
                    break;
                case "fblob":
                    SB2 = ProcessCommandFBlob();
                    break;
                case "guid":
                    SB2 = ProcessCommandGuid();
                    break;
                case "datetime":
                    SB2 = ProcessCommandDateTime();
                    break;
                case "date":
                    SB2 = ProcessCommandDate();
                    break;
                case "currentdatetime":
                    SB2 = ProcessCommandCurrentDateTime();
                    break;
                case "isnumeric":
                    SB2 = ProcessCommandIsNumeric();
                    break;
                case "casttotext":
                    SB2 = ProcessCommandCastToText();
                    break;
                case "inttotextc":
                    SB2 = ProcessCommandIntToTextC();
                    break;
                case "coalesce":
                    SB2 = ProcessCommandCoalesce();
                    break;
                case "upper":
                    SB2 = ProcessCommandUpper();
                    break;
                case "lower":
                    SB2 = ProcessCommandLower();
                    break;
                case "contains":
                    SB2 = ProcessCommandContains();
                    break;
                case "startswith":
                    SB2 = ProcessCommandStartsWith();
                    break;
                case "endswith":
                    SB2 = ProcessCommandEndsWith();
                    break;
                case "matches":
                    SB2 = ProcessCommandMatches();
                    break;
                case "conditionfield":
                    SB2 = ProcessCommandConditionField();
                    break;
                case "concat":
                    SB2 = ProcessCommandConcat();
                    break;
                default:
                    throw new Exception("Invalid command \"" + SB1.ToString().ToLower() + "\"");
            }
            // The generated text is parsed again for the same dialect, so any quotes, escapes or $
            // commands that FormatSQL returns are also translated. The nested parser keeps
            // IncludeComments false, so comments in that text are dropped. Its statements are
            // merged into this one through ParserSQLStatementEvent.
            SQLParser SQLParser1 = new SQLParser(this.DatabaseType);
            SQLParser1.SQLStatement += new SQLParser.SQLStatementEventHandler(ParserSQLStatementEvent);
            SQLParser1.Parse(SB2);
        }

        /// <summary>
        /// Appends the nested parser's statement to the current buffer. If the generated text
        /// contained a ';', the outer statement also ends there with the terminator flag set.
        /// </summary>
        private void ParserSQLStatementEvent(object sender, SQLStatementEventArgs e)
        {
            AddSQL(e.SQL);
            if (e.StatementTerminatorFound)
                EndOfSQLStatement(true);
        }

        /// <summary>
        /// Needs at least two arguments; an optional third is read with StrTools.ToBool as the
        /// ignore-nulls flag. Each name is trimmed of whitespace and then of surrounding double
        /// quotes, so  "Orders"  becomes Orders.
        /// </summary>
        private string ProcessCommandCreatePrimaryKey()
        {
            if (_ParamParser.Parameters.Count < 2)
                throw new Exception("SQL command $CreatePrimaryKey requires at least 2 parameters: table name, field names");
            bool ignoreNulls = false;
            if (_ParamParser.Parameters.Count > 2)
                ignoreNulls = StrTools.ToBool(((string)_ParamParser.Parameters[2]).Trim());
            return FormatSQL.CreatePrimaryKey(((string)_ParamParser.Parameters[0]).Trim().Trim(new char[] { '\"' }), ((string)_ParamParser.Parameters[1]).Trim().Trim(new char[] { '\"' }), ignoreNulls, this.DatabaseType);
        }

        /// <summary>
        /// Exactly three arguments are required, each stripped of whitespace and enclosing double
        /// quotes before being passed to FormatSQL.
        /// </summary>
        private string ProcessCommandCreateIndex()
        {
            if (_ParamParser.Parameters.Count != 3)
                throw new Exception("SQL command $CreateIndex requires 3 parameters: table name, index name, field names");
            return FormatSQL.CreateIndex(((string)_ParamParser.Parameters[0]).Trim().Trim(new char[] { '\"' }), ((string)_ParamParser.Parameters[1]).Trim().Trim(new char[] { '\"' }), ((string)_ParamParser.Parameters[2]).Trim().Trim(new char[] { '\"' }), this.DatabaseType);
        }

        private string ProcessCommandCreateUniqueIndex()
        {
            if (_ParamParser.Parameters.Count != 3)
                throw new Exception("SQL command $CreateUniqueIndex requires 3 parameters: table name, index name, field names");
            return FormatSQL.CreateUniqueIndex(((string)_ParamParser.Parameters[0]).Trim().Trim(new char[] { '\"' }), ((string)_ParamParser.Parameters[1]).Trim().Trim(new char[] { '\"' }), ((string)_ParamParser.Parameters[2]).Trim().Trim(new char[] { '\"' }), this.DatabaseType);
        }

        /// <summary>
        /// Exactly five arguments, in the order: source table, constraint name, source fields,
        /// destination table, destination fields.
        /// </summary>
        private string ProcessCommandCreateRefIntegrity()
        {
            if (_ParamParser.Parameters.Count != 5)
                throw new Exception("SQL command $CreateRefIntegrity requires 5 parameters: table name, ref integrity name, field names, dest table name, dest field names");
            return FormatSQL.CreateRefIntegrity(((string)_ParamParser.Parameters[0]).Trim().Trim(new char[] { '\"' }), ((string)_ParamParser.Parameters[1]).Trim().Trim(new char[] { '\"' }), ((string)_ParamParser.Parameters[2]).Trim().Trim(new char[] { '\"' }), ((string)_ParamParser.Parameters[3]).Trim().Trim(new char[] { '\"' }), ((string)_ParamParser.Parameters[4]).Trim().Trim(new char[] { '\"' }), this.DatabaseType);
        }

        private string ProcessCommandDropPrimaryKey()
        {
            if (_ParamParser.Parameters.Count != 1)
                throw new Exception("SQL command $DropPrimaryKey requires 1 parameter: table name");
            return FormatSQL.DropPrimaryKey(((string)_ParamParser.Parameters[0]).Trim().Trim(new char[] { '\"' }), this.DatabaseType);
        }

        private string ProcessCommandDropIndex()
        {
            if (_ParamParser.Parameters.Count != 2)
                throw new Exception("SQL command $DropIndex requires 2 parameters: table name, index name");
            return FormatSQL.DropIndex(((string)_ParamParser.Parameters[0]).Trim().Trim(new char[] { '\"' }), ((string)_ParamParser.Parameters[1]).Trim().Trim(new char[] { '\"' }), this.DatabaseType);
        }

        private string ProcessCommandDropRefIntegrity()
        {
            if (_ParamParser.Parameters.Count != 2)
                throw new Exception("SQL command $DropRefIntegrity requires 2 parameters: table name, ref integrity name");
            return FormatSQL.DropRefIntegrity(((string)_ParamParser.Parameters[0]).Trim().Trim(new char[] { '\"' }), ((string)_ParamParser.Parameters[1]).Trim().Trim(new char[] { '\"' }), this.DatabaseType);
        }

        private string ProcessCommandAlterColumn()
        {
            if (_ParamParser.Parameters.Count != 3)
                throw new Exception("SQL command $AlterColumn requires 3 parameters: table name, field name, new definition");
            return FormatSQL.AlterColumn(((string)_ParamParser.Parameters[0]).Trim().Trim(new char[] { '\"' }), ((string)_ParamParser.Parameters[1]).Trim().Trim(new char[] { '\"' }), ((string)_ParamParser.Parameters[2]).Trim().Trim(new char[] { '\"' }), this.DatabaseType);
        }

        /// <summary>
        /// The single argument must convert with Convert.ToInt32. A value such as $FText(abc) is
        /// reported as a bad max length instead of a format error.
        /// </summary>
        private string ProcessCommandFText()
        {
            if (_ParamParser.Parameters.Count != 1)
                throw new Exception("SQL command $FText requires 1 parameter: max length");
            int maxlength;
            try
            {
                maxlength = Convert.ToInt32(((string)_ParamParser.Parameters[0]).Trim());
            }
            catch
            {
                throw new Exception("Incorrectly specified max length for text field");
            }
            return FormatSQL.TextField(maxlength, this.DatabaseType);
        }

        /// <summary>
        /// Like the other field-type commands without arguments below, it ignores any arguments
        /// given and returns only the dialect's type text.
        /// </summary>
        private string ProcessCommandFLongInt()
        {
            return FormatSQL.LongIntField(this.DatabaseType);
        }

        private string ProcessCommandFInt()
        {
            return FormatSQL.IntField(this.DatabaseType);

        }

        private string ProcessCommandFShortInt()
        {
            return FormatSQL.ShortIntField(this.DatabaseType);
        }

        /// <summary>
        /// No argument gives precision 0, and a negative value is raised to 0. For example,
        /// $FDateTime(-3) uses 0. Arguments after the first are ignored.
        /// </summary>
        private string ProcessCommandFDateTime()
        {
            int precision = -1;
            try
            {
                if (_ParamParser.Parameters.Count == 0)
                    precision = 0;
                else
                    precision = Convert.ToInt32(((string)_ParamParser.Parameters[0]).Trim());
            }
            catch
            {
                throw new Exception("Incorrectly specified precicion or scale for decimal field");
            }
            if (precision < 0)
                precision = 0;
            return FormatSQL.DateTimeField(precision, this.DatabaseType);
        }

        private string ProcessCommandFDate()
        {
            return FormatSQL.DateField(this.DatabaseType);
        }

        /// <summary>
        /// Missing or negative values fall back to precision 14 and scale 4. For example,
        /// $FDecimal() gives (14,4), $FDecimal(10) gives (10,4), and $FDecimal(-1,2) gives (14,2).
        /// </summary>
        private string ProcessCommandFDecimal()
        {
            int precision = -1;
            int scale = -1;
            try
            {
                if (_ParamParser.Parameters.Count > 0)
                    precision = Convert.ToInt32(((string)_ParamParser.Parameters[0]).Trim());
                if (_ParamParser.Parameters.Count > 1)
                    scale = Convert.ToInt32(((string)_ParamParser.Parameters[1]).Trim());
            }
            catch
            {
                throw new Exception("Incorrectly specified precicion or scale for decimal field");
            }
            if (precision < 0)
                precision = 14;
            if (scale < 0)
                scale = 4;
            return FormatSQL.DecimalField(precision, scale, this.DatabaseType);
        }

        private string ProcessCommandFCurrency()
        {
            return FormatSQL.CurrencyField(this.DatabaseType);
        }

        private string ProcessCommandFFloat()
        {
            return FormatSQL.FloatField(this.DatabaseType);
        }

        private string ProcessCommandFMemo()
        {
            return FormatSQL.MemoField(this.DatabaseType);
        }

        private string ProcessCommandFGuid()
        {
            return FormatSQL.GuidField(this.DatabaseType);
        }

        private string ProcessCommandFBlob()
        {
            return FormatSQL.BlobField(this.DatabaseType);
        }

        /// <summary>
        /// The argument is stripped of whitespace and quotes, then parsed by the Guid constructor,
        /// which throws if the text is not a valid GUID.
        /// </summary>
        private string ProcessCommandGuid()
        {
            if (_ParamParser.Parameters.Count != 1)
                throw new Exception("SQL command $Guid requires 1 parameter: guid string");
            return FormatSQL.GuidToSQL(new Guid(((string)_ParamParser.Parameters[0]).Trim().Trim(new char[] { '\"' })), this.DatabaseType);
        }

        /// <summary>
        /// One argument is read as a DateTime ticks count with long.Parse. Six arguments are day,
        /// month, year, hour, minute, second, and the first three are passed to DateTime reversed
        /// as year, month, day. Each part goes through Convert.ToInt16, so values outside the short
        /// range throw an OverflowException.
        /// </summary>
        private string ProcessCommandDateTime()
        {
            if (_ParamParser.Parameters.Count == 1)
            {
                //    Single ticks value used as date-time value
                return FormatSQL.DateTimeToSQL(new DateTime(long.Parse(((string)_ParamParser.Parameters[0]).Trim())), this.DatabaseType);
            }
            else if (_ParamParser.Parameters.Count == 6)
            {
                //    Parameters are full-spec of date_time
                return FormatSQL.DateTimeToSQL(new DateTime((int)System.Convert.ToInt16(((string)_ParamParser.Parameters[2]).Trim()), (int)System.Convert.ToInt16(((string)_ParamParser.Parameters[1]).Trim()), (int)System.Convert.ToInt16(((string)_ParamParser.Parameters[0]).Trim()), (int)System.Convert.ToInt16(((string)_ParamParser.Parameters[3]).Trim()), (int)System.Convert.ToInt16(((string)_ParamParser.Parameters[4]).Trim()), (int)System.Convert.ToInt16(((string)_ParamParser.Parameters[5]).Trim())), this.DatabaseType);
            }
            else
                throw new Exception("SQL command $DateTime requires 1 or 6 parameters: ticks or day, month, year, hour, minute, second");
        }

        /// <summary>
        /// Arguments are day, month, year, passed to DateTime as year, month, day. An invalid
        /// combination makes the DateTime constructor throw.
        /// </summary>
        private string ProcessCommandDate()
        {
            if (_ParamParser.Parameters.Count != 3)
                throw new Exception("SQL command $Date requires 3 parameters: day, month, year");
            return FormatSQL.DateToSQL(new DateTime((int)Convert.ToInt16(((string)_ParamParser.Parameters[2]).Trim()), (int)Convert.ToInt16(((string)_ParamParser.Parameters[1]).Trim()), (int)Convert.ToInt16(((string)_ParamParser.Parameters[0]).Trim())), this.DatabaseType);
        }

        private string ProcessCommandCurrentDateTime()
        {
            if (_ParamParser.Parameters.Count != 0)
                throw new Exception("SQL command $CurrentDateTime requires no parameters");
            return FormatSQL.CurrentDateTime(this.DatabaseType);
        }

        /// <summary>
        /// The expression is passed exactly as the ParameterParser produced it, without trimming or
        /// quote stripping; the expression commands that follow do the same.
        /// </summary>
        private string ProcessCommandIsNumeric()
        {
            if (_ParamParser.Parameters.Count != 1)
                throw new Exception("SQL command $IsNumeric requires 1 parameter: expression to be tested");
            return FormatSQL.IsNumeric(_ParamParser.Parameters[0].ToString(), this.DatabaseType);
        }

        private string ProcessCommandCastToText()
        {
            if (_ParamParser.Parameters.Count != 1)
                throw new Exception("SQL command $CastToText requires 1 parameter: expression to be converted");
            return FormatSQL.CastToText(_ParamParser.Parameters[0].ToString(), this.DatabaseType);
        }

        private string ProcessCommandIntToTextC()
        {
            if (_ParamParser.Parameters.Count != 1)
                throw new Exception("SQL command $IntToTextC requires 1 parameter: expression to be converted");
            return FormatSQL.IntToTextC(_ParamParser.Parameters[0].ToString(), this.DatabaseType);
        }

        /// <summary>
        /// Accepts any number of arguments, including none, and passes them all as strings in their
        /// original order.
        /// </summary>
        private string ProcessCommandCoalesce()
        {
            List<string> Strings = new List<string>();
            foreach (object O in _ParamParser.Parameters)
                Strings.Add(O.ToString());
            return FormatSQL.Coalesce(Strings.ToArray(), this.DatabaseType);
        }

        private string ProcessCommandUpper()
        {
            if (_ParamParser.Parameters.Count != 1)
                throw new Exception("SQL command $Upper requires 1 parameter: expression to be tested");
            return FormatSQL.Upper(_ParamParser.Parameters[0].ToString(), this.DatabaseType);
        }

        private string ProcessCommandLower()
        {
            if (_ParamParser.Parameters.Count != 1)
                throw new Exception("SQL command $Lower requires 1 parameter: expression to be tested");
            return FormatSQL.Lower(_ParamParser.Parameters[0].ToString(), this.DatabaseType);
        }

        private string ProcessCommandContains()
        {
            if (_ParamParser.Parameters.Count != 1)
                throw new Exception("SQL command $Contains requires 1 parameter: expression to be tested");
            return FormatSQL.Contains(_ParamParser.Parameters[0].ToString(), this.DatabaseType);
        }

        private string ProcessCommandStartsWith()
        {
            if (_ParamParser.Parameters.Count != 1)
                throw new Exception("SQL command $StartsWith requires 1 parameter: expression to be tested");
            return FormatSQL.StartsWith(_ParamParser.Parameters[0].ToString(), this.DatabaseType);
        }

        private string ProcessCommandEndsWith()
        {
            if (_ParamParser.Parameters.Count != 1)
                throw new Exception("SQL command $EndsWith requires 1 parameter: expression to be tested");
            return FormatSQL.EndsWith(_ParamParser.Parameters[0].ToString(), this.DatabaseType);
        }

        private string ProcessCommandMatches()
        {
            if (_ParamParser.Parameters.Count != 1)
                throw new Exception("SQL command $Matches requires 1 parameter: expression to be tested");
            return FormatSQL.Matches(_ParamParser.Parameters[0].ToString(), this.DatabaseType);
        }

        private string ProcessCommandConditionField()
        {
            if (_ParamParser.Parameters.Count != 3)
                throw new Exception("SQL command $ConditionField requires 3 parameters: expression to be tested, true text, false text");
            return FormatSQL.ConditionField(_ParamParser.Parameters[0].ToString(), _ParamParser.Parameters[1].ToString(), _ParamParser.Parameters[2].ToString(), this.DatabaseType);
        }

        /// <summary>
        /// Takes no arguments and returns only the dialect's string concatenation operator.
        /// </summary>
        private string ProcessCommandConcat()
        {
            if (_ParamParser.Parameters.Count != 0)
                throw new Exception("SQL command Concat requires no parameters");
            return FormatSQL.ConcatinationOperator(this.DatabaseType);
        }
    }
}
