/*
 * Two log kinds, with TEMPERATURE at 0 and WATER_CONSUMPTION at 1.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum TASK_LOG_TYPE 
    {
        TEMPERATURE,
        WATER_CONSUMPTION
    }
}
