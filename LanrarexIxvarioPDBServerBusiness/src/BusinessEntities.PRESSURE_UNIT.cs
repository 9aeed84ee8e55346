/*
 * Pressure units valued 0 to 4, with the underlying type stated explicitly as int.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum PRESSURE_UNIT : int 
    {
        MILIBAR = 0,
        INWC = 1,
        PASCAL = 2,
        CMWC = 3,
        MMWC = 4
    }
}
