// Stand-in for QWhale's SyntaxEdit: an owner-drawn WinForms text editor. It shows and edits
// lines of text (caret, selection, keyboard and mouse), paints a gutter with line numbers, folds
// outline ranges, scrolls by display lines, loads, saves and finds text, and lets CustomDraw
// handlers colour each line's gutter, background and text.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using QWhale.Common;
using QWhale.Syntax;

namespace QWhale.Editor
{
	public class SyntaxEdit : Control
	{
		private static Graphics _MeasureGraphics = Graphics.FromImage(new Bitmap(1, 1));
		private SyntaxStrings _Lines;
		private TextSource _Source;
		private EditGutter _Gutter;
		private EditScrolling _Scrolling;
		private EditSelection _Selection = new EditSelection();
		private EditOutlining _Outlining;
		private EditDisplayLines _DisplayLines;
		private EditSyntaxPaint _Painter;
		private VScrollBar _VScroll;
		private HScrollBar _HScroll;
		private LanguageParser _Lexer;
		private bool _Modified;
		private bool _Readonly;
		private Point _Position;
		private Point _Anchor;
		private bool _HasSelection;
		private bool _MouseSelecting;
		private int _OriginX;
		private int _OriginY;
		private int _UpdateCount;
		private int _PendingFirst = -1;
		private int _PendingLast;
		private SourceChanges _PendingState;

		public SyntaxEdit()
		{
			_Lines = new SyntaxStrings(this);
			_Source = new TextSource(this);
			_Gutter = new EditGutter(this);
			_Scrolling = new EditScrolling(this);
			_Outlining = new EditOutlining(this);
			_DisplayLines = new EditDisplayLines(this);
			_Painter = new EditSyntaxPaint(this);
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			BackColor = SystemColors.Window;
			ForeColor = SystemColors.WindowText;
			Cursor = Cursors.IBeam;
			TabStop = true;
			_VScroll = new VScrollBar();
			_VScroll.Dock = DockStyle.Right;
			_VScroll.Cursor = Cursors.Default;
			_VScroll.Scroll += delegate { SetOrigin(_OriginX, _VScroll.Value); };
			_HScroll = new HScrollBar();
			_HScroll.Dock = DockStyle.Bottom;
			_HScroll.Cursor = Cursors.Default;
			_HScroll.Scroll += delegate { SetOrigin(_HScroll.Value, _OriginY); };
			Controls.Add(_VScroll);
			Controls.Add(_HScroll);
		}

		public SyntaxEdit(IContainer container) : this()
		{
			container.Add(this);
		}

		#region Properties
		public SyntaxStrings Lines
		{
			get { return _Lines; }
		}

		public TextSource Source
		{
			get { return _Source; }
		}

		public EditGutter Gutter
		{
			get { return _Gutter; }
		}

		public EditScrolling Scrolling
		{
			get { return _Scrolling; }
		}

		public EditSelection Selection
		{
			get { return _Selection; }
		}

		public EditOutlining Outlining
		{
			get { return _Outlining; }
		}

		public EditDisplayLines DisplayLines
		{
			get { return _DisplayLines; }
		}

		public LanguageParser Lexer
		{
			get { return _Lexer; }
			set { _Lexer = value; Invalidate(); }
		}

		public bool Modified
		{
			get { return _Modified; }
			set { _Modified = value; }
		}

		public bool Readonly
		{
			get { return _Readonly; }
			set { _Readonly = value; }
		}

		/// <summary>
		/// The background is always painted.
		/// </summary>
		public bool Transparent
		{
			get { return false; }
		}

		/// <summary>
		/// The caret: X is the character index, Y the line.
		/// </summary>
		public Point Position
		{
			get { return _Position; }
			set { MoveTo(value.X, value.Y); }
		}

		public override string Text
		{
			get
			{
				if (_Lines == null)
					return string.Empty;
				StringBuilder SB = new StringBuilder();
				for (int i = 0; i < _Lines.Count; i++)
				{
					if (i > 0)
						SB.Append(Environment.NewLine);
					SB.Append(_Lines[i]);
				}
				return SB.ToString();
			}
			set
			{
				if (_Lines != null)
					LoadStream(new StringReader(value ?? string.Empty));
			}
		}

