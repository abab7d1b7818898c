using System;
using System.Collections.Generic;

namespace TORTALIX.General
{
  /// <summary>
  /// Line-based diff of Lines1 against Lines2. It builds a DiffResult with both sides padded to
  /// equal length, so rows line up.
  /// </summary>
  public class Diff
  {
    /// <summary>
    /// Max lines before and after a change.
    /// </summary>
    private int _ContextLines = 5;

    /// <summary>
    /// outpur for binary view
    /// </summary>
    private ByteDumpNumberBase _BinaryView = ByteDumpNumberBase.Hex;

    /// <summary>
    /// no of bytes per line for BinaryView
    /// </summary>
    private int _BinaryColumns = 16;

    /// <summary>
    /// trim spaces at the start and end of strings
    /// </summary>
    private bool _TrimSpace = false;

    /// <summary>
    /// remove spaces to make it easier to compare eg format code
    /// </summary>
    private bool _IgnoreSpace = false;

    /// <summary>
    /// make it case independent
    /// </summary>
    private bool _IgnoreCase = false;

    /// <summary>
    /// expand tabs - tab stops are set in TabStops property
    /// </summary>
    private bool _ExpandTabs = false;

    /// <summary>
    /// Array of tab stops for expanding tabs
    /// </summary>
    private int[] _TabStops = new int[] { 4 };

    /// <summary>
    /// Compare changes line by line to see exactly what changed
    /// </summary>
    private bool _CompareDiffLines = false;

    /// <summary>
    /// Lines for the left side
    /// </summary>
    private List<string> _Lines1 = new List<string>();

    /// <summary>
    /// lines for the right side
    /// </summary>
    private List<string> _Lines2 = new List<string>();

    /// <summary>
    /// Set only while Compare runs, so the Add helpers have a target. Calling them outside Compare
    /// fails because this is null.
    /// </summary>
    private DiffResult _DiffResult;

    /// <summary>
    /// position of the next line to read for left side
    /// </summary>
    private int _FileLinePos1;

    /// <summary>
    /// position of the next line to read for right side
    /// </summary>
    private int _FileLinePos2;

    /// <summary>
    /// clear the files
    /// </summary>
    public void Clear()
    {
      Lines1.Clear();
      Lines2.Clear();
    }

    /// <summary>
    /// LInes for left side
    /// </summary>
    public List<string> Lines1
    {
      get { return _Lines1; }
    }

    /// <summary>
    /// Lines for right side
    /// </summary>
    public List<string> Lines2
    {
      get { return _Lines2; }
    }

    /// <summary>
    /// Max lines before and after a change to show in a diff result.
    /// </summary>
    public int ContextLines
    {
      get { return _ContextLines; }
      set
      {
        // The setter rejects values below 1, so a result always has at least one line of context.
        if (value < 1)
          throw new System.Exception("ContextLines must be 1 or more");
        _ContextLines = value;
      }
    }

    /// <summary>
    /// output for binary view
    /// </summary>
    public ByteDumpNumberBase BinaryView
    {
      get { return _BinaryView; }
      set { _BinaryView = value; }
    }

    /// <summary>
    /// no of bytes per line for BinaryView
    /// </summary>
    public int BinaryColumns
    {
      get { return _BinaryColumns; }
      set { _BinaryColumns = value; }
    }

    /// <summary>
    /// trim spaces at the start and end of strings
    /// </summary>
    public bool TrimSpace
    {
      get { return _TrimSpace; }
      set { _TrimSpace = value; }
    }

    /// <summary>
    /// remove spaces to make it easier to compare eg format code
    /// </summary>
    public bool IgnoreSpace
    {
      get { return _IgnoreSpace; }
      set { _IgnoreSpace = value; }
    }

    /// <summary>
    /// make it case independent
    /// </summary>
    public bool IgnoreCase
    {
      get { return _IgnoreCase; }
      set { _IgnoreCase = value; }
    }

    /// <summary>
    /// expand tabs - tab stops are set in TabStops property
    /// </summary>
    public bool ExpandTabs
    {
      get { return _ExpandTabs; }
      set { _ExpandTabs = value; }
    }

    /// <summary>
    /// Array of tab stops for expanding tabs
    /// </summary>
    public int[] TabStops
    {
      get { return _TabStops; }
      set { _TabStops = value; }
    }

    /// <summary>
    /// Compare changes line by line to see exactly what changed
    /// </summary>
    public bool CompareDiffLines
    {
      get { return _CompareDiffLines; }
      set { _CompareDiffLines = value; }
    }

