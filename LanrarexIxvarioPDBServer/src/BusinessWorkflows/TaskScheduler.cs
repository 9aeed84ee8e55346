/*
 * Sends the setup of each section's temperature input and water counter to the IO modules, either
 * for every section at once or for one section on demand. Each logic IO id is resolved through the
 * logical-to-physical tables to its physical IO. One IO message is then executed with two data
 * messages: the input mode taken from the physical IO, and the balancing value sent as the input's
 * time constant. Inputs with no logic IO or no physical IO are skipped silently, and failures are
 * only logged, so the other inputs are still sent.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Sets up the measurement inputs of the sections in their IO modules: the temperature input
    /// (analog in, balancing factor TempBalancing) and the water counter (digital in, balancing
    /// factor WaterBalancing), each with the mode of its physical IO.
    /// </summary>
    public class TaskScheduler
    {
        /// <summary>
        /// Created lazily by Instance; instanceLock guards the creation.
        /// </summary>
        private static TaskScheduler instance = null;
        private static object instanceLock = new object();

        private TaskScheduler()
        {
        }

        /// <summary>
        /// Every get takes the lock, so the first caller from any thread creates the single
        /// instance and later callers get the same one.
        /// </summary>
        public static TaskScheduler Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new TaskScheduler();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// Sends mode and balancing factor of every section's temperature input and water counter,
        /// e.g. after the IO modules were initialised again.
        /// </summary>
        public void initBalancingFactorAndMode()
        {
            Result result = SectionHolder.Instance.getAllSectionsHT();
            if (!result.Succeed)
            {
                return;
            }
            // The loop runs over a copy of the holder's hashtable values rather than the hashtable
            // itself.
            ArrayList sections = new ArrayList(((Hashtable)result.EntityObject).Values);
            foreach (Section section in sections)
            {
                // Sections with Id 0 or less are skipped.
                if (section.Id > 0)
                {
                    sendInputSetup(section.LogicIOSectionTemperature, true, section.TempBalancing);
                    sendInputSetup(section.LogicIOWaterCounter, false, section.WaterBalancing);
                }
            }
        }

        public void setSingleSectionTempBalancing(Section section)
        {
            sendInputSetup(section.LogicIOSectionTemperature, true, section.TempBalancing);
        }

        public void setSingleSectionWaterBalancing(Section section)
        {
            sendInputSetup(section.LogicIOWaterCounter, false, section.WaterBalancing);
        }

        /// <summary>
        /// analog picks the analog-in message types and AnalogInMode; otherwise the digital-in
        /// types and DigitalInMode are used.
        /// </summary>
        private void sendInputSetup(int logicIOId, bool analog, int balancing)
        {
            try
            {
                // An id of 0 or less means no input is configured, so nothing is sent.
                if (logicIOId <= 0)
                {
                    return;
                }
                LogicIO logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicIOId).EntityObject;
                if (logicIO == null || logicIO.FK_PhysicIO_tID <= 0)
                {
                    return;
                }
                PhysicIO physicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                // A physical IO without a PhysicId has no address to send to.
                if (physicIO == null || physicIO.PhysicId == 0)
                {
                    return;
                }
                // Mode and time constant go in the same IOMsg, which gets a fresh unique id.
                IOMsg msg = new IOMsg();
                msg.Id = UniqueIdCreater.Instance.getUniqueId();
                msg.addDataMessage(createDataMessage(logicIOId,
                    analog ? IO_MESSAGE_TYPE.SET_MODE_ANALOG_IN : IO_MESSAGE_TYPE.SET_MODE_DIGITAL_IN,
                    analog ? (int)physicIO.AnalogInMode : (int)physicIO.DigitalInMode));
                msg.addDataMessage(createDataMessage(logicIOId,
                    analog ? IO_MESSAGE_TYPE.SET_TIME_CONSTANT_ON_ANALOG_IN : IO_MESSAGE_TYPE.SET_TIME_CONSTANT_ON_DIGITAL_IN,
                    balancing));
                // A false result is only logged; the caller is not told.
                if (!ExecuteIOMsg.Instance.executeIOMsg(msg))
                {
                    LogToFile.Instance.logALineToFile("Balancing factor and mode of logic IO " + logicIOId + " not sent", true);
                }
            }
            catch (Exception e)
            {
                // Any exception stops only this input, so the section loop in
                // initBalancingFactorAndMode goes on with the next one.
                LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
            }
        }

        private IODataMessage createDataMessage(int logicIOId, IO_MESSAGE_TYPE type, int value)
        {
            IODataMessage dataMsg = new IODataMessage();
            dataMsg.LogicalId = logicIOId;
            // LogicalId must be set before this call, because the physical address is looked up
            // from it; the returned message is the one that is used afterwards.
            dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
            dataMsg.IoMessageType = type;
            dataMsg.TheValue = value;
            return dataMsg;
        }
    }
}