		public int ClientHeight()
		{
			return TextArea.Height;
		}
		#endregion

		#region Events
		public event CustomDrawEvent CustomDraw;
		public event NotifyEvent SourceStateChanged;
		public event EventHandler SelectionChanged;
		public event EventHandler VerticalScroll;
		public event EventHandler HorizontalScroll;
		#endregion

		#region Moving, loading, saving and finding
		public void MoveTo(int X, int Y)
		{
			_HasSelection = false;
			SetCaret(new Point(X, Y));
		}

		public void MoveFileBegin()
		{
			MoveTo(0, 0);
		}

		public void MoveFileEnd()
		{
			int Last = Math.Max(0, _Lines.Count - 1);
			MoveTo(_Lines.Count == 0 ? 0 : _Lines.GetLength(Last), Last);
		}

		/// <summary>
		/// Replaces the text with the lines read from Reader (through ReadLine only).
		/// </summary>
		public void LoadStream(TextReader Reader)
		{
			_Lines.Items.Clear();
			string Line;
			while ((Line = Reader.ReadLine()) != null)
				_Lines.Items.Add(new StrItem(Line));
			foreach (OutlineRange Range in _Outlining.Ranges)
				Range.VisibleChanged = null;
			_Outlining.Ranges.Clear();
			_DisplayLines.Dirty = true;
			_Position = Point.Empty;
			_HasSelection = false;
			_OriginX = _OriginY = 0;
			_Modified = false;
			LayoutChanged();
		}

		public void SaveFile(string FileName, Encoding Encoding)
		{
			using (StreamWriter Writer = new StreamWriter(FileName, false, Encoding ?? Encoding.UTF8))
				Writer.Write(Text);
			_Modified = false;
		}

		public void SaveFile(string FileName)
		{
			SaveFile(FileName, Encoding.UTF8);
		}

		public bool Find(string Text)
		{
			return Find(Text, SearchOptions.None);
		}

		/// <summary>
		/// Finds Text (any case) after the selection, or before it with BackwardSearch, going on
		/// from the other end of the text, and selects it. Returns false when there is no match.
		/// </summary>
		public bool Find(string Text, SearchOptions Options)
		{
			if (string.IsNullOrEmpty(Text) || _Lines.Count == 0)
				return false;
			Point Start, End;
			GetSelection(out Start, out End);
			if ((Options & SearchOptions.BackwardSearch) == 0)
			{
				for (int n = 0; n <= _Lines.Count; n++)
				{
					int y = (End.Y + n) % _Lines.Count;
					int i = _Lines[y].IndexOf(Text, n == 0 ? End.X : 0, StringComparison.OrdinalIgnoreCase);
					if (i >= 0)
					{
						Select(new Point(i, y), new Point(i + Text.Length, y));
						return true;
					}
				}
			}
			else
			{
				for (int n = 0; n <= _Lines.Count; n++)
				{
					int y = (Start.Y - n + _Lines.Count) % _Lines.Count;
					int Limit = n == 0 ? Start.X : _Lines.GetLength(y);
					if (Limit < Text.Length)
						continue;
					int i = _Lines[y].LastIndexOf(Text, Limit - 1, StringComparison.OrdinalIgnoreCase);
					if (i >= 0)
					{
						Select(new Point(i + Text.Length, y), new Point(i, y));
						return true;
					}
				}
			}
			return false;
		}
		#endregion

		#region Caret and selection
		private Point ClampPoint(Point P)
		{
			if (_Lines.Count == 0)
				return Point.Empty;
			int y = Math.Max(0, Math.Min(P.Y, _Lines.Count - 1));
			return new Point(Math.Max(0, Math.Min(P.X, _Lines.GetLength(y))), y);
		}

		private void SetCaret(Point P)
		{
			_Position = ClampPoint(P);
			EnsureVisible();
			Invalidate();
			if (SelectionChanged != null)
				SelectionChanged(this, EventArgs.Empty);
		}

		private void Select(Point Anchor, Point Caret)
		{
			_Anchor = ClampPoint(Anchor);
			_HasSelection = true;
			SetCaret(Caret);
		}

