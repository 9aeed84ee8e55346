/*
 * Fifteen units numbered 0 to 14 by position, where NONE sits at 10, so ENERGY1 is the default
 * rather than NONE.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum SECTION_SUMMATION_UNIT
    {
        ENERGY1,
        ENERGY2,
        DRY_MATTER,
        KG,
        PRICE,
        ENERGY_CALCULATION,
        ANA_V_1,
        ANA_V_2,
        ANA_V_3,
        FOOD_UNITS,
        NONE,
        TRANSFERED_AMOUNT,
        DIGESTIBLE_ENERGY_DIGESTIBLE,
        DIGESTIBLE_ENERGY_MJ,
        FINANCIAL_VALUE
    }
}
