/*
 * Turns database-neutral requests into SQL text, column type names and provider parameter objects
 * for four back ends: Access, SQL Server, MySQL and SQLite. Almost every public method is a switch
 * on a DatabaseType argument. Cases it does not handle throw, either with the shared "Database
 * type not supported" text or with NotImplementedException, so an unsupported feature only shows
 * up at run time. Create and drop methods rebuild the same object names, such as
 * TableName_IndexName_key, so each pair must keep matching. Values flow one way through
 * ValueToDBValue and the GenericDBDataTypeTo* mappers into GenericDBParameterToDBParameter, and
 * come back through DBValueToValue. The only mutable state is the static UnicodeTextFields switch.
 */
using TORTALIX.General;
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Text;
using MySql.Data.MySqlClient;

namespace TORTALIX.Database
{
    /// <summary>
    /// Every member is static and none opens a connection; the methods only build strings, flags
    /// and parameter objects for a caller to run. Because the UnicodeTextFields setting is static,
    /// one value applies to all callers in the process.
    /// </summary>
    public static class FormatSQL
    {

        /// <summary>
        /// Shared message for the default of each switch and for known back ends that lack a
        /// feature, so one text covers both unknown enum values and missing support.
        /// </summary>
        private const string DATABASE_TYPE_NOT_SUPPORTED = "Database type not supported";

        #region "Overall properties"
        /// <summary>
        /// Process-wide choice between Unicode and single-byte text. When true, TextField and
        /// MemoField give nvarchar on SQL Server and add CHARACTER SET utf8mb4 on MySQL, and
        /// GenericDBDataTypeToSQL maps String and Memo to NVarChar; Access and SQLite ignore it.
        /// Strings already built keep the setting that was current when they were made, so change
        /// it before generating DDL or parameters.
        /// </summary>
        public static bool UnicodeTextFields
        {
            get
            {
                return _UnicodeTextFields;
            }

            set
            {
                _UnicodeTextFields = value;
            }
        }

        #endregion

        #region "Structural"

        /// <summary>
        /// Builds the statement that adds a primary key to an existing table. Access, SQL Server,
        /// and MySQL without AutoInc add a constraint named with the _primary_key suffix over the
        /// comma-separated FieldNames. MySQL with AutoInc redefines FieldNames as one
        /// auto-increment int column instead, so FieldNames must then hold a single column name.
        /// SQLite gets a unique index rather than a constraint.
        /// </summary>
        public static string CreatePrimaryKey(string TableName, string FieldNames, bool AutoInc, DatabaseType DatabaseType)
        {
            string ConstraintName = TableName;

            // For a dotted name, the constraint prefix is the part that StrTools.TextAfterItem
            // returns for the '.' separator, while the alter target keeps the full TableName; for
            // an undotted name both are the same text.
            if (ConstraintName.Contains("."))
            {
                ConstraintName = StrTools.TextAfterItem(ConstraintName, ".", false);
            }

            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return "alter table " + TableName + " add constraint " + ConstraintName + "_primary_key primary key (" + FieldNames + ")";
                    }

                case DatabaseType.SQL:
                    {
                        return "alter table " + TableName + " add constraint " + ConstraintName + "_primary_key primary key (" + FieldNames + ")";
                    }

                case DatabaseType.MySQL:
                    {
                        // Example: TableName Orders, FieldNames Id and AutoInc true give "alter
                        // table Orders modify Id int not null auto_increment primary key", which
                        // also fixes the column's type to int whatever it was before.
                        if (AutoInc)
                        {
                            return "alter table " + TableName + " modify " + FieldNames + " int not null auto_increment primary key";
                        }
                        else
                        {
                            return "alter table " + TableName + " add constraint " + ConstraintName + "_primary_key primary key (" + FieldNames + ")";
                        }
                    }

