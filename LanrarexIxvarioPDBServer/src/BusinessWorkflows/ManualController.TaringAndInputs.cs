/*
 * Runs feedhopper taring in manual mode and copies digital input changes into the shared
 * m_manualOperation record. feedhopperTaring picks a PLC output id from the delivery plant and
 * running mode, writes 30 to that output and starts the feedhopper. It then polls the feedhopper's
 * pulse counter until the requested number of rounds has passed, stops the feedhopper, writes 0
 * back and stores the elapsed seconds. logicalStateChangedOnDigitalIn sorts logical input ids by
 * numeric range, and by offsets from the selected mixsilo, section and outlet ids, then sets the
 * matching boolean flags. Failures and keep-alive timeouts go through createHardAlarm to the
 * AlarmController.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using System.Threading;
using System.Timers;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class ManualController : IAlarmObserver, IOperationModeObserver
    {
        /// <summary>
        /// Blocks the calling thread until the pulse target is reached or the loop aborts. Every
        /// path out clears TaringFeedhopper and calls updateClients, and every path except the
        /// abort catch writes 0 to the chosen output.
        /// </summary>
        private void feedhopperTaring()
        {
            // Stays 0 when the delivery plant is neither A nor B, or the running mode is neither
            // of the two handled values. The IO writes below then use logical id 0.
            Int32 ioMessageId = 0;

            // Example: plant A in exchange-main mode gives 24404, and plant B in normal running
            // gives 24905. Each plant B id is the plant A id plus 500.
            if (m_manualOperation.FeedhopperTaringDeliveryplantId == (int)DELIVERYPLANT.ID_A)
            {
                if (m_manualOperation.FeedhopperTaringRunAs == FEEDHOPPER_RUNNING_AS.EXCHANGEMENT_MAIN)
                {
                    ioMessageId = 24404;
                }
                else if (m_manualOperation.FeedhopperTaringRunAs == FEEDHOPPER_RUNNING_AS.NORMAL_RUNNING)
                {
                    ioMessageId = 24405;
                }
            }
            else if (m_manualOperation.FeedhopperTaringDeliveryplantId == (int)DELIVERYPLANT.ID_B)
            {
                if (m_manualOperation.FeedhopperTaringRunAs == FEEDHOPPER_RUNNING_AS.EXCHANGEMENT_MAIN)
                {
                    ioMessageId = 24904;
                }
                else if (m_manualOperation.FeedhopperTaringRunAs == FEEDHOPPER_RUNNING_AS.NORMAL_RUNNING)
                {
                    ioMessageId = 24905;
                }
            }

            // IO failures inside this block throw StopProgramLineException, so the first catch
            // marks the feedhopper as not running. Any other exception reaches the second catch,
            // which also raises a hard alarm.
            try
            {
                IOMsg msg = new IOMsg();
                msg.Id = UniqueIdCreater.Instance.getUniqueId();
                IODataMessage dataMessage = new IODataMessage();
                dataMessage.LogicalId = ioMessageId;
                // The message returned by getPhysicalId replaces dataMessage, so the logical id
                // must be set before this call.
                dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);
                dataMessage.IoMessageType = IO_MESSAGE_TYPE.WRITE_TO_IO_PLC;
                // 30 stays on the output for the whole taring run. It is written back to 0 on each
                // exit path below.
                dataMessage.TheValue = 30;
                msg.addDataMessage(dataMessage);

                if (!ExecuteIOMsg.Instance.executeIOMsg(msg))
                {
                    throw new StopProgramLineException("executeIOMsg failed");
                }

                // The counter entity is fetched once, and its PulseCount is read again on each
                // loop pass. The loop only ends if that property reflects counts updated elsewhere
                // while this thread sleeps.
                DF_PulseCounter pulseCounter = (DF_PulseCounter)DF_PulseCounterHolder.Instance.getPulseCounter(m_manualOperation.FeedhopperTaringDeliveryplantId, m_manualOperation.FeedhopperTaringFeedhopperId).EntityObject;
                // The baseline is taken before the feedhopper starts, so pulses counted earlier do
                // not count toward the taring rounds.
                long count = pulseCounter.PulseCount;
                
                Result resultFeedhopper = setFeedhopperActive(m_manualOperation.FeedhopperTaringDeliveryplantId, m_manualOperation.FeedhopperTaringFeedhopperId, true, m_manualOperation.FeedhopperTaringFeedhopperAnalogSpeed, m_manualOperation.FeedhopperTaringRunAs, false);


                // dtStart is taken after setFeedhopperActive returns, so the time of the start
                // call is not part of the measured duration.
                DateTime dtStart = DateTime.Now;
                if (resultFeedhopper.Succeed)
                {
                    LogToFile.Instance.logALineToFile("Manual taring of feedhopper: Waiting for : " + (count + m_manualOperation.FeedhopperTaringNumberOfRounds), true);
                    LogToFile.Instance.logALineToFile("Manual taring of feedhopper: Now         : " + pulseCounter.PulseCount, true);
                    // Example: a baseline of 1200 and FeedhopperTaringNumberOfRounds of 5 loop
                    // until PulseCount reaches 1205. With 0 rounds the body never runs and the
                    // stored time is close to zero. There is no timeout; only the target, a hard
                    // alarm or a mode change ends the loop.
                    while (pulseCounter.PulseCount < count + m_manualOperation.FeedhopperTaringNumberOfRounds)
                    {
                        // Checked about every 10 ms. Aborting here lands in the
                        // StopProgramLineException catch, which stops the feedhopper entity and
                        // resets the output through executeHardAlarmIOMsg.
                        if (m_hardAlarmActive ||
                            m_operationMode != OperationMode.MANUAL_OPERATION)
                        {
                            throw new StopProgramLineException("Hardalarm active or operationmode not manual");
                        }

                        //Vänta 0.01 sek: Brus like men kan behövas!
                        Thread.Sleep(10);
                    }

                    // Taken before the stop call and the output reset, so those steps are not
                    // included in FeedhopperTaringTimeInSec.
                    DateTime dtStop = DateTime.Now;

                    // The feedhopper is stopped before the output goes back to 0, which is the
                    // reverse of the start order.
                    setFeedhopperActive(m_manualOperation.FeedhopperTaringDeliveryplantId, m_manualOperation.FeedhopperTaringFeedhopperId, false, 0, m_manualOperation.FeedhopperTaringRunAs, false);

                    msg = new IOMsg();
                    msg.Id = UniqueIdCreater.Instance.getUniqueId();
                    dataMessage = new IODataMessage();
                    dataMessage.LogicalId = ioMessageId;
                    dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);
                    dataMessage.IoMessageType = IO_MESSAGE_TYPE.WRITE_TO_IO_PLC;
                    dataMessage.TheValue = 0;
                    msg.addDataMessage(dataMessage);

                    if (!ExecuteIOMsg.Instance.executeIOMsg(msg))
                    {
                        throw new StopProgramLineException("HardAlarm created");
                    }
                    
                    m_manualOperation.TaringFeedhopper = false;
                    // The tick difference becomes seconds. Example: a span of 45,000,000 ticks
                    // gives 4.5.
                    m_manualOperation.FeedhopperTaringTimeInSec = (new TimeSpan(dtStop.Ticks - dtStart.Ticks)).TotalSeconds;
                    updateClients();
                }
                else
                {
                    // The feedhopper did not start, so no timing is stored; the output is reset and
                    // the taring flag is cleared.
                    msg = new IOMsg();
                    msg.Id = UniqueIdCreater.Instance.getUniqueId();
                    dataMessage = new IODataMessage();
                    dataMessage.LogicalId = ioMessageId;
                    dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);
                    dataMessage.IoMessageType = IO_MESSAGE_TYPE.WRITE_TO_IO_PLC;
                    dataMessage.TheValue = 0;
                    msg.addDataMessage(dataMessage);

                    // A failed reset is treated like any other IO failure, so the catch below
                    // still marks the feedhopper as not running.
                    if (!ExecuteIOMsg.Instance.executeIOMsg(msg))
                    {
                        throw new StopProgramLineException("HardAlarm created");
                    }

                    m_manualOperation.TaringFeedhopper = false;
                    updateClients();
                }
            }
            catch (StopProgramLineException)
            {
                // Argument order here is feedhopper id, then delivery plant id. This is the
                // reverse of getPulseCounter and setFeedhopperActive above.
                DF_Feedhopper feedhopper = (DF_Feedhopper)DF_FeedhopperHolder.Instance.getFeedhopper(m_manualOperation.FeedhopperTaringFeedhopperId,
                    m_manualOperation.FeedhopperTaringDeliveryplantId).EntityObject;
                feedhopper.IsRunning = false;
                // The feedhopper is marked not running directly in the holder, not through
                // setFeedhopperActive.
                DF_FeedhopperHolder.Instance.updateFeedhopper(feedhopper);

                m_manualOperation.TaringFeedhopper = false;
                updateClients();

                IOMsg msg = new IOMsg();
                msg.Id = UniqueIdCreater.Instance.getUniqueId();
                IODataMessage dataMessage = new IODataMessage();
                dataMessage.LogicalId = ioMessageId;
                dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);



                dataMessage.IoMessageType = IO_MESSAGE_TYPE.WRITE_TO_IO_PLC;
                dataMessage.TheValue = 0;
                msg.addDataMessage(dataMessage);
                // The reset goes through executeHardAlarmIOMsg, and its return value is not
                // checked here.
                ExecuteIOMsg.Instance.executeHardAlarmIOMsg(msg);
            }
            catch (Exception ex)
            {
                // Reached for exceptions other than StopProgramLineException, such as a failed
                // cast of a holder entity. This path does not touch the feedhopper entity.
                m_manualOperation.TaringFeedhopper = false;
                updateClients();

                IOMsg msg = new IOMsg();
                msg.Id = UniqueIdCreater.Instance.getUniqueId();
                IODataMessage dataMessage = new IODataMessage();
                dataMessage.LogicalId = ioMessageId;
                dataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMessage);
                dataMessage.IoMessageType = IO_MESSAGE_TYPE.WRITE_TO_IO_PLC;
                dataMessage.TheValue = 0;
                msg.addDataMessage(dataMessage);

                ExecuteIOMsg.Instance.executeHardAlarmIOMsg(msg);
                // Stack trace and message are logged to file before the alarm is raised.
                LogToFile.Instance.logALineToFile(ex.StackTrace + "\n" + ex.Message, true);

                // Raised with the UNKNOWN description and zeroed integer and enum arguments, since
                // the failing step is not known here.
                createHardAlarm(HARD_ALARM_TYPE.MANUAL_OPERATION, HARD_ALARM_DESCRIPTION.UNKNOWN, 0, 0, 0);
            }
        }

        //Set actual state on logic
        public void updateManualOperationSensorStatus(Int32 logicalId)
        {
            // Reads the current state of the logical IO and passes it through the same handler as
            // a live change, so flags can be refreshed without waiting for a state edge.
            LogicIO logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicalId).EntityObject;
            logicalStateChangedOnDigitalIn(logicIO.LogicId, logicIO.LogicState);
        }

        /// <summary>
        /// Every range test is exclusive at both ends, and ids outside all ranges are ignored. Any
        /// newState other than 1 is treated as off.
        /// </summary>
        public void logicalStateChangedOnDigitalIn(int logicId, int newState)
        {
            // Ids 23001–23999 are compared with fixed dictionary ids, not with offsets from a
            // selected item.
            if (logicId > 23000 && logicId < 24000)
            {
                if (logicId == ((int)CONCRUNTIMEDICTIONARY.MFI_BIN1_LOAD))
                {
                    if (newState == 1)
                    {
                        m_manualOperation.Position1Active = true;
                    }
                    else // NewState == 0
                    {
                        m_manualOperation.Position1Active = false;
                    }
                }
                else if (logicId == ((int)CONCRUNTIMEDICTIONARY.MFI_BIN2_LOAD))
                {
                    if (newState == 1)
                    {
                        m_manualOperation.Position2Active = true;
                    }
                    else // NewState == 0
                    {
                        m_manualOperation.Position2Active = false;
                    }
                }
                else if (logicId == ((int)CONCRUNTIMEDICTIONARY.MFI_BIN1_EMPTY))
                {
                    if (newState == 1)
                    {
                        m_manualOperation.BufferContainer1EmptyActive = true;
                    }
                    else // NewState == 0
                    {
                        m_manualOperation.BufferContainer1EmptyActive = false;

                    }
                }
                else if (logicId == ((int)CONCRUNTIMEDICTIONARY.MFI_BIN2_EMPTY))
                {
                    if (newState == 1)
                    {
                        m_manualOperation.BufferContainer2EmptyActive = true;

                    }
                    else // NewState == 0
                    {
                        m_manualOperation.BufferContainer2EmptyActive = false;

                    }
                }
            }
                //Mixsilo return
            else if (logicId > 25000 && logicId < 25400)
            {
                //För att det inte bara ska vara en sensor som uppdateras måste vi kunna backa om.
                if ((m_manualOperation.MixsiloId + 25000) == logicId)
                {
                    m_manualOperation.ReturnOutletOpen = false;
                }
                // Both flags are cleared first when the id matches the plant A open or closed
                // offsets, whichever plant is selected. The plant-specific checks below then set
                // them again.
                if ((m_manualOperation.MixsiloId + 25100) == logicId)
                {
                    m_manualOperation.ReturnOutletClosed = false;

                }



                // Example: MixsiloId 3 on plant A uses 25003 for open and 25103 for closed; on
                // plant B it uses 25203 and 25303.
                if (m_manualOperation.MixsiloDeliveryPlantId == (int)DELIVERYPLANT.ID_A && (m_manualOperation.MixsiloId + 25000) == logicId)
                {
                    if (newState == 1)
                    {
                        m_manualOperation.ReturnOutletOpen = true;
                    }
                    else // NewState == 0
                    {
                        m_manualOperation.ReturnOutletOpen = false;
                    }
                }
                else if (m_manualOperation.MixsiloDeliveryPlantId == (int)DELIVERYPLANT.ID_B && (m_manualOperation.MixsiloId + 25200) == logicId)
                {
                    if (newState == 1)
                    {
                        m_manualOperation.ReturnOutletOpen = true;
                    }
                    else // NewState == 0
                    {
                        m_manualOperation.ReturnOutletOpen = false;
                    }
                }


                // This is a separate if, not an else-if, so open and closed ids are tested
                // independently on each call.
                if (m_manualOperation.MixsiloDeliveryPlantId == (int)DELIVERYPLANT.ID_A && (m_manualOperation.MixsiloId + 25100) == logicId)
                {
                    if (newState == 1)
                    {
                        m_manualOperation.ReturnOutletClosed = true;
                    }
                    else // NewState == 0
                    {
                        m_manualOperation.ReturnOutletClosed = false;
                    }
                }
                else if (m_manualOperation.MixsiloDeliveryPlantId == (int)DELIVERYPLANT.ID_B && (m_manualOperation.MixsiloId + 25300) == logicId)
                {
                    if (newState == 1)
                    {
                        m_manualOperation.ReturnOutletClosed = true;
                    }
                    else // NewState == 0
                    {
                        m_manualOperation.ReturnOutletClosed = false;
                    }
                }  
            }

                //Section
            else if (logicId > 26700 && logicId < 26900)
            {
                // Example: SectionId 12 uses 26712 for forward full and 26812 for backward full. A
                // SectionId of 0 is never matched, because 26700 lies outside the exclusive range.
                if (logicId == (m_manualOperation.SectionId + 26700))
                {
                    if (newState == 1)
                    {
                        m_manualOperation.SectionForwardFull = true;
                    }
                    else // NewState == 0
                    {
                        m_manualOperation.SectionForwardFull = false;
                    }
                }
                else if (logicId == (m_manualOperation.SectionId + 26800))
                {
                    if (newState == 1)
                    {
                        m_manualOperation.SectionBackwardFull = true;
                    }
                    else // NewState == 0
                    {
                        m_manualOperation.SectionBackwardFull = false;
                    }
                } 
            }
            else if ((logicId > 24100 && logicId < 24300) || (logicId > 24600 && logicId < 24800))
            {
                //Null these so that we can update...
                m_manualOperation.OutletOpenIn = false;
                m_manualOperation.OutletClosedIn = false;
                // Both flags are cleared for any id in these ranges, even one for another outlet.
                // After an event on the open sensor, OutletClosedIn therefore reads false until
                // its own sensor reports again. Example: OutletId 7 uses 24107/24207 on plant A
                // and 24607/24707 on plant B.
                if (m_manualOperation.OutletDeliveryPlantId == (int)DELIVERYPLANT.ID_A)
                {
                    if (logicId == (m_manualOperation.OutletId + 24100))
                    {
                        if(newState == 1)
                        {
                            m_manualOperation.OutletOpenIn = true;
                        }
                        else // NewState == 0
                        {
                            m_manualOperation.OutletOpenIn = false;
                        }
                    }
                    else if (logicId == (m_manualOperation.OutletId + 24200))
                    {
                        
                        if (newState == 1)
                        {
                            m_manualOperation.OutletClosedIn = true;
                        }
                        else // NewState == 0
                        {
                            m_manualOperation.OutletClosedIn = false;
                        }
                    }
                }
                else if (m_manualOperation.OutletDeliveryPlantId == (int)DELIVERYPLANT.ID_B)
                {
                    if (logicId == (m_manualOperation.OutletId + 24600))
                    {
                        if (newState == 1)
                        {
                            m_manualOperation.OutletOpenIn = true;
                        }
                        else // NewState == 0
                        {
                            m_manualOperation.OutletOpenIn = false;
                        }
                    }
                    else if (logicId == (m_manualOperation.OutletId + 24700))
                    {
                        
                        if (newState == 1)
                        {
                            m_manualOperation.OutletClosedIn = true;
                        }
                        else // NewState == 0
                        {
                            m_manualOperation.OutletClosedIn = false;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Builds the alarm with a fresh unique id and status OVERTAKEN, stamped with both the
        /// program clock and the wall clock. int1 and int2 are placed in fixed constructor
        /// positions, and enum1 is assigned after construction.
        /// </summary>
        private void createHardAlarm(HARD_ALARM_TYPE alarmType, HARD_ALARM_DESCRIPTION alarmDescription,
            Int32 int1, Int32 int2, HARD_ALARM_DESCRIPTION_ENUM enum1)
        {
            HardAlarm ha = new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), alarmType, alarmDescription,
                0, HARD_ALARM_STATUS.OVERTAKEN, ProgramClock.Instance.getTime(), Clock.Instance.getTime(),
                0, int1, int2, 0, 0, 0, 0);
            ha.Enum1 = enum1;

            // Handing the alarm to AlarmController is the only effect; m_hardAlarmActive is not
            // set here.
            AlarmController.Instance.systemHardAlarm(ha);
        }

        /// <summary>
        /// Raises a keep-alive hard alarm each time this timer elapses, without checking any other
        /// state first.
        /// </summary>
        private void m_keepAliveTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            createHardAlarm(HARD_ALARM_TYPE.MANUAL_OPERATION, HARD_ALARM_DESCRIPTION.MANUALOPERATION_KEEP_ALIVE, 0, 0, 0);
        }

        #region For Simulation
        /// <summary>
        /// Sends the keep-alive with a null argument, so in simulation the keep-alive path runs
        /// without a client.
        /// </summary>
        private void simGuiTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            manualOperationKeepAlive(null);
        }
#endregion
    }

    /// <summary>
    /// Is executed with the timer framework.
    /// </summary>
    public class ExecutedByTimer : ITimerObserver
    {
        public ExecutedByTimer()
        {
        }

        #region ITimerObserver Members

        /// <summary>
        /// The body is empty, so timer notifications to this observer have no effect.
        /// </summary>
        public void TimerDone()
        {
        }

        #endregion
    }
}
