/*
 * Holds one report from the CAN IO interface as a type tag plus the fields that type uses, and
 * forwards it to IOMessageHandler. The constructors set the type and, at most, either an IOMsg or
 * an event id. The module id, interface id, error code and sub code are set through properties
 * after construction. sendMessage acts on the two error types and the two event types; any other
 * type does nothing there.
 */
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;

namespace Lanrarex.Ixvario.PDBServer.ServiceInterface
{
    /// <summary>
    /// One report of the CAN IO interface, queued by IOServiceInterface and handled on its consumer thread.
    /// </summary>
    public class QueueItem
    {
        private QUEUE_ITEM_TYPE queueItemType;
        private IOMsg msg;
        private int eventId;
        private int moduleId;
        private int canInterfaceId;
        private int errorCode;
        /// <summary>
        /// Starts empty rather than null, so a module error without a sub code is forwarded as "".
        /// </summary>
        private string subCode = "";

        public QueueItem(QUEUE_ITEM_TYPE queueItemType)
        {
            this.queueItemType = queueItemType;
        }

        public QueueItem(QUEUE_ITEM_TYPE queueItemType, IOMsg msg)
        {
            this.queueItemType = queueItemType;
            this.msg = msg;
        }

        public QueueItem(QUEUE_ITEM_TYPE queueItemType, int eventId)
        {
            this.queueItemType = queueItemType;
            this.eventId = eventId;
        }

        public QUEUE_ITEM_TYPE QueueItemType
        {
            get { return queueItemType; }
        }

        public IOMsg Msg
        {
            get { return msg; }
        }

        public int EventId
        {
            get { return eventId; }
        }

        /// <summary>
        /// Used by ERROR_ON_MODULE; it has no constructor parameter and stays 0 unless set.
        /// </summary>
        public int ModuleId
        {
            get { return moduleId; }
            set { moduleId = value; }
        }

        public int CANInterfaceId
        {
            get { return canInterfaceId; }
            set { canInterfaceId = value; }
        }

        public int ErrorCode
        {
            get { return errorCode; }
            set { errorCode = value; }
        }

        public string SubCode
        {
            get { return subCode; }
            set { subCode = value; }
        }

        /// <summary>
        /// Hands the error and event reports on to IOMessageHandler.
        /// </summary>
        public void sendMessage()
        {
            switch (queueItemType)
            {
                case QUEUE_ITEM_TYPE.ERROR_ON_IOMODULE_INTERFACE:
                    // Interface errors pass no sub code, even if one was set.
                    IOMessageHandler.Instance.errorOnCANInterface(canInterfaceId, errorCode);
                    break;
                case QUEUE_ITEM_TYPE.ERROR_ON_MODULE:
                    IOMessageHandler.Instance.errorOnModule(moduleId, errorCode, subCode);
                    break;
                case QUEUE_ITEM_TYPE.EVENT_ON_CAN_SUCCEEDED:
                    // eventId is 0 unless the event constructor was used.
                    IOMessageHandler.Instance.eventOnCANSucceeded(eventId);
                    break;
                case QUEUE_ITEM_TYPE.EVENT_ON_CAN_FAILED:
                    IOMessageHandler.Instance.eventOnCANFailed(eventId);
                    break;
            }
        }
    }
}
