/*
 * Sends input-mode settings and digital toggle commands to I/O points through a single shared
 * instance. Each public method builds an IOMsg with a fresh id from UniqueIdCreater and adds
 * IODataMessage entries whose physical address LogicalToPhysicalHolder fills in from the logical
 * id. It picks each written value from the PhysicIO mode and executes the message once. Outcomes
 * and exceptions are only written to the log file, and no method returns a status or rethrows.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public class InModeController_BW
    {

        /// <summary>
        /// Created lazily on the first read of Instance; the lock makes concurrent first reads
        /// share one object, and every later read still takes the lock.
        /// </summary>
        private static InModeController_BW instance = null;
        private static object syncObject = new object();
        public static InModeController_BW Instance
        {
            get
            {
                lock (syncObject)
                {
                    if (instance == null)
                    {
                        instance = new InModeController_BW();
                    }
                    return instance;
                }
            }
        }

        private InModeController_BW()
        { }

        /// <summary>
        /// Writes one analog input's mode after looking up the physical point by TID. If the
        /// PhysicIO is null no data entry is added, but the message is still executed and its
        /// result logged.
        /// </summary>
        public void updateSingleAnalogInMode(int logicalId, bool setDefault)
        {

            IODataMessage iodm = null;
            PhysicIO physicIO = null;

            IOMsg msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            try
            {
                iodm = new IODataMessage();
                iodm.IoMessageType = IO_MESSAGE_TYPE.DIRECT_WRITE_ANALOG_IO_IN_MODE_REASONABILITY;
                iodm.LogicalId = logicalId;
                iodm = LogicalToPhysicalHolder.Instance.getPhysicalId(iodm);
                physicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIO(iodm.PhysicalId, iodm.Node, PHYSICIO_EXIT_TYPE.TID).EntityObject;
                if (physicIO != null)
                {
                    // The conditional binds after ||, so the value is 1 when the mode is Default
                    // or setDefault is true; for example, a non-Default mode with setDefault false
                    // gives 0.
                    iodm.TheValue = physicIO.AnalogInMode == ANALOGINMODE.Default || setDefault ? 1 : 0;
                    msg.addDataMessage(iodm);
                }

                if (!ExecuteIOMsg.Instance.executeHardAlarmIOMsg(msg))
                    LogToFile.Instance.logALineToFile("updateSingleAnalogInMode Failed...", true);
                else
                    LogToFile.Instance.logALineToFile("updateSingleAnalogInMode OK...", true);

            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("updateSingleAnalogInMode Failed..." + e.Message + ", " + e.StackTrace, true);
            }
        }

        /// <summary>
        /// Digital counterpart of the analog update; here the PhysicIO is looked up by DNET_ADDR
        /// instead of TID.
        /// </summary>
        public void updateSingleDigitalInMode(int logicalId, bool setDefault)
        {
            IODataMessage iodm = null;
            PhysicIO physicIO = null;

            IOMsg msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            try
            {
                iodm = new IODataMessage();
                iodm.IoMessageType = IO_MESSAGE_TYPE.DIRECT_WRITE_DIGITAL_IO_IN_MODE_REASONABILITY;
                iodm.LogicalId = logicalId;
                iodm = LogicalToPhysicalHolder.Instance.getPhysicalId(iodm);
                physicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIO(iodm.PhysicalId, iodm.Node, PHYSICIO_EXIT_TYPE.DNET_ADDR).EntityObject;
                if (physicIO != null)
                {
                    // Inverted relative to the analog case: NORMALLY_OPEN or setDefault gives 0,
                    // and any other mode with setDefault false gives 1.
                    iodm.TheValue = physicIO.DigitalInMode == DIGITALINMODE.NORMALLY_OPEN || setDefault ? 0 : 1;
                    msg.addDataMessage(iodm);
                }
                if (!ExecuteIOMsg.Instance.executeHardAlarmIOMsg(msg))
                    LogToFile.Instance.logALineToFile("updateSingleDigitalInMode Failed...", true);
                else
                    LogToFile.Instance.logALineToFile("updateSingleDigitalInMode OK...", true);


            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("updateSingleDigitalInMode Failed..." + e.Message + ", " + e.StackTrace, true);
            }
        }

        /// <summary>
        /// Sends a toggle for one digital input, choosing the normally-open or normally-closed
        /// toggle type from the PhysicIO mode.
        /// </summary>
        public void pollDigitalIn(int logicalId)
        { 
            IODataMessage iodm = null;
            IOMsg msg = null;
            // Both bounds are exclusive, so only ids 10001 to 19999 are handled; any other id
            // returns with nothing sent and nothing logged.
            if (logicalId > 10000 && logicalId < 20000)
            { 
                try
                {
                    LogToFile.Instance.logALineToFile("pollDigitalIn...Start", true);

                    // A point without a positive PhysicIO tID is skipped after the start line is
                    // logged, so no OK or Failed line follows it.
                    if (isLogicalInSet(logicalId))
                    { 
                        LogicIO logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicalId).EntityObject ;
                        PhysicIO physicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                        
                        msg = new IOMsg();
                        iodm = new IODataMessage();


                        if (physicIO.DigitalInMode == DIGITALINMODE.NORMALLY_OPEN)
                            iodm.IoMessageType = IO_MESSAGE_TYPE.TOGGLE_DIGITAL_IO_NORMALLY_OPEN;
                        else
                            iodm.IoMessageType = IO_MESSAGE_TYPE.TOGGLE_DIGITAL_IO_NORMALLY_CLOSED;

                        iodm.LogicalId = logicalId;
                        iodm = LogicalToPhysicalHolder.Instance.getPhysicalId(iodm);
                        // The value is always 0 here; only the message type differs between the
                        // two modes.
                        iodm.TheValue = 0;
                        msg.Id = UniqueIdCreater.Instance.getUniqueId();
                        msg.addDataMessage(iodm);

                        if (!ExecuteIOMsg.Instance.executeHardAlarmIOMsg(msg))
                            LogToFile.Instance.logALineToFile("pollDigitalIn Failed...(logicalId: " + logicalId + ")", true);
                        else
                            LogToFile.Instance.logALineToFile("pollDigitalIn OK...(logicalId: " + logicalId + ")", true);

                    }
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile("pollDigitalIn: " + e.Message + ", " + e.StackTrace, true);
                }
            }
        }

        /// <summary>
        /// Reads the LogicIO for the id and reports whether its PhysicIO tID is positive; it is
        /// called inside pollDigitalIn's try, so a failed lookup or cast is logged there.
        /// </summary>
        private bool isLogicalInSet(int logicalId)
        {
            LogicIO logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicalId).EntityObject; 
            return logicIO.FK_PhysicIO_tID > 0 ? true : false;
        }

        /// <summary>
        /// Rebuilds every configured analog and digital input mode in one batched IOMsg, executed
        /// once at the end.
        /// </summary>
        public void initAllIn()
        {
            IODataMessage iodm = null;
            LogicIO logicIO = null;
            PhysicIO physicIO = null;

            IOMsg msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            try
            {
                // Analog ids run from 40000 to 49999 inclusive; only ids with a LogicIO and a
                // nonzero PhysicIO tID add an entry.
                for (int i = 40000; i <= 49999; i++)
                {
                    // These five ids are excluded from the analog pass.
                    if (i == 43001 ||i == 43101 || i == 43201 || i == 43301 || i == 43401)
                        continue;

                    logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(i).EntityObject;
                    if (logicIO != null && logicIO.FK_PhysicIO_tID != 0)
                    { 
                        physicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                        iodm = new IODataMessage();
                        iodm.IoMessageType = IO_MESSAGE_TYPE.DIRECT_WRITE_ANALOG_IO_IN_MODE_REASONABILITY;
                        iodm.LogicalId = logicIO.LogicId;
                        iodm = LogicalToPhysicalHolder.Instance.getPhysicalId(iodm);
                        // Unlike updateSingleAnalogInMode there is no setDefault override: Default
                        // mode writes 1 and any other mode writes 0.
                        iodm.TheValue = physicIO.AnalogInMode == ANALOGINMODE.Default? 1 : 0;
                        msg.addDataMessage(iodm);
                    }
                }

                // Digital ids run from 20000 to 29999 inclusive and are appended after all analog
                // entries in the same message.
                for (int i = 20000; i <= 29999; i++)
                {
                    logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(i).EntityObject;
                    if (logicIO != null && logicIO.FK_PhysicIO_tID != 0)
                    {
                        physicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                        iodm = new IODataMessage();
                        iodm.IoMessageType = IO_MESSAGE_TYPE.DIRECT_WRITE_DIGITAL_IO_IN_MODE_REASONABILITY;
                        iodm.LogicalId = logicIO.LogicId;
                        iodm = LogicalToPhysicalHolder.Instance.getPhysicalId(iodm);
                        // NORMALLY_CLOSED writes 1 and every other mode writes 0, with no
                        // setDefault override.
                        iodm.TheValue = physicIO.DigitalInMode == DIGITALINMODE.NORMALLY_CLOSED ? 1 : 0;
                        msg.addDataMessage(iodm);
                    }
                }

                // If any lookup above throws, control jumps to the catch and the batch is never
                // executed, so one bad entry stops the whole initialisation from being sent.
                if (!ExecuteIOMsg.Instance.executeHardAlarmIOMsg(msg))
                    LogToFile.Instance.logALineToFile("initAllIn Failed...", true);
                else
                    LogToFile.Instance.logALineToFile("initAllIn OK...", true);
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("initAllIn failed: " + e.Message + ", " + e.StackTrace, true);
            }
        }

    }
}
