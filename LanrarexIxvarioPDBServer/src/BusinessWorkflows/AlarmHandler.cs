/*
 * Fans hard and soft alarms, and their resets, out to registered observers through one shared
 * instance. Subscribing an IAlarmObserver for an alarm kind adds it to two multicast delegates,
 * one for the alarm and one for its reset. Each notify method walks its delegate's invocation list
 * and starts every observer separately with BeginInvoke, so it returns before the observers
 * finish. The matching cleanUp callback later calls EndInvoke and writes any observer exception to
 * the console. resetHardAlarm and resetSoftAlarm notify the reset observers and always report
 * success.
 */
using System;
using System.Collections.Generic;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public class AlarmHandler
    {
        #region Instance, constructor
        private static AlarmHandler instance;

        private AlarmHandler()
        {
        }
        #endregion
        public static AlarmHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AlarmHandler();
                }
                return instance;
            }
        }

        #region Member variables

        /// <summary>
        /// Multicast delegates holding every subscriber; each stays null while it has no
        /// subscribers, which is why the notify methods check for null first.
        /// </summary>
        private HardAlarmObserver m_hardAlarmObservers;
        private SoftAlarmObserver m_softAlarmObservers;
        private HardAlarmResetObserver m_hardAlarmResetObservers;
        private SoftAlarmResetObserver m_softAlarmResetObservers;
        /// <summary>
        /// Soft alarms held in memory; resetSoftAlarm removes an alarm from this list when it is
        /// reset.
        /// </summary>
        private ArrayList m_softAlarmlist = new ArrayList();
        #endregion

        public ArrayList SoftAlarmList
        {
            // Returns the live list itself, so changes callers make through it are seen here.
            get { return m_softAlarmlist; }
        }

        #region Subscribe, unsubscribe, notify, cleanup

        public void subscribeHardAlarm(IAlarmObserver hardAlarmObserver)
        {
            // One observer gets both the alarm and the reset callback; subscribing the same
            // observer twice adds two entries and it is then notified twice.
            m_hardAlarmObservers += new HardAlarmObserver(hardAlarmObserver.hardAlarm);
            m_hardAlarmResetObservers += new HardAlarmResetObserver(hardAlarmObserver.hardAlarmReset);
        }

        public void unSubscribeHardAlarm(IAlarmObserver hardAlarmObserver)
        {
            // Removal works with freshly built delegates because delegates compare equal by target
            // and method; it drops the last matching entry and changes nothing if the observer was
            // never subscribed.
            m_hardAlarmObservers -= new HardAlarmObserver(hardAlarmObserver.hardAlarm);
            m_hardAlarmResetObservers -= new HardAlarmResetObserver(hardAlarmObserver.hardAlarmReset);
        }

        public void cleanUpHardAlarm(IAsyncResult res)
        {
            // AsyncState is the single delegate that the notify method started, and that delegate
            // must be the one to end this call.
            HardAlarmObserver hardAlarmObservers = (HardAlarmObserver)res.AsyncState;
            try
            {
                // EndInvoke rethrows any exception the observer raised, so it is caught here and
                // only written to the console.
                hardAlarmObservers.EndInvoke(res);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        public void notifyHardAlarmObservers(HardAlarm hardAlarm)
        {
            try
            {
                if (m_hardAlarmObservers != null)
                {
                    // BeginInvoke accepts only a delegate with a single target, so the multicast
                    // delegate is split and each observer is started on its own; one failing
                    // observer then cannot stop the others.
                    foreach (Delegate hardAlarmObserver in m_hardAlarmObservers.GetInvocationList())
                    {
                        HardAlarmObserver hardAlarms = (HardAlarmObserver)hardAlarmObserver;
                        // The delegate is passed as state so that cleanUpHardAlarm can end this
                        // exact call.
                        hardAlarms.BeginInvoke(hardAlarm, new AsyncCallback(this.cleanUpHardAlarm), hardAlarms);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        public void notifyHardAlarmResetObservers(HardAlarm hardAlarm)
        {
            // Unlike notifyHardAlarmObservers, this method has no try block, so an exception while
            // starting an observer reaches the caller.
            if (m_hardAlarmResetObservers != null)
            {
                foreach (Delegate hardAlarmObserver in m_hardAlarmResetObservers.GetInvocationList())
                {
                    HardAlarmResetObserver hardAlarmResetObservers = (HardAlarmResetObserver)hardAlarmObserver;
                    hardAlarmResetObservers.BeginInvoke(hardAlarm, new AsyncCallback(this.cleanUpHardAlarmReset), hardAlarmResetObservers);
                }
            }
        }

        public void cleanUpHardAlarmReset(IAsyncResult res)
        {
            HardAlarmResetObserver hardAlarmResetObserver = (HardAlarmResetObserver)res.AsyncState;
            try
            {
                hardAlarmResetObserver.EndInvoke(res);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        public void subscribeSoftAlarm(IAlarmObserver softAlarmObserver)
        {
            m_softAlarmObservers += new SoftAlarmObserver(softAlarmObserver.softAlarm);
            m_softAlarmResetObservers += new SoftAlarmResetObserver(softAlarmObserver.softAlarmReset);
        }

        public void unSubscribeSoftAlarm(IAlarmObserver softAlarmObserver)
        {
            m_softAlarmObservers -= new SoftAlarmObserver(softAlarmObserver.softAlarm);
            m_softAlarmResetObservers -= new SoftAlarmResetObserver(softAlarmObserver.softAlarmReset);
        }

        public void notifySoftAlarmObservers(SoftAlarm softAlarm)
        {
            if (m_softAlarmObservers != null)
            {
                foreach (Delegate softAlarmObserver in m_softAlarmObservers.GetInvocationList())
                {
                    SoftAlarmObserver softAlarmObservers = (SoftAlarmObserver)softAlarmObserver;
                    // Same per-observer pattern as the hard alarm path, ended in cleanUpSoftAlarm.
                    softAlarmObservers.BeginInvoke(softAlarm, new AsyncCallback(this.cleanUpSoftAlarm), softAlarmObservers);
                }
            }
        }

        public void notifySoftAlarmResetObservers(SoftAlarm softAlarm)
        {
            if (m_softAlarmResetObservers != null)
            {
                foreach (Delegate softAlarmObserver in m_softAlarmResetObservers.GetInvocationList())
                {
                    SoftAlarmResetObserver softAlarmResetObservers = (SoftAlarmResetObserver)softAlarmObserver;
                    // Ended in cleanUpSoftAlarmReset, which reports observer failures only on the
                    // console.
                    softAlarmResetObservers.BeginInvoke(softAlarm, new AsyncCallback(this.cleanUpSoftAlarmReset), softAlarmResetObservers);
                }
            }
        }

        public void cleanUpSoftAlarm(IAsyncResult res)
        {
            SoftAlarmObserver softAlarmObservers = (SoftAlarmObserver)res.AsyncState;
            try
            {
                softAlarmObservers.EndInvoke(res);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        public void cleanUpSoftAlarmReset(IAsyncResult res)
        {
            SoftAlarmResetObserver softAlarmResetObservers = (SoftAlarmResetObserver)res.AsyncState;
            try
            {
                softAlarmResetObservers.EndInvoke(res);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        #endregion

        public Result resetHardAlarm(ClientLogin login, HardAlarm hardAlarm)
        {
            // Observers are only started here, so success is reported without waiting for them or
            // knowing whether any failed.
            notifyHardAlarmResetObservers(hardAlarm);
            Result resultObj = new Result();
            resultObj.setResult(true, hardAlarm);
            return resultObj;
        }

        public Result resetSoftAlarm(ClientLogin login, SoftAlarm softAlarm)
        {
            // ArrayList.Remove matches by Equals, drops only the first match and does nothing if
            // the alarm is absent; the alarm is already gone from the list when the reset
            // observers start.
            m_softAlarmlist.Remove(softAlarm);
            notifySoftAlarmResetObservers(softAlarm);
            Result resultObj = new Result();
            resultObj.setResult(true, softAlarm);
            return resultObj;
        }
    }
}
