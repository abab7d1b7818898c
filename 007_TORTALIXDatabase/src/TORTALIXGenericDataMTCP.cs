/*
 * Defines the value objects that carry SQL parameters, binary parameters and execution results,
 * plus a reader wrapper and the connection-settings model. GenericDatabaseDataReader reads rows
 * through DataRecord objects and, when reading ends, releases its reader, its command and its
 * connection. DBConnectionDetails turns connection fields into a semicolon-separated "Key=Value;"
 * string and parses that string back. User name, password and database password go through Encrypt
 * and Decrypt with one private constant key. DBConnectionSettings keeps named
 * DBConnectionDefinition entries, each holding only a connection string, and writes them and the
 * current selection through the generic serializer.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using TORTALIX.General;
using MySql.Data.MySqlClient;
using System.Data.Odbc;
using System.Data.SQLite;

namespace TORTALIX.Database
{
    public class GenericDBParameters : List<GenericDBParameter>
    {
        public GenericDBParameters()
        {
        }

        /// <summary>
        /// Wraps the three values in a GenericDBParameter so callers can build a list inline
        /// without constructing each parameter; Value defaults to null.
        /// </summary>
        public void Add(string FieldName, GenericDBDataType DataType, object Value = null)
        {
            base.Add(new GenericDBParameter(FieldName, DataType, Value));
        }
    }

    /// <summary>
    /// Holds a field name, a type tag and a value; every member has a public setter, so an instance
    /// can be changed after it is added to a list.
    /// </summary>
    public class GenericDBParameter
    {
        private string _FieldName;
        private GenericDBDataType _DataType;
        private object _Value;

        public GenericDBParameter(string FieldName, GenericDBDataType DataType, object Value = null)
        {
            _FieldName = FieldName;
            _DataType = DataType;
            _Value = Value;
        }

        public string FieldName
        {
            get { return _FieldName; }
            set { _FieldName = value; }
        }

        public GenericDBDataType DataType
        {
            get { return _DataType; }
            set { _DataType = value; }
        }

        public object Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        /// <summary>
        /// A null Value is turned into an empty string by the null-conditional operator and the
        /// concatenation, so a parameter "Id" of a type named Int with no value prints as "Id, Int,
        /// ".
        /// </summary>
        public override string ToString()
        {
            return FieldName + ", " + DataType + ", " + Value?.ToString();
        }
    }

    public class DBBinaryParameters : List<DBBinaryParameter>
    {
        public DBBinaryParameters()
        {
        }

        public void Add(string FieldName, byte[] Header, Stream SourceStream)
        {
            base.Add(new DBBinaryParameter(FieldName, Header, SourceStream));
        }
    }

    /// <summary>
    /// Holds a field name, a header byte array and a source stream as given; it does not read, copy
    /// or dispose the stream itself.
    /// </summary>
    public class DBBinaryParameter
    {
        private string _FieldName;
        private byte[] _Header;
        private Stream _SourceStream;

        public DBBinaryParameter(string FieldName, byte[] Header, Stream SourceStream)
        {
            _FieldName = FieldName;
            _Header = Header;
            _SourceStream = SourceStream;
        }

        public string FieldName
        {
            get { return _FieldName; }
            set { _FieldName = value; }
        }

        public byte[] Header
        {
            get { return _Header; }
            set { _Header = value; }
        }

        public Stream SourceStream
        {
            get { return _SourceStream; }
            set { _SourceStream = value; }
        }
    }

    /// <summary>
    /// Wraps a live DbDataReader together with the command, the optional generic connection and the
    /// DbConnection it depends on, so that Dispose can release all of them together.
    /// </summary>
    public class GenericDatabaseDataReader: IDisposable
    {
        private DatabaseType _DatabaseType;
        private GenericDatabaseConnection _GenericConnection;
        private DbConnection _DbConnection;
        private DbCommand _Command;
        private DbDataReader _Reader;

        /// <summary>
        /// Internal, so instances come only from code in this assembly that has already run the
        /// command and opened the reader.
        /// </summary>
        internal GenericDatabaseDataReader(DatabaseType DatabaseType, GenericDatabaseConnection GenericConnection, DbConnection DbConnection, DbCommand Command, DbDataReader Reader)
        {
            _DatabaseType = DatabaseType;
            _GenericConnection = GenericConnection;
            _DbConnection = DbConnection;
            _Command = Command;
            _Reader = Reader;
        }

        public DbDataReader Reader
        {
            get
            {
                return _Reader;
            }
        }

        /// <summary>
        /// Iterator that yields one DataRecord per row, with RowsLimit zero or below meaning no
        /// limit. The finally block runs when enumeration ends or a foreach leaves early, and it
        /// disposes this wrapper. If the enumerable is never enumerated, the finally block never
        /// runs and nothing is disposed.
        /// </summary>
        public IEnumerable<DataRecord> ReadDataRecords(long RowsLimit = 0L)
        {
            try
            {
                // An empty result ends the sequence before the field-name dictionary is built.
                if (!ReaderRead())
                {
                    yield break;
                }

                // The field-name dictionary is built once from the first row and shared by every
                // DataRecord that follows, because the column set stays the same for one reader.
                var FieldNames = DataRecord.CreateDictionary(Reader);

                yield return new DataRecord(Reader, FieldNames, _DatabaseType);

                long Count = 1L;

                // With RowsLimit 3, the first row is yielded with Count 1, and the loop yields
                // rows 2 and 3. Count then reaches 3 and the condition stops before calling
                // ReaderRead, so no fourth row is read. The limit is tested first, so the reader
                // is not advanced past the last row returned.
                while ((RowsLimit <= 0L || Count < RowsLimit) && ReaderRead())
                {
                    yield return new DataRecord(Reader, FieldNames, _DatabaseType);
                    ++Count;
                }
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>
        /// Times each Read call on the generic connection; the finally block records the stats even
        /// when Read throws.
        /// </summary>
        private bool ReaderRead()
        {
            if (_GenericConnection != null)
                _GenericConnection.StartTimingOperation();
            try
            {
                return Reader.Read();
            }
            finally
            {
                if (_GenericConnection != null)
                    _GenericConnection.RecordOperationStats(DBConnectionStatOperation.ReaderRead, "");
            }
        }

        /// <summary>
        /// Releases the reader, then the command, then the connections. Each field is set to null
        /// after use, so a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            _Reader?.Dispose();
            _Reader = null;
            _Command?.Dispose();
            _Command = null;

            if (_GenericConnection != null)
            {
                // Locks on the shared connection object so that releasing this reader's claim on
                // it does not overlap other code that locks the same object.
                lock (_GenericConnection)
                {
                    _GenericConnection.DBConnectionNotRequired();
                    _GenericConnection = null;
                }
            }
            // The DbConnection handed in here is disposed by this wrapper, so its owner must not
            // go on using it after the reader is disposed.
            if (_DbConnection != null)
            {
                _DbConnection.Dispose();
                _DbConnection = null;
            }
        }
    }

    /// <summary>
    /// Carries the outcome of one SQL execution; all values are fixed at construction and exposed
    /// read-only.
    /// </summary>
    public class SQLExecuteEventArgs: EventArgs
    {
        private string _SQL;
        private string _OriginalSQL;
        private GenericDBParameters _Parameters;
        private int _RowsAfected;
        private bool _Success;
        private DateTime _RunAt;
        private TimeSpan _ExecutionTime;
        private DataTable _Table;

        public SQLExecuteEventArgs(string SQL, string OriginalSQL, GenericDBParameters Parameters, int RowsAfected, bool Success, DateTime RunAt, DataTable Table = null)
        {
            _SQL = SQL;
            _OriginalSQL = OriginalSQL;
            _Parameters = Parameters;
            _RowsAfected = RowsAfected;
            _Success = Success;
            _RunAt = RunAt;
            // Execution time is measured from RunAt to the moment these args are built, so RunAt
            // must be a UTC time and the args must be created right after the statement finishes.
            // A RunAt of 10:00:00.000 UTC with construction at 10:00:00.250 UTC gives 250 ms.
            _ExecutionTime = DateTime.UtcNow - _RunAt;
            _Table = Table;
        }

        public string SQL 
        { 
            get 
            { 
                return _SQL; 
            } 
        }

        public string OriginalSQL
        {
            get
            {
                return _OriginalSQL;
            }
        }

        public GenericDBParameters Parameters
        {
            get
            {
                return _Parameters;
            }
        }

        /// <summary>
        /// Worked out on each access from SQL rather than OriginalSQL, by asking
        /// FormatSQL.IsSelectOnly and negating the answer.
        /// </summary>
        public bool IsUpdateCommand
        {
            get
            {
                return !FormatSQL.IsSelectOnly(SQL);
            }
        }

        public int RowsAffected
        {
            get
            {
                return _RowsAfected;
            }
        }

        public bool Success 
        { 
            get 
            { 
                return _Success; 
            } 
        }

        public DateTime RunAt 
        { 
            get 
            { 
                return _RunAt; 
            } 
        }

        public TimeSpan ExecutionTime 
        { 
            get 
            {
                return _ExecutionTime;
            } 
        }

        public DataTable Table
        {
            get
            {
                return _Table;
            }
        }
    }

    /// <summary>
    /// Fields start as empty strings, except ServiceName and Port, so the empty checks in
    /// MakeConnectionString leave unset credentials out of the output.
    /// </summary>
    public class DBConnectionDetails : ICloneable
    {
        private DatabaseType _DatabaseType;
        private string _DatabaseName = string.Empty;
        private string _ServerName = string.Empty;
        private string _ServiceName;
        private int? _Port;
        private string _SystemDBName = string.Empty;
        private bool _UseEncryption;
        private string _UserName = string.Empty;
        private string _Password = string.Empty;
        private string _DatabasePassword = string.Empty;

        /// <summary>
        /// Key passed to both Encrypt.StringToString64 and Decrypt.String64ToString, so strings
        /// written by one instance can be read by another only if both use this same constant.
        /// </summary>
        private const string Garbage = "CONNECTION_STRING_KEY_PLACEHOLDER";

        public DBConnectionDetails()
        {
        }

        /// <summary>
        /// Parses the string into the fields at once, so a malformed string throws from the
        /// constructor.
        /// </summary>
        public DBConnectionDetails(string ConnectionString)
        {
            this.ConnectionString = ConnectionString;
        }

        public DatabaseType DatabaseType
        {
            get
            {
                return _DatabaseType;
            }
            set
            {
                _DatabaseType = value;
            }
        }

        public string DatabaseName
        {
            get
            {
                return _DatabaseName;
            }
            set
            {
                _DatabaseName = value;
            }
        }

        public string ServerName
        {
            get
            {
                return _ServerName;
            }
            set
            {
                _ServerName = value;
            }
        }

        public string ServiceName
        {
            get
            {
                return _ServiceName;
            }
            set
            {
                _ServiceName = value;
            }
        }

        public int? Port
        {
            get
            {
                return _Port;
            }
            set
            {
                _Port = value;
            }
        }

        public string SystemDBName
        {
            get
            {
                return _SystemDBName;
            }
            set
            {
                _SystemDBName = value;
            }
        }

        public bool UseEncryption
        {
            get
            {
                return _UseEncryption;
            }
            set
            {
                _UseEncryption = value;
            }
        }

        public string UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                _UserName = value;
            }
        }

        public string Password
        {
            get
            {
                return _Password;
            }
            set
            {
                _Password = value;
            }
        }

        public string DatabasePassword
        {
            get
            {
                return _DatabasePassword;
            }
            set
            {
                _DatabasePassword = value;
            }
        }

        /// <summary>
        /// The getter builds the string from the current fields each time, and the setter parses
        /// into this instance, overwriting only the keys that are present.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return MakeConnectionString(false);
            }
            set
            {
                ParseConnectionString(value);
            }
        }

        /// <summary>
        /// Same format as ConnectionString but without UserName and Password, for display.
        /// DatabasePassword for Access is still included.
        /// </summary>
        public string PublicConnectionString
        {
            get
            {
                return MakeConnectionString(true);
            }
        }

        /// <summary>
        /// The output always starts with DatabaseType and ends with DatabaseName, and the
        /// type-specific keys sit between them. For MySQL with server "db1", port 3306 and database
        /// "shop", the public form is
        /// "DatabaseType=MySQL;ServerName=db1;Port=3306;DatabaseName=shop;". ServiceName is never
        /// written.
        /// </summary>
        private string MakeConnectionString(bool PublicViewableVersion)
        {
            var SB = new StringBuilder();

            SB.Append("DatabaseType=");

            switch (DatabaseType)
            {
                case DatabaseType.Access:
                    SB.Append("Access;");
                    SB.Append("SystemDBName=" + SystemDBName + ";");
                    if (DatabasePassword != string.Empty)
                        SB.Append("DatabasePassword=" + Encrypt.StringToString64(DatabasePassword, Garbage) + ";");
                    break;
                case DatabaseType.SQL:
                    SB.Append("SQLServer;");
                    SB.Append("ServerName=" + ServerName + ";");
                    // UseEncryption is written only when true, and a missing key parses back as
                    // the default false, so both cases come through a round trip unchanged.
                    if (UseEncryption)
                        SB.Append("UseEncryption=" + UseEncryption + ";");
                    break;
                case DatabaseType.MySQL:
                    SB.Append("MySQL;");
                    SB.Append("ServerName=" + ServerName + ";");
                    if (Port.HasValue)
                        SB.Append("Port=" + Port + ";");
                    break;
                case DatabaseType.SQLLite:
                    SB.Append("SQLLite;");
                    break;
                // A type not handled here gives an empty string, and parsing an empty string
                // changes nothing, so Clone of such an instance yields default fields.
                default:
                    return string.Empty;
            }

            SB.Append("DatabaseName=" + DatabaseName + ";");

            if (!PublicViewableVersion)
            {
                if (UserName != string.Empty)
                    SB.Append("UserName=" + Encrypt.StringToString64(UserName, Garbage) + ";");
                if (Password != string.Empty)
                    SB.Append("Password=" + Encrypt.StringToString64(Password, Garbage) + ";");
            }

            return SB.ToString();
        }

        /// <summary>
        /// Splits on ';' and then on the first '=' of each entry. Right is everything after that
        /// '=', so a value may contain '=' but not ';'. Keys are matched without regard to case.
        /// </summary>
        private void ParseConnectionString(string Value)
        {
            try
            {
                foreach (string s in Value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string Left = s.Split(new char[] { '=' })[0].Trim();
                    // An entry with no '=' makes this Substring go past the end and throw, and the
                    // catch below turns that into the generic error.
                    string Right = s.Substring(Left.Length + 1, s.Length - Left.Length - 1);
                    switch (Left.ToLower())
                    {
                        case "databasetype":
                            switch (Right.ToLower())
                            {
                                case "access":
                                    DatabaseType = DatabaseType.Access;
                                    break;
                                case "sqlserver":
                                    DatabaseType = DatabaseType.SQL;
                                    break;
                                case "mysql":
                                    DatabaseType = DatabaseType.MySQL;
                                    break;
                                case "sqllite":
                                    DatabaseType = DatabaseType.SQLLite;
                                    break;
                                default:
                                    throw new Exception("Invalid database connection string database type");
                            }
                            break;
                        case "databasename":
                            DatabaseName = Right;
                            break;
                        case "systemdbname":
                            SystemDBName = Right;
                            break;
                        case "servername":
                            ServerName = Right;
                            break;
                        case "servicename":
                            ServiceName = Right;
                            break;
                        case "port":
                            // int.Parse throws on text that is not a number, and the exception is
                            // rethrown below as the generic invalid-string error.
                            Port = int.Parse(Right);
                            break;
                        case "useencryption":
                            UseEncryption = StrTools.ToBool(Right);
                            break;
                        case "username":
                            UserName = Decrypt.String64ToString(Right, Garbage);
                            break;
                        case "password":
                            Password = Decrypt.String64ToString(Right, Garbage);
                            break;
                        case "databasepassword":
                            DatabasePassword = Decrypt.String64ToString(Right, Garbage);
                            break;
                        // An unknown key is rejected rather than ignored, so strings carrying
                        // extra keys cannot be loaded.
                        default:
                            throw new Exception("Invalid database connection string");
                    }
                }
            }
            catch
            {
                throw new Exception("Invalid database connection string");
            }
        }

        /// <summary>
        /// Builds a short tag from a type prefix and the database identity. An Access file
        /// "C:\data\orders.mdb" gives "MSA_orders", and SQL Server "srv1" with database "Sales"
        /// gives "SQL_srv1_Sales". Server and database names go through ReplaceInvalidFileNameChars
        /// with "-".
        /// </summary>
        public string UniqueDatabaseidentifierTag
        {
            get
            {
                var SB = new StringBuilder();
                switch (DatabaseType)
                {
                    case DatabaseType.Access:
                        SB.Append("MSA_");
                        SB.Append(Path.GetFileNameWithoutExtension(DatabaseName));
                        break;
                    case DatabaseType.SQL:
                        SB.Append("SQL_");
                        SB.Append(TORTALIX.General.FileTools.ReplaceInvalidFileNameChars(ServerName, "-") + "_");
                        SB.Append(TORTALIX.General.FileTools.ReplaceInvalidFileNameChars(DatabaseName, "-"));
                        break;
                    case DatabaseType.MySQL:
                        SB.Append("MSQ_");
                        SB.Append(TORTALIX.General.FileTools.ReplaceInvalidFileNameChars(ServerName, "-") + "_");
                        SB.Append(TORTALIX.General.FileTools.ReplaceInvalidFileNameChars(DatabaseName, "-"));
                        break;
                    case DatabaseType.SQLLite:
                        SB.Append("SLT_");
                        SB.Append(Path.GetFileNameWithoutExtension(DatabaseName));
                        break;
                    default:
                        return string.Empty;
                }
                return SB.ToString();
            }
        }

        /// <summary>
        /// Copies through a round trip of ConnectionString, so the clone keeps only what
        /// MakeConnectionString writes.
        /// </summary>
        public object Clone()
        {
            return new DBConnectionDetails(ConnectionString);
        }
    }

    /// <summary>
    /// CurrentDefinitionName is only a key into ConnectionDefinitions; the list is exposed directly
    /// and can be changed without going through the name check.
    /// </summary>
    public class DBConnectionSettings: SettingsObjectBase, ISupportsObjectGenericSerializer
    {
        private SortedList<string, DBConnectionDefinition> _ConnectionDefinitions = new SortedList<string, DBConnectionDefinition>();
        private string _CurrentDefinitionName;

        public SortedList<string, DBConnectionDefinition> ConnectionDefinitions
        {
            get { return _ConnectionDefinitions; }
        }

        public string CurrentDefinitionName
        {
            get
            {
                return _CurrentDefinitionName;
            }
            // Setting the same value returns early without NotifyChanged. Null clears the
            // selection, and any other name must already be a key in the list or an exception is
            // thrown.
            set
            {
                if (_CurrentDefinitionName == value)
                    return;
                if (value != null && !_ConnectionDefinitions.ContainsKey(value))
                    throw new Exception("No such definition");
                _CurrentDefinitionName = value;
                NotifyChanged();
            }
        }

        /// <summary>
        /// Indexes the list directly, so a name whose definition was removed from the list after
        /// selection throws a KeyNotFoundException here.
        /// </summary>
        public DBConnectionDefinition CurrentDefinition
        {
            get
            {
                if (CurrentDefinitionName == null)
                    return null;
                return ConnectionDefinitions[CurrentDefinitionName];
            }
        }

        /// <summary>
        /// Definitions are written before CurrentDefinitionName because deserializing accepts the
        /// name only if that key already exists. Writing the name first would make it be skipped on
        /// load.
        /// </summary>
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("DBConnections");
            SerializeDefinitions(Serializer);
            Serializer.NameValue("CurrentDefinitionName", (object)CurrentDefinitionName);
            Serializer.EndSection();
        }

        private void SerializeDefinitions(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("Definitions");
            foreach (DBConnectionDefinition d in _ConnectionDefinitions.Values)
                d.GenericSerialize(Serializer);
            Serializer.EndSection();
        }

        /// <summary>
        /// Reads items until the closing section. Sections other than "Definitions" are stepped
        /// over whole, and name values other than CurrentDefinitionName are read and dropped.
        /// </summary>
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("DBConnections");
            var ItemPeek = DeSerializer.PeekItem();
            while (ItemPeek.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (ItemPeek.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        if (ItemPeek.Name == "Definitions")
                            DeSerializeDefinitions(DeSerializer);
                        else
                        {
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                        }
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        var Item = DeSerializer.ReadItem();
                        // A stored name that matches no loaded definition is ignored, and the
                        // current selection keeps its earlier value.
                        if (Item.Name == "CurrentDefinitionName" && ConnectionDefinitions.ContainsKey(Item.ValueAsString))
                            CurrentDefinitionName = Item.ValueAsString;
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
                ItemPeek = DeSerializer.PeekItem();
            }
            DeSerializer.ReadEndSection();
        }

        /// <summary>
        /// Clears the existing definitions before reading, so the loaded set replaces the old one
        /// rather than being merged into it.
        /// </summary>
        private void DeSerializeDefinitions(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("Definitions");
            _ConnectionDefinitions.Clear();
            var ItemPeek = DeSerializer.PeekItem();
            while (ItemPeek.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (ItemPeek.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        if (ItemPeek.Name == "DBConnectionDefinition")
                        {
                            var DBConnectionDefinition = new DBConnectionDefinition();
                            DBConnectionDefinition.GenericDeSerialize(DeSerializer);
                            // SortedList.Add throws on a duplicate name and on a null name, so a
                            // stored definition missing its Name, or two with the same Name, stops
                            // the load.
                            _ConnectionDefinitions.Add(DBConnectionDefinition.Name, DBConnectionDefinition);
                        }
                        else
                        {
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                        }
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        DeSerializer.ReadItem();
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
                ItemPeek = DeSerializer.PeekItem();
            }
            DeSerializer.ReadEndSection();
        }
    }

    /// <summary>
    /// Stores only a name and a raw connection string; parsing happens each time ConnectionDetails
    /// is read.
    /// </summary>
    public class DBConnectionDefinition: ISupportsObjectGenericSerializer
    {
        private string _Name;
        private string _ConnectionString;

        public DBConnectionDefinition()
        {
        }

        public DBConnectionDefinition(string Name, string ConnectionString)
        {
            _Name = Name;
            _ConnectionString = ConnectionString;
        }

        public DBConnectionDefinition(string Name, DBConnectionDetails ConnectionDetails)
        {
            _Name = Name;
            _ConnectionString = ConnectionDetails.ConnectionString;
        }

        /// <summary>
        /// Read-only to callers; it is set only by the constructors and by GenericDeSerialize.
        /// </summary>
        public string Name
        {
            get { return _Name; }
        }

        public string ConnectionString
        {
            get { return _ConnectionString; }
            set { _ConnectionString = value; }
        }

        /// <summary>
        /// Returns a freshly parsed object each time, so changes made to it do not reach
        /// ConnectionString unless its string is assigned back. A malformed string throws here.
        /// </summary>
        public DBConnectionDetails ConnectionDetails
        {
            get
            {
                return new DBConnectionDetails(ConnectionString);
            }
        }

        /// <summary>
        /// "Prod" becomes "Prod copy". The string passes through parse and rebuild, so the copy
        /// holds the normalized form of the original string.
        /// </summary>
        public object Copy()
        {
            return new DBConnectionDefinition(Name + " copy", (DBConnectionDetails)ConnectionDetails.Clone());
        }

        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("DBConnectionDefinition");
            Serializer.NameValue("Name", (object)Name);
            Serializer.NameValue("ConnectionString", (object)ConnectionString);
            Serializer.EndSection();
        }

        /// <summary>
        /// Fills only the fields whose items are present and leaves the others as they were. Nested
        /// sections are skipped, and name values other than Name and ConnectionString are read and
        /// ignored.
        /// </summary>
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("DBConnectionDefinition");
            var ItemPeek = DeSerializer.PeekItem();
            while (ItemPeek.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (ItemPeek.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        DeSerializer.ReadItem();
                        DeSerializer.ReadPastEndSection();
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        var Item = DeSerializer.ReadItem();
                        if (Item.Name == "Name")
                            _Name = Item.ValueAsString;
                        else if (Item.Name == "ConnectionString")
                            _ConnectionString = Item.ValueAsString;
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
                ItemPeek = DeSerializer.PeekItem();
            }
            DeSerializer.ReadEndSection();
        }
    }
}
