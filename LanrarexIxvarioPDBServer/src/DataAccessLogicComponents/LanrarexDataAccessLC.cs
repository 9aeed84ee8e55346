/*
 * Declares two delegate types returning Result: one starts a backup with no arguments, the other
 * takes a target location, a backup name, a one-file-per-data-group flag and a list of data
 * groups.
 */
using System;
using System.Collections;
using System.Timers;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using System.Security.Cryptography;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    #region Delegate Methods

    public delegate Result StartDatabaseBackupAsync();
    public delegate Result StartManualDatabaseBackupAsync(string backupLocation, string backupName,
                                                bool oneFilePerDataGroup, ArrayList datagroupsAL);

    #endregion

}
