using System;
using System.Collections;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// One shared instance whose fields are used by the two monitoring threads and by callers of
    /// the public methods.
    /// </summary>
    public class DF_PulseCounterController
    {
        /// <summary>
        /// Guards both the lazy creation in Instance and the thread start in
        /// startPulseCounterMonitoring, so neither can run twice at once.
        /// </summary>
        private static object m_syncInstance = new object();
        private static DF_PulseCounterController instance = null;
        /// <summary>
        /// In ms, how often to check the pulsecounters
        /// </summary>
        private const int TIME_BETWEEN_CHECK_PULSE_COUNTER = 1000;

        /// <summary>
        /// Held for a whole checkPulseCounters pass, so no two passes can overlap or interleave
        /// their updates of the counters and the pending-save table.
        /// </summary>
        private object checkPulseCounterTimerLock = new object();
        private Thread checkPulseCounterThread = null;
        private Thread checkMinimumDeliveryPlantSpeedThread = null;
        /// <summary>
        /// logicIO, physicIO and pulseCounter are scratch slots for checkPulseCounters, overwritten
        /// by each lookup, so they only hold meaning inside one pass.
        /// </summary>
        private LogicIO logicIO = null;
        private PhysicIO physicIO = null;
        private DF_PulseCounter pulseCounter = null;
        /// <summary>
        /// Logic ids passed to getLogicIO to find the physical counter read for each plant's own
        /// counter in checkPulseCounters.
        /// </summary>
        private int deliveryPlant1pulseCounterlogicId = 24401;
        private int deliveryPlant2pulseCounterlogicId = 24901;

        /// <summary>
        /// Minimum time between batch saves of changed counters: 0 h, 0 min, 3 s.
        /// </summary>
        private System.TimeSpan m_savePulseCountersInDatabaseIntervalTimeSpan = new TimeSpan(0,0,3);
        /// <summary>
        /// Tick 0 makes the first pass that has a pending counter save at once, because any current
        /// time is at least three seconds past it.
        /// </summary>
        private DateTime m_lastPulseCountersSavedInDatabaseDateTime = new DateTime(0);
        /// <summary>
        /// Counters changed since the last save, keyed "deliveryPlantId-feedhopperId" (for example
        /// "1-0" for plant one's own counter). A later change of the same counter replaces the
        /// entry, so each counter is saved once per batch.
        /// </summary>
        private Hashtable m_updatePulseCountersHT = new Hashtable();

        /// <summary>
        /// Speed samples (plant, pulse count, time) added on every 500 ms pass while the plant runs
        /// and cleared when it stops. The minimum-speed check takes its reference sample from the
        /// front of the queue.
        /// </summary>
        private Queue m_deliveryPlantOneMinimumSpeedQueue = new Queue();
        private Queue m_deliveryPlantTwoMinimumSpeedQueue = new Queue();

        /// <summary>
        /// Halving remainder per plant counter: an odd raw total leaves 1 here, to be added to the
        /// next read, so no pulse is lost over time.
        /// </summary>
        private int m_deliveryPlantOnePulseCountRoundOff = 0;
        private int m_deliveryPlantTwoPulseCountRoundOff = 0;

        /// <summary>
        /// One remainder per feedhopper role, shared by every feedhopper running in that role,
        /// whatever its plant.
        /// </summary>
        private int m_primaryFeedhopperPulseCountRoundOff = 0;
        private int m_secondaryFeedhopperPulseCountRoundOff = 0;

        #region Singleton
        /// <summary>
        /// Private so the only instance comes from Instance.
        /// </summary>
        private DF_PulseCounterController()
        {
        }

        /// <summary>
        /// Creates the instance on first access under m_syncInstance; later calls return the same
        /// object.
        /// </summary>
        public static DF_PulseCounterController Instance
        {
            get
            {
                lock(m_syncInstance)
                {
                    if (instance == null)
                    {
                        instance = new DF_PulseCounterController();
                    }
                    return instance;
                }
            }
        }
        #endregion

        /// <summary>
        /// Starts each thread only if its field is still null, so repeated calls start no
        /// duplicates. The fields are never reset, so each thread is started at most once per
        /// process.
        /// </summary>
        public void startPulseCounterMonitoring()
        {
            lock (m_syncInstance)
            {
                // Start monitoring the pulsecounters
                if(checkPulseCounterThread == null)
                {
                    // Runs startCheckingPulseCounters, which loops forever calling
                    // checkPulseCounters.
                    checkPulseCounterThread = new Thread(new ThreadStart(startCheckingPulseCounters));
                    checkPulseCounterThread.Start();
                }
                // Start monitoring the minimum deliveryplantspeed
                if(checkMinimumDeliveryPlantSpeedThread == null)
                {
                    // Runs checkMinimumDeliveryPlantSpeed, which loops forever sampling both
                    // plants.
                    checkMinimumDeliveryPlantSpeedThread = new Thread(new ThreadStart(checkMinimumDeliveryPlantSpeed));
                    checkMinimumDeliveryPlantSpeedThread.Start();
                }
            }
        }

        /// <summary>
        /// Keeps checkPulseCounters on a fixed 250 ms rhythm by subtracting the time each pass took
        /// from the next sleep.
        /// </summary>
        private void startCheckingPulseCounters()
        {
            DateTime dt = DateTime.Now;
            // TIME_BETWEEN_CHECK_PULSE_COUNTER / 4 = 1000 / 4 = 250 ms between pass starts.
            TimeSpan tsCheckPulseCounterInterval = new TimeSpan(0,0,0,0,TIME_BETWEEN_CHECK_PULSE_COUNTER/4);			
            TimeSpan tsSleepDuration = new TimeSpan(0);
            long calculatedDuration = 0;
            while(true)
            {
                try
                {
                    // Save the current time
                    dt = DateTime.Now;
                    // Read pulsecounters and calculate amounts
                    checkPulseCounters();
                    // Calculate the next sleep period from when the checkpulsecounters statred
                    calculatedDuration = tsCheckPulseCounterInterval.Ticks - (DateTime.Now.Ticks-dt.Ticks);
                    // calculatedDuration is in ticks of 100 ns. A 40 ms pass leaves 210 ms of
                    // sleep; a 300 ms pass gives a negative value, raised to 100 ticks (10 µs), so
                    // the loop still yields before the next pass.
                    if(calculatedDuration < 100)
                    {
                        calculatedDuration = 100;
                    }
                    tsSleepDuration = new TimeSpan(calculatedDuration);
                    // Sleep
                    Thread.Sleep(tsSleepDuration);
                }
                catch(Exception ex)
                {
                    // Logs and carries on with the next pass; the loop never ends on an exception.
                    LogToFile.Instance.logALineToFile(ex.Message + "\n" + ex.StackTrace,true);
                }
            }
        }

        /// <summary>
        /// One pass: add new pulses to both plant counters and to each active feedhopper's counter,
        /// check every active delivery against its overflow sensor, then save changed counters if
        /// three seconds have passed. Counters are changed on the holder's objects in place, so
        /// other readers see new values before they reach the database.
        /// </summary>
        private void checkPulseCounters()
        {
            lock(checkPulseCounterTimerLock)
            {
                try
                {
                    // check deliveryplant pulsecounters

                    #region delivery plant one pulsecounter
                    // Get pulse from deliveryplant one
                    logicIO = (LogicIO) LogicalToPhysicalHolder.Instance.getLogicIO(deliveryPlant1pulseCounterlogicId).EntityObject;
                    // A counter is read only when the logic IO maps to a physical IO id above
                    // zero, or when the simulation flag is on.
                    if(logicIO.FK_PhysicIO_tID > 0 || ExecuteIOMsg.Instance.UseSim)
                    {
                        physicIO = (PhysicIO) LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                        // The value read is treated as the pulses gathered since the previous read
                        // and added to the running total below.
                        int intReadIO = physicIO.getCounterAndResetValve();
                        // A read of zero or less leaves both the remainder and the counter
                        // unchanged and marks nothing for saving.
                        if(intReadIO > 0)
                        {
                            // Halving with carry. With remainder 0, a read of 5 gives 5, remainder
                            // 1, and adds 2; a following read of 3 gives 3 + 1 = 4, remainder 0,
                            // and adds 2. Eight raw pulses add four counts in total.
                            intReadIO += m_deliveryPlantOnePulseCountRoundOff;
                            m_deliveryPlantOnePulseCountRoundOff = (intReadIO % 2);
                            intReadIO /= 2;
                            
                            // Add the new pulsecounter value 
                            pulseCounter = (DF_PulseCounter) DF_PulseCounterHolder.Instance.getPulseCounter(1,0).EntityObject;
                            // Feedhopper id 0 selects the plant's own counter rather than a
                            // feedhopper's.
                            pulseCounter.PulseCount += intReadIO;
                            // Stores the live object; it is cloned only at save time, so the saved
                            // value is whatever the counter holds then.
                            m_updatePulseCountersHT[pulseCounter.DeliveryPlantId +"-" + pulseCounter.FeedhopperId] = pulseCounter;
                            // Update database later..
                        }
                    }
                    // Get pulse from deliveryplant two
                    logicIO = (LogicIO) LogicalToPhysicalHolder.Instance.getLogicIO(deliveryPlant2pulseCounterlogicId).EntityObject;
                    if(logicIO.FK_PhysicIO_tID > 0 || ExecuteIOMsg.Instance.UseSim)
                    {
                        physicIO = (PhysicIO) LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                        int intReadIO = physicIO.getCounterAndResetValve();
                        if(intReadIO > 0)
                        {
                            intReadIO += m_deliveryPlantTwoPulseCountRoundOff;
                            m_deliveryPlantTwoPulseCountRoundOff = (intReadIO % 2);
                            intReadIO /= 2;
                            
                            // Add the new pulsecounter value 
                            pulseCounter = (DF_PulseCounter) DF_PulseCounterHolder.Instance.getPulseCounter(2,0).EntityObject;
                            pulseCounter.PulseCount += intReadIO;
                            m_updatePulseCountersHT[pulseCounter.DeliveryPlantId +"-" + pulseCounter.FeedhopperId] = pulseCounter;
                            // Update database later..
                        }
                    }
                    #endregion

                    #region feedhopper pulsecounters measurering
                    // Declared outside the loop. A feedhopper matching none of the four role and
                    // plant cases reuses the id chosen for the previous feedhopper, or 0 if it
                    // comes first.
                    int logicIdForFeedhopperPC = 0;
                    // Each active feedhopper is read through the logic id set by its role (primary
                    // or secondary) and its plant.
                    foreach(DF_Feedhopper feedhopper in (ArrayList) DF_FeedhopperHolder.Instance.getAllActiveFeedhoppers().EntityObject)
                    {
                        if(feedhopper.RunningAs == FEEDHOPPER_RUNNING_AS.PRIMARY)
                        {
                            if(feedhopper.DeliveryPlantId == 1)
                            {
                                logicIdForFeedhopperPC = 24404;
                            }
                            else if(feedhopper.DeliveryPlantId == 2)
                            {
                                logicIdForFeedhopperPC = 24904;
                            }
                        }
                        else if(feedhopper.RunningAs == FEEDHOPPER_RUNNING_AS.SECONDARY)
                        {
                            if(feedhopper.DeliveryPlantId == 1)
                            {
                                logicIdForFeedhopperPC = 24405;
                            }
                            else if(feedhopper.DeliveryPlantId == 2)
                            {
                                logicIdForFeedhopperPC = 24905;
                            }
                        }
                        // Get pulse from the feedhopper
                        logicIO = (LogicIO) LogicalToPhysicalHolder.Instance.getLogicIO(logicIdForFeedhopperPC).EntityObject;
                        // Same gate as the plant counters: a mapped physical IO or simulation
                        // mode.
                        if(logicIO.FK_PhysicIO_tID > 0 || ExecuteIOMsg.Instance.UseSim)
                        {
                            physicIO = (PhysicIO) LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            // The feedhopper's own counter, keyed by plant and feedhopper id.
                            pulseCounter = (DF_PulseCounter) DF_PulseCounterHolder.Instance.getPulseCounter(feedhopper.DeliveryPlantId,feedhopper.Id).EntityObject;

                            // Unlike the plant reads, a zero read is not skipped: it still goes
                            // through the carry and halving, and the counter is still marked for
                            // saving.
                            int intReadIO = physicIO.getCounterAndResetValve();
                            if(feedhopper.RunningAs == FEEDHOPPER_RUNNING_AS.PRIMARY)
                            {
                                // Carry for the primary role: a remainder left by a primary
                                // feedhopper on one plant is added to the next primary read on
                                // either plant.
                                intReadIO += m_primaryFeedhopperPulseCountRoundOff;
                                m_primaryFeedhopperPulseCountRoundOff = (intReadIO % 2);
                            }
                            else if(feedhopper.RunningAs == FEEDHOPPER_RUNNING_AS.SECONDARY)
                            {
                                intReadIO += m_secondaryFeedhopperPulseCountRoundOff;
                                m_secondaryFeedhopperPulseCountRoundOff = (intReadIO % 2);
                            }
                            // Halving applies to both roles. Example: with secondary remainder 1
                            // and a read of 6, the total is 7, the remainder becomes 1 and 3 is
                            // added.
                            intReadIO /= 2;
                            
                            // Add the new pulsecounter value 
                            pulseCounter.PulseCount += intReadIO;
                            // Update database later..
                            m_updatePulseCountersHT[pulseCounter.DeliveryPlantId +"-" + pulseCounter.FeedhopperId] = pulseCounter;
                        }
                    }
                    #endregion

                    #region measure deliveries from mixsilo
                    // Measure deviveries from mixsilo...
                    // Mulitphase mixtures are also calculated here....
                    DF_PulseCounter tmpDF_PC = null;
                    LogicIO tmpLogicIO = null;
                    Hashtable tmpActiveDeliveries = null;

                    // Hashtable.Clone is shallow: the loop iterates its own table, so changes to
                    // the holder's table during the pass do not disturb enumeration, but the
                    // delivery objects are the same ones the holder keeps.
                    tmpActiveDeliveries = (Hashtable) ((Hashtable) DF_ActiveDeliveryHolder.Instance.getAllActiveDeliveries().EntityObject).Clone();
                    foreach(DF_ActiveDelivery activeDelivery in tmpActiveDeliveries.Values)
                    {
                        // Every delivery is measured against its plant's own counter (feedhopper
                        // id 0), which the start and stop stamps were taken from.
                        tmpDF_PC = (DF_PulseCounter) DF_PulseCounterHolder.Instance.getPulseCounter(activeDelivery.DeliveryPlantId,0).EntityObject;
                        // Feedhopper running: a start stamp is set and no stop stamp yet. The
                        // overflow sensor matters only once the plant counter reaches start +
                        // distance to sensor. Example: start 1000 and distance 150 give checks
                        // from count 1150 on, every pass while the sensor stays covered.
                        if(activeDelivery.DeliveryPlantDiscCounterValueAtFeedhopperStop == 0 && activeDelivery.DeliveryPlantDiscCounterValueAtFeedhopperStart > 0)
                        {
                            //Check if we are past the overflow sensor
                            if(tmpDF_PC.PulseCount >= activeDelivery.DeliveryPlantDiscCounterValueAtFeedhopperStart + activeDelivery.DiscCountFromFeedhopperToOverflowsensor)
                            {
                                //Check overflowsensor, in case shes covered because to much dustgoes out
                                tmpLogicIO = (LogicIO) LogicalToPhysicalHolder.Instance.getLogicIO(activeDelivery.OverflowSensorLogicId).EntityObject;
                                // A logic state above zero is taken as the sensor being covered.
                                if(tmpLogicIO.LogicState > 0)
                                {
                                    
                                    // A HARD stop condition raises a hard alarm; any other
                                    // condition raises a soft alarm.
                                    if(activeDelivery.StopCondition == DF_STOP_CONDITION.HARD)
                                    {
                                        #region hard and soft alarm pr. Stopcondition
                                        
                                        // Starts from the silo description, which also covers
                                        // receiver types the switch does not list, such as PEN.
                                        HARD_ALARM_DESCRIPTION_ENUM hardAlarmEnum = HARD_ALARM_DESCRIPTION_ENUM.OVERFLOWSENSOR_OR_ZEROPOINTSENSOR_STOPPED_THE_FEEDHOPPER;
                                        switch(activeDelivery.ReceiverType)
                                        {
                                            case DF_DELIVERY_FOR.SILO :
                                            {
                                                hardAlarmEnum = HARD_ALARM_DESCRIPTION_ENUM.OVERFLOWSENSOR_OR_ZEROPOINTSENSOR_STOPPED_THE_FEEDHOPPER;
                                                break;
                                            }
                                            case DF_DELIVERY_FOR.HANDFEEDER :
                                            {
                                                hardAlarmEnum = HARD_ALARM_DESCRIPTION_ENUM.ENTERING_HF_WITH_DELIVERY_DURING_FP_STOP;
                                                break;
                                            }							
                                            case DF_DELIVERY_FOR.CRANESCALE :
                                            {
                                                hardAlarmEnum = HARD_ALARM_DESCRIPTION_ENUM.ENTERING_CS_WITH_DELIVERY_DURING_FP_STOP;
                                                break;
                                            }
                                        }
                                        
                                        // The current hard alarm may be absent; null then counts
                                        // as "no alarm pending" in the test below.
                                        object objHardAlarm = AlarmHolder.Instance.getHardAlarm().EntityObject;
                                        HardAlarm hardAlarm = null;
                                        if(objHardAlarm != null)
                                            hardAlarm = (HardAlarm) objHardAlarm;

                                        // Raised only in Automatic mode, and only if no hard alarm
                                        // is pending, the pending one is accepted, or it is of
                                        // type MOVEMENT, LABVIEW_CONNECTION or INIT_ZERO_POINT.
                                        // Any other unaccepted alarm holds the new one back on
                                        // this pass.
                                        if(OperationModeHandler.Instance.OperationMode == OperationMode.Automatic && (hardAlarm == null || hardAlarm.AlarmStatus == HARD_ALARM_STATUS.ACCEPTED || hardAlarm.AlarmType == HARD_ALARM_TYPE.MOVEMENT || hardAlarm.AlarmType == HARD_ALARM_TYPE.LABVIEW_CONNECTION || hardAlarm.AlarmType == HARD_ALARM_TYPE.INIT_ZERO_POINT))
                                        {
                                            // Receiver and plant ids go into int1 and int2, and
                                            // the receiver-type description into Enum1.
                                            createHardAlarm(HARD_ALARM_TYPE.PROGRAM, HARD_ALARM_DESCRIPTION.FEEDHOPPER_STOPPED, activeDelivery.ReceiverId,activeDelivery.DeliveryPlantId,hardAlarmEnum);
                                        }
                                        #endregion 
                                    }
                                    else
                                    {
                                        // The default code covers receiver types without their own
                                        // case below.
                                        SOFT_ALARM_CODE softAlarmCode = SOFT_ALARM_CODE.Feedhopper_stopped_the_deliveryplant_during_deliveryplant_stop;
                                        switch(activeDelivery.ReceiverType)
                                        {
                                            case DF_DELIVERY_FOR.SILO :
                                            {
                                                softAlarmCode = SOFT_ALARM_CODE.Feedhopper_stopped_the_deliveryplant_during_deliveryplant_stop_for_silo;
                                                break;
                                            }
                                            case DF_DELIVERY_FOR.HANDFEEDER :
                                            {
                                                softAlarmCode = SOFT_ALARM_CODE.Feedhopper_stopped_the_deliveryplant_during_deliveryplant_stop_for_HF;
                                                break;
                                            }							
                                            case DF_DELIVERY_FOR.CRANESCALE :
                                            {
                                                softAlarmCode = SOFT_ALARM_CODE.Feedhopper_stopped_the_deliveryplant_during_deliveryplant_stop_for_CS;
                                                break;
                                            }
                                        }

                                        // Avoids a second soft alarm with the same code, receiver
                                        // and plant while one is still listed. If reading the list
                                        // throws, the error is ignored and the alarm is treated as
                                        // not yet active.
                                        bool softAlarmAlreadyActive = false;
                                        try
                                        {
                                            Hashtable softAlarms = (Hashtable) AlarmHolder.Instance.getAllSoftAlarms().EntityObject;
                                            foreach(SoftAlarm tmpSoftAlarm in softAlarms.Values)
                                            {
                                                if(tmpSoftAlarm.AlarmCode == softAlarmCode && tmpSoftAlarm.Int1 == activeDelivery.ReceiverId && tmpSoftAlarm.Int2 == activeDelivery.DeliveryPlantId)
                                                {
                                                    softAlarmAlreadyActive = true;
                                                    break;
                                                }
                                            }
                                        }
                                        catch(Exception)
                                        {}
                                        if(!softAlarmAlreadyActive)
                                        {
                                            // Receiver id lands in Int1 and plant id in Int2, the
                                            // same fields the duplicate check compares.
                                            createSoftAlarm(softAlarmCode,activeDelivery.ReceiverId,activeDelivery.DeliveryPlantId);
                                        }
                                    }
                                }
                            }
                        }
                        else if(activeDelivery.DeliveryPlantDiscCounterValueAtFeedhopperStop > 0 && 
                            activeDelivery.ReceiverType != DF_DELIVERY_FOR.HANDFEEDER &&
                            tmpDF_PC.PulseCount >= activeDelivery.DeliveryPlantDiscCounterValueAtFeedhopperStart + activeDelivery.DiscCountFromFeedhopperToOverflowsensor &&
                            activeDelivery.DiscCountFromFeedhopperToOverflowsensor > (tmpDF_PC.PulseCount - activeDelivery.DeliveryPlantDiscCounterValueAtFeedhopperStop))
                        {
                            //Check overflowsensor, in case shes covered because to much dustgoes out
                            tmpLogicIO = (LogicIO) LogicalToPhysicalHolder.Instance.getLogicIO(activeDelivery.OverflowSensorLogicId).EntityObject;
                            // Feedhopper stopped, receiver not a handfeeder, and the delivery
                            // still between start + distance and stop + distance. Example: start
                            // 1000, distance 150, stop 1100: the sensor is checked while the
                            // counter is 1150 to 1249, and from 1250 on this case no longer
                            // matches.
                            if(tmpLogicIO.LogicState > 0)
                            {
                                // Only HARD stop conditions raise anything here; other conditions
                                // give no alarm after the feedhopper stop.
                                if(activeDelivery.StopCondition == DF_STOP_CONDITION.HARD)
                                {
                                    #region hard alarm pr. Stopcondition
                                    // Same receiver-type mapping as the running case, with the
                                    // silo description as default.
                                    HARD_ALARM_DESCRIPTION_ENUM hardAlarmEnum = HARD_ALARM_DESCRIPTION_ENUM.OVERFLOWSENSOR_OR_ZEROPOINTSENSOR_STOPPED_THE_FEEDHOPPER;
                                    switch(activeDelivery.ReceiverType)
                                    {
                                        case DF_DELIVERY_FOR.SILO :
                                        {
                                            hardAlarmEnum = HARD_ALARM_DESCRIPTION_ENUM.OVERFLOWSENSOR_OR_ZEROPOINTSENSOR_STOPPED_THE_FEEDHOPPER;
                                            break;
                                        }
                                        case DF_DELIVERY_FOR.HANDFEEDER :
                                        {
                                            hardAlarmEnum = HARD_ALARM_DESCRIPTION_ENUM.ENTERING_HF_WITH_DELIVERY_DURING_FP_STOP;
                                            break;
                                        }							
                                        case DF_DELIVERY_FOR.CRANESCALE :
                                        {
                                            hardAlarmEnum = HARD_ALARM_DESCRIPTION_ENUM.ENTERING_CS_WITH_DELIVERY_DURING_FP_STOP;
                                            break;
                                        }
                                    }
                                    // Unlike the running case, the pending hard alarm is not
                                    // looked at here; Automatic mode alone decides.
                                    if(OperationModeHandler.Instance.OperationMode == OperationMode.Automatic)
                                    {
                                        createHardAlarm(HARD_ALARM_TYPE.PROGRAM, HARD_ALARM_DESCRIPTION.FEEDHOPPER_STOPPED, activeDelivery.ReceiverId,activeDelivery.DeliveryPlantId,hardAlarmEnum);
                                    }
                                    #endregion 
                                }
                            }

                        }
                    }

                    // Saves when at least three seconds have passed since the last save and
                    // something changed. Clones go to the database, so the live counters keep
                    // counting while the write runs.
                    if(System.DateTime.Now.Ticks-m_lastPulseCountersSavedInDatabaseDateTime.Ticks >= m_savePulseCountersInDatabaseIntervalTimeSpan.Ticks && m_updatePulseCountersHT.Count >0)
                    {
                        ArrayList updatePulseCountersAL = new ArrayList();
                        DF_PulseCounter pulseCounterClone = null;
                        foreach(DF_PulseCounter tmpPulseCounter in m_updatePulseCountersHT.Values)
                        {
                            pulseCounterClone = tmpPulseCounter.clone();
                            updatePulseCountersAL.Add(pulseCounterClone);
                        }
                        // The table is cleared before the update, so counters sent in a failed
                        // batch are only sent again after they change again.
                        m_updatePulseCountersHT.Clear();
                        // A failed batch update raises a DATABASE_ERROR hard alarm without ids.
                        if(!DF_PulseCounterHolder.Instance.updatePulseCounters(updatePulseCountersAL).Succeed)
                        {
                            createHardAlarm (HARD_ALARM_TYPE.PROGRAM, HARD_ALARM_DESCRIPTION.DATABASE_ERROR,0,0);
                        }
                        // Set after failed updates too, so the next attempt waits another three
                        // seconds.
                        m_lastPulseCountersSavedInDatabaseDateTime = System.DateTime.Now;
                    }
                    #endregion
                }
                catch(Exception ex)
                {
                    // Any exception ends the pass at that point, skipping the rest including the
                    // save, logs it and raises IO_SERVER_NOT_ANSWERING.
                    LogToFile.Instance.logALineToFile(ex.Message + "\n" + ex.StackTrace,true);
                    createHardAlarm (HARD_ALARM_TYPE.PROGRAM, HARD_ALARM_DESCRIPTION.IO_SERVER_NOT_ANSWERING,0,0);
                }
            }
        }

        /// <summary>
        /// Every 500 ms, for each plant whose running logic IO has state 1, it refreshes an
        /// averaged speed in discs per minute about every five seconds and checks that the plant
        /// moved at least MinimumSpeedInDisc counts within MinimumSpeedInSec seconds. The two
        /// plants use separate copies of the same logic.
        /// </summary>
        private void checkMinimumDeliveryPlantSpeed()
        {
            // Fetched once before the loop; these objects supply the minimum-speed limits and the
            // base for each speed update for the thread's whole life.
            DF_DeliveryPlant deliveryPlant1 = (DF_DeliveryPlant) DF_DeliveryPlantHolder.Instance.getDeliveryPlant(1).EntityObject;
            DF_DeliveryPlant deliveryPlant2 = (DF_DeliveryPlant) DF_DeliveryPlantHolder.Instance.getDeliveryPlant(2).EntityObject;
            // Reference sample per plant for the minimum-speed check; null means take the oldest
            // queued sample on the next pass.
            DF_DeliveryPlantMinimumSpeed deliveryPlant1MinimumSpeed = null;
            DF_DeliveryPlantMinimumSpeed deliveryPlant2MinimumSpeed = null;
            DF_PulseCounter tmpPulseCounter = null;
            DF_DeliveryPlant tmpDeliveryPlant1 = null;
            // Baseline for the average speed: the counter value and time of the last speed update;
            // 0 means not yet taken.
            long tmpDeliveryPlant1LastCheckedPulseCounterValue = 0;
            DateTime tmpDeliveryPlant1LastTimeOfPulseCounterCheck = new DateTime(0);
            DF_DeliveryPlant tmpDeliveryPlant2 = null;
            long tmpDeliveryPlant2LastCheckedPulseCounterValue = 0;
            DateTime tmpDeliveryPlant2LastTimeOfPulseCounterCheck = new DateTime(0);
            // Speed updates need more than five seconds since the baseline.
            int pulseCounterTimePeriodInSecs = 5;

            while(true)
            {
                try
                {
                    #region Check of deliveryplant one running
                    // Plant one is checked only while logic IO 14001 has state exactly 1; any
                    // other state clears its queue.
                    if(((LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(14001).EntityObject).LogicState == 1)
                    {
                        // The plant's own counter, kept up to date by checkPulseCounters.
                        tmpPulseCounter = (DF_PulseCounter) DF_PulseCounterHolder.Instance.getPulseCounter(1,0).EntityObject;
                        //Create initial pulsecounter data
                        if(tmpDeliveryPlant1LastCheckedPulseCounterValue == 0)
                        {
                            // The first pass only takes the baseline. While the counter itself
                            // reads 0, the baseline stays 0 and is taken again on each pass.
                            tmpDeliveryPlant1LastCheckedPulseCounterValue = tmpPulseCounter.PulseCount;
                            tmpDeliveryPlant1LastTimeOfPulseCounterCheck = System.DateTime.Now;
                        }
                        else if(System.DateTime.Now.Ticks > tmpDeliveryPlant1LastTimeOfPulseCounterCheck.Ticks + new TimeSpan(0,0,pulseCounterTimePeriodInSecs).Ticks)
                        {
                            // A clone is changed and handed to updateDeliveryPlant, so the fetched
                            // plant object is left as it is.
                            tmpDeliveryPlant1 = deliveryPlant1.clone();
                            // Convert.ToInt32 throws OverflowException if the difference exceeds
                            // the int range; the loop's catch logs it and retries after 100 ms.
                            int intPassedPulses = Convert.ToInt32(tmpPulseCounter.PulseCount - tmpDeliveryPlant1LastCheckedPulseCounterValue);
                            // Scales the pulses to one minute: 60 pulses over 6 s give 60 × (60 /
                            // 6) = 600 per minute, rounded to a whole number.
                            int intCalcSpeedInDiscPrMin = Convert.ToInt32(Math.Round((double)intPassedPulses * ((TimeSpan.FromMinutes(1).TotalSeconds / (new TimeSpan(System.DateTime.Now.Ticks - tmpDeliveryPlant1LastTimeOfPulseCounterCheck.Ticks)).TotalSeconds)),0));
                            // Averages the new value with the clone's stored speed using integer
                            // division: (600 + 500) / 2 = 550; (601 + 500) / 2 = 550.
                            tmpDeliveryPlant1.SpeedInDiscPrMin = (intCalcSpeedInDiscPrMin+tmpDeliveryPlant1.SpeedInDiscPrMin) / 2;
                            if(!DF_DeliveryPlantHolder.Instance.updateDeliveryPlant(tmpDeliveryPlant1).Succeed)
                            {
                                createHardAlarm (HARD_ALARM_TYPE.PROGRAM, HARD_ALARM_DESCRIPTION.DATABASE_ERROR,0,0);
                            }
                            // Starts the next five-second window from this pass.
                            tmpDeliveryPlant1LastCheckedPulseCounterValue = tmpPulseCounter.PulseCount;
                            tmpDeliveryPlant1LastTimeOfPulseCounterCheck = System.DateTime.Now;
                        }
                        // A sample is queued on every running pass, about two per second.
                        m_deliveryPlantOneMinimumSpeedQueue.Enqueue(new DF_DeliveryPlantMinimumSpeed(1,tmpPulseCounter.PulseCount,System.DateTime.Now));
                        // Check if current element can be used for check of speed
                        if(deliveryPlant1MinimumSpeed == null)
                        {
                            // With an empty queue this takes back the sample just queued, so a
                            // fresh start uses the current moment as reference.
                            deliveryPlant1MinimumSpeed = (DF_DeliveryPlantMinimumSpeed) m_deliveryPlantOneMinimumSpeedQueue.Dequeue();
                        }
                        // Once the reference is older than MinimumSpeedInSec, the plant must have
                        // moved at least MinimumSpeedInDisc counts since it. Example: limits 10 s
                        // and 20, reference count 500; just after 10 s a count of 515 is below 520
                        // and raises the alarm.
                        if(System.DateTime.Now > deliveryPlant1MinimumSpeed.CheckTime.Add(new TimeSpan(0,0,deliveryPlant1.MinimumSpeedInSec)))
                        {
                            // Plant one's speed alarm is skipped in simulation mode.
                            if(tmpPulseCounter.PulseCount <deliveryPlant1MinimumSpeed.PulseCount + deliveryPlant1.MinimumSpeedInDisc && !ExecuteIOMsg.Instance.UseSim)
                            {
                                LogToFile.Instance.logALineToFile("Deliveryplant one is running too slow !!!", true);
                                LogToFile.Instance.logALineToFile("Wanted MinimumSpeedInSec  : " + deliveryPlant1.MinimumSpeedInSec, true);
                                LogToFile.Instance.logALineToFile("Wanted MinimumSpeedInDisc : " + deliveryPlant1.MinimumSpeedInDisc, true);
                                LogToFile.Instance.logALineToFile("Actual speed              : " + (tmpPulseCounter.PulseCount - deliveryPlant1MinimumSpeed.PulseCount), true);
                                LogToFile.Instance.logALineToFile("Actual time               : " + System.DateTime.Now.Subtract(deliveryPlant1MinimumSpeed.CheckTime), true);
                                // Same fields as createHardAlarm(PROGRAM,
                                // DELIVERYPLANT_MOVING_SLOWER_THAN_SPECIFIED, 1, 0): the plant
                                // number goes in the int1 slot.
                                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),HARD_ALARM_TYPE.PROGRAM,HARD_ALARM_DESCRIPTION.DELIVERYPLANT_MOVING_SLOWER_THAN_SPECIFIED,0,HARD_ALARM_STATUS.INACTIVE,ProgramClock.Instance.getTime(),Clock.Instance.getTime(),0,1,0,0,0,0,0));
                            }
                            // Invalidate the current element
                            deliveryPlant1MinimumSpeed = null;
                        }
                    }
                    else
                    {
                        // A stopped plant drops its queued samples and reference, so the
                        // minimum-speed window starts over when it runs again. The five-second
                        // speed baseline is kept.
                        m_deliveryPlantOneMinimumSpeedQueue.Clear();
                        // Invalidate the current element, since the deliveryplant has stopped
                        deliveryPlant1MinimumSpeed = null;
                    }
                    #endregion
                    #region Check of deliveryplant two running
                    // Plant two is checked only while logic IO 14501 has state exactly 1.
                    if(((LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(14501).EntityObject).LogicState == 1)
                    {
                        tmpPulseCounter = (DF_PulseCounter) DF_PulseCounterHolder.Instance.getPulseCounter(2,0).EntityObject;
                        //Create initial pulsecounter data
                        if(tmpDeliveryPlant2LastCheckedPulseCounterValue == 0)
                        {
                            tmpDeliveryPlant2LastCheckedPulseCounterValue = tmpPulseCounter.PulseCount;
                            tmpDeliveryPlant2LastTimeOfPulseCounterCheck = System.DateTime.Now;
                        }
                        else if(System.DateTime.Now.Ticks > tmpDeliveryPlant2LastTimeOfPulseCounterCheck.Ticks + new TimeSpan(0,0,pulseCounterTimePeriodInSecs).Ticks)
                        {
                            tmpDeliveryPlant2 = deliveryPlant2.clone();
                            int intPassedPulses = Convert.ToInt32(tmpPulseCounter.PulseCount - tmpDeliveryPlant2LastCheckedPulseCounterValue);
                            int intCalcSpeedInDiscPrMin = Convert.ToInt32(Math.Round((double)intPassedPulses * ((TimeSpan.FromMinutes(1).TotalSeconds / (new TimeSpan(System.DateTime.Now.Ticks - tmpDeliveryPlant2LastTimeOfPulseCounterCheck.Ticks)).TotalSeconds)),0));
                            tmpDeliveryPlant2.SpeedInDiscPrMin = (intCalcSpeedInDiscPrMin+tmpDeliveryPlant2.SpeedInDiscPrMin) / 2;
                            if(!DF_DeliveryPlantHolder.Instance.updateDeliveryPlant(tmpDeliveryPlant2).Succeed)
                            {
                                createHardAlarm (HARD_ALARM_TYPE.PROGRAM, HARD_ALARM_DESCRIPTION.DATABASE_ERROR,0,0);
                            }
                            tmpDeliveryPlant2LastCheckedPulseCounterValue = tmpPulseCounter.PulseCount;
                            tmpDeliveryPlant2LastTimeOfPulseCounterCheck = System.DateTime.Now;
                        }
                        // Plant two's sample queue; the reference handling below follows the same
                        // steps as for plant one.
                        m_deliveryPlantTwoMinimumSpeedQueue.Enqueue(new DF_DeliveryPlantMinimumSpeed(2,tmpPulseCounter.PulseCount,System.DateTime.Now));
                        // Check if current element can be used for check of speed
                        if(deliveryPlant2MinimumSpeed == null)
                        {
                            deliveryPlant2MinimumSpeed = (DF_DeliveryPlantMinimumSpeed) m_deliveryPlantTwoMinimumSpeedQueue.Dequeue();
                        }
                        // Same window test as for plant one, using plant two's own limits.
                        if(System.DateTime.Now > deliveryPlant2MinimumSpeed.CheckTime.Add(new TimeSpan(0,0,deliveryPlant2.MinimumSpeedInSec)))
                        {
                            // This comparison has no simulation-mode condition, so plant two's
                            // speed alarm is checked in simulation as well.
                            if(tmpPulseCounter.PulseCount <deliveryPlant2MinimumSpeed.PulseCount + deliveryPlant2.MinimumSpeedInDisc)
                            {
                                LogToFile.Instance.logALineToFile("Deliveryplant two is running too slow !!!", true);
                                LogToFile.Instance.logALineToFile("Wanted MinimumSpeedInSec  : " + deliveryPlant2.MinimumSpeedInSec, true);
                                LogToFile.Instance.logALineToFile("Wanted MinimumSpeedInDisc : " + deliveryPlant2.MinimumSpeedInDisc, true);
                                LogToFile.Instance.logALineToFile("Actual speed              : " + (tmpPulseCounter.PulseCount - deliveryPlant2MinimumSpeed.PulseCount), true);
                                // Same alarm as for plant one, with 2 in the int1 slot.
                                AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(),HARD_ALARM_TYPE.PROGRAM,HARD_ALARM_DESCRIPTION.DELIVERYPLANT_MOVING_SLOWER_THAN_SPECIFIED,0,HARD_ALARM_STATUS.INACTIVE,ProgramClock.Instance.getTime(),Clock.Instance.getTime(),0,2,0,0,0,0,0));
                            }
                            // Invalidate the current element
                            deliveryPlant2MinimumSpeed = null;
                        }
                    }
                    else
                    {
                        m_deliveryPlantTwoMinimumSpeedQueue.Clear();
                        // Invalidate the current element, since the deliveryplant has stopped
                        deliveryPlant2MinimumSpeed = null;
                    }
                    #endregion
                    // Sleep
                    Thread.Sleep(500);
                }
                catch(Exception ex)
                {
                    // Logs, then waits 100 ms so that a repeated error does not make the loop
                    // spin.
                    LogToFile.Instance.logALineToFile(ex.Message + "\n" + ex.StackTrace,true);
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Builds a hard alarm with a fresh unique id, status INACTIVE, both clock readings, and
        /// the two ids in the int1 and int2 slots, and hands it to AlarmController. Many call sites
        /// pass 0, 0 when there is no receiver or plant to report.
        /// </summary>
        private void createHardAlarm (HARD_ALARM_TYPE alarmType, HARD_ALARM_DESCRIPTION alarmDescription, int int1, int int2)
        {
            AlarmController.Instance.systemHardAlarm(new HardAlarm (UniqueIdCreater.Instance.getUniqueId(), alarmType, alarmDescription, 0, HARD_ALARM_STATUS.INACTIVE, ProgramClock.Instance.getTime(),Clock.Instance.getTime(), 0,int1, int2, 0,0,0,0));
        }

        /// <summary>
        /// Same as the four-argument version, plus the description enum set in Enum1 before the
        /// alarm is handed on.
        /// </summary>
        private void createHardAlarm (HARD_ALARM_TYPE alarmType, HARD_ALARM_DESCRIPTION alarmDescription, int int1, int int2, HARD_ALARM_DESCRIPTION_ENUM enum1)
        {
            HardAlarm tmpHardAlarm = new HardAlarm (UniqueIdCreater.Instance.getUniqueId(), alarmType, alarmDescription, 0, HARD_ALARM_STATUS.INACTIVE, ProgramClock.Instance.getTime(),Clock.Instance.getTime(), 0,int1, int2, 0,0,0,0);
            tmpHardAlarm.Enum1 = enum1;
            AlarmController.Instance.systemHardAlarm(tmpHardAlarm);
        }

        /// <summary>
        /// Soft alarms are created ACTIVE with id 0 and handed to AlarmController. The duplicate
        /// check in checkPulseCounters reads Int1 and Int2 back.
        /// </summary>
        private void createSoftAlarm (SOFT_ALARM_CODE softAlarmCode, int int1, int int2)
        {
            SoftAlarm tmpSoftAlarm = new SoftAlarm(0,softAlarmCode,SOFT_ALARM_STATUS.ACTIVE, Clock.Instance.getTime(), ProgramClock.Instance.getTime());
            tmpSoftAlarm.Int1 = int1; // Receiver id (0 for continous)
            tmpSoftAlarm.Int2 = int2; // DeliveryPlant id
            AlarmController.Instance.systemSoftAlarm(tmpSoftAlarm);
        }

        /// <summary>
        /// Creates an active delivery for the receiver, unless one already exists
        /// </summary>
        /// <param name="receiverId"></param>
        /// <param name="deliveryPlantId"></param>
        /// <param name="receiverType"></param>
        /// <param name="feedhopperId"></param>
        /// <param name="stopCondition"></param>
        public bool createActiveDelivery (int receiverId, int deliveryPlantId, int receiverType, int feedhopperId, DF_STOP_CONDITION stopCondition, int logOrderId, int amountInDeliveryPassageAtDeliveryStartInGrams, int feedStartPositionInDiscs)
        {
            try
            {
                // An existing active delivery for the receiver counts as success and is left
                // unchanged, so repeated calls for the same receiver add nothing.
                if(DF_ActiveDeliveryHolder.Instance.getActiveDelivery(receiverId).Succeed)
                {
                    return true;
                }
                int sectionId = 0;
                // The int receiver type is cast directly; a value with no named member simply
                // matches no case below.
                DF_DELIVERY_FOR deliveryFor = (DF_DELIVERY_FOR) receiverType;
                // For a pen (and a silo, whose receiver id is a pen) the section comes from that
                // pen. For other receiver types the receiver id is used as the section id.
                if(deliveryFor == DF_DELIVERY_FOR.SILO || deliveryFor == DF_DELIVERY_FOR.PEN)
                {
                    sectionId = ((Pen) PenHolder.Instance.getPen(receiverId).EntityObject).Section_Id;
                }
                else
                {
                    sectionId = receiverId;
                }

                // Distance in discs from this feedhopper to the zero point, the first part of the
                // delivery's total distance.
                int discCountToZeroPointSensor = ((DF_Feedhopper) DF_FeedhopperHolder.Instance.getFeedhopper(feedhopperId,deliveryPlantId).EntityObject).DiscCountToZeroPoint;
				
                Section tmpDeliverySection = (Section) SectionHolder.Instance.getSection(sectionId).EntityObject;

                // The section's outlet supplies its disc position on the plant, which is added to
                // the section's own distance to the overflow sensor.
                MP_Outlet tmpOutlet = (MP_Outlet) MP_OutletHolder.Instance.getOutlet(tmpDeliverySection.OutletId).EntityObject;

                // find disccount till overflow
                int discCountToOverflowsensor = tmpDeliverySection.DistanceInDiscsToOverflowSensor + tmpOutlet.DF_DiscPosition;
				
                // The plant level is found from the plant and the outlet, and sets how many
                // lower-level outlet distances the loop below adds.
                DF_DeliveryPlantLevel tmpDeliveryPlantLevel = PipeHolder.Instance.getDeliveryPlantLevelFromValve(deliveryPlantId, tmpDeliverySection.OutletId);
                int deliveryplantLevelId = tmpDeliveryPlantLevel.DF_DeliveryPlantLevelId;

                //what level
                while(deliveryplantLevelId > 1)
                {
                    // Each level below the outlet's level adds its valve outlet distance. Example:
                    // level 3 adds the distances of levels 2 and 1; level 1 adds none.
                    deliveryplantLevelId--;

                    // Los up delivery plantoutlet
                    DF_DeliveryPlantOutlet tmpDeliveryPlantOutlet = (DF_DeliveryPlantOutlet) DF_DeliveryPlantOutletHolder.Instance.getDeliveryPlantOutlet(deliveryPlantId, deliveryplantLevelId,DF_DELIVERYPLANTOUTLET_TYPE.VALVE).EntityObject;

                    // find disccount till outlet for this delivery plant
                    discCountToOverflowsensor += tmpDeliveryPlantOutlet.DistanceInDiscsToOutlet;
                }

                // find disccount for activedelivery
                int discCountForActiveDelivery = discCountToZeroPointSensor + discCountToOverflowsensor;

                //fix logicId for active sensors...
                int logicId = 26100 + sectionId;

                // Check if a transfer has just ben executed prior to the start of this delivery												
                LogOrder tmpLogOrder = (LogOrder) LogOrderHolder.Instance.getLogOrder(logOrderId).EntityObject;
                // The log order must be in TRANSFER. It is moved on before the active delivery is
                // inserted, so a failed insert leaves the order already changed.
                if(tmpLogOrder.Status == LOG_ORDER_STATUS.TRANSFER)
                {
                    LogOrderHolder.Instance.setOrderStatus(logOrderId, LOG_ORDER_STATUS.WAITING_TILL_DELIVERY_SPECIFIED_AMOUNT);
                }
                else
                {																				
                    // Any other status is refused with an IO_SERVER_NOT_ANSWERING hard alarm and a
                    // log line, and nothing is inserted.
                    createHardAlarm(HARD_ALARM_TYPE.PROGRAM, HARD_ALARM_DESCRIPTION.IO_SERVER_NOT_ANSWERING,0,0);
                    LogToFile.Instance.logALineToFile("Trying to start delivery to " + receiverId + " but logOrder to receiver as status :" + tmpLogOrder.Status, true);
                    return false;
                }

                // Stays 0 unless the order is for a specified amount or multiple mixtures.
                int flowDistanceInDiscs = 0;

                if(tmpLogOrder.OrderedAmount == MP_IO_COMMAND_EXECUTE_ORDERED_AMOUNT.SPECIFIED_AMOUNT)
                {
                    flowDistanceInDiscs = DF_DeliveryEquipmentController.Instance.calcDeliveryPassageFlowDistanceInDiscs(tmpLogOrder.ReceiverId, tmpLogOrder.DeliveryPlantId, deliveryFor, tmpLogOrder.MixSiloId1);
                }
                else if(tmpLogOrder.OrderedAmount == MP_IO_COMMAND_EXECUTE_ORDERED_AMOUNT.MULTIPLE_MIXTURES)
                {
                    DF_Feedhopper tmpFH1 = (DF_Feedhopper) DF_FeedhopperHolder.Instance.getFeedhopper(tmpLogOrder.MixSiloId1,deliveryPlantId).EntityObject;
                    DF_Feedhopper tmpFH2 = (DF_Feedhopper) DF_FeedhopperHolder.Instance.getFeedhopper(tmpLogOrder.MixSiloId2,deliveryPlantId).EntityObject;
					
                    // For two mixtures the flow distance comes from the mixsilo whose feedhopper
                    // is nearer the zero point; on a tie mixsilo 1 is used.
                    if(tmpFH1.DiscCountToZeroPoint <= tmpFH2.DiscCountToZeroPoint)
                    {					
                        flowDistanceInDiscs = DF_DeliveryEquipmentController.Instance.calcDeliveryPassageFlowDistanceInDiscs(tmpLogOrder.ReceiverId, tmpLogOrder.DeliveryPlantId, deliveryFor, tmpLogOrder.MixSiloId1);
                    }
                    else
                    {					
                        flowDistanceInDiscs = DF_DeliveryEquipmentController.Instance.calcDeliveryPassageFlowDistanceInDiscs(tmpLogOrder.ReceiverId, tmpLogOrder.DeliveryPlantId, deliveryFor, tmpLogOrder.MixSiloId2);
                    }
                }

                // Grams to kilograms: 2500 g gives 2.5 kg.
                double doubleKgInDelieryPassageAtStart = amountInDeliveryPassageAtDeliveryStartInGrams / (double) 1000;
				
                // Both feedhopper stamps start at 0, so checkPulseCounters ignores the delivery
                // until updateActiveDeliveryFeedhopperStarted sets a start value.
                DF_ActiveDelivery df_activeDelivery = new DF_ActiveDelivery(receiverId,
                    deliveryPlantId, 
                    receiverType, 
                    0, // feedhopperStart
                    0, // feedhopperStop
                    discCountForActiveDelivery,  
                    logicId,
                    feedhopperId,  
                    (int) stopCondition, 
                    0,
                    0,
                    0, 
                    0, 
                    0, // deliveryPlantOverflowTime
                    0, // deliveryPlantIdleTime  
                    tmpLogOrder.Amount,
                    (int) tmpLogOrder.OrderedAmount,
                    tmpLogOrder.MixSiloId2,
                    flowDistanceInDiscs,
                    doubleKgInDelieryPassageAtStart,
                    feedStartPositionInDiscs,
                    tmpLogOrder.Id,
                    0,
                    0);

                // A failed insert becomes a DatabaseErrorException, caught below, and a
                // DATABASE_ERROR alarm.
                if(!DF_ActiveDeliveryHolder.Instance.insertActiveDelivery(new Result(df_activeDelivery)).Succeed)
                {
                    throw new DatabaseErrorException("insertActiveDelivery failed");
                }
                return true;
            }
            catch(DatabaseErrorException dbex)
            {
                // Database failures log and raise DATABASE_ERROR; any other exception, such as a
                // lookup failing, raises IO_SERVER_NOT_ANSWERING. Both return false.
                LogToFile.Instance.logALineToFile(dbex.Message + "\n" + dbex.StackTrace,true);
                createHardAlarm(HARD_ALARM_TYPE.PROGRAM, HARD_ALARM_DESCRIPTION.DATABASE_ERROR,0,0);
                return false;
            }
            catch(Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.Message + "\n" + ex.StackTrace,true);
                createHardAlarm(HARD_ALARM_TYPE.PROGRAM, HARD_ALARM_DESCRIPTION.IO_SERVER_NOT_ANSWERING,0,0);
                return false;
            }
        }

        /// <summary>
        /// Stamps the start counter of the primary or secondary feedhopper onto a clone of the
        /// receiver's active delivery and saves the clone. Other role values stamp no feedhopper.
        /// </summary>
        public bool updateActiveDeliveryFeedhopperStarted(int receiverId, int primaryOrSecondaryFeedhopper)
        {
            try
            {
                Result resGetADbyReceiver = DF_ActiveDeliveryHolder.Instance.getActiveDelivery(receiverId);
                if(resGetADbyReceiver.Succeed)
                {
                    // The holder's object changes only through updateActiveDelivery, not in place.
                    DF_ActiveDelivery tmpAD = ((DF_ActiveDelivery) resGetADbyReceiver.EntityObject).clone();
                                            
                    if(primaryOrSecondaryFeedhopper == (int) FEEDHOPPER_RUNNING_AS.PRIMARY)
                    {
                        tmpAD.PrimaryFeedhopperDiscCounterValueAtFeedhopperStart = ((DF_PulseCounter) DF_PulseCounterHolder.Instance.getPulseCounter(tmpAD.DeliveryPlantId,tmpAD.FeedhopperId).EntityObject).PulseCount;
                    }
                    else if(primaryOrSecondaryFeedhopper == (int) FEEDHOPPER_RUNNING_AS.SECONDARY)
                    {
                        tmpAD.SecondaryFeedhopperDiscCounterValueAtFeedhopperStart = ((DF_PulseCounter) DF_PulseCounterHolder.Instance.getPulseCounter(tmpAD.DeliveryPlantId,tmpAD.SecondaryFeedhopperId).EntityObject).PulseCount;
                    }

                    // While either feedhopper start stamp is zero or less, the plant start stamp
                    // is set again to the current plant counter; once both are positive it keeps
                    // its earlier value.
                    if(tmpAD.PrimaryFeedhopperDiscCounterValueAtFeedhopperStart <= 0 || tmpAD.SecondaryFeedhopperDiscCounterValueAtFeedhopperStart <= 0)
                    {
                        // This plant start stamp is what checkPulseCounters adds the sensor
                        // distance to.
                        tmpAD.DeliveryPlantDiscCounterValueAtFeedhopperStart = ((DF_PulseCounter) DF_PulseCounterHolder.Instance.getPulseCounter(tmpAD.DeliveryPlantId,0).EntityObject).PulseCount;
                    }

                    // Marked running on every call, whichever feedhopper started.
                    tmpAD.FeedhopperRunning = true;
                                            
                    if(!DF_ActiveDeliveryHolder.Instance.updateActiveDelivery(new Result(tmpAD)).Succeed)
                    {
                        throw new DatabaseErrorException("updateActiveDelivery failed : " + receiverId);
                    }
                }
                else
                {
                    // A missing delivery is reported like a database error: DATABASE_ERROR alarm
                    // and false.
                    throw new DatabaseErrorException ("getActiveDelivery : " + receiverId);
                }
                return true;
            }
            catch (DatabaseErrorException dbex)
            {
                LogToFile.Instance.logALineToFile (dbex.Message + "\n" + dbex.StackTrace, true);
                createHardAlarm(HARD_ALARM_TYPE.PROGRAM, HARD_ALARM_DESCRIPTION.DATABASE_ERROR,0,0);
                return false;
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile (ex.Message + "\n" + ex.StackTrace, true);
                createHardAlarm(HARD_ALARM_TYPE.PROGRAM, HARD_ALARM_DESCRIPTION.IO_SERVER_NOT_ANSWERING,0,0);
                return false;
            }
        }

        /// <summary>
        /// Stamps the stop counter of the primary or secondary feedhopper onto a clone of the
        /// receiver's active delivery and, depending on the delivery type, the plant stop stamp
        /// too.
        /// </summary>
        public bool updateActiveDeliveryFeedhopperStopped(int receiverId, int primaryOrSecondaryFeedhopper)
        {
            try
            {
                Result resGetADbyReceiver = DF_ActiveDeliveryHolder.Instance.getActiveDelivery(receiverId);
                if(!resGetADbyReceiver.Succeed)
                {
                    throw new DatabaseErrorException ("getActiveDelivery : " + receiverId);
                }
                // Worked on a clone; nothing changes in the holder until updateActiveDelivery
                // succeeds.
                DF_ActiveDelivery tmpAD = ((DF_ActiveDelivery) resGetADbyReceiver.EntityObject).clone();
                if(primaryOrSecondaryFeedhopper == (int) FEEDHOPPER_RUNNING_AS.PRIMARY)
                {
                    tmpAD.PrimaryFeedhopperDiscCounterValueAtFeedhopperStop = ((DF_PulseCounter) DF_PulseCounterHolder.Instance.getPulseCounter(tmpAD.DeliveryPlantId,tmpAD.FeedhopperId).EntityObject).PulseCount;
                }
                else if(primaryOrSecondaryFeedhopper == (int) FEEDHOPPER_RUNNING_AS.SECONDARY)
                {
                    tmpAD.SecondaryFeedhopperDiscCounterValueAtFeedhopperStop = ((DF_PulseCounter) DF_PulseCounterHolder.Instance.getPulseCounter(tmpAD.DeliveryPlantId,tmpAD.SecondaryFeedhopperId).EntityObject).PulseCount;
                }
                // For MULTIPLE, the plant stop value is taken, and the delivery marked stopped, only
                // once both primary and secondary stop values are positive. For SINGLE it is
                // taken on every stop call, ending at the last one. A positive plant stop value
                // moves the overflow check in checkPulseCounters to its after-stop case.
                if(tmpAD.DeliveryType == DF_MIXTYPE.MULTIPLE)
                {
                    if(tmpAD.PrimaryFeedhopperDiscCounterValueAtFeedhopperStop > 0 && tmpAD.SecondaryFeedhopperDiscCounterValueAtFeedhopperStop > 0)
                    {
                        tmpAD.DeliveryPlantDiscCounterValueAtFeedhopperStop = ((DF_PulseCounter) DF_PulseCounterHolder.Instance.getPulseCounter(tmpAD.DeliveryPlantId,0).EntityObject).PulseCount;
                        tmpAD.FeedhopperRunning = false;
                    }
                }
                else if(tmpAD.DeliveryType == DF_MIXTYPE.SINGLE)
                {
                    tmpAD.DeliveryPlantDiscCounterValueAtFeedhopperStop = ((DF_PulseCounter) DF_PulseCounterHolder.Instance.getPulseCounter(tmpAD.DeliveryPlantId,0).EntityObject).PulseCount;
                    tmpAD.FeedhopperRunning = false;
                }
                // Saved on every call, so a MULTIPLE delivery keeps its first feedhopper stop
                // stamp while it waits for the second one.
                if(!DF_ActiveDeliveryHolder.Instance.updateActiveDelivery(new Result(tmpAD)).Succeed)
                {
                    throw new DatabaseErrorException("updateActiveDelivery failed : " + receiverId);
                }
                return true;
            }
            catch (DatabaseErrorException dbex)
            {
                LogToFile.Instance.logALineToFile (dbex.Message + "\n" + dbex.StackTrace, true);
                createHardAlarm(HARD_ALARM_TYPE.PROGRAM, HARD_ALARM_DESCRIPTION.DATABASE_ERROR,0,0);
                return false;
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile (ex.Message + "\n" + ex.StackTrace, true);
                createHardAlarm(HARD_ALARM_TYPE.PROGRAM, HARD_ALARM_DESCRIPTION.IO_SERVER_NOT_ANSWERING,0,0);
                return false;
            }
        }

        /// <summary>
        /// Builds a digital-port poll message for a logic id. The message returned by getPhysicalId
        /// is the one used from then on, and its value is set to 0 after that lookup.
        /// </summary>
        private IODataMessage createPollIODataMessage (int logicId)
        {
            IODataMessage iodm = new IODataMessage();
            // Poll a digital port
            iodm.IoMessageType = IO_MESSAGE_TYPE.MP_PollDigitalPort;
            iodm.LogicalId = logicId;
            // Finds the physicalId for the logicalId
            iodm = LogicalToPhysicalHolder.Instance.getPhysicalId(iodm);
            // Value is not used
            iodm.TheValue = 0;
            return iodm;
        }

        /// <summary>
        /// Registers a transfer from a mixsilo to a receiver
        /// </summary>
        /// <param name="receiverid"></param>
        /// <param name="receivertype"></param>
        /// <param name="mixsiloId"></param>
        /// <param name="deliveryplantId"></param>
        /// <returns></returns>
        public bool regTransferFromMixsilo (int receiverid, int receivertype, int mixsiloId, int deliveryplantId, long mixsiloTransferId, long localTransferId, int amountInDeliveryPassageFlowAtStartInGrams, int logOrderId)
        {
            // Works out the kilograms moved from the feedhopper's start and stop pulse values,
            // writes the steps to the dryfeed log, and books the transfer through BatchHolder with
            // an optional log event.
            try
            {
                Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.dryfeedLogALineToFile("******");
                Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.dryfeedLogALineToFile("Reg. delivery to " + (DF_DELIVERY_FOR) receivertype + " no. " + receiverid);
                Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.dryfeedLogALineToFile("Transfer from mixsilo no. " + mixsiloId);
                Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.dryfeedLogALineToFile("Amount in deliverypassage flow at start : " + amountInDeliveryPassageFlowAtStartInGrams/(double)1000);
				
                DF_Feedhopper tmpFH = (DF_Feedhopper) DF_FeedhopperHolder.Instance.getFeedhopper(mixsiloId, deliveryplantId).EntityObject;
                // Rounds turned by the feedhopper: stop pulse value minus start pulse value.
                long tmpRound = tmpFH.StopPulseValue-tmpFH.StartPulseValue;
                Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.dryfeedLogALineToFile("Feedhopper round from start to stop : " + tmpRound);
                double doubleAmountInDeliveryPassageFlowAtStart = amountInDeliveryPassageFlowAtStartInGrams / (double) 1000;
                double doubleKg = 0;
                double doubleKgActualInDeliveryPassageFlow = 0;
				
                //find transfer
                switch ((DF_DELIVERY_FOR) receivertype)
                {
                    case DF_DELIVERY_FOR.PEN:
                    case DF_DELIVERY_FOR.SILO:
                    {
                        // Pens and silos: rounds × kg per round. 40 rounds at 0.5 kg gives 20 kg.
                        doubleKg = (double) tmpRound  * tmpFH.AmountInKgPrRound;
                        break;
                    }
                    case DF_DELIVERY_FOR.HANDFEEDER:
                    {
                        DF_DeliveryPlant tmpDF_DeliveryPlant = (DF_DeliveryPlant) DF_DeliveryPlantHolder.Instance.getDeliveryPlant(deliveryplantId).EntityObject;
                        int deliveryPlantDistanceInDiscsFlowFromFeedHopperToOutlet = DF_DeliveryEquipmentController.Instance.calcDeliveryPassageFlowDistanceInDiscs(receiverid,deliveryplantId,(DF_DELIVERY_FOR) receivertype,tmpFH.Id);
                        Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.dryfeedLogALineToFile("Deliverypassage flow distance : " + deliveryPlantDistanceInDiscsFlowFromFeedHopperToOutlet);
                        // Feed still in the passage: kg per minute divided by discs per minute,
                        // times the passage length. 30 kg/min at 300 discs/min over 60 discs gives
                        // 6 kg.
                        doubleKgActualInDeliveryPassageFlow = (tmpFH.AmountInKgPrMin / tmpDF_DeliveryPlant.SpeedInDiscPrMin) * deliveryPlantDistanceInDiscsFlowFromFeedHopperToOutlet;
                        Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.dryfeedLogALineToFile("Amount in deliverypassage flow : " + doubleKgActualInDeliveryPassageFlow);
                        // Rounds, plus what was in the passage at start, minus what is still in
                        // it: 20 + 2 − 6 = 16 kg. A negative result is set to 0 below.
                        doubleKg = tmpFH.AmountInKgPrRound * tmpRound + doubleAmountInDeliveryPassageFlowAtStart - doubleKgActualInDeliveryPassageFlow;
                        Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.dryfeedLogALineToFile("Transfered amount : " + doubleKg);
                        if(doubleKg < 0 )
                        {
                            doubleKg = 0;
                        }
                        break;
                    }
                    case DF_DELIVERY_FOR.CRANESCALE:
                    {
                        // Crane scale uses rounds × kg per round, with no passage correction.
                        // Other receiver types keep 0 kg.
                        doubleKg = tmpFH.AmountInKgPrRound * tmpRound;
                        break;
                    }
                }

                // The event is built only while scale 1's LogLinePer is above zero; otherwise null
                // is passed on.
                LogEvent tmpLogEvent = null;
                MP_Mixsilo tmpSourceMixsilo = (MP_Mixsilo) MP_MixsiloHolder.Instance.getMixsilo(mixsiloId).EntityObject;
                if(((Scale) ScaleHolder.Instance.getScale(1).EntityObject).LogLinePer > 0)
                {
                    tmpLogEvent = new LogEvent(Clock.Instance.getTime(),LOGEVENT_ENTRY_TYPE.TRANSFER_FROM_MIXSILO_STARTED_EVENT,LOGEVENT_LOG_GROUP.DELIVERY,1,0,0,0);
                    // A non-empty multiphase mixture id is logged in preference to the numeric
                    // mixture id.
                    if(tmpSourceMixsilo.MultiphaseMixtureId.Length > 0)
                    {
                        tmpLogEvent.String1 = tmpSourceMixsilo.MultiphaseMixtureId;
                    }
                    else
                    {
                        tmpLogEvent.String1 = tmpSourceMixsilo.MixtureId.ToString();
                    }
                    // PEN has no case here, so a pen delivery's event keeps its default Enum1.
                    switch ((DF_DELIVERY_FOR) receivertype)
                    {
                        case DF_DELIVERY_FOR.SILO:
                        {
                            tmpLogEvent.Enum1 = LOGEVENT_ENUM_DESCRIPTION.DELIVERY_FOR_SILO_STRING;
                            break;
                        }
                        case DF_DELIVERY_FOR.HANDFEEDER:
                        {
                            tmpLogEvent.Enum1 = LOGEVENT_ENUM_DESCRIPTION.DELIVERY_FOR_HANDFEEDER_STRING;
                            break;
                        }
                        case DF_DELIVERY_FOR.CRANESCALE:
                        {
                            tmpLogEvent.Enum1 = LOGEVENT_ENUM_DESCRIPTION.DELIVERY_FOR_CRANESCALE_STRING;
                            break;
                        }
                    }
                    // Only the logged amount is rounded to 0.1 kg; the booking gets the unrounded
                    // doubleKg.
                    tmpLogEvent.Double1 = Math.Round(doubleKg,1);
                    tmpLogEvent.Int2 = receiverid;
                }
				
                if(BatchHolder.Instance.DF_regTransferFromMixsilo(receiverid, (DF_DELIVERY_FOR)receivertype, mixsiloId, doubleKg, mixsiloTransferId, localTransferId, tmpLogEvent, logOrderId, true).Succeed)
                {
                    return true;
                }
                else
                {
                    // A failed booking raises DATABASE_ERROR and returns false.
                    createHardAlarm(HARD_ALARM_TYPE.PROGRAM, HARD_ALARM_DESCRIPTION.DATABASE_ERROR,0,0);
                    return false;
                }
            } 
            catch (Exception ex)
            {
                // Unlike the other public methods, an exception here is only logged; no hard alarm
                // is raised.
                LogToFile.Instance.logALineToFile(ex.Message + "\n" + ex.StackTrace, true);
                return false;
            }
        }

        /// <summary>
        /// Registers a new delivery with the detailed values. Used when a on a multiple component delivery with automatic component control occours...
        /// </summary>
        /// <param name="receiverid"></param>
        /// <param name="receivertype"></param>
        /// <param name="mixsiloId1"></param>
        /// <param name="mixsiloId2"></param>
        /// <param name="deliveryplantId"></param>
        /// <returns></returns>
        public bool regMultiphaseTransferFromMixsilo (int receiverid, int receivertype, int mixsiloId1, int mixsiloId2, int deliveryplantId, long mixsilo1TransferId, long mixsilo2TransferId, long mixsilo1localTransferId, long mixsilo2localTransferId, int feedhopper1ActualSpeedInPercent, int feedhopper2ActualSpeedInPercent, int mixsilo1Percent, int mixsilo2Percent, double totalDeliveryAmount, int logOrderId)
        {
            // Books a transfer from two mixsilos, or from one, using kg per round worked out from
            // each feedhopper's actual speed percent rather than its stored per-round amount.
            try
            {
                double doubleKgF1 = 0;
                double doubleKgF2 = 0;

                LogEvent tmpLogEvent = null;
                // Two mixsilos only when both ids are positive and different; anything else takes
                // the single-mixsilo branch.
                if(mixsiloId1 > 0 && mixsiloId2 > 0 && (mixsiloId1 != mixsiloId2))
                {		
                    DF_Feedhopper tmpFH1 = (DF_Feedhopper) DF_FeedhopperHolder.Instance.getFeedhopper(mixsiloId1, deliveryplantId).EntityObject;
                    DF_Feedhopper tmpFH2 = (DF_Feedhopper) DF_FeedhopperHolder.Instance.getFeedhopper(mixsiloId2, deliveryplantId).EntityObject;

                    // Each feedhopper's kg per round is computed from its own actual speed
                    // percent.
                    double doubleKgPrRoundF1 = tmpFH1.getCalculatedAmountPrRound(feedhopper1ActualSpeedInPercent);
                    double doubleKgPrRoundF2 = tmpFH2.getCalculatedAmountPrRound(feedhopper2ActualSpeedInPercent);

                    //find transfer
                    long tmpRoundF1 = tmpFH1.StopPulseValue-tmpFH1.StartPulseValue;
                    // Rounds × kg per round: 40 rounds at 0.45 kg gives 18 kg.
                    doubleKgF1 = tmpRoundF1 * doubleKgPrRoundF1;
                    long tmpRoundF2 = tmpFH2.StopPulseValue-tmpFH2.StartPulseValue;
                    doubleKgF2 = tmpRoundF2 * doubleKgPrRoundF2;


                    MP_Mixsilo tmpSourceMixsilo1 = (MP_Mixsilo) MP_MixsiloHolder.Instance.getMixsilo(mixsiloId1).EntityObject;
                    MP_Mixsilo tmpSourceMixsilo2 = (MP_Mixsilo) MP_MixsiloHolder.Instance.getMixsilo(mixsiloId2).EntityObject;

                    if(((Scale) ScaleHolder.Instance.getScale(1).EntityObject).LogLinePer > 0)
                    {
                        // One event carries both mixtures: mixture ids in Int1 and Int3, their
                        // percents in Int2 and Int4, receiver in Int5, both amounts and the total
                        // in Double1 to Double3.
                        tmpLogEvent = new LogEvent(Clock.Instance.getTime(),LOGEVENT_ENTRY_TYPE.MULTIPHASE_TRANSFER_FROM_MIXSILO_STARTED_EVENT,LOGEVENT_LOG_GROUP.DELIVERY,1,0,0,0);
                        tmpLogEvent.Int1 = tmpSourceMixsilo1.MixtureId;
                        tmpLogEvent.Int2 = mixsilo1Percent;
                        tmpLogEvent.Int3 = tmpSourceMixsilo2.MixtureId;
                        tmpLogEvent.Int4 = mixsilo2Percent;
                        tmpLogEvent.Int5 = receiverid;
                        tmpLogEvent.Double1 = doubleKgF1;
                        tmpLogEvent.Double2 = doubleKgF2;
                        tmpLogEvent.Double3 = totalDeliveryAmount;
                        switch ((DF_DELIVERY_FOR) receivertype)
                        {
                            case DF_DELIVERY_FOR.SILO:
                            {
                                tmpLogEvent.Enum1 = LOGEVENT_ENUM_DESCRIPTION.DELIVERY_FOR_SILO_STRING;
                                break;
                            }
                            case DF_DELIVERY_FOR.HANDFEEDER:
                            {
                                tmpLogEvent.Enum1 = LOGEVENT_ENUM_DESCRIPTION.DELIVERY_FOR_HANDFEEDER_STRING;
                                break;
                            }
                            case DF_DELIVERY_FOR.CRANESCALE:
                            {
                                tmpLogEvent.Enum1 = LOGEVENT_ENUM_DESCRIPTION.DELIVERY_FOR_CRANESCALE_STRING;
                                break;
                            }
                        }
                    }
					
                    //Insert for mixsilo 1 logentry first, then 2'
                    if(BatchHolder.Instance.DF_regTransferFromMixsilo(receiverid, (DF_DELIVERY_FOR) receivertype, mixsiloId1, doubleKgF1, mixsilo1TransferId, mixsilo1localTransferId, tmpLogEvent, logOrderId, true).Succeed
                        && BatchHolder.Instance.DF_regTransferFromMixsilo(receiverid, (DF_DELIVERY_FOR) receivertype, mixsiloId2, doubleKgF2, mixsilo2TransferId, mixsilo2localTransferId, null, logOrderId, false).Succeed)
                    {
                        return true;
                    }
                    else
                    {
                        // Reached if either booking fails. Because && short-circuits, mixsilo 2 is
                        // not tried once mixsilo 1 fails, and a successful mixsilo 1 booking stays
                        // in place if mixsilo 2 fails.
                        createHardAlarm(HARD_ALARM_TYPE.PROGRAM, HARD_ALARM_DESCRIPTION.DATABASE_ERROR,0,0);
                        return false;
                    }
                }
                else
                {
                    //One mixsilo only
                    DF_Feedhopper tmpFH1 = (DF_Feedhopper) DF_FeedhopperHolder.Instance.getFeedhopper(mixsiloId1, deliveryplantId).EntityObject;
                    // Reached when either id is zero or less or both are equal. Only mixsilo 1 is
                    // booked; the event has Int3 = 0 and Double2 = 0 but still records
                    // mixsilo2Percent.
                    double doubleKgPrRoundF1 = tmpFH1.getCalculatedAmountPrRound(feedhopper1ActualSpeedInPercent);
                    long tmpRoundF1 = tmpFH1.StopPulseValue-tmpFH1.StartPulseValue;
                    doubleKgF1 = tmpRoundF1 * doubleKgPrRoundF1;

                    MP_Mixsilo tmpSourceMixsilo1 = (MP_Mixsilo) MP_MixsiloHolder.Instance.getMixsilo(mixsiloId1).EntityObject;
                    if(((Scale) ScaleHolder.Instance.getScale(1).EntityObject).LogLinePer > 0)
                    {
                        tmpLogEvent = new LogEvent(Clock.Instance.getTime(),LOGEVENT_ENTRY_TYPE.MULTIPHASE_TRANSFER_FROM_MIXSILO_STARTED_EVENT,LOGEVENT_LOG_GROUP.DELIVERY,1,0,0,0);
                        tmpLogEvent.Int1 = tmpSourceMixsilo1.MixtureId;
                        tmpLogEvent.Int2 = mixsilo1Percent;
                        tmpLogEvent.Int3 = 0;
                        tmpLogEvent.Int4 = mixsilo2Percent;
                        tmpLogEvent.Int5 = receiverid;
                        tmpLogEvent.Double1 = doubleKgF1;
                        tmpLogEvent.Double2 = doubleKgF2;
                        tmpLogEvent.Double3 = totalDeliveryAmount;
                        switch ((DF_DELIVERY_FOR) receivertype)
                        {
                            case DF_DELIVERY_FOR.SILO:
                            {
                                tmpLogEvent.Enum1 = LOGEVENT_ENUM_DESCRIPTION.DELIVERY_FOR_SILO_STRING;
                                break;
                            }
                            case DF_DELIVERY_FOR.HANDFEEDER:
                            {
                                tmpLogEvent.Enum1 = LOGEVENT_ENUM_DESCRIPTION.DELIVERY_FOR_HANDFEEDER_STRING;
                                break;
                            }
                            case DF_DELIVERY_FOR.CRANESCALE:
                            {
                                tmpLogEvent.Enum1 = LOGEVENT_ENUM_DESCRIPTION.DELIVERY_FOR_CRANESCALE_STRING;
                                break;
                            }
                        }
                    }

                    // The single booking carries the event and logOrderId, with true as its last
                    // argument, as for mixsilo 1 above.
                    if(BatchHolder.Instance.DF_regTransferFromMixsilo(receiverid, (DF_DELIVERY_FOR) receivertype, mixsiloId1, doubleKgF1, mixsilo1TransferId, mixsilo1localTransferId, tmpLogEvent, logOrderId, true).Succeed)
                    {
                        return true;
                    }
                    else
                    {
                        createHardAlarm(HARD_ALARM_TYPE.PROGRAM, HARD_ALARM_DESCRIPTION.DATABASE_ERROR,0,0);
                        return false;
                    }
                }
            } 
            catch (Exception ex)
            {
                // Any exception is logged, raises IO_SERVER_NOT_ANSWERING and returns false.
                LogToFile.Instance.logALineToFile(ex.Message + "\n" + ex.StackTrace, true);
                createHardAlarm(HARD_ALARM_TYPE.PROGRAM, HARD_ALARM_DESCRIPTION.IO_SERVER_NOT_ANSWERING,0,0);
                return false;
            }
        }
    }
}
