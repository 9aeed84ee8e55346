/*
 * Two task kinds, where LOG_TASK at 0 is the default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum TASK_TYPE { LOG_TASK, MIDNIGHT_CALCULATION_TASK }
}
