using TORTALIX.General;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.IO;
using System.Security.Policy;
using System.Text;
using System.Data.Common;

namespace TORTALIX.Database
{
    /// <summary>
    /// Wraps one ADO.NET connection for Access, SQL Server, MySQL or SQLite. Open, Close and
    /// Dispose must run in that order. A usage count decides whether the physical connection stays
    /// open between commands.
    /// </summary>
    public class GenericDatabaseConnection : IDisposable, ICloneable
    {
        private string _Name;
        private DatabaseType _DatabaseType;
        private string _DatabaseName;
        private string _ServerName;
        private string _ServiceName;
        private int? _Port;
        private string _UserName;
        private string _Password;
        private DbConnection _Connection;
        private int _DBCommandTimeoutSeconds = 300;
        private bool _KeepDBConnectionOpen;
        private bool _UseEncryption;

        private bool _RecordStats = false; // If true then we keep a record of the database connection statistics
        private DBConnectionStats _Stats;
        private DateTime _StartedOperation;

        /// <summary>
        /// Both retryers wait 1000 ms between attempts. _Retryer covers commands and
        /// _RetryerForOpen covers reopening the connection.
        /// </summary>
        public GenericDatabaseConnection(string Name = null)
        {
            _Name = Name;

            // SQLEXPRESS free version throws up "Database connection failed: Timeout in waiting for LSN Block to be hardened to Disk."
            // errors on periodic basis, set up a default retryer scenario where we will effectively wait a few seconds between attempts
            _Retryer.Delay = 1000;
            _Retryer.Error += Retryer_Error;

            // Some problems using some providers when we are not using a connection pool, in this case
            // if we open a database 20 times within a second it starts to fail.  Add a retryer in here
            // to cover this.
            _RetryerForOpen.Delay = 1000;
            _RetryerForOpen.Error += RetryerForOpen_Error;
        }

        public string Name
        {
            get
            {
                return _Name;
            }
        }

        public DatabaseType DatabaseType
        {
            get
            {
                return _DatabaseType;
            }
        }

        public string DatabaseName
        {
            get
            {
                return _DatabaseName;
            }
        }

