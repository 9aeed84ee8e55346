 using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;


namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// This bussiness workflow class provides methods for selecting, 
    /// and opening valves for lines that use three IOs for valve operation.
    /// </summary>
    public partial class UniversalDistribution_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver, IIOMessageObserver
    {
#if UNUSED_COPY
        #region Singleton

        /// <summary>
        /// Single shared instance, through which all valve switching in this class goes.
        /// </summary>
        public static UniversalDistribution_BW Instance
        {
            get { return UniversalDistribution_BW_Singleton.Instance; }
        }

        /// <summary>
        /// Nested holder class that makes creation of the single instance lazy.
        /// </summary>
        private class UniversalDistribution_BW_Singleton
        {
            /// <summary>
            /// The explicit static constructor keeps the C# compiler from marking the holder
            /// beforefieldinit. The instance is then created when the holder's field is first
            /// touched, not earlier.
            /// </summary>
            static UniversalDistribution_BW_Singleton()
            {
            }
            /// <summary>
            /// Private constructor, because the holder exists only for its static field.
            /// </summary>
            UniversalDistribution_BW_Singleton()
            {
            }
            /// <summary>
            /// The CLR runs static field initialization once per AppDomain under its
            /// type-initialization lock, so all callers share this one workflow object.
            /// </summary>
            public static readonly UniversalDistribution_BW Instance = new UniversalDistribution_BW();
        }

        #endregion
#endif

        #region private methods

        /// <summary>
        /// Closes a valve for a scheduled event. The ones, tens and hundreds outputs and the
        /// group's active output are all set OFF, each tagged with eventId. Nothing is kept on for
        /// another valve sharing these outputs.
        /// </summary>
        private void closeFeedingValveAtEvent(FeedingValve feedingValve, int eventId) 
        {
            // Every command goes into one IOMsg with a new unique id, so the four outputs are sent
            // through a single executeIOMsg call.
            IOMsg theIMsg = new IOMsg();
            theIMsg.Id = UniqueIdCreater.Instance.getUniqueId();

            IODataMessage ioDataMsg1 = new IODataMessage();
            ioDataMsg1.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
            ioDataMsg1.EventID = eventId;
            // LogicalId must be set before the lookup, which maps it to the physical output.
            // TheValue is then set on the object the lookup returns.
            ioDataMsg1.LogicalId = feedingValve.LogicIOOnesOut;
            ioDataMsg1 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg1);
            ioDataMsg1.TheValue = (int)IO_VALUE.OFF;
            theIMsg.addDataMessage(ioDataMsg1);


            IODataMessage ioDataMsg2 = new IODataMessage();
            ioDataMsg2.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
            ioDataMsg2.EventID = eventId;
            ioDataMsg2.LogicalId = feedingValve.LogicIOTensOut;
            ioDataMsg2 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg2);
            ioDataMsg2.TheValue = (int)IO_VALUE.OFF;
            theIMsg.addDataMessage(ioDataMsg2);

            IODataMessage ioDataMsg3 = new IODataMessage();
            ioDataMsg3.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
            ioDataMsg3.EventID = eventId;
            ioDataMsg3.LogicalId = feedingValve.LogicIOHundredsOut;
            ioDataMsg3 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg3);
            ioDataMsg3.TheValue = (int)IO_VALUE.OFF;
            theIMsg.addDataMessage(ioDataMsg3);

            // The active output belongs to the valve's group record. The lookup result's
            // EntityObject is cast to FeedingValveGroups, so the group id must resolve to a group.
            FeedingValveGroups feedingValveGroups = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValve.FeedingValveGroup_ID).EntityObject;
            IODataMessage ioDataMsg4 = new IODataMessage();
            ioDataMsg4.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
            ioDataMsg4.EventID = eventId;
            ioDataMsg4.LogicalId = feedingValveGroups.LogicIOFeedValveActiveOut;
            ioDataMsg4 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg4);
            ioDataMsg4.TheValue = (int)IO_VALUE.OFF;
            theIMsg.addDataMessage(ioDataMsg4);

            this.executeIOMsg(theIMsg);
        }

        /// <summary>
        /// Switches from one valve to another in a single batch. feedingValveToOpen must not be
        /// null, since its Id is logged first. With no valve to close, the call falls back to
        /// openFeedingValve.
        /// </summary>
        private void changeFeedingValve(FeedingValve feedingValveToClose, FeedingValve feedingValveToOpen)
        {           
            LogToFile.Instance.logALineToFile("***********************************", false);
            LogToFile.Instance.logALineToFile("Opening feedingvalve Id : " + feedingValveToOpen.Id, false);

            if (feedingValveToClose != null)
            {
                LogToFile.Instance.logALineToFile("Closing feedingValve Id : " + feedingValveToClose.Id, false);
            }

            LogToFile.Instance.logALineToFile("***********************************", false);

            // All OFF and ON commands share this message, so the old and new valve change in one
            // executeIOMsg call.
            IOMsg theIMsg = new IOMsg();
            theIMsg.Id = UniqueIdCreater.Instance.getUniqueId();

            if (feedingValveToClose != null)
            {
                // The OFF for the old valve is skipped when both valves use the same ones output.
                // That way the batch never holds an OFF and an ON for one output, and the ON below
                // is sent in both cases.
                if (feedingValveToClose.LogicIOOnesOut != feedingValveToOpen.LogicIOOnesOut)
                {
                    IODataMessage ioDataMsg1 = new IODataMessage();
                    ioDataMsg1.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                    ioDataMsg1.LogicalId = feedingValveToClose.LogicIOOnesOut;
                    ioDataMsg1 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg1);
                    ioDataMsg1.TheValue = (int)IO_VALUE.OFF;
                    theIMsg.addDataMessage(ioDataMsg1);
                }

                // In the batch, each possible OFF for the old valve comes before the ON for the
                // new valve on the same digit.
                IODataMessage ioDataMsg2 = new IODataMessage();
                ioDataMsg2.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                ioDataMsg2.LogicalId = feedingValveToOpen.LogicIOOnesOut;
                ioDataMsg2 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg2);
                ioDataMsg2.TheValue = (int)IO_VALUE.ON;
                theIMsg.addDataMessage(ioDataMsg2);

                // Same sharing rule as the ones output, applied to the tens output.
                if (feedingValveToClose.LogicIOTensOut != feedingValveToOpen.LogicIOTensOut)
                {
                    IODataMessage ioDataMsg3 = new IODataMessage();
                    ioDataMsg3.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                    ioDataMsg3.LogicalId = feedingValveToClose.LogicIOTensOut;
                    ioDataMsg3 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg3);
                    ioDataMsg3.TheValue = (int)IO_VALUE.OFF;
                    theIMsg.addDataMessage(ioDataMsg3);
                }

                IODataMessage ioDataMsg4 = new IODataMessage();
                ioDataMsg4.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                ioDataMsg4.LogicalId = feedingValveToOpen.LogicIOTensOut;
                ioDataMsg4 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg4);
                ioDataMsg4.TheValue = (int)IO_VALUE.ON;
                theIMsg.addDataMessage(ioDataMsg4);

                // Same sharing rule, applied to the hundreds output.
                if (feedingValveToClose.LogicIOHundredsOut != feedingValveToOpen.LogicIOHundredsOut)
                {
                    IODataMessage ioDataMsg5 = new IODataMessage();
                    ioDataMsg5.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                    ioDataMsg5.LogicalId = feedingValveToClose.LogicIOHundredsOut;
                    ioDataMsg5 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg5);
                    ioDataMsg5.TheValue = (int)IO_VALUE.OFF;
                    theIMsg.addDataMessage(ioDataMsg5);
                }

                IODataMessage ioDataMsg6 = new IODataMessage();
                ioDataMsg6.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                ioDataMsg6.LogicalId = feedingValveToOpen.LogicIOHundredsOut;
                ioDataMsg6 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg6);
                ioDataMsg6.TheValue = (int)IO_VALUE.ON;
                theIMsg.addDataMessage(ioDataMsg6);


                // Both group records are needed to tell whether the two valves share one active
                // output.
                FeedingValveGroups feedingValveGroupsToClose = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValveToClose.FeedingValveGroup_ID).EntityObject;
                FeedingValveGroups feedingValveGroupsToOpen = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValveToOpen.FeedingValveGroup_ID).EntityObject;
                // When both groups use one active output, it stays on across the change. Only a
                // different group's output is switched off, ahead of the ON for the new group.
                if (feedingValveGroupsToClose.LogicIOFeedValveActiveOut != feedingValveGroupsToOpen.LogicIOFeedValveActiveOut)
                {
                    IODataMessage ioDataMsg7 = new IODataMessage();
                    ioDataMsg7.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                    ioDataMsg7.LogicalId = feedingValveGroupsToClose.LogicIOFeedValveActiveOut;
                    ioDataMsg7 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg7);
                    ioDataMsg7.TheValue = (int)IO_VALUE.OFF;
                    theIMsg.addDataMessage(ioDataMsg7);
                }

                IODataMessage ioDataMsg8 = new IODataMessage();
                ioDataMsg8.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                ioDataMsg8.LogicalId = feedingValveGroupsToOpen.LogicIOFeedValveActiveOut;
                ioDataMsg8 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg8);
                ioDataMsg8.TheValue = (int)IO_VALUE.ON;
                theIMsg.addDataMessage(ioDataMsg8);

                // Commands here carry no EventID, unlike those of the AtEvent variants.
                this.executeIOMsg(theIMsg);

            }
            else if (feedingValveToClose == null)
            {
                // With no valve to close, only ON commands are sent for the valve to open.
                this.openFeedingValve(feedingValveToOpen);
            }
        }

        /// <summary>
        /// Same switching rules as changeFeedingValve, with eventId set on every command and no log
        /// lines written.
        /// </summary>
        private void changeFeedingValvesAtEvent(FeedingValve feedingValveToClose, FeedingValve feedingValveToOpen, int eventId)
        {
            IOMsg theIMsg = new IOMsg();
            theIMsg.Id = UniqueIdCreater.Instance.getUniqueId();

            // The combined batch needs both valves. With only the valve to open given, the call
            // opens at the event. With only the valve to close given, it closes at the event.
            if (feedingValveToClose != null && feedingValveToOpen != null)
            {
                if (feedingValveToClose.LogicIOOnesOut != feedingValveToOpen.LogicIOOnesOut)
                {
                    IODataMessage ioDataMsg1 = new IODataMessage();
                    ioDataMsg1.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                    ioDataMsg1.LogicalId = feedingValveToClose.LogicIOOnesOut;
                    ioDataMsg1 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg1);
                    ioDataMsg1.TheValue = (int)IO_VALUE.OFF;
                    ioDataMsg1.EventID = eventId;
                    theIMsg.addDataMessage(ioDataMsg1);
                }

                IODataMessage ioDataMsg2 = new IODataMessage();
                ioDataMsg2.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                ioDataMsg2.LogicalId = feedingValveToOpen.LogicIOOnesOut;
                ioDataMsg2 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg2);
                ioDataMsg2.TheValue = (int)IO_VALUE.ON;
                ioDataMsg2.EventID = eventId;
                theIMsg.addDataMessage(ioDataMsg2);

                if (feedingValveToClose.LogicIOTensOut != feedingValveToOpen.LogicIOTensOut)
                {
                    IODataMessage ioDataMsg3 = new IODataMessage();
                    ioDataMsg3.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                    ioDataMsg3.LogicalId = feedingValveToClose.LogicIOTensOut;
                    ioDataMsg3 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg3);
                    ioDataMsg3.TheValue = (int)IO_VALUE.OFF;
                    ioDataMsg3.EventID = eventId;
                    theIMsg.addDataMessage(ioDataMsg3);
                }

                IODataMessage ioDataMsg4 = new IODataMessage();
                ioDataMsg4.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                ioDataMsg4.LogicalId = feedingValveToOpen.LogicIOTensOut;
                ioDataMsg4 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg4);
                ioDataMsg4.TheValue = (int)IO_VALUE.ON;
                ioDataMsg4.EventID = eventId;
                theIMsg.addDataMessage(ioDataMsg4);

                if (feedingValveToClose.LogicIOHundredsOut != feedingValveToOpen.LogicIOHundredsOut)
                {
                    IODataMessage ioDataMsg5 = new IODataMessage();
                    ioDataMsg5.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                    ioDataMsg5.LogicalId = feedingValveToClose.LogicIOHundredsOut;
                    ioDataMsg5 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg5);
                    ioDataMsg5.TheValue = (int)IO_VALUE.OFF;
                    ioDataMsg5.EventID = eventId;
                    theIMsg.addDataMessage(ioDataMsg5);
                }

                IODataMessage ioDataMsg6 = new IODataMessage();
                ioDataMsg6.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                ioDataMsg6.LogicalId = feedingValveToOpen.LogicIOHundredsOut;
                ioDataMsg6 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg6);
                ioDataMsg6.TheValue = (int)IO_VALUE.ON;
                ioDataMsg6.EventID = eventId;
                theIMsg.addDataMessage(ioDataMsg6);


                FeedingValveGroups feedingValveGroupsToClose = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValveToClose.FeedingValveGroup_ID).EntityObject;
                FeedingValveGroups feedingValveGroupsToOpen = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValveToOpen.FeedingValveGroup_ID).EntityObject;
                if (feedingValveGroupsToClose.LogicIOFeedValveActiveOut != feedingValveGroupsToOpen.LogicIOFeedValveActiveOut)
                {
                    IODataMessage ioDataMsg7 = new IODataMessage();
                    ioDataMsg7.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                    ioDataMsg7.LogicalId = feedingValveGroupsToClose.LogicIOFeedValveActiveOut;
                    ioDataMsg7 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg7);
                    ioDataMsg7.TheValue = (int)IO_VALUE.OFF;
                    ioDataMsg7.EventID = eventId;
                    theIMsg.addDataMessage(ioDataMsg7);
                }

                IODataMessage ioDataMsg8 = new IODataMessage();
                ioDataMsg8.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                ioDataMsg8.LogicalId = feedingValveGroupsToOpen.LogicIOFeedValveActiveOut;
                ioDataMsg8 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg8);
                ioDataMsg8.TheValue = (int)IO_VALUE.ON;
                ioDataMsg8.EventID = eventId;
                theIMsg.addDataMessage(ioDataMsg8);

                this.executeIOMsg(theIMsg);

            }
            else if (feedingValveToClose == null)
            {
                // With no valve to close, opening is handed to openFeedingValveAtEvent with the
                // same eventId.
                this.openFeedingValveAtEvent(feedingValveToOpen, eventId);
            }
            else if (feedingValveToOpen == null)
            {
                // With no valve to open, all four outputs of the old valve are switched off at the
                // event.
                this.closeFeedingValveAtEvent(feedingValveToClose, eventId);
            }
        }

        /// <summary>
        /// Changes feeding valve
        /// Closes the inputed valve and Opens the valve with percentage of each valve
        /// </summary>
        private void changeFeedingValveDualPipe(FeedingValve feedingValvesToClose, FeedingValve feedingValvesToOpen, int mix1Percent, int mix2Percent)
        {
            // Dual-pipe variant, in which the single ones output is replaced by one output per mix
            // line, each driven by its percentage. Tens, hundreds and the group active output
            // follow the same rules as changeFeedingValve. feedingValvesToOpen must not be null,
            // since its Id is logged first.
            LogToFile.Instance.logALineToFile("***********************************", false);
            LogToFile.Instance.logALineToFile("Opening feedingvalve Id : " + feedingValvesToOpen.Id, false);

            if (feedingValvesToClose != null)
            {
                LogToFile.Instance.logALineToFile("Closing feedingValve Id : " + feedingValvesToClose.Id, false);
            }

            LogToFile.Instance.logALineToFile("***********************************", false);

            IOMsg theIMsg = new IOMsg();
            theIMsg.Id = UniqueIdCreater.Instance.getUniqueId();

            if (feedingValvesToClose != null)
            {
                // A mix-1 output shared by both valves is switched off only when mix 1 gets no
                // share. Otherwise it stays on, because the ON below targets the same output. With
                // mix1Percent of 0 the OFF is sent and no ON follows, so that pipe ends closed.
                if (feedingValvesToClose.LogicIOOnesForMix1Out != feedingValvesToOpen.LogicIOOnesForMix1Out || mix1Percent == 0)
                {
                    IODataMessage ioDataMsg1 = new IODataMessage();
                    ioDataMsg1.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                    ioDataMsg1.LogicalId = feedingValvesToClose.LogicIOOnesForMix1Out;
                    ioDataMsg1 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg1);
                    ioDataMsg1.TheValue = (int)IO_VALUE.OFF;
                    theIMsg.addDataMessage(ioDataMsg1);
                }

                // The percentage only decides whether the mix-1 output is driven, and its value is
                // not written to any IO here. Any value above zero, such as 30 or 100, produces
                // the same single ON.
                if (mix1Percent > 0)
                {
                    IODataMessage ioDataMsg2 = new IODataMessage();
                    ioDataMsg2.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                    ioDataMsg2.LogicalId = feedingValvesToOpen.LogicIOOnesForMix1Out;
                    ioDataMsg2 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg2);
                    ioDataMsg2.TheValue = (int)IO_VALUE.ON;
                    theIMsg.addDataMessage(ioDataMsg2);
                }

                // Same rule as mix 1: the old valve's mix-2 output is switched off when the
                // outputs differ or when mix 2 gets no share.
                if (feedingValvesToClose.LogicIOOnesForMix2Out != feedingValvesToOpen.LogicIOOnesForMix2Out || mix2Percent == 0)
                {
                    IODataMessage ioDataMsg1 = new IODataMessage();
                    ioDataMsg1.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                    ioDataMsg1.LogicalId = feedingValvesToClose.LogicIOOnesForMix2Out;
                    ioDataMsg1 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg1);
                    ioDataMsg1.TheValue = (int)IO_VALUE.OFF;
                    theIMsg.addDataMessage(ioDataMsg1);
                }

                // Mix 2 is opened only for a positive share. Both percentages at 0 leave no mix
                // output switched on, while tens, hundreds and the active output still get their
                // ON.
                if (mix2Percent > 0)
                {
                    IODataMessage ioDataMsg2 = new IODataMessage();
                    ioDataMsg2.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                    ioDataMsg2.LogicalId = feedingValvesToOpen.LogicIOOnesForMix2Out;
                    ioDataMsg2 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg2);
                    ioDataMsg2.TheValue = (int)IO_VALUE.ON;
                    theIMsg.addDataMessage(ioDataMsg2);
                }



                // Tens and hundreds outputs serve both mix lines and are switched regardless of
                // the percentages.
                if (feedingValvesToClose.LogicIOTensOut != feedingValvesToOpen.LogicIOTensOut)
                {
                    IODataMessage ioDataMsg3 = new IODataMessage();
                    ioDataMsg3.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                    ioDataMsg3.LogicalId = feedingValvesToClose.LogicIOTensOut;
                    ioDataMsg3 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg3);
                    ioDataMsg3.TheValue = (int)IO_VALUE.OFF;
                    theIMsg.addDataMessage(ioDataMsg3);
                }

                IODataMessage ioDataMsg4 = new IODataMessage();
                ioDataMsg4.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                ioDataMsg4.LogicalId = feedingValvesToOpen.LogicIOTensOut;
                ioDataMsg4 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg4);
                ioDataMsg4.TheValue = (int)IO_VALUE.ON;
                theIMsg.addDataMessage(ioDataMsg4);

                if (feedingValvesToClose.LogicIOHundredsOut != feedingValvesToOpen.LogicIOHundredsOut)
                {
                    IODataMessage ioDataMsg5 = new IODataMessage();
                    ioDataMsg5.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                    ioDataMsg5.LogicalId = feedingValvesToClose.LogicIOHundredsOut;
                    ioDataMsg5 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg5);
                    ioDataMsg5.TheValue = (int)IO_VALUE.OFF;
                    theIMsg.addDataMessage(ioDataMsg5);
                }

                IODataMessage ioDataMsg6 = new IODataMessage();
                ioDataMsg6.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                ioDataMsg6.LogicalId = feedingValvesToOpen.LogicIOHundredsOut;
                ioDataMsg6 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg6);
                ioDataMsg6.TheValue = (int)IO_VALUE.ON;
                theIMsg.addDataMessage(ioDataMsg6);


                // Group records are looked up only in the combined branch, where both valves are
                // present.
                FeedingValveGroups feedingValveGroupsToClose = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValvesToClose.FeedingValveGroup_ID).EntityObject;
                FeedingValveGroups feedingValveGroupsToOpen = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValvesToOpen.FeedingValveGroup_ID).EntityObject;
                if (feedingValveGroupsToClose.LogicIOFeedValveActiveOut != feedingValveGroupsToOpen.LogicIOFeedValveActiveOut)
                {
                    IODataMessage ioDataMsg7 = new IODataMessage();
                    ioDataMsg7.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                    ioDataMsg7.LogicalId = feedingValveGroupsToClose.LogicIOFeedValveActiveOut;
                    ioDataMsg7 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg7);
                    ioDataMsg7.TheValue = (int)IO_VALUE.OFF;
                    theIMsg.addDataMessage(ioDataMsg7);
                }

                IODataMessage ioDataMsg8 = new IODataMessage();
                ioDataMsg8.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
                ioDataMsg8.LogicalId = feedingValveGroupsToOpen.LogicIOFeedValveActiveOut;
                ioDataMsg8 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg8);
                ioDataMsg8.TheValue = (int)IO_VALUE.ON;
                theIMsg.addDataMessage(ioDataMsg8);

                this.executeIOMsg(theIMsg);

            }
            else if (feedingValvesToClose == null)
            {
                // With no valve to close, opening is handed to openFeedingValvesDualPipe with the
                // same percentages.
                this.openFeedingValvesDualPipe(feedingValvesToOpen, mix1Percent, mix2Percent);
            }
        }

        /// <summary>
        /// Opens a valve from a closed state with ON commands only and no EventID, for the three
        /// digit outputs and the group's active output. No output of a previously open valve is
        /// switched off here.
        /// </summary>
        private void openFeedingValve(FeedingValve feedingValve)
        {
            IOMsg theIMsg = new IOMsg();
            theIMsg.Id = UniqueIdCreater.Instance.getUniqueId();

            IODataMessage ioDataMsg1 = new IODataMessage();
            ioDataMsg1.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
            ioDataMsg1.LogicalId = feedingValve.LogicIOOnesOut;
            ioDataMsg1 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg1);
            ioDataMsg1.TheValue = (int)IO_VALUE.ON;
            theIMsg.addDataMessage(ioDataMsg1);

            IODataMessage ioDataMsg2 = new IODataMessage();
            ioDataMsg2.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
            ioDataMsg2.LogicalId = feedingValve.LogicIOTensOut;
            ioDataMsg2 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg2);
            ioDataMsg2.TheValue = (int)IO_VALUE.ON;
            theIMsg.addDataMessage(ioDataMsg2);

            IODataMessage ioDataMsg3 = new IODataMessage();
            ioDataMsg3.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
            ioDataMsg3.LogicalId = feedingValve.LogicIOHundredsOut;
            ioDataMsg3 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg3);
            ioDataMsg3.TheValue = (int)IO_VALUE.ON;
            theIMsg.addDataMessage(ioDataMsg3);


            // The group's active output is switched on together with the valve's own outputs, in
            // the same batch.
            FeedingValveGroups feedingValveGroups = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValve.FeedingValveGroup_ID).EntityObject;
            IODataMessage ioDataMsg4 = new IODataMessage();
            ioDataMsg4.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
            ioDataMsg4.LogicalId = feedingValveGroups.LogicIOFeedValveActiveOut;
            ioDataMsg4 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg4);
            ioDataMsg4.TheValue = (int)IO_VALUE.ON;
            theIMsg.addDataMessage(ioDataMsg4);

            this.executeIOMsg(theIMsg);
        }

        /// <summary>
        /// Same as openFeedingValve, with eventId set on each of the four commands.
        /// </summary>
        private void openFeedingValveAtEvent(FeedingValve feedingValve, int eventId)
        {
            IOMsg theIMsg = new IOMsg();
            theIMsg.Id = UniqueIdCreater.Instance.getUniqueId();

            IODataMessage ioDataMsg1 = new IODataMessage();
            ioDataMsg1.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
            ioDataMsg1.LogicalId = feedingValve.LogicIOOnesOut;
            ioDataMsg1 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg1);
            ioDataMsg1.TheValue = (int)IO_VALUE.ON;
            ioDataMsg1.EventID = eventId;
            theIMsg.addDataMessage(ioDataMsg1);

            IODataMessage ioDataMsg2 = new IODataMessage();
            ioDataMsg2.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
            ioDataMsg2.LogicalId = feedingValve.LogicIOTensOut;
            ioDataMsg2 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg2);
            ioDataMsg2.TheValue = (int)IO_VALUE.ON;
            ioDataMsg2.EventID = eventId;
            theIMsg.addDataMessage(ioDataMsg2);

            IODataMessage ioDataMsg3 = new IODataMessage();
            ioDataMsg3.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
            ioDataMsg3.LogicalId = feedingValve.LogicIOHundredsOut;
            ioDataMsg3 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg3);
            ioDataMsg3.TheValue = (int)IO_VALUE.ON;
            ioDataMsg3.EventID = eventId;
            theIMsg.addDataMessage(ioDataMsg3);


            FeedingValveGroups feedingValveGroups = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValve.FeedingValveGroup_ID).EntityObject;
            IODataMessage ioDataMsg4 = new IODataMessage();
            ioDataMsg4.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
            ioDataMsg4.LogicalId = feedingValveGroups.LogicIOFeedValveActiveOut;
            ioDataMsg4 = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMsg4);
            ioDataMsg4.TheValue = (int)IO_VALUE.ON;
            ioDataMsg4.EventID = eventId;
            theIMsg.addDataMessage(ioDataMsg4);

            // One executeIOMsg call sends all four ON commands together.
            this.executeIOMsg(theIMsg);
        }
        #endregion
    }
}
