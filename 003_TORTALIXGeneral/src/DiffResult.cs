using TORTALIX.General;
using System;
using System.Collections.Generic;
using System.IO;

namespace TORTALIX.General {
/// <summary>
/// Contains the results of a diff
/// </summary>
public class DiffResult {
	/// <summary>
	/// Constructor
	/// </summary>
	public DiffResult() {
		// The default is to return all lines
		_DiffLines1 = new DiffLines(this,DiffType.Full);
		// Both sides start as full diffs; partial views are built on demand from these and share
		// the same DiffLine objects.
		_DiffLines2 = new DiffLines(this,DiffType.Full);
	}
	
	/// <summary>
	/// True if there are any changes, false if not
	/// </summary>
	public bool Changes {
		get {
			return ChangeCount > 0;
		}
	}

	private int _ChangeCount = 0;
	/// <summary>
	/// Gets the number of changes found
	/// </summary>
	public int ChangeCount {
		get {
			return _ChangeCount;
		}
		internal set {
			_ChangeCount = value;
		}
	}

	private DiffLines _DiffLines1 = null;
	internal DiffLines DiffLines1 {
		get {
			return _DiffLines1;
		}
	}

	private DiffLines _DiffContext1 = null;
	private DiffLines _DiffChanges1 = null;
	private DiffLines _DiffChangesSingle1 = null;
	/// <summary>
	/// Get the specified diff
	/// </summary>
	/// <param name="DiffType">What diff to return</param>
	/// <returns>DiffLines object</returns>
	public DiffLines Diff1(DiffType DiffType) {
		switch (DiffType) {
			case DiffType.Full:
				return DiffLines1;
			case DiffType.Context:
				if (_DiffContext1 == null) {
					// Partial views are cached, so a view obtained earlier keeps its contents
					// until the cache field is cleared.
					_DiffContext1 = MakePartialDiff(DiffLines1,DiffType.Context);
				}
				return _DiffContext1;
			case DiffType.ChangesOnly:
				if (_DiffChanges1 == null) {
					_DiffChanges1 = MakePartialDiff(DiffLines1,DiffType.ChangesOnly);
				}
				return _DiffChanges1;
			case DiffType.ChangesOnlySingleSide:
				if (_DiffChangesSingle1 == null) {
					_DiffChangesSingle1 = MakePartialDiff(DiffLines1,DiffType.ChangesOnlySingleSide);
				}
				return _DiffChangesSingle1;
		}
		throw new Exception("Invalid DiffType");
	}

	private DiffLines _DiffLines2 = null;
	internal DiffLines DiffLines2 {
		get {
			return _DiffLines2;
		}
	}

	private DiffLines _DiffContext2 = null;
	private DiffLines _DiffChanges2 = null;
	private DiffLines _DiffChangesSingle2 = null;
	/// <summary>
	/// Get the specified diff
	/// </summary>
	/// <param name="DiffType">What diff to return</param>
	/// <returns>DiffLines object</returns>
	public DiffLines Diff2(DiffType DiffType) {
		switch (DiffType) {
			case DiffType.Full:
				return DiffLines2;
			case DiffType.Context:
				if (_DiffContext2 == null) {
					_DiffContext2 = MakePartialDiff(DiffLines2,DiffType.Context);
				}
				return _DiffContext2;
			case DiffType.ChangesOnly:
				if (_DiffChanges2 == null) {
					_DiffChanges2 = MakePartialDiff(DiffLines2,DiffType.ChangesOnly);
				}
				return _DiffChanges2;
			case DiffType.ChangesOnlySingleSide:
				if (_DiffChangesSingle2 == null) {
					_DiffChangesSingle2 = MakePartialDiff(DiffLines2,DiffType.ChangesOnlySingleSide);
				}
				return _DiffChangesSingle2;
		}
		throw new Exception("Invalid DiffType");
	}

	/// <summary>
	/// Clear any expanded tab positions in the lines
	/// </summary>
	public void ClearExpandedTabPositions() {
		_DiffLines1.ClearExpandedTabPositions();
		_DiffLines2.ClearExpandedTabPositions();
	}

