/*
 * Switches one pen's manual valve or trough sensor mode by sending IO messages and then updating
 * the shared manual operation state. The method first stops whatever measuring the old mode had
 * running. It then builds one message that switches the old equipment off and a second that
 * switches the new equipment on. The off message is sent before the on message. Only after both
 * succeed does it write the new mode, log the change, adjust the activated equipment counter and,
 * if enabled, set the feed pump speed. Background threads track the trough sensor or the
 * distributed quantity, driven by flags that this method sets and clears.
 */
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class ManualController:IAlarmObserver,IOperationModeObserver
    {
        /// <summary>
        /// Returns a Result that carries m_manualOperation on success. On a hardware failure it
        /// carries null with OPERATION_SCALE_HARDWARE_ERROR. Asking for the mode that is already
        /// active sends nothing and succeeds at once.
        /// </summary>
        public Result setValveTroughSensorAct(ClientLogin login, int scaleNo, Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT newValveTroughSensorActValue)
        {
            Result resultSetValveTroughSensorActState = new Result();

            // The ScaleNo property is set before anything else, even when the request turns out to
            // change nothing.
            ScaleNo = scaleNo;

            // Equal old and new values skip every IO call, log entry and counter change, and fall
            // through to the plain success result at the end.
            if ((m_manualOperation.ValveTroughSensorAct != newValveTroughSensorActValue))
            {

                #region OFF operations
                // Whatever the target mode is, the current mode's measuring is stopped first. The
                // distributed quantity is reset to 0, and the loop flag for the old mode is
                // cleared. The three feeding modes share the distributed quantity flag, and the
                // plain sensor mode has its own monitoring flag.
                if (m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.FEEDING_VALVE_TO_TROUGH_SENSOR || m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.FEEDING_VALVE_TO_TROUGH_SENSOR_MIX
                    || m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.TROUGH_SENSOR_TO_FEEDING_VALVE_MIX)
                {
                    // The flag is set back to true further down only when the new mode is one of
                    // the three feeding modes and the on message succeeds.
                    m_manualOperation.DistributedQuantityKg = 0;
                    m_continueUpdatingDistributedQuantityKg = false;
                }
                else if (m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.TROUGH_SENSOR_TO_FEEDING_VALVE)
                {
                    m_manualOperation.DistributedQuantityKg = 0;
                    m_continueMonitoringTroughSensor = false;
                    // Clearing the reference lets a later switch to the sensor mode create and
                    // start a fresh monitoring thread, because a new thread is created only when
                    // this field is null.
                    m_updateTroughSensorThread = null;
                }
                #endregion  
               
                // This message collects the commands that switch off the equipment of the current
                // mode. It is executed only if at least one command was added to it.
                IOMsg action = new IOMsg();
                action.Id = UniqueIdCreater.Instance.getUniqueId();
                action.FromPcId = ProcessControllerHolder.Instance.ThisMachine.Id;

                // This message carries the single command that switches on the equipment of the
                // new mode. Each message gets its own unique id and the id of this machine as
                // sender.
                IOMsg onOff= new IOMsg();
                onOff.Id = UniqueIdCreater.Instance.getUniqueId();
                onOff.FromPcId = ProcessControllerHolder.Instance.ThisMachine.Id;

                #region Mix valve defines

                 // Each target branch switches off the current mode's equipment (flag false) and,
                 // except for OFF, switches on the target equipment (flag true). For example,
                 // going from FEEDING_VALVE_TO_TROUGH_SENSOR to TROUGH_SENSOR_TO_FEEDING_VALVE
                 // adds addFeedingValve(pen, false) to action and addTroughSensor(pen, true) to
                 // onOff.
                 if (newValveTroughSensorActValue == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.OFF)
                    {
                        if (m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.FEEDING_VALVE_TO_TROUGH_SENSOR)
                        {
                            // Each add call takes the message and returns it, so the result is
                            // assigned back to keep the added command.
                            action = PenEquipment_BC.Instance.addFeedingValve(m_manualOperation.PenNo, false, action);                           
                        }
                        else if (m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.TROUGH_SENSOR_TO_FEEDING_VALVE)
                        {
                            action = PenEquipment_BC.Instance.addTroughSensor(m_manualOperation.PenNo, false, action);
                        }
                        else if (m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.FEEDING_VALVE_TO_TROUGH_SENSOR_MIX)
                        {
                            action = PenEquipment_BC.Instance.addFeedingValveMix1(m_manualOperation.PenNo, false, action);
                        }
                        
                        else if (m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.TROUGH_SENSOR_TO_FEEDING_VALVE_MIX)
                        {
                            action = PenEquipment_BC.Instance.addFeedingValveMix2(m_manualOperation.PenNo, false, action);
                        }     

                        // Going to OFF adds nothing to onOff, so only the action message carries
                        // commands for this case.
                        m_manualOperation.DistributedQuantityKg = 0;
                    }
                    else if (newValveTroughSensorActValue == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.FEEDING_VALVE_TO_TROUGH_SENSOR)
                    {
                        // When the current mode is OFF, none of these branches matches. Action
                        // then stays empty and is skipped below.
                        if (m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.TROUGH_SENSOR_TO_FEEDING_VALVE)
                        {
                            action = PenEquipment_BC.Instance.addTroughSensor(m_manualOperation.PenNo, false, action);
                        }
                        else if (m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.FEEDING_VALVE_TO_TROUGH_SENSOR_MIX)
                        {
                            action = PenEquipment_BC.Instance.addFeedingValveMix1(m_manualOperation.PenNo, false, action);
                        }
                        else if (m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.TROUGH_SENSOR_TO_FEEDING_VALVE_MIX)
                        {
                            action = PenEquipment_BC.Instance.addFeedingValveMix2(m_manualOperation.PenNo, false, action);
                        }     

                        // The plain feeding valve is the equipment for this mode, so the valve is
                        // opened on the pen held in m_manualOperation.PenNo.
                        onOff = PenEquipment_BC.Instance.addFeedingValve(m_manualOperation.PenNo, true, onOff);
                    }
                    else if (newValveTroughSensorActValue == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.TROUGH_SENSOR_TO_FEEDING_VALVE)
                    {
                        if (m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.FEEDING_VALVE_TO_TROUGH_SENSOR)
                        {
                            action = PenEquipment_BC.Instance.addFeedingValve(m_manualOperation.PenNo, false, action);
                        }
                        else if (m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.FEEDING_VALVE_TO_TROUGH_SENSOR_MIX)
                        {
                            action = PenEquipment_BC.Instance.addFeedingValveMix1(m_manualOperation.PenNo, false, action);
                        }
                        else if (m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.TROUGH_SENSOR_TO_FEEDING_VALVE_MIX)
                        {
                            action = PenEquipment_BC.Instance.addFeedingValveMix2(m_manualOperation.PenNo, false, action);
                        }     

                        // The trough sensor is switched on for this mode. Its monitoring thread is
                        // started below only after this message succeeds.
                        onOff = PenEquipment_BC.Instance.addTroughSensor(m_manualOperation.PenNo, true, onOff);
                    }
                    else if (newValveTroughSensorActValue == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.FEEDING_VALVE_TO_TROUGH_SENSOR_MIX)
                    {
                        if (m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.FEEDING_VALVE_TO_TROUGH_SENSOR)
                        {
                            action = PenEquipment_BC.Instance.addFeedingValve(m_manualOperation.PenNo, false, action);
                        }
                        else if (m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.TROUGH_SENSOR_TO_FEEDING_VALVE)
                        {
                            action = PenEquipment_BC.Instance.addTroughSensor(m_manualOperation.PenNo, false, action);
                        }
                        else if (m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.TROUGH_SENSOR_TO_FEEDING_VALVE_MIX)
                        {
                            action = PenEquipment_BC.Instance.addFeedingValveMix2(m_manualOperation.PenNo, false, action);
                        }     

                        // The first mix valve belongs to FEEDING_VALVE_TO_TROUGH_SENSOR_MIX, and
                        // the second belongs to TROUGH_SENSOR_TO_FEEDING_VALVE_MIX.
                        onOff = PenEquipment_BC.Instance.addFeedingValveMix1(m_manualOperation.PenNo, true, onOff);
                    }
                    else if (newValveTroughSensorActValue == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.TROUGH_SENSOR_TO_FEEDING_VALVE_MIX)
                    {
                        if (m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.FEEDING_VALVE_TO_TROUGH_SENSOR)
                        {
                            action = PenEquipment_BC.Instance.addFeedingValve(m_manualOperation.PenNo, false, action);
                        }
                        else if (m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.TROUGH_SENSOR_TO_FEEDING_VALVE)
                        {
                            action = PenEquipment_BC.Instance.addTroughSensor(m_manualOperation.PenNo, false, action);
                        }
                        else if (m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.FEEDING_VALVE_TO_TROUGH_SENSOR_MIX)
                        {
                            action = PenEquipment_BC.Instance.addFeedingValveMix1(m_manualOperation.PenNo, false, action);
                        }     

                        onOff = PenEquipment_BC.Instance.addFeedingValveMix2(m_manualOperation.PenNo, true, onOff);
                    }

                #endregion 

                   
                    // The old equipment is switched off before the new one is switched on. If the
                    // off step fails, the method returns at once: nothing is switched on and the
                    // stored mode is not changed, but the quantity reset and the cleared flags
                    // from above remain.
                    if(action.MessagesAL.Count>0)
                    {
                        if (!ExecuteIOMsg.Instance.executeIOMsg(action))
                        {
                            resultSetValveTroughSensorActState.setResult(false, null);
                            resultSetValveTroughSensorActState.ErrorCode = ERROR_CODE.OPERATION_SCALE_HARDWARE_ERROR;
                            return resultSetValveTroughSensorActState;      
                        }
                    }

                    //turn feeding or sensor valve ON
                    if (ExecuteIOMsg.Instance.executeIOMsg(onOff))
                    {
                        //turn state to SENSOR, so that feeding can be monitored 
                        if (newValveTroughSensorActValue == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.TROUGH_SENSOR_TO_FEEDING_VALVE)
                        {
                            // The flag is set before any thread is started, so a thread created
                            // here begins with monitoring enabled.
                            m_continueMonitoringTroughSensor = true;

                            // If a thread object is already held, no second thread is created;
                            // only the flag is set again.
                            if (m_updateTroughSensorThread == null)
                            {
                                m_updateTroughSensorThread = new Thread(new ThreadStart(monitorTroughSensor));
                                m_updateTroughSensorThread.Start();
                            }
                        }

                        #region Thread
                      // All three feeding modes share one distributed quantity thread. Entering
                      // any of them re-enables its flag and records a new start weight.
                      if (newValveTroughSensorActValue == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.FEEDING_VALVE_TO_TROUGH_SENSOR
                                || newValveTroughSensorActValue == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.FEEDING_VALVE_TO_TROUGH_SENSOR_MIX
                                || newValveTroughSensorActValue == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.TROUGH_SENSOR_TO_FEEDING_VALVE_MIX)
                        {
                            m_continueUpdatingDistributedQuantityKg = true;

                            // The scale's current content is captured as the start weight at the
                            // moment the valve opens. This is the same instant at which
                            // DistributedQuantityKg was reset to 0.
                            Scale scale = (Scale)ScaleHolder.Instance.getScale(m_manualOperation.ScaleNo).EntityObject;
                            m_scaleStartWeight = scale.ActualContentKg;

                            // If a thread object is already held, only the flag and the start
                            // weight are refreshed. The thread reference is never cleared in this
                            // method.
                            if (m_updateDistributedQuantityKgThread == null)
                            {
                                m_updateDistributedQuantityKgThread =  m_updateDistributedQuantityKgThread = new Thread(new ThreadStart(updateDistributedQuantityKg));
                                m_updateDistributedQuantityKgThread.Start();
                            }
                        }
                      #endregion
                      
                      // The log entry is built while m_manualOperation still holds the old mode,
                      // so Enum1 records the old mode and Enum2 records the new one.
                      LogEvent newLogEvent = new LogEvent(Clock.Instance.getTime(), LOGEVENT_ENTRY_TYPE.VALVE_TROUGH_SENSOR_ACT_CHANGED, LOGEVENT_LOG_GROUP.ALARM, m_manualOperation.ScaleNo, ((UserData)userResult.EntityObject).UserId, 0, 0);
                      // Only OFF and the two plain modes are mapped. For a mix mode, Enum1 keeps
                      // whatever value the LogEvent constructor gave it.
                      switch (m_manualOperation.ValveTroughSensorAct)
                      {
                          case Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.OFF:
                            newLogEvent.Enum1 = LOGEVENT_ENUM_DESCRIPTION.VALVE_TROUGH_SENSOR_ACT_OFF;
                            break;

                          case Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.TROUGH_SENSOR_TO_FEEDING_VALVE:
                            newLogEvent.Enum1 = LOGEVENT_ENUM_DESCRIPTION.VALVE_TROUGH_SENSOR_ACT_SENSOR_TO_VALVE;
                            break;

                          case Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.FEEDING_VALVE_TO_TROUGH_SENSOR:
                            newLogEvent.Enum1 = LOGEVENT_ENUM_DESCRIPTION.VALVE_TROUGH_SENSOR_ACT_VALVE_TO_SENSOR;
                            break;
                      }

                      // The same three values are mapped for the new mode. A mix target leaves
                      // Enum2 at its constructed value.
                      switch (newValveTroughSensorActValue)
                      {
                          case Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.OFF:
                            newLogEvent.Enum2 = LOGEVENT_ENUM_DESCRIPTION.VALVE_TROUGH_SENSOR_ACT_OFF;
                            break;

                          case Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.TROUGH_SENSOR_TO_FEEDING_VALVE:
                            newLogEvent.Enum2 = LOGEVENT_ENUM_DESCRIPTION.VALVE_TROUGH_SENSOR_ACT_SENSOR_TO_VALVE;
                            break;

                          case Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.FEEDING_VALVE_TO_TROUGH_SENSOR:
                            newLogEvent.Enum2 = LOGEVENT_ENUM_DESCRIPTION.VALVE_TROUGH_SENSOR_ACT_VALVE_TO_SENSOR;
                            break;
                      }
                        // The entry is saved before the mode itself changes. If the pump speed
                        // step below fails, the log already shows the change.
                        saveLogEventToDatabase(newLogEvent);

                      // The old value is kept because the counter update below has to know whether
                      // the switch started from OFF, after the field has been overwritten.
                      Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT oldValveTroughSensorActValue = m_manualOperation.ValveTroughSensorAct;
                      // Only the write of the new mode takes place under
                      // m_updateManualOperationLock. The other changes to m_manualOperation in
                      // this method happen outside it.
                      lock (m_updateManualOperationLock)
                      {
                          m_manualOperation.ValveTroughSensorAct = newValveTroughSensorActValue;
                      }

                      // Success is set here, but the pump speed step below can still replace it
                      // with a hardware error.
                      resultSetValveTroughSensorActState.setResult(true, m_manualOperation);
                      // Because an unchanged value returns early, a request that finds the mode
                      // already OFF never reaches this decrement.
                      if (newValveTroughSensorActValue == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.OFF)
                      {
                          // OFF decrements the counter, and a mode switched on from OFF increments
                          // it. A switch between two non-OFF modes leaves it.
                          m_activatedEquipmentCounter--;
                      }
                      else if (oldValveTroughSensorActValue == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.OFF)
                      {
                          m_activatedEquipmentCounter++;
                      }

                      #region speedupdate
                      // This check now reads the new mode, because the field was just updated.
                      // Entering any feeding mode sets the pump to the configured digital and
                      // analog speeds, but only when StartWhenFeedValveOpens is set.
                      if (m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.FEEDING_VALVE_TO_TROUGH_SENSOR
                            || m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.FEEDING_VALVE_TO_TROUGH_SENSOR_MIX
                            || m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.TROUGH_SENSOR_TO_FEEDING_VALVE_MIX)
                      {
                          if (m_manualOperation.StartWhenFeedValveOpens)
                          {
                              // If the pump change fails, the method returns an error even though
                              // the new mode, the log entry and the counter have already been
                              // applied.
                              if (!changePumpSpeedAtFeedingValveChanged(ScaleNo, m_manualOperation.DigitalFeedPumpSpeed, m_manualOperation.AnalogFeedPumpSpeed).Succeed)
                              {
                                  resultSetValveTroughSensorActState.setResult(false, null);
                                  resultSetValveTroughSensorActState.ErrorCode = ERROR_CODE.OPERATION_SCALE_HARDWARE_ERROR;
                                  return resultSetValveTroughSensorActState;
                              }
                          }
                      }
                      else if (m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.TROUGH_SENSOR_TO_FEEDING_VALVE
                          || m_manualOperation.ValveTroughSensorAct == Lanrarex.Ixvario.PDBServer.BusinessEntities.VALVE_TROUGH_SENSOR_ACT.OFF)
                      {
                          // The plain sensor mode and OFF stop the pump, with digital speed OFF
                          // and analog speed 0, again only when StartWhenFeedValveOpens is set.
                          if (m_manualOperation.StartWhenFeedValveOpens)
                          {
                              // This call passes the scaleNo argument, while the feeding branch
                              // passes the ScaleNo property, which was set to the same value at
                              // the top of the method.
                              if (!changePumpSpeedAtFeedingValveChanged(scaleNo, Lanrarex.Ixvario.PDBServer.BusinessEntities.FEED_PUMP_SPEED.OFF, 0).Succeed)
                              {
                                  resultSetValveTroughSensorActState.setResult(false, null);
                                  resultSetValveTroughSensorActState.ErrorCode = ERROR_CODE.OPERATION_SCALE_HARDWARE_ERROR;
                                  return resultSetValveTroughSensorActState;
                              }
                          }
                      }
                      #endregion
                  }
                  else
                  {
                      // The on message failed. If the off message ran earlier, the old equipment
                      // is already switched off, yet the stored mode, the counter and the log are
                      // left unchanged.
                      resultSetValveTroughSensorActState.setResult(false, null);
                      resultSetValveTroughSensorActState.ErrorCode = ERROR_CODE.OPERATION_SCALE_HARDWARE_ERROR;
                      return resultSetValveTroughSensorActState;
                  }
              }
              else
              {
                  // The mode was already active, so the current state is returned as success and
                  // no hardware is touched.
                  resultSetValveTroughSensorActState.setResult(true, m_manualOperation);
              }

          
          // Reached after a completed switch, or after the unchanged case. Every error path
          // returns earlier with its own Result.
          return resultSetValveTroughSensorActState;
      }

    }
}
