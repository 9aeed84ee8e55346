/*
 * Runs one mix-intake program line. It works out how many kilograms of a mix a scale tank should
 * take in and splits that into per-component amounts. It then feeds the local components one by
 * one through ComponentIntakeExec_BW, while liquid-mineral components go as an order to a remote
 * PC and are fed through RemoteIntake_BW. execute starts a fresh run on a new persistent state;
 * reStartIntake, started on its own thread by resumeExecuting, repeats the calculation on the kept
 * state, skipping components already fed and resuming the one recorded as current. The alarm, stop
 * and reset handlers forward to both children and set the m_shouldBeRunning and m_wasReset flags,
 * which end the feeding loop early.
 */
using System;
using System.Collections;
using System.Threading;

using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Class for doing the mix intake workflow.
    /// </summary>
    public class MixIntake_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver
    {

        #region Attributes
        //*** SYSTEM OBJECTS,MANAGERS, OBSERVERS ********
        private static MixIntake_BW instance;
        private LogToFile m_logALine = LogToFile.Instance;

        //*** INSTANCE OBJECTS ********
        private MixIntake m_mixIntake;
        /// <summary>
        /// Child workflow that feeds each local component. execute makes a new one per run. The
        /// alarm, stop and setpoint handlers create one only if none exists yet, so they can be
        /// called on an instance that has not run.
        /// </summary>
        private ComponentIntakeExec_BW m_componentExec;
        /// <summary>
        /// Child workflow for the liquid-mineral order on the remote PC. It is built with the state
        /// object and mix intake current at that moment, so execute and reStartIntake build a new
        /// one after setting those.
        /// </summary>
        private RemoteIntake_BW m_remoteComponentExec;

        //*** RUNTIME VARIABLES
        private bool m_shouldBeRunning = true;
        /// <summary>
        /// Set only by reset and cleared at the start of execute and reStartIntake. While it is
        /// true, the feeding loop breaks and the finishing steps are skipped: the final remote
        /// intake, order completion and programLineDone.
        /// </summary>
        private bool m_wasReset = false;
        private HardAlarm m_hardAlarm;
        /// <summary>
        /// Start time of the run, passed into every IntakeParam. It is set by initPersistentState
        /// and again by resumeAfterBreakdown.
        /// </summary>
        private DateTime m_started;
        /// <summary>
        /// Seconds counted by m_prepComponentTimer since the preparation equipment was switched on.
        /// The loop subtracts it from a component's PreparationTime, so preparation time already
        /// spent is not waited for again.
        /// </summary>
        private int m_timeGoneSincePrepStart = 0;
        /// <summary>
        /// Created only when PreparationStart is ALL. It calls updatePrepComponentTime once a
        /// second, and an older timer is disposed before a new one is made.
        /// </summary>
        private System.Threading.Timer m_prepComponentTimer;
        /// <summary>
        /// The state record that survives a breakdown. Every Persistent* property below reads or
        /// writes a field on it, so it must be set by initPersistentState or resumeAfterBreakdown
        /// before any of them is used.
        /// </summary>
        private PersistentProgramLineState m_persistentState;

        //Temporary Variables
        private Batch m_mineralBatch;
        /// <summary>
        /// The mix being fed. It is loaded from MixesHolder, produced by the multiphase
        /// calculation, or built from an order batch by convertBatchToMIxes. Its MixesConsistOfHT
        /// is keyed by component id and supplies agitator speeds and alternative components to each
        /// intake.
        /// </summary>
        private Mixes m_currentMix;
        /// <summary>
        /// The order with status Executing found for this scale when IntakeType is ORDER. When the
        /// intake ends, a clone of it is stored with status Completed and this object is left as it
        /// was.
        /// </summary>
        private LogOrder m_activeLogOrder = null;
        /// <summary>
        /// Scale record loaded at the start of each run, from the order's ScaleId in prepareOrder
        /// or from the intake's ScaleId. Its Id is used throughout. Where current content matters,
        /// the scale is read again through ScaleHolder.
        /// </summary>
        private Scale m_scale;
        #endregion

        #region Consturctors + instance
        /// <summary>
        /// Returns the instance of the singleton.
        /// </summary>
        public static MixIntake_BW Instance
        {
            get
            {
                // Returns the stored instance once one exists; otherwise it creates and stores
                // one. Later callers therefore share the same workflow and its fields.
                if (instance != null)
                {
                    return instance;
                }
                instance = new MixIntake_BW();
                return instance;
            }
        }

        /// <summary>
        /// The constructor for the MixIntake class
        /// </summary>
        public MixIntake_BW()
        {

        }
        #endregion

        #region Helper Properties

        /// <summary>
        /// Plain accessors over m_persistentState. Unlike the _update variants further down, their
        /// setters do not save the state, so a value stays in memory until an _update setter stores
        /// the whole object.
        /// </summary>
        private PersistentProgramLineState PersistentProgramLineStateObject
        {
            get { return m_persistentState; }
            set { m_persistentState = value; }
        }

        /// <summary>
        /// Transfer id used when sending the liquid-mineral order. Zero or less means none has been
        /// fetched for this state yet.
        /// </summary>
        private long PersistentTransferId
        {
            get { return m_persistentState.TransferId; }
            set { m_persistentState.TransferId = value; }
        }

        /// <summary>
        /// Tank content in kg when the intake started, set by initPersistentState. It is passed to
        /// minusRestAmountInTank, and on restart it marks how much has gone into the tank since the
        /// start.
        /// </summary>
        private double PersistentWeightBeforeMixIntake
        {
            get { return m_persistentState.Double9; }
            set { m_persistentState.Double9 = value; }
        }

        /// <summary>
        /// Read here only in the log line of updateComponentIntakeOnOrder.
        /// </summary>
        private double PersistentWeightBeforeEachComponent
        {
            get { return m_persistentState.Double1; }
            set { m_persistentState.Double1 = value; }
        }

        /// <summary>
        /// Actual intake amount held in the state. This class only reads it, copying it onto the
        /// order's batch line in updateComponentIntakeOnOrder after a component is fed.
        /// </summary>
        private double PersistentActualIntakenAmount
        {
            get { return m_persistentState.Double3; }
            set { m_persistentState.Double3 = value; }
        }

        /// <summary>
        /// Water in kg reported by the remote PC when the liquid-mineral order is created. It is
        /// passed to devaluateWaterAmount together with the batch that is to be fed.
        /// </summary>
        private double PersistentWateramountFromLiquidMinerals
        {
            get { return m_persistentState.Double10; }
            set { m_persistentState.Double10 = value; }
        }

        /// <summary>
        /// Mixture id copied from the mix intake by initPersistentState.
        /// </summary>
        private int PersistentMixId
        {
            get { return m_persistentState.Int1; }
            set { m_persistentState.Int1 = value; }
        }

        /// <summary>
        /// Id of the component that was being fed when the run stopped. On restart, reStartIntake
        /// resumes this component, skips lower ids and feeds higher ones. The preparation message
        /// also leaves out lower ids. Zero means no component is recorded, and then nothing is
        /// skipped.
        /// </summary>
        private int PersistentCurrentPrimaryComponent
        {
            get { return m_persistentState.Int6; }
            set { m_persistentState.Int6 = value; }
        }

        /// <summary>
        /// Remote order id for the liquid minerals. A non-zero value makes the loop run the remote
        /// intake after local components, and it stops reStartIntake from creating a second order.
        /// </summary>
        private int PersistentLiquidMineralOrderId
        {
            get { return m_persistentState.Int7; }
            set { m_persistentState.Int7 = value; }
        }

        /// <summary>
        /// Id of the log order being executed, set by prepareOrder. A non-zero value makes the run
        /// copy per-component actual amounts onto the order batch and store the order as Completed
        /// at the end.
        /// </summary>
        private int PersistentIntakeOrderId
        {
            get { return m_persistentState.Int8; }
            set { m_persistentState.Int8 = value; }
        }

        /// <summary>
        /// Progress of changeMixInTank. Below 1, the new tank batch still has to be inserted; 1
        /// means it was inserted but not yet updated; 2 means both steps are done. A repeated call
        /// after a restart therefore skips finished steps.
        /// </summary>
        private int PersistentChangeMixIntankState
        {
            get { return m_persistentState.Int15; }
            set { m_persistentState.Int15 = value; }
        }

        /// <summary>
        /// Stored state number. reStartIntake resumes the current component locally only while this
        /// is below 18; otherwise it runs only the remote intake for it.
        /// </summary>
        private int PersistentState
        {
            get { return m_persistentState.State; }
            set { m_persistentState.State = value; }
        }

        /// <summary>
        /// Program process and step of this line. The alarm, stop and reset handlers use them to
        /// find m_mixIntake again in the process's ProgramLineHT.
        /// </summary>
        private int PersistentProgramProcessNumber
        {
            get { return m_persistentState.ProgramProcessNumber; }
            set { m_persistentState.ProgramProcessNumber = value; }
        }

        /// <summary>
        /// Step number within the process; it is the key into ProgramLineHT together with the
        /// process number above.
        /// </summary>
        private int PersistentStepNumber
        {
            get { return m_persistentState.StepNumber; }
            set { m_persistentState.StepNumber = value; }
        }

        /// <summary>
        /// Set to ONE each time initPersistentState builds a new state.
        /// </summary>
        private PERSISTENT_PROGRAMLINE_TUPLE_STATE PersistentTupleState
        {
            get { return m_persistentState.TupleState; }
            set { m_persistentState.TupleState = value; }
        }

        // Udate methods

        private PersistentProgramLineState PersistentProgramLineStateObject_update
        {
            get { return m_persistentState; }
            set
            {
                m_persistentState = value;
                // Setting this property stores the whole state through
                // PersistentProgramLineStateHolder. Assigning the object to itself, as done after
                // the mineral order, therefore saves every field changed earlier through the plain
                // setters.
                PersistentProgramLineStateHolder.Instance.updatePersistentProgramLineState(m_persistentState);
            }
        }
        private long PersistentTransferId_update
        {
            get { return m_persistentState.TransferId; }
            set
            {
                // Stores the transfer id and saves the state at once, so a restart finds the id
                // and does not fetch another one.
                m_persistentState.TransferId = value;
                PersistentProgramLineStateHolder.Instance.updatePersistentProgramLineState(m_persistentState);
            }
        }
        #endregion

        /// <summary>
        /// The execute method is executed when the mix intake workflow's time has arrived.
        /// <param name="programLine">
        /// The current programline is cast into a mix intake.
        /// </param>
        /// </summary>
        public void execute(ProgramLine programLine)
        {
            //*** LOCALVARS ********
            ArrayList keyList = null;
            // The program line passed in is cast to MixIntake before the try block. A line of
            // another type throws here, without any alarm from the handlers below.
            m_mixIntake = (MixIntake)programLine;
            Batch decompositionBatch = null;
            Component component = null;
            Batch orderBatch = null;
            Batch activeOrderBatch = null;
            IEnumerator keyEnumerator;
            IOMsg currentIOMsg = null;
            double decompositionAmount = 0.0;
            double restQuantity = 0.0;
            double remoteRestQuantity = 0.0;
            double guidelineFermQuantity = 0.0;
            // True once all preparation equipment has been switched on together. Every component
            // intake receives it along with currentIOMsg.
            bool wasPrepEquipmentStarted = false;
            int currentComponentId = 0;
            int nextComponentId = 0;
            int previousComponentId = 0;
            // Position in the sorted key list of the component after the current one; the loop
            // uses it to look one place ahead for nextComponentId.
            int setNoInArrayList = 0;
            int componentPreparationTime = 0;
            int remoteLMPc = 0;
            int remoteIfMixId1 = 0;
            int remoteIfMixId2 = 0;
            int remotePercentMix1 = 0;
            int remotePercentMix2 = 0;
            double fermenteringPercent = 0;
            SystemSettings activeComponentSetting = null;

            try
            {
                /** RESET STATE FOR THIS WORKFLOW WHEN BATCH BECOME ACTIVE **/
                initPersistentState();
                // A new state is built and saved before anything else, so a breakdown from here on
                // can be resumed. The program interpreter is handed the same state object.
                ProgramInterpreter.Instance.saveProgramState(PersistentProgramLineStateObject);

                // Built after initPersistentState so it works on the new state object and not on
                // one from an earlier run.
                m_remoteComponentExec = new RemoteIntake_BW(PersistentProgramLineStateObject, m_mixIntake);
                m_shouldBeRunning = true;
                m_wasReset = false;

                m_componentExec = new ComponentIntakeExec_BW();

                // Setting whose Value1 is a component id. That component is fed with a fixed
                // alternative id, not the alternative from the mix.
                activeComponentSetting = (SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.ACTIVE_COMPONENT).EntityObject;

                m_logALine.logALineToFile("*************************************************", false);

                // Calculate remote LM PC value
                remoteLMPc = ((SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.REMOTE_LM_PC).EntityObject).Value1;
                // Order intakes look up the order in status Executing for this intake's
                // OtherScale, process controller and scale. When none is found, a NO_ORDER event
                // is logged and the line is reported done without feeding and without an alarm.
                if (m_mixIntake.IntakeType == INTAKE_TYPE.ORDER)
                {
                    m_activeLogOrder = (LogOrder)LogOrderHolder.Instance.getOrderForExecution(m_mixIntake.OtherScale, m_mixIntake.ProcessControllerNo, m_mixIntake.ScaleId, LOG_ORDER_STATUS.Executing).EntityObject;
                    if (m_activeLogOrder == null)
                    {
                        LogToFile.Instance.logALineToFile("No Order was found", true);
                        logEvent(LOGEVENT_ENTRY_TYPE.NO_ORDER, 0, 0);
                        ProgramInterpreter.Instance.programLineDone();
                        return;
                    }
                    logEvent(LOGEVENT_ENTRY_TYPE.ORDER_EXECUTING, 0, m_activeLogOrder.Id);

                    // prepareOrder records the order id in the state and sets m_scale. The
                    // returned batch becomes a mix whose summed amounts set restQuantity, and the
                    // components that other PCs must supply are sent for synchronisation.
                    activeOrderBatch = prepareOrder();
                    if (activeOrderBatch != null)
                    {
                        m_currentMix = convertBatchToMIxes(activeOrderBatch, out restQuantity);
                        informgui(PROGRAMLINE_STATUS_MESSAGE.INTAKE);
                        PDBServiceAgent.Instance.synchronizeComponents(CreateSynchronizeHTForOrder(m_currentMix, remoteLMPc), m_scale.Id);
                    }
                    // The multiphase mix ids and percentages come from the order batch. The mix
                    // built by convertBatchToMIxes has no id of its own, so it gets the order's
                    // single mix id, which later updates to the stored mix depend on.
                    remoteIfMixId1 = activeOrderBatch.IfMixID1;
                    remoteIfMixId2 = activeOrderBatch.IfMixID2;
                    remotePercentMix1 = activeOrderBatch.PercentMix1;
                    remotePercentMix2 = activeOrderBatch.PercentMix2;
                    m_currentMix.MixId = activeOrderBatch.FK_ifMix_ID;


                }
                else
                {
                    // Standard intakes read the scale directly, tell the client the intake has
                    // begun, and synchronise the components of the configured mixture with the PCs
                    // that supply them.
                    m_scale = (Scale)ScaleHolder.Instance.getScale(m_mixIntake.ScaleId).EntityObject;
                    informgui(PROGRAMLINE_STATUS_MESSAGE.INTAKE);
                    PDBServiceAgent.Instance.synchronizeComponents(CreateSynchronizeHT(m_mixIntake.Mixture, m_mixIntake.FirstPenInIntakeCalculation, m_mixIntake.LastPenInIntakeCalcultion, remoteLMPc), m_scale.Id);
                }
                // Only standard intakes calculate the amount from pen data; order intakes keep the
                // total taken from the order. Each branch returns kilograms to feed for the pen
                // range and sets m_currentMix. The multiphase branch also yields both mix ids and
                // their percentages through out arguments.
                if (m_mixIntake.IntakeType == INTAKE_TYPE.STANDARD)
                {
                    informgui(PROGRAMLINE_STATUS_MESSAGE.CALCULATING);
                    switch (m_mixIntake.IntakeMix)
                    {
                        case INTAKE_MIX.REGULAR:
                            restQuantity = MixFunctions.Instance.calcMixtureQuantity(m_mixIntake.FirstPenInIntakeCalculation,
                                                    m_mixIntake.LastPenInIntakeCalcultion, m_mixIntake.IntakeNumber,
                                                    m_mixIntake.MaxIntakeAtPen, m_mixIntake.Mixture,
                                                    m_mixIntake.IntakeInPercentOfDailyQuantity, false);
                            m_currentMix = (Mixes)MixesHolder.Instance.getMixes(m_mixIntake.Mixture).EntityObject;
                            break;
                        case INTAKE_MIX.MULTIPHASE:
                            restQuantity = MixFunctions.Instance.MPCalcTotalPenAmountInKg(m_mixIntake.FirstPenInIntakeCalculation, m_mixIntake.LastPenInIntakeCalcultion, m_mixIntake.MaxIntakeAtPen,
                                                m_mixIntake.IntakeInPercentOfDailyQuantity, out m_currentMix, out remotePercentMix1, out remotePercentMix2, out remoteIfMixId1, out remoteIfMixId2, false);
                            break;
                        case INTAKE_MIX.DYNAMIC:
                            restQuantity = MixFunctions.Instance.DPCalcTotalPenAmountInKg(m_mixIntake.FirstPenInIntakeCalculation, m_mixIntake.LastPenInIntakeCalcultion,
                                                m_mixIntake.MaxIntakeAtPen, (double)m_mixIntake.IntakeInPercentOfDailyQuantity, m_mixIntake.Mixture);
                            m_currentMix = (Mixes)MixesHolder.Instance.getMixes(m_mixIntake.Mixture).EntityObject;
                            break;
                        default:
                            break;
                    }
                }

                /** CALCULATION PART OF INTAKE DIVIDED INTO 3 TASKS **/
                clearMixes(m_currentMix, remoteIfMixId1, remoteIfMixId2, true);

                // The amount is logged after each adjustment: pen data, regulation, residue-free
                // and tank rest. The log file therefore shows how each step changed it.
                m_logALine.logALineToFile("Amount to be feed (after run through pen Data):" + restQuantity, false);

                // Regulation Quantity
                restQuantity = MixFunctions.Instance.updateMixQuantityAccordingToRegulationquantity(m_mixIntake.AddQuantity, restQuantity, m_mixIntake.RegulationQuantity);

                m_logALine.logALineToFile("Amount to be feed (after regulation):" + restQuantity, false);

                // Residue Free Quantity
                if (m_mixIntake.IsResidueFree && m_mixIntake.IntakeType == INTAKE_TYPE.STANDARD)
                {
                    // For residue-free standard intakes, twice the setting's Value1 is first added
                    // to the amount. For example, Value1 20 with 500 kg gives 540 kg.
                    SystemSettings residueFreeValue = (SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.RESIDUE_FREE_COMPONENT).EntityObject;
                    int amount = residueFreeValue.Value1;
                    restQuantity += 2 * amount;

                    int ifMixId = 0;
                    remoteRestQuantity = 0.0;
                    // remoteRestQuantity receives the returned value, which replaces what the call
                    // wrote through its out argument into the same variable.
                    remoteRestQuantity = MixFunctions.Instance.calcNeededAmountForResidueFree(m_mixIntake.FirstPenInIntakeCalculation, m_mixIntake.LastPenInIntakeCalcultion,
                                                m_mixIntake.IntakeMix, m_mixIntake.IntakeNumber,
                                                m_mixIntake.MaxIntakeAtPen, m_mixIntake.Mixture,
                                                m_mixIntake.IntakeInPercentOfDailyQuantity,
                                                out remoteRestQuantity, out ifMixId);
                    // A positive amount smaller than the residue-free need is raised to that need;
                    // zero, negative and larger amounts are kept. For example, 540 kg against a
                    // need of 600 kg becomes 600 kg, while 700 kg stays 700 kg.
                    restQuantity = restQuantity > 0 && restQuantity < remoteRestQuantity ? remoteRestQuantity : restQuantity;

                    m_logALine.logALineToFile("Amount to be feed (after residuefree check):" + restQuantity, false);
                }

                // Include rest quantity in mixing tank
                if (m_mixIntake.CalculateWithRestQuantity == true)
                {
                    // When enabled, minusRestAmountInTank reduces the amount, given the start
                    // weight and the scale. An amount of zero or less is left as it is.
                    restQuantity = restQuantity > 0 ? MixFunctions.Instance.minusRestAmountInTank(restQuantity, PersistentWeightBeforeMixIntake, m_scale.Id) : restQuantity;
                }

                m_logALine.logALineToFile("Amount to be feed (after include rest amount in tank):" + restQuantity, false);

                // An amount of zero or less takes the nothing-to-feed branch below. That branch
                // closes an open order and records the mix in the tank without any intake.
                if (restQuantity > 0)
                {

                    /* Decomposition calculation */
                    if (m_mixIntake.DecompositionOfRestQuantityTank || m_mixIntake.DecompositionOfRestQuantityPipes)
                    {
                        // With decomposition on, decompositionOf builds the per-component batch
                        // and also returns the fermentation guide amount and the decomposition
                        // amount. The total to feed then becomes the batch's Amount, not the
                        // figure passed in.
                        decompositionBatch = MixFunctions.Instance.decompositionOf(restQuantity, m_currentMix, m_scale.Id, m_mixIntake.FirstPenInIntakeCalculation, m_mixIntake.LastPenInIntakeCalcultion, m_mixIntake.DecompositionOfRestQuantityPipes,
                                                        m_mixIntake.DecompositionOfRestQuantityTank, out guidelineFermQuantity, out orderBatch, out decompositionAmount);
                        restQuantity = decompositionBatch.Amount;
                    }
                    else
                    {
                        // Without decomposition, createWantedBatch builds the batch from the
                        // current mix for the whole amount.
                        decompositionBatch = MixFunctions.Instance.createWantedBatch(restQuantity, m_currentMix, restQuantity, out decompositionAmount);
                    }
                    /** Fermentation calculation */
                    decompositionBatch = MixFunctions.Instance.calcFermentedFeed(restQuantity, m_currentMix, decompositionBatch, guidelineFermQuantity, decompositionAmount, out fermenteringPercent);
                    // calcFermentedFeed may return a new batch and gives a fermentation percent. A
                    // negative percent is set to zero before it is passed to the intakes.
                    fermenteringPercent = fermenteringPercent >= 0 ? fermenteringPercent : 0;

                    // Removes all components from the completebatch that should'nt be feed.
                    decompositionBatch = removeComponentsFromOtherGroups(decompositionBatch, m_mixIntake.IntakeComponentGroup);

                    // With PreparationStart ALL, the preparation equipment of every component left
                    // in the batch is switched on in one IO message, and the second counter starts
                    // again from zero. An earlier timer is disposed first so that two timers never
                    // add to the same counter.
                    if (m_mixIntake.PreparationStart == PREPARATIONTYPE.ALL)
                    {
                        if (m_prepComponentTimer != null)
                        {
                            m_prepComponentTimer.Dispose();
                        }
                        m_timeGoneSincePrepStart = 0;
                        // The message is built before the timer starts, so the counter measures
                        // time since this switch-on.
                        currentIOMsg = createIOMsgForStartingAllPreperationEquipment(decompositionBatch);
                        // Reset counter for knowing how long the component preparation has active.
                        m_prepComponentTimer = new System.Threading.Timer(new TimerCallback(updatePrepComponentTime), null, 1000, 1000);
                        wasPrepEquipmentStarted = true;
                    }

                    // Calculating Liquid Minerals to be send to a remote LM PC
                    if ((m_mineralBatch = CreateLMBatch(MixFunctions.Instance.calcAverageAnalysisValuesForBatch(decompositionBatch))) != null)
                    {
                        // The liquid-mineral lines are taken out into their own batch. A null
                        // batch means no such line has a positive amount, and then no remote order
                        // is made. A transfer id is fetched only when the state has none, and it
                        // is saved at once.
                        if (PersistentTransferId <= 0)
                        {
                            PersistentTransferId_update = HolderFacade_BC.Instance.getTransferId(remoteLMPc);
                        }
                        // The order is sent to the remote LM PC with the scale and transfer id. On
                        // success, its id and the water it reports are kept and saved. On failure,
                        // a manual hard alarm is raised and StopProgramLineException ends the line
                        // through its handler below.
                        RemoteOrderStatus ros = PDBServiceAgent.Instance.sendOrder(m_mineralBatch, m_scale.Id, remoteLMPc, 1, ORDER_TYPE.LYOFILIZE, PersistentTransferId);

                        if (ros.OrderCreateSucceeded)
                        {
                            // Save Mineral OrderId on state.
                            this.PersistentLiquidMineralOrderId = ros.OrderId;
                            PersistentWateramountFromLiquidMinerals = ros.WaterAmountInKg;
                            // Assigning the object to itself triggers the _update setter, which
                            // saves the order id and water set through the plain setters above.
                            PersistentProgramLineStateObject_update = PersistentProgramLineStateObject;

                        }
                        else
                        {
                            AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.REMOTE_ERROR_WHILE_CREATING_ORDER, HARD_ALARM_TYPE.MANUAL, m_mixIntake.ScaleId, 0, 0, 0, "", 0));
                            throw new StopProgramLineException("Failed to create order", null);
                        }
                    }
                    /** UPDATING COMPONENTS **/

                    updateMixWithCalculatedAmount(m_currentMix, remoteIfMixId1, remoteIfMixId2, decompositionBatch);
                    // The stored mix lines get their calculated amounts first.
                    // devaluateWaterAmount then works on the batch that will be fed, using the
                    // water the remote PC reported.
                    MixFunctions.Instance.devaluateWaterAmount(decompositionBatch, PersistentWateramountFromLiquidMinerals);

                    // Calculate space in tank after the amount is mixed. If not there is no space, alarm is sent.
                    logEvent(LOGEVENT_ENTRY_TYPE.PROGRAMLINE_DISTRIBUTION_INTAKE_TYPE, restQuantity, 0);
                    // Feeding starts only if the tank has room for the whole amount. Otherwise a
                    // MANUAL_RESET hard alarm is raised and the line is not reported done.
                    if (MixFunctions.Instance.isThereSpaceInTank(restQuantity, m_scale.Id))
                    {
                        // Component ids are sorted ascending and fed in that order. reStartIntake
                        // relies on the same order when it skips ids below the stored current
                        // component.
                        keyList = addKeysToArrayList(decompositionBatch.BatchConsistOfHT);
                        keyEnumerator = keyList.GetEnumerator();
                        // Each pass looks one place ahead in the sorted list so the intake of the
                        // current component knows the next one; zero marks the last. For example,
                        // keys 3, 7 and 9 give next ids 7, 9 and 0.
                        while (keyEnumerator.MoveNext())
                        {
                            currentComponentId = (int)keyEnumerator.Current;
                            // *** Find next component Id ***
                            if (keyList.Count > (setNoInArrayList = setNoInArrayList + 1))
                            {
                                nextComponentId = (int)keyList[setNoInArrayList];
                            }
                            else
                            {
                                nextComponentId = 0;
                            }
                            // Calculation Phase
                            // *** PREPARATION COMPONENT ***
                            component = (Component)ComponentHolder.Instance.getComponent(((BatchConsistOf)decompositionBatch.BatchConsistOfHT[currentComponentId]).FK_Component_ID).EntityObject;

                            // The first component, or a change that needs no mill speed pause,
                            // waits only for the part of PreparationTime not already counted. When
                            // a pause is needed, the full time applies and the counter restarts.
                            // For example, 30 s needed with 12 s counted gives 18 s, and 10 s
                            // needed with 12 s counted gives 0.
                            if (previousComponentId == 0 || ScaleEquipment_BC.Instance.pauseInSecondsBetweenMillSpeedChange(previousComponentId, currentComponentId, m_scale.Id) == 0)
                            {
                                componentPreparationTime = component.PreparationTime > m_timeGoneSincePrepStart ? component.PreparationTime - m_timeGoneSincePrepStart : 0;
                            }
                            else
                            {
                                componentPreparationTime = component.PreparationTime;
                                m_timeGoneSincePrepStart = 0;
                            }

                            // If there has been a reset or reset is in progress:
                            if (m_wasReset || !m_shouldBeRunning)
                            {
                                // A stop, alarm or reset from another thread ends the loop before
                                // the next component starts. The flag checks below then skip the
                                // finishing steps too.
                                break;
                            }
                            // Only components with a positive id and one of these types are fed
                            // through the local component intake. Other types, such as the
                            // liquid-mineral types sent to the remote PC, are passed over here but
                            // are still removed from the batch below.
                            if (component.Id > 0)
                            {
                                if (component.ComponentType == COMPONENT_TYPE.AGITATORCOMPONENT || component.ComponentType == COMPONENT_TYPE.EXTERNALCOMPONENT || component.ComponentType == COMPONENT_TYPE.MAXIMIXER || component.ComponentType == COMPONENT_TYPE.MILL || component.ComponentType == COMPONENT_TYPE.TRITURATCOMPONENT)
                                {
                                    // Components are filtered by group here as well, although
                                    // removeComponentsFromOtherGroups has already dropped other
                                    // groups from the batch.
                                    if (m_mixIntake.IntakeComponentGroup == INTAKE_COMPONENT_GROUP.ALLGROUPS || (int)component.ComponentGroup == (int)m_mixIntake.IntakeComponentGroup)
                                    {
                                        // The component named by the ACTIVE_COMPONENT setting is
                                        // fed with alternative id 0 instead of the mix's
                                        // alternative; every other argument is the same in both
                                        // calls.
                                        if (component.Id != activeComponentSetting.Value1)
                                        {
                                            // The agitator speeds and alternative are read from
                                            // m_currentMix by component id, so every component in
                                            // the batch needs a line in the mix. The batch amount
                                            // is passed twice.
                                            m_componentExec.execute(new IntakeParam(
                                                m_scale.Id,
                                                ((MixesConsistOf)m_currentMix.MixesConsistOfHT[currentComponentId]).DigitalAgitatorSpeed,
                                                ((MixesConsistOf)m_currentMix.MixesConsistOfHT[currentComponentId]).AnalogAgitatorSpeed,
                                                component.Id,
                                                ((MixesConsistOf)m_currentMix.MixesConsistOfHT[currentComponentId]).AlternativeComponentId,
                                                m_mixIntake.PreparationStart,
                                                ((BatchConsistOf)decompositionBatch.BatchConsistOfHT[currentComponentId]).ComponentAmount,
                                                wasPrepEquipmentStarted,
                                                currentIOMsg,
                                                true,
                                                componentPreparationTime,
                                                ((BatchConsistOf)decompositionBatch.BatchConsistOfHT[currentComponentId]).ComponentAmount,
                                                0,
                                                m_scale.Id,
                                                m_currentMix.MixId,
                                                1,
                                                PersistentProgramLineStateObject,
                                                calledBy(m_mixIntake.IntakeMix),
                                                m_mixIntake.FK_ProgramProcess_Number,
                                                m_mixIntake.StepNumber,
                                                fermenteringPercent,
                                                remoteIfMixId1,
                                                remoteIfMixId2,
                                                remotePercentMix1,
                                                remotePercentMix2,
                                                nextComponentId,
                                                m_started,
                                                0));
                                        }
                                        else
                                        {
                                            m_componentExec.execute(new IntakeParam(
                                                m_scale.Id,
                                                ((MixesConsistOf)m_currentMix.MixesConsistOfHT[currentComponentId]).DigitalAgitatorSpeed,
                                                ((MixesConsistOf)m_currentMix.MixesConsistOfHT[currentComponentId]).AnalogAgitatorSpeed,
                                                component.Id,
                                                0,
                                                m_mixIntake.PreparationStart,
                                                ((BatchConsistOf)decompositionBatch.BatchConsistOfHT[currentComponentId]).ComponentAmount,
                                                wasPrepEquipmentStarted,
                                                currentIOMsg,
                                                true,
                                                componentPreparationTime,
                                                ((BatchConsistOf)decompositionBatch.BatchConsistOfHT[currentComponentId]).ComponentAmount,
                                                0,
                                                m_scale.Id,
                                                m_currentMix.MixId,
                                                1,
                                                PersistentProgramLineStateObject,
                                                calledBy(m_mixIntake.IntakeMix),
                                                m_mixIntake.FK_ProgramProcess_Number,
                                                m_mixIntake.StepNumber,
                                                fermenteringPercent,
                                                remoteIfMixId1,
                                                remoteIfMixId2,
                                                remotePercentMix1,
                                                remotePercentMix2,
                                                nextComponentId,
                                                m_started,
                                                0));
                                        }

                                        // While a remote order exists and no stop or reset has
                                        // come in, the remote liquid-mineral intake runs again
                                        // after each local component, with the final flag false.
                                        if (!m_wasReset && m_shouldBeRunning && PersistentLiquidMineralOrderId != 0)
                                        {
                                            // LM executing
                                            m_remoteComponentExec.executeRemoteIntake(remoteLMPc, (Scale)ScaleHolder.Instance.getScale(m_scale.Id).EntityObject,
                                                PersistentLiquidMineralOrderId, false, m_mineralBatch, 0, 0, m_currentMix.MixId, remoteIfMixId1, remoteIfMixId2, fermenteringPercent);

                                        }

                                        // For order intakes, the actual amount held in the state
                                        // is copied onto the order batch line for this component.
                                        if (PersistentIntakeOrderId != 0)
                                        {
                                            // Update Component intake on the order that was executed
                                            updateComponentIntakeOnOrder(activeOrderBatch, currentComponentId, ((BatchConsistOf)decompositionBatch.BatchConsistOfHT[currentComponentId]).ComponentAmount);
                                        }
                                    }
                                }
                            }
                            // The visited component is removed from the batch, and the preparation
                            // message is rebuilt from what is left. Removing from the Hashtable
                            // does not disturb the loop, because the loop walks the separate
                            // keyList.
                            decompositionBatch.BatchConsistOfHT.Remove(component.Id);
                            currentIOMsg = createIOMsgForStartingAllPreperationEquipment(decompositionBatch);
                            // Remembered so the next pass can ask whether a mill speed pause is
                            // needed between the two components.
                            previousComponentId = component.Id;
                        }
                        // If this was not a reset, finish the intake.
                        if (!m_wasReset && m_shouldBeRunning)
                        {

                            // After all local components, the remote intake is called once more
                            // with the final flag true to finish the liquid-mineral part.
                            if (PersistentLiquidMineralOrderId != 0)
                            {
                                // LM executing
                                m_remoteComponentExec.executeRemoteIntake(remoteLMPc, (Scale)ScaleHolder.Instance.getScale(m_scale.Id).EntityObject,
                                    PersistentLiquidMineralOrderId, true, m_mineralBatch, 0, 0, m_currentMix.MixId, remoteIfMixId1, remoteIfMixId2, fermenteringPercent);

                            }

                            // The flags are checked again because a stop or reset may arrive
                            // during the final remote intake.
                            if (!m_wasReset && m_shouldBeRunning)
                            {
                                if (PersistentIntakeOrderId != 0)
                                {
                                    // Update completedstatus on Order that was executed.
                                    LogOrder finishActiveLogOrder = m_activeLogOrder.clone();
                                    // The order is marked Completed on a clone that is stored
                                    // through LogOrderHolder; m_activeLogOrder itself keeps its
                                    // old status.
                                    finishActiveLogOrder.Status = LOG_ORDER_STATUS.Completed;
                                    LogOrderHolder.Instance.updateLogOrder(new Result(finishActiveLogOrder));
                                }
                                // Components are synchronised again at the end, as at the start,
                                // before the interpreter is told the line is done.
                                if (m_mixIntake.IntakeType == INTAKE_TYPE.ORDER)
                                {
                                    PDBServiceAgent.Instance.synchronizeComponents(CreateSynchronizeHTForOrder(m_currentMix, remoteLMPc), m_scale.Id);
                                }
                                else
                                {
                                    PDBServiceAgent.Instance.synchronizeComponents(CreateSynchronizeHT(m_mixIntake.Mixture, m_mixIntake.FirstPenInIntakeCalculation, m_mixIntake.LastPenInIntakeCalcultion, remoteLMPc), m_scale.Id);
                                }
                                // programLineDone is reached here only on a normal finish. A stop,
                                // reset, alarm or exception leaves the line open for a later
                                // resume or reset.
                                ProgramInterpreter.Instance.programLineDone();
                            }
                        }
                    }
                    else
                    {
                        // Not enough room in the tank: a hard alarm of type MANUAL_RESET is raised
                        // and the method returns without completing the line.
                        AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.SILO_NOT_BIG_ENOUGH, HARD_ALARM_TYPE.MANUAL_RESET, m_scale.Id, 0, 0, 0, "", 0));
                    }
                }
                else
                {
                    m_logALine.logALineToFile("NOTHING TO FEED...", true);
                    // An order is still stored as Completed when nothing is left to feed.
                    if (PersistentIntakeOrderId != 0)
                    {
                        // Update completedstatus on Order that was executed.
                        LogOrder finishActiveLogOrder = m_activeLogOrder.clone();
                        finishActiveLogOrder.Status = LOG_ORDER_STATUS.Completed;
                        LogOrderHolder.Instance.updateLogOrder(new Result(finishActiveLogOrder));
                    }
                    // Change Mix in scale tank - only for Mix Intake type = standard
                    if (m_mixIntake.IntakeType != INTAKE_TYPE.ORDER)
                    {
                        // Only non-order intakes record a new mix in the tank, with the tank's
                        // current content as start weight. The single mix is used unless both
                        // multiphase ids are set. For example, ids 5 and 0 take the single-mix
                        // call, and 5 and 6 take the multiphase one.
                        if (remoteIfMixId1 == 0 || remoteIfMixId2 == 0)
                        {
                            changeMixInTank(m_currentMix.MixId, 0, 0, 0, 0, m_scale.ActualContentKg, 0);
                        }
                        else
                        {
                            changeMixInTank(0, remoteIfMixId1, remoteIfMixId2, remotePercentMix1, remotePercentMix2, m_scale.ActualContentKg, 0);
                        }
                    }
                    // The mix lines then get calculated amounts from a batch built for 0 kg. A
                    // distribution event with amount 0 is logged before the line is reported done.
                    restQuantity = 0;
                    updateMixWithCalculatedAmount(m_currentMix, remoteIfMixId1, remoteIfMixId2, MixFunctions.Instance.createWantedBatch(restQuantity, m_currentMix, restQuantity, out decompositionAmount));
                    logEvent(LOGEVENT_ENTRY_TYPE.PROGRAMLINE_DISTRIBUTION_INTAKE_TYPE, 0, 0);
                    ProgramInterpreter.Instance.programLineDone();
                }
            }
            catch (CurvePointFailureException e)
            {
                // Each known exception type raises its own hard alarm, with the scale id. None of
                // these handlers calls programLineDone, so the line waits for an alarm reset,
                // resume or reset.
                m_logALine.logALineToFile("Exception during intake mix: " + e.Message + ", " + e.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.FISIOLOGICAL_CURVE_NOT_VALID, HARD_ALARM_TYPE.MANUAL, m_scale.Id, 0, 0, 0, "", 0));
            }
            catch (MoreThanOnePipeSegmentExeption e)
            {
                m_logALine.logALineToFile("Exception during intake mix: " + e.Message + ", " + e.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.MORE_TAHN_ONE_SEGMENT, HARD_ALARM_TYPE.MANUAL, m_scale.Id, 0, 0, 0, "", 0));
            }
            catch (StopProgramLineException e)
            {
                // Every place in this class that throws StopProgramLineException raises its alarm
                // first, so this handler only logs.
                m_logALine.logALineToFile("Execution stopped: " + e.Message, true);
            }
            catch (RemotePDBServerOfflineException e)
            {
                m_logALine.logALineToFile("Exception during intake mix: " + e.Message + ", " + e.StackTrace, true);
                // The id of the offline PC, taken from the exception, goes into the alarm's Int1.
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.PC_OFFLINE, HARD_ALARM_TYPE.MANUAL, m_scale.Id, e.Pcid, 0, 0, "", 0));
            }
            catch (DataValidatingException e)
            {
                m_logALine.logALineToFile("Exception during intake mix: " + e.Message + ", " + e.StackTrace, true);
                // The sender named by the exception goes into the alarm's String1. prepareOrder
                // throws this when the order batch cannot be read.
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.DATABASE_NOT_ACTIVE, HARD_ALARM_TYPE.MANUAL, m_scale.Id, 0, 0, 0, e.ValidationSender, 0));
            }
            catch (WaitForIntakeToFinishException e)
            {
                m_logALine.logALineToFile("Exception: " + e.Message + ", " + e.StackTrace, true);
                // Unlike the other alarms here, this one is of type AUTO.
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.WAIT_FOR_INTAKE_TO_FINISH_ALARM, HARD_ALARM_TYPE.AUTO, m_scale.Id, 0, 0, 0, "", 0));
            }
            catch (NoRemoteScaleException)
            {
                // No log line here; the alarm carries the NO_REMOTE_SCALE_FOUND_EXCEPTION value in
                // Enum1.
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.ID_ALARM_NO_REMOTE_SCALE_FOUND, HARD_ALARM_TYPE.MANUAL, m_scale.Id, 0, 0, 0, "", HARD_ALARM_DESCRIPTION_ENUM.NO_REMOTE_SCALE_FOUND_EXCEPTION));
            }
            catch (Exception e)
            {
                // Any other exception is logged with its stack trace and raises the general
                // unexpected-error alarm.
                m_logALine.logALineToFile("Exception during intake mix: " + e.Message + ", " + e.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.UNEXPECTED_ERROR_DURING_INTAKE_PROGRAMLINE, HARD_ALARM_TYPE.MANUAL, m_scale.Id, 0, 0, 0, "", 0));
            }
        }

        /// <summary>
        /// From reset of a hardalarm, restartIntake is called. 
        /// This method re-executes the values given in the intial execute.
        /// </summary>
        private void reStartIntake()
        {
            //*** LOCALVARS ********
            ArrayList keyList = null;
            Batch decompositionBatch = null;
            Component component = null;
            Batch orderBatch = null;
            Batch activeOrderBatch = null;
            IEnumerator keyEnumerator = null;
            IOMsg currentIOMsg = null;
            double decompositionAmount = 0.0;
            double restQuantity = 0.0;
            double remoteRestQuantity = 0.0;
            double guidelineFermQuantity = 0.0;
            bool wasPrepEquipmentStarted = false;
            int currentComponentId = 0;
            int nextComponentId = 0;
            int previousComponentId = 0;
            int setNoInArrayList = 0;
            int componentPreparationTime = 0;
            int remoteLMPc = 0;

            int remoteIfMixId1 = 0;
            int remoteIfMixId2 = 0;
            int remotePercentMix1 = 0;
            int remotePercentMix2 = 0;
            double fermenteringPercent = 0;

            SystemSettings activeComponentSetting = null;
            // Kilograms added to the tank since the start weight, never below zero. It reduces the
            // room asked for in the space check.
            double restQuantityInTank = 0;

            try
            {
                // Only the reset flag is cleared here, because resumeExecuting sets
                // m_shouldBeRunning before starting this thread. The persistent state is kept, not
                // rebuilt, so the stored progress decides what is skipped.
                m_wasReset = false;
                // A new remote workflow is built on the kept state, so it sees the stored order id
                // and transfer id.
                m_remoteComponentExec = new RemoteIntake_BW(PersistentProgramLineStateObject, m_mixIntake);
                activeComponentSetting = (SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.ACTIVE_COMPONENT).EntityObject;

                m_logALine.logALineToFile("*************************************************", false);

                // Calculate remote LM PC value
                remoteLMPc = ((SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.REMOTE_LM_PC).EntityObject).Value1;
                // The order lookup and the amount calculation repeat execute step by step, so both
                // methods need the same change when this part is changed.
                if (m_mixIntake.IntakeType == INTAKE_TYPE.ORDER)
                {
                    m_activeLogOrder = (LogOrder)LogOrderHolder.Instance.getOrderForExecution(m_mixIntake.OtherScale, m_mixIntake.ProcessControllerNo, m_mixIntake.ScaleId, LOG_ORDER_STATUS.Executing).EntityObject;
                    if (m_activeLogOrder == null)
                    {
                        LogToFile.Instance.logALineToFile("No Order was found", true);
                        logEvent(LOGEVENT_ENTRY_TYPE.NO_ORDER, 0, 0);
                        ProgramInterpreter.Instance.programLineDone();
                        return;
                    }
                    logEvent(LOGEVENT_ENTRY_TYPE.ORDER_EXECUTING, 0, m_activeLogOrder.Id);

                    activeOrderBatch = prepareOrder();
                    if (activeOrderBatch != null)
                    {
                        m_currentMix = convertBatchToMIxes(activeOrderBatch, out restQuantity);
                        informgui(PROGRAMLINE_STATUS_MESSAGE.INTAKE);
                        PDBServiceAgent.Instance.synchronizeComponents(CreateSynchronizeHTForOrder(m_currentMix, remoteLMPc), m_scale.Id);
                    }
                    remoteIfMixId1 = activeOrderBatch.IfMixID1;
                    remoteIfMixId2 = activeOrderBatch.IfMixID2;
                    remotePercentMix1 = activeOrderBatch.PercentMix1;
                    remotePercentMix2 = activeOrderBatch.PercentMix2;
                    m_currentMix.MixId = activeOrderBatch.FK_ifMix_ID;
                }
                else
                {
                    m_scale = (Scale)ScaleHolder.Instance.getScale(m_mixIntake.ScaleId).EntityObject;
                    informgui(PROGRAMLINE_STATUS_MESSAGE.INTAKE);
                    PDBServiceAgent.Instance.synchronizeComponents(CreateSynchronizeHT(m_mixIntake.Mixture, m_mixIntake.FirstPenInIntakeCalculation, m_mixIntake.LastPenInIntakeCalcultion, remoteLMPc), m_scale.Id);
                }
                if (m_mixIntake.IntakeType == INTAKE_TYPE.STANDARD)
                {
                    informgui(PROGRAMLINE_STATUS_MESSAGE.CALCULATING);
                    switch (m_mixIntake.IntakeMix)
                    {
                        case INTAKE_MIX.REGULAR:
                            restQuantity = MixFunctions.Instance.calcMixtureQuantity(m_mixIntake.FirstPenInIntakeCalculation,
                                                    m_mixIntake.LastPenInIntakeCalcultion, m_mixIntake.IntakeNumber,
                                                    m_mixIntake.MaxIntakeAtPen, m_mixIntake.Mixture,
                                                    m_mixIntake.IntakeInPercentOfDailyQuantity, false);
                            m_currentMix = (Mixes)MixesHolder.Instance.getMixes(m_mixIntake.Mixture).EntityObject;
                            break;
                        case INTAKE_MIX.MULTIPHASE:
                            restQuantity = MixFunctions.Instance.MPCalcTotalPenAmountInKg(m_mixIntake.FirstPenInIntakeCalculation, m_mixIntake.LastPenInIntakeCalcultion, m_mixIntake.MaxIntakeAtPen,
                                                m_mixIntake.IntakeInPercentOfDailyQuantity, out m_currentMix, out remotePercentMix1, out remotePercentMix2, out remoteIfMixId1, out remoteIfMixId2, false);
                            break;
                        case INTAKE_MIX.DYNAMIC:
                            restQuantity = MixFunctions.Instance.DPCalcTotalPenAmountInKg(m_mixIntake.FirstPenInIntakeCalculation, m_mixIntake.LastPenInIntakeCalcultion,
                                                m_mixIntake.MaxIntakeAtPen, (double)m_mixIntake.IntakeInPercentOfDailyQuantity, m_mixIntake.Mixture);
                            m_currentMix = (Mixes)MixesHolder.Instance.getMixes(m_mixIntake.Mixture).EntityObject;
                            break;
                        default:
                            break;
                    }
                }

                /** CALCULATION PART OF INTAKE DIVIDED INTO 3 TASKS **/
                clearMixes(m_currentMix, remoteIfMixId1, remoteIfMixId2, false);

                // clearMixes was called with false just above. Only the calculated amounts are
                // cleared, and the actual amounts recorded before the stop are kept.
                m_logALine.logALineToFile("Amount to be feed (after run through pen Data):" + restQuantity, false);

                // Regulation Quantity
                restQuantity = MixFunctions.Instance.updateMixQuantityAccordingToRegulationquantity(m_mixIntake.AddQuantity, restQuantity, m_mixIntake.RegulationQuantity);

                m_logALine.logALineToFile("Amount to be feed (after regulation):" + restQuantity, false);

                // Residue Free Quantity
                if (m_mixIntake.IsResidueFree && m_mixIntake.IntakeType == INTAKE_TYPE.STANDARD)
                {
                    SystemSettings residueFreeValue = (SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.RESIDUE_FREE_COMPONENT).EntityObject;
                    int amount = residueFreeValue.Value1;
                    restQuantity += 2 * amount;

                    int ifMixId = 0;
                    remoteRestQuantity = 0.0;
                    remoteRestQuantity = MixFunctions.Instance.calcNeededAmountForResidueFree(m_mixIntake.FirstPenInIntakeCalculation, m_mixIntake.LastPenInIntakeCalcultion,
                                                m_mixIntake.IntakeMix, m_mixIntake.IntakeNumber,
                                                m_mixIntake.MaxIntakeAtPen, m_mixIntake.Mixture,
                                                m_mixIntake.IntakeInPercentOfDailyQuantity,
                                                out remoteRestQuantity, out ifMixId);
                    restQuantity = restQuantity > 0 && restQuantity < remoteRestQuantity ? remoteRestQuantity : restQuantity;

                    m_logALine.logALineToFile("Amount to be feed (after residuefree check):" + restQuantity, false);

                }

                // Include rest quantity in mixing tank
                if (m_mixIntake.CalculateWithRestQuantity == true)
                {
                    restQuantity = restQuantity > 0 ? MixFunctions.Instance.minusRestAmountInTank(restQuantity, PersistentWeightBeforeMixIntake, m_scale.Id) : restQuantity;
                }

                m_logALine.logALineToFile("Amount to be feed (after include rest amount in tank):" + restQuantity, false);

                if (restQuantity > 0)
                {

                    /* Decomposition calculation */
                    if (m_mixIntake.DecompositionOfRestQuantityTank || m_mixIntake.DecompositionOfRestQuantityPipes)
                    {
                        // The amount to decompose is reduced by what has gone into the tank since
                        // the start: the tank batch's SumKg less the start weight. For example,
                        // 1000 kg wanted, a start of 200 kg and 450 kg now gives 1000 − 250 = 750
                        // kg.
                        decompositionBatch = MixFunctions.Instance.decompositionOf(restQuantity - (m_scale.ActualContentBatch.SumKg - PersistentWeightBeforeMixIntake), m_currentMix, m_scale.Id, m_mixIntake.FirstPenInIntakeCalculation, m_mixIntake.LastPenInIntakeCalcultion, m_mixIntake.DecompositionOfRestQuantityPipes,
                                                        m_mixIntake.DecompositionOfRestQuantityTank, out guidelineFermQuantity, out orderBatch, out decompositionAmount);
                        // When the state's Bool1 is set, Double7 kg is added to the line of the
                        // stored current component and to the batch Amount. For example, a 120 kg
                        // line with Double7 15 becomes 135 kg, and the batch Amount rises by 15.
                        if (PersistentProgramLineStateObject.Bool1)
                        {
                            foreach (BatchConsistOf bco in decompositionBatch.BatchConsistOfHT.Values)
                            {
                                if (bco.FK_Component_ID == PersistentCurrentPrimaryComponent)
                                {
                                    bco.ComponentAmount += PersistentProgramLineStateObject.Double7;
                                    decompositionBatch.Amount += PersistentProgramLineStateObject.Double7;
                                }
                            }
                        }
                        // The total to feed is the batch Amount, including that addition.
                        restQuantity = decompositionBatch.Amount;
                    }
                    else
                    {
                        decompositionBatch = MixFunctions.Instance.createWantedBatch(restQuantity, m_currentMix, restQuantity, out decompositionAmount);
                    }
                    /** Fermentation calculation */
                    decompositionBatch = MixFunctions.Instance.calcFermentedFeed(restQuantity, m_currentMix, decompositionBatch, guidelineFermQuantity, decompositionAmount, out fermenteringPercent);
                    fermenteringPercent = fermenteringPercent >= 0 ? fermenteringPercent : 0;


                    // Removes all components from the completebatch that should'nt be feed.
                    decompositionBatch = removeComponentsFromOtherGroups(decompositionBatch, m_mixIntake.IntakeComponentGroup);

                    // Same preparation switch-on as in execute, except that the counter is set
                    // back to zero only when an older timer existed.
                    if (m_mixIntake.PreparationStart == PREPARATIONTYPE.ALL)
                    {
                        // Cancel timer if already in progress
                        if (m_prepComponentTimer != null)
                        {
                            m_prepComponentTimer.Dispose();
                            m_timeGoneSincePrepStart = 0;
                        }
                        currentIOMsg = createIOMsgForStartingAllPreperationEquipment(decompositionBatch);
                        // Reset counter for knowing how long the component preparation has active.
                        m_prepComponentTimer = new System.Threading.Timer(new TimerCallback(updatePrepComponentTime), null, 1000, 1000);
                        wasPrepEquipmentStarted = true;
                    }

                    // Calculating Liquid Minerals to be send to a remote LM PC
                    if (PersistentLiquidMineralOrderId == 0)
                    {
                        // A liquid-mineral order is created only when the state holds no order id,
                        // so a restart reuses the order sent before the stop. When an order
                        // exists, m_mineralBatch is not rebuilt here.
                        if ((m_mineralBatch = CreateLMBatch(MixFunctions.Instance.calcAverageAnalysisValuesForBatch(decompositionBatch))) != null)
                        {
                            if (PersistentTransferId <= 0)
                            {
                                PersistentTransferId_update = HolderFacade_BC.Instance.getTransferId(remoteLMPc);
                            }

                            RemoteOrderStatus ros = PDBServiceAgent.Instance.sendOrder(m_mineralBatch, m_scale.Id, remoteLMPc, 1, ORDER_TYPE.LYOFILIZE, PersistentTransferId);

                            if (ros.OrderCreateSucceeded)
                            {
                                // Save Mineral OrderId on state.
                                PersistentLiquidMineralOrderId = ros.OrderId;
                                PersistentWateramountFromLiquidMinerals = ros.WaterAmountInKg;
                                PersistentProgramLineStateObject_update = PersistentProgramLineStateObject;

                            }
                            else
                            {
                                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.REMOTE_ERROR_WHILE_CREATING_ORDER, HARD_ALARM_TYPE.MANUAL, m_mixIntake.ScaleId, 0, 0, 0, "", 0));
                                throw new StopProgramLineException("Failed to create order", null);
                            }
                        }
                    }
                    /** UPDATING COMPONENTS **/
                    updateMixWithCalculatedAmount(m_currentMix, remoteIfMixId1, remoteIfMixId2, decompositionBatch);
                    MixFunctions.Instance.devaluateWaterAmount(decompositionBatch, PersistentWateramountFromLiquidMinerals);

                    // COMPENSATE RESUME TO DECOMP THE REST QUANTITY IN TANK
                    restQuantityInTank = ((Scale)ScaleHolder.Instance.getScale(m_scale.Id).EntityObject).ActualContentKg - PersistentWeightBeforeMixIntake > 0 ? ((Scale)ScaleHolder.Instance.getScale(m_scale.Id).EntityObject).ActualContentKg - PersistentWeightBeforeMixIntake : 0;
                    // Calculate space in tank after the amount is mixed. If not there is no space, alarm is sent.
                    logEvent(LOGEVENT_ENTRY_TYPE.PROGRAMLINE_DISTRIBUTION_INTAKE_TYPE, restQuantity, 0);
                    // restQuantityInTank, worked out just above from a fresh scale read, is the
                    // content above the start weight, floored at zero. The space check then needs
                    // room only for the rest. For example, 800 kg to feed with 300 kg already in
                    // asks for room for 500 kg.
                    LogToFile.Instance.logALineToFile("Diff in tank: " + restQuantityInTank, false);
                    if (MixFunctions.Instance.isThereSpaceInTank(restQuantity - restQuantityInTank, m_scale.Id))
                    {
                        keyList = addKeysToArrayList(decompositionBatch.BatchConsistOfHT);
                        keyEnumerator = keyList.GetEnumerator();
                        while (keyEnumerator.MoveNext())
                        {
                            currentComponentId = (int)keyEnumerator.Current;
                            // *** Find next component Id ***
                            if (keyList.Count > (setNoInArrayList = setNoInArrayList + 1))
                            {
                                nextComponentId = (int)keyList[setNoInArrayList];
                            }
                            else
                            {
                                nextComponentId = 0;
                            }
                            // Calculation Phase
                            // *** PREPARATION COMPONENT ***
                            component = (Component)ComponentHolder.Instance.getComponent(((BatchConsistOf)decompositionBatch.BatchConsistOfHT[currentComponentId]).FK_Component_ID).EntityObject;

                            if (previousComponentId == 0 || ScaleEquipment_BC.Instance.pauseInSecondsBetweenMillSpeedChange(previousComponentId, currentComponentId, m_scale.Id) == 0)
                            {
                                componentPreparationTime = component.PreparationTime > m_timeGoneSincePrepStart ? component.PreparationTime - m_timeGoneSincePrepStart : 0;
                            }
                            else
                            {
                                componentPreparationTime = component.PreparationTime;
                                m_timeGoneSincePrepStart = 0;
                            }

                            // If there has been a reset or reset is in progress:
                            if (m_wasReset || !m_shouldBeRunning)
                            {
                                break;
                            }
                            // The component recorded as current when the run stopped is resumed,
                            // not started again. While the state number is below 18, its local
                            // intake continues through resumeExecuting; otherwise only the remote
                            // intake runs for it.
                            if (PersistentCurrentPrimaryComponent > 0 && PersistentCurrentPrimaryComponent == component.Id)
                            {
                                if (PersistentState < 18)
                                {
                                    // Execute
                                    m_componentExec.resumeExecuting(new IntakeParam(
                                        m_scale.Id,
                                        ((MixesConsistOf)m_currentMix.MixesConsistOfHT[PersistentCurrentPrimaryComponent]).DigitalAgitatorSpeed,
                                        ((MixesConsistOf)m_currentMix.MixesConsistOfHT[PersistentCurrentPrimaryComponent]).AnalogAgitatorSpeed,
                                        PersistentCurrentPrimaryComponent,
                                        ((MixesConsistOf)m_currentMix.MixesConsistOfHT[PersistentCurrentPrimaryComponent]).AlternativeComponentId,
                                        m_mixIntake.PreparationStart,
                                        ((BatchConsistOf)decompositionBatch.BatchConsistOfHT[PersistentCurrentPrimaryComponent]).ComponentAmount,
                                        wasPrepEquipmentStarted,
                                        currentIOMsg,
                                        true,
                                        componentPreparationTime,
                                        ((BatchConsistOf)decompositionBatch.BatchConsistOfHT[PersistentCurrentPrimaryComponent]).ComponentAmount,
                                        0,
                                        m_scale.Id,
                                        m_currentMix.MixId,
                                        1,
                                        PersistentProgramLineStateObject,
                                        calledBy(m_mixIntake.IntakeMix),
                                        m_mixIntake.FK_ProgramProcess_Number,
                                        m_mixIntake.StepNumber,
                                        fermenteringPercent,
                                        remoteIfMixId1,
                                        remoteIfMixId2,
                                        remotePercentMix1,
                                        remotePercentMix2,
                                        nextComponentId,
                                        m_started,
                                        0));

                                    // Its amount is copied onto the order line as for any fed
                                    // component.
                                    if (PersistentIntakeOrderId != 0)
                                    {
                                        // Update Component intake on the order that was executed
                                        updateComponentIntakeOnOrder(activeOrderBatch, currentComponentId, ((BatchConsistOf)decompositionBatch.BatchConsistOfHT[PersistentCurrentPrimaryComponent]).ComponentAmount);
                                    }
                                }
                                else if (PersistentLiquidMineralOrderId != 0)
                                {
                                    // Execute remote intake
                                    m_remoteComponentExec.executeRemoteIntake(remoteLMPc, (Scale)ScaleHolder.Instance.getScale(m_scale.Id).EntityObject,
                                        PersistentLiquidMineralOrderId, false, m_mineralBatch, 0, 0, m_currentMix.MixId, remoteIfMixId1, remoteIfMixId2, fermenteringPercent);
                                }
                            }
                            else if (component.Id > 0)
                            {
                                // Every other component goes through the same type and group
                                // checks as in execute.
                                if (component.ComponentType == COMPONENT_TYPE.AGITATORCOMPONENT || component.ComponentType == COMPONENT_TYPE.EXTERNALCOMPONENT || component.ComponentType == COMPONENT_TYPE.MAXIMIXER || component.ComponentType == COMPONENT_TYPE.MILL || component.ComponentType == COMPONENT_TYPE.TRITURATCOMPONENT)
                                {
                                    if (m_mixIntake.IntakeComponentGroup == INTAKE_COMPONENT_GROUP.ALLGROUPS || (int)component.ComponentGroup == (int)m_mixIntake.IntakeComponentGroup)
                                    {
                                        // Only ids above the stored current component are fed;
                                        // with none stored (zero), every positive id passes. For
                                        // example, stored 7 with keys 3, 7 and 9 skips 3, resumes
                                        // 7 through the branch above and feeds 9.
                                        if (component.Id > PersistentCurrentPrimaryComponent)
                                        {
                                            // In this method, the ACTIVE_COMPONENT case passes -1
                                            // as the alternative id; all other arguments match the
                                            // call for other components.
                                            if (component.Id != activeComponentSetting.Value1)
                                            {
                                                m_componentExec.execute(new IntakeParam(
                m_scale.Id,
                ((MixesConsistOf)m_currentMix.MixesConsistOfHT[currentComponentId]).DigitalAgitatorSpeed,
                ((MixesConsistOf)m_currentMix.MixesConsistOfHT[currentComponentId]).AnalogAgitatorSpeed,
                component.Id,
                ((MixesConsistOf)m_currentMix.MixesConsistOfHT[currentComponentId]).AlternativeComponentId,
                m_mixIntake.PreparationStart,
                ((BatchConsistOf)decompositionBatch.BatchConsistOfHT[currentComponentId]).ComponentAmount,
                wasPrepEquipmentStarted,
                currentIOMsg,
                true,
                componentPreparationTime,
                ((BatchConsistOf)decompositionBatch.BatchConsistOfHT[currentComponentId]).ComponentAmount,
                0,
                m_scale.Id,
                m_currentMix.MixId,
                1,
                PersistentProgramLineStateObject,
                calledBy(m_mixIntake.IntakeMix),
                m_mixIntake.FK_ProgramProcess_Number,
                m_mixIntake.StepNumber,
                fermenteringPercent,
                remoteIfMixId1,
                remoteIfMixId2,
                remotePercentMix1,
                remotePercentMix2,
                nextComponentId,
                m_started,
                0));
                                            }
                                            else
                                            {
                                                m_componentExec.execute(new IntakeParam(
                m_scale.Id,
                ((MixesConsistOf)m_currentMix.MixesConsistOfHT[currentComponentId]).DigitalAgitatorSpeed,
                ((MixesConsistOf)m_currentMix.MixesConsistOfHT[currentComponentId]).AnalogAgitatorSpeed,
                component.Id,
                -1,
                m_mixIntake.PreparationStart,
                ((BatchConsistOf)decompositionBatch.BatchConsistOfHT[currentComponentId]).ComponentAmount,
                wasPrepEquipmentStarted,
                currentIOMsg,
                true,
                componentPreparationTime,
                ((BatchConsistOf)decompositionBatch.BatchConsistOfHT[currentComponentId]).ComponentAmount,
                0,
                m_scale.Id,
                m_currentMix.MixId,
                1,
                PersistentProgramLineStateObject,
                calledBy(m_mixIntake.IntakeMix),
                m_mixIntake.FK_ProgramProcess_Number,
                m_mixIntake.StepNumber,
                fermenteringPercent,
                remoteIfMixId1,
                remoteIfMixId2,
                remotePercentMix1,
                remotePercentMix2,
                nextComponentId,
                m_started,
                0));
                                            }
                                            if (PersistentIntakeOrderId != 0)
                                            {
                                                // Update Component intake on the order that was executed
                                                updateComponentIntakeOnOrder(activeOrderBatch, currentComponentId, ((BatchConsistOf)decompositionBatch.BatchConsistOfHT[currentComponentId]).ComponentAmount);
                                            }

                                            if (!m_wasReset && m_shouldBeRunning && PersistentLiquidMineralOrderId != 0)
                                            {
                                                // LM executing
                                                m_remoteComponentExec.executeRemoteIntake(remoteLMPc, (Scale)ScaleHolder.Instance.getScale(m_scale.Id).EntityObject,
                                                    PersistentLiquidMineralOrderId, false, m_mineralBatch, 0, 0, m_currentMix.MixId, remoteIfMixId1, remoteIfMixId2, fermenteringPercent);

                                            }

                                        }
                                    }
                                }
                            }
                            // As in execute, every visited component, fed or skipped, is removed
                            // and the preparation message rebuilt. That message also leaves out
                            // ids below the stored current component.
                            decompositionBatch.BatchConsistOfHT.Remove(component.Id);
                            currentIOMsg = createIOMsgForStartingAllPreperationEquipment(decompositionBatch);
                            previousComponentId = component.Id;
                        }
                        // If this was not a reset, finish the intake.
                        if (!m_wasReset && m_shouldBeRunning)
                        {

                            if (PersistentLiquidMineralOrderId != 0)
                            {
                                // LM executing
                                m_remoteComponentExec.executeRemoteIntake(remoteLMPc, (Scale)ScaleHolder.Instance.getScale(m_scale.Id).EntityObject,
                                    PersistentLiquidMineralOrderId, true, m_mineralBatch, 0, 0, m_currentMix.MixId, remoteIfMixId1, remoteIfMixId2, fermenteringPercent);

                            }

                            if (!m_wasReset && m_shouldBeRunning)
                            {
                                if (PersistentIntakeOrderId != 0)
                                {
                                    // Update completedstatus on Order that was executed.
                                    LogOrder finishActiveLogOrder = m_activeLogOrder.clone();
                                    finishActiveLogOrder.Status = LOG_ORDER_STATUS.Completed;
                                    LogOrderHolder.Instance.updateLogOrder(new Result(finishActiveLogOrder));
                                }
                                if (m_mixIntake.IntakeType == INTAKE_TYPE.ORDER)
                                {
                                    PDBServiceAgent.Instance.synchronizeComponents(CreateSynchronizeHTForOrder(m_currentMix, remoteLMPc), m_scale.Id);
                                }
                                else
                                {
                                    PDBServiceAgent.Instance.synchronizeComponents(CreateSynchronizeHT(m_mixIntake.Mixture, m_mixIntake.FirstPenInIntakeCalculation, m_mixIntake.LastPenInIntakeCalcultion, remoteLMPc), m_scale.Id);
                                }
                                ProgramInterpreter.Instance.programLineDone();
                            }
                        }
                    }
                    else
                    {
                        AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.SILO_NOT_BIG_ENOUGH, HARD_ALARM_TYPE.MANUAL_RESET, m_scale.Id, 0, 0, 0, "", 0));
                    }
                }
                else
                {
                    m_logALine.logALineToFile("NOTHING TO FEED...", false);
                    if (PersistentIntakeOrderId != 0)
                    {
                        // Update completedstatus on Order that was executed.
                        LogOrder finishActiveLogOrder = m_activeLogOrder.clone();
                        finishActiveLogOrder.Status = LOG_ORDER_STATUS.Completed;
                        LogOrderHolder.Instance.updateLogOrder(new Result(finishActiveLogOrder));
                    }
                    // Change Mix in scale tank - only for Mix Intake type = standard
                    if (m_mixIntake.IntakeType != INTAKE_TYPE.ORDER)
                    {
                        // changeMixInTank checks the stored progress, so a step finished before
                        // the stop is not repeated here.
                        if (remoteIfMixId1 == 0 || remoteIfMixId2 == 0)
                        {
                            changeMixInTank(m_currentMix.MixId, 0, 0, 0, 0, m_scale.ActualContentKg, 0);
                        }
                        else
                        {
                            changeMixInTank(0, remoteIfMixId1, remoteIfMixId2, remotePercentMix1, remotePercentMix2, m_scale.ActualContentKg, 0);
                        }
                    }
                    restQuantity = 0;
                    updateMixWithCalculatedAmount(m_currentMix, remoteIfMixId1, remoteIfMixId2, MixFunctions.Instance.createWantedBatch(restQuantity, m_currentMix, restQuantity, out decompositionAmount));
                    logEvent(LOGEVENT_ENTRY_TYPE.PROGRAMLINE_DISTRIBUTION_INTAKE_TYPE, 0, 0);
                    ProgramInterpreter.Instance.programLineDone();

                }
            }
            catch (CurvePointFailureException e)
            {
                // Exceptions are handled as in execute. The last handler catches any Exception, so
                // nothing thrown in the try block leaves the thread started by resumeExecuting.
                m_logALine.logALineToFile("Exception during intake mix: " + e.Message + ", " + e.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.FISIOLOGICAL_CURVE_NOT_VALID, HARD_ALARM_TYPE.MANUAL, m_scale.Id, 0, 0, 0, "", 0));
            }
            catch (MoreThanOnePipeSegmentExeption e)
            {
                m_logALine.logALineToFile("Exception during intake mix: " + e.Message + ", " + e.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.MORE_TAHN_ONE_SEGMENT, HARD_ALARM_TYPE.MANUAL, m_scale.Id, 0, 0, 0, "", 0));
            }
            catch (StopProgramLineException e)
            {
                m_logALine.logALineToFile("Execution stopped: " + e.Message, true);
            }
            catch (RemotePDBServerOfflineException e)
            {
                m_logALine.logALineToFile("Exception during intake mix: " + e.Message + ", " + e.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.PC_OFFLINE, HARD_ALARM_TYPE.MANUAL, m_scale.Id, e.Pcid, 0, 0, "", 0));
            }
            catch (DataValidatingException e)
            {
                m_logALine.logALineToFile("Exception during intake mix: " + e.Message + ", " + e.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.DATABASE_NOT_ACTIVE, HARD_ALARM_TYPE.MANUAL, m_scale.Id, 0, 0, 0, e.ValidationSender, 0));
            }
            catch (WaitForIntakeToFinishException e)
            {
                m_logALine.logALineToFile("Exception: " + e.Message + ", " + e.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.WAIT_FOR_INTAKE_TO_FINISH_ALARM, HARD_ALARM_TYPE.AUTO, m_scale.Id, 0, 0, 0, "", 0));
            }
            catch (NoRemoteScaleException)
            {
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.ID_ALARM_NO_REMOTE_SCALE_FOUND, HARD_ALARM_TYPE.MANUAL, m_scale.Id, 0, 0, 0, "", HARD_ALARM_DESCRIPTION_ENUM.NO_REMOTE_SCALE_FOUND_EXCEPTION));
            }
            catch (Exception e)
            {
                m_logALine.logALineToFile("Exception during intake mix: " + e.Message + ", " + e.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.UNEXPECTED_ERROR_DURING_INTAKE_PROGRAMLINE, HARD_ALARM_TYPE.MANUAL, m_scale.Id, 0, 0, 0, "", 0));
            }
        }
        /// <summary>
        /// Creates a mix out of the imported batch, returning the mix.
        /// </summary>
        /// <param name="orderBatch">Batch to be converted</param>
        /// <param name="totalAmount">The sum of all components</param>
        /// <returns>Converted mix</returns>
        private Mixes convertBatchToMIxes(Batch orderBatch, out double totalAmount)
        {
            // Builds a new, unsaved mix from the order batch. Each batch line becomes a mix line
            // with its CalculatedAmount as ComponentAmount, and the agitator speeds, alternative
            // and last intake figures are copied from the stored mix. totalAmount is the sum of
            // the amounts taken.
            Mixes newMix = new Mixes();
            Mixes dbmix = null;
            MixesConsistOf newMIxesConsistOf = null;
            BatchConsistOf tempBatchConsistOf = null;
            MixesConsistOf newtempMIxesConsistOf = null;
            totalAmount = 0;
            // The stored mix is the order's single mix or, when that id is zero, its first
            // multiphase mix.
            if (orderBatch.FK_ifMix_ID != 0)
            {
                dbmix = (Mixes)MixesHolder.Instance.getMixes(orderBatch.FK_ifMix_ID).EntityObject;
            }
            else if (orderBatch.IfMixID1 != 0)
            {
                dbmix = (Mixes)MixesHolder.Instance.getMixes(orderBatch.IfMixID1).EntityObject;
            }
            if (dbmix != null)
            {
                IDictionaryEnumerator e = orderBatch.BatchConsistOfHT.GetEnumerator();
                // When all groups are fed, every line is taken. Otherwise a line is taken only if
                // its component's group matches, or if the component cannot be read.
                while (e.MoveNext())
                {
                    tempBatchConsistOf = (BatchConsistOf)e.Value;
                    if (m_mixIntake.IntakeComponentGroup == INTAKE_COMPONENT_GROUP.ALLGROUPS)
                    {
                        totalAmount += tempBatchConsistOf.CalculatedAmount;

                        newMIxesConsistOf = new MixesConsistOf();
                        // The stored mix's line is read by component id without a check, so each
                        // order component needs a line in that mix.
                        newMIxesConsistOf.Id = ((MixesConsistOf)dbmix.MixesConsistOfHT[tempBatchConsistOf.FK_Component_ID]).Id;
                        newMIxesConsistOf.ComponentAmount = tempBatchConsistOf.CalculatedAmount;
                        newMIxesConsistOf.FK_Component_ID = tempBatchConsistOf.FK_Component_ID;
                        newMIxesConsistOf.DigitalAgitatorSpeed = ((MixesConsistOf)dbmix.MixesConsistOfHT[tempBatchConsistOf.FK_Component_ID]).DigitalAgitatorSpeed;
                        newMIxesConsistOf.AnalogAgitatorSpeed = ((MixesConsistOf)dbmix.MixesConsistOfHT[tempBatchConsistOf.FK_Component_ID]).AnalogAgitatorSpeed;
                        newMIxesConsistOf.AlternativeComponentId = ((MixesConsistOf)dbmix.MixesConsistOfHT[tempBatchConsistOf.FK_Component_ID]).AlternativeComponentId;
                        newMIxesConsistOf.FK_Mixes_ID = dbmix.MixId;
                        newMIxesConsistOf.LastIntakeCalculatedKg = ((MixesConsistOf)dbmix.MixesConsistOfHT[tempBatchConsistOf.FK_Component_ID]).LastIntakeCalculatedKg;
                        newMIxesConsistOf.LastIntakeActualKg = ((MixesConsistOf)dbmix.MixesConsistOfHT[tempBatchConsistOf.FK_Component_ID]).LastIntakeActualKg;
                        newMix.MixesConsistOfHT.Add(newMIxesConsistOf.FK_Component_ID, newMIxesConsistOf);
                    }
                    else
                    {
                        Result componentResult = ComponentHolder.Instance.getComponent(tempBatchConsistOf.FK_Component_ID);
                        Component mixComponent = null;
                        if (componentResult.Succeed)
                        {
                            mixComponent = (Component)componentResult.EntityObject;
                            if ((int)mixComponent.ComponentGroup == (int)m_mixIntake.IntakeComponentGroup)
                            {

                                totalAmount += tempBatchConsistOf.CalculatedAmount;

                                newMIxesConsistOf = new MixesConsistOf();
                                newMIxesConsistOf.Id = ((MixesConsistOf)dbmix.MixesConsistOfHT[tempBatchConsistOf.FK_Component_ID]).Id;
                                newMIxesConsistOf.ComponentAmount = tempBatchConsistOf.CalculatedAmount;
                                newMIxesConsistOf.FK_Component_ID = tempBatchConsistOf.FK_Component_ID;
                                newMIxesConsistOf.DigitalAgitatorSpeed = ((MixesConsistOf)dbmix.MixesConsistOfHT[tempBatchConsistOf.FK_Component_ID]).DigitalAgitatorSpeed;
                                newMIxesConsistOf.AnalogAgitatorSpeed = ((MixesConsistOf)dbmix.MixesConsistOfHT[tempBatchConsistOf.FK_Component_ID]).AnalogAgitatorSpeed;
                                newMIxesConsistOf.AlternativeComponentId = ((MixesConsistOf)dbmix.MixesConsistOfHT[tempBatchConsistOf.FK_Component_ID]).AlternativeComponentId;
                                newMIxesConsistOf.FK_Mixes_ID = dbmix.MixId;
                                newMIxesConsistOf.LastIntakeCalculatedKg = ((MixesConsistOf)dbmix.MixesConsistOfHT[tempBatchConsistOf.FK_Component_ID]).LastIntakeCalculatedKg;
                                newMIxesConsistOf.LastIntakeActualKg = ((MixesConsistOf)dbmix.MixesConsistOfHT[tempBatchConsistOf.FK_Component_ID]).LastIntakeActualKg;
                                newMix.MixesConsistOfHT.Add(newMIxesConsistOf.FK_Component_ID, newMIxesConsistOf);

                                System.Console.WriteLine("Component no. " + newMIxesConsistOf.FK_Component_ID + " included in calculation");
                            }
                            else
                            {
                                System.Console.WriteLine("Component no. " + mixComponent.Id + " excluded from calculation");
                            }
                        }
                        else
                        {
                            // When the component lookup fails, the line is taken and counted just
                            // as for all groups.
                            totalAmount += tempBatchConsistOf.CalculatedAmount;

                            newMIxesConsistOf = new MixesConsistOf();
                            newMIxesConsistOf.Id = ((MixesConsistOf)dbmix.MixesConsistOfHT[tempBatchConsistOf.FK_Component_ID]).Id;
                            newMIxesConsistOf.ComponentAmount = tempBatchConsistOf.CalculatedAmount;
                            newMIxesConsistOf.FK_Component_ID = tempBatchConsistOf.FK_Component_ID;
                            newMIxesConsistOf.DigitalAgitatorSpeed = ((MixesConsistOf)dbmix.MixesConsistOfHT[tempBatchConsistOf.FK_Component_ID]).DigitalAgitatorSpeed;
                            newMIxesConsistOf.AnalogAgitatorSpeed = ((MixesConsistOf)dbmix.MixesConsistOfHT[tempBatchConsistOf.FK_Component_ID]).AnalogAgitatorSpeed;
                            newMIxesConsistOf.AlternativeComponentId = ((MixesConsistOf)dbmix.MixesConsistOfHT[tempBatchConsistOf.FK_Component_ID]).AlternativeComponentId;
                            newMIxesConsistOf.FK_Mixes_ID = dbmix.MixId;
                            newMIxesConsistOf.LastIntakeCalculatedKg = ((MixesConsistOf)dbmix.MixesConsistOfHT[tempBatchConsistOf.FK_Component_ID]).LastIntakeCalculatedKg;
                            newMIxesConsistOf.LastIntakeActualKg = ((MixesConsistOf)dbmix.MixesConsistOfHT[tempBatchConsistOf.FK_Component_ID]).LastIntakeActualKg;
                            newMix.MixesConsistOfHT.Add(newMIxesConsistOf.FK_Component_ID, newMIxesConsistOf);
                        }
                    }

                }


            }
            // Adding the components that is in the mix, but not in the order - they are not to be ordered. 
            // There for the Agitator Speed, Alternative and amount should be inherited from the mixtures, with the amount to zero
            foreach (MixesConsistOf dbMco in dbmix.MixesConsistOfHT.Values)
            {
                if (!newMix.MixesConsistOfHT.ContainsKey(dbMco.FK_Component_ID))
                {
                    newtempMIxesConsistOf = dbMco.clone();
                    newtempMIxesConsistOf.ComponentAmount = 0;
                    newMix.MixesConsistOfHT.Add(newtempMIxesConsistOf.FK_Component_ID, newtempMIxesConsistOf);
                }
            }
            // The returned mix keeps the default MixId; execute and reStartIntake set it from the
            // order batch afterwards.
            return newMix;
        }

        /// <summary>
        /// Calling this method will get the batch of the order that is to be used.
        /// </summary>
        /// <returns>Batch of the order that is now under execution.</returns>
        private Batch prepareOrder()
        {
            Batch orderBatch = null;
            Result res = null;
            // Records the order id in the state without saving it, then loads the order's batch by
            // its mix batch id. A failed lookup throws DataValidatingException, which the callers
            // turn into a hard alarm.
            if (m_activeLogOrder != null)
            {
                PersistentIntakeOrderId = m_activeLogOrder.Id;
                if ((res = BatchHolder.Instance.getBatchFromMixesBatchHT(m_activeLogOrder.IfMixesId)).Succeed)
                {
                    orderBatch = (Batch)res.EntityObject;
                }
                else
                {
                    throw new DataValidatingException("The order batch was missing :-(", null, "MixIntake_BW");
                }
                // m_scale is taken from the order's own ScaleId.
                if (orderBatch != null)
                {
                    m_scale = (Scale)ScaleHolder.Instance.getScale(m_activeLogOrder.ScaleId).EntityObject;
                }
            }
            else
            {
                // Without an active order, the intake's own scale is loaded and null is returned.
                m_scale = (Scale)ScaleHolder.Instance.getScale(m_mixIntake.ScaleId).EntityObject;
            }
            return orderBatch;
        }


        /// <summary>
        /// This method is set to count the number of seconds the component preparation has active
        /// </summary>
        /// <param name="state"></param>
        private void updatePrepComponentTime(object state)
        {
            // Runs on a thread-pool thread once a second; the feeding loop reads the counter as
            // seconds of preparation so far.
            m_timeGoneSincePrepStart++;
        }
        /// <summary>
        /// Creating an IO message to start all preparation equipment.
        /// </summary>
        /// <param name="decompositionBatch">The Batch that is to be decomposed and fed.</param>
        /// <returns>The IO message.</returns>
        private IOMsg createIOMsgForStartingAllPreperationEquipment(Batch decompositionBatch)
        {
            // Builds one IO message that sets the preparation output of each component left in the
            // batch, using the batch keys as component ids.
            IOMsg prepIomsg = new IOMsg();
            IODataMessage ioDataMessage = null;
            IDictionaryEnumerator msgEnumerator = null;
            Component tempComponent = null;

            msgEnumerator = decompositionBatch.BatchConsistOfHT.GetEnumerator();
            while (msgEnumerator.MoveNext())
            {
                tempComponent = (Component)ComponentHolder.Instance.getComponent((int)msgEnumerator.Key).EntityObject;
                // Remove already prepared components when reset has been pushed.
                if (PersistentCurrentPrimaryComponent == 0 || tempComponent.Id >= PersistentCurrentPrimaryComponent)
                {
                    ioDataMessage = new IODataMessage();
                    ioDataMessage.LogicalId = tempComponent.LogicIOPrepComponentOut;
                    // The logical output is mapped to a physical id. Only outputs whose value is 0
                    // after the mapping are set to ON and added, so an output already on is not
                    // sent again.
                    ioDataMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(ioDataMessage);
                    ioDataMessage.IoMessageType = IO_MESSAGE_TYPE.BITSET;
                    // Make sure that the command isn't added if its already is set. 
                    // This happens if the mix intake is calculated for 1 component, and the remote PC is only used for emptying.
                    if (ioDataMessage.TheValue == 0)
                    {
                        ioDataMessage.TheValue = (int)IOOM_VALUE.ON; //Put equipment on
                        prepIomsg.addDataMessage(ioDataMessage);
                    }
                }
            }

            return prepIomsg;
        }
        /// <summary>
        /// Adding the keys (Component ids) to the Arraylist
        /// </summary>
        /// <param name="batchPart">Hastable with Keys to the batch</param>
        /// <returns>Arraylist with Keys to the task</returns>
        private ArrayList addKeysToArrayList(Hashtable batchPart)
        {
            // Hashtable keys come out in no set order. Copying them into a list and sorting it
            // makes the feeding order ascending by the int component ids.
            IDictionaryEnumerator dictEnumerator = null;
            ArrayList keyList = new ArrayList();
            dictEnumerator = batchPart.GetEnumerator();
            while (dictEnumerator.MoveNext())
            {
                keyList.Add(dictEnumerator.Key);
            }
            keyList.Sort();
            return keyList;
        }

        /// <summary>
        /// Creates a hardalarm object and returns it.
        /// </summary>
        /// <param name="hardAlarmDescription">Description of the Hardalarm</param>
        /// <param name="hardAlarmType">Type of the Hardalarm</param>
        /// <param name="scaleId">Scale id</param>
        /// <param name="int1">integer 1</param>
        /// <param name="int2">integer 2</param>
        /// <param name="int3">integer 3</param>
        /// <param name="string1">string 1</param>
        /// <param name="enum1">Enumeration</param>
        /// <returns> The generated hardalarm object</returns>
        private HardAlarm createHardAlarmObject(HARD_ALARM_DESCRIPTION hardAlarmDescription, HARD_ALARM_TYPE hardAlarmType, int scaleId, int int1, int int2, int int3, string string1, HARD_ALARM_DESCRIPTION_ENUM enum1)
        {
            // New alarms are OPEN and carry both wall-clock time and program time. Callers use the
            // three ints and the string for details such as a component or PC id.
            HardAlarm hardAlarmObject = new HardAlarm()
            {
                ActualTime = DateTime.Now,
                AlarmDescription = hardAlarmDescription,
                AlarmStatus = HARD_ALARM_STATUS.OPEN,
                AlarmType = hardAlarmType,
                ProgramTime = ProgramClock.Instance.getTime(),
                ScaleId = scaleId,
                Int1 = int1,
                Int2 = int2,
                Int3 = int3,
                String1 = string1,
                Enum1 = enum1
            };

            return hardAlarmObject;
        }

        /// <summary>
        /// Create a SoftAlarm object identifying what part of the programline that throws the alarm
        /// </summary>
        /// <param name="softAlarmCode">The Identification</param>
        /// <param name="componentId">Componentid</param>
        /// <param name="siloId">Siloid</param>
        /// <returns>The generated softalarm object</returns>
        private SoftAlarm createSoftAlarmObject(SOFT_ALARM_CODE softAlarmCode, int componentId, int siloId)
        {
            // The soft alarm names this line by process, step and scale, with the component in
            // Int1 and the silo in Int2. m_scale must already be set when this is called.
            return new SoftAlarm()
            {
                AlarmCode = softAlarmCode,
                AlarmProgramTime = ProgramClock.Instance.getTime(),
                AlarmStatus = SOFT_ALARM_STATUS.OPEN,
                AlarmTime = DateTime.Now,
                ProgramLineType = ProgramLineType.MIX_INTAKE,
                ProgramProcessNo = m_mixIntake.FK_ProgramProcess_Number,
                ScaleId = m_scale.Id,
                StepNo = m_mixIntake.StepNumber,
                Int1 = componentId,
                Int2 = siloId
            };
        }

        /// <summary>
        /// Function list for the ProgramLineInterface
        /// </summary>
        public void stopExecuting()
        {
            try
            {
                // The mix intake is looked up again from the stored process and step, so this
                // works from the persistent state alone. Clearing m_shouldBeRunning ends the
                // feeding loop at its next check, and both children are told to stop, each created
                // first if absent.
                ProgramProcess pp = (ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(PersistentProgramProcessNumber).EntityObject;
                m_mixIntake = (MixIntake)pp.ProgramLineHT[PersistentStepNumber];
                m_shouldBeRunning = false;
                m_componentExec = m_componentExec != null ? m_componentExec : new ComponentIntakeExec_BW();
                m_componentExec.stopExecuting();
                m_remoteComponentExec = m_remoteComponentExec != null ? m_remoteComponentExec : new RemoteIntake_BW(PersistentProgramLineStateObject, m_mixIntake);
                m_remoteComponentExec.stopExecuting();
            }
            catch(Exception e)
            {
                // Errors are logged and not rethrown, so a stop never throws to its caller.
                LogToFile.Instance.logALineToFile("Error: " + e.Message + e.StackTrace, true);
                
            }
        }
        public void resumeExecuting()
        {
            // Sets the run flag and clears the kept hard alarm, then restarts the intake on a new
            // thread, so the caller returns at once. reStartIntake uses the stored state to skip
            // what was already fed.
            ProgramProcess pp = (ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(PersistentProgramProcessNumber).EntityObject;
            m_mixIntake = (MixIntake)pp.ProgramLineHT[PersistentStepNumber];
            m_shouldBeRunning = true;
            m_hardAlarm = null;
            new Thread(new ThreadStart(reStartIntake)).Start();
        }


        /// <summary>
        /// Will reset the workflow, if it is running
        /// Resetting also means clean any leftovers from 
        /// a run. Theese are components, timers and eventlisteners.
        /// </summary>
        public void reset()
        {
            // Setting both flags makes the feeding loop break and the finishing steps be skipped,
            // whichever run is active. Both children are then reset.
            ProgramProcess pp = (ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(PersistentProgramProcessNumber).EntityObject;
            m_mixIntake = (MixIntake)pp.ProgramLineHT[PersistentStepNumber];
            m_shouldBeRunning = false;
            m_wasReset = true;
            m_componentExec.reset();
            m_remoteComponentExec = m_remoteComponentExec != null ? m_remoteComponentExec : new RemoteIntake_BW(PersistentProgramLineStateObject, m_mixIntake);
            m_remoteComponentExec.reset();
        }

        /// <summary>
        /// Function to resume after breakdown  
        /// </summary>
        /// <param name="oldstate">Oldstate variables to resume from.</param>
        public void resumeAfterBreakdown(PersistentProgramLineState oldstate)
        {
            // Takes over the saved state, finds the mix intake through it and hands the same state
            // to both children. It does not start feeding itself; a later resumeExecuting does
            // that.
            PersistentProgramLineStateObject = oldstate;
            ProgramProcess pp = (ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(PersistentProgramProcessNumber).EntityObject;

            m_mixIntake = (MixIntake)pp.ProgramLineHT[PersistentStepNumber];
            m_componentExec = m_componentExec != null ? m_componentExec : new ComponentIntakeExec_BW();
            m_componentExec.resumeAfterBreakdown(oldstate);

            m_remoteComponentExec = m_remoteComponentExec != null ? m_remoteComponentExec : new RemoteIntake_BW(PersistentProgramLineStateObject, m_mixIntake);
            m_remoteComponentExec.resumeAfterBreakdown(oldstate);

            // The run's start time becomes the time of this resume.
            m_started = DateTime.Now;
        }
        /// <summary>
        /// Function soft alarm
        /// </summary>
        /// <param name="softAlarm"></param>
        public void softAlarm(Lanrarex.Ixvario.PDBServer.BusinessEntities.SoftAlarm softAlarm)
        {
            // The lines ending in 1 and -1 mark entry to and exit from this handler in the
            // delegate log. The exit line is also written on failure, before the exception is
            // rethrown to the caller.
            try
            {
                LogToFile.Instance.logALineToFile("del;AO_sa;bwMixIn;1", false, EXTENDED_LOGGING.DELEGATES);
                ProgramProcess pp = (ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(PersistentProgramProcessNumber).EntityObject;
                m_mixIntake = (MixIntake)pp.ProgramLineHT[PersistentStepNumber];
                m_componentExec = m_componentExec != null ? m_componentExec : new ComponentIntakeExec_BW();
                // The alarm goes to the local child first and then to the remote one. An exception
                // from the first skips the second.
                m_componentExec.softAlarm(softAlarm);
                m_remoteComponentExec = m_remoteComponentExec != null ? m_remoteComponentExec : new RemoteIntake_BW(PersistentProgramLineStateObject, m_mixIntake);
                m_remoteComponentExec.softAlarm(softAlarm);
                LogToFile.Instance.logALineToFile("del;AO_sa;bwMixIn;-1", false, EXTENDED_LOGGING.DELEGATES);
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("softAlarm: " + e.Message + e.StackTrace, false);
                LogToFile.Instance.logALineToFile("del;AO_sa;bwMixIn;-1", false, EXTENDED_LOGGING.DELEGATES);
                throw;
            }

        }
        /// <summary>
        /// Function for hard alarm
        /// </summary>
        /// <param name="hardAlarm"></param>
        public void hardAlarm(HardAlarm hardAlarm)
        {
            // Unlike softAlarm, this clears m_shouldBeRunning before forwarding, so the feeding
            // loop stops at its next check.
            try
            {
                LogToFile.Instance.logALineToFile("del;AO_ha;bwMixIn;1", false, EXTENDED_LOGGING.DELEGATES);
                ProgramProcess pp = (ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(PersistentProgramProcessNumber).EntityObject;
                m_mixIntake = (MixIntake)pp.ProgramLineHT[PersistentStepNumber];
                m_componentExec = m_componentExec != null ? m_componentExec : new ComponentIntakeExec_BW();
                m_shouldBeRunning = false;
                m_componentExec.hardAlarm(hardAlarm);
                m_remoteComponentExec = m_remoteComponentExec != null ? m_remoteComponentExec : new RemoteIntake_BW(PersistentProgramLineStateObject, m_mixIntake);
                m_remoteComponentExec.hardAlarm(hardAlarm);
                LogToFile.Instance.logALineToFile("del;AO_ha;bwMixIn;-1", false, EXTENDED_LOGGING.DELEGATES);
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("hardAlarm: " + e.Message + e.StackTrace, false);
                LogToFile.Instance.logALineToFile("del;AO_ha;bwMixIn;-1", false, EXTENDED_LOGGING.DELEGATES);
                throw;
            }

        }

        /// <summary>
        /// Support for reset of the hard alarm that were thrown.
        /// </summary>
        /// <param name="hardAlarm">The hardalarm that were thrown</param>
        public void hardAlarmReset(HardAlarm hardAlarm)
        {
            // Sets the run flag again and keeps the alarm, then forwards the reset to both
            // children. It does not restart feeding itself.
            try
            {
                LogToFile.Instance.logALineToFile("del;AO_hr;bwMixIn;1", false, EXTENDED_LOGGING.DELEGATES);
                ProgramProcess pp = (ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(PersistentProgramProcessNumber).EntityObject;
                m_mixIntake = (MixIntake)pp.ProgramLineHT[PersistentStepNumber];
                m_shouldBeRunning = true;
                m_hardAlarm = hardAlarm;
                m_componentExec = m_componentExec != null ? m_componentExec : new ComponentIntakeExec_BW();
                m_componentExec.hardAlarmReset(hardAlarm);
                m_remoteComponentExec = m_remoteComponentExec != null ? m_remoteComponentExec : new RemoteIntake_BW(PersistentProgramLineStateObject, m_mixIntake);
                m_remoteComponentExec.hardAlarmReset(hardAlarm);
                LogToFile.Instance.logALineToFile("del;AO_hr;bwMixIn;-1", false, EXTENDED_LOGGING.DELEGATES);
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("hardAlarmReset: " + e.Message + e.StackTrace, false);
                LogToFile.Instance.logALineToFile("del;AO_hr;bwMixIn;-1", false, EXTENDED_LOGGING.DELEGATES);
                throw;
            }

        }

        /// <summary>
        /// Support for softalarm.
        /// </summary>
        /// <param name="softAlarm">The gotten softalarm.</param>
        public void softAlarmReset(SoftAlarm softAlarm)
        {
            try
            {
                // Forwards to both children, creating each first if needed. The remote child is
                // then built with the m_mixIntake currently held, without looking it up again.
                m_componentExec = m_componentExec != null ? m_componentExec : new ComponentIntakeExec_BW();
                m_componentExec.softAlarmReset(softAlarm);
                m_remoteComponentExec = m_remoteComponentExec != null ? m_remoteComponentExec : new RemoteIntake_BW(PersistentProgramLineStateObject, m_mixIntake);
                m_remoteComponentExec.softAlarmReset(softAlarm);
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile("softAlarmReset: " + e.Message + e.StackTrace, false);
                throw;
            }
        }
        /// <summary>
        /// Support for setpoint
        /// </summary>
        /// <param name="setPoint"></param>
        public void setPointChanged(int setPoint)
        {
            // Only the local child receives setpoint changes.
            m_componentExec = m_componentExec != null ? m_componentExec : new ComponentIntakeExec_BW();
            m_componentExec.setPointChanged(setPoint);

        }
        /// <summary>
        /// Getting the setpoint - the number indicating what is happening
        /// </summary>
        /// <returns>Number of what is happening</returns>
        public int getSetPoint()
        {
            // Returns 0 before any local child exists, otherwise the local child's setpoint.
            if (m_componentExec == null)
            {
                return 0;
            }
            else
            {
                return m_componentExec.getSetPoint();
            }
        }

        /// <summary>
        /// Creates the synchronize HT, that says which component that is from which PC machine. The one that 
        /// is running the calculation has created a batch with the BatchConsistOf filled out only with
        /// component ids, nothing else.
        /// </summary>
        /// <param name="mixId">The id of the mix that should be used for calculation</param>
        /// <param name="penId">PenId from which the calculation is to be done</param>
        /// <param name="toPenId">PenId to which the calculation is to be done</param>
        /// <param name="remoteLMPc">The id of the remote LM PC</param>
        /// <returns>Hashtable containing a batch for each PC</returns>
        private Hashtable CreateSynchronizeHT(int mixId, int penId, int toPenId, int remoteLMPc)
        {
            // Groups the components of the mix, or of both multiphase mixes, by the PC that must
            // supply them. Lines with a positive amount and a liquid-mineral type go to the remote
            // LM PC; those whose silo belongs to another PC go to that PC; all others are left
            // out. Each chosen component is checked by checkComponent, which can stop the line.
            Hashtable componentSearchHt = new Hashtable();
            Batch tempBatch = null;
            MixesConsistOf mixesconsistof = null;
            BatchConsistOf batchconsistof = null;
            Component component = null;
            Mixes usedMixes = null, usedMixes2 = null;
            IDictionaryEnumerator mixesConsistOfEnumerator = null;
            // Kept across loop passes and set only for components with a silo; the PcId test reads
            // it only after FK_Silo_ID is found positive.
            Silo componentSilo = null;

            int pcId = 0;

            switch (m_mixIntake.IntakeMix)
            {
                case INTAKE_MIX.REGULAR:
                    // The Mixes is found
                    usedMixes = (Mixes)MixesHolder.Instance.getMixes(mixId).EntityObject;
                    mixesConsistOfEnumerator = usedMixes.MixesConsistOfHT.GetEnumerator();
                    while (mixesConsistOfEnumerator.MoveNext())
                    {
                        mixesconsistof = (MixesConsistOf)mixesConsistOfEnumerator.Value;
                        component = (Component)ComponentHolder.Instance.getComponent(mixesconsistof.FK_Component_ID).EntityObject;

                        if (component.FK_Silo_ID != 0)
                        {
                            componentSilo = (Silo)SiloHolder.Instance.getSilo(component.FK_Silo_ID).EntityObject;
                        }
                        // Liquid-mineral types are tested first, so they go to the remote LM PC
                        // even when their silo belongs to another PC.
                        if (mixesconsistof.ComponentAmount > 0 && (component.ComponentType == COMPONENT_TYPE.PRELIQUIDMINERAL ||
                                component.ComponentType == COMPONENT_TYPE.PROSESSLIQUIDMINERAL ||
                                component.ComponentType == COMPONENT_TYPE.ADDITION ||
                                component.ComponentType == COMPONENT_TYPE.PREMIX ||
                                component.ComponentType == COMPONENT_TYPE.WATER ||
                                component.ComponentType == COMPONENT_TYPE.CULTURE ||
                                component.ComponentType == COMPONENT_TYPE.ENZYME ||
                                component.ComponentType == COMPONENT_TYPE.LIQUIDMIXEQUIPMENT ||
                                component.ComponentType == COMPONENT_TYPE.MEDICINE ||
                                component.ComponentType == COMPONENT_TYPE.ACID))
                        {
                            pcId = remoteLMPc;

                            checkComponent(component.Id, component.FK_Silo_ID);
                        }
                        else if (mixesconsistof.ComponentAmount > 0 && component.FK_Silo_ID > 0 && componentSilo.PcId > 0 && componentSilo.PcId != ProcessControllerHolder.Instance.ThisMachine.Id)
                        {
                            pcId = componentSilo.PcId;
                            checkComponent(component.Id, component.FK_Silo_ID);
                        }
                        else
                        {
                            // pcId 0 means the component is fed locally and is added to no PC's
                            // batch.
                            pcId = 0;
                        }

                        // Each PC gets one batch whose lines carry only a component id, and a
                        // component already present is not added twice. For example, remote LM PC
                        // 4 and a silo on PC 2 give keys 4 and 2.
                        if (pcId > 0)
                        {
                            if (componentSearchHt.ContainsKey(pcId))
                            {
                                Console.WriteLine("Component in: " + component.Id);
                                tempBatch = (Batch)componentSearchHt[pcId];
                                batchconsistof = new BatchConsistOf();
                                batchconsistof.FK_Component_ID = component.Id;
                                if (!tempBatch.BatchConsistOfHT.ContainsKey(component.Id))
                                {
                                    tempBatch.BatchConsistOfHT.Add(component.Id, batchconsistof);
                                }
                            }
                            else
                            {
                                Console.WriteLine("Component in: " + component.Id);
                                tempBatch = new Batch();
                                batchconsistof = new BatchConsistOf();
                                batchconsistof.FK_Component_ID = component.Id;
                                tempBatch.BatchConsistOfHT.Add(component.Id, batchconsistof);
                                componentSearchHt.Add(pcId, tempBatch);
                            }
                        }
                    }
                    break;

                case INTAKE_MIX.MULTIPHASE:

                    // Multiphase takes its two mixes from the pen range and groups each in turn. A
                    // component found in both mixes appears once per PC.
                    MixFunctions.Instance.determineTheMPMix(penId,
                        toPenId, out usedMixes,
                        out usedMixes2);

                    if (usedMixes != null)
                    {
                        mixesConsistOfEnumerator = usedMixes.MixesConsistOfHT.GetEnumerator();
                        while (mixesConsistOfEnumerator.MoveNext())
                        {
                            mixesconsistof = (MixesConsistOf)mixesConsistOfEnumerator.Value;
                            component = (Component)ComponentHolder.Instance.getComponent(mixesconsistof.FK_Component_ID).EntityObject;

                            if (component.FK_Silo_ID != 0)
                            {
                                componentSilo = (Silo)SiloHolder.Instance.getSilo(component.FK_Silo_ID).EntityObject;
                            }
                            if (mixesconsistof.ComponentAmount > 0 && (component.ComponentType == COMPONENT_TYPE.PRELIQUIDMINERAL ||
                                    component.ComponentType == COMPONENT_TYPE.PROSESSLIQUIDMINERAL ||
                                    component.ComponentType == COMPONENT_TYPE.ADDITION ||
                                    component.ComponentType == COMPONENT_TYPE.PREMIX ||
                                    component.ComponentType == COMPONENT_TYPE.WATER ||
                                    component.ComponentType == COMPONENT_TYPE.CULTURE ||
                                    component.ComponentType == COMPONENT_TYPE.ENZYME ||
                                    component.ComponentType == COMPONENT_TYPE.LIQUIDMIXEQUIPMENT ||
                                    component.ComponentType == COMPONENT_TYPE.MEDICINE ||
                                    component.ComponentType == COMPONENT_TYPE.ACID))
                            {
                                pcId = remoteLMPc;

                                checkComponent(component.Id, component.FK_Silo_ID);
                            }
                            else if (mixesconsistof.ComponentAmount > 0 && component.FK_Silo_ID > 0 && componentSilo.PcId > 0 && componentSilo.PcId != ProcessControllerHolder.Instance.ThisMachine.Id)
                            {
                                pcId = componentSilo.PcId;
                                checkComponent(component.Id, component.FK_Silo_ID);
                            }
                            else
                            {
                                pcId = 0;
                            }

                            if (pcId > 0)
                            {
                                if (componentSearchHt.ContainsKey(pcId))
                                {
                                    Console.WriteLine("Component in: " + component.Id);
                                    tempBatch = (Batch)componentSearchHt[pcId];
                                    batchconsistof = new BatchConsistOf();
                                    batchconsistof.FK_Component_ID = component.Id;
                                    if (!tempBatch.BatchConsistOfHT.ContainsKey(component.Id))
                                    {
                                        tempBatch.BatchConsistOfHT.Add(component.Id, batchconsistof);
                                    }

                                }
                                else
                                {
                                    Console.WriteLine("Component in: " + component.Id);
                                    tempBatch = new Batch();
                                    batchconsistof = new BatchConsistOf();
                                    batchconsistof.FK_Component_ID = component.Id;
                                    tempBatch.BatchConsistOfHT.Add(component.Id, batchconsistof);
                                    componentSearchHt.Add(pcId, tempBatch);
                                }
                            }
                        }
                    }

                    if (usedMixes2 != null)
                    {
                        mixesConsistOfEnumerator = usedMixes2.MixesConsistOfHT.GetEnumerator();
                        while (mixesConsistOfEnumerator.MoveNext())
                        {
                            mixesconsistof = (MixesConsistOf)mixesConsistOfEnumerator.Value;
                            component = (Component)ComponentHolder.Instance.getComponent(mixesconsistof.FK_Component_ID).EntityObject;


                            if (component.FK_Silo_ID != 0)
                            {
                                componentSilo = (Silo)SiloHolder.Instance.getSilo(component.FK_Silo_ID).EntityObject;
                            }
                            if (mixesconsistof.ComponentAmount > 0 && (component.ComponentType == COMPONENT_TYPE.PRELIQUIDMINERAL ||
                                    component.ComponentType == COMPONENT_TYPE.PROSESSLIQUIDMINERAL ||
                                    component.ComponentType == COMPONENT_TYPE.ADDITION ||
                                    component.ComponentType == COMPONENT_TYPE.PREMIX ||
                                    component.ComponentType == COMPONENT_TYPE.WATER ||
                                    component.ComponentType == COMPONENT_TYPE.CULTURE ||
                                    component.ComponentType == COMPONENT_TYPE.ENZYME ||
                                    component.ComponentType == COMPONENT_TYPE.LIQUIDMIXEQUIPMENT ||
                                    component.ComponentType == COMPONENT_TYPE.MEDICINE ||
                                    component.ComponentType == COMPONENT_TYPE.ACID))
                            {
                                pcId = remoteLMPc;

                                checkComponent(component.Id, component.FK_Silo_ID);
                            }
                            else if (mixesconsistof.ComponentAmount > 0 && component.FK_Silo_ID > 0 && componentSilo.PcId > 0 && componentSilo.PcId != ProcessControllerHolder.Instance.ThisMachine.Id)
                            {
                                pcId = componentSilo.PcId;
                                checkComponent(component.Id, component.FK_Silo_ID);
                            }
                            else
                            {
                                pcId = 0;
                            }

                            if (pcId > 0)
                            {
                                if (componentSearchHt.ContainsKey(pcId))
                                {
                                    Console.WriteLine("Component in: " + component.Id);
                                    tempBatch = (Batch)componentSearchHt[pcId];
                                    batchconsistof = new BatchConsistOf();
                                    batchconsistof.FK_Component_ID = component.Id;
                                    if (!tempBatch.BatchConsistOfHT.ContainsKey(component.Id))
                                    {
                                        tempBatch.BatchConsistOfHT.Add(component.Id, batchconsistof);
                                    }
                                }
                                else
                                {
                                    Console.WriteLine("Component in: " + component.Id);
                                    tempBatch = new Batch();
                                    batchconsistof = new BatchConsistOf();
                                    batchconsistof.FK_Component_ID = component.Id;
                                    tempBatch.BatchConsistOfHT.Add(component.Id, batchconsistof);
                                    componentSearchHt.Add(pcId, tempBatch);
                                }
                            }
                        }
                    }
                    break;

                // Dynamic intakes use the configured mixture, as regular ones do.
                case INTAKE_MIX.DYNAMIC:
                    // The Mixes is found
                    usedMixes = (Mixes)MixesHolder.Instance.getMixes(mixId).EntityObject;
                    mixesConsistOfEnumerator = usedMixes.MixesConsistOfHT.GetEnumerator();
                    while (mixesConsistOfEnumerator.MoveNext())
                    {
                        mixesconsistof = (MixesConsistOf)mixesConsistOfEnumerator.Value;
                        component = (Component)ComponentHolder.Instance.getComponent(mixesconsistof.FK_Component_ID).EntityObject;

                        if (component.FK_Silo_ID != 0)
                        {
                            componentSilo = (Silo)SiloHolder.Instance.getSilo(component.FK_Silo_ID).EntityObject;
                        }
                        if (mixesconsistof.ComponentAmount > 0 && (component.ComponentType == COMPONENT_TYPE.PRELIQUIDMINERAL ||
                                component.ComponentType == COMPONENT_TYPE.PROSESSLIQUIDMINERAL ||
                                component.ComponentType == COMPONENT_TYPE.ADDITION ||
                                component.ComponentType == COMPONENT_TYPE.PREMIX ||
                                component.ComponentType == COMPONENT_TYPE.WATER ||
                                component.ComponentType == COMPONENT_TYPE.CULTURE ||
                                component.ComponentType == COMPONENT_TYPE.ENZYME ||
                                component.ComponentType == COMPONENT_TYPE.LIQUIDMIXEQUIPMENT ||
                                component.ComponentType == COMPONENT_TYPE.MEDICINE ||
                                component.ComponentType == COMPONENT_TYPE.ACID))
                        {
                            pcId = remoteLMPc;

                            checkComponent(component.Id, component.FK_Silo_ID);
                        }
                        else if (mixesconsistof.ComponentAmount > 0 && component.FK_Silo_ID > 0 && componentSilo.PcId > 0 && componentSilo.PcId != ProcessControllerHolder.Instance.ThisMachine.Id)
                        {
                            pcId = componentSilo.PcId;
                            checkComponent(component.Id, component.FK_Silo_ID);
                        }
                        else
                        {
                            pcId = 0;
                        }

                        if (pcId > 0)
                        {
                            if (componentSearchHt.ContainsKey(pcId))
                            {
                                Console.WriteLine("Component in: " + component.Id);
                                tempBatch = (Batch)componentSearchHt[pcId];
                                batchconsistof = new BatchConsistOf();
                                batchconsistof.FK_Component_ID = component.Id;
                                if (!tempBatch.BatchConsistOfHT.ContainsKey(component.Id))
                                {
                                    tempBatch.BatchConsistOfHT.Add(component.Id, batchconsistof);
                                }
                            }
                            else
                            {
                                Console.WriteLine("Component in: " + component.Id);
                                tempBatch = new Batch();
                                batchconsistof = new BatchConsistOf();
                                batchconsistof.FK_Component_ID = component.Id;
                                tempBatch.BatchConsistOfHT.Add(component.Id, batchconsistof);
                                componentSearchHt.Add(pcId, tempBatch);
                            }
                        }
                    }
                    break;
                // Any other intake mix gives an empty table.
                default:
                    break;
            }

            return componentSearchHt;
        }

        /// <summary>
        /// Creates the synchronize HT, that says which component that is from which PC machine. The one that 
        /// is running the calculation has created a batch with the BatchConsistOf filled out only with
        /// component ids, nothing else.
        /// </summary>
        /// <param name="remoteMix">The mix created from the order</param>
        /// <param name="remoteLMPc">The id of the remote LM PC</param>
        /// <returns>Hashtable containing a batch for each PC</returns>
        private Hashtable CreateSynchronizeHTForOrder(Mixes remoteMix, int remoteLMPc)
        {
            // Same grouping as CreateSynchronizeHT, over the mix built from an order. Lines with
            // amount 0, such as mix components added by convertBatchToMIxes that were not ordered,
            // are left out.
            Hashtable componentSearchHt = new Hashtable();
            Batch tempBatch = null;
            MixesConsistOf mixesconsistof = null;
            BatchConsistOf batchconsistof = null;
            Component component = null;

            IDictionaryEnumerator mixesConsistOfEnumerator = null;
            Silo componentSilo = null;

            int pcId = 0;

            // The Mixes is found

            mixesConsistOfEnumerator = remoteMix.MixesConsistOfHT.GetEnumerator();
            while (mixesConsistOfEnumerator.MoveNext())
            {
                mixesconsistof = (MixesConsistOf)mixesConsistOfEnumerator.Value;

                component = (Component)ComponentHolder.Instance.getComponent(mixesconsistof.FK_Component_ID).EntityObject;

                if (component.FK_Silo_ID != 0)
                {
                    componentSilo = (Silo)SiloHolder.Instance.getSilo(component.FK_Silo_ID).EntityObject;
                }
                if (mixesconsistof.ComponentAmount > 0
                            && (component.ComponentType == COMPONENT_TYPE.PRELIQUIDMINERAL
                            || component.ComponentType == COMPONENT_TYPE.PROSESSLIQUIDMINERAL
                            || component.ComponentType == COMPONENT_TYPE.ADDITION
                            || component.ComponentType == COMPONENT_TYPE.PREMIX
                            || component.ComponentType == COMPONENT_TYPE.WATER
                            || component.ComponentType == COMPONENT_TYPE.CULTURE
                            || component.ComponentType == COMPONENT_TYPE.ENZYME
                            || component.ComponentType == COMPONENT_TYPE.LIQUIDMIXEQUIPMENT
                            || component.ComponentType == COMPONENT_TYPE.MEDICINE
                            || component.ComponentType == COMPONENT_TYPE.ACID))
                {
                    pcId = remoteLMPc;

                    checkComponent(component.Id, component.FK_Silo_ID);
                }
                else if (mixesconsistof.ComponentAmount > 0 && component.FK_Silo_ID > 0 && componentSilo.PcId > 0 && componentSilo.PcId != ProcessControllerHolder.Instance.ThisMachine.Id)
                {
                    pcId = componentSilo.PcId;
                    checkComponent(component.Id, component.FK_Silo_ID);
                }
                else
                {
                    pcId = 0;
                }

                if (pcId > 0)
                {
                    // No presence check is needed here: the mix table is keyed by component id, so
                    // each id comes once.
                    if (componentSearchHt.ContainsKey(pcId))
                    {
                        Console.WriteLine("Component in: " + component.Id);
                        tempBatch = (Batch)componentSearchHt[pcId];
                        batchconsistof = new BatchConsistOf();
                        batchconsistof.FK_Component_ID = component.Id;
                        tempBatch.BatchConsistOfHT.Add(component.Id, batchconsistof);
                    }
                    else
                    {
                        Console.WriteLine("Component in: " + component.Id);
                        tempBatch = new Batch();
                        batchconsistof = new BatchConsistOf();
                        batchconsistof.FK_Component_ID = component.Id;
                        tempBatch.BatchConsistOfHT.Add(component.Id, batchconsistof);
                        componentSearchHt.Add(pcId, tempBatch);
                    }
                }
            }

            return componentSearchHt;
        }

        /// <summary>
        /// Clears the last calculated amount and the actual intaken amount from a mix.
        /// </summary>
        /// <param name="mix">One of the imixes</param>
        /// <param name="imix1">The other imix</param>
        /// <param name="imix2">Another imix</param>
        /// <param name="clearActualIntake"></param>
        private void clearMixes(Mixes mix, int imix1, int imix2, bool clearActualIntake)
        {
            // Clears the last intake figures of the current mix and, when imix1 is positive and
            // found, of that mix as well.
            Result res = null;
            Mixes imix = null;
            // Finding the second ifmix
            if (imix1 > 0)
            {
                if ((res = MixesHolder.Instance.getMixes(imix1)).Succeed)
                {
                    imix = (Mixes)res.EntityObject;
                }
            }
            if (mix != null && mix.MixId > 0)
            {
                clearAMixes(mix, clearActualIntake);
            }
            if (imix != null && imix.MixId > 0)
            {
                clearAMixes(imix, clearActualIntake);
            }
        }


        /// <summary>
        /// Clear the lastintakecalculatedkg and the lastactualintakekg values for the mixes with a given mix id.
        /// </summary>
        ///<param name="usedMix">The used mix for the clearing</param>
        ///<param name="clearActualIntake">The clearing of lastIntakeActualKg - is true by default.</param>
        private void clearAMixes(Mixes usedMix, bool clearActualIntake)
        {
            // Reads the stored mix again and writes back, through clones, only lines with a
            // component id and a non-zero figure. The calculated kg is always cleared; the actual
            // kg only when asked. Writes are made with a client whose UserId is -1.
            MixesConsistOf relevantMixesConsistOf = null;
            ClientLogin client = new ClientLogin();
            client.UserId = -1;
            Mixes relevantUsedMix = (Mixes)MixesHolder.Instance.getMixes(usedMix.MixId).EntityObject;
            foreach (MixesConsistOf tempconsistof in relevantUsedMix.MixesConsistOfHT.Values)
            {
                relevantMixesConsistOf = tempconsistof.clone();
                if (relevantMixesConsistOf.FK_Component_ID > 0)
                {
                    if (relevantMixesConsistOf.LastIntakeActualKg != 0 ||
                            relevantMixesConsistOf.LastIntakeCalculatedKg != 0)
                    {
                        if (clearActualIntake)
                        {
                            relevantMixesConsistOf.LastIntakeActualKg = 0;
                        }
                        relevantMixesConsistOf.LastIntakeCalculatedKg = 0;

                        MixesHolder.Instance.updateMixesConsistOf(new Result(client, relevantMixesConsistOf));
                    }
                }
            }
        }


        /// <summary>
        /// Update a mix with the calculated amount in a batch.
        /// </summary>
        /// <param name="usedMix">One of the imixes</param>
        /// <param name="iMix1">The other imix</param>
        /// <param name="calculatedComponents"></param>
        private void updateMixWithCalculatedAmount(Mixes usedMix, int iMix1, int iMix2, Batch calculatedComponents)
        {
            // Writes to the current mix when it has an id, otherwise to the first multiphase mix;
            // with neither, nothing is written.
            if (usedMix.MixId > 0)
            {
                updateAMixWithCalculatedAmount(usedMix, calculatedComponents);
            }
            else if (iMix1 > 0)
            {
                updateAMixWithCalculatedAmount((Mixes)MixesHolder.Instance.getMixes(iMix1).EntityObject, calculatedComponents);
            }
        }

        /// <summary>
        /// Update a mix with the calculated amount in a batch.
        /// </summary>
        /// <param name="usedMix">The used mix, default will only be a single mix, no Imix or inherited mix.</param>
        /// <param name="calculatedComponents">The calculated batch</param>
        private void updateAMixWithCalculatedAmount(Mixes usedMix, Batch calculatedComponents)
        {
            MixesConsistOf newMixesConsistOf = null;
            ClientLogin client = new ClientLogin();
            client.UserId = -1;
            Mixes currentMixes = null;
            // Only components present in the stored mix are updated. Each gets the batch's
            // ComponentAmount as LastIntakeCalculatedKg on a clone of its stored line, which is
            // then saved.
            if (usedMix.MixId > 0)
            {
                currentMixes = (Mixes)MixesHolder.Instance.getMixes(usedMix.MixId).EntityObject;
                foreach (BatchConsistOf tempconsistof in calculatedComponents.BatchConsistOfHT.Values)
                {
                    if (currentMixes.MixesConsistOfHT.ContainsKey(tempconsistof.FK_Component_ID))
                    {
                        newMixesConsistOf = ((MixesConsistOf)currentMixes.MixesConsistOfHT[tempconsistof.FK_Component_ID]).clone();
                        newMixesConsistOf.LastIntakeCalculatedKg = tempconsistof.ComponentAmount;
                        MixesHolder.Instance.updateMixesConsistOf(new Result(client, newMixesConsistOf));
                    }
                }
            }
        }
        /// <summary>
        /// Used when an order is under execution
        /// This method updates the actual intaken amount 
        /// on batch that made the order.
        /// </summary>
        /// <param name="orderBatch">The Order batch that is to be updated.</param>
        /// <param name="componentId">The Component id for the component that was fed.</param>
        /// <param name="wantedIntakeAmount">The calculated amount to be fed</param>
        private void updateComponentIntakeOnOrder(Batch orderBatch, int componentId, double wantedIntakeAmount)
        {
            BatchConsistOf bco = null;
            // Finds the order batch line for the component and saves a clone whose ComponentAmount
            // is the actual intake amount held in the state.
            foreach (BatchConsistOf batchConsistOf in orderBatch.BatchConsistOfHT.Values)
            {
                if (batchConsistOf.FK_Component_ID == componentId)
                {
                    bco = batchConsistOf.clone();
                    bco.ComponentAmount = PersistentActualIntakenAmount;
                    //*** Update Batch Amount
                    LogToFile.Instance.logALineToFile("Updating order...: Actual amount:"
                                            + bco.ComponentAmount + "(Persistent:" + PersistentWeightBeforeEachComponent
                                            + ", Actual:" + m_scale.ActualContentKg + ", componentId:" + componentId
                                            + ", BatchId:" + orderBatch.BatchNo + ")", true);
                    BatchHolder.Instance.updateMixesBatchBCO(bco, m_activeLogOrder.IfMixesId);
                }
            }
        }

        /// <summary>
        /// Creates a liquid mineral batch for the components that are to be mixed on a remote 
        /// LM PC, so the workflow knows the right amount and components when creating the order.
        /// </summary>
        /// <param name="completeBatch">The batch that is to be trimmed down to LM components</param>
        /// <returns>The trimmed batch</returns>
        private Batch CreateLMBatch(Batch completeBatch)
        {
            // Collects the lines of liquid-mineral type with a positive amount into a new batch,
            // or returns null when none qualify. Each line's amount moves to CalculatedAmount and
            // its ComponentAmount becomes 0 before it is added. For example, a 40 kg water line is
            // added with CalculatedAmount 40 and ComponentAmount 0.
            Batch batchLM = null;
            BatchConsistOf bco = null;
            Component component = null;
            IDictionaryEnumerator bcoEnumerator = completeBatch.BatchConsistOfHT.GetEnumerator();

            while (bcoEnumerator.MoveNext())
            {
                bco = (BatchConsistOf)bcoEnumerator.Value;
                component = (Component)ComponentHolder.Instance.getComponent(bco.FK_Component_ID).EntityObject;

                // Dispatch liquid mineral components to the remote mixer
                if (component.ComponentType == COMPONENT_TYPE.PRELIQUIDMINERAL ||
                                component.ComponentType == COMPONENT_TYPE.PROSESSLIQUIDMINERAL ||
                                component.ComponentType == COMPONENT_TYPE.ADDITION ||
                                component.ComponentType == COMPONENT_TYPE.PREMIX ||
                                component.ComponentType == COMPONENT_TYPE.WATER ||
                                component.ComponentType == COMPONENT_TYPE.CULTURE ||
                                component.ComponentType == COMPONENT_TYPE.ENZYME ||
                                component.ComponentType == COMPONENT_TYPE.LIQUIDMIXEQUIPMENT ||
                                component.ComponentType == COMPONENT_TYPE.MEDICINE ||
                                component.ComponentType == COMPONENT_TYPE.ACID)
                {
                    if (bco.ComponentAmount > 0)
                    {
                        if (batchLM == null)
                        {
                            batchLM = new Batch();
                        }
                        bco.CalculatedAmount = bco.ComponentAmount;
                        bco.ComponentAmount = 0;
                        if (!batchLM.BatchConsistOfHT.ContainsKey(component.Id))
                        {
                            batchLM.BatchConsistOfHT.Add(component.Id, bco);
                        }
                    }
                }
            }
            return batchLM;
        }

        /// <summary>
        /// Support method to check if a component is correctly setup.
        /// Throws exceptions if the component isn't correct
        /// </summary>
        /// <param name="componentId">The id of the component that is to be checked.</param>
        /// <param name="siloId">The id of the silo for the component in questions</param>
        private void checkComponent(int componentId, int siloId)
        {
            // A missing silo or bad component ids raise a manual hard alarm with the component id
            // and stop the line with StopProgramLineException. A weigh interval error only raises
            // a soft alarm and lets the line go on. Any other result is ignored.
            Result result = null;
            result = ComponentHolder.Instance.checkComponent(componentId);
            if (result.ErrorCode == ERROR_CODE.COMPONENT_HAS_NO_SILO ||
                result.ErrorCode == ERROR_CODE.COMPONENT_ID ||
                result.ErrorCode == ERROR_CODE.COMPONENT_IDS)
            {
                AlarmController.Instance.systemHardAlarm(createHardAlarmObject(
                    HARD_ALARM_DESCRIPTION.NO_SILO_FOR_COMPONENT_FOUND_BUT_TYPE_IS_NORMAL,
                    HARD_ALARM_TYPE.MANUAL,
                    m_scale.Id,
                    componentId,
                    0,
                    0,
                    "",
                    0));
                throw new StopProgramLineException("COMPONENT_HAS_NO_SILO", null);
            }
            else if (result.ErrorCode == ERROR_CODE.COMPONENT_WEIGHINTERVAL)
            {
                AlarmController.Instance.systemSoftAlarm(createSoftAlarmObject(SOFT_ALARM_CODE.SOFT_ALARM_COMPONENT_INTERVAL, componentId, siloId));
            }
        }

        /// <summary>
        /// Atempts to send a message to the clientside.
        /// </summary>
        /// <param name="message">Message to be transfered to the clientside.</param>
        private void informgui(PROGRAMLINE_STATUS_MESSAGE message)
        {
            OperationMessage opMessage = null;
            // Sends the client a status message for this process step, with scale id 0 when no
            // scale has been loaded yet.
            if (m_scale == null)
            {
                opMessage = new OperationMessage(DateTime.Now, ProgramLineType.MIX_INTAKE, message,
                    m_mixIntake.FK_ProgramProcess_Number, m_mixIntake.StepNumber, 0,
                    AgitatorSpeed.NotSpesified, 0, 0, 0);
            }
            else
            {
                opMessage = new OperationMessage(DateTime.Now, ProgramLineType.MIX_INTAKE, message,
                    m_mixIntake.FK_ProgramProcess_Number, m_mixIntake.StepNumber, m_scale.Id,
                    AgitatorSpeed.NotSpesified, 0, 0, 0);
            }

            ClientServiceAgent.Instance.programLineStatus(opMessage);
        }

        /// <summary>
        /// Change mix in a tank to prepare it for a new fermentation
        /// </summary>
        /// <param name="ifRegularMixId"></param>
        /// <param name="ifMultiphaseMixId1"></param>
        /// <param name="ifMultiphaseMixId2"></param>
        /// <param name="percentOfMix1"></param>
        /// <param name="percentOfMix2"></param>
        /// <param name="startWeight"></param>
        private void changeMixInTank(int ifRegularMixId, int ifMultiphaseMixId1, int ifMultiphaseMixId2, int percentOfMix1, int percentOfMix2, double startWeight, int fermPercent)
        {
            // Records a new batch for the tank in two saved steps tracked by
            // PersistentChangeMixIntankState, so a step already finished before a restart is
            // skipped. The first step inserts the batch together with the current tank batch and
            // the start weight. The second saves it again with average analysis values.
            Result res = null;
            Batch mixInTank = new Batch();
            mixInTank.ScaleId = m_scale.Id;
            mixInTank.ActualFermPercent = fermPercent;
            // A positive regular id puts m_currentMix's id on the batch. Multiphase ids and
            // percentages are set only when both ids are positive.
            if (ifRegularMixId > 0)
            {
                mixInTank.FK_ifMix_ID = m_currentMix.MixId;//Remote ifMix or from Mixprogramline or order
            }
            if (ifMultiphaseMixId1 > 0 && ifMultiphaseMixId2 > 0)
            {
                mixInTank.IfMixID1 = ifMultiphaseMixId1;//Remote ifMix or from Mixprogramline or order
                mixInTank.IfMixID2 = ifMultiphaseMixId2;//Remote ifMix or from Mixprogramline or order
                mixInTank.PercentMix1 = percentOfMix1;//Remote ifMix or from Mixintakeprogramline or order
                mixInTank.PercentMix2 = percentOfMix2;//Remote ifMix or from Mixintakeprogramline or order
            }
            // Inserting changes mix is called the first time such an update is done, so it ensures that
            // if a reset is done, then the change of mix is not done again. (it shouldn't be done).
            if (PersistentChangeMixIntankState < 1)
            {
                // The step is marked before the insert is tried, in memory only; the state object
                // is passed along to insertMixesBatch.
                PersistentChangeMixIntankState = 1;
                // Insert new mix with remote ifMix id or from Mixprogramline or order
                if ((res = BatchHolder.Instance.insertMixesBatch(mixInTank, m_scale.ActualContentBatch, startWeight, new LogEvent(), PersistentProgramLineStateObject)).Succeed)
                {
                    mixInTank = (Batch)res.EntityObject;
                }
                else
                {
                    AlarmController.Instance.systemHardAlarm(createHardAlarmObject(
                        HARD_ALARM_DESCRIPTION.UNEXPECTED_ERROR_DURING_INTAKE_PROGRAMLINE,
                        HARD_ALARM_TYPE.MANUAL,
                        m_scale.Id,
                        0,
                        0,
                        0,
                        "",
                        0));
                    throw new StopProgramLineException("Change Mix in tank failed - InsertMixesBatch", null);
                }
            }
            else
            {
                // When the insert was already done, the scale's current batch is the one updated.
                mixInTank = m_scale.ActualContentBatch;
            }
            // Update mix with distribution information
            if (PersistentChangeMixIntankState != 2)
            {
                PersistentChangeMixIntankState = 2;
                // The update works on a clone with recalculated average analysis values. A failure
                // raises a hard alarm and stops the line.
                if (BatchHolder.Instance.updateMixesBatch(MixFunctions.Instance.calcAverageAnalysisValuesForBatch(mixInTank.clone()), new LogEvent(), PersistentProgramLineStateObject).Succeed)
                {
                    LogToFile.Instance.logALineToFile("Mix in tank was changed...", false);
                }
                else
                {
                    AlarmController.Instance.systemHardAlarm(createHardAlarmObject(
                        HARD_ALARM_DESCRIPTION.UNEXPECTED_ERROR_DURING_INTAKE_PROGRAMLINE,
                        HARD_ALARM_TYPE.MANUAL,
                        m_scale.Id,
                        0,
                        0,
                        0,
                        "",
                        0));
                    throw new StopProgramLineException("Change Mix in tank failed - updateMixesBatch", null);
                }
            }

        }

        /// <summary>
        /// Creates a logevent and saves it.
        /// </summary>
        /// <param name="entryType"></param>
        /// <param name="amount"></param>
        /// <param name="orderid"></param>
        private void logEvent(LOGEVENT_ENTRY_TYPE entryType, double amount, int orderid)
        {
            // Stores a process log event for this step, with the scale content read fresh from
            // ScaleHolder, the amount in Double1 and the order id in Int1.
            LogEvent logEvent = new LogEvent();
            logEvent.DatoTid = DateTime.Now;
            logEvent.LogGroup = LOGEVENT_LOG_GROUP.PROCESS;
            logEvent.ProgramProcessNo = m_mixIntake.FK_ProgramProcess_Number;
            logEvent.ScaleActualWeight = ((Scale)ScaleHolder.Instance.getScale(m_mixIntake.ScaleId).EntityObject).ActualContentKg;
            logEvent.ScaleNo = m_mixIntake.ScaleId;
            logEvent.StepNo = m_mixIntake.StepNumber;
            logEvent.Double1 = amount;
            logEvent.Int1 = orderid;
            logEvent.LogEntryType = entryType;
            LogEventHolder.Instance.insertLogEventDB(logEvent);
        }


        /// <summary>
        /// Persistent MixIntake_BW State
        /// </summary>
        private void initPersistentState()
        {
            // Replaces any earlier state with a new one holding process, step, mixture and the
            // tank content now as start weight, then saves it. From here on, execute and the
            // handlers work on this object.
            PersistentProgramLineStateObject = new PersistentProgramLineState();
            PersistentTupleState = PERSISTENT_PROGRAMLINE_TUPLE_STATE.ONE;
            PersistentMixId = m_mixIntake.Mixture;
            PersistentWeightBeforeMixIntake = ((Scale)ScaleHolder.Instance.getScale(m_mixIntake.ScaleId).EntityObject).ActualContentKg;
            PersistentProgramProcessNumber = m_mixIntake.FK_ProgramProcess_Number;
            PersistentStepNumber = m_mixIntake.StepNumber;
            // m_started marks this run's start and is passed into every component intake.
            m_started = DateTime.Now;

            m_logALine.logALineToFile("Start weight is set: " + PersistentWeightBeforeMixIntake, true);

            // Save the initial state
            PersistentProgramLineStateObject_update = PersistentProgramLineStateObject;
        }


        public INTAKE_COMPONENT_CALLED_BY calledBy(INTAKE_MIX intakeMix)
        {
            // Multiphase intakes are reported to the component intake as MULTIPHASEINTAKE;
            // regular, dynamic and any other value as MIXINTAKE.
            switch (intakeMix)
            {
                case INTAKE_MIX.REGULAR:
                    return INTAKE_COMPONENT_CALLED_BY.MIXINTAKE;
                case INTAKE_MIX.MULTIPHASE:
                    return INTAKE_COMPONENT_CALLED_BY.MULTIPHASEINTAKE;
                case INTAKE_MIX.DYNAMIC:
                    return INTAKE_COMPONENT_CALLED_BY.MIXINTAKE;
                default:
                    return INTAKE_COMPONENT_CALLED_BY.MIXINTAKE;
            }
        }


        /// <summary>
        /// This methjod removes components that should'nt be fed. 
        /// Things already fed, or components that should'nt be fed.
        /// </summary>
        /// <param name="decompositionBatch">The batch to be trimmed</param>
        /// <param name="componentGroup">The component group to keep.</param>
        /// <returns>The trimmed batch</returns>
        private Batch removeComponentsFromOtherGroups(Batch decompositionBatch, INTAKE_COMPONENT_GROUP componentGroup)
        {
            // With a specific group, components of other groups are first collected and then
            // removed, because a Hashtable cannot be changed while its Values are being
            // enumerated. Components whose lookup fails stay in. With ALLGROUPS, the batch is
            // returned untouched. The same batch object is changed and returned.
            if (componentGroup != INTAKE_COMPONENT_GROUP.ALLGROUPS)
            {

                // *** REMOVE COMPONENTS FROM OTHER GROUPS
                Component c = null;
                Result compRes = null;
                ArrayList componentsToCut = new ArrayList();

                foreach (BatchConsistOf bco in decompositionBatch.BatchConsistOfHT.Values)
                {
                    if ((compRes = ComponentHolder.Instance.getComponent(bco.FK_Component_ID)).Succeed)
                    {
                        c = (Component)compRes.EntityObject;
                        if ((int)c.ComponentGroup != (int)componentGroup)
                        {
                            componentsToCut.Add(c);
                        }
                    }
                }
                foreach (Component component in componentsToCut)
                {
                    decompositionBatch.BatchConsistOfHT.Remove(component.Id);
                }
            }
            return decompositionBatch;

        }
    }
}
