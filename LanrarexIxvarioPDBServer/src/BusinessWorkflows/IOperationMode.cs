using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public interface IOperationMode
    {
        /// <summary>
        /// Subscribes an IOperationModeObserver observer for the operation mode changed event.
        /// </summary>
        /// <param name="observer">The observer to be notified.</param>
        void subscribeOperationMode(IOperationModeObserver observer);

        /// <summary>
        /// Unsubscribes an IOperationModeObserver observer for the operation mode changed event.
        /// </summary>
        void unsubscribeOperationMode(IOperationModeObserver observer);

        /// <summary>
        /// Notifies all subscribed observers of the operation mode.
        /// </summary>
        void notifyObservers();

        /// <summary>
        /// Gets the result that the operationModechanged has returned and spread it in the
        /// thread that has called the BeginInvoke asynchronous method.
        /// Must be called once for each method in the calling list.
        /// </summary>
        /// <param name="result">The result argument of the callback method.</param>
        void cleanUp(IAsyncResult result);
    }
}
