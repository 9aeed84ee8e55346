/*
 * Three delivery outlet signal kinds, 0 to 2, with DELIVERY_OUTLET_OPEN as 0.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum DF_DELIVERY_OUTLET_INPUT_OUTPUT_TYPE { DELIVERY_OUTLET_OPEN, DELIVERY_OUTLET_OPEN_FEEDBACK, DELIVERY_OUTLET_CLOSED_FEEDBACK };
}
