/*
 * Builds I/O messages that drive a pen's feeding valve or trough sensor outputs. The pen-based
 * methods look up the pen, then its feeding valve, then the valve's group, and take logical output
 * ids from those entities. Each id goes into an IODataMessage, which LogicalToPhysicalHolder maps
 * to a physical id. The message then gets a value of 1 or 0 from the caller's flag and is appended
 * to the caller's IOMsg, which is returned. addFeedingValveForAllocation instead adds IN_TICKET
 * entries with no value set, skipping logical ids already present. The only state held here is the
 * lazily created singleton.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessComponents
{
    /// <summary>
    /// Holds no per-call state; every method writes into the IOMsg it is given and hands back that
    /// same object.
    /// </summary>
    public class PenEquipment_BC
    {

        #region Singleton

        /// <summary>
        /// Created on first read of Instance and reused after that.
        /// </summary>
        private static PenEquipment_BC instance;
        /// <summary>
        /// Private, so Instance is the only way to get an object of this class.
        /// </summary>
        private PenEquipment_BC()
        {
        }

        public static PenEquipment_BC Instance
        {
            get
            {
                // The first access creates the object; every later access returns that same
                // reference.
                if (instance == null)
                    instance = new PenEquipment_BC();
                return instance;
            }
        }
        #endregion Singleton

        /// <summary>
        /// Sets Feeding Valve 3-digit 0/1 Given Pen Index
        /// </summary>
        public IOMsg addFeedingValve(int penId, bool opened, IOMsg msg)
        {
            // All lookups and appends sit inside this try. On any exception the error is logged
            // and msg is still returned, holding whatever entries were appended before the
            // failure, possibly none, so the return value alone does not show that the call
            // failed.
            try
            {
                // The pen's FeedingValve_Id selects the valve; the valve's FeedingValveGroup_ID
                // later selects the group used for the fourth output.
                Pen pen = (Pen)PenHolder.Instance.getPen(penId).EntityObject;
                FeedingValve feedingValve = (FeedingValve)FeedingValveHolder.Instance.getFeedingValve(pen.FeedingValve_Id).EntityObject;

                IODataMessage data1 = new IODataMessage();
                IODataMessage data2 = new IODataMessage();
                IODataMessage data3 = new IODataMessage();
                IODataMessage data4 = new IODataMessage();


                // All four entries are outgoing tickets; only their logical ids and values differ.
                data1.IoMessageType = IO_MESSAGE_TYPE.OUT_TICKET;
                data2.IoMessageType = IO_MESSAGE_TYPE.OUT_TICKET;
                data3.IoMessageType = IO_MESSAGE_TYPE.OUT_TICKET;
                data4.IoMessageType = IO_MESSAGE_TYPE.OUT_TICKET;

                // The first three ids are the valve's ones, tens and hundreds outputs; the fourth
                // is the group-wide feed-valve-active output, shared by every valve in that group.
                data1.LogicalId = feedingValve.LogicIOOnesOut;
                data2.LogicalId = feedingValve.LogicIOTensOut;
                data3.LogicalId = feedingValve.LogicIOHundredsOut;
                data4.LogicalId = ((FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValve.FeedingValveGroup_ID).EntityObject).LogicIOFeedValveActiveOut;

                // Each local is replaced by the object getPhysicalId returns, and TheValue is set
                // on that returned object. The mapping must therefore come before the values are
                // assigned, or the values could be set on an object that is then discarded.
                data1 = LogicalToPhysicalHolder.Instance.getPhysicalId(data1);
                data2 = LogicalToPhysicalHolder.Instance.getPhysicalId(data2);
                data3 = LogicalToPhysicalHolder.Instance.getPhysicalId(data3);
                data4 = LogicalToPhysicalHolder.Instance.getPhysicalId(data4);


                // Every entry gets the same value, and the else-if always holds when reached. With
                // opened = true, four entries valued 1 are appended in the order ones, tens,
                // hundreds, group active; with opened = false the same four are appended with 0.
                if (opened)
                {
                    data1.TheValue = 1;
                    msg.addDataMessage(data1);
                }
                else if (!opened)
                {
                    data1.TheValue = 0;
                    msg.addDataMessage(data1);
                }


                if (opened)
                {
                    data2.TheValue = 1;
                    msg.addDataMessage(data2);
                }
                else if (!opened)
                {
                    data2.TheValue = 0;
                    msg.addDataMessage(data2);
                }

                if (opened)
                {
                    data3.TheValue = 1;
                    msg.addDataMessage(data3);
                }
                else if (!opened)
                {
                    data3.TheValue = 0;
                    msg.addDataMessage(data3);
                }

                if (opened)
                {
                    data4.TheValue = 1;
                    msg.addDataMessage(data4);
                }
                else if (!opened)
                {
                    data4.TheValue = 0;
                    msg.addDataMessage(data4);
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, without a stack trace; the exception is
                // not rethrown.
                LogToFile.Instance.logALineToFile("PenEquipment_BC.addFeedingValve(int penId, bool active, IOMsg msg) : Error " + ex.Message, false);
            }
            // Returns the same IOMsg reference the caller passed in, now with the entries
            // appended.
            return msg;
        }




        /// <summary>
        /// Sets Feeding Valve 3-digit 0/1 Given Pen Index
        /// </summary>
        public IOMsg addFeedingValveMix1(int penId, bool opened, IOMsg msg)
        {
            // Same flow and error handling as addFeedingValve; only the first output differs.
            try
            {
                Pen pen = (Pen)PenHolder.Instance.getPen(penId).EntityObject;
                FeedingValve feedingValve = (FeedingValve)FeedingValveHolder.Instance.getFeedingValve(pen.FeedingValve_Id).EntityObject;

                IODataMessage data1 = new IODataMessage();
                IODataMessage data2 = new IODataMessage();
                IODataMessage data3 = new IODataMessage();
                IODataMessage data4 = new IODataMessage();


                data1.IoMessageType = IO_MESSAGE_TYPE.OUT_TICKET;
                data2.IoMessageType = IO_MESSAGE_TYPE.OUT_TICKET;
                data3.IoMessageType = IO_MESSAGE_TYPE.OUT_TICKET;
                data4.IoMessageType = IO_MESSAGE_TYPE.OUT_TICKET;

                // Uses the valve's Mix1 ones output in the first slot. The tens, hundreds and
                // group-active outputs are the same ones addFeedingValve writes.
                data1.LogicalId = feedingValve.LogicIOOnesForMix1Out;
                data2.LogicalId = feedingValve.LogicIOTensOut;
                data3.LogicalId = feedingValve.LogicIOHundredsOut;
                data4.LogicalId = ((FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValve.FeedingValveGroup_ID).EntityObject).LogicIOFeedValveActiveOut;

                data1 = LogicalToPhysicalHolder.Instance.getPhysicalId(data1);
                data2 = LogicalToPhysicalHolder.Instance.getPhysicalId(data2);
                data3 = LogicalToPhysicalHolder.Instance.getPhysicalId(data3);
                data4 = LogicalToPhysicalHolder.Instance.getPhysicalId(data4);


                // Same value rule as addFeedingValve: all four entries get 1 when opened, 0
                // otherwise.
                if (opened)
                {
                    data1.TheValue = 1;
                    msg.addDataMessage(data1);
                }
                else if (!opened)
                {
                    data1.TheValue = 0;
                    msg.addDataMessage(data1);
                }


                if (opened)
                {
                    data2.TheValue = 1;
                    msg.addDataMessage(data2);
                }
                else if (!opened)
                {
                    data2.TheValue = 0;
                    msg.addDataMessage(data2);
                }

                if (opened)
                {
                    data3.TheValue = 1;
                    msg.addDataMessage(data3);
                }
                else if (!opened)
                {
                    data3.TheValue = 0;
                    msg.addDataMessage(data3);
                }

                if (opened)
                {
                    data4.TheValue = 1;
                    msg.addDataMessage(data4);
                }
                else if (!opened)
                {
                    data4.TheValue = 0;
                    msg.addDataMessage(data4);
                }
            }
            catch (Exception ex)
            {
                // The logged text names addFeedingValve, so log lines from this method read the
                // same as those from addFeedingValve.
                LogToFile.Instance.logALineToFile("PenEquipment_BC.addFeedingValve(int penId, bool active, IOMsg msg) : Error " + ex.Message, false);
            }
            return msg;
        }


        /// <summary>
        /// Sets Feeding Valve 3-digit 0/1 Given Pen Index
        /// </summary>
        public IOMsg addFeedingValveMix2(int penId, bool opened, IOMsg msg)
        {
            // Same flow and error handling as addFeedingValve, with the Mix2 output in the first
            // slot.
            try
            {
                Pen pen = (Pen)PenHolder.Instance.getPen(penId).EntityObject;
                FeedingValve feedingValve = (FeedingValve)FeedingValveHolder.Instance.getFeedingValve(pen.FeedingValve_Id).EntityObject;

                IODataMessage data1 = new IODataMessage();
                IODataMessage data2 = new IODataMessage();
                IODataMessage data3 = new IODataMessage();
                IODataMessage data4 = new IODataMessage();


                data1.IoMessageType = IO_MESSAGE_TYPE.OUT_TICKET;
                data2.IoMessageType = IO_MESSAGE_TYPE.OUT_TICKET;
                data3.IoMessageType = IO_MESSAGE_TYPE.OUT_TICKET;
                data4.IoMessageType = IO_MESSAGE_TYPE.OUT_TICKET;

                // The Mix2 ones output replaces the plain ones output; the other three ids match
                // addFeedingValve and addFeedingValveMix1.
                data1.LogicalId = feedingValve.LogicIOOnesForMix2Out;
                data2.LogicalId = feedingValve.LogicIOTensOut;
                data3.LogicalId = feedingValve.LogicIOHundredsOut;
                data4.LogicalId = ((FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValve.FeedingValveGroup_ID).EntityObject).LogicIOFeedValveActiveOut;

                data1 = LogicalToPhysicalHolder.Instance.getPhysicalId(data1);
                data2 = LogicalToPhysicalHolder.Instance.getPhysicalId(data2);
                data3 = LogicalToPhysicalHolder.Instance.getPhysicalId(data3);
                data4 = LogicalToPhysicalHolder.Instance.getPhysicalId(data4);


                if (opened)
                {
                    data1.TheValue = 1;
                    msg.addDataMessage(data1);
                }
                else if (!opened)
                {
                    data1.TheValue = 0;
                    msg.addDataMessage(data1);
                }


                if (opened)
                {
                    data2.TheValue = 1;
                    msg.addDataMessage(data2);
                }
                else if (!opened)
                {
                    data2.TheValue = 0;
                    msg.addDataMessage(data2);
                }

                if (opened)
                {
                    data3.TheValue = 1;
                    msg.addDataMessage(data3);
                }
                else if (!opened)
                {
                    data3.TheValue = 0;
                    msg.addDataMessage(data3);
                }

                if (opened)
                {
                    data4.TheValue = 1;
                    msg.addDataMessage(data4);
                }
                else if (!opened)
                {
                    data4.TheValue = 0;
                    msg.addDataMessage(data4);
                }
            }
            catch (Exception ex)
            {
                // The log text is the same as in addFeedingValve, so entries from the three valve
                // methods look alike in the log.
                LogToFile.Instance.logALineToFile("PenEquipment_BC.addFeedingValve(int penId, bool active, IOMsg msg) : Error " + ex.Message, false);
            }
            return msg;
        }


        /// <summary>
        /// Takes the valve entity directly instead of a pen id and adds IN_TICKET entries for its
        /// four outputs, leaving TheValue unset. Any logical id already in allocationMsg is
        /// skipped, so calls for several valves that share tens, hundreds and group outputs add
        /// each shared id once. For example, two valves with different ones ids but the same tens,
        /// hundreds and group: the first call adds 4 entries and the second adds 1, for 5 in total.
        /// </summary>
        public IOMsg addFeedingValveForAllocation(FeedingValve feedingValve, IOMsg allocationMsg)
        {
            try
            {
                IODataMessage data1 = new IODataMessage();
                data1.IoMessageType = IO_MESSAGE_TYPE.IN_TICKET;
                data1.LogicalId = feedingValve.LogicIOOnesOut;

                bool isExist = false;
                // The whole list is scanned by logical id, not physical id, and the scan continues
                // after a match; only whether a match exists is used.
                foreach (IODataMessage message in allocationMsg.MessagesAL)
                {
                    if (message.LogicalId == data1.LogicalId)
                        isExist = true;
                }

                if (!isExist)
                {
                    // Mapping to a physical id happens only for entries that are actually added,
                    // so skipped ids cost no lookup.
                    data1 = LogicalToPhysicalHolder.Instance.getPhysicalId(data1);
                    allocationMsg.addDataMessage(data1);
                }


                IODataMessage data2 = new IODataMessage();
                data2.IoMessageType = IO_MESSAGE_TYPE.IN_TICKET;
                data2.LogicalId = feedingValve.LogicIOTensOut;

                // The flag is reset before each check; without this, one match would suppress
                // every later entry.
                isExist = false;
                foreach (IODataMessage message in allocationMsg.MessagesAL)
                {
                    if (message.LogicalId == data2.LogicalId)
                        isExist = true;
                }

                if (!isExist)
                {
                    data2 = LogicalToPhysicalHolder.Instance.getPhysicalId(data2);
                    allocationMsg.addDataMessage(data2);
                }

                IODataMessage data3 = new IODataMessage();
                data3.IoMessageType = IO_MESSAGE_TYPE.IN_TICKET;
                data3.LogicalId = feedingValve.LogicIOHundredsOut;

                isExist = false;
                foreach (IODataMessage message in allocationMsg.MessagesAL)
                {
                    if (message.LogicalId == data3.LogicalId)
                        isExist = true;
                }

                if (!isExist)
                {
                    data3 = LogicalToPhysicalHolder.Instance.getPhysicalId(data3);
                    allocationMsg.addDataMessage(data3);
                }

                IODataMessage data4 = new IODataMessage();
                data4.IoMessageType = IO_MESSAGE_TYPE.IN_TICKET;
                // The group lookup happens inside the try, so a failed lookup here leaves the
                // first three entries already in allocationMsg.
                data4.LogicalId = ((FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValve.FeedingValveGroup_ID).EntityObject).LogicIOFeedValveActiveOut;

                isExist = false;
                foreach (IODataMessage message in allocationMsg.MessagesAL)
                {
                    if (message.LogicalId == data4.LogicalId)
                        isExist = true;
                }

                if (!isExist)
                {
                    data4 = LogicalToPhysicalHolder.Instance.getPhysicalId(data4);
                    allocationMsg.addDataMessage(data4);
                }

                // Returns the same list object it was given, with any new entries appended.
                return allocationMsg;
            }
            catch (Exception ex)
            {
                // Unlike the pen-based methods, this one logs the message and stack trace and then
                // rethrows, so the caller sees the failure. Entries added before the failure stay
                // in allocationMsg.
                LogToFile.Instance.logALineToFile(ex.Message + " : " + ex.StackTrace, false);
                throw ex;
            }
        }
       



        /// <summary>
        /// Sets Trough Sensor 3-digit 0/1 Given Pen Index
        /// </summary>
        public IOMsg addTroughSensor(int penId, bool active, IOMsg msg)
        {
            // Same flow and error handling as addFeedingValve, but it drives the trough sensor
            // instead of the valve.
            try
            {
                Pen pen = (Pen)PenHolder.Instance.getPen(penId).EntityObject;
                FeedingValve feedingValve = (FeedingValve)FeedingValveHolder.Instance.getFeedingValve(pen.FeedingValve_Id).EntityObject;

                IODataMessage data1 = new IODataMessage();
                IODataMessage data2 = new IODataMessage();
                IODataMessage data3 = new IODataMessage();
                IODataMessage data4 = new IODataMessage();

                data1.IoMessageType = IO_MESSAGE_TYPE.OUT_TICKET;
                data2.IoMessageType = IO_MESSAGE_TYPE.OUT_TICKET;
                data3.IoMessageType = IO_MESSAGE_TYPE.OUT_TICKET;
                data4.IoMessageType = IO_MESSAGE_TYPE.OUT_TICKET;

                // The sensor output takes the place of the ones digit. Tens and hundreds are still
                // the valve's outputs, and the fourth id is the group's trough-sensor-active
                // output, not its feed-valve-active output.
                data1.LogicalId = feedingValve.LogicIOSensorOut;
                data2.LogicalId = feedingValve.LogicIOTensOut;
                data3.LogicalId = feedingValve.LogicIOHundredsOut;
                data4.LogicalId = ((FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValve.FeedingValveGroup_ID).EntityObject).LogicIOTroughSensorActiveOut;

                data1 = LogicalToPhysicalHolder.Instance.getPhysicalId(data1);
                data2 = LogicalToPhysicalHolder.Instance.getPhysicalId(data2);
                data3 = LogicalToPhysicalHolder.Instance.getPhysicalId(data3);
                data4 = LogicalToPhysicalHolder.Instance.getPhysicalId(data4);


                // All four entries get 1 when active and 0 otherwise, appended in the order
                // sensor, tens, hundreds, group active.
                if (active)
                {
                    data1.TheValue = 1;
                    msg.addDataMessage(data1);
                }
                else if (!active)
                {
                    data1.TheValue = 0;
                    msg.addDataMessage(data1);
                }


                if (active)
                {
                    data2.TheValue = 1;
                    msg.addDataMessage(data2);
                }
                else if (!active)
                {
                    data2.TheValue = 0;
                    msg.addDataMessage(data2);
                }

                if (active)
                {
                    data3.TheValue = 1;
                    msg.addDataMessage(data3);
                }
                else if (!active)
                {
                    data3.TheValue = 0;
                    msg.addDataMessage(data3);
                }

                if (active)
                {
                    data4.TheValue = 1;
                    msg.addDataMessage(data4);
                }
                else if (!active)
                {
                    data4.TheValue = 0;
                    msg.addDataMessage(data4);
                }
            }
            catch (Exception ex)
            {
                // Logs only the exception message and continues to the count line below.
                LogToFile.Instance.logALineToFile("PenEquipment_BC.addTroughSensor(int penNo, bool active, IOMsg msg) : Error " + ex.Message, false);
            }
            // Runs after both success and failure. The count covers every entry in msg, including
            // any it held on entry, not just the ones this call added.
            LogToFile.Instance.logALineToFile("Count of Data messages: " + msg.MessagesAL.Count, true);
            return msg;
        }
    }
}
