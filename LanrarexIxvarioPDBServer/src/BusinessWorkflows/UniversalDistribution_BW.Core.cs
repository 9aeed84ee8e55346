/*
 * Helpers of the universal feed distribution line, shared by the code that runs a distribution.
 * They build operation messages for the GUI and drive the shutoff valve, pump start delay,
 * pressure test and afterflow pause by timers whose Elapsed handlers set or clear m_ flags. The
 * distribution thread waits on those flags, through waitForFlag or its own polling loop. They also
 * build feeding valve IO messages for single and dual pipes and compute dual-pipe flow rates. A
 * pump keep-alive watchdog runs on the timer threads, and resetMemberVariables returns the per-run
 * flags, lists and sums to their starting values.
 */
using System;
using System.Collections;
using System.Threading;
using System.Timers;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class UniversalDistribution_BW : FeedDistributionBase_BW, ProgramLine_BW, IAlarmObserver, ISetPointObserver, IIOMessageObserver
    {
        /// <summary>
        /// The single instance, guarded by m_instanceLock; it is not created in this part of the
        /// class.
        /// </summary>
        private static UniversalDistribution_BW instance = null;
        private static object m_instanceLock = new object();

        /// <summary>
        /// Gives the base class the line's stop flag; the waits here throw StopProgramLineException
        /// once it turns false.
        /// </summary>
        protected override bool ShouldBeRunning
        {
            get { return m_shouldBeRunning; }
        }

        protected override int LineScaleId
        {
            get { return m_programLine.ScaleId; }
        }

        protected override int LineMixId
        {
            get { return m_mixId; }
        }

        /// <summary>
        /// On two pipes event 1 belongs to the scale of mix 1 and event 2 to that of mix 2.
        /// </summary>
        private void clearEventOnCan(int eventId)
        {
            // Example: eventId 2 with m_scaleMix2 null falls back to m_scale, and so does any
            // eventId other than 1 or 2.
            Scale scale = m_scale;
            if (eventId == 1 && m_scaleMix1 != null)
                scale = m_scaleMix1;
            else if (eventId == 2 && m_scaleMix2 != null)
                scale = m_scaleMix2;
            // Both the subscription removal and the reset use the same event id, on the scale
            // picked above.
            IOMessageHandler.Instance.unsubscribeEvent(this, eventId);
            ScaleEquipment_BC.Instance.resetEvent(scale.Id, eventId);
        }

        private void sendDistributionMessage(int penId, int setPoint, int actual, int sectionId, double afterflow,
            int secondarySetPoint, int secondaryActual, double secondaryAfterflow)
        {
            // The secondary values describe the second mix of a dual-pipe pen.
            OperationMessage message = createOperationMessage(
                PROGRAMLINE_STATUS_MESSAGE.FEED_DISTRIBUTION_DISTRIBUTION_OF_MIX_mixId_AT_PEN_NO_penId_setPoint_ACTUAL_actual_AFTERFLOW_expectedAfterflow,
                m_distributionStartTime, penId);
            message.SetPoint = setPoint;
            message.Actual = actual;
            message.SectionId = sectionId;
            message.AfterFlowAmount = afterflow;
            message.SecondarySetPoint = secondarySetPoint;
            message.SecondaryActual = secondaryActual;
            // The secondary afterflow is truncated to whole units, e.g. 2.7 becomes 2.
            message.SecondaryExpectedAfterflow = (int)secondaryAfterflow;
            informGui(message);
        }

        private OperationMessage createOperationMessage(PROGRAMLINE_STATUS_MESSAGE status, DateTime time, int penId)
        {
            // When m_scale is not set, the program line's ScaleId is reported instead.
            OperationMessage message = new OperationMessage(time, m_programLine.Type, status, m_programLine.FK_ProgramProcess_Number,
                m_programLine.StepNumber, m_scale != null ? m_scale.Id : m_programLine.ScaleId, m_programLine.DigitalAgitatorSpeed, 0, 0, 0);
            message.MixId = m_mixId;
            message.PenId = penId;
            return message;
        }

        private void sendStartOperationMessageToGui(int penId)
        {
            // The start message carries the distribution start time, while the stop message below
            // uses the clock's current time.
            informGui(createOperationMessage(PROGRAMLINE_STATUS_MESSAGE.FEED_DISTRIBUTION_START_DISTRIBUTION_OF_MIX_mixId_FROM_PEN_NO_penId,
                m_distributionStartTime, penId));
        }

        private void sendStopOperationMessageToGui(int penId)
        {
            informGui(createOperationMessage(PROGRAMLINE_STATUS_MESSAGE.FEED_DISTRIBUTION_STOP_DISTRIBUTION_OF_MIX_mixId_AT_PEN_NO_penId,
                Clock.Instance.getTime(), penId));
        }

        /// <summary>
        /// True when forced, or when no pen before this one in the distribution lies on its pipe.
        /// </summary>
        private bool isFirstPenOnPipe(Pen pen, ArrayList pensIncludedInDistributionAL, bool firstPen)
        {
            // firstPen forces true without looking up any pipe.
            if (firstPen)
                return true;
            int pipeId = getPipeToPen(pen).Id;
            foreach (object entry in pensIncludedInDistributionAL)
            {
                // The list may hold FeedingPenData entries or plain Pen objects.
                Pen other = entry is FeedingPenData ? ((FeedingPenData)entry).Pen : (Pen)entry;
                // Walking in list order, reaching the pen itself before any pen on the same pipe
                // means it is first. Example: pens A (pipe 1), B (pipe 2), C (pipe 1) give true
                // for B but false for C, because of A.
                if (other.Id == pen.Id)
                    return true;
                if (getPipeToPen(other).Id == pipeId)
                    return false;
            }
            // A pen not in the list counts as first when no listed pen shares its pipe.
            return true;
        }

        /// <summary>
        /// What the pens still are to get, less what has already been fed; never below 0.
        /// </summary>
        private double getRemainingDistributionAmount(ArrayList feedingPenDataAL, double alreadyDistributedKg)
        {
            double total = 0;
            foreach (FeedingPenData feedingPenData in feedingPenDataAL)
                total += feedingPenData.Pen.DistributionQuantityKg;
            // Example: pens owed 30 kg and 20 kg with 45 kg already fed leave 5 kg; with 60 kg fed
            // the result is 0, not -10.
            return Math.Max(0, total - alreadyDistributedKg);
        }

        /// <summary>
        /// The pens' amounts of the mix on the given feeding pipe of a dual pipe distribution.
        /// </summary>
        private double calculateTotalDistributionAmountDualPipe(ArrayList feedingPenDataAL, PIPE_MIX_NUMBER mixNumber)
        {
            double total = 0;
            foreach (FeedingPenData feedingPenData in feedingPenDataAL)
            {
                // Only Feedingpipe2 uses Mix2Percent; any other value uses Mix1Percent. Example: a
                // 100 kg pen with Mix1Percent 70 adds 70 kg for the first pipe.
                int percent = mixNumber == PIPE_MIX_NUMBER.Feedingpipe2 ? feedingPenData.Mix2Percent : feedingPenData.Mix1Percent;
                total += feedingPenData.Pen.DistributionQuantityKg * percent / 100.0;
            }
            return total;
        }

        /// <summary>
        /// Drives the shutoff valve fully open (UP for the valve's running time) and stops it.
        /// </summary>
        private void openShutOffValve(int scaleId)
        {
            driveShutOffValve(scaleId, SHUTOFF_VALVE.UP);
            // The flag is cleared before the timer starts, so the wait does not end at once on a
            // stale true.
            m_shutOffValveOpen = false;
            m_openShutOffValveTimer = startFlagTimer(shutOffValveOpenTimeInSec, new System.Timers.ElapsedEventHandler(m_openShutOffValveTimer_Elapsed));
            waitForFlag(ref m_shutOffValveOpen);
            driveShutOffValve(scaleId, SHUTOFF_VALVE.STOP);
            // The GUI is only told when an equipment message exists.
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
            // The percentage is clamped to 0..100. Example: a 20 s running time and 75 % opening
            // drive DOWN for 5 s; 100 % gives 0 s, and the valve is not driven at all.
            double downTime = shutOffValveOpenTimeInSec * (100 - Math.Max(0, Math.Min(100, openingPercentage))) / 100.0;
            m_shutOffValveIsInPosition = false;
            if (downTime > 0)
            {
                driveShutOffValve(scaleId, SHUTOFF_VALVE.DOWN);
                m_setShutOffValveInPositionTimer = startFlagTimer(downTime, new System.Timers.ElapsedEventHandler(m_setShutOffValveInPositionTimer_Elapsed));
                waitForFlag(ref m_shutOffValveIsInPosition);
                driveShutOffValve(scaleId, SHUTOFF_VALVE.STOP);
            }
            // The flag ends true even when no drive was needed.
            m_shutOffValveIsInPosition = true;
        }

        private void closeShutOffValve(int scaleId)
        {
            // Closing uses the CLOSE command without a timer and marks the valve as not open.
            driveShutOffValve(scaleId, SHUTOFF_VALVE.CLOSE);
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
            // The delay length is the scale's PumpStartDelay.
            m_pumpStartDelayTimer = startFlagTimer(scale.PumpStartDelay, new System.Timers.ElapsedEventHandler(m_pumpStartDelayTimer_Elapsed));
            waitForFlag(ref m_pumpStartDelayDone);
        }

        /// <summary>
        /// With the pipe under pressure for its test time, the scale may lose at most the pipe's
        /// MaxLossByPressureTest; more means a leak, which stops the line.
        /// </summary>
        private void presureTestPipe(Scale scale, Pipe pipe, double startWeight)
        {
            // A test time of 0 or less skips the test.
            if (pipe.PressureTestTimeInSec <= 0)
                return;
            m_pressureTestingDone = false;
            m_pressureTestingTimer = startFlagTimer(pipe.PressureTestTimeInSec, new System.Timers.ElapsedEventHandler(m_pressureTestingTimer_Elapsed));
            waitForFlag(ref m_pressureTestingDone);
            // The loss is how far the scale content dropped during the test. Example: 500 kg at
            // the start and 497.5 kg after gives 2.5 kg; with 2 kg allowed, an alarm carrying loss
            // 2 (truncated) is raised and the line stops.
            double loss = startWeight - scale.ActualContentKg;
            LogToFile.Instance.logALineToFile("Pressure test pipe " + pipe.Id + ": loss " + loss + " kg, allowed " + pipe.MaxLossByPressureTest, true);
            if (loss > pipe.MaxLossByPressureTest)
            {
                createHardAlarm(HARD_ALARM_TYPE.CHECK_PIPE_AND_SCALE, HARD_ALARM_DESCRIPTION.LEAKING_PIPE_CIRCUIT_DURING_FEED_DISTRIBUTION, scale.Id, pipe.Id, (int)loss);
                throw new StopProgramLineException("Pressure test failed on pipe " + pipe.Id);
            }
        }

        /// <summary>
        /// Clears the per-run flags and lists back to their starting values.
        /// </summary>
        private void resetMemberVariables()
        {
            // m_shouldBeRunning, the scales, m_mixId, the timers and the pump keep-alive flags are
            // not touched here.
            m_shutOffValveOpen = false;
            m_shutOffValveIsInPosition = false;
            m_pumpStartDelayDone = false;
            m_pressureTestingDone = false;
            m_penNoXXXXQuantityTooSmall = false;
            m_penNoXXXXQuantityTooSmallCounter = 0;
            m_continueMeasuringAfterflow = false;
            m_pauseBetweenFeedingValvesDone = false;
            m_thresholdReached = false;
            m_waitingForPumpStopDelay = false;
            m_changingSetpoint = false;
            m_readyForResidueFreeComponentIntakeAfterPen = false;
            m_intakeOfComponentDone = false;
            m_scaleAndPipeEquipmentRunning = false;
            m_pausePeriodeDone = false;
            m_event1Succeeded = false;
            m_event2Succeeded = false;
            m_doneMeasuringAfterflowMix1 = false;
            m_doneMeasuringAfterflowMix2 = false;
            m_penNoXXXXQuantityTooSmallMix1 = false;
            m_penNoXXXXQuantityTooSmallMix2 = false;
            m_runningIntake = false;
            m_nextFeedingPenData = null;
            m_activeFeedingPenData = null;
            m_lastFeedingPenData = null;
            m_allFeedingPenDataAL = null;
            m_feedingPenDataOnPipeAL = null;
            m_pensIncludedInDistributionAL = null;
            m_sumAmountForCalc = 0;
            m_totAmount = 0;
            m_correction = 0;
        }

        private void saveFeedingValveCloneToDataBase(FeedingValve feedingValve)
        {
            // A failed replace is turned into a DatabaseErrorException, which ends the caller's
            // step.
            if (!FeedingValveHolder.Instance.replaceFeedingValve(feedingValve))
                throw new DatabaseErrorException("replaceFeedingValve failed for valve " + feedingValve.Id);
        }

        /// <summary>
        /// Turns off only the ones output of the valve, tagged with eventId.
        /// </summary>
        private void closeFeedingValveOnesAtEvent(FeedingValve feedingValve, int eventId)
        {
            IOMsg msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            msg.addDataMessage(createValveDataMessage(feedingValve.LogicIOOnesOut, IO_VALUE.OFF, eventId));
            executeIOMsg(msg);
        }

        /// <summary>
        /// Opens a valve from a closed state for two pipes: the ones output of each mix with a
        /// share, the tens and hundreds outputs and the group's active output.
        /// </summary>
        private void openFeedingValvesDualPipe(FeedingValve feedingValve, int mix1Percent, int mix2Percent)
        {
            IOMsg msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            // A mix output opens only when that mix has a share, while tens, hundreds and the
            // group's active output are always switched on.
            if (mix1Percent > 0)
                msg.addDataMessage(createValveDataMessage(feedingValve.LogicIOOnesForMix1Out, IO_VALUE.ON, 0));
            if (mix2Percent > 0)
                msg.addDataMessage(createValveDataMessage(feedingValve.LogicIOOnesForMix2Out, IO_VALUE.ON, 0));
            msg.addDataMessage(createValveDataMessage(feedingValve.LogicIOTensOut, IO_VALUE.ON, 0));
            msg.addDataMessage(createValveDataMessage(feedingValve.LogicIOHundredsOut, IO_VALUE.ON, 0));
            // The valve group is looked up by the valve's FeedingValveGroup_ID to reach its active
            // output.
            FeedingValveGroups feedingValveGroups = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValve.FeedingValveGroup_ID).EntityObject;
            msg.addDataMessage(createValveDataMessage(feedingValveGroups.LogicIOFeedValveActiveOut, IO_VALUE.ON, 0));
            executeIOMsg(msg);
        }

        /// <summary>
        /// Arms the ones output of each mix with a share to go OFF at that mix's event.
        /// </summary>
        private void closeFeedingValveOnesAtEventDualPipe(FeedingValve feedingValve, int mix1Percent, int mix2Percent, int eventIdMix1, int eventIdMix2)
        {
            IOMsg msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            if (mix1Percent > 0)
                msg.addDataMessage(createValveDataMessage(feedingValve.LogicIOOnesForMix1Out, IO_VALUE.OFF, eventIdMix1));
            if (mix2Percent > 0)
                msg.addDataMessage(createValveDataMessage(feedingValve.LogicIOOnesForMix2Out, IO_VALUE.OFF, eventIdMix2));
            // When neither mix has a share, the message is empty and nothing is sent.
            if (msg.MessagesAL.Count > 0)
                executeIOMsg(msg);
        }

        /// <summary>
        /// Flow rates that let both mixes of a pen finish together: in the ratio of their
        /// percentages, as fast as the slower pipe's distribution rate allows.
        /// </summary>
        private void calculateFlowRateForDualPipeDistribution(int mix1Percent, int mix2Percent, double feedDistributionRateMix1,
            double feedDistributionRateMix2, out double wantedFlowRateMix1, out double wantedFlowRateMix2)
        {
            // With only one mix in use, that mix gets its full rate and the other gets 0; with
            // both at 0 both rates are 0.
            wantedFlowRateMix1 = mix1Percent > 0 ? feedDistributionRateMix1 : 0;
            wantedFlowRateMix2 = mix2Percent > 0 ? feedDistributionRateMix2 : 0;
            if (mix1Percent > 0 && mix2Percent > 0)
            {
                // Dividing each rate by its percent gives the rate per percent, and the smaller
                // one limits both. Example: rates 30 and 20 with 80 % and 20 % give min(0.375, 1)
                // = 0.375, so the flow rates are 30 and 7.5.
                double factor = Math.Min(feedDistributionRateMix1 / mix1Percent, feedDistributionRateMix2 / mix2Percent);
                wantedFlowRateMix1 = factor * mix1Percent;
                wantedFlowRateMix2 = factor * mix2Percent;
            }
        }

        /// <summary>
        /// Waits the pause time between feeding valves while the afterflow runs into the pen.
        /// </summary>
        private void waitForAfterflowMeasuring()
        {
            // The flag is set true before the timer starts, and the handler below clears it.
            m_continueMeasuringAfterflow = true;
            m_afterflowMeasuringTimer = startFlagTimer(m_pauseTimeBetweenFeedingValve, new ElapsedEventHandler(m_afterflowMeasuringTimer_Elapsed));
            // The loop polls every 100 ms, so a stop request is noticed within about that time.
            while (m_continueMeasuringAfterflow)
            {
                if (!m_shouldBeRunning)
                    throw new StopProgramLineException("ShouldBeRunning == false");
                Thread.Sleep(100);
            }
        }

        private void m_afterflowMeasuringTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            m_continueMeasuringAfterflow = false;
        }

        private bool KeepPumpMix1Running
        {
            // The lock is needed because the distribution thread sets the flag while the timer
            // thread reads and clears it.
            get { lock (m_pumpKeepAliveMix1Lock) { return m_keepPumpMix1Running; } }
            set { lock (m_pumpKeepAliveMix1Lock) { m_keepPumpMix1Running = value; } }
        }

        private bool KeepPumpMix2Running
        {
            get { lock (m_pumpKeepAliveMix2Lock) { return m_keepPumpMix2Running; } }
            set { lock (m_pumpKeepAliveMix2Lock) { m_keepPumpMix2Running = value; } }
        }

        /// <summary>
        /// Pump watchdog: the distribution loop sets KeepPumpMixNRunning while it needs the pump;
        /// a period without it stops the pump of that mix.
        /// </summary>
        private void m_pumpKeepAliveTimerMix1_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Each tick consumes the keep-alive flag. If the loop set it since the last tick, it
            // is cleared and the pump keeps running; one whole period without it stops the timer
            // and the pump.
            if (KeepPumpMix1Running)
            {
                KeepPumpMix1Running = false;
                return;
            }
            // Mix 1 is FIRST_PIPE with m_scaleMix1; the mix 2 handler uses SECOND_PIPE with
            // m_scaleMix2.
            stopPumpKeepAliveTimer(PIPE_MIX_NUMBER.FIRST_PIPE);
            stopPumpFromTimer(m_scaleMix1);
        }

        private void m_pumpKeepAliveTimerMix2_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (KeepPumpMix2Running)
            {
                KeepPumpMix2Running = false;
                return;
            }
            stopPumpKeepAliveTimer(PIPE_MIX_NUMBER.SECOND_PIPE);
            stopPumpFromTimer(m_scaleMix2);
        }

        private void stopPumpFromTimer(Scale scale)
        {
            // Errors are logged here so that nothing is thrown out of the timer callback; a null
            // scale stops nothing.
            try
            {
                if (scale != null)
                {
                    LogToFile.Instance.logALineToFile("Distribution - pump keep alive expired, stopping pump of scale " + scale.Id, true);
                    FeedPumpStartStop_BW.Instance.stopFeedPump(scale.Id);
                }
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.Message + "\n" + ex.StackTrace, true);
            }
        }

        private void m_pausePeriodeTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            m_pausePeriodeDone = true;
        }

        private void m_pauseBetweenFeedingValveTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            m_pauseBetweenFeedingValvesDone = true;
        }

        private void m_pumpStopDelayTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Unlike the other handlers, this one clears its flag, because
            // m_waitingForPumpStopDelay is true while the wait lasts.
            m_waitingForPumpStopDelay = false;
        }

        private void m_openShutOffValveTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            m_shutOffValveOpen = true;
        }

        private void m_setShutOffValveInPositionTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            m_shutOffValveIsInPosition = true;
        }

        private void m_pumpStartDelayTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            m_pumpStartDelayDone = true;
        }

        private void m_pressureTestingTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            m_pressureTestingDone = true;
        }

        /// <summary>
        /// The shutoff valve driven at the start of feeding is closed when its time is over.
        /// </summary>
        private void m_stopShutoffValveTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // The valve is closed only while the line is still running and a scale is set;
                // errors are logged.
                if (m_shouldBeRunning && m_scale != null)
                    closeShutOffValve(m_scale.Id);
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.Message + "\n" + ex.StackTrace, true);
            }
        }
    }
}
