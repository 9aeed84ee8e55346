/*
 * Declares a delegate that takes a backup location, a name, a one-file-per-data-group flag and an
 * untyped ArrayList, and returns a Result.
 */
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    public delegate Result StartManualDatabaseBackupAsync(string backupLocation, string backupName, bool oneFilePerDataGroup, ArrayList datagroupsAL);
}
