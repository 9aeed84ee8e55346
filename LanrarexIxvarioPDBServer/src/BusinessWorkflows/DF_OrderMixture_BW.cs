/*
 * Runs a dry-feed order-mixture program line. For each pen, section or section silo in the
 * configured range it decides whether to order, works out an amount and a mix, and sends a
 * dry-feed order through PDBServiceAgent. execute starts a fresh run by building a new persistent
 * state record. resumeAfterBreakdown restores a saved record and resumeExecuting continues from
 * it, skipping receivers whose Id is at or below the last completed one and any split batches
 * already confirmed. The shared m_shouldBeRunning flag, cleared by stopExecuting, is tested in
 * every loop and before every IO message so that a stop ends the walk early.
 */
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using System;
using System.Collections;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Singleton workflow for DF_OrderMixture lines. The current line, the persistent state and the
    /// last pen sensor message are all instance fields, so every run uses the same fields. The
    /// alarm and set-point observer methods at the end have empty bodies.
    /// </summary>
    public class DF_OrderMixture_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver
    {
        /// <summary>
        /// Created lazily by Instance, under instanceLock.
        /// </summary>
        private static DF_OrderMixture_BW instance = null;
        private static object instanceLock = new object();
        /// <summary>
        /// Stop flag. execute and resumeExecuting set it true, and stopExecuting clears it. Loops
        /// stop when it is false, executeThisIOMsg throws StopProgramLineException instead of
        /// sending, and programLineDone is reported only while it is still true.
        /// </summary>
        private bool m_shouldBeRunning = true;

        /// <summary>
        /// PROPERTIES
        /// </summary> 
        private DF_OrderMixture m_df_orderMixture;
        /// <summary>
        /// Plain accessor over m_persistentState. Assigning it saves nothing, unlike
        /// PersistentProgramLineStateObject_update.
        /// </summary>
        private PersistentProgramLineState PersistentProgramLineStateObject
        {
            set { m_persistentState = value; }
            get { return m_persistentState; }
        }

        /// <summary>
        /// Transfer id for the order about to be sent. While it is non-zero it is reused instead of
        /// fetching a new one, so a send that failed or was interrupted after the id was saved goes
        /// out again with the same id. It returns to 0 after each confirmed send.
        /// </summary>
        private long PersistentTransferId
        {
            set { m_persistentState.TransferId = value; ; }
            get { return m_persistentState.TransferId; }
        }

        /// <summary>
        /// Id of the last receiver whose orders were all confirmed, kept in the generic Int1 slot.
        /// Each walk skips receivers whose Id is at or below it. For example, a value of 12 skips
        /// pens with Id 1 to 12.
        /// </summary>
        private int PersistentReceiverId
        {
            set { m_persistentState.Int1 = value; ; }
            get { return m_persistentState.Int1; }
        }

        /// <summary>
        /// Number of batches of a split intake order already confirmed for the current receiver,
        /// kept in Int2. While it is above 0, the intake senders skip that many batches and bypass
        /// the active-order lookup. It goes back to 0 once the receiver is complete.
        /// </summary>
        private int PersistentNoOfOrderSplitSend
        {
            set { m_persistentState.Int2 = value; }
            get { return m_persistentState.Int2; }
        }

        /// <summary>
        /// Process number and step number let resumeExecuting and resumeAfterBreakdown find the
        /// same DF_OrderMixture line again in ProgramLineHT.
        /// </summary>
        private int PersistentProgramProcessNumber
        {
            set { m_persistentState.ProgramProcessNumber = value; }
            get { return m_persistentState.ProgramProcessNumber; }
        }

        private PERSISTENT_PROGRAMLINE_TUPLE_STATE PersistentTupleState
        {
            set { m_persistentState.TupleState = value; }
            get { return m_persistentState.TupleState; }
        }

        private int PersistentStepNumber
        {
            set { m_persistentState.StepNumber = value; }
            get { return m_persistentState.StepNumber; }
        }

        /// <summary>
        /// The setter writes the record through PersistentProgramLineStateHolder. The code assigns
        /// PersistentProgramLineStateObject to this property after changing fields so that the
        /// change is saved.
        /// </summary>
        private PersistentProgramLineState PersistentProgramLineStateObject_update
        {
            set
            {
                m_persistentState = value;
                PersistentProgramLineStateHolder.Instance.updatePersistentProgramLineState(m_persistentState);
            }
            get { return m_persistentState; }
        }

        /// <summary>
        /// Record behind every Persistent* property. It must be set, by initPersistentState or
        /// resumeAfterBreakdown, before any of those properties is used.
        /// </summary>
        private PersistentProgramLineState m_persistentState;
        private DateTime m_started;
        /// <summary>
        /// Last trough-sensor IO message sent for a pen. orderForPens clears it at the start, and
        /// ShouldOrderBeCreatedForPen replaces it after each activation. switchPenSensor and
        /// closePenSensor use it to switch off outputs that are still on.
        /// </summary>
        private IOMsg m_oldMsg;

        /// <summary>
        /// Constructor
        /// </summary>
        private DF_OrderMixture_BW() { ; }

        /// <summary>
        /// singleton
        /// </summary>
        public static DF_OrderMixture_BW Instance
        {
            get
            {
                // Locks on every access, not only the first, so two threads cannot both create an
                // instance.
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new DF_OrderMixture_BW();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// Starts a fresh run: it casts the line, builds and saves a new persistent state, then
        /// orders. Exceptions escaping here, for example an InvalidCastException for a line of
        /// another type or a failure while saving the state, are logged and raised as an undefined
        /// hard alarm, and the line is not reported done.
        /// </summary>
        public void execute(ProgramLine programLine)
        {
            try
            {
                // Reset so that a line stopped earlier can run again.
                m_shouldBeRunning = true;

                m_df_orderMixture = (DF_OrderMixture)programLine;

                // Must follow the cast, because initPersistentState reads the process number and
                // step number from m_df_orderMixture.
                initPersistentState();
                orderMixture();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("Error during executing of programline DF_OrderMixture_BW: " + e.Message + e.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_DESCRIPTION.ALARM_DESC_XX_NOT_DEFINE, HARD_ALARM_TYPE.Undefined, 0, 0, 0, ""));
            }
        }

        /// <summary>
        /// Method that handles that the execution of the DF_OrderMixture is stopped.
        /// </summary>
        public void stopExecuting()
        {
            // Only clears the flag. The walk notices it between receivers, between batches or at
            // the next IO message; a sleep already in progress runs to its end.
            m_shouldBeRunning = false;
        }

        /// <summary>
        /// Continues a run from the state already held in m_persistentState, normally restored by
        /// resumeAfterBreakdown. It does not rebuild that state, so PersistentReceiverId, the split
        /// counter and any pending transfer id carry over into orderMixture.
        /// </summary>
        public void resumeExecuting()
        {
            try
            {
                ProgramProcessHolder programProcessHolder = ProgramProcessHolder.Instance;
                // The stored process number and step number locate the line: ProgramLineHT is
                // keyed by step number.
                ProgramProcess programProcess = (ProgramProcess)programProcessHolder.getProgramProcess(PersistentProgramProcessNumber).EntityObject;
                m_df_orderMixture = (DF_OrderMixture)programProcess.ProgramLineHT[PersistentStepNumber];
                m_shouldBeRunning = true;
                m_started = DateTime.Now;
                orderMixture();
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("Error during executing of programline DF_OrderMixture_BW: " + e.Message + e.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_DESCRIPTION.ALARM_DESC_XX_NOT_DEFINE, HARD_ALARM_TYPE.Undefined, 0, 0, 0, ""));
            }
        }

        public void reset()
        {
            // Empty body; no field is cleared, including m_persistentState.
            ;
        }

        /// <summary>
        /// Restores the saved record and reloads the line but does not start ordering;
        /// resumeExecuting does that. Unlike the other entry points, it has no catch, so a failed
        /// lookup or cast reaches the caller.
        /// </summary>
        public void resumeAfterBreakdown(PersistentProgramLineState oldstate)
        {
            PersistentProgramLineStateObject = oldstate;
            ProgramProcessHolder programProcessHolder = ProgramProcessHolder.Instance;
            ProgramProcess programProcess = (ProgramProcess)programProcessHolder.getProgramProcess(PersistentProgramProcessNumber).EntityObject;
            m_df_orderMixture = (DF_OrderMixture)programProcess.ProgramLineHT[PersistentStepNumber];
        }

        private void orderMixture()
        {
            try
            {
                // Receiver chooses which list is walked. A value outside these three orders
                // nothing, but the line is still reported done.
                switch (m_df_orderMixture.Receiver)
                {
                    case DF_DELIVERY_FOR.PEN:
                        orderForPens();
                        break;
                    case DF_DELIVERY_FOR.SECTION:
                        orderForSections();
                        break;
                    case DF_DELIVERY_FOR.SECTION_SILO:
                        orderForSectionSilos();
                        break;
                }
                // Reported done only when not stopped, so a stopped line is not advanced by the
                // interpreter.
                if (m_shouldBeRunning)
                    ProgramInterpreter.Instance.programLineDone();
            }
            catch (StopProgramLineException e)
            {
                // A stop raised by executeThisIOMsg is only logged; unlike other errors, it raises
                // no hard alarm.
                LogToFile.Instance.logALineToFile("DF_OrderMixture_BW was stopped: " + e.Message + e.StackTrace, true);
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("Error during executing of programline DF_OrderMixture_BW: " + e.Message + e.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_DESCRIPTION.ALARM_DESC_XX_NOT_DEFINE, HARD_ALARM_TYPE.Undefined, 0, 0, 0, ""));
            }
        }

        /// <summary>
        /// Walks pens from OrderFrom to OrderTo inclusive, as positions in the pen list. For each
        /// eligible pen it may read its trough sensor, computes an amount for the order type and
        /// sends a delivery or intake order. One trough-sensor message is carried from pen to pen
        /// and switched off at the end.
        /// </summary>
        private void orderForPens()
        {
            PenList PenList = null;
            Pen pen = null;
            double calcAmount = 0;
            DF_PHYSICAL_IN_VALUE_FOR_ORDER physicalInValueForOrder = DF_PHYSICAL_IN_VALUE_FOR_ORDER.ORDER_WHEN_TROUGH_NOT_EMPTY;
            Mixes usedMix;
            int mixId = 0;
            int mixId1 = 0;
            int mixId2 = 0;
            int mpPercent2 = 0;
            bool doesAnActiveDryFeedOrderExist = false;

            // The three sensor conditions take OrderAtInStatus. Any other condition falls back to
            // ORDER_WHEN_TROUGH_NOT_EMPTY; for ORDER_FOR_OCCASION that value is never read,
            // because the sensor check is skipped.
            switch (m_df_orderMixture.OrderCondition)
            {
                case DF_ORDER_CONDITION.ORDER_WHEN_EMPTY_TROUGH:
                    physicalInValueForOrder = m_df_orderMixture.OrderAtInStatus;
                    break;
                case DF_ORDER_CONDITION.ORDER_WHEN_FULL_TROUGH:
                    physicalInValueForOrder = m_df_orderMixture.OrderAtInStatus;
                    break;
                case DF_ORDER_CONDITION.ORDER_WHEN_LVL_SENSOR:
                    physicalInValueForOrder = m_df_orderMixture.OrderAtInStatus;
                    break;
                default:
                    physicalInValueForOrder = DF_PHYSICAL_IN_VALUE_FOR_ORDER.ORDER_WHEN_TROUGH_NOT_EMPTY;
                    break;
            }

            PenList = (PenList)PenHolder.Instance.getAllPens().EntityObject;
            // Cleared so that the first activation in this run sends a fresh message rather than
            // switching from a pen of an earlier run.
            m_oldMsg = null;
            Curve curve = null;
            // Counts 50 ms waits after a curve mismatch. The loop runs while count is 0 to 40, so
            // there are at most 41 waits, about 2 s, and a stop cuts it short.
            int count = 0;

            // i is a list position, whereas the resume check below compares pen.Id.
            for (int i = m_df_orderMixture.OrderFrom; i <= m_df_orderMixture.OrderTo && m_shouldBeRunning; i++)
            {
                Pen currentPen = (Pen)PenList.List[i];
                pen = currentPen;

                // Pens whose valve is disabled, in hard alarm, set to no order or without a valve
                // get no order.
                if (currentPen.ValveStatus == FEEDINGVALVE_STATUS.Disabled ||
                    pen.ValveStatus == FEEDINGVALVE_STATUS.HardAlarm ||
                    pen.ValveStatus == FEEDINGVALVE_STATUS.No_Order ||
                    pen.ValveStatus == FEEDINGVALVE_STATUS.No_Valve)
                {
                    continue;
                }

                if (pen.NoOfPigs <= 0 & pen.NoOfSows <= 0)
                {
                    // Skip pens that don't have any animals
                    continue;
                }

                // For example, after a resume with PersistentReceiverId 12, a pen with Id 12 is
                // skipped and one with Id 13 is ordered.
                if (pen.Id <= PersistentReceiverId)
                {
                    // Skip pens that have already been orderedly fed.
                    continue;
                }

                // A Curve_ID of 0 or less means no curve, and a pen without a curve passes the
                // feeding-type check below.
                if (pen.Curve_ID > 0)
                    curve = (Curve)CurveHolder.Instance.getCurve(pen.Curve_ID).EntityObject;
                else
                    curve = null;

                // The curve's feeding type must fit the order type: SINGLE_PHASE with SINGLE_MIX,
                // or either multiphase remix type with MULTIPHASE_MIX. A mismatch raises a hard
                // alarm carrying list index i, waits about 2 s, and abandons the rest of the
                // range. orderMixture then still reports the line done if it was not stopped.
                if (curve != null && !((curve.FeedingType == CURVE_FEEDING_TYPE.SINGLE_PHASE && m_df_orderMixture.OrderType == DF_MIXTYPE.SINGLE_MIX) ||
                    ((curve.FeedingType == CURVE_FEEDING_TYPE.MULTIPHASE_REMIXES_CURVE01_USED || curve.FeedingType == CURVE_FEEDING_TYPE.MULTIPHASE_REMIXES) &&
                        m_df_orderMixture.OrderType == DF_MIXTYPE.MULTIPHASE_MIX)))
                {
                    AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_DESCRIPTION.ORDER_ALARM_PEN_CURVE_FEED_ERROR, HARD_ALARM_TYPE.Undefined, i, 0, 0, ""));

                    while (m_shouldBeRunning && count <= 40)
                    {
                        Thread.Sleep(50);
                        count += 1;
                    }

                    return;
                }

                // ORDER_FOR_OCCASION orders without reading a sensor. Every other condition
                // activates the pen's trough sensor, waits one second and reads it first.
                if (!(m_df_orderMixture.OrderCondition == DF_ORDER_CONDITION.ORDER_FOR_OCCASION ||
                    ShouldOrderBeCreatedForPen(currentPen, physicalInValueForOrder)))
                {
                    continue;
                }

                // SINGLE_MIX sizes the amount for the pen's own mixture, or for the mix at its
                // curve point. MULTIPHASE_MIX takes the pen's total. The mix ids actually sent are
                // worked out again inside sendOrderForDelivery or sendOrderForIntake.
                if (m_df_orderMixture.OrderType == DF_MIXTYPE.SINGLE_MIX)
                {
                    calcAmount = MixFunctions.Instance.calcMixtureQuantity(pen.Id,
                        pen.Id,
                        1, //pen.Id = first, pen.Id = last
                        (int)m_df_orderMixture.MaxDeliveryAmountInPercent,
                        getUsedMixtureIdForPen(pen),
                        m_df_orderMixture.PercentOfDailyDelivery,
                        false);
                }
                else if (m_df_orderMixture.OrderType == DF_MIXTYPE.MULTIPHASE_MIX)
                {
                    calcAmount = MixFunctions.Instance.MPCalcTotalPenAmountInKg(pen.Id,
                        pen.Id,
                        (int)m_df_orderMixture.MaxDeliveryAmountInPercent,
                        m_df_orderMixture.PercentOfDailyDelivery,
                        out usedMix,
                        out mixId,
                        out mixId1,
                        out mixId2,
                        out mpPercent2,
                        false);
                }

                // Clamped to the section's minimum and maximum amount per pen before any send.
                calcAmount = MixFunctions.Instance.updatePenAmountAccordingToSectionMinAndMaxAmountPerPen(calcAmount, currentPen);

                // Nothing is sent when the amount is 0 or less.
                if (m_df_orderMixture.OrderFor == DF_ORDER_FOR.DELIVERY && calcAmount > 0)
                {
                    // The pen is passed along so that a MULTIPHASE_REMIXES_CURVE01_USED curve can
                    // be evaluated from the pen's own data.
                    sendOrderForDelivery(pen.Days, pen.Weight, calcAmount, pen.Id, m_df_orderMixture.Receiver, pen.Mixture, pen.Curve_ID, out doesAnActiveDryFeedOrderExist, pen);
                }
                else if (m_df_orderMixture.OrderFor == DF_ORDER_FOR.INTAKE && calcAmount > 0)
                {
                    sendOrderForIntake(pen.Days, pen.Weight, calcAmount, pen.Id, m_df_orderMixture.Receiver, pen.Mixture, pen.Curve_ID, out doesAnActiveDryFeedOrderExist);
                }

                // Reported and logged only when an order went out: not for a zero amount, not when
                // an active order already existed, and not after a stop. A failed send throws out
                // of the sender and ends the walk through orderMixture's catch.
                if (calcAmount > 0 && !doesAnActiveDryFeedOrderExist && m_shouldBeRunning)
                {
                    informgui(PROGRAMLINE_STATUS_MESSAGE.INFORMATION_EXECUTE_ORDER_MIXTURE_TO_PEN_NO_AND_HAS_BEEN_SENT, pen.Id);
                    logEvent(LOGEVENT_ENTRY_TYPE.ORDER_MIXTURE_TO_PEN, pen.Id);
                }
            }

            // Switches every output of the last pen sensor off. If the line was stopped meanwhile,
            // executeThisIOMsg throws instead of sending.
            if (m_oldMsg != null)
                executeThisIOMsg(closePenSensor());
        }

        /// <summary>
        /// Walks sections by list position with the same valve, animal, resume and curve filters as
        /// orderForPens. Instead of activating a trough sensor, it reads a logical input directly,
        /// whose id is a base chosen by the condition plus section Id minus one. Only delivery is
        /// supported, and the amount sent is 0.
        /// </summary>
        private void orderForSections()
        {
            SectionList SectionList = null;
            Section section = null;
            int logicalId = 0;
            bool doesAnActiveDryFeedOrderExist = false;
            Curve curve = null;
            int count = 0;

            // Each condition has its own base input id. ORDER_WHEN_LVL_SENSOR raises an undefined
            // hard alarm, but the walk still runs with base 0.
            switch (m_df_orderMixture.OrderCondition)
            {
                case DF_ORDER_CONDITION.ORDER_WHEN_EMPTY_TROUGH:
                    logicalId = 26700;
                    break;
                case DF_ORDER_CONDITION.ORDER_WHEN_FULL_TROUGH:
                    logicalId = 26801;
                    break;
                case DF_ORDER_CONDITION.ORDER_WHEN_LVL_SENSOR:
                    logicalId = 0;
                    AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_DESCRIPTION.ALARM_DESC_XX_NOT_DEFINE, HARD_ALARM_TYPE.Undefined, 0, 0, 0, ""));
                    break;
                default:
                    logicalId = 0;
                    break;
            }
            SectionList = (SectionList)SectionHolder.Instance.getAllSections().EntityObject;

            for (int i = m_df_orderMixture.OrderFrom; i <= m_df_orderMixture.OrderTo && m_shouldBeRunning; i++)
            {
                // i is a list position; the resume check below uses the section's Id.
                Section currentSection = (Section)SectionList.List[i];
                section = currentSection;

                if (currentSection.ValveStatus == (int)FEEDINGVALVE_STATUS.Disabled ||
                    section.ValveStatus == (int)FEEDINGVALVE_STATUS.HardAlarm ||
                    section.ValveStatus == (int)FEEDINGVALVE_STATUS.No_Order ||
                    section.ValveStatus == (int)FEEDINGVALVE_STATUS.No_Valve)
                {
                    continue;
                }

                if (section.Small <= 0 & section.Big <= 0)
                {
                    // Skip section that doesn't have any animals
                    continue;
                }

                if (currentSection.Id <= PersistentReceiverId)
                {
                    // Skip section that has already been orderedly fed.
                    continue;
                }

                if (section.CurveId > 0)
                    curve = (Curve)CurveHolder.Instance.getCurve(section.CurveId).EntityObject;
                else
                    curve = null;

                if (curve != null && !((curve.FeedingType == CURVE_FEEDING_TYPE.SINGLE_PHASE && m_df_orderMixture.OrderType == DF_MIXTYPE.SINGLE_MIX) ||
                    ((curve.FeedingType == CURVE_FEEDING_TYPE.MULTIPHASE_REMIXES_CURVE01_USED || curve.FeedingType == CURVE_FEEDING_TYPE.MULTIPHASE_REMIXES) &&
                        m_df_orderMixture.OrderType == DF_MIXTYPE.MULTIPHASE_MIX)))
                {
                    AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_DESCRIPTION.ORDER_ALARM_SECTION_CURVE_FEED_ERROR, HARD_ALARM_TYPE.Undefined, i, 0, 0, ""));

                    while (m_shouldBeRunning && count <= 40)
                    {
                        Thread.Sleep(50);
                        count += 1;
                    }

                    return;
                }

                // For example, base 26700 and section Id 3 read logical input 26702; checkSensor
                // compares its value with OrderAtInStatus.
                if (!(m_df_orderMixture.OrderCondition == DF_ORDER_CONDITION.ORDER_FOR_OCCASION ||
                    checkSensor(logicalId + (((Section)SectionList.List[i]).Id - 1))))
                {
                    continue;
                }

                if (m_df_orderMixture.OrderFor == DF_ORDER_FOR.DELIVERY)
                {
                    // Amount 0 is passed. The section's first pen is used only if the section's
                    // curve is MULTIPHASE_REMIXES_CURVE01_USED.
                    sendOrderForDelivery(section.Day, section.Weight, 0, section.Id, m_df_orderMixture.Receiver, section.RecipeId, section.CurveId, out doesAnActiveDryFeedOrderExist, getPenForCurrentSectionOrSectionSilo(section.Id));
                }
                else
                {
                    // No intake order is sent for sections; an undefined hard alarm is raised for
                    // each section that reaches here.
                    AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_DESCRIPTION.ALARM_DESC_XX_NOT_DEFINE, HARD_ALARM_TYPE.Undefined, 0, 0, 0, ""));
                }

                if (!doesAnActiveDryFeedOrderExist && m_shouldBeRunning)
                {
                    informgui(PROGRAMLINE_STATUS_MESSAGE.INFORMATION_EXECUTE_ORDER_MIXTURE_TO_SECTION_NO_AND_HAS_BEEN_SENT, section.Id);
                    logEvent(LOGEVENT_ENTRY_TYPE.ORDER_MIXTURE_TO_SECTION, section.Id);
                }
            }
        }

        /// <summary>
        /// Walks section silos by list position and loads the section whose Id equals the silo's
        /// SectionSiloId. It applies the same filters, reads the input at base plus section Id
        /// minus one, and sends the silo's amount for the condition. For ORDER_FOR_OCCASION it
        /// sends the section's FixAmount instead. The order goes to the silo id as receiver, as a
        /// delivery or an intake.
        /// </summary>
        private void orderForSectionSilos()
        {
            DF_SectionSiloList_Adv sectionSilos = null;
            DF_SectionSilo sectionSilo = null;
            double amount = 0;
            int logicalId = 0;
            Section section = null;
            bool doesAnActiveDryFeedOrderExist = false;
            Curve curve = null;
            int count = 0;

            // Base input ids differ from those of the section walk, and every sensor condition has
            // one here.
            DF_ORDER_CONDITION df = m_df_orderMixture.OrderCondition;
            switch (df)
            {
                case DF_ORDER_CONDITION.ORDER_WHEN_EMPTY_TROUGH:
                    logicalId = 26601;
                    break;
                case DF_ORDER_CONDITION.ORDER_WHEN_FULL_TROUGH:
                    logicalId = 26401;
                    break;
                case DF_ORDER_CONDITION.ORDER_WHEN_LVL_SENSOR:
                    logicalId = 26501;
                    break;
                default:
                    logicalId = 0;
                    break;
            }

            sectionSilos = (DF_SectionSiloList_Adv)DF_SectionSiloHolder.Instance.getAllSectionSilos().EntityObject;

            for (int i = m_df_orderMixture.OrderFrom; i <= m_df_orderMixture.OrderTo && m_shouldBeRunning; i++)
            {
                sectionSilo = sectionSilos[i];
                // SectionSiloId is used as the section id for the lookup.
                section = (Section)SectionHolder.Instance.getSection(sectionSilo.SectionSiloId).EntityObject;

                // A silo without a matching section is skipped.
                if (section == null)
                {
                    continue;
                }

                if (section.ValveStatus == (int)FEEDINGVALVE_STATUS.Disabled ||
                    section.ValveStatus == (int)FEEDINGVALVE_STATUS.HardAlarm ||
                    section.ValveStatus == (int)FEEDINGVALVE_STATUS.No_Order ||
                    section.ValveStatus == (int)FEEDINGVALVE_STATUS.No_Valve)
                {
                    continue;
                }

                if (section.Small <= 0 & section.Big <= 0)
                {
                    // Skip section that doesn't have any animals
                    continue;
                }

                if (section.Id <= PersistentReceiverId)
                {
                    // Skip section that has already been orderedly fed.
                    continue;
                }

                if (section.CurveId > 0)
                    curve = (Curve)CurveHolder.Instance.getCurve(section.CurveId).EntityObject;
                else
                    curve = null;

                if (curve != null && !((curve.FeedingType == CURVE_FEEDING_TYPE.SINGLE_PHASE && m_df_orderMixture.OrderType == DF_MIXTYPE.SINGLE_MIX) ||
                    ((curve.FeedingType == CURVE_FEEDING_TYPE.MULTIPHASE_REMIXES_CURVE01_USED || curve.FeedingType == CURVE_FEEDING_TYPE.MULTIPHASE_REMIXES) &&
                        m_df_orderMixture.OrderType == DF_MIXTYPE.MULTIPHASE_MIX)))
                {
                    AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_DESCRIPTION.ORDER_ALARM_SECTION_CURVE_FEED_ERROR, HARD_ALARM_TYPE.Undefined, i, 0, 0, ""));

                    while (m_shouldBeRunning && count <= 40)
                    {
                        Thread.Sleep(50);
                        count += 1;
                    }

                    return;
                }

                if (!(m_df_orderMixture.OrderCondition == DF_ORDER_CONDITION.ORDER_FOR_OCCASION ||
                    checkSensor(logicalId + (section.Id - 1))))
                {
                    continue;
                }

                // For example, ORDER_WHEN_EMPTY_TROUGH sends the silo's EmptySensorAmount, and
                // ORDER_FOR_OCCASION sends the section's FixAmount.
                switch (m_df_orderMixture.OrderCondition)
                {
                    case DF_ORDER_CONDITION.ORDER_FOR_OCCASION:
                        amount = section.FixAmount;
                        break;
                    case DF_ORDER_CONDITION.ORDER_WHEN_EMPTY_TROUGH:
                        amount = sectionSilo.EmptySensorAmount;
                        break;
                    case DF_ORDER_CONDITION.ORDER_WHEN_FULL_TROUGH:
                        amount = sectionSilo.FullSensorAmount;
                        break;
                    case DF_ORDER_CONDITION.ORDER_WHEN_LVL_SENSOR:
                        amount = sectionSilo.LevelSensorAmount;
                        break;
                }

                // Unlike the section walk, both delivery and intake are sent here, with the silo
                // id as receiver.
                if (m_df_orderMixture.OrderFor == DF_ORDER_FOR.DELIVERY)
                {
                    sendOrderForDelivery(section.Day, section.Weight, amount, sectionSilo.SectionSiloId, m_df_orderMixture.Receiver, section.RecipeId, section.CurveId, out doesAnActiveDryFeedOrderExist, getPenForCurrentSectionOrSectionSilo(section.Id));
                }
                else
                {
                    sendOrderForIntake(section.Day, section.Weight, amount, sectionSilo.SectionSiloId, m_df_orderMixture.Receiver, section.RecipeId, section.CurveId, out doesAnActiveDryFeedOrderExist);
                }

                if (!doesAnActiveDryFeedOrderExist && m_shouldBeRunning)
                {
                    informgui(PROGRAMLINE_STATUS_MESSAGE.INFORMATION_EXECUTE_ORDER_MIXTURE_TO_SECTION_SILO_NO_AND_HAS_BEEN_SENT, section.Id);
                    logEvent(LOGEVENT_ENTRY_TYPE.ORDER_MIXTURE_TO_SECTION_SILO, section.Id);
                }
            }
        }

        /// <summary>
        /// Stores the mixture just ordered on the pen, saves it through PenHolder and pushes it to
        /// the GUI. A missing pen is only logged.
        /// </summary>
        private void updatePen(int penId, int mixtureId)
        {
            Pen pen = (Pen)PenHolder.Instance.getPen(penId).EntityObject;
            if (pen != null)
            {
                pen.Mixture = mixtureId;
                PenHolder.Instance.updatePen(new Result(pen), false);
                GuiHelperComponent.Instance.updatePen(pen);
            }
            else
            {
                LogToFile.Instance.logALineToFile("DF_OrderMixture_BW.updatePen: Pen is null", true);
            }
        }

        /// <summary>
        /// With a curve, the mix ids and percentages come from the curve point for days and weight,
        /// and mixId1 replaces the passed mixture. Without a curve, the passed mixture is used and
        /// the multiphase values stay 0. A false result from the sender throws. After a true
        /// result, a pen's stored mixture is updated, even when sending was skipped because an
        /// order was already active.
        /// </summary>
        private void sendOrderForIntake(int days, double weight, double amount, int receiverId, DF_DELIVERY_FOR Receiver, int mixture, int curveId, out bool doesAnActiveDryFeedOrderExist)
        {
            int mixId1 = 0;
            int mixId2 = 0;
            double MPPercent1 = 0;
            double MPPercent2 = 0;

            doesAnActiveDryFeedOrderExist = false;
            if (curveId > 0)
            {
                MixFunctions.Instance.determineTheValueForCurvePoint(days, weight, out MPPercent1, out MPPercent2, out mixId1, out mixId2, curveId, 0.0);
                mixture = mixId1;
            }

            switch (m_df_orderMixture.OrderType)
            {
                case DF_MIXTYPE.SINGLE_MIX:
                    if (!sendOrderForMixIntake(amount, receiverId, Receiver, mixture, out doesAnActiveDryFeedOrderExist))
                    {
                        throw new Exception("Failed to send order for receiver id " + receiverId);
                    }
                    if (Receiver == DF_DELIVERY_FOR.PEN)
                        updatePen(receiverId, mixture);
                    break;
                case DF_MIXTYPE.MULTIPHASE_MIX:
                    if (!sendOrderForMultiphaseIntake(amount, receiverId, Receiver, mixId1, mixId2, MPPercent1, MPPercent2, out doesAnActiveDryFeedOrderExist))
                    {
                        throw new Exception("Failed to send order for receiver id " + receiverId);
                    }
                    if (Receiver == DF_DELIVERY_FOR.PEN)
                        updatePen(receiverId, mixId1);
                    break;
            }
        }

        /// <summary>
        /// Blends the two mixes by their percentages into one batch mix, splits it to the scale
        /// capacity, and sends each batch as its own dry-feed order with its own transfer id. Split
        /// progress is saved after every batch so that a resume skips confirmed batches. Returns
        /// true when all attempted sends succeeded, when nothing needed sending, or when an order
        /// was already active; returns false on a failed create or an exception.
        /// </summary>
        private bool sendOrderForMultiphaseIntake(double amount, int receiverId, DF_DELIVERY_FOR orderType, int mixId1, int mixId2, double MPPercent1, double MPPercent2, out bool doesAnActiveDryFeedOrderExist)
        {
            int count = 0;
            Mixes mixes1 = null;
            Mixes mixes2 = null;
            ArrayList batches = null;
            Mixes wantedBatchMix = null;
            doesAnActiveDryFeedOrderExist = false;
            RemoteOrderStatus remoteOrderStatus = null;

            try
            {
                // While PersistentNoOfOrderSplitSend is above 0, the active-order lookup is
                // skipped and sending continues. Otherwise the lookup runs, and the assignment
                // inside the condition stores its result in the out flag.
                if (PersistentNoOfOrderSplitSend > 0 ||
                    !(doesAnActiveDryFeedOrderExist = LogOrderHolder.Instance.doesAnActiveDryFeedOrderExist(orderType, m_df_orderMixture.DeliveryPlantId, receiverId)))
                {
                    mixes1 = (Mixes)MixesHolder.Instance.getMixes(mixId1).EntityObject;
                    mixes2 = (Mixes)MixesHolder.Instance.getMixes(mixId2).EntityObject;
                    wantedBatchMix = MixFunctions.Instance.MPCreateWantedBatchMix(MPPercent1, MPPercent2, mixes1, mixes2);
                    batches = splitOrderForIntakeIfNeeded(amount, wantedBatchMix);
                    foreach (Batch batch in batches)
                    {
                        // count is the batch position. For example, with 3 batches and a saved
                        // split count of 1, batch 0 is skipped and batches 1 and 2 are sent.
                        if (count >= PersistentNoOfOrderSplitSend)
                        {
                            // Multiphase batches carry both mix ids and rounded percentages but no
                            // single mix id.
                            setOrderMixesandConvertToOrderAmounts(batch, 0, mixId1, mixId2, MPPercent1, MPPercent2);

                            // The transfer id is fetched and saved before the send, so a breakdown
                            // between saving and sending leaves an id that the next attempt
                            // reuses.
                            if (PersistentTransferId == 0)
                            {
                                PersistentTransferId = HolderFacade_BC.Instance.getTransferId(ProcessControllerHolder.Instance.ThisMachine.Id);
                                PersistentProgramLineStateObject_update = PersistentProgramLineStateObject;
                            }

                            remoteOrderStatus = PDBServiceAgent.Instance.sendOrder(
                                batch,
                                1,
                                ProcessControllerHolder.Instance.ThisMachine.Id,
                                1,
                                ORDER_TYPE.DRYFEED,
                                PersistentTransferId,
                                0,
                                0,
                                m_df_orderMixture.DeliveryPlantId,
                                0,
                                0,
                                0,
                                0,
                                0,
                                orderType,
                                receiverId,
                                batch.Amount,
                                0);

                            // On a failed create the loop stops with TransferId still set, so this
                            // batch is retried with the same id.
                            if (!remoteOrderStatus.OrderCreateSucceeded)
                                break;

                            // After a confirmed batch the id is cleared so that the next batch
                            // gets a new one; the count goes up and the state is saved.
                            PersistentTransferId = 0;
                            PersistentNoOfOrderSplitSend += 1;
                            PersistentProgramLineStateObject_update = PersistentProgramLineStateObject;
                        }

                        count += 1;

                        // Checked after each batch. The split count saved above lets a resume
                        // continue from the next batch.
                        if (!m_shouldBeRunning)
                            break;
                    }

                    // The receiver is marked complete only if the line was not stopped. A stop
                    // after some batches leaves the split count above 0 for the resume.
                    if (remoteOrderStatus == null || remoteOrderStatus.OrderCreateSucceeded)
                    {
                        if (m_shouldBeRunning)
                        {
                            PersistentNoOfOrderSplitSend = 0;
                            PersistentReceiverId = receiverId;
                            PersistentProgramLineStateObject_update = PersistentProgramLineStateObject;
                        }
                    }

                    return (remoteOrderStatus == null || remoteOrderStatus.OrderCreateSucceeded) ? true : false;
                }
                else
                {
                    // An active order already exists, so nothing is sent. Returning true keeps the
                    // caller from throwing, and the out flag, now true, suppresses the GUI and log
                    // report.
                    LogToFile.Instance.logALineToFile("No order was sent to " + Enum.GetName(typeof(DF_DELIVERY_FOR), orderType) + " no " + receiverId, true);
                    return true;
                }
            }
            catch (RemotePDBServerOfflineException e)
            {
                // Both an offline remote server and any other error return false, which the
                // calling send method turns into an exception.
                LogToFile.Instance.logALineToFile("Error during sendOrderForMix (Remote PDB server offline): " + e.Message + e.StackTrace, true);
                return false;
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("Error during sendOrderForMix: " + e.Message + e.StackTrace, true);
                LogToFile.Instance.logALineToFile("", true);
                return false;
            }
        }

        /// <summary>
        /// Single-mix version of sendOrderForMultiphaseIntake, with the same split, resume and
        /// transfer-id handling. The batches come from one mix, and the order names mixId. The mix
        /// is loaded before the try, so a failure there reaches the caller instead of returning
        /// false.
        /// </summary>
        private bool sendOrderForMixIntake(double amount, int receiverId, DF_DELIVERY_FOR orderType, int mixId, out bool doesAnActiveDryFeedOrderExist)
        {
            ArrayList batches = null;
            Mixes mix = (Mixes)MixesHolder.Instance.getMixes(mixId).EntityObject;
            RemoteOrderStatus remoteOrderStatus = null;
            int count = 0;
            doesAnActiveDryFeedOrderExist = false;

            try
            {
                if (PersistentNoOfOrderSplitSend > 0 ||
                    !(doesAnActiveDryFeedOrderExist = LogOrderHolder.Instance.doesAnActiveDryFeedOrderExist(orderType, m_df_orderMixture.DeliveryPlantId, receiverId)))
                {
                    batches = splitOrderForIntakeIfNeeded(amount, mix);

                    foreach (Batch batch in batches)
                    {
                        if (count >= PersistentNoOfOrderSplitSend)
                        {
                            setOrderMixesandConvertToOrderAmounts(batch, mixId, 0, 0, 0, 0);

                            if (PersistentTransferId == 0)
                            {
                                PersistentTransferId = HolderFacade_BC.Instance.getTransferId(ProcessControllerHolder.Instance.ThisMachine.Id);
                                PersistentProgramLineStateObject_update = PersistentProgramLineStateObject;
                            }

                            // Differs from the multiphase intake call only in passing mixId, and 1
                            // instead of 0 as the last argument.
                            remoteOrderStatus =
                                PDBServiceAgent.Instance.sendOrder(
                                batch,
                                1, //transferTypeCode = Mix to DF Intake normal Transfer
                                ProcessControllerHolder.Instance.ThisMachine.Id,
                                1,
                                ORDER_TYPE.DRYFEED,
                                PersistentTransferId,
                                0, 0,
                                m_df_orderMixture.DeliveryPlantId,
                                mixId,
                                0,
                                0,
                                0,
                                0,
                                orderType,
                                receiverId,
                                batch.Amount,
                                1);

                            if (!remoteOrderStatus.OrderCreateSucceeded)
                                break;

                            PersistentTransferId = 0;
                            PersistentNoOfOrderSplitSend += 1;
                            PersistentProgramLineStateObject_update = PersistentProgramLineStateObject;
                        }

                        count += 1;

                        if (!m_shouldBeRunning)
                            break;
                    }

                    if (remoteOrderStatus == null || remoteOrderStatus.OrderCreateSucceeded)
                    {
                        if (m_shouldBeRunning)
                        {
                            PersistentNoOfOrderSplitSend = 0;
                            PersistentReceiverId = receiverId;
                            PersistentProgramLineStateObject_update = PersistentProgramLineStateObject;
                        }
                    }
                    return (remoteOrderStatus == null || remoteOrderStatus.OrderCreateSucceeded) ? true : false;
                }
                else
                {
                    LogToFile.Instance.logALineToFile("No order was sent to " + Enum.GetName(typeof(DF_DELIVERY_FOR), orderType) + " no " + receiverId, true);
                    return true;
                }
            }
            catch (RemotePDBServerOfflineException e)
            {
                LogToFile.Instance.logALineToFile("Error during sendOrderForMix (Remote PDB server offline): " + e.Message + e.StackTrace, true);
                return false;
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("Error during sendOrderForMix: " + e.Message + e.StackTrace, true);
                LogToFile.Instance.logALineToFile("", true);
                return false;
            }
        }

        /// <summary>
        /// Splits an amount into batches no larger than the scale's MaxInTank. For example, 2500
        /// with a capacity of 1000 gives batches of 1000, 1000 and 500, as extraOrder goes 2500,
        /// 1500, 500, then -500. An amount at or below capacity, including 0, yields exactly one
        /// batch.
        /// </summary>
        private ArrayList splitOrderForIntakeIfNeeded(double amount, Mixes mix)
        {
            double weightDelta = 0;
            double extraOrder = amount;
            Batch wantedBatchBatch = null;
            ArrayList batchList = new ArrayList();
            // Capacity always comes from scale 1.
            Scale scale = (Scale)ScaleHolder.Instance.getScale(1).EntityObject;

            if (scale.MaxInTank < amount)
            {
                while (extraOrder > 0)
                {
                    if (extraOrder > scale.MaxInTank)
                    {
                        wantedBatchBatch = MixFunctions.Instance.createWantedBatch(scale.MaxInTank, mix, scale.MaxInTank, out weightDelta);
                    }
                    else
                    {
                        wantedBatchBatch = MixFunctions.Instance.createWantedBatch(extraOrder, mix, extraOrder, out weightDelta);
                    }
                    batchList.Add(wantedBatchBatch);
                    // Full capacity is subtracted even after a partial batch, which takes
                    // extraOrder to 0 or below and ends the loop.
                    extraOrder -= scale.MaxInTank;
                }
            }
            else
            {
                wantedBatchBatch = MixFunctions.Instance.createWantedBatch(amount, mix, amount, out weightDelta);
                batchList.Add(wantedBatchBatch);
            }

            return batchList;
        }

        /// <summary>
        /// Works out one or two mixes, swaps in an alternative mix silo when a silo's empty input
        /// is set, then sends a mix-silo delivery order. A pen together with a
        /// MULTIPHASE_REMIXES_CURVE01_USED curve uses the pen's curve point; any other curve uses
        /// days and weight; no curve uses the passed mixture as mixId1. A false result from the
        /// sender throws.
        /// </summary>
        private void sendOrderForDelivery(int days, double weight, double amount, int receiverId, DF_DELIVERY_FOR Receiver, int mixture, int curveId, out bool doesAnActiveDryFeedOrderExist, Pen currentPen)
        {
            int mixId1 = 0;
            int mixId2 = 0;
            Mixes mix1 = null;
            Mixes mix2 = null;
            double MPPercent1 = 0;
            double MPPercent2 = 0;
            double totalWeight = 0;
            double quantity = 0;
            doesAnActiveDryFeedOrderExist = false;
            Curve curve = null;
            Mixes dummyMix = null;
            int mixSiloId = 0;

            if (curveId > 0)
            {
                curve = (Curve)CurveHolder.Instance.getCurve(curveId).EntityObject;

                if (currentPen != null && curve.FeedingType == CURVE_FEEDING_TYPE.MULTIPHASE_REMIXES_CURVE01_USED)
                {
                    MixFunctions.Instance.determineTheValueForCurvePoint(currentPen, out dummyMix, out MPPercent1, out MPPercent2, out mix1, out mix2,
                        0, curveId, out totalWeight, out quantity, 0.0);

                    // In this branch mixture keeps its passed value; only mixId1 and mixId2 come
                    // from the curve point.
                    mixId1 = mix1.MixId;
                    mixId2 = mix2.MixId;
                }
                else
                {
                    MixFunctions.Instance.determineTheValueForCurvePoint(days, weight, out MPPercent1, out MPPercent2, out mixId1, out mixId2, curveId, 0.0);
                    mixture = mixId1;
                }
            }
            else
            {
                mixId1 = mixture;
            }
            // Default silo for a single-mix order. It is replaced below by the silo found for
            // mixId1.
            mixSiloId = mixture;

            try //Logic for skipping using mixsilos that is empty
            {
                // A silo's empty input is 25600 plus its id, so mixId1 3 reads input 25603, and a
                // LogicState above 0 counts as empty. The alternative silo is used if its own
                // input is clear. Otherwise a NO_MIX_ID soft alarm names the alternative, or
                // mixId1 when there is no alternative. The order is sent either way.
                if (mixId1 > 0)
                {
                    MP_Mixsilo mixSilo1 = (MP_Mixsilo)MP_MixsiloHolder.Instance.getMixsilo(mixId1).EntityObject;
                    mixSiloId = mixSilo1.MixsiloId;
                    int emptyInputId = 25600 + mixId1;
                    if (((LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(emptyInputId).EntityObject).LogicState > 0)
                    {
                        if (mixSilo1.AlternativeMixsiloId > 0)
                        {
                            int alternativeEmptyInputId = 25600 + mixSilo1.AlternativeMixsiloId;
                            if (((LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(alternativeEmptyInputId).EntityObject).LogicState > 0)
                            {
                                SoftAlarm softAlarm = new SoftAlarm(0, SOFT_ALARM_CODE.NO_MIX_ID, SOFT_ALARM_STATUS.Undefined, Clock.Instance.getTime(), ProgramClock.Instance.getTime());
                                softAlarm.Int2 = mixSilo1.AlternativeMixsiloId;
                                AlarmController.Instance.systemSoftAlarm(softAlarm);
                            }
                            else
                            {
                                mixId1 = mixSilo1.AlternativeMixsiloId;
                                mixSiloId = mixSilo1.AlternativeMixsiloId;
                            }
                        }
                        else
                        {
                            SoftAlarm softAlarm = new SoftAlarm(0, SOFT_ALARM_CODE.NO_MIX_ID, SOFT_ALARM_STATUS.Undefined, Clock.Instance.getTime(), ProgramClock.Instance.getTime());
                            softAlarm.Int2 = mixId1;
                            AlarmController.Instance.systemSoftAlarm(softAlarm);
                        }
                    }
                }
                // Same check for the second mix of a multiphase order. Only mixId2 can change;
                // mixSiloId does not.
                if (mixId2 > 0)
                {
                    MP_Mixsilo mixSilo2 = (MP_Mixsilo)MP_MixsiloHolder.Instance.getMixsilo(mixId2).EntityObject;
                    int emptyInputId = 25600 + mixId2;
                    if (((LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(emptyInputId).EntityObject).LogicState > 0)
                    {
                        if (mixSilo2.AlternativeMixsiloId > 0)
                        {
                            int alternativeEmptyInputId = 25600 + mixSilo2.AlternativeMixsiloId;
                            if (((LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(alternativeEmptyInputId).EntityObject).LogicState > 0)
                            {
                                SoftAlarm softAlarm = new SoftAlarm(0, SOFT_ALARM_CODE.NO_MIX_ID, SOFT_ALARM_STATUS.Undefined, Clock.Instance.getTime(), ProgramClock.Instance.getTime());
                                softAlarm.Int2 = mixSilo2.AlternativeMixsiloId;
                                AlarmController.Instance.systemSoftAlarm(softAlarm);
                            }
                            else
                            {
                                mixId2 = mixSilo2.AlternativeMixsiloId;
                            }
                        }
                        else
                        {
                            SoftAlarm softAlarm = new SoftAlarm(0, SOFT_ALARM_CODE.NO_MIX_ID, SOFT_ALARM_STATUS.Undefined, Clock.Instance.getTime(), ProgramClock.Instance.getTime());
                            softAlarm.Int2 = mixId2;
                            AlarmController.Instance.systemSoftAlarm(softAlarm);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure in the silo check is logged, and sending continues with the ids as
                // they stood.
                LogToFile.Instance.logALineToFile("Check mixsilo empty sensor failed", true);
                LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
            }

            // SINGLE_MIX sends from mixSiloId. MULTIPHASE_MIX names mixId1 and mixId2 as silos
            // with the curve percentages. A pen's stored mixture then becomes mixture or mixId1
            // respectively.
            switch (m_df_orderMixture.OrderType)
            {
                case DF_MIXTYPE.SINGLE_MIX:
                    if (!sendOrderForMixDelivery(amount, receiverId, Receiver, mixSiloId, out doesAnActiveDryFeedOrderExist))
                    {
                        throw new Exception("Failed to send order for receiver id " + receiverId);
                    }
                    if (Receiver == DF_DELIVERY_FOR.PEN)
                        updatePen(receiverId, mixture);
                    break;
                case DF_MIXTYPE.MULTIPHASE_MIX:
                    if (!sendOrderForMultiphaseMixSiloDelivery(amount, receiverId, Receiver, mixId1, mixId2, MPPercent1, MPPercent2, out doesAnActiveDryFeedOrderExist))
                    {
                        throw new Exception("Failed to send order for receiver id " + receiverId);
                    }
                    if (Receiver == DF_DELIVERY_FOR.PEN)
                        updatePen(receiverId, mixId1);
                    break;
            }
        }

        /// <summary>
        /// Sends the whole amount as one order straight from a mix silo, with an empty Batch, so
        /// there is no splitting and no split counter. On success the receiver is marked complete
        /// and the transfer id cleared. Returns true when an order was already active, and false on
        /// a failed create or an exception.
        /// </summary>
        private bool sendOrderForMixDelivery(double amount, int receiverId, DF_DELIVERY_FOR orderType, int mixSilo, out bool doesAnActiveDryFeedOrderExist)
        {
            doesAnActiveDryFeedOrderExist = false;

            try
            {
                if (!(doesAnActiveDryFeedOrderExist = LogOrderHolder.Instance.doesAnActiveDryFeedOrderExist(orderType, m_df_orderMixture.DeliveryPlantId, receiverId)))
                {
                    // Saved before the call and reused when an earlier attempt left it set.
                    if (PersistentTransferId == 0)
                    {
                        PersistentTransferId = HolderFacade_BC.Instance.getTransferId(ProcessControllerHolder.Instance.ThisMachine.Id);
                        PersistentProgramLineStateObject_update = PersistentProgramLineStateObject;
                    }

                    // 100.0 and 0.0 sit where the multiphase call passes MPPercent1 and
                    // MPPercent2, so the single silo supplies the whole amount.
                    RemoteOrderStatus remoteOrderStatus = PDBServiceAgent.Instance.sendOrder(
                        new Batch(), //batch 
                        0, //transferTypeCode = Mix silo to dryfeed intake directly
                        ProcessControllerHolder.Instance.ThisMachine.Id,
                        0,
                        ORDER_TYPE.DRYFEED,
                        PersistentTransferId,
                        0,
                        0,
                        m_df_orderMixture.DeliveryPlantId,
                        0,
                        mixSilo,
                        0,
                        100.0,
                        0.0,
                        orderType,
                        receiverId,
                        amount,
                        1);

                    // On failure TransferId stays set for the next attempt, and the receiver is
                    // not marked complete.
                    if (remoteOrderStatus.OrderCreateSucceeded)
                    {
                        PersistentReceiverId = receiverId;
                        PersistentTransferId = 0;
                        PersistentProgramLineStateObject_update = PersistentProgramLineStateObject;
                    }

                    return remoteOrderStatus.OrderCreateSucceeded;
                }
                else
                {
                    LogToFile.Instance.logALineToFile("No order was sent to " + Enum.GetName(typeof(DF_DELIVERY_FOR), orderType) + " no " + receiverId, true);
                    return true;
                }
            }
            catch (RemotePDBServerOfflineException e)
            {
                LogToFile.Instance.logALineToFile("Error during sendOrderForMix (Remote PDB server offline): " + e.Message + e.StackTrace, true);
                return false;
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("Error during sendOrderForMix: " + e.Message + e.StackTrace, true);
                LogToFile.Instance.logALineToFile("", true);
                return false;
            }
        }

        /// <summary>
        /// Same as sendOrderForMixDelivery, but it names two silos together with their curve
        /// percentages.
        /// </summary>
        private bool sendOrderForMultiphaseMixSiloDelivery(double amount, int receiverId, DF_DELIVERY_FOR orderType, int mixSiloId1, int mixSiloId2, double MPPercent1, double MPPercent2, out bool doesAnActiveDryFeedOrderExist)
        {
            doesAnActiveDryFeedOrderExist = false;

            try
            {
                if (!(doesAnActiveDryFeedOrderExist = LogOrderHolder.Instance.doesAnActiveDryFeedOrderExist(orderType, m_df_orderMixture.DeliveryPlantId, receiverId)))
                {
                    if (PersistentTransferId == 0)
                    {
                        PersistentTransferId = HolderFacade_BC.Instance.getTransferId(ProcessControllerHolder.Instance.ThisMachine.Id);
                        PersistentProgramLineStateObject_update = PersistentProgramLineStateObject;
                    }

                    RemoteOrderStatus remoteOrderStatus = PDBServiceAgent.Instance.sendOrder(
                        new Batch(), //batch
                        0, //transferTypeCode = Mix silo to dryfeed intake directly
                        ProcessControllerHolder.Instance.ThisMachine.Id,
                        0,
                        ORDER_TYPE.DRYFEED,
                        PersistentTransferId,
                        0,
                        0,
                        m_df_orderMixture.DeliveryPlantId,
                        0,
                        mixSiloId1,
                        mixSiloId2,
                        MPPercent1,
                        MPPercent2,
                        orderType,
                        receiverId,
                        amount,
                        0);

                    if (remoteOrderStatus.OrderCreateSucceeded)
                    {
                        PersistentReceiverId = receiverId;
                        PersistentTransferId = 0;
                        PersistentProgramLineStateObject_update = PersistentProgramLineStateObject;
                    }

                    return remoteOrderStatus.OrderCreateSucceeded;
                }
                else
                {
                    LogToFile.Instance.logALineToFile("No order was sent to " + Enum.GetName(typeof(DF_DELIVERY_FOR), orderType) + " no " + receiverId, true);
                    return true;
                }
            }
            catch (RemotePDBServerOfflineException e)
            {
                LogToFile.Instance.logALineToFile("Error during sendOrderForMix (Remote PDB server offline): " + e.Message + e.StackTrace, true);
                return false;
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("Error during sendOrderForMix: " + e.Message + e.StackTrace, true);
                LogToFile.Instance.logALineToFile("", true);
                return false;
            }
        }

        /// <summary>
        /// Returns the first pen in list order whose Section_Id matches, or null. With null,
        /// sendOrderForDelivery falls back to the days-and-weight curve lookup.
        /// </summary>
        private Pen getPenForCurrentSectionOrSectionSilo(int sectionId)
        {
            PenList PenList = (PenList)PenHolder.Instance.getAllPens().EntityObject;

            foreach (Pen pen in PenList.List)
            {
                if (pen.Section_Id == sectionId)
                {
                    return pen;
                }
            }

            return null;
        }

        /// <summary>
        /// Activates the trough sensor of the pen and checks whether an order
        /// should be created according to the sensor value.
        /// </summary>
        public bool ShouldOrderBeCreatedForPen(Pen pen, DF_PHYSICAL_IN_VALUE_FOR_ORDER physicalInValueForOrder)
        {
            // Activates the pen's trough sensor through an IO message, waits a fixed second, then
            // reads the sensor input of the pen's feeding-valve group and compares it with
            // physicalInValueForOrder.
            LogToFile.Instance.logALineToFile("About to check censor...", true);
            DateTime startTime;
            int offset = 0;
            bool ShouldOrder = false;
            IOMsg msg = null;
            IODataMessage dataMsg;
            FeedingValve fv;
            FeedingValveGroups fvg;

            // The valve group's LogicIOSensorIn is the input read after activation.
            fv = (FeedingValve)FeedingValveHolder.Instance.getFeedingValve(pen.FeedingValve_Id).EntityObject;
            fvg = (FeedingValveGroups)FeedingValveHolder.Instance.getFeedingValveGroups(fv.FeedingValveGroup_ID).EntityObject;

            msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            startTime = DateTime.Now;
            LogToFile.Instance.logALineToFile("Activating censor...", true);

            // The first pen of a run sends its activation message unchanged. Later pens merge zero
            // values for the previous pen's outputs into the new message, so one message switches
            // the old sensor off and the new one on. Either way m_oldMsg becomes the message sent.
            if (m_oldMsg == null)
                executeThisIOMsg(m_oldMsg = PenEquipment_BC.Instance.addTroughSensor(pen.Id, true, msg));
            else
                executeThisIOMsg(m_oldMsg = switchPenSensor(PenEquipment_BC.Instance.addTroughSensor(pen.Id, true, msg)));

            DateTime stopTime = DateTime.Now;
            TimeSpan order_time = new TimeSpan(stopTime.Ticks - startTime.Ticks);
            double diffMS = order_time.TotalMilliseconds;
            offset = 1 * 1000;
            LogToFile.Instance.logALineToFile("Sleeping for " + offset + " ms.", true);
            // Fixed one-second wait; it is not interrupted by stopExecuting.
            Thread.Sleep(offset);

            dataMsg = new IODataMessage();
            dataMsg.LogicalId = fvg.LogicIOSensorIn;
            // Resolves the logical input to its physical id and current value.
            dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
            LogToFile.Instance.logALineToFile("Checking censor (" + dataMsg.LogicalId + ") and the value is " + dataMsg.TheValue + ".", true);

            // ORDER_WHEN_TROUGH_EMPTY orders unless the value is 1; any other setting orders
            // unless the value is 0. For example, a value of 0 orders under
            // ORDER_WHEN_TROUGH_EMPTY but not under ORDER_WHEN_TROUGH_NOT_EMPTY.
            if (physicalInValueForOrder == DF_PHYSICAL_IN_VALUE_FOR_ORDER.ORDER_WHEN_TROUGH_EMPTY)
            {
                ShouldOrder = (dataMsg.TheValue == 1)
                    ? false : true;
            }
            else
            {
                ShouldOrder = (dataMsg.TheValue == 0)
                    ? false : true;
            }

            LogToFile.Instance.logALineToFile("Ordering at " +
                Enum.GetName(
                    typeof(DF_PHYSICAL_IN_VALUE_FOR_ORDER),
                    physicalInValueForOrder),
                    true);

            if (ShouldOrder)
            {
                LogToFile.Instance.logALineToFile("Ordering for this censor (" + dataMsg.TheValue + ").", true);
            }
            else
            {
                LogToFile.Instance.logALineToFile("No ordering for this censor (" + dataMsg.TheValue + ").", true);
            }
            return ShouldOrder;
        }

        /// <summary>
        /// Stamps the mix ids and rounded percentages on the batch. Math.Round rounds halves to
        /// even, so 62.5 and 37.5 become 62 and 38. It then moves every component's ComponentAmount
        /// into CalculatedAmount and sets ComponentAmount to 0.
        /// </summary>
        private void setOrderMixesandConvertToOrderAmounts(Batch orderBatch, int mix, int mix1, int mix2, double MPPercent1, double MPPercent2)
        {
            orderBatch.FK_ifMix_ID = mix;
            orderBatch.IfMixID1 = mix1;
            orderBatch.IfMixID2 = mix2;
            orderBatch.PercentMix1 = (int)Math.Round(MPPercent1, 0);
            orderBatch.PercentMix2 = (int)Math.Round(MPPercent2, 0);
            foreach (BatchConsistOf batchConsist in orderBatch.BatchConsistOfHT.Values)
            {
                batchConsist.CalculatedAmount = batchConsist.ComponentAmount;
                batchConsist.ComponentAmount = 0;
            }
        }

        /// <summary>
        /// A pen with Curve_ID 0 keeps its own mixture. Any other value, negative included, takes
        /// the mix at the pen's curve point.
        /// </summary>
        private int getUsedMixtureIdForPen(Pen pen)
        {
            int mixtureId = 0;
            Mixes mix = null;
            double MPPercent1 = 0;
            double MPPercent2 = 0;
            Mixes mixes1 = null;
            Mixes mixes2 = null;
            double totalWeight = 0;
            double quantity = 0;

            if (pen.Curve_ID == 0)
            {
                mixtureId = pen.Mixture;
            }
            else
            {
                MixFunctions.Instance.determineTheValueForCurvePoint(pen, out mix, out MPPercent1, out MPPercent2, out mixes1, out mixes2,
                    1, pen.Curve_ID, out totalWeight, out quantity, 0.0);

                mixtureId = mix.MixId;
            }
            return mixtureId;
        }

        /// <summary>
        /// Maps a mix silo id to the mixture it holds; an id of 0 or less gives 0.
        /// </summary>
        private int getMixtureFromMixSilo(int mixSiloId)
        {
            if (mixSiloId > 0)
            {
                MP_Mixsilo mixsilo = (MP_Mixsilo)MP_MixsiloHolder.Instance.getMixsilo(mixSiloId).EntityObject;
                return mixsilo.MixtureId;
            }
            return 0;
        }

        /// <summary>
        /// Returns the first silo holding mixId as its Id minus 100, so silo Id 103 gives 3.
        /// Returns 0 when no silo matches or the list lookup fails.
        /// </summary>
        private int findMixSiloWithMixId(int mixId)
        {
            Result result = MP_MixsiloHolder.Instance.getAllMixsilo();

            if (result.Succeed)
            {
                MP_MixsiloList_Adv mixsilolist = (MP_MixsiloList_Adv)result.EntityObject;

                foreach (MP_Mixsilo mixsilo in mixsilolist)
                {
                    if (mixsilo.MixtureId == mixId)
                        return mixsilo.Id - 100;
                }
            }
            return 0;
        }

        /// <summary>
        /// With ORDER_WHEN_TROUGH_NOT_EMPTY, returns true only when the input reads 1. For any
        /// other setting, returns true only when it reads 0.
        /// </summary>
        private bool checkSensor(int logicalId)
        {
            IODataMessage dataMsg = new IODataMessage();
            dataMsg.LogicalId = logicalId;
            dataMsg = LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
            if (m_df_orderMixture.OrderAtInStatus == DF_PHYSICAL_IN_VALUE_FOR_ORDER.ORDER_WHEN_TROUGH_NOT_EMPTY)
            {
                if (dataMsg.TheValue != 1)
                    return false;
                return true;
            }

            if (dataMsg.TheValue != 0)
                return false;
            return true;
        }

        private IOMsg switchPenSensor(IOMsg newMsg)
        {
            // Rewinds the previous message so that all its data messages are walked from the
            // start.
            m_oldMsg.reset();
            IODataMessage msg = null;

            LogToFile.Instance.logALineToFile("switchPenSensor", true);
            LogToFile.Instance.logALineToFile("Count: " + m_oldMsg.MessagesAL.Count, true);

            while ((msg = m_oldMsg.nextDataMessage()) != null)
            {
                LogToFile.Instance.logALineToFile("PhysicalId: " + msg.PhysicalId + ", Node:" + msg.Node + ", Thevalue:" + msg.TheValue, true);

                // Each output still on and not already in the new message is set to 0 in place and
                // appended, so the old pen's sensor goes off in the same send.
                if (msg.TheValue != 0 && !newMsg.MessagesAL.Contains(msg))
                {
                    msg.TheValue = 0;
                    newMsg.addDataMessage(msg);
                    LogToFile.Instance.logALineToFile("CHANGED TO: PhysicalId: " + msg.PhysicalId + ", Node:" + msg.Node + ", Thevalue:" + msg.TheValue, true);
                }
            }
            return newMsg;
        }

        /// <summary>
        /// Close censor for the present pen.
        /// </summary>
        private IOMsg closePenSensor()
        {
            // Sets every data message of the last pen message to 0 and returns that same message
            // for sending.
            m_oldMsg.reset();
            IODataMessage msg = null;

            while ((msg = m_oldMsg.nextDataMessage()) != null)
            {
                msg.TheValue = 0;
            }

            return m_oldMsg;
        }

        /// <summary>
        /// Gate for all IO in this class. While running it sends; otherwise it throws
        /// StopProgramLineException, which orderMixture catches and logs without an alarm.
        /// </summary>
        private void executeThisIOMsg(IOMsg msg)
        {
            if (m_shouldBeRunning)
                ExecuteIOMsg.Instance.executeIOMsg(msg);
            else
                throw new StopProgramLineException("System stopped or failure", null);
        }

        /// <summary>
        /// Builds a hard alarm with Undefined status, the current wall time, program time and scale
        /// 0. The curve-mismatch alarms carry the list index in Int1.
        /// </summary>
        private HardAlarm createHardAlarmInstance(HARD_ALARM_DESCRIPTION hardAlarmDescription, HARD_ALARM_TYPE hardAlarmType, int int1, int int2, int int3, string string1)
        {
            return new HardAlarm()
            {
                ActualTime = DateTime.Now,
                AlarmDescription = hardAlarmDescription,
                AlarmStatus = HARD_ALARM_STATUS.Undefined,
                AlarmType = hardAlarmType,
                ProgramTime = ProgramClock.Instance.getTime(),
                ScaleId = 0,
                Int1 = int1,
                Int2 = int2,
                Int3 = int3,
                String1 = string1
            };
        }

        /// <summary>
        /// Sends the client a status message with the process number, step number, scale and the
        /// receiver id as the actual value.
        /// </summary>
        private void informgui(PROGRAMLINE_STATUS_MESSAGE message, int actual)
        {
            OperationMessage status = null;

            status = new OperationMessage(
                DateTime.Now,
                ProgramLineType.DF_OrderMixture,
                message,
                m_df_orderMixture.FK_ProgramProcess_Number,
                m_df_orderMixture.StepNumber,
                m_df_orderMixture.ScaleId,
                AgitatorSpeed.Undefined,
                0,
                actual,
                0);

            ClientServiceAgent.Instance.programLineStatus(status);
        }

        /// <summary>
        /// Creates a new record, fills in process, step and split count, and saves it both to the
        /// holder and through the interpreter before anything is sent. The receiver id and transfer
        /// id are left as the new record holds them.
        /// </summary>
        private void initPersistentState()
        {
            PersistentProgramLineStateObject = new PersistentProgramLineState();
            PersistentTupleState = PERSISTENT_PROGRAMLINE_TUPLE_STATE.PER_PROGRAMLINE_ONLY;
            PersistentProgramProcessNumber = m_df_orderMixture.FK_ProgramProcess_Number;
            PersistentStepNumber = m_df_orderMixture.StepNumber;
            PersistentNoOfOrderSplitSend = 0;
            m_started = DateTime.Now;
            PersistentProgramLineStateHolder.Instance.updatePersistentProgramLineState(PersistentProgramLineStateObject);
            ProgramInterpreter.Instance.saveProgramState(PersistentProgramLineStateObject);
        }

        /// <summary>
        /// Writes a run-time log entry with the receiver id in Int1.
        /// </summary>
        private void logEvent(LOGEVENT_ENTRY_TYPE entryType, int receiverId)
        {
            LogEvent log = new LogEvent();
            log.DatoTid = DateTime.Now;
            log.LogGroup = LOGEVENT_LOG_GROUP.PDBSERVER_RUN_TIME_LOG;
            log.ProgramProcessNo = m_df_orderMixture.FK_ProgramProcess_Number;
            log.StepNo = m_df_orderMixture.StepNumber;
            log.Int1 = receiverId;
            log.LogEntryType = entryType;
            LogEventHolder.Instance.insertLogEventDB(log);
        }

        /// <summary>
        /// The observer callbacks have empty bodies, so alarms and set-point changes reported here
        /// do not touch m_shouldBeRunning.
        /// </summary>
        public void softAlarm(SoftAlarm softAlarm)
        {
        }

        public void hardAlarm(HardAlarm hardAlarm)
        {
        }

        public void hardAlarmReset(HardAlarm hardAlarm)
        {
        }

        public void softAlarmReset(SoftAlarm softAlarm)
        {
        }

        public void setPointChanged(int setPoint)
        {
        }

        public int getSetPoint()
        {
            // Always 0.
            return 0;
        }
    }
}
