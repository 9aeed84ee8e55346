namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Values 1 to 4 cover each pairing of tank empty or not with outlet closed or not closed;
    /// DEFAULT is 0.
    /// </summary>
    public enum MILL_TANK_STATUS
    {
        DEFAULT = 0,
        TANK_EMPTY_AND_OUTLET_CLOSED = 1,
        TANK_EMPTY_AND_OUTLET_NOT_CLOSED = 2,
        TANK_NOT_EMPTY_AND_OUTLET_CLOSED = 3,
        TANK_NOT_EMPTY_AND_OUTLET_NOT_CLOSED = 4
    }
}
