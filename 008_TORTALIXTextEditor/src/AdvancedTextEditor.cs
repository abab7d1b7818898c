/*
 * Extends the QWhale SyntaxEdit control with line-oriented helpers: jumping to a line with context
 * above it, appending text while read-only mode is briefly lifted, deleting and inserting line
 * ranges, loading a string, and reading per-character font and color from the lexer's color data.
 * AppendText can buffer text in _InsertedText and flush it at most once every 500 ms. A caller
 * streaming output therefore needs a final call without time saving to write what is still
 * buffered. Both color-reading methods decode each stored color value through GetLexStyle into the
 * scheme's lexical styles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;

using TORTALIX.General;

using QWhale.Editor;
using QWhale.Syntax;

namespace TORTALIX.TextEditor
{
    [ToolboxBitmap(typeof(SyntaxEdit))]
    public class AdvancedTextEditor : SyntaxEdit
    {
        /// <summary>
        /// Holds text that has not been inserted yet. It grows across throttled AppendText calls
        /// and is emptied after each flush.
        /// </summary>
        private StringBuilder _InsertedText = new StringBuilder();
        /// <summary>
        /// Starts one minute in the past so the first time-saving append is never held back.
        /// </summary>
        private DateTime _LastInserted = DateTime.Now.AddMinutes(-1);

        public AdvancedTextEditor() { }

        public AdvancedTextEditor(IContainer container) : base(container) { }

        public int MaxLinesInDisplay
        {
            get
            {
                // Counts whole lines only; e.g. a client height of 400 with a 16-pixel font gives
                // 25, and integer division drops a partial line.
                return ClientHeight() / Font.Height;
            }
        }

        public void GotoLine(int LineNo, int VisibleLinesAbove)
        {
            // Puts the caret at column 0, then scrolls so the line's display row sits
            // VisibleLinesAbove rows below the top. Display rows can differ from text line
            // numbers, which is why the point is converted.
            Position = new Point(0, LineNo);
            Scrolling.WindowOriginY = DisplayLines.PointToDisplayPoint(Position).Y - VisibleLinesAbove;
        }

        public void GotoLine(int LineNo)
        {
            // Uses a third of the visible lines as context, e.g. 8 rows above for a 25-line
            // window.
            GotoLine(LineNo, this.MaxLinesInDisplay / 3);
        }

        public void Clear()
        {
            this.Lines.Clear();
            this.MoveFileBegin();
        }

        public bool IsEmpty
        {
            get
            {
                return this.Lines.Count == 0;
            }
        }

        public void AppendLine(string Text, bool TimeSaving)
        {
            this.AppendText(Text + Environment.NewLine, TimeSaving);
        }
        public void AppendLine(string Text)
        {
            this.AppendLine(Text, false);
        }

        public void AppendLine()
        {
            this.AppendLine(string.Empty, false);
        }

        public void AppendText(string Text, bool TimeSaving = false)
        {
            _InsertedText.Append(Text);
            // With TimeSaving, text is only buffered if the last flush was under 500 ms ago. The
            // next call that gets past this check writes the whole buffer.
            if (TimeSaving && _LastInserted.AddMilliseconds(500) > DateTime.Now) return;

            _LastInserted = DateTime.Now;

            // Read-only mode is lifted for the insert and restored in finally, so the editor
            // returns to its earlier mode even if the insert throws.
            bool w = this.Readonly;
            try
            {
                this.Readonly = false;
                // Moving to the end first makes the block land after all existing text.
                this.MoveFileEnd();
                ((IEditEx)this.Source).InsertBlock(_InsertedText.ToString());
                _InsertedText.Length = 0;
            }
            finally
            {
                this.Readonly = w;
            }
        }

        /// <summary>
        /// +--------+------+
        ///    Start  Count
        /// </summary>
        public void DeleteLines(int StartLine, int Count)
        {
            // Uses the same save-and-restore of Readonly as AppendText.
            bool w = Readonly;
            try
            {
                Readonly = false;
                ((IEditEx)Source).DeleteBlock(new Rectangle(0, StartLine, 0, Count));
                // When the deletion leaves the start line as the last line, the caret moves to the
                // end of the line above and the line break is removed, joining it with the
                // line below.
                if (StartLine == Source.Lines.Count - 1)
                {
                    ((INavigate)Source).MoveTo(Source.Lines.GetLength(StartLine - 1), Source.Lines.Count - 2);
                    ((IEditEx)Source).UnBreakLine();
                }
            }
            finally
            {
                Readonly = w;
            }
        }

        public void InsertLinesAt(int LineNo, string[] Lines)
        {
            bool EOFInserted = false;
            // LineNo equal to the line count means past the last line. A break at the end of the
            // last line creates an empty line there, so no break is needed after the block.
            if (LineNo == Source.Lines.Count)
            {
                MoveTo(Source.Lines.GetLength(LineNo - 1), LineNo - 1);
                ((IEditEx)Source).BreakLine();
                EOFInserted = true;
            }

            MoveTo(0, LineNo);
            ((IEditEx)Source).InsertBlock(Lines);
            // In every other case, this break separates the inserted block from the line that was
            // at LineNo.
            if (!EOFInserted)
                ((IEditEx)Source).BreakLine();
        }

        public void LoadText(string Text)
        {
            // TextStream hands the string to LoadStream one line at a time.
            this.LoadStream(new TextStream(Text));
        }

        private ILexStyle GetLexStyle(int style, ref ColorFlags state)
        {
            if (style < 0) return null;

            // The low byte is a one-based style index, where 0 means no style, and the bits above
            // it become ColorFlags. E.g. 0x0203 gives LexStyles[2] with flags 0x02.
            byte wide_id = (byte)style;
            state = (ColorFlags)(style >> 8);
            if (wide_id==0 || Lexer == null)
                return null;

            if (wide_id > 0 && wide_id - 1 < Lexer.Scheme.LexStyles.Count)
                return Lexer.Scheme.LexStyles[wide_id - 1];

            return null;
        }

        /// <summary>
        /// Retrieves the fonts and colors of all the characters in the given line
        /// </summary>
        public IEnumerable<CharFontInfo> GetLineCharFontInfo(int LineNo, int StartXPos, int Length)
        {
            ColorFlags State = 0;
            for (int CurXPos = StartXPos; CurXPos < StartXPos + Length; CurXPos++)
            {
                // The color value is read as unsigned, so its high bits become flags instead of a
                // negative number.
                int style = (ushort)Lines.GetItem(LineNo).ColorData[CurXPos];
                ILexStyle lstyle = GetLexStyle(style, ref State);
                if (lstyle == null)
                    yield return null;
                else
                    yield return new CharFontInfo(lstyle.FontStyle, lstyle.ForeColor);
            }
        }

        /// <summary>
        /// Retrieves the fonts and colors of all the characters in the given line
        /// </summary>
        public IEnumerable<CharFontInfo> GetLineCharFontInfoAdjustedForTabExpansion(int LineNo, int StartXPos, int Length, int[] TabStops)
        {
            // NewIndex maps each original character index to its column after tabs are expanded.
            int[] NewIndex = StrTools.CharacterPositionsExpandingTabs(this.Lines[LineNo], TabStops);

            List<short> NewColorData = new List<short>();
            IStrItem OlderColorData = Lines.GetItem(LineNo);
            for (int i = 0; i < OlderColorData.ColorData.Length; i++)
            {
                // Columns created by tab expansion are padded with -1, which GetLexStyle turns
                // into null.
                while (NewColorData.Count < NewIndex[i])
                    NewColorData.Add(-1);

                NewColorData.Add(OlderColorData.ColorData[i]);
            }

            ColorFlags State = 0;
            for (int CurXPos = StartXPos; CurXPos < StartXPos + Length; CurXPos++)
            {
                // Columns past the end of the expanded line yield null.
                if (CurXPos > NewColorData.Count - 1)
                    yield return null;
                else
                {
                    int style = NewColorData[CurXPos];
                    ILexStyle lstyle = GetLexStyle(style, ref State);
                    if (lstyle == null)
                        yield return null;
                    else
                        yield return new CharFontInfo(lstyle.FontStyle, lstyle.ForeColor);
                }
            }
        }

        private class TextStream : System.IO.StringReader
        {
            string _Text;
            int _CharPos = 0;
            /// <summary>
            /// The text is kept in _Text and consumed by the overridden ReadLine; the base reader
            /// only gets an empty string.
            /// </summary>
            internal TextStream(string Text) : base(string.Empty)
            {
                _Text = Text;
            }
            public override string ReadLine()
            {
                // Returns null once every character is consumed. A trailing line break therefore
                // adds no extra empty line; e.g. "a\n" reads as one line.
                if (_CharPos > _Text.Length-1)
                    return null;

                StringBuilder SB = new StringBuilder();
                for (; _CharPos < _Text.Length && (_Text[_CharPos] != '\r' && _Text[_CharPos] != '\n'); _CharPos++)
                    SB.Append(_Text[_CharPos]);

                // A \r, a \n or a \r\n ends one line. The \r is consumed first, so \r\n counts as
                // a single break.
                if (_CharPos < _Text.Length && _Text[_CharPos] == '\r')
                    _CharPos++;

                if (_CharPos < _Text.Length && _Text[_CharPos] == '\n')
                    _CharPos++;

                return SB.ToString();
            }
        }

        /// <summary>
        /// Pairs a font style with a color for one character, as yielded by the GetLineCharFontInfo
        /// methods; both values are fixed at construction.
        /// </summary>
        public class CharFontInfo
        {
            private System.Drawing.FontStyle _FontStyle;
            private System.Drawing.Color _Color;
            public CharFontInfo(System.Drawing.FontStyle FontStyle, System.Drawing.Color Color)
            {
                _FontStyle = FontStyle;
                _Color = Color;
            }

            public System.Drawing.FontStyle FontStyle
            {
                get
                {
                    return _FontStyle;
                }
            }

            public System.Drawing.Color Color
            {
                get
                {
                    return _Color;
                }
            }
        }
    }
}