		/// <summary>
		/// The selection in text order; both are the caret when nothing is selected.
		/// </summary>
		private void GetSelection(out Point Start, out Point End)
		{
			Start = End = _Position;
			if (!_HasSelection)
				return;
			if (_Anchor.Y < _Position.Y || (_Anchor.Y == _Position.Y && _Anchor.X < _Position.X))
				Start = _Anchor;
			else
				End = _Anchor;
		}

		private string SelectedText()
		{
			Point Start, End;
			GetSelection(out Start, out End);
			StringBuilder SB = new StringBuilder();
			for (int y = Start.Y; y <= End.Y && y < _Lines.Count; y++)
			{
				string Line = _Lines[y];
				int From = y == Start.Y ? Start.X : 0;
				int To = y == End.Y ? End.X : Line.Length;
				SB.Append(Line, From, To - From);
				if (y < End.Y)
					SB.Append(Environment.NewLine);
			}
			return SB.ToString();
		}

		private void DeleteSelection()
		{
			Point Start, End;
			GetSelection(out Start, out End);
			_HasSelection = false;
			if (Start != End)
				DeleteRange(Start, End);
		}
		#endregion

		#region Changing text
		internal void BeginUpdate()
		{
			_UpdateCount++;
		}

		internal void EndUpdate()
		{
			if (_UpdateCount > 0)
				_UpdateCount--;
			if (_UpdateCount == 0 && _PendingFirst >= 0)
			{
				int First = _PendingFirst;
				_PendingFirst = -1;
				LinesChanged(First, _PendingLast, _PendingState);
			}
		}

		/// <summary>
		/// Every text change ends here: it marks the editor modified, redraws and tells the
		/// SourceStateChanged handlers (once per update batch).
		/// </summary>
		internal void LinesChanged(int First, int Last, SourceChanges State)
		{
			_Modified = true;
			_DisplayLines.Dirty = true;
			if (_UpdateCount > 0)
			{
				if (_PendingFirst < 0)
				{
					_PendingFirst = First;
					_PendingLast = Last;
					_PendingState = State;
				}
				else
				{
					_PendingFirst = Math.Min(_PendingFirst, First);
					_PendingLast = Math.Max(_PendingLast, Last);
					_PendingState |= State;
				}
				return;
			}
			_Position = ClampPoint(_Position);
			LayoutChanged();
			if (SourceStateChanged != null)
				SourceStateChanged(this, new NotifyEventArgs(State, First, Last));
		}

		internal void OutlineChanged()
		{
			_DisplayLines.Dirty = true;
			LayoutChanged();
			if (SourceStateChanged != null)
				SourceStateChanged(this, new NotifyEventArgs(SourceChanges.OutlineModified, -1, -1));
		}

		/// <summary>
		/// Inserts Text (which may hold line breaks) at the caret and puts the caret after it.
		/// </summary>
		internal void InsertText(string Text)
		{
			bool Added = _Lines.Items.Count == 0;
			if (Added)
				_Lines.Items.Add(new StrItem(string.Empty));
			Point P = ClampPoint(_Position);
			string Line = _Lines[P.Y];
			string After = Line.Substring(P.X);
			string[] Parts = Text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
			_Lines.Items[P.Y] = new StrItem(Line.Substring(0, P.X) + Parts[0]);
			for (int i = 1; i < Parts.Length; i++)
				_Lines.Items.Insert(P.Y + i, new StrItem(Parts[i]));
			int Last = P.Y + Parts.Length - 1;
			int CaretX = _Lines.GetLength(Last);
			_Lines.Items[Last] = new StrItem(_Lines[Last] + After);
			_Position = new Point(CaretX, Last);
			_HasSelection = false;
			LinesChanged(P.Y, Last, SourceChanges.Changed | (Parts.Length > 1 || Added ? SourceChanges.LineModified : 0));
			SetCaret(_Position);
		}

