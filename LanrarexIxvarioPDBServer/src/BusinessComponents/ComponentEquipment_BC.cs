using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessComponents
{
    /// <summary>
    /// Holds no per-call state; every method reads through the shared holders, so results follow
    /// whatever ComponentHolder and LogicalToPhysicalHolder hold at call time.
    /// </summary>
    public class ComponentEquipment_BC
    {
        #region Singleton
        /// <summary>
        /// Created on the first read of Instance and then reused for every later call.
        /// </summary>
        private static ComponentEquipment_BC instance;
        /// <summary>
        /// Logger captured when the singleton is constructed; only addIntakeEquipmentWithThreshold
        /// writes through this field, while the other methods call LogToFile.Instance directly.
        /// </summary>
        private LogToFile m_log = LogToFile.Instance;
        /// <summary>
        /// Private so that the Instance property is the only way to get an object of this class.
        /// </summary>
        private ComponentEquipment_BC()
        {
        }
        public static ComponentEquipment_BC Instance
        {
            get
            {
                // The null check creates the object once and hands the same reference back on
                // every later read.
                if (instance == null)
                    instance = new ComponentEquipment_BC();
                return instance;
            }
        }
        #endregion

        /// <summary>
        /// Emits switch entries for a change of co-functioning mode on one component and scale.
        /// Only two transitions are handled, OFF to Flux and Flux to Process; any other pair,
        /// including an unchanged flag, only writes a log line. Example for OFF to Flux: equipment
        /// with F=Ja and I=Nein gets value 0, equipment with I=Ja gets value 1 whatever its F flag
        /// is, and equipment with F=Nein and I=Nein gets no entry.
        /// </summary>
        public IOMsg addCoFunctioningEquipmentForFlagChange(int componentNo, int ScaleId, 
            COFUNCTIONING_EQUIPMENT_FLAG oldflag, COFUNCTIONING_EQUIPMENT_FLAG newflag, IOMsg msg)
        {
            IODataMessage dataMsg = null;
            Component myComponent;
            EquipmentList equipmentList;
            IDictionaryEnumerator haveEquipIt;
            HaveEquipment haveEquipment;

            try
            {
                // The holder wraps the entity, and EntityObject is cast to Component; a failed
                // lookup or cast raises an exception that the catch at the end absorbs.
                myComponent = (Component)ComponentHolder.Instance.getComponent(componentNo).EntityObject;
                // The equipment list is keyed by scale id; if no list is stored for ScaleId, the
                // failure that follows is caught and msg comes back without entries from this
                // call.
                equipmentList = (EquipmentList)myComponent.EquipmentListHT[ScaleId];
                // Entries are added to msg in whatever order this enumerator yields them, not in
                // any order sorted by key.
                haveEquipIt = equipmentList.HaveEquipmentHT.GetEnumerator();

                if ((oldflag == COFUNCTIONING_EQUIPMENT_FLAG.OFF) && (newflag == COFUNCTIONING_EQUIPMENT_FLAG.Flux))
                {
                    //Aus->Flux: Komponenten mit (F=1) und (I=0) ausschalten, Komponenten mit (I=1) einschalten
                    LogToFile.Instance.logALineToFile("addCoFunctioningEquipmentForFlagChange F-I", false);
                    // Walks every equipment record linked to this component on this scale, once
                    // per call.
                    while(haveEquipIt.MoveNext())
                    {
                        haveEquipment = (HaveEquipment)haveEquipIt.Value;
                        // A logical id of 0 marks equipment that has no I/O point; every loop in
                        // this class skips those records.
                        if (haveEquipment.FK_LogicIO_ID != 0)
                        {
                            if ((haveEquipment.FlagF == CODE_FIP.Ja) && (haveEquipment.FlagI == CODE_FIP.Nein))
                            {
                                dataMsg = new IODataMessage();
                                dataMsg.LogicalId = haveEquipment.FK_LogicIO_ID;
                                // The message returned by getPhysicalId is used from here on, so
                                // the value and type are set on the mapped result rather than on
                                // the object built above.
                                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                                dataMsg.TheValue = 0;
                                dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_ACTUATOR_ON;
                                msg.addDataMessage(dataMsg);
                            }
                            // Because the previous check requires FlagI == Nein and this one
                            // requires FlagI == Ja, a record gets at most one of the two entries.
                            if (haveEquipment.FlagI == CODE_FIP.Ja)
                            {
                                dataMsg = new IODataMessage();
                                dataMsg.LogicalId = haveEquipment.FK_LogicIO_ID;
                                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                                dataMsg.TheValue = 1;
                                msg.addDataMessage(dataMsg);
                                dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_ACTUATOR_ON;
                            }
                        }
                    }//while (haveEquipIt.MoveNext())
                }//if (oldflag == COFUNCTIONING_EQUIPMENT_FLAG.OFF && newflag == COFUNCTIONING_EQUIPMENT_FLAG.Flux)
                else if ((oldflag == COFUNCTIONING_EQUIPMENT_FLAG.Flux) && (newflag == COFUNCTIONING_EQUIPMENT_FLAG.Process))
                {
                    //Flux->Process: Komponenten mit (I=1) und (P=0) ausschalten, Komponenten mit (P=1) einschalten
                    LogToFile.Instance.logALineToFile("addCoFunctioningEquipmentForFlagChange I-P", false);
                    // Same pattern as the OFF to Flux branch, shifted one stage: I-only equipment
                    // gets value 0 and P equipment gets value 1.
                    while (haveEquipIt.MoveNext())
                    {
                        haveEquipment = (HaveEquipment)haveEquipIt.Value;
                        if (haveEquipment.FK_LogicIO_ID != 0)
                        {
                            if ((haveEquipment.FlagI == CODE_FIP.Ja) && (haveEquipment.FlagP == CODE_FIP.Nein))
                            {
                                dataMsg = new IODataMessage();
                                dataMsg.LogicalId = haveEquipment.FK_LogicIO_ID;
                                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                                dataMsg.TheValue = 0;
                                msg.addDataMessage(dataMsg);
                                dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_ACTUATOR_ON;
                            }
                            // Any equipment marked for P is switched on, whether or not it was
                            // already in use during I.
                            if (haveEquipment.FlagP == CODE_FIP.Ja)
                            {
                                dataMsg = new IODataMessage();
                                dataMsg.LogicalId = haveEquipment.FK_LogicIO_ID;
                                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                                dataMsg.TheValue = 1;
                                msg.addDataMessage(dataMsg);
                                dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_ACTUATOR_ON;
                            }
                        }
                    }
                }//else if (oldflag == COFUNCTIONING_EQUIPMENT_FLAG.Flux && newflag == COFUNCTIONING_EQUIPMENT_FLAG.Process)
                else
                {
                    // Reached for every pair other than the two handled above, for example Process
                    // to OFF; msg is returned without new entries.
                    LogToFile.Instance.logALineToFile("ComponentEquipment.addCoFunctioningEquipmentForFlagChange : Illegal flag change", false);
                }
            }
            catch (Exception)
            {
                // The exception is dropped without logging, so a caller sees the same msg it
                // passed in, plus any entries added before the failure.
                return msg;
            }
            return msg;
        }

        /// <summary>
        /// Has no try block, so a missing component or scale list raises an exception to the
        /// caller, unlike getAfterFlowInKg.
        /// </summary>
        public int getStartUpTime( int componentId, int ScaleId)
        {
            Component myComponent;
            EquipmentList equipmentList;
            myComponent = (Component)ComponentHolder.Instance.getComponent(componentId).EntityObject;
            equipmentList = (EquipmentList)myComponent.EquipmentListHT[ScaleId];
            return equipmentList.TimeInSec;
        }
        /// <summary>
        /// Returns 0.0 when anything fails, so a caller cannot tell missing data apart from a real
        /// afterflow of zero.
        /// </summary>
        public double getAfterFlowInKg(int componentId, int ScaleId)
        {
            EquipmentList equipmentList = null;
            Component myComponent;
            try
            {
                myComponent = (Component)ComponentHolder.Instance.getComponent(componentId).EntityObject;
                equipmentList = (EquipmentList)myComponent.EquipmentListHT[ScaleId];
                return equipmentList.AfterflowInKg;
            }
            catch (Exception) { return 0.0; }
        }
        /// <summary>
        /// Reads the same TimeInSec field as getStartUpTime, so both return the same number for a
        /// given component and scale; exceptions propagate here as well.
        /// </summary>
        public double getAfterFlowInSec(int componentId, int ScaleId)
        {
            Component myComponent;
            EquipmentList equipmentList;
            myComponent = (Component)ComponentHolder.Instance.getComponent(componentId).EntityObject;
            equipmentList = (EquipmentList)myComponent.EquipmentListHT[ScaleId];
            return equipmentList.TimeInSec;
        }

        /// <summary>
        /// Adds the Co-Functioning (flux, process or scale) equipment to the given IOMsg.
        /// The flag determines whether it is flux (F), scale (I) or process (P) equipment, which should be added.
        /// </summary>
        public IOMsg addCoFunctioningEquipment(int componentNo, int scaleId, COFUNCTIONING_EQUIPMENT_FLAG flag, bool active, IOMsg msg)
        {
            IODataMessage dataMsg = null;
            Component myComponent;
            EquipmentList equipmentList;
            IDictionaryEnumerator haveEquipIt;
            HaveEquipment haveEquipment;

            try
            {
                myComponent = (Component)ComponentHolder.Instance.getComponent(componentNo).EntityObject;
                equipmentList = (EquipmentList)myComponent.EquipmentListHT[scaleId];
                haveEquipIt = equipmentList.HaveEquipmentHT.GetEnumerator();

                while(haveEquipIt.MoveNext())
                {
                    haveEquipment = (HaveEquipment)haveEquipIt.Value;
                    if (haveEquipment.FK_LogicIO_ID != 0)
                    {
                        // The three branches are exclusive because they test the one flag
                        // argument, so a record produces at most one entry per call even if it has
                        // several flags set.
                        if ((flag == COFUNCTIONING_EQUIPMENT_FLAG.OFF)
                            && (haveEquipment.FlagF == CODE_FIP.Ja))
                        {
                            dataMsg = new IODataMessage();
                            dataMsg.LogicalId = haveEquipment.FK_LogicIO_ID;
                            dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                            dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_DEV_ACTIVE;

                            // Together the two branches cover both values of active, so every
                            // matching record gets exactly one entry.
                            if (active)
                            {
                                dataMsg.TheValue = 1;
                                msg.addDataMessage(dataMsg);
                            }
                            else if (!active)
                            {
                                dataMsg.TheValue = 0;
                                msg.addDataMessage(dataMsg);

                            }
                        }
                        else if ((flag == COFUNCTIONING_EQUIPMENT_FLAG.Flux)
                            && (haveEquipment.FlagI == CODE_FIP.Ja))
                        {
                            // With flag Flux, only records with I=Ja are addressed.
                            dataMsg = new IODataMessage();
                            dataMsg.LogicalId = haveEquipment.FK_LogicIO_ID;
                            dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                            dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_DEV_ACTIVE;
                            if (active)
                            {
                                dataMsg.TheValue = 1;
                                msg.addDataMessage(dataMsg);
                            }
                            else if (!active)
                            {
                                dataMsg.TheValue = 0;
                                msg.addDataMessage(dataMsg);

                            }
                        }
                        else if ((flag == COFUNCTIONING_EQUIPMENT_FLAG.Process)
                            && (haveEquipment.FlagP == CODE_FIP.Ja))
                        {
                            // With flag Process, only records with P=Ja are addressed; any flag
                            // value other than the three tested adds nothing.
                            dataMsg = new IODataMessage();
                            dataMsg.LogicalId = haveEquipment.FK_LogicIO_ID;
                            dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                            dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_DEV_ACTIVE;
                            if (active)
                            {
                                dataMsg.TheValue = 1;
                                msg.addDataMessage(dataMsg);
                            }
                            else if (!active)
                            {
                                dataMsg.TheValue = 0;
                                msg.addDataMessage(dataMsg);

                            }
                        }
                    }//if (haveEquipment.FK_LogicIO_ID != 0)
                }//while(haveEquipIt.MoveNext())
            }//try
            catch (Exception)
            {
                // Failures are absorbed without logging, and msg keeps the entries added before
                // the exception.
                return msg;
            }
            return msg;
        }//addCoFunctioningEquipment()

        /// <summary>
        /// Adds all Co-Functioning (flux, process or scale) equipment to the given IOMsg, that should be running.
        /// </summary>
        public IOMsg addCoFunctioningEquipmentThatShouldBeRunning(int componentNo, int scaleId, COFUNCTIONING_EQUIPMENT_FLAG flag, IOMsg msg)
        {
            // Uses the same flag mapping as addCoFunctioningEquipment (OFF to F, Flux to I,
            // Process to P), but always emits R_ACTUATOR_ON with value 1. It lists the equipment
            // that should be on for the given mode.
            IODataMessage dataMsg = null;
            Component myComponent;
            EquipmentList equipmentList;
            IDictionaryEnumerator haveEquipIt;
            HaveEquipment haveEquipment;

            try
            {
                myComponent = (Component)ComponentHolder.Instance.getComponent(componentNo).EntityObject;
                equipmentList = (EquipmentList)myComponent.EquipmentListHT[scaleId];
                haveEquipIt = equipmentList.HaveEquipmentHT.GetEnumerator();

                while (haveEquipIt.MoveNext())
                {
                    haveEquipment = (HaveEquipment)haveEquipIt.Value;
                    if (haveEquipment.FK_LogicIO_ID != 0)
                    {
                        // Example: flag OFF with records F=Ja, F=Nein and F=Ja gives two actuator
                        // entries with value 1, in enumeration order.
                        if ((flag == COFUNCTIONING_EQUIPMENT_FLAG.OFF)
                            && (haveEquipment.FlagF == CODE_FIP.Ja))
                        {
                            dataMsg = new IODataMessage();
                            dataMsg.LogicalId = haveEquipment.FK_LogicIO_ID;
                            dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                            dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_ACTUATOR_ON;
                            dataMsg.TheValue = 1;
                            msg.addDataMessage(dataMsg);
                        }
                        else if ((flag == COFUNCTIONING_EQUIPMENT_FLAG.Flux)
                            && (haveEquipment.FlagI == CODE_FIP.Ja))
                        {
                            dataMsg = new IODataMessage();
                            dataMsg.LogicalId = haveEquipment.FK_LogicIO_ID;
                            dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                            dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_ACTUATOR_ON;
                            dataMsg.TheValue = 1;
                            msg.addDataMessage(dataMsg);
                        }
                        else if ((flag == COFUNCTIONING_EQUIPMENT_FLAG.Process)
                            && (haveEquipment.FlagP == CODE_FIP.Ja))
                        {
                            dataMsg = new IODataMessage();
                            dataMsg.LogicalId = haveEquipment.FK_LogicIO_ID;
                            dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                            dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_ACTUATOR_ON;
                            dataMsg.TheValue = 1;
                            msg.addDataMessage(dataMsg);
                        }
                    }//if (haveEquipment.FK_LogicIO_ID != 0)
                }//while(haveEquipIt.MoveNext())
            }//try
            catch (Exception)
            {
                // Exceptions are swallowed with no log entry and the partly filled msg is
                // returned.
                return msg;
            }
            return msg;
        }//addCoFunctioningEquipmentThatShouldBeRunning()
        
        /// <summary>
        /// Adds all Co-Functioning (flux, process or scale) equipment to the given IOMsg, to query whether it is active.
        /// </summary>
        public IOMsg addRunningCoFunctioningEquipment(int componentNo, int scaleId, IOMsg msg)
        {
            // Adds an R_DEV_ACTIVE entry for every record with a nonzero logical id, with no flag
            // filtering, so the caller can read back which devices are active. TheValue is not set
            // here; each entry carries whatever value the mapped message already holds.
            IODataMessage dataMsg = null;
            Component myComponent;
            EquipmentList equipmentList;
            IDictionaryEnumerator haveEquipIt;
            HaveEquipment haveEquipment;

            try
            {
                myComponent = (Component)ComponentHolder.Instance.getComponent(componentNo).EntityObject;
                equipmentList = (EquipmentList)myComponent.EquipmentListHT[scaleId];
                haveEquipIt = equipmentList.HaveEquipmentHT.GetEnumerator();

                while (haveEquipIt.MoveNext())
                {
                    haveEquipment = (HaveEquipment)haveEquipIt.Value;
                    if (haveEquipment.FK_LogicIO_ID != 0)
                    {
                        dataMsg = new IODataMessage();
                        dataMsg.LogicalId = haveEquipment.FK_LogicIO_ID;
                        dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                        dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_DEV_ACTIVE;
                        msg.addDataMessage(dataMsg);
                    }
                }//while(haveEquipIt.MoveNext())
            }//try
            catch (Exception ex)
            {
                // Unlike the other co-functioning methods, this catch logs the message and stack
                // trace before returning msg.
                LogToFile.Instance.logALineToFile("ERROR: " + ex.Message + ", " + ex.StackTrace, false);
                return msg;
            }
            return msg;
        }//addRunningCoFunctioningEquipment()


        /// <summary>
        /// Adds all Co-Functioning (flux, process or scale) equipment to the given IOMsg, to be switched on.
        /// </summary>
        public IOMsg addCoFunctioningEquipmentToBeAllocated(int componentNo, int scaleId, IOMsg msg)
        {
            IODataMessage dataMsg = null;
            Component myComponent;
            EquipmentList equipmentList;
            IDictionaryEnumerator haveEquipIt;
            HaveEquipment haveEquipment;

            try
            {
                myComponent = (Component)ComponentHolder.Instance.getComponent(componentNo).EntityObject;
                equipmentList = (EquipmentList)myComponent.EquipmentListHT[scaleId];
                haveEquipIt = equipmentList.HaveEquipmentHT.GetEnumerator();

                while (haveEquipIt.MoveNext())
                {
                    haveEquipment = (HaveEquipment)haveEquipIt.Value;
                    if ((haveEquipment.FK_LogicIO_ID != 0) && (haveEquipment.FK_LogicIO_ID != 0))
                    {
                        dataMsg = new IODataMessage();
                        dataMsg.LogicalId = haveEquipment.FK_LogicIO_ID;
                        dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                        dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_ACTUATOR_ON;
                        dataMsg.TheValue = 1;
                        msg.addDataMessage(dataMsg);
                    }//if (haveEquipment.FK_LogicIO_ID != 0)
                }//while(haveEquipIt.MoveNext())
            }//try
            catch (Exception)
            {
                // Failures return msg silently, as in the other co-functioning builders.
                return msg;
            }
            return msg;
        }//addCoFunctioningEquipmentToBeAllocated()


        /// <summary>
        /// Adds all Co-Functioning (flux, process or scale) equipment to the given IOMsg.
        /// If inOperation is true, then the equipment is going to be switched ON. Otherwise OFF.
        /// </summary>
        public IOMsg addCoFunctioningEquipment(int componentNo, int ScaleId, bool inOperation, IOMsg msg)
        {
            IODataMessage dataMsg;
            Component myComponent;
            EquipmentList equipmentList;
            IDictionaryEnumerator haveEquipIt;
            HaveEquipment haveEquipment;

            try
            {
                myComponent = (Component)ComponentHolder.Instance.getComponent(componentNo).EntityObject;
                equipmentList = (EquipmentList)myComponent.EquipmentListHT[ScaleId];
                haveEquipIt = equipmentList.HaveEquipmentHT.GetEnumerator();

                while (haveEquipIt.MoveNext())
                {
                    haveEquipment = (HaveEquipment)haveEquipIt.Value;
                    if (haveEquipment.FK_LogicIO_ID != 0)
                    {
                        dataMsg = new IODataMessage();
                        dataMsg.LogicalId = haveEquipment.FK_LogicIO_ID;
                        dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                        // The message type is set before the flag test, so a record that is
                        // skipped still had a message built and mapped for it.
                        dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_ACTUATOR_ON;

                        // Both branches apply the same flag condition and differ only in the
                        // value; example: inOperation false and a record with P=Ja gives one
                        // R_ACTUATOR_ON entry with value 0.
                        if (inOperation == true)
                        {
                            if (haveEquipment.FlagF == CODE_FIP.Ja || 
                                haveEquipment.FlagI == CODE_FIP.Ja ||
                                haveEquipment.FlagP == CODE_FIP.Ja)
                            {
                                dataMsg.TheValue = 1;
                                msg.addDataMessage(dataMsg);
                            }
                        }
                        else if (inOperation == false)
                        {
                            if (haveEquipment.FlagF == CODE_FIP.Ja ||
                                haveEquipment.FlagI == CODE_FIP.Ja ||
                                haveEquipment.FlagP == CODE_FIP.Ja)
                            {
                                dataMsg.TheValue = 0;
                                msg.addDataMessage(dataMsg);
                            }
                        }

                        // Runs for each record with a nonzero id, including records that got no
                        // entry, so the log can show ids that were never added to msg.
                        LogToFile.Instance.logALineToFile("ComponentEquipment_BC.addCoFunctioningEquipment : Logical ID = " + dataMsg.LogicalId + " Thevalue = " + dataMsg.TheValue, false);
                    }//if (haveEquipment.FK_LogicIO_ID != 0)
                }//while (haveEquipIt.MoveNext())
                // The return sits inside the try, so reaching the catch means the caller gets null
                // instead of msg and must check for it.
                return msg;
            }//try
            catch (Exception ex)
            {
                // Unlike the overloaded addCoFunctioningEquipment above, this overload returns
                // null on failure, even though msg may already hold entries.
                LogToFile.Instance.logALineToFile("Exception in ComponentEquipment_BC.addCoFunctioningEquipment : " + ex, false);
                return null;
            }
        }//addCoFunctioningEquipment

        /// <summary>
        /// Adds all prep equipment to the given IOMsg.
        /// </summary>
        public IOMsg addPreparationEquipment(int componentNo, bool inOperation, IOMsg msg)
        {
            // Adds one entry for the component's preparation output: value 1 to switch it on, 0 to
            // switch it off. It does not use the scale equipment lists, and unlike the record
            // loops it does not filter a zero logical id.
            IODataMessage dataMsg;
            Component myComponent;

            try
            {
                myComponent = (Component)ComponentHolder.Instance.getComponent(componentNo).EntityObject;

                dataMsg = new IODataMessage();
                dataMsg.LogicalId = myComponent.LogicIOPrepComponentOut;
                dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_ACTUATOR_ON;
                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);

                // The two branches cover both values of inOperation, so exactly one entry is added
                // whenever the lookup succeeds.
                if (inOperation == true)
                {
                    dataMsg.TheValue = 1;
                    msg.addDataMessage(dataMsg);
                }
                else if (inOperation == false)
                {
                    dataMsg.TheValue = 0;
                    msg.addDataMessage(dataMsg);
                }

                // The log line is written after the entry is added, so it shows the value that was
                // sent.
                LogToFile.Instance.logALineToFile("ComponentEquipment_BC.addPreparationEquipment : Logical ID = " + dataMsg.LogicalId + " Thevalue = " + dataMsg.TheValue, false);
                return msg;
            }//try
            catch (Exception ex)
            {
                // Returns null on any failure, so callers must handle a missing result rather than
                // an unchanged msg.
                LogToFile.Instance.logALineToFile("Exception in ComponentEquipment_BC.addPreparationEquipment : " + ex, false);
                return null;
            }
        }//addPreparationEquipment()

        /// <summary>
        /// Adds all prep equipment to the given IOMsg.
        /// </summary>
        public IOMsg addPreparationEquipmentWhichShouldBeRunning(int componentNo, IOMsg msg)
        {
            // Always asks for the preparation output to be switched on with value 1; it is the
            // fixed-value form of addPreparationEquipment.
            IODataMessage dataMsg;
            Component myComponent;

            try
            {
                myComponent = (Component)ComponentHolder.Instance.getComponent(componentNo).EntityObject;

                dataMsg = new IODataMessage();
                dataMsg.LogicalId = myComponent.LogicIOPrepComponentOut;
                dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_ACTUATOR_ON;
                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);

                dataMsg.TheValue = 1;
                msg.addDataMessage(dataMsg);

                // The log text names addPreparationEquipment, so entries from this method and from
                // that one look the same in the log.
                LogToFile.Instance.logALineToFile("ComponentEquipment_BC.addPreparationEquipment : Logical ID = " + dataMsg.LogicalId + " Thevalue = " + dataMsg.TheValue, false);
                return msg;
            }//try
            catch (Exception ex)
            {
                // On failure null is returned and the log names addPreparationEquipment, as in the
                // success line.
                LogToFile.Instance.logALineToFile("Exception in ComponentEquipment_BC.addPreparationEquipment : " + ex, false);
                return null;
            }
        }//addPreparationEquipmentWhichShouldBeRunning()

        /// <summary>
        /// Adds all prep equipment to the given IOMsg.
        /// </summary>
        public IOMsg addRunningPreparationEquipment(int componentNo, IOMsg msg)
        {
            // Adds a single R_DEV_ACTIVE entry with no value for the preparation output, so the
            // caller can read its active state back.
            IODataMessage dataMsg;
            Component myComponent;

            try
            {
                myComponent = (Component)ComponentHolder.Instance.getComponent(componentNo).EntityObject;
                dataMsg = new IODataMessage();
                dataMsg.LogicalId = myComponent.LogicIOPrepComponentOut;
                dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_DEV_ACTIVE;
                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                msg.addDataMessage(dataMsg);

                return msg;
            }//try
            catch (Exception ex)
            {
                // Logs message and stack trace, then returns null instead of msg.
                LogToFile.Instance.logALineToFile("ERROR: " + ex.Message + ", " + ex.StackTrace, false);
                return null;
            }
        }//addRunningPreparationEquipment()

        /// <summary>
        /// Adds all intake (valve, extruder or transporter) equipment to the given IOMsg.
        /// If inOperation is true, then the equipment is going to be switched ON. Otherwise OFF.
        /// </summary>
        public IOMsg addIntakeEquipment(int componentNo, bool inOperation, IOMsg msg)
        {
            // Adds two entries in a fixed order: first the intake connection output as
            // R_DEV_ACTIVE, then the speed output as R_ANALOG_OUT. Example: inOperation true and
            // ExtractSpeed 40 gives (intake output, 1) followed by (speed output, 40); inOperation
            // false gives values 0 and 0.
            IODataMessage dataMsg;
            Component myComponent;

            try
            {
                myComponent = (Component)ComponentHolder.Instance.getComponent(componentNo).EntityObject;

                // Anschluss wird geöffnet oder geschlossen
                dataMsg = new IODataMessage();
                dataMsg.LogicalId = myComponent.LogicIOIntakeComponentOut;
                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                // The connection entry uses R_DEV_ACTIVE here, while
                // addIntakeEquipmentThatShouldBeRunning uses R_ACTUATOR_ON for the same output.
                dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_DEV_ACTIVE;

                if (inOperation == true)
                {
                    dataMsg.TheValue = 1;
                    msg.addDataMessage(dataMsg);
                }
                else if (inOperation == false)
                {
                    dataMsg.TheValue = 0;
                    msg.addDataMessage(dataMsg);

                }
                LogToFile.Instance.logALineToFile("ComponentEquipment_BC.addIntakeEquipment : Logical ID = " + dataMsg.LogicalId + " Thevalue = " + dataMsg.TheValue, false);

                // Rührer einschalten, Drehzahl wird angehängt
                dataMsg = new IODataMessage();
                // The second lookup runs after the first entry is already in msg, so a failure
                // here leaves one entry in msg even though null is returned.
                dataMsg.LogicalId = myComponent.LogicIOIntakeSpeedOut;
                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_ANALOG_OUT;

                if (inOperation == true)
                {
                    // The analog value is the component's ExtractSpeed as stored, taken without
                    // scaling or range checks.
                    dataMsg.TheValue = myComponent.ExtractSpeed;
                    msg.addDataMessage(dataMsg);
                }
                else if (inOperation == false)
                {
                    dataMsg.TheValue = 0;
                    msg.addDataMessage(dataMsg);

                }
                LogToFile.Instance.logALineToFile("ComponentEquipment_BC.addIntakeEquipment : Logical ID = " + dataMsg.LogicalId + " Thevalue = " + dataMsg.TheValue, false);
                
                return msg;
            }//try
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile("Exception in ComponentEquipment_BC.addIntakeEquipment : " + ex, false);
                // Null here can follow a partly filled msg, because the connection entry may
                // already have been added.
                return null;
            }
        }//addIntakeEquipment()

        /// <summary>
        /// Adds all intake (valve, extruder or transporter) equipment to the given IOMsg, to be switched ON.
        /// </summary>
        public IOMsg addIntakeEquipmentThatShouldBeRunning(int componentNo, IOMsg msg)
        {
            // Fixed-on form of addIntakeEquipment: the connection output gets R_ACTUATOR_ON with
            // value 1, then the speed output gets R_ANALOG_OUT with ExtractSpeed, in that order.
            IODataMessage dataMsg;
            Component myComponent;

            try
            {
                myComponent = (Component)ComponentHolder.Instance.getComponent(componentNo).EntityObject;

                // Anschluss wird geöffnet
                dataMsg = new IODataMessage();
                dataMsg.LogicalId = myComponent.LogicIOIntakeComponentOut;
                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_ACTUATOR_ON;

                dataMsg.TheValue = 1;
                // No log line follows this entry; only the speed entry below is logged.
                msg.addDataMessage(dataMsg);

                // Rührer einschalten, Drehzahl wird angehängt
                dataMsg = new IODataMessage();
                dataMsg.LogicalId = myComponent.LogicIOIntakeSpeedOut;
                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_ANALOG_OUT;

                dataMsg.TheValue = myComponent.ExtractSpeed;
                msg.addDataMessage(dataMsg);
                // The log text names addIntakeEquipment, so these entries cannot be told apart
                // from that method's entries in the log.
                LogToFile.Instance.logALineToFile("ComponentEquipment_BC.addIntakeEquipment : Logical ID = " + dataMsg.LogicalId + " Thevalue = " + dataMsg.TheValue, false);
                
                return msg;
            }//try
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile("Exception in ComponentEquipment_BC.addIntakeEquipment : " + ex, false);
                // Returns null on failure, possibly after the connection entry has been added to
                // msg.
                return null;
            }
        }//addIntakeEquipmentThatShouldBeRunning()

        /// <summary>
        /// Adds all intake (valve, extruder or transporter) equipment to the given IOMsg, to query whether it is active.
        /// </summary>
        public IOMsg addRunningIntakeEquipment(int componentNo, IOMsg msg)
        {
            // Adds two entries with no values, in the same order as the other intake methods: the
            // connection output as R_DEV_ACTIVE and the speed output as R_ANALOG_OUT, so their
            // current states can be read back.
            IODataMessage dataMsg;
            Component myComponent;

            try
            {
                myComponent = (Component)ComponentHolder.Instance.getComponent(componentNo).EntityObject;
                dataMsg = new IODataMessage();
                dataMsg.LogicalId = myComponent.LogicIOIntakeComponentOut;
                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_DEV_ACTIVE;
                msg.addDataMessage(dataMsg);

                dataMsg = new IODataMessage();
                dataMsg.LogicalId = myComponent.LogicIOIntakeSpeedOut;
                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_ANALOG_OUT;
                msg.addDataMessage(dataMsg);
                
                return msg;
            }//try
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile("ERROR: " + ex.Message + ", " + ex.StackTrace, false);
                // Logs message and stack trace and returns null, even if the first entry was
                // already added.
                return null;
            }
        }//addRunningIntakeEquipment()

        /// <summary>
        /// Adds all intake (valve, extruder or transporter) equipment to the given IOMsg.
        /// If inOperation is true, then the equipment is going to be switched ON. Otherwise OFF.
        /// </summary>
        public IOMsg addIntakeEquipmentWithThreshold(int componentNo, bool inOperation, IOMsg msg, int eventId)
        {
            // Same two entries and order as addIntakeEquipment, but each mapped message is also
            // tagged with eventId. The if/else form means each of the two entries is added exactly
            // once per successful call.
            IODataMessage dataMsg;
            Component myComponent;

            try
            {
                myComponent = (Component)ComponentHolder.Instance.getComponent(componentNo).EntityObject;

                // Anschluss wird geöffnet oder geschlossen
                dataMsg = new IODataMessage();
                dataMsg.LogicalId = myComponent.LogicIOIntakeComponentOut;
                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                // EventID is set after the physical mapping, so it is kept on the message that is
                // actually added to msg.
                dataMsg.EventID = eventId;
                dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_DEV_ACTIVE;

                if (inOperation == true)
                {
                    dataMsg.TheValue = 1;
                }
                else
                {
                    dataMsg.TheValue = 0;
                }
                msg.addDataMessage(dataMsg);

                // Logs through the cached m_log with the second argument true, unlike the other
                // methods, which pass false.
                m_log.logALineToFile("ComponentEquipment_BC.addIntakeEquipmentWithThreshold : Logical ID = " + dataMsg.LogicalId + " Thevalue = " + dataMsg.TheValue + " EventId: " + eventId, true);

                // Rührer einschalten, Drehzahl wird angehängt
                dataMsg = new IODataMessage();
                dataMsg.LogicalId = myComponent.LogicIOIntakeSpeedOut;
                dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                // The same eventId tags the speed entry, so both entries from one call carry one
                // event id.
                dataMsg.EventID = eventId;
                dataMsg.IoMessageType = IO_MESSAGE_TYPE.R_ANALOG_OUT;

                if (inOperation == true)
                {
                    // ExtractSpeed is sent only when switching on; switching off always writes 0
                    // to the analog output.
                    dataMsg.TheValue = myComponent.ExtractSpeed;
                }
                else
                {
                    dataMsg.TheValue = 0;
                }
                msg.addDataMessage(dataMsg);
                m_log.logALineToFile("ComponentEquipment_BC.addIntakeEquipmentWithThreshold : Logical ID = " + dataMsg.LogicalId + " Thevalue = " + dataMsg.TheValue + " EventId: " + eventId, true);

                return msg;
            }//try
            catch (Exception ex)
            {
                // The catch logs through LogToFile.Instance rather than m_log, and returns null
                // even if the connection entry was already in msg.
                LogToFile.Instance.logALineToFile("Exception in ComponentEquipment_BC.addIntakeEquipmentWithThreshold : " + ex, false);
                return null;
            }
        }//addIntakeEquipmentWithThreshold()
    }
}