	private int _ContextLines = 5;
	/// <summary>
	/// Get/Set the number of lines of context to display here there are differences
	/// </summary>
	public int ContextLines {
		get {
			return _ContextLines;
		}
		set {
			// Values below 1 are refused so every change gets at least one line of context.
			if (value < 1) {
				throw new Exception("ContextLines must be 1 or more");
			}
			if (_ContextLines == value) {
				return;
			}
			_ContextLines = value;
			// Only the context views depend on ContextLines; the changes-only caches stay valid.
			_DiffContext1 = null;
			_DiffContext2 = null;
			// The indicators were computed with the old context size and must be rebuilt on next
			// use.
			ClearIndicatorsPartialDiff();
		}
	}

	private bool _Side1ReadOnly = false;
	/// <summary>
	/// Gets if the 1st diff should be edited in read only mode
	/// </summary>
	public bool Side1ReadOnly {
		get {
			return _Side1ReadOnly;
		}
		internal set {
			_Side1ReadOnly = value;
		}
	}

	private bool _Side2ReadOnly = false;
	/// <summary>
	/// Gets if the 2nd diff should be edited in read only mode
	/// </summary>
	public bool Side2ReadOnly {
		get {
			return _Side2ReadOnly;
		}
		internal set {
			_Side2ReadOnly = value;
		}
	}

	private bool _BinaryMode = false;
	/// <summary>
	/// Gets if the diffs are in binary mode
	/// </summary>
	public bool BinaryMode {
		get {
			return _BinaryMode;
		}
		internal set {
			_BinaryMode = value;
		}
	}

	private ByteDumpNumberBase _BinaryView = ByteDumpNumberBase.Hex;
	/// <summary>
	/// Gets the ByteDump number format. *Only* used in the edit process so that edited lines
	/// can be formatted correctly when changes are applied
	/// </summary>
	public ByteDumpNumberBase BinaryView {
		get {
			return _BinaryView;
		}
		internal set {
			_BinaryView = value;
		}
	}

	private int _BinaryColumns = 16;
	/// <summary>
	/// Gets the ByteDump number of columns. *Only* used in the edit process so that edited lines
	/// can be formatted correctly when changes are applied
	/// </summary>
	public int BinaryColumns {
		get {
			return _BinaryColumns;
		}
		internal set {
			_BinaryColumns = value;
		}
	}

	/// <summary>
	/// Gets the last line number in either diff
	/// </summary>
	public int LastLineNo {
		get {
			// Trailing inserted-gap lines carry LineNo -1, so the search steps back to the last
			// real number.
			int L1 = FindPrevLineNo(DiffLines1,DiffLines1.Count - 1);
			int L2 = FindPrevLineNo(DiffLines2,DiffLines2.Count - 1);
			return Math.Max(L1,L2);
		}
	}

	/// <summary>
	/// Override TextReader to return the connected diff as a stream
	/// </summary>
	public class DiffStream : StringReader {
		private DiffLines _DiffLines;
		/// <summary>
		/// The base reader is given an empty string; ReadLine is replaced to read from the
		/// DiffLines instead, and other read methods are not overridden.
		/// </summary>
		internal DiffStream(DiffLines DiffLines) : base(string.Empty) {
			_DiffLines = DiffLines;
		}
		int _LinePos = -1;
		/// <summary>
		/// Returns null when there are no more lines
		/// </summary>
		public override string ReadLine() {
			// The position advances even past the end, so once null is returned every later call
			// also returns null.
			_LinePos++;
			if (_LinePos > _DiffLines.Count - 1) {
				return null;
			}
			return _DiffLines[_LinePos].Text;
		}
	}

	/// <summary>
	/// Return the text of side 1 as a Stream
	/// </summary>
	/// <returns>Stream</returns>
	public DiffStream DiffStream1(DiffType OutputType) {
		return new DiffStream(Diff1(OutputType));
	}

	/// <summary>
	/// Return the text of side 2 as a Stream
	/// </summary>
	/// <returns>Stream</returns>
	public DiffStream DiffStream2(DiffType OutputType) {
		return new DiffStream(Diff2(OutputType));
	}

	private bool _IndicatorsSet = false;
	/// <summary>
	/// Set the indicator fields used only in the "ContextContextOnly" diff type
	/// </summary>
	public void SetIndicatorsPartialDiff() {
		if (_IndicatorsSet) {
			return;
		}
		// Edited lines no longer match the computed states, so indicators from them would mark the
		// wrong regions.
		if (Edited) {
			throw new Exception("Cannot create a partial diff when the Diff has been edited");
		}
		SetIndicatorsPartialDiff(DiffLines1);
		SetIndicatorsPartialDiff(DiffLines2);
		_IndicatorsSet = true;
	}

