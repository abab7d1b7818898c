// Stand-in for QWhale.Editor's helper types: the editor's lines, gutter, scrolling, outlining,
// display-line mapping, custom-draw arguments and the painter handed to CustomDraw handlers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using QWhale.Common;
using QWhale.Syntax;

namespace QWhale.Editor
{
	[Flags]
	public enum DrawState
	{
		None = 0,
		Background = 1,
		Foreground = 2,
		Text = 4,
		Gutter = 8,
		Selection = 16,
		Current = 32,
		VisibleWhitespace = 64
	}

	[Flags]
	public enum GutterOptions
	{
		None = 0,
		PaintBookMarks = 1,
		LineNumbers = 2
	}

	[Flags]
	public enum OutlineOptions
	{
		None = 0,
		Tooltip = 1,
		Close = 2,
		Autoclose = 4,
		AutoExpandDepth = 8
	}

	[Flags]
	public enum SelectionOptions
	{
		None = 0,
		Persistent = 1
	}

	[Flags]
	public enum SearchOptions
	{
		None = 0,
		BackwardSearch = 1
	}

	/// <summary>
	/// The lines of an editor. Changes made here are reported to the editor (and so to its
	/// SourceStateChanged handlers) and mark it modified; they ignore Readonly.
	/// </summary>
	public class SyntaxStrings : IEnumerable
	{
		private SyntaxEdit _Owner;
		internal List<StrItem> Items = new List<StrItem>();
		private int[] _TabStops = new int[] { 4 };

		internal SyntaxStrings(SyntaxEdit Owner)
		{
			_Owner = Owner;
		}

		public int Count
		{
			get { return Items.Count; }
		}

		public string this[int Index]
		{
			get { return Items[Index].String; }
			set
			{
				Items[Index] = new StrItem(value);
				_Owner.LinesChanged(Index, Index, SourceChanges.Changed);
			}
		}

		public IStrItem GetItem(int Index)
		{
			return Items[Index];
		}

		public int GetLength(int Index)
		{
			return Items[Index].String.Length;
		}

		public void Insert(int Index, string Text)
		{
			Items.Insert(Index, new StrItem(Text));
			_Owner.LinesChanged(Index, Index, SourceChanges.Changed | SourceChanges.LineModified);
		}

		public void Add(string Text)
		{
			Insert(Items.Count, Text);
		}

		public void RemoveAt(int Index)
		{
			Items.RemoveAt(Index);
			_Owner.LinesChanged(Math.Max(0, Index - 1), Math.Max(0, Index - 1), SourceChanges.Changed);
		}

		public void Clear()
		{
			Items.Clear();
			_Owner.LinesChanged(0, 0, SourceChanges.Changed);
		}

		/// <summary>
		/// Tab widths in characters; the last width repeats.
		/// </summary>
		public int[] TabStops
		{
			get { return _TabStops; }
			set
			{
				_TabStops = value;
				_Owner.Invalidate();
			}
		}

		public IEnumerator GetEnumerator()
		{
			foreach (StrItem Item in Items)
				yield return Item.String;
		}

		/// <summary>
		/// The line with tabs expanded; Positions[i] is the column of character i, and
		/// Positions[Length] the column after the last character.
		/// </summary>
		internal string Expand(string Text, out int[] Positions)
		{
			Positions = new int[Text.Length + 1];
			System.Text.StringBuilder SB = new System.Text.StringBuilder();
			for (int i = 0; i < Text.Length; i++)
			{
				Positions[i] = SB.Length;
				if (Text[i] == '\t')
					SB.Append(' ', NextTabStop(SB.Length) - SB.Length);
				else
					SB.Append(Text[i]);
			}
			Positions[Text.Length] = SB.Length;
			return SB.ToString();
		}

		private int NextTabStop(int Column)
		{
			int Stop = 0;
			int Width = 4;
			for (int i = 0; ; i++)
			{
				if (_TabStops != null && i < _TabStops.Length && _TabStops[i] > 0)
					Width = _TabStops[i];
				Stop += Width;
				if (Stop > Column)
					return Stop;
			}
		}
	}

	/// <summary>
	/// The editor's text as a source: the lines, update batching and the edit commands.
	/// </summary>
	public class TextSource : IEditEx, INavigate
	{
		private SyntaxEdit _Owner;

		internal TextSource(SyntaxEdit Owner)
		{
			_Owner = Owner;
		}

		public SyntaxStrings Lines
		{
			get { return _Owner.Lines; }
		}

		public void BeginUpdate(UpdateReason Reason)
		{
			_Owner.BeginUpdate();
		}

		public void EndUpdate()
		{
			_Owner.EndUpdate();
		}

		/// <summary>
		/// Colour data is made on demand from each line (no lexer styles in this stand-in), so
		/// there is nothing to parse ahead.
		/// </summary>
		public void ParseToString(int Line)
		{
		}

