using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows {
	/// <summary>
	/// Two independent tick sources, one per minute and one per second; an observer subscribed to
	/// both gets both updates.
	/// </summary>
	public interface IClock
	{
		/// <summary>
        /// This method should be used by observers which want to subscribe for the Minute Clock.
        /// </summary>
        /// <param name="observer">The observer which wants to subscribe on the Minute Clock.</param>
		void subscribeMinute(IClockObserver observer);

        /// <summary>
        /// This method should be used by observers which want to unsubscribe on the Minute Clock.
        /// </summary>
        /// <param name="observer">The observer which wants to unsubscribe on the Minute Clock.</param>
		void unSubscribeMinute(IClockObserver observer);
        /// <summary>
        /// Takes the IAsyncResult of an asynchronous minute notification, so it suits use as the
        /// completion callback of a BeginInvoke.
        /// </summary>
        void cleanUpMinute(IAsyncResult res);

        /// <summary>
        /// Sends the current minute tick to every observer subscribed through subscribeMinute.
        /// </summary>
        void notifyMinute();

        /// <summary>
        /// This method should be used by observers which want to subscribe for the Second Clock.
        /// </summary>
        /// <param name="observer">The observer which wants to subscribe on the Second Clock.</param>
        void subscribeSecond(IClockObserver observer);

        /// <summary>
        /// This method should be used by observers which want to unsubscribe on the Second Clock.
        /// </summary>
        /// <param name="observer">The observer which wants to unsubscribe on the Second Clock.</param>
        void unSubscribeSecond(IClockObserver observer);
        /// <summary>
        /// Second-clock counterpart of cleanUpMinute, taking the IAsyncResult of an asynchronous
        /// second notification.
        /// </summary>
        void cleanUpSecond(IAsyncResult res);

        void notifySecond();
	}
    }
