using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public interface IOperationModeObserver
    {
        /// <summary>
        /// Method to be called by implementing classes when the operation mode has changed.
        /// </summary>
        void operationModeChanged(OperationMode operationMode);
    }
}
