using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// This class handles timers. Other classes call methods in this class 
    /// to set the schedule or the intervals for the timers.
    /// </summary>
    public class TimerHandler : ITimerHandler
    {
        /// <summary>
        /// The single shared instance is created on first access to Instance.
        /// </summary>
        private static TimerHandler instance;       //singleton implimentation for this class.
        /// <summary>
        /// Observers are keyed by their TimeSpan, so each interval can hold only one observer.
        /// </summary>
        private Hashtable observers = new Hashtable();       //a collection of ITimerObserver(s)


        // This class is singleton.
        private TimerHandler()
        {
        }

        /// <summary>
        /// Properties
        /// </summary>
        public static TimerHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TimerHandler();
                }
                return instance;
            }
        }

        /// <summary>
        /// Add a timer (an object which implements ITimerObserver) to timerHandler.
        /// Timer handler can keep more than one timer (subscriber).
        /// </summary>
        /// <param name="observer"></param>
        /// <param name="time"></param>
        public void addTimer(ITimerObserver observer, TimeSpan time)
        {
            // Hashtable.Add throws ArgumentException when another observer is already registered
            // with the same TimeSpan.
            this.observers.Add(time, observer);
        }

    }
}
