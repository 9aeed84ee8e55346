namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// A workstation subscribed with PCMessageHandler for the messages of one process controller.
    /// </summary>
    public interface IPCMessageObserver
    {
    }
}
