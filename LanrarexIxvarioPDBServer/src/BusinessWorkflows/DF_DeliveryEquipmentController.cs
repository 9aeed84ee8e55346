/*
 * Switches feeding delivery equipment on and off. Each element's wanted state is stored per
 * receiver through DF_DeliveryEquipmentHolder, and the matching output values are sent to the IO
 * layer in a single IOMsg. The singleton subscribes to operation mode changes when it is built,
 * and on entering OP_FORCE it replays every stored active element so outputs resume. Other methods
 * check paddle valve feedback for outlets, compute a delivery distance in discs, and write pulse
 * counter readings into feedhopper and active delivery records when a hopper stops or starts. The
 * updateEquipmentState overloads and the outlet checks catch exceptions, log them and return
 * false.
 */
using System;
using System.Collections;
using System.Linq;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Implements IOperationModeObserver so that OperationModeHandler can call
    /// operationModeChanged. Apart from the singleton reference, the class keeps no state between
    /// calls; all data lives in the holder singletons it queries.
    /// </summary>
    public class DF_DeliveryEquipmentController : IOperationModeObserver
    {
        /// <summary>
        /// Created lazily on the first read of Instance and never reset, so the constructor's
        /// subscription happens once per process.
        /// </summary>
        private static DF_DeliveryEquipmentController instance = null;
        /// <summary>
        /// Guards creation of the instance so that two concurrent first callers cannot each build a
        /// controller and each subscribe to mode changes.
        /// </summary>
        private static Object instanceLock = new Object();

        //Singleton pattern
        private DF_DeliveryEquipmentController()
        {   
            //Subscribe to operationMode changes
            OperationModeHandler.Instance.subscribeOperationMode(this);

        }

        public static DF_DeliveryEquipmentController Instance
        {
            get
            {
                // The null check sits inside the lock, so only one controller is ever constructed;
                // every later read also takes the lock.
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new DF_DeliveryEquipmentController();
                    }
                    return instance;
                }
            }
        }

        /*
         * Hanterar processen då ett DeliveryEquipment ska tändas eller släckas
         * Tar emot logic id på ett digitalt element som ska sätta på/stänga av samt ett tillhörande analogt element.
         */
        public bool updateEquipmentState(int digitalLogicId, int newDigitalLogicState, int analogLogicId, int newAnalogLogicState, int receiverId)
        {
            try
            {

                LogToFile.Instance.dryfeedLogALineToFile("** START updateEquipmentState **");
                // One message collects every output of this call, so the digital, analog and
                // companion outputs go out together in one executeIOMsg near the end.
                IOMsg msg = createIOMsg();

                // An id of 0 or below means there is no digital element, so both the database step
                // and its output are skipped.
                if (digitalLogicId > 0)
                {
                    if (newDigitalLogicState > 0)
                    {
                        Result dryDbResult = DF_DeliveryEquipmentHolder.Instance.getDeliveryEquipment(digitalLogicId, receiverId);
                        // An unsuccessful lookup is treated as "no row yet" and leads to an
                        // insert. A found row is updated only when its stored value differs.
                        if (dryDbResult.Succeed)
                        {
                            // When the stored value already matches, nothing is written, but the
                            // output below is still sent, so repeating a call re-sends the same
                            // value to IO.
                            if (((DF_DeliveryEquipment)dryDbResult.EntityObject).LogicValue != newDigitalLogicState)
                            {
                                // The new value and receiver are set on the clone, and the clone
                                // is what gets handed to updateDeliveryEquipment.
                                DF_DeliveryEquipment de = ((DF_DeliveryEquipment)dryDbResult.EntityObject).clone();
                                de.LogicValue = newDigitalLogicState;
                                de.ReceiverId = receiverId;

                                if (!DF_DeliveryEquipmentHolder.Instance.updateDeliveryEquipment(new Result(de)).Succeed)
                                {
                                    // Goes to the DatabaseErrorException handler, which raises a
                                    // CONTROLBOX_CONNECTION_LOST hard alarm and returns false.
                                    // Nothing from this call has been sent to IO at that point.
                                    throw new DatabaseErrorException("updateDeliveryEquipment failed");
                                }

                            }
                        }
                        else
                        {
                            DF_DeliveryEquipment de = new DF_DeliveryEquipment(digitalLogicId, newDigitalLogicState, receiverId);
                            if (!DF_DeliveryEquipmentHolder.Instance.insertDeliveryEquipment(new Result(de)).Succeed)
                            {
                                throw new DatabaseErrorException("insertDeliveryEquipment failed");
                            }
                        }
                    }
                    else
                    {
                        // A state of 0 or below removes the element's row for this receiver
                        // instead of storing a zero, so stored rows only hold positive values.
                        if (!DF_DeliveryEquipmentHolder.Instance.deleteDeliveryEquipment(digitalLogicId, receiverId))
                        {
                            throw new DatabaseErrorException("deleteDeliveryEquipment failed");
                        }
                    }
                    // The sent value is the requested state itself, so passing 0 both deletes the
                    // row and writes 0 to the output.
                    msg.addDataMessage(createIODatamessage(digitalLogicId, newDigitalLogicState));
                }

                // The analog element follows the same rules independently of the digital one, and
                // both may end up in the same message.
                if (analogLogicId > 0)
                {
                    if (newAnalogLogicState > 0)
                    {
                        Result dryDbResult = DF_DeliveryEquipmentHolder.Instance.getDeliveryEquipment(analogLogicId, receiverId);
                        if (dryDbResult.Succeed)
                        {
                            if (((DF_DeliveryEquipment)dryDbResult.EntityObject).LogicValue != newAnalogLogicState)
                            {
                                DF_DeliveryEquipment de = ((DF_DeliveryEquipment)dryDbResult.EntityObject).clone();
                                de.LogicValue = newAnalogLogicState;
                                de.ReceiverId = receiverId;

                                if (!DF_DeliveryEquipmentHolder.Instance.updateDeliveryEquipment(new Result(de)).Succeed)
                                {
                                    throw new DatabaseErrorException("updateDeliveryEquipment failed");
                                }

                            }
                        }
                        else
                        {
                            DF_DeliveryEquipment de = new DF_DeliveryEquipment(analogLogicId, newAnalogLogicState, receiverId);
                            if (!DF_DeliveryEquipmentHolder.Instance.insertDeliveryEquipment(new Result(de)).Succeed)
                            {
                                throw new DatabaseErrorException("insertDeliveryEquipment failed");
                            }
                        }
                    }
                    else
                    {
                        if (!DF_DeliveryEquipmentHolder.Instance.deleteDeliveryEquipment(analogLogicId, receiverId))
                        {
                            throw new DatabaseErrorException("deleteDeliveryEquipment failed");
                        }
                    }
                    msg.addDataMessage(createIODatamessage(analogLogicId, newAnalogLogicState));
                }



                ///////////////////////Peristaltic pump///////////////////////
                int digitalPhysicalIdToRoc = 0;
                // Digital ids 15401 to 15799 also drive a speed output whose logical id is fixed
                // per hundred block. For example, 15623 falls in 15601–15699 and selects 24405.
                // Ids 15500, 15600 and 15700 pass the outer check but match no block, so the id
                // stays 0.
                if ((digitalLogicId >= 15401) && (digitalLogicId < 15800))
                {
                    if ((digitalLogicId >= 15401) && (digitalLogicId < 15500))
                    {
                        digitalPhysicalIdToRoc = 24404;
                    }
                    else if ((digitalLogicId >= 15501) && (digitalLogicId < 15600))
                    {
                        digitalPhysicalIdToRoc = 24904;
                    }
                    else if ((digitalLogicId >= 15601) && (digitalLogicId < 15700))
                    {
                        digitalPhysicalIdToRoc = 24405;
                    }
                    else if ((digitalLogicId >= 15701) && (digitalLogicId < 15800))
                    {
                        digitalPhysicalIdToRoc = 24905;
                    }
                    IODataMessage iodmPeristalticPumpstarter = new IODataMessage();
                    iodmPeristalticPumpstarter.LogicalId = digitalPhysicalIdToRoc;

                    // The lookup returns the message used from here on, so the type and value are
                    // set on that returned object after the lookup.
                    iodmPeristalticPumpstarter = LogicalToPhysicalHolder.Instance.getPhysicalId(iodmPeristalticPumpstarter);
                    iodmPeristalticPumpstarter.IoMessageType = IO_MESSAGE_TYPE.ANALOG_SPEED_OUTPUT;
                    // The speed follows the digital request: 30 when switching on, 0 when
                    // switching off. restartAllDeliveryEquipment uses 250 for the same kind of
                    // output.
                    if (newDigitalLogicState > 0)
                    {
                        iodmPeristalticPumpstarter.TheValue = 30;
                    }
                    else
                    {
                        iodmPeristalticPumpstarter.TheValue = 0;
                    }
                    msg.addDataMessage(iodmPeristalticPumpstarter);

                }                
                
                ///////////////////////Mixer behållaren///////////////////////
                int digitalIdTemp = 0;
                // Only these two digital ids get a companion speed output: 14001 maps to 24401 and
                // 14501 maps to 24901, with the same 30/0 rule as above.
                if ((digitalLogicId == 14001) || (digitalLogicId == 14501))
                {
                    if (digitalLogicId == 14001)
                    {
                        digitalIdTemp = 24401;
                    }
                    else if (digitalLogicId == 14501)
                    {
                        digitalIdTemp = 24901;
                    }
                    IODataMessage iod = new IODataMessage();
                    iod.LogicalId = digitalIdTemp;
                    iod = LogicalToPhysicalHolder.Instance.getPhysicalId(iod);
                    iod.IoMessageType = IO_MESSAGE_TYPE.ANALOG_SPEED_OUTPUT;
                    if (newDigitalLogicState > 0)
                    {
                        iod.TheValue = 30;
                    }
                    else
                    {
                        iod.TheValue = 0;
                    }
                    msg.addDataMessage(iod);
                }
                ///////////////////////Mixer behållaren///////////////////////


                executeIOMsg(msg);
                // Reached when sending succeeded, or when it failed outside OP_FORCE. The database
                // writes above happen before sending, so an IO failure returns false with the
                // stored states already changed.
                LogToFile.Instance.dryfeedLogALineToFile("** END updateEquipmentState **");
                return true;
            }
            catch (ExecuteIOMsgFailedExeception exeEx)
            {
                // An IO send failure is only logged here. Unlike the other two handlers, it raises
                // no hard alarm.
                LogToFile.Instance.logALineToFile(exeEx.Message + "\n" + exeEx.StackTrace, true);
                return false;
            }
            catch (DatabaseErrorException dbEx)
            {
                LogToFile.Instance.logALineToFile(dbEx.Message + "\n" + dbEx.StackTrace, true);
                // Every failed insert, update or delete ends here with the same alarm description,
                // whatever the database cause.
                createHardAlarm(HARD_ALARM_TYPE.IO_PROBLEM, HARD_ALARM_DESCRIPTION.CONTROLBOX_CONNECTION_LOST, 0, 0);
                return false;
            }
            catch (Exception ex)
            {
                // Any other exception, such as a failed cast of a holder result, is reported as
                // MESSED_UP_PLC_PROGRAM.
                LogToFile.Instance.logALineToFile(ex.Message + "\n" + ex.StackTrace, true);
                createHardAlarm(HARD_ALARM_TYPE.IO_PROBLEM, HARD_ALARM_DESCRIPTION.MESSED_UP_PLC_PROGRAM, 0, 0);
                return false;
            }
        }

        /*
         * Hanterar processen då ett DeliveryEquipment ska tändas eller släckas
         * Tar emot logic id på ett digitalt element som ska sätta på/stänga av samt ett ev. tillhörande analogt element.
         */
        public bool updateEquipmentState(ArrayList logicIdsAL, int newLogicState, int receiverId)
        {
            // Applies one state to every id in the list, using the same insert/update/delete rules
            // as the two-element overload. There is no companion pump or mixer output and no
            // START/END log lines. An empty list sends a message with no data messages.
            try
            {
                IOMsg msg = createIOMsg();
                // Each entry is unboxed to int, so a list holding anything other than boxed ints
                // throws InvalidCastException, which the general handler reports.
                foreach (int currentLogicId in logicIdsAL)
                {

                    if (newLogicState > 0)
                    {
                        Result dryDbResult = DF_DeliveryEquipmentHolder.Instance.getDeliveryEquipment(currentLogicId, receiverId);
                        if (dryDbResult.Succeed)
                        {
                            if (((DF_DeliveryEquipment)dryDbResult.EntityObject).LogicValue != newLogicState)
                            {
                                DF_DeliveryEquipment de = ((DF_DeliveryEquipment)dryDbResult.EntityObject).clone();
                                de.LogicValue = newLogicState;
                                de.ReceiverId = receiverId;

                                if (!DF_DeliveryEquipmentHolder.Instance.updateDeliveryEquipment(new Result(de)).Succeed)
                                {
                                    throw new DatabaseErrorException("updateDeliveryEquipment failed");
                                }

                            }
                        }
                        else
                        {
                            DF_DeliveryEquipment de = new DF_DeliveryEquipment(currentLogicId, newLogicState, receiverId);
                            // The constructor already received these three values; the assignments
                            // set them again.
                            de.LogicId = currentLogicId;
                            de.LogicValue = newLogicState;
                            de.ReceiverId = receiverId;
                            if (!DF_DeliveryEquipmentHolder.Instance.insertDeliveryEquipment(new Result(de)).Succeed)
                            {
                                throw new DatabaseErrorException("insertDeliveryEquipment failed");
                            }
                        }
                    }
                    else
                    {
                        // A failure partway through the list leaves the earlier ids already
                        // written to the database while nothing is sent to IO.
                        if (!DF_DeliveryEquipmentHolder.Instance.deleteDeliveryEquipment(currentLogicId, receiverId))
                        {
                            throw new DatabaseErrorException("deleteDeliveryEquipment failed");
                        }
                    }
                    // Every id in the list gets an output with the same value, including ids whose
                    // stored value did not change.
                    msg.addDataMessage(createIODatamessage(currentLogicId, newLogicState));
                }
                executeIOMsg(msg);
                return true;
            }
            catch (ExecuteIOMsgFailedExeception exeEx)
            {
                LogToFile.Instance.logALineToFile(exeEx.Message + "\n" + exeEx.StackTrace, true);
                return false;
            }
            catch (DatabaseErrorException dbEx)
            {
                LogToFile.Instance.logALineToFile(dbEx.Message + "\n" + dbEx.StackTrace, true);
                createHardAlarm(HARD_ALARM_TYPE.IO_PROBLEM, HARD_ALARM_DESCRIPTION.CONTROLBOX_CONNECTION_LOST, 0, 0);
                return false;
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.Message + "\n" + ex.StackTrace, true);
                createHardAlarm(HARD_ALARM_TYPE.IO_PROBLEM, HARD_ALARM_DESCRIPTION.MESSED_UP_PLC_PROGRAM, 0, 0);
                return false;
            }
        }


        private IOMsg createIOMsg()
        {
            IOMsg msg = new IOMsg();
            // Each message gets a fresh id from UniqueIdCreater, so separate calls never share a
            // message id.
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            return msg;
        }

        private IODataMessage createIODatamessage(int logicId, int newLogicState)
        {
            IODataMessage iom = new IODataMessage();
            iom.LogicalId = logicId;
            // The type is chosen by logic id range. For example, 15401 becomes DIGITAL_OUTPUT and
            // 34401 becomes ANALOG_OUTPUT. An id outside both ranges keeps IoMessageType at its
            // default value.
            if ((logicId >= 10000) && (logicId < 20000))
            {
                iom.IoMessageType = IO_MESSAGE_TYPE.DIGITAL_OUTPUT;
            }
            else if ((logicId >= 30000) && (logicId < 40000))
            {
                iom.IoMessageType = IO_MESSAGE_TYPE.ANALOG_OUTPUT;
            }
            // Type and logical id must be set before the physical lookup, and the value is written
            // on the object the lookup returns.
            iom = LogicalToPhysicalHolder.Instance.getPhysicalId(iom);
            iom.TheValue = newLogicState;
            return iom;
        }


        private void executeIOMsg(IOMsg msg)
        {
            // A false result becomes an exception only in OP_FORCE. In any other mode it is
            // ignored, and updateEquipmentState still returns true.
            if (!ExecuteIOMsg.Instance.executeIOMsg(msg)) //if operationmode is OP_ANALYSE it will return false but dont write out to PLC
            {
                if (OperationModeHandler.Instance.OperationMode == OperationMode.OP_FORCE)
                {
                    throw new ExecuteIOMsgFailedExeception("executeIOMsg failed");
                }
            }
        }

        /*
         * Beräknar och returerar utloppets avstånd i antal discs från mitten på matens upptag i matningsstationen
         * feedLevelId är det receiver objektet som tar emot foder(penId, outletId eller siloId) har enligt dokumentationen
         * discpositionheltal 0-179.
         */
        public int calcDeliveryPassageFlowDistanceInDiscs(int receiverId, int deliveryPlantId, DF_DELIVERY_FOR receiverType, int feedhopperId)
        {

            // The receiver's disc position is taken from its feeding valve for a PEN and from its
            // outlet for a SECTION or SILO. The same valve or outlet id also locates the pipe that
            // gives the receiver's plant level.
            Pipe deliveryPlantLevelToReceiver = null;

            FeedingValve feedingValve = null;
            MP_Outlet outlet = null;

            // For any other receiverType, the position stays 0 and the pipe stays null, so the
            // loop below throws NullReferenceException.
            int receiverPos = 0;

            if (receiverType == DF_DELIVERY_FOR.PEN)
            {
                Pen pen = (Pen)PenHolder.Instance.getPen(receiverId).EntityObject;
                feedingValve = ((FeedingValve)FeedingValveHolder.Instance.getFeedingValve(pen.FeedingValve_Id).EntityObject);
                receiverPos = feedingValve.DF_DiscPosition;

                deliveryPlantLevelToReceiver = PipeHolder.Instance.getDeliveryPlantLevelFromValve(deliveryPlantId, pen.FeedingValve_Id);
            }
            else if (receiverType == DF_DELIVERY_FOR.SECTION)
            {
                Section section = (Section)SectionHolder.Instance.getSection(receiverId).EntityObject;
                outlet = (MP_Outlet)MP_OutletHolder.Instance.getOutlet(section.OutletId).EntityObject;
                receiverPos = outlet.DF_DiscPosition;

                deliveryPlantLevelToReceiver = PipeHolder.Instance.getDeliveryPlantLevelFromValve(deliveryPlantId, section.OutletId);
            }
            else if (receiverType == DF_DELIVERY_FOR.SILO)
            {
                DF_SectionSilo sectionSilo = (DF_SectionSilo)DF_SectionSiloHolder.Instance.getSectionSilo(receiverId).EntityObject;
                outlet = (MP_Outlet)MP_OutletHolder.Instance.getOutlet(sectionSilo.OutletId).EntityObject;
                receiverPos = outlet.DF_DiscPosition;

                deliveryPlantLevelToReceiver = PipeHolder.Instance.getDeliveryPlantLevelFromValve(deliveryPlantId, sectionSilo.OutletId);
            }
       
            
            // distance = receiver disc position + the hopper's DiscCountToZeroPoint + the sum of
            // NEXT_UPWARDS outlet distances for each level below the receiver's. For example,
            // position 12, zero point 30, receiver on level 3, level 1 distance 40 and level 2
            // distance 25 gives 12+30+40+25 = 107.
            DF_Feedhopper feedhopper = (DF_Feedhopper)DF_FeedhopperHolder.Instance.getFeedhopper(feedhopperId, deliveryPlantId).EntityObject;
            int deliveryPassageDistance = receiverPos;
            deliveryPassageDistance += feedhopper.DiscCountToZeroPoint;

            // Runs from level 1 up to one below the receiver's level, so a receiver on level 1
            // adds no outlet distances.
            for (int i = 1; i < deliveryPlantLevelToReceiver.DF_DeliveryPlantLevelId; i++)
            {
                DF_DeliveryPlantOutlet deliveryPlantOutlet = (DF_DeliveryPlantOutlet)DF_DeliveryPlantOutletHolder.Instance.getDeliveryPlantOutlet(deliveryPlantId, i, DF_DELIVERYPLANTOUTLET_TYPE.NEXT_UPWARDS).EntityObject;
                deliveryPassageDistance += deliveryPlantOutlet.DistanceInDiscsToOutlet;
            }
            return deliveryPassageDistance;
        }


        //Re-start all equipments from digIO141 and upwards to get these running again after a reboot of the TPDB-server
        public bool restartAllDeliveryEquipment()
        {
            // The flag is set only when IsActive is 0 and AlarmStatus is not NORMAL. Any other
            // combination lets the replay run.
            bool isHardAlarmActive = false;
            HardAlarm ha = (HardAlarm)AlarmHolder.Instance.getHardAlarm().EntityObject;
            if ((ha.IsActive == 0) && (ha.AlarmStatus != HARD_ALARM_STATUS.NORMAL))
            {
                isHardAlarmActive = true;
            }

            // Outside OP_FORCE, or with the flag set, the method returns true without sending
            // anything.
            if ((OperationModeHandler.Instance.OperationMode == OperationMode.OP_FORCE) && (!isHardAlarmActive))
            {
                IOMsg msg = new IOMsg();
                msg.Id = UniqueIdCreater.Instance.getUniqueId();
                IODataMessage iodm = null;
                // Holds the rows of every element for every receiver, so one message replays all
                // of them.
                Hashtable deliveryEquipmentHT = (Hashtable)DF_DeliveryEquipmentHolder.Instance.getAllDeliveryEquipmentHT().EntityObject;

                foreach (DF_DeliveryEquipment de in deliveryEquipmentHT.Values)
                {

                    // Only positive values are replayed. Rows written through updateEquipmentState
                    // are positive anyway, because a zero state deletes the row.
                    if (de.LogicValue > 0)
                    {
                        iodm = new IODataMessage();
                        iodm.LogicalId = de.LogicId;

                        // This is the same range rule as createIODatamessage, repeated inline. An
                        // id outside both ranges keeps the default message type.
                        if ((iodm.LogicalId >= 10000) && (iodm.LogicalId < 20000)) // digitala element (Pumpar)
                        {
                            iodm.IoMessageType = IO_MESSAGE_TYPE.DIGITAL_OUTPUT;
                        }
                        else if ((iodm.LogicalId >= 30000) && (iodm.LogicalId < 40000)) // analoga element (Howden och Faststart föderband)
                        {
                            iodm.IoMessageType = IO_MESSAGE_TYPE.ANALOG_OUTPUT;
                        }

                        iodm = LogicalToPhysicalHolder.Instance.getPhysicalId(iodm);
                        iodm.TheValue = de.LogicValue;
                        msg.addDataMessage(iodm);

                        //////////////////////////////Perstaltiska pumpen/////////////////////////////////////////////////////
                        int analogPhysicalId = 0;
                        if ((de.LogicId >= 15401) && (de.LogicId < 15800)) //Startar perstaltiska pumpen om den skulle vara aktiv när man startar om PDB servern.
                        {

                            // The blocks give pumpId 1 for 15401–15499 and 15601–15699, and 2 for
                            // the other two blocks. For example, 15623 gives receiverId 23, analog
                            // id 23041 and pumpId 1, and those two numbers are the arguments
                            // passed to getFeedhopper.
                            int receiverId = de.LogicId % 100; //Tex 15401 blir 1
                            int pumpId = 0;


                            if ((de.LogicId >= 15401) && (de.LogicId < 15500))
                            {
                                analogPhysicalId = 23039;
                                pumpId = 1;
                            }
                            else if ((de.LogicId >= 15501) && (de.LogicId < 15600))
                            {
                                analogPhysicalId = 23040;
                                pumpId = 2;
                            }
                            else if ((de.LogicId >= 15601) && (de.LogicId < 15700))
                            {
                                analogPhysicalId = 23041;
                                pumpId = 1;
                            }
                            else if ((de.LogicId >= 15701) && (de.LogicId < 15800))
                            {
                                analogPhysicalId = 23042;
                                pumpId = 2;
                            }

                            DF_Feedhopper dfFeedhopper = (DF_Feedhopper)DF_FeedhopperHolder.Instance.getFeedhopper(receiverId, pumpId).EntityObject;
                            DF_Feedhopper dfFeedhopperUPD = dfFeedhopper.clone();
                            dfFeedhopperUPD.IsRunning = true;

                            // Marks the hopper as running before its speed output is queued. If
                            // this fails, an alarm is raised and StopProgramLineException is
                            // thrown. This method does not catch it, so it propagates to the
                            // caller, including operationModeChanged.
                            if (!DF_FeedhopperHolder.Instance.updateFeedhopper(dfFeedhopperUPD).Succeed)
                            {
                                LogToFile.Instance.logALineToFile("Update feedhopper isRunning to true failed", true);
                                createHardAlarm(HARD_ALARM_TYPE.IO_PROBLEM, HARD_ALARM_DESCRIPTION.CONTROLBOX_CONNECTION_LOST, 0, 0);
                                throw new StopProgramLineException("HardAlarm created");
                            }



                            IODataMessage iodmPeristalticPumpstarter = new IODataMessage();
                            iodmPeristalticPumpstarter.LogicalId = analogPhysicalId;

                            iodmPeristalticPumpstarter = LogicalToPhysicalHolder.Instance.getPhysicalId(iodmPeristalticPumpstarter);
                            iodmPeristalticPumpstarter.IoMessageType = IO_MESSAGE_TYPE.ANALOG_SPEED_OUTPUT;
                            // The outer check already required LogicValue > 0, so inside this loop
                            // the value sent is always 250.
                            if (de.LogicValue > 0)
                            {
                                iodmPeristalticPumpstarter.TheValue = 250;
                            }
                            else
                            {
                                iodmPeristalticPumpstarter.TheValue = 0;
                            }
                            msg.addDataMessage(iodmPeristalticPumpstarter);
                        }

                        //////////////////////////////Mixerbehållaren/////////////////////////////////////////////////////
                        int digitalIdTemp = 0;
                        if ((de.LogicId == 14001) || (de.LogicId == 14501))
                        {
                            if (de.LogicId == 14001)
                            {
                                digitalIdTemp = 24401;
                            }
                            else if (de.LogicId == 14501)
                            {
                                digitalIdTemp = 24901;
                            }
                            IODataMessage iod = new IODataMessage();
                            iod.LogicalId = digitalIdTemp;
                            iod = LogicalToPhysicalHolder.Instance.getPhysicalId(iod);
                            iod.IoMessageType = IO_MESSAGE_TYPE.ANALOG_SPEED_OUTPUT;
                            // As above, LogicValue is positive here, so the mixer speed sent on
                            // restart is 250, not the 30 used by updateEquipmentState.
                            if (de.LogicValue > 0)
                            {
                                iod.TheValue = 250;
                            }
                            else
                            {
                                iod.TheValue = 0;
                            }
                            msg.addDataMessage(iod);
                        }

                    }
                }
                // Returns the send result directly. Unlike the private executeIOMsg helper, a
                // failure here never throws.
                if (ExecuteIOMsg.Instance.executeIOMsg(msg))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }


        /*
         * Kontrollerar om valt utlopp är spärrat
         */
        public bool checkOutletIsClosed(int outletId, DF_OUTLET_TYPE outletType)
        {
            try
            {
                // The checked logic id is a base per outlet type plus the outlet number; for
                // example, PEN with outlet 5 gives 24205. An unlisted type leaves the id at 0 for
                // the lookup.
                int logicId = 0;
                if (outletType == DF_OUTLET_TYPE.PEN)
                {
                    logicId = 24200 + outletId;
                }
                else if (outletType == DF_OUTLET_TYPE.BAND_FEED_SILO)
                {
                    logicId = 24700 + outletId;
                }
                else if (outletType == DF_OUTLET_TYPE.SILO_FLOOR)
                {
                    logicId = 26300 + outletId;
                }
                else if (outletType == DF_OUTLET_TYPE.AIR_PENDULUM)
                {
                    logicId = 25100 + outletId;
                }
                else if (outletType == DF_OUTLET_TYPE.BELT_FEED_SILO)
                {
                    logicId = 25300 + outletId;
                }
                else if (outletType == DF_OUTLET_TYPE.BELT_MIXER)
                {
                    logicId = 27100 + outletId;
                }


                // A failed lookup or cast is caught below and returns false without raising a
                // valve alarm.
                LogicIO logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicId).EntityObject;
                //Om physicalId = 0 så saknar den motsvarande imposta, ingen kontroll utförs då ska vara true
                //Om paddelventilen är stängd så ska digital id få status 1 (av), ingen kontroll utförs då ska vara true
                if ((logicIO.FK_PhysicIO_tID == 0) || (logicIO.LogicState == 1))
                {
                    return true;
                }

                // Reached only when the outlet has a physical input and its state is not 1. The
                // alarm carries outletId so the failing outlet can be identified.
                createHardAlarm(HARD_ALARM_TYPE.VALVE_FAULT, HARD_ALARM_DESCRIPTION.VALVE_NOT_CLOSED, outletId, 0);
                return false;
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                return false;
            }
        }


        /*
         * Kontrollerar om valt utlopp är öppnat
         */
        public bool checkOutletIsOpen(int outletId, DF_OUTLET_TYPE outletType)
        {
            try
            {
                int logicId = 0;
                if (outletType == DF_OUTLET_TYPE.PEN)
                {
                    // Each open-feedback base is 100 below the matching closed-feedback base in
                    // checkOutletIsClosed; for example, PEN with outlet 5 gives 24105 here and
                    // 24205 there.
                    logicId = 24100 + outletId;
                }
                else if (outletType == DF_OUTLET_TYPE.BAND_FEED_SILO)
                {
                    logicId = 24600 + outletId;
                }
                else if (outletType == DF_OUTLET_TYPE.SILO_FLOOR)
                {
                    logicId = 26200 + outletId;
                }
                else if (outletType == DF_OUTLET_TYPE.AIR_PENDULUM)
                {
                    logicId = 25000 + outletId;
                }
                else if (outletType == DF_OUTLET_TYPE.BELT_FEED_SILO)
                {
                    logicId = 25200 + outletId;
                }
                else if (outletType == DF_OUTLET_TYPE.BELT_MIXER)
                {
                    logicId = 27000 + outletId;
                }

                // As in checkOutletIsClosed, lookup or cast errors return false through the catch
                // below without a valve alarm.
                LogicIO logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicId).EntityObject;
                //Om physicalId = 0 så saknar den motsvarande imposta, ingen kontroll utförs då ska vara true
                //Om paddelventilen är öppen så ska digital id få status 1 (av), ingen kontroll utförs då ska vara true
                if ((logicIO.FK_PhysicIO_tID == 0) || (logicIO.LogicState == 1))
                {
                    return true;
                }

                // Raised with outletId when a mapped valve does not report state 1, and the method
                // then returns false.
                createHardAlarm(HARD_ALARM_TYPE.VALVE_FAULT, HARD_ALARM_DESCRIPTION.VALVE_NOT_OPEN, outletId, 0);
                return false;
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
                return false;
            }
        }


        //------------------------------------------------------------------------------------------
        // Invoked by ObservableOperationMode
        //------------------------------------------------------------------------------------------
        public void operationModeChanged(OperationMode operationMode)
        {
            // Only a switch into OP_FORCE replays stored equipment. The boolean result is
            // discarded, and any exception from the replay propagates back to the notifier.
            if (operationMode == OperationMode.OP_FORCE)
            {
                restartAllDeliveryEquipment();
            }
        }

        public bool updateFeedhopperDeliveryDone(int feedhopperId, int deliveryplantId, int receiverId, int nextReceiverId,
                                            FEEDHOPPER_RUNNING_AS feedhopperRunningAs)
        {
            DF_Feedhopper dfFeedhopperOLD = (DF_Feedhopper)DF_FeedhopperHolder.Instance.getFeedhopper(feedhopperId, deliveryplantId).EntityObject;
            // This is a plain reference assignment, so StopPulseValue is set on the object
            // returned by the holder; no clone is made.
            DF_Feedhopper dfFeedhopper = dfFeedhopperOLD;
            // The stop value is the hopper's current pulse count, read from the counter keyed by
            // plant and hopper.
            dfFeedhopper.StopPulseValue = ((DF_PulseCounter)DF_PulseCounterHolder.Instance.getPulseCounter(deliveryplantId, feedhopperId).EntityObject).PulseCount;

            int deliveryEquipmentLogicId = 0;
            int feedingBandLogicId = 0;

            // For example, PRIMARY on plant 2 with hopper 3 gives equipment id 15503 and band id
            // 34901. A feedhopperRunningAs value outside the two cases leaves both ids at 0.
            if (feedhopperRunningAs == FEEDHOPPER_RUNNING_AS.PRIMARY)
            {
                deliveryEquipmentLogicId = 15400 + feedhopperId;
                feedingBandLogicId = 34401;
                if (deliveryplantId == 2)
                {
                    deliveryEquipmentLogicId = 15500 + feedhopperId;
                    feedingBandLogicId = 34901;
                }
            }
            else if (feedhopperRunningAs == FEEDHOPPER_RUNNING_AS.PRIMARY_AND_SECONDARY)
            {
                deliveryEquipmentLogicId = 15600 + feedhopperId;
                feedingBandLogicId = 34402;
                if (deliveryplantId == 2)
                {
                    deliveryEquipmentLogicId = 15700 + feedhopperId;
                    feedingBandLogicId = 34902;
                }
            }

            // The next receiver's equipment and band rows are read and switched to value 1; they
            // are looked up by nextReceiverId, not receiverId.
            DF_DeliveryEquipment dfDeliveryEquipmentUPD = ((DF_DeliveryEquipment)DF_DeliveryEquipmentHolder.Instance.getDeliveryEquipment(deliveryEquipmentLogicId,
                    nextReceiverId).EntityObject).clone();
            dfDeliveryEquipmentUPD.LogicValue = 1;

            DF_DeliveryEquipment dfDeliveryEquipmentUPD2 = ((DF_DeliveryEquipment)DF_DeliveryEquipmentHolder.Instance.getDeliveryEquipment(feedingBandLogicId,
                    nextReceiverId).EntityObject).clone();
            dfDeliveryEquipmentUPD2.LogicValue = 1;

            // The plant-wide counter is read with counter id 0, while the hopper's own counter
            // uses feedhopperId.
            DF_ActiveDelivery dfActiveDeliveryUPD = ((DF_ActiveDelivery)DF_ActiveDeliveryHolder.Instance.getActiveDelivery(receiverId).EntityObject).clone();
            dfActiveDeliveryUPD.PrimaryFeedhopperDiscCounterValueAtFeedhopperStop = dfFeedhopper.StopPulseValue;
            dfActiveDeliveryUPD.DeliveryPlantDiscCounterValueAtFeedhopperStop = ((DF_PulseCounter)DF_PulseCounterHolder.Instance.getPulseCounter(deliveryplantId,
                                                                                    0).EntityObject).PulseCount;
            dfActiveDeliveryUPD.FeedhopperRunning = false;


            // && evaluates left to right and stops at the first failure: hopper, then the current
            // receiver's two deletions, then the next receiver's two updates, then the active
            // delivery. Writes already done are not undone when a later step fails.
            if ((DF_FeedhopperHolder.Instance.updateFeedhopper(dfFeedhopper).Succeed &&
                DF_DeliveryEquipmentHolder.Instance.deleteDeliveryEquipment(deliveryEquipmentLogicId, receiverId) &&
                DF_DeliveryEquipmentHolder.Instance.deleteDeliveryEquipment(feedingBandLogicId, receiverId) &&
                DF_DeliveryEquipmentHolder.Instance.updateDeliveryEquipment(new Result(dfDeliveryEquipmentUPD)).Succeed &&
                DF_DeliveryEquipmentHolder.Instance.updateDeliveryEquipment(new Result(dfDeliveryEquipmentUPD2)).Succeed &&
                DF_ActiveDeliveryHolder.Instance.updateActiveDelivery(new Result(dfActiveDeliveryUPD)).Succeed))
            {
                return true;
            }
            return false;
        }
        
        
        public bool updateFeedhopperNewDeliveryStarted(int feedhopperId, int deliveryplantId, int receiverId)
        {
            DF_ActiveDelivery dfActiveDeliveryUPD = ((DF_ActiveDelivery)DF_ActiveDeliveryHolder.Instance.getActiveDelivery(receiverId).EntityObject).clone();
            // The fetched hopper object is modified directly and then passed to updateFeedhopper.
            DF_Feedhopper dfFeedhopper = (DF_Feedhopper)DF_FeedhopperHolder.Instance.getFeedhopper(feedhopperId, deliveryplantId).EntityObject;

            // The previous run's pulses are added to the total, and the new start is the old stop.
            // For example, start 100, stop 160 and total 1000 become total 1060 and start 160.
            dfFeedhopper.TotalPulseCount += (dfFeedhopper.StopPulseValue - dfFeedhopper.StartPulseValue);
            dfFeedhopper.StartPulseValue = dfFeedhopper.StopPulseValue;

            // The active delivery records the hopper's new start value and the current reading of
            // the plant counter (id 0), and is marked as running.
            dfActiveDeliveryUPD.PrimaryFeedhopperDiscCounterValueAtFeedhopperStart = dfFeedhopper.StartPulseValue;
            dfActiveDeliveryUPD.DeliveryPlantDiscCounterValueAtFeedhopperStart = ((DF_PulseCounter)DF_PulseCounterHolder.Instance.getPulseCounter(deliveryplantId,
                                                                                    0).EntityObject).PulseCount;
            dfActiveDeliveryUPD.FeedhopperRunning = true;

            // The hopper is written before the active delivery. If the second write fails, the
            // hopper update remains and false is returned.
            if (DF_FeedhopperHolder.Instance.updateFeedhopper(dfFeedhopper).Succeed &&
                DF_ActiveDeliveryHolder.Instance.updateActiveDelivery(new Result(dfActiveDeliveryUPD)).Succeed)
            {
                return true;
            }
            return false;
        }

        //---------------------------------------------------
        // createHardAlarm
        //---------------------------------------------------
        private void createHardAlarm(HARD_ALARM_TYPE alarmType, HARD_ALARM_DESCRIPTION alarmDescription, int int1, int int2)
        {
            // Builds a NEW hard alarm with a fresh unique id, the program clock time and the wall
            // clock time, and hands it to AlarmController. The int1 and int2 arguments are passed
            // into the HardAlarm constructor; callers here pass outletId or 0.
            AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), alarmType,
                        alarmDescription, 0, HARD_ALARM_STATUS.NEW, ProgramClock.Instance.getTime(),
                        Clock.Instance.getTime(), 0, int1, int2, 0, 0, 0, 0));
        }

        //---------------------------------------------------
        // createHardAlarm
        //---------------------------------------------------
        private void createHardAlarm(HARD_ALARM_TYPE alarmType, HARD_ALARM_DESCRIPTION alarmDescription, int int1, int int2,
                                     HARD_ALARM_DESCRIPTION_ENUM enum1)
        {
            HardAlarm ha = new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), alarmType,
                        alarmDescription, 0, HARD_ALARM_STATUS.NEW, ProgramClock.Instance.getTime(),
                        Clock.Instance.getTime(), 0, int1, int2, 0, 0, 0, 0);
            // Same alarm as the four-argument overload, with Enum1 set before it is submitted.
            ha.Enum1 = enum1;
            AlarmController.Instance.systemHardAlarm(ha);
        }

    }
}
