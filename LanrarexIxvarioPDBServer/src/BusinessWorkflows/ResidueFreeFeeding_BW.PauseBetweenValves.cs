/*
 * Runs one pause step of a residue-free feeding line between two feeding valves, choosing by the
 * PAUSE_BETWEEN_FEEDINGVALVES setting how the equipment is held during the pause. Every variant
 * first switches equipment (stops the feed pump or opens a bypass, pipe or mixing-tank valve),
 * then blocks the calling thread, then switches the same equipment back. The block ends either
 * when a one-shot timer or other code sets m_pauseBetweenFeedingValvesDone, or when a remote input
 * read from the active pen's feeding valve group stops reporting state 1. Each wait polls
 * m_shouldBeRunning every 100 ms and throws StopProgramLineException once it is false. Each
 * equipment change is mirrored into the shared m_equipmentMessage and pushed to the GUI with
 * informGui.
 */
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using System.Threading;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class ResidueFreeFeeding_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver, IIOMessageObserver
    {
        /// <summary>
        /// Blocks until the pause is over or the line is stopped, so it must run on the program
        /// line's worker thread and not on a thread that has to keep responding. scale and pipe
        /// supply the ids and pump speeds for most steps, while m_scale, m_pumpDirection and
        /// m_activeFeedingPenData are read from the instance. An enum value with no case here
        /// changes nothing and returns at once.
        /// </summary>
        private void performPauseBetweenFeedingValves(PAUSE_BETWEEN_FEEDINGVALVES pauseBetweenFeedingValves, Scale scale, Pipe pipe, int pauseTimeInSeconds)
        {
            // Stays null when pauseTimeInSeconds is zero or negative; every later Start and Close
            // is guarded by the same pauseTimeInSeconds > 0 test, so the null timer is never
            // touched.
            System.Timers.Timer m_pauseBetweenFeedingValveTimer = null;

            // A negative pause is handled the same as zero: no timer is made and the timed waits
            // below end on their first check.
            if( pauseTimeInSeconds > 0)
            {
                // Cleared before the timer exists, so a flag still set to true by an earlier pause
                // cannot end this wait early.
                m_pauseBetweenFeedingValvesDone = false;
                // The interval is in milliseconds; for example a pause of 5 seconds gives 5 * 1000
                // = 5000 ms.
                m_pauseBetweenFeedingValveTimer = new System.Timers.Timer(pauseTimeInSeconds * 1000);
                // With AutoReset false the timer raises Elapsed once and then stops, so one pause
                // produces exactly one Elapsed call.
                m_pauseBetweenFeedingValveTimer.AutoReset = false;
                // Elapsed runs on a thread-pool thread, not on this one; the wait loops below only
                // see the end of the pause through the shared m_pauseBetweenFeedingValvesDone
                // field, which this method itself sets only in the zero-pause branch.
                m_pauseBetweenFeedingValveTimer.Elapsed +=new System.Timers.ElapsedEventHandler(m_pauseBetweenFeedingValveTimer_Elapsed);
            }
            else
            {
                m_pauseBetweenFeedingValvesDone = true;
            }

            // The remote-input variants (from StopFeedPumpWaitUntilConveyorButtonPressed on) never
            // start the timer, so for them pauseTimeInSeconds only decides whether a timer object
            // is created.
            switch (pauseBetweenFeedingValves)
            {
                // Both the digital and the analog pump output are stopped for the scale, then the
                // pump is restarted with the pipe's own speeds after the pause.
                case PAUSE_BETWEEN_FEEDINGVALVES.StopFeedPump:

                    FeedPumpStartStop_BW.Instance.stopDigitalFeedPump(scale.Id);
                    FeedPumpStartStop_BW.Instance.stopAnalogFeedPump(scale.Id);
                    m_equipmentMessage.FeedPumpActive = false;
                    // The GUI is told about the stopped pump before the wait begins, so the
                    // display is correct for the whole pause.
                    informGui(m_equipmentMessage);
                    // Abwarten der eingestellten Zeit
                    if (pauseTimeInSeconds > 0)
                        m_pauseBetweenFeedingValveTimer.Start();
                    // Polls the done flag every 100 ms; a 5 second pause therefore takes about 50
                    // loop passes, and the end of the pause is noticed up to about 100 ms late.
                    while (!m_pauseBetweenFeedingValvesDone)
                    {
                        // Leaving by this exception skips everything after the loop in this case,
                        // so the pump restart or valve closing below does not happen in this
                        // method, and an already started timer is not closed here.
                        if (!m_shouldBeRunning)
                        {
                            throw new StopProgramLineException("Stop Programline");
                        }
                        else
                        {
                            // The short sleep keeps the loop from spinning the CPU while still
                            // reacting to a stop request within about 100 ms.
                            Thread.Sleep(100);
                        }

                    }

                    // Closing the timer releases it after it has fired once; with a zero pause
                    // there is no timer and nothing to close.
                    if (pauseTimeInSeconds > 0)
                        m_pauseBetweenFeedingValveTimer.Close();

                    // Restarts the pump with both speeds from the pipe, so the next feeding valve
                    // is fed at the configured rate.
                    FeedPumpStartStop_BW.Instance.startFeedPump(scale.Id, pipe.DigitalFeedPumpSpeed, pipe.AnalogFeedPumpSpeed);
                    m_equipmentMessage.FeedPumpActive = true;
                    informGui(m_equipmentMessage);
                    break;

                // Opens the feed pump bypass valve for the pause and closes it afterwards; the
                // pump itself is not switched in this case.
                case PAUSE_BETWEEN_FEEDINGVALVES.StopFeedPumpConveyorOpenValveConveyorClosed:
                    // ioMsg is declared in this case section but used again in a later one; all
                    // sections of a switch share one scope, so later cases reuse the variable and
                    // always assign it a fresh message before use.
                    IOMsg ioMsg = new IOMsg();
                    ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();
                    // Each add call receives the message and its result replaces it, so the valve
                    // commands of one step are built into a single message before it is executed.
                    ioMsg = ScaleEquipment_BC.Instance.addFeedPumpByPassValve(scale.Id, true, ioMsg);
                    // The flag in m_equipmentMessage is only updated after executeIOMsg has been
                    // called for the valve command.
                    executeIOMsg(ioMsg);
                    m_equipmentMessage.FeedPumpBypassValveActive = true;
                    informGui(m_equipmentMessage);
                    // Abwarten der eingestellten Zeit
                    if (pauseTimeInSeconds > 0)
                        m_pauseBetweenFeedingValveTimer.Start();
                    while (!m_pauseBetweenFeedingValvesDone)
                    {
                        if (!m_shouldBeRunning)
                        {
                            throw new StopProgramLineException("Stop Programline");
                        }
                        else
                        {
                            Thread.Sleep(100);
                        }
                    }

                    if (pauseTimeInSeconds > 0)
                        m_pauseBetweenFeedingValveTimer.Close();

                    // A new message with a new unique id is built for the closing command instead
                    // of reusing the opening message.
                    ioMsg = new IOMsg();
                    ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();
                    ioMsg = ScaleEquipment_BC.Instance.addFeedPumpByPassValve(scale.Id, false, ioMsg);
                    executeIOMsg(ioMsg);
                    m_equipmentMessage.FeedPumpBypassValveActive = false;
                    informGui(m_equipmentMessage);
                    break;

                // Opens the Mix1 pipe valves that fit the current pump direction, together with
                // the recirculation valve above the mixing tank of m_scale, waits out the timed
                // pause, and then closes the same set.
                case PAUSE_BETWEEN_FEEDINGVALVES.StopFeedPumpConveyorOpenMixingValveOverTankOpen:
                    IOMsg ioMsg2 = new IOMsg();
                    ioMsg2.Id = UniqueIdCreater.Instance.getUniqueId();
                    // Only the two same-direction cases add pipe valves; for the reverse
                    // directions and any other value only the valve above the mixing tank is added
                    // below.
                    switch( m_pumpDirection)
                    {
                        // Lower and upper recirculation valves are added as a pair, and the
                        // central and decentral flags are set as the matching pair.
                        case PUMP_DIRECTION.MixingTankToPipeSameDirection:
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.LowerValve, PIPE_MIX_NUMBER.Mix1, true, ioMsg2);
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.UpperValve, PIPE_MIX_NUMBER.Mix1, true, ioMsg2);
                            m_equipmentMessage.CentralRecirculationValveMix1Active = true;
                            m_equipmentMessage.DecentralRecirculationValveMix1Active = true;
                            break;
                        // Flow valves are used instead of recirculation valves when pumping from
                        // the pipe toward the mixing tank in the same direction.
                        case PUMP_DIRECTION.PipeToMixingTankSameDirection:
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.LowerValve, PIPE_MIX_NUMBER.Mix1, true, ioMsg2);
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.UpperValve, PIPE_MIX_NUMBER.Mix1, true, ioMsg2);
                            m_equipmentMessage.CentralFlowValveMix1Active = true;
                            m_equipmentMessage.DecentralFlowValveMix1Active = true;
                            break;
                        case PUMP_DIRECTION.MixingTankToPipeReverseDirection:

                            break;
                        case PUMP_DIRECTION.PipeToMixingTankReverseDirection:

                            break;
                        default:
                            break;
                    }
                    // The valve above the mixing tank is added to the same message as the pipe
                    // valves, so all of them are sent in one executeIOMsg call.
                    ioMsg2 = ScaleEquipment_BC.Instance.addRecirculationValveAboveMixingTank(m_scale.Id, true, ioMsg2);
                    executeIOMsg(ioMsg2);
                    // Sets both Mix1 recirculation flags to true for every pump direction, even
                    // where the switch above added no recirculation valve; with
                    // PipeToMixingTankSameDirection both the flow and the recirculation flags end
                    // up true.
                    m_equipmentMessage.CentralRecirculationValveMix1Active = true;
                    m_equipmentMessage.DecentralRecirculationValveMix1Active = true;
                    m_equipmentMessage.RecirculationValveOverMixingtankActive = true;
                    informGui(m_equipmentMessage);

                    // Abwarten der eingestellten Zeit
                    if (pauseTimeInSeconds > 0)
                        m_pauseBetweenFeedingValveTimer.Start();
                    // Same timed wait as in the other timer cases: it ends on the done flag or
                    // throws when the line is stopped.
                    while (!m_pauseBetweenFeedingValvesDone)
                    {
                        if (!m_shouldBeRunning)
                        {
                            throw new StopProgramLineException("Stop Programline");
                        }
                        else
                        {
                            Thread.Sleep(100);
                        }
                    }

                    if (pauseTimeInSeconds > 0)
                        m_pauseBetweenFeedingValveTimer.Close();

                    ioMsg2 = new IOMsg();
                    ioMsg2.Id = UniqueIdCreater.Instance.getUniqueId();
                    // Mirrors the opening switch with false, so each pump direction closes exactly
                    // the pipe valves it opened.
                    switch (m_pumpDirection)
                    {
                        case PUMP_DIRECTION.MixingTankToPipeSameDirection:
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.LowerValve, PIPE_MIX_NUMBER.Mix1, false, ioMsg2);
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.UpperValve, PIPE_MIX_NUMBER.Mix1, false, ioMsg2);
                            m_equipmentMessage.CentralRecirculationValveMix1Active = false;
                            m_equipmentMessage.DecentralRecirculationValveMix1Active = false;
                            break;
                        case PUMP_DIRECTION.PipeToMixingTankSameDirection:
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.LowerValve, PIPE_MIX_NUMBER.Mix1, false, ioMsg2);
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.UpperValve, PIPE_MIX_NUMBER.Mix1, false, ioMsg2);
                            m_equipmentMessage.CentralFlowValveMix1Active = false;
                            m_equipmentMessage.DecentralFlowValveMix1Active = false;
                            break;
                        case PUMP_DIRECTION.MixingTankToPipeReverseDirection:

                            break;
                        case PUMP_DIRECTION.PipeToMixingTankReverseDirection:

                            break;
                        default:
                            break;
                    }
                    ioMsg2 = ScaleEquipment_BC.Instance.addRecirculationValveAboveMixingTank(m_scale.Id, false, ioMsg2);
                    executeIOMsg(ioMsg2);
                    // All three recirculation flags are cleared for every direction, matching the
                    // unconditional setting before the pause.
                    m_equipmentMessage.CentralRecirculationValveMix1Active = false;
                    m_equipmentMessage.DecentralRecirculationValveMix1Active = false;
                    m_equipmentMessage.RecirculationValveOverMixingtankActive = false;
                    informGui(m_equipmentMessage);
                    break;
                // Stops the pump and waits on a remote input instead of the timer;
                // pauseTimeInSeconds does not limit how long this wait lasts.
                case PAUSE_BETWEEN_FEEDINGVALVES.StopFeedPumpWaitUntilConveyorButtonPressed:
                    // Unlike the timed StopFeedPump case, this uses the single stopFeedPump call
                    // and the scale id from m_scale.
                    FeedPumpStartStop_BW.Instance.stopFeedPump(m_scale.Id);
                    m_equipmentMessage.FeedPumpActive = false;
                    informGui(m_equipmentMessage);
                    // The remote input is found through the feeding valve group of the pen being
                    // fed now, so m_activeFeedingPenData must already point to a pen whose valve
                    // group has a remote-in IO assigned.
                    FeedingValveGroups feedingValveGroup = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(m_activeFeedingPenData.FeedingValveToPen.FeedingValveGroup_ID).EntityObject;
                    // The logical IO object is fetched once; the loop below rereads its LogicState
                    // property on every pass.
                    LogicIO inPut = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(feedingValveGroup.LogicIORemoteIn).EntityObject;
                    // The wait continues only while the state is exactly 1; any other value, on
                    // the first check included, ends it at once.
                    while (inPut.LogicState == 1)
                    {
                        if (!m_shouldBeRunning)
                        {
                            throw new StopProgramLineException("Stop Programline");
                        }
                        else
                        {
                            Thread.Sleep(100);
                        }
                    }
                    
                    // The pump is restarted with the passed-in scale's id and the pipe speeds, the
                    // same as after the timed pause.
                    FeedPumpStartStop_BW.Instance.startFeedPump(scale.Id, pipe.DigitalFeedPumpSpeed, pipe.AnalogFeedPumpSpeed);
                    m_equipmentMessage.FeedPumpActive = true;
                    informGui(m_equipmentMessage);
                    break;

                // Bypass-valve variant of the remote-input wait: the bypass valve is opened, the
                // input is polled, then the valve is closed, and the pump is not touched.
                case PAUSE_BETWEEN_FEEDINGVALVES.StopFeedPumpConveyorOpenValveWaitUntilConveyorButtonPressed:
                    ioMsg = new IOMsg();
                    ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();
                    ioMsg = ScaleEquipment_BC.Instance.addFeedPumpByPassValve(scale.Id, true, ioMsg);
                    executeIOMsg(ioMsg);
                    m_equipmentMessage.FeedPumpBypassValveActive = true;
                    informGui(m_equipmentMessage);

                    // The valve group and input are looked up again here, so the values reused
                    // from the earlier case section do not carry over.
                    feedingValveGroup = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(m_activeFeedingPenData.FeedingValveToPen.FeedingValveGroup_ID).EntityObject;
                    inPut = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(feedingValveGroup.LogicIORemoteIn).EntityObject;
                    // Same exit rule as the other remote-input waits: it ends once LogicState is
                    // not 1, or throws when the line is stopped.
                    while (inPut.LogicState == 1)
                    {
                        if (!m_shouldBeRunning)
                        {
                            throw new StopProgramLineException("Stop Programline");
                        }
                        else
                        {
                            Thread.Sleep(100);
                        }
                    }
                    // The closing command again gets a new message with its own unique id.
                    ioMsg = new IOMsg();
                    ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();
                    ioMsg = ScaleEquipment_BC.Instance.addFeedPumpByPassValve(scale.Id, false, ioMsg);
                    executeIOMsg(ioMsg);
                    m_equipmentMessage.FeedPumpBypassValveActive = false;
                    informGui(m_equipmentMessage);
                    break;

                // Remote-input version of the mixing-tank valve pause; unlike the timed version,
                // all four pump directions open valves here, and the flags are set only for the
                // valves each direction actually adds.
                case PAUSE_BETWEEN_FEEDINGVALVES.StopFeedPumpOpenMixingValveOverTankWaitUntilConveyerOpen:
                    ioMsg2 = new IOMsg();
                    ioMsg2.Id = UniqueIdCreater.Instance.getUniqueId();
                    // The chosen branch decides both which valves are added to ioMsg2 and which
                    // flags of m_equipmentMessage become true.
                    switch (m_pumpDirection)
                    {
                        case PUMP_DIRECTION.MixingTankToPipeSameDirection:
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.LowerValve, PIPE_MIX_NUMBER.Mix1, true, ioMsg2);
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.UpperValve, PIPE_MIX_NUMBER.Mix1, true, ioMsg2);
                            m_equipmentMessage.CentralRecirculationValveMix1Active = true;
                            m_equipmentMessage.DecentralRecirculationValveMix1Active = true;
                            break;
                        case PUMP_DIRECTION.PipeToMixingTankSameDirection:
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.LowerValve, PIPE_MIX_NUMBER.Mix1, true, ioMsg2);
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.UpperValve, PIPE_MIX_NUMBER.Mix1, true, ioMsg2);
                            m_equipmentMessage.CentralFlowValveMix1Active = true;
                            m_equipmentMessage.DecentralFlowValveMix1Active = true;
                            break;
                        // For this reverse direction the feed pump bypass valve is added to the
                        // same message as the recirculation valves.
                        case PUMP_DIRECTION.MixingTankToPipeReverseDirection:
                            ioMsg2 = ScaleEquipment_BC.Instance.addFeedPumpByPassValve(scale.Id, true, ioMsg2);
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.LowerValve, PIPE_MIX_NUMBER.Mix1, true, ioMsg2);
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.UpperValve, PIPE_MIX_NUMBER.Mix1, true, ioMsg2);
                            m_equipmentMessage.FeedPumpBypassValveActive = true;
                            m_equipmentMessage.CentralRecirculationValveMix1Active = true;
                            m_equipmentMessage.DecentralRecirculationValveMix1Active = true;
                            break;
                        // Here both the flow and the recirculation valve pairs are opened, four
                        // pipe valves in one message.
                        case PUMP_DIRECTION.PipeToMixingTankReverseDirection:
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.LowerValve, PIPE_MIX_NUMBER.Mix1, true, ioMsg2);
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.UpperValve, PIPE_MIX_NUMBER.Mix1, true, ioMsg2);

                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.LowerValve, PIPE_MIX_NUMBER.Mix1, true, ioMsg2);
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.UpperValve, PIPE_MIX_NUMBER.Mix1, true, ioMsg2);
                            m_equipmentMessage.CentralFlowValveMix1Active = true;
                            m_equipmentMessage.DecentralFlowValveMix1Active = true;
                            m_equipmentMessage.CentralRecirculationValveMix1Active = true;
                            m_equipmentMessage.DecentralRecirculationValveMix1Active = true;
                            break;
                        default:
                            break;
                    }
                    // The flag for the valve above the mixing tank is set before the message is
                    // executed; the GUI update still follows the execute call.
                    ioMsg2 = ScaleEquipment_BC.Instance.addRecirculationValveAboveMixingTank(m_scale.Id, true, ioMsg2);
                    m_equipmentMessage.RecirculationValveOverMixingtankActive = true;
                    executeIOMsg(ioMsg2);
                    informGui(m_equipmentMessage);

                    // Same lookup of the remote input through the active pen's feeding valve group
                    // as in the other remote-input cases.
                    feedingValveGroup = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(m_activeFeedingPenData.FeedingValveToPen.FeedingValveGroup_ID).EntityObject;
                    inPut = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(feedingValveGroup.LogicIORemoteIn).EntityObject;
                    // This wait has no time limit; it ends only when LogicState leaves 1 or when
                    // m_shouldBeRunning turns false.
                    while (inPut.LogicState == 1)
                    {
                        if (!m_shouldBeRunning)
                        {
                            throw new StopProgramLineException("Stop Programline");
                        }
                        else
                        {
                            Thread.Sleep(100);
                        }
                    }

                    ioMsg2 = new IOMsg();
                    ioMsg2.Id = UniqueIdCreater.Instance.getUniqueId();
                    // Closes the same valves per direction that the opening switch added, and
                    // clears the matching flags.
                    switch (m_pumpDirection)
                    {
                        case PUMP_DIRECTION.MixingTankToPipeSameDirection:
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.LowerValve, PIPE_MIX_NUMBER.Mix1, false, ioMsg2);
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.UpperValve, PIPE_MIX_NUMBER.Mix1, false, ioMsg2);
                            m_equipmentMessage.CentralRecirculationValveMix1Active = false;
                            m_equipmentMessage.DecentralRecirculationValveMix1Active = false;
                            break;
                        case PUMP_DIRECTION.PipeToMixingTankSameDirection:
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.LowerValve, PIPE_MIX_NUMBER.Mix1, false, ioMsg2);
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.UpperValve, PIPE_MIX_NUMBER.Mix1, false, ioMsg2);
                            m_equipmentMessage.CentralFlowValveMix1Active = false;
                            m_equipmentMessage.DecentralFlowValveMix1Active = false;
                            break;
                        case PUMP_DIRECTION.MixingTankToPipeReverseDirection:
                            // The bypass valve opened for this direction before the pause is
                            // closed here in the same message.
                            ioMsg2 = ScaleEquipment_BC.Instance.addFeedPumpByPassValve(scale.Id, false, ioMsg2);
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.LowerValve, PIPE_MIX_NUMBER.Mix1, false, ioMsg2);
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.UpperValve, PIPE_MIX_NUMBER.Mix1, false, ioMsg2);
                            m_equipmentMessage.FeedPumpBypassValveActive = false;
                            m_equipmentMessage.CentralRecirculationValveMix1Active = false;
                            m_equipmentMessage.DecentralRecirculationValveMix1Active = false;
                            break;
                        case PUMP_DIRECTION.PipeToMixingTankReverseDirection:
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.LowerValve, PIPE_MIX_NUMBER.Mix1, false, ioMsg2);
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.UpperValve, PIPE_MIX_NUMBER.Mix1, false, ioMsg2);
                            
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.LowerValve, PIPE_MIX_NUMBER.Mix1, false, ioMsg2);
                            ioMsg2 = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.UpperValve, PIPE_MIX_NUMBER.Mix1, false, ioMsg2);
                            m_equipmentMessage.CentralFlowValveMix1Active = false;
                            m_equipmentMessage.DecentralFlowValveMix1Active = false;
                            m_equipmentMessage.CentralRecirculationValveMix1Active = false;
                            m_equipmentMessage.DecentralRecirculationValveMix1Active = false;
                            break;
                        default:
                            break;
                    }

                    // As in the opening step, the flag is cleared before executeIOMsg and the GUI
                    // is told after it.
                    ioMsg2 = ScaleEquipment_BC.Instance.addRecirculationValveAboveMixingTank(m_scale.Id, false, ioMsg2);
                    m_equipmentMessage.RecirculationValveOverMixingtankActive = false;
                    executeIOMsg(ioMsg2);
                    informGui(m_equipmentMessage);
                    break;

                // Any other setting, including a plain pause without pump or valve action, does
                // nothing here; a timer created above for it is never started.
                default:
                    break;
            }
        }
    }
}
