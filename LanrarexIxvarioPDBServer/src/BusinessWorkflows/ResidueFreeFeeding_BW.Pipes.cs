/*
 * Feeds pens from a scale without leaving residue. The pipes that serve the pens are grouped into
 * feeding sequences. Each sequence gets its valves and the feed pump set up, is fed, and is
 * removed once no pens remain on it, and the equipment is stopped after the last one.
 * startDistributionToPensResidueFree drives the flow: it checks once that the scale holds enough
 * feed, checks pipe linkage, then calls splitPipesInFeedingSeqs, whose returned stack and sequence
 * list are consumed together (Pop with RemoveAt(0)). The two prepare methods open valves and start
 * the pump for a group of pipes, and stopEquipmentForResidueFreeFeeding closes them, with shared
 * state in fields such as m_equipmentMessage (flags mirrored to the GUI) and m_shouldBeRunning
 * (aborts waits and the run).
 */
using System;
using System.Collections;
using System.Threading;
using System.Timers;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using System.Collections.Generic;
using Math = System.Math;


namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class ResidueFreeFeeding_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver, IIOMessageObserver  {

        #region InternalInterfaceMethods
        /// <summary>
        /// Groups the pipes in pipesHT into feeding sequences, walking from the highest pipe id
        /// below 999 downward. Returns one ArrayList of pipes per sequence on a stack whose top is
        /// the highest-id group, and fills feedingSequenceAL in the same order, so index 0 of the
        /// list describes the stack's top. Empty input gives an empty stack and an empty list.
        /// </summary>
        private Stack splitPipesInFeedingSeqs(Hashtable pipesHT, out ArrayList feedingSequenceAL) {
            feedingSequenceAL = new ArrayList();
            FeedingSequence feedingSeq = null;
            var seqCounter = 1;
            var maxPipeId = 0;
            Stack feedingSeqStack = new Stack();
            if (pipesHT.Count > 0) {
                var pipe = getHighestPipeId(pipesHT, 999);
                maxPipeId = pipe.Id;
                var minPipeId = getLowestPipe(pipesHT, 0).Id;
                while(pipe != null) {
                    ArrayList pipeToFeedFlexibleOffAL = new ArrayList();
                    pipeToFeedFlexibleOffAL.Add(pipe);
                    // Unless feeding is split per pipe, the group keeps growing while the table
                    // holds the current pipe's NextPipeId; the pipe added is the next lower id in
                    // the table, as found by getHighestPipeId. With SplitFeedingPrPipe set, every
                    // pipe becomes its own sequence.
                    while (!m_programLine.SplitFeedingPrPipe && pipesHT.ContainsKey(pipe.NextPipeId)) {
                        pipe = getHighestPipeId(pipesHT, pipe.Id);
                        pipeToFeedFlexibleOffAL.Add(pipe);
                    }
                    // Group volume: the first pipe counts its PipeVolume, each later pipe adds
                    // FlowVolume and PipeVolume, and every pipe except the last adds
                    // RecirculationVolume. Example: pipe 5 (PipeVolume 10, RecirculationVolume 2)
                    // then pipe 4 (FlowVolume 3, PipeVolume 8) gives 10 + 2 + 3 + 8 = 23 litres; a
                    // single pipe gives only its PipeVolume.
                    double feedingVolumeLiter = 0.0;
                    Pipe pipeToFeedFlexibleOff = null;
                    for (int i = 0; i < pipeToFeedFlexibleOffAL.Count; i++) {
                        pipeToFeedFlexibleOff = (Pipe)pipeToFeedFlexibleOffAL[i];
                        if (i > 0) {
                            feedingVolumeLiter += pipeToFeedFlexibleOff.FlowVolume;
                        }
                        feedingVolumeLiter += pipeToFeedFlexibleOff.PipeVolume;
                        if (i < pipeToFeedFlexibleOffAL.Count - 1) {
                            feedingVolumeLiter += pipeToFeedFlexibleOff.RecirculationVolume;
                        }
                    }
                    // The sequence's feed weight is the sum of DistributionQuantityKg over all
                    // pens whose pipe is in this group.
                    ArrayList pensData = getPensToPipes(pipeToFeedFlexibleOffAL, m_allFeedingPenDataAL);
                    double kgOfFeedOnPipe = 0;
                    foreach (FeedingPenData feedingPenData in pensData) {
                        kgOfFeedOnPipe += feedingPenData.Pen.DistributionQuantityKg;
                    }
                    // Here pipe is the lowest-id pipe of the group, while maxPipeId is the highest
                    // id over all pipes, not only this group.
                    feedingSeq = new FeedingSequence(seqCounter, maxPipeId, pipe.Id, feedingVolumeLiter, kgOfFeedOnPipe);
                    feedingSequenceAL.Add(feedingSeq);
                    seqCounter++;
                    feedingSeqStack.Push(pipeToFeedFlexibleOffAL);
                    // Continues with the next pipe below the group's lowest id; null, when no
                    // lower id exists, ends the loop.
                    pipe = getHighestPipeId(pipesHT, pipe.Id);
                }
                // Groups were pushed highest first, so the lowest group was on top; reversing puts
                // the highest-id group on top, matching the order of feedingSequenceAL.
                Stack reversedFeedingSeqStack = new Stack();
                while (feedingSeqStack.Count > 0) {
                    reversedFeedingSeqStack.Push(feedingSeqStack.Pop());
                }
                return reversedFeedingSeqStack;
            } else {
                return new Stack();
            }
        }

        /// <summary>
        /// Returns the largest pipe id in the table, or 0 when the table is empty.
        /// </summary>
        private int getLastPipeId(Hashtable pipesHT) {
            Pipe pipe = null;
            foreach(Pipe pipeInHT in pipesHT.Values) {
                if(pipe == null) {
                    pipe = pipeInHT;
                } else {
                    if(pipeInHT.Id > pipe.Id) {
                        pipe = pipeInHT;
                    }
                }
            }
            if(pipe != null) {
                return pipe.Id;
            }
            return 0;
        }

        /// <summary>
        /// Returns the pipe with the highest id strictly below maxPipeId, or null if none; called
        /// with 999, ids of 999 and above are never returned.
        /// </summary>
        private Pipe getHighestPipeId(Hashtable pipesHT, int maxPipeId) {
            Pipe pipeToReturn = null;
            foreach(Pipe pipeInHT in pipesHT.Values) {
                if(pipeInHT.Id < maxPipeId) {
                    if(pipeToReturn == null) {
                        pipeToReturn = pipeInHT;
                    } else {
                        if(pipeInHT.Id > pipeToReturn.Id) {
                            pipeToReturn = pipeInHT;
                        }
                    }
                }
            }
            return pipeToReturn;
        }

        /// <summary>
        /// Returns the pipe with the lowest id strictly above minValue, or null if none.
        /// </summary>
        private Pipe getLowestPipe(Hashtable pipesHT, int minValue) {
            Pipe pipeToReturn = null;
            foreach (Pipe pipeInHT in pipesHT.Values) {
                if (pipeInHT.Id > minValue) {
                    if (pipeToReturn == null) {
                        pipeToReturn = pipeInHT;
                    } else {
                        if (pipeInHT.Id < pipeToReturn.Id) {
                            pipeToReturn = pipeInHT;
                        }
                    }
                }
            }
            return pipeToReturn;
        }
        /// <summary>
        /// Keeps, in their original order, the entries of feedingPenDataAL whose pen PipeHolder
        /// locates on one of the given pipes. Hashtable.Add throws on a duplicate pipe id in
        /// pipesAL.
        /// </summary>
        private ArrayList getPensToPipes(ArrayList pipesAL, ArrayList feedingPenDataAL) {
            ArrayList returnAL = new ArrayList();
            Hashtable pipesHT = new Hashtable();
            foreach(Pipe pipe in pipesAL) {
                pipesHT.Add(pipe.Id, pipe);
            }
            foreach(FeedingPenData feedingPenData in feedingPenDataAL) {
                if(pipesHT.ContainsKey(((Pipe)PipeHolder.Instance.locatePipe(feedingPenData.Pen.Id).EntityObject).Id)) {
                    returnAL.Add(feedingPenData);
                }
            }
            return returnAL;
        }

        /// <summary>
        /// Stops the feed pump first and waits the scale's PumpStopDelay, then in one message
        /// closes the throttle and mixing tank valves, the direction valves, all four valves of
        /// each given pipe and the secondary scale's equipment, mirroring every change into
        /// m_equipmentMessage for the GUI.
        /// </summary>
        private void stopEquipmentForResidueFreeFeeding(Scale scale, ArrayList pipesAL) {
            IOMsg ioMsg = new IOMsg();
            ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();
            ioMsg = ScaleEquipment_BC.Instance.addDigitalFeedPumpSpeed(scale.Id, FEED_PUMP_SPEED.STOP, ioMsg);
            ioMsg = ScaleEquipment_BC.Instance.addAnalogFeedPump(scale.Id, 0, ioMsg);
            executeIOMsg(ioMsg);
            m_equipmentMessage.FeedPumpActive = false;
            informGui(m_equipmentMessage); 
            // Busy wait polled every LEGAL_CHANGE_BATCH_AMOUNT_BELOW_MININTANK milliseconds; if
            // the line is stopped during the wait, the exception is thrown before the second
            // message is built, so the valves and secondary scale equipment keep their state.
            DateTime startTimeWithPumpOff = DateTime.Now;
            while (DateTime.Now.Subtract(startTimeWithPumpOff).TotalSeconds < scale.PumpStopDelay) {
                if (!m_shouldBeRunning) {
                    throw new StopProgramLineException("ShouldBeRunning == false");
                }
                Thread.Sleep(LEGAL_CHANGE_BATCH_AMOUNT_BELOW_MININTANK);
            }
            ioMsg = new IOMsg();
            ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();
            ioMsg = ScaleEquipment_BC.Instance.addThrottleValve(scale.Id, THROTTLE_VALVE.CLOSE, ioMsg);
            ioMsg = ScaleEquipment_BC.Instance.addMixingTankValve(scale.Id, false, ioMsg);
            // Only the valves belonging to the current m_pumpDirection are closed, mirroring the
            // switch in the prepare methods.
            switch (m_pumpDirection) {
                case PUMP_DIRECTION.FORWARD:
                ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionForward(scale.Id, false, ioMsg);
                break;
                case PUMP_DIRECTION.BACKWARD:
                ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionBackward(scale.Id, false, ioMsg);
                break;
                case PUMP_DIRECTION.BYPASS:
                ioMsg = ScaleEquipment_BC.Instance.addByPassValve(scale.Id, false, ioMsg);
                break;
                case PUMP_DIRECTION.FORWARD_AND_BACKWARD:
                ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionForward(scale.Id, false, ioMsg);
                ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionBackward(scale.Id, false, ioMsg);
                break;
            }
            // All four valve combinations are closed. This covers the batch-change start, which
            // opens four, and the feeding start, which opens only the flow valves.
            foreach(Pipe pipe in pipesAL) {
                ioMsg = PipeEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FLOW, PIPE_VALVE_POSITION.CENTRAL, PIPE_MIX_NUMBER.MIX1, false, ioMsg);
                ioMsg = PipeEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FLOW, PIPE_VALVE_POSITION.DECENTRAL, PIPE_MIX_NUMBER.MIX1, false, ioMsg);
                ioMsg = PipeEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RECIRCULATION, PIPE_VALVE_POSITION.CENTRAL, PIPE_MIX_NUMBER.MIX1, false, ioMsg);
                ioMsg = PipeEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RECIRCULATION, PIPE_VALVE_POSITION.DECENTRAL, PIPE_MIX_NUMBER.MIX1, false, ioMsg);
            }
            ioMsg = ScaleEquipment_BC.Instance.addScaleEquipment(m_programLine.SecondaryScaleId, SCALE_DESCRIPTION.ILC_SKY, false, ioMsg);
            executeIOMsg(ioMsg);
            m_scaleAndPipeEquipmentRunning = false;
            m_equipmentMessage.MixingtankValveActive = false;
            m_equipmentMessage.ThrottleValveActive = false;
            m_equipmentMessage.CentralFlowValveMix1Active = false;
            m_equipmentMessage.DecentralFlowValveMix1Active = false;
            m_equipmentMessage.CentralRecirculationValveMix1Active = false;
            m_equipmentMessage.DecentralRecirculationValveMix1Active = false;
            informGui(m_equipmentMessage);
        }

        /// <summary>
        /// Sets up a batch change on a group of pipes: sends a CHANGING_BATCH status, closes the
        /// shutoff valve on the first sequence, then opens throttle, mixing tank, shutoff
        /// (controlled), direction valves and all four valves per pipe, starts the pump, pressure
        /// tests on the first sequence and switches on buffer tank equipment. Returns the scale
        /// content read before the valves opened; an empty pipesAL leaves pipeWithTheLowestId null
        /// at the pump start.
        /// </summary>
        private double preparePipesForChangeBatchOnPipe(Scale scale, ArrayList pipesAL, bool firstSeq) {
            m_equipmentMessage.ScaleId = scale.Id;
            double ActualScaleWeight;
            Pipe pipeWithTheLowestId = null;
            OperationMessage operationMessage;

            // The lowest-id pipe supplies the pump speeds and is the pipe that gets pressure
            // tested.
            foreach (Pipe pipe in pipesAL) {
                if (pipeWithTheLowestId == null || pipe.Id < pipeWithTheLowestId.Id) {
                    pipeWithTheLowestId = pipe;
                }
            }

            // The operation start time is rebuilt from ticks stored in the persisted state's
            // Long2.
            operationMessage = new OperationMessage(new DateTime(m_persistentProgramLineState.Long2), m_programLine.Type, PROGRAMLINE_STATUS_MESSAGE.CHANGING_BATCH, m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, scale.Id, m_programLine.DigitalAgitatorSpeed, 0, 0, 0);
            informGui(operationMessage);

            // Only the first sequence closes the shutoff valve before it is reopened in controlled
            // mode; later sequences skip this step.
            if (firstSeq) {
                LogToFile.Instance.logALineToFile(string.Format("Start close shutoff valve"), true);
                m_equipmentMessage.ShutOffValveActive = true;
                informGui(m_equipmentMessage);
                closeShutOffValve(scale.Id);
                LogToFile.Instance.logALineToFile("Stop shutoff valve", true);
                m_equipmentMessage.ShutOffValveActive = false;
                informGui(m_equipmentMessage);
            }

            foreach (Pipe pipe in pipesAL) {
                ProgramInterpreter.Instance.activateLightOnPipe(pipe);
            }

            IOMsg ioMsg = new IOMsg();
            ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();
            ioMsg = ScaleEquipment_BC.Instance.addThrottleValve(scale.Id, m_throttleValve, ioMsg);
            ioMsg = ScaleEquipment_BC.Instance.addMixingTankValve(scale.Id, true, ioMsg);
            ioMsg = ScaleEquipment_BC.Instance.addShutOffValve(scale.Id, SHUTOFF_VALVE.CONTROLLED, ioMsg);

            switch (m_pumpDirection) {
                case PUMP_DIRECTION.FORWARD:
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionForward(scale.Id, true, ioMsg);
                    break;
                case PUMP_DIRECTION.BACKWARD:
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionBackward(scale.Id, true, ioMsg);
                    break;
                case PUMP_DIRECTION.BYPASS:
                    ioMsg = ScaleEquipment_BC.Instance.addByPassValve(scale.Id, true, ioMsg);
                    break;
                case PUMP_DIRECTION.FORWARD_AND_BACKWARD:
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionForward(scale.Id, true, ioMsg);
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionBackward(scale.Id, true, ioMsg);
                    break;
            }
            foreach(Pipe pipe in pipesAL) {
                ioMsg = PipeEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FLOW, PIPE_VALVE_POSITION.CENTRAL, PIPE_MIX_NUMBER.MIX1, true, ioMsg);
                ioMsg = PipeEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FLOW, PIPE_VALVE_POSITION.DECENTRAL, PIPE_MIX_NUMBER.MIX1, true, ioMsg);
                ioMsg = PipeEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RECIRCULATION, PIPE_VALVE_POSITION.CENTRAL, PIPE_MIX_NUMBER.MIX1, true, ioMsg);
                ioMsg = PipeEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RECIRCULATION, PIPE_VALVE_POSITION.DECENTRAL, PIPE_MIX_NUMBER.MIX1, true, ioMsg);
            }
            m_equipmentMessage.CentralFlowValveMix1Active = true;
            m_equipmentMessage.DecentralFlowValveMix1Active = true;
            m_equipmentMessage.CentralRecirculationValveMix1Active = true;
            m_equipmentMessage.DecentralRecirculationValveMix1Active = true;
            m_equipmentMessage.ShutOffValveActive = true;
            // Weight is read before the valve message executes, so it is the content before any
            // feed leaves; it goes to the pressure test and is returned.
            ActualScaleWeight = scale.ActualContentKg;
            executeIOMsg(ioMsg);
            LogToFile.Instance.logALineToFile(string.Format("Start open shutoff valve"), true);

            // m_openingShutOffValve marks the opening phase and m_startAdjustingFlowSpeed is held
            // false; the 20000 ms timer has AutoReset false, so it fires once into
            // m_openingShutOffValveTimer_Elapsed. Each call creates a new timer and attaches the
            // handler to that new instance.
            m_openingShutOffValve = true;
            m_startAdjustingFlowSpeed = false;
            m_openingShutOffValveTimer = new System.Timers.Timer(20000);
            m_openingShutOffValveTimer.AutoReset = false;
            m_openingShutOffValveTimer.Elapsed += new ElapsedEventHandler(m_openingShutOffValveTimer_Elapsed);
            m_openingShutOffValveTimer.Start();
            
            m_equipmentMessage.ThrottleValveActive = true;

            m_equipmentMessage.MixingtankValveActive = true;
            informGui(m_equipmentMessage);
            // The pump starts only after the scale's pump start delay, with all valves already
            // open.
            waitForPumpStartDelay(scale);
            FeedPumpStartStop_BW.Instance.startFeedPump(scale.Id, pipeWithTheLowestId.DigitalFeedPumpSpeed, pipeWithTheLowestId.AnalogFeedPumpSpeed);
            m_equipmentMessage.FeedPumpActive = true;
            informGui(m_equipmentMessage);
            if (firstSeq) {
                presureTestPipe(scale, pipeWithTheLowestId, ActualScaleWeight);
            }

            ioMsg = new IOMsg();
            ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();
            // SwitchedToShoveScaleDone picks the shove tank buffer once the switch to the shove
            // scale is done, otherwise the feeding tank buffer.
            if (SwitchedToShoveScaleDone) {
                ioMsg = ScaleEquipment_BC.Instance.addScaleEquipment(m_programLine.ShoveTankBuffertankId, SCALE_DESCRIPTION.ILC_SKY, true, ioMsg);
            } else {
                ioMsg = ScaleEquipment_BC.Instance.addScaleEquipment(m_programLine.FeedingTankBuffertankId, SCALE_DESCRIPTION.ILC_SKY, true, ioMsg);
            }
            executeIOMsg(ioMsg);
            m_scaleAndPipeEquipmentRunning = true;
            informGui(m_equipmentMessage);

            return ActualScaleWeight;
        }

        /// <summary>
        /// Opens a group of pipes for feeding: on the first sequence opens the shutoff valve and
        /// sets it to the lowest-id pipe's OpeningPercentage, then opens throttle, mixing tank,
        /// direction valves and only the flow valves, starts the pump and pressure tests on the
        /// first sequence. Unlike the batch change, it sends no status message and switches on no
        /// buffer tank equipment. Returns the content read before the valves opened; pipesAL must
        /// not be empty.
        /// </summary>
        private double prepareScalePipesForResidueFreeFeeding(Scale scale, ArrayList pipesAL, bool firstSeq) {
            m_equipmentMessage.ScaleId = scale.Id;
            double ActualScaleWeight;
            Pipe pipeWithTheLowestId = null;

            foreach (Pipe pipe in pipesAL) {
                if (pipeWithTheLowestId == null || pipe.Id < pipeWithTheLowestId.Id) {
                    pipeWithTheLowestId = pipe;
                }
            }
            if (firstSeq) {
                openShutOffValve(scale.Id);
                setShutOffValveInPosition(scale.Id, pipeWithTheLowestId.OpeningPercentage);
            }
            foreach (Pipe pipe in pipesAL) {
                ProgramInterpreter.Instance.activateLightOnPipe(pipe);
            }

            IOMsg ioMsg = new IOMsg();
            ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();
            ioMsg = ScaleEquipment_BC.Instance.addThrottleValve(scale.Id, m_throttleValve, ioMsg);
            ioMsg = ScaleEquipment_BC.Instance.addMixingTankValve(scale.Id, true, ioMsg);
            switch (m_pumpDirection) {
                    case PUMP_DIRECTION.FORWARD:
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionForward(scale.Id, true, ioMsg);
                    break;
                    case PUMP_DIRECTION.BACKWARD:
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionBackward(scale.Id, true, ioMsg);
                    break;
                    case PUMP_DIRECTION.BYPASS:
                    ioMsg = ScaleEquipment_BC.Instance.addByPassValve(scale.Id, true, ioMsg);
                    break;
                    case PUMP_DIRECTION.FORWARD_AND_BACKWARD:
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionForward(scale.Id, true, ioMsg);
                    ioMsg = ScaleEquipment_BC.Instance.addPumpDirectionBackward(scale.Id, true, ioMsg);
                    break;
            }
            // Only the flow valves are opened here, in both positions. The batch change also opens
            // the recirculation valves.
            foreach(Pipe pipe in pipesAL) {
                ioMsg = PipeEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FLOW, PIPE_VALVE_POSITION.CENTRAL, PIPE_MIX_NUMBER.MIX1, true, ioMsg);
                ioMsg = PipeEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FLOW, PIPE_VALVE_POSITION.DECENTRAL, PIPE_MIX_NUMBER.MIX1, true, ioMsg);
            }
            m_equipmentMessage.CentralFlowValveMix1Active = true;
            m_equipmentMessage.DecentralFlowValveMix1Active = true;
            ActualScaleWeight = scale.ActualContentKg;
            executeIOMsg(ioMsg);
            m_equipmentMessage.ThrottleValveActive = true;
            m_equipmentMessage.MixingtankValveActive = true;
            informGui(m_equipmentMessage);
            waitForPumpStartDelay(scale);
            FeedPumpStartStop_BW.Instance.startFeedPump(scale.Id, pipeWithTheLowestId.DigitalFeedPumpSpeed, pipeWithTheLowestId.AnalogFeedPumpSpeed);
            m_equipmentMessage.FeedPumpActive = true;
            informGui(m_equipmentMessage);
            if (firstSeq) {
                presureTestPipe(scale, pipeWithTheLowestId, ActualScaleWeight);
            }


            m_scaleAndPipeEquipmentRunning = true;
            informGui(m_equipmentMessage);

            return ActualScaleWeight;
        }

        /// <summary>
        /// Runs the whole residue-free distribution for the program line and ends by reporting the
        /// line done, or by throwing StopProgramLineException when m_shouldBeRunning is false.
        /// </summary>
        private void startDistributionToPensResidueFree() {
            // The tank amount check runs once; AmountInScaleChecked is saved with the persistent
            // state so later passes skip it.
            if (!AmountInScaleChecked) {
                // Only the two A/B distribution types pick a single component; any other type
                // leaves the intake mix at the enum's zero value.
                INTAKE_MIX intakeMix = (INTAKE_MIX)0;
                switch (m_programLine.FeedDistributionType) {
                        case FEED_DISTRIBUTION_TYPE.A_COMPONENT_WITH_B_2_COMPONENT:
                        intakeMix = INTAKE_MIX.ONLY_A;
                        break;
                        case FEED_DISTRIBUTION_TYPE.B_COMPONENT_WITH_A_2_COMPONENT:
                        intakeMix = INTAKE_MIX.ONLY_B;
                        break;
                }
                double neededAmount = MixFunctions.Instance.CalculateFeedingAmountForResidueFree3TankFeeding(intakeMix, m_programLine.DistributionForPensFromInclNo, m_programLine.DistributionForPensToInclNo, m_programLine.DistributionNo, m_programLine.MaximumDistributionforPen, m_programLine.Mix, (double)m_programLine.DistributionPctOfDailyQuantity, m_programLine.SplitFeedingPrPipe);
                LogToFile.Instance.logALineToFile("JHA:ResidueFreeFeeding: neededAmonunt :" + neededAmount, true);

                LogEvent logEvent = new LogEvent(Clock.Instance.getTime(), LOGEVENT_ENTRY_TYPE.SCALE_ACTUAL_CONTENT, LOGEVENT_LOG_GROUP.INFORMATION, m_scale.Id, 0, 0, 0);
                logEvent.Double1 = Math.Round(neededAmount, 1);
                logEvent.ProgramProcessNo = m_programLine.FK_ProgramProcess_Number;
                logEvent.StepNo = m_programLine.StepNumber;
                logEvent.ScaleActualWeight = m_scale.ActualContentKg;
                logEvent.RetAf = -1;
                saveLogEventToDatabase(logEvent);

                // Alarm when content is below the needed amount plus the scale's AlarmMin plus
                // LEGAL_CHANGE_BATCH_AMOUNT_BELOW_MININTANK. Example: need 200 kg, AlarmMin 50 kg,
                // content 260 kg: the run stops if that constant exceeds 10.
                if (m_scale.ActualContentKg < (neededAmount + m_scale.AlarmMin + LEGAL_CHANGE_BATCH_AMOUNT_BELOW_MININTANK)) {
                    // The alarm carries the needed amount truncated to int, and the exception ends
                    // the run before any distribution starts.
                    createHardAlarm(HARD_ALARM_TYPE.PROGRAM_ALARM, HARD_ALARM_DESCRIPTION.AMOUNT_TO_LITTLE_IN_TANK_FOR_CHOSEN_PROGRAM, m_scale.Id, m_scale.Id, (int)neededAmount);
                    throw new StopProgramLineException("hard alarm created");
                }
                AmountInScaleChecked = true;
                savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
            }

            ProgramInterpreter.Instance.startFeedDistribution(m_scale.Id);
            Hashtable pipesToPens = getPipesToPens(m_allFeedingPenDataAL);
            //------------ Checking that the right amount of pipes is connected to the right scale ----------- 
            /// If there is more then one pipe on a scale, they must all be linked to eachother
            foreach (Pipe physicalPipe in pipesToPens.Values) {
                // With more than one pipe, an unlinked pipe raises an alarm and is skipped; the
                // loop goes on with the next pipe rather than stopping.
                if (!physicalPipe.LinkedPipe && pipesToPens.Count > 1) {
                    createHardAlarm(HARD_ALARM_TYPE.SCALE_ALARM, HARD_ALARM_DESCRIPTION.PIPE_NOT_FOUND, m_scale.Id, 0, HARD_ALARM_DESCRIPTION_ENUM.SHOVE_SCALE);
                    continue;
                }

                // Every logical pipe id used by the pens must belong to this physical pipe; each
                // missing id raises its own alarm, and the inner continue only moves on to the
                // next id.
                Hashtable logicalPipeHT = getAllLogicalPipesForPhysicalPipe(physicalPipe.Id);
                foreach (int logicalPipeId in pipesToPens.Keys) {
                    if (!logicalPipeHT.ContainsKey(logicalPipeId)) {
                        createHardAlarm(HARD_ALARM_TYPE.SCALE_ALARM, HARD_ALARM_DESCRIPTION.PIPE_NOT_FOUND, m_scale.Id, 0, HARD_ALARM_DESCRIPTION_ENUM.SHOVE_SCALE);
                        continue;
                    }
                }
            }
            bool firstSeq = true;
            // The stack and m_remainingFeedingSequencesAL are rebuilt from the pens' pipes on each
            // call and are consumed from the front together.
            m_feedingSeqStack = splitPipesInFeedingSeqs(pipesToPens, out m_remainingFeedingSequencesAL);
            while (m_feedingSeqStack.Count > 0) {
                // Peek, not Pop: a sequence stays on the stack until none of its pens remain, so a
                // pass that does not finish them repeats the same sequence.
                ArrayList pipesWithoutBatchChanged = (ArrayList)m_feedingSeqStack.Peek();
                m_pensInFeedingSeqAL = getPensToPipes(pipesWithoutBatchChanged, m_allFeedingPenDataAL);

                // This method only ever sets PipeReadyForFeeding to false; when it is already true
                // the batch change is skipped and feeding starts directly.
                if (!PipeReadyForFeeding) {
                    if (m_pensInFeedingSeqAL.Count > 0) {
                        stateChanged(DISTRIBUTION_STATE.CHANGING_PIPE);
                        changeBatchOnPipes(m_scale, pipesWithoutBatchChanged, firstSeq);
                    }
                }

                if (PipeReadyForFeeding) {
                    if (m_pensInFeedingSeqAL.Count > 0) {
                        m_feedingPenDataOnPipeAL = m_pensInFeedingSeqAL;
                        ProgramInterpreter.Instance.startFeedDistribution(m_scale.Id);
                        residueFreeFeeding(m_scale, pipesWithoutBatchChanged, m_pensInFeedingSeqAL, m_persistentProgramLineState.Int12);
                        if (m_shouldBeRunning) {
                            // Pens are recomputed from m_allFeedingPenDataAL, so a sequence counts
                            // as finished only when no entries for its pipes remain there; then
                            // the stack top and list head are dropped together, the flags reset
                            // and the state saved.
                            if (getPensToPipes(pipesWithoutBatchChanged, m_allFeedingPenDataAL).Count == 0) {
                                m_feedingSeqStack.Pop();
                                m_remainingFeedingSequencesAL.RemoveAt(0);
                                PipeReadyForFeeding = false;
                                ScaleStartWeightInKg = 0;
                                savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);  
                            }
                        }
                    }
                }
                // After the first pass, the shutoff-valve handling and the pressure test are no
                // longer requested from the prepare steps.
                firstSeq = false;
                // Equipment is stopped once, after the last sequence, using that sequence's pipes.
                if(m_feedingSeqStack.Count == 0) {
                    stopEquipmentForResidueFreeFeeding(m_scale, pipesWithoutBatchChanged);
                }
            }
            // Cleanup stops distribution on both the primary and the secondary scale, and the stop
            // log event and GUI message use the pen number held in Int8.
            MixFunctions.Instance.emptyCacheOfComponentValues();
            ProgramInterpreter.Instance.stopFeedDistribution(m_programLine.ScaleId);
            ProgramInterpreter.Instance.stopFeedDistribution(m_programLine.SecondaryScaleId);
            createStopAtPenLogEvent(m_persistentProgramLineState.Int8);
            sendStopOperationMessageToGui(m_scale.Id, m_persistentProgramLineState.Int8);

            // Member reset and completion are reported only if the line was not stopped; otherwise
            // the exception signals the abort to the caller.
            if (m_shouldBeRunning) {
                resetMemberVariables();
                ProgramInterpreter.Instance.programLineDone();
            } else {
                throw new StopProgramLineException("m_shouldBeRunning == false");
            }
        }
        #endregion
    }
}
