/*
 * Five digital input modes; ONOFF is 0, and UNKNOWN is 4, not the default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum DIGITALINMODE { ONOFF, PULSECOUNTER, NORMALLY_OPEN, NORMALLY_CLOSED, UNKNOWN };
}
