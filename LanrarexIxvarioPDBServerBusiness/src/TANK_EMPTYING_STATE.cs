/*
 * Emptying steps in order, from INIT at 0 to EMPTYING_TANK_DONE at 3.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum TANK_EMPTYING_STATE { INIT, CALCULATING_AMOUNT, EMPTYING_TANK, EMPTYING_TANK_DONE }
}
