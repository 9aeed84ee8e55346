/*
 * Drives feeding valves by turning digital outputs on and off. A valve is addressed through three
 * outputs (ones, tens, hundreds) plus the active output of the valve group it belongs to. Each
 * method collects its output commands into one IOMsg with a fresh unique id, translates each
 * logical output to a physical one through LogicalToPhysicalHolder, and hands the batch to
 * executeIOMsg. The change methods turn off only those outputs of the old valve that the new valve
 * does not share, then turn on every output of the new valve. The "AtEvent" variants stamp each
 * command with the caller's event id, and the change methods fall back to the plain open or close
 * helpers when one of the two valves is null.
 */
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using FarmAgentInterface;

using System.Timers;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class ResidueFreeFeeding_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver, IIOMessageObserver
    {
        /// <summary>
        /// Changing the feeding valve by turning off the io point and turning on the new one.
        /// </summary>
        /// <param name="feedingValveToClose"></param>
        /// <param name="feedingValveToOpen"></param>
        private void atEventChangeFeedingValve(FeedingValve feedingValveToClose, FeedingValve feedingValveToOpen, int eventId)
        {

            #region ioPoints
            // All off and on commands for this change go into this one batch so they are executed
            // together by the single executeIOMsg call at the end.
            IOMsg logIOMsg = new IOMsg();
            logIOMsg.Id = UniqueIdCreater.Instance.getUniqueId();

            // A null valve to open means the change is only a close, which is handed to
            // closeFeedingValveAtEvent in the else branch.
            if (feedingValveToOpen != null)
            {
                // The off command is skipped when both valves use the same ones output. That
                // output then gets only the on command below instead of an off followed by an on.
                // Example: close ones 5 and open ones 6 give "5 off, 6 on", while 5 and 5 give
                // only "5 on".
                if (feedingValveToClose.LogicIOOnesOut != feedingValveToOpen.LogicIOOnesOut)
                {
                    IODataMessage onesOffMsg = new IODataMessage();
                    onesOffMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    onesOffMsg.LogicalId = feedingValveToClose.LogicIOOnesOut;
                    onesOffMsg.EventID = eventId;
                    // getPhysicalId returns the message that is used from here on, so the value is
                    // set on the returned object, after the mapping.
                    onesOffMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(onesOffMsg);
                    onesOffMsg.TheValue = 0;
                    logIOMsg.addDataMessage(onesOffMsg);
                }

                // The on command is added whether or not the output is shared, so the new valve's
                // ones output is set to 1 in every case.
                IODataMessage onesOnMsg = new IODataMessage();
                onesOnMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                onesOnMsg.LogicalId = feedingValveToOpen.LogicIOOnesOut;
                onesOnMsg.EventID = eventId;
                onesOnMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(onesOnMsg);
                onesOnMsg.TheValue = 1;
                logIOMsg.addDataMessage(onesOnMsg);

                // Same rule as for the ones output, applied to the tens output of the two valves.
                if (feedingValveToClose.LogicIOTensOut != feedingValveToOpen.LogicIOTensOut)
                {
                    IODataMessage tensOffMsg = new IODataMessage();
                    tensOffMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    tensOffMsg.LogicalId = feedingValveToClose.LogicIOTensOut;
                    tensOffMsg.EventID = eventId;
                    tensOffMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(tensOffMsg);
                    tensOffMsg.TheValue = 0;
                    logIOMsg.addDataMessage(tensOffMsg);
                }

                // Every command is added right after the off command for the same digit, so the
                // batch keeps per digit the order off then on.
                IODataMessage tensOnMsg = new IODataMessage();
                tensOnMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                tensOnMsg.LogicalId = feedingValveToOpen.LogicIOTensOut;
                tensOnMsg.EventID = eventId;
                tensOnMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(tensOnMsg);
                tensOnMsg.TheValue = 1;
                logIOMsg.addDataMessage(tensOnMsg);

                // Same rule for the hundreds output. Example with close (5, 12, 20) and open (6,
                // 12, 20): only the ones digit gets an off command, and all three digits of the
                // new valve get an on command.
                if (feedingValveToClose.LogicIOHundredsOut != feedingValveToOpen.LogicIOHundredsOut)
                {
                    IODataMessage hundredsOffMsg = new IODataMessage();
                    hundredsOffMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    hundredsOffMsg.LogicalId = feedingValveToClose.LogicIOHundredsOut;
                    hundredsOffMsg.EventID = eventId;
                    hundredsOffMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(hundredsOffMsg);
                    hundredsOffMsg.TheValue = 0;
                    logIOMsg.addDataMessage(hundredsOffMsg);
                }

                IODataMessage hundredsOnMsg = new IODataMessage();
                hundredsOnMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                hundredsOnMsg.LogicalId = feedingValveToOpen.LogicIOHundredsOut;
                hundredsOnMsg.EventID = eventId;
                hundredsOnMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(hundredsOnMsg);
                hundredsOnMsg.TheValue = 1;
                logIOMsg.addDataMessage(hundredsOnMsg);

                // The group entities are looked up by each valve's FeedingValveGroup_ID, and
                // EntityObject is cast to FeedingValveGroups to read its active output.
                FeedingValveGroups feedingValveGroupToClose = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValveToClose.FeedingValveGroup_ID).EntityObject;
                FeedingValveGroups feedingValveGroupToOpen = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValveToOpen.FeedingValveGroup_ID).EntityObject;

                // When both valves belong to groups with the same active output, that output is
                // not switched off and only receives the on command. Moving between groups
                // switches the old group's output off first.
                if (feedingValveGroupToClose.LogicIOFeedValveActiveOut != feedingValveGroupToOpen.LogicIOFeedValveActiveOut)
                {
                    IODataMessage groupActiveOffMsg = new IODataMessage();
                    groupActiveOffMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    groupActiveOffMsg.LogicalId = feedingValveGroupToClose.LogicIOFeedValveActiveOut;
                    groupActiveOffMsg.EventID = eventId;
                    groupActiveOffMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(groupActiveOffMsg);
                    groupActiveOffMsg.TheValue = 0;
                    logIOMsg.addDataMessage(groupActiveOffMsg);
                }

                IODataMessage groupActiveOnMsg = new IODataMessage();
                groupActiveOnMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                groupActiveOnMsg.LogicalId = feedingValveGroupToOpen.LogicIOFeedValveActiveOut;
                groupActiveOnMsg.EventID = eventId;
                groupActiveOnMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(groupActiveOnMsg);
                groupActiveOnMsg.TheValue = 1;
                logIOMsg.addDataMessage(groupActiveOnMsg);

                // The batch is sent only in the open branch. The else branch builds its own
                // message inside closeFeedingValveAtEvent.
                executeIOMsg(logIOMsg);
            }
            else
            {
                // No valve to open, so all outputs of the closing valve and its group active
                // output are set to 0.
                closeFeedingValveAtEvent(feedingValveToClose, eventId);
            }

            #endregion
        }

        /// <summary>
        /// Closing the feeding valves by turning off the io point
        /// </summary>
        /// <param name="feedingValve"></param>
        /// <param name="eventId"></param>
        private void closeFeedingValveOnesAtEvent(FeedingValve feedingValve, int eventId)
        {
            // Closes only the ones output of the valve, stamped with the event id. The tens,
            // hundreds and group active outputs are left as they are.
            IOMsg logIOMsg = new IOMsg();
            logIOMsg.Id = UniqueIdCreater.Instance.getUniqueId();

            IODataMessage onesOffMsg = new IODataMessage();
            onesOffMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
            onesOffMsg.EventID = eventId;
            onesOffMsg.LogicalId = feedingValve.LogicIOOnesOut;
            onesOffMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(onesOffMsg);
            onesOffMsg.TheValue = 0;
            logIOMsg.addDataMessage(onesOffMsg);

            // The batch holds exactly one command.
            executeIOMsg(logIOMsg);
        }

        /// <summary>
        /// Closes a valve completely. All three digit outputs and the group active output are set
        /// to 0, each stamped with the event id. Nothing is compared here because no valve is being
        /// opened.
        /// </summary>
        private void closeFeedingValveAtEvent(FeedingValve feedingValve, int eventId)
        {
            IOMsg logIOMsg = new IOMsg();
            logIOMsg.Id = UniqueIdCreater.Instance.getUniqueId();

            #region closing

            // Commands are added in the order ones, tens, hundreds, group active. Each one is
            // mapped from logical to physical before its value is set to 0.
            IODataMessage onesOffMsg = new IODataMessage();
            onesOffMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
            onesOffMsg.EventID = eventId;
            onesOffMsg.LogicalId = feedingValve.LogicIOOnesOut;
            onesOffMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(onesOffMsg);
            onesOffMsg.TheValue = 0;
            logIOMsg.addDataMessage(onesOffMsg);

            IODataMessage tensOffMsg = new IODataMessage();
            tensOffMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
            tensOffMsg.EventID = eventId;
            tensOffMsg.LogicalId = feedingValve.LogicIOTensOut;
            tensOffMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(tensOffMsg);
            tensOffMsg.TheValue = 0;
            logIOMsg.addDataMessage(tensOffMsg);

            IODataMessage hundredsOffMsg = new IODataMessage();
            hundredsOffMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
            hundredsOffMsg.EventID = eventId;
            hundredsOffMsg.LogicalId = feedingValve.LogicIOHundredsOut;
            hundredsOffMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(hundredsOffMsg);
            hundredsOffMsg.TheValue = 0;
            logIOMsg.addDataMessage(hundredsOffMsg);

            // The group active output comes from the valve's group entity, found through
            // FeedingValveGroup_ID.
            FeedingValveGroups feedingValveGroup = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValve.FeedingValveGroup_ID).EntityObject;

            // This turns off the group's active output even when other valves share the group,
            // because no other valve is checked here.
            IODataMessage groupActiveOffMsg = new IODataMessage();
            groupActiveOffMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
            groupActiveOffMsg.EventID = eventId;
            groupActiveOffMsg.LogicalId = feedingValveGroup.LogicIOFeedValveActiveOut;
            groupActiveOffMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(groupActiveOffMsg);
            groupActiveOffMsg.TheValue = 0;
            logIOMsg.addDataMessage(groupActiveOffMsg);

            #endregion

            // All four off commands are executed as one batch.
            executeIOMsg(logIOMsg);
        }

        /// <summary>
        /// Changing the feeding valve by turning off the io point and turning on the new one.
        /// </summary>
        /// <param name="feedingValveToClose"></param>
        /// <param name="feedingValveToOpen"></param>
        private void changeFeedingValve(FeedingValve feedingValveToClose, FeedingValve feedingValveToOpen)
        {
            // The log lines are written before any IO is built. feedingValveToOpen must not be
            // null here, because its Id is read before any null check.
            LogToFile.Instance.logALineToFile("***********************************", false);
            LogToFile.Instance.logALineToFile("Opening feedingvalve Id : " + feedingValveToOpen.Id, false);
            if (feedingValveToClose != null)
            {
                // The closing valve is logged only when one is given.
                LogToFile.Instance.logALineToFile("Closing feedingValve Id : " + feedingValveToClose.Id, false);
            }
            LogToFile.Instance.logALineToFile("***********************************", false);
            #region ioPoints
            // Unlike the AtEvent variants, no EventID is set on the commands built in this method.
            IOMsg logIOMsg = new IOMsg();
            logIOMsg.Id = UniqueIdCreater.Instance.getUniqueId();

            // With a valve to close, this follows the same diff rule as atEventChangeFeedingValve.
            // Shared outputs are not switched off, and every output of the new valve is switched
            // on.
            if (feedingValveToClose != null)
            {
                if (feedingValveToClose.LogicIOOnesOut != feedingValveToOpen.LogicIOOnesOut)
                {
                    IODataMessage onesOffMsg = new IODataMessage();
                    onesOffMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    onesOffMsg.LogicalId = feedingValveToClose.LogicIOOnesOut;
                    // The mapping runs after LogicalId is set and before TheValue, and the
                    // returned message replaces the local one.
                    onesOffMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(onesOffMsg);
                    onesOffMsg.TheValue = 0;
                    logIOMsg.addDataMessage(onesOffMsg);
                }

                IODataMessage onesOnMsg = new IODataMessage();
                onesOnMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                onesOnMsg.LogicalId = feedingValveToOpen.LogicIOOnesOut;
                onesOnMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(onesOnMsg);
                onesOnMsg.TheValue = 1;
                logIOMsg.addDataMessage(onesOnMsg);

                // Tens output: the old valve's output is turned off only if it differs from the
                // new valve's.
                if (feedingValveToClose.LogicIOTensOut != feedingValveToOpen.LogicIOTensOut)
                {
                    IODataMessage tensOffMsg = new IODataMessage();
                    tensOffMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    tensOffMsg.LogicalId = feedingValveToClose.LogicIOTensOut;
                    tensOffMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(tensOffMsg);
                    tensOffMsg.TheValue = 0;
                    logIOMsg.addDataMessage(tensOffMsg);
                }

                IODataMessage tensOnMsg = new IODataMessage();
                tensOnMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                tensOnMsg.LogicalId = feedingValveToOpen.LogicIOTensOut;
                tensOnMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(tensOnMsg);
                tensOnMsg.TheValue = 1;
                logIOMsg.addDataMessage(tensOnMsg);

                // Hundreds output: same comparison as for ones and tens.
                if (feedingValveToClose.LogicIOHundredsOut != feedingValveToOpen.LogicIOHundredsOut)
                {
                    IODataMessage hundredsOffMsg = new IODataMessage();
                    hundredsOffMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    hundredsOffMsg.LogicalId = feedingValveToClose.LogicIOHundredsOut;
                    hundredsOffMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(hundredsOffMsg);
                    hundredsOffMsg.TheValue = 0;
                    logIOMsg.addDataMessage(hundredsOffMsg);
                }

                IODataMessage hundredsOnMsg = new IODataMessage();
                hundredsOnMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                hundredsOnMsg.LogicalId = feedingValveToOpen.LogicIOHundredsOut;
                hundredsOnMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(hundredsOnMsg);
                hundredsOnMsg.TheValue = 1;
                logIOMsg.addDataMessage(hundredsOnMsg);

                // The two group lookups decide whether the group active output has to move from
                // one group to the other.
                FeedingValveGroups feedingValveGroupToClose = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValveToClose.FeedingValveGroup_ID).EntityObject;
                FeedingValveGroups feedingValveGroupToOpen = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValveToOpen.FeedingValveGroup_ID).EntityObject;

                // An output shared by both groups is only switched on, never off.
                if (feedingValveGroupToClose.LogicIOFeedValveActiveOut != feedingValveGroupToOpen.LogicIOFeedValveActiveOut)
                {
                    IODataMessage groupActiveOffMsg = new IODataMessage();
                    groupActiveOffMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    groupActiveOffMsg.LogicalId = feedingValveGroupToClose.LogicIOFeedValveActiveOut;
                    groupActiveOffMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(groupActiveOffMsg);
                    groupActiveOffMsg.TheValue = 0;
                    logIOMsg.addDataMessage(groupActiveOffMsg);
                }

                IODataMessage groupActiveOnMsg = new IODataMessage();
                groupActiveOnMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                groupActiveOnMsg.LogicalId = feedingValveGroupToOpen.LogicIOFeedValveActiveOut;
                groupActiveOnMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(groupActiveOnMsg);
                groupActiveOnMsg.TheValue = 1;
                logIOMsg.addDataMessage(groupActiveOnMsg);

                // The whole change is sent as one batch.
                executeIOMsg(logIOMsg);
            }
            else
            {
                // This test is always true in the else branch, so with no valve to close the new
                // valve is simply opened through openFeedingValve.
                if (feedingValveToClose == null)
                {
                    openFeedingValve(feedingValveToOpen);
                }
            }

            #endregion
        }

        /// <summary>
        /// An event-tagged change that handles a null on either side. With both valves, it builds
        /// the diff batch. With only a valve to open, it delegates to openFeedingValveAtEvent. With
        /// only a valve to close, it delegates to closeFeedingValveAtEvent.
        /// </summary>
        private void changeFeedingValvesAtEvent(FeedingValve feedingValveToClose, FeedingValve feedingValveToOpen, int eventId)
        {
            IOMsg logIOMsg = new IOMsg();
            logIOMsg.Id = UniqueIdCreater.Instance.getUniqueId();

            // Both valves are needed for the diff, because every comparison reads outputs from
            // both of them.
            if (feedingValveToClose != null && feedingValveToOpen != null)
            {
                if (feedingValveToClose.LogicIOOnesOut != feedingValveToOpen.LogicIOOnesOut)
                {
                    IODataMessage onesOffMsg = new IODataMessage();
                    onesOffMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    onesOffMsg.LogicalId = feedingValveToClose.LogicIOOnesOut;
                    onesOffMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(onesOffMsg);
                    onesOffMsg.TheValue = 0;
                    // Here EventID is set after getPhysicalId, so it lands on the message that the
                    // mapping returned.
                    onesOffMsg.EventID = eventId;
                    logIOMsg.addDataMessage(onesOffMsg);
                }

                // The new valve's ones output is always switched on, whether or not the old valve
                // shared it.
                IODataMessage onesOnMsg = new IODataMessage();
                onesOnMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                onesOnMsg.LogicalId = feedingValveToOpen.LogicIOOnesOut;
                onesOnMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(onesOnMsg);
                onesOnMsg.TheValue = 1;
                onesOnMsg.EventID = eventId;
                logIOMsg.addDataMessage(onesOnMsg);

                // Tens output follows the same skip-if-shared rule.
                if (feedingValveToClose.LogicIOTensOut != feedingValveToOpen.LogicIOTensOut)
                {
                    IODataMessage tensOffMsg = new IODataMessage();
                    tensOffMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    tensOffMsg.LogicalId = feedingValveToClose.LogicIOTensOut;
                    tensOffMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(tensOffMsg);
                    tensOffMsg.TheValue = 0;
                    tensOffMsg.EventID = eventId;
                    logIOMsg.addDataMessage(tensOffMsg);
                }

                IODataMessage tensOnMsg = new IODataMessage();
                tensOnMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                tensOnMsg.LogicalId = feedingValveToOpen.LogicIOTensOut;
                tensOnMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(tensOnMsg);
                tensOnMsg.TheValue = 1;
                tensOnMsg.EventID = eventId;
                logIOMsg.addDataMessage(tensOnMsg);

                // Hundreds output follows the same skip-if-shared rule.
                if (feedingValveToClose.LogicIOHundredsOut != feedingValveToOpen.LogicIOHundredsOut)
                {
                    IODataMessage hundredsOffMsg = new IODataMessage();
                    hundredsOffMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    hundredsOffMsg.LogicalId = feedingValveToClose.LogicIOHundredsOut;
                    hundredsOffMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(hundredsOffMsg);
                    hundredsOffMsg.TheValue = 0;
                    hundredsOffMsg.EventID = eventId;
                    logIOMsg.addDataMessage(hundredsOffMsg);
                }

                IODataMessage hundredsOnMsg = new IODataMessage();
                hundredsOnMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                hundredsOnMsg.LogicalId = feedingValveToOpen.LogicIOHundredsOut;
                hundredsOnMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(hundredsOnMsg);
                hundredsOnMsg.TheValue = 1;
                hundredsOnMsg.EventID = eventId;
                logIOMsg.addDataMessage(hundredsOnMsg);

                // The groups of both valves are read so the group active output is handled with
                // the same diff rule as the digit outputs.
                FeedingValveGroups feedingValveGroupToClose = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValveToClose.FeedingValveGroup_ID).EntityObject;
                FeedingValveGroups feedingValveGroupToOpen = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValveToOpen.FeedingValveGroup_ID).EntityObject;

                // Example: if both valves are in groups with active output 3, only "3 on" is
                // added. If the new valve's group has output 4, "3 off" is added before "4 on".
                if (feedingValveGroupToClose.LogicIOFeedValveActiveOut != feedingValveGroupToOpen.LogicIOFeedValveActiveOut)
                {
                    IODataMessage groupActiveOffMsg = new IODataMessage();
                    groupActiveOffMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    groupActiveOffMsg.LogicalId = feedingValveGroupToClose.LogicIOFeedValveActiveOut;
                    groupActiveOffMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(groupActiveOffMsg);
                    groupActiveOffMsg.TheValue = 0;
                    groupActiveOffMsg.EventID = eventId;
                    logIOMsg.addDataMessage(groupActiveOffMsg);
                }

                IODataMessage groupActiveOnMsg = new IODataMessage();
                groupActiveOnMsg.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                groupActiveOnMsg.LogicalId = feedingValveGroupToOpen.LogicIOFeedValveActiveOut;
                groupActiveOnMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(groupActiveOnMsg);
                groupActiveOnMsg.TheValue = 1;
                groupActiveOnMsg.EventID = eventId;
                logIOMsg.addDataMessage(groupActiveOnMsg);

                // The batch is executed only when both valves are present. The fallback branches
                // send their own messages.
                executeIOMsg(logIOMsg);
            }
            else
            {
                // No valve to close: the new valve is opened with the event id through the
                // dedicated open helper.
                if (feedingValveToClose == null)
                {
                    openFeedingValveAtEvent(feedingValveToOpen, eventId);
                }
                else
                {
                    // A valve to close but none to open: the old valve and its group active output
                    // are switched off.
                    if (feedingValveToOpen == null)
                    {
                        closeFeedingValveAtEvent(feedingValveToClose, eventId);
                    }
                }
            }
        }
    }
}
