/*
 * Wraps a DataTable as a cursor over its rows and turns the current row into an insert or update
 * statement. Navigation methods move Position and refresh the BOF and EOF flags together.
 * FieldHelper objects, returned by the string indexer, read and write the row at the current
 * Position and record each written column in a lower-cased set of changed fields. Save needs
 * DatabaseConnection to be set first. It runs either the insert or the update text, chosen by the
 * insert-mode flag that Append or SetAsNew turns on. For inserts it then writes back the new
 * auto-increment value. Only changed columns appear in the generated SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace TORTALIX.Database
{
    public class TableHelper
    {
        private GenericDatabaseConnection _DatabaseConnection;
        private DatabaseType _DatabaseType;
        private DataTable _Table;
        /// <summary>
        /// Columns used to build the where clause of an update; they must be set before an update
        /// is saved.
        /// </summary>
        private string[] _PrimaryKeyFieldNames;
        /// <summary>
        /// Index of the current row, or -1 when there is no current row; the public setter cannot
        /// store -1, so only this class writes it.
        /// </summary>
        private int _Position;
        private bool _BOF;
        private bool _EOF;
        /// <summary>
        /// Keys are lower-cased column names, so "Name" and "NAME" count as one changed field.
        /// </summary>
        private Dictionary<string, bool> _FieldsSet = new Dictionary<string, bool>();
        /// <summary>
        /// True after Append or SetAsNew; any navigation and a successful Save turn it off.
        /// </summary>
        private bool _InsertMode;
        /// <summary>
        /// Holds at most one column name; Save writes the generated key back into this column.
        /// </summary>
        private string _AutoIncFieldName;

        /// <summary>
        /// Wraps an existing table; an empty table starts with Position -1, so both BOF and EOF are
        /// true.
        /// </summary>
        public TableHelper(DatabaseType DatabaseType, DataTable Table)
        {
            _DatabaseType = DatabaseType;
            _Table = Table;
            // The Position setter is used here because a non-empty table always has a valid row 0.
            if (Count > 0)
            {
                Position = 0;
            }
            else
            {
                _Position = -1;
            }
            SetBOF();
            SetEOF();

            // If more than one column is auto-increment, the last one in column order is kept.
            foreach (DataColumn z in _Table.Columns)
            {
                if (z.AutoIncrement)
                {
                    _AutoIncFieldName = z.ColumnName;
                }
            }
        }

        /// <summary>
        /// Builds an empty table with untyped columns, which DataTable makes string columns; no
        /// auto-increment column is detected, so AutoIncFieldName must be assigned if needed.
        /// </summary>
        public TableHelper(DatabaseType DatabaseType, string TableName, string[] FieldNames)
        {
            _DatabaseType = DatabaseType;
            _Table = new DataTable();
            _Table.TableName = TableName;
            CreateFields(FieldNames);

            _Position = -1;
            SetBOF();
            SetEOF();
        }

        /// <summary>
        /// Same as the array form, but takes one comma-separated list; "Id, Name" gives columns
        /// "Id" and "Name" because each part is trimmed.
        /// </summary>
        public TableHelper(DatabaseType DatabaseType, string TableName, string FieldNames)
        {
            _DatabaseType = DatabaseType;
            _Table = new DataTable();
            _Table.TableName = TableName;
            CreateFields(FieldNames.Split(','));

            _Position = -1;
            SetBOF();
            SetEOF();
        }

        private void CreateFields(string[] FieldNames)
        {
            foreach (string _FieldName in FieldNames)
            {
                _Table.Columns.Add(_FieldName.Trim());
            }
        }

        /// <summary>
        /// Must be assigned before Save, which throws when it is null.
        /// </summary>
        public GenericDatabaseConnection DatabaseConnection { get { return _DatabaseConnection; } set { _DatabaseConnection = value; } }

        public DatabaseType DatabaseType
        {
            get
            {
                return _DatabaseType;
            }
        }

        public DataTable Table
        {
            get
            {
                return _Table;
            }
        }

        public string TableName
        {
            get
            {
                return _Table.TableName;
            }
            set
            {
                _Table.TableName = value;
            }
        }

        /// <summary>
        /// Reads Rows[Position] directly, so with no current row (Position -1) the row lookup
        /// throws.
        /// </summary>
        public DataRow Row
        {
            get
            {
                return Table.Rows[Position];
            }
        }

        public string[] PrimaryKeyFieldNames { get { return _PrimaryKeyFieldNames; } set { _PrimaryKeyFieldNames = value; } }

        /// <summary>
        /// The setter accepts only 0 to Count-1; on an empty table every value is rejected.
        /// </summary>
        public int Position
        {
            get
            {
                return _Position;
            }
            set
            {
                if (value < 0)
                {
                    throw new Exception("Position cannot be < 0");
                }
                if (value > Count - 1)
                {
                    throw new Exception("Position beyond the end of the rows");
                }
                _Position = value;
            }
        }

        public int Count
        {
            get
            {
                return _Table.Rows.Count;
            }
        }

        public bool BOF
        {
            get
            {
                return _BOF;
            }
        }

        public bool EOF
        {
            get
            {
                return _EOF;
            }
        }

        /// <summary>
        /// True whenever Position is negative, which only happens as -1.
        /// </summary>
        private bool SetBOF()
        {
            _BOF = (Position == -1 || Position < 0);
            return BOF;
        }

        /// <summary>
        /// True when there is no row (-1) or when Position has run past the last row; for an empty
        /// table both flags end up true.
        /// </summary>
        private bool SetEOF()
        {
            _EOF = (Position == -1 || Position > Count - 1);
            return EOF;
        }

        /// <summary>
        /// Drops all rows and the changed-field record, leaving the same state as a new empty
        /// helper.
        /// </summary>
        public void Clear()
        {
            ClearSetFields();
            _Table.Rows.Clear();
            _Position = -1;
            _InsertMode = false;
            SetBOF();
            SetEOF();
        }

        /// <summary>
        /// Does nothing on an empty table, leaving Position at -1.
        /// </summary>
        public void First()
        {
            if (Count == 0)
            {
                return;
            }
            Position = 0;
            _InsertMode = false;
            SetBOF();
            SetEOF();
        }

        public void Last()
        {
            if (Count == 0)
            {
                return;
            }
            Position = Count - 1;
            _InsertMode = false;
            SetBOF();
            SetEOF();
        }

        /// <summary>
        /// Moving past the last row steps Position back to it but leaves EOF true. A loop "while
        /// (!EOF) { ...; Next(); }" therefore visits each row once. With 3 rows, Next at index 2
        /// tries 3, sets EOF and returns to 2.
        /// </summary>
        public void Next()
        {
            if (Count == 0)
            {
                return;
            }
            _InsertMode = false;
            _Position++;
            if (SetEOF())
            {
                Position--;
            }
            SetBOF();
        }

        /// <summary>
        /// Mirror of Next: stepping before row 0 returns to row 0 and leaves BOF true.
        /// </summary>
        public void Previous()
        {
            if (Count == 0)
            {
                return;
            }
            _InsertMode = false;
            _Position--;
            if (SetBOF())
            {
                Position++;
            }
            SetEOF();
        }

        /// <summary>
        /// Each access creates a new FieldHelper; it holds no row of its own and always uses the
        /// current Position.
        /// </summary>
        public FieldHelper this[string FieldName] { get { return new FieldHelper(this, FieldName); } }

        public void ClearSetFields()
        {
            _FieldsSet.Clear();

        }

        /// <summary>
        /// Marks every column as changed so Save writes the whole row; auto-increment columns are
        /// skipped unless asked for, since the database generates them.
        /// </summary>
        public void SetAllFieldsAsChanged(bool IncludeAutoinc = false)
        {
            foreach (DataColumn _Field in _Table.Columns)
            {
                if (IncludeAutoinc || !_Field.AutoIncrement)
                {
                    SetField(_Field.ColumnName);
                }
            }
        }

        /// <summary>
        /// True once any field has been written through a FieldHelper or marked by
        /// SetAllFieldsAsChanged.
        /// </summary>
        public bool HaveChanges
        {
            get
            {
                return _FieldsSet.Count > 0;
            }
        }

        public bool FieldHasBeenSet(string FieldName)
        {
            return _FieldsSet.ContainsKey(FieldName.ToLower());
        }

        /// <summary>
        /// Duplicates are ignored, so writing a field twice still lists it once in the SQL.
        /// </summary>
        private void SetField(string FieldName)
        {
            FieldName = FieldName.ToLower();
            if (!_FieldsSet.ContainsKey(FieldName))
            {
                _FieldsSet.Add(FieldName, true);
            }
        }

        /// <summary>
        /// Switches Save to insert without adding a row, so the current row is inserted as it
        /// stands.
        /// </summary>
        public void SetAsNew()
        {
            _InsertMode = true;
        }

        /// <summary>
        /// Adds a blank row, moves to it and clears the changed fields, so only the fields written
        /// afterwards are inserted.
        /// </summary>
        public void Append()
        {
            _Table.Rows.Add();
            Last();
            // Must follow Last(), because Last turns insert mode off.
            _InsertMode = true;
            ClearSetFields();
            SetBOF();
            SetEOF();
        }

        /// <summary>
        /// Removes the current row and keeps Position on a valid row. Removing the last row moves
        /// back one; emptying the table sets -1.
        /// </summary>
        private void Delete()
        {
            _Table.Rows.RemoveAt(Position);
            if (Position > Count - 1)
            {
                _Position--;
            }
            if (Count == 0)
            {
                _Position = -1;
            }
            _InsertMode = false;
            SetBOF();
            SetEOF();
        }

        // saves the record
        public void Save()
        {
            // Without a connection there is nothing to run the SQL on, so Save fails before
            // building any text.
            if (DatabaseConnection == null)
            {
                throw new Exception("You must set a DatabaseConnection");
            }
            // Insert path. If the engine supports an output clause, the insert itself returns the
            // new key. Otherwise the key is read afterwards from the connection.
            if (_InsertMode)
            {
                // insert a new record
                if (!string.IsNullOrEmpty(AutoIncFieldName) && FormatSQL.AutoIncFieldOutputInsertedCommand(DatabaseType))
                {
                    // sql uses the "output inserted" then we can run the insert sql directly
                    object result = DatabaseConnection.ReadFirstValue(GetInsertSQL(), true, null, null);
                    // The returned key is cast to int, so this path expects an integer key column.
                    this[AutoIncFieldName].AsInt = (int)result;
                }
                else
                {
                    DatabaseConnection.RunSQL(GetInsertSQL(), true, null, null);
                    if (!string.IsNullOrEmpty(AutoIncFieldName) && FormatSQL.AutoIncFieldGetLastInsertedId(DatabaseType))
                    {
                        // get the value of the last inserted autninc field
                        long result = DatabaseConnection.LastInsertedId;
                        // A zero id is treated as a failed lookup.
                        if (result == 0)
                        {
                            throw new Exception("Failed to get inserted id of autoinc field");
                        }
                        this[AutoIncFieldName].AsLong = result;
                    }
                }
            }
            else
            {
                // update
                DatabaseConnection.RunSQL(GetUpdateSQL(), true, null, null);
            }
            // Reached only if no exception occurred, so a failed save keeps insert mode. The
            // changed-field set is not cleared, so a later Save writes the same columns again.
            _InsertMode = false;
        }

        // returns the sql used by save
        public string GetSaveSQL()
        {
            // Builds the same text Save would run, without running it or changing insert mode.
            if (_InsertMode)
            {
                return GetInsertSQL();
            }
            else
            {
                return GetUpdateSQL();
            }
        }

        /// <summary>
        /// The setter also flags the DataTable column as auto-increment, so the column must already
        /// exist.
        /// </summary>
        public string AutoIncFieldName { get { return _AutoIncFieldName; } set { _Table.Columns[value].AutoIncrement = true; _AutoIncFieldName = value; } }

        /// <summary>
        /// Produces "insert into T (a, b) [output inserted.id] values (x, y)". Only changed columns
        /// are included, in table column order. Values come from the current row.
        /// </summary>
        public string GetInsertSQL()
        {
            if (string.IsNullOrEmpty(TableName))
            {
                throw new Exception("TableName has not been set");
            }
            // Needs at least one row, because the values are read from Rows[Position].
            if (Count == 0)
            {
                throw new Exception("There are no columns");
            }
            if (_FieldsSet.Count == 0)
            {
                throw new Exception("No fields have been set");
            }
            StringBuilder sql = new StringBuilder("insert into " + TableName + " (");
            foreach (DataColumn fld in _Table.Columns)
            {
                if (FieldHasBeenSet(fld.ColumnName))
                {
                    sql.Append(fld.ColumnName + ", ");
                }
            }
            // Removes the trailing ", " left by the loop. At least one column is set, so there is
            // always one to remove.
            sql.Length -= 2;
            sql.Append(")");
            // return the autoinc value of the inserted record
            if (!string.IsNullOrEmpty(AutoIncFieldName))
            {
                if (!FormatSQL.AutoIncFieldsSupported(DatabaseType))
                {
                    throw new Exception("Auto inc fields are not supported for this database type");
                }
                // The output clause sits between the column list and "values". Save reads the key
                // from it through ReadFirstValue.
                if (FormatSQL.AutoIncFieldOutputInsertedCommand(DatabaseType))
                {
                    sql.Append(" output inserted." + AutoIncFieldName);
                }
            }
            sql.Append(" values (");
            foreach (DataColumn fld in _Table.Columns)
            {
                // only include fields that have been set
                if (FieldHasBeenSet(fld.ColumnName))
                {
                    // Each value is turned into SQL text by BuildSQL.ObjectToSQL; DBNull values
                    // from cleared fields go through the same call.
                    sql.Append(BuildSQL.ObjectToSQL(_Table.Rows[Position][fld.ColumnName]) + ", ");
                }
            }
            sql.Length -= 2;
            sql.Append(")");
            return sql.ToString();
        }

        /// <summary>
        /// Produces "update T set a = x, b = y where k1 = v1 and k2 = v2". The key values come from
        /// the current row. A key column that was also written appears in both parts with the same
        /// current value.
        /// </summary>
        private string GetUpdateSQL()
        {
            if (string.IsNullOrEmpty(TableName))
            {
                throw new Exception("TableName has not been set");
            }
            if (Count == 0)
            {
                throw new Exception("There are no columns");
            }
            if (_FieldsSet.Count == 0)
            {
                throw new Exception("No fields have been set");
            }
            if (PrimaryKeyFieldNames == null || PrimaryKeyFieldNames.Length == 0)
            {
                throw new Exception("No primary key field names have been set");
            }
            StringBuilder sql = new StringBuilder("update " + TableName + " set ");
            foreach (DataColumn fld in _Table.Columns)
            {
                if (FieldHasBeenSet(fld.ColumnName))
                {
                    sql.Append(fld.ColumnName + " = " + BuildSQL.ObjectToSQL(_Table.Rows[Position][fld.ColumnName]) + ", ");
                }
            }
            // Removes the trailing ", " after the last assignment.
            sql.Length -= 2;
            sql.Append(" where ");
            foreach (string fld in PrimaryKeyFieldNames)
            {
                sql.Append(fld + " = " + BuildSQL.ObjectToSQL(_Table.Rows[Position][fld]) + " and ");
            }
            // Removes the trailing " and " (five characters) after the last key condition.
            sql.Length -= 5;
            return sql.ToString();
        }

        /// <summary>
        /// Light view of one column of the owning helper's current row; every setter also marks the
        /// column as changed.
        /// </summary>
        public class FieldHelper
        {
            private TableHelper _TableHelper;
            private string _FieldName;

            public FieldHelper(TableHelper TableHelper, string FieldName)
            {
                _TableHelper = TableHelper;
                _FieldName = FieldName;
            }

            /// <summary>
            /// Checks the raw stored value, so it is true for DBNull and not for an empty string.
            /// </summary>
            public bool IsNull
            {
                get
                {
                    return Convert.IsDBNull(_TableHelper.Table.Rows[_TableHelper.Position][_FieldName]);
                }
            }

            /// <summary>
            /// Also true for text that is empty or only whitespace, so "  " counts as empty.
            /// </summary>
            public bool IsEmpty
            {
                get
                {
                    return IsNull || string.IsNullOrWhiteSpace(AsString);
                }
            }

            /// <summary>
            /// Writes DBNull and still marks the field as changed, so Save sends a null for it.
            /// </summary>
            public void Clear()
            {
                _TableHelper.Table.Rows[_TableHelper.Position][_FieldName] = DBNull.Value;
                _TableHelper.SetField(_FieldName);
            }

            public string AsString
            {
                get
                {
                    // A null result is returned as an empty string, so callers never get null
                    // here.
                    string result = (string)FormatSQL.DBValueToValue(GenericDBDataType.String, _TableHelper.Table.Rows[_TableHelper.Position][_FieldName], _TableHelper.DatabaseType);
                    if (result == null)
                    {
                        return string.Empty;
                    }
                    else
                    {
                        return result;
                    }
                }
                set
                {
                    // Null and "" are both stored as DBNull through Clear, not as an empty string.
                    if (value == null || string.IsNullOrEmpty(value))
                    {
                        Clear();
                    }
                    else
                    {
                        _TableHelper.Table.Rows[_TableHelper.Position][_FieldName] = value;
                        _TableHelper.SetField(_FieldName);
                    }
                }
            }

            /// <summary>
            /// Getters convert with FormatSQL.DBValueToValue for the helper's database type and
            /// then cast. The setters store the value as given.
            /// </summary>
            public int AsInt
            {
                get
                {
                    return (int)FormatSQL.DBValueToValue(GenericDBDataType.Int, _TableHelper.Table.Rows[_TableHelper.Position][_FieldName], _TableHelper.DatabaseType);
                }
                set
                {
                    _TableHelper.Table.Rows[_TableHelper.Position][_FieldName] = value;
                    _TableHelper.SetField(_FieldName);
                }
            }

            public long AsLong
            {
                get
                {
                    return (long)FormatSQL.DBValueToValue(GenericDBDataType.Long, _TableHelper.Table.Rows[_TableHelper.Position][_FieldName], _TableHelper.DatabaseType);
                }
                set
                {
                    _TableHelper.Table.Rows[_TableHelper.Position][_FieldName] = value;
                    _TableHelper.SetField(_FieldName);
                }
            }

            public decimal AsDecimal
            {
                get
                {
                    // Decimal reads use the Currency conversion, not the Decimal one.
                    return (decimal)FormatSQL.DBValueToValue(GenericDBDataType.Currency, _TableHelper.Table.Rows[_TableHelper.Position][_FieldName], _TableHelper.DatabaseType);
                }
                set
                {
                    _TableHelper.Table.Rows[_TableHelper.Position][_FieldName] = value;
                    _TableHelper.SetField(_FieldName);
                }
            }

            public bool AsBool
            {
                get
                {
                    return (bool)FormatSQL.DBValueToValue(GenericDBDataType.Bool, _TableHelper.Table.Rows[_TableHelper.Position][_FieldName], _TableHelper.DatabaseType);
                }
                set
                {
                    _TableHelper.Table.Rows[_TableHelper.Position][_FieldName] = value;
                    _TableHelper.SetField(_FieldName);
                }
            }

            public DateTime AsDateTime
            {
                get
                {
                    return (DateTime)FormatSQL.DBValueToValue(GenericDBDataType.DateTime, _TableHelper.Table.Rows[_TableHelper.Position][_FieldName], _TableHelper.DatabaseType);
                }
                set
                {
                    _TableHelper.Table.Rows[_TableHelper.Position][_FieldName] = value;
                    _TableHelper.SetField(_FieldName);
                }
            }

            public Guid AsGuid
            {
                get
                {
                    return (Guid)FormatSQL.DBValueToValue(GenericDBDataType.Guid, _TableHelper.Table.Rows[_TableHelper.Position][_FieldName], _TableHelper.DatabaseType);
                }
                set
                {
                    _TableHelper.Table.Rows[_TableHelper.Position][_FieldName] = value;
                    _TableHelper.SetField(_FieldName);
                }
            }

            /// <summary>
            /// Shows "&lt;Null&gt;" for DBNull, so a null can be told apart from an empty string in
            /// output.
            /// </summary>
            public override string ToString()
            {
                if (IsNull)
                {
                    return "<Null>";
                }
                return AsString;
            }



        }
    }
}
