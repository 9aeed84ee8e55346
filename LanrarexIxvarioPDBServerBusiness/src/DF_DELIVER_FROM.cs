/*
 * Four delivery sources with SCALE as 0; MIX_SILO aliases MIXSILO, value 1.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum DF_DELIVER_FROM {SCALE, MIXSILO, RCV_BUFFER_CONTAINER, STORAGESILO, MIX_SILO = MIXSILO }
}
