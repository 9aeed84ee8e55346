/*
 * Three central exhaust pressure settings numbered 0 to 2, with Target as 0.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum CentralExhaustPressure { Target, Alarms, Exhaust }
}
