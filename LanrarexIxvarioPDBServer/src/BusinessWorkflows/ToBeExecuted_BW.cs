/*
 * Runs one parallel-output program step that keeps a set of logical outputs switched on, either
 * until a countdown ends or with no time limit, and mirrors its state into a
 * PersistentParallelOutActivated record held by PersistentParallelOutActivatedHolder. The
 * constructor, or resumeAfterBreakDown after a restart, records the output ids and the remaining
 * time. For a timed step, a one-second System.Threading.Timer calls updateTime, which counts down
 * and saves the record; at zero it marks the step finished and asks ProgramInterpreter to run
 * through its to-be-executed list. A hard alarm pauses the step through stopExecuting, which
 * writes 0 to the outputs; resetting the alarm resumes it through resumeExecuting, which writes 1
 * and restarts the countdown when time remains.
 */
using System;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Subscribes itself to hard alarms on construction and unsubscribes in reset, so an instance
    /// keeps receiving hardAlarm and hardAlarmReset calls until reset runs.
    /// </summary>
    public class ToBeExecuted_BW : IClockObserver, ProgramLine_BW, IAlarmObserver, ISetPointObserver
    {
        /// <summary>
        /// Set to true only by updateTime, once the countdown of a timed step has reached zero.
        /// </summary>
        private bool m_finished;
        /// <summary>
        /// Remaining run time, lowered by one second per timer tick; it can fall below zero, which
        /// is why every write of TimeLeft clamps it.
        /// </summary>
        private TimeSpan m_time;
        /// <summary>
        /// Holds the write data messages for the outputs; stopExecuting and resumeExecuting
        /// overwrite their values with 0 or 1 and send the whole message.
        /// </summary>
        private IOMsg m_msg;
        /// <summary>
        /// Persisted copy of this step's process number, step number, mode, remaining seconds and
        /// output ids; every change of state is pushed to the holder through this same object.
        /// </summary>
        private PersistentParallelOutActivated m_freezeState;
        private int m_programProcessNumber;
        private int m_stepNumber;
        private int m_scaleId; //Only valid in relation to mix scales
        /// <summary>
        /// Ten slots for logical output ids, filled in message order by initFreezeState; a slot
        /// stays 0 when the message has fewer outputs, and all ten take part in the equality
        /// operators.
        /// </summary>
        private int m_logicalOut1;
        private int m_logicalOut2;
        private int m_logicalOut3;
        private int m_logicalOut4;
        private int m_logicalOut5;
        private int m_logicalOut6;
        private int m_logicalOut7;
        private int m_logicalOut8;
        private int m_logicalOut9;
        private int m_logicalOut10;
        /// <summary>
        /// Gates stopExecuting and resumeExecuting: stop only acts while it is true and clears it
        /// after the outputs were switched off successfully.
        /// </summary>
        private bool m_shouldBeRunning;
        /// <summary>
        /// Null whenever no countdown is running; each path that stops the timer also nulls it, and
        /// resumeExecuting tests for null before starting a new one.
        /// </summary>
        private System.Threading.Timer m_runningTimer;

        public bool Finished
        {
            get { return m_finished; }
            set { this.m_finished = value; }
        }

        private LogToFile m_log = LogToFile.Instance;

        /// <summary>
        /// Sets only the running flag and the alarm subscription; m_msg and m_freezeState stay null
        /// until resumeAfterBreakDown supplies them, so that call must come before any stop, resume
        /// or reset.
        /// </summary>
        public ToBeExecuted_BW()
        {
            m_shouldBeRunning = true;
            AlarmHandler.Instance.subscribeHardAlarm(this);
        }

        public ToBeExecuted_BW(IOMsg msg, TimeSpan time, int programProcessNumber, int stepNumber, int scaleId)
        {
            m_time = time;
            m_msg = msg;
            m_programProcessNumber = programProcessNumber;
            m_stepNumber = stepNumber;
            m_scaleId = scaleId;
            m_shouldBeRunning = true;
            AlarmHandler.Instance.subscribeHardAlarm(this);

            // A positive time selects timed mode, e.g. 90 seconds gives a record with 90 seconds
            // left and a timer that ticks about 90 times before the step finishes.
            if (m_time.TotalSeconds > 0)
            {
                // The output slots are still 0 here; the record is inserted first and
                // initFreezeState then fills in the ids and sends an update for the same record.
                m_freezeState = new PersistentParallelOutActivated(programProcessNumber, stepNumber, ACTIVATIONMETHOD.ACTIVATION_METHOD_TIMED,
                                                                   (int)m_time.TotalSeconds, PERSISTENT_PROGRAMLINE_TUPLE_STATE.TUPLE_ACTIVE,
                                                                   m_logicalOut1, m_logicalOut2, m_logicalOut3, m_logicalOut4, m_logicalOut5,
                                                                   m_logicalOut6, m_logicalOut7, m_logicalOut8, m_logicalOut9, m_logicalOut10);

                PersistentParallelOutActivatedHolder.Instance.insertPersistentParallelOutActivated(m_freezeState);
                initFreezeState(msg);
                // The first callback comes after 1000 ms and then every 1000 ms, so each call to
                // updateTime stands for exactly one elapsed second.
                m_runningTimer = new System.Threading.Timer(new System.Threading.TimerCallback(updateTime), null, 1000, 1000);
            }
            else
            {
                // Zero or negative time selects activated mode: no timer is created, so the
                // outputs stay on until stopped or reset, and the step never sets Finished.
                m_freezeState = new PersistentParallelOutActivated(programProcessNumber, stepNumber, ACTIVATIONMETHOD.ACTIVATION_METHOD_ACTIVATED,
                                                                 (int)m_time.TotalSeconds, PERSISTENT_PROGRAMLINE_TUPLE_STATE.TUPLE_ACTIVE,
                                                                 m_logicalOut1, m_logicalOut2, m_logicalOut3, m_logicalOut4, m_logicalOut5,
                                                                 m_logicalOut6, m_logicalOut7, m_logicalOut8, m_logicalOut9, m_logicalOut10);
                PersistentParallelOutActivatedHolder.Instance.insertPersistentParallelOutActivated(m_freezeState);
                initFreezeState(msg);
            }

        }

        /// <summary>
        /// Copies the logical id of each data message into the ten slots in order, then writes the
        /// slots into m_freezeState and persists it; messages beyond the tenth are counted but not
        /// stored.
        /// </summary>
        private void initFreezeState(IOMsg msg)
        {
            IODataMessage dataMsg;
            int count = 0;
            while ((dataMsg = msg.nextDataMessage()) != null)
            {
                count++;
                switch (count)
                {
                    case 1:
                        m_logicalOut1 = dataMsg.LogicalId;
                        break;
                    case 2:
                        m_logicalOut2 = dataMsg.LogicalId;
                        break;
                    case 3:
                        m_logicalOut3 = dataMsg.LogicalId;
                        break;
                    case 4:
                        m_logicalOut4 = dataMsg.LogicalId;
                        break;
                    case 5:
                        m_logicalOut5 = dataMsg.LogicalId;
                        break;
                    case 6:
                        m_logicalOut6 = dataMsg.LogicalId;
                        break;
                    case 7:
                        m_logicalOut7 = dataMsg.LogicalId;
                        break;
                    case 8:
                        m_logicalOut8 = dataMsg.LogicalId;
                        break;
                    case 9:
                        m_logicalOut9 = dataMsg.LogicalId;
                        break;
                    case 10:
                        m_logicalOut10 = dataMsg.LogicalId;
                        break;
                }

            }
            // All ten slots are written back, including zeros, so the persisted record always
            // matches the fields that the equality operators compare.
            m_freezeState.Logicalout1 = m_logicalOut1;
            m_freezeState.Logicalout2 = m_logicalOut2;
            m_freezeState.Logicalout3 = m_logicalOut3;
            m_freezeState.Logicalout4 = m_logicalOut4;
            m_freezeState.Logicalout5 = m_logicalOut5;
            m_freezeState.Logicalout6 = m_logicalOut6;
            m_freezeState.Logicalout7 = m_logicalOut7;
            m_freezeState.Logicalout8 = m_logicalOut8;
            m_freezeState.Logicalout9 = m_logicalOut9;
            m_freezeState.Logicalout10 = m_logicalOut10;
            PersistentParallelOutActivatedHolder.Instance.updatePersistentParallelOutActivated(m_freezeState);
        }

        #region IClockObserver Members

        /// <summary>
        /// Lock object that guards only the test-and-set in the IsUpdating getter.
        /// </summary>
        private Object syncUpdatePersistent = new Object();
        private bool updating = false;

        /// <summary>
        /// Reading this is a test-and-set: under the lock, a false flag is turned to true and false
        /// is returned, meaning the caller now owns the update; if the flag is already true, true
        /// is returned and the caller must skip.
        /// </summary>
        private bool IsUpdating
        {
            get
            {
                lock (syncUpdatePersistent)
                {
                    if (updating == false)
                    {
                        updating = true;
                        return false;
                    }
                    else
                        return updating;
                }
            }
            // Releases the update flag; updateTime sets it back to false on both the normal and
            // the exception path.
            set
            {
                updating = value;
            }
        }
        /// <summary>
        /// Timer callback: counts one second down, clamps TimeLeft, and, when no other tick is
        /// busy, persists the record and checks whether the countdown has ended.
        /// </summary>
        public void updateTime(object state)
        {
            LogToFile.Instance.logALineToFile("tim;Th_TC;bwToBEx;1", false, EXTENDED_LOGGING.nonEssential);
            // The decrement happens even when this tick later skips the persisting block, so the
            // time keeps counting while another tick is still busy.
            m_time = m_time.Subtract(new TimeSpan(0, 0, 1));

            int timeleft = (int)m_time.TotalSeconds;
            // E.g. m_time of 3 s becomes 2 s and TimeLeft 2; a tick that takes it to -1 s stores
            // TimeLeft 0 rather than a negative value.
            if (timeleft >= 0)
                m_freezeState.TimeLeft = timeleft;
            else
                m_freezeState.TimeLeft = 0;

            // Timer callbacks run on pool threads and can overlap; only the tick that wins the
            // test-and-set saves the record and may end the step.
            if (!this.IsUpdating)
            {
                try
                {
                    PersistentParallelOutActivatedHolder.Instance.updatePersistentParallelOutActivated(m_freezeState);

                    //Are we finished?
                    if (m_time.TotalSeconds <= 0)
                    {
                        //time is out, stop timer thread...dispose it
                        if (m_runningTimer != null)
                        {
                            // The timer is disposed and nulled before the interpreter is called,
                            // so no further ticks decrement the time of a step already reported as
                            // done.
                            m_runningTimer.Dispose();
                            m_runningTimer = null;
                        }

                        // Finished is set before runThroughToBeExecutedList is called, so the
                        // interpreter can see this step as done when it walks the list.
                        this.m_finished = true;

                        //we're finished, call program interpreter
                        ProgramInterpreter.Instance.runThroughToBeExecutedList(false, false, false);
                    }
                    else
                    {
                        LogToFile.Instance.logALineToFile("Still running (" + m_time.TotalSeconds + ") !! " + m_logicalOut1, true);
                    }
                    // Clearing the flag on both the success and the exception path keeps later
                    // ticks able to persist; if it stayed true, every later tick would skip the
                    // save.
                    this.IsUpdating = false;
                }
                catch (Exception)
                {
                    this.IsUpdating = false;
                }
            }
            LogToFile.Instance.logALineToFile("tim;Th_TC;bwToBEx;-1", false, EXTENDED_LOGGING.nonEssential);
        }

        /// <summary>
        /// No implementation, only updateTime is used
        /// </summary>
        /// <param name="time"></param>
        public void update(DateTime time)
        {
        }

        #endregion

        #region ProgramLine_BW Members

        /// <summary>
        /// Marks the outputs as running
        /// </summary>
        /// <param name="programLine"></param>
        public void execute(Lanrarex.Ixvario.PDBServer.BusinessEntities.ProgramLine programLine)
        {
            // Only re-arms the running flag; the outputs themselves are driven by the IO message
            // and the stop and resume calls.
            m_shouldBeRunning = true;
        }

        #endregion

        /// <summary>
        /// called by interpreter when the alarm status is hard alarm, or fieldtalk exception
        /// </summary>
        public void stopExecuting()
        {
            m_log.logALineToFile("Stop executing", true);
            // When false, the outputs are already off or were never started, so repeated hard
            // alarms do no further work.
            if (m_shouldBeRunning)
            {
                m_log.logALineToFile("Stoping executing", true);

                if (m_runningTimer != null)
                {
                    m_runningTimer.Dispose();
                    m_runningTimer = null;
                }

                //turn off the ouput.

                IODataMessage dataMsg;

                // Remaining seconds are saved before the outputs are switched off, so a later
                // resume or a restart continues from the time left at the moment of the alarm.
                int timeleft = (int)m_time.TotalSeconds;
                if (timeleft >= 0)
                    m_freezeState.TimeLeft = timeleft;
                else
                    m_freezeState.TimeLeft = 0;

                PersistentParallelOutActivatedHolder.Instance.updatePersistentParallelOutActivated(m_freezeState);

                // Every data message of m_msg gets the value 0, and the whole message is then sent
                // in one call.
                while ((dataMsg = this.m_msg.nextDataMessage()) != null)
                {
                    dataMsg.TheValue = 0;
                }

                // On a failed send the running flag stays true, so a later stopExecuting retries
                // the switch-off; the timer has already been disposed at this point.
                if (!ExecuteIOMsg.Instance.executeIOMsg(this.m_msg))
                {
                    return;
                }

                // Cleared only after a successful switch-off; hardAlarmReset sets it back to true
                // before calling resumeExecuting.
                m_shouldBeRunning = false;
            }
        }

        /// <summary>
        /// Called by interpreter when alarm status goes from HARD to OK and operator is ready to run
        /// will continue to run the program with the time left...
        /// </summary>
        public void resumeExecuting()
        {
            m_log.logALineToFile("Resume executing the persistent parallel out :-)", true);

            // Acts only while the step is meant to run; after a successful stop this is false
            // unless a caller has set it again.
            if (m_shouldBeRunning)
            {
                m_log.logALineToFile("Should be running :-)", true);
            
                // The remaining time is persisted without clamping here; the record is also marked
                // active again.
                m_freezeState.TimeLeft = (int)m_time.TotalSeconds;
                m_freezeState.TupleState = PERSISTENT_PROGRAMLINE_TUPLE_STATE.TUPLE_ACTIVE;
                PersistentParallelOutActivatedHolder.Instance.updatePersistentParallelOutActivated(m_freezeState);

                //turn on the output
                IODataMessage dataMsg;
                // Every data message is set to 1 and the message is sent as a whole to switch the
                // outputs back on.
                while ((dataMsg = this.m_msg.nextDataMessage()) != null)
                {
                    dataMsg.TheValue = 1;
                }
                // If the send fails, no timer is started, so the countdown stays paused while the
                // outputs are not confirmed on.
                if (!ExecuteIOMsg.Instance.executeIOMsg(this.m_msg))
                {
                    m_log.logALineToFile("Failed to execute parallel out", true);
                    return;
                }
                m_log.logALineToFile("Executed parallel out :-)", true);

                //to ensure that running timer wasn't set to null
                if (m_freezeState.TimeLeft > 0 && m_runningTimer == null)
                {
                    // A new timer starts only with time left and no timer present, so a second
                    // resume cannot create two timers and activated steps with 0 seconds never get
                    // one.
                    m_runningTimer = new System.Threading.Timer(new System.Threading.TimerCallback(updateTime), null, 1000, 1000);
                }
            }
        }

        /// <summary>
        /// called by Interpreter when program to be executed is interrupted by another program
        /// </summary>
        public void reset()
        {
            m_log.logALineToFile("Reset called on toBeExecuted: " + ToString(), true);
            // Removes the persisted record and stops alarm notifications; the timer field is not
            // touched here, stopUpdating handles that.
            PersistentParallelOutActivatedHolder.Instance.deletePersistentParallelOutActivated(m_freezeState);
            AlarmHandler.Instance.unSubscribeHardAlarm(this);
        }

        /// <summary>
        /// called by ParallelIOHolder in the pi-bean construction stage. The method will reconstruct the m_msg property.
        /// If a tupple should be resumed after a breakdown, the tupleType, remaining time and all Logicalout properties
        /// should be set before this method is invoked.
        /// </summary>
        public void resumeAfterBreakDown(PersistentParallelOutActivated persistentState)
        {
            // The given record becomes the live persisted object, so later updates go to it
            // directly.
            m_freezeState = persistentState;
            // Builds a new IO message with a fresh id from the persisted output ids instead of
            // reusing any earlier message.
            m_msg = new IOMsg();

            m_msg.Id = UniqueIdCreater.Instance.getUniqueId();
            // E.g. a TimeLeft of 45 gives a TimeSpan of 45 seconds to count down from when the
            // step is resumed.
            m_time = new TimeSpan(0, 0, 0, persistentState.TimeLeft, 0);
            IODataMessage dataMsg;
            // A slot of 0 or less means no output and adds no message; each used slot becomes a
            // write message whose physical id comes from LogicalToPhysicalHolder.
            if (persistentState.Logicalout1 > 0)
            {
                dataMsg = new IODataMessage();
                dataMsg.LogicalId = persistentState.Logicalout1;
                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                dataMsg.IoMessageType = IO_MESSAGE_TYPE.MSG_TYPE_WRITE;
                m_msg.addDataMessage(dataMsg);
            }
            if (persistentState.Logicalout2 > 0)
            {
                dataMsg = new IODataMessage();
                dataMsg.LogicalId = persistentState.Logicalout2;
                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                dataMsg.IoMessageType = IO_MESSAGE_TYPE.MSG_TYPE_WRITE;
                m_msg.addDataMessage(dataMsg);
            }
            if (persistentState.Logicalout3 > 0)
            {
                dataMsg = new IODataMessage();
                dataMsg.LogicalId = persistentState.Logicalout3;
                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                dataMsg.IoMessageType = IO_MESSAGE_TYPE.MSG_TYPE_WRITE;
                m_msg.addDataMessage(dataMsg);
            }
            if (persistentState.Logicalout4 > 0)
            {
                dataMsg = new IODataMessage();
                dataMsg.LogicalId = persistentState.Logicalout4;
                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                dataMsg.IoMessageType = IO_MESSAGE_TYPE.MSG_TYPE_WRITE;
                m_msg.addDataMessage(dataMsg);
            }
            if (persistentState.Logicalout5 > 0)
            {
                dataMsg = new IODataMessage();
                dataMsg.LogicalId = persistentState.Logicalout5;
                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                dataMsg.IoMessageType = IO_MESSAGE_TYPE.MSG_TYPE_WRITE;
                m_msg.addDataMessage(dataMsg);
            }
            if (persistentState.Logicalout6 > 0)
            {
                dataMsg = new IODataMessage();
                dataMsg.LogicalId = persistentState.Logicalout6;
                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                dataMsg.IoMessageType = IO_MESSAGE_TYPE.MSG_TYPE_WRITE;
                m_msg.addDataMessage(dataMsg);
            }
            if (persistentState.Logicalout7 > 0)
            {
                dataMsg = new IODataMessage();
                dataMsg.LogicalId = persistentState.Logicalout7;
                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                dataMsg.IoMessageType = IO_MESSAGE_TYPE.MSG_TYPE_WRITE;
                m_msg.addDataMessage(dataMsg);
            }
            if (persistentState.Logicalout8 > 0)
            {
                dataMsg = new IODataMessage();
                dataMsg.LogicalId = persistentState.Logicalout8;
                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                dataMsg.IoMessageType = IO_MESSAGE_TYPE.MSG_TYPE_WRITE;
                m_msg.addDataMessage(dataMsg);
            }
            if (persistentState.Logicalout9 > 0)
            {
                dataMsg = new IODataMessage();
                dataMsg.LogicalId = persistentState.Logicalout9;
                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                dataMsg.IoMessageType = IO_MESSAGE_TYPE.MSG_TYPE_WRITE;
                m_msg.addDataMessage(dataMsg);
            }
            if (persistentState.Logicalout10 > 0)
            {
                dataMsg = new IODataMessage();
                dataMsg.LogicalId = persistentState.Logicalout10;
                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                dataMsg.IoMessageType = IO_MESSAGE_TYPE.MSG_TYPE_WRITE;
                m_msg.addDataMessage(dataMsg);
            }
            // For timed records m_time is set again from TimeLeft with the same value; activated
            // records keep the value set above.
            if (persistentState.ActivationMode == ACTIVATIONMETHOD.ACTIVATION_METHOD_TIMED)
            {
                m_time = new TimeSpan(0, 0, persistentState.TimeLeft);
            }

            // The step is marked as running, but no timer is started and no output is written
            // here; resumeExecuting does both.
            m_shouldBeRunning = true;
            m_programProcessNumber = persistentState.ProgramProcessNumber;
            m_stepNumber = persistentState.StepNumber;
            // Refills the ten slot fields from the rebuilt message and saves the record, so
            // equality checks and ToString reflect the restored outputs.
            initFreezeState(m_msg);
        }


        /// <summary>
        /// Overload for a different state type with no body; the persisted parallel-out record goes
        /// through resumeAfterBreakDown instead.
        /// </summary>
        public void resumeAfterBreakdown(PersistentProgramLineState oldstate)
        {
        }

        #region IAlarmObserver Members


        /// <summary>
        /// Fills in a hard alarm object to send to Center COM
        /// </summary>
        private HardAlarm createHardAlarmObject(HARD_ALARM_DESCRIPTION hardAlarmDescription, HARD_ALARM_TYPE hardAlarmType, int scaleId)
        {
            // Stamps the alarm with both the wall clock time and the program clock time and marks
            // it as not yet removed.
            return new Lanrarex.Ixvario.PDBServer.BusinessEntities.HardAlarm
            {
                ActualTime = DateTime.Now,
                AlarmDescription = hardAlarmDescription,
                AlarmStatus = HARD_ALARM_STATUS.Is_Not_Removed,
                AlarmType = hardAlarmType,
                ProgramTime = ProgramClock.Instance.getTime(),
                ScaleId = scaleId
            };
        }

        /// <summary>
        /// obs = hard_alarm_down
        /// </summary>
        /// <param name="hardAlarm"></param>
        public void hardAlarm(HardAlarm hardAlarm)
        {
            // A hard alarm only pauses the step through stopExecuting; the persisted record is
            // kept so that a reset can resume it.
            LogToFile.Instance.logALineToFile("del;AO_ha;bwToBEx;1", false, EXTENDED_LOGGING.nonEssential);
            stopExecuting();
            LogToFile.Instance.logALineToFile("del;AO_ha;bwToBEx;-1", false, EXTENDED_LOGGING.nonEssential);
        }

        public void softAlarm(SoftAlarm softAlarm)
        {
            
        }

        /// <summary>
        /// obs = hard_alarm_up
        /// </summary>
        /// <param name="hardAlarm"></param>
        public void hardAlarmReset(HardAlarm hardAlarm)
        {
            LogToFile.Instance.logALineToFile("del;AO_hr;bwToBEx;1", false, EXTENDED_LOGGING.nonEssential);
            // stopExecuting clears the flag after a successful switch-off, and without setting it
            // again here resumeExecuting would return at once and the outputs would stay off.
            m_shouldBeRunning = true;
            resumeExecuting();
            LogToFile.Instance.logALineToFile("del;AO_hr;bwToBEx;-1", false, EXTENDED_LOGGING.nonEssential);
        }

        public void softAlarmReset(SoftAlarm softAlarm)
        {
            
        }

        #endregion

        #region ISetPointObserver Members

        /// <summary>
        /// Set-point changes have no effect on this step.
        /// </summary>
        public void setPointChanged(int setPoint)
        {
            
        }

        #endregion
        public int getSetPoint()
        {
            // Returns -1 because this step has no set point of its own.
            return -1;
        }

        public int ProgramProcessNumber
        {
            get { return m_programProcessNumber; }
        }

        public int StepNumber
        {
            get { return m_stepNumber; }
        }

        #region IClockObserver Members


        /// <summary>
        /// Stops the countdown only: the outputs, the running flag and the persisted record are
        /// left as they are.
        /// </summary>
        public void stopUpdating()
        {
            if (m_runningTimer != null)
            {
                m_runningTimer.Dispose();
                m_runningTimer = null;
            }
        
        }
        #endregion

        /// <summary>
        /// Two steps are equal when process number, step number and all ten output ids match;
        /// remaining time, scale id and running state are not compared.
        /// </summary>
        public static bool operator ==(ToBeExecuted_BW oldToBeExecuted, ToBeExecuted_BW newToBeExecuted)
        {
            if (oldToBeExecuted.ProgramProcessNumber == newToBeExecuted.ProgramProcessNumber && 
                oldToBeExecuted.StepNumber == newToBeExecuted.StepNumber &&
                oldToBeExecuted.m_logicalOut1 == newToBeExecuted.m_logicalOut1 &&
                oldToBeExecuted.m_logicalOut2 == newToBeExecuted.m_logicalOut2 &&
                oldToBeExecuted.m_logicalOut3 == newToBeExecuted.m_logicalOut3 &&
                oldToBeExecuted.m_logicalOut4 == newToBeExecuted.m_logicalOut4 &&
                oldToBeExecuted.m_logicalOut5 == newToBeExecuted.m_logicalOut5 &&
                oldToBeExecuted.m_logicalOut6 == newToBeExecuted.m_logicalOut6 &&
                oldToBeExecuted.m_logicalOut7 == newToBeExecuted.m_logicalOut7 &&
                oldToBeExecuted.m_logicalOut8 == newToBeExecuted.m_logicalOut8 &&
                oldToBeExecuted.m_logicalOut9 == newToBeExecuted.m_logicalOut9 &&
                oldToBeExecuted.m_logicalOut10 == newToBeExecuted.m_logicalOut10)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool operator !=(ToBeExecuted_BW oldToBeExecuted, ToBeExecuted_BW newToBeExecuted)
        {
            // Logical negation of ==: true as soon as any of the twelve compared values differs.
            if (oldToBeExecuted.ProgramProcessNumber != newToBeExecuted.ProgramProcessNumber ||
                oldToBeExecuted.StepNumber != newToBeExecuted.StepNumber ||
                oldToBeExecuted.m_logicalOut1 != newToBeExecuted.m_logicalOut1 ||
                oldToBeExecuted.m_logicalOut2 != newToBeExecuted.m_logicalOut2 ||
                oldToBeExecuted.m_logicalOut3 != newToBeExecuted.m_logicalOut3 ||
                oldToBeExecuted.m_logicalOut4 != newToBeExecuted.m_logicalOut4 ||
                oldToBeExecuted.m_logicalOut5 != newToBeExecuted.m_logicalOut5 ||
                oldToBeExecuted.m_logicalOut6 != newToBeExecuted.m_logicalOut6 ||
                oldToBeExecuted.m_logicalOut7 != newToBeExecuted.m_logicalOut7 ||
                oldToBeExecuted.m_logicalOut8 != newToBeExecuted.m_logicalOut8 ||
                oldToBeExecuted.m_logicalOut9 != newToBeExecuted.m_logicalOut9 ||
                oldToBeExecuted.m_logicalOut10 != newToBeExecuted.m_logicalOut10)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override bool Equals(object obj)
        {
            ToBeExecuted_BW other = obj as ToBeExecuted_BW;
            // The cast to object makes this a reference null check, so the overloaded == is not
            // called with a null argument.
            if ((object)other == null)
                return false;
            return (this == other);
        }

        public override string ToString()
        {
            string aString = "";
            // Lists the step, the process, the remaining seconds and the ten output slots on
            // separate lines; reset writes this text to the log.
            aString =  "StepNumber: " + m_stepNumber + "\n" + 
                        "ProgramProcessNumber: " + m_programProcessNumber + "\n" + 
                        "TimeLeft: " + m_time.TotalSeconds + "\n" +
                        "logicalOut1: " + m_logicalOut1 + "\n" +
                        "logicalOut2: " + m_logicalOut2 + "\n" +
                        "logicalOut3: " + m_logicalOut3 + "\n" +
                        "logicalOut4: " + m_logicalOut4 + "\n" +
                        "logicalOut5: " + m_logicalOut5 + "\n" +
                        "logicalOut6: " + m_logicalOut6 + "\n" +
                        "logicalOut7: " + m_logicalOut7 + "\n" +
                        "logicalOut8: " + m_logicalOut8 + "\n" +
                        "logicalOut9: " + m_logicalOut9 + "\n" +
                        "logicalOut10: " + m_logicalOut10;
            return aString;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

    }
}