	/// <summary>
	/// Clear the indicators on the full diff
	/// </summary>
	public void ClearIndicatorsPartialDiff() {
		_DiffContext1 = _DiffChanges1 = _DiffChangesSingle1 = null;
		_DiffContext2 = _DiffChanges2 = _DiffChangesSingle2 = null;
		if (_IndicatorsSet == false) {
			return;
		}
		foreach (DiffLine Item in DiffLines1) {
			Item.ClearIndicators();
		}
		foreach (DiffLine Item in DiffLines2) {
			Item.ClearIndicators();
		}
		_IndicatorsSet = false;
	}

	private enum ContextState {
		None,
		ContextBefore,
		InChange,
		ContextAfter
	}

	private void SetIndicatorsPartialDiff(DiffLines FullDiff) {
		ContextState ContextState = ContextState.None;
		int ContextAfterRemaining=0;	// Context Lines After Diff Remaining
		int ContextLinesProc=0;		// Furthest context lines on which first ContextBefore has been done

		// Can't use a foreach so use a for and iterate through the array
		for (int LineNo=0;LineNo<FullDiff.Count;LineNo++) {
			if (ContextState == ContextState.None || ContextState == ContextState.ContextAfter) {
				// Find if this line is going to be in a diff

				int WorkLineNo;
				// Lines already scanned ahead are not scanned again, which keeps the look-ahead
				// from repeating over long runs of equal lines.
				if (ContextLinesProc > LineNo) {
					WorkLineNo = ContextLinesProc;
				} else {
					WorkLineNo = LineNo;
				}
				// Looks ahead up to ContextLines lines for a change; e.g. with 5 context lines and
				// a change at line 12, a StartOfContextDiff is set on line 7.
				for (int InContextLineNo=WorkLineNo;InContextLineNo<=Math.Min(LineNo + _ContextLines,FullDiff.Count - 1);InContextLineNo++) {
					ContextLinesProc = InContextLineNo;
					// Beginning of a new diff?
					// If the state is changed in this line, or this line is part of the Context After then start a Context After
					if (FullDiff[InContextLineNo].State != DiffLine.DiffLineState.Same) {
						ContextState = ContextState.ContextBefore;
						FullDiff[LineNo].SetIndicator(DiffLine.Indicator.StartOfContextDiff);
						// A new change starting inside the context after the previous one merges
						// both regions into one.
						ContextAfterRemaining = 0;	// Clear before and after diff since this is a new diff
						break;
					}
				}
			}
			if (ContextState == ContextState.ContextBefore && FullDiff[LineNo].State != DiffLine.DiffLineState.Same) {
				ContextState = ContextState.InChange;
				FullDiff[LineNo].SetIndicator(DiffLine.Indicator.StartOfChanges);
			}
			if (ContextState == ContextState.InChange && FullDiff[LineNo].State == DiffLine.DiffLineState.Same) {
				ContextState = ContextState.ContextAfter;
				// The change region ends on the line before the first unchanged line.
				FullDiff[LineNo - 1].SetIndicator(DiffLine.Indicator.EndOfChanges);
				ContextAfterRemaining = _ContextLines;
			}
			if (ContextAfterRemaining > 0) {
				ContextAfterRemaining--;
				// A region still open at the last line is closed there so the Context copy always
				// stops.
				if (ContextAfterRemaining == 0 || LineNo == FullDiff.Count - 1) {
					ContextState = ContextState.None;
					FullDiff[LineNo].SetIndicator(DiffLine.Indicator.EndofContextDiff);
				}
			}
		}
	}

