using System;
using System.Data;
using System.Linq;
using System.Text;
using TORTALIX.General;
using System.Data.Common;

namespace TORTALIX.Database
{
  /// <summary>
  /// Methods for updating data
  /// </summary>
  public static class DataTableUpdate
  {
    /// <summary>
    /// Return SQL values clause for the given row
    /// </summary>
    /// <returns></returns>
    public static string DataRowFieldValueToSQL(DataRow Row, int FieldIndex, bool OriginalValue)
    {
      DataRowVersion _Version;
      if (OriginalValue) _Version = DataRowVersion.Original; else _Version = DataRowVersion.Current;
      // Asking for the Original version of an Added row throws, so inserts must pass false.
      return  BuildSQL.ObjectToSQL(Row[FieldIndex, _Version]);
    }

    /// <summary>
    /// Return SQL values clause for the given row
    /// </summary>
    /// <returns></returns>
    public static string DataRowFieldValuesToSQL(DataRow Row, bool OriginalValues)
    {

      StringBuilder _SB = new StringBuilder();

      foreach (DataColumn _DC in Row.Table.Columns)
      {
        _SB.Append(DataRowFieldValueToSQL(Row, _DC.Ordinal, OriginalValues) + ", ");
      }

      if (_SB.Length > 0)
      {
        // Removes the trailing ", "; a table with no columns gives an empty list.
        _SB.Length -= 2;
      }

      return _SB.ToString();

    }

    /// <summary>
    /// Return SQL for a field reference + operator + value eg "Field1 = 'some value' or "Field2 is null".  If this is for a where clause then 'is' will be used instead of '='.
    /// </summary>
    /// <param name="Row"></param>
    /// <param name="FieldIndex">Field to use</param>
    /// <param name="IsForWhereClause">If true a where clause style assertion will be generated</param>
    /// <param name="OriginalValue">If true the old values are used</param>
    public static string DataRowFieldToSQL(DataRow Row, int FieldIndex, bool IsForWhereClause, bool OriginalValue)
    {

      string _S = DataRowFieldValueToSQL(Row, FieldIndex, OriginalValue);

      // In a where clause, null must be compared with 'is', since '= null' never matches in SQL.
      if (IsForWhereClause && _S.ToLower()=="null")
      {
        _S = " is " + _S;
      }
      else
      {
        _S = " = " + _S;
      }

      return Row.Table.Columns[FieldIndex].ColumnName + _S;
    }

    /// <summary>
    /// Sql representation of the data row [for an update statement]
    /// </summary>
    /// <param name="Row"></param>
    /// <param name="IsForWhereClause">If true a where clause style assertion will be generated [rather than an update statement]</param>
    /// <param name="OriginalValues">If true values from the old DataRow versions will be used [else they will use current values]</param>
    /// <param name="ChangedFieldsOnly">If true only include changed fields</param>
    /// <returns></returns>
    public static string DataRowToSQL(DataRow Row, bool IsForWhereClause, bool OriginalValues, bool ChangedFieldsOnly)
    {

      StringBuilder _SB = new StringBuilder();
      bool IsFirst = true;

      foreach (DataColumn DC in Row.Table.Columns)
      {

        // Equals compares boxed values, so DBNull to DBNull counts as unchanged; a row with no
        // original version throws here.
        if (!ChangedFieldsOnly || !(Row[DC, DataRowVersion.Original]).Equals(Row[DC, DataRowVersion.Current]))
        {

          if (IsFirst)
          {
            IsFirst = false;
          }
          else
          {
            if (IsForWhereClause)
            {
              _SB.Append(" and ");
            }
            else
            {
              _SB.Append(", ");
            }
          }

          _SB.Append(DataRowFieldToSQL(Row, DC.Ordinal, IsForWhereClause, OriginalValues));

        }


      }

      return _SB.ToString();

    }


    /// <summary>
    /// Sql representation of the data tables column names (in order)
    /// </summary>
    /// <param name="Table"></param>
    /// <returns></returns>
    public static string DataColumnNamesToSQL(DataTable Table)
    {
      StringBuilder _SB = new StringBuilder();

      foreach (DataColumn DC in Table.Columns)
      {
        _SB.Append(DC.ColumnName + ", ");
      }

      if (_SB.Length > 0)
      {
        _SB.Length -= 2;
      }

      return _SB.ToString();
    }

    /// <summary>
    /// SQL to update a table (based upon the state of the row)
    /// </summary>
    /// <param name="Row"></param>
    /// <param name="TableName"></param>
    public static string DataRowUpdateSQL(DataRow Row, string TableName)
    {

      switch (Row.RowState)
      {

        // new row
        case DataRowState.Added:

          // Column names and values come from the same column order, so the two lists line up by
          // position.
          return "insert into " + TableName + " (" + DataColumnNamesToSQL(Row.Table) + ") values (" + DataRowFieldValuesToSQL(Row, false) + ")";

        // deleted row
        case DataRowState.Deleted:
          // Every column's original value goes into the where clause, so the delete only hits a
          // row still holding all the values read.
          return "delete from " + TableName + " where " + DataRowToSQL(Row, true, true, false);


        // modified
        case DataRowState.Modified:
          // Only changed columns are set, while the where clause uses all original values; if
          // nothing changed, an empty string is returned.
          string _SetList = DataRowToSQL(Row, false, false, true);
          if (_SetList.Length == 0) return string.Empty;
          return "update " + TableName + " set " + _SetList + " where " + DataRowToSQL(Row, true, true, false);

        default:
          // Unchanged, detached or other states make no statement and throw.
          throw new Exception("DataRow does not need updating");
      }
    }

    /// <summary>
    /// SQL to update a table (based upon the state of the row) [uses the table name from the row]
    /// </summary>
    /// <param name="Row"></param>
    public static string DataRowUpdateSQL(DataRow Row)
    {
      string _TableName = Row.Table.TableName;

      if (_TableName == null || _TableName==string.Empty)
      {
        // Without a table name, the text before the first underscore of the first column name is
        // used, e.g. column Order_Id gives table Order.
        _TableName = Row.Table.Columns[0].ColumnName.Split("_".ToCharArray())[0];
      }

      return DataRowUpdateSQL(Row, _TableName);
    }


    /// <summary>
    /// SQL to update the given table [assumes updates, inserts and deletes in any order]
    /// </summary>
    /// <param name="Table"></param>
    public static string DataTableUpdateSQL(DataTable Table)
    {
      StringBuilder _SB = new StringBuilder();

      foreach (DataRow _Row in Table.Rows)
      {

        switch (_Row.RowState)
        {

          // added, deleted or modified
          case DataRowState.Added:
          case DataRowState.Deleted:
          case DataRowState.Modified:

            // Rows are written in table order with no sorting by kind, so statements that depend
            // on each other must already be in a working order.
            string _SQL = DataRowUpdateSQL(_Row);
            if (_SQL.Length > 0)
            {
              _SB.AppendLine(_SQL + ";");
              _SB.AppendLine();
            }
            break;
        }

      }

      return _SB.ToString();
    }


  }
}
