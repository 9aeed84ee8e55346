/*
 * Feeds one pen from two scales at once, each scale supplying its own mix through its own pipe in
 * the pen's mix percentages. The method sets a weight threshold on each scale under event ids 1
 * and 2, starts the pumps, valves, throttle valves and flow monitors, and then polls until both
 * event flags are true. For a mix with a zero share the flag is set here; otherwise it is set by
 * code outside this method. Partial amounts kept in the persistent program line state let a
 * stopped run resume with only the remainder. Once both mixes are done it ends monitoring, handles
 * the afterflow wait and recirculation, runs the pause period and registers the feeding.
 */
using System;
using SMSGateway;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using System.Linq;
using System.Threading;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class UniversalDistribution_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver, IIOMessageObserver
    {
        /// <summary>
        /// Blocks the calling thread until both mixes are done, or throws StopProgramLineException
        /// once m_shouldBeRunning is false; primaryPipe serves mix 1 (m_scaleMix1) and
        /// secondaryPipe serves mix 2 (m_scaleMix2).
        /// </summary>
        private void feedPenDualPipe(FeedingPenData feedingPenData, Pipe primaryPipe, Pipe secondaryPipe)
        {
            LogToFile.Instance.logALineToFile("Distribution - Start distribution to pen : " + feedingPenData.Pen.Id, true);
            double mix1ActualContentKg = 0;
            double mix2ActualContentKg = 0;
            double thresholdMix1 = 0;
            double thresholdMix2 = 0;
            double distributionAmount = 0;

            // These are fields shared with the rest of the class, so they are cleared here;
            // otherwise they would keep the values left by the previous pen.
            m_eventId = 0;
            m_pauseTimeBetweenFeedingValve = 0;
            m_calculatedDistributionTimeInSec = 0;

            FeedingValve lastFeedingValve = null;
            m_correction = 0;
            m_activeFeedingPenData = feedingPenData;
            // The next pen is looked up among the pens on this pipe, relative to the pen being fed
            // now.
            m_nextFeedingPenData = getNextFeedingPenData(m_feedingPenDataOnPipeAL, feedingPenData.Pen);
            m_penNoXXXXQuantityTooSmall = false;
            m_startRecirculationMix1 = false;
            m_startRecirculationMix2 = false;

            bool firstPen = false;
            // With residue-free distribution the flag passed to isFirstPenOnPipe is true.
            if (m_residueFree == RESIDUE_FREE.YES)
                firstPen = true;

            if (isFirstPenOnPipe(feedingPenData.Pen, m_pensIncludedInDistributionAL, firstPen))
            {
                // Only the first pen on the pipe gets a correction, and only for sign '+' or '-';
                // any other sign leaves it 0. With '+' and 5 kg the baseline below drops by 5 kg,
                // so 5 kg more is pumped; with '-' 5 kg less is pumped.
                if (primaryPipe.SignForCorrection == '+')
                    m_correction = primaryPipe.CorrectionOnFirstFeedValveKg;
                else if (primaryPipe.SignForCorrection == '-')
                    m_correction = -primaryPipe.CorrectionOnFirstFeedValveKg;
            }

            // The raw scale contents, before correction, are persisted before any pumping starts.
            m_persistentProgramLineState.Double11 = m_scaleMix1.ActualContentKg;
            m_persistentProgramLineState.Double14 = m_scaleMix2.ActualContentKg;

            savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);

            // The baseline weights are the scale contents shifted by the correction; every later
            // distributed amount is measured from them.
            mix1ActualContentKg = m_scaleMix1.ActualContentKg - m_correction;
            mix2ActualContentKg = m_scaleMix2.ActualContentKg - m_correction;
            m_primaryAfterflow = feedingPenData.FeedingValveToPen.AfterflowInKg;
            m_secondaryAfterflow = feedingPenData.FeedingValveToPen.SecondaryAfterflowInKg;
            // Double12 and Double15 hold what was already distributed to this pen by an earlier,
            // stopped run, as accumulated in the stop branch below; the threshold variables hold
            // these amounts only until they are overwritten below.
            thresholdMix1 = m_persistentProgramLineState.Double12;
            thresholdMix2 = m_persistentProgramLineState.Double15;

            distributionAmount = feedingPenData.Pen.DistributionQuantityKg;
            LogToFile.Instance.logALineToFile("Distribution - distributionAmount : " + distributionAmount + " kg", true);
            LogToFile.Instance.logALineToFile("Distribution - Mix1 percent : " + feedingPenData.Mix1Percent + " %", true);
            LogToFile.Instance.logALineToFile("Distribution - Mix1 amount  : " + distributionAmount * feedingPenData.Mix1Percent / 100 + " kg", true);
            LogToFile.Instance.logALineToFile("Distribution - Mix2 percent : " + feedingPenData.Mix2Percent + " %", true);
            LogToFile.Instance.logALineToFile("Distribution - Mix2 amount  : " + distributionAmount * feedingPenData.Mix2Percent / 100 + " kg", true);

            //set the setpoint to show in the equipment flow
            m_setpoint = feedingPenData.Pen.DistributionQuantityKg;

            //calculate the aprox time to distribute
            m_calculatedDistributionTimeInSec = ((double)feedingPenData.Pen.DistributionQuantityKg) / primaryPipe.FeedDistributionRate;
            // The estimate above is the quantity divided by the primary pipe rate, e.g. 100 kg at
            // 0.5 kg/sec gives 200 sec; it is floating point division, so a zero rate gives
            // Infinity or NaN rather than an exception.
            LogToFile.Instance.logALineToFile("Distribution - calculated distribution time : " + m_calculatedDistributionTimeInSec + " sec", true);

            // Threshold = baseline minus what is still to be pumped. Example: baseline 500 kg, 100
            // kg at 60 % gives 60 kg, 10 kg already fed, afterflow 2 kg: 500 - (60 - 10 - 2) = 452
            // kg, so the event fires after 48 kg and the afterflow brings the total to 60 kg.
            thresholdMix1 = mix1ActualContentKg - (distributionAmount * feedingPenData.Mix1Percent / 100 - thresholdMix1 - m_primaryAfterflow);
            thresholdMix2 = mix2ActualContentKg - (distributionAmount * feedingPenData.Mix2Percent / 100 - thresholdMix2 - m_secondaryAfterflow);

            int eventIdMix1 = 1;
            int eventIdMix2 = 2;

            Result res;
            // Without a section the pause time stays 0, which later skips the afterflow wait and
            // always closes recirculation. A failed lookup throws before any pump is started.
            if (feedingPenData.Pen.Section_Id > 0)
            {
                res = SectionHolder.Instance.getSection(feedingPenData.Pen.Section_Id);
                if (!res.Succeed)
                    throw new GetObjectFailedException("Get section with id : " + feedingPenData.Pen.Section_Id + " failed");

                m_pauseTimeBetweenFeedingValve = ((Section)res.EntityObject).PauseTimeBetweenPens;
            }

            // Both pumps are started whatever the mix shares are; a mix with a zero share goes to
            // recirculation in the first poll.
            FeedPumpStartStop_BW.Instance.startFeedPump(m_scaleMix1.Id, primaryPipe.DigitalFeedPumpSpeed, feedingPenData.FeedingValveToPen.AnalogPumpeSpeedMix1);
            FeedPumpStartStop_BW.Instance.startFeedPump(m_scaleMix2.Id, secondaryPipe.DigitalFeedPumpSpeed, feedingPenData.FeedingValveToPen.AnalogPumpeSpeedMix2);

            m_equipmentMessage.FeedPumpActive = true;
            m_equipmentMessage.SecondaryFeedPumpActive = true;
            informGui(m_equipmentMessage);

            LogToFile.Instance.logALineToFile("Distribution - start analog pump speed mix 1: " + feedingPenData.FeedingValveToPen.AnalogPumpeSpeedMix1, true);
            LogToFile.Instance.logALineToFile("Distribution - start analog pump speed mix 2: " + feedingPenData.FeedingValveToPen.AnalogPumpeSpeedMix2, true);

            // For the first pen there is no previous pen, so a null valve is passed and only the
            // new valves are switched.
            if (m_lastFeedingPenData != null)
            {
                lastFeedingValve = m_lastFeedingPenData.FeedingValveToPen;
            }

            //lukker evt. forrige pens fodringsventil samt åbner valgte fodrings ventiler
            changeFeedingValveDualPipe(lastFeedingValve, feedingPenData.FeedingValveToPen, feedingPenData.Mix1Percent, feedingPenData.Mix2Percent);

            // Both wanted flow rates are derived from the mix percentages and the two pipe rates,
            // and they drive the throttle valves and the analog pump flow rates below.
            double wantedFlowRateMix1;
            double wantedFlowRateMix2;
            //calculate the wanted flow rates based on the mix percentage
            calculateFlowRateForDualPipeDistribution(feedingPenData.Mix1Percent, feedingPenData.Mix2Percent, primaryPipe.FeedDistributionRate, secondaryPipe.FeedDistributionRate, out wantedFlowRateMix1, out wantedFlowRateMix2);

            LogToFile.Instance.logALineToFile("Distribution - wanted mix1 flow rate : " + wantedFlowRateMix1 + " kg/sec", true);
            LogToFile.Instance.logALineToFile("Distribution - wanted mix2 flow rate : " + wantedFlowRateMix2 + " kg/sec", true);

            //calculate throttle valve position
            THROTTLE_VALVE throttleValveMix1 = DualPipeSettingsHolder.Instance.getThrottleValveSetting(wantedFlowRateMix1);
            THROTTLE_VALVE throttleValveMix2 = DualPipeSettingsHolder.Instance.getThrottleValveSetting(wantedFlowRateMix2);

            LogToFile.Instance.logALineToFile("Distribution - Throttle valve mix1 : " + throttleValveMix1, true);
            LogToFile.Instance.logALineToFile("Distribution - Throttle valve mix2 : " + throttleValveMix2, true);

            //set the throttel valve from the wanted flow rate
            IOMsg ioMsgRestartMeasureScale1 = new IOMsg();
            // A single IO message carries the throttle valve settings for both scales and is
            // executed once, so both valves are set by one request.
            ioMsgRestartMeasureScale1.Id = UniqueIdCreater.Instance.getUniqueId();
            ScaleEquipment_BC.Instance.addThrottleValve(m_scaleMix1.Id, throttleValveMix1, ioMsgRestartMeasureScale1);
            ScaleEquipment_BC.Instance.addThrottleValve(m_scaleMix2.Id, throttleValveMix2, ioMsgRestartMeasureScale1);
            LogToFile.Instance.logALineToFile("Throttle valves", false);
            executeIOMsg(ioMsgRestartMeasureScale1);

            //Get the min and max pump value for the system (Fx 3,2V and 10V)
            double m_minValue = ((SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.ANALOG_MIN_VALUE).EntityObject).DoubleValue;
            double m_maxValue = ((SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.ANALOG_MAX_VALUE).EntityObject).DoubleValue;
            int realSpeedMix1 = (int)((wantedFlowRateMix1 - m_minValue) * (100 / (m_maxValue - m_minValue)));
            int realSpeedMix2 = (int)((wantedFlowRateMix2 - m_minValue) * (100 / (m_maxValue - m_minValue)));
            LogToFile.Instance.logALineToFile("Distribution - calc start analog pump speed Mix1 : " + realSpeedMix1, true);
            LogToFile.Instance.logALineToFile("Distribution - calc start analog pump speed Mix2 : " + realSpeedMix2, true);

            //Set the speed based on the mix value
            if (feedingPenData.Mix1Percent > 0)
            {
                // Only a mix with a positive share gets a wanted flow rate; the removals after the
                // loop run for both scales regardless.
                EntityUpdater.Instance.setWantedFlowRateToScaleAnalogPump(m_scaleMix1.Id, wantedFlowRateMix1, feedingPenData.FeedingValveToPen.AnalogPumpeSpeedMix1);
            }

            if (feedingPenData.Mix2Percent > 0)
            {
                EntityUpdater.Instance.setWantedFlowRateToScaleAnalogPump(m_scaleMix2.Id, wantedFlowRateMix2, feedingPenData.FeedingValveToPen.AnalogPumpeSpeedMix2);
            }

            //sæt flowRateMonitor til at holde øje med feedingstiden og pulsmængden
            m_flowRateMonitorMix1 = null;
            // The monitors are cleared first so that the later stop calls skip a mix that has no
            // monitor for this pen.
            m_flowRateMonitorMix2 = null;
            if (feedingPenData.Mix1Percent > 0)
            {
                m_flowRateMonitorMix1 = new FlowRateMonitor(m_scaleMix1, feedingPenData.Pen.Id, m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, m_programLine.Type);
                m_flowRateMonitorMix1.start();
            }
            if (feedingPenData.Mix2Percent > 0)
            {
                m_flowRateMonitorMix2 = new FlowRateMonitor(m_scaleMix2, feedingPenData.Pen.Id, m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, m_programLine.Type);
                m_flowRateMonitorMix2.start();
            }
            // Start time of the distribution for this pen, read elsewhere in the class.
            m_distributionStartTime = DateTime.Now;

            if (feedingPenData.Mix1Percent > 0)
            {
                m_equipmentMessage.FeedingValveActive = true;
            }
            if (feedingPenData.Mix2Percent > 0)
            {
                m_equipmentMessage.SecondaryFeedingValveActive = true;
            }

            informGui(m_equipmentMessage);

            // The event flags are reset only after this call and before any threshold is set, so a
            // true value left from the previous pen cannot end the wait loop at once.
            closeFeedingValveOnesAtEventDualPipe(feedingPenData.FeedingValveToPen, feedingPenData.Mix1Percent, feedingPenData.Mix2Percent, eventIdMix1, eventIdMix2);
            m_event1Succeeded = false;
            m_event2Succeeded = false;

            if (feedingPenData.Mix1Percent > 0)
            {
                setThresholdToScale(m_scaleMix1, thresholdMix1, eventIdMix1);
            }
            else
            {
                // A mix with a zero share counts as done at once: no afterflow to measure, its
                // weight after threshold is its baseline and its done time is now.
                m_event1Succeeded = true;
                m_doneMeasuringAfterflowMix1 = true;
                m_weightAfterThresholdMix1 = mix1ActualContentKg;
                m_feedingMix1Done = DateTime.Now;
            }
            if (feedingPenData.Mix2Percent > 0)
            {
                setThresholdToScale(m_scaleMix2, thresholdMix2, eventIdMix2);
            }
            else
            {
                m_event2Succeeded = true;
                m_doneMeasuringAfterflowMix2 = true;
                m_weightAfterThresholdMix2 = mix2ActualContentKg;
                m_feedingMix2Done = DateTime.Now;
            }

            if (feedingPenData.Mix1Percent <= 0)
            {
                // A mix with a zero share is sent to recirculation in the first pass of the loop.
                m_startRecirculationMix1 = true;
            }
            if (feedingPenData.Mix2Percent <= 0)
            {
                m_startRecirculationMix2 = true;
            }

            DateTime lastSendDistributionMessage = DateTime.Now;
            DateTime now = DateTime.Now;

            // Amount fed to this pen so far = baseline minus current contents plus the earlier
            // partial amount. At the start this is Double12 minus the correction, e.g. 10 - 5 = 5
            // kg.
            double chosenPenDistributedK1 = mix1ActualContentKg - m_scaleMix1.ActualContentKg + m_persistentProgramLineState.Double12;
            double chosenPenDistributedK2 = mix2ActualContentKg - m_scaleMix2.ActualContentKg + m_persistentProgramLineState.Double15;
            // Target and fed amounts are truncated to whole kg for the message, e.g. 100 kg at 33
            // % gives 33.
            this.sendDistributionMessage(feedingPenData.Pen.Id, (int)(feedingPenData.Pen.DistributionQuantityKg * feedingPenData.Mix1Percent / 100), (int)chosenPenDistributedK1, feedingPenData.Pen.Section_Id, feedingPenData.FeedingValveToPen.AfterflowInKg, (int)(feedingPenData.Pen.DistributionQuantityKg * feedingPenData.Mix2Percent / 100), (int)chosenPenDistributedK2, feedingPenData.FeedingValveToPen.SecondaryAfterflowInKg);

            // Polls until both events are done; each pass checks for stop, sends progress, starts
            // pending recirculation and sleeps.
            while (!m_event1Succeeded || !m_event2Succeeded)//vent på event1 og event2 sker
            {
                if (!m_shouldBeRunning)
                {
                    // On stop, what was pumped so far is measured from the baseline, and the
                    // afterflow is added only when more than the afterflow was pumped. Example:
                    // baseline 500, now 470, afterflow 2: 30 > 2, so 32 kg; with 1 kg pumped only
                    // 1 kg is counted.
                    double amountMix1 = mix1ActualContentKg - m_scaleMix1.ActualContentKg;
                    if (amountMix1 > m_primaryAfterflow)
                    {
                        amountMix1 += m_primaryAfterflow;
                    }
                    double amountMix2 = mix2ActualContentKg - m_scaleMix2.ActualContentKg;
                    if (amountMix2 > m_secondaryAfterflow)
                    {
                        amountMix2 += m_secondaryAfterflow;
                    }
                    // The partial amounts are added to the persisted totals, so a later run lowers
                    // its remaining quantity by them in the threshold formula.
                    m_persistentProgramLineState.Double12 += amountMix1;
                    m_persistentProgramLineState.Double15 += amountMix2;

                    this.savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);

                    EntityUpdater.Instance.removeWantedFlowRateFromScaleAnalogPump(m_scaleMix1.Id);
                    EntityUpdater.Instance.removeWantedFlowRateFromScaleAnalogPump(m_scaleMix2.Id);

                    if (m_flowRateMonitorMix1 != null)
                        m_flowRateMonitorMix1.stop();

                    if (m_flowRateMonitorMix2 != null)
                        m_flowRateMonitorMix2.stop();

                    // The event timers are stopped, closed and cleared before the exception leaves
                    // the method, as is done after a normal finish.
                    if (m_event1SucceededTimer != null)
                    {
                        m_event1SucceededTimer.Stop();
                        m_event1SucceededTimer.Close();
                        m_event1SucceededTimer = null;
                    }
                    if (m_event2SucceededTimer != null)
                    {
                        m_event2SucceededTimer.Stop();
                        m_event2SucceededTimer.Close();
                        m_event2SucceededTimer = null;
                    }

                    // The exception ends distribution for this pen; the pumps and valves are left
                    // to the caller.
                    throw new StopProgramLineException("m_shouldBeRunning == false");
                }

                //lav en besked hvert sekund med, leverandør, pen, mængde, og section id
                now = DateTime.Now;
                // Progress is sent when at least one second has passed since the last message;
                // since the check happens once per poll, the gap can be longer than one second.
                if (now.Subtract(lastSendDistributionMessage).TotalSeconds >= 1)
                {
                    chosenPenDistributedK1 = mix1ActualContentKg - m_scaleMix1.ActualContentKg + m_persistentProgramLineState.Double12;
                    chosenPenDistributedK2 = mix2ActualContentKg - m_scaleMix2.ActualContentKg + m_persistentProgramLineState.Double15;
                    this.sendDistributionMessage(feedingPenData.Pen.Id, (int)(distributionAmount * feedingPenData.Mix1Percent / 100), (int)chosenPenDistributedK1, feedingPenData.Pen.Section_Id, feedingPenData.FeedingValveToPen.AfterflowInKg, (int)(distributionAmount * feedingPenData.Mix2Percent / 100), (int)chosenPenDistributedK2, feedingPenData.FeedingValveToPen.SecondaryAfterflowInKg);
                    lastSendDistributionMessage = now;
                }

                // Runs once per request: the flag is cleared and the open valve is remembered, so
                // recirculation is closed after the loop. The monitor and wanted flow rate are
                // removed first, so the recirculating pump is not driven to a feeding flow rate.
                if (m_startRecirculationMix1)
                {
                    LogToFile.Instance.logALineToFile("Distribution - Start recirculation mix1", true);
                    if (m_flowRateMonitorMix1 != null)
                        m_flowRateMonitorMix1.stop();

                    EntityUpdater.Instance.removeWantedFlowRateFromScaleAnalogPump(m_scaleMix1.Id);
                    recirculateDualPipe(m_scaleMix1, primaryPipe, true, PIPE_MIX_NUMBER.MIX_1);
                    m_startRecirculationMix1 = false;
                    m_recirculationValveMix1Open = true;
                }
                if (m_startRecirculationMix2)
                {
                    LogToFile.Instance.logALineToFile("Distribution - Start recirculation mix2", true);
                    if (m_flowRateMonitorMix2 != null)
                        m_flowRateMonitorMix2.stop();

                    EntityUpdater.Instance.removeWantedFlowRateFromScaleAnalogPump(m_scaleMix2.Id);
                    recirculateDualPipe(m_scaleMix2, secondaryPipe, true, PIPE_MIX_NUMBER.MIX_2);

                    m_startRecirculationMix2 = false;
                    m_recirculationValveMix2Open = true;
                }

                KeepPumpMix1Running = true;
                KeepPumpMix2Running = true;
                // Sleeps LEGAL_FEEDING_AMOUNT_BELOW_MININTANK milliseconds between polls.
                Thread.Sleep(LEGAL_FEEDING_AMOUNT_BELOW_MININTANK);
            }

            // Normal finish: the same teardown as in the stop branch, but without changing the
            // persisted partial amounts.
            EntityUpdater.Instance.removeWantedFlowRateFromScaleAnalogPump(m_scaleMix1.Id);
            EntityUpdater.Instance.removeWantedFlowRateFromScaleAnalogPump(m_scaleMix2.Id);

            if (m_flowRateMonitorMix1 != null)
                m_flowRateMonitorMix1.stop();

            if (m_flowRateMonitorMix2 != null)
                m_flowRateMonitorMix2.stop();

            if (m_event1SucceededTimer != null)
            {
                m_event1SucceededTimer.Stop();
                m_event1SucceededTimer.Close();
                m_event1SucceededTimer = null;
            }
            if (m_event2SucceededTimer != null)
            {
                m_event2SucceededTimer.Stop();
                m_event2SucceededTimer.Close();
                m_event2SucceededTimer = null;
            }

            //Log periode - starter på næste mens evt efter en timeInterval
            if (m_pauseBetweenFeedingValves == PAUSE_BETWEEN_FEEDINGVALVES.TIME_BEFORE_RECIRCULATION_OPEN && m_pauseTimeBetweenFeedingValve > 0)
            {
                // Only in TIME_BEFORE_RECIRCULATION_OPEN mode with a positive pause time is the
                // afterflow measuring waited for before recirculation is closed.
                waitForAfterflowMeasuring();
            }

            //sæt tilbage recirculation
            if (m_recirculationValveMix1Open && (m_pauseBetweenFeedingValves != PAUSE_BETWEEN_FEEDINGVALVES.BEFORE_FEEDING_VALVE_OPEN || m_pauseTimeBetweenFeedingValve <= 0))
            {
                // Recirculation is closed here unless the mode is BEFORE_FEEDING_VALVE_OPEN with a
                // positive pause time; then the valve stays open and the open flag stays true
                // going into the pause period.
                LogToFile.Instance.logALineToFile("Distribution - Stop recirculation mix1", true);
                recirculateDualPipe(m_scaleMix1, primaryPipe, false, PIPE_MIX_NUMBER.MIX_1);
                m_recirculationValveMix1Open = false;
            }
            if (m_recirculationValveMix2Open && (m_pauseBetweenFeedingValves != PAUSE_BETWEEN_FEEDINGVALVES.BEFORE_FEEDING_VALVE_OPEN || m_pauseTimeBetweenFeedingValve <= 0))
            {
                LogToFile.Instance.logALineToFile("Distribution - Stop recirculation mix2", true);
                recirculateDualPipe(m_scaleMix2, secondaryPipe, false, PIPE_MIX_NUMBER.MIX_2);
                m_recirculationValveMix2Open = false;
            }
            //Pause periode

            performPausePeriodeDualPipe(feedingPenData, primaryPipe, secondaryPipe);

            // The feeding is registered from the corrected baselines, the weights after the
            // thresholds, both afterflows and the correction used for this pen.
            registerFeedingToPenDualPipe(feedingPenData, feedingPenData.Pen, primaryPipe, secondaryPipe, mix1ActualContentKg, mix2ActualContentKg, m_weightAfterThresholdMix1, m_weightAfterThresholdMix2, m_primaryAfterflow, m_secondaryAfterflow, m_correction);
        }

    }

}
