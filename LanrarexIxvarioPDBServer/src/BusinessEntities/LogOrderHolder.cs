using System;
using System.Collections;
using System.Data.Common;
using System.Diagnostics;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    ///     Summary description for LogOrderHolber.
    /// </summary>
    public class LogOrderHolder
    {
        //******************private vars***************************************
        private static LogOrderHolder instance;
        //******************Get instance of the Databaseaccess class***********
        //******************Get database statements
        private LoadStatements loadStatement = new LoadStatements();
        private InsertStatements insertStatement = new InsertStatements();
        private UpdateStatements updateStatement = new UpdateStatements();
        private DeleteStatements deleteStatement = new DeleteStatements();
        //******************Get logOrder entity objects from hashtable*********
        private Hashtable logOrderHT = new Hashtable();
        //******************the process controller of this machine*************
        private ProcessController thisMachine = ProcessControllerHolder.Instance.ThisMachine;


        //******************constructor****************************************
        private LogOrderHolder() { }

        /**
         * Get instance of the LogOrderHolder class
         * Singleton-pattern
         */

        public static LogOrderHolder Instance
        {
            get
            {
                if (instance == null)
                {
                    // Construction reads ProcessControllerHolder.Instance.ThisMachine once into
                    // thisMachine. The process controller must already be set up before the first
                    // access to Instance, and later changes to ThisMachine are not picked up by
                    // the insert methods.
                    instance = new LogOrderHolder();
                }
                return instance;
            }
        }

        //******************LogOrder-methodes**********************************
        //******************get method*****************************************
        /***************************************************
         * Get all logOrders in the logOrderHashtable
		* ************************************************/
        public BusinessEntities.Result getAllLogOrders()
        {
            // Orders are listed in ascending key order, which is the order id. Any failure gives
            // HASHTABLE_FAILURE with a null list.
            lock (Lanrarex.Ixvario.PDBServer.BusinessEntities.DatabaseLock.Instance)
            {
                //create a new Result-object
                Result tmp = new Result();
                try
                {
                    //create a new entity object that should hold all the log-orders
                    BusinessEntities.LogOrderList_Adv logOrderList = new BusinessEntities.LogOrderList_Adv();

                    //*****Sorting***********
                    //Create a SortedList and populate it with the elements of the Dictionary.
                    SortedList sortedList = new SortedList();
                    IDictionaryEnumerator hashtableEnumerator = logOrderHT.GetEnumerator();
                    //Populate the new SortedList
                    while (hashtableEnumerator.MoveNext())
                    {
                        sortedList.Add(hashtableEnumerator.Key, hashtableEnumerator.Value);
                    }
                    hashtableEnumerator = sortedList.GetEnumerator();
                    //***********************
                    //*****Sorted orderlist***********
                    while (hashtableEnumerator.MoveNext())
                    {
                        logOrderList.Add((BusinessEntities.LogOrder)hashtableEnumerator.Value);
                    }
                    //*****************************
                    //set that everything is fine
                    tmp.setResult(true, logOrderList);
                }
                catch (Exception ex)
                {
                    ex = ex;
                    tmp.setResult(false, null);
                    tmp.ErrorCode = BusinessEntities.ERROR_CODE.HASHTABLE_FAILURE;
                    return tmp;
                }
                //return object to consumer
                return tmp;
            }//end lock
        }//--end method getAllLogOrders


        /**
         * Get the log-order with id log-order
         */

        public Result getLogOrder(int orderId)
        {
            //create a new result-object
            Result tmp = new Result();
            //get the log-order from the log-order hashtable by id log-order
            LogOrder tmpLogOrder = (LogOrder)logOrderHT[orderId];
            //if the log-order is null
            if (tmpLogOrder == null)
            {
                //set the error code that the log-order-id was not found
                tmp.setResult(false, null);
                tmp.ErrorCode = BusinessEntities.ERROR_CODE.LOG_ORDER_ID_NOT_FOUND;
            }
            else
            {
                //set that the log-order object was found
                tmp.setResult(true, tmpLogOrder);
            }
            //return object to consumer
            return tmp;
        }//--end getLogOrder


        /**
         * This methode is used to get the next order for execution on a plant.
         */
        public Result getOrderForExecution(Lanrarex.Ixvario.PDBServer.BusinessEntities.LOG_ORDER_STATUS status)
        {
            // If no order has the status, the result is false with a null entity and no error
            // code. The error code is set only when an exception occurs.
            lock (Lanrarex.Ixvario.PDBServer.BusinessEntities.DatabaseLock.Instance)
            {
                //Create "Result"-object
                Result tmp = new Result();
                LogOrder logOrder;

                try
                {
                    //Create a SortedList and populate it with the elements of the Dictionary.
                    SortedList sortedList = new SortedList();
                    foreach (DictionaryEntry de in logOrderHT)
                    {
                        sortedList.Add(de.Key, de.Value);
                    }

                    //There is only a next order if there are rows in the logOrder table in the pccs database
                	logOrder = null;
                    // The SortedList is keyed by the table key, so orders are visited in ascending
                    // id order. The first order with a matching status is the one with the lowest
                    // id; Priority is not consulted here.
                    foreach (LogOrder lo in sortedList.Values)
                    {
                        logOrder = lo;
                        if (logOrder.Status == status) break;			//finds first logOrder with correct status, the first is with highest priority
                        else logOrder = null;
                    }
                	
                }
                catch (Exception e)
                {
                	e = e;
                    tmp.setResult(false, null);
            		tmp.ErrorCode = BusinessEntities.ERROR_CODE.LOG_ORDER_ID_NOT_FOUND;
                    return tmp;
                }//--end try/catch

                //If there is a logOrder it is to be set in the result-object, else it is not set
                if (logOrder != null)
                    tmp.setResult(true, logOrder);
                else
                    tmp.setResult(false, logOrder);
            
                //return the result-object
                return tmp;
            }//end lock
        }//--end method getOrderForExecution
        //**********************************getAllLogorderContentbatches-method**********
        public System.Collections.ArrayList getAllLogorderContentBatches()
        {
            // An order whose mix batch cannot be found in the batch table is skipped. A component
            // whose component batch cannot be found is left out of its content batch. Any
            // exception returns null, which differs from an empty list meaning no content batches.
            lock (Lanrarex.Ixvario.PDBServer.BusinessEntities.DatabaseLock.Instance)
            {
                System.Collections.ArrayList contentBatchAL = new System.Collections.ArrayList();

                try
                {
                    IDictionaryEnumerator hashtableEnumerator = logOrderHT.GetEnumerator();
                    LogOrder logOrder = null;
                    Result result = null;
                    Batch batch;
                    Batch tmp;
                    while (hashtableEnumerator.MoveNext())
                    {
                        logOrder = (LogOrder)hashtableEnumerator.Value;
                        // The mix batch is looked up under this machine's id, while each component
                        // batch below is looked up under the PC id stored on its batch-consist-of
                        // row.
                        result = BatchHolder.Instance.getBatchFromBatchHT(logOrder.IfMixesId, ProcessControllerHolder.Instance.ThisMachine.Id);
                        if (result.Succeed == true)
                        {
                            batch = (Batch)result.EntityObject;
                            ContentBatch cb = new ContentBatch(batch.BatchNo, 0, batch.Ana_v_1, batch.Ana_v_2, batch.Ana_v_3, batch.Ana_v_4, batch.Ana_v_5, batch.Ana_v_6, batch.Ana_v_7, batch.Ana_v_8, batch.Ana_v_9, batch.Ana_v_10, batch.Ana_v_11, batch.Ana_v_12, batch.ActualFermPercent);
                            cb.PipeSegmentType = PIPE_SEGMENT_TYPE.STANDARD;
                            IDictionaryEnumerator enumerator = batch.BatchConsistOfHT.GetEnumerator();

                            while (enumerator.MoveNext())
                            {
                                BatchConsistOf bco = (BatchConsistOf)enumerator.Value;
                                ContentBatchConsistOf cbco = new ContentBatchConsistOf();
                                cbco.ContentBatchNo = batch.BatchNo;
                                cbco.CalculatedKg = bco.CalculatedAmount;
                                Component component = (Component)ComponentHolder.Instance.getComponent(bco.FK_Component_ID).EntityObject;
                                cbco.Name = component.Name;
                                cbco.ComponentId = component.Id;
                                cbco.ComponentType = component.ComponentType;
                                result = BatchHolder.Instance.getBatchFromBatchHT(bco.FK_ComponentBatch_ID, bco.RemotePcId);
                                if (result.Succeed == true)
                                {
                                    tmp = (Batch)result.EntityObject;
                                    cbco.Ana_v_1 = tmp.Ana_v_1;
                                    cbco.Ana_v_2 = tmp.Ana_v_2;
                                    cbco.Ana_v_3 = tmp.Ana_v_3;
                                    cbco.Ana_v_4 = tmp.Ana_v_4;
                                    cbco.Ana_v_5 = tmp.Ana_v_5;
                                    cbco.Ana_v_6 = tmp.Ana_v_6;
                                    cbco.Ana_v_7 = tmp.Ana_v_7;
                                    cbco.Ana_v_8 = tmp.Ana_v_8;
                                    cbco.Ana_v_9 = tmp.Ana_v_9;
                                    cbco.Ana_v_10 = tmp.Ana_v_10;
                                    cbco.Ana_v_11 = tmp.Ana_v_11;
                                    cbco.Ana_v_12 = tmp.Ana_v_12;

                                    cbco.ActualKg = bco.ComponentAmount;

                                    cb.BatchConsistOfAL.Add(cbco);
                                }
                            }

                            contentBatchAL.Add(cb);
                        }
                    }// end while
                }//--end try
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.Message + " " + e.StackTrace, true);
                    return null;
                }//--end try/catch

                return contentBatchAL;
            }//--end lock
        }//--end method getAllLogorderContentBatches


        /**
  * Is there an open dry feed order that should be transfer now 
  */
        public bool doesAnActiveDryFeedOrderExist(Lanrarex.Ixvario.PDBServer.BusinessEntities.DF_DELIVERY_FOR deliveryFor, int deliveryPlantId, int receiverId)
        {

            // WAITING is not in the list of active statuses, and neither are FINISHED or
            // UNFINISHED. Any exception is rethrown to the caller after the lock is released.
            lock (Lanrarex.Ixvario.PDBServer.BusinessEntities.DatabaseLock.Instance)
            {
                LogToFile.Instance.logALineToFile("doesDryFeedOrderExist...", true);
               
                try
                {
                    foreach (LogOrder logOrder in logOrderHT.Values)
                    {
                        if (logOrder.OrderType == deliveryFor && logOrder.DeliveryPlantId == deliveryPlantId && logOrder.ReceiverId == receiverId)
                        {
                            if (logOrder.Status == BusinessEntities.LOG_ORDER_STATUS.WAITING_FOR_MIXTURE_OR_IN_MIXING ||
                                logOrder.Status == BusinessEntities.LOG_ORDER_STATUS.WAITING_FOR_TRANSFER ||
                                logOrder.Status == BusinessEntities.LOG_ORDER_STATUS.TRANSFERING ||
                                logOrder.Status == BusinessEntities.LOG_ORDER_STATUS.WAITING_FOR_DELIVERY ||
                                logOrder.Status == BusinessEntities.LOG_ORDER_STATUS.AWAITING_MIXING)
                            {
                            	return true;	//order found
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                	e = e;
                    throw;
                }//--end try/catch
                

            }//--end lock
            return false;	//no active order found
        }//--end method doesAnActiveDryFeedOrderExist


        /* Get the next dryfeed order for execution for a mill plant
         */
        public Result getDryfeedOrdersForExecution(
            Lanrarex.Ixvario.PDBServer.BusinessEntities.DF_DELIVERY_FOR deliveryFor, 
            int deliveryPlantId, 
            Lanrarex.Ixvario.PDBServer.BusinessEntities.DF_ORDER_FOR orderFor,			// fra ventil eller fra skala eller hele systemet?
            int receiverIdFrom,
            int receiverIdTo)												// spænd af silo/kopi for denne plantType
        {
            // There is no status filter here. Every order for this delivery type and plant whose
            // receiver id lies in the inclusive range is returned, in ascending id order. A
            // failure returns LOG_ORDER_ID_NOT_FOUND rather than an empty list.
            Result result = new Result();
            ArrayList logOrderList = new ArrayList();

            lock (Lanrarex.Ixvario.PDBServer.BusinessEntities.DatabaseLock.Instance)
            {
                LogToFile.Instance.logALineToFile("getDryfeedOrderForExecution...", true);
                
                try
                {
                    // The capacity is only the starting size; the list grows as needed.
                    SortedList sortedList = new SortedList(null, 20);

                    //Sort the entities. The orderId is primary and the reveicerId is secondary sort key
                    foreach (LogOrder logOrder in logOrderHT.Values)
                    {
                        if (logOrder.OrderType == deliveryFor && 
                            logOrder.DeliveryPlantId == deliveryPlantId && 
                            logOrder.ReceiverId >= receiverIdFrom && 
                            logOrder.ReceiverId <= receiverIdTo) 
                        {
                            // Scale id 0 marks an order as a valve order and any other value as a
                            // scale order. Any orderFor value other than SCALE or VALVE matches
                            // nothing and gives an empty list.
                            if (
                                (orderFor == DF_ORDER_FOR.SCALE && logOrder.ScaleId != 0) ||
                                (orderFor == DF_ORDER_FOR.VALVE && logOrder.ScaleId == 0)
                                )
                            {
                                sortedList.Add(new DryFeedOrder(logOrder.ReceiverId, logOrder.Id), logOrder);
                            }
                            
                        }
                    }

                    //Output the sorted entities
                    foreach (LogOrder logOrder in sortedList.Values)
                    {
                        logOrderList.Add(logOrder);
                    }

                    result.setResult(true, logOrderList);

                }
                catch (Exception e)
                {
                    result.setResult(false, null);
                    result.ErrorCode = BusinessEntities.ERROR_CODE.LOG_ORDER_ID_NOT_FOUND;
                }//--end try/catch

                
            }//--end lock            
            return result;
        }//--end method getDryfeedOrderForExecution

        /* Get a dryfeed orders for transfer prioreret using receiverIdId but first finished. 
         * 1. Order found for transfer otherwise searh after order finished and transfer 
         */
        public Result getDryfeedOrdersForTransfer()
        {
            // Returns every order in WAITING_FOR_TRANSFER from all plants and receivers, in
            // ascending id order. An empty list with success means nothing is waiting.
            Result result = new Result();
            ArrayList logOrderList = new ArrayList();

            lock (Lanrarex.Ixvario.PDBServer.BusinessEntities.DatabaseLock.Instance)
            {
                try
                {
                    SortedList sortedList = new SortedList(null, 50);

                    //Sort the entities. The orderId is primary and the reveicerId is secondary sort key
                    foreach (LogOrder logOrder in logOrderHT.Values)
                    {
                        if (logOrder.Status == BusinessEntities.LOG_ORDER_STATUS.WAITING_FOR_TRANSFER )
                        {
                            sortedList.Add(new DryFeedOrder(logOrder.ReceiverId, logOrder.Id), logOrder);
                        }
                    }

                    
                    //Output the sorted entities
                    foreach (LogOrder logOrder in sortedList.Values)
                    {
                        logOrderList.Add(logOrder);
                    }                    
                    
                    result.setResult(true, logOrderList);
                    
                }
                catch (Exception e)
                {
                    result.setResult(false, null);
                    result.ErrorCode = BusinessEntities.ERROR_CODE.LOG_ORDER_ID_NOT_FOUND;
                }//--end try/catch

                
            }//--end lock
            return result;                        
        }//--end method getDryfeedOrderForTransfer

        /* Get a dryfeed orders for delivery, prioreret using receiverIdId but first finished. 
* 1. Order found for transfer otherwise searh after order finished and transfer 
*/
        public Result getDryfeedOrdersForDelivery(int deliveryplantId, int fromId, int toId)
        {
            // Returns orders in WAITING_FOR_DELIVERY for one delivery plant and an inclusive
            // receiver range, in ascending id order.
            Result result = new Result();
            ArrayList logOrderList = new ArrayList();

            lock (Lanrarex.Ixvario.PDBServer.BusinessEntities.DatabaseLock.Instance)
            {
                try
                {
                    SortedList sortedList = new SortedList(null, 999);

                    //Sort the entities. The orderId is primary and the reveicerId is secondary sort key
                    foreach (LogOrder logOrder in logOrderHT.Values)
                    {
                        if (logOrder.DeliveryPlantId == deliveryplantId && logOrder.ReceiverId >= fromId && logOrder.ReceiverId <= toId &&
                            logOrder.Status == BusinessEntities.LOG_ORDER_STATUS.WAITING_FOR_DELIVERY)
                        {
                            sortedList.Add(new DryFeedOrder(logOrder.ReceiverId, logOrder.Id), logOrder);
                        }
                    }


                    //Output the sorted entities
                    foreach (LogOrder logOrder in sortedList.Values)
                    {
                        logOrderList.Add(logOrder);
                    }

                    result.setResult(true, logOrderList);

                }
                catch (Exception e)
                {
                    result.setResult(false, null);
                    result.ErrorCode = BusinessEntities.ERROR_CODE.LOG_ORDER_ID_NOT_FOUND;
                }//--end try/catch


            }//--end lock
            return result;
        }//--end method getDryfeedOrdersForDelivery

        /**
        * request a specific dry feed log order. 
        * 
      */
        public Result getDryFeedLogOrder(int receiverId, LOG_ORDER_STATUS status)
        {
            // Hashtable enumeration order is unspecified, so when several orders match, which one
            // is returned is not fixed. If none matches, the Result is returned as constructed.
            // Exceptions are logged and also give that untouched Result.
            Result result = new Result();

            lock (Lanrarex.Ixvario.PDBServer.BusinessEntities.DatabaseLock.Instance)
            {                
                try
                {
                    foreach (LogOrder logOrder in logOrderHT.Values)
                    {
                        if (logOrder.ReceiverId == receiverId && logOrder.Status == status)
                        {
                        	result.setResult(true, logOrder);
                        	break;
                        }
                    }
                }
				catch (Exception e)
				{
					LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
				}//--end try
            }//--end lock

			return result;
        }//--end method getDryFeedLogOrder

        /**
         * This methode is used to get the next mill order for execution on a mill plant.
         * Is used for dryfeed and mechfeed orders.
         */
        public Result getMillOrderForExecution(BusinessEntities.LOG_ORDER_STATUS status, int mixSiloFrom, int mixSiloTo, int scaleId)
        {
            // When no order matches, the result is false with a null entity and no error code.
            // LOG_ORDER_ID_NOT_FOUND is set only when an exception occurs.
            lock (Lanrarex.Ixvario.PDBServer.BusinessEntities.DatabaseLock.Instance)
            {
                LogToFile.Instance.logALineToFile("getMillOrderForExecution...Scale id: " + scaleId, true);

                //Create "Result"-object
                Result tmp = new Result();
                LogOrder logOrder = null;
                LogOrderHolder.MillOrder millOrder = null;
                LogOrder returnLogOrder;

                try
                {
                    //Create a SortedList and populate it with the elements of the Dictionary.
                    SortedList sortedList = new SortedList(null, 20);
                    //Add logOrder with status, selected mixsilos, and the wanted scaleId
                    foreach (DictionaryEntry de in logOrderHT)
                    {
                        logOrder = (LogOrder)de.Value;
                        // The scale id must match exactly and the mix silo must lie in the
                        // inclusive range mixSiloFrom..mixSiloTo.
                        if (logOrder.Status == status &&
                            logOrder.SiloId >= mixSiloFrom && logOrder.SiloId <= mixSiloTo &&
                            logOrder.ScaleId == scaleId)
                        {
                            millOrder = new LogOrderHolder.MillOrder(logOrder.Priority, logOrder.Id);
                            //Use the MillOrder here for sorting orders which might have same priority
                            sortedList.Add(millOrder, de.Value);
                        }
                    }

					
                    //There is only a next order if there are rows in the logOrder table in the pccs database
                    returnLogOrder = null;
                    if (sortedList.Count > 0)
                    {
                        //UPDATE: return the logOrder with highest priority (by index 0)
                        returnLogOrder = (LogOrder)sortedList.GetByIndex(0); 
                    }

                }
                catch (Exception ex)
                {
                    ex = ex;
                    tmp.setResult(false, null);
                    tmp.ErrorCode = BusinessEntities.ERROR_CODE.LOG_ORDER_ID_NOT_FOUND;
                    return tmp;
                }//--end try/catch

                //If there is a logOrder = result is success
                if (returnLogOrder != null)
                {
                    tmp.setResult(true, returnLogOrder);
                }
                else
                {
                    tmp.setResult(false, returnLogOrder);
                }

                //return the result-object
                return tmp;
            }//end lock
        }//--end method getMillOrderForExecution

        /**
         * This methode is used to get the next order for execution on a plant for a certain remote tank and pc
         */
        public Result getOrderForExecution(int forRemoteTank, int forRemotePcId, int atLocalScale, LOG_ORDER_STATUS status)
        {
            lock (Lanrarex.Ixvario.PDBServer.BusinessEntities.DatabaseLock.Instance)
            {
                //Create "Result"-object
                Result tmp = new Result();
                LogOrder logOrder;

                try
                {
                    //Create a SortedList and populate it with the elements of the Dictionary.
                    SortedList sortedList = new SortedList();
                    foreach (DictionaryEntry de in logOrderHT)
                    {
                        sortedList.Add(de.Key, de.Value);
                    }

                    //There is only a next order if there are rows in the logOrder table in the pccs database
                    logOrder = null;
                    // Orders are visited in ascending id order, so among the orders that match all
                    // four fields the one with the lowest id is returned.
                    foreach (LogOrder lo in sortedList.Values)
                    {
                        logOrder = lo;
                        if (logOrder.ScaleIdClient == forRemoteTank && logOrder.PcIdClient == forRemotePcId && logOrder.ScaleId == atLocalScale && logOrder.Status == status) 
                            break;			//finds first logOrder with correct status,tank,pc, the first is with highest priority
                        else
                            logOrder = null;
                    }

                }
                catch (Exception e)
                {
                    e = e;
                    tmp.setResult(false, null);
                    tmp.ErrorCode = BusinessEntities.ERROR_CODE.LOG_ORDER_ID_NOT_FOUND;
                    return tmp;
                }//--end try/catch

                //If there is a logOrder it is to be set in the result-object, else it is not set
                if (logOrder != null)
                    tmp.setResult(true, logOrder);
                else
                    tmp.setResult(false, logOrder);

                //return the result-object
                return tmp;
            }//end lock
        }//--end method getOrderForExecution

        /**
         * Look in the logOrder queue and find out the queue position of a logOrder
         */

        public int getQueuePosition(int orderId)
        {
            int queuePos = 0;

            lock (Lanrarex.Ixvario.PDBServer.BusinessEntities.DatabaseLock.Instance)
            {
                //Create a SortedList and populate it with the elements of the Dictionary.
                //This will take the elements into order by prio related to logId
                //like 1-1-1-2-2-2-2-3-3 etc
                SortedList sortedList = new SortedList();
                foreach (DictionaryEntry de in logOrderHT)
                {
                    sortedList.Add(de.Key, de.Value);
                }

                // Orders are walked in ascending id order. Every order before the target that is
                // neither FINISHED nor UNFINISHED adds one. Example: ids 3 (FINISHED), 5
                // (WAITING), 8 (target) give position 1. If orderId is not in the table, the
                // result is the count of all active orders.
                foreach (LogOrder lo in sortedList.Values)
                {
                    if (lo.Id == orderId) break;
                    if (lo.Status != BusinessEntities.LOG_ORDER_STATUS.FINISHED &&
                        lo.Status != BusinessEntities.LOG_ORDER_STATUS.UNFINISHED)
                        queuePos = queuePos + 1;
                }
            }//--end lock
            return queuePos;
        }//--end method getQueuePosition

        //****************set methods*****************************************
        /**
         * Loads all orders from the pccs-database
         */
        public bool loadLogOrders()
        {
            lock (Lanrarex.Ixvario.PDBServer.BusinessEntities.DatabaseLock.Instance)
            {
                try
                {
                    //Get all orders from the pccs-database
                    logOrderHT = loadStatement.loadAllLogOrders();
                }//--end try
                catch (Exception e)
                {
                    e = e;
                    return false;
                }//--end try/catch

                return true;
            }//--end lock
        }//--end method loadLogOrders

        /**
         * Delete all orders from the pccs-database
         */
        public bool cleanupLogOrder()
        {
            lock (Lanrarex.Ixvario.PDBServer.BusinessEntities.DatabaseLock.Instance)
            {
                LogToFile.Instance.logALineToFile("Start of cleanupLogOrder-function.", false);
                try
                {
                    //Delete all orders from the pccs-database
                    deleteStatement.cleanupLogOrder();
                    // Order matters: database rows go first, then memory, then the reload, then
                    // the GUI. This keeps memory equal to the database before the screens are
                    // told. The lock is re-entered inside loadLogOrders, which Monitor allows for
                    // the same thread.
                    logOrderHT.Clear();

                    //load logorders corresponding to the database
                    if (!loadLogOrders())
                    {
                        LogToFile.Instance.logALineToFile("cleanupLogOrder: reload of log orders failed.", true);
                        return false;
                    }

                    //Handle cleanup in the GUI
                    GuiHelperComponent.Instance.cleanupLogOrders();
                }//--end try
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                    e = e;
                    return false;
                }//--end try/catch
                return true;
            }//--end lock
        }//--end method cleanupLogOrders


        /**
         * Replace the current log order in the hashtable with a new one, and Update GUI
        */
        public void replaceLogOrder(LogOrder newLogOrder)
        {
            LogOrder logOrder;
            lock (Lanrarex.Ixvario.PDBServer.BusinessEntities.DatabaseLock.Instance)
            {
                try
                {
                    //*****Update in hashheap********
                    logOrder = (LogOrder)logOrderHT[newLogOrder.Id];
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newLogOrder, logOrder, "Id");

                    //*****Update the Java-gui*******
                    GuiHelperComponent.Instance.updateLogOrder(logOrder);
                }
                catch (Exception e)
                {
                    e = e;
                    // Only the message carries over; the original exception type and stack trace
                    // are not kept.
                    throw new Exception(e.Message);
                }

            }//end lock
        }//--end method replaceLogOrder

        public bool doesOrderExsit(int orderId)
        {
            lock (Lanrarex.Ixvario.PDBServer.BusinessEntities.DatabaseLock.Instance)
            {
                bool isfounded = false;
                LogOrder logOrder;

                try
                {
                    logOrder = (LogOrder)logOrderHT[orderId];

                    // An order in FINISHED or UNFINISHED counts as not existing, the same as an
                    // unknown id.
                    if (logOrder != null)
                    {
                        if (logOrder.Status != BusinessEntities.LOG_ORDER_STATUS.UNFINISHED && logOrder.Status != BusinessEntities.LOG_ORDER_STATUS.FINISHED)
                        {
                            isfounded = true;
                        }
                    }
                }
                catch (Exception e)
                {
                    e = e;
                    return false;
                }
                return isfounded;
            }//--end lock
        }//--end method doesOrderExsit



        //******************methods used by other internal classes*************
        //******************set method*****************************************
        /***************************************************
         * public BusinessEntities.Result insertLogOrder(   newBatch, 
										newBatchConsistOf,
										newLogOrder,
										logEvent, transferId)
										
         * insert a new orderdata, batch, batchconsisof into the logorder	
		 * Used by both mill plant, and dryfeed system. Makes it all	
		 * ************************************************/
        public BusinessEntities.Result insertLogOrder(BusinessEntities.Batch newBatch,
                                                      BusinessEntities.LogOrder newLogOrder,
                                                      BusinessEntities.LogEvent logEvent, long transferId)
        {
            lock (Lanrarex.Ixvario.PDBServer.BusinessEntities.DatabaseLock.Instance)
            {
                //create a new result-object
                BusinessEntities.Result tmp = new BusinessEntities.Result();

                // The batch is stamped with this machine's id before the try block, so the
                // caller's batch is changed even when the insert fails.
                newBatch.RemotePcId = thisMachine.Id;

                LogOrder logOrder = new LogOrder();
                System.Collections.ArrayList relatedTableList = null;
                try
                {
                    //insert the order in the pccs-database


                    TransferId transferIdEntity = new TransferId();
                    transferIdEntity.Id = transferId;
                    transferIdEntity.TimeStamp = DateTime.Now;
					
                    //For execute order from startor
                    newBatch.ScaleId = newLogOrder.ScaleId;

                    newLogOrder.DatoTid = DateTime.Now;

                    //For centre
                    if (thisMachine.PlantType == PLANT_TYPE.CENTRAL_COUNTER)
                    {
                        // This replaces whatever status the caller put on newLogOrder. A central
                        // counter gets WAITING, and mill and dry feed plants get
                        // WAITING_FOR_MIXTURE_OR_IN_MIXING. For any other plant type the caller's
                        // status is kept.
                        newLogOrder.Status = Lanrarex.Ixvario.PDBServer.BusinessEntities.LOG_ORDER_STATUS.WAITING;
                    }
                    //For mill plant and dry feed plant
                    else if (thisMachine.PlantType == PLANT_TYPE.MILL_PLANT || thisMachine.PlantType == PLANT_TYPE.DRY_FEED_SYSTEM)
                    {
                        newLogOrder.Status = Lanrarex.Ixvario.PDBServer.BusinessEntities.LOG_ORDER_STATUS.WAITING_FOR_MIXTURE_OR_IN_MIXING;
                    }

                

   


                    relatedTableList = insertStatement.insertLogOrder_Batch(newBatch, newLogOrder, logEvent, transferIdEntity);

                    //for each relatedtable setup the hashtable
                    foreach (RelatedTable rt in relatedTableList)
                    {
                        // Table names are compared case-sensitively: "batch" is lowercase, while
                        // the other names are capitalised. The database insert happens before this
                        // loop. If an exception occurs part-way through, holders already updated
                        // in earlier iterations keep their new entries, and the method reports
                        // INSTERT_DATA_FAILURE.
                        if (rt.TableName.Equals("batch"))
                        {
                            BatchHolder.Instance.addNewMixesBatch((Batch)(rt.ReturnObject));
                        }
                        else if (rt.TableName.Equals("LogEvent"))
                        {
                            LogEventHolder.Instance.addNewLogEvent((LogEvent)(rt.ReturnObject));
                            //Send the logEvent to the GUI
                            GuiHelperComponent.Instance.insertLogEvent((LogEvent)(rt.ReturnObject));
                        }
                        else if (rt.TableName.Equals("LogOrder"))
                        {
                            // The object returned by the insert replaces the caller's order and
                            // carries the database id used as the table key. If the list holds no
                            // "LogOrder" entry, the caller's object is returned unchanged.
                            newLogOrder = (LogOrder)(rt.ReturnObject);
                            logOrderHT.Add(newLogOrder.Id, newLogOrder);

                            //Send the logOrder to the GUI
                            GuiHelperComponent.Instance.insertLogOrder(newLogOrder);
                        }
                        else if (rt.TableName.Equals("TransferId"))
                        {
                            TransferIdHolder.Instance.addNewTransferId((TransferId)(rt.ReturnObject));
                        }
                    }
                }
                catch (Exception e)
                {
                    e = e;

                    tmp.setResult(false, null);
                    tmp.ErrorCode = BusinessEntities.ERROR_CODE.INSTERT_DATA_FAILURE;

                    return tmp;
                }//--end try/catch

                //set that everything went fine
                tmp.setResult(true, newLogOrder);

                return tmp;
            }//end lock
        }//--end method insertLogOrder

        /// <summary>
        /// Same steps as insertLogOrder, except that the status on newLogOrder is never overwritten
        /// by plant type.
        /// </summary>
        public BusinessEntities.Result insertLogOrderMillPlant(BusinessEntities.Batch newBatch,
                                                     BusinessEntities.LogOrder newLogOrder,
                                                     BusinessEntities.LogEvent logEvent, long transferId)
        {
            lock (Lanrarex.Ixvario.PDBServer.BusinessEntities.DatabaseLock.Instance)
            {
                //create a new result-object
                BusinessEntities.Result tmp = new BusinessEntities.Result();

                newBatch.RemotePcId = thisMachine.Id;

                LogOrder logOrder = new LogOrder();
                System.Collections.ArrayList relatedTableList = null;
                try
                {
                    //insert the order in the pccs-database


                    TransferId transferIdEntity = new TransferId();
                    transferIdEntity.Id = transferId;
                    transferIdEntity.TimeStamp = DateTime.Now;

                    //For execute order from startor
                    newBatch.ScaleId = newLogOrder.ScaleId;

                    newLogOrder.DatoTid = DateTime.Now;


                    relatedTableList = insertStatement.insertLogOrder_Batch(newBatch, newLogOrder, logEvent, transferIdEntity);

                    //for each relatedtable setup the hashtable
                    foreach (RelatedTable rt in relatedTableList)
                    {
                        if (rt.TableName.Equals("batch"))
                        {
                            BatchHolder.Instance.addNewMixesBatch((Batch)(rt.ReturnObject));
                        }
                        else if (rt.TableName.Equals("LogEvent"))
                        {
                            LogEventHolder.Instance.addNewLogEvent((LogEvent)(rt.ReturnObject));
                            //Send the logEvent to the GUI
                            GuiHelperComponent.Instance.insertLogEvent((LogEvent)(rt.ReturnObject));
                        }
                        else if (rt.TableName.Equals("LogOrder"))
                        {
                            newLogOrder = (LogOrder)(rt.ReturnObject);
                            logOrderHT.Add(newLogOrder.Id, newLogOrder);

                            //Send the logOrder to the GUI
                            GuiHelperComponent.Instance.insertLogOrder(newLogOrder);
                        }
                        else if (rt.TableName.Equals("TransferId"))
                        {
                            TransferIdHolder.Instance.addNewTransferId((TransferId)(rt.ReturnObject));
                        }
                    }
                }
                catch (Exception e)
                {
                    e = e;

                    tmp.setResult(false, null);
                    tmp.ErrorCode = BusinessEntities.ERROR_CODE.INSTERT_DATA_FAILURE;

                    return tmp;
                }//--end try/catch

                //set that everything went fine
                tmp.setResult(true, newLogOrder);

                return tmp;
            }//end lock
        }//--end method insertLogOrderMillPlant

        /**
        * Set the status of the order order an logorder with order id orderid
        */

        public BusinessEntities.Result setOrderStatus(int orderId, BusinessEntities.LOG_ORDER_STATUS status)
        {
            lock (Lanrarex.Ixvario.PDBServer.BusinessEntities.DatabaseLock.Instance)
            {
                //Create a new Result-object
                BusinessEntities.Result tmp = new BusinessEntities.Result();
                LogOrder logOrder;

                logOrder = (LogOrder)logOrderHT[orderId];
                if (logOrder == null)
                {
                    //Set that the logOrder-id was not found
                    tmp.setResult(false, null);
                    tmp.ErrorCode = BusinessEntities.ERROR_CODE.LOG_ORDER_ID_NOT_FOUND;

                    return tmp;
                }
                else
                {
                    // The status is set on a clone, so the object in the table changes only after
                    // the database update succeeds. If the update throws, the in-memory order
                    // keeps its old status.
                    logOrder = logOrder.clone();
                    logOrder.Status = status;
                }

                //the update the db
                tmp = updateLogOrder(new Result(logOrder));

                return tmp;
            }//end lock
        }//--end method setOrderStatus

        /**
         * Update an logorder in the pccs-database and hashtable with the new logOrder
         */
        public BusinessEntities.Result updateLogOrder(BusinessEntities.Result inResult)
        {
            lock (Lanrarex.Ixvario.PDBServer.BusinessEntities.DatabaseLock.Instance)
            {
                //get the logOrder out of the Result
                BusinessEntities.LogOrder logOrder = (BusinessEntities.LogOrder)inResult.EntityObject;
                // The order is looked up by the incoming id before any database work. An unknown
                // id returns the caller's own Result set to false, without touching the database.
                BusinessEntities.LogOrder logOrderInMem = (BusinessEntities.LogOrder)logOrderHT[logOrder.Id];

                if (logOrderInMem == null)
                {
                    //Set that the logOrder-id was not found
                    inResult.setResult(false, null);
                    inResult.ErrorCode = BusinessEntities.ERROR_CODE.LOG_ORDER_ID_NOT_FOUND;

                    return inResult;
                }

                try
                {
                    //update the db
                    logOrder = updateStatement.updateLogOrder(logOrder);

                    //now update the hashtable
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(logOrder, logOrderInMem, "Id");

                    //update visual java clients 
                    GuiHelperComponent.Instance.updateLogOrder(logOrderInMem);

                    //update number of waiting orders in splitbox
                    if (ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.MILL_PLANT)
                    {
                        // The waiting-order count is refreshed only on a mill plant and only for
                        // orders with a silo id above 0.
                        if (logOrderInMem.SiloId > 0)
                        {
                            HolderFacade_BC.Instance.updateNumberOfWaitingOrders(logOrderInMem.SiloId, logOrderInMem.PcIdClient);
                        }
                    }


                }
                catch (Exception ex)
                {
                    ex = ex;

                    //Set that the logOrder failed and out why
                    inResult.setResult(false, null);
                    inResult.ErrorCode = BusinessEntities.ERROR_CODE.INSTERT_DATA_FAILURE;
                    return inResult;
                }//--end try/catch

                //Set that the logOrder succeded               
                inResult.setResult(true, logOrderInMem);

                return inResult;
            }//end lock
        }//--end method updateLogOrder

        /***************************************************
         * public BusinessEntities.RemoteOrderStatus addOrderToOrderQueue (
                                                             Batch orderBatch, 
                                                             int fromPcId,
                                                             int fromScaleId, 
                                                             int toPcId, 
                                                             int toScaleId, 
                                                             ORDER_TYPE orderType,
                                                             int transferId,
                                                             int siloId)
         * Add an order from menu-system to the order-queue
         * There is no balance check in this function due to
         * the function used with wait queue
         * ************************************************/
        public RemoteOrderStatus addOrderToOrderQueue(Batch orderBatch,
                                                             int fromPcId,
                                                             int fromScaleId,
                                                             int toPcId,
                                                             int toScaleId,
                                                             ORDER_TYPE orderType,
                                                             long transferId,
                                                             int siloId,
                                                             int priority)
        {
            try
            {
                Result result = null;


                //Set batch id number
                orderBatch.BatchNo = Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.Instance.generateIdNo("batch");


                //Getal til at opdatere targetamount (som i planta)
                double targetAmount = 0;

                //get the mixengine and component names
                string mixId = "";
                string mixName = "";
                setMixIdAndName(orderBatch, out mixId, out mixName);


                //Get the batch no for each of the batch consist of components
                IDictionaryEnumerator enumBatchConsistOf = orderBatch.BatchConsistOfHT.GetEnumerator();
                while (enumBatchConsistOf.MoveNext())
                {
                    BatchConsistOf batchConsistOf = (BatchConsistOf)enumBatchConsistOf.Value;

                    // This changes the caller's batch in place. The calculated amounts are
                    // multiplied by 1000 for SCALE_IS_SLAVE, so 2.5 becomes 2500. The summed
                    // targetAmount and the amounts written to the database are both the converted
                    // values.
                    if (orderType == ORDER_TYPE.SCALE_IS_SLAVE)
                    {
                        //conversion from tons to kg
                        batchConsistOf.CalculatedAmount = batchConsistOf.CalculatedAmount * 1000;		//due to local orders is in kg
                    }
                    if (orderType == ORDER_TYPE.SCALE_IS_MASTER)
                    {
                        batchConsistOf.CalculatedAmount = batchConsistOf.CalculatedAmount;				//due to remote orders is always in kg
                    }

                    //Get the componentBatch for the component (batch_consist_of)
                    result = ComponentHolder.Instance.checkComponent(batchConsistOf.FK_Component_ID);
                    //need to take check action in
                    if ((result.Succeed == true) || (result.ErrorCode == ERROR_CODE.COMPONENT_SILO_EMPTY))
                    {
                        batchConsistOf.FK_ComponentBatch_ID = ((Batch)result.EntityObject).BatchNo;

                        targetAmount = targetAmount + batchConsistOf.CalculatedAmount;						//sums the total amount in the order (in kg)

                    }
                    else
                    {
                        //not ok send msg to client and cancel the process
                        if (result.ErrorCode == ERROR_CODE.COMPONENT_HAS_NO_SILO)
                        {
                            // This throw is caught by the catch at the end of this method. The
                            // caller gets a failed RemoteOrderStatus, and the message and stack
                            // trace go to the log file.
                            throw new RemoteComponentHasNoSiloException("The remote component " + batchConsistOf.FK_Component_ID + ", has no silo", null, batchConsistOf.FK_Component_ID);
                        }
                        else
                        {
                            return new RemoteOrderStatus(false, false);
                        }
                    }
                }

                LogToFile.Instance.logALineToFile("Order batch mixId : " + orderBatch.FK_ifMix_ID, true);
                //Insert the logOrder
                LogOrder newLogOrder = new LogOrder(fromPcId, toPcId, fromScaleId, toScaleId, orderBatch.BatchNo,
                                                    targetAmount,
                                                    orderBatch.Ana_v_1,
                                                    orderBatch.Ana_v_2,
                                                    orderBatch.Ana_v_3,
                                                    orderBatch.Ana_v_4,
                                                    orderBatch.Ana_v_5,
                                                    orderBatch.Ana_v_6,
                                                    orderBatch.Ana_v_7,
                                                    orderBatch.Ana_v_8,
                                                    orderBatch.Ana_v_9,
                                                    orderBatch.Ana_v_10,
                                                    orderBatch.Ana_v_11,
                                                    orderBatch.Ana_v_12,
                                                    BusinessEntities.LOG_ORDER_STATUS.WAITING,
                                                    siloId,
                                                    priority,
                                                    mixId,
                                                    mixName
                                                    );

                // Delivery date is set to now right before the insert, independent of what the
                // caller sent.
                orderBatch.DeliveryDate = DateTime.Now;
                result = this.insertLogOrder(orderBatch, newLogOrder, new LogEvent(), transferId);


                if (result.Succeed == true)
                {
                    LogOrder lo = (LogOrder)result.EntityObject;
                    // getQueuePosition takes the lock again separately from the insert. The
                    // position can already include orders added in between, and the logged value
                    // below is a third, separate reading.
                    RemoteOrderStatus ros = new RemoteOrderStatus(true, true, lo.Id, getQueuePosition(lo.Id));

                    LogToFile.Instance.logALineToFile("*****************************", false);
                    LogToFile.Instance.logALineToFile("Order received and saved", false);
                    LogToFile.Instance.logALineToFile("Order queue position : " + this.getQueuePosition(((LogOrder)result.EntityObject).Id), false);
                    LogToFile.Instance.logALineToFile("", false);

                    //print out the components that should be preloaded
                    enumBatchConsistOf = orderBatch.BatchConsistOfHT.GetEnumerator();
                    while (enumBatchConsistOf.MoveNext())
                    {
                        BatchConsistOf batchConsistOf = (BatchConsistOf)enumBatchConsistOf.Value;
                        LogToFile.Instance.logALineToFile("Component Id   : " + batchConsistOf.FK_Component_ID, false);
                        LogToFile.Instance.logALineToFile("Component type : " + ((Component)ComponentHolder.Instance.getComponent(batchConsistOf.FK_Component_ID).EntityObject).ComponentType, false);
                        LogToFile.Instance.logALineToFile("Component calculated amount : " + batchConsistOf.CalculatedAmount, false);
                        LogToFile.Instance.logALineToFile("", false);
                    }
                    LogToFile.Instance.logALineToFile("*****************************", false);

                    return ros;
                }
                else
                {
                    return new RemoteOrderStatus(false, false);
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);

                return new RemoteOrderStatus(false, false);
            }//--end try/catch

        }//--end method addOrderToOrderQueue


        public RemoteOrderStatus addDryFeedOrderToOrderQueue(Batch orderBatch,
                                                             int fromPcId,
                                                             int toPcId,
                                                             int ScaleId,
                                                             ORDER_TYPE orderType,
                                                             long transferId,
                                                             int mixSiloId1,
                                                             int mixSiloId2,
                                                             double percentOfMixSiloId1,
                                                             double percentOfMixSiloId2,
                                                             int deliveryPlantId,
                                                             int mixtureId,
                                                             Lanrarex.Ixvario.PDBServer.BusinessEntities.DF_DELIVERY_FOR orderFor,
                                                             int receiverId,
                                                             double amount,
                                                             LOGORDER_ORDERED_AS orderedAs
            )
        {
            try
            {
                //Set batch id number
                orderBatch.BatchNo = Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.Instance.generateIdNo("batch");

                LogToFile.Instance.logALineToFile("Order batch mixId : " + orderBatch.FK_ifMix_ID, true);
                //Insert the logOrder
                LogOrder newLogOrder = null;

                // An empty component table selects the direct delivery order, which starts in
                // WAITING_FOR_DELIVERY. Any components select the storage order, which starts in
                // WAITING_FOR_MIXTURE_OR_IN_MIXING.
                if (orderBatch.BatchConsistOfHT.Count == 0)
                {
                    //delivery direct= batch is dryfeed produced on-the-fly to a slot. No dry feeding (confeti) should be mixed and selected as a batch component here
                    newLogOrder = new LogOrder(fromPcId, toPcId, ScaleId, ScaleId, orderBatch.BatchNo,
                                                    (double)orderedAs,
                                                    orderBatch.Ana_v_1,
                                                    orderBatch.Ana_v_2,
                                                    orderBatch.Ana_v_3,
                                                    orderBatch.Ana_v_4,
                                                    orderBatch.Ana_v_5,
                                                    orderBatch.Ana_v_6,
                                                    orderBatch.Ana_v_7,
                                                    orderBatch.Ana_v_8,
                                                    orderBatch.Ana_v_9,
                                                    orderBatch.Ana_v_10,
                                                    orderBatch.Ana_v_11,
                                                    orderBatch.Ana_v_12,
                                                    BusinessEntities.LOG_ORDER_STATUS.WAITING_FOR_DELIVERY, 0, 0, "", "",
                                                    deliveryPlantId,
                                                    mixtureId,
                                                    mixSiloId1,
                                                    mixSiloId2,
                                                    percentOfMixSiloId1,
                                                    percentOfMixSiloId2,
                                                    orderFor,
                                                    receiverId,
                                                    amount
                                                    );
                }
                else
                {
                    //delivery from storage = batch consisting of dryfeed (and comments). 
                    newLogOrder = new LogOrder(fromPcId, toPcId, ScaleId, ScaleId, orderBatch.BatchNo,
                                                    (double)orderedAs,
                                                    orderBatch.Ana_v_1,
                                                    orderBatch.Ana_v_2,
                                                    orderBatch.Ana_v_3,
                                                    orderBatch.Ana_v_4,
                                                    orderBatch.Ana_v_5,
                                                    orderBatch.Ana_v_6,
                                                    orderBatch.Ana_v_7,
                                                    orderBatch.Ana_v_8,
                                                    orderBatch.Ana_v_9,
                                                    orderBatch.Ana_v_10,
                                                    orderBatch.Ana_v_11,
                                                    orderBatch.Ana_v_12,
                                                    BusinessEntities.LOG_ORDER_STATUS.WAITING_FOR_MIXTURE_OR_IN_MIXING, 0, 0, "", "",
                                                    deliveryPlantId,
                                                    mixtureId,
                                                    mixSiloId1,
                                                    mixSiloId2,
                                                    percentOfMixSiloId1,
                                                    percentOfMixSiloId2,
                                                    orderFor,
                                                    receiverId,
                                                    amount
                                                    );
                }

                orderBatch.DeliveryDate = DateTime.Now;
                Result result = orderBatch.BatchConsistOfHT.Count == 0
                    ? this.insertLogOrderMillPlant(orderBatch, newLogOrder, new LogEvent(), transferId)
                    : this.insertLogOrder(orderBatch, newLogOrder, new LogEvent(), transferId);

                if (result.Succeed == true)
                {
                    LogOrder lo = (LogOrder)result.EntityObject;
                    RemoteOrderStatus ros = new RemoteOrderStatus(true, true, lo.Id, getQueuePosition(lo.Id));

                    LogToFile.Instance.logALineToFile("*****************************", false);
                    LogToFile.Instance.logALineToFile("Order received and saved", false);
                    LogToFile.Instance.logALineToFile("Order queue position : " + this.getQueuePosition(((LogOrder)result.EntityObject).Id), false);
                    LogToFile.Instance.logALineToFile("", false);

                    LogToFile.Instance.logALineToFile("*****************************", false);

                    return ros;
                }
                else
                {
                    return new RemoteOrderStatus(false, false);
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);

                return new RemoteOrderStatus(false, false);
            }//--end try/catch

        }//--end method addDryFeedOrderToOrderQueue


        /***************************************************
     * public BusinessEntities.RemoteOrderStatus addOrderToOrderQueue(LogOrder logOrder,
                                                                       Batch orderBatch)
     * Add an order from menu-system to the order-queue
     * logOrder and orderBatch are the new logOrder and orderBatch added to the 
     * current PC, received from the other PC
     * Transfer ID is the global transfer ID is generated by the PC that sent the request 
     * (from either the menu system or another PC that needed to transfer the order)
     * ************************************************/
        public RemoteOrderStatus addOrderToOrderQueue(LogOrder logOrder, Batch orderBatch, long transferId)
        {
            try
            {
                Result result = null;

                //Set batch id number
                orderBatch.BatchNo = Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.Connection.Instance.generateIdNo("batch");

                //Getal til at opdatere targetamount (som i planta)
                double targetAmount = 0;

                //get the mixengine and component names
                string mixId = "";
                string mixName = "";
                setMixIdAndName(orderBatch, out mixId, out mixName);

                //Get the batch no for each of the batch consist of components
                IDictionaryEnumerator enumBatchConsistOf = orderBatch.BatchConsistOfHT.GetEnumerator();
                while (enumBatchConsistOf.MoveNext())
                {
                    BatchConsistOf batchConsistOf = (BatchConsistOf)enumBatchConsistOf.Value;

                    System.Console.WriteLine("*** " + batchConsistOf.FK_Component_ID + " " + batchConsistOf.CalculatedAmount);

                    //Get the componentBatch for the component (batch_consist_of)
                    result = ComponentHolder.Instance.checkComponent(batchConsistOf.FK_Component_ID);
                    //need to take check action in
                    if ((result.Succeed == true) || (result.ErrorCode == ERROR_CODE.COMPONENT_SILO_EMPTY))
                    {
                        batchConsistOf.FK_ComponentBatch_ID = ((Batch)result.EntityObject).BatchNo;

                        targetAmount = targetAmount + batchConsistOf.CalculatedAmount;

                    }
                    else
                    {
                        //not ok send msg to client and cancel the process
                        if (result.ErrorCode == ERROR_CODE.COMPONENT_HAS_NO_SILO)
                        {
                            throw new RemoteComponentHasNoSiloException("The remote component " + batchConsistOf.FK_Component_ID + ", has no silo", null, batchConsistOf.FK_Component_ID);
                        }
                        else
                        {
                            return new RemoteOrderStatus(false, false);
                        }
                    }
                }

                LogToFile.Instance.logALineToFile("Order batch mixId : " + orderBatch.FK_ifMix_ID, true);

                //Insert the logOrder
                LogOrder newLogOrder2 = new LogOrder(logOrder.PcIdClient, logOrder.PcId, logOrder.ScaleIdClient, logOrder.ScaleId, orderBatch.BatchNo,
                                                    targetAmount,
                                                    orderBatch.Ana_v_1,
                                                    orderBatch.Ana_v_2,
                                                    orderBatch.Ana_v_3,
                                                    orderBatch.Ana_v_4,
                                                    orderBatch.Ana_v_5,
                                                    orderBatch.Ana_v_6,
                                                    orderBatch.Ana_v_7,
                                                    orderBatch.Ana_v_8,
                                                    orderBatch.Ana_v_9,
                                                    orderBatch.Ana_v_10,
                                                    orderBatch.Ana_v_11,
                                                    orderBatch.Ana_v_12,
                                                    logOrder.Status,
                                                    logOrder.SiloId,
                                                    logOrder.Priority,
                                                    mixId,
                                                    mixName
                                                    );
                // From here on, the parameter refers to the freshly built order, not the one the
                // caller passed in.
                logOrder = newLogOrder2;

                orderBatch.DeliveryDate = DateTime.Now;
                // insertLogOrderMillPlant is used rather than insertLogOrder because it leaves the
                // status unchanged. The order therefore keeps the status it arrived with from the
                // sending PC.
                result = this.insertLogOrderMillPlant(orderBatch, logOrder, new LogEvent(), transferId);

                if (result.Succeed == true)
                {
                    LogOrder lo = (LogOrder)result.EntityObject;
                    RemoteOrderStatus ros = new RemoteOrderStatus(true, true, lo.Id, getQueuePosition(lo.Id));

                    LogToFile.Instance.logALineToFile("*****************************", false);
                    LogToFile.Instance.logALineToFile("Order received and saved", false);
                    LogToFile.Instance.logALineToFile("Order queue position : " + this.getQueuePosition(((LogOrder)result.EntityObject).Id), false);
                    LogToFile.Instance.logALineToFile("", false);

                    //print out the components that should be preloaded
                    enumBatchConsistOf = orderBatch.BatchConsistOfHT.GetEnumerator();
                    while (enumBatchConsistOf.MoveNext())
                    {
                        BatchConsistOf batchConsistOf = (BatchConsistOf)enumBatchConsistOf.Value;
                        LogToFile.Instance.logALineToFile("Component Id   : " + batchConsistOf.FK_Component_ID, false);
                        LogToFile.Instance.logALineToFile("Component type : " + ((Component)ComponentHolder.Instance.getComponent(batchConsistOf.FK_Component_ID).EntityObject).ComponentType, false);
                        LogToFile.Instance.logALineToFile("Component calculated amount : " + batchConsistOf.CalculatedAmount, false);
                        LogToFile.Instance.logALineToFile("", false);
                    }
                    LogToFile.Instance.logALineToFile("*****************************", false);

                    return ros;
                }
                else
                {
                    return new RemoteOrderStatus(false, false);
                }
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, true);
                LogToFile.Instance.logALineToFile(e.StackTrace, true);

                return new RemoteOrderStatus(false, false);
            }//--end try/catch

        }//--end method addOrderLogToOrderQueue

        /***************************************************
         * private void setMixIdAndName(Batch batch, out string mixId, out string mixName)
         * Set the mixIDs and names in the log order
         * ************************************************/
        private void setMixIdAndName(Batch batch, out string mixId, out string mixName)
        {
            mixId = "";
            mixName = "";

            Mixes mix1 = null;
            Mixes mix2 = null;
            Result resultLogOrder = null;

            // A positive single mix id gives mixId such as "12". Otherwise the two ids are joined,
            // so IfMixID1 12 and IfMixID2 15 give "12/15". The dual name stays empty unless both
            // mixes are found.
            if (batch.FK_ifMix_ID > 0)
            {
                //Single mix
                mixId = "" + batch.FK_ifMix_ID;
                resultLogOrder = MixesHolder.Instance.getMixes(batch.FK_ifMix_ID);
                if (resultLogOrder.Succeed == true)
                {
                    mix1 = (Mixes)resultLogOrder.EntityObject;
                    mixName = mix1.Name;
                }
            }
            else
            {
                //Dual mix
                mixId = "" + batch.IfMixID1 + "/" + batch.IfMixID2;
                resultLogOrder = MixesHolder.Instance.getMixes(batch.IfMixID1);
                if (resultLogOrder.Succeed == true)
                {
                    mix1 = (Mixes)resultLogOrder.EntityObject;
                }
                resultLogOrder = MixesHolder.Instance.getMixes(batch.IfMixID2);
                if (resultLogOrder.Succeed == true)
                {
                    mix2 = (Mixes)resultLogOrder.EntityObject;
                }
                mixName = mix1 != null && mix2 != null ? mix1.Name + "/" + mix2.Name : "";
            }
        }//--end method getMixIdAndName

        /**
         * Get number of orders for mixsilos from-to in a central plant, total for all dryfeed plants
         */
        public int getNumberOfUnfinishedOrdersForMixsiloes(int scaleId, int fromMixsiloId, int toMixsiloId)
        {
            try
            {
                int totalUnfinishedOrders = 0;
                // The silo range is inclusive. When fromMixsiloId is greater than toMixsiloId the
                // loop never runs and the result is 0.
                for (int i = fromMixsiloId; i <= toMixsiloId; i++)
                {
                    totalUnfinishedOrders = totalUnfinishedOrders + getNumberOfWaitingOrdersForMixsilo(scaleId, i);
                }

                return totalUnfinishedOrders;
            }
            catch (Exception e)
            {
                return -1;
            }
        }

        /**
         * Get number of orders for one mixsilo in a dry feed plant
         */
        public int getNumberOfWaitingOrdersForMixsilo(int scaleId, int mixsiloId)
        {
            try
            {
                int nOrders = 0;
                lock (this.logOrderHT.SyncRoot)
                {
                    foreach (LogOrder lop in logOrderHT.Values)
                    {

                        // FINISHED and UNFINISHED orders are not counted; every other status is.
                        // This uses the table's SyncRoot rather than DatabaseLock.
                        if (lop.SiloId == mixsiloId &&
                            !(lop.Status == LOG_ORDER_STATUS.FINISHED || lop.Status == LOG_ORDER_STATUS.UNFINISHED) &&
                            lop.ScaleId == scaleId)
                        {
                            nOrders++;
                        }

                    }
                }

                return nOrders;
            }
            catch (Exception e)
            {
                return -1;
            }
        }

        public int getNumberOfWaitingOrdersForMixsilo(int mixsiloId)
        {
            try
            {
                int nOrders = 0;
                lock (this.logOrderHT.SyncRoot)
                {
                    foreach (LogOrder lop in logOrderHT.Values)
                    {
                        // Same count as above but for all scales.
                        if (lop.SiloId == mixsiloId &&
                            !(lop.Status == LOG_ORDER_STATUS.FINISHED || lop.Status == LOG_ORDER_STATUS.UNFINISHED))
                        {
                            nOrders++;
                        }
                    }
                }

                return nOrders;
            }
            catch (Exception e)
            {
                return -1;
            }
        }
        /**
         * Get a log order for a transfer
         */
        public LogOrder getLogOrder(int transferFromScaleId, Lanrarex.Ixvario.PDBServer.BusinessEntities.LOG_ORDER_STATUS logOrderStatus)
        {
            // The first match in Hashtable enumeration order is returned, so with several matches
            // the choice is not fixed. Null means none matched. This locks only the table's
            // SyncRoot, not DatabaseLock.
            LogOrder retLo = null;

            lock (this.logOrderHT.SyncRoot)
            {
                foreach (LogOrder lo in logOrderHT.Values)
                {
                    if (lo.ScaleId == transferFromScaleId && lo.Status == logOrderStatus)
                    {
                        retLo = lo;
                        break;
                    }
                }
            }

            return retLo;
        }//--end method getLogOrdersForTransfer

        /**
	     * Get array of logorders for a scale that is in wait queue
	     */
        public System.Collections.Hashtable getLogOrdersForScale(int scaleId,
                                                                 Lanrarex.Ixvario.PDBServer.BusinessEntities.LOG_ORDER_STATUS logOrderStatus,
                                                                 int fromId,
                                                                 int toId)
        {
            lock (Lanrarex.Ixvario.PDBServer.BusinessEntities.DatabaseLock.Instance)
            {
                System.Collections.Hashtable logOrdersList = new System.Collections.Hashtable();

                lock (this.logOrderHT.SyncRoot)
                {
                    foreach (LogOrder lo in logOrderHT.Values)
                    {
                        //get all local orders
                        if (ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.MILL_PLANT &&
                            lo.ScaleId == scaleId &&
                            lo.Status == logOrderStatus &&
                            (lo.SiloId >= fromId && lo.SiloId <= toId))
                        {
                            logOrdersList.Add(lo.Id, lo);
                        }

                        //get all remote orders
                        if (ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.DRY_FEED_SYSTEM &&
                            lo.ScaleId == scaleId &&
                            lo.Status == logOrderStatus &&
                            (lo.ScaleIdClient >= fromId && lo.ScaleIdClient <= toId))
                        {
                            logOrdersList.Add(lo.Id, lo);
                        }
                    }
                }

                return logOrdersList;
            }//end lock
        }//--end method getLogOrdersForScale

        /**
	     * Get array of logorders that has a specific status
	     */
        public System.Collections.ArrayList getAllLogOrdersWithStatus(Lanrarex.Ixvario.PDBServer.BusinessEntities.LOG_ORDER_STATUS logOrderStatus)
        {
            // Orders are returned in Hashtable enumeration order, not sorted.
            lock (Lanrarex.Ixvario.PDBServer.BusinessEntities.DatabaseLock.Instance)
            {
                System.Collections.ArrayList logOrdersList = new System.Collections.ArrayList();

                lock (this.logOrderHT.SyncRoot)
                {
                    foreach (LogOrder lo in logOrderHT.Values)
                    {
                        //get all local orders
                        if (lo.Status == logOrderStatus)
                        {
                            logOrdersList.Add(lo);
                        }
                    }
                }

                return logOrdersList;
            }//end lock
        }//--end method getallLogOrdersForScale

        /**
         * Update all logorders that has a status=oldState to the new state
         */
        public bool updateLogOrderState(Lanrarex.Ixvario.PDBServer.BusinessEntities.LOG_ORDER_STATUS oldState, Lanrarex.Ixvario.PDBServer.BusinessEntities.LOG_ORDER_STATUS newState)
        {
            lock (Lanrarex.Ixvario.PDBServer.BusinessEntities.DatabaseLock.Instance)
            {
                System.Collections.ArrayList logOrdersList = new System.Collections.ArrayList();
                bool retStatus = true;

                lock (this.logOrderHT.SyncRoot)
                {
                    foreach (LogOrder lo in logOrderHT.Values)
                    {
                        if (lo.Status == oldState)
                        {
                            // setOrderStatus runs while this loop is still walking
                            // logOrderHT.Values. That is only allowed because updateLogOrder
                            // copies properties onto the object already in the table and never
                            // adds or removes a key. Anything in that path that adds or removes an
                            // entry would make the enumerator throw. The loop stops at the first
                            // failure, and orders already moved to newState stay moved.
                            if (!this.setOrderStatus(lo.Id, newState).Succeed)
                            {
                                retStatus = false;
                                break;
                            }
                        }
                    }
                }

                return retStatus;
            }//end lock
        }//--end method getallLogOrdersForScale

        class DryFeedOrder : IComparable
        {
            private int receiverId;
            public int ReceiverId
            {
                get { return receiverId; }
                set { receiverId = value; }
            }

            private int id;
            public int Id
            {
                get { return id; }
                set { id = value; }
            }
            public DryFeedOrder(int receiverId, int id)
            {
                this.ReceiverId = receiverId;
                this.id = id;
            }


            public int CompareTo(object obj)
            {
                DryFeedOrder comparedDO = (DryFeedOrder)obj;

                // The order id is the primary key and the receiver id only breaks ties between
                // equal ids. Returning 0 makes SortedList.Add treat the two keys as duplicates and
                // throw. The callers catch that and report a failed result.
                if (this.id < comparedDO.Id)
                {
                    return -1;
                }
                if (this.id > comparedDO.Id)
                {
                    return 1;
                }

                if (this.receiverId < comparedDO.receiverId)
                {
                    return -1;
                }
                if (this.receiverId > comparedDO.receiverId)
                {
                    return 1;
                }

                return 0;
            }
        }

		class MillOrder : IComparable
        {
            private int priority;
            public int Priority
            {
                get { return priority; }
                set { priority = value; }
            }

            private int id;
            public int Id
            {
                get { return id; }
                set { id = value; }
            }
            public MillOrder(int priority, int id)
            {
                this.Priority = priority;
                this.id = id;
            }

            public int CompareTo(object obj)
            {
            	MillOrder comparedMO = (MillOrder)obj;
                              
                // A lower Priority number sorts first, and the order id breaks ties. GetByIndex(0)
                // in getMillOrderForExecution therefore returns the smallest priority value,
                // oldest id first. Example: (priority 2, id 7), (1, 9), (1, 4) sort as (1, 4), (1,
                // 9), (2, 7).
                if (this.Priority > comparedMO.Priority)
                {
                    return 1;
                }
                if (this.Priority < comparedMO.Priority)
                {
                    return -1;
                }

                if (this.id < comparedMO.Id)
                {
                    return -1;
                }
                if (this.id > comparedMO.Id)
                {
                    return 1;
                }

                return 0;
            }
        }
		
    }//--end class LogOrderHolder
}
