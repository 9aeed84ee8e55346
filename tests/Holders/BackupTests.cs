/*
 * Checks the database backup paths. One test runs the Connection singleton's automatic backup
 * against the shared test database. The others start RunPDBServer and check the midnight
 * calculation's backup, including its removal of old automatic backups, and the GUI-driven restore
 * that restarts the server. The server tests set plant data through GuiClient proxies, change the
 * database directly with the Firebird client, and watch the server's console output for each step.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using ComInterfaces;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Services;
using GuiService.Tests;
using Interpreter.Tests;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Server.Tests;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Xunit;

namespace HolderTests
{
    /// <summary>
    /// The Firebird server writes the backup beside IXVARIO.GDB, so that folder must be writable by
    /// it (RunPDBServer/db/create-db.sh makes it so).
    /// </summary>
    [Collection("IXVARIO.GDB")]
    public class BackupTests : HolderTest
    {
        /// <summary>
        /// The automatic backup's fixed file name, in the folder of the database that
        /// Connection.Instance opens.
        /// </summary>
        private readonly string backup = Path.Combine(Path.GetDirectoryName(Connection.Instance.Database), "ObdeNixBackupAuto.bak");

        public override void Dispose()
        {
            // Deleted before the base Dispose so that no backup file is left for the next test in
            // the collection.
            File.Delete(backup);
            base.Dispose();
        }

        [Fact]
        public void TheAutomaticBackupWritesTheDatabaseBesideItAndTheConnectionServesAgain()
        {
            // Removed first so that a file left from an earlier run cannot satisfy the checks.
            File.Delete(backup);
            // Going one second back allows for coarse file timestamps.
            DateTime before = DateTime.Now.AddSeconds(-1);

            Connection.Instance.AutoBackupRestoreDatabase();

            Assert.True(new FileInfo(backup).Length > 0);
            Assert.True(File.GetLastWriteTime(backup) >= before);
            // A query through the same connection afterwards shows that it serves again after the
            // backup and restore.
            Assert.Equal(1, Scalar("SELECT processcontroller.id FROM processcontroller WHERE id = @p0", 1));
        }
    }

    /// <summary>
    /// RunPDBServer as the README starts it, with its GUI service reached as the README's example
    /// client reaches it.
    /// </summary>
    public class BackupServerTests
    {
        [Fact]
        public void TheMidnightCalculationDeletesOldAutomaticBackupsAndBacksUpIntoTheAutomaticBackupFolder()
        {
            // Program process 1 runs a midnight calculation (which needs the plant's scale 0 and a mix).
            DateTime start = ServerRunTests.NextMinute();
            // The seed adds scale 0 and mix 1, which the midnight calculation needs, and program
            // process 1 starting at the next minute, with its start stored as time-of-day ticks.
            StringBuilder sql = new StringBuilder("INSERT INTO scale (id, name) VALUES (0, 'Plant');\n");
            sql.Append("INSERT INTO mixes (mixid, name, fk_pc_id, density) VALUES (1, 'Mix', 1, 1);\n");
            sql.AppendFormat("INSERT INTO programprocess (programprocessnumber, name, starttime) VALUES (1, 'Midnight', {0});\n", start.TimeOfDay.Ticks);
            ServerRunTests.Line(sql, 101, ProgramLineType.MIDNIGHT_CALCULATION, 1, 1);
            using (ServerProcess server = new ServerProcess(3, ServerProcess.Seed("seed-liquidfeeding.sql", sql.ToString()), 18860, "-rfnas:true"))
            {
                Assert.True(server.WaitFor("Press Return to close the server", 120), server.Output);
                string old = Path.Combine(server.Folder, "ObdeNixBackupAuto_1_1_2020_0_0_MIXES.XML");
                string recent = Path.Combine(server.Folder, "ObdeNixBackupAuto_2_1_2020_0_0_MIXES.XML");
                // Two empty files in the automatic-backup naming. Only the old one's write time is
                // moved 3 days back, past the 2 days stored below, so only it should be deleted.
                File.WriteAllText(old, "");
                File.WriteAllText(recent, "");
                File.SetLastWriteTime(old, DateTime.Now.AddDays(-3));
                IGuiServiceInterface gui = GuiClient.Connect(server.Port);
                LanrarexSys sys = (LanrarexSys)gui.getLanrarexSys().EntityObject;
                sys.DbBackupAtMidnight = 1;
                sys.DbBackupPathAuto = server.Folder;
                sys.DbNumberOfDayToStoreBackup = 2;
                // Turns on the midnight backup into the server folder; this has to land before the
                // start minute.
                Assert.True(gui.updateLanrarexSys(sys).Succeed);

                // The per-table export reads a restored copy, which restoreDb makes with its own login.
                Assert.True(ServerProcess.WaitFor(() => server.Output.Contains("Your user name and password are not defined"), start.AddSeconds(90)), server.Output + server.Log(start));
                // A non-empty temp.bak in the folder shows that the backup was written.
                Assert.True(new FileInfo(Path.Combine(server.Folder, "temp.bak")).Length > 0);
                Assert.False(File.Exists(old));
                Assert.True(File.Exists(recent));
            }
        }

        [Fact]
        public void RestoreDatabaseEndsTheServerRestoresTheBackupAndTheServerRunsAgain()
        {
            // A mill in MASTER operation mode, which restoreDatabase asks for.
            string seed = ServerProcess.Seed("seed-mill.sql", "INSERT INTO scale (id, name) VALUES (0, '');\nUPDATE systemsettings SET value1 = " + (int)OperationMode.MASTER + " WHERE id = " + (int)LIQUID_SYSTEM_SETTINGS.OPERATION_MODE + ";");
            using (ServerProcess server = new ServerProcess(1, seed, 18861, "-rfnas:true"))
            {
                Assert.True(server.WaitFor("Press Return to close the server", 120), server.Output);
                // Pooling=false makes each Firebird connection close for real when disposed, so
                // none stays open on the file the restore replaces.
                string database = "Database=" + Path.Combine(server.Folder, "IXVARIO.GDB") + ";User=SYSDBA;Password=CHANGE_ME;Dialect=1;Charset=NONE;Server=localhost;Pooling=false";
                string backup = Path.Combine(server.Folder, "before.bak");
                FbBackup fbBackup = new FbBackup();
                fbBackup.ConnectionString = database;
                // The backup is taken before the change below, so restoring it should bring back
                // the old days value.
                fbBackup.BackupFiles.Add(new FbBackupFile(backup, 2048));
                fbBackup.Execute();
                IGuiServiceInterface gui = GuiClient.Connect(server.Port);
                int days = ((LanrarexSys)gui.getLanrarexSys().EntityObject).DbNumberOfDayToStoreBackup;
                using (FbConnection c = new FbConnection(database))
                {
                    c.Open();
                    // Changes the value straight in the database, bypassing the server, to days +
                    // 1.
                    new FbCommand("UPDATE triconsys SET dbnumberofdaytostorebackup = " + (days + 1), c).ExecuteNonQuery();
                }

                Assert.True(gui.restoreDatabase(backup).Succeed);
                Match restarted = null;
                // The restarted server runs under a new process id, which is read from the output
                // because this test has to end that process itself.
                Assert.True(ServerProcess.WaitFor(() => (restarted = Regex.Match(server.Output, @"RunPDBServer.exe started again, process (\d+)")).Success, 60), server.Output);
                // The try starts only after the match has succeeded, so restarted is set when
                // finally runs.
                try
                {
                    // Two ready lines: one from the first start and one from the restart.
                    Assert.True(ServerProcess.WaitFor(() => Regex.Matches(server.Output, "Press Return to close the server").Count == 2, 120), server.Output);
                    // A fresh proxy on the same port. The restore should turn days + 1 back into
                    // days.
                    Assert.Equal(days, ((LanrarexSys)GuiClient.Connect(server.Port).getLanrarexSys().EntityObject).DbNumberOfDayToStoreBackup);
                }
                finally
                {
                    Process.GetProcessById(int.Parse(restarted.Groups[1].Value)).Kill();
                }
            }
        }
    }
}