		/// <summary>
		/// Deletes the text from A to B; a point past the last line means the end of the text.
		/// </summary>
		internal void DeleteRange(Point A, Point B)
		{
			if (_Lines.Count == 0)
				return;
			if (B.Y < A.Y || (B.Y == A.Y && B.X < A.X))
			{
				Point T = A;
				A = B;
				B = T;
			}
			if (B.Y >= _Lines.Count)
				B = new Point(_Lines.GetLength(_Lines.Count - 1), _Lines.Count - 1);
			A = ClampPoint(A);
			B = ClampPoint(B);
			string Head = _Lines[A.Y].Substring(0, A.X);
			string Tail = _Lines[B.Y].Substring(B.X);
			_Lines.Items.RemoveRange(A.Y + 1, B.Y - A.Y);
			_Lines.Items[A.Y] = new StrItem(Head + Tail);
			_Position = A;
			_HasSelection = false;
			LinesChanged(A.Y, A.Y, SourceChanges.Changed);
			SetCaret(A);
		}
		#endregion

		#region Scrolling and layout
		internal int OriginX
		{
			get { return _OriginX; }
		}

		internal int OriginY
		{
			get { return _OriginY; }
		}

		private Rectangle TextArea
		{
			get
			{
				int w = ClientSize.Width - (_VScroll == null ? 0 : _VScroll.Width);
				int h = ClientSize.Height - (_HScroll == null ? 0 : _HScroll.Height);
				return new Rectangle(0, 0, Math.Max(0, w), Math.Max(0, h));
			}
		}

		private int LineHeight
		{
			get { return Math.Max(1, Font.Height); }
		}

		private int VisibleRows
		{
			get { return TextArea.Height / LineHeight; }
		}

		internal int StringWidth(string Text)
		{
			if (string.IsNullOrEmpty(Text))
				return 0;
			lock (_MeasureGraphics)
				return (int)Math.Round(_MeasureGraphics.MeasureString(Text, Font, PointF.Empty, EditSyntaxPaint.Format).Width);
		}

		private int GutterWidth()
		{
			if (!_Gutter.Visible)
				return 0;
			int Width = 6;
			if ((_Gutter.Options & GutterOptions.LineNumbers) != 0)
				Width += StringWidth(new string('9', Math.Max(_Gutter.MaxLineNumberLength, _Lines.Count.ToString().Length))) + 6;
			return Width;
		}

		private int TextLeft
		{
			get { return GutterWidth() + 2 - _OriginX; }
		}

		private int MaxOriginX()
		{
			int Columns = 0;
			int[] Positions;
			foreach (StrItem Item in _Lines.Items)
				Columns = Math.Max(Columns, _Lines.Expand(Item.String, out Positions).Length);
			return Math.Max(0, (Columns + 2) * StringWidth("M") + GutterWidth() - TextArea.Width);
		}

		/// <summary>
		/// Sets the top display line and the horizontal pixel offset, raising VerticalScroll or
		/// HorizontalScroll when they change.
		/// </summary>
		internal void SetOrigin(int X, int Y)
		{
			int MaxY = Math.Max(0, _DisplayLines.Count - VisibleRows);
			Y = Math.Max(0, Math.Min(Y, MaxY));
			X = Math.Max(0, Math.Min(X, MaxOriginX()));
			bool YChanged = Y != _OriginY;
			bool XChanged = X != _OriginX;
			_OriginX = X;
			_OriginY = Y;
			UpdateScrollBars();
			Invalidate();
			if (YChanged && VerticalScroll != null)
				VerticalScroll(this, EventArgs.Empty);
			if (XChanged && HorizontalScroll != null)
				HorizontalScroll(this, EventArgs.Empty);
		}

		internal void LayoutChanged()
		{
			if (_UpdateCount > 0)
				return;
			SetOrigin(_OriginX, _OriginY);
		}

		private void UpdateScrollBars()
		{
			if (_VScroll == null)
				return;
			int Rows = Math.Max(1, VisibleRows);
			int Count = _DisplayLines.Count;
			_VScroll.Enabled = Count > Rows;
			_VScroll.Minimum = 0;
			_VScroll.Maximum = Math.Max(0, Count - 1);
			_VScroll.LargeChange = Rows;
			_VScroll.Value = Math.Max(0, Math.Min(_OriginY, _VScroll.Maximum));
			int MaxX = MaxOriginX();
			int Page = Math.Max(1, TextArea.Width);
			_HScroll.Enabled = MaxX > 0;
			_HScroll.Minimum = 0;
			_HScroll.Maximum = MaxX + Page - 1;
			_HScroll.LargeChange = Page;
			_HScroll.SmallChange = Math.Max(1, StringWidth("M"));
			_HScroll.Value = Math.Max(0, Math.Min(_OriginX, _HScroll.Maximum));
		}

