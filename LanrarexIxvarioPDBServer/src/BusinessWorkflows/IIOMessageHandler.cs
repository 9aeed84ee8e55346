/*
 * A handler is itself an IIOMessageObserver, and it also registers observers by acknowledgement
 * type or by event id.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public interface IIOMessageHandler : IIOMessageObserver
    {
        void subscribeIOMessage(IIOMessageObserver observer, int ackType);
        void subscribeEvent(IIOMessageObserver observer, int eventId);
        void unsubscribeEvent(IIOMessageObserver observer, int eventId);
    }
}