		public void InsertBlock(string Text)
		{
			if (!_Owner.Readonly)
				_Owner.InsertText(Text);
		}

		public void InsertBlock(string[] Lines)
		{
			InsertBlock(string.Join("\n", Lines));
		}

		public void DeleteBlock(Rectangle Rect)
		{
			if (!_Owner.Readonly)
				_Owner.DeleteRange(new Point(Rect.Left, Rect.Top), new Point(Rect.Right, Rect.Bottom));
		}

		public void BreakLine()
		{
			InsertBlock("\n");
		}

		public void UnBreakLine()
		{
			int y = _Owner.Position.Y;
			if (!_Owner.Readonly && y + 1 < Lines.Count)
				_Owner.DeleteRange(new Point(Lines.GetLength(y), y), new Point(0, y + 1));
		}

		public void MoveTo(int X, int Y)
		{
			_Owner.MoveTo(X, Y);
		}
	}

	public class EditGutter
	{
		private SyntaxEdit _Owner;
		private GutterOptions _Options = GutterOptions.PaintBookMarks;
		private int _MaxLineNumberLength;
		private bool _Visible = true;

		internal EditGutter(SyntaxEdit Owner)
		{
			_Owner = Owner;
		}

		public GutterOptions Options
		{
			get { return _Options; }
			set { _Options = value; _Owner.LayoutChanged(); }
		}

		public int MaxLineNumberLength
		{
			get { return _MaxLineNumberLength; }
			set { _MaxLineNumberLength = value; _Owner.LayoutChanged(); }
		}

		public bool Visible
		{
			get { return _Visible; }
			set { _Visible = value; _Owner.LayoutChanged(); }
		}
	}

	/// <summary>
	/// The top visible display line (WindowOriginY) and the horizontal offset in pixels
	/// (WindowOriginX).
	/// </summary>
	public class EditScrolling
	{
		private SyntaxEdit _Owner;

		internal EditScrolling(SyntaxEdit Owner)
		{
			_Owner = Owner;
		}

		public int WindowOriginX
		{
			get { return _Owner.OriginX; }
			set { _Owner.SetOrigin(value, _Owner.OriginY); }
		}

		public int WindowOriginY
		{
			get { return _Owner.OriginY; }
			set { _Owner.SetOrigin(_Owner.OriginX, value); }
		}
	}

	public class EditSelection
	{
		private SelectionOptions _Options;

		public SelectionOptions Options
		{
			get { return _Options; }
			set { _Options = value; }
		}
	}

	/// <summary>
	/// Folded ranges of lines. A range set here starts collapsed and shows as one line with its
	/// Text; clicking that line expands it.
	/// </summary>
	public class EditOutlining
	{
		private SyntaxEdit _Owner;
		internal List<OutlineRange> Ranges = new List<OutlineRange>();
		private bool _AllowOutlining;
		private OutlineOptions _OutlineOptions;

		internal EditOutlining(SyntaxEdit Owner)
		{
			_Owner = Owner;
		}

		public bool AllowOutlining
		{
			get { return _AllowOutlining; }
			set { _AllowOutlining = value; }
		}

		public OutlineOptions OutlineOptions
		{
			get { return _OutlineOptions; }
			set { _OutlineOptions = value; }
		}

		public int GetOutlineRanges(IList List)
		{
			foreach (OutlineRange Range in Ranges)
				List.Add(Range);
			return Ranges.Count;
		}

		public void SetOutlineRanges(IList List)
		{
			foreach (OutlineRange Range in Ranges)
				Range.VisibleChanged = null;
			Ranges.Clear();
			if (AllowOutlining)
				foreach (OutlineRange Range in List)
				{
					Range.Visible = false;
					Range.VisibleChanged = RangeVisibleChanged;
					Ranges.Add(Range);
				}
			Ranges.Sort((a, b) => a.StartPoint.Y.CompareTo(b.StartPoint.Y));
			_Owner.OutlineChanged();
		}

		public void UnOutlineText()
		{
			SetOutlineRanges(new ArrayList());
		}

		/// <summary>
		/// True when the line lies inside a collapsed range.
		/// </summary>
		public bool IsCollapsed(int Line)
		{
			foreach (OutlineRange Range in Ranges)
				if (!Range.Visible && Line >= Range.StartPoint.Y && Line <= Range.EndPoint.Y)
					return true;
			return false;
		}

		private void RangeVisibleChanged(OutlineRange Range)
		{
			_Owner.OutlineChanged();
		}
	}

	/// <summary>
	/// Maps text lines to display lines (a collapsed range shows as one display line).
	/// </summary>
	public class EditDisplayLines
	{
		private SyntaxEdit _Owner;
		internal List<int> DisplayToLine = new List<int>();
		internal List<OutlineRange> DisplayRange = new List<OutlineRange>();
		internal int[] LineToDisplay = new int[0];
		internal bool Dirty = true;

