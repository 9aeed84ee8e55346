/*
 * Builds the list of outputs that a mix delivery needs and asks the delivery-equipment holder to
 * reserve them. The route depends on where the feed comes from: a buffer-container source uses the
 * last order stored on scale 1 for the delivery plant, and a mix-silo source walks the orders
 * passed in, keyed 1..Count. If no usable order exists, either path logs a warning, sets
 * PersistentProgramLineState to 3 and returns true. Most output numbers are a base offset plus an
 * id, with one base for plant one and another for plant two. The method returns the allocator's
 * answer, false for any other source type, or false after a fatal alarm when an exception occurs.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class DF_MixDelivery_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver
    {
        /// <summary>
        /// Returns true when the program line must wait (no usable order) or when the allocator
        /// reports success. Returns false if allocation fails, if DeliveryFromType is neither
        /// source handled here, or if an exception was turned into a fatal alarm.
        /// </summary>
        private bool allocAllNeededEquipment(Hashtable deliveryOrderHT)
        {
            try
            {
                // arrayList collects DF_DeliveryEquipment entries. Each entry is tagged with the
                // receiver it serves and always has 0 as its middle argument. hashtable is used
                // only by the mix-silo path, as a set of receiver ids.
                ArrayList arrayList = new ArrayList();
                Hashtable hashtable = new Hashtable();
                if (m_programline.DeliveryFromType == DF_DELIVER_FROM.RCV_BUFFER_CONTAINER)
                {
                    int receiverId = 0;
                    int orderId = 0;
                    int bufferContainerOut = 0;
                    int lightOut = 0;
                    int lightTime = 0;
                    // The buffer-container order ids are read from scale 1 only. If the plant id
                    // is neither DELIVERY_PLANT_ONE nor DELIVERY_PLANT_TWO, orderId stays 0 and
                    // that id is looked up.
                    Scale scale = (Scale)ScaleHolder.Instance.getScale(1).EntityObject;
                    LogOrder logOrder = null;
                    DF_DeliveryPlantOutlet dF_DeliveryPlantOutlet = null;
                    if (m_programline.DeliveryPlantId == DELIVERY_PLANT_ONE)
                    {
                        orderId = scale.OrderIdDeliveryPlantOneBufferContainer;
                    }
                    else if (m_programline.DeliveryPlantId == DELIVERY_PLANT_TWO)
                    {
                        orderId = scale.OrderIdDeliveryPlantTwoBufferContainer;
                    }
                    logOrder = (LogOrder)LogOrderHolder.Instance.getLogOrder(orderId).EntityObject;
                    // The stored order is used only if it exists, is COMPLETED, belongs to this
                    // delivery plant, and has an OrderType equal to this line's ReceiverUnit.
                    // Otherwise the line waits instead of allocating.
                    if (logOrder == null || logOrder.Status != LOG_ORDER_STATUS.COMPLETED || logOrder.DeliveryPlantId != m_programline.DeliveryPlantId || logOrder.OrderType != m_programline.ReceiverUnit)
                    {
                        LogEvent logEvent = new LogEvent(Clock.Instance.getTime(), LOGEVENT_ENTRY_TYPE.WARNING, LOGEVENT_LOG_GROUP.PLC, 0, -1, 0, 0)
                        {
                            Enum1 = LOGEVENT_ENUM_DESCRIPTION.MIXDELIVERY_WAIT_RECEIVED_PIGFEED,
                            Int1 = m_programline.DeliveryFromUnitId,
                            Int2 = m_programline.DeliveryToUnitId,
                            Int3 = m_programline.DeliveryPlantId
                        };
                        // A failed insert is thrown and then caught by this method's own handlers
                        // below, so it ends as a logged fatal alarm and a false return rather than
                        // leaving the method.
                        if (!LogEventHolder.Instance.insertLogEventDB(logEvent).Succeed)
                        {
                            throw new DatabaseErrorException("insertLogEventDB");
                        }
                        // Waiting is reported as true, so the caller does not treat it as a failed
                        // allocation. The only side effects are the warning log event and the
                        // state value 3.
                        PersistentProgramLineState = 3;
                        return true;
                    }
                    receiverId = logOrder.ReceiverId;
                    if (m_programline.DeliveryPlantId == DELIVERY_PLANT_ONE)
                    {
                        // The plant id is added to the plant's base. For example, plant one with
                        // id 1 gives 15401. If the plant matches neither constant,
                        // bufferContainerOut stays 0 and is still added.
                        bufferContainerOut = 15400 + m_programline.DeliveryPlantId;
                    }
                    else if (m_programline.DeliveryPlantId == DELIVERY_PLANT_TWO)
                    {
                        bufferContainerOut = 15500 + m_programline.DeliveryPlantId;
                    }
                    arrayList.Add(new DF_DeliveryEquipment(bufferContainerOut, 0, receiverId));
                    if (m_programline.ReceiverUnit == DF_DELIVERY_FOR.PEN)
                    {
                        Pen pen = (Pen)PenHolder.Instance.getPen(receiverId).EntityObject;
                        // The light output is set only for pens that belong to a section. If
                        // Section_Id is 0 or less, lightTime stays 0, and the light is skipped at
                        // the end.
                        if (pen.Section_Id > 0)
                        {
                            lightTime = ((Section)SectionHolder.Instance.getSection(pen.Section_Id).EntityObject).LightTime;
                            lightOut = 11800 + pen.Section_Id;
                        }
                        FeedingValve feedingValve = (FeedingValve)FeedingValveHolder.Instance.getFeedingValve(pen.FeedingValve_Id).EntityObject;
                        FeedingValveGroups feedingValveGroups = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValve.FeedingValveGroup_ID).EntityObject;
                        // A pen needs all three of its feeding valve's outputs plus the active
                        // output of the valve's group. All four are tagged with the same receiver.
                        arrayList.Add(new DF_DeliveryEquipment(feedingValve.LogicIOOnesOut, 0, receiverId));
                        arrayList.Add(new DF_DeliveryEquipment(feedingValve.LogicIOTensOut, 0, receiverId));
                        arrayList.Add(new DF_DeliveryEquipment(feedingValve.LogicIOHundredsOut, 0, receiverId));
                        arrayList.Add(new DF_DeliveryEquipment(feedingValveGroups.LogicIOFeedValveActiveOut, 0, receiverId));
                    }
                    else if (m_programline.ReceiverUnit == DF_DELIVERY_FOR.SILO)
                    {
                        DF_SectionSilo dF_SectionSilo = (DF_SectionSilo)DF_SectionSiloHolder.Instance.getSectionSilo(receiverId).EntityObject;
                        MP_Outlet mP_Outlet = (MP_Outlet)MP_OutletHolder.Instance.getOutlet(dF_SectionSilo.OutletId).EntityObject;
                        // Silo outlet output is 14100 + OutletId for plant one and 14600 +
                        // OutletId for plant two. For example, outlet 4 on plant two gives 14604.
                        int outletOut = 14100 + mP_Outlet.OutletId;
                        if (m_programline.DeliveryPlantId == DELIVERY_PLANT_TWO)
                        {
                            outletOut = 14600 + mP_Outlet.OutletId;
                        }
                        arrayList.Add(new DF_DeliveryEquipment(outletOut, 0, receiverId));
                    }
                    // For N levels, the loop adds N level outputs and N-1 normal outlets, one for
                    // each level below the last. For example, with N = 3 on plant one: 14001,
                    // outlet(level 1), 14002, outlet(level 2), 14003. If N is 0 or less, nothing
                    // is added.
                    int receiverDeliveryplantlevelId = PipeHolder.Instance.getReceiverDeliveryplantlevelId(m_programline.DeliveryPlantId, receiverId, m_programline.ReceiverUnit);
                    for (int i = 1; i <= receiverDeliveryplantlevelId; i++)
                    {
                        int levelOut = 14000 + i;
                        if (m_programline.DeliveryPlantId == DELIVERY_PLANT_TWO)
                        {
                            levelOut = 14500 + i;
                        }
                        arrayList.Add(new DF_DeliveryEquipment(levelOut, 0, receiverId));
                        if (i < receiverDeliveryplantlevelId)
                        {
                            dF_DeliveryPlantOutlet = (DF_DeliveryPlantOutlet)DF_DeliveryPlantOutletHolder.Instance.getDeliveryPlantOutlet(m_programline.DeliveryPlantId, i, DF_DELIVERYPLANTOUTLET_TYPE.NORMAL_OUTLET).EntityObject;
                            int levelOutletOut = 14100 + dF_DeliveryPlantOutlet.Id;
                            if (m_programline.DeliveryPlantId == DELIVERY_PLANT_TWO)
                            {
                                levelOutletOut = 14600 + dF_DeliveryPlantOutlet.Id;
                            }
                            arrayList.Add(new DF_DeliveryEquipment(levelOutletOut, 0, receiverId));
                        }
                    }
                    // The light is added after the route, and only when the pen branch found a
                    // section with a positive LightTime.
                    if (lightTime > 0)
                    {
                        arrayList.Add(new DF_DeliveryEquipment(lightOut, 0, receiverId));
                    }
                    // This path hands over the list alone to the shared allocator. The mix-silo
                    // path below uses the exclusive allocator and also passes the receiver set.
                    return DF_DeliveryEquipmentHolder.Instance.allocDeliveryEquipmentShared(arrayList);
                }
                else if (m_programline.DeliveryFromType == DF_DELIVER_FROM.MIX_SILO)
                {
                    int receiverId = 0;
                    int lightOut = 0;
                    int mixSiloValveOut = 0;
                    int mixSiloOut = 0;
                    Pen pen = null;
                    MP_Outlet mP_Outlet = null;
                    int levelCount = 0;
                    DF_DeliveryPlantOutlet dF_DeliveryPlantOutlet = null;
                    bool hasZeroAmount = false;
                    bool sharesOutletWithNext = false;
                    // The log event text is chosen by ReceiverUnit. For any other receiver unit,
                    // Enum1 is left unset but the event is still inserted.
                    if (deliveryOrderHT == null || deliveryOrderHT.Count == 0)
                    {
                        LogEvent logEvent = new LogEvent(Clock.Instance.getTime(), LOGEVENT_ENTRY_TYPE.WARNING, LOGEVENT_LOG_GROUP.PLC, 0, -1, 0, 0);
                        logEvent.Int1 = m_programline.DeliveryFromUnitId;
                        logEvent.Int2 = m_programline.DeliveryToUnitId;
                        logEvent.Int3 = m_programline.DeliveryPlantId;
                        switch (m_programline.ReceiverUnit)
                        {
                            case DF_DELIVERY_FOR.PEN:
                                logEvent.Enum1 = LOGEVENT_ENUM_DESCRIPTION.MIXDELIVERY_WAIT_RECEIVED_PIGFEED;
                                break;
                            case DF_DELIVERY_FOR.SECTION:
                                logEvent.Enum1 = LOGEVENT_ENUM_DESCRIPTION.SECTIONDELIVERY_WAIT_RECEIVED_PIGFEED;
                                break;
                            case DF_DELIVERY_FOR.SILO:
                                logEvent.Enum1 = LOGEVENT_ENUM_DESCRIPTION.SILODELIVERY_WAIT_RECEIVED_PIGFEED;
                                break;
                        }
                        if (!LogEventHolder.Instance.insertLogEventDB(logEvent).Succeed)
                        {
                            throw new DatabaseErrorException("insertLogEventDB failed");
                        }
                        PersistentProgramLineState = 3;
                        return true;
                    }
                    // If any order has an OrderedAmount of zero, section outlet sharing and stop
                    // outlets are turned off for the whole batch, not just for that order.
                    foreach (LogOrder deliveryOrder in deliveryOrderHT.Values)
                    {
                        if (deliveryOrder.OrderedAmount == 0u)
                        {
                            hasZeroAmount = true;
                            break;
                        }
                    }
                    // The orders must be keyed by consecutive ints from 1 to Count. A missing key
                    // returns null, and reading its ReceiverId throws, which ends in the general
                    // handler below.
                    for (int i = 1; i <= deliveryOrderHT.Count; i++)
                    {
                        LogOrder currentOrder = (LogOrder)deliveryOrderHT[i];
                        sharesOutletWithNext = false;
                        receiverId = currentOrder.ReceiverId;
                        // Hashtable.Add throws on a duplicate key. So two orders for the same
                        // receiver raise an exception and lead to a fatal alarm instead of an
                        // allocation.
                        hashtable.Add(receiverId, null);
                        // Neighbour checks apply only to section deliveries in a batch with no
                        // zero amounts. Two orders count as a pair when they share MixSiloId1 and
                        // their receivers are on the same plant level.
                        if (m_programline.ReceiverUnit == DF_DELIVERY_FOR.SECTION && !hasZeroAmount)
                        {
                            if (i > 1)
                            {
                                LogOrder previousOrder = (LogOrder)deliveryOrderHT[i - 1];
                                int previousLevel = PipeHolder.Instance.getReceiverDeliveryplantlevelId(m_programline.DeliveryPlantId, previousOrder.ReceiverId, m_programline.ReceiverUnit);
                                int currentLevel = PipeHolder.Instance.getReceiverDeliveryplantlevelId(m_programline.DeliveryPlantId, currentOrder.ReceiverId, m_programline.ReceiverUnit);
                                if (previousOrder.MixSiloId1 == currentOrder.MixSiloId1 && previousLevel == currentLevel)
                                {
                                    // This only writes to the log file. Nothing is added to the
                                    // list for the previous receiver's outlet.
                                    LogToFile.Instance.logALineToFile("ReceiverId: " + currentOrder.ReceiverId + "; Start delivery at receiverId " + previousOrder.ReceiverId + " outlet");
                                }
                            }
                            // For the last order, the key i + 1 is missing and returns null, so
                            // the last order never shares an outlet with a next one.
                            if (deliveryOrderHT[i + 1] != null)
                            {
                                LogOrder nextOrder = (LogOrder)deliveryOrderHT[i + 1];
                                int currentLevel = PipeHolder.Instance.getReceiverDeliveryplantlevelId(m_programline.DeliveryPlantId, currentOrder.ReceiverId, m_programline.ReceiverUnit);
                                int nextLevel = PipeHolder.Instance.getReceiverDeliveryplantlevelId(m_programline.DeliveryPlantId, nextOrder.ReceiverId, m_programline.ReceiverUnit);
                                if (nextOrder.MixSiloId1 == currentOrder.MixSiloId1 && nextLevel == currentLevel)
                                {
                                    // sharesOutletWithNext is reset for every order. It only
                                    // decides whether stop outlets are added in the level loop for
                                    // this order.
                                    sharesOutletWithNext = true;
                                    LogToFile.Instance.logALineToFile("ReceiverId: " + currentOrder.ReceiverId + "; Stop delivery at receiver outlet");
                                }
                            }
                        }
                        if (currentOrder.MixSiloId1 > 0)
                        {
                            // Example: MixSiloId1 3 gives 15403 on plant one and 15503 on plant
                            // two, plus valve 34401 or 34901. The second mix silo uses bases
                            // 15600/15700 and valve 34402/34902.
                            mixSiloOut = 15400 + currentOrder.MixSiloId1;
                            if (m_programline.DeliveryPlantId == DELIVERY_PLANT_TWO)
                            {
                                mixSiloOut = 15500 + currentOrder.MixSiloId1;
                            }
                            arrayList.Add(new DF_DeliveryEquipment(mixSiloOut, 0, receiverId));
                            mixSiloValveOut = 34401;
                            if (m_programline.DeliveryPlantId == DELIVERY_PLANT_TWO)
                            {
                                mixSiloValveOut = 34901;
                            }
                            arrayList.Add(new DF_DeliveryEquipment(mixSiloValveOut, 0, receiverId));
                        }
                        if (currentOrder.MixSiloId2 > 0)
                        {
                            mixSiloOut = 15600 + currentOrder.MixSiloId2;
                            if (m_programline.DeliveryPlantId == DELIVERY_PLANT_TWO)
                            {
                                mixSiloOut = 15700 + currentOrder.MixSiloId2;
                            }
                            arrayList.Add(new DF_DeliveryEquipment(mixSiloOut, 0, receiverId));
                            mixSiloValveOut = 34402;
                            if (m_programline.DeliveryPlantId == DELIVERY_PLANT_TWO)
                            {
                                mixSiloValveOut = 34902;
                            }
                            arrayList.Add(new DF_DeliveryEquipment(mixSiloValveOut, 0, receiverId));
                        }
                        if (m_programline.ReceiverUnit == DF_DELIVERY_FOR.PEN)
                        {
                            pen = (Pen)PenHolder.Instance.getPen(receiverId).EntityObject;
                            FeedingValve feedingValve = (FeedingValve)FeedingValveHolder.Instance.getFeedingValve(pen.FeedingValve_Id).EntityObject;
                            FeedingValveGroups feedingValveGroups = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(feedingValve.FeedingValveGroup_ID).EntityObject;
                            arrayList.Add(new DF_DeliveryEquipment(feedingValve.LogicIOOnesOut, 0, receiverId));
                            arrayList.Add(new DF_DeliveryEquipment(feedingValve.LogicIOTensOut, 0, receiverId));
                            arrayList.Add(new DF_DeliveryEquipment(feedingValve.LogicIOHundredsOut, 0, receiverId));
                            arrayList.Add(new DF_DeliveryEquipment(feedingValveGroups.LogicIOFeedValveActiveOut, 0, receiverId));
                            // Here the light depends only on the pen's section having a LightTime
                            // above 0. The lookup uses pen.Section_Id directly.
                            if (((Section)SectionHolder.Instance.getSection(pen.Section_Id).EntityObject).LightTime > 0)
                            {
                                lightOut = 11800 + pen.Section_Id;
                                arrayList.Add(new DF_DeliveryEquipment(lightOut, 0, receiverId));
                            }
                        }
                        else if (m_programline.ReceiverUnit == DF_DELIVERY_FOR.SILO)
                        {
                            DF_SectionSilo dF_SectionSilo = (DF_SectionSilo)DF_SectionSiloHolder.Instance.getSectionSilo(receiverId).EntityObject;
                            mP_Outlet = (MP_Outlet)MP_OutletHolder.Instance.getOutlet(dF_SectionSilo.OutletId).EntityObject;
                            // In this path the silo outlet uses base 16200 for both plants. This
                            // differs from the 14100/14600 pair used in the buffer-container path.
                            int siloOutletOut = 16200 + mP_Outlet.OutletId;
                            arrayList.Add(new DF_DeliveryEquipment(siloOutletOut, 0, receiverId));
                        }
                        else if (m_programline.ReceiverUnit == DF_DELIVERY_FOR.SECTION)
                        {
                            Section section = (Section)SectionHolder.Instance.getSection(receiverId).EntityObject;
                            mP_Outlet = (MP_Outlet)MP_OutletHolder.Instance.getOutlet(section.OutletId).EntityObject;
                            int sectionOutletOut = 16200 + mP_Outlet.OutletId;
                            arrayList.Add(new DF_DeliveryEquipment(sectionOutletOut, 0, receiverId));
                            if (section.LightTime > 0)
                            {
                                lightOut = 11800 + section.Id;
                                arrayList.Add(new DF_DeliveryEquipment(lightOut, 0, receiverId));
                            }
                            int sectionFeedOut = 0;
                            // The feed output alternates with the parity of the start day. For
                            // example, receiver 5 gives 16105 when m_started.DayOfYear is 33 (odd)
                            // and 16005 when it is 34 (even).
                            sectionFeedOut = ((m_started.DayOfYear % 2 != 0) ? (16100 + receiverId) : (16000 + receiverId));
                            arrayList.Add(new DF_DeliveryEquipment(sectionFeedOut, 0, receiverId));
                        }
                        // The same level route as in the buffer path is built here, but once for
                        // each order. The list can therefore hold the same output more than once,
                        // each copy tagged with a different receiver.
                        levelCount = PipeHolder.Instance.getReceiverDeliveryplantlevelId(m_programline.DeliveryPlantId, receiverId, m_programline.ReceiverUnit);
                        for (int j = 1; j <= levelCount; j++)
                        {
                            int levelOut = 14000 + j;
                            if (m_programline.DeliveryPlantId == DELIVERY_PLANT_TWO)
                            {
                                levelOut = 14500 + j;
                            }
                            arrayList.Add(new DF_DeliveryEquipment(levelOut, 0, receiverId));
                            if (j < levelCount)
                            {
                                dF_DeliveryPlantOutlet = (DF_DeliveryPlantOutlet)DF_DeliveryPlantOutletHolder.Instance.getDeliveryPlantOutlet(m_programline.DeliveryPlantId, j, DF_DELIVERYPLANTOUTLET_TYPE.NORMAL_OUTLET).EntityObject;
                                int levelOutletOut = 14100 + dF_DeliveryPlantOutlet.Id;
                                if (m_programline.DeliveryPlantId == DELIVERY_PLANT_TWO)
                                {
                                    levelOutletOut = 14600 + dF_DeliveryPlantOutlet.Id;
                                }
                                arrayList.Add(new DF_DeliveryEquipment(levelOutletOut, 0, receiverId));
                            }
                            // Stop outlets are added only for section deliveries in a batch with
                            // no zero amounts, and only when this order does not share an outlet
                            // with the next one.
                            if (m_programline.ReceiverUnit != DF_DELIVERY_FOR.SECTION || hasZeroAmount || sharesOutletWithNext)
                            {
                                continue;
                            }
                            // Level 1 never gets a stop outlet. For example, with 3 levels, stop
                            // outlets are added for levels 2 and 3 only.
                            if (j == 1)
                            {
                                continue;
                            }
                            dF_DeliveryPlantOutlet = (DF_DeliveryPlantOutlet)DF_DeliveryPlantOutletHolder.Instance.getDeliveryPlantOutlet(m_programline.DeliveryPlantId, j, DF_DELIVERYPLANTOUTLET_TYPE.STOP).EntityObject;
                            int stopOutletOut = 14100 + dF_DeliveryPlantOutlet.Id;
                            if (m_programline.DeliveryPlantId == DELIVERY_PLANT_TWO)
                            {
                                stopOutletOut = 14600 + dF_DeliveryPlantOutlet.Id;
                            }
                            arrayList.Add(new DF_DeliveryEquipment(stopOutletOut, 0, receiverId));
                        }
                    }
                    // Exclusive allocation receives every collected output together with the set
                    // of receiver ids that the batch covers.
                    return DF_DeliveryEquipmentHolder.Instance.allocDeliveryEquipmentExclusive(arrayList, hashtable);
                }
                // This is reached only when DeliveryFromType is neither RCV_BUFFER_CONTAINER nor
                // MIX_SILO. Nothing is allocated and no log event is written.
                return false;
            }
            catch (SetupErrorException ex)
            {
                // Setup errors raise a fatal alarm that carries the exception's SetupErrorType.
                // The message and stack trace are logged to file first.
                LogToFile.Instance.logALineToFile(ex.Message + "\n" + ex.StackTrace);
                createHardAlarm(HARD_ALARM_TYPE.FATAL, HARD_ALARM_DESCRIPTION.DISPENSER_FUNCTION_MIS_SETUP, 0, ex.SetupErrorType);
                return false;
            }
            catch (Exception ex)
            {
                // Any other exception raises a fatal alarm with no description enum, after
                // logging. This includes the log-insert failure thrown above, unless that
                // exception is a SetupErrorException.
                LogToFile.Instance.logALineToFile(ex.Message + "\n" + ex.StackTrace);
                createHardAlarm(HARD_ALARM_TYPE.FATAL, HARD_ALARM_DESCRIPTION.SAP_CALCULATION_PROCESS_FAIL, 0, HARD_ALARM_DESCRIPTION_ENUM.NONE);
                return false;
            }
        }
    }
}
