/*
 * Drives the MySQL command-line tools in a configured bin directory to back up, restore and script
 * databases. Every command line starts with the host, user and password from AddHostUserPassword,
 * then goes to RunCommand, which runs the executable and rewraps any failure with the password
 * masked. Backup in tab mode writes a .sql and a .txt file per table into a directory, and
 * ImportTables reads that same layout back. Restore always drops and recreates the whole database
 * first.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using TORTALIX.General;

namespace TORTALIX.Database
{
    public class MySqlExternal
    {
		public delegate void ProgressEventHandler(object Sender, MySqlExternalProgressEventArgs e);
		public event ProgressEventHandler Progress;

		private string _MySqlBinDir = @"C:\Program Files\MySQL\MySQL Server 8.0\bin";
		private string _HostName = "localhost";
		private string _UserName = "root";
		private string _Password;

		public string MySqlBinDir
		{
			get
			{
				return _MySqlBinDir;
			}
			set
			{
				_MySqlBinDir = value;
			}
		}

		public string HostName
		{
			get
			{
				return _HostName;
			}
			set
			{
				_HostName = value;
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

		/// <summary>
		/// Only Backup calls this check; the other operations rely on the executable lookups below
		/// to fail when the file is missing.
		/// </summary>
		private void CheckBinDir()
		{
			if (string.IsNullOrWhiteSpace(MySqlBinDir))
				throw new Exception("You must set MySql BinDir");
			if (!FileTools.DirectoryExists(MySqlBinDir))
				throw new Exception("BinDir does not exist");
		}

		private string GetMySqlDump()
		{
			string result = FileTools.CombinePath(MySqlBinDir, "mysqldump.exe");
			if (!FileTools.FileExists(result))
				throw new Exception("mysqldump.exe is not found");
			return result;
		}

		private string GetMySqlImport()
		{
			string result = FileTools.CombinePath(MySqlBinDir, "mysqlimport.exe");
			if (!FileTools.FileExists(result))
				throw new Exception("mysqlimport.exe is not found");
			return result;
		}

		private string GetMySql()
		{
			string result = FileTools.CombinePath(MySqlBinDir, "mysql.exe");
			if (!FileTools.FileExists(result))
				throw new Exception("mysql.exe is not found");
			return result;
		}

		/// <summary>
		/// Wraps a name in backticks and doubles any embedded backtick, so a`b becomes `a``b`; null
		/// gives the empty quoted name ``.
		/// </summary>
		private static string QuoteIdentifier(string Name)
		{
			return "`" + (Name ?? string.Empty).Replace("`", "``") + "`";
		}

		/// <summary>
		/// Unless you add a host name, database name is not required. We assume you set it within the sql
		/// </summary>
		private void AddHostUserPassword(StringBuilder Cmd)
		{
			// Host is always written, even when empty; user and password are added only when
			// non-empty. Nothing follows the last option, so callers append their own separating
			// space.
			Cmd.Append("--host=");
			Cmd.Append(HostName);
			if (!string.IsNullOrEmpty(UserName))
			{
				Cmd.Append(" --user=");
				Cmd.Append(UserName);
			}
			if (!string.IsNullOrEmpty(Password))
			{
				Cmd.Append(" --password=");
				Cmd.Append(Password);
			}
		}

		/// <summary>
		/// With --tab, mysqldump treats DestFileName as a directory and writes one .sql and one
		/// .txt file per table into it, the layout ImportTables expects; otherwise the whole dump
		/// goes to one result file.
		/// </summary>
		private string BackupCmdLine(string DatabaseName, string DestFileName, bool TabDelimitedTables = false, bool SkipTriggers = false)
		{
			StringBuilder Cmd = new StringBuilder();
			AddHostUserPassword(Cmd);
			Cmd.Append(" " + DatabaseName);
			if (TabDelimitedTables)
			{
				Cmd.Append(" --tab=\"" + DestFileName + "\"");
			}
			else
			{
				Cmd.Append(" --result-file=\"" + DestFileName + "\"");
			}
			if (SkipTriggers)
				Cmd.Append(" --skip-triggers");
			Cmd.Append(" --default-character-set=utf8mb4 --single-transaction=TRUE --no-tablespaces --column-statistics=0");
			return Cmd.ToString();
		}

		private void RunCommand(string ProgramName, string Command, System.IO.Stream StandardInputStream = null)
		{
			try
			{
				FileTools.RunProgramGetStdOut(ProgramName, Command, null, StandardInputStream);
			}
			catch (Exception ex)
			{
				// The password is masked before the command text goes into the exception message;
				// the original failure is kept as the inner exception.
				Command = Regex.Replace(Command, @"--password=.*\s", "--password=********");
				throw new Exception("Failed running command: " + ProgramName + " " + Command, ex);
			}
		}

		public void Backup(string DatabaseName, string DestFileName, bool TabDelimitedTables = false, bool SkipTriggers = false)
		{
			CheckBinDir();
			string MySqlDump = "\"" + GetMySqlDump() + "\"";
			string Cmd = BackupCmdLine(DatabaseName, DestFileName, TabDelimitedTables, SkipTriggers);
			// The --tab target must exist before mysqldump runs, so it is created here.
			if (TabDelimitedTables && !FileTools.DirectoryExists(DestFileName))
				FileTools.CreateDirectory(DestFileName);
			RunCommand(MySqlDump, Cmd, null);
		}

		public void ExecuteSql(string Sql, string DatabaseName = null)
		{
			string MySql = "\"" + GetMySql() + "\"";
			StringBuilder Cmd = new StringBuilder();
			AddHostUserPassword(Cmd);
			Cmd.Append(" ");
			if (!string.IsNullOrWhiteSpace(DatabaseName))
			{
				Cmd.Append(DatabaseName);
				Cmd.Append(" ");
			}
			// The SQL is passed in double quotes as one --execute argument; DropDatabase,
			// CreateDatabase and ImportTables send their statements through here.
			Cmd.Append(" --execute=\"");
			Cmd.Append(Sql);
			Cmd.Append("\"");
			RunCommand(MySql, Cmd.ToString());
		}

		public void DropDatabase(string DatabaseName)
		{
			ExecuteSql("DROP DATABASE IF EXISTS " + QuoteIdentifier(DatabaseName));
		}

		public void CreateDatabase(string DatabaseName)
		{
			ExecuteSql("CREATE DATABASE " + QuoteIdentifier(DatabaseName));
		}

		public void RunScript(string ScriptFileName, string DatabaseName = null)
		{
			//mysql -uUSERNAME -pPASSWORD -hHOSTNAME databasename < text.sql
			string MySql = "\"" + GetMySql() + "\"";
			StringBuilder Cmd = new StringBuilder();
			AddHostUserPassword(Cmd);
			Cmd.Append(" ");
			if (!string.IsNullOrWhiteSpace(DatabaseName))
			{
				Cmd.Append(DatabaseName);
				Cmd.Append(" ");
			}
			// The script is streamed to mysql's standard input, like the shell redirection above;
			// the stream is disposed once the command returns.
			using (System.IO.FileStream fs = FileTools.NewFileStream(ScriptFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, false))
				RunCommand(MySql, Cmd.ToString(), fs);
		}

		private void ImportData(string DatabaseName, string SourceFileName)
		{
			string MySqlImport = "\"" + GetMySqlImport() + "\"";
			StringBuilder Cmd = new StringBuilder();
			AddHostUserPassword(Cmd);
			// --local makes mysqlimport read the file from this machine, and mysqlimport takes the
			// target table from the file's base name, so a.txt loads table a.
			Cmd.Append(" --local ");
			Cmd.Append(DatabaseName);
			Cmd.Append(" \"");
			Cmd.Append(SourceFileName);
			Cmd.Append("\"");
			RunCommand(MySqlImport, Cmd.ToString());
		}

		public void Restore(string DatabaseName, string SourceFileName, bool TabDelimitedTables = false, bool AllExceptListed = false, params string[] TableNames)
		{
			// Existing contents are lost in both restore modes, because the database is dropped
			// and recreated before loading.
			DropDatabase(DatabaseName);
			CreateDatabase(DatabaseName);
			if (TabDelimitedTables)
			{
				ImportTables(DatabaseName, SourceFileName, AllExceptListed, TableNames);
			}
			else
			{
				RunScript(SourceFileName, DatabaseName);
			}
		}

		public void ImportTables(string DatabaseName, string SourceDir, bool AllExceptListed = false, params string[] TableNames)
		{
			// With no names given, the list becomes an exclusion list that excludes nothing, so
			// every .sql file in SourceDir is imported.
			if (TableNames.Length == 0)
				AllExceptListed = true;
			List<string> tables = new List<string>();
			if (AllExceptListed)
			{
				// Example: files a.sql, b.sql and c.sql with TableNames {b} and AllExceptListed
				// true give tables a and c. Matching is on the file name without extension and is
				// case-sensitive.
				HashSet<string> hash = new HashSet<string>(TableNames);
				foreach (DirectoryListItem DirItem in FileTools.DirectoryGetFiles(SourceDir, "*.sql"))
				{
					string table = FileTools.GetFileNameNoExt(DirItem.FileName);
					if (!hash.Contains(table))
						tables.Add(table);
				}
			}
			else
				tables.AddRange(TableNames);

			foreach (string tbl in tables)
			{
				DateTime StartTime = DateTime.Now;
				// The order matters for each table: the old table is dropped, its .sql script
				// recreates it, and only then is its .txt data loaded.
				ExecuteSql("DROP TABLE IF EXISTS " + QuoteIdentifier(tbl), DatabaseName);
				RunScript(FileTools.CombinePath(SourceDir, tbl) + ".sql", DatabaseName);
				ImportData(DatabaseName, FileTools.CombinePath(SourceDir, tbl) + ".txt");
				OnProgress(new MySqlExternalProgressEventArgs("Imported " + tbl, DateTime.Now - StartTime));
			}
		}

		/// <summary>
		/// Handlers are invoked only when at least one subscriber exists; ImportTables raises this
		/// once per table.
		/// </summary>
		protected virtual void OnProgress(MySqlExternalProgressEventArgs e)
		{
			if (this.Progress != null)
				this.Progress(this, e);
		}
	}

	/// <summary>
	/// Read-only payload for the Progress event, such as the message "Imported a" and the time that
	/// table took.
	/// </summary>
	public class MySqlExternalProgressEventArgs : EventArgs
	{
		private string _Message;
		private TimeSpan _TimeTaken;
		public MySqlExternalProgressEventArgs(string Message, TimeSpan TimeTaken)
		{
			_Message = Message;
			_TimeTaken = TimeTaken;
		}
		public string Message
		{
			get
			{
				return _Message;
			}
		}
		public TimeSpan TimeTaken
		{
			get
			{
				return _TimeTaken;
			}
		}
	}
}
