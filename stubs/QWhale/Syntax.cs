// Stand-in for QWhale.Syntax / QWhale.Syntax.Schemes / QWhale.Syntax.Parsers / QWhale.Common:
// the text, parser and outline types the callers name. The parsers carry only their language;
// this stand-in does no syntax colouring (every character has style 0, "no style").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using QWhale.Syntax.Schemes;

namespace QWhale.Syntax.Schemes
{
	/// <summary>
	/// The languages a parser can be set to.
	/// </summary>
	public enum Languages
	{
		Custom,
		CSharp,
		Cpp,
		CppBuilder,
		Delphi,
		DelphiForm,
		VBNet,
		VBScript,
		JScript,
		Sql,
		Batch,
		Html,
		Xml,
		Ini
	}
}

namespace QWhale.Syntax
{
	/// <summary>
	/// Font style and colour of one lexer style.
	/// </summary>
	public interface ILexStyle
	{
		FontStyle FontStyle { get; }
		Color ForeColor { get; }
	}

	/// <summary>
	/// The lexer styles of a language. The stand-in parsers define none.
	/// </summary>
	public class Scheme
	{
		private List<ILexStyle> _LexStyles = new List<ILexStyle>();

		public IList<ILexStyle> LexStyles
		{
			get { return _LexStyles; }
		}
	}

	/// <summary>
	/// A parser for one language; set as an editor's Lexer.
	/// </summary>
	public class LanguageParser
	{
		private Languages _Language = Languages.Custom;
		private Scheme _Scheme = new Scheme();

		public LanguageParser()
		{
		}

		public Languages Language
		{
			get { return _Language; }
			set { _Language = value; }
		}

		public Scheme Scheme
		{
			get { return _Scheme; }
		}
	}

	public class XmlParser : LanguageParser
	{
		public XmlParser() { Language = Languages.Xml; }
	}

	public class HtmlParser : LanguageParser
	{
		public HtmlParser() { Language = Languages.Html; }
	}

	/// <summary>
	/// Colour flags kept in the high byte of a character's colour data.
	/// </summary>
	[Flags]
	public enum ColorFlags
	{
		None = 0
	}

	/// <summary>
	/// One line of text with its per-character colour data (low byte lexer style id, high byte
	/// ColorFlags).
	/// </summary>
	public interface IStrItem
	{
		string String { get; }
		short[] ColorData { get; }
	}

	public class StrItem : IStrItem
	{
		private string _String;
		private short[] _ColorData;

		public StrItem(string String)
		{
			_String = String ?? string.Empty;
		}

		public string String
		{
			get { return _String; }
		}

		public short[] ColorData
		{
			get
			{
				// No lexer styles here: every character gets style 0.
				if (_ColorData == null || _ColorData.Length != _String.Length)
					_ColorData = new short[_String.Length];
				return _ColorData;
			}
		}
	}

	public interface IEditEx
	{
		void InsertBlock(string Text);
		void InsertBlock(string[] Lines);
		void DeleteBlock(Rectangle Rect);
		void BreakLine();
		void UnBreakLine();
	}

	public interface INavigate
	{
		void MoveTo(int X, int Y);
	}

	public enum UpdateReason
	{
		Other,
		Mass
	}

	[Flags]
	public enum SourceChanges
	{
		None = 0,
		Changed = 1,
		LineModified = 2,
		OutlineModified = 4
	}

	public class NotifyEventArgs : EventArgs
	{
		private SourceChanges _State;
		private int _FirstChanged;
		private int _LastChanged;

		public NotifyEventArgs(SourceChanges State, int FirstChanged, int LastChanged)
		{
			_State = State;
			_FirstChanged = FirstChanged;
			_LastChanged = LastChanged;
		}

		public SourceChanges State { get { return _State; } }
		public int FirstChanged { get { return _FirstChanged; } }
		public int LastChanged { get { return _LastChanged; } }
	}

	public delegate void NotifyEvent(object sender, NotifyEventArgs e);
}

namespace QWhale.Syntax.Parsers
{
	public class CsParser : LanguageParser
	{
		public CsParser() { Language = Languages.CSharp; }
	}

	public class VbParser : LanguageParser
	{
		public VbParser() { Language = Languages.VBNet; }
	}

	public class VbScriptParser : LanguageParser
	{
		public VbScriptParser() { Language = Languages.VBScript; }
	}

	public class SqlParser : LanguageParser
	{
		public SqlParser() { Language = Languages.Sql; }
	}

	public class MSSQLParser : LanguageParser
	{
		public MSSQLParser() { Language = Languages.Sql; }
	}
}

namespace QWhale.Common
{
	/// <summary>
	/// A foldable range of lines. Visible is true while the range is expanded.
	/// </summary>
	public interface IOutlineRange
	{
		Point StartPoint { get; }
		Point EndPoint { get; }
		bool Visible { get; set; }
	}

	public class OutlineRange : IOutlineRange
	{
		private Point _StartPoint;
		private Point _EndPoint;
		private string _Text = "...";
		private bool _Visible = true;

		/// <summary>
		/// Called when Visible changes, once the range belongs to an editor.
		/// </summary>
		internal Action<OutlineRange> VisibleChanged;

		public OutlineRange()
		{
		}

		public Point StartPoint
		{
			get { return _StartPoint; }
			set { _StartPoint = value; }
		}

		public Point EndPoint
		{
			get { return _EndPoint; }
			set { _EndPoint = value; }
		}

		public string Text
		{
			get { return _Text; }
			set { _Text = value; }
		}

		public bool Visible
		{
			get { return _Visible; }
			set
			{
				if (_Visible == value)
					return;
				_Visible = value;
				if (VisibleChanged != null)
					VisibleChanged(this);
			}
		}
	}
}
