/*
 * Four command process kinds numbered 0 to 3, with NORMAL_PROCESS as 0 and default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum COMMAND_PROCESS_TYPE { NORMAL_PROCESS, STARTUP_PROCESS, PREPARE_PRODUCT, RETRIEVE_DELIVERY_EQUIPMENT }
}