		private void EnsureVisible()
		{
			if (_Lines.Count == 0)
				return;
			int Row = _DisplayLines.PointToDisplayPoint(_Position).Y;
			int Y = _OriginY;
			if (Row < Y)
				Y = Row;
			else if (Row >= Y + Math.Max(1, VisibleRows))
				Y = Row - Math.Max(1, VisibleRows) + 1;
			int X = _OriginX;
			int CaretX = CaretPixel(_Position) + _OriginX - GutterWidth();
			if (CaretX < _OriginX)
				X = CaretX;
			else if (CaretX > _OriginX + TextArea.Width - GutterWidth() - 20)
				X = CaretX - (TextArea.Width - GutterWidth()) / 2;
			SetOrigin(X, Y);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (_Lines != null)
				LayoutChanged();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			if (_Lines != null)
				LayoutChanged();
		}
		#endregion

		#region Painting
		/// <summary>
		/// Pixel x of a text point in the client area.
		/// </summary>
		private int CaretPixel(Point P)
		{
			if (_Lines.Count == 0)
				return TextLeft;
			int[] Positions;
			string Expanded = _Lines.Expand(_Lines[P.Y], out Positions);
			return TextLeft + StringWidth(Expanded.Substring(0, Positions[Math.Min(P.X, Positions.Length - 1)]));
		}

		private bool RaiseCustomDraw(DrawState State, DrawInfo Info, Rectangle Rect)
		{
			if (CustomDraw == null)
				return false;
			CustomDrawEventArgs e = new CustomDrawEventArgs(_Painter, State, Info, Rect);
			CustomDraw(_Painter, e);
			return e.Handled;
		}

