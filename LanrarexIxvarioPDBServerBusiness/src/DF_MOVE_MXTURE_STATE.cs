/*
 * Five move-mixture states numbered 0 to 4, INITIAL_STATE being 0 and the default.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public enum DF_MOVE_MXTURE_STATE { INITIAL_STATE, POSITIONING_TWO_WAY_DISTRUBUTOR, WAITING_WHILE_EMPTYING_SCALE, MOVE_MIXTURE_REGISTERED, LOGORDER_STATE_CHANGED }
}