	private DiffLines MakePartialDiff(DiffLines FullDiff,DiffType OutputDiffType) {
		if (Edited) {
			throw new Exception("Cannot generate partial diff when diff lines have been edited");
		}
		DiffLines DiffLines = new DiffLines(this,OutputDiffType);
		bool CopyLines = false;
		switch (OutputDiffType) {
			case DiffType.Full:
				throw new Exception("MakePartialDiff cannot make another full diff");
			case DiffType.Context:
				SetIndicatorsPartialDiff();
				foreach (DiffLine Item in FullDiff) {
					if (Item.StartOfContextDiff) {
						CopyLines = true;
					}
					if (CopyLines) {
						// Lines are added by reference, so the partial view shows the same
						// DiffLine objects as the full diff.
						DiffLines.Add(Item);
						if (Item.EndofContextDiff) {
							CopyLines = false;
						}
					}
				}
				break;
			case DiffType.ChangesOnly:
				SetIndicatorsPartialDiff();
				foreach (DiffLine Item in FullDiff) {
					if (Item.StartOfChanges) {
						CopyLines = true;
					}
					if (CopyLines) {
						DiffLines.Add(Item);
						if (Item.EndOfChanges) {
							CopyLines = false;
						}
					}
				}
				break;
			case DiffType.ChangesOnlySingleSide:
				for(int LineNo=0;LineNo<FullDiff.Count;LineNo++) {
					if (FullDiff[LineNo].State == DiffLine.DiffLineState.Changed || FullDiff[LineNo].State == DiffLine.DiffLineState.InsertedDeleted) {
						DiffLines.Add(FullDiff[LineNo]);
						// Following Diff Item not Changed or Inserted/Deleted -> End of changes
						if (LineNo < FullDiff.Count - 1 && FullDiff[LineNo + 1].State != DiffLine.DiffLineState.Changed && FullDiff[LineNo + 1].State != DiffLine.DiffLineState.InsertedDeleted) {
							DiffLines[DiffLines.Count - 1].SetIndicator(DiffLine.Indicator.EndOfChanges);
						}
					}
				}
				if (DiffLines.Count > 0) {
					// The last collected line always ends a run, covering a run that reaches the
					// end of the file.
					DiffLines[DiffLines.Count - 1].SetIndicator(DiffLine.Indicator.EndOfChanges);
				}
				break;
			default:
				throw new Exception("Invalid DiffType");
		}
		return DiffLines;
	}

	/// <summary>
	/// True if the diff has been edited. Only valid with a DiffType.Full
	/// </summary>
	public bool Edited {
		get {
			return _DiffLines1.Edited || _DiffLines2.Edited;
		}
	}

	/// <summary>
	/// True if any ChangeXXX function has been called. Only valid with a DiffType.Full
	/// </summary>
	public bool ChangesApplied {
		get {
			return _DiffLines1.ChangesApplied || _DiffLines2.ChangesApplied;
		}
	}

	/// <summary>
	/// True if the either diff needs saving
	/// </summary>
	public bool NeedsSaving {
		get {
			return _DiffLines1.NeedsSaving || _DiffLines2.NeedsSaving;
		}
	}

	/// <summary>
	/// Insert blank lines into the 1st diff
	/// </summary>
	/// <param name="LinePos">The position at which it is going to be inserted *after*, 0 to insert at the top of the file, it cannot be negative</param>
	/// <param name="Count">Must be greater then zero</param>
	public void InsertLines1(int LinePos,int Count) {
		InsertLines(DiffLines1,LinePos,Count);
	}

	/// <summary>
	/// Insert blank lines into the 2nd diff
	/// </summary>
	/// <param name="LinePos">The position at which it is going to be inserted *after*, 0 to insert at the top of the file, it cannot be negative</param>
	/// <param name="Count">Must be greater then zero</param>
	public void InsertLines2(int LinePos,int Count) {
		InsertLines(DiffLines2,LinePos,Count);
	}

	/// <summary>
	/// Insert blank lines into the supplied diff
	/// </summary>
	/// <param name="LinePos">The position at which it is going to be inserted *after*, 0 to insert at the top of the file, it cannot be negative</param>
	/// <param name="Count">Must be greater then zero</param>
	public void InsertLines(DiffLines DiffLines,int LinePos,int Count) {
		if (DiffLines.Owner != this) {
			throw new Exception("DiffLines does not belong to this instance");
		} else if (DiffLines.DiffType != DiffType.Full) {
			throw new Exception("Only a full diff can be edited");
		} else if (LinePos < 0) {
			throw new Exception("InsertLines LinePos must be >= 0");
		} else if (LinePos > DiffLines.Count) {
			throw new Exception("InsertLines LinePos is too large");
		} else if (Count < 1) {
			throw new Exception("InsertLines Count must be > 0");
		}

		DiffLines.Edited = true;
		ClearIndicatorsPartialDiff();
		
		// Insert the lines
		int LineNo = FindPrevLineNo(DiffLines,LinePos - 1) + 1;
		for (int i=0;i<Count;i++) {
			// New blank lines get numbers following the previous real line; e.g. inserting 2 lines
			// after line 9 numbers them 10 and 11 and shifts the rest up by 2.
			DiffLines.Insert(LinePos + i,LineNo,DiffLine.DiffLineState.Edited);
			LineNo++;
		}

		// Increment the rest of the line numbers
		IncRestofLineNumbers(DiffLines,LinePos + Count,Count);
	}

