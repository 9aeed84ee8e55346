/*
 * Moves I/O and CAN notifications from their callers onto a single worker thread. Each public
 * method wraps a notification in a QueueItem and enqueues it under the queue's SyncRoot lock, then
 * returns without waiting for it to be handled. The worker thread starts when the singleton is
 * first built, takes items out one at a time in the order they were enqueued, and dispatches each
 * by type. Depending on the type, it either logs the item and calls its sendMessage, or passes the
 * item's message to IOMessageHandler. Exceptions are logged, and the loop goes on.
 */
using System;
using System.Threading;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;

namespace Lanrarex.Ixvario.PDBServer.ServiceInterface
{
    public class IOServiceInterface
    {
        /// <summary>
        /// Created on first access to Instance; creating it also starts the worker thread.
        /// </summary>
        private static IOServiceInterface instance;
        /// <summary>
        /// Runs eatFromMessageQueue in an endless loop; no code here stops or joins it.
        /// </summary>
        private Thread eatFromMessageQueueThread;
        /// <summary>
        /// Shared by every producer and the single consumer; every Enqueue and Dequeue in this
        /// class holds SyncRoot.
        /// </summary>
        private Queue messageQueue = new Queue();

        /// <summary>
        /// Private so that the only instance comes from Instance; starting the thread here means
        /// queued items are drained from the moment the singleton exists.
        /// </summary>
        private IOServiceInterface()
        {
            eatFromMessageQueueThread = new Thread(new ThreadStart(eatFromMessageQueue));
            eatFromMessageQueueThread.Name = "IOServiceIF_EatQ";
            eatFromMessageQueueThread.Start();
        }

        /// <summary>
        /// Polls the queue and handles at most one item per pass, so items are processed strictly
        /// one after another.
        /// </summary>
        private void eatFromMessageQueue()
        {
            QueueItem item = null;
            while (true)
            {
                try
                {
                    // Only the dequeue is done under the lock; handling happens outside it, so
                    // producers can keep enqueueing while an item is processed.
                    lock (messageQueue.SyncRoot)
                    {
                        if (messageQueue.Count > 0)
                        {
                            item = (QueueItem)messageQueue.Dequeue();
                        }
                    }
                    if (item != null)
                    {
                        sendMessageFromCan(item);
                        // Cleared so that a later pass that finds the queue empty does not handle
                        // the same item again.
                        item = null;
                    }
                    else
                    {
                        // When the queue is empty, it waits 5 ms before checking again, so a newly
                        // queued item can sit for about that long before it is handled.
                        Thread.Sleep(5);
                    }
                }
                catch (Exception ex)
                {
                    // Catching here keeps the worker thread alive after any failure; the failed
                    // item is not retried.
                    LogToFile.Instance.logALineToFile(ex.Message, false);
                    LogToFile.Instance.logALineToFile(ex.StackTrace, false);
                }
            }
        }

