namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Tanks whose contents a reset clears: liquid, feed and weighing tank.
    /// </summary>
    public enum TANK_INDEX
    {
        LIQUID,
        FEED,
        WEIGH
    }
}
