/*
 * Four steps in order, from START at 0 to DONE at 3.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum SCALE_EQUIPMENT_STATE { START, WAIT_FOR_EQUIPMENT_SET, EQUIPMENT_SET, DONE }
}