	/// <summary>
	/// Delete lines from the 1st diff
	/// </summary>
	/// <param name="LinePos">The position of the first line to be deleted</param>
	/// <param name="Count">The number of lines to be deleted</param>
	public void DeleteLines1(int LinePos,int Count) {
		DeleteLines(DiffLines1,LinePos,Count);
	}

	/// <summary>
	/// Delete lines from the 2nd diff
	/// </summary>
	/// <param name="LinePos">The position of the first line to be deleted</param>
	/// <param name="Count">The number of lines to be deleted</param>
	public void DeleteLines2(int LinePos,int Count) {
		DeleteLines(DiffLines2,LinePos,Count);
	}

	/// <summary>
	/// Delete lines from the supplied diff
	/// </summary>
	/// <param name="LinePos">The position of the first line to be deleted</param>
	/// <param name="Count">The number of lines to be deleted</param>
	public void DeleteLines(DiffLines DiffLines,int LinePos,int Count) {
		if (DiffLines.Owner != this) {
			throw new Exception("DiffLines does not belong to this instance");
		} else if (DiffLines.DiffType != DiffType.Full) {
			throw new Exception("Only a full diff can be edited");
		} else if (LinePos < 0) {
			throw new Exception("DeleteLines LinePos must be >= 0");
		} else if (LinePos > DiffLines.Count - 1) {
			throw new Exception("DeleteLines LinePos is too large");
		} else if (Count < 1) {
			throw new Exception("DeleteLines Count must be > 0");
		}

		DiffLines.Edited = true;
		ClearIndicatorsPartialDiff();
		
		// Delete the lines

		// Note: When I wrote the following it I thought that if a line was deleted from the middle of a diff the line numbers were renumbered from there
		// consumming the gap, i.e the following SetOne would not be correct because it assumes that the line numbers of everything past the deletion need
		// modifying (incrementing line numbers by a negative amount) but in fact they will already have been renumbered correctly. However I am loath to
		// modify the following because I worked it out once and it works, however it will now only *reduce* the line numbers by 1 when it could be a lot
		// of lines, hence a second call to incrementing all the line numbers

		// NB: This behaviour means that if a line is deleted, there is no way to tell which line was actually deleted. Changing this to renumbering all the
		// lines and then re-numbering by the required changes in the IncRestofLineNumbers method would solve this, this would make the computation much
		// longer, however since WinDiffUI only allows single line deletion I don't think this is a problem for this application.
		int Deleted = 0;
		for (int i=LinePos;i< LinePos + Count;i++) {
			// Always reads LinePos because each delete shifts the next line into that slot; gap
			// lines with no file line do not count toward the renumbering.
			if (DiffLines[LinePos].State != DiffLine.DiffLineState.Empty) {
				Deleted++;
			}
			DiffLines.Delete(LinePos);
		}

		// Decrement the rest of the line numbers
		IncRestofLineNumbers(DiffLines,LinePos,0 - Deleted);
	}

	/// <summary>
	/// Specify lines have been edited in the 1st diff
	/// </summary>
	/// <param name="LinePos">The position of the first line edited</param>
	/// <param name="Count">The number of lines edited</param>
	public void EditedLines1(int LinePos,int Count) {
		EditedLines(DiffLines1,LinePos,Count);
	}

	/// <summary>
	/// Specify lines have been edited in the 2nd diff
	/// </summary>
	/// <param name="LinePos">The position of the first line edited</param>
	/// <param name="Count">The number of lines edited</param>
	public void EditedLines2(int LinePos,int Count) {
		EditedLines(DiffLines2,LinePos,Count);
	}

