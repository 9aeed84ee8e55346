/*
 * Contract with a single callback that receives a scale's integer id.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public interface IMinimumFlowRateOnScaleObserver
    {
        void flowRateOnScaleUnderMinimum(int scaleId);
    }
}