    /// <summary>
    /// Compare 2 single lines
    /// </summary>
    /// <param name="String1"></param>
    /// <param name="String2"></param>
    public DiffResult CompareChars(string String1, string String2)
    {
      // Splits each string into one-character lines, so the line diff yields character positions.
      Clear();

      // add strings as char list
      foreach (char ch in String1)
        Lines1.Add(new string(ch, 1));
      foreach (char ch in String2)
        Lines2.Add(new string(ch, 1));

      return Compare(false, false, false);
    }

    /// <summary>
    /// Compare the Two lists of lines
    /// </summary>
    public DiffResult Compare(bool BinaryMode = false, bool Side1ReadOnly = false, bool Side2ReadOnly = false)
    {
      // The read positions must restart at 0 on every compare, or lines would be skipped.
      _FileLinePos1 = 0;
      _FileLinePos2 = 0;

      // keep a local reference to the result, because _DiffResult is cleared when the compare is done
      var DiffResult = new DiffResult();
      DiffResult.ContextLines = ContextLines;
      DiffResult.Side1ReadOnly = Side1ReadOnly;
      DiffResult.Side2ReadOnly = Side2ReadOnly;
      DiffResult.BinaryMode = BinaryMode;
      DiffResult.BinaryView = BinaryView;
      DiffResult.BinaryColumns = BinaryColumns;
      _DiffResult = DiffResult;
      try
      {
        // find changes in the lists
        foreach (var change in SimpleDiff.DiffTextLines(Lines1.ToArray(), Lines2.ToArray(),
          TrimSpace, IgnoreSpace, IgnoreCase, ExpandTabs, TabStops))
        {
          // add a change to the results
          AddChange(change.StartA, change.StartB, change.deletedA, change.insertedB);
        }

        // add the last unchanged lines
        AddRestOfUnchangedLines();
        // make sure the binary strings are completed
        if (BinaryMode)
        {
          // The binary dump may end mid-row, e.g. 20 bytes with 16 columns leaves a 4-byte row,
          // which must be finished off.
          DiffResult.DiffLines1.BinaryDumpFormatLastLine();
          DiffResult.DiffLines2.BinaryDumpFormatLastLine();
        }
      }
      finally
      {
        // Cleared in finally so a later stray call cannot add to a finished result.
        _DiffResult = null;
      }
      return DiffResult;
    }

    /// <summary>
    /// Add a change to the diff
    /// </summary>
    /// <param name="LinePos1"></param>
    /// <param name="LinePos2"></param>
    /// <param name="ChangeLen1"></param>
    /// <param name="ChangeLen2"></param>
    protected void AddChange(int LinePos1, int LinePos2, int ChangeLen1, int ChangeLen2)
    {
      // count the changes
      _DiffResult.ChangeCount++;

      // add unchanged lines up to this change
      AddUnchangedLines1(LinePos1);
      // Both sides are first caught up to where the change starts, and then padded, so the change
      // begins on the same row for both.
      AddUnchangedLines2(LinePos2);

      // pad out to an equal no of lines
      MakeSidesEqualLength();

      // the start of the list of lines that changed (needed for cmpare further down)
      var ListStart = _DiffResult.DiffLines1.Count;

      // the state of the changed lines
      DiffLine.DiffLineState CompareLinesState;
      // A change with lines on both sides is Changed. A change on one side only is
      // InsertedDeleted.
      if (ChangeLen1 > 0 && ChangeLen2 > 0)
        CompareLinesState = DiffLine.DiffLineState.Changed;
      else
        CompareLinesState = DiffLine.DiffLineState.InsertedDeleted;

      // add the changed lines
      for (var Index = 0; Index < ChangeLen1; Index++)
      {
        // Stops at the end of the list, so a change length that runs past the last line cannot
        // overrun.
        if (_FileLinePos1 > (_Lines1.Count - 1))
          break;
        _DiffResult.DiffLines1.Add(_Lines1[_FileLinePos1], _FileLinePos1, CompareLinesState);
        _FileLinePos1++;
      }
      for (var Index = 0; Index < ChangeLen2; Index++)
      {
        if (_FileLinePos2 > (_Lines2.Count - 1))
          break;
        _DiffResult.DiffLines2.Add(_Lines2[_FileLinePos2], _FileLinePos2, CompareLinesState);
        _FileLinePos2++;
      }

      // check for the exact changes made within a single line
      if (CompareDiffLines)
      {
        // Uses a separate Diff instance, because CompareChars clears the lists and would wipe this
        // instance's Lines1 and Lines2.
        var Diff = new Diff();
        // Only rows that have text on both sides are compared. The extra rows on the longer side
        // are left as whole-line changes.
        for (; ListStart < _DiffResult.DiffLines1.Count && ListStart < _DiffResult.DiffLines2.Count; ListStart++)
        {
          var CharDiffResult = Diff.CompareChars(_DiffResult.DiffLines1[ListStart].Text, _DiffResult.DiffLines2[ListStart].Text);
          var FirstDiff = -1;
          foreach (var CharDiffResultLine1 in CharDiffResult.Diff1(DiffType.ChangesOnlySingleSide))
          {
            // Groups each run of changed characters into one range, from its first char to the
            // char flagged EndOfChanges, e.g. chars 3 to 5.
            if (FirstDiff < 0)
              FirstDiff = CharDiffResultLine1.LineNo;
            if (CharDiffResultLine1.EndOfChanges)
            {
              _DiffResult.DiffLines1[ListStart].AddCharRange(FirstDiff, CharDiffResultLine1.LineNo);
              FirstDiff = -1;
            }
          }
          FirstDiff = -1;
          foreach (var CharDiffResultLine2 in CharDiffResult.Diff2(DiffType.ChangesOnlySingleSide))
          {
            if (FirstDiff < 0)
              FirstDiff = CharDiffResultLine2.LineNo;
            if (CharDiffResultLine2.EndOfChanges)
            {
              _DiffResult.DiffLines2[ListStart].AddCharRange(FirstDiff, CharDiffResultLine2.LineNo);
              FirstDiff = -1;
            }
          }
        }
      }

      // make side equal length after comparing the changed lines, as they may have changed on one side only
      MakeSidesEqualLength();
    }

