/*
 * Nine curve quantity units numbered 0 to 8, ENERGY1 first and PRICE last.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum CURVE_QUANTITY_AMOUNT { ENERGY1, ENERGY2, DRY_MATTER, KG, ENERGY_CALCULATION, ANA_V_1, ANA_V_2, ANA_V_3, PRICE };
}
