using System;
using System.IO;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Xunit;

namespace HolderTests
{
    /// <summary>
    /// The Firebird server writes the backup beside IXVARIO.GDB, so that folder must be writable by
    /// it (007_RunPDBServer/db/create-db.sh makes it so).
    /// </summary>
    [Collection("IXVARIO.GDB")]
    public class BackupTests : HolderTest
    {
        private readonly string backup = Path.Combine(Path.GetDirectoryName(Connection.Instance.Database), "ObdeNixBackupAuto.bak");

        public override void Dispose()
        {
            File.Delete(backup);
            base.Dispose();
        }

        [Fact]
        public void TheAutomaticBackupWritesTheDatabaseBesideItAndTheConnectionServesAgain()
        {
            File.Delete(backup);
            DateTime before = DateTime.Now.AddSeconds(-1);

            Connection.Instance.AutoBackupRestoreDatabase();

            Assert.True(new FileInfo(backup).Length > 0);
            Assert.True(File.GetLastWriteTime(backup) >= before);
            Assert.Equal(1, Scalar("SELECT processcontroller.id FROM processcontroller WHERE id = @p0", 1));
        }
    }
}