    /// <summary>
    /// Add a change where lines are inserted
    /// </summary>
    /// <param name="LinePos1"></param>
    /// <param name="LinePos2"></param>
    /// <param name="ChangeLen"></param>
    protected void AddInsert1(int LinePos1, int LinePos2, int ChangeLen)
    {
      AddChange(LinePos1, LinePos2, ChangeLen, 0);
    }

    /// <summary>
    /// Add a change where lines are inserted
    /// </summary>
    /// <param name="LinePos1"></param>
    /// <param name="LinePos2"></param>
    /// <param name="ChangeLen"></param>
    protected void AddInsert2(int LinePos1, int LinePos2, int ChangeLen)
    {
      AddChange(LinePos1, LinePos2, 0, ChangeLen);
    }

    /// <summary>
    /// Add unchanged lines after all the changes
    /// </summary>
    protected void AddRestOfUnchangedLines()
    {
      AddUnchangedLines1(_Lines1.Count);
      AddUnchangedLines2(_Lines2.Count);
    }

    /// <summary>
    /// Add unchanged lines from _Lines1 up to a line number
    /// </summary>
    /// <param name="UpToLine"></param>
    protected void AddUnchangedLines1(int UpToLine)
    {
      while (_FileLinePos1 < UpToLine && _FileLinePos1 < _Lines1.Count)
      {
        // Uses no state argument, so these lines count as unchanged.
        _DiffResult.DiffLines1.Add(Lines1[_FileLinePos1], _FileLinePos1);
        _FileLinePos1++;
      }
    }

    /// <summary>
    /// Add unchanged lines from _Lines2 up to a line number
    /// </summary>
    /// <param name="UpToLine"></param>
    protected void AddUnchangedLines2(int UpToLine)
    {
      while (_FileLinePos2 < UpToLine && _FileLinePos2 < _Lines2.Count)
      {
        _DiffResult.DiffLines2.Add(Lines2[_FileLinePos2], _FileLinePos2);
        _FileLinePos2++;
      }
    }

    /// <summary>
    /// make sure the first columns are the same length
    ///  else tables misalign
    /// </summary>
    protected void MakeSidesEqualLength()
    {
      // add blanks to side 1
      while (_DiffResult.DiffLines1.Count < _DiffResult.DiffLines2.Count)
        _DiffResult.DiffLines1.Add(string.Empty, -1, DiffLine.DiffLineState.Empty);

      // add blanks to side 2
      while (_DiffResult.DiffLines2.Count < _DiffResult.DiffLines1.Count)
        _DiffResult.DiffLines2.Add(string.Empty, -1, DiffLine.DiffLineState.Empty);
    }
  }
}
