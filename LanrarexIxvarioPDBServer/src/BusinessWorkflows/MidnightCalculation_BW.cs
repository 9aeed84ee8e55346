/*
 * Runs the nightly update of the pig-feeding database as one program line. execute works through a
 * fixed chain of stages: advance each pen assigned to a section (days, weight from its growth
 * curve, deviation, pen days), recalculate silos, count down protein regulation on each mix,
 * refresh component and section consumption, move log orders, then sweep and back up the database.
 * Progress is written to a PersistentProgramLineState record as it goes: Int1 holds the id of the
 * last pen or mix finished, Bool1 and Bool2 mark the pen and mix passes done, and the other fields
 * hold the values of the current item before it changes. After a breakdown, resumeAfterBreakdown
 * and resumeExecuting use that record to go on after the last finished id. stopExecuting raises a
 * flag that the pen and mix loops check before each item.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Single shared instance reached through Instance. Of the alarm and set-point observer
    /// members, only getSetPoint does anything: it returns -1.
    /// </summary>
    public class MidnightCalculation_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver
    {
        /// <summary>
        /// Created on the first read of Instance and kept from then on.
        /// </summary>
        private static MidnightCalculation_BW instance = null;
        /// <summary>
        /// The program line being run. execute or resumeExecuting sets it, and informgui and
        /// logEvent read its process number, step and scale from it, so those helpers need it set
        /// first.
        /// </summary>
        private MidnightCalculation m_midnightCalculation;
        /// <summary>
        /// Start time of the current run, sent to clients in every status message from informgui.
        /// </summary>
        private DateTime m_started;
        /// <summary>
        /// Progress record shared by every pass. Int1 is the last finished pen or mix id, or -1
        /// once a pass completes. Int2–Int4 and Double1–Double3 hold the current item's values from
        /// before its update.
        /// </summary>
        private PersistentProgramLineState m_PersistentProgramLineState;
        /// <summary>
        /// Cleared when a run starts or resumes and set by stopExecuting. Each loop reads it before
        /// taking the next pen or mix.
        /// </summary>
        private Boolean calculationPaused;

        private MidnightCalculation_BW()
        {
        }

        public static MidnightCalculation_BW Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MidnightCalculation_BW();
                }
                return instance;
            }
        }

        /// <summary>
        /// Returns true only if every selected pen was stored and the pass was marked done. A
        /// pause, a failed state write, a failed pen write or a caught exception all give false.
        /// </summary>
        private bool calculateAllPens(int startPen)
        {
            Pen pen;
            bool succeed = true;

            informgui(PROGRAMLINE_STATUS_MESSAGE.PROGRAMLINE_CALCULATE_PENS);

            logEvent(LOGEVENT_ENTRY_TYPE.LOGEVENT_ENTRY_MIDNIGHT_CALCULATION);

            ChangeThreadPriority_BC.Instance.enteringCriticalCalculation();

            // Resets the first soft alarm found, then fetches the table again, one alarm per
            // round. Enumeration therefore never goes on over a table after a reset. The loop ends
            // when the holder reports no soft alarms.
            if (m_midnightCalculation.DeleteSoftAlarms)
            {
                Hashtable list = (Hashtable)AlarmHolder.Instance.getAllSoftAlarms().EntityObject;
                while (list.Count > 0)
                {
                    foreach (SoftAlarm sft in list.Values)
                    {
                        AlarmController.Instance.systemResetSoftAlarm(sft);
                        break;
                    }
                    list = (Hashtable)AlarmHolder.Instance.getAllSoftAlarms().EntityObject;
                }
            }

            try
            {
                // Each pen is handled through its clone(). calculatePen compares that object's
                // fields with the values saved just before it.
                PenList penlist = (PenList)PenHolder.Instance.getAllPens().EntityObject;
                foreach (Pen originalPen in penlist.List)
                {
                    // The method may be interrupted by MidnightCalculation_BW.stopExecuting.
                    if (calculationPaused)
                    {
                        succeed = false;
                        break;
                    }
                    pen = originalPen.clone();

                    // Int1 of -1 lets every pen through. Otherwise only pens with ids above the
                    // one recorded last are included.
                    if (pen.Id > startPen || m_PersistentProgramLineState.Int1 == -1)
                    {
                        // Pens with Section_Id 0 are neither changed nor recorded in Int1.
                        if (pen.Section_Id != 0)
                        {
                            // Stores the pen's current values as the reference calculatePen
                            // checks. A field is advanced only while it still equals the value
                            // saved here.
                            m_PersistentProgramLineState.Int2 = pen.Days;
                            m_PersistentProgramLineState.Double1 = pen.Weight;
                            m_PersistentProgramLineState.Int3 = pen.DeviationDays;
                            m_PersistentProgramLineState.Double2 = pen.DeviationPercent;
                            m_PersistentProgramLineState.Double3 = pen.PercentOfMaxDailyQuantity;
                            m_PersistentProgramLineState.Int4 = pen.PenDays;
                            // The state is marked and written before the pen changes. If that
                            // write fails, the loop stops and the pass returns false.
                            m_PersistentProgramLineState.State = Convert.ToInt32(MIDNIGHT_CALCULATION_STATE.PENS_TRANSACTION_STARTED);
                            succeed = updatePersistentProgramLineState();
                            if (!succeed)
                                break;
                            succeed = calculatePen(pen);
                            if (!succeed)
                                break;
                        }
                    }
                }
                // Example: pens 3, 7 and 9 all succeed, so Int1 ends at 9. It is then reset to -1
                // and Bool1 is set, which lets resumeExecuting skip the pen pass.
                if (succeed)
                {
                    m_PersistentProgramLineState.Bool1 = true;
                    m_PersistentProgramLineState.Int1 = -1;
                    updatePersistentProgramLineState();
                }
            }
            catch (DataValidatingException ex)
            {
                HardAlarm hardAlarm = new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.ALARM_HARD,
                    HARD_ALARM_DESCRIPTION.ALARM_DATA_VALIDATING_ERROR, 0, HARD_ALARM_STATUS.ALARM_NOT_RESETED, Clock.Instance.getTime(),
                    ProgramClock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0);
                hardAlarm.String1 = ex.ValidationSender;
                AlarmController.Instance.systemHardAlarm(hardAlarm);
                LogToFile.Instance.logALineToFile("ERROR: " + ex.Message + ex.StackTrace, true);
                succeed = false;
            }
            catch (System.Exception ex)
            {
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.ALARM_MIDNIGHT_CALCULATION_ERROR, HARD_ALARM_TYPE.ALARM_HARD, 0));
                LogToFile.Instance.logALineToFile("ERROR: " + ex.Message + ex.StackTrace, true);
                succeed = false;
            }

            // Reached after a normal pass and after either caught exception, which restores the
            // priority set at the start.
            ChangeThreadPriority_BC.Instance.leavingCriticalCalculation();

            return succeed;
        }

        /// <summary>
        /// Advances one pen by a day and stores it together with a copy of the state. Returns
        /// false, after raising a hard alarm, if that write fails.
        /// </summary>
        private bool calculatePen(Pen temp)
        {
            if (temp.Days == m_PersistentProgramLineState.Int2)
            {
                temp.Days = temp.Days + 1;
            }
            if (temp.Weight == m_PersistentProgramLineState.Double1)
            {
                // The day's gain comes from MixFunctions, based on the current weight and the
                // pen's growth curve.
                temp.Weight = temp.Weight + MixFunctions.Instance.getPigGrowthFromWeight(temp.Weight, temp.Curve_ID);
            }
            if ((temp.DeviationPercent > 0) &&
                (temp.DeviationPercent == m_PersistentProgramLineState.Double2) &&
                (temp.DeviationDays != 0))
            {
                // Linear decay worked with the day count from before it drops. Example: percent 10
                // with 5 days gives 10 - 10/5 = 8, and days becomes 4. Next night gives 8 - 8/4 =
                // 6 and days 3, and so on until it reaches 0.
                temp.DeviationPercent = temp.DeviationPercent - (temp.DeviationPercent / temp.DeviationDays);
            }
            if ((temp.DeviationDays > 0) && (temp.DeviationDays == m_PersistentProgramLineState.Int3))
            {
                temp.DeviationDays = temp.DeviationDays - 1;
            }

            // The share of the maximum daily quantity is kept only on a mix-controller plant.
            // Everywhere else it is zeroed.
            if (ProcessControllerHolder.Instance.ThisMachine.PlantType != PLANT_TYPE.MIX_CONTROLLER)
            {
                temp.PercentOfMaxDailyQuantity = 0;
            }

            if (temp.PenDays == m_PersistentProgramLineState.Int4)
            {
                temp.PenDays = temp.PenDays + 1;
            }

            // Int1 is set to this pen's id before the copy is made. The stored state then records
            // the pen as finished in the same call that stores the pen.
            m_PersistentProgramLineState.Int1 = temp.Id;
            PersistentProgramLineState oldPState = m_PersistentProgramLineState.clone();

            Boolean succeed = PenHolder.Instance.updatePenAndPersistentProgramLineStateWithLog(temp, oldPState);

            if (!succeed)
            {
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.ALARM_MIDNIGHT_CALCULATION_ERROR, HARD_ALARM_TYPE.ALARM_PDBSERVER_COMMUNICATION, 0));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same pattern as the pen pass. Note that succeed starts false, so an empty mix list
        /// returns false and the caller raises a hard alarm.
        /// </summary>
        private bool calculateAllMixes(int startMix)
        {
            Mixes mixes;
            bool succeed = false;

            ChangeThreadPriority_BC.Instance.enteringCriticalCalculation();

            try
            {
                MixesList mixlist = (MixesList)MixesHolder.Instance.getAllMixes().EntityObject;
                foreach (Mixes originalMixes in mixlist.List)
                {
                    // The method may be interrupted by MidnightCalculation_BW.stopExecuting.
                    if (calculationPaused)
                    {
                        succeed = false;
                        break;
                    }
                    mixes = originalMixes.clone();

                    // The same resume rule as for pens applies: only mix ids above the last
                    // recorded one are included.
                    if (mixes.MixId > startMix || m_PersistentProgramLineState.Int1 == -1)
                    {
                        // Saves the mix's sick days and regulation before calculateMixes, which
                        // scales against them.
                        m_PersistentProgramLineState.Int2 = mixes.ProteinSickDays;
                        m_PersistentProgramLineState.Int3 = mixes.ProteinRegulation;
                        succeed = updatePersistentProgramLineState();
                        if (!succeed)
                            break;
                        succeed = calculateMixes(mixes);
                        if (!succeed)
                            break;
                        // Moves the usage counted since the last midnight run into daily use,
                        // zeroes the counter and stores the mix again.
                        mixes.DailyUseOfMix = mixes.UseSinceLastMidnightCalculation;
                        mixes.UseSinceLastMidnightCalculation = 0;
                        MixesHolder.Instance.updateMixes(new Result(new ClientLogin(), mixes));
                    }
                    else
                    {
                        // Calculated before a breakdown, so a resume after the last mix succeeds.
                        succeed = true;
                    }
                }
                if (succeed)
                {
                    m_PersistentProgramLineState.Bool2 = true;
                    m_PersistentProgramLineState.Int1 = -1;
                    updatePersistentProgramLineState();
                }
            }
            catch (DataValidatingException ex)
            {
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.ALARM_HARD,
                    HARD_ALARM_DESCRIPTION.ALARM_MIX_DATA_VALIDATING_ERROR, 0, HARD_ALARM_STATUS.ALARM_NOT_RESETED, Clock.Instance.getTime(),
                    ProgramClock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
                LogToFile.Instance.logALineToFile("ERROR: " + ex.Message + ex.StackTrace, true);
                succeed = false;
            }
            catch (RemotePDBServerOfflineException ex)
            {
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.ALARM_HARD,
                    HARD_ALARM_DESCRIPTION.ALARM_REMOTE_PDB_OFFLINE, 0, HARD_ALARM_STATUS.ALARM_NOT_RESETED, Clock.Instance.getTime(),
                    ProgramClock.Instance.getTime(), 0, ex.Pcid, 0, 0, 0, 0, 0));
                LogToFile.Instance.logALineToFile("ERROR: " + ex.Message + ex.StackTrace, true);
                succeed = false;
                // Stopping Midnight calculation.
                throw new StopProgramLineException("Hard alarm created");
            }
            catch (System.Exception ex)
            {
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.ALARM_MIDNIGHT_CALCULATION_ERROR, HARD_ALARM_TYPE.ALARM_PDBSERVER_COMMUNICATION, 0));
                LogToFile.Instance.logALineToFile("ERROR: " + ex.Message + ex.StackTrace, true);
                succeed = false;
            }

            ChangeThreadPriority_BC.Instance.leavingCriticalCalculation();

            return succeed;
        }

        /// <summary>
        /// Counts protein sick days down by one and scales regulation in proportion. Example:
        /// snapshot 4 days and 20: days become 3 and regulation 20*3/4 = 15. The next night,
        /// snapshot 3 and 15 gives 2 and 15*2/3 = 10. At 0 days regulation is 0. The integer
        /// division rounds down, so 7*2/3 gives 4.
        /// </summary>
        private bool calculateMixes(Mixes temp)
        {
            int oldstate = temp.ProteinSickDays;
            // A mix with no sick days left is not changed, but it is still stored and recorded in
            // Int1.
            if (oldstate > 0)
            {
                if (temp.ProteinSickDays == m_PersistentProgramLineState.Int2)
                {
                    temp.ProteinSickDays = temp.ProteinSickDays - 1;
                }
                if (temp.ProteinRegulation == m_PersistentProgramLineState.Int3)
                {
                    if (temp.ProteinSickDays > 0)
                    {
                        temp.ProteinRegulation = (m_PersistentProgramLineState.Int3 * temp.ProteinSickDays) / m_PersistentProgramLineState.Int2;
                    }
                    else
                    {
                        temp.ProteinRegulation = 0;
                    }
                }
            }
            // Recording the mix id before storing lets a resume go on after this mix.
            m_PersistentProgramLineState.Int1 = temp.MixId;

            Result result = new Result();
            result.setResult(true, temp);
            // A new ClientLogin makes the update appear as done by the server itself.
            result.Login = new ClientLogin(); // ensure to log it as performed by PDBServer
            result = MixesHolder.Instance.updateMixes(result);
            if (!result.Succeed)
            {
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.ALARM_MIDNIGHT_CALCULATION_ERROR, HARD_ALARM_TYPE.ALARM_PDBSERVER_COMMUNICATION, 0));
                return false;
            }
            updatePersistentProgramLineState();
            return true;
        }

        /// <summary>
        /// Writes the shared state record. If the write fails, raises a hard alarm and returns
        /// false so callers stop their loops.
        /// </summary>
        private bool updatePersistentProgramLineState()
        {
            Result result = PersistentProgramLineStateHolder.Instance.updatePersistentProgramLineState(m_PersistentProgramLineState);
            if (!result.Succeed)
            {
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.ALARM_MIDNIGHT_CALCULATION_ERROR, HARD_ALARM_TYPE.ALARM_PDBSERVER_COMMUNICATION, 0));
                return false;
            }
            return true;
        }

        /// <summary>
        /// A fresh run. Any stage that returns false raises a hard alarm and skips the later stages
        /// and programLineDone. A StopProgramLineException ends the run silently.
        /// </summary>
        public void execute(ProgramLine programLine)
        {
            try
            {
                this.m_started = DateTime.Now;
                m_midnightCalculation = (MidnightCalculation)programLine;

                m_PersistentProgramLineState = new PersistentProgramLineState();
                m_PersistentProgramLineState.ProgramLineType = ProgramLineType.PROGRAM_LINE_MIDNIGHT_CALCULATION;
                m_PersistentProgramLineState.ProgramProcessNumber = m_midnightCalculation.FK_ProgramProcess_Number;
                m_PersistentProgramLineState.StepNumber = m_midnightCalculation.StepNumber;
                m_PersistentProgramLineState.State = Convert.ToInt32(MIDNIGHT_CALCULATION_STATE.MIDNIGHT_CALCULATION_STARTED);
                m_PersistentProgramLineState.TupleState = PERSISTENT_PROGRAMLINE_TUPLE_STATE.MIDLIVE;
                // The interpreter gets the state record before it is written to the holder.
                ProgramInterpreter.Instance.saveProgramState(m_PersistentProgramLineState);
                Boolean succeed = updatePersistentProgramLineState();
                calculationPaused = false;

                if (succeed)
                {
                    if (calculateAllPens(m_PersistentProgramLineState.Int1))
                    {
                        if (SiloHolder.Instance.calculateAllSilos())
                        {
                            // The pen pass left Int1 at -1. Setting it to 0 makes the mix pass
                            // take every mix id above 0 and lets Int1 track mixes from then on.
                            m_PersistentProgramLineState.Int1 = 0;
                            // Int1 is 0 here, so every mix id above 0 is taken.
                            if (calculateAllMixes(m_PersistentProgramLineState.Int1))
                            {
                                if (ComponentHolder.Instance.updateExpectedDailyUseOfComponent())
                                {
                                    if (SectionHolder.Instance.updateSectionWaterConsumption())
                                    {
                                        if (LogOrderHolder.Instance.updateLogOrderState(LOG_ORDER_STATUS.PICKING_SILOS,LOG_ORDER_STATUS.PICKED_DEMAND))
                                        {
                                            // The sweep and the backup run only after every
                                            // database stage succeeded, and the line is then
                                            // reported done.
                                            FireBirdUtil.Instance.sweepDatabase();
                                            FireBirdUtil.Instance.startMidnightBackupDBAsync();
                                            m_PersistentProgramLineState.State = Convert.ToInt32(MIDNIGHT_CALCULATION_STATE.MIDNIGHT_CALCULATION_ENDED);
                                            ProgramInterpreter.Instance.programLineDone();
                                        }
                                    }
                                    else
                                    {
                                        AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.ALARM_MIDNIGHT_CALCULATION_ERROR, HARD_ALARM_TYPE.ALARM_PDBSERVER_COMMUNICATION, 0));
                                    }
                                }
                                else
                                {
                                    AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.ALARM_MIDNIGHT_CALCULATION_ERROR, HARD_ALARM_TYPE.ALARM_PDBSERVER_COMMUNICATION, 0));
                                }
                            }
                            else
                            {
                                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.ALARM_MIDNIGHT_CALCULATION_ERROR, HARD_ALARM_TYPE.ALARM_PDBSERVER_COMMUNICATION, 0));
                            }
                        }
                        else
                        {
                            AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.ALARM_MIDNIGHT_CALCULATION_ERROR, HARD_ALARM_TYPE.ALARM_PDBSERVER_COMMUNICATION, 0));
                        }
                    }
                    else
                    {
                        AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.ALARM_MIDNIGHT_CALCULATION_ERROR, HARD_ALARM_TYPE.ALARM_PDBSERVER_COMMUNICATION, 0));
                    }
                }
                else
                {
                    AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.ALARM_MIDNIGHT_CALCULATION_ERROR, HARD_ALARM_TYPE.ALARM_PDBSERVER_COMMUNICATION, 0));
                }
            }
            catch (StopProgramLineException)
            {
            }
        }

        /// <summary>
        /// Changes State only in memory. The pen or mix in progress finishes, and then its loop
        /// returns false. In execute that false raises a hard alarm.
        /// </summary>
        public void stopExecuting()
        {
            m_PersistentProgramLineState.State = Convert.ToInt32(MIDNIGHT_CALCULATION_STATE.MIDNIGHT_CALCULATION_STOPPED);
            // Stop Midnight calculation (MidnightCalculation_BW.calculateAllPens): No new pen will be executed.
            calculationPaused = true;
        }

        /// <summary>
        /// Continues a run from the stored progress record. It first reads the process number and
        /// step from the record already held, so resumeAfterBreakdown or execute must have set it.
        /// </summary>
        public void resumeExecuting()
        {
            try
            {
                m_started = DateTime.Now;
                ProgramProcess pp = (ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(
                    m_PersistentProgramLineState.ProgramProcessNumber).EntityObject;
                m_midnightCalculation = (MidnightCalculation)pp.ProgramLineHT[m_PersistentProgramLineState.StepNumber];

                // The held record is replaced by the one from the holder. Bool1, Bool2 and Int1
                // below come from this reloaded copy.
                m_PersistentProgramLineState = (PersistentProgramLineState)PersistentProgramLineStateHolder.Instance.getPersistentProgramLineState().EntityObject;
                calculationPaused = false;
                // If the pen pass was unfinished, it goes on after pen id Int1. An Int1 of -1
                // takes every pen.
                if (!m_PersistentProgramLineState.Bool1)
                {
                    if (calculateAllPens(m_PersistentProgramLineState.Int1))
                    {
                        // The mix pass must take every mix id above 0, not start from the last pen id.
                        m_PersistentProgramLineState.Int1 = 0;
                    }
                    else
                    {
                        AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.ALARM_MIDNIGHT_CALCULATION_ERROR, HARD_ALARM_TYPE.ALARM_PDBSERVER_COMMUNICATION, 0));
                        // Stopping Midnight calculation.
                        throw new StopProgramLineException("HardAlarm created");
                    }
                }
                // If Bool1 was already set, Int1 holds the last mix id or -1, so the mix pass
                // continues from there.
                if (!m_PersistentProgramLineState.Bool2)
                {
                    if (!calculateAllMixes(m_PersistentProgramLineState.Int1))
                    {
                        AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.ALARM_MIDNIGHT_CALCULATION_ERROR, HARD_ALARM_TYPE.ALARM_PDBSERVER_COMMUNICATION, 0));
                        // Stopping Midnight calculation.
                        throw new StopProgramLineException("HardAlarm created");
                    }
                }
                // On this path only client garbage collection and the backup follow. The silo,
                // component, section-water and log-order stages and the sweep that execute runs
                // are not done here.
                ServiceAgents.ClientServiceAgent.Instance.forceGarbageCollectionOnClients();

                FireBirdUtil.Instance.startMidnightBackupDBAsync();

                m_PersistentProgramLineState.State = Convert.ToInt32(MIDNIGHT_CALCULATION_STATE.MIDNIGHT_CALCULATION_ENDED);
                ProgramInterpreter.Instance.programLineDone();
            }
            catch (StopProgramLineException)
            {
            }
            catch (System.Exception)
            {
                // Any other exception raises a hard alarm, and the line is not reported done.
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.ALARM_MIDNIGHT_CALCULATION_ERROR, HARD_ALARM_TYPE.ALARM_HARD, 0));
            }
        }

        public void reset()
        {

        }

        /// <summary>
        /// Only stores the given record. resumeExecuting reads its process number and step to find
        /// the program line.
        /// </summary>
        public void resumeAfterBreakdown(PersistentProgramLineState oldstate)
        {
            m_PersistentProgramLineState = oldstate;
        }

        /// <summary>
        /// The alarm and set-point callbacks take no action for this program line.
        /// </summary>
        public void softAlarm(SoftAlarm softAlarm)
        {

        }

        public void hardAlarm(HardAlarm hardAlarm)
        {

        }

        public void hardAlarmReset(HardAlarm hardAlarm)
        {

        }

        public void softAlarmReset(SoftAlarm softAlarm)
        {

        }

        public void setPointChanged(int setPoint)
        {

        }

        /// <summary>
        /// Always -1. This line uses no set point.
        /// </summary>
        public int getSetPoint()
        {
            return -1;
        }

        /// <summary>
        /// Builds a status message from the start time and the program line's process, step, scale
        /// and agitator speed. The three trailing values are 0. ClientServiceAgent sends the
        /// message.
        /// </summary>
        private void informgui(PROGRAMLINE_STATUS_MESSAGE programlineStatusMsg)
        {
            OperationMessage m = null;
            m = new OperationMessage(m_started, ProgramLineType.PROGRAM_LINE_MIDNIGHT_CALCULATION, programlineStatusMsg,
                m_midnightCalculation.FK_ProgramProcess_Number, m_midnightCalculation.StepNumber, m_midnightCalculation.ScaleId,
                (AgitatorSpeed)m_midnightCalculation.AnalogAgitatorSpeed, 0, 0, 0);
            ClientServiceAgent.Instance.programLineStatus(m);
        }

        /// <summary>
        /// Records a program-group log event with the current content in kg of the scale named by
        /// the program line.
        /// </summary>
        private void logEvent(LOGEVENT_ENTRY_TYPE message)
        {
            LogEvent newLogEvent = new LogEvent();
            newLogEvent.DatoTid = DateTime.Now;
            newLogEvent.LogGroup = LOGEVENT_LOG_GROUP.LOGEVENT_GROUP_PROGRAM;
            newLogEvent.ProgramProcessNo = m_midnightCalculation.FK_ProgramProcess_Number;
            newLogEvent.ScaleActualWeight = ((Scale)ScaleHolder.Instance.getScale(m_midnightCalculation.ScaleId).EntityObject).ActualContentKg;
            newLogEvent.ScaleNo = m_midnightCalculation.ScaleId;
            newLogEvent.StepNo = m_midnightCalculation.StepNumber;
            newLogEvent.LogEntryType = message;

            LogEventHolder.Instance.insertLogEventDB(newLogEvent);
        }

        /// <summary>
        /// Fills in only the description, type, status, both times and scale. Every caller in this
        /// class passes scale 0.
        /// </summary>
        private HardAlarm createHardAlarmObject(HARD_ALARM_DESCRIPTION hardAlarmDescription, HARD_ALARM_TYPE hardAlarmType, int scaleId)
        {
            HardAlarm hardAlarm = new HardAlarm();
            hardAlarm.ActualTime = DateTime.Now;
            hardAlarm.AlarmDescription = hardAlarmDescription;
            hardAlarm.AlarmStatus = HARD_ALARM_STATUS.ALARM_NOT_RESETED;
            hardAlarm.AlarmType = hardAlarmType;
            hardAlarm.ProgramTime = ProgramClock.Instance.getTime();
            hardAlarm.ScaleId = scaleId;
            return hardAlarm;
        }
    }
}
