/*
 * Eight steps from INIT at 0 to DONE at 7, and inserting one renumbers every step after it.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum TRANSFER_MIX_MILL_PLANT_STATE
    {
        INIT,
        CHECK_RECEIVER_TANK,
        REGISTER_TRANSFER,
        TRANSFER_ORDER,
        EMPTING_TANK,
        UPDATE_LOCAL_ORDER,
        CLEARING_TANK_BATCH,
        DONE
    }
}
