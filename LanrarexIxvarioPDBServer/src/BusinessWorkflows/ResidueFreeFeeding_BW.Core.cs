/*
 * Carries out the equipment steps of residue-free feeding: driving the shutoff valve by time,
 * waiting out the pump start delay and the pipe pressure test, switching feeding valves through IO
 * messages, and reporting to the GUI. Each timed step clears a flag, starts a flag timer and
 * blocks in waitForFlag before it goes on, so every such call holds its caller for the whole step.
 * resetMemberVariables returns the per-run flags, lists and totals shared by these steps and the
 * feeding loop to their starting values.
 */
using System;
using System.Collections;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class ResidueFreeFeeding_BW : FeedDistributionBase_BW, ProgramLine_BW, IAlarmObserver, ISetPointObserver, IIOMessageObserver
    {
        private static ResidueFreeFeeding_BW instance = null;
        private static object m_instanceLock = new object();

        /// <summary>
        /// Mirrors m_shouldBeRunning, the same field the pen feeding loop polls to decide whether
        /// to stop.
        /// </summary>
        protected override bool ShouldBeRunning
        {
            get { return m_shouldBeRunning; }
        }

        /// <summary>
        /// The program line's feed scale id; registerFeedingToPen books feedings against this same
        /// scale.
        /// </summary>
        protected override int LineScaleId
        {
            get { return m_programLine.ScaleId; }
        }

        protected override int LineMixId
        {
            get { return m_mixId; }
        }

        /// <summary>
        /// Both steps are needed: unsubscribing stops further callbacks for eventId, and resetting
        /// clears the event on the scale. feedPen reuses event id 1 for every pen, so it depends on
        /// this cleanup.
        /// </summary>
        private void clearEventOnCan(int eventId)
        {
            IOMessageHandler.Instance.unsubscribeEvent(this, eventId);
            ScaleEquipment_BC.Instance.resetEvent(m_scale.Id, eventId);
        }

        private void sendDistributionMessage(int scaleId, int penId, int setPoint, int actual, int sectionId, double afterflow,
            int secondarySetPoint, int secondaryActual, double secondaryAfterflow)
        {
            // The message time is built from ticks stored in Long2 of the persistent state; the
            // mix, pen, section and afterflow values are set on the message afterwards.
            OperationMessage message = new OperationMessage(new DateTime(m_persistentProgramLineState.Long2), ProgramLineType.ResidueFredFeeding,
                PROGRAMLINE_STATUS_MESSAGE.FEED_DISTRIBUTION_DISTRIBUTION_OF_MIX_mixId_AT_PEN_NO_penId_setPoint_ACTUAL_actual_AFTERFLOW_expectedAfterflow,
                m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, scaleId, m_programLine.DigitalAgitatorSpeed, setPoint, actual, 0);
            message.MixId = m_mixId;
            message.PenId = penId;
            message.SectionId = sectionId;
            message.AfterFlowAmount = afterflow;
            message.SecondarySetPoint = secondarySetPoint;
            message.SecondaryActual = secondaryActual;
            // Truncated, not rounded, so 2.9 kg is shown as 2.
            message.SecondaryExpectedAfterflow = (int)secondaryAfterflow;
            informGui(message);
        }

        /// <summary>
        /// Drives the shutoff valve fully open (UP for the valve's running time) and stops it.
        /// </summary>
        private void openShutOffValve(int scaleId)
        {
            driveShutOffValve(scaleId, SHUTOFF_VALVE.UP);
            // The flag is cleared before the timer starts so that a true value left by an earlier
            // step cannot end the wait at once. The drive keeps moving UP until the wait returns
            // and is only then stopped.
            m_shutOffValveOpen = false;
            m_openShutOffValveTimer = startFlagTimer(shutOffValveOpenTimeInSec, new System.Timers.ElapsedEventHandler(m_openShutOffValveTimer_Elapsed));
            waitForFlag(ref m_shutOffValveOpen);
            driveShutOffValve(scaleId, SHUTOFF_VALVE.STOP);
            // The GUI update is skipped when no equipment message exists yet.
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
            // The opening is first clamped to 0 to 100. With a 20 s running time and 75 %, the
            // valve runs DOWN for 20 × 25 / 100 = 5 s. At 100 % or more the time is 0, so the
            // valve stays fully open and is not driven at all.
            double downTime = shutOffValveOpenTimeInSec * (100 - Math.Max(0, Math.Min(100, openingPercentage))) / 100.0;
            m_shutOffValveIsInPosition = false;
            if (downTime > 0)
            {
                driveShutOffValve(scaleId, SHUTOFF_VALVE.DOWN);
                m_setShutOffValveInPositionTimer = startFlagTimer(downTime, new System.Timers.ElapsedEventHandler(m_setShutOffValveInPositionTimer_Elapsed));
                waitForFlag(ref m_shutOffValveIsInPosition);
                driveShutOffValve(scaleId, SHUTOFF_VALVE.STOP);
            }
            // Set true on both paths, so callers also see the valve as in position when no
            // movement was needed.
            m_shutOffValveIsInPosition = true;
        }

        private void closeShutOffValve(int scaleId)
        {
            // Closing is a single command with no timed wait; afterwards the equipment message
            // reports the valve as inactive.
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
            // Blocks the caller for the scale's PumpStartDelay before returning.
            m_pumpStartDelayTimer = startFlagTimer(scale.PumpStartDelay, new System.Timers.ElapsedEventHandler(m_pumpStartDelayTimer_Elapsed));
            waitForFlag(ref m_pumpStartDelayDone);
        }

        /// <summary>
        /// With the pipe under pressure for its test time, the scale may lose at most the pipe's
        /// MaxLossByPressureTest; more means a leak, which stops the line.
        /// </summary>
        private void presureTestPipe(Scale scale, Pipe pipe, double startWeight)
        {
            // A test time of 0 or less skips the test, so no loss check happens for that pipe.
            if (pipe.PressureTestTimeInSec <= 0)
                return;
            m_pressureTestingDone = false;
            m_pressureTestingTimer = startFlagTimer(pipe.PressureTestTimeInSec, new System.Timers.ElapsedEventHandler(m_pressureTestingTimer_Elapsed));
            waitForFlag(ref m_pressureTestingDone);
            // Example: 500 kg at the start and 498.5 kg after the test give a loss of 1.5 kg. With
            // 1.0 kg allowed, the alarm is raised with (int)loss = 1 and the exception stops the
            // line.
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
            // Uses event id 0, while feedPen works with event id 1.
            openFeedingValveAtEvent(feedingValve, 0);
        }

        /// <summary>
        /// The valve's ones, tens and hundreds outputs and its group's active output go ON in one
        /// message, tagged with eventId.
        /// </summary>
        private void openFeedingValveAtEvent(FeedingValve feedingValve, int eventId)
        {
            IOMsg msg = new IOMsg();
            // Each message gets a fresh unique id.
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            FeedingValveGroups feedingValveGroups = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValve.FeedingValveGroup_ID).EntityObject;
            // The four outputs go into a single IO message, so the valve's ones, tens and hundreds
            // address and the group's active output are switched together.
            int[] logicIds = new int[] { feedingValve.LogicIOOnesOut, feedingValve.LogicIOTensOut, feedingValve.LogicIOHundredsOut,
                feedingValveGroups.LogicIOFeedValveActiveOut };
            foreach (int logicId in logicIds)
            {
                msg.addDataMessage(createValveDataMessage(logicId, IO_VALUE.ON, eventId));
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
            m_openingShutOffValve = false;
            m_startAdjustingFlowSpeed = false;
            m_activeFeedingPenData = null;
            m_lastFeedingPenData = null;
            m_allFeedingPenDataAL = null;
            m_feedingPenDataOnPipeAL = null;
            m_pensIncludedInDistributionAL = null;
            // The other lists are set to null, but this one gets an empty list, so code can add to
            // it after a reset without creating it first.
            m_remainingFeedingSequencesAL = new ArrayList();
            // The amount totals and the first-valve correction go back to 0 for the next run.
            m_sumAmountForCalc = 0;
            m_totAmount = 0;
            m_correction = 0;
        }
    }
}
