using System;
using System.Collections.Generic;
using TORTALIX.General;

namespace TORTALIX.General {
/// <summary>
/// Returns the text fields in a diff
/// </summary>
public class DiffLines {
	private DiffResult _Owner;
	private DiffType _DiffType;

	internal DiffLines(DiffResult Owner,DiffType DiffType) {
		_Owner = Owner;
		_DiffType = DiffType;
	}
	/// <summary>
	/// Gets the DiffResults object that owns this
	/// </summary>
	public DiffResult Owner {
		get {
			return _Owner;
		}
	}

	/// <summary>
	/// Gets the DiffType
	/// </summary>
	public DiffType DiffType {
		get {
			return _DiffType;
		}
	}

	List<DiffLine> _Diff = new List<DiffLine>();

	/// <summary>
	/// Get a specified line
	/// </summary>
	/// <param name="Index">the index of the line</param>
	/// <returns>DiffLine</returns>
	public DiffLine this[int Index] {
		get {
			return _Diff[Index];
		}
	}

	/// <summary>
	/// IEnumerator that can be used to iterate around lines
	/// </summary>
	/// <returns>IEnumerator"DiffLine"</returns>
	public IEnumerator<DiffLine> GetEnumerator() {
		return _Diff.GetEnumerator();
	}

	/// <summary>
	/// Gets the number of lines in this diff
	/// </summary>
	public int Count {
		get {
			return _Diff.Count;
		}
	}

	internal void Clear() {
		_Diff.Clear();
	}

	private bool _Edited = false;
	/// <summary>
	/// True if this diff has been edited
	/// </summary>
	public bool Edited {
		get {
			return _Edited;
		}
		internal set {
			_Edited = value;
			if (value == true) {
				NeedsSaving = true;
			}
		}
	}

	private bool _ChangesApplied = false;
	/// <summary>
	/// True if this diff has had changes applied to it
	/// </summary>
	public bool ChangesApplied {
		get {
			return _ChangesApplied;
		}
		internal set {
			_ChangesApplied = value;
			if (value == true) {
				NeedsSaving = true;
			}
		}
	}

	private bool _NeedsSaving = false;
	/// <summary>
	/// Get/Set a flag to say that the diff has been changed and needs saving
	/// </summary>
	public bool NeedsSaving {
		get {
			return _NeedsSaving;
		}
		set {
			_NeedsSaving = value;
		}
	}
	
	internal void Add(string Text,int LineNo,DiffLine.DiffLineState State) {
		if (Owner.BinaryMode) {
			if (_Diff.Count > 0) {
				DiffLine LastLine = _Diff[_Diff.Count-1];
				// In binary mode, bytes of the same state are gathered into one line until it
				// holds BinaryColumns bytes.
				if (LastLine.State == State && LastLine.Text.Length < Owner.BinaryColumns) {
					// Same state - change line in place and make sure it doesn't exceed
					// the number of columns
					if (State == DiffLine.DiffLineState.Empty) {
						// A gap byte is kept as a space only so the line length counts columns;
						// the text is cleared when the line is formatted.
						LastLine.Text += " ";
					} else {
						// Each byte is stored as a char holding its value, so the text length
						// equals the byte count until formatting.
						LastLine.Text += (char)Convert.ToByte(Text);
					}
					return;
				}
			}
			// Create a new line - reformat the previous line first
			BinaryDumpFormatLastLine();
			if (State == DiffLine.DiffLineState.Empty) {
				_Diff.Add(new DiffLine(" ",LineNo,State));
			} else {
				_Diff.Add(new DiffLine(((char)Convert.ToByte(Text)).ToString(),LineNo,State));
			}
		} else {
			_Diff.Add(new DiffLine(Text,LineNo,State));
		}
	}

	// We don't know the number of lines there will be until they have all been
	// added. So after all the lines have been added, process the line so they
	// are formatted correctly
	internal void BinaryDumpFormatLastLine() {
		if (_Diff.Count == 0) {
			return;
		}
		DiffLine LastLine = _Diff[_Diff.Count-1];
		if (LastLine.State == DiffLine.DiffLineState.Empty) {
			LastLine.Text = string.Empty;
		} else {
			// Turn the Text into a byte list
			List<byte> Bytes = new List<byte>();
			string Text = LastLine.Text;
			for (int LinePos=0;LinePos<Text.Length;LinePos++) {
				char C = Text[LinePos];
				// Reverses the char packing from Add; each char holds a value below 256.
				Bytes.Add((byte)C);
			}
			LastLine.Text = StrTools.ByteDumpLine(Bytes.ToArray(),Owner.BinaryView,Owner.BinaryColumns);
		}
	}

	internal void Add(string Text,int LineNo) {
		Add(Text,LineNo,DiffLine.DiffLineState.Same);
	}

	internal void Add(DiffLine DiffLine) {
		_Diff.Add(DiffLine);
	}

	internal void Insert(int Index,int LineNo,DiffLine.DiffLineState State) {
		_Diff.Insert(Index,new DiffLine(string.Empty,LineNo,State));
	}

	internal void Insert(int Index,DiffLine DiffLine) {
		_Diff.Insert(Index,DiffLine);
	}

	internal void Delete(int Index) {
		_Diff.RemoveAt(Index);
	}

	internal void ClearExpandedTabPositions() {
		foreach (DiffLine Item in this) {
			Item.ClearExpandedTabPositions();
		}
	}

	/// <summary>
	/// Search for text in the diff
	/// </summary>
	/// <param name="SearchText">The text to search for</param>
	/// <param name="IgnoreCase">True to ignore case</param>
	/// <param name="UseRegularExpressions">True to treat SearchText as a Regular Expression</param>
	/// <returns>True if found</returns>
	public bool Search(string SearchText,bool IgnoreCase,bool UseRegularExpressions) {
		System.Text.RegularExpressions.Regex Regex = null;

		if (IgnoreCase && !UseRegularExpressions) {
			// A regular expression pattern is not lowercased, so case-sensitive escapes such as
			// \D or \S keep their meaning; the regex ignores case through its options instead.
			SearchText = SearchText.ToLower();
		}
		if (UseRegularExpressions) {
			Regex = new System.Text.RegularExpressions.Regex(SearchText,IgnoreCase ? System.Text.RegularExpressions.RegexOptions.IgnoreCase : System.Text.RegularExpressions.RegexOptions.None);
		}
		foreach (DiffLine Item in this) {
			string Text;
			if (IgnoreCase) {
				Text = Item.Text.ToLower();
			} else {
				Text = Item.Text;
			}
			if (UseRegularExpressions) {
				if (Regex.IsMatch(Text)) {
					return true;
				}
			} else {
				if (Text.Contains(SearchText)) {
					return true;
				}
			}
		}
		return false;
	}


}
}
