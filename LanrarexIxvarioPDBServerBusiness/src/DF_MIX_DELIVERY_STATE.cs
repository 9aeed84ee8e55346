/*
 * Eight mix delivery states; ALLOCATION_EQUIPMENT is 0, so NOT_STARTED (5) is not the default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum DF_MIX_DELIVERY_STATE { ALLOCATION_EQUIPMENT, COMMANDPROCESS_INSERTED_IN_DATABASE, COMMANDPROCESS_STARTED, PROGRAMLINE_DONE, DONE, NOT_STARTED, CLEANING, ERROR }
}
