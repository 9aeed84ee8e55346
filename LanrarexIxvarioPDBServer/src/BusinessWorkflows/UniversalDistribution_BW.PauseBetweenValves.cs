/*
 * Runs the pause between two feeding valves on a program line, using one of six strategies picked
 * by the PAUSE_BETWEEN_FEEDINGVALVES value: stopping the feed pump, opening the pump bypass valve,
 * or opening recirculation valves, either for a fixed time or until a feeding valve group's
 * remote-in input drops. Each strategy first changes equipment, either through
 * FeedPumpStartStop_BW or through IOMsg batches built by ScaleEquipment_BC and sent by
 * executeIOMsg. It then mirrors the new state into the shared m_equipmentMessage and pushes it
 * with informGui, waits, and reverses the change the same way. Timed waits poll the shared flag
 * m_pauseBetweenFeedingValvesDone, which this method sets to true only when there is no pause, so
 * ending a timed wait depends on the timer's Elapsed handler. Every wait polls every 100 ms and
 * throws StopProgramLineException as soon as m_shouldBeRunning turns false.
 */
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using System.Threading;
using CenterCom;
using System.Timers;


namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class UniversalDistribution_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver, IIOMessageObserver
    {
        /// <summary>
        /// Blocks the calling thread for the whole pause, so it must run on the program line's
        /// worker thread. pauseTimeInSeconds only matters for the Pump, BypassValve and
        /// Recirculation strategies; the three remote-in strategies wait on the hardware input
        /// instead.
        /// </summary>
        private void performPauseBetweenFeedingValves(PAUSE_BETWEEN_FEEDINGVALVES pauseBetweenFeedingValves
                                                   , Scale scale, Pipe pipe, int pauseTimeInSeconds)
        {
            // Stays null when there is no pause, which is why every Start and Close below is
            // guarded by the same pauseTimeInSeconds > 0 test.
            System.Timers.Timer pauseBetweenFeedingValveTimer = null;
            // Zero and negative values both count as no pause.
            if (pauseTimeInSeconds > 0)
            {
                // Reset before the timer exists so that a true left over from an earlier pause
                // cannot end this wait at once.
                m_pauseBetweenFeedingValvesDone = false;
                // Interval is in milliseconds, e.g. a 5 second pause gives 5 * 1000 = 5000 ms.
                pauseBetweenFeedingValveTimer = new System.Timers.Timer(pauseTimeInSeconds * 1000);
                // One-shot timer: Elapsed fires a single time per Start.
                pauseBetweenFeedingValveTimer.AutoReset = false;
                // The handler is attached before any Start call, so the single Elapsed event
                // cannot be missed.
                pauseBetweenFeedingValveTimer.Elapsed+=new ElapsedEventHandler(m_pauseBetweenFeedingValveTimer_Elapsed);

            }
            else
            { //no pause so nothing to wait on and therefore stay progran line active
                // With the flag already true, the timed wait loops below are skipped, so equipment
                // is switched off and straight back on.
                m_pauseBetweenFeedingValvesDone = true;
            }
    
            // A value that matches no case leaves all equipment and the GUI state untouched.
            switch (pauseBetweenFeedingValves)
            {
                // Both the digital and the analog pump of this scale are stopped before the pause
                // is measured.
                case PAUSE_BETWEEN_FEEDINGVALVES.Pump: //  disable pump(s)
                    FeedPumpStartStop_BW.Instance.stopDigitalFeedPump(scale.Id);
                    FeedPumpStartStop_BW.Instance.stopAnalogFeedPump(scale.Id);
                    m_equipmentMessage.FeedPumpActive = false;
                    informGui(m_equipmentMessage);
                    // The timer starts only after the pump is stopped and the GUI is told, so the
                    // pause counts from the moment the pump is off.
                    if (pauseTimeInSeconds > 0)
                        pauseBetweenFeedingValveTimer.Start();
                    // Ends once the Elapsed handler has set the flag, or at once if the flag was
                    // already true.
                    while (m_pauseBetweenFeedingValvesDone == false)
                    {
                        // Throwing here skips the pump restart below, so the pump stays stopped
                        // when the program line is stopped mid-pause.
                        if(m_shouldBeRunning==false)
                            throw new StopProgramLineException("Stop Programline");


                        // A 100 ms poll means a stop request or the end of the timer is noticed at
                        // most about 100 ms late.
                        Thread.Sleep(100);
                    }
                  
                    // Releases the timer once the pause is over.
                    if (pauseTimeInSeconds > 0)
                        pauseBetweenFeedingValveTimer.Close();
                    // Restarts with the speeds configured on the pipe.
                    FeedPumpStartStop_BW.Instance.startFeedPump(scale.Id, pipe.DigitalFeedPumpSpeed, pipe.AnalogFeedPumpSpeed);
                    m_equipmentMessage.FeedPumpActive = true;
                    informGui(m_equipmentMessage);
                    break;
                // Opens the bypass valve for the whole pause while the pump keeps running.
                case PAUSE_BETWEEN_FEEDINGVALVES.BypassValve://  enable by pass valve feed pump
                    // Each IOMsg gets a fresh unique id before commands are added to it.
                    IOMsg ioMsg = new IOMsg();
                    ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();
                    // addFeedPumpByPassValve returns the message to send, so its result replaces
                    // ioMsg.
                    ioMsg = ScaleEquipment_BC.Instance.addFeedPumpByPassValve(scale.Id, true, ioMsg);
                    // Executed before the timer starts, so the pause counts from the moment the
                    // valve is opened.
                    executeIOMsg(ioMsg);
                    m_equipmentMessage.FeedPumpBypassValveActive = true;
                    informGui(m_equipmentMessage);
                    if (pauseTimeInSeconds > 0)
                        pauseBetweenFeedingValveTimer.Start();
                    while (m_pauseBetweenFeedingValvesDone == false)
                    {
                        if (m_shouldBeRunning == false)
                            throw new StopProgramLineException("Stop Programline");


                        Thread.Sleep(100);
                    }
                   
                    if (pauseTimeInSeconds > 0)
                        pauseBetweenFeedingValveTimer.Close();
                    // A new message with its own id is built for closing, so the earlier open
                    // command is not sent again.
                    ioMsg = new IOMsg();
                    ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();
                    ioMsg = ScaleEquipment_BC.Instance.addFeedPumpByPassValve(scale.Id, false, ioMsg);
                    // Closes the bypass valve that was opened above.
                    executeIOMsg(ioMsg);
                    m_equipmentMessage.FeedPumpBypassValveActive = false;
                    informGui(m_equipmentMessage);
                    break;
                // Opens valves on the pipe and above the mixing tank, all in one message.
                case PAUSE_BETWEEN_FEEDINGVALVES.Recirculation: //  enable recirculation valve
                    // All valve commands for the opening step are chained into this single
                    // message.
                    IOMsg afsCmd = new IOMsg();
                    afsCmd.Id = UniqueIdCreater.Instance.getUniqueId();
                    // The pump direction decides which pipe valve pair joins the message.
                    switch (m_pumpDirection)
                    {
                        case PUMP_DIRECTION.FlowCentral: //Flowmode hence enable Recirculation valve central and decentral
                            afsCmd = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.CENTRAL, 
                                                               PIPE_MIX_NUMBER.NUMBER_0,true, afsCmd);
                            afsCmd = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.DECENTRAL,
                                                               PIPE_MIX_NUMBER.NUMBER_0, true, afsCmd);
                            m_equipmentMessage.CentralRecirculationValveMix1Active = true;
                            m_equipmentMessage.DecentralRecirculationValveMix1Active = true;
                            break;
                        case PUMP_DIRECTION.RecirculationCentral://Recirculation mode hence enable FlowValve central and decentral
                            afsCmd = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.CENTRAL,
                                                               PIPE_MIX_NUMBER.NUMBER_0, true, afsCmd);
                            afsCmd = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.DECENTRAL,
                                                               PIPE_MIX_NUMBER.NUMBER_0, true, afsCmd);
                            m_equipmentMessage.CentralFlowValveMix1Active = true;
                            m_equipmentMessage.DecentralFlowValveMix1Active = true;
                            break;
                        // For NA and Unknown, only the valve above the mixing tank is switched.
                        case PUMP_DIRECTION.NA: //do nothing

                            break;
                        case PUMP_DIRECTION.Unknown: //do nothing

                            break;
                    }
                    // Added for every pump direction. It uses m_scale.Id, while the other commands
                    // use the scale parameter.
                    afsCmd = ScaleEquipment_BC.Instance.addRecirculationValveAboveMixingTank(m_scale.Id,
                                                                                             true, afsCmd);
                    // One call sends every command chained into afsCmd.
                    executeIOMsg(afsCmd);
                    // These three flags are set after the direction switch for every direction, on
                    // top of whatever the switch set.
                    m_equipmentMessage.CentralRecirculationValveMix1Active = true;
                    m_equipmentMessage.DecentralRecirculationValveMix1Active = true;
                    m_equipmentMessage.RecirculationValveOverMixingtankActive = true;
                    informGui(m_equipmentMessage);
                    // As in the other timed strategies, the pause starts after the valves are
                    // opened and the GUI is updated.
                    if (pauseTimeInSeconds > 0)
                        pauseBetweenFeedingValveTimer.Start();
                    while (m_pauseBetweenFeedingValvesDone == false)
                    {
                        // A stop here leaves all opened valves open, because the closing step
                        // below is skipped.
                        if (m_shouldBeRunning == false)
                            throw new StopProgramLineException("Stop Programline");


                        Thread.Sleep(100);
                    }
                   
                    if (pauseTimeInSeconds > 0)
                        pauseBetweenFeedingValveTimer.Close();
                    // The closing message mirrors the opening switch, with false in place of true,
                    // so the same valves are closed.
                    afsCmd = new IOMsg();
                    afsCmd.Id = UniqueIdCreater.Instance.getUniqueId();
                    switch (m_pumpDirection)
                    {
                        case PUMP_DIRECTION.FlowCentral: //Flowmode hence disable Recirculation valve central and decentral
                            afsCmd = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.CENTRAL,
                                                               PIPE_MIX_NUMBER.NUMBER_0, false, afsCmd);
                            afsCmd = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.DECENTRAL,
                                                               PIPE_MIX_NUMBER.NUMBER_0, false, afsCmd);
                            m_equipmentMessage.CentralRecirculationValveMix1Active = false;
                            m_equipmentMessage.DecentralRecirculationValveMix1Active = false;
                            break;
                        case PUMP_DIRECTION.RecirculationCentral://Recirculation mode hence disable FlowValve central and decentral
                            afsCmd = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.CENTRAL,
                                                               PIPE_MIX_NUMBER.NUMBER_0, false, afsCmd);
                            afsCmd = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.DECENTRAL,
                                                               PIPE_MIX_NUMBER.NUMBER_0, false, afsCmd);
                            m_equipmentMessage.CentralFlowValveMix1Active = false;
                            m_equipmentMessage.DecentralFlowValveMix1Active = false;
                            break;
                        case PUMP_DIRECTION.NA://do nothing

                            break;
                        case PUMP_DIRECTION.Unknown://do nothing

                            break;
                    }
                    // Closes the mixing tank valve in the same batch as the pipe valves.
                    afsCmd = ScaleEquipment_BC.Instance.addRecirculationValveAboveMixingTank(m_scale.Id,
                                                                                             false, afsCmd);
                    executeIOMsg(afsCmd);
                    // Cleared for every direction, matching the unconditional set before the wait.
                    m_equipmentMessage.CentralRecirculationValveMix1Active = false;
                    m_equipmentMessage.DecentralRecirculationValveMix1Active = false;
                    m_equipmentMessage.RecirculationValveOverMixingtankActive = false;
                    informGui(m_equipmentMessage);

                    break;
                // This strategy uses no timer. It waits on the feeding valve group's remote-in
                // input instead.
                case PAUSE_BETWEEN_FEEDINGVALVES.FeedingValveRemoteIn: // disable pump(s) and wait feeding valve remoteIn
                    // The pump is stopped through stopFeedPump with m_scale.Id, unlike the timed
                    // Pump strategy, which stops the digital and analog pumps one at a time.
                    FeedPumpStartStop_BW.Instance.stopFeedPump(m_scale.Id);
                    m_equipmentMessage.FeedPumpActive = false;
                    informGui(m_equipmentMessage);
                    // Looks up the feeding valve group of the active pen, then its remote-in
                    // logical IO. Both are cast from EntityObject.
                    FeedingValveGroups feedingValveGroup = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(m_activeFeedingPenData.FeedingValveToPen.FeedingValveGroup_ID).EntityObject;
                    LogicIO logicIORemoteIn = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(feedingValveGroup.LogicIORemoteIn).EntityObject;
                    // Waits while LogicState is 1, and any other value ends the wait. If the input
                    // is already not 1, there is no pause. The same object is re-read on each
                    // pass, so the loop only ends when that object's state is changed elsewhere.
                    while (logicIORemoteIn.LogicState == 1)
                    {
                        // A stop leaves the pump stopped, because the restart below is skipped.
                        if (m_shouldBeRunning == false)
                            throw new StopProgramLineException("Stop Programline");


                        Thread.Sleep(100);
                    }

                    // Restarts using the scale parameter's id and the pipe's configured speeds.
                    FeedPumpStartStop_BW.Instance.startFeedPump(scale.Id, pipe.DigitalFeedPumpSpeed, pipe.AnalogFeedPumpSpeed);
                    m_equipmentMessage.FeedPumpActive = true;
                    informGui(m_equipmentMessage);
                    break;
                // Opens the bypass valve, waits on the remote-in input, then closes the bypass
                // valve.
                case PAUSE_BETWEEN_FEEDINGVALVES.FeedingValveRemoteInAndBypassValve://enable bypass valve and wait feeding valve remotein
                    IOMsg ioMsgFeedingValveRemoteInAndBypassValve = new IOMsg();
                    ioMsgFeedingValveRemoteInAndBypassValve.Id = UniqueIdCreater.Instance.getUniqueId();
                    ioMsgFeedingValveRemoteInAndBypassValve = ScaleEquipment_BC.Instance.addFeedPumpByPassValve(scale.Id, true, ioMsgFeedingValveRemoteInAndBypassValve);
                    executeIOMsg(ioMsgFeedingValveRemoteInAndBypassValve);
                    m_equipmentMessage.FeedPumpBypassValveActive = true;
                    informGui(m_equipmentMessage);
                    // Reuses the variables declared in the previous case, which C# allows because
                    // all cases share one switch scope.
                    feedingValveGroup = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(m_activeFeedingPenData.FeedingValveToPen.FeedingValveGroup_ID).EntityObject;
                    logicIORemoteIn = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(feedingValveGroup.LogicIORemoteIn).EntityObject;
                    // Same remote-in wait as above: it ends when LogicState leaves 1.
                    while (logicIORemoteIn.LogicState == 1)
                    {
                        if (m_shouldBeRunning == false)
                            throw new StopProgramLineException("Stop Programline");


                        Thread.Sleep(100);
                    }
                    // A fresh message and id for the close command.
                    ioMsgFeedingValveRemoteInAndBypassValve = new IOMsg();
                    ioMsgFeedingValveRemoteInAndBypassValve.Id = UniqueIdCreater.Instance.getUniqueId();
                    ioMsgFeedingValveRemoteInAndBypassValve = ScaleEquipment_BC.Instance.addFeedPumpByPassValve(scale.Id, false, ioMsgFeedingValveRemoteInAndBypassValve);
                    executeIOMsg(ioMsgFeedingValveRemoteInAndBypassValve);
                    m_equipmentMessage.FeedPumpBypassValveActive = false;
                    informGui(m_equipmentMessage);
                    break;
                // Unlike the timed Recirculation strategy, here NA and Unknown also open pipe
                // valves.
                case PAUSE_BETWEEN_FEEDINGVALVES.FeedingValveRemoteInAndRecirculation://enable rec valve and wait feeding valve remotein
                    // Collects every opening command for this strategy in one message.
                    IOMsg ioMsgFeedingValveRemoteInAndRecirculation = new IOMsg();
                    ioMsgFeedingValveRemoteInAndRecirculation.Id = UniqueIdCreater.Instance.getUniqueId();
                    switch (m_pumpDirection)
                    {
                        case PUMP_DIRECTION.FlowCentral: //Flowmode hence enable Recirculation valve central and decentral
                            ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.CENTRAL,
                                                               PIPE_MIX_NUMBER.NUMBER_0, true, ioMsgFeedingValveRemoteInAndRecirculation);
                            ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.DECENTRAL,
                                                               PIPE_MIX_NUMBER.NUMBER_0, true, ioMsgFeedingValveRemoteInAndRecirculation);
                            m_equipmentMessage.CentralRecirculationValveMix1Active = true;
                            m_equipmentMessage.DecentralRecirculationValveMix1Active = true;
                            break;
                        case PUMP_DIRECTION.RecirculationCentral://Recirculation mode hence enable FlowValve central and decentral
                            ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.CENTRAL,
                                                               PIPE_MIX_NUMBER.NUMBER_0, true, ioMsgFeedingValveRemoteInAndRecirculation);
                            ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.DECENTRAL,
                                                               PIPE_MIX_NUMBER.NUMBER_0, true, ioMsgFeedingValveRemoteInAndRecirculation);
                            m_equipmentMessage.CentralFlowValveMix1Active = true;
                            m_equipmentMessage.DecentralFlowValveMix1Active = true;
                            break;

                        case PUMP_DIRECTION.Unknown: //open bypass valve and central & decentral rec valve
                            // For Unknown, the bypass valve joins the recirculation valves in the
                            // same batch.
                            ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addFeedPumpByPassValve(scale.Id, true, ioMsgFeedingValveRemoteInAndRecirculation);
                            ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.CENTRAL,
                                                         PIPE_MIX_NUMBER.NUMBER_0, true, ioMsgFeedingValveRemoteInAndRecirculation);
                            ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.DECENTRAL,
                                                         PIPE_MIX_NUMBER.NUMBER_0, true, ioMsgFeedingValveRemoteInAndRecirculation);
                            m_equipmentMessage.FeedPumpBypassValveActive = true;
                            m_equipmentMessage.CentralRecirculationValveMix1Active = true;
                            m_equipmentMessage.DecentralRecirculationValveMix1Active = true;
                            break;
                        case PUMP_DIRECTION.NA:  //open central & decentral flow valve and central & decentral rec valve
                            // For NA, both the flow and the recirculation valve pairs are opened.
                            ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.CENTRAL,
                                                         PIPE_MIX_NUMBER.NUMBER_0, true, ioMsgFeedingValveRemoteInAndRecirculation);
                            ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.DECENTRAL,
                                                         PIPE_MIX_NUMBER.NUMBER_0, true, ioMsgFeedingValveRemoteInAndRecirculation);
                            ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.CENTRAL,
                                                         PIPE_MIX_NUMBER.NUMBER_0, true, ioMsgFeedingValveRemoteInAndRecirculation);
                            ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.DECENTRAL,
                                         PIPE_MIX_NUMBER.NUMBER_0, true, ioMsgFeedingValveRemoteInAndRecirculation);
                            m_equipmentMessage.CentralFlowValveMix1Active = true;
                            m_equipmentMessage.DecentralFlowValveMix1Active = true;
                            m_equipmentMessage.CentralRecirculationValveMix1Active = true;
                            m_equipmentMessage.DecentralRecirculationValveMix1Active = true;
                            break;
                            
                    }
                    // The mixing tank valve is added for every direction. Its flag is set before
                    // execution, unlike in the timed strategy.
                    ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addRecirculationValveAboveMixingTank(m_scale.Id,
                                                                                             true,
                                                                                             ioMsgFeedingValveRemoteInAndRecirculation);
                    m_equipmentMessage.RecirculationValveOverMixingtankActive = true;
                    // All chained opening commands go out in one call.
                    executeIOMsg(ioMsgFeedingValveRemoteInAndRecirculation);
                    informGui(m_equipmentMessage);
                    // Resolves the remote-in input in the same way as the other remote-in
                    // strategies.
                    feedingValveGroup = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(m_activeFeedingPenData.FeedingValveToPen.FeedingValveGroup_ID).EntityObject;
                    logicIORemoteIn = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(feedingValveGroup.LogicIORemoteIn).EntityObject;
                    // Waits until the remote-in LogicState leaves 1, or returns at once if it is
                    // already not 1.
                    while (logicIORemoteIn.LogicState == 1)
                    {
                        // A stop here leaves all valves opened above still open.
                        if (m_shouldBeRunning == false)
                            throw new StopProgramLineException("Stop Programline");


                        Thread.Sleep(100);
                    }
                    // Closing mirrors the opening switch case by case, so every valve opened for a
                    // direction is closed again.
                    ioMsgFeedingValveRemoteInAndRecirculation = new IOMsg();
                    ioMsgFeedingValveRemoteInAndRecirculation.Id = UniqueIdCreater.Instance.getUniqueId();
                    switch (m_pumpDirection)
                    {
                        case PUMP_DIRECTION.FlowCentral: //Flowmode hence disable Recirculation valve central and decentral
                            ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.CENTRAL,
                                                               PIPE_MIX_NUMBER.NUMBER_0, false, ioMsgFeedingValveRemoteInAndRecirculation);
                            ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.DECENTRAL,
                                                               PIPE_MIX_NUMBER.NUMBER_0, false, ioMsgFeedingValveRemoteInAndRecirculation);
                            m_equipmentMessage.CentralRecirculationValveMix1Active = false;
                            m_equipmentMessage.DecentralRecirculationValveMix1Active = false;
                            break;
                        case PUMP_DIRECTION.RecirculationCentral://Recirculation mode hence disable FlowValve central and decentral
                            ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.CENTRAL,
                                                               PIPE_MIX_NUMBER.NUMBER_0, false, ioMsgFeedingValveRemoteInAndRecirculation);
                            ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.DECENTRAL,
                                                               PIPE_MIX_NUMBER.NUMBER_0, false, ioMsgFeedingValveRemoteInAndRecirculation);
                            m_equipmentMessage.CentralFlowValveMix1Active = false;
                            m_equipmentMessage.DecentralFlowValveMix1Active = false;
                            break;
                        case PUMP_DIRECTION.Unknown://close bypass valve and central & decentral rec valve
                            // Closes the bypass valve opened for Unknown, in the same batch as the
                            // recirculation valves.
                            ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addFeedPumpByPassValve(scale.Id, false, ioMsgFeedingValveRemoteInAndRecirculation);
                            ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.CENTRAL,
                                         PIPE_MIX_NUMBER.NUMBER_0, false, ioMsgFeedingValveRemoteInAndRecirculation);
                            ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.DECENTRAL,
                                         PIPE_MIX_NUMBER.NUMBER_0, false, ioMsgFeedingValveRemoteInAndRecirculation);
                            m_equipmentMessage.FeedPumpBypassValveActive = false;
                            m_equipmentMessage.CentralRecirculationValveMix1Active = false;
                            m_equipmentMessage.DecentralRecirculationValveMix1Active = false;
                            break;

                        case PUMP_DIRECTION.NA://close flow valve central & decentral and central & decentral rec valve
                            // Closes all four pipe valves opened for NA.
                            ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.CENTRAL,
                                         PIPE_MIX_NUMBER.NUMBER_0, false, ioMsgFeedingValveRemoteInAndRecirculation);
                            ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.FlowValve, PIPE_VALVE_POSITION.DECENTRAL,
                                         PIPE_MIX_NUMBER.NUMBER_0, false, ioMsgFeedingValveRemoteInAndRecirculation);
                            ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.CENTRAL,
                                         PIPE_MIX_NUMBER.NUMBER_0, false, ioMsgFeedingValveRemoteInAndRecirculation);
                            ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addPipeValve(pipe.Id, PIPE_VALVE_TYPE.RecirculationValve, PIPE_VALVE_POSITION.DECENTRAL,
                                         PIPE_MIX_NUMBER.NUMBER_0, false, ioMsgFeedingValveRemoteInAndRecirculation);
                            m_equipmentMessage.CentralFlowValveMix1Active = false;
                            m_equipmentMessage.DecentralFlowValveMix1Active = false;
                            m_equipmentMessage.CentralRecirculationValveMix1Active = false;
                            m_equipmentMessage.DecentralRecirculationValveMix1Active = false;
                            break;
                    }
                    // Closes the mixing tank valve for every direction, matching the opening step.
                    ioMsgFeedingValveRemoteInAndRecirculation = ScaleEquipment_BC.Instance.addRecirculationValveAboveMixingTank(m_scale.Id,
                                                                                             false,
                                                                                             ioMsgFeedingValveRemoteInAndRecirculation);
                    m_equipmentMessage.RecirculationValveOverMixingtankActive = false;
                    // Sends the whole closing batch, then the GUI is told the new state.
                    executeIOMsg(ioMsgFeedingValveRemoteInAndRecirculation);
                    informGui(m_equipmentMessage);
                    break;
            }
        }
    }
}
