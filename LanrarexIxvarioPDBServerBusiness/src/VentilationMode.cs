/*
 * Ventilation modes numbered by declared position, from Normal at 0 to Heating at 4.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum VentilationMode
    {
        Normal,
        PreWashing,
        Washing,
        Empty,
        Heating        
    }
}
