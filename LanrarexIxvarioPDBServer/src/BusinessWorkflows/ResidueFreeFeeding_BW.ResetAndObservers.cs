/*
 * Ends, resumes and steers one residue-free feeding distribution run: it registers what was fed,
 * re-creates the run from stored state after a breakdown, and reacts to alarms, setpoint changes
 * and CAN events. reset registers the last pen's feeding when a run stops mid-feeding, runs the
 * shove-scale pipe bookkeeping, and always ends by clearing the member state. resumeAfterBreakdown
 * loads the program line, scale, state and flags back from the PersistentProgramLineState object
 * that is written during feeding. The CAN callbacks, the soft-alarm handler and setPointChanged
 * share m_thresholdReached and m_changingSetpoint under m_setpointLock. While m_changingSetpoint
 * is true, a CAN result does not set the threshold flag.
 */
using System;
using System.Collections;
using System.Threading;
using System.Timers;
using Timer = System.Timers.Timer;
using System.Data.SqlClient;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class ResidueFreeFeeding_BW : ProgramLine_BW , IAlarmObserver, ISetPointObserver, IIOMessageObserver
    {
        /// <summary>
        /// Ends a run. Every exception is logged and swallowed here, so callers never see a
        /// failure. Member variables are cleared in all cases.
        /// </summary>
        public void reset()
        {
            try
            {
                // Only a run stopped in the FEEDING state has an unregistered amount for the
                // current pen.
                if (m_state == DISTRIBUTION_STATE.FEEDING)
                {
                    // Example: Double11 = 500 and m_correction = 20 gives amountInScale = 480 kg.
                    Double amountInScale = m_persistentProgramLineState.Double11 - m_correction;
                    Double actualContentKg = m_scale.ActualContentKg;
                    // Int9 holds the id of the pen being fed.
                    Result result = PenHolder.Instance.getPen(m_persistentProgramLineState.Int9);
                    if (!result.Succeed)
                        throw new GetObjectFailedException("getPen with id : " + m_persistentProgramLineState.Int9 + " failed");
                    Pen pen = (Pen)result.EntityObject;
                    Pipe pipeToPen = getPipeToPen(pen);
                    result = FeedingValveHolder.Instance.getFeedingValve(pen.FeedingValve_Id);
                    if (!result.Succeed)
                        throw new GetObjectFailedException("getFeedingValve with id : " + pen.FeedingValve_Id + " failed");
                    FeedingValve feedingValve = (FeedingValve)result.EntityObject;
                    Double afterflowInKg = feedingValve.AfterflowInKg;
                    // CALCULATEONLY runs compute amounts but write no feeding registration.
                    if (m_distributionType != DISTRIBUTION_TYPE.CALCULATEONLY)
                        registerFeedingToPen(pen, pipeToPen, amountInScale, actualContentKg, afterflowInKg, m_correction, calculationPen100ProcentDistibutionAmountInKg(pen));
                }
                // The pipe work applies only to non-residue-free lines that have already switched
                // to the shove scale.
                if (m_residueFree == RESIDUE_FREE.NO_RESIDUE_FREE && SwitchedToShoveScaleDone)
                {
                    // During feeding only the new pipe contents are registered. The batch-change
                    // branch runs only when feeding is not running and a batch change on the pipe
                    // is.
                    if (FeedingRunning)
                    {
                        regNewPipeContentsAfterFeeding();
                    }
                    else if (ChangeBatchOnPipeRunning)
                    {
                        Scale scaleOnOtherPcId = null;
                        // Picks the buffer-tank scale on the other PC that pairs with whichever
                        // scale this line is using: the primary scale maps to the feeding-tank
                        // buffer tank, and the secondary scale maps to the shove-tank buffer tank.
                        if (m_scale.Id == m_programLine.ScaleId)
                        {
                            // <- Normal program lines
                            scaleOnOtherPcId = HolderFacade_BC.Instance.getScale(m_programLine.FeedingTankBuffertankId, m_programLine.BuffertankPcid);
                        }
                        else if (m_scale.Id == m_programLine.SecondaryScaleId)
                        {
                            // <- Used in line6
                            scaleOnOtherPcId = HolderFacade_BC.Instance.getScale(m_programLine.ShoveTankBuffertankId, m_programLine.BuffertankPcid);
                        }
                        // Get the batch ids we have to change batch on
                        ArrayList pcIdOnNewBatchOnLinkedPipeAL = new ArrayList();
                        ArrayList newBatchNoOnLinkedPipeAL = new ArrayList();

                        // Add to the arrays
                        ArrayList pipeAL = new ArrayList();		// <- Just a dummy ArrayList
                        // The algorithm takes a list of pipes, so the last pipe in operation is
                        // wrapped as its only element.
                        pipeAL.Add(PipeHolder.Instance.getPipe(LastPipeInOperation).EntityObject);
                        // The second argument is the weight that has left the scale. Example:
                        // ScaleStartWeightInKg = 800 and ActualContentKg = 300 gives 500 kg. The
                        // out lists return the PC ids and batch numbers for the linked pipe, plus
                        // the new mixed batch.
                        PipeContents_BC.Instance.postChangeBatchOnLinkedPipeAlgorithm(m_scale.ActualContentBatch.BatchNo, ScaleStartWeightInKg - m_scale.ActualContentKg,
                            FeedingFromBatchNo, AmountPushedOnPipeBeforeSwitchedToShoveScaleInLiters, pipeAL, out pcIdOnNewBatchOnLinkedPipeAL,
                            out newBatchNoOnLinkedPipeAL, out Batch newBatch, m_scale.Id,
                            scaleOnOtherPcId.Id, FeedMixtureDensity, ShoveMixtureDensity);
                        Double actualContentKg = 0;
                        // A load-cell scale reports its measured weight. Otherwise the weight
                        // comes from the sum of its current batch.
                        if (scaleOnOtherPcId.ScaleWithLoadCell)
                        {
                            actualContentKg = scaleOnOtherPcId.ActualContentKg;
                        }
                        else
                            actualContentKg = scaleOnOtherPcId.ActualContentBatch.SumKg;

                        // The previous state is kept so that a failed remote registration can
                        // restore it before throwing.
                        DISTRIBUTION_STATE prevState = m_state;
                        stateChanged(DISTRIBUTION_STATE.CHANGEBATCHREGONLINKEDPIPE);
                        // A TransferId above zero is reused, including one restored from persisted
                        // state. A new id is fetched and saved before the remote call, so an
                        // interrupted attempt keeps the same id.
                        if (m_persistentProgramLineState.TransferId <= 0)
                        {
                            m_persistentProgramLineState.TransferId = HolderFacade_BC.Instance.getTransferId(m_programLine.BuffertankPcid);
                            savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
                        }
                        ArrayList batchConsistOfAL = new ArrayList();
                        ArrayList componentBatchAL = new ArrayList();

                        // Component batches that cannot be found are skipped. In that case
                        // componentBatchAL can be shorter than batchConsistOfAL.
                        foreach (BatchConsistOf batchConsistOf in newBatch.BatchConsistOfHT.Values)
                        {
                            batchConsistOfAL.Add(batchConsistOf);
                            Result result = BatchHolder.Instance.getBatchFromBatchHT(batchConsistOf.FK_ComponentBatch_ID, batchConsistOf.RemotePcId);
                            if (result.Succeed)
                                componentBatchAL.Add((Batch)result.EntityObject);
                        }
                        // Registers the batch change and the mix intake on the remote scale, using
                        // the transfer id and the remote scale's current weight.
                        if (!HolderFacade_BC.Instance.changeBatchOnPipeRegMixIntakeOnRemoteScale(m_persistentProgramLineState.TransferId, newBatch, batchConsistOfAL,
                            componentBatchAL, scaleOnOtherPcId.Id, m_programLine.BuffertankPcid, actualContentKg))
                        {
                            stateChanged(prevState);
                            throw new DatabaseErrorException("changeBatchOnPipeRegMixIntakeOnRemoteScale failed");
                        }
                        // After success the transfer id is cleared and persisted, so the next
                        // batch change fetches a fresh one.
                        m_persistentProgramLineState.TransferId = 0;
                        savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);

                        prevState = m_state;
                        // Same pattern as above: set the working state, and roll it back if the
                        // registration fails.
                        stateChanged(DISTRIBUTION_STATE.REGISTERCHANGEBATCHONPIPE);
                        // Register new batch begin on pipe
                        if (!BatchHolder.Instance.regNewBatchOnPipe(m_scale.ActualContentBatch, pcIdOnNewBatchOnLinkedPipeAL,
                            newBatchNoOnLinkedPipeAL, 0, new LogEvent(), m_persistentProgramLineState.clone()).Succeed)
                        {
                            stateChanged(prevState);
                            throw new DatabaseErrorException("regNewBatchOnPipe failed");
                        }
                    }
                }
            }
            catch (Exception m)
            {
                // The message and the stack trace are logged. Nothing is rethrown.
                LogToFile.Instance.logALineToFile(m.Message, true);
                LogToFile.Instance.logALineToFile(m.StackTrace, true);
            }
            finally
            {
                // Runs whether or not the registration succeeded.
                resetMemberVariables();
            }
        }

        /// <summary>
        /// Re-creates the run from state saved before a breakdown. A remote-server-offline error
        /// raises a communication hard alarm. Any other error is logged and raises a
        /// program-crashed hard alarm.
        /// </summary>
        public void resumeAfterBreakdown(PersistentProgramLineState oldstate)
        {
            try
            {
                LogToFile.Instance.logALineToFile("Distribution - resumeAfterBreakdown", true);

                m_persistentProgramLineState = oldstate;

                Result result = ProgramProcessHolder.Instance.getProgramProcess(m_persistentProgramLineState.ProgramProcessNumber);
                if (!result.Succeed)
                    throw new GetObjectFailedException("Get programprocess with Id : " + m_persistentProgramLineState.ProgramProcessNumber + " failed");

                // The program line is looked up in its process by the saved step number and cast
                // to the residue-free type.
                m_programLine = (ResidueFreeFeeding)((ProgramProcess)result.EntityObject).ProgramLineHT[m_persistentProgramLineState.StepNumber];

                // Stops the resume when the stored line type no longer matches the configured
                // program line.
                if (m_persistentProgramLineState.ProgramLineType != m_programLine.Type)
                    throw new Exception("ProgramLine type has changed during execution");

                // Int10 stores the distribution state as its enum value.
                m_state = (DISTRIBUTION_STATE)m_persistentProgramLineState.Int10;

                //use secondary scale if we are in shove phase
                if (SwitchedToShoveScaleDone)
                {
                    result = ScaleHolder.Instance.getScale(m_programLine.SecondaryScaleId);
                    if (!result.Succeed)
                        throw new GetObjectFailedException("Get scale with id : " + m_programLine.SecondaryScaleId + " failed");

                    m_scale = (Scale)result.EntityObject;
                }
                else
                {
                    result = ScaleHolder.Instance.getScale(m_programLine.ScaleId);
                    if (!result.Succeed)
                        throw new GetObjectFailedException("Get scale with id : " + m_programLine.ScaleId + " failed");

                    m_scale = (Scale)result.EntityObject;
                }

                // The too-small counter and the intake flag are restored from Int11 and Bool6.
                // softAlarm persists the counter into Int11.
                m_penNoXXXXQuantityTooSmallCounter = m_persistentProgramLineState.Int11;
                m_intakeOfComponentDone = m_persistentProgramLineState.Bool6;
                // Pen data on the pipe is not persisted, so the list restarts empty.
                m_feedingPenDataOnPipeAL = new ArrayList();

                // Both known types give a non-residue-free line and differ only in the
                // distribution type. Any other type leaves these fields as they were.
                switch (m_programLine.FeedDistributionType)
                {
                    case FEED_DISTRIBUTION_TYPE.STANDARD:
                        m_residueFree = RESIDUE_FREE.NO_RESIDUE_FREE;
                        m_distributionType = DISTRIBUTION_TYPE.CONSUMPTION;
                        m_distributionToPenId = m_persistentProgramLineState.Int9;
                        m_distributionNo = m_programLine.DistributionNo;
                        m_maximumDistributionforPen = m_programLine.MaximumDistributionforPen;
                        m_mixId = m_programLine.Mix;
                        m_distributionPctOfDailyQuantity = m_programLine.DistributionPctOfDailyQuantity;
                        break;
                    case FEED_DISTRIBUTION_TYPE.OUTPUT_REFEED:
                        m_residueFree = RESIDUE_FREE.NO_RESIDUE_FREE;
                        m_distributionType = DISTRIBUTION_TYPE.RECONFECTION;
                        m_distributionToPenId = m_persistentProgramLineState.Int9;
                        m_distributionNo = m_programLine.DistributionNo;
                        m_maximumDistributionforPen = m_programLine.MaximumDistributionforPen;
                        m_mixId = m_programLine.Mix;
                        m_distributionPctOfDailyQuantity = m_programLine.DistributionPctOfDailyQuantity;
                        break;
                }
                if ((m_state == DISTRIBUTION_STATE.FEEDING) && (m_distributionType != DISTRIBUTION_TYPE.CALCULATEONLY))
                {
                    // Weight that left the scale during the breakdown is added to Double12.
                    // Example: Double11 = 500 and scale = 460 gives +40 kg. A zero or negative
                    // delta is not recorded.
                    Double deltaQuantity = m_persistentProgramLineState.Double11 - m_scale.ActualContentKg;
                    if (deltaQuantity > 0)
                    {
                        m_persistentProgramLineState.Double12 += deltaQuantity;
                        savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
                    }
                }
                m_readyToSwitchToShoveScale = m_persistentProgramLineState.Bool7;

                // An existing message is kept. A new one takes its timestamp from the ticks stored
                // in Long2.
                if (m_equipmentMessage == null)
                {
                    m_equipmentMessage = new OperationMessage(new DateTime(m_persistentProgramLineState.Long2), m_programLine.Type, PROGRAMLINE_STATUS_MESSAGE.EQUIPMENT_FEEDING_OPERATION, m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber,
                            m_scale.Id, m_programLine.DigitalAgitatorSpeed, 0, 0, 0);
                }
            }
            catch (RemotePDBServerOfflineException re)
            {
                // Scale id 0 is reported when the failure happened before a scale was loaded.
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.SYSTEM_ALARM,
                    HARD_ALARM_DESCRIPTION.COMMUNICATION_TO_REMOTE_PDBSERVER_FAILED, (m_scale != null ? m_scale.Id : 0), HARD_ALARM_STATUS.ON, Clock.Instance.getTime(), ProgramClock.Instance.getTime(),
                    0, re.Pcid, 0, 0, 0, 0, 0));
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
                // Same scale-id fallback as above, without a PC id.
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.SYSTEM_ALARM,
                    HARD_ALARM_DESCRIPTION.PROGRAM_CRASHED, (m_scale != null ? m_scale.Id : 0), HARD_ALARM_STATUS.ON, Clock.Instance.getTime(),
                    ProgramClock.Instance.getTime(), 0, 0, 0, 0, 0, 0, 0));
            }
        }

        /// <summary>
        /// Handles only the pen-quantity-too-small alarm, and only for lines that actually feed.
        /// The two extended log lines mark entry and exit.
        /// </summary>
        public void softAlarm(SoftAlarm softAlarm)
        {
            LogToFile.Instance.logALineToFile("del;AO_sa;bwFeedD;1", false, EXTENDED_LOGGING.YES);
            try
            {
                if (softAlarm.AlarmCode == SOFT_ALARM_CODE.ERROR_PEN_QUANTITY_TO_SMALL &&
                    m_distributionType != DISTRIBUTION_TYPE.CALCULATEONLY)
                {
                    LogToFile.Instance.logALineToFile("PEN NO " + softAlarm.Int1 + " QUANTITY TOO SMALL",
                        true);
                    //Threshold reached - close feedingValve to pen.
                    lock (m_setpointLock)
                    {
                        // m_changingSetpoint is raised so that CAN callbacks arriving while the
                        // valve closes do not set the threshold. The threshold is set explicitly
                        // below, after the flag is lowered again.
                        m_changingSetpoint = true;
                    }
                    clearEventOnCan(m_eventId);
                    closeFeedingValveOnesAtEvent(m_activeFeedingPenData.FeedingValveToPen, -1);
                    // The counter is kept in memory and in Int11, so a resume after a breakdown
                    // continues from the same count.
                    m_penNoXXXXQuantityTooSmallCounter++;
                    m_penNoXXXXQuantityTooSmall = true;
                    m_persistentProgramLineState.Int11 = m_penNoXXXXQuantityTooSmallCounter;
                    savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
                    lock (m_setpointLock)
                    {
                        m_changingSetpoint = false;
                    }
                    m_thresholdReached = true;
                }
            }
            catch (Exception m)
            {
                LogToFile.Instance.logALineToFile(m.Message, true);
                LogToFile.Instance.logALineToFile(m.StackTrace, true);
            }
            LogToFile.Instance.logALineToFile("del;AO_sa;bwFeedD;-1", false, EXTENDED_LOGGING.YES);

        }

        public void hardAlarm(HardAlarm hardAlarm)
        {
            // Any hard alarm marks the scale and pipe equipment as stopped.
            m_scaleAndPipeEquipmentRunning = false;
        }

        public void hardAlarmReset(HardAlarm hardAlarm)
        {
            // Only this alarm description clears the too-small counter. All other resets leave it
            // unchanged.
            if (hardAlarm.AlarmDescription == HARD_ALARM_DESCRIPTION.THE_SUM_OF_FEEDING_TO_PENS_IS_ZERO)
                m_penNoXXXXQuantityTooSmallCounter = 0;
        }
        public void softAlarmReset(SoftAlarm softAlarm)
        { }

        /// <summary>
        /// The setpoint and the changing flag are updated together under the lock. The adjustment
        /// then runs on a new thread, so this callback returns without waiting for it.
        /// </summary>
        public void setPointChanged(int setPoint)
        {
            try
            {
                lock (m_setpointLock)
                {
                    m_changingSetpoint = true;
                    m_setpoint = setPoint;
                }
                Thread th = new Thread(new ThreadStart(setpointChanged));
                th.Start();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);
            }
        }

        public int getSetPoint()
        {
            // The stored setpoint is returned as Int32.
            return (Int32)this.m_setpoint;
        }

        public void logicalUnitChanged(IOMsg msg)
        {
        }

        public void IOActionPerformed(IOMsg msg)
        {
        }

        public void IOActionFailed(IOMsg msg)
        {
        }

        /// <summary>
        /// Treats a completed CAN event as the threshold being reached, unless a setpoint change is
        /// in progress. Exceptions are logged without the error flag.
        /// </summary>
        public void eventOnCANSucceeded(int eventId)
        {
            try
            {
                LogToFile.Instance.logALineToFile("ResidueFreeFeeding_BW.eventOnCANSucceeded = ", false);
                LogToFile.Instance.logALineToFile("eventId = " + eventId, false);
                LogToFile.Instance.logALineToFile("m_changingSetpoint = " + m_changingSetpoint, false);
                lock (m_setpointLock)
                {
                    // This check is made under m_setpointLock, the same lock that setPointChanged
                    // and softAlarm use to set the flag.
                    if (!m_changingSetpoint)
                    {
                        m_thresholdReached = true;
                        if (m_scale != null)
                            LogToFile.Instance.logALineToFile("Distribution * scale weight at threshold : " + m_scale.ActualContentKg, true);
                    }
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, false);
                LogToFile.Instance.logALineToFile(e.StackTrace, false);
            }
        }

        /// <summary>
        /// A failed CAN event also ends waiting for the threshold, with the same setpoint-change
        /// guard as the success path.
        /// </summary>
        public void eventOnCANFailed(int eventId)
        {
            lock (m_setpointLock)
            {
                if (!m_changingSetpoint)
                {
                    m_thresholdReached = true;
                }
            }
        }

        /// <summary>
        /// The event id in the CAN arguments is logged and then handled as a successful event.
        /// </summary>
        public void CanEvent(Object sender, CANEventArgs args)
        {
            LogToFile.Instance.logALineToFile("ResidueFreeFeeding_BW : EventId = " + args.CanEventId, false);
            eventOnCANSucceeded(args.CanEventId);
        }

        /// <summary>
        /// Stops and closes the keep-alive timer for the given mix, then nulls it, so a repeated
        /// call does nothing. Mix numbers other than 1 and 2 are ignored.
        /// </summary>
        private void stopPumpKeepAliveTimer(PIPE_MIX_NUMBER mixNo)
        {
            if (mixNo == PIPE_MIX_NUMBER.MIX_1)
            {
                if (m_pumpKeepAliveTimerMix1 != null)
                {
                    m_pumpKeepAliveTimerMix1.Stop();
                    m_pumpKeepAliveTimerMix1.Close();
                    m_pumpKeepAliveTimerMix1 = null;
                }
            }
            else
            {
                if (mixNo == PIPE_MIX_NUMBER.MIX_2)
                {
                    if (m_pumpKeepAliveTimerMix2 != null)
                    {
                        m_pumpKeepAliveTimerMix2.Stop();
                        m_pumpKeepAliveTimerMix2.Close();
                        m_pumpKeepAliveTimerMix2 = null;
                    }
                }
            }
        }

        /// <summary>
        /// Reads and writes of the mix 1 keep-alive flag go through m_pumpKeepAliveMix1Lock.
        /// </summary>
        private Boolean KeepPumpMix1Running
        {
            get
            {
                try
                {
                    Boolean ret;
                    lock (m_pumpKeepAliveMix1Lock)
                    {
                        ret = m_keepPumpMix1Running;
                    }
                    return ret;
                }
                finally
                { }
            }
            set
            {
                try
                {
                    lock (m_pumpKeepAliveMix1Lock)
                    {
                        m_keepPumpMix1Running = value;
                    }
                }
                finally
                { }
            }
        }

        /// <summary>
        /// Same as mix 1, but with its own flag and its own lock, m_pumpKeepAliveMix2Lock.
        /// </summary>
        private Boolean KeepPumpMix2Running
        {
            get
            {
                try
                {
                    Boolean ret;
                    lock (m_pumpKeepAliveMix2Lock)
                    {
                        ret = m_keepPumpMix2Running;
                    }
                    return ret;
                }
                finally
                { }
            }
            set
            {
                try
                {
                    lock (m_pumpKeepAliveMix2Lock)
                    {
                        m_keepPumpMix2Running = value;
                    }
                }
                finally
                { }
            }
        }

        /// <summary>
        /// When the opening period ends, the shut-off valve is closed, the opening flag is cleared,
        /// and flow-speed adjustment may begin.
        /// </summary>
        private void m_openingShutOffValveTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            stopShutOffValve();
            m_openingShutOffValve = false;
            m_startAdjustingFlowSpeed = true;
        }

        /// <summary>
        /// Sends the close command only while the run should be running. It then updates the GUI
        /// message if one exists.
        /// </summary>
        private void stopShutOffValve()
        {
            if (m_shouldBeRunning)
            {
                IOMsg ioMsg = new IOMsg();
                ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();
                // The command is added to an IOMsg that carries a fresh unique id, and the
                // returned message is the one executed.
                ioMsg = ScaleEquipment_BC.Instance.addShutOffValve(m_scale.Id, SHUTOFF_VALVE.CLOSE, ioMsg);
                executeIOMsg(ioMsg);
                LogToFile.Instance.logALineToFile("Stop shutoff valve", true);
                if (m_equipmentMessage != null)
                {
                    m_equipmentMessage.ShutOffValveActive = false;
                    informGui(m_equipmentMessage);
                }
            }
        }
    }
}
