/*
 * Eight cleanup states numbered 0 to 7; DEFAULT is 0 and CLEANUP_SUSPENDED is 7.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum DATABASE_CLEANUP_STATE { DEFAULT, DATABASE_CLEANUP_START, CLEANING, DATABASE_CLEANUP_PAUSED, DATABASE_CLEANUP_DONE, CLEANUP_DONE, CLEANUP_STARTED, CLEANUP_SUSPENDED };
}
