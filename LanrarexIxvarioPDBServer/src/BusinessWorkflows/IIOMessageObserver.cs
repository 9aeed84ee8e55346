using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Interface for all observers that want to observe other modules/submodules for IOMessage actions.
    /// </summary>
    public interface IIOMessageObserver
    {
        /// <summary>
        /// A message handler is also an observer, so handlers can be chained.
        /// </summary>
        void logicalUnitChanged(IOMsg msg);
        void IOActionPerformed(IOMsg msg);
        void IOActionFailed(IOMsg msg);
        /// <summary>
        /// Bus event results carry only the event id, unlike the IOMsg-based callbacks above.
        /// </summary>
        void eventOnCANSucceeded(int eventId);
        void eventOnCANFailed(int eventId);
        void CanEvent(object sender, CANEventArgs args);
    }
}
