/*
 * Six steps numbered by position, from INIT at 0 to TRANSFER_MIX_DONE at 5.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum TRANSFER_MIX_STATE { INIT, CALCULATING_TRANSFER_AMOUNT, TRANSFER_MIX, GET_TRANSFER_ID, REG_TRANSFER_MIX, TRANSFER_MIX_DONE }
}