		/// <summary>
		/// Each visible line is painted in passes: gutter (with line numbers), background, then
		/// text; CustomDraw handlers may set the painter's BackColor or draw the text themselves
		/// and set Handled. A collapsed range shows its Text in a box.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle Area = TextArea;
			using (SolidBrush Back = new SolidBrush(BackColor))
				g.FillRectangle(Back, Area);
			_Painter.Graphics = g;
			int GutterW = GutterWidth();
			int Height = LineHeight;
			Point SelStart, SelEnd;
			GetSelection(out SelStart, out SelEnd);
			for (int Row = 0; Row <= VisibleRows; Row++)
			{
				int d = _OriginY + Row;
				if (d >= _DisplayLines.Count)
					break;
				int Line = _DisplayLines.DisplayToLine[d];
				int y = Row * Height;
				if (GutterW > 0)
				{
					Rectangle GutterRect = new Rectangle(0, y, GutterW - 2, Height);
					g.SetClip(new Rectangle(0, 0, GutterW, Area.Height));
					_Painter.BackColor = SystemColors.Control;
					_Painter.ForeColor = SystemColors.ControlDarkDark;
					using (SolidBrush GutterBack = new SolidBrush(_Painter.BackColor))
						g.FillRectangle(GutterBack, 0, y, GutterW, Height);
					if ((_Gutter.Options & GutterOptions.LineNumbers) != 0)
					{
						DrawInfo Info = new DrawInfo { Line = Line, Char = 0, Text = (Line + 1).ToString() };
						if (!RaiseCustomDraw(DrawState.Gutter, Info, GutterRect))
							_Painter.TextOut(Info.Text, -1, GutterRect, false, true);
					}
				}
				g.SetClip(new Rectangle(GutterW, 0, Math.Max(0, Area.Width - GutterW), Area.Height));
				OutlineRange Collapsed = _DisplayLines.DisplayRange[d];
				if (Collapsed != null)
				{
					int w = StringWidth(Collapsed.Text) + 4;
					g.DrawString(Collapsed.Text, Font, SystemBrushes.GrayText, TextLeft + 2, y, EditSyntaxPaint.Format);
					g.DrawRectangle(SystemPens.GrayText, TextLeft, y, w, Height - 1);
					continue;
				}
				int[] Positions;
				string Expanded = _Lines.Expand(_Lines[Line], out Positions);
				Rectangle LineRect = new Rectangle(TextLeft, y, Math.Max(0, Area.Width - TextLeft), Height);
				_Painter.BackColor = BackColor;
				_Painter.ForeColor = ForeColor;
				if (!RaiseCustomDraw(DrawState.Background, new DrawInfo { Line = d, Char = 0, Text = Expanded }, LineRect))
					using (SolidBrush LineBack = new SolidBrush(_Painter.BackColor))
						g.FillRectangle(LineBack, GutterW, y, Area.Width - GutterW, Height);
				if (!RaiseCustomDraw(DrawState.Text | DrawState.Foreground, new DrawInfo { Line = d, Char = 0, Text = Expanded }, LineRect))
					_Painter.DrawText(Expanded, Expanded.Length, LineRect);
				if (_HasSelection && Line >= SelStart.Y && Line <= SelEnd.Y && SelStart != SelEnd)
				{
					int From = Line == SelStart.Y ? Positions[Math.Min(SelStart.X, Positions.Length - 1)] : 0;
					int To = Line == SelEnd.Y ? Positions[Math.Min(SelEnd.X, Positions.Length - 1)] : Expanded.Length;
					string Part = Expanded.Substring(From, To - From) + (Line < SelEnd.Y ? " " : string.Empty);
					_Painter.BackColor = SystemColors.Highlight;
					_Painter.ForeColor = SystemColors.HighlightText;
					_Painter.DrawText(Part, Part.Length, new Rectangle(TextLeft + StringWidth(Expanded.Substring(0, From)), y, LineRect.Width, Height));
				}
			}
			if (Focused && _Lines.Count > 0)
			{
				int Row = _DisplayLines.PointToDisplayPoint(_Position).Y - _OriginY;
				if (Row >= 0 && Row <= VisibleRows && _DisplayLines.DisplayRange[Row + _OriginY] == null)
				{
					int x = CaretPixel(_Position);
					g.DrawLine(SystemPens.WindowText, x, Row * Height, x, Row * Height + Height - 1);
				}
			}
			g.ResetClip();
			base.OnPaint(e);
		}
		#endregion

		#region Keyboard and mouse
		/// <summary>
		/// The text point under a client point (line and character index).
		/// </summary>
		private Point HitTest(int X, int Y, out OutlineRange Collapsed)
		{
			Collapsed = null;
			if (_Lines.Count == 0)
				return Point.Empty;
			int d = Math.Max(0, Math.Min(_OriginY + Y / LineHeight, _DisplayLines.Count - 1));
			Collapsed = _DisplayLines.DisplayRange[d];
			int Line = _DisplayLines.DisplayToLine[d];
			int[] Positions;
			string Expanded = _Lines.Expand(_Lines[Line], out Positions);
			int Best = 0;
			for (int i = 0; i < Positions.Length; i++)
			{
				if (TextLeft + StringWidth(Expanded.Substring(0, Positions[i])) > X)
				{
					int Left = TextLeft + StringWidth(Expanded.Substring(0, Positions[Math.Max(0, i - 1)]));
					int Right = TextLeft + StringWidth(Expanded.Substring(0, Positions[i]));
					Best = X - Left < Right - X ? Math.Max(0, i - 1) : i;
					return new Point(Best, Line);
				}
				Best = i;
			}
			return new Point(Best, Line);
		}

		private void MoveCaret(Point P, bool Extend)
		{
			if (Extend && !_HasSelection)
			{
				_Anchor = _Position;
				_HasSelection = true;
			}
			else if (!Extend)
				_HasSelection = false;
			SetCaret(P);
		}

		private Point MoveRows(Point P, int Rows)
		{
			int d = _DisplayLines.PointToDisplayPoint(P).Y + Rows;
			return new Point(P.X, _DisplayLines.DisplayPointToPoint(P.X, d).Y);
		}