                case DatabaseType.SQLLite:
                    {
                        // Passing "primary" as the index name makes CreateUniqueIndex produce
                        // TableName_primary_key, e.g. "create unique index Orders_primary_key on
                        // Orders(Id)", which matches the constraint name used elsewhere; this
                        // branch uses the full TableName, not ConstraintName.
                        return CreateUniqueIndex(TableName, "primary", FieldNames, DatabaseType);
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Returns the same create index text for all four back ends; the switch only rejects other
        /// DatabaseType values. The index is named TableName_IndexName_key, so Orders, Date and
        /// "CustomerId, OrderDate" give "create index Orders_Date_key on Orders(CustomerId,
        /// OrderDate)". DropIndex rebuilds that name, so both calls need the same TableName and
        /// IndexName.
        /// </summary>
        public static string CreateIndex(string TableName, string IndexName, string FieldNames, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return "create index " + TableName + "_" + IndexName + "_key on " + TableName + "(" + FieldNames + ")";
                    }

                case DatabaseType.SQL:
                    {
                        return "create index " + TableName + "_" + IndexName + "_key on " + TableName + "(" + FieldNames + ")";
                    }

                case DatabaseType.MySQL:
                    {
                        return "create index " + TableName + "_" + IndexName + "_key on " + TableName + "(" + FieldNames + ")";
                    }

                case DatabaseType.SQLLite:
                    {
                        return "create index " + TableName + "_" + IndexName + "_key on " + TableName + "(" + FieldNames + ")";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Same text and naming as CreateIndex with the unique keyword added, so DropIndex removes
        /// either kind. CreatePrimaryKey reuses it for SQLite with the index name "primary".
        /// </summary>
        public static string CreateUniqueIndex(string TableName, string IndexName, string FieldNames, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return "create unique index " + TableName + "_" + IndexName + "_key on " + TableName + "(" + FieldNames + ")";
                    }

                case DatabaseType.SQL:
                    {
                        return "create unique index " + TableName + "_" + IndexName + "_key on " + TableName + "(" + FieldNames + ")";
                    }

                case DatabaseType.MySQL:
                    {
                        return "create unique index " + TableName + "_" + IndexName + "_key on " + TableName + "(" + FieldNames + ")";
                    }

                case DatabaseType.SQLLite:
                    {
                        return "create unique index " + TableName + "_" + IndexName + "_key on " + TableName + "(" + FieldNames + ")";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Builds an add-constraint foreign key named TableName_RefIntegrityName_ri from FieldNames
        /// to DestTableName; DropRefIntegrity rebuilds the same name. The switch only filters:
        /// Access, SQL Server and MySQL break out to the shared text built after it, SQLite throws
        /// with its own message, and any other value throws the shared one.
        /// </summary>
        public static string CreateRefIntegrity(string TableName, string RefIntegrityName, string FieldNames, string DestTableName, string DestFieldNames, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.SQL:
                case DatabaseType.MySQL:
                    {
                        break;
                    }
                // Nothing
                case DatabaseType.SQLLite:
                    {
                        throw new Exception("SQLLite does not support adding a foreign key after creating the table");
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }

            // Example: Lines, Order, OrderId, Orders and Id give "alter table Lines add constraint
            // Lines_Order_ri foreign key (OrderId) references Orders (Id)".
            string SQL = "alter table " + TableName + " add constraint " + TableName + "_" + RefIntegrityName + "_ri foreign key (" + FieldNames + ") references " + DestTableName;

            // Pass string.Empty to leave out the referenced column list. Null is not equal to
            // string.Empty, so a null value takes the append branch.
            if (DestFieldNames != string.Empty)
            {
                SQL += " (" + DestFieldNames + ")";
            }

            return SQL;
        }

        /// <summary>
        /// Only SQL Server has a query here. It lists the foreign keys of TableName from
        /// sys.foreign_keys, returning the columns TableName, ForeignTableName and
        /// RefIntegrityName. Access and MySQL throw explicitly and SQLite reaches the default.
        /// </summary>
        public static string ListRefIntegrity(string TableName, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }

                case DatabaseType.SQL:
                    {
                        // The text starts with a CRLF and keeps the literal's indentation, so it
                        // spans several lines; TableName is placed inside the object_id call
                        // exactly as given.
                        return "\r\n" +
                       "                        select \r\n" +
                       "                          object_name(parent_object_id) TableName,\r\n" +
                       "                          object_name(referenced_object_id) ForeignTableName,\r\n" +
                       "                          name as RefIntegrityName\r\n" +
                       "                        from sys.foreign_keys WHERE parent_object_id = object_id(\"" + TableName + "\")\r\n" +
                       "                    ";
                    }

                case DatabaseType.MySQL:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// SQL Server only: selects the name of a foreign key on TableName that matches
        /// RefIntegrityName, so any returned row means the key is present. RefIntegrityName is
        /// compared as passed, without the TableName_ prefix or _ri suffix that CreateRefIntegrity
        /// and DropRefIntegrity add.
        /// </summary>
        public static string RefIntegrityExists(string TableName, string RefIntegrityName, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }

                case DatabaseType.SQL:
                    {
                        return "select name from sys.foreign_keys WHERE parent_object_id = object_id(\"" + TableName + "\") and name = '\"" + RefIntegrityName + "\"";
                    }

                case DatabaseType.MySQL:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Drops a constraint whose name is the full TableName plus _primary_key, with identical
        /// text for all four back ends.
        /// </summary>
        public static string DropPrimaryKey(string TableName, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return "alter table " + TableName + " drop constraint " + TableName + "_primary_key";
                    }

                case DatabaseType.SQL:
                    {
                        return "alter table " + TableName + " drop constraint " + TableName + "_primary_key";
                    }

                case DatabaseType.MySQL:
                    {
                        return "alter table " + TableName + " drop constraint " + TableName + "_primary_key";
                    }

                case DatabaseType.SQLLite:
                    {
                        return "alter table " + TableName + " drop constraint " + TableName + "_primary_key";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Removes an index made by CreateIndex or CreateUniqueIndex by rebuilding its
        /// TableName_IndexName_key name, using the "on TableName" form for every back end. Example:
        /// Orders and Date give "drop index Orders_Date_key on Orders".
        /// </summary>
        public static string DropIndex(string TableName, string IndexName, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return "drop index " + TableName + "_" + IndexName + "_key on " + TableName;
                    }

                case DatabaseType.SQL:
                    {
                        return "drop index " + TableName + "_" + IndexName + "_key on " + TableName;
                    }

                case DatabaseType.MySQL:
                    {
                        return "drop index " + TableName + "_" + IndexName + "_key on " + TableName;
                    }

                case DatabaseType.SQLLite:
                    {
                        return "drop index " + TableName + "_" + IndexName + "_key on " + TableName;
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }
        /// <summary>
        /// Drops the foreign key made by CreateRefIntegrity by reusing its
        /// TableName_RefIntegrityName_ri name. MySQL uses "drop foreign key"; the other three share
        /// the "drop constraint" form.
        /// </summary>
        public static string DropRefIntegrity(string TableName, string RefIntegrityName, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return "alter table " + TableName + " drop constraint " + TableName + "_" + RefIntegrityName + "_ri";
                    }

                case DatabaseType.SQL:
                    {
                        return "alter table " + TableName + " drop constraint " + TableName + "_" + RefIntegrityName + "_ri";
                    }

                case DatabaseType.MySQL:
                    {
                        return "alter table " + TableName + " drop foreign key " + TableName + "_" + RefIntegrityName + "_ri";
                    }

                case DatabaseType.SQLLite:
                    {
                        return "alter table " + TableName + " drop constraint " + TableName + "_" + RefIntegrityName + "_ri";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        #endregion

        #region "Alter Column"

        /// <summary>
        /// Changes a column's definition. SQL Server uses alter column and MySQL uses modify, each
        /// as a single statement. Access and SQLite get a six-statement script that moves the data
        /// out to a temporary column and back.
        /// </summary>
        public static string AlterColumn(string TableName, string FieldName, string FieldDefinition, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.SQLLite:
                    {
                        // Doesn't support alter column
                        string TempName = FieldName.Substring(0, FieldName.Length - 1) + "z";
                        // Steps for FieldName Price: TempName is Pricz, the last character
                        // replaced by z. The script adds Pricz with the new definition, copies
                        // Price into it, drops Price, re-adds Price with the new definition,
                        // copies Pricz back, then drops Pricz. The is-null filters leave values
                        // already in the target column alone. Statements are separated by a
                        // semicolon plus carriage return. An empty FieldName makes Substring
                        // throw.
                        return "alter table " + TableName + " add " + TempName + " " + FieldDefinition + ";" + "\r" +
                               "update " + TableName + " set " + TempName + " = " + FieldName + " where " + TempName + " is null;" + "\r" +
                               "alter table " + TableName + " drop column " + FieldName + ";" + "\r" +
                               "alter table " + TableName + " add " + FieldName + " " + FieldDefinition + ";" + "\r" +
                               "update " + TableName + " set " + FieldName + " = " + TempName + " where " + FieldName + " is null;" + "\r" +
                               "alter table " + TableName + " drop column " + TempName;
                    }

                case DatabaseType.SQL:
                    {
                        return "alter table " + TableName + " alter column " + FieldName + " " + FieldDefinition;
                    }

                case DatabaseType.MySQL:
                    {
                        return "alter table " + TableName + " modify " + FieldName + " " + FieldDefinition;
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        #endregion

        #region "FieldDefinitions"

        /// <summary>
        /// Column type for text of at most MaxLength characters. A MaxLength below 1 is rejected
        /// before the switch, so even an unsupported DatabaseType reports the length error first.
        /// Example: 50 gives text(50) for Access and SQLite, nvarchar(50) or varchar(50) for SQL
        /// Server, and varchar(50) with or without CHARACTER SET utf8mb4 for MySQL, following
        /// UnicodeTextFields.
        /// </summary>
        public static string TextField(int MaxLength, DatabaseType DatabaseType)
        {
            if (MaxLength < 1)
            {
                throw new Exception("Invalid max length for text field");
            }

            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return "text(" + MaxLength + ")";
                    }

                case DatabaseType.SQL:
                    {
                        if (UnicodeTextFields)
                        {
                            return "nvarchar(" + MaxLength + ")";
                        }
                        else
                        {
                            return "varchar(" + MaxLength + ")";
                        }
                    }

                case DatabaseType.MySQL:
                    {
                        if (UnicodeTextFields)
                        {
                            return "varchar(" + MaxLength + ") CHARACTER SET utf8mb4";
                        }
                        else
                        {
                            return "varchar(" + MaxLength + ")";
                        }
                    }

                case DatabaseType.SQLLite:
                    {
                        return "text(" + MaxLength + ")";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Long-integer column type: bigint on SQL Server and MySQL, int on SQLite, and on Access
        /// currency, the same name CurrencyField returns there.
        /// </summary>
        public static string LongIntField(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return "currency";
                    }

                case DatabaseType.SQL:
                    {
                        return "bigint";
                    }

                case DatabaseType.MySQL:
                    {
                        return "bigint";
                    }

                case DatabaseType.SQLLite:
                    {
                        return "int";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Ordinary integer column type; Access names it long and the other three int.
        /// </summary>
        public static string IntField(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return "long";
                    }

                case DatabaseType.SQL:
                    {
                        return "int";
                    }

                case DatabaseType.MySQL:
                    {
                        return "int";
                    }

                case DatabaseType.SQLLite:
                    {
                        return "int";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Small-integer column type: short on Access and smallint on SQL Server and MySQL. SQLite
        /// gets plain int, the same text as IntField and LongIntField.
        /// </summary>
        public static string ShortIntField(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return "short";
                    }

                case DatabaseType.SQL:
                    {
                        return "smallint";
                    }

                case DatabaseType.MySQL:
                    {
                        return "smallint";
                    }

                case DatabaseType.SQLLite:
                    {
                        return "int";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Precision is the number of fractional-second digits, and only MySQL uses it: 3 gives
        /// datetime(3). For the other three, any Precision above 0 throws. Zero or a negative value
        /// gives plain datetime for every back end.
        /// </summary>
        public static string DateTimeField(int Precision, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        if (Precision > 0)
                        {
                            throw new Exception("Date time Precision is not defined for this database type so it needs setting up");
                        }

                        return "datetime";
                    }

                case DatabaseType.SQL:
                    {
                        if (Precision > 0)
                        {
                            throw new Exception("Date time Precision is not defined for this database type so it needs setting up");
                        }

                        return "datetime";
                    }

                case DatabaseType.MySQL:
                    {
                        if (Precision > 0)
                        {
                            return "datetime" + "(" + Precision + ")";
                        }

                        return "datetime";
                    }

                case DatabaseType.SQLLite:
                    {
                        if (Precision > 0)
                        {
                            throw new Exception("Date time Precision is not defined for this database type so it needs setting up");
                        }

                        return "datetime";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Date-only column type; SQL Server gets datetime here, so its column also has a time
        /// part, while the other three use date.
        /// </summary>
        public static string DateField(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return "date";
                    }

                case DatabaseType.SQL:
                    {
                        return "datetime";
                    }

                case DatabaseType.MySQL:
                    {
                        return "date";
                    }

                case DatabaseType.SQLLite:
                    {
                        return "date";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Writes decimal(Precision,Scale) the same way for all four back ends, e.g. 10 and 2 give
        /// decimal(10,2); both numbers are written as given.
        /// </summary>
        public static string DecimalField(int Precision, int Scale, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return string.Format("decimal({0},{1})", Precision, Scale);
                    }

                case DatabaseType.SQL:
                    {
                        return string.Format("decimal({0},{1})", Precision, Scale);
                    }

                case DatabaseType.MySQL:
                    {
                        return string.Format("decimal({0},{1})", Precision, Scale);
                    }

                case DatabaseType.SQLLite:
                    {
                        return string.Format("decimal({0},{1})", Precision, Scale);
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Money column type. MySQL uses decimal(14,4): 14 digits with 4 after the point, so the
        /// largest magnitude is 9999999999.9999.
        /// </summary>
        public static string CurrencyField(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return "currency";
                    }

                case DatabaseType.SQL:
                    {
                        return "money";
                    }

                case DatabaseType.MySQL:
                    {
                        return "decimal(14,4)";
                    }

                case DatabaseType.SQLLite:
                    {
                        return "numeric";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Floating-point column type: double on Access, float on SQL Server and MySQL, real on
        /// SQLite.
        /// </summary>
        public static string FloatField(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return "double";
                    }

                case DatabaseType.SQL:
                    {
                        return "float";
                    }

                case DatabaseType.MySQL:
                    {
                        return "float";
                    }

                case DatabaseType.SQLLite:
                    {
                        return "real";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Unbounded text column. SQL Server picks nvarchar(max) or varchar(max) from
        /// UnicodeTextFields, and MySQL adds CHARACTER SET utf8mb4 to longtext under the same
        /// switch. Access gets longtext and SQLite text either way.
        /// </summary>
        public static string MemoField(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return "longtext";
                    }

                case DatabaseType.SQL:
                    {
                        if (UnicodeTextFields)
                        {
                            return "nvarchar(max)";
                        }
                        else
                        {
                            return "varchar(max)";
                        }
                    }

                case DatabaseType.MySQL:
                    {
                        if (UnicodeTextFields)
                        {
                            return "longtext CHARACTER SET utf8mb4";
                        }
                        else
                        {
                            return "longtext";
                        }
                    }

                case DatabaseType.SQLLite:
                    {
                        return "text";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Guid column type. MySQL gets varchar(36), which fits the 36-character hyphenated text of
        /// Guid.ToString that GuidToSQL and ValueToDBValue send for MySQL.
        /// </summary>
        public static string GuidField(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return "guid";
                    }

                case DatabaseType.SQL:
                    {
                        return "uniqueidentifier";
                    }

                case DatabaseType.MySQL:
                    {
                        return "varchar(36)";
                    }

                case DatabaseType.SQLLite:
                    {
                        return "guid";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Binary large object column type: longbinary, image, longblob and blob for Access, SQL
        /// Server, MySQL and SQLite.
        /// </summary>
        public static string BlobField(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return "longbinary";
                    }

                case DatabaseType.SQL:
                    {
                        return "image";
                    }

                case DatabaseType.MySQL:
                    {
                        return "longblob";
                    }

                case DatabaseType.SQLLite:
                    {
                        return "blob";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Returns true for each of the four known back ends; any other DatabaseType throws instead
        /// of returning false.
        /// </summary>
        public static bool SupportsNotNullFieldDefinition(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.SQL:
                case DatabaseType.MySQL:
                case DatabaseType.SQLLite:
                    {
                        return true;
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }
        #endregion

        #region "Scalar"

        /// <summary>
        /// Chooses a literal formatter from the runtime type. Null and DBNull become the word null;
        /// bool, DateTime, string and Guid go to their own ToSQL methods. Anything else is written
        /// by Convert.ToString with no quoting, so the int 42 becomes 42.
        /// </summary>
        public static string ObjectToSQL(object TheObject, DatabaseType DatabaseType)
        {
            // The null test comes first, so null and DBNull never reach the type checks below.
            if (TheObject == null || Convert.IsDBNull(TheObject))
            {
                return "null";
            }

            if (TheObject is bool)
            {
                return BoolToSQL((bool)TheObject, DatabaseType);
            }

            if (TheObject is DateTime)
            {
                return DateTimeToSQL((DateTime)TheObject, DatabaseType);
            }

            if (TheObject is DateTime?)
            {
                return DateTimeToSQL((DateTime?)TheObject, DatabaseType);
            }

            if (TheObject is string)
            {
                return StringToSQL((string)TheObject, DatabaseType);
            }

            if (TheObject is Guid)
            {
                return GuidToSQL((Guid)TheObject, DatabaseType);
            }
            else
            {
                return Convert.ToString(TheObject);
            }
        }

        /// <summary>
        /// Both overloads hand the text to BuildSQL.StringToSQL and ignore DatabaseType, so string
        /// literals come out the same for every back end.
        /// </summary>
        public static string StringToSQL(string TheString, DatabaseType DatabaseType)
        {
            return BuildSQL.StringToSQL(TheString);
        }

        /// <summary>
        /// MaxLength is passed on to BuildSQL.StringToSQL, which decides what happens to longer
        /// text.
        /// </summary>
        public static string StringToSQL(string TheString, int MaxLength, DatabaseType DatabaseType)
        {
            return BuildSQL.StringToSQL(TheString, MaxLength);
        }

        /// <summary>
        /// Writes 1 for true and 0 for false for every back end; DatabaseType is not consulted.
        /// </summary>
        public static string BoolToSQL(bool TheBool, DatabaseType DatabaseType)
        {
            if (TheBool)
            {
                return "1";
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// Formats a nullable DateTime as a literal; no value gives null. Access gets #MM/dd/yyyy
        /// HH:mm:ss#. SQL Server gets the ODBC timestamp escape {ts'yyyy-MM-dd HH:mm:ss'}. MySQL
        /// gets a str_to_date call, and SQLite a quoted 'yyyy-MM-dd HH:mm:ss'. Only MySQL keeps
        /// sub-second parts; the other three throw when LeftOver is above zero.
        /// </summary>
        public static string DateTimeToSQL(DateTime? TheDateTime, DatabaseType DatabaseType)
        {
            string SQL;

            if (!TheDateTime.HasValue)
            {
                return "null";
            }

            // LeftOver is what DateTools.TicksPastTheSecond reports for the value. It is computed
            // once and drives both the throw in the Access, SQL Server and SQLite cases and the
            // fraction written for MySQL.
            long LeftOver = DateTools.TicksPastTheSecond(TheDateTime.Value);

            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        if (LeftOver > 0)
                        {
                            throw new Exception("Sub second values not supported yet");
                        }

                        // Hour is the 24-hour DateTime.Hour, so 3 pm appears as 15; every part is
                        // zero-padded by "d2" or "d4", so month 3 becomes 03 and year 5 becomes
                        // 0005.
                        return string.Format("#{0}/{1}/{2} {3}:{4}:{5}#",
                                             TheDateTime.Value.Month.ToString("d2"),
                                             TheDateTime.Value.Day.ToString("d2"),
                                             TheDateTime.Value.Year.ToString("d4"),
                                             TheDateTime.Value.Hour.ToString("d2"),
                                             TheDateTime.Value.Minute.ToString("d2"),
                                             TheDateTime.Value.Second.ToString("d2"));
                    }

                case DatabaseType.SQL:
                    {
                        if (LeftOver > 0)
                        {
                            throw new Exception("Sub second values not supported yet");
                        }

                        // The doubled braces are format-string escapes, so the output starts with
                        // a single { and ends with a single }.
                        return string.Format("{{ts'{0}-{1}-{2} {3}:{4}:{5}'}}",
                                             TheDateTime.Value.Year.ToString("d4"),
                                             TheDateTime.Value.Month.ToString("d2"),
                                             TheDateTime.Value.Day.ToString("d2"),
                                             TheDateTime.Value.Hour.ToString("d2"),
                                             TheDateTime.Value.Minute.ToString("d2"),
                                             TheDateTime.Value.Second.ToString("d2"));
                    }

                case DatabaseType.MySQL:
                    {
                        if (LeftOver > 0)
                        {
                            // The fraction is LeftOver padded to seven digits and cut to its first
                            // six, the six digits str_to_date reads for %f. Example: LeftOver
                            // 1234567 gives 1234567, then 123456; LeftOver 500 gives 0000500, then
                            // 000050.
                            SQL = string.Format("str_to_date('{0},{1},{2},{3},{4},{5},{6}', '%Y,%m,%d,%H,%i,%S,%f')",
                                                 TheDateTime.Value.Year.ToString("d4"),
                                                 TheDateTime.Value.Month.ToString("d2"),
                                                 TheDateTime.Value.Day.ToString("d2"),
                                                 TheDateTime.Value.Hour.ToString("d2"),
                                                 TheDateTime.Value.Minute.ToString("d2"),
                                                 TheDateTime.Value.Second.ToString("d2"),
                                                 StrTools.Left(LeftOver.ToString("d7"), 6));
                        }
                        else
                        {
                            // Without a fraction, both the value and the pattern have six
                            // comma-separated parts and no %f, so each format string must keep its
                            // field count in step with its arguments.
                            SQL = string.Format("str_to_date('{0},{1},{2},{3},{4},{5}', '%Y,%m,%d,%H,%i,%S')",
                                                TheDateTime.Value.Year.ToString("d4"),
                                                TheDateTime.Value.Month.ToString("d2"),
                                                TheDateTime.Value.Day.ToString("d2"),
                                                TheDateTime.Value.Hour.ToString("d2"),
                                                TheDateTime.Value.Minute.ToString("d2"),
                                                TheDateTime.Value.Second.ToString("d2"));
                        }

                        return SQL;
                    }

                case DatabaseType.SQLLite:
                    {
                        if (LeftOver > 0)
                        {
                            throw new Exception("Sub second values not supported yet");
                        }

                        return string.Format("'{0}-{1}-{2} {3}:{4}:{5}'",
                                             TheDateTime.Value.Year.ToString("d4"),
                                             TheDateTime.Value.Month.ToString("d2"),
                                             TheDateTime.Value.Day.ToString("d2"),
                                             TheDateTime.Value.Hour.ToString("d2"),
                                             TheDateTime.Value.Minute.ToString("d2"),
                                             TheDateTime.Value.Second.ToString("d2"));
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Date-only counterpart of DateTimeToSQL: the time part is ignored rather than checked,
        /// and no value gives null. Access uses #MM/dd/yyyy# and SQL Server the ODBC date escape
        /// {d'yyyy-MM-dd'}. MySQL uses str_to_date with %Y,%m,%d, and SQLite a quoted 'yyyy-MM-dd'.
        /// </summary>
        public static string DateToSQL(DateTime? TheDateTime, DatabaseType DatabaseType)
        {
            if (!TheDateTime.HasValue)
            {
                return "null";
            }

            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return string.Format("#{0}/{1}/{2}#",
                                             TheDateTime.Value.Month.ToString("d2"),
                                             TheDateTime.Value.Day.ToString("d2"),
                                             TheDateTime.Value.Year.ToString("d4"));
                    }

                case DatabaseType.SQL:
                    {
                        return string.Format("{{d'{0}-{1}-{2}'}}",
                                             TheDateTime.Value.Year.ToString("d4"),
                                             TheDateTime.Value.Month.ToString("d2"),
                                             TheDateTime.Value.Day.ToString("d2"));
                    }

                case DatabaseType.MySQL:
                    {
                        return string.Format("str_to_date('{0},{1},{2}', '%Y,%m,%d')",
                                             TheDateTime.Value.Year.ToString("d4"),
                                             TheDateTime.Value.Month.ToString("d2"),
                                             TheDateTime.Value.Day.ToString("d2"));
                    }

                case DatabaseType.SQLLite:
                    {
                        return string.Format("'{0}-{1}-{2}'",
                                             TheDateTime.Value.Year.ToString("d4"),
                                             TheDateTime.Value.Month.ToString("d2"),
                                             TheDateTime.Value.Day.ToString("d2"));
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Guid.Empty becomes null for every back end, before the switch. Otherwise Access gets the
        /// ODBC guid escape around the value and the others a single-quoted string, all built from
        /// Guid.ToString's 36-character hyphenated form.
        /// </summary>
        public static string GuidToSQL(Guid TheGuid, DatabaseType DatabaseType)
        {
            if (TheGuid == Guid.Empty)
            {
                return "null";
            }

            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return "{guid {" + TheGuid.ToString() + "}}";
                    }

                case DatabaseType.SQL:
                    {
                        return "'" + TheGuid.ToString() + "'";
                    }

                case DatabaseType.MySQL:
                    {
                        return "'" + TheGuid.ToString() + "'";
                    }

                case DatabaseType.SQLLite:
                    {
                        return "'" + TheGuid.ToString() + "'";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }
        #endregion

        #region "Operators / functions / etc"

        /// <summary>
        /// Infix string-join operator: &amp; for Access, + for SQL Server, || for SQLite. MySQL
        /// throws with a message pointing to Concat, whose MySQL branch builds a Concat() call
        /// without asking this method.
        /// </summary>
        public static string ConcatinationOperator(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return "&";
                    }

                case DatabaseType.SQL:
                    {
                        return "+";
                    }

                case DatabaseType.MySQL:
                    {
                        throw new Exception("The concatination operator is unreliable in MY Sql - use the Concat() function");
                    }

                case DatabaseType.SQLLite:
                    {
                        return "||";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Joins SQL expressions, which are used exactly as given, into one string expression.
        /// Access, SQL Server and SQLite use the infix operator; MySQL gets a Concat(...) call. A
        /// null or empty Values array throws ArgumentException, so each trim below always has a
        /// trailing separator to remove.
        /// </summary>
        public static string Concat(DatabaseType DatabaseType, params string[] Values)
        {
            if ((Values == null) || (Values.Length < 1))
            {
                throw new ArgumentException("Concat needs some values");
            }

            StringBuilder SQL = new StringBuilder();

            switch (DatabaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.SQL:
                case DatabaseType.SQLLite:
                    {
                        string Op = ConcatinationOperator(DatabaseType);
                        // Each value is followed by a space, the operator and a space, and the
                        // last such tail is cut by Op.Length + 2. Example for SQL Server with a
                        // and b: "a + b + " is 8 characters, 3 are removed, leaving "a + b". With
                        // SQLite's || the cut is 4.
                        foreach (string Value in Values)
                        {
                            SQL.Append(Value);
                            SQL.Append(" ");
                            SQL.Append(Op);
                            SQL.Append(" ");
                        }

                        // Take off the last  " x "
                        SQL.Length -= Op.Length + 2;

                        return SQL.ToString();
                    }

                case DatabaseType.MySQL:
                    {
                        SQL.Append("Concat(");

                        // Each value is followed by a comma, the last comma is removed, and the
                        // bracket is closed, so a and b give "Concat(a,b)" and a single value
                        // gives "Concat(a)".
                        foreach (string Value in Values)
                        {
                            SQL.Append(Value);
                            SQL.Append(",");
                        }

                        // Take off the last  ","
                        SQL.Length -= 1;
                        SQL.Append(")") ;

                        return SQL.ToString();
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Current date-time expression: GETDATE() for SQL Server, current_timestamp for MySQL and
        /// the unquoted text now for SQLite; Access throws NotImplementedException.
        /// </summary>
        public static string CurrentDateTime(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        throw new NotImplementedException();
                    }

                case DatabaseType.SQL:
                    {
                        return "GETDATE()";
                    }

                case DatabaseType.MySQL:
                    {
                        return "current_timestamp";
                    }

                case DatabaseType.SQLLite:
                    {  
                        return "now";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Gives an empty string for SQL Server and MySQL; Access and SQLite throw
        /// NotImplementedException and any other value the shared message.
        /// </summary>
        public static string DummyDatabaseTable(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        throw new NotImplementedException();
                    }

                case DatabaseType.SQL:
                    {
                        return string.Empty;
                    }

                case DatabaseType.MySQL:
                    {
                        return string.Empty;
                    }

                case DatabaseType.SQLLite:
                    {
                        throw new NotImplementedException();
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Expression for the character with the given code: chr(n) for Access, char(n) for SQL
        /// Server and MySQL, so 13 gives chr(13) or char(13). SQLite has no case and reaches the
        /// default.
        /// </summary>
        public static string ASCIICodeTOSQL(int ASCIICode, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return "chr(" + ASCIICode + ")";
                    }

                case DatabaseType.SQL:
                case DatabaseType.MySQL:
                    {
                        return "char(" + ASCIICode + ")";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Prefix for named parameters: @ for all four back ends; an unknown type throws.
        /// </summary>
        public static string ParameterChar(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.SQL:
                case DatabaseType.MySQL:
                case DatabaseType.SQLLite:
                    {
                        return "@";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Builds the parameter class of the chosen provider: OleDbParameter, SqlParameter,
        /// MySqlParameter or SQLiteParameter. Each is constructed from FieldName and the matching
        /// GenericDBDataTypeTo* mapping. The value is set afterwards through ValueToDBValue, so
        /// null becomes DBNull.Value and bool becomes Y or N before the provider sees it.
        /// </summary>
        public static DbParameter GenericDBParameterToDBParameter(GenericDBParameter Parameter, DatabaseType DatabaseType)
        {
            DbParameter NewParam;

            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        NewParam = new OleDbParameter(Parameter.FieldName, GenericDBDataTypeToAccess(Parameter.DataType));
                        break;
                    }
                case DatabaseType.SQL:
                    {
                        NewParam = new SqlParameter(Parameter.FieldName, GenericDBDataTypeToSQL(Parameter.DataType));
                        break;
                    }

                case DatabaseType.MySQL:
                    {
                        NewParam = new MySqlParameter(Parameter.FieldName,
                                                      GenericDBDataTypeToMySQL(Parameter.DataType));
                        break;
                    }

                case DatabaseType.SQLLite:
                    {
                        NewParam = new SQLiteParameter(Parameter.FieldName, GenericDBDataTypeToSQLLite(Parameter.DataType));
                        break;
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }

            // The value is converted with the same DataType that fixed the parameter type, so the
            // two mappings must agree. For MySQL, for example, a Guid arrives as text to match its
            // VarChar type.
            NewParam.Value = ValueToDBValue(Parameter.DataType, Parameter.Value, DatabaseType);

            return NewParam;
        }

        /// <summary>
        /// Reverse of ValueToDBValue: turns a value read from the database into the .NET type that
        /// DataType names.
        /// </summary>
        public static object DBValueToValue(GenericDBDataType DataType, object Value, DatabaseType DatabaseType)
        {
            // Convert a database type Value to a universal type Value

            if (Convert.IsDBNull(Value))
                return null;

            // DBNull becomes null before this switch. A plain C# null is not DBNull, so it reaches
            // the Convert calls, whose object overloads return an empty string, zero or a default
            // value for null. Blob has no case and throws through the default.
            switch (DataType)
            {
                case GenericDBDataType.String:
                    {
                        return Convert.ToString(Value);
                    }

                case GenericDBDataType.Int:
                    {
                        return Convert.ToInt32(Value);
                    }

                case GenericDBDataType.Short:
                    {
                        return Convert.ToInt16(Value);
                    }

                case GenericDBDataType.Long:
                    {
                        return Convert.ToInt64(Value);
                    }

                case GenericDBDataType.Decimal:
                case GenericDBDataType.Currency:
                    {
                        // Dividing by one written with 28 decimal places keeps the value but lets
                        // decimal division choose the smallest scale that holds the result,
                        // dropping trailing zeros: 12.5000 from a decimal(14,4) column comes back
                        // as 12.5.
                        return Convert.ToDecimal(Value) / 1.0000000000000000000000000000m;
                    }

                case GenericDBDataType.Float:
                    {
                        return Convert.ToDouble(Value);
                    }

                case GenericDBDataType.DateTime:
                    {
                        return Convert.ToDateTime(Value);
                    }

                case GenericDBDataType.Date:
                    {
                        // Date drops the time part, so a value read with a time of 14:30 comes
                        // back at midnight of the same day.
                        return Convert.ToDateTime(Value).Date;
                    }

                case GenericDBDataType.Bool:
                    {
                        // Text read back is parsed by StrTools.ToBool, the counterpart of the Y
                        // and N strings that ValueToDBValue writes for Bool.
                        return StrTools.ToBool(Convert.ToString(Value));
                    }

                case GenericDBDataType.Guid:
                    {
                        // How a Guid is read depends on the back end, so DatabaseType is passed on
                        // to DBValueToGuid.
                        return DBValueToGuid(Value, DatabaseType);
                    }

                case GenericDBDataType.Memo:
                    {
                        return Convert.ToString(Value);
                    }

                default:
                    {
                        throw new Exception("Don't know how to convert database value to value");
                    }
            }
        }

        /// <summary>
        /// Access, SQL Server and MySQL parse the value's string form with the Guid constructor.
        /// SQLite expects a byte array and parses the hex text from StrTools.BytesToHex. For
        /// SQLite, a value of another type makes the cast throw InvalidCastException; for the
        /// others, text the constructor cannot parse makes it throw FormatException.
        /// </summary>
        public static Guid DBValueToGuid(object Value, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.SQL:
                    {
                        return new Guid(Convert.ToString(Value));
                    }

                case DatabaseType.MySQL:
                    {
                        return new Guid(Convert.ToString(Value));
                    }

                case DatabaseType.SQLLite:
                    {
                        return new Guid(StrTools.BytesToHex((byte[])Value));
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }
        /// <summary>
        /// Prepares a .NET value for a provider parameter. Most types pass through unchanged; only
        /// Guid on MySQL and Bool are rewritten. A null Value becomes DBNull.Value before the
        /// switch, and Blob has no case, so it throws through the default.
        /// </summary>
        public static object ValueToDBValue(GenericDBDataType DataType, object Value, DatabaseType DatabaseType)
        {
            // Convert a universal type Value to a database type Value

            if (Value == null)
                return DBNull.Value;

            switch (DataType)
            {
                case GenericDBDataType.String:
                case GenericDBDataType.Int:
                case GenericDBDataType.Short:
                case GenericDBDataType.Long:
                case GenericDBDataType.Decimal:
                    {
                        return Value;
                    }

                case GenericDBDataType.Currency:
                    {
                        return Value;
                    }

                case GenericDBDataType.Float:
                case GenericDBDataType.DateTime:
                case GenericDBDataType.Date:
                    {
                        return Value;
                    }

                case GenericDBDataType.Guid:
                    {
                        switch (DatabaseType)
                        {
                            case DatabaseType.Access:
                            case DatabaseType.SQL:
                            case DatabaseType.SQLLite:
                                {
                                    return Value;
                                }

                            case DatabaseType.MySQL:
                                {
                                    if (Value == null)
                                    {
                                        return null;
                                    }

                                    // MySQL keeps Guid columns as varchar(36), so the Guid is sent
                                    // as its string form; the other three receive the object as
                                    // given.
                                    return Value.ToString();
                                }

                            default:
                                {
                                    throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                                }
                        }
                    }

                // Bool is sent as the text Y or N. A non-bool value is first turned into text and
                // read by StrTools.ToBool, so callers may pass strings as well as bool values.
                case GenericDBDataType.Bool:
                    {
                        if (Value is bool)
                        {
                            return StrTools.BoolToStr((bool)Value, "Y", "N");
                        }
                        else
                        {
                            return StrTools.BoolToStr(StrTools.ToBool(Value.ToString()), "Y", "N");
                        }
                    }

                case GenericDBDataType.Memo:
                    {
                        return Value;
                    }

                default:
                    {
                        throw new Exception("Don't know how to convert value to database value");
                    }
            }
        }

        /// <summary>
        /// OleDb type for each generic type. String, Bool and Memo all map to Char, which fits Bool
        /// values travelling as Y or N. Currency and Decimal stay separate here, unlike in the
        /// other three mappings.
        /// </summary>
        public static OleDbType GenericDBDataTypeToAccess(GenericDBDataType DBDataType)
        {
            switch (DBDataType)
            {
                case GenericDBDataType.String:
                    {
                        return OleDbType.Char;
                    }

                case GenericDBDataType.Int:
                    {
                        return OleDbType.Integer;
                    }

                case GenericDBDataType.Short:
                    {
                        return OleDbType.SmallInt;
                    }

                case GenericDBDataType.Long:
                    {
                        return OleDbType.BigInt;
                    }

                case GenericDBDataType.Currency:
                    {
                        return OleDbType.Currency;
                    }

                case GenericDBDataType.Decimal:
                    {
                        return OleDbType.Decimal;
                    }

                case GenericDBDataType.Float:
                    {
                        return OleDbType.Double;
                    }

                case GenericDBDataType.DateTime:
                    {
                        return OleDbType.DBTimeStamp;
                    }

                case GenericDBDataType.Date:
                    {
                        return OleDbType.Date;
                    }

                case GenericDBDataType.Bool:
                    {
                        return OleDbType.Char;
                    }

                // Was boolean
                case GenericDBDataType.Guid:
                    {
                        return OleDbType.Guid;
                    }

                case GenericDBDataType.Memo:
                    {
                        return OleDbType.Char;
                    }
                // Was longvarwchar

                case GenericDBDataType.Blob:
                    {
                        return OleDbType.LongVarBinary;
                    }

                default:
                    {
                        throw new Exception("Unknown GenericDBDataType");
                    }
            }
        }

        /// <summary>
        /// SqlDbType for each generic type. String and Memo switch between NVarChar and VarChar on
        /// UnicodeTextFields, in line with TextField and MemoField. Decimal and Currency both
        /// become Decimal, and Bool becomes VarChar to carry Y or N.
        /// </summary>
        public static SqlDbType GenericDBDataTypeToSQL(GenericDBDataType DBDataType)
        {
            switch (DBDataType)
            {
                case GenericDBDataType.String:
                    {
                        if (UnicodeTextFields)
                        {
                            return SqlDbType.NVarChar;
                        }
                        else
                        {
                            return SqlDbType.VarChar;
                        }
                    }

                case GenericDBDataType.Int:
                    {
                        return SqlDbType.Int;
                    }

                case GenericDBDataType.Short:
                    {
                        return SqlDbType.SmallInt;
                    }

                case GenericDBDataType.Long:
                    {
                        return SqlDbType.BigInt;
                    }

                case GenericDBDataType.Decimal:
                case GenericDBDataType.Currency:
                    {
                        return SqlDbType.Decimal;
                    }

                case GenericDBDataType.Float:
                    {
                        return SqlDbType.Float;
                    }

                case GenericDBDataType.DateTime:
                    {
                        return SqlDbType.DateTime;
                    }

                case GenericDBDataType.Date:
                    {
                        return SqlDbType.Date;
                    }

                case GenericDBDataType.Bool:
                    {
                        return SqlDbType.VarChar;
                    }

                // Was boolean
                case GenericDBDataType.Guid:
                    {
                        return SqlDbType.UniqueIdentifier;
                    }

                case GenericDBDataType.Memo:
                    {
                        if (UnicodeTextFields)
                        {
                            return SqlDbType.NVarChar;
                        }
                        else
                        {
                            return SqlDbType.VarChar;
                        }
                    }

                case GenericDBDataType.Blob:
                    {
                        return SqlDbType.Image;
                    }

                default:
                    {
                        throw new Exception("Unknown GenericDBDataType");
                    }
            }
        }

        /// <summary>
        /// MySqlDbType for each generic type. Guid is VarChar to match the varchar(36) column and
        /// the string ValueToDBValue produces, and Bool is VarChar for Y or N; Memo is LongText and
        /// Blob LongBlob.
        /// </summary>
        public static MySqlDbType GenericDBDataTypeToMySQL(GenericDBDataType DBDataType)
        {
            switch (DBDataType)
            {
                case GenericDBDataType.String:
                    {
                        return MySqlDbType.VarChar;
                    }

                case GenericDBDataType.Int:
                    {
                        return MySqlDbType.Int32;
                    }

                case GenericDBDataType.Short:
                    {
                        return MySqlDbType.Int16;
                    }

                case GenericDBDataType.Long:
                    {
                        return MySqlDbType.Int64;
                    }

                case GenericDBDataType.Decimal:
                case GenericDBDataType.Currency:
                    {
                        return MySqlDbType.Decimal;
                    }

                case GenericDBDataType.Float:
                    {
                        return MySqlDbType.Double;
                    }

                case GenericDBDataType.DateTime:
                    {
                        return MySqlDbType.DateTime;
                    }

                case GenericDBDataType.Date:
                    {
                        return MySqlDbType.Date;
                    }

                case GenericDBDataType.Bool:
                    {
                        return MySqlDbType.VarChar;
                    }  // Was boolean

                case GenericDBDataType.Guid:
                    {
                        return MySqlDbType.VarChar;
                    }

                case GenericDBDataType.Memo:
                    {
                        return MySqlDbType.LongText;
                    }

                case GenericDBDataType.Blob:
                    {
                        return MySqlDbType.LongBlob;
                    }

                default:
                    {
                        throw new Exception("Unknown GenericDBDataType");
                    }
            }
        }

        /// <summary>
        /// SQLite parameters take the general System.Data DbType. Bool and Memo both map to String,
        /// so Bool values travel as the Y or N text.
        /// </summary>
        public static DbType GenericDBDataTypeToSQLLite(GenericDBDataType DBDataType)
        {
            switch (DBDataType)
            {
                case GenericDBDataType.String:
                    {
                        return DbType.String;
                    }

                case GenericDBDataType.Int:
                    {
                        return DbType.Int32;
                    }

                case GenericDBDataType.Short:
                    {
                        return DbType.Int16;
                    }

                case GenericDBDataType.Long:
                    {
                        return DbType.Int64;
                    }

                case GenericDBDataType.Decimal:
                case GenericDBDataType.Currency:
                    {
                        return DbType.Decimal;
                    }

                case GenericDBDataType.Float:
                    {
                        return DbType.Double;
                    }

                case GenericDBDataType.DateTime:
                    {
                        return DbType.DateTime;
                    }

                case GenericDBDataType.Date:
                    {
                        return DbType.Date;
                    }

                case GenericDBDataType.Bool:
                    {
                        return DbType.String;
                    }  // This goes against everything else

                case GenericDBDataType.Guid:
                    {
                        return DbType.Guid;
                    }

                case GenericDBDataType.Memo:
                    {
                        return DbType.String;
                    }

                case GenericDBDataType.Blob:
                    {
                        return DbType.Binary;
                    }

                default:
                    {
                        throw new Exception("Unknown GenericDBDataType");
                    }
            }
        }

        /// <summary>
        /// Tells whether a column of the given generic type may be sorted on. Every scalar type
        /// returns true and Blob false. Memo returns true for Access, SQL Server and MySQL; for
        /// SQLite or any other DatabaseType it reaches the inner default and throws.
        /// </summary>
        public static bool GenericDBDataTypeSortable(GenericDBDataType DBDataType, DatabaseType DatabaseType)
        {
            switch (DBDataType)
            {
                case GenericDBDataType.String:
                case GenericDBDataType.Int:
                case GenericDBDataType.Short:
                case GenericDBDataType.Long:
                case GenericDBDataType.Decimal:
                case GenericDBDataType.Currency:
                case GenericDBDataType.Float:
                case GenericDBDataType.DateTime:
                case GenericDBDataType.Date:
                case GenericDBDataType.Bool:
                case GenericDBDataType.Guid:
                    {
                        return true;
                    }

                case GenericDBDataType.Memo:
                    {
                        switch (DatabaseType)
                        {
                            case DatabaseType.Access:
                            case DatabaseType.SQL:
                                {
                                    return true;
                                }

                            case DatabaseType.MySQL:
                                {
                                    return true;
                                }

                            default:
                                {
                                    throw new Exception("Unknown DatabaseType");
                                }
                        }
                    }

                case GenericDBDataType.Blob:
                    {
                        return false;
                    }

                default:
                    {
                        throw new Exception("Unknown GenericDBDataType");
                    }
            }
        }

        /// <summary>
        /// Builds a condition that is true when Expression looks numeric. Access and SQL Server
        /// call IsNumeric and compare the result with true. MySQL uses a regular expression: one
        /// optional leading minus, then any run of digits and dots. So -12.5 matches, 1e5 does not,
        /// and an empty string matches too. SQLite throws NotImplementedException.
        /// </summary>
        public static string IsNumeric(string Expression, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.SQL:
                    {
                        return "IsNumeric(" + Expression + ") = true";
                    }

                case DatabaseType.MySQL:
                    {
                        return Expression + " REGEXP '^-{0,1}[0-9\\.]*$'";
                    }

                case DatabaseType.SQLLite:
                    {
                        throw new NotImplementedException();
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Wraps Expression in a cast to text, nvarchar on SQL Server and varchar on MySQL. Access
        /// returns it unchanged, and SQLite falls to the default.
        /// </summary>
        public static string CastToText(string Expression, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return Expression;
                    }

                case DatabaseType.SQL:
                    {
                        return "cast((" + Expression + ") as nvarchar)";
                    }

                case DatabaseType.MySQL:
                    {
                        return "cast((" + Expression + ") as varchar)";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Returns Expression unchanged for Access, SQL Server and MySQL; SQLite and any other
        /// value throw the shared message.
        /// </summary>
        public static string IntToTextC(string Expression, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.SQL:
                case DatabaseType.MySQL:
                    {
                        return Expression;
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Joins the expressions with ", " through StrTools.ListToString inside coalesce(...), so
        /// a, b and 0 give coalesce(a, b, 0). Only SQL Server and MySQL reach that branch; every
        /// other type throws.
        /// </summary>
        public static string Coalesce(string[] Expression, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.SQL:
                case DatabaseType.MySQL:
                    {
                        return "coalesce(" + StrTools.ListToString(Expression, ", ", false) + ")";
                    }

                // Will probably work for Access
                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Upper-case function: ucase for Access, upper for the other three.
        /// </summary>
        public static string Upper(string Expression, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return "ucase(" + Expression + ")";
                    }

                case DatabaseType.SQL:
                case DatabaseType.MySQL:
                    {
                        return "upper(" + Expression + ")";
                    }

                case DatabaseType.SQLLite:
                    {
                        return "upper(" + Expression + ")";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Lower-case function: lcase for Access, lower for the other three.
        /// </summary>
        public static string Lower(string Expression, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return "lcase(" + Expression + ")";
                    }

                case DatabaseType.SQL:
                case DatabaseType.MySQL:
                    {
                        return "lower(" + Expression + ")";
                    }

                case DatabaseType.SQLLite:
                    {
                        return "lower(" + Expression + ")";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// True only for MySQL, where a backslash inside a quoted string is by default an escape
        /// character. The like helpers below match this by adding an ESCAPE clause for every back
        /// end except MySQL.
        /// </summary>
        public static bool BackslashIsSpecialInStrings(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.SQL:
                case DatabaseType.SQLLite:
                    {
                        return false;
                    }

                case DatabaseType.MySQL:
                    {
                        return true;
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        // Give the actual SQL
        public static string Contains(string Expression, DatabaseType DatabaseType)
        {
            // Builds a like condition that is true when the compared value contains Expression,
            // which must already be a SQL expression such as a formatted literal or a column. With
            // p the StringToSQL form of %, SQL Server gives "like p + x + p" plus the escape
            // clause, and MySQL gives "like Concat(p,x,p)".
            string LikeString;

            switch (DatabaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.SQL:
                case DatabaseType.SQLLite:
                    {
                        LikeString = StringToSQL("%", DatabaseType);
                        // The C# literal with four backslashes puts two backslash characters into
                        // the SQL; MySQL gets no ESCAPE clause and keeps its own default escape.
                        return "like " + Concat(DatabaseType, LikeString, Expression, LikeString) + " ESCAPE '\\\\'";
                    }

                case DatabaseType.MySQL:
                    {
                        LikeString = StringToSQL("%", DatabaseType);
                        return "like " + Concat(DatabaseType, LikeString, Expression, LikeString);
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        // Give the actual SQL
        public static string StartsWith(string Expression, DatabaseType DatabaseType)
        {
            // Same as Contains with the wildcard only after Expression, giving like x op p, so
            // only values that begin with x match.
            string LikeString;

            switch (DatabaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.SQL:
                case DatabaseType.SQLLite:
                    {
                        LikeString = StringToSQL("%", DatabaseType);
                        return "like " + Concat(DatabaseType, Expression, LikeString) + " ESCAPE '\\\\'";
                    }

                case DatabaseType.MySQL:
                    {
                        LikeString = StringToSQL("%", DatabaseType);
                        return "like " + Concat(DatabaseType, Expression, LikeString);
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        // Give the actual SQL
        public static string EndsWith(string Expression, DatabaseType DatabaseType)
        {
            // Same as Contains with the wildcard only before Expression, giving like p op x, so
            // only values that end with x match.
            string LikeString;

            switch (DatabaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.SQL:
                case DatabaseType.SQLLite:
                    {
                        LikeString = StringToSQL("%", DatabaseType);
                        return "like " + Concat(DatabaseType, LikeString, Expression) + " ESCAPE '\\\\'"; 
                    }

                case DatabaseType.MySQL:
                    {
                        LikeString = StringToSQL("%", DatabaseType);
                        return "like " + Concat(DatabaseType, LikeString, Expression);
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Expression is the whole like pattern, so the caller supplies any % or _ wildcards; the
        /// ESCAPE handling follows Contains.
        /// </summary>
        public static string Matches(string Expression, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.SQL:
                case DatabaseType.SQLLite:
                    {
                        return "like " + Expression + " ESCAPE '\\\\'";
                    }

                case DatabaseType.MySQL:
                    {
                        return "like " + Expression;
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Conditional value expression: iif(condition, a, b) for Access and a case when form for
        /// SQL Server and MySQL. TrueText and FalseText are inserted as given, so they must already
        /// be SQL expressions. SQLite throws NotImplementedException.
        /// </summary>
        public static string ConditionField(string Expression, string TrueText, string FalseText, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return "iif(" + Expression + ", " + TrueText + ", " + FalseText + ")";
                    }

                case DatabaseType.SQL:
                    {
                        return "case when (" + Expression + ") then " + TrueText + " else " + FalseText + " end";
                    }

                case DatabaseType.MySQL:
                    {
                        return "case when (" + Expression + ") then " + TrueText + " else " + FalseText + " end case";
                    }

                case DatabaseType.SQLLite:
                    {
                        throw new NotImplementedException();
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Collation clause for string comparisons. SQL Server gets Latin1_General_100_CS_AS, where
        /// CS and AS mean case- and accent-sensitive. Access and MySQL get an empty string, so
        /// callers can append the result without a test, and SQLite throws.
        /// </summary>
        public static string JoinStringCollation(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return string.Empty;
                    }

                case DatabaseType.SQL:
                    {
                        return "COLLATE Latin1_General_100_CS_AS";
                    }

                case DatabaseType.MySQL:
                    {
                        return string.Empty;
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Says where the text from LimitRowsCommand belongs. For Access and SQL Server it goes
        /// right after select, because it is a TOP clause. For MySQL and SQLite it goes at the end
        /// of the statement, because it is a LIMIT clause. WhereClause and OuterWhereClause are
        /// never returned here.
        /// </summary>
        public static LimitRowsType LimitRowsCommandPosition(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.SQL:
                    {
                        return LimitRowsType.SelectClause;
                    }

                case DatabaseType.MySQL:
                case DatabaseType.SQLLite:
                    {
                        return LimitRowsType.End;
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Example: LimitNumber 10 gives TOP 10 for Access and SQL Server and LIMIT 10 for MySQL
        /// and SQLite. The number is written as given, including 0 or a negative value.
        /// </summary>
        public static string LimitRowsCommand(int LimitNumber, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.SQL:
                    {
                        return "TOP " + LimitNumber;
                    }

                case DatabaseType.MySQL:
                    {
                        return "LIMIT " + LimitNumber;
                    }

                case DatabaseType.SQLLite:
                    {
                        return "LIMIT " + LimitNumber;
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// First of the auto-increment flags: only SQL Server and MySQL return true, while Access
        /// and SQLite return false.
        /// </summary>
        public static bool AutoIncFieldsSupported(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return false;
                    }
                // Needs to be added to the table structure

                case DatabaseType.SQL:
                    {
                        return true;
                    }

                case DatabaseType.MySQL:
                    {
                        return true;
                    }

                case DatabaseType.SQLLite:
                    {
                        return false;
                    }
                // Looks like it doesn't work properly

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// True only for SQL Server. Together with AutoIncFieldGetLastInsertedId, which is true
        /// only for MySQL, at most one of the two flags is true for any back end.
        /// </summary>
        public static bool AutoIncFieldOutputInsertedCommand(DatabaseType DatabaseType)
        {

            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return false;
                    }

                case DatabaseType.SQL:
                    {
                        return true;
                    }

                case DatabaseType.MySQL:
                    {
                        return false;
                    }

                case DatabaseType.SQLLite:
                    {
                        return false;
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// True only for MySQL; Access, SQL Server and SQLite return false.
        /// </summary>
        public static bool AutoIncFieldGetLastInsertedId(DatabaseType DatabaseType)
        {

            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        // This would be done probably
                        return false;
                    }

                case DatabaseType.SQL:
                    {
                        return false;
                    }

                case DatabaseType.MySQL:
                    {
                        return true;
                    }

                case DatabaseType.SQLLite:
                    {
                        return false;
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// True only for SQL Server, whose IDENTITY(1,1) from AutoIncFieldDefinition belongs in the
        /// column definition; AutoIncFieldOnIndex is the MySQL counterpart.
        /// </summary>
        public static bool AutoIncFieldOnFieldDef(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return false;
                    }

                case DatabaseType.SQL:
                    {
                        return true;
                    }

                case DatabaseType.MySQL:
                    {
                        return false;
                    }

                case DatabaseType.SQLLite:
                    {
                        return false;
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// True only for MySQL, matching CreatePrimaryKey, which with AutoInc redefines the column
        /// as auto_increment while making it the primary key.
        /// </summary>
        public static bool AutoIncFieldOnIndex(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return false;
                    }

                case DatabaseType.SQL:
                    {
                        return false;
                    }

                case DatabaseType.MySQL:
                    {
                        return true;
                    }

                case DatabaseType.SQLLite:
                    {
                        return false;
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Auto-increment keyword: IDENTITY(1,1), starting at 1 and stepping by 1, for SQL Server
        /// and AUTO_INCREMENT for MySQL. SQLite throws NotImplementedException, and Access has no
        /// case, so it gets the shared message.
        /// </summary>
        public static string AutoIncFieldDefinition(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.SQL:
                    {
                        return "IDENTITY(1,1)";
                    }

                case DatabaseType.MySQL:
                    {
                        return "AUTO_INCREMENT";
                    }

                case DatabaseType.SQLLite:
                    {
                        throw new NotImplementedException();
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// False for Access and true for the other three; the comment-marker methods below throw
        /// for Access, so check this first.
        /// </summary>
        public static bool SupportsComments(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return false;
                    }
                // All other ODBC databases

                case DatabaseType.SQL:
                case DatabaseType.MySQL:
                case DatabaseType.SQLLite:
                    {
                        return true;
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Single-line comment marker, including a trailing space after the two dashes; Access has
        /// no case and throws.
        /// </summary>
        public static string StartOfSingleLineComment(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                // All other ODBC databases
                case DatabaseType.SQL:
                case DatabaseType.MySQL:
                case DatabaseType.SQLLite:
                    {
                        return "-- ";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Opening marker of a block comment for SQL Server, MySQL and SQLite; pair it with
        /// EndOfMultiLineComment.
        /// </summary>
        public static string StartOfMultiLineComment(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                // All other ODBC databases
                case DatabaseType.SQL:
                case DatabaseType.MySQL:
                case DatabaseType.SQLLite:
                    {
                        return "/*";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Closing marker that ends the text opened by StartOfMultiLineComment.
        /// </summary>
        public static string EndOfMultiLineComment(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                // All other ODBC databases
                case DatabaseType.SQL:
                case DatabaseType.MySQL:
                case DatabaseType.SQLLite:
                    {
                        return "*/";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Returns FieldName, a space and the upper-cased direction, so Name and desc give Name
        /// DESC. OrderDirection is upper-cased before any check, so it must not be null. An empty
        /// direction yields FieldName followed by a single space.
        /// </summary>
        public static string OrderBy(DatabaseType DatabaseType, string FieldName, string OrderDirection, GenericDBDataType FieldDataType)
        {
            OrderDirection = OrderDirection.ToUpper();

            // The test runs after upper-casing, so asc, Asc and ASC all pass; any value other than
            // ASC, DESC or empty throws.
            if ((!string.IsNullOrEmpty(OrderDirection)) && OrderDirection != "ASC" && OrderDirection != "DESC")
            {
                throw new Exception("Unknown database order type: " + OrderDirection);
            }
            bool Reverse = OrderDirection == "DESC";

            switch (DatabaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.SQL:
                case DatabaseType.MySQL:
                case DatabaseType.SQLLite:
                    {
                        return FieldName + " " + OrderDirection;
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Text placed between an expression and its alias, with the spaces on both sides included,
        /// so callers concatenate it directly.
        /// </summary>
        public static string AliasPrefix(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.SQL:
                case DatabaseType.MySQL:
                case DatabaseType.SQLLite:
                    {
                        return " as ";
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        #endregion

        /// <summary>
        /// True only for SQL Server; the other three are reported as unable to run structure
        /// changes inside a transaction.
        /// </summary>
        public static bool SupportsDDLInTransation(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return false;
                    }

                case DatabaseType.SQL:
                    {
                        return true;
                    }

                case DatabaseType.MySQL:
                    {
                        return false;
                    }

                case DatabaseType.SQLLite:
                    {
                        return false;
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Packet size limit per back end: 1024 * 1024 * 1024 = 1,073,741,824 for Access, MySQL and
        /// SQLite, and 0 for SQL Server.
        /// </summary>
        public static long MaxPacketSize(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return 1024L * 1024L * 1024L;
                    }

                case DatabaseType.SQL:
                    {
                        return 0L;
                    }

                case DatabaseType.MySQL:
                    {
                        return 1024L * 1024L * 1024L;
                    }

                case DatabaseType.SQLLite:
                    {
                        return 1024L * 1024L * 1024L;
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Tells whether SQL only reads data. The trimmed, lower-cased text must start with select
        /// and a space, so select followed by a tab or line break returns false. Any " into "
        /// anywhere also returns false, so SELECT a INTO b FROM c is rejected, as is the word
        /// inside a string literal. A null SQL throws.
        /// </summary>
        public static bool IsSelectOnly(string SQL)
        {
            if (!SQL.Trim().ToLower().StartsWith("select "))
            {
                return false;
            }

            if (SQL.ToLower().Contains(" into "))
            {
            return false;
            }

            return true;
        }

        /// <summary>
        /// Query that returns rows only when TableName exists; both sides are lower-cased, so
        /// Orders and ORDERS find the same table. SQL Server searches sys.tables of the current
        /// database and ignores DatabaseName. MySQL searches information_schema.tables within the
        /// schema named by DatabaseName. Access and SQLite throw.
        /// </summary>
        public static string TableExistsSelect(string TableName, string DatabaseName, DatabaseType DatabaseType) {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
                case DatabaseType.SQL:
                    {
                        return "select name from sys.tables where lower(name) = " + StringToSQL(TableName.ToLower(), DatabaseType);
                    }
                case DatabaseType.MySQL:
                    {
                        return "SELECT * FROM information_schema.tables WHERE lower(table_schema) = " + StringToSQL(DatabaseName.ToLower(), DatabaseType) + " AND lower(table_name) = " + StringToSQL(TableName.ToLower(), DatabaseType);
                    }
                case DatabaseType.SQLLite:
                    {
                        throw new NotImplementedException();
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// True only for MySQL, the one back end for which SetDatabaseVariable returns SQL.
        /// </summary>
        public static bool CanSetDatabaseVariable(DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        return false;
                    }
                case DatabaseType.SQL:
                    {
                        return false;
                    }
                case DatabaseType.MySQL:
                    {
                        return true;
                    }
                case DatabaseType.SQLLite:
                    {
                        return false;
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Builds a MySQL user-variable assignment: the name goes after @ inside backtick quoting,
        /// and the value is formatted by ObjectToSQL, so 5 is written as 5 and null as null. Every
        /// other back end throws.
        /// </summary>
        public static string SetDatabaseVariable(string VariableName, object Value, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
                case DatabaseType.SQL:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
                case DatabaseType.MySQL:
                    {
                        return "SET @`" + VariableName + "` = " + ObjectToSQL(Value, DatabaseType);
                    }
                case DatabaseType.SQLLite:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// MySQL-only script that creates a trigger running SQLContent after each inserted row. The
        /// DELIMITER lines switch the statement terminator to $$, so semicolons inside SQLContent
        /// stay within BEGIN and END. DELIMITER is read by MySQL client tools rather than the
        /// server. Other back ends throw.
        /// </summary>
        public static string AfterInsertTrigger(string TableName, string TriggerName, string SQLContent, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
                case DatabaseType.SQL:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
                case DatabaseType.MySQL:
                    {
                        return @"
DELIMITER $$

CREATE TRIGGER " + TriggerName + @"
	AFTER INSERT
    ON " + TableName + @" FOR EACH ROW
BEGIN

	" + SQLContent + @"

END$$

DELIMITER ;
                    ";
                    }
                case DatabaseType.SQLLite:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Same script as AfterInsertTrigger with AFTER UPDATE, so SQLContent runs once for each
        /// updated row; only MySQL is handled.
        /// </summary>
        public static string AfterUpdateTrigger(string TableName, string TriggerName, string SQLContent, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
                case DatabaseType.SQL:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
                case DatabaseType.MySQL:
                    {
                        return @"
DELIMITER $$

CREATE TRIGGER " + TriggerName + @"
	AFTER UPDATE
    ON " + TableName + @" FOR EACH ROW
BEGIN

	" + SQLContent + @"

END$$

DELIMITER ;
                    ";
                    }
                case DatabaseType.SQLLite:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Same script as AfterInsertTrigger with BEFORE DELETE, so SQLContent runs for each row
        /// before it is removed; only MySQL is handled.
        /// </summary>
        public static string BeforeDeleteTrigger(string TableName, string TriggerName, string SQLContent, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
                case DatabaseType.SQL:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
                case DatabaseType.MySQL:
                    {
                        return @"
DELIMITER $$

CREATE TRIGGER " + TriggerName + @"
	BEFORE DELETE
    ON " + TableName + @" FOR EACH ROW
BEGIN

	" + SQLContent + @"

END$$

DELIMITER ;
                    ";
                    }
                case DatabaseType.SQLLite:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// Same script as AfterInsertTrigger with AFTER DELETE, so SQLContent runs once for each
        /// deleted row; only MySQL is handled.
        /// </summary>
        public static string AfterDeleteTrigger(string TableName, string TriggerName, string SQLContent, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
                case DatabaseType.SQL:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
                case DatabaseType.MySQL:
                    {
                        return @"
DELIMITER $$

CREATE TRIGGER " + TriggerName + @"
	AFTER DELETE
    ON " + TableName + @" FOR EACH ROW
BEGIN

	" + SQLContent + @"

END$$

DELIMITER ;
                    ";
                    }
                case DatabaseType.SQLLite:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        /// <summary>
        /// MySQL only: IF EXISTS lets dropping a missing trigger succeed instead of failing.
        /// TableName does not appear in the text, since DROP TRIGGER takes just the trigger name.
        /// </summary>
        public static string DropTrigger(string TableName, string TriggerName, DatabaseType DatabaseType)
        {
            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
                case DatabaseType.SQL:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
                case DatabaseType.MySQL:
                    {
                        return "DROP TRIGGER IF EXISTS " + TriggerName + ";";
                    }
                case DatabaseType.SQLLite:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }

                default:
                    {
                        throw new Exception(DATABASE_TYPE_NOT_SUPPORTED);
                    }
            }
        }

        #region "Enums and variables"
        /// <summary>
        /// Backing field for UnicodeTextFields; it starts true, so Unicode column and parameter
        /// types are produced until a caller sets it to false.
        /// </summary>
        private static bool _UnicodeTextFields = true;

        /// <summary>
        /// Places where a row-limit clause can go; LimitRowsCommandPosition only ever returns
        /// SelectClause or End.
        /// </summary>
        public enum LimitRowsType
        {
            SelectClause,
            WhereClause,
            OuterWhereClause,
            End
        }

        #endregion
    }
}
