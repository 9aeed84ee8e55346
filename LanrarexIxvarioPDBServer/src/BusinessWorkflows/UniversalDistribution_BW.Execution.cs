/*
 * Starts, stops and resumes a feed distribution or water dosage program line, and holds two
 * helpers: one drives the recirculation or flow valves of a dual pipe and one tunes a stored pump
 * speed from how long a distribution took. execute and resumeExecuting both end in
 * prepareForDistribution, with resumeExecuting first rebuilding the pen range from the persisted
 * state value Int9 and branching on m_state. All three public methods read and write shared
 * fields: m_shouldBeRunning, m_state, m_equipmentMessage, m_persistentProgramLineState and the
 * restart pen ids. Failures are turned into OPERATION_STOPPED hard alarms, except
 * StopProgramLineException, which is swallowed.
 */
#region Using directives

using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;
using System.Collections;

#endregion

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class UniversalDistribution_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver, IIOMessageObserver
    {
        #region Methods

        /// <summary>
        /// Sends one IO message that sets the pipe's recirculation valve and the valve above the
        /// scale's mixing tank to openValves, then mirrors that into the GUI equipment message. The
        /// pump direction decides only which GUI flags are set. A direction other than FORWARDS or
        /// BACKWARDS does nothing at all.
        /// </summary>
        private void recirculateDualPipe(Scale scale, Pipe pipe, Boolean openValves, PIPE_MIX_NUMBER mixNo)
        {
            switch (m_pumpDirection)
            {
                case PUMP_DIRECTION.FORWARDS:
                    //Alle ventiler der er reference til skal lukkes.
                    IOMsg closeRecirculation = new IOMsg();
                    // The message gets its id from UniqueIdCreater before any valve is added.
                    closeRecirculation.Id = UniqueIdCreater.Instance.getUniqueId();
                    // Each add call takes the message and returns it, so the two calls stack both
                    // valves onto one message, which is then executed once.
                    closeRecirculation = PipeEquipment_BC.Instance.addRecirculationValve(pipe.Id, openValves, closeRecirculation);
                    closeRecirculation = ScaleEquipment_BC.Instance.addRecirculationValveAboveMixingTank(scale.Id, openValves, closeRecirculation);
                    executeIOMsg(closeRecirculation);

                    // The flags go to the primary or the secondary mixing tank set. If mixNo is
                    // neither MIX_1 nor MIX_2, the valves are still switched and the GUI is still
                    // informed, but no flag changes.
                    if (mixNo == PIPE_MIX_NUMBER.MIX_1)
                    { 
                        m_equipmentMessage.CentralRecirculationValveMix1Active = openValves;
                        m_equipmentMessage.DecentralRecirculationValveMix1Active = openValves;
                        m_equipmentMessage.RecirculationValveOverMixingtankActive = openValves;
                    }
                    else if (mixNo == PIPE_MIX_NUMBER.MIX_2)
                    {
                        m_equipmentMessage.SecondaryCentralRecirculationValveMix1Active = openValves;
                        m_equipmentMessage.SecondaryDecentralRecirculationValveMix1Active = openValves;
                        m_equipmentMessage.RecirculationValveOverSecondaryMixingtankActive = openValves;
                    }
                    informGui(m_equipmentMessage);

                    break;
                // Builds the same IO message from the same two add calls as FORWARDS. Only the GUI
                // flags differ: the central and decentral flow-valve flags are set instead of the
                // recirculation-valve flags. The above-mixing-tank flag is set in both directions.
                case PUMP_DIRECTION.BACKWARDS:
                    //Alle ventiler der skal strømme skal åbnes.
                    IOMsg closeFlow = new IOMsg();
                    closeFlow.Id = UniqueIdCreater.Instance.getUniqueId();
                    closeFlow = PipeEquipment_BC.Instance.addRecirculationValve(pipe.Id, openValves, closeFlow);
                    closeFlow = ScaleEquipment_BC.Instance.addRecirculationValveAboveMixingTank(scale.Id, openValves, closeFlow);
                    executeIOMsg(closeFlow);

                    if (mixNo == PIPE_MIX_NUMBER.MIX_1)
                    {
                        m_equipmentMessage.CentralFlowValveMix1Active = openValves;
                        m_equipmentMessage.DecentralFlowValveMix1Active = openValves;
                        m_equipmentMessage.RecirculationValveOverMixingtankActive = openValves;
                    }
                    else if (mixNo == PIPE_MIX_NUMBER.MIX_2)
                    {
                        m_equipmentMessage.SecondaryCentralFlowValveMix1Active = openValves;
                        m_equipmentMessage.SecondaryDecentralFlowValveMix1Active = openValves;
                        m_equipmentMessage.RecirculationValveOverSecondaryMixingtankActive = openValves;
                    }
                    informGui(m_equipmentMessage);

                    break;
            }
        }

        /// <summary>
        /// After a pen has been fed, compares the measured distribution time with the calculated
        /// one. When they differ by more than a second, it moves the stored analog pump speed for
        /// that mix halfway towards the speed the pump actually ran at, and saves the feeding
        /// valve.
        /// </summary>
        private void checkDistributionTime(FeedingPenData activeFeedingPenData, DateTime distributionStartTime, DateTime distributionEndTime, double calculatedDistributionTimeInSec, PIPE_MIX_NUMBER mixNo)
        {
            // No adjustment at all while either of these persisted values is above zero.
            if (m_persistentProgramLineState.Double12 > 0 || m_persistentProgramLineState.Double15 > 0)
                return;

            // The difference is taken both ways. Example: start 10:00:00, end 10:00:30, calculated
            // 28.5 s gives |30 − 28.5| = 1.5 > 1, so the speed is adjusted. A difference of
            // exactly 1 s leaves it alone.
            if (Math.Abs((distributionEndTime - distributionStartTime).TotalSeconds - calculatedDistributionTimeInSec) > 1)
            {
                // The new speed is written onto the object returned by clone(), and that object is
                // what gets saved.
                FeedingValve feedingValveClone = activeFeedingPenData.FeedingValveToPen.clone();

                if (mixNo == PIPE_MIX_NUMBER.MIX_1)
                {
                    // Mix 1 reads the pump of m_scaleMix1, falling back to m_scale when that field
                    // is null.
                    Pump pump = (m_scaleMix1 ?? m_scale).PumpObj;
                    // The average is truncated by the int cast. Example: stored 60 and pump 71
                    // gives (60 + 71) / 2 = 65.5, which becomes 65. Repeated runs move the stored
                    // value step by step towards the running speed.
                    feedingValveClone.AnalogPumpeSpeedMix1 = (int)((feedingValveClone.AnalogPumpeSpeedMix1 + pump.AnalogPumpSpeed) / 2d);
                    LogToFile.Instance.logALineToFile("Distribution - new analog pump speed mix1 : " + feedingValveClone.AnalogPumpeSpeedMix1, true);
                }
                else if (mixNo == PIPE_MIX_NUMBER.MIX_2)
                {
                    // Mix 2 has no fallback and reads m_scaleMix2 directly.
                    Pump pump = m_scaleMix2.PumpObj;
                    feedingValveClone.AnalogPumpeSpeedMix2 = (int)((feedingValveClone.AnalogPumpeSpeedMix2 + pump.AnalogPumpSpeed) / 2d);
                    LogToFile.Instance.logALineToFile("Distribution - new analog pump speed mix2 : " + feedingValveClone.AnalogPumpeSpeedMix2, true);
                }

                // Reached for any mixNo once the tolerance is exceeded. For a value other than
                // MIX_1 or MIX_2, the clone is saved without a speed change.
                saveFeedingValveCloneToDataBase(feedingValveClone);
            }
        }

        #region ProgramLine_BW implementations

        /// <summary>
        /// Entry point for a fresh run. It marks the line as running, reads the inclusive pen range
        /// from the concrete program line type, and hands everything to prepareForDistribution.
        /// Every failure that escapes is logged and/or raised as a hard alarm here rather than
        /// passed to the caller.
        /// </summary>
        public void execute(ProgramLine programLine)
        {
            try
            {                
                m_shouldBeRunning = true; 

                // Any program line type other than the two handled below keeps the range 0 to 0.
                int fromPenId = 0;
                int toPenId = 0;

                switch (programLine.Type)
                {
                    case ProgramLineType.FeedDistribution:
                        fromPenId = ((FeedDistribution)programLine).DistributionForPensFromInclNo;
                        toPenId = ((FeedDistribution)programLine).DistributionForPensToInclNo;                                             
                        break;
                    case ProgramLineType.WaterDosage:
                        fromPenId = ((WaterDosage)programLine).DosageFromPenNo;
                        toPenId = ((WaterDosage)programLine).DosageToPenNo;
                        break;
                }

                // Does the actual work. A stop requested while it runs surfaces as
                // StopProgramLineException, which is caught below without further action.
                prepareForDistribution(programLine, fromPenId, toPenId);
            }
            catch (StopProgramLineException)
            {
                //No need to do anything here. Stop has already been executed.
            }
            catch (RemotePDBServerOfflineException rpdbsoe)
            {
                // The alarms use the field m_programLine, not the parameter, for the scale id.
                // This alarm alone carries the offline PC id (Pcid) from the exception.
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
                                                                       HARD_ALARM_TYPE.OPERATION_STOPPED,
                                                                       HARD_ALARM_DESCRIPTION.OPERATOR_HAVE_TO_GO_TO_SCALE_AND_STARTUP_THE_PDB_SERVER_SERVICE,
                                                                       m_programLine.ScaleId,
                                                                       HARD_ALARM_STATUS.NOT_MESSAGED,
                                                                       Clock.Instance.getTime(),
                                                                       ProgramClock.Instance.getTime(),
                                                                       0,
                                                                       rpdbsoe.Pcid,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0));
                LogToFile.Instance.logALineToFile(rpdbsoe.Message, true);
                LogToFile.Instance.logALineToFile(rpdbsoe.StackTrace, true);
            }
            catch (DataValidatingException dve)
            {
                HardAlarm hardAlarm = new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
                                                         HARD_ALARM_TYPE.OPERATION_STOPPED,
                                                         HARD_ALARM_DESCRIPTION.DISTRIBUTION_CONTENT_DATA_NOT_VALIDATED,
                                                         m_programLine.ScaleId,
                                                         HARD_ALARM_STATUS.NOT_MESSAGED,
                                                         Clock.Instance.getTime(),
                                                         ProgramClock.Instance.getTime(),
                                                         0,
                                                         0,
                                                         0,
                                                         0,
                                                         0,
                                                         0,
                                                         0);
                // Records which validator rejected the data, so the operator can see it on the
                // alarm.
                hardAlarm.String1 = dve.ValidationSender;
                AlarmController.Instance.systemHardAlarm(hardAlarm);
                LogToFile.Instance.logALineToFile(dve.Message, true);
                LogToFile.Instance.logALineToFile(dve.StackTrace, true);
            }
            catch (DatabaseErrorException dbe)
            {
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
                                                                       HARD_ALARM_TYPE.OPERATION_STOPPED,
                                                                       HARD_ALARM_DESCRIPTION.DATABASE_ERROR_OPERATOR_HAVE_TO_CALL_SERVICE,
                                                                       m_programLine.ScaleId,
                                                                       HARD_ALARM_STATUS.NOT_MESSAGED,
                                                                       Clock.Instance.getTime(),
                                                                       ProgramClock.Instance.getTime(),
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0));
                LogToFile.Instance.logALineToFile(dbe.Message, true);
                LogToFile.Instance.logALineToFile(dbe.StackTrace, true);
            }
            catch (Exception e)
            {
                // The catch-all logs before raising the alarm. C# requires this base Exception
                // catch to come after the specific ones above.
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);

                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
                                                                       HARD_ALARM_TYPE.OPERATION_STOPPED,
                                                                       HARD_ALARM_DESCRIPTION.FIKSOMFEJLV,
                                                                       m_programLine.ScaleId,
                                                                       HARD_ALARM_STATUS.NOT_MESSAGED,
                                                                       Clock.Instance.getTime(),
                                                                       ProgramClock.Instance.getTime(),
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0));
            }                        
        }

        /// <summary>
        /// Operator-initiated stop. It clears the running flags, halts both pump keep-alive timers,
        /// forwards the stop to a component intake in progress, and reports OPERATOR_INITIATED_STOP
        /// to the client.
        /// </summary>
        public void stopExecuting()
        {
            try
            {
                // Both flags are cleared first, so they read as stopped even if a later step
                // throws.
                m_shouldBeRunning = false;
                m_scaleAndPipeEquipmentRunning = false;

                // Both mixes are stopped whatever the distribution type, so this does not depend
                // on whether a second mix exists.
                stopPumpKeepAliveTimer(PIPE_MIX_NUMBER.MIX_1);
                stopPumpKeepAliveTimer(PIPE_MIX_NUMBER.MIX_2);

                // Only the component intake phase has a sub-workflow of its own to stop.
                if (m_state == DISTRIBUTION_STATE.COMPONENT_INTAKE)
                {
                    componentIntakeExec_BW.stopExecuting();
                }

                // Long2 is taken as a tick count and becomes the start time in the message. A
                // fresh OperationMessage replaces m_equipmentMessage, so the valve flags set
                // earlier on the old object are no longer in it.
                m_equipmentMessage = new OperationMessage(new DateTime(m_persistentProgramLineState.Long2),
                                                          m_programLine.Type,
                                                          PROGRAMLINE_STATUS_MESSAGE.OPERATOR_INITIATED_STOP,
                                                          m_programLine.FK_ProgramProcess_Number,
                                                          m_programLine.StepNumber,
                                                          m_programLine.ScaleId,
                                                          m_programLine.DigitalAgitatorSpeed,
                                                          0,
                                                          0,
                                                          0);
                // For a dual distribution, the status is reported against the mix 1 scale instead
                // of the program line's own scale id.
                if (m_distributionType == DISTRIBUTION_TYPE.DUAL)
                {
                    m_equipmentMessage.ScaleId = m_scaleMix1.Id;
                }

                // If the client cannot be reached, the offline exception leads to an alarm. The
                // local flags and timers above are already stopped by then.
                ClientServiceAgent.Instance.programLineStatus(m_equipmentMessage);
            }
            catch (RemotePDBServerOfflineException rpdbsoe)
            {
                // Unlike execute, this catch raises the alarm without logging, and the catch-all
                // below only logs.
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
                                                                       HARD_ALARM_TYPE.OPERATION_STOPPED,
                                                                       HARD_ALARM_DESCRIPTION.OPERATOR_HAVE_TO_GO_TO_SCALE_AND_STARTUP_THE_PDB_SERVER_SERVICE,
                                                                       m_programLine.ScaleId,
                                                                       HARD_ALARM_STATUS.NOT_MESSAGED,
                                                                       Clock.Instance.getTime(),
                                                                       ProgramClock.Instance.getTime(),
                                                                       0,
                                                                       rpdbsoe.Pcid,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0));
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
            }            
        }

        /// <summary>
        /// Continues a stopped or interrupted line. It reloads the settings from m_programLine,
        /// works out the remaining pen range from the persisted pen number Int9, then resumes
        /// according to m_state. It relies on m_programLine, m_state and
        /// m_persistentProgramLineState being set before it is called.
        /// </summary>
        public void resumeExecuting()
        {
            try
            {                              
                m_shouldBeRunning = true;

                switch (m_programLine.Type)
                {
                    case ProgramLineType.FeedDistribution:

                        // Only feed distribution reloads these settings. For water dosage, the
                        // current field values are kept.
                        FeedDistribution feedDistribution = (FeedDistribution)m_programLine;
                        m_mixId = feedDistribution.Mix;
                        m_maximumDistributionforPen = feedDistribution.MaximumDistributionforPen;
                        m_distributionPctOfDailyQuantity = feedDistribution.DistributionPctOfDailyQuantity;
                        m_shoveComponentId = feedDistribution.ShoveComponentNo;
                        m_throttleValve = feedDistribution.ThrottleValves;
                        m_pauseBetweenFeedingValves = feedDistribution.PauseBetweenFeedValves;
                        m_pumpDirection = feedDistribution.PumpDirection;

                        // Int9 is one end of the restart range, chosen by residue mode. Example:
                        // pens 1 to 20 with Int9 = 8 gives 8 to 20 for RESIDUE_START and 1 to 8
                        // for NO_RESIDUE. Any other ResidueFree value leaves the restart ids as
                        // they were.
                        if (((FeedDistribution)m_programLine).ResidueFree == RESIDUE_FREE.RESIDUE_START)
                        {
                            m_restartDistributionFromPenId = m_persistentProgramLineState.Int9;
                            m_restartDistributionToPenId = ((FeedDistribution)m_programLine).DistributionForPensToInclNo;
                        }                        
                        else if (((FeedDistribution)m_programLine).ResidueFree == RESIDUE_FREE.NO_RESIDUE)
                        {
                            m_restartDistributionFromPenId = ((FeedDistribution)m_programLine).DistributionForPensFromInclNo;
                            m_restartDistributionToPenId = m_persistentProgramLineState.Int9;
                        }  

                        break;
                    case ProgramLineType.WaterDosage:

                        // Same choice as above on a boolean: false gives Int9 to DosageToPenNo,
                        // and true gives DosageFromPenNo to Int9.
                        if (!((WaterDosage)m_programLine).ResidueFree)
                        {
                            m_restartDistributionFromPenId = m_persistentProgramLineState.Int9;
                            m_restartDistributionToPenId = ((WaterDosage)m_programLine).DosageToPenNo;
                        }
                        else
                        {
                            m_restartDistributionFromPenId = ((WaterDosage)m_programLine).DosageFromPenNo;
                            m_restartDistributionToPenId = m_persistentProgramLineState.Int9;
                        } 

                        break;
                }

                // An interrupted intake is resumed in place. States that had not got past
                // optimising scale and pipe start preparation again with the restart range.
                switch (m_state)
                {
                    case DISTRIBUTION_STATE.COMPONENT_INTAKE:

                        m_distributionFromPenId = m_restartDistributionFromPenId;
                        m_distributionToPenId = m_restartDistributionToPenId;                            
                        // The pen list must be rebuilt from the restored range before the intake
                        // resumes.
                        findPensInDistribution();
                        resumeIntake();
                        
                        break;
                    case DISTRIBUTION_STATE.ADDITIVE_INTAKE:

                        m_distributionFromPenId = m_restartDistributionFromPenId;
                        m_distributionToPenId = m_restartDistributionToPenId;
                        findPensInDistribution();
                        resumeAdditiveIntake();                        
                        
                        break;
                    case DISTRIBUTION_STATE.NOT_INITIATED:
                    case DISTRIBUTION_STATE.INITIATING:
                    case DISTRIBUTION_STATE.OPTIMIZE_SCALE_AND_PIPE:

                        prepareForDistribution(m_programLine, m_restartDistributionFromPenId, m_restartDistributionToPenId);
                        break;
                    case DISTRIBUTION_STATE.CHANGE_BATCH_ON_PIPE:

                        #region Go or Nogo the regNewBatchOnPipe

                        ArrayList succeededCarryOverPipeElements = null;
                        ArrayList failedCarryOverPipeElements = null;
                        Batch lostBatches = null;
                        // The secondary scale id is read through a FeedDistribution cast, so this
                        // state is expected only on a feed distribution line. For any other type,
                        // the cast throws and the catch-all raises an alarm.
                        Scale scaleMix2 = (Scale)ScaleHolder.Instance.getScale(((FeedDistribution)m_programLine).SecondaryScaleId).EntityObject;
                        ArrayList pipeList = new ArrayList();
                        pipeList.Add(PipeHolder.Instance.getPipe(LastPipeInOperation).EntityObject);
                        // Carries the pumped batch over the last pipe in operation. The amount is
                        // ScaleStartWeight − ActualContentKg, for example 500 − 320 = 180 kg, plus
                        // the amount pushed before component intake, which is passed separately.
                        // The three out lists feed regNewBatchOnPipe below.
                        PipeContents_BC.Instance.postChangeBatchOnLinkedPipeAlgorithm(m_scale.ActualContentBatch.BatchNo,
                                                                                      ScaleStartWeight - m_scale.ActualContentKg,
                                                                                      FeedingFromBatchNo,
                                                                                      AmountPushedOnPipeBeforeComponentIntake, 
                                                                                      pipeList,
                                                                                      out succeededCarryOverPipeElements,
                                                                                      out failedCarryOverPipeElements,
                                                                                      out lostBatches,
                                                                                      m_scale.Id,
                                                                                      scaleMix2.Id,
                                                                                      1,
                                                                                      1);

                        // The state is moved to COMPLETED before registering, and the persistent
                        // state clone passed to regNewBatchOnPipe is taken after that change.
                        DISTRIBUTION_STATE state = m_state;
                        stateChanged(DISTRIBUTION_STATE.CHANGE_BATCH_ON_PIPE_COMPLETED);

                        bool regNewBatchOnPipeResult = BatchHolder.Instance.regNewBatchOnPipe(m_scale.ActualContentBatch, succeededCarryOverPipeElements, failedCarryOverPipeElements, 0, new LogEvent(), m_persistentProgramLineState.clone()).Succeed;
                        if (regNewBatchOnPipeResult)
                        {
                            // Falls through to the completion step, so a successful registration
                            // and a resume that finds COMPLETED already set take the same path.
                            goto case DISTRIBUTION_STATE.CHANGE_BATCH_ON_PIPE_COMPLETED;
                        }
                        else
                        {
                            // On failure, the previous state is restored before throwing. The
                            // DatabaseErrorException is caught in this method and raises the
                            // database alarm, leaving the line in CHANGE_BATCH_ON_PIPE for a later
                            // resume.
                            stateChanged(state);
                            throw new DatabaseErrorException("regNewBatchOnPipe failed");
                        }

                        #endregion

                    case DISTRIBUTION_STATE.CHANGE_BATCH_ON_PIPE_COMPLETED:  //When changebatchonpipe is completed

                        // Adds what left the scale plus what was pushed earlier. Example: 40 +
                        // (500 − 320) + 15 = 235 kg in the pipe.
                        FeedAmountInPipe = FeedAmountInPipe + ScaleStartWeight - m_scale.ActualContentKg + AmountPushedOnPipeBeforeComponentIntake;
                        // These are zeroed only after the sum above is taken, so the same amounts
                        // are not added a second time.
                        AmountPushedOnPipeBeforeComponentIntake = 0;
                        ScaleStartWeight = 0;
                        ChangeBatchOnPipeRunning = false;

                        ReadyForComponentIntake = false;
                        PipeReadyForFeeding = true;

                        // Persisted before distribution restarts, so the stored state already
                        // holds the new pipe amount and the zeroed counters.
                        savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);

                        prepareForDistribution(m_programLine, m_restartDistributionFromPenId, m_restartDistributionToPenId);

                        break;

                    // Every other state restarts preparation over the restart range, as the early
                    // states do.
                    default:

                        prepareForDistribution(m_programLine, m_restartDistributionFromPenId, m_restartDistributionToPenId);

                        break;
                }                                      
            }
            catch (StopProgramLineException)
            {
                //No need to do anything here. Stop has already been executed.                    
            }
            catch (RemotePDBServerOfflineException rpdbsoe)
            {
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
                                                                       HARD_ALARM_TYPE.OPERATION_STOPPED,
                                                                       HARD_ALARM_DESCRIPTION.OPERATOR_HAVE_TO_GO_TO_SCALE_AND_STARTUP_THE_PDB_SERVER_SERVICE,
                                                                       m_programLine.ScaleId,
                                                                       HARD_ALARM_STATUS.NOT_MESSAGED,
                                                                       Clock.Instance.getTime(),
                                                                       ProgramClock.Instance.getTime(),
                                                                       0,
                                                                       rpdbsoe.Pcid,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0));
                LogToFile.Instance.logALineToFile(rpdbsoe.Message, true);
                LogToFile.Instance.logALineToFile(rpdbsoe.StackTrace, true);
            }
            catch (DataValidatingException dve)
            {
                HardAlarm hardAlarm = new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
                                                         HARD_ALARM_TYPE.OPERATION_STOPPED,
                                                         HARD_ALARM_DESCRIPTION.DISTRIBUTION_CONTENT_DATA_NOT_VALIDATED,
                                                         m_programLine.ScaleId,
                                                         HARD_ALARM_STATUS.NOT_MESSAGED,
                                                         Clock.Instance.getTime(),
                                                         ProgramClock.Instance.getTime(),
                                                         0,
                                                         0,
                                                         0,
                                                         0,
                                                         0,
                                                         0,
                                                         0);
                hardAlarm.String1 = dve.ValidationSender;
                AlarmController.Instance.systemHardAlarm(hardAlarm);
                LogToFile.Instance.logALineToFile(dve.Message, true);
                LogToFile.Instance.logALineToFile(dve.StackTrace, true);
            }
            catch (DatabaseErrorException dbe)
            {
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
                                                                       HARD_ALARM_TYPE.OPERATION_STOPPED,
                                                                       HARD_ALARM_DESCRIPTION.DATABASE_ERROR_OPERATOR_HAVE_TO_CALL_SERVICE,
                                                                       m_programLine.ScaleId,
                                                                       HARD_ALARM_STATUS.NOT_MESSAGED,
                                                                       Clock.Instance.getTime(),
                                                                       ProgramClock.Instance.getTime(),
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0));
                LogToFile.Instance.logALineToFile(dbe.Message, true);
                LogToFile.Instance.logALineToFile(dbe.StackTrace, true);
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),
                                                                       HARD_ALARM_TYPE.OPERATION_STOPPED,
                                                                       HARD_ALARM_DESCRIPTION.FIKSOMFEJLV,
                                                                       m_programLine.ScaleId,
                                                                       HARD_ALARM_STATUS.NOT_MESSAGED,
                                                                       Clock.Instance.getTime(),
                                                                       ProgramClock.Instance.getTime(),
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0));
            }            
        }

        #endregion

        #endregion
    }
}
