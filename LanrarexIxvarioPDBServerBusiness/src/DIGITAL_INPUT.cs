/*
 * Digital input uses: NONE is 0, WATER 1, FOOD 2, AUX_ALARM 3.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum DIGITAL_INPUT { NONE, WATER, FOOD, AUX_ALARM };
}
