using System;
using System.Linq;
using System.Threading;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Class to encapsulate ProgramClock functions.
    /// </summary>
    public class Clock : IClock
    {
        // Fields and Properties
        private static Clock instance = null;

        private DateTime time;
        private DateTime oldTime;
        private int lastTickCount;
        private int tickCountsRolloverCount;

        private UpdateMinute minuteObservers;
        private UpdateSecond secondObservers;

        /// <summary>
        /// Constructor, Singleton pattern.
        /// </summary>
        private Clock()
        {
            this.oldTime = DateTime.Now;
            this.time = DateTime.Now;
            
            // The first access to Instance starts the background loop.
            this.startClock();
        }

        /// <summary>
        /// Instance of Clock.
        /// </summary>
        public static Clock Instance
        {
            get
            {
                // Create the instance if it does not exist yet.
                if (instance == null)
                {
                    instance = new Clock();
                }

                return instance;
            }
        }

        /// <summary>
        /// Get value of time.
        /// </summary>
        /// <returns>Time</returns>
        public DateTime getTime()
        {
            return this.time;
        }

        /// <summary>
        /// Set time.
        /// </summary>
        /// <param name="newTime">Time to set, local time</param>
        private void setTime(DateTime newTime)
        {
            // Compare and notify observers if time is updated
            this.oldTime = this.time;
            this.time = newTime;
            // Only the Minute fields are compared, so a backward jump also notifies. A jump of a
            // whole number of hours does not notify.
            if (this.time.Minute != this.oldTime.Minute)
            {
                this.notifyMinute();
            }
            if (this.time.Second != this.oldTime.Second)
            {
                this.notifySecond();
            }
        }

        /// <summary>
        /// This method will start the internal clock in the background that 
        /// starts at the start time (from Program Clock) and increments every second.
        /// </summary>
        private void startClock()
        {
            this.time = DateTime.Now;

            // Threads are foreground by default, so this loop keeps the process alive.
            Thread clock = new Thread(this.updateClock);
            clock.Start();
        }

        /// <summary>
        /// Runs the internal clock loop, updating the time every second and
        /// suspending or reactivating the program clock when the system time is set back.
        /// </summary>
        private void updateClock()
        {
            // Starts at tick zero, so the first reading always takes the forward branch and
            // publishes the time.
            DateTime oldTime = new DateTime(0);
            DateTime currentTime;
            DateTime timeAtStopTime = new DateTime(0);
            bool isOldTimeMoreRecent = false;
            
            while (true)
            {
                currentTime = DateTime.Now;

                // Any reading not strictly later than the previous one, including an equal one, is
                // treated as the system time being set back.
                if (currentTime.Ticks > oldTime.Ticks)
                {
                    if (isOldTimeMoreRecent == true)
                    {
                        // The program clock stays suspended until the system time passes the
                        // latest point reached before the set-back, not merely until time moves
                        // forward again.
                        if (currentTime.Ticks > timeAtStopTime.Ticks)
                        {
                            // The system clock has been moved forward past the SUSPEND STOP time.
                            // In order to simulate the normal operation of the program, we need to un-suspend it.
                            ProgramClock.Instance.reactivateProgramClock();

                            isOldTimeMoreRecent = false;
                        }
                    }
                    setTime(currentTime);
                    oldTime = currentTime;
                    System.Threading.Thread.Sleep(1000);
                }
                else
                {
                    // comparing the current system time with the last saved system time has determined that the system time has been turned back
                    if (isOldTimeMoreRecent == false)
                    {
                        // suspends the program clock.
                        ProgramClock.Instance.suspendsProgramClock();

                        //time at old time is preserved so it can be compared against the NEW system time during the next iteration of this loop in order to determine when to re-awake the program clock.
                        timeAtStopTime = oldTime;     // old time stores the time that the program clock will be suspended up until, it will be used to compare during the next iteration of the loop to determin when to re-awake the program clock.

                        //setting this flag to indicate that the program clock is currently suspended
                        isOldTimeMoreRecent = true;
                    }
                    // The rolled-back time is still published while suspended, so getTime and the
                    // observers follow the system clock.
                    setTime(currentTime);
                    // oldTime keeps following the system time while suspended, so a further
                    // set-back is detected again, but timeAtStopTime keeps the first stop point
                    // because the flag is already set.
                    oldTime = currentTime;
                    System.Threading.Thread.Sleep(1000);
                }
            }
        }

        #region Milliseconds

        public long getSystemTime()
        {
            int currentTickCount;

            currentTickCount = Environment.TickCount;

            // Environment.TickCount wraps from int.MaxValue to int.MinValue after about 24.9 days,
            // so a smaller reading than the last one counts as one rollover.
            if (currentTickCount < this.lastTickCount)
            {
                this.tickCountsRolloverCount++;
            }

            this.lastTickCount = currentTickCount;

            return currentTickCount + 4294967296L * this.tickCountsRolloverCount;
        }

        #endregion Milliseconds

        /// <summary>
        /// Subscribe for time updates on changes in minutes.
        /// Adds object to observers list.
        /// </summary>
        /// <param name="observer">Object subscribing to notifications</param>
        public void subscribeMinute(IClockObserver observer)
        {
            // Combining the same observer twice makes it notified twice. Each unsubscribe removes
            // one occurrence.
            minuteObservers += observer.update;
        }

        /// <summary>
        /// Subscribe for time updates on changes in seconds.
        /// Adds object to observers list.
        /// </summary>
        /// <param name="observer">Object subscribing to notifications</param>
        public void subscribeSecond(IClockObserver observer)
        {
            secondObservers += observer.update;
        }

        /// <summary>
        /// Unsubscribe for time updates on changes in minutes.
        /// Removes object from obervers list.
        /// </summary>
        /// <param name="observer">Object subscribing to notifications</param>
        public void unSubscribeMinute(IClockObserver observer)
        {
            minuteObservers -= observer.update;
        }

        /// <summary>
        /// Unsubscribe for time updates on changes in seconds.
        /// Removes object from obervers list.
        /// </summary>
        /// <param name="observer">Object subscribing to notifications</param>
        public void unSubscribeSecond(IClockObserver observer)
        {
            secondObservers -= observer.update;
        }

        #region Notification for clock changes

        /// <summary>
        /// Cleanup after asynchronous notification delegate is done
        /// </summary>
        /// <param name="res">Async result object from delegate</param>
        public void cleanUpMinute(IAsyncResult res)
        {
            // get the original delegate object to retreive the end invoke method
            UpdateMinute del = (UpdateMinute)res.AsyncState;

            // cleanup the status
            del.EndInvoke(res);
        }

        /// <summary>
        /// Cleanup after asynchronous notification delegate is done
        /// </summary>
        /// <param name="res">Async result object from delegate</param>
        public void cleanUpSecond(IAsyncResult res)
        {
            // get the original delegate object to retreive the end invoke method
            UpdateSecond del = (UpdateSecond)res.AsyncState;

            // cleanup the status
            del.EndInvoke(res);
        }

        /// <summary>
        /// Asynchronously notify all objects in list following a change in minutes.
        /// </summary>
        public void notifyMinute()
        {
            // only notify if something was subscribed 
            // to the delegate
            if (minuteObservers != null)
            {
                UpdateMinute notify;
                // Each target is invoked separately because BeginInvoke on a multicast delegate
                // with more than one target throws.
                foreach (Delegate del in minuteObservers.GetInvocationList())
                {
                    notify = (UpdateMinute)del;
                    // The delegate is passed as the async state so the callback can call EndInvoke
                    // on it. That releases the call's resources and rethrows any exception the
                    // observer raised.
                    notify.BeginInvoke(time, new AsyncCallback(this.cleanUpMinute), notify);
                }
            }
        }
        /// <summary>
        /// Asynchronously notify all objects in list following a change in seconds.
        /// </summary>
        public void notifySecond()
        {
            // only notify if something was subscribed 
            // to the delegate
            if (secondObservers != null)
            {
                UpdateSecond notify;
                foreach (Delegate del in secondObservers.GetInvocationList())
                {
                    notify = (UpdateSecond)del;
                    notify.BeginInvoke(time, new AsyncCallback(this.cleanUpSecond), notify);
                }
            }
        }

        #endregion
    }
}
