using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

namespace TORTALIX.General
{
  public static class DataTools
  {
    /// <summary>
    /// convert a DataSet to a text table (useful for diff comparison boxes or save to text files)
    /// Note: we don't add a header with the field name or underlines: we just add the data
    /// </summary>
    /// <param name="DataSet"></param>
    /// <param name="MaxColWidth">max col width for long text - 0 means unlimited</param>
    /// <param name="TableNameLabel"></param>
    /// <returns></returns>
    public static IEnumerable<string> DataSetToTextLines(DataSet DataSet, int MaxColWidth = 50, string TableNameLabel = "Table: ")
    {
      // Puts a blank line between tables, but never before the first table or after the last one.
      bool IsFirst = true;
      foreach (DataTable Table in DataSet.Tables)
      {
        if (!IsFirst)
          yield return string.Empty;
        yield return TableNameLabel + Table.TableName;
        foreach (var Item in DataTableToTextLines(Table, MaxColWidth))
          yield return Item;
        IsFirst = false;
      }
    }

    /// <summary>
    /// convert a DataTable to text lines with aligned columns
    /// </summary>
    /// <param name="Table"></param>
    /// <param name="MaxColWidth">max col width for long text - 0 means unlimited</param>
    /// <param name="StartCol">First col to convert (0 based count)</param>
    /// <param name="EndCol">Last col to convert (0 based count)</param>
    /// <returns></returns>
    public static IEnumerable<string> DataTableToTextLines(DataTable Table, int MaxColWidth = 50, int StartCol = 0, int EndCol = -1)
    {
      // An EndCol past the last column, or -1, is clamped to the last column.
      if (EndCol == -1 || EndCol >= Table.Columns.Count - 1)
        EndCol = Table.Columns.Count - 1;

      // calculate col widths
      var ColWidths = new int[Table.Columns.Count];
      var TextCols = new List<string>[Table.Columns.Count];
      // Widths are measured across all columns, not only StartCol..EndCol, and are capped at
      // MaxColWidth unless it is below 1.
      foreach (DataRow Row in Table.Rows)
      {
        // get the max width of each col
        for (var ColIndex = 0; ColIndex < Table.Columns.Count; ColIndex++)
        {
          var Val = Row[ColIndex].ToString();
          var Width = Val.Length;
          if (Width > ColWidths[ColIndex])
          {
            // MaxColWidth: 0 = no max
            if (MaxColWidth < 1)
              ColWidths[ColIndex] = Width;
            else
              ColWidths[ColIndex] = Math.Min(Width, MaxColWidth);
          }
        }
      }

      foreach (DataRow Row in Table.Rows)
      {
        var NoLinesForRow = 1;

        // need to wrap long text cols
        for (var ColIndex = StartCol; ColIndex <= EndCol; ColIndex++)
        {
          var Val = Row[ColIndex].ToString();

          var TextColLines = MakeTextCol(Val, MaxColWidth);
          // Empty cells are stored as null and print as padding only.
          TextCols[ColIndex] = Val.Length == 0 ? null : TextColLines;
          if (TextColLines != null)
            if (TextColLines.Count > NoLinesForRow)
              NoLinesForRow = TextColLines.Count;
        }

        // output the full row line by line
        for (var LineIndex = 0; LineIndex < NoLinesForRow; LineIndex++)
        {
          var ALine = new StringBuilder();
          for (var ColIndex = StartCol; ColIndex <= EndCol; ColIndex++)
          {
            var TextColLines = TextCols[ColIndex];
            var TextColLine = TextColLines != null && TextColLines.Count > LineIndex ? TextColLines[LineIndex] : string.Empty;
            //ColWidths[ColIndex] + 1 for a space separator                        
            ALine.Append(StrTools.LeftJustify(TextColLine, ColWidths[ColIndex] + 1, ' '));
          }

          yield return ALine.ToString();
        }
      }
    }

    /// <summary>
    /// Returns null for null or empty text. MaxColWidth below 1 keeps the text on one line,
    /// otherwise it is wrapped to that width.
    /// </summary>
    private static List<string> MakeTextCol(string Text, int MaxColWidth)
    {
      if (string.IsNullOrEmpty(Text))
        return null;

      if (MaxColWidth < 1)
        return new List<string>(new string[] { Text });

      return new List<string>(StrTools.Wrap(Text, MaxColWidth));
    }
  }
}
