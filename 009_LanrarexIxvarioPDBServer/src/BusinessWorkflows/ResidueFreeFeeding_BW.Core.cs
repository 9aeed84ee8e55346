using System;
using System.Collections;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class ResidueFreeFeeding_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver, IIOMessageObserver
    {
        private static ResidueFreeFeeding_BW instance = null;
        private static object m_instanceLock = new object();

        private void informGui(OperationMessage operationMessage)
        {
            if (operationMessage != null)
                ClientServiceAgent.Instance.programLineStatus(operationMessage);
        }

        private void savePersistentProgramLineStateToDatabase(PersistentProgramLineState persistentProgramLineState)
        {
            if (!PersistentProgramLineStateHolder.Instance.updatePersistentProgramLineState(persistentProgramLineState).Succeed)
                throw new DatabaseErrorException("Update persistentProgramLineState failed");
        }

        private void saveLogEventToDatabase(LogEvent logEvent)
        {
            if (!LogEventHolder.Instance.insertLogEventDB(logEvent).Succeed)
            {
                createHardAlarm(HARD_ALARM_TYPE.HARD_ALARM_TYPE_DATABASE_ERROR, HARD_ALARM_DESCRIPTION.DATABASE_ERROR, m_programLine.ScaleId, 0, 0);
                throw new DatabaseErrorException("insertLogEventDB failed");
            }
        }

        private void savePenCloneToDataBase(Pen pen)
        {
            if (!PenHolder.Instance.updatePenWithOutLog(pen))
                throw new DatabaseErrorException("updatePen failed for pen " + pen.Id);
        }

        /// <summary>
        /// A stop cuts a sequence off before its next IO message.
        /// </summary>
        private void executeIOMsg(IOMsg msg)
        {
            if (!m_shouldBeRunning)
                throw new StopProgramLineException("ShouldBeRunning == false");
            if (!ExecuteIOMsg.Instance.executeIOMsg(msg))
            {
                if (OperationModeHandler.Instance.OperationMode == OperationMode.OP_FORCE)
                    throw new ExecuteIOMsgFailedExeception("executeIOMsg failed");
            }
        }

        private void createHardAlarm(HARD_ALARM_TYPE alarmType, HARD_ALARM_DESCRIPTION alarmDescription, int scaleId, int int1, int int2)
        {
            AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), alarmType, alarmDescription,
                scaleId, HARD_ALARM_STATUS.NEW, ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, int1, int2, 0, 0, 0, 0));
        }

        private void createHardAlarm(HARD_ALARM_TYPE alarmType, HARD_ALARM_DESCRIPTION alarmDescription, int scaleId, int int1,
            HARD_ALARM_DESCRIPTION_ENUM enum1)
        {
            HardAlarm hardAlarm = new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), alarmType, alarmDescription,
                scaleId, HARD_ALARM_STATUS.NEW, ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, int1, 0, 0, 0, 0, 0);
            hardAlarm.Enum1 = enum1;
            AlarmController.Instance.systemHardAlarm(hardAlarm);
        }

        private Pipe getPipeToPen(Pen pen)
        {
            Result result = PipeHolder.Instance.locatePipe(pen.Id);
            if (!result.Succeed)
                throw new GetObjectFailedException("locatePipe for pen " + pen.Id + " failed");
            return (Pipe)result.EntityObject;
        }

        private double calculationPen100ProcentDistibutionAmountInKg(Pen pen)
        {
            return MixFunctions.Instance.calcPenAmountInKg(pen, 0, pen.Mixture);
        }

        /// <summary>
        /// The scale raises eventId when its content passes thresholdInKg; eventOnCANSucceeded
        /// receives it.
        /// </summary>
        private void setThresholdToScale(Scale scale, double thresholdInKg, int eventId)
        {
            m_scalethresholdInKg = thresholdInKg;
            IOMessageHandler.Instance.subscribeEvent(this, eventId);
            IOMsg msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            IODataMessage threshold = new IODataMessage();
            threshold.LogicalId = scale.FK_LogicIO_ID;
            threshold = LogicalToPhysicalHolder.Instance.getPhysicalId(threshold);
            threshold.IoMessageType = IO_MESSAGE_TYPE.SET_SCALE_THRESHOLD;
            threshold.Threshold = MixFunctions.Instance.calculateScaleADSignalValue(scale.Id, thresholdInKg);
            threshold.TheValue = threshold.Threshold;
            threshold.EventID = eventId;
            msg.addDataMessage(threshold);
            executeIOMsg(msg);
        }

        private void clearEventOnCan(int eventId)
        {
            IOMessageHandler.Instance.unsubscribeEvent(this, eventId);
            ScaleEquipment_BC.Instance.resetEvent(m_scale.Id, eventId);
        }

        private void sendDistributionMessage(int scaleId, int penId, int setPoint, int actual, int sectionId, double afterflow,
            int secondarySetPoint, int secondaryActual, double secondaryAfterflow)
        {
            OperationMessage message = new OperationMessage(new DateTime(m_persistentProgramLineState.Long2), ProgramLineType.ResidueFredFeeding,
                PROGRAMLINE_STATUS_MESSAGE.FEED_DISTRIBUTION_DISTRIBUTION_OF_MIX_mixId_AT_PEN_NO_penId_setPoint_ACTUAL_actual_AFTERFLOW_expectedAfterflow,
                m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, scaleId, m_programLine.DigitalAgitatorSpeed, setPoint, actual, 0);
            message.MixId = m_mixId;
            message.PenId = penId;
            message.SectionId = sectionId;
            message.AfterFlowAmount = afterflow;
            message.SecondarySetPoint = secondarySetPoint;
            message.SecondaryActual = secondaryActual;
            message.SecondaryExpectedAfterflow = (int)secondaryAfterflow;
            informGui(message);
        }

        /// <summary>
        /// The lists are kept in feeding order: without a pen the first entry, else the entry after
        /// that pen's; null at the end.
        /// </summary>
        private FeedingPenData getNextFeedingPenData(ArrayList feedingPenDataAL, Pen currentPen)
        {
            if (feedingPenDataAL == null || feedingPenDataAL.Count == 0)
                return null;
            if (currentPen == null)
                return (FeedingPenData)feedingPenDataAL[0];
            for (int i = 0; i < feedingPenDataAL.Count - 1; i++)
            {
                if (((FeedingPenData)feedingPenDataAL[i]).Pen.Id == currentPen.Id)
                    return (FeedingPenData)feedingPenDataAL[i + 1];
            }
            return null;
        }

        private System.Timers.Timer startFlagTimer(double seconds, System.Timers.ElapsedEventHandler handler)
        {
            System.Timers.Timer timer = new System.Timers.Timer(Math.Max(1, seconds * 1000));
            timer.AutoReset = false;
            timer.Elapsed += handler;
            timer.Start();
            return timer;
        }

        private void waitForFlag(ref bool flag)
        {
            while (!flag)
            {
                if (!m_shouldBeRunning)
                    throw new StopProgramLineException("ShouldBeRunning == false");
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Drives the shutoff valve fully open (UP for the valve's running time) and stops it.
        /// </summary>
        private void openShutOffValve(int scaleId)
        {
            IOMsg msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            executeIOMsg(ScaleEquipment_BC.Instance.addShutOffValve(scaleId, SHUTOFF_VALVE.UP, msg));
            m_shutOffValveOpen = false;
            m_openShutOffValveTimer = startFlagTimer(shutOffValveOpenTimeInSec, new System.Timers.ElapsedEventHandler(m_openShutOffValveTimer_Elapsed));
            waitForFlag(ref m_shutOffValveOpen);
            msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            executeIOMsg(ScaleEquipment_BC.Instance.addShutOffValve(scaleId, SHUTOFF_VALVE.STOP, msg));
            if (m_equipmentMessage != null)
            {
                m_equipmentMessage.ShutOffValveActive = true;
                informGui(m_equipmentMessage);
            }
        }

        /// <summary>
        /// From fully open, drives the valve DOWN for the share of its running time that leaves it
        /// openingPercentage open.
        /// </summary>
        private void setShutOffValveInPosition(int scaleId, int openingPercentage)
        {
            double downTime = shutOffValveOpenTimeInSec * (100 - Math.Max(0, Math.Min(100, openingPercentage))) / 100.0;
            m_shutOffValveIsInPosition = false;
            if (downTime > 0)
            {
                IOMsg msg = new IOMsg();
                msg.Id = UniqueIdCreater.Instance.getUniqueId();
                executeIOMsg(ScaleEquipment_BC.Instance.addShutOffValve(scaleId, SHUTOFF_VALVE.DOWN, msg));
                m_setShutOffValveInPositionTimer = startFlagTimer(downTime, new System.Timers.ElapsedEventHandler(m_setShutOffValveInPositionTimer_Elapsed));
                waitForFlag(ref m_shutOffValveIsInPosition);
                msg = new IOMsg();
                msg.Id = UniqueIdCreater.Instance.getUniqueId();
                executeIOMsg(ScaleEquipment_BC.Instance.addShutOffValve(scaleId, SHUTOFF_VALVE.STOP, msg));
            }
            m_shutOffValveIsInPosition = true;
        }

        private void closeShutOffValve(int scaleId)
        {
            IOMsg msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            executeIOMsg(ScaleEquipment_BC.Instance.addShutOffValve(scaleId, SHUTOFF_VALVE.CLOSE, msg));
            m_shutOffValveOpen = false;
            if (m_equipmentMessage != null)
            {
                m_equipmentMessage.ShutOffValveActive = false;
                informGui(m_equipmentMessage);
            }
        }

        private void waitForPumpStartDelay(Scale scale)
        {
            m_pumpStartDelayDone = false;
            m_pumpStartDelayTimer = startFlagTimer(scale.PumpStartDelay, new System.Timers.ElapsedEventHandler(m_pumpStartDelayTimer_Elapsed));
            waitForFlag(ref m_pumpStartDelayDone);
        }

        /// <summary>
        /// With the pipe under pressure for its test time, the scale may lose at most the pipe's
        /// MaxLossByPressureTest; more means a leak, which stops the line.
        /// </summary>
        private void presureTestPipe(Scale scale, Pipe pipe, double startWeight)
        {
            if (pipe.PressureTestTimeInSec <= 0)
                return;
            m_pressureTestingDone = false;
            m_pressureTestingTimer = startFlagTimer(pipe.PressureTestTimeInSec, new System.Timers.ElapsedEventHandler(m_pressureTestingTimer_Elapsed));
            waitForFlag(ref m_pressureTestingDone);
            double loss = startWeight - scale.ActualContentKg;
            LogToFile.Instance.logALineToFile("Pressure test pipe " + pipe.Id + ": loss " + loss + " kg, allowed " + pipe.MaxLossByPressureTest, true);
            if (loss > pipe.MaxLossByPressureTest)
            {
                createHardAlarm(HARD_ALARM_TYPE.CHECK_PIPE_AND_SCALE, HARD_ALARM_DESCRIPTION.LEAKING_PIPE_CIRCUIT_DURING_FEED_DISTRIBUTION, scale.Id, pipe.Id, (int)loss);
                throw new StopProgramLineException("Pressure test failed on pipe " + pipe.Id);
            }
        }

        private void openFeedingValve(FeedingValve feedingValve)
        {
            openFeedingValveAtEvent(feedingValve, 0);
        }

        /// <summary>
        /// The valve's ones, tens and hundreds outputs and its group's active output go ON in one
        /// message, tagged with eventId.
        /// </summary>
        private void openFeedingValveAtEvent(FeedingValve feedingValve, int eventId)
        {
            IOMsg msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            FeedingValveGroups feedingValveGroups = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValve.FeedingValveGroup_ID).EntityObject;
            int[] logicIds = new int[] { feedingValve.LogicIOOnesOut, feedingValve.LogicIOTensOut, feedingValve.LogicIOHundredsOut,
                feedingValveGroups.LogicIOFeedValveActiveOut };
            foreach (int logicId in logicIds)
            {
                IODataMessage data = new IODataMessage();
                data.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                data.LogicalId = logicId;
                data = LogicalToPhysicalHolder.Instance.getPhysicalId(data);
                data.TheValue = (int)IO_VALUE.ON;
                data.EventID = eventId;
                msg.addDataMessage(data);
            }
            executeIOMsg(msg);
        }

        /// <summary>
        /// Clears the per-run flags and lists back to their starting values.
        /// </summary>
        private void resetMemberVariables()
        {
            m_shutOffValveOpen = false;
            m_shutOffValveIsInPosition = false;
            m_pumpStartDelayDone = false;
            m_pressureTestingDone = false;
            m_penNoXXXXQuantityTooSmall = false;
            m_penNoXXXXQuantityTooSmallCounter = 0;
            m_continueMeasuringAfterflow = false;
            m_pauseBetweenFeedingValvesDone = false;
            m_thresholdReached = false;
            m_readyToSwitchToShoveScale = false;
            m_waitingForPumpStopDelay = false;
            m_changingSetpoint = false;
            m_readyForResidueFreeComponentIntakeAfterPen = false;
            m_intakeOfComponentDone = false;
            m_scaleAndPipeEquipmentRunning = false;
            m_openingShutOffValue = false;
            m_startAdjustingFlowSpeed = false;
            m_activeFeedingPenData = null;
            m_lastFeedingPenData = null;
            m_allFeedingPenDataAL = null;
            m_feedingPenDataOnPipeAL = null;
            m_pensIncludedInDistributionAL = null;
            m_remainingFeedingSequencesAL = new ArrayList();
            m_sumAmountForCalc = 0;
            m_totAmount = 0;
            m_correction = 0;
        }
    }
}