		private void TypeText(string Text)
		{
			if (_Readonly)
				return;
			BeginUpdate();
			try
			{
				DeleteSelection();
				InsertText(Text);
			}
			finally
			{
				EndUpdate();
			}
			SetCaret(_Position);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.Home:
				case Keys.End:
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.Tab:
				case Keys.Enter:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled)
				return;
			Point P = _Position;
			int Length = _Lines.Count == 0 ? 0 : _Lines.GetLength(P.Y);
			int Last = Math.Max(0, _Lines.Count - 1);
			switch (e.KeyCode)
			{
				case Keys.Left:
					MoveCaret(P.X > 0 ? new Point(P.X - 1, P.Y) : P.Y > 0 ? new Point(_Lines.GetLength(P.Y - 1), P.Y - 1) : P, e.Shift);
					break;
				case Keys.Right:
					MoveCaret(P.X < Length ? new Point(P.X + 1, P.Y) : P.Y < Last ? new Point(0, P.Y + 1) : P, e.Shift);
					break;
				case Keys.Up:
					MoveCaret(MoveRows(P, -1), e.Shift);
					break;
				case Keys.Down:
					MoveCaret(MoveRows(P, 1), e.Shift);
					break;
				case Keys.PageUp:
					MoveCaret(MoveRows(P, -Math.Max(1, VisibleRows - 1)), e.Shift);
					break;
				case Keys.PageDown:
					MoveCaret(MoveRows(P, Math.Max(1, VisibleRows - 1)), e.Shift);
					break;
				case Keys.Home:
					MoveCaret(e.Control ? Point.Empty : new Point(0, P.Y), e.Shift);
					break;
				case Keys.End:
					MoveCaret(e.Control ? new Point(_Lines.Count == 0 ? 0 : _Lines.GetLength(Last), Last) : new Point(Length, P.Y), e.Shift);
					break;
				case Keys.Delete:
				case Keys.Back:
					if (_Readonly)
						break;
					if (_HasSelection && _Anchor != _Position)
						DeleteSelection();
					else if (e.KeyCode == Keys.Delete && (P.X < Length || P.Y < Last))
						DeleteRange(P, P.X < Length ? new Point(P.X + 1, P.Y) : new Point(0, P.Y + 1));
					else if (e.KeyCode == Keys.Back && (P.X > 0 || P.Y > 0))
						DeleteRange(P.X > 0 ? new Point(P.X - 1, P.Y) : new Point(_Lines.GetLength(P.Y - 1), P.Y - 1), P);
					break;
				case Keys.A:
					if (!e.Control)
						return;
					Select(Point.Empty, new Point(_Lines.Count == 0 ? 0 : _Lines.GetLength(Last), Last));
					break;
				case Keys.C:
				case Keys.X:
					if (!e.Control)
						return;
					if (_HasSelection && _Anchor != _Position)
					{
						Clipboard.SetText(SelectedText());
						if (e.KeyCode == Keys.X && !_Readonly)
							DeleteSelection();
					}
					break;
				case Keys.V:
					if (!e.Control)
						return;
					if (Clipboard.ContainsText())
						TypeText(Clipboard.GetText());
					break;
				default:
					return;
			}
			e.Handled = true;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.Handled)
				return;
			if (e.KeyChar == '\r')
				TypeText("\n");
			else if (e.KeyChar == '\t' || e.KeyChar >= ' ')
				TypeText(e.KeyChar.ToString());
			else
				return;
			e.Handled = true;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			if (e.Button != MouseButtons.Left)
				return;
			OutlineRange Collapsed;
			Point P = HitTest(e.X, e.Y, out Collapsed);
			if (Collapsed != null)
			{
				// Clicking a folded range opens it.
				Collapsed.Visible = true;
				return;
			}
			MoveCaret(P, (ModifierKeys & Keys.Shift) != 0);
			_MouseSelecting = true;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!_MouseSelecting || e.Button != MouseButtons.Left)
				return;
			OutlineRange Collapsed;
			MoveCaret(HitTest(e.X, e.Y, out Collapsed), true);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			_MouseSelecting = false;
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			SetOrigin(_OriginX, _OriginY - e.Delta / 40);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
		}
		#endregion
	}
}