        /// <summary>
        /// Throws until Open has run and after Close. Internal code uses _Connection directly to
        /// avoid this check.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                if (!this.Connected)
                    throw new GenericDatabaseConnectionException("You must call Open first to get a connection");
                return _Connection;
            }
        }

        public bool RecordStats
        {
            get
            {
                return _RecordStats;
            }
            set
            {
                // Turning recording off keeps the collected stats. Only ClearStats discards them.
                _RecordStats = value;
                if (value && _Stats == null)
                    _Stats = new DBConnectionStats();
            }
        }

        /// <summary>
        /// Starts a fresh set when recording, otherwise drops the stats so that OutputStats and
        /// StatsTotalTime return null.
        /// </summary>
        public void ClearStats()
        {
            if (this.RecordStats)
                _Stats = new DBConnectionStats();
            else
                _Stats = null;
        }

        public string OutputStats()
        {

            if(_Stats == null)
                return null;
            return _Stats.Output();
        }

        public TimeSpan? StatsTotalTime
        {
            get
            {

                if (_Stats == null)
                    return null;
                return _Stats.TotalTime;
            }
        }

        internal void StartTimingOperation()
        {
            _StartedOperation = DateTime.Now;
        }

        /// <summary>
        /// Uses the time from the last StartTimingOperation. Every record must follow its own
        /// start.
        /// </summary>
        internal void RecordOperationStats(DBConnectionStatOperation Operation, string SQL = "")
        {
            if (!this.RecordStats)
                return;
            _Stats.Add(Operation, SQL, DateTime.Now - _StartedOperation);
        }

        public delegate void OperationCode();
        /// <summary>
        /// Times caller code against the stats. If OperationCode throws, nothing is recorded.
        /// </summary>
        public void RecordExternalOperationStats(DBConnectionStatOperation Operation, string Command, OperationCode OperationCode)
        {
            DateTime DateStarted = DateTime.Now;

            OperationCode();

            if (!this.RecordStats)
                return;
            _Stats.Add(Operation, Command, DateTime.Now - DateStarted);
        }

        /// <summary>
        /// Make a connection, but do not open it
        /// The connection will not be in the pool until the connection is opened
        /// </summary>
        /// <param name="ConnectionDetails"></param>
        /// <returns></returns>
        public static DbConnection MakeConnection(DBConnectionDetails ConnectionDetails)
        {
            switch (ConnectionDetails.DatabaseType)
            {
                case DatabaseType.Access:
                    return NewAccessConnection(ConnectionDetails);
                case DatabaseType.SQL:
                    return NewSQLServerConnection(ConnectionDetails);
                case DatabaseType.MySQL:
                    return NewMySQLConnection(ConnectionDetails);
                case DatabaseType.SQLLite:
                    return NewSQLLiteConnection(ConnectionDetails);
                default:
                    throw new GenericDatabaseNotSUpportedException();
            }
        }

        /// <summary>
        /// Open a database connection
        /// </summary>
        /// <param name="ConnectionDetails"></param>
        /// <param name="KeepDBConnectionOpen">Leave the connection open all the time</param>
        public void Open(DBConnectionDetails ConnectionDetails, bool KeepDBConnectionOpen = true)
        {
            _DatabaseType = ConnectionDetails.DatabaseType;
            _DatabaseName = ConnectionDetails.DatabaseName;
            _ServerName = ConnectionDetails.ServerName;
            _ServiceName = ConnectionDetails.ServiceName;
            _Port = ConnectionDetails.Port;
            _UserName = ConnectionDetails.UserName;
            _Password = ConnectionDetails.Password;
            _UseEncryption = ConnectionDetails.UseEncryption;
            _KeepDBConnectionOpen = KeepDBConnectionOpen;

            _Connection = GenericDatabaseConnection.MakeConnection(ConnectionDetails);
            // The usage count restarts at zero for every Open. A previous connection is not closed
            // here.
            _DBConnectionRequiredCount = 0;
            try
            {
                StartTimingOperation();
                try
                {
                    // Goes through the Connection property, which requires _Connection to be set
                    // already. The assignment above must stay first.
                    Connection.Open();
                }
                finally
                {
                    RecordOperationStats(DBConnectionStatOperation.Open);
                }
                // The tag is stored only after a successful open, so a failed Open keeps the
                // previous tag.
                _UniqueDatabaseidentifierTag = ConnectionDetails.UniqueDatabaseidentifierTag;
            }
            catch (Exception Ex)
            {
                throw new Exception("Database connection failed", Ex);
            }
            // If we aren't keeping the database connection open, then we need to open/close it every time
            if (!_KeepDBConnectionOpen)
                _Connection.Close();
        }

        private string _UniqueDatabaseidentifierTag;
        public string UniqueDatabaseidentifierTag
        {
            get
            {
                return _UniqueDatabaseidentifierTag;
            }
        }

        /// <summary>
        /// Create an access connection (via MSJet or ACE)
        /// </summary>
        /// <param name="ConnectionDetails"></param>
        /// <returns></returns>
        private static OleDbConnection NewAccessConnection(DBConnectionDetails ConnectionDetails)
        {
            // Access needs the file and any system database to exist and be writable before the
            // connection string is built. An empty SystemDBName skips those checks.
            if (!FileTools.FileExists(ConnectionDetails.DatabaseName))
                throw new Exception("Database file \"" + ConnectionDetails.DatabaseName + "\" does not exist");
            if ((ConnectionDetails.SystemDBName != string.Empty) && !FileTools.FileExists(ConnectionDetails.SystemDBName))
                throw new Exception("Database system file \"" + ConnectionDetails.SystemDBName + "\" does not exist");

            if (!FileTools.FileWritePermission(ConnectionDetails.DatabaseName))
                throw new Exception("You do not have read/write permission on the database file \"" + ConnectionDetails.DatabaseName + "\"");
            if ((ConnectionDetails.SystemDBName != string.Empty) && !FileTools.FileWritePermission(ConnectionDetails.SystemDBName))
                throw new Exception("You do not have read/write permission on the database system file \"" + ConnectionDetails.SystemDBName + "\"");

            StringBuilder s = new StringBuilder();
            s.Append("Provider=Microsoft.ACE.OLEDB.12.0;");
            s.Append("Data Source=" + ConnectionDetails.DatabaseName + ";");
            if (ConnectionDetails.SystemDBName != string.Empty)
                s.Append("Jet OLEDB:System database=" + ConnectionDetails.SystemDBName + ";");
            s.Append("User ID=" + ConnectionDetails.UserName + ";");
            s.Append("Password=" + ConnectionDetails.Password + ";");
            if (ConnectionDetails.DatabasePassword != string.Empty)
                s.Append("Jet OLEDB:Database password=" + ConnectionDetails.DatabasePassword + ";");

            return new OleDbConnection(s.ToString());
        }

        /// <summary>
        /// Create a SQL Server database connection
        /// </summary>
        /// <param name="ConnectionDetails">Includes whether to use encrypted communication between server and client</param>
        /// <returns></returns>
        private static SqlConnection NewSQLServerConnection(DBConnectionDetails ConnectionDetails)
        {
            StringBuilder s = new StringBuilder();
            s.Append("Data Source=" + ConnectionDetails.ServerName + ";");
            s.Append("Initial Catalog=" + ConnectionDetails.DatabaseName + ";");
            s.Append("User ID=" + ConnectionDetails.UserName + ";");
            s.Append("Password=" + ConnectionDetails.Password + ";");
            s.Append("Persist Security Info=True;");
            s.Append("Connection Timeout=300;");

            if (ConnectionDetails.UseEncryption)
                s.Append("Use Encryption for Data=True;");

            return new SqlConnection(s.ToString());
        }

        /// <summary>
        /// Create a MySQL database connection
        /// </summary>
        /// <param name="ConnectionDetails"></param>
        /// <returns></returns>
        private static MySql.Data.MySqlClient.MySqlConnection NewMySQLConnection(DBConnectionDetails ConnectionDetails)
        {
            StringBuilder s = new StringBuilder();
            s.Append("SERVER=" + ConnectionDetails.ServerName + ";");
            s.Append("PORT=" + ConnectionDetails.Port.ToString() + ";");
            s.Append("DATABASE=" + ConnectionDetails.DatabaseName + ";");
            s.Append("UID=" + ConnectionDetails.UserName + ";");
            s.Append("PWD=" + ConnectionDetails.Password + ";");
            s.Append("CHARSET=utf8mb4;");

            return new MySqlConnection(s.ToString());
        }

        /// <summary>
        /// The path is wrapped in double quotes so that spaces in it are kept.
        /// </summary>
        private static SQLiteConnection NewSQLLiteConnection(DBConnectionDetails ConnectionDetails)
        {
            StringBuilder s = new StringBuilder();
            s.Append(@"Data Source=""");
            s.Append(ConnectionDetails.DatabaseName);
            s.Append(@"""");
            // Pooling could be true as, if we didn't pool connections, each connection we make would be a different database object
            // which could cause problems if we are using temp tables, memory databases etc
            // We've also seen issues with none pooling connections when running functions that spawned processes.  Where one process was creating
            // a database while another was having it deleted - they shouldn't know about each other but must be sharing some lock information
            return new SQLiteConnection(s.ToString(), true);
        }

        /// <summary>
        /// Throws when not opened or when still in a transaction. Dispose calls this method, so
        /// disposing during a transaction also throws.
        /// </summary>
        public void Close()
        {
            if (!this.Connected)
                throw new GenericDatabaseConnectionException("Trying to close a database that is not open");
            if (_DbTransaction != null)
                throw new Exception("Trying to close a database when still in a transaction");

            _Connection.Close();
            // SQL Server pools are cleared so that later operations, such as dropping this
            // database, do not meet a pooled session still holding it.
            if (this.DatabaseType == DatabaseType.SQL)
                SqlConnection.ClearPool((SqlConnection)_Connection);

            _Connection.Dispose();
            _Connection = null;

            // The leak check runs after the connection is already disposed. The object is closed
            // even though this throws.
            if (_DBConnectionRequiredCount > 0)
                throw new Exception("At database close DBConnectionRequiredCount is " + _DBConnectionRequiredCount.ToString() + " and should be zero.  This should be investigated and fixed before release.");
        }

        public bool Connected
        {
            get
            {
                return _Connection != null;
            }
        }

        // We call this to assert that the database is connected and open, some providers will
        // auto-open when required Odbc does, so we don't need to do anything
        private int _DBConnectionRequiredCount;
        /// <summary>
        /// Each successful call must be matched by exactly one DBConnectionNotRequired. The first
        /// call reopens a connection that Open closed when KeepDBConnectionOpen was false. Later
        /// calls only raise the count.
        /// </summary>
        private void DBConnectionRequired()
        {
            if (!this.Connected)
                throw new Exception("Database is not connected");
            // The test masks State with Open, so any state carrying the Open flag counts as open
            // and is not reopened.
            if ((_Connection.State & ConnectionState.Open) != ConnectionState.Open)
            {
                // Reopening goes through _RetryerForOpen, which allows a retry only for
                // InvalidConnection and TimeoutExpired errors. Other errors pass straight to the
                // caller.
                _RetryerForOpen.Call(delegate ()
                {
                    _Connection.Open();
                });
            }
            // The count rises only after the open succeeds. A failed open leaves the count
            // unchanged, so the caller must not release it.
            _DBConnectionRequiredCount++;
        }

        // Call this when we give up on a connection
        // If we don't need to keep the latest connection open then we close it here
        internal void DBConnectionNotRequired()
        {
            // Releasing more often than requiring throws here rather than letting the count go
            // negative.
            if (_DBConnectionRequiredCount == 0)
                throw new Exception("Too many calls to DBConnectionNoLongerRequired");
            _DBConnectionRequiredCount--;
            // The physical connection is closed only when the last holder lets go, and only when
            // it was not opened with KeepDBConnectionOpen. Example: a transaction holds 1 and a
            // command inside it holds 2. When the command finishes the count falls back to 1, so
            // the connection stays open until Commit or Rollback.
            if (_DBConnectionRequiredCount == 0)
                // If we were asked to keep the database open, we don't close it
                if (!_KeepDBConnectionOpen)
                    _Connection.Close();
        }

        /// <summary>
        /// Sets the database type from the details even though this object may not be open. Later
        /// calls on this object use that type.
        /// </summary>
        public void CreateDatabase(DBConnectionDetails ConnectionDetails, string Path)
        {
            _DatabaseType = ConnectionDetails.DatabaseType;
            switch (this.DatabaseType)
            {
                case DatabaseType.Access:
                    CreateAccessDatabase(ConnectionDetails, Path);
                    break;
                case DatabaseType.SQL:
                    CreateSQLServerDatabase(ConnectionDetails, Path);
                    break;
                case DatabaseType.MySQL:
                    CreateMySQLDatabase(ConnectionDetails);
                    break;
                case DatabaseType.SQLLite:
                    CreateSQLLiteDatabase(ConnectionDetails);
                    break;
                default:
                    throw new GenericDatabaseNotSUpportedException();
            }
        }
        /// <summary>
        /// Creates the Access database by copying an existing empty file to DatabaseName. File.Copy
        /// throws if the target already exists.
        /// </summary>
        public void CreateAccessDatabase(DBConnectionDetails ConnectionDetails, string EmptyDatabaseFile)
        {
            if (string.Empty == EmptyDatabaseFile)
                throw new Exception("You must specify an EmptyDatabaseFile");
            if (!FileTools.FileExists(EmptyDatabaseFile))
                throw new Exception("Empty database file \"" + EmptyDatabaseFile + "\" does not exist");

            File.Copy(EmptyDatabaseFile, ConnectionDetails.DatabaseName);
        }

        /// <summary>
        /// Connects with no initial catalog, creates the database with its data and log files under
        /// ServerLocalPath, then closes this object again.
        /// </summary>
        public void CreateSQLServerDatabase(DBConnectionDetails ConnectionDetails, string ServerLocalPath)
        {
            if (string.Empty == ServerLocalPath)
                throw new Exception("You must specify a ServerLocalPath");
            if (ConnectionDetails.DatabaseName.Contains(" "))
                throw new Exception("Database name cannot contain spaces");

            DBConnectionDetails Details = new DBConnectionDetails(ConnectionDetails.ConnectionString);
            Details.DatabaseName = string.Empty; // We connect without specifying a database
            // Backslashes are doubled before going into the SQL text. Example: ServerLocalPath
            // C:\Data becomes C:\\Data, and the data file becomes C:\\Data\\name_data.mdf.
            ServerLocalPath = ServerLocalPath.Replace(@"\", @"\\");

            // Reuses this object, so any connection it already holds is replaced.
            Open(Details, true);
            try
            {
                RunSQL("CREATE DATABASE " + ConnectionDetails.DatabaseName +
                                " ON ( NAME = " + ConnectionDetails.DatabaseName + "_data, FILENAME = '" + ServerLocalPath + "\\\\" + ConnectionDetails.DatabaseName + "_data.mdf') LOG ON ( NAME = " + ConnectionDetails.DatabaseName + "_log, FILENAME = '" + ServerLocalPath + "\\\\" + ConnectionDetails.DatabaseName + "_log.ldf')");
            }
            finally
            {
                Close();
            }
        }

        public void CreateMySQLDatabase(DBConnectionDetails ConnectionDetails)
        {
            if (ConnectionDetails.DatabaseName.Contains(" "))
                throw new Exception("Database name cannot contain spaces");

            DBConnectionDetails Details = new DBConnectionDetails(ConnectionDetails.ConnectionString);
            Details.DatabaseName = string.Empty; // We connect without specifying a database

            Open(Details, true);
            try
            {
                RunSQL("CREATE DATABASE " + ConnectionDetails.DatabaseName);
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// Opening and then closing the connection is enough to write the file. No table is
        /// created.
        /// </summary>
        public void CreateSQLLiteDatabase(DBConnectionDetails ConnectionDetails)
        {
            // Just opening a connection seems to create a database, even if we are in ReadOnly mode
            // The connection must be closed for the database file to be written
            DbConnection Connection = NewSQLLiteConnection(ConnectionDetails);
            Connection.Open();
            Connection.Close();
        }

        public void DropDatabase(DBConnectionDetails ConnectionDetails)
        {
            _DatabaseType = ConnectionDetails.DatabaseType;
            switch (this.DatabaseType)
            {
                case DatabaseType.Access:
                    DropAccessDatabase(ConnectionDetails);
                    break;
                case DatabaseType.SQL:
                    DropSQLServerDatabase(ConnectionDetails);
                    break;
                case DatabaseType.MySQL:
                    DropMySQLDatabase(ConnectionDetails);
                    break;
                case DatabaseType.SQLLite:
                    DropSQLLiteDatabase(ConnectionDetails);
                    break;
                default:
                    throw new GenericDatabaseNotSUpportedException();
            }
        }

        public void DropAccessDatabase(DBConnectionDetails ConnectionDetails)
        {
            FileTools.DeleteFile(ConnectionDetails.DatabaseName);
        }

        /// <summary>
        /// The name dropped is the one parsed again from ConnectionString, not
        /// ConnectionDetails.DatabaseName. The space check applies to the latter.
        /// </summary>
        public void DropSQLServerDatabase(DBConnectionDetails ConnectionDetails)
        {
            if (ConnectionDetails.DatabaseName.Contains(" "))
                throw new Exception("Database name cannot contain spaces");

            DBConnectionDetails Details = new DBConnectionDetails(ConnectionDetails.ConnectionString);
            string DBName = Details.DatabaseName;
            Details.DatabaseName = "";

            Open(Details, true);
            try
            {
                RunSQL("DROP DATABASE " + DBName);
            }
            finally
            {
                Close();
            }
        }

        public void DropMySQLDatabase(DBConnectionDetails ConnectionDetails)
        {
            if (ConnectionDetails.DatabaseName.Contains(" "))
                throw new Exception("Database name cannot contain spaces");

            DBConnectionDetails Details = new DBConnectionDetails(ConnectionDetails.ConnectionString);
            Details.DatabaseName = string.Empty; // We connect without specifying a database

            Open(Details, true);
            try
            {
                RunSQL("DROP DATABASE " + ConnectionDetails.DatabaseName);
            }
            finally
            {
                Close();
            }
        }

        public void DropSQLLiteDatabase(DBConnectionDetails ConnectionDetails)
        {
            throw new NotSupportedException();
        }

        #region SQL

        public int DBCommandTimeoutSeconds
        {
            set
            {
                _DBCommandTimeoutSeconds = value;
            }
            get
            {
                return _DBCommandTimeoutSeconds;
            }
        }

        private bool _SQLSafetyChecks = true;
        public bool SQLSafetyChecks
        {
            set
            {
                _SQLSafetyChecks = value;
            }
            get
            {
                return _SQLSafetyChecks;
            }
        }

        private bool _OverrideSQLSafetyCheck;
        /// <summary>
        /// Rejects DELETE or UPDATE statements that have no " where ", unless checks are off or a
        /// one-shot override is pending.
        /// </summary>
        private void SQLSafetyCheck(string SQL)
        {
            // Check to avoid delete or update without a where clause
            if (!SQLSafetyChecks)
                return;
            // The override is consumed by the very next command of any kind, not only by the next
            // DELETE or UPDATE. It must be set immediately before the statement it is meant for.
            if (_OverrideSQLSafetyCheck)
            {
                _OverrideSQLSafetyCheck = false;
                return;
            }
            // Matching is case-insensitive after trimming. Example: "DELETE FROM t" throws.
            // "update t set a=1\r\nwhere b=2" passes once the CRLF is turned into a space.
            SQL = SQL.Trim().ToLower();
            if (SQL.StartsWith("delete ") || SQL.StartsWith("update "))
            {
                // Only CRLF is turned into a space. A where clause preceded by a tab or a bare LF
                // is not found and the statement is rejected.
                if (!SQL.Replace("\r\n", " ").Contains(" where "))
                    throw new Exception("Delete or update does not have a where clause");
            }
        }

        public void OverrideSQLSafetyCheck()
        {
            _OverrideSQLSafetyCheck = true;
        }

        // Make a command that can be run, put the SQLStatement in on it
        private DbCommand NewDBCommand(DbConnection Connection, DbTransaction DbTransaction, string SQL, GenericDBParameters Parameters = null, DBBinaryParameters BinaryParameters = null)
        {
            // The safety check runs before any command object exists, so a rejected statement
            // allocates nothing.
            SQLSafetyCheck(SQL);
            DbCommand Command = null;
            // A transaction whose connection is null has been completed or rolled back by the
            // provider. Building a command on it would fail later with a less clear error.
            if (InTransaction && (DbTransaction.Connection == null))
                throw new GenericDatabaseConnectionException("Transaction has no database connection");

            switch (this.DatabaseType)
            {
                case DatabaseType.Access:
                    {
                        OleDbCommand C;
                        if (InTransaction)
                            C = new OleDbCommand(SQL, (OleDbConnection)Connection, (OleDbTransaction)DbTransaction);
                        else
                            C = new OleDbCommand(SQL, (OleDbConnection)Connection);
                        if (Parameters != null)
                        {
                            foreach (GenericDBParameter TMP in Parameters)
                                C.Parameters.Add(FormatSQL.GenericDBParameterToDBParameter(TMP, this.DatabaseType));
                        }
                        if (BinaryParameters != null)
                        {
                            foreach (DBBinaryParameter Parameter in BinaryParameters)
                            {
                                // Buffer layout: the header, one byte left at zero, then the whole
                                // stream. Example: a 4-byte header and a 10-byte stream give a
                                // 15-byte array. The header fills bytes 0-3, byte 4 stays zero and
                                // the stream fills bytes 5-14.
                                byte[] ParamByte = new byte[Parameter.Header.Length + 1 + Parameter.SourceStream.Length];
                                Parameter.Header.CopyTo(ParamByte, 0);
                                // Reads from the stream's current position, assumes one Read
                                // returns the full length, and casts that length to int. Streams
                                // over 2 GB do not fit in this array.
                                Parameter.SourceStream.Read(ParamByte, Parameter.Header.Length + 1, (int)Parameter.SourceStream.Length);
                                C.Parameters.Add(Parameter.FieldName, OleDbType.LongVarBinary).Value = ParamByte;
                            }
                        }
                        Command = C;
                        break;
                    }
                case DatabaseType.SQL:
                    {
                        SqlCommand C;
                        if (InTransaction)
                            C = new SqlCommand(SQL, (SqlConnection)Connection, (SqlTransaction)DbTransaction);
                        else
                            C = new SqlCommand(SQL, (SqlConnection)Connection);
                        if (Parameters != null)
                        {
                            foreach (GenericDBParameter TMP in Parameters)
                                C.Parameters.Add(FormatSQL.GenericDBParameterToDBParameter(TMP, this.DatabaseType));
                        }
                        if (BinaryParameters != null)
                        {
                            foreach (DBBinaryParameter Parameter in BinaryParameters)
                            {
                                byte[] ParamByte = new byte[Parameter.Header.Length + 1 + Parameter.SourceStream.Length];
                                Parameter.Header.CopyTo(ParamByte, 0);
                                Parameter.SourceStream.Read(ParamByte, Parameter.Header.Length + 1, (int)Parameter.SourceStream.Length);
                                C.Parameters.Add(Parameter.FieldName, SqlDbType.Image).Value = ParamByte; // Var binary not supported by SQLServer
                            }
                        }
                        Command = C;
                        break;
                    }
                case DatabaseType.MySQL:
                    {
                        MySqlCommand C;
                        if (InTransaction)
                            C = new MySqlCommand(SQL, (MySqlConnection)Connection, (MySqlTransaction)DbTransaction);
                        else
                            C = new MySqlCommand(SQL, (MySqlConnection)Connection);
                        if (Parameters != null)
                        {
                            foreach (GenericDBParameter TMP in Parameters)
                                C.Parameters.Add(FormatSQL.GenericDBParameterToDBParameter(TMP, this.DatabaseType));
                        }
                        if (BinaryParameters != null)
                        {
                            foreach (DBBinaryParameter Parameter in BinaryParameters)
                            {
                                byte[] ParamByte = new byte[Parameter.Header.Length + 1 + Parameter.SourceStream.Length];
                                Parameter.Header.CopyTo(ParamByte, 0);
                                Parameter.SourceStream.Read(ParamByte, Parameter.Header.Length + 1, (int)Parameter.SourceStream.Length);
                                C.Parameters.Add(Parameter.FieldName, MySql.Data.MySqlClient.MySqlDbType.Blob).Value = ParamByte;
                            }
                        }
                        Command = C;
                        break;
                    }
                case DatabaseType.SQLLite:
                    {
                        SQLiteCommand C;
                        if (InTransaction)
                            C = new SQLiteCommand(SQL, (SQLiteConnection)Connection, (SQLiteTransaction)DbTransaction);
                        else
                            C = new SQLiteCommand(SQL, (SQLiteConnection)Connection);
                        if (Parameters != null)
                        {
                            foreach (GenericDBParameter TMP in Parameters)
                                C.Parameters.Add(FormatSQL.GenericDBParameterToDBParameter(TMP, this.DatabaseType));
                        }
                        if (BinaryParameters != null)
                        {
                            foreach (DBBinaryParameter Parameter in BinaryParameters)
                            {
                                byte[] ParamByte = new byte[Parameter.Header.Length + 1 + Parameter.SourceStream.Length];
                                Parameter.Header.CopyTo(ParamByte, 0);
                                Parameter.SourceStream.Read(ParamByte, Parameter.Header.Length + 1, (int)Parameter.SourceStream.Length);
                                C.Parameters.Add(Parameter.FieldName, DbType.Binary).Value = ParamByte;
                            }
                        }
                        Command = C;
                        break;
                    }
                default:
                    throw new GenericDatabaseNotSUpportedException();
            }

            // Every command gets the connection-wide timeout, 300 seconds unless
            // DBCommandTimeoutSeconds is changed.
            Command.CommandTimeout = DBCommandTimeoutSeconds;
            return Command;
        }

        // Make a dataadapter (for writing a table back out)
        private DbDataAdapter NewDbDataAdapter(DbCommand Command)
        {
            switch (this.DatabaseType)
            {
                case DatabaseType.Access:
                    return new OleDbDataAdapter((OleDbCommand)Command);
                case DatabaseType.SQL:
                    return new SqlDataAdapter((SqlCommand)Command);
                case DatabaseType.MySQL:
                    return new MySqlDataAdapter((MySqlCommand)Command);
                case DatabaseType.SQLLite:
                    return new SQLiteDataAdapter((SQLiteCommand)Command);
                default:
                    throw new GenericDatabaseNotSUpportedException();
            }
        }

        private bool _UseArchivingLoggingSystem;
        private int _MaxTransactionSeconds;

        private string ProcessSQL(string SQL, out string OriginalSQL, bool Parse, GenericDBParameters Parameters)
        {
            if (!Parse)
            {
                OriginalSQL = string.Empty;
                return SQL;
            }

            OriginalSQL = SQL;
            SQLParser Parser = new SQLParser(this.DatabaseType);
            try
            {
                SQL = Parser.Parse(SQL);
            }
            catch (Exception Ex)
            {
                throw new GenericDatabaseConnectionException(this.DatabaseType, OriginalSQL, string.Empty, Parameters, "Database query parse failed", Ex);
            }
            return SQL;
        }

        // We quietly throw away the dbcommand and dbdataadapter as they are only used internally
        private DataTable OpenTable(string SQL, bool Parse, GenericDBParameters Parameters, out DbCommand Command, out DbDataAdapter DataAdapter)
        {
            string OriginalSQL; // This is used in the exception routine if we rely on it to show progress
            SQL = ProcessSQL(SQL, out OriginalSQL, Parse, Parameters);

            return OpenTableInternal(SQL, OriginalSQL, Parameters, out Command, out DataAdapter);
        }

        /// <summary>
        /// Error handler for query retries. Errors that DBError diagnoses as FatalError set
        /// AllowRetry false; every other error leaves it true. When an earlier handler has already
        /// cleared AllowRetry, the decision is left as it is.
        /// </summary>
        void Retryer_Error(object Sender, RetryerErrorEventArgs e)
        {
            if (!e.AllowRetry)
                return; // Another event has already decided to retry

            // Check if this is a fatal error, and we should throw it again
            // Otherwise we want to ignore the problem and let the retryer handle it
            e.AllowRetry = false;
            switch (DBError.Diagnose(this.DatabaseType, e.Ex.Message))
            {
                case DatabaseErrorType.FatalError:
                    e.AllowRetry = false; // Exception will be thrown again
                    break;
                default:
                    e.AllowRetry = true; // Exception not thrown, the retrier deals with this
                    break;
            }
        }

        /// <summary>
        /// Error handler for connection opens. AllowRetry stays true only for FatalError and
        /// TimeOut, so that a burst of opens, for example 20 within a second, can wait and
        /// try again.
        /// </summary>
        private void RetryerForOpen_Error(object Sender, RetryerErrorEventArgs e)
        {
            if (!e.AllowRetry)
                return; // Another event has already decided to retry

            // Check if this is a fatal error, and we should throw it again
            // Otherwise we want to ignore the problem and let the retryer handle it
            e.AllowRetry = false;
            switch (DBError.Diagnose(this.DatabaseType, e.Ex.Message))
            {
                case DatabaseErrorType.FatalError:
                case DatabaseErrorType.TimeOut:
                    e.AllowRetry = true;
                    break;
            }
        }

        private Retryer _Retryer = new Retryer();
        private Retryer _RetryerForOpen = new Retryer();
        private TimeoutMonitor _Monitor = new TimeoutMonitor();

        // All analysed SQL goes in here.  But it is private as the public routines
        // pass a string without the OriginalSQL.  This is used to protect us from
        // infinite loops where a :query in a string causes the string to be parsed again
        private DataTable OpenTableInternal(string SQL, string OriginalSQL, GenericDBParameters Parameters, out DbCommand Command, out DbDataAdapter DataAdapter)
        {
            DataTable Table = new DataTable();
            DateTime dt = DateTime.UtcNow;
            int RowCount = 0;
            bool Result = false;

            // The count is released in the outer finally, after the table is filled or the error
            // is wrapped.
            DBConnectionRequired();
            try
            {
                DateTime StartTime = DateTime.Now;
                try
                {
                    Command = NewDBCommand(_Connection, _DbTransaction, SQL, Parameters);
                    DataAdapter = NewDbDataAdapter(Command);
                    DbDataAdapter Adapter = DataAdapter;
                    _Retryer.Call(delegate ()
                    {
                        StartTimingOperation();
                        try
                        {
                            Adapter.Fill(Table);
                        }
                        finally
                        {
                            RecordOperationStats(DBConnectionStatOperation.Table, SQL);
                        }
                    });
                    Result = true;
                    RowCount = Table.Rows.Count;
                }
                catch (Exception Ex)
                {
                    // On failure the table is disposed here and again guarded in the finally
                    // block. The SQLExecute event then receives a null table.
                    Table.Dispose();
                    Table = null;
                    throw new GenericDatabaseConnectionException(this.DatabaseType, OriginalSQL, SQL, null, "Cannot open database query", Ex, StartTime);
                }
                return Table;
            }
            finally
            {
                DBConnectionNotRequired();
                if (Result == false)
                {
                    if (Table != null)
                    {
                        Table.Dispose();
                        Table = null;
                    }
                }
                // The event fires on success and on failure. On success it sees the same table
                // that the caller receives.
                OnSQLExecute(new SQLExecuteEventArgs(SQL, OriginalSQL, Parameters, RowCount, Result, dt, Table));
            }
        }

        // Open the sql and put the results into a data table with formatted SQL
        // We quietly throw away the dbcommand and dbdataadapter as they are only used internally
        public virtual DataTable OpenTable(string SQL, bool Parse = true, GenericDBParameters Parameters = null)
        {
            DbCommand Command = null;
            DbDataAdapter DataAdapter = null;
            try
            {
                return OpenTable(SQL, Parse, Parameters, out Command, out DataAdapter);
            }
            finally
            {
                if (DataAdapter != null)
                    DataAdapter.Dispose();
                if (Command != null)
                    Command.Dispose();
            }
        }

        // Open the sql and put the results into a data table helper with formatted SQL
        public TableHelper OpenTableHelper(string SQL)
        {
            return new TableHelper(this.DatabaseType, OpenTable(SQL, true)) { DatabaseConnection = this };
        }

        // Open the sql and put the results into a data table with formatted SQL
        // We quietly throw away the dbcommand and dbdataadapter as they are only used internally
        public virtual DataTable OpenTableForUpdate(string SQL, bool Parse, GenericDBParameters Parameters, out DbCommand Command, out DbDataAdapter DataAdapter)
        {
            return OpenTable(SQL, Parse, Parameters, out Command, out DataAdapter);
        }
        public virtual DataTable OpenTableForUpdate(string SQL, out DbCommand Command, out DbDataAdapter DataAdapter)
        {
            return OpenTable(SQL, true, null, out Command, out DataAdapter);
        }


        // Update the database table from the datatable
        public virtual void UpdateTable(DataTable Table, DbDataAdapter DataAdapter)
        {
            DBConnectionRequired();
            try
            {
                DataAdapter.Update(Table);
            }
            finally
            {
                DBConnectionNotRequired();
            }
        }

        // Open the dataset of SQL and create a datareader for accessing it
        public virtual GenericDatabaseDataReader OpenDataReader(string SQL, bool Parse = true, GenericDBParameters Parameters = null, bool SequentialFieldAccess = false, bool SeparateConnection = false)
        {
            string OriginalSQL; // This is used in the exception routine if we rely on it to show progress
            SQL = ProcessSQL(SQL, out OriginalSQL, Parse, Parameters);

            DateTime dt = DateTime.UtcNow;
            bool Result = false;

            // A separate connection cannot take part in the current transaction, which is bound to
            // _Connection. Inside a transaction the reader always uses the shared connection
            // instead.
            if (SeparateConnection && InTransaction)
                SeparateConnection = false;

            // With a separate connection the usage count is not touched. That connection is opened
            // here and handed to the reader, not to this object.
            if (!SeparateConnection) 
                DBConnectionRequired();
            try
            {
                DateTime StartTime = DateTime.Now;
                try
                {                   
                    DbConnection SeparateDbConn = _Connection;
                    DbDataReader Reader = null;
                    DbCommand Command = null;
                    DbTransaction XDbTransaction = _DbTransaction;
                    if (SeparateConnection)
                    {
                        SeparateDbConn = GenericDatabaseConnection.MakeConnection(new DBConnectionDetails()
                        { 
                            DatabaseType = _DatabaseType, 
                            DatabaseName = this.DatabaseName,
                            ServerName = _ServerName, 
                            ServiceName = _ServiceName,
                            Port = _Port,
                            UserName = _UserName, 
                            Password = _Password,
                            UseEncryption = _UseEncryption
                        });
                        _RetryerForOpen.Call(delegate ()
                        {
                            SeparateDbConn.Open();
                        });
                        // The separate connection never carries the transaction, so the command is
                        // built without one.
                        XDbTransaction = null;
                    }
                    try
                    {
                        Command = NewDBCommand(SeparateDbConn, XDbTransaction, SQL, Parameters);
                        _Retryer.Call(delegate ()
                        {
                            StartTimingOperation();
                            try
                            {
                                if (SequentialFieldAccess)
                                    Reader = Command.ExecuteReader(CommandBehavior.SequentialAccess);
                                else
                                    Reader = Command.ExecuteReader();
                            }
                            finally
                            {
                                RecordOperationStats(DBConnectionStatOperation.Reader, SQL);
                            }
                        });
                    }
                    catch
                    {
                        // We need to dispose of things as we are aborting
                        if (Command != null)
                            Command.Dispose();
                        if (SeparateConnection)
                            SeparateDbConn.Dispose();
                        throw;
                    }
                    // On success the usage count taken above is not released here. It stays held
                    // while the reader is handed this object. With a separate connection, the
                    // reader receives that connection and the command instead.
                    Result = true;
                    if (SeparateConnection)
                        return new GenericDatabaseDataReader(this.DatabaseType, null, SeparateDbConn, Command, Reader);
                    else
                        return new GenericDatabaseDataReader(this.DatabaseType, this, null, Command, Reader);

                }
                catch (Exception Ex)
                {
                    throw new GenericDatabaseConnectionException(this.DatabaseType, OriginalSQL, SQL, null, "Cannot open database query", Ex, StartTime);
                }
            }
            catch
            {
                // The count is released only on failure, because on success it belongs to the
                // returned reader.
                if (!SeparateConnection) 
                    DBConnectionNotRequired();
                throw;
            }
            finally
            {
                // The row count is passed as -1 because rows are not read until the caller
                // iterates the reader.
                OnSQLExecute(new SQLExecuteEventArgs(SQL, OriginalSQL, null, -1, Result, dt));
            }
        }

        // Open the sql and run the first field of the first record returned and return it
        public virtual object ReadFirstValue(string SQL, bool Parse = true, GenericDBParameters Parameters = null, DBBinaryParameters BinaryParameters = null)
        {
            string OriginalSQL; // This is used in the exception routine if we rely on it to show progress
            SQL = ProcessSQL(SQL, out OriginalSQL, Parse, Parameters);
            DateTime dt = DateTime.UtcNow;
            bool Result = false;

            DBConnectionRequired();
            try
            {
                DateTime StartTime = DateTime.Now;
                try
                {
                    Object ReturnValue = null;
                    {
                        DbCommand Command = NewDBCommand(_Connection, _DbTransaction, SQL, Parameters, BinaryParameters);
                        try
                        {
                            _Retryer.Call(delegate ()
                            {
                                StartTimingOperation();
                                try
                                {
                                    ReturnValue = Command.ExecuteScalar();
                                }
                                finally
                                {
                                    RecordOperationStats(DBConnectionStatOperation.Scalar, SQL);
                                }
                            });
                        }
                        finally
                        {
                            Command.Dispose();
                        }
                        Result = true;
                        return ReturnValue;
                    }
                }
                catch (Exception Ex)
                {
                    throw new GenericDatabaseConnectionException(this.DatabaseType, OriginalSQL, SQL, null, "Cannot open database query", Ex, StartTime);
                }
            }
            finally
            {
                DBConnectionNotRequired();
                OnSQLExecute(new SQLExecuteEventArgs(SQL, OriginalSQL, Parameters, 1, Result, dt));
            }
        }

        private long _LastInsertedId;
        private DbTransaction _DbTransaction;
        private Exception _DbTransactionException;

        /// <summary>
        /// All analysed SQL goes in here.  But it is private as the public routines
        /// pass a string without the OriginalSQL.  This is used to protect us from
        /// infinite loops where a :query in a string causes the string to be parsed again
        /// </summary>
        /// <param name="SQL"></param>
        /// <param name="OriginalSQL"></param>
        /// <param name="Parameters"></param>
        /// <param name="BinaryParameters"></param>
        /// <param name="StoredProcedure"></param>
        /// <returns></returns>
        /// <exception cref="GenericDatabaseConnectionException"></exception>
        private int RunSQLInternal(string SQL, string OriginalSQL, GenericDBParameters Parameters = null, DBBinaryParameters BinaryParameters = null, bool StoredProcedure = false)
        {
            // In the case of fullcalc it can spend an enormous amount of time in OpenTable and RunSQL
            // so we need to reset the time. Don't enable this in transactions as then it would
            // never abort
            if (InTransaction && _Monitor.Running)
                _Monitor.Pause();

            DbCommand Command;
            DateTime dt = DateTime.UtcNow;
            int RowsAffected = 0;
            bool Result = false;

            try
            {
                Command = null;
                DateTime StartTime = DateTime.Now;
                try
                {
                    Command = NewDBCommand(_Connection, _DbTransaction, SQL, Parameters, BinaryParameters);
                    if (StoredProcedure)
                        Command.CommandType = CommandType.StoredProcedure;
                    try
                    {
                        // Reset before every command, so LastInsertedId always refers to the
                        // latest command. Only MySQL fills it in; other providers leave it at 0.
                        _LastInsertedId = 0;
                        _Retryer.Call(delegate ()
                        {
                            StartTimingOperation();
                            try
                            {
                            RowsAffected = Command.ExecuteNonQuery();
                            }
                            finally
                            {
                                RecordOperationStats(DBConnectionStatOperation.NonQuery, SQL);
                            }
                        });
                        if (DatabaseType == DatabaseType.MySQL)
                            _LastInsertedId = ((MySqlCommand)Command).LastInsertedId;
                    }
                    finally
                    {
                        Command.Dispose();
                    }
                    Result = true;
                    return RowsAffected;
                }
                catch (Exception Ex)
                {
                    // Kept so that a later Rollback failure can report it. It is also set outside
                    // transactions and is cleared only by BeginTransaction, Commit and Rollback.
                    _DbTransactionException = new GenericDatabaseConnectionException(this.DatabaseType, OriginalSQL, SQL, Parameters, "Cannot run database command", Ex, StartTime);
                    throw _DbTransactionException;
                }
            }
            finally
            {
                if (InTransaction && _Monitor.Running)
                    _Monitor.UnPause();
                OnSQLExecute(new SQLExecuteEventArgs(SQL, OriginalSQL, Parameters, RowsAffected, Result, dt));
            }
        }
        public long LastInsertedId
        {
            get { return _LastInsertedId; }
        }

        // Run the sql
        // BinaryParameters are experimental and are used to pass large binary data as a parameter
        public virtual int RunSQL(string SQL, bool Parse = true, GenericDBParameters Parameters = null, DBBinaryParameters BinaryParameters = null)
        {
            // The count is taken before parsing, so the connection is open for the whole parse and
            // run. The finally block releases it even when parsing fails.
            DBConnectionRequired();
            try
            {
                string OriginalSQL; // This is used in the exception routine if we rely on it to show progress
                SQL = ProcessSQL(SQL, out OriginalSQL, Parse, Parameters);

                return RunSQLInternal(SQL, OriginalSQL, Parameters, BinaryParameters);
            }
            finally
            {
                DBConnectionNotRequired();
            }
        }

        /// <summary>
        /// The name goes through the same parser as SQL, then runs with
        /// CommandType.StoredProcedure.
        /// </summary>
        public virtual int RunStoredProcedure(string ProcedureName, bool Parse = true, GenericDBParameters Parameters = null)
        {
            DBConnectionRequired();
            try
            {
                string OriginalSQL; // This is used in the exception routine if we rely on it to show progress
                ProcedureName = ProcessSQL(ProcedureName, out OriginalSQL, Parse, Parameters);

                return RunSQLInternal(ProcedureName, OriginalSQL, Parameters, null, true);
            }
            finally
            {
                DBConnectionNotRequired();
            }
        }

        // Run a script of possibly several sql statement including SELECT
        public virtual void RunSQLScript(string SQL)
        {
            DBConnectionRequired();
            try
            {
                SQLParser Parser = new SQLParser(this.DatabaseType); //has problems with newer versions MySQL due to DELIMITER statements. Should instead used MySQL's own version.;
                // This event is called for each SQL statement
                Parser.SQLStatement += (object sender, SQLStatementEventArgs e) =>
                {
                    // Statements starting with "select " are filled into a table that is thrown
                    // away. Only their side effects, errors and SQLExecute events remain.
                    if (e.SQL.ToLower().StartsWith("select "))
                    {
                        DbCommand Command = null;
                        DbDataAdapter DataAdapter = null;
                        try
                        {
                            DataTable Table = OpenTableInternal(e.SQL, e.OriginalSQL, null, out Command, out DataAdapter);
                        }
                        finally
                        {
                            if (DataAdapter != null)
                                DataAdapter.Dispose();
                            if (Command != null)
                                Command.Dispose();
                        }
                    }
                    else
                        RunSQLInternal(e.SQL, e.OriginalSQL, null, null, false);
                };
                try
                {
                    Parser.Parse(SQL); //handling delimiters within the Parse; 
                }
                catch (Exception Ex)
                {
                    // We may get called recursively here by internal routines (like Backup()),
                    // and don't want to embed the error messages
                    if (Ex is GenericDatabaseConnectionException)
                        throw;
                    throw new GenericDatabaseConnectionException(this.DatabaseType, SQL, string.Empty, null, "Database query parse failed", Ex);
                }
            }
            finally
            {
                DBConnectionNotRequired();
            }
        }

        // Run native script
        // Native scripts are not parsed by the internal parser
        public void RunNativeScript(string Script)
        {
            // In the case of fullcalc it can spend an enormous amount of time in OpenTable and RunSQL
            // so we need to reset the time. Don't enable this in transactions as then it would
            // never abort
            if (InTransaction && _Monitor.Running)
                _Monitor.Pause();

            DateTime dt = DateTime.UtcNow;
            bool Result = false;
            
            DBConnectionRequired();
            try
            {
                DateTime StartTime = DateTime.Now;
                try
                {
                    switch (this.DatabaseType)
                    {
                        case DatabaseType.MySQL:
                            {
                                // MySQL uses Scripts if we just run the native SQL it instead sends the scripts to MySQL as a command
                                MySqlScript MySQLScript = new MySqlScript((MySqlConnection)_Connection, Script);
                                MySQLScript.Execute();
                                Result = true;
                                break;
                            }
                        default:
                            throw new GenericDatabaseNotSUpportedException();
                    }
                }
                catch (Exception Ex)
                {
                    throw new GenericDatabaseConnectionException(this.DatabaseType, Script, Script, null, "Cannot run database command", Ex, StartTime);
                }
            }
            finally
            {
                DBConnectionNotRequired();
                if (InTransaction && _Monitor.Running)
                    _Monitor.UnPause();
                // The event receives the whole script as both SQL and OriginalSQL, with a row
                // count of 0.
                OnSQLExecute(new SQLExecuteEventArgs(Script, Script, null, 0, Result, dt));
            }
        }

        // An event to register a method to watch what SQL is being executed, used with xldev.exe
        public delegate void SQLExecuteEventHandler(Object Sender, SQLExecuteEventArgs e);

        protected virtual void OnSQLExecute(SQLExecuteEventArgs e)
        {
            if (SQLExecute != null)
                SQLExecute(this, e);
        }
        public event SQLExecuteEventHandler SQLExecute;

        #endregion

        #region Database functions

        /// <summary>
        /// Access and SQLite use the local machine clock. SQL Server and MySQL use the server
        /// clock, through a dummy table where the dialect needs one.
        /// </summary>
        public DateTime GetDateTime()
        {
            switch (this.DatabaseType)
            {
                case DatabaseType.Access:
                case DatabaseType.SQLLite:
                    return System.DateTime.Now;
                case DatabaseType.SQL:
                case DatabaseType.MySQL:
                    string SQL = "select " + FormatSQL.CurrentDateTime(this.DatabaseType);
                    string tableName = FormatSQL.DummyDatabaseTable(this.DatabaseType);
                    if (!String.IsNullOrEmpty(tableName))
                        SQL += " from " + tableName;
                    return (DateTime)ReadFirstValue(SQL);
                default:
                    throw new GenericDatabaseNotSUpportedException();
            }
        }

        private DateTime _TransactionStartTime;
        public DateTime TransactionStartTime
        {
            get
            {
                if (!InTransaction)
                    throw new GenericDatabaseConnectionException("Cannot get transaction start time, not in a transaction");
                return _TransactionStartTime;
            }
        }

        private Guid _TransactionId;
        public Guid TransactionId
        {
            get
            {
                if (!InTransaction)
                    throw new GenericDatabaseConnectionException("Cannot get transaction id, not in a transaction");
                return _TransactionId;
            }
        }

        public bool InTransaction
        {
            get
            {
                return _DbTransaction != null;
            }
        }

        private int _TransactionUserId = 1;
        public int TransactionUserId
        {
            set
            {
                _TransactionUserId = value;
            }
            get
            {
                return _TransactionUserId;
            }
        }

        public bool UseArchivingLoggingSystem
        {
            set
            {
                _UseArchivingLoggingSystem = value;
            }
            get
            {
                return _UseArchivingLoggingSystem;
            }
        }       
        
        public int MaxTransactionSeconds
        {
            set
            {
                _MaxTransactionSeconds = value;
            }
            get
            {
                return _MaxTransactionSeconds;
            }
        }


        /// <summary>
        /// Only SQL Server reports that schema changes roll back with a transaction.
        /// </summary>
        public bool CanRollbackDDL()
        {
            switch (this.DatabaseType)
            {
                case DatabaseType.Access:
                    return false;
                case DatabaseType.SQL:
                    return true;
                case DatabaseType.MySQL:
                    return false;
                case DatabaseType.SQLLite:
                    return false;
                default:
                    throw new GenericDatabaseNotSUpportedException();
            }
        }

        // Two transactions can get the same start time, use this
        // flag to ensure the previous transaction time is always different
        private bool _UniqueTransactionStartTimes;
        private DateTime _LastTransactionStartTime;

        public bool UniqueTransactionStartTimes
        {
            set
            {
                _UniqueTransactionStartTimes = value;
            }
            get
            {
                return _UniqueTransactionStartTimes;
            }
        }

        /// <summary>
        /// Only one transaction per connection. The transaction takes one usage count, which keeps
        /// the connection open until Commit or Rollback releases it.
        /// </summary>
        public void BeginTransaction()
        {
            if (_DbTransaction != null)
                throw new GenericDatabaseConnectionException("Already in a transaction");
            DBConnectionRequired();
            try
            {
                _DbTransactionException = null;
                // The start time is taken after the transaction has begun. For SQL Server and
                // MySQL it is read inside the transaction from the server clock.
                _DbTransaction = _Connection.BeginTransaction(IsolationLevel.ReadCommitted);
                _TransactionStartTime = GetDateTime();
                // If we need unique transaction start times, we may have to add more time
                if (UniqueTransactionStartTimes)
                {
                    _TransactionStartTime = DateTools.StripMilliseconds(_TransactionStartTime);
                    if (_TransactionStartTime <= _LastTransactionStartTime)
                        _TransactionStartTime = _LastTransactionStartTime.AddSeconds(1);
                }
                // Recorded even when uniqueness is off, so that switching it on later compares
                // against a real previous value.
                _LastTransactionStartTime = _TransactionStartTime;
                _TransactionId = Guid.NewGuid();
                // Set the transaction id and user as database variables so the archiving logging system can pick them up
                if (UseArchivingLoggingSystem && FormatSQL.CanSetDatabaseVariable(this.DatabaseType))
                    RunSQL(FormatSQL.SetDatabaseVariable("transaction_id", _TransactionId, this.DatabaseType) + ";" + FormatSQL.SetDatabaseVariable("transaction_user", _TransactionUserId, this.DatabaseType), false, null);
                // The monitor runs only when a positive limit is set. Commit and Rollback test the
                // same property to stop it, so changing MaxTransactionSeconds during a transaction
                // leaves the start and the stop unmatched.
                if (MaxTransactionSeconds > 0)
                    _Monitor.Start("Database transaction", MaxTransactionSeconds);

            } 
            catch
            {
                if (_DbTransaction != null)
                {
                    try
                    {
                        _DbTransaction.Rollback();
                    }
                    catch
                    {
                    }
                    _DbTransaction = null;
                }
                DBConnectionNotRequired();
                throw;
            }
        }

        public void Commit()
        {
            if (_DbTransaction == null)
                throw new GenericDatabaseConnectionException("Not in a transaction");
            // The monitor is stopped before the commit, so a slow commit is not cut off by the
            // time limit.
            if (MaxTransactionSeconds > 0)
                _Monitor.Stop();
            _DbTransaction.Commit();
            // State is cleared only after a successful commit. If Commit throws, the object still
            // reports InTransaction.
            _DbTransaction = null;
            _DbTransactionException = null;
            DBConnectionNotRequired();
        }

        public void Rollback()
        {
            if (_DbTransaction == null)
                throw new GenericDatabaseConnectionException("Not in a transaction");
            // The finally block always clears the transaction and releases the count, even when
            // Rollback throws. The connection is therefore usable afterwards either way.
            try
            {
                if (MaxTransactionSeconds > 0)
                    _Monitor.Stop();
                try
                {
                    _DbTransaction.Rollback();
                }
                catch (Exception Ex)
                {
                    // Attaches the last recorded command failure so that the caller sees the cause
                    // as well as the rollback error.
                    throw new GenericDatabaseConnectionException(Ex.Message, new Exception("Last command that failed during transaction", _DbTransactionException));
                }
            }
            finally
            {
                _DbTransaction = null;
                _DbTransactionException = null;
                DBConnectionNotRequired();
            }
        }

        public void Backup(string DestFileName)
        {
            switch (this.DatabaseType)
            {
                case DatabaseType.Access:
                    throw new NotSupportedException();
                case DatabaseType.SQL:
                    SQLServerBackup(DestFileName);
                    break;
                case DatabaseType.MySQL:
                    MySQLBackup(DestFileName);
                    break;
                case DatabaseType.SQLLite:
                    throw new NotSupportedException();
                default:
                    throw new GenericDatabaseNotSUpportedException();
            }
        }

        /// <summary>
        /// Backup a database using a SQLServer feature
        /// </summary>
        /// <param name="DestFileName">The destination file name as seen by SQLServer</param>
        private void SQLServerBackup(string DestFileName)
        {
            // The old file is deleted first. The path is as seen by the SQL Server machine, and
            // quotes in the database and file names are doubled.
            FileTools.DeleteFile(DestFileName);
            RunSQL("backup database \"" + (DatabaseName ?? string.Empty).Replace("\"", "\"\"") + "\" to disk = '" + (DestFileName ?? string.Empty).Replace("'", "''") + "'", false);
        }
                 private void MySQLBackup(string DestFileName)
        {
            // Runs an external MySQL backup using the stored host and credentials. With the
            // archiving system on, the matching "_arc" database is also written to the file name
            // with an "_arc" suffix.
            FileTools.DeleteFile(DestFileName);
            MySqlExternal MySQLExternal = new MySqlExternal();
            MySQLExternal.HostName = _ServerName;
            MySQLExternal.UserName = _UserName;
            MySQLExternal.Password = _Password;
            MySQLExternal.Backup(DatabaseName, DestFileName);
            if (UseArchivingLoggingSystem)
            {
                DestFileName = FileTools.FileNameAddSuffix(DestFileName, "_arc");
                MySQLExternal.Backup(DatabaseName + "_arc", DestFileName);
            }
        }

        public long GetSpaceUsed()
        {
            switch (this.DatabaseType)
            {
                case DatabaseType.SQL:
                    // Multiplies the reserved page count by 8.0 and rounds. Example: 1000 pages
                    // give 8000.
                    return (long)Math.Round((decimal)ReadFirstValue("SELECT SUM(reserved_page_count)*8.0 as BytesUsed FROM sys.dm_db_partition_stats"));
                default:
                    throw new GenericDatabaseNotSUpportedException();
            }
        }

        /// <summary>
        /// If this database connection is running on SQLServer, the SQLServer calculates the actual path, not a copy of DatabaseName, used to find the path to the database
        /// used only with SQLServer
        /// </summary>
        /// <returns>The path</returns>
        public string GetStoragePath()
        {
            switch (this.DatabaseType)
            {
                case DatabaseType.Access:
                    throw new NotSupportedException();
                case DatabaseType.SQL:
                    return FileTools.GetFilePath(ReadFirstValue(@"
                        select
                        physical_name
                        from sys.master_files
                        where DB_NAME(database_id) = """ + DatabaseName + @"""", true, null, null).ToString());
                case DatabaseType.MySQL:
                    throw new NotSupportedException();
                case DatabaseType.SQLLite:
                    throw new NotSupportedException();
                default:
                    throw new GenericDatabaseNotSUpportedException();
            }
        }
        #endregion Database functions

        #region IDisposable Members

        // We need to be able to clean up if our database is still open
        public void Dispose()
        {
            if (this.Connected)
                Close();
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
