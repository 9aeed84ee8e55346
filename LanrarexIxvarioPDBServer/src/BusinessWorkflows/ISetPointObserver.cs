/*
 * Contract to receive an integer set point and to return an integer set point on request.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public interface ISetPointObserver
    {
        void setPointChanged(int setPoint);
        int getSetPoint();
    }
}
