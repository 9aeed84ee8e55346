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
            // feedingValveToClose is dereferenced on both branches, so callers must pass a
            // non-null valve; feedingValveToOpen may be null, in which case the old valve is only
            // closed. Every command for the switch goes into this one IOMsg under one fresh id and
            // is sent by a single executeIOMsg call.
            IOMsg logIOMsg = new IOMsg();
            logIOMsg.Id = UniqueIdCreater.Instance.getUniqueId();

            if (feedingValveToOpen != null)
            {
                // The old valve's ones output is turned off only when the new valve uses a
                // different ones output. Skipping it keeps the batch from holding an off and an on
                // command for the same point. Example: closing ones 5 / tens 12 / hundreds 20 and
                // opening ones 6 / tens 12 / hundreds 20 lists ones 5 off, ones 6 on, tens 12 on,
                // hundreds 20 on, then the group outputs.
                if (feedingValveToClose.LogicIOOnesOut != feedingValveToOpen.LogicIOOnesOut)
                {
                    IODataMessage ioDataMessages0Copy0 = new IODataMessage();
                    ioDataMessages0Copy0.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    ioDataMessages0Copy0.LogicalId = feedingValveToClose.LogicIOOnesOut;
                    ioDataMessages0Copy0.EventID = eventId;
                    // The returned message replaces the local one, so TheValue is assigned after
                    // the lookup, on the object that is actually added to the batch.
                    ioDataMessages0Copy0 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages0Copy0);
                    ioDataMessages0Copy0.TheValue = 0;
                    logIOMsg.addDataMessage(ioDataMessages0Copy0);
                }

                // The new valve's output is always set on, even when it is shared with the old
                // valve, so the batch always ends with every output of the new valve at 1. Each
                // off command is listed before the matching on command.
                IODataMessage ioDataMessages1Copy0 = new IODataMessage();
                ioDataMessages1Copy0.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                ioDataMessages1Copy0.LogicalId = feedingValveToOpen.LogicIOOnesOut;
                ioDataMessages1Copy0.EventID = eventId;
                ioDataMessages1Copy0 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages1Copy0);
                ioDataMessages1Copy0.TheValue = 1;
                logIOMsg.addDataMessage(ioDataMessages1Copy0);

                // The tens output follows the same rule as the ones output: the old one is
                // switched off only if it differs from the new one.
                if (feedingValveToClose.LogicIOTensOut != feedingValveToOpen.LogicIOTensOut)
                {
                    IODataMessage ioDataMessages2Copy0 = new IODataMessage();
                    ioDataMessages2Copy0.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    ioDataMessages2Copy0.LogicalId = feedingValveToClose.LogicIOTensOut;
                    ioDataMessages2Copy0.EventID = eventId;
                    ioDataMessages2Copy0 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages2Copy0);
                    ioDataMessages2Copy0.TheValue = 0;
                    logIOMsg.addDataMessage(ioDataMessages2Copy0);
                }

                IODataMessage ioDataMessages2Copy1 = new IODataMessage();
                ioDataMessages2Copy1.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                ioDataMessages2Copy1.LogicalId = feedingValveToOpen.LogicIOTensOut;
                ioDataMessages2Copy1.EventID = eventId;
                ioDataMessages2Copy1 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages2Copy1);
                ioDataMessages2Copy1.TheValue = 1;
                logIOMsg.addDataMessage(ioDataMessages2Copy1);

                // The hundreds output follows the same rule as the ones and tens outputs.
                if (feedingValveToClose.LogicIOHundredsOut != feedingValveToOpen.LogicIOHundredsOut)
                {
                    IODataMessage ioDataMessages3Copy0 = new IODataMessage();
                    ioDataMessages3Copy0.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    ioDataMessages3Copy0.LogicalId = feedingValveToClose.LogicIOHundredsOut;
                    ioDataMessages3Copy0.EventID = eventId;
                    ioDataMessages3Copy0 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages3Copy0);
                    ioDataMessages3Copy0.TheValue = 0;
                    logIOMsg.addDataMessage(ioDataMessages3Copy0);
                }

                IODataMessage ioDataMessages3Copy1 = new IODataMessage();
                ioDataMessages3Copy1.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                ioDataMessages3Copy1.LogicalId = feedingValveToOpen.LogicIOHundredsOut;
                ioDataMessages3Copy1.EventID = eventId;
                ioDataMessages3Copy1 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages3Copy1);
                ioDataMessages3Copy1.TheValue = 1;
                logIOMsg.addDataMessage(ioDataMessages3Copy1);

                // Groups are looked up by FeedingValveGroup_ID. The cast expects the holder's
                // EntityObject to be a FeedingValveGroups. When both valves resolve to the same
                // active output, for example two valves of one group, only its on command is sent.
                FeedingValveGroups feedingValveGroupToClose = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValveToClose.FeedingValveGroup_ID).EntityObject;
                FeedingValveGroups feedingValveGroupToOpen = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValveToOpen.FeedingValveGroup_ID).EntityObject;

                if (feedingValveGroupToClose.LogicIOFeedValveActiveOut != feedingValveGroupToOpen.LogicIOFeedValveActiveOut)
                {
                    IODataMessage ioDataMessages4Copy0 = new IODataMessage();
                    ioDataMessages4Copy0.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    ioDataMessages4Copy0.LogicalId = feedingValveGroupToClose.LogicIOFeedValveActiveOut;
                    ioDataMessages4Copy0.EventID = eventId;
                    ioDataMessages4Copy0 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages4Copy0);
                    ioDataMessages4Copy0.TheValue = 0;
                    logIOMsg.addDataMessage(ioDataMessages4Copy0);
                }

                IODataMessage ioDataMessages4Copy1 = new IODataMessage();
                ioDataMessages4Copy1.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                ioDataMessages4Copy1.LogicalId = feedingValveGroupToOpen.LogicIOFeedValveActiveOut;
                ioDataMessages4Copy1.EventID = eventId;
                ioDataMessages4Copy1 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages4Copy1);
                ioDataMessages4Copy1.TheValue = 1;
                logIOMsg.addDataMessage(ioDataMessages4Copy1);

                executeIOMsg(logIOMsg);
            }
            else
            {
                // With nothing to open, the old valve's ones, tens and hundreds outputs and its
                // group's active output are all set to 0.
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
            // Turns off only the ones output of the valve. Tens, hundreds and the group active
            // output keep whatever state they had. The single command is tagged with eventId and
            // sent in its own IOMsg.
            IOMsg logIOMsg = new IOMsg();
            logIOMsg.Id = UniqueIdCreater.Instance.getUniqueId();

            IODataMessage ioDataMessages5 = new IODataMessage();
            ioDataMessages5.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
            ioDataMessages5.EventID = eventId;
            ioDataMessages5.LogicalId = feedingValve.LogicIOOnesOut;
            ioDataMessages5 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages5);
            ioDataMessages5.TheValue = 0;
            logIOMsg.addDataMessage(ioDataMessages5);

            executeIOMsg(logIOMsg);
        }

        /// <summary>
        /// Sets the valve's ones, tens and hundreds outputs and its group's active output to 0 in
        /// one message tagged with eventId. It does not compare against any other valve, so a point
        /// shared with another valve is switched off as well.
        /// </summary>
        private void closeFeedingValveAtEvent(FeedingValve feedingValve, int eventId)
        {
            IOMsg logIOMsg = new IOMsg();
            logIOMsg.Id = UniqueIdCreater.Instance.getUniqueId();

            #region closing

            IODataMessage ioDataMessages6Copy0 = new IODataMessage();
            ioDataMessages6Copy0.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
            ioDataMessages6Copy0.EventID = eventId;
            ioDataMessages6Copy0.LogicalId = feedingValve.LogicIOOnesOut;
            ioDataMessages6Copy0 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages6Copy0);
            ioDataMessages6Copy0.TheValue = 0;
            logIOMsg.addDataMessage(ioDataMessages6Copy0);

            IODataMessage ioDataMessages7Copy0 = new IODataMessage();
            ioDataMessages7Copy0.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
            ioDataMessages7Copy0.EventID = eventId;
            ioDataMessages7Copy0.LogicalId = feedingValve.LogicIOTensOut;
            ioDataMessages7Copy0 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages7Copy0);
            ioDataMessages7Copy0.TheValue = 0;
            logIOMsg.addDataMessage(ioDataMessages7Copy0);

            IODataMessage ioDataMessages8Copy0 = new IODataMessage();
            ioDataMessages8Copy0.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
            ioDataMessages8Copy0.EventID = eventId;
            ioDataMessages8Copy0.LogicalId = feedingValve.LogicIOHundredsOut;
            ioDataMessages8Copy0 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages8Copy0);
            ioDataMessages8Copy0.TheValue = 0;
            logIOMsg.addDataMessage(ioDataMessages8Copy0);

            // The group is resolved from the valve's FeedingValveGroup_ID so that the group-level
            // active output is cleared along with the valve's own outputs.
            FeedingValveGroups feedingValveGroup = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValve.FeedingValveGroup_ID).EntityObject;

            IODataMessage ioDataMessages9Copy0 = new IODataMessage();
            ioDataMessages9Copy0.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
            ioDataMessages9Copy0.EventID = eventId;
            ioDataMessages9Copy0.LogicalId = feedingValveGroup.LogicIOFeedValveActiveOut;
            ioDataMessages9Copy0 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages9Copy0);
            ioDataMessages9Copy0.TheValue = 0;
            logIOMsg.addDataMessage(ioDataMessages9Copy0);

            #endregion

            executeIOMsg(logIOMsg);
        }

        /// <summary>
        /// Changing the feeding valve by turning off the io point and turning on the new one.
        /// </summary>
        /// <param name="feedingValveToClose"></param>
        /// <param name="feedingValveToOpen"></param>
        private void changeFeedingValve(FeedingValve feedingValveToClose, FeedingValve feedingValveToOpen)
        {
            // feedingValveToOpen.Id is read before any null check, so feedingValveToOpen must not
            // be null. feedingValveToClose may be null, and only then is the closing line left out
            // of the log.
            LogToFile.Instance.logALineToFile("***********************************", false);
            LogToFile.Instance.logALineToFile("Opening feedingvalve Id : " + feedingValveToOpen.Id, false);
            if (feedingValveToClose != null)
            {
                LogToFile.Instance.logALineToFile("Closing feedingValve Id : " + feedingValveToClose.Id, false);
            }
            LogToFile.Instance.logALineToFile("***********************************", false);
            #region ioPoints
            IOMsg logIOMsg = new IOMsg();
            logIOMsg.Id = UniqueIdCreater.Instance.getUniqueId();

            // This uses the same comparison rules as atEventChangeFeedingValve, but no EventID is
            // set on these data messages, so the commands carry no feeding event.
            if (feedingValveToClose != null)
            {
                if (feedingValveToClose.LogicIOOnesOut != feedingValveToOpen.LogicIOOnesOut)
                {
                    IODataMessage ioDataMessages0Copy0 = new IODataMessage();
                    ioDataMessages0Copy0.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    ioDataMessages0Copy0.LogicalId = feedingValveToClose.LogicIOOnesOut;
                    ioDataMessages0Copy0 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages0Copy0);
                    ioDataMessages0Copy0.TheValue = 0;
                    logIOMsg.addDataMessage(ioDataMessages0Copy0);
                }

                IODataMessage ioDataMessages1Copy0 = new IODataMessage();
                ioDataMessages1Copy0.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                ioDataMessages1Copy0.LogicalId = feedingValveToOpen.LogicIOOnesOut;
                ioDataMessages1Copy0 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages1Copy0);
                ioDataMessages1Copy0.TheValue = 1;
                logIOMsg.addDataMessage(ioDataMessages1Copy0);

                if (feedingValveToClose.LogicIOTensOut != feedingValveToOpen.LogicIOTensOut)
                {
                    IODataMessage ioDataMessages2Copy0 = new IODataMessage();
                    ioDataMessages2Copy0.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    ioDataMessages2Copy0.LogicalId = feedingValveToClose.LogicIOTensOut;
                    ioDataMessages2Copy0 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages2Copy0);
                    ioDataMessages2Copy0.TheValue = 0;
                    logIOMsg.addDataMessage(ioDataMessages2Copy0);
                }

                IODataMessage ioDataMessages2Copy1 = new IODataMessage();
                ioDataMessages2Copy1.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                ioDataMessages2Copy1.LogicalId = feedingValveToOpen.LogicIOTensOut;
                ioDataMessages2Copy1 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages2Copy1);
                ioDataMessages2Copy1.TheValue = 1;
                logIOMsg.addDataMessage(ioDataMessages2Copy1);

                if (feedingValveToClose.LogicIOHundredsOut != feedingValveToOpen.LogicIOHundredsOut)
                {
                    IODataMessage ioDataMessages3Copy0 = new IODataMessage();
                    ioDataMessages3Copy0.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    ioDataMessages3Copy0.LogicalId = feedingValveToClose.LogicIOHundredsOut;
                    ioDataMessages3Copy0 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages3Copy0);
                    ioDataMessages3Copy0.TheValue = 0;
                    logIOMsg.addDataMessage(ioDataMessages3Copy0);
                }

                IODataMessage ioDataMessages3Copy1 = new IODataMessage();
                ioDataMessages3Copy1.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                ioDataMessages3Copy1.LogicalId = feedingValveToOpen.LogicIOHundredsOut;
                ioDataMessages3Copy1 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages3Copy1);
                ioDataMessages3Copy1.TheValue = 1;
                logIOMsg.addDataMessage(ioDataMessages3Copy1);

                FeedingValveGroups feedingValveGroupToClose = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValveToClose.FeedingValveGroup_ID).EntityObject;
                FeedingValveGroups feedingValveGroupToOpen = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValveToOpen.FeedingValveGroup_ID).EntityObject;

                if (feedingValveGroupToClose.LogicIOFeedValveActiveOut != feedingValveGroupToOpen.LogicIOFeedValveActiveOut)
                {
                    IODataMessage ioDataMessages4Copy0 = new IODataMessage();
                    ioDataMessages4Copy0.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    ioDataMessages4Copy0.LogicalId = feedingValveGroupToClose.LogicIOFeedValveActiveOut;
                    ioDataMessages4Copy0 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages4Copy0);
                    ioDataMessages4Copy0.TheValue = 0;
                    logIOMsg.addDataMessage(ioDataMessages4Copy0);
                }

                IODataMessage ioDataMessages4Copy1 = new IODataMessage();
                ioDataMessages4Copy1.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                ioDataMessages4Copy1.LogicalId = feedingValveGroupToOpen.LogicIOFeedValveActiveOut;
                ioDataMessages4Copy1 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages4Copy1);
                ioDataMessages4Copy1.TheValue = 1;
                logIOMsg.addDataMessage(ioDataMessages4Copy1);

                executeIOMsg(logIOMsg);
            }
            else
            {
                // Reached only when there is no valve to close. In that case the new valve is
                // opened on its own through openFeedingValve, and the IOMsg built above is not
                // sent.
                if (feedingValveToClose == null)
                {
                    openFeedingValve(feedingValveToOpen);
                }
            }

            #endregion
        }

        /// <summary>
        /// Either valve may be null. With both set, outputs are switched as in
        /// atEventChangeFeedingValve. With only a valve to open, openFeedingValveAtEvent is used.
        /// With only a valve to close, closeFeedingValveAtEvent is used. Here EventID is assigned
        /// after getPhysicalId, on the object that is then added to the batch.
        /// </summary>
        private void changeFeedingValvesAtEvent(FeedingValve feedingValveToClose, FeedingValve feedingValveToOpen, int eventId)
        {
            IOMsg logIOMsg = new IOMsg();
            logIOMsg.Id = UniqueIdCreater.Instance.getUniqueId();

            if (feedingValveToClose != null && feedingValveToOpen != null)
            {
                // Shared outputs are not switched off, so a point used by both valves stays on
                // across the switch and receives only its on command.
                if (feedingValveToClose.LogicIOOnesOut != feedingValveToOpen.LogicIOOnesOut)
                {
                    IODataMessage ioDataMessages0Copy0 = new IODataMessage();
                    ioDataMessages0Copy0.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    ioDataMessages0Copy0.LogicalId = feedingValveToClose.LogicIOOnesOut;
                    ioDataMessages0Copy0 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages0Copy0);
                    ioDataMessages0Copy0.TheValue = 0;
                    ioDataMessages0Copy0.EventID = eventId;
                    logIOMsg.addDataMessage(ioDataMessages0Copy0);
                }

                IODataMessage ioDataMessages1Copy0 = new IODataMessage();
                ioDataMessages1Copy0.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                ioDataMessages1Copy0.LogicalId = feedingValveToOpen.LogicIOOnesOut;
                ioDataMessages1Copy0 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages1Copy0);
                ioDataMessages1Copy0.TheValue = 1;
                ioDataMessages1Copy0.EventID = eventId;
                logIOMsg.addDataMessage(ioDataMessages1Copy0);

                if (feedingValveToClose.LogicIOTensOut != feedingValveToOpen.LogicIOTensOut)
                {
                    IODataMessage ioDataMessages2Copy0 = new IODataMessage();
                    ioDataMessages2Copy0.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    ioDataMessages2Copy0.LogicalId = feedingValveToClose.LogicIOTensOut;
                    ioDataMessages2Copy0 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages2Copy0);
                    ioDataMessages2Copy0.TheValue = 0;
                    ioDataMessages2Copy0.EventID = eventId;
                    logIOMsg.addDataMessage(ioDataMessages2Copy0);
                }

                IODataMessage ioDataMessages2Copy1 = new IODataMessage();
                ioDataMessages2Copy1.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                ioDataMessages2Copy1.LogicalId = feedingValveToOpen.LogicIOTensOut;
                ioDataMessages2Copy1 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages2Copy1);
                ioDataMessages2Copy1.TheValue = 1;
                ioDataMessages2Copy1.EventID = eventId;
                logIOMsg.addDataMessage(ioDataMessages2Copy1);

                if (feedingValveToClose.LogicIOHundredsOut != feedingValveToOpen.LogicIOHundredsOut)
                {
                    IODataMessage ioDataMessages3Copy0 = new IODataMessage();
                    ioDataMessages3Copy0.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    ioDataMessages3Copy0.LogicalId = feedingValveToClose.LogicIOHundredsOut;
                    ioDataMessages3Copy0 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages3Copy0);
                    ioDataMessages3Copy0.TheValue = 0;
                    ioDataMessages3Copy0.EventID = eventId;
                    logIOMsg.addDataMessage(ioDataMessages3Copy0);
                }

                IODataMessage ioDataMessages3Copy1 = new IODataMessage();
                ioDataMessages3Copy1.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                ioDataMessages3Copy1.LogicalId = feedingValveToOpen.LogicIOHundredsOut;
                ioDataMessages3Copy1 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages3Copy1);
                ioDataMessages3Copy1.TheValue = 1;
                ioDataMessages3Copy1.EventID = eventId;
                logIOMsg.addDataMessage(ioDataMessages3Copy1);

                FeedingValveGroups feedingValveGroupToClose = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValveToClose.FeedingValveGroup_ID).EntityObject;
                FeedingValveGroups feedingValveGroupToOpen = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValveToOpen.FeedingValveGroup_ID).EntityObject;

                if (feedingValveGroupToClose.LogicIOFeedValveActiveOut != feedingValveGroupToOpen.LogicIOFeedValveActiveOut)
                {
                    IODataMessage ioDataMessages4Copy0 = new IODataMessage();
                    ioDataMessages4Copy0.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                    ioDataMessages4Copy0.LogicalId = feedingValveGroupToClose.LogicIOFeedValveActiveOut;
                    ioDataMessages4Copy0 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages4Copy0);
                    ioDataMessages4Copy0.TheValue = 0;
                    ioDataMessages4Copy0.EventID = eventId;
                    logIOMsg.addDataMessage(ioDataMessages4Copy0);
                }

                IODataMessage ioDataMessages4Copy1 = new IODataMessage();
                ioDataMessages4Copy1.IoMessageType = IO_MESSAGE_TYPE.setDigitalOut;
                ioDataMessages4Copy1.LogicalId = feedingValveGroupToOpen.LogicIOFeedValveActiveOut;
                ioDataMessages4Copy1 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessages4Copy1);
                ioDataMessages4Copy1.TheValue = 1;
                ioDataMessages4Copy1.EventID = eventId;
                logIOMsg.addDataMessage(ioDataMessages4Copy1);

                executeIOMsg(logIOMsg);
            }
            else
            {
                // Input with both valves null also takes this branch and passes the null open
                // valve on to openFeedingValveAtEvent.
                if (feedingValveToClose == null)
                {
                    openFeedingValveAtEvent(feedingValveToOpen, eventId);
                }
                else
                {
                    if (feedingValveToOpen == null)
                    {
                        closeFeedingValveAtEvent(feedingValveToClose, eventId);
                    }
                }
            }
        }
    }
}
