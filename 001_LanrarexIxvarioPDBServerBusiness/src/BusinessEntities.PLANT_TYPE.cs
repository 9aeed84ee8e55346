namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Values 1 to 5 match PCTYPE. FARM_DB and OVERVIEW_DB (6 and 7) exist only here.
    /// </summary>
    public enum PLANT_TYPE
    {
        MILL = 1,
        VENTILATION = 2,
        LIQUID_FEEDING = 3,
        DRY_FEEDING = 4,
        LIQUID_MINERALS = 5,
        FARM_DB = 6,
        OVERVIEW_DB = 7
    }
}