	/// <summary>
	/// Specify lines have been edited in the supplied diff
	/// </summary>
	/// <param name="LinePos">The position of the first line edited</param>
	/// <param name="Count">The number of lines edited</param>
	public void EditedLines(DiffLines DiffLines,int LinePos,int Count) {
		if (DiffLines.Owner != this) {
			throw new Exception("DiffLines does not belong to this instance");
		} else if (DiffLines.DiffType != DiffType.Full) {
			throw new Exception("Only a full diff can be edited");
		} else if (LinePos < 0) {
			throw new Exception("EditedLines LinePos must be >= 0");
		} else if (LinePos > DiffLines.Count - 1) {
			throw new Exception("EditedLines LinePos is too large");
		} else if (Count < 1) {
			throw new Exception("EditedLines Count must be > 0");
		}

		DiffLines.Edited = true;
		ClearIndicatorsPartialDiff();
		
		// Mark the lines as edited
		for (int i=LinePos;i< LinePos + Count;i++) {
			// An Empty line is a gap with no real line number; editing it turns it into a real
			// line, so it gets a number and everything after it moves up one.
			if (DiffLines[i].State == DiffLine.DiffLineState.Empty) {
				// Line was deleted, so re-insert
				DiffLines[i].LineNo = FindPrevLineNo(DiffLines,i) + 1;
				IncRestofLineNumbers(DiffLines,i + 1,1);
			}
			DiffLines[i].State = DiffLine.DiffLineState.Edited;
		}

	}
	
	/// <summary>
	/// Copy the changes from 1 to 2
	/// </summary>
	/// <param name="LinePos">The position to start copying from</param>
	/// <param name="LinesChanged">The number of lines changed</param>
	/// <param name="LinesDeleted">The number of lines deleted from include dest</param>
	public void CopyChanges1To2(int LinePos,out int LinesChanged,out int LinesDeleted) {
		CopyChanges(DiffLines1,DiffLines2,LinePos,out LinesChanged,out LinesDeleted);
	}
	
	/// <summary>
	/// Copy the changes from 2 to 1
	/// </summary>
	/// <param name="LinePos">The position to start copying from</param>
	/// <param name="LinesChanged">The number of lines changed</param>
	/// <param name="LinesDeleted">The number of lines deleted from include dest</param>
	public void CopyChanges2To1(int LinePos,out int LinesChanged,out int LinesDeleted) {
		CopyChanges(DiffLines2,DiffLines1,LinePos,out LinesChanged,out LinesDeleted);
	}
	
	/// <summary>
	/// Copy the changes from index to destination
	/// </summary>
	/// <param name="Source">Which diff to copy from</param>
	/// <param name="Dest">Which diff to copy to</param>
	/// <param name="LinePos">The position (in lines) to copy changes from</param>
	public int CopyChanges(DiffLines Source,DiffLines Dest,int LinePos,out int LinesChanged,out int LinesDeleted) {
		if (LinePos > Source.Count - 1) {
			throw new Exception("CopyChanges LinePos is too large");
		} else if (LinePos > Dest.Count - 1) {
			throw new Exception("CopyChanges LinePos is too large");
		} else if (Source[LinePos].HasChanges == false) {
			throw new Exception("CopyChanges no change at this position");
		}

		// Find the beginning of the changes
		while (LinePos > 0 && Source[LinePos - 1].HasChanges) {
			LinePos--;
		}

		int Index = LinePos;

		// Copy the changes
		UndoData UndoData = new UndoData();
		UndoData.LeftToRight = Source == _DiffLines1;
		LinesChanged = 0;
		LinesDeleted = 0;
		int LineNosInc = 0;

		// The loop ends at the first line without changes or at the end of the shorter side.
		while(Index < Source.Count && Index < Dest.Count && Source[Index].HasChanges) {
			if (Source[Index].State == DiffLine.DiffLineState.Changed ||
				Source[Index].State == DiffLine.DiffLineState.InsertedDeleted) {
				UndoData.Deleted.Push(false);
				UndoData.DestText.Push(Dest[Index].Text);
				UndoData.SourceStates.Push(Source[Index].State);
				UndoData.DestStates.Push(Dest[Index].State);
				UndoData.DestLinesNos.Push(Dest[Index].LineNo);
				Dest[Index].Text = Source[Index].Text;
				Source[Index].State = DiffLine.DiffLineState.Same;
				if (Dest[Index].State == DiffLine.DiffLineState.Empty) {
					// A gap in the destination becomes a real line, so it takes the next number
					// and the lines after it shift up.
					Dest[Index].LineNo = FindPrevLineNo(Dest,Index) + 1;
					LineNosInc++;
				}
				Dest[Index].State = DiffLine.DiffLineState.Same;
				LinesChanged++;
				Index++;
			} else if (Source[Index].State == DiffLine.DiffLineState.Empty) {
				UndoData.Deleted.Push(true);
				UndoData.SourceDiffLines.Push(Source[Index]);
				UndoData.DestDiffLines.Push(Dest[Index]);
				// Gap on the source side means the destination line is removed; both sides drop
				// the row so they stay aligned, and Index is not advanced.
				Source.Delete(Index);
				Dest.Delete(Index);
				LinesDeleted++;
			} else {
				throw new Exception("Invalid DiffLine state");
			}
		}

		// Net shift for the lines after the block; e.g. 3 lines removed and 1 gap filled gives -2.
		int LineNosIncTotal = 0 - LinesDeleted + LineNosInc;
		UndoData.LineNosInc = LineNosIncTotal;
		// Increment the rest of the lines by the deleted lines
		IncRestofLineNumbers(Dest,Index,LineNosIncTotal);

		// Clear indicators because lines have changed
		ClearIndicatorsPartialDiff();

		// Changes have been applied - so this file needs saving
		Dest.ChangesApplied = true;
		// One copied block counts as one resolved change, whatever its length.
		ChangeCount--;

		// Save the undo data (so we can undo this operaion)
		UndoData.Index = Index;
		// Undo entries must be applied in reverse order; the stack ensures only the latest copy is
		// undone first.
		_UndoStack.Push(UndoData);

		return LinePos;
	}

