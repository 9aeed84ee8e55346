using System;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// The program time. It follows the Clock minute by minute and starts the program process whose
    /// start time (hour and minute) is reached. When the wall clock is set back, the Clock suspends
    /// it: the program time then stays at the point reached and no program is started until the
    /// Clock reactivates it. Its state is kept in PersistentProgramClockState.
    /// </summary>
    public class ProgramClock : IClockObserver
    {
        private static ProgramClock instance = null;
        private static object instanceLock = new object();

        private object m_lock = new object();
        private DateTime m_time;
        private DateTime m_lastCheckedMinute;
        private bool m_suspended;
        private UpdateProgramClockObservers m_observers;

        private ProgramClock()
        {
            m_time = DateTime.Now;
            PersistentProgramClockState state = getPersistentState();
            m_lastCheckedMinute = state != null ? state.LastCheckedMinut : new DateTime(0);
            Clock.Instance.subscribeMinute(this);
            // A program that ran at the breakdown is resumed by the interpreter.
            if (state != null && state.RunningProgram)
            {
                ProgramInterpreter.Instance.getActiveProgramProcess();
            }
        }

        public static ProgramClock Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new ProgramClock();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// The system time; while suspended, the time reached before the system time was set back.
        /// </summary>
        public DateTime getTime()
        {
            return m_suspended ? m_time : DateTime.Now;
        }

        public void subscribeProgramClock(IProgramClockObserver observer)
        {
            lock (m_lock)
            {
                m_observers += new UpdateProgramClockObservers(observer.programClockChanged);
            }
        }

        /// <summary>
        /// Called by the Clock when the system time has been set back.
        /// </summary>
        public void suspendsProgramClock()
        {
            lock (m_lock)
            {
                // The Clock still holds the last time it published before the set-back.
                m_time = Clock.Instance.getTime();
                m_suspended = true;
            }
            LogToFile.Instance.logALineToFile("Program clock suspended at " + m_time, true);
        }

        /// <summary>
        /// Called by the Clock when the system time has passed the point where it was set back.
        /// </summary>
        public void reactivateProgramClock()
        {
            lock (m_lock)
            {
                m_suspended = false;
                m_time = DateTime.Now;
            }
            LogToFile.Instance.logALineToFile("Program clock reactivated at " + m_time, true);
            notifyObservers();
        }

        /// <summary>
        /// Sets the program time back to the system time. The current minute counts as checked, so
        /// a program starting this minute is not started again after the reset.
        /// </summary>
        public void resetProgramClock()
        {
            lock (m_lock)
            {
                m_suspended = false;
                m_time = DateTime.Now;
                m_lastCheckedMinute = truncateToMinute(m_time);
            }
            saveState();
            notifyObservers();
        }

        /// <summary>
        /// Minute tick of the Clock.
        /// </summary>
        public void update(DateTime time)
        {
            ProgramProcess toStart = null;
            lock (m_lock)
            {
                if (m_suspended)
                {
                    return;
                }
                m_time = time;
                DateTime minute = truncateToMinute(time);
                if (minute == m_lastCheckedMinute)
                {
                    return;
                }
                m_lastCheckedMinute = minute;

                Result result = ProgramProcessHolder.Instance.getProgramProcess(minute);
                if (result.Succeed)
                {
                    ProgramProcess programProcess = (ProgramProcess)result.EntityObject;
                    // A start time of 00:00 means the program has no start time.
                    if ((programProcess.StartTime.Hour > 0 || programProcess.StartTime.Minute > 0)
                        && ProgramInterpreter.findStep(programProcess, 0) >= 0)
                    {
                        toStart = programProcess;
                    }
                }
            }

            try
            {
                if (toStart != null)
                {
                    LogToFile.Instance.logALineToFile("Program clock " + time.ToShortTimeString() + " starts program process " + toStart.ProgramProcessNumber, true);
                    ProgramInterpreter.Instance.executeProgramProcess(toStart);
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
            }
            saveState();
            notifyObservers();
        }

        private static DateTime truncateToMinute(DateTime time)
        {
            return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, 0);
        }

        private PersistentProgramClockState getPersistentState()
        {
            Result result = PersistentProgramClockStateHolder.Instance.getPersistentProgramClockState();
            return result.Succeed ? (PersistentProgramClockState)result.EntityObject : null;
        }

        private void saveState()
        {
            try
            {
                PersistentProgramClockState state = getPersistentState();
                if (state == null)
                {
                    return;
                }
                state = state.clone();
                state.ProgramClockTime = m_time;
                state.LastCheckedMinut = m_lastCheckedMinute;
                state.RunningProgram = ProgramInterpreter.Instance.getActiveProgramProcess() != null;
                if (!PersistentProgramClockStateHolder.Instance.updatePersistentProgramClockState(state).Succeed)
                {
                    LogToFile.Instance.logALineToFile("Program clock: saving the program clock state failed", true);
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
            }
        }

        private void notifyObservers()
        {
            UpdateProgramClockObservers observers = m_observers;
            if (observers == null)
            {
                return;
            }
            foreach (Delegate del in observers.GetInvocationList())
            {
                UpdateProgramClockObservers notify = (UpdateProgramClockObservers)del;
                notify.BeginInvoke(m_time, new AsyncCallback(cleanUp), notify);
            }
        }

        private void cleanUp(IAsyncResult res)
        {
            try
            {
                ((UpdateProgramClockObservers)res.AsyncState).EndInvoke(res);
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
            }
        }
    }
}
