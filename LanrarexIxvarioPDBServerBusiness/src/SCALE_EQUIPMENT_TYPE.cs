/*
 * Three shutoff valve commands, and SHUTOFFVALVE_UP at 0 is the default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum SCALE_EQUIPMENT_TYPE { SHUTOFFVALVE_UP, SHUTOFFVALVE_DOWN, SHUTOFFVALVE_STOP }
}