        /// <summary>
        /// Chooses what to do from QueueItemType; a type with no case below passes through without
        /// any action.
        /// </summary>
        private void sendMessageFromCan(QueueItem queueItem)    
        {
            try
            {
                switch (queueItem.QueueItemType)
                {
                    // The CAN-interface error, module error and CAN-event cases each log a line
                    // and then let the item send its own message via sendMessage.
                    case QUEUE_ITEM_TYPE.ERROR_ON_IOMODULE_INTERFACE:
                        {
                            LogToFile.Instance.logALineToFile("***ErrorOnCAN*** " +
                                        "CANInterfaceId " + queueItem.CANInterfaceId + ", errorCode " + queueItem.ErrorCode, true);

                            queueItem.sendMessage();
                            break;
                        }
                    case QUEUE_ITEM_TYPE.ERROR_ON_MODULE:
                        {
                            LogToFile.Instance.logALineToFile("***ErrorOnModule*** " +
                                        "moduleId : " + queueItem.ModuleId + "; " +
                                        "errorCode : " + queueItem.ErrorCode + "**", true);
                            
                            queueItem.sendMessage();
                            break;
                        }
                    case QUEUE_ITEM_TYPE.EVENT_ON_CAN_FAILED:
                        {
                            LogToFile.Instance.logALineToFile("*** Event FAILED : " + queueItem.EventId + "***", true);

                            queueItem.sendMessage();
                            break;
                        }
                    case QUEUE_ITEM_TYPE.EVENT_ON_CAN_SUCCEEDED:
                        {
                            LogToFile.Instance.logALineToFile("*** Event SUCCEEDED : " + queueItem.EventId + "***", false);

                            queueItem.sendMessage();
                            break;
                        }
                    // The IO action cases do not call sendMessage; they hand the IOMsg on to the
                    // matching IOMessageHandler method on this thread.
                    case QUEUE_ITEM_TYPE.IO_ACTION_FAILED:
                        {
                            LogToFile.Instance.logALineToFile("*** IO action failed : msg.Id = " + queueItem.Msg.Id + " ***", false);
                            IOMessageHandler.Instance.IOActionFailed(queueItem.Msg);
                            break;
                        }
                    case QUEUE_ITEM_TYPE.IO_ACTION_SUCCEEDED:
                        {
                            IOMessageHandler.Instance.IOActionPerformed(queueItem.Msg);
                            break;
                        }
                    case QUEUE_ITEM_TYPE.LOGICAL_UNIT_CHANGED:
                        {
                            IOMessageHandler.Instance.logicalUnitChanged(queueItem.Msg);
                            break;
                        }
                    // Accepted without any logging or forwarding.
                    case QUEUE_ITEM_TYPE.SEND_WRITE_PULSE:
                        {
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.Message, false);
                LogToFile.Instance.logALineToFile(ex.StackTrace, false);
            }
        }

        /// <summary>
        /// On the first call, it constructs the instance, which starts the worker thread; later
        /// calls return the same object.
        /// </summary>
        public static IOServiceInterface Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new IOServiceInterface();
                }
                return instance;
            }
        }

        /// <summary>
        /// The enqueue methods only record what happened; the handling runs later on the worker
        /// thread.
        /// </summary>
        public void IOActionFailed(IOMsg msg)
        {
            lock (messageQueue.SyncRoot)
            {
                messageQueue.Enqueue(new QueueItem(QUEUE_ITEM_TYPE.IO_ACTION_FAILED, msg));
            }
        }

        public void logicalUnitChanged(IOMsg msg)
        {
            lock (messageQueue.SyncRoot)
            {
                messageQueue.Enqueue(new QueueItem(QUEUE_ITEM_TYPE.LOGICAL_UNIT_CHANGED, msg));
            }
        }

        public void IOActionPerformed(IOMsg msg)
        {
            lock (messageQueue.SyncRoot)
            {
                messageQueue.Enqueue(new QueueItem(QUEUE_ITEM_TYPE.IO_ACTION_SUCCEEDED, msg));
            }
        }

        public void eventOnCANSucceeded(int eventId)
        {
            lock (messageQueue.SyncRoot)
            {
                messageQueue.Enqueue(new QueueItem(QUEUE_ITEM_TYPE.EVENT_ON_CAN_SUCCEEDED, eventId));
            }
        }

        public void eventOnCANFailed(int eventId)
        {
            lock (messageQueue.SyncRoot)
            {
                messageQueue.Enqueue(new QueueItem(QUEUE_ITEM_TYPE.EVENT_ON_CAN_FAILED, eventId));
            }
        }

        /// <summary>
        /// Fills the item before taking the lock, so the lock is held only for the Enqueue itself.
        /// SubCode is stored on the item, but the module error log line does not include it.
        /// </summary>
        public void errorOnModule(int moduleId, int errorCode, string subCode)
        {
            QueueItem item = new QueueItem(QUEUE_ITEM_TYPE.ERROR_ON_MODULE);

            item.ModuleId = moduleId;
            item.ErrorCode = errorCode;
            item.SubCode = subCode;

            lock (messageQueue.SyncRoot)
            {
                messageQueue.Enqueue(item);
            }            
        }

        /// <summary>
        /// Writes to the CAN log right away on the caller's thread; subCode appears only in that
        /// line and is not copied to the queued item.
        /// </summary>
        public void errorOnCANInterface(int CANInterfaceId, int errorCode, string subCode)
        {
            LogToFile.Instance.LogALineToCANlog("errorOnCANInterface: " + "CANInterfaceId=" + CANInterfaceId + 
                " errorCode=" + errorCode + " subCode=" + subCode, false);
            QueueItem item = new QueueItem(QUEUE_ITEM_TYPE.ERROR_ON_IOMODULE_INTERFACE);

            item.CANInterfaceId = CANInterfaceId;
            item.ErrorCode = errorCode;

            lock (messageQueue.SyncRoot)
            {
                messageQueue.Enqueue(item);
            }
        }
    }
}