		internal EditDisplayLines(SyntaxEdit Owner)
		{
			_Owner = Owner;
		}

		internal int Count
		{
			get { Build(); return DisplayToLine.Count; }
		}

		internal void Build()
		{
			if (!Dirty)
				return;
			Dirty = false;
			int LineCount = _Owner.Lines.Count;
			DisplayToLine.Clear();
			DisplayRange.Clear();
			LineToDisplay = new int[LineCount];
			int RangeIndex = 0;
			List<OutlineRange> Ranges = _Owner.Outlining.Ranges;
			for (int i = 0; i < LineCount; i++)
			{
				while (RangeIndex < Ranges.Count && (Ranges[RangeIndex].Visible || Ranges[RangeIndex].StartPoint.Y < i))
					RangeIndex++;
				OutlineRange Collapsed = RangeIndex < Ranges.Count && Ranges[RangeIndex].StartPoint.Y == i ? Ranges[RangeIndex] : null;
				int End = Collapsed == null ? i : Math.Min(LineCount - 1, Math.Max(i, Collapsed.EndPoint.Y));
				for (int j = i; j <= End; j++)
					LineToDisplay[j] = DisplayToLine.Count;
				DisplayToLine.Add(i);
				DisplayRange.Add(Collapsed);
				i = End;
			}
		}

		public Point PointToDisplayPoint(Point Point)
		{
			Build();
			if (LineToDisplay.Length == 0)
				return new Point(Point.X, 0);
			return new Point(Point.X, LineToDisplay[Math.Max(0, Math.Min(Point.Y, LineToDisplay.Length - 1))]);
		}

		public Point DisplayPointToPoint(int X, int Y)
		{
			Build();
			if (DisplayToLine.Count == 0)
				return new Point(X, 0);
			return new Point(X, DisplayToLine[Math.Max(0, Math.Min(Y, DisplayToLine.Count - 1))]);
		}
	}

	public class DrawInfo
	{
		public int Line { get; set; }
		public int Char { get; set; }
		public string Text { get; set; }
	}

	public class CustomDrawEventArgs : EventArgs
	{
		internal CustomDrawEventArgs(EditSyntaxPaint Painter, DrawState DrawState, DrawInfo DrawInfo, Rectangle Rect)
		{
			this.Painter = Painter;
			this.DrawState = DrawState;
			this.DrawInfo = DrawInfo;
			this.Rect = Rect;
		}

		public EditSyntaxPaint Painter { get; private set; }
		public DrawState DrawState { get; private set; }
		public DrawInfo DrawInfo { get; private set; }
		public Rectangle Rect { get; private set; }
		public bool Handled { get; set; }
	}

	public delegate void CustomDrawEvent(object sender, CustomDrawEventArgs e);

	/// <summary>
	/// Paints text for an editor; it is the sender of CustomDraw and its Painter.
	/// </summary>
	public class EditSyntaxPaint
	{
		private SyntaxEdit _Owner;
		internal Graphics Graphics;
		internal Color ForeColor;
		private static StringFormat _Format;

		internal EditSyntaxPaint(SyntaxEdit Owner)
		{
			_Owner = Owner;
		}

		public SyntaxEdit Owner
		{
			get { return _Owner; }
		}

		public Color BackColor { get; set; }

		internal static StringFormat Format
		{
			get
			{
				if (_Format == null)
				{
					_Format = (StringFormat)StringFormat.GenericTypographic.Clone();
					_Format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
				}
				return _Format;
			}
		}

		public int StringWidth(string Text)
		{
			return _Owner.StringWidth(Text);
		}

		/// <summary>
		/// Draws the first Length characters of Text at the rectangle's top left on BackColor.
		/// </summary>
		public void DrawText(string Text, int Length, Rectangle Rect)
		{
			if (Length >= 0 && Length < Text.Length)
				Text = Text.Substring(0, Length);
			using (SolidBrush Back = new SolidBrush(BackColor))
				Graphics.FillRectangle(Back, Rect.X, Rect.Y, StringWidth(Text), Rect.Height);
			using (SolidBrush Fore = new SolidBrush(ForeColor))
				Graphics.DrawString(Text, _Owner.Font, Fore, Rect.X, Rect.Y, Format);
		}

		/// <summary>
		/// Draws Text inside Rect; Opaque fills the rectangle with BackColor first.
		/// </summary>
		public void TextOut(string Text, int Length, Rectangle Rect, bool Clipped, bool Opaque)
		{
			if (Length >= 0 && Length < Text.Length)
				Text = Text.Substring(0, Length);
			if (Opaque)
				using (SolidBrush Back = new SolidBrush(BackColor))
					Graphics.FillRectangle(Back, Rect);
			using (SolidBrush Fore = new SolidBrush(ForeColor))
				Graphics.DrawString(Text, _Owner.Font, Fore, Rect.X + 2, Rect.Y, Format);
		}
	}
}
