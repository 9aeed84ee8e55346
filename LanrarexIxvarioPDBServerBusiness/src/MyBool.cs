namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Flag stored as an int column (e.g. programline.isactive): 0 is false.
    /// </summary>
    public enum MyBool
    {
        False = 0
    }
}