	private class UndoData {
		public bool LeftToRight;
		public int Index;
		public int LineNosInc;		// Number of lines inserted or deleted
		public Stack<bool> Deleted = new Stack<bool>();
		public Stack<string> SourceText = new Stack<string>();
		public Stack<string> DestText = new Stack<string>();
		public Stack<DiffLine.DiffLineState> SourceStates = new Stack<DiffLine.DiffLineState>();
		public Stack<DiffLine.DiffLineState> DestStates = new Stack<DiffLine.DiffLineState>();
		public Stack<int> DestLinesNos = new Stack<int>();
		public Stack<DiffLine> SourceDiffLines = new Stack<DiffLine>();
		public Stack<DiffLine> DestDiffLines = new Stack<DiffLine>();
	}

	private Stack<UndoData> _UndoStack = new Stack<UndoData>();

	/// <summary>
	/// Undo the last CopyChanges
	/// </summary>
	public void UndoCopyChanges() {
		// Popping an empty stack throws, so callers should only undo after a copy.
		UndoData UndoData = _UndoStack.Pop();
		if (UndoData.LeftToRight) {
			UndoCopyChanges(UndoData,DiffLines1,DiffLines2);
		} else {
			UndoCopyChanges(UndoData,DiffLines2,DiffLines1);
		}
	}

	private void UndoCopyChanges(UndoData UndoData,DiffLines Source,DiffLines Dest) {
		ChangeCount++;
		ClearIndicatorsPartialDiff();
		int Index = UndoData.Index;

		// Decrement the rest of the lines by the deleted lines
		IncRestofLineNumbers(Dest,Index,0 - UndoData.LineNosInc);

		while(UndoData.Deleted.Count > 0) {
			if (UndoData.Deleted.Pop() == false) {
				// Entries are popped in reverse order, so Index walks backwards from the end of
				// the block to restore each line.
				Index--;
				Dest[Index].State = UndoData.DestStates.Pop();
				Dest[Index].LineNo = UndoData.DestLinesNos.Pop();
				Source[Index].State = UndoData.SourceStates.Pop();
				Dest[Index].Text = UndoData.DestText.Pop();
			} else {
				// Re-inserting at the same Index restores deleted rows in their original order
				// because they were pushed front to back.
				Source.Insert(Index,UndoData.SourceDiffLines.Pop());
				Dest.Insert(Index,UndoData.DestDiffLines.Pop());
			}
		}
	}

	private int FindPrevLineNo(DiffLines DiffLines,int StartPos) {
		for (int LinePos=StartPos;LinePos>=0;LinePos--) {
			// A LineNo of -1 marks a line with no real number, such as a gap.
			if (DiffLines[LinePos].LineNo > -1) {
				return DiffLines[LinePos].LineNo;
			}
		}
		return -1;
	}

	private void IncRestofLineNumbers(DiffLines DiffLines,int StartPos,int Increment) {
		for (int LinePos=StartPos;LinePos<DiffLines.Count;LinePos++) {
			if (DiffLines[LinePos].LineNo > -1) {
				// Lines numbered -1 keep that value so they stay marked as gaps.
				DiffLines[LinePos].LineNo += Increment;
			}
		}
	}
}
}
