using System;
using System.Data;
using System.IO;
using TORTALIX.Database;
using Xunit;

namespace TorteNor.Tests.Locations
{
    /// <summary>
    /// The SQLite snapshot database as the sync engine's FileSystemSnapshot uses it: created,
    /// written, closed and read back.
    /// </summary>
    public class SnapshotDatabaseTests
    {
        [Fact]
        public void SnapshotRowsAreReadBackAfterReopening()
        {
            string Dir = LocationJobs.NewLocalDir();
            try
            {
                DBConnectionDetails Details = new DBConnectionDetails();
                Details.DatabaseType = DatabaseType.SQLLite;
                Details.DatabaseName = Path.Combine(Dir, "snapshot.db3");
                GenericDatabaseConnection Db = new GenericDatabaseConnection(null);
                Db.CreateSQLLiteDatabase(Details);
                Db.Open(Details, true);
                Db.RunSQLScript("create table snapshot (" + Environment.NewLine
                    + "snapshot_id $FText(50) not null, " + Environment.NewLine
                    + "snapshot_root $FMemo() " + Environment.NewLine
                    + "); " + Environment.NewLine
                    + BuildSQL.CreatePrimaryKey("snapshot", "snapshot_id", false) + ";");
                Db.RunSQL("insert into snapshot (snapshot_id, snapshot_root) values ("
                    + BuildSQL.StringToSQL("left") + ", " + BuildSQL.StringToSQL("/home/o'neil/docs") + ")", true);
                Db.Close();

                Db.Open(Details, true);
                using (DataTable Table = Db.OpenTable("select * from snapshot where snapshot_id = " + BuildSQL.StringToSQL("left"), true))
                {
                    Assert.Equal(1, Table.Rows.Count);
                    Assert.Equal("/home/o'neil/docs", Table.Rows[0]["snapshot_root"].ToString());
                }
                Db.Close();
            }
            finally
            {
                Directory.Delete(Dir, true);
            }
        }

        [Fact]
        public void ConditionFieldTextKeepsItsQuotes()
        {
            string SQL = new SQLParser(DatabaseType.SQL).Parse("select " + BuildSQL.ConditionField("1 = 1", "say \"hi\"", "no"));
            Assert.Contains("'say \"hi\"' else", SQL);
        }
    }
}
