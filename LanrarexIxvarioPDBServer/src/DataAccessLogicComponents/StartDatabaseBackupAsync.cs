/*
 * Declares a public delegate type that takes no parameters and returns a Result.
 */
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    public delegate Result StartDatabaseBackupAsync();
}
