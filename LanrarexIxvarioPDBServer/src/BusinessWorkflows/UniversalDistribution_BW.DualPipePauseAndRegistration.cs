/*
 * Runs the dual-pipe stage of a distribution, where two mixes are fed at once from two scales
 * (m_scaleMix1, m_scaleMix2) through a primary and a secondary pipe. The code handles three jobs:
 * the pause between feeding valves, booking what a pen received from each mix, and shutting pumps
 * and valves down when distribution ends. Each equipment change is sent as one IOMsg and then
 * mirrored into m_equipmentMessage, which informGui pushes out. Every wait loop blocks the calling
 * thread and polls m_shouldBeRunning, leaving through StopProgramLineException when the line must
 * stop.
 */
using System;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using System.Timers;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class UniversalDistribution_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver, IIOMessageObserver
	{
        #region Pausebetween feedingvalves

        /// <summary>
        /// Blocks between two feeding valves in the way set by m_pauseBetweenFeedingValves. It does
        /// nothing once m_penNoXXXXQuantityTooSmallCounter reaches 4, and nothing unless there is a
        /// positive pause time or the mode is one of the three that wait on the feeding valve
        /// group's remote input. Timed modes wait on m_pausePeriodeTimer, and wait modes poll that
        /// input every 100 ms. Each mode undoes its own valve or recirculation change before it
        /// returns, except the two pump-stop modes.
        /// </summary>
        private void performPausePeriodeDualPipe(FeedingPenData feedingPenData, Pipe primaryPipe, Pipe secondaryPipe)
        {
            // At 4 or more, registerFeedingToPenDualPipe raises the weighing-rate alarm and stops
            // the line, so no pause is made here.
            if (m_penNoXXXXQuantityTooSmallCounter < 4)
            {
                // A timed mode passes this test only with a positive pause time, so every case
                // below that starts the timer has a real interval. The three wait modes pass even
                // with a pause time of 0.
                if (m_pauseTimeBetweenFeedingValve > 0 || m_pauseBetweenFeedingValves == PAUSE_BETWEEN_FEEDINGVALVES.WAIT_FOR_TRANSPORT_DONE || m_pauseBetweenFeedingValves == PAUSE_BETWEEN_FEEDINGVALVES.STOP_FEEDING_WAIT || m_pauseBetweenFeedingValves == PAUSE_BETWEEN_FEEDINGVALVES.CIRCULATE_WAIT)
                {
                    // Performing pause between feeding valves
                    LogToFile.Instance.logALineToFile("Distribution - start pause periode", true);
                    m_pausePeriodeDone = false;
                    // A new one-shot timer is made for each pause. A pause time of 5 gives an
                    // interval of 5000 ms. When the pause time is 0, the interval is never set,
                    // but only wait modes get here then, and they never start the timer.
                    m_pausePeriodeTimer = new System.Timers.Timer();
                    if (m_pauseTimeBetweenFeedingValve > 0) { m_pausePeriodeTimer.Interval = m_pauseTimeBetweenFeedingValve * 1000; }
                    m_pausePeriodeTimer.AutoReset = false;
                    // Nothing in this method sets m_pausePeriodeDone back to true, so every timed
                    // loop below depends on this handler to end it.
                    m_pausePeriodeTimer.Elapsed += new ElapsedEventHandler(m_pausePeriodeTimer_Elapsed);
                    switch (m_pauseBetweenFeedingValves)
                    {
                        case PAUSE_BETWEEN_FEEDINGVALVES.DO_NOTHING: // Do nothing (Main pump keep running)
                            // Only the waiting is done here; the main pump stays as it is.
                            m_pausePeriodeTimer.Start();
                            while (!m_pausePeriodeDone)
                            {
                                // A stop request leaves through the exception, so the timer
                                // cleanup after the switch is not reached on that path.
                                if (m_shouldBeRunning == false) { throw new StopProgramLineException("m_shouldBeRunning == false"); }
                                // Keep mixing1 pump and mix2 pump running
                                KeepPumpMix1Running = true;
                                KeepPumpMix2Running = true;
                                Thread.Sleep(LEGAL_FEEDING_AMOUNT_BELOW_MININTANK);
                            }
                            break;
                        case PAUSE_BETWEEN_FEEDINGVALVES.TRANSFER_AIR: // Open bypass valve at both pumps (Main pump keep running)
                            // Both bypass valves are added to one message and switched by a single
                            // executeIOMsg call, then both flags are mirrored to the GUI.
                            IOMsg ioMsg = new IOMsg();
                            ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();
                            ioMsg = ScaleEquipment_BC.Instance.addFeedPumpByPassValve(m_scaleMix1.Id, true, ioMsg);
                            ioMsg = ScaleEquipment_BC.Instance.addFeedPumpByPassValve(m_scaleMix2.Id, true, ioMsg);
                            executeIOMsg(ioMsg);
                            m_equipmentMessage.FeedPumpBypassValveActive = true;
                            m_equipmentMessage.SecondaryFeedPumpBypassValveActive = true;
                            informGui(m_equipmentMessage);
                            m_pausePeriodeTimer.Start();
                            while (!m_pausePeriodeDone)
                            {
                                // On a stop request the bypass valves are not closed by this case,
                                // because the closing steps after the loop are skipped.
                                if (m_shouldBeRunning == false) { throw new StopProgramLineException("m_shouldBeRunning == false"); }
                                // Keep mixing1 pump and mix2 pump running
                                KeepPumpMix1Running = true;
                                KeepPumpMix2Running = true;
                                Thread.Sleep(LEGAL_FEEDING_AMOUNT_BELOW_MININTANK);
                            }
                            // The bypass valves are closed again in a new message once the timer
                            // has run out.
                            ioMsg = new IOMsg();
                            ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();
                            ioMsg = ScaleEquipment_BC.Instance.addFeedPumpByPassValve(m_scaleMix1.Id, false, ioMsg);
                            ioMsg = ScaleEquipment_BC.Instance.addFeedPumpByPassValve(m_scaleMix2.Id, false, ioMsg);
                            executeIOMsg(ioMsg);
                            m_equipmentMessage.FeedPumpBypassValveActive = false;
                            m_equipmentMessage.SecondaryFeedPumpBypassValveActive = false;
                            informGui(m_equipmentMessage);
                            break;
                        case PAUSE_BETWEEN_FEEDINGVALVES.STOP_FEEDING: // Stop feeding
                            // This uses the analog stop variant. The pumps are not restarted in
                            // this method, and the keep-running flags are not set during this
                            // wait.
                            FeedPumpStartStop_BW.Instance.stopAnalogFeedPump(m_scaleMix1.Id);
                            FeedPumpStartStop_BW.Instance.stopAnalogFeedPump(m_scaleMix2.Id);
                            m_equipmentMessage.FeedPumpActive = false;
                            m_equipmentMessage.SecondaryFeedPumpActive = false;
                            informGui(m_equipmentMessage);
                            m_pausePeriodeTimer.Start();
                            while (!m_pausePeriodeDone)
                            {
                                if (m_shouldBeRunning == false) { throw new StopProgramLineException("m_shouldBeRunning == false"); }
                                Thread.Sleep(LEGAL_FEEDING_AMOUNT_BELOW_MININTANK);
                            }
                            break;
                        case PAUSE_BETWEEN_FEEDINGVALVES.CIRCULATE: // Recirculate
                            // Recirculation is switched on for each pipe with its own mix number,
                            // and switched off in the same order after the wait.
                            recirculateDualPipe(m_scaleMix1, primaryPipe, true, PIPE_MIX_NUMBER.MIX_1);
                            recirculateDualPipe(m_scaleMix2, secondaryPipe, true, PIPE_MIX_NUMBER.MIX_2);
                            m_pausePeriodeTimer.Start();
                            while (!m_pausePeriodeDone)
                            {
                                if (m_shouldBeRunning == false) { throw new StopProgramLineException("m_shouldBeRunning == false"); }
                                // Keep mixing1 pump and mix2 pump running
                                KeepPumpMix1Running = true;
                                KeepPumpMix2Running = true;
                                Thread.Sleep(LEGAL_FEEDING_AMOUNT_BELOW_MININTANK);
                            }
                            recirculateDualPipe(m_scaleMix1, primaryPipe, false, PIPE_MIX_NUMBER.MIX_1);
                            recirculateDualPipe(m_scaleMix2, secondaryPipe, false, PIPE_MIX_NUMBER.MIX_2);
                            break;
                        case PAUSE_BETWEEN_FEEDINGVALVES.WAIT_FOR_TRANSPORT_DONE: // Wait for transport done (bypass and/or stop.close. flowvalve)
                            // The group comes from the feeding valve of the pen now being fed. If
                            // its remote input is not Active at this moment, the case does nothing
                            // and no wait is made.
                            FeedingValveGroups feedingValveGroup = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingPenData.FeedingValveToPen.FeedingValveGroup_ID).EntityObject;
                            LogicIO remoteInLogicIo = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(feedingValveGroup.LogicIORemoteIn).EntityObject;
                            if (remoteInLogicIo.LogicState == (int)LOGIC_STATE_FEEDINGVALVEGROUP.Active)
                            {
                                // Bypass valve open
                                ioMsg = new IOMsg();
                                ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();
                                ioMsg = ScaleEquipment_BC.Instance.addFeedPumpByPassValve(m_scaleMix1.Id, true, ioMsg);
                                ioMsg = ScaleEquipment_BC.Instance.addFeedPumpByPassValve(m_scaleMix2.Id, true, ioMsg);
                                executeIOMsg(ioMsg);
                                m_equipmentMessage.FeedPumpBypassValveActive = true;
                                m_equipmentMessage.SecondaryFeedPumpBypassValveActive = true;
                                informGui(m_equipmentMessage);
                                // Nothing inside this loop changes the LogicState of
                                // remoteInLogicIo, so the loop ends only when other code updates
                                // that same object. No timer is involved.
                                while (remoteInLogicIo.LogicState == (int)LOGIC_STATE_FEEDINGVALVEGROUP.Active)
                                {
                                    if (m_shouldBeRunning == false) { throw new StopProgramLineException("Stop Programline"); }
                                    // Keep mixing1 pump and mix2 pump running
                                    KeepPumpMix1Running = true;
                                    KeepPumpMix2Running = true;
                                    Thread.Sleep(100);
                                }
                                // The bypass valves close once the remote input has left Active.
                                ioMsg = new IOMsg();
                                ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();
                                ioMsg = ScaleEquipment_BC.Instance.addFeedPumpByPassValve(m_scaleMix1.Id, false, ioMsg);
                                ioMsg = ScaleEquipment_BC.Instance.addFeedPumpByPassValve(m_scaleMix2.Id, false, ioMsg);
                                executeIOMsg(ioMsg);
                                m_equipmentMessage.FeedPumpBypassValveActive = false;
                                m_equipmentMessage.SecondaryFeedPumpBypassValveActive = false;
                                informGui(m_equipmentMessage);
                            }
                            break;
                        case PAUSE_BETWEEN_FEEDINGVALVES.STOP_FEEDING_WAIT: // Stop feeding down down and wait for transport done (bypass and/or stop.close. flowvalve)
                            // The same group and remote input lookup as WAIT_FOR_TRANSPORT_DONE is
                            // done again, here reusing the variables declared in that case.
                            feedingValveGroup = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingPenData.FeedingValveToPen.FeedingValveGroup_ID).EntityObject;
                            remoteInLogicIo = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(feedingValveGroup.LogicIORemoteIn).EntityObject;
                            if (remoteInLogicIo.LogicState == (int)LOGIC_STATE_FEEDINGVALVEGROUP.Active)
                            {
                                // Stop feeding
                                FeedPumpStartStop_BW.Instance.stopFeedPump(m_scaleMix1.Id);
                                FeedPumpStartStop_BW.Instance.stopFeedPump(m_scaleMix2.Id);
                                m_equipmentMessage.FeedPumpActive = false;
                                m_equipmentMessage.SecondaryFeedPumpActive = false;
                                informGui(m_equipmentMessage);
                                while (remoteInLogicIo.LogicState == (int)LOGIC_STATE_FEEDINGVALVEGROUP.Active)
                                {
                                    if (m_shouldBeRunning == false) { throw new StopProgramLineException("Stop Programline"); }
                                    Thread.Sleep(100);
                                }
                            }
                            break;
                        case PAUSE_BETWEEN_FEEDINGVALVES.CIRCULATE_WAIT: // Recirculate down and wait for transport done (bypass and/or stop.close. flowvalve)
                            feedingValveGroup = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingPenData.FeedingValveToPen.FeedingValveGroup_ID).EntityObject;
                            remoteInLogicIo = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(feedingValveGroup.LogicIORemoteIn).EntityObject;
                            if (remoteInLogicIo.LogicState == (int)LOGIC_STATE_FEEDINGVALVEGROUP.Active)
                            {
                                // Recirculate
                                recirculateDualPipe(m_scaleMix1, primaryPipe, true, PIPE_MIX_NUMBER.MIX_1);
                                recirculateDualPipe(m_scaleMix2, secondaryPipe, true, PIPE_MIX_NUMBER.MIX_2);
                                while (remoteInLogicIo.LogicState == (int)LOGIC_STATE_FEEDINGVALVEGROUP.Active)
                                {
                                    if (m_shouldBeRunning == false) { throw new StopProgramLineException("Stop Programline"); }
                                    // Keep mixing1 pump and mix2 pump running
                                    KeepPumpMix1Running = true;
                                    KeepPumpMix2Running = true;
                                    Thread.Sleep(100);
                                }
                                recirculateDualPipe(m_scaleMix1, primaryPipe, false, PIPE_MIX_NUMBER.MIX_1);
                                recirculateDualPipe(m_scaleMix2, secondaryPipe, false, PIPE_MIX_NUMBER.MIX_2);
                            }
                            break;
                    }
                    // Modes with no case here, such as BALANCE_BETWEEN_TANK with a positive pause
                    // time, come straight to this cleanup. The timer is released and the field is
                    // cleared, so the next pause builds a new one.
                    m_pausePeriodeTimer.Stop();
                    m_pausePeriodeTimer.Close();
                    m_pausePeriodeTimer = null;
                    LogToFile.Instance.logALineToFile("Distribution - pause periode done", true);
                }
            }
        }
        #endregion

        #region Registering and write functions

        /// <summary>
        /// Works out what the pen got from each mix, writes both amounts through
        /// BatchHolder.registerFeeding, and saves the pen. It also updates the persistent line
        /// state for the next pen. After all the bookkeeping, it stops the line with a hard alarm
        /// if the too-small counter has passed 3.
        /// </summary>
        private void registerFeedingToPenDualPipe(FeedingPenData activeFeedingPen, Pen pen, Pipe primaryPipe, Pipe secondaryPipe, double primaryScaleWeightBeforeDistribution, double secondaryScaleWeightBeforeDistribution, double primaryScaleWeightAfterFeedDistribution, double secondaryScaleWeightAfterFeedDistribution, double primaryAfterflow, double secondaryAfterflow, double m_correction)
        {
            // The fed amount is the scale weight lost plus the carry-over kept in Double12. For
            // example, 500 kg before, 420 kg after and a carry-over of 2 gives 82 kg. A negative
            // result, such as from a scale that gained weight, is clamped to 0.
            double quantityDistributionKGMix1 = primaryScaleWeightBeforeDistribution - primaryScaleWeightAfterFeedDistribution + m_persistentProgramLineState.Double12;
            if (quantityDistributionKGMix1 < 0) { quantityDistributionKGMix1 = 0; }

            // Mix 2 uses the same formula, with its carry-over held in Double15.
            double quantityDistributionKGMix2 = secondaryScaleWeightBeforeDistribution - secondaryScaleWeightAfterFeedDistribution + m_persistentProgramLineState.Double15;
            if (quantityDistributionKGMix2 < 0) { quantityDistributionKGMix2 = 0; }


            double quantityDispencedKGMix1 = quantityDistributionKGMix1;
            double quantityDispencedKGMix2 = quantityDistributionKGMix2;
            // Afterflow is added unless a positive pause time is used with BALANCE_BETWEEN_TANK.
            // For example, 82 kg plus 1.5 kg afterflow gives 83.5 kg dispensed. Only the dispensed
            // values, with afterflow, feed the summation and registration below.
            if (m_pauseTimeBetweenFeedingValve <= 0 || m_pauseBetweenFeedingValves != PAUSE_BETWEEN_FEEDINGVALVES.BALANCE_BETWEEN_TANK)
            {
                quantityDispencedKGMix1 = quantityDistributionKGMix1 + primaryAfterflow;
                quantityDispencedKGMix2 = quantityDistributionKGMix2 + secondaryAfterflow;
            }
            LogToFile.Instance.logALineToFile("Distribution - Feed to pen with afterflow Mix1 : " + quantityDispencedKGMix1, true);
            LogToFile.Instance.logALineToFile("Distribution - Feed to pen with afterflow Mix2 : " + quantityDispencedKGMix2, true);

            LogEvent le = null;
            // A filled log event is made only when the scale logs one line per feed. It holds the
            // amounts without afterflow and the afterflow amounts as separate values, each rounded
            // to one decimal. Otherwise an empty LogEvent is passed on.
            if (m_scale.LogLinePer == (int)SCALE_LOGLINEPER.FEED)
            {
                le = new LogEvent(LOGEVENT_ENTRY_TYPE.DISTR_DONE_PEN, LOGEVENT_LOG_GROUP.PERIODE_PROGRAM, m_scaleMix1.Id, m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, m_scaleMix1.ActualContentKg);
                le.Int1 = pen.Id;
                le.Int2 = m_mix1Id;
                le.Int3 = m_mix2Id;
                le.Double1 = Math.Round(quantityDistributionKGMix1, 1);
                le.Double2 = Math.Round(quantityDistributionKGMix2, 1);
                le.Double3 = Math.Round(primaryAfterflow, 1);
                le.Double4 = Math.Round(secondaryAfterflow, 1);
            }
            else
            {
                le = new LogEvent();
            }

            // This is the pen's stored total, read before any change. Despite the Mix1 name, it is
            // split by both mix percentages at the registerFeeding calls.
            double dailyQuantityDistributedKGMix1 = pen.DistributionQuantityKg;

            // The clone takes all changes, so pen keeps its old values for the lookups and the
            // second clone below.
            Pen p = pen.clone();
            p.DistributionQuantityKg = quantityDispencedKGMix1 + quantityDispencedKGMix2;
            double dailyQuantityKG = MixFunctions.Instance.DPCalcTotalPenAmountInKg(pen.Id, pen.Id, 0, 100.0);
            LogToFile.Instance.logALineToFile("Distribution - Daily quantity : " + dailyQuantityKG, true);
            double percentOfDailyQuantity = 0;
            // Both signs use the same formula: the stored percentage as a fraction plus this
            // feeding's share of the daily quantity. For example, 40% with 50 kg of 250 kg gives
            // 0.4 + 0.2 = 0.6, which is stored as 60. Any other Deviation character stores 0. A
            // daily quantity of 0 makes the double division give Infinity or NaN rather than
            // throw.
            if (p.Deviation == '+')
            {
                percentOfDailyQuantity = (p.PercentOfMaxDailyQuantity / 100.0) + (p.DistributionQuantityKg / dailyQuantityKG);
            }
            else if (p.Deviation == '-')
            {
                percentOfDailyQuantity = (p.PercentOfMaxDailyQuantity / 100.0) + (p.DistributionQuantityKg / dailyQuantityKG);
            }
            p.PercentOfMaxDailyQuantity = percentOfDailyQuantity * 100.0;

            Section secData = (Section)SectionHolder.Instance.getSection(p.Section_Id).EntityObject;
            // Summation is only added for pens in a section. Each mix's dispensed kg is added
            // either directly or converted into the section's summation unit, using that mix
            // scale's current batch.
            if (pen.Section_Id > 0)
            {
                Section sec = (Section)SectionHolder.Instance.getSection(pen.Section_Id).EntityObject;
                //Decide if summation should be based on amount of medicine/Trace component or fodder
                if (sec.SummationUnit != SECTION_SUMMATION_UNIT.KG)
                {
                    p.Summation = p.Summation + MixFunctions.Instance.convertAmountIntoUnitFromCachedComponentValues(quantityDispencedKGMix1, m_scaleMix1.ActualContentBatch, sec.SummationUnit);
                }
                else if (sec.SummationUnit == SECTION_SUMMATION_UNIT.KG)
                {
                    p.Summation = p.Summation + quantityDispencedKGMix1;
                }
                if (sec.SummationUnit != SECTION_SUMMATION_UNIT.KG)
                {
                    p.Summation = p.Summation + MixFunctions.Instance.convertAmountIntoUnitFromCachedComponentValues(quantityDispencedKGMix2, m_scaleMix2.ActualContentBatch, sec.SummationUnit);
                }
                else if (sec.SummationUnit == SECTION_SUMMATION_UNIT.KG)
                {
                    p.Summation = p.Summation + quantityDispencedKGMix2;
                }
            }

            // The valve status is set on the clone that both registerFeeding calls receive.
            p.ValveStatus = FEEDINGVALVE_STATUS.NEVER_USED;

            // Update PD_PersistentProgramLineState
            if (getNextFeedingPenData(m_feedingPenDataOnPipeAL, pen) != null)
            {
                m_persistentProgramLineState.Int9 = getNextFeedingPenData(m_feedingPenDataOnPipeAL, pen).Pen.Id;
            }

            double newCorrection = m_correction;// Fixed Correction not used
            // The carry-overs are cleared before registerFeeding receives the persistent state, so
            // a carry-over is added to only one pen's amount.
            m_persistentProgramLineState.Double12 = 0;//Fixed Correction not used
            m_persistentProgramLineState.Double15 = 0;//Fixed Correction not used
            // Int8 records this pen as the last one fed.
            m_persistentProgramLineState.Int8 = pen.Id;// Update last pen resgister as feeded
            // The clone holds the combined total until this point. Each registration is then given
            // only its own mix's amount.
            p.DistributionQuantityKg = quantityDispencedKGMix1;
            // The expected amount passed here is the pen total times the mix share. For example,
            // 200 kg at Mix1Percent 60 gives 120 kg. Only this first call receives the filled log
            // event.
            if (!BatchHolder.Instance.registerFeeding(p, m_scaleMix1, le, m_persistentProgramLineState, newCorrection, 0, dailyQuantityDistributedKGMix1 * activeFeedingPen.Mix1Percent / 100.0).Succeed)
            {
                throw new DatabaseErrorException("registerFeeding failed");
            }
            p.DistributionQuantityKg = quantityDispencedKGMix2;
            // If this call fails after the mix 1 call succeeded, the mix 1 registration is already
            // done when the exception is thrown.
            if (!BatchHolder.Instance.registerFeeding(p, m_scaleMix2, new LogEvent(), m_persistentProgramLineState, newCorrection, 0, dailyQuantityDistributedKGMix1 * activeFeedingPen.Mix2Percent / 100.0).Succeed)
            {
                throw new DatabaseErrorException("registerFeeding failed");
            }
            // A fresh clone of the unchanged pen is saved with the combined dispensed amount. The
            // summation, percentage and valve status changes made on the earlier clone are not
            // part of it.
            p = pen.clone();
            p.DistributionQuantityKg = quantityDispencedKGMix1 + quantityDispencedKGMix2;
            savePenCloneToDataBase(p);

            m_penNoXXXXQuantityTooSmall = false;

            // Store current pen as last pen..
            m_lastFeedingPenData = m_activeFeedingPenData;

            // The alarm comes only after the feeding is registered and saved, so the amount is
            // booked before the line stops. The same counter limit turns off the pause in
            // performPausePeriodeDualPipe.
            if (m_penNoXXXXQuantityTooSmallCounter > 3)
            {
                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), HARD_ALARM_TYPE.INFORMATION, HARD_ALARM_DESCRIPTION.WEIGHING_RATE_TOO_LOW, m_scale.Id, HARD_ALARM_STATUS.OCCURRED, ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, m_weighingRateTooLowScaleId, 0, 0, 0, 0, 0));
                throw new StopProgramLineException("Hard Alarm");
            }
            LogToFile.Instance.logALineToFile("Distribution - Distribution to pen : " + pen.Id + " done", true);
            LogToFile.Instance.logALineToFile("********************************************************", true);
        }

        /// <summary>
        /// Ends dual-pipe distribution. It stops both feed pumps and their keep-alive timers, and
        /// waits out any pump stop delay. It then releases the throttle, mixing tank and direction
        /// outputs of both scales, and all flow and recirculation valves of both pipes, in one IO
        /// message.
        /// </summary>
        private void feedDistributionOnDualPipeDone(Pipe primaryPipe, Pipe secondaryPipe)
        {
            FeedPumpStartStop_BW.Instance.stopFeedPump(m_scaleMix1.Id);
            FeedPumpStartStop_BW.Instance.stopFeedPump(m_scaleMix2.Id);
            stopPumpKeepAliveTimer(PIPE_MIX_NUMBER.MIX_1);
            stopPumpKeepAliveTimer(PIPE_MIX_NUMBER.MIX_2);
            m_equipmentMessage.FeedPumpActive = false;
            m_equipmentMessage.SecondaryFeedPumpActive = false;

            informGui(m_equipmentMessage);
            // Only mix 1's PumpStopDelay is used, and it covers both pumps. A delay of 3 gives a
            // one-shot timer of 3000 ms.
            if (m_scaleMix1.PumpStopDelay > 0)
            {
                m_waitingForPumpStopDelay = true;
                m_pumpStopDelayTimer = new System.Timers.Timer(m_scaleMix1.PumpStopDelay * 1000);
                m_pumpStopDelayTimer.AutoReset = false;
                m_pumpStopDelayTimer.Elapsed += new ElapsedEventHandler(m_pumpStopDelayTimer_Elapsed);
                m_pumpStopDelayTimer.Start();
            }
            else
            {
                m_waitingForPumpStopDelay = false;
            }
            // With no delay the flag is already false and the loop is skipped. Otherwise it runs
            // until the timer handler clears the flag, or until a stop request throws.
            while (m_waitingForPumpStopDelay)
            {
                if (m_shouldBeRunning == false) { throw new StopProgramLineException("m_shouldBeRunning == false"); }
                Thread.Sleep(LEGAL_FEEDING_AMOUNT_BELOW_MININTANK);
            }
            // Kill timer
            if (m_pumpStopDelayTimer != null)
            {
                // This is null when no delay timer was made, which is why the check above is
                // needed.
                m_pumpStopDelayTimer.Stop();
                m_pumpStopDelayTimer.Close();
                m_pumpStopDelayTimer = null;
            }
            // All outputs below are added to this single message and switched together by one
            // executeIOMsg call.
            IOMsg ioMsg = new IOMsg();
            ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();
            ioMsg = ScaleEquipment_BC.Instance.addThrottleValve(m_scaleMix1.Id, THROTTLE_VALVE.CLOSE, ioMsg);
            ioMsg = ScaleEquipment_BC.Instance.addMixingTankValve(m_scaleMix1.Id, false, ioMsg);
            // Only the output for the direction in use is released. BOTH releases the forward and
            // backward outputs together. A direction with no case here adds nothing for this
            // scale.
            switch (m_pumpDirection)
            {
                case PUMP_DIRECTION.FORWARD:
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionForward(m_scaleMix1.Id, false, ioMsg);
                    break;
                case PUMP_DIRECTION.BACKWARD:
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionBackward(m_scaleMix1.Id, false, ioMsg);
                    break;
                case PUMP_DIRECTION.BYPASS:
                    ioMsg = ScaleEquipment_BC.Instance.addByPassValve(m_scaleMix1.Id, false, ioMsg);
                    break;
                case PUMP_DIRECTION.BOTH://Could not be taken from database, but may be needed later !
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionForward(m_scaleMix1.Id, false, ioMsg);
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionBackward(m_scaleMix1.Id, false, ioMsg);
                    break;
            }

            // Scale 2 gets the same throttle, tank valve and direction release as scale 1.
            ioMsg = ScaleEquipment_BC.Instance.addThrottleValve(m_scaleMix2.Id, THROTTLE_VALVE.CLOSE, ioMsg);
            ioMsg = ScaleEquipment_BC.Instance.addMixingTankValve(m_scaleMix2.Id, false, ioMsg);
            switch (m_pumpDirection)
            {
                case PUMP_DIRECTION.FORWARD:
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionForward(m_scaleMix2.Id, false, ioMsg);
                    break;
                case PUMP_DIRECTION.BACKWARD:
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionBackward(m_scaleMix2.Id, false, ioMsg);
                    break;
                case PUMP_DIRECTION.BYPASS:
                    ioMsg = ScaleEquipment_BC.Instance.addByPassValve(m_scaleMix2.Id, false, ioMsg);
                    break;
                case PUMP_DIRECTION.BOTH://Could not be taken from database, but may be needed later !
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionForward(m_scaleMix2.Id, false, ioMsg);
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionBackward(m_scaleMix2.Id, false, ioMsg);
                    break;
            }
            // All eight pipe valves, the secondary pipe's included, are addressed with
            // PIPE_MIX_NUMBER.MIX_1. This matches the Secondary...Mix1 GUI flags cleared below.
            ioMsg = PipeEquipment_BC.Instance.addPipeValve(primaryPipe.Id, PIPE_VALVE_TYPE.FLOWVALVE, PIPE_VALVE_POSITION.DECENTRAL, PIPE_MIX_NUMBER.MIX_1, false, ioMsg);
            ioMsg = PipeEquipment_BC.Instance.addPipeValve(primaryPipe.Id, PIPE_VALVE_TYPE.FLOWVALVE, PIPE_VALVE_POSITION.CENTRAL, PIPE_MIX_NUMBER.MIX_1, false, ioMsg);
            ioMsg = PipeEquipment_BC.Instance.addPipeValve(primaryPipe.Id, PIPE_VALVE_TYPE.RECIRCVALVE, PIPE_VALVE_POSITION.DECENTRAL, PIPE_MIX_NUMBER.MIX_1, false, ioMsg);
            ioMsg = PipeEquipment_BC.Instance.addPipeValve(primaryPipe.Id, PIPE_VALVE_TYPE.RECIRCVALVE, PIPE_VALVE_POSITION.CENTRAL, PIPE_MIX_NUMBER.MIX_1, false, ioMsg);
            ioMsg = PipeEquipment_BC.Instance.addPipeValve(secondaryPipe.Id, PIPE_VALVE_TYPE.FLOWVALVE, PIPE_VALVE_POSITION.DECENTRAL, PIPE_MIX_NUMBER.MIX_1, false, ioMsg);
            ioMsg = PipeEquipment_BC.Instance.addPipeValve(secondaryPipe.Id, PIPE_VALVE_TYPE.FLOWVALVE, PIPE_VALVE_POSITION.CENTRAL, PIPE_MIX_NUMBER.MIX_1, false, ioMsg);
            ioMsg = PipeEquipment_BC.Instance.addPipeValve(secondaryPipe.Id, PIPE_VALVE_TYPE.RECIRCVALVE, PIPE_VALVE_POSITION.DECENTRAL, PIPE_MIX_NUMBER.MIX_1, false, ioMsg);
            ioMsg = PipeEquipment_BC.Instance.addPipeValve(secondaryPipe.Id, PIPE_VALVE_TYPE.RECIRCVALVE, PIPE_VALVE_POSITION.CENTRAL, PIPE_MIX_NUMBER.MIX_1, false, ioMsg);
            executeIOMsg(ioMsg);

            // The GUI flags are cleared only after executeIOMsg has returned, so a failure there
            // leaves them as they were.
            m_equipmentMessage.ThrottleValveActive = false;
            m_equipmentMessage.MixingtankValveActive = false;
            m_equipmentMessage.CentralFlowValveMix1Active = false;
            m_equipmentMessage.DecentralFlowValveMix1Active = false;
            m_equipmentMessage.CentralRecirculationValveMix1Active = false;
            m_equipmentMessage.DecentralRecirculationValveMix1Active = false;
            m_equipmentMessage.SecondaryThrottleValveActive = false;
            m_equipmentMessage.SecondaryMixingtankValveActive = false;
            m_equipmentMessage.SecondaryCentralRecirculationValveMix1Active = false;
            m_equipmentMessage.SecondaryDecentralRecirculationValveMix1Active = false;
            m_equipmentMessage.SecondaryCentralFlowValveMix1Active = false;
            m_equipmentMessage.SecondaryDecentralFlowValveMix1Active = false;
            informGui(m_equipmentMessage);
        }
        #endregion
    }
}
