using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// This Business Workflow controls the running of a strategy
    /// </summary>
    public class Strategy_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver
    {
        // Declare singleton
        private static Strategy_BW instance;

        // Get unique instance
        public static Strategy_BW Instance
        {
            get
            {
                // The first access creates the instance and stores it. Every later access returns
                // that same object, so all strategy lines share one set of fields.
                Strategy_BW inst = instance == null ? new Strategy_BW() : instance;
                instance = inst;
                return inst;
            }
        }

        // Strategy to execute
        private Strategy m_strategy;

        // The shared program line functions of this strategy
        private StrategySharedFunctions_BW m_strategyShared;

        // The tuborg clock is ticking...
        private DateTime m_started;

        // Our survivalset
        private PersistentProgramLineState m_persistentState;

        // Our reminder...
        private System.Threading.Timer m_strategyTimer;

        // The scale this strategy programline runs on
        private Scale m_scale = null;

        // Used for locking
        private object syncObj = new object();

        public Strategy_BW()
        {
            // The shared functions object lives as long as this singleton. execute,
            // resumeExecuting, stopExecuting and reset all forward to the same instance.
            m_strategyShared = new StrategySharedFunctions_BW();
        }

        private void startStrategyCheck()
        {
            // A due time of 0 with a period of 0 runs strategyCheck once, at once, on a
            // thread-pool thread. There is no repeat; each further check needs a new timer.
            m_strategyTimer = new System.Threading.Timer(new System.Threading.TimerCallback(strategyCheck), null, 0, 0);
        }

        private void nextStrategyCheck()
        {
            // Fires once after 60000 ms, which is one minute. Checks repeat only while
            // strategyCheck keeps landing in the wait branch and calls this again.
            m_strategyTimer = new System.Threading.Timer(new System.Threading.TimerCallback(strategyCheck), null, 60000, 0);
            informgui(PROGRAMLINE_STATUS_MESSAGE.PauseLineWait);
            logEvent(LOGEVENT_ENTRY_TYPE.STRATEGY_NEXT_CHECK, m_strategy.StrategyFromPenNo, m_strategy.StrategyToPenNo);
        }

        private void stopStrategyCheck()
        {
            // Lock resource
            lock (syncObj)
            {
                // The null check under the lock makes a second stop call harmless. Disposing stops
                // a pending one-minute timer from firing, but a callback already running still
                // completes.
                if (m_strategyTimer != null)
                {
                    m_strategyTimer.Dispose();
                    m_strategyTimer = null;
                }
            }
        }

        /// <summary>
        /// This is called when the strategytimer expires and starts
        /// </summary>
        /// <param name="state"></param>
        private void strategyCheck(Object state)
        {
            // Total amount of feed needed for producing the desired amount
            double totalAmount = 0;

            // Stop next check
            stopStrategyCheck();

            // Flag to indicate that the strategy is finished
            bool programFinished = false;

            // Decision order: a finished program ends the period first. A total above the start-up
            // quantity goes to direct distribution or intake. Below it, the line waits or pauses
            // until the waiting time runs out, then makes the same tank/intake choice.
            try
            {
                // Informs gui status for program line
                
                informgui(PROGRAMLINE_STATUS_MESSAGE.EnderStrategi);

                // Log event
                logEvent(LOGEVENT_ENTRY_TYPE.STRATEGY_SEQUENCE_START, m_strategy.StrategyFromPenNo, m_strategy.StrategyToPenNo);

                // If IntakeMix matches none of these three values, totalAmount stays 0 and
                // programFinished stays false. The check then takes the "not enough" path.
                if (m_strategy.IntakeMix == INTAKE_MIX.SINGLEPRODUCT)
                {
                    // calculates the total amount of feed by summing the calculated feed amounts in the pens in this section            
                    totalAmount = m_strategyShared.calculateTotalAmountForPens(m_strategy.StrategyFromPenNo, m_strategy.StrategyToPenNo, m_strategy.IntakeDistNo, m_strategy.Mix, m_strategy.PortionQuanInPercentOfDailyQuan, m_strategy.MaxDistInPercentOfDailyQuan, m_strategy.SimpleCheck, out programFinished);
                }
                else if (m_strategy.IntakeMix == INTAKE_MIX.MULTIPRODUCT)
                {
                    // The multiproduct calculation takes no IntakeDistNo or Mix, unlike the other
                    // two variants.
                    totalAmount = m_strategyShared.MPcalculateTotalAmountForPens(m_strategy.StrategyFromPenNo, m_strategy.StrategyToPenNo, m_strategy.PortionQuanInPercentOfDailyQuan, m_strategy.MaxDistInPercentOfDailyQuan, m_strategy.SimpleCheck, out programFinished);
                }
                else if (m_strategy.IntakeMix == INTAKE_MIX.DEFINEDMULTIPRODUCT)
                {
                    totalAmount = m_strategyShared.DPcalculateTotalAmountForPens(m_strategy.StrategyFromPenNo, m_strategy.StrategyToPenNo, m_strategy.IntakeDistNo, m_strategy.Mix, m_strategy.PortionQuanInPercentOfDailyQuan, m_strategy.MaxDistInPercentOfDailyQuan, m_strategy.SimpleCheck, out programFinished);
                }
                LogToFile.Instance.logALineToFile("Feed amount" + totalAmount, true);

                // programFinished wins over any amount; a finished strategy ends the period even
                // when feed is still owed.
                if (programFinished)
                {
                    ProgramInterpreter.Instance.goTo(m_persistentState.ProgramProcessNumber, m_strategy.StrategyPeriodEnd);
                    LogToFile.Instance.logALineToFile("AllDone", true);
                }
                else if (totalAmount > m_strategy.SmallestDistQuanInKgForStartUp)
                {
                    // The amount corresponds with the amount needed
                    LogToFile.Instance.logALineToFile("Feed amount enough", true);

                    // Se om der er nok for til oven i SV
                    if ((totalAmount + m_scale.MinInTank) < m_scale.ActualContentKg)
                    {
                        // Reached only when the tank holds strictly more than the need plus
                        // MinInTank. Example: need 300 kg and MinInTank 50 kg; content 400 kg goes
                        // direct, content 350 kg does not and falls through to intake.
                        ProgramInterpreter.Instance.goTo(m_persistentState.ProgramProcessNumber, m_strategy.DirectDistribution);
                    }
                    else // Der er skal doseres
                    {

                        // Intake is taken only while checkIntakeTime allows it; past the last
                        // intake time the period ends instead.
                        if (checkIntakeTime())
                        {
                            ProgramInterpreter.Instance.goTo(m_persistentState.ProgramProcessNumber, m_strategy.IntakeNecessary);
                        }
                        else
                        {
                            ProgramInterpreter.Instance.goTo(m_persistentState.ProgramProcessNumber, m_strategy.StrategyPeriodEnd);
                        }
                    }
                }
                else
                {
                    // Also reached when totalAmount equals SmallestDistQuanInKgForStartUp exactly,
                    // because the comparison above is strictly greater.
                    LogToFile.Instance.logALineToFile("Feed amount not enough", true);

                    // While still inside the waiting time, nothing is distributed. Once it has run
                    // out, the amount present is handled even though it is below the start-up
                    // quantity.
                    if (checkWaitingTime())
                    {
                        // There's no feed left at all
                        if (totalAmount == 0)
                        {
                            // Exactly zero outstanding feed pauses the line instead of polling
                            // again every minute.
                            ProgramInterpreter.Instance.goTo(m_persistentState.ProgramProcessNumber, m_strategy.PausePeriod);
                        }
                        // There's some amount left
                        else
                        {
                            // m_started is not reset here, so repeated one-minute rechecks all
                            // count against the same waiting time.
                            nextStrategyCheck();
                        }
                    }
                    else
                    {
                        // Se om der er nok for til oven i SV
                        if ((totalAmount + m_scale.MinInTank) < m_scale.ActualContentKg)
                        {
                            ProgramInterpreter.Instance.goTo(m_persistentState.ProgramProcessNumber, m_strategy.DirectDistribution);
                        }
                        else // Der er skal doseres
                        {
                            if (checkIntakeTime())
                            {
                                ProgramInterpreter.Instance.goTo(m_persistentState.ProgramProcessNumber, m_strategy.IntakeNecessary);
                            }
                            // Der er ikke nok til udfodringsstartup og der er ikke nok i silo til oven i min. beh.
                            else
                            {
                                ProgramInterpreter.Instance.goTo(m_persistentState.ProgramProcessNumber, m_strategy.StrategyPeriodEnd);
                            }
                        }
                    }
                }
            }
            catch (DataValidatingException dve)
            {
                // Only a timer created by nextStrategyCheck during this run can still be set here,
                // because the triggering timer was stopped at the start of the check.
                if (m_strategyTimer != null)
                {
                    stopStrategyCheck();
                }

                LogToFile.Instance.logALineToFile("Error during strategy: " + dve.Message + dve.StackTrace, true);

                // The validation sender travels in the alarm's String1 field.
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.DATAVALIDATE_FAILED,HARD_ALARM_TYPE.BASIS,m_scale.Id,dve.ValidationSender));
            }
            catch (CurvePointFailureException cpfe)
            {
                if (m_strategyTimer != null)
                {
                    stopStrategyCheck();
                }

                LogToFile.Instance.logALineToFile("Error during strategy: " + cpfe.Message + cpfe.StackTrace, true);

                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.INTAKECURVE_CHECK_FAILED, HARD_ALARM_TYPE.BASIS, m_scale.Id, ""));
            }
            catch (StopProgramLineException)
            {
                // A stopped program line raises no alarm and writes no log line; it only clears
                // the timer.
                if (m_strategyTimer != null)
                {
                    stopStrategyCheck();
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("Error during strategy: " + e.Message + e.StackTrace, true);

                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.DISTRIBUTION_STRATEGY_FAILED, HARD_ALARM_TYPE.BASIS, m_scale.Id,""));
            }
        }

        /// <summary>
        /// A strategy programline starts to executing here
        /// </summary>
        /// <param name="programLine">The programline object to execute</param>
        public void execute(ProgramLine programLine)
        {
            // Converting programline to strategy, and saving
            m_strategy = (Strategy)programLine;

            // The tuborg clock is ticking...
            m_started = System.DateTime.Now;

            // Saving scale
            m_scale = (Scale)ScaleHolder.Instance.getScale(m_strategy.ScaleId).EntityObject;

            // Saving persistent state
            ProgramInterpreter.Instance.saveProgramState(m_persistentState = createPersistentProgramLineState());

            // Goes to resumeExecuting
            m_strategyShared.resumeExecuting();

            // Start strategy check
            startStrategyCheck();
        }

        /// <summary>
        /// This stops the currently executing strategyline by
        /// stoping all programline level timers
        /// </summary>
        public void stopExecuting()
        {
            // Shared functions are stopped before the timer. A check already running may still
            // finish its decision.
            m_strategyShared.stopExecuting();

            // Stop strategy check
            stopStrategyCheck();
        }

        /// <summary>
        /// Called by programinterpreter when programline is resumed
        /// </summary>
        public void resumeExecuting()
        {
            // Get the program process
            ProgramProcess programProcess = (ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(m_persistentState.ProgramProcessNumber).EntityObject;

            // Get the programline from the programline hashtable
            m_strategy = (Strategy)programProcess.ProgramLineHT[m_persistentState.StepNumber];

            // The tuborg clock is ticking again
            m_started = System.DateTime.Now;

            // Saving scale
            m_scale = (Scale)ScaleHolder.Instance.getScale(m_strategy.ScaleId).EntityObject;

            // m_persistentState must already be set by execute or resumeAfterBreakdown, since the
            // lookups above read it. m_started is reset to now, so the waiting time in
            // checkWaitingTime starts over at every resume.
            m_strategyShared.resumeExecuting();

            // Start strategy check
            startStrategyCheck();
        }

        public void reset()
        {
            m_strategyShared.reset();
        }

        /// <summary>
        /// Resumes program line after breakdown by performing operations necessary of the specific programline class
        /// Called from the program interpreter
        /// </summary>
        /// <param name="oldstate">Program state object</param>
        public void resumeAfterBreakdown(PersistentProgramLineState oldstate)
        {
            // Save persistent state
            m_persistentState = oldstate;

            // We only need the start time from the state... hence:
            m_started = new DateTime(m_persistentState.Long1);
        }

        private void informgui(PROGRAMLINE_STATUS_MESSAGE programlineStatusMsg)
        {
            OperationMessage opMsg = null;
            // The line start time goes to the GUI as m_started; the last three arguments are
            // always 0 from this class.
            opMsg = new OperationMessage(m_started, ProgramLineType.STRATEGY, programlineStatusMsg, m_strategy.FK_ProgramProcess_Number, m_strategy.StepNumber, m_strategy.ScaleId, (AgitatorSpeed)m_strategy.AnalogAgitatorSpeed, 0, 0, 0);
            opMsg.FromPen = m_strategy.StrategyFromPenNo;
            opMsg.ToPen = m_strategy.StrategyToPenNo;
            ClientServiceAgent.Instance.programLineStatus(opMsg);
        }

        /// <summary>
        /// Logs an event with the current time in the db
        /// </summary>
        /// <param name="message">The event type as from LOGEVENT_ENTRY_TYPE</param>
        /// <param name="penFrom">The first pen</param>
        /// <param name="penTo">The last pen</param>
        private void logEvent(LOGEVENT_ENTRY_TYPE message, int penFrom, int penTo)
        {
            LogEvent logEvent = new LogEvent();

            // Assigning values
            logEvent.DatoTid = DateTime.Now;
            logEvent.LogGroup = LOGEVENT_LOG_GROUP.PROGRAM_PROCESS_EVENT;
            logEvent.ProgramProcessNo = m_strategy.FK_ProgramProcess_Number;
            // The scale weight is read from ScaleHolder at logging time, not taken from m_scale,
            // so it reflects the scale content at the moment of the event.
            logEvent.ScaleActualWeight = ((Scale)ScaleHolder.Instance.getScale(m_strategy.ScaleId).EntityObject).ActualContentKg;
            logEvent.ScaleNo = m_strategy.ScaleId;
            logEvent.StepNo = m_strategy.StepNumber;
            logEvent.Int1 = penFrom;
            logEvent.Int2 = penTo;
            logEvent.LogEntryType = message;

            // Insert to logevent holder
            LogEventHolder.Instance.insertLogEventDB(logEvent);
        }

        /// <summary>
        /// Create a softalarm object
        /// </summary>
        /// <param name="softAlarmCode">The alarm code</param>
        /// <param name="penNo">The pen the alarm concerns</param>
        /// <returns></returns>
        private SoftAlarm createSoftAlarmObject(SOFT_ALARM_CODE softAlarmCode, int penNo)
        {
            // Create the object
            SoftAlarm softAlarm = new SoftAlarm();

            // Fill it up
            softAlarm.AlarmCode = softAlarmCode;
            softAlarm.AlarmProgramTime = ProgramClock.Instance.getTime();
            softAlarm.AlarmStatus = SOFT_ALARM_STATUS.ACTIVE;
            softAlarm.AlarmTime = System.DateTime.Now;
            softAlarm.ProgramLineType = ProgramLineType.DEFAULT_PROGRAMLINE;
            softAlarm.ProgramProcessNo = m_strategy.FK_ProgramProcess_Number;
            softAlarm.ScaleId = m_strategy.Id;
            softAlarm.StepNo = m_strategy.StepNumber;
            softAlarm.Int1 = penNo;

            return softAlarm;
        }

        /// <summary>
        /// Create a hardalarm object
        /// </summary>
        /// <param name="hardAlarmDescription">The hard alarm description</param>
        /// <param name="hardAlarmType">The hard alarm type</param>
        /// <param name="scaleId">The scale id concerned</param>
        /// <param name="string1">A string</param>
        /// <returns></returns>
        private HardAlarm createHardAlarmObject(HARD_ALARM_DESCRIPTION hardAlarmDescription, HARD_ALARM_TYPE hardAlarmType, int scaleId, string string1)
        {
            // Create the object
            HardAlarm hardAlarm = new HardAlarm();

            // Fill it up
            hardAlarm.ActualTime = System.DateTime.Now;
            hardAlarm.AlarmDescription = hardAlarmDescription;
            hardAlarm.AlarmStatus = HARD_ALARM_STATUS.ACTIVE;
            hardAlarm.AlarmType = hardAlarmType;
            hardAlarm.ProgramTime = ProgramClock.Instance.getTime();
            hardAlarm.ScaleId = scaleId;
            hardAlarm.String1 = string1;

            return hardAlarm;
        }

        /// <summary>
        /// Creates a presistent programline state object
        /// </summary>
        /// <returns>A persistent programline state object</returns>
        private PersistentProgramLineState createPersistentProgramLineState()
        {
            // Make one
            m_persistentState = new PersistentProgramLineState(
                PERSISTENT_PROGRAMLINE_TUPLE_STATE.AC_EXECUTING,
                ProgramLineType.STRATEGY,
                0,
                m_strategy.FK_ProgramProcess_Number,
                m_strategy.StepNumber,
                m_strategy.ScaleId);

            // Setting start time
            m_persistentState.Long1 = m_started.Ticks;

            // The returned object is also kept in m_persistentState. Long1 holds m_started as
            // ticks, which resumeAfterBreakdown turns back into a DateTime.
            return m_persistentState;
        }

        private bool checkIntakeTime()
        {
            try
            {
                /*  
                m_strategy.TimeOfLastIntake.Hour atribut er 0 ind til der er udfodret!!...
                */
                DateTime m_time = Clock.Instance.getTime();
                // Builds today's date with the configured last intake hour and minute; seconds are
                // dropped from both values so whole minutes are compared.
                DateTime dateStart = new DateTime(m_time.Year, m_time.Month, m_time.Day, m_strategy.TimeOfLastIntake.Hour, m_strategy.TimeOfLastIntake.Minute, 0);
                DateTime dateNow = new DateTime(m_time.Year, m_time.Month, m_time.Day, m_time.Hour, m_time.Minute, 0);

                // Returns false once the current minute has reached or passed the last intake
                // time. Example: last intake 14:30 gives false at 14:30 and true at 14:29. A time
                // of 00:00 is treated as unset and always allows intake.
                if ((dateNow.Ticks - dateStart.Ticks) >= 0 && (m_strategy.TimeOfLastIntake.Hour != 0 || m_strategy.TimeOfLastIntake.Minute != 0))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
                throw e;
            }
        }

        private bool checkWaitingTime()
        {
            try
            {
                TimeSpan timeSpan = new TimeSpan(System.DateTime.Now.Ticks - m_started.Ticks);
                // True while the elapsed minutes are strictly below the limit. Example: started
                // 10:00 with a limit of 15 gives true at 10:14:59 and false from 10:15. A limit of
                // 0 never waits.
                if (timeSpan.TotalMinutes < m_strategy.MaxWaitTimeInMinBeforeDist) return true; else return false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
                throw e;
            }
        }

        /// <summary>
        /// This is called when there is a signal from the Alarm Observer object
        /// </summary>
        /// <param name="softAlarm">The relevant alarm-object</param>
        public void softAlarm(SoftAlarm softAlarm)
        {
        }

        /// <summary>
        /// This is called when there is a signal from the Alarm Observer object
        /// </summary>
        /// <param name="hardAlarm">The relevant alarm-object</param>
        public void hardAlarm(HardAlarm hardAlarm)
        {
        }

        /// <summary>
        /// This is called when there is a signal from the Alarm Observer object
        /// </summary>
        /// <param name="hardAlarm">The relevant alarm-object</param>
        public void hardAlarmReset(HardAlarm hardAlarm)
        {
        }

        /// <summary>
        /// This is called when there is a signal from the SoftAlarmController
        /// </summary>
        /// <param name="softAlarm">The relevant alarm object</param>
        public void softAlarmReset(SoftAlarm softAlarm)
        {
        }

        public void setPointChanged(int setPoint)
        {
        }

        public int getSetPoint()
        {
            return 0;
        }
    }
}
