/*
 * Runs one multiphase mix intake program line on a scale. It synchronizes remote-type components
 * with a remote PDB server, works out the quantity to feed from pen data, user regulation and the
 * rest already in the tank, and builds a batch. It sends the remote-type components as a remote
 * order and doses the local components one at a time through ComponentIntakeExec_BW, in ascending
 * component id. The instance fields (current program line, persistent state, both executors,
 * running and reset flags, and the preparation-second counter) link execute and reStartIntake to
 * the control and alarm-observer methods; those methods clear the flags, and the dosing loop
 * checks the flags before each component. The persistent state is stored through
 * PersistentProgramLineStateHolder, so resumeAfterBreakdown can restore it and reStartIntake can
 * skip finished components and resume the one in progress. Failures end in hard alarms raised
 * through AlarmController.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;
using System.Collections;
using System.Timers;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Business logic for intake of multi phase
    /// </summary>
    public class MixIntakeMultiphase_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver
    {
        #region Member Variables

        /// <summary>
        /// The currently intake of mix
        /// </summary>
        private MixIntakeMultiphase m_mixIntake;
        /// <summary>
        /// The component intake executer
        /// </summary>
        private ComponentIntakeExec_BW m_componentExec;
        /// <summary>
        /// The remote component intake executer
        /// </summary>
        private RemoteIntake_BW m_remoteComponentExec;

        /// <summary>
        /// Every progress and error line of both intake paths goes through this shared logger, so
        /// the start weight, the stepwise feed quantities and the caught exceptions of one run
        /// appear together.
        /// </summary>
        private LogToFile m_logALine = LogToFile.Instance;

        /// <summary>
        /// True = Should be running. Any status change should set running flag.
        /// </summary>
        private bool m_shouldBeRunning = true;
        /// <summary>
        /// True = The process is ended as a result of a resetting
        /// </summary>
        private bool m_wasReset;

        /// <summary>
        /// Lock object for reset. Must be locked to reset.
        /// </summary>
        private object m_resetLock = new object();
        /// <summary>
        /// Hard alarm.
        /// </summary>
        private HardAlarm m_hardAlarm;
        /// <summary>
        /// The seconds gone since the start of the prepoeration component 
        /// </summary>
        private int m_timeGoneSincePrepStart;
        /// <summary>
        /// A timer for check the preperation component time
        /// </summary>
        private System.Threading.Timer m_prepComponentTimer;
        /// <summary>
        /// The persistent state
        /// </summary>
        private PersistentProgramLineState m_persistentState;
        /// <summary>
        /// The batch with the components that are sent to the remote PDBServer
        /// </summary>
        private Batch m_mineralBatch;
        /// <summary>
        /// The multiphase mix used for the intake
        /// </summary>
        private Mixes m_multiPhaseMix;
        /// <summary>
        /// Leaves every field at its default. The control methods dereference m_persistentState, so
        /// execute or resumeAfterBreakdown must have set it before stopExecuting, reset,
        /// resumeExecuting, the alarm observers or softAlarm are called.
        /// </summary>
        public MixIntakeMultiphase_BW()
        {
        }

        #endregion

        #region Instance

        /// <summary>
        /// Backing field for Instance. It stays null until the first read of the property.
        /// </summary>
        private static MixIntakeMultiphase_BW instance;
        /// <summary>
        /// Singleton.
        /// </summary>
        public static MixIntakeMultiphase_BW Instance
        {
            // Creates the object lazily on the first read and then returns that same object.
            // Because the constructor is public, callers that use new get separate objects with
            // their own flags and state.
            get
            {
                if (instance != null)
                {
                    return instance;
                }
                else
                {
                    instance = new MixIntakeMultiphase_BW();
                    return instance;
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        ///  Intake of component
        ///     Name: IntakeMix
        ///      Inputs: FirstPenInIntakeCalculation - I
        ///              LastPenInIntakeCalcultion - I 
        ///              IntakeInPercentOfDailyQuantity - I
        ///              DecompositionOfRestQuantityPipes - B
        ///              DecompositionOfRestQuantityTank - B
        ///              PreparationStart - I
        ///              MaxIntakeAtPen - I
        ///              CalculateWithRestQuantity - B
        ///              AddQuantity - I
        ///              RegulationQuantity - I
        ///              SetPoint - I
        ///     Outputs: Messages to the client (allways), Alarms if needed.
        /// </summary>
        /// <param name="programLine">
        /// The program line to execute.
        /// </param>
        public void execute(ProgramLine programLine)
        {
            // The component ids of the batch, copied into a sorted list so the dosing loop can
            // remove entries from the batch hashtable while it still iterates.
            ArrayList allComponentsInMix = null;
            Component currentComponent = null;
            // First the decomposed or wanted batch, then the batch returned by calcFermentedFeed.
            // Its entries are removed one by one as components are dosed.
            Batch decompositionBatch = null;

            IEnumerator componentIDEnumerator = null;

            // Stays null unless PreparationStart is COMPLETE_PREPARATION. After each dosed
            // component it is rebuilt from the entries that are still left.
            IOMsg prepMsg = null;

            double wantedWaterQuantity = 0;
            double restQuantity = 0;

            // Total kilograms for the pen range. It is adjusted step by step by regulation, rest
            // in tank and decomposition before the space check.
            double feedQuantity = 0;

            double fermentedQuantity = 0;

            // Passed into every IntakeParam. It becomes true only when a preparation message was
            // built, so ComponentIntakeExec_BW knows whether prepMsg carries outputs.
            bool isThereMsgs = false;
            int componentId = 0;

            // Stays 0 on the createWantedBatch path. Only decompositionOf fills it, and
            // calcFermentedFeed receives it together with restQuantity.
            double waterQuantity = 0;

            //Multiphase mix 
            int DigitalAgitatorSpeed;
            // These four values and DigitalAgitatorSpeed come back as out parameters of
            // MPCalcTotalPenAmountInKg. They are passed unchanged into every IntakeParam of the
            // run.
            int NumberOfSplit;
            int CountForMixSplit;
            int CountForMixTotal;



            //Production must be able to change setpoint during the intake

            // This method is called when the workflow need to be informed that a setpoint has changed
            // It must allways been called after all error checks are done
            // preferably it should be called in a lock area

            SystemSettings pinOffSetpoint;

            // The cast happens before the try block. A program line of another type therefore
            // throws to the caller instead of raising a hard alarm.
            m_mixIntake = (MixIntakeMultiphase)programLine;

            try
            {
                // Both flags are cleared before dosing, so a stop, reset or hard alarm left over
                // from an earlier run cannot end this run at its first loop check.
                m_shouldBeRunning = true;
                m_wasReset = false;
                // Builds a fresh persistent state. Its integer fields, including TransferId, Int6
                // and Int7, start at 0, and it records the current scale content as the start
                // weight in Double9.
                initPersistentState();

                // The new state is handed to the program interpreter before any hardware is
                // touched, so a later breakdown can find this line by process and step number.
                ProgramInterpreter.Instance.saveProgramState(m_persistentState);
                // A fresh remote executor is built for each run with the new state and line. The
                // control methods then reach the executor that belongs to the current run.
                m_remoteComponentExec = new RemoteIntake_BW(m_persistentState, m_mixIntake);

                // A new component executor is created for each execute call. reStartIntake does
                // not create one; it reuses whichever executor this call or a control method left
                // in m_componentExec.
                m_componentExec = new ComponentIntakeExec_BW();
                // Value1 of this setting is compared with each component id in the dosing loop. A
                // match selects the dosing call that passes -1 instead of the mix's alternative
                // component.
                pinOffSetpoint = ((SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.INLINE_LIQUIDPIN_OFF_SETPOINT).EntityObject);

                m_logALine.logALineToFile("*************************************************",
                    false);
                // The same setpoint value is used for component synchronization, for fetching a
                // transfer id and for the remote order below.
                int setPoint = ((SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.PREPINTAKESETPOINT).EntityObject).Value1;


                // The GUI is told about each phase before the phase starts. Synchronization uses
                // only the mixes of FirstPenInIntakeCalculation, because CreateSynchronizeLMBatch
                // gets one pen for both ends of the range.
                informgui(PROGRAMLINE_STATUS_MESSAGE.SYNCRONIZING_COMPONENTS);
                PDBServiceAgent.Instance.synchronizeComponents(CreateSynchronizeLMBatch(m_mixIntake.FirstPenInIntakeCalculation), setPoint, m_mixIntake.ScaleId);
                // From here the quantity is computed. MPCalcTotalPenAmountInKg also returns the
                // multiphase mix that every later step and every IntakeParam reads from
                // m_multiPhaseMix.
                informgui(PROGRAMLINE_STATUS_MESSAGE.CALCULATING__MIXES);

                // Calculate the amount to be feed
                feedQuantity = MixFunctions.Instance.MPCalcTotalPenAmountInKg(m_mixIntake.FirstPenInIntakeCalculation,
                                                                            m_mixIntake.LastPenInIntakeCalcultion,
                                                                            m_mixIntake.MaxIntakeAtPen,
                                                                            m_mixIntake.IntakeInPercentOfDailyQuantity,
                                                                            out m_multiPhaseMix,
                                                                            out  NumberOfSplit,
                                                                            out  CountForMixTotal,
                                                                            out  CountForMixSplit,
                                                                            out  DigitalAgitatorSpeed,
                                                                            false);

                // feedQuantity now holds the raw total over the pens from First to Last, limited
                // by MaxIntakeAtPen and scaled by IntakeInPercentOfDailyQuantity.
                m_logALine.logALineToFile("Amount to be feed (after run through pen Data):" + feedQuantity,
                    false);

                //feedQuantity == required amount

                //*************************************************************
                //USER REGULATION OF MIX
                //*************************************************************
                feedQuantity = MixFunctions.Instance.updateMixQuantityAccordingToRegulationquantity(
                                                                            m_mixIntake.AddQuantity,
                                                                            feedQuantity,
                                                                            m_mixIntake.RegulationQuantity);
                // Regulation is applied with AddQuantity and RegulationQuantity. If the result is
                // zero or less, the else branch below logs nothing to feed and finishes the line
                // without dosing.
                m_logALine.logALineToFile("Amount to be feed (after regulation):" + feedQuantity,
                    false);
                // Should not feed or add anything if feedquantity == 0 or feedquantity < 0.

                //*************************************************************
                //SUBTRACT REST QUANTITY IN TANK
                //*************************************************************
                if (m_mixIntake.CalculateWithRestQuantity)
                {
                    // Double9 is the start weight stored by initPersistentState. The rest already
                    // in the scale's tank is subtracted from the quantity only when the program
                    // line asks for it.
                    feedQuantity = MixFunctions.Instance.minusRestAmountInTank(feedQuantity, m_persistentState.Double9, m_mixIntake.ScaleId);
                }

                m_logALine.logALineToFile("Amount to be feed (after include rest amount in tank):" + feedQuantity,
                    false);

                //*******************************************************
                //FEED THE AMOUNT
                //*******************************************************
                if (feedQuantity > 0)
                {
                    // Filled only by decompositionOf as an out value. No later step reads it.
                    Batch splitBatch = null;

                    // With either decomposition flag set, the rest quantity in pipes and/or tank
                    // is taken into the batch. Otherwise a plain batch of exactly feedQuantity is
                    // built from the mix.
                    if (m_mixIntake.DecompositionOfRestQuantityTank || m_mixIntake.DecompositionOfRestQuantityPipes)
                    {
                        // Besides the batch, decompositionOf returns the water and rest
                        // quantities. Both are later passed to calcFermentedFeed.
                        decompositionBatch = MixFunctions.Instance.decompositionOf(feedQuantity,
                                                                                   m_multiPhaseMix,
                                                                                   m_mixIntake.ScaleId,
                                                                                   m_mixIntake.FirstPenInIntakeCalculation,
                                                                                   m_mixIntake.LastPenInIntakeCalcultion,
                                                                                   m_mixIntake.DecompositionOfRestQuantityPipes,
                                                                                   m_mixIntake.DecompositionOfRestQuantityTank,
                                                                                   out waterQuantity,
                                                                                   out splitBatch,
                                                                                   out restQuantity);

                        // The total of the decomposed batch replaces the computed quantity. The
                        // fermented-feed calculation and the tank space check then work on what
                        // will actually be dosed.
                        feedQuantity = decompositionBatch.Amount;
                    }
                    else
                    {
                        // On this path waterQuantity and restQuantity stay 0 when they reach
                        // calcFermentedFeed.
                        decompositionBatch = MixFunctions.Instance.createWantedBatch(feedQuantity,
                                                                                     m_multiPhaseMix,
                                                                                     feedQuantity, out wantedWaterQuantity);
                    }

                    // The batch returned here replaces the earlier one. From now on it is the only
                    // batch that is sent remotely, reduced for water and dosed.
                    decompositionBatch = MixFunctions.Instance.calcFermentedFeed(feedQuantity, m_multiPhaseMix, decompositionBatch, waterQuantity, restQuantity, out fermentedQuantity);
                    // A negative fermented quantity is clamped to zero, for example -3.5 becomes
                    // 0, before it goes into every IntakeParam.
                    fermentedQuantity = fermentedQuantity >= 0 ? fermentedQuantity : 0;

                    // Only complete preparation starts all preparation outputs up front and counts
                    // seconds. Other preparation types leave prepMsg null and isThereMsgs false.
                    if (m_mixIntake.PreparationStart == PREPARATIONTYPE.COMPLETE_PREPARATION)
                    {
                        // A timer from an earlier run is disposed and the counter zeroed, so
                        // preparation time left is measured from this start.
                        if (m_prepComponentTimer != null)
                        {
                            m_prepComponentTimer.Dispose();
                            m_timeGoneSincePrepStart = 0;
                        }

                        // The message switches on the preparation output of every batch component
                        // whose output value is still 0.
                        prepMsg = createIOMsgForStartingAllPreperationEquipment(decompositionBatch);

                        // The callback adds one to m_timeGoneSincePrepStart each second after a
                        // one-second delay. The dosing loop subtracts that count from each
                        // component's PreparationTime.
                        m_prepComponentTimer = new System.Threading.Timer(new System.Threading.TimerCallback(updatePrepComponentTime),
                                    null, 1000, 1000);// The TimerEvent is called every second, with a delay on 1 second.
                        // Tells each IntakeParam that prepMsg holds outputs to apply.
                        isThereMsgs = true;
                    }

                    //decompositionBatch is the total amount amount to intake to the specified pen!
                    #region LM Communication
                    if ((m_mineralBatch = CreateLMBatch(decompositionBatch)) != null)
                    {
                        // A transfer id is fetched only once per persistent state, and it is saved
                        // before the order is sent. A resumed run can then send with the same id.
                        if (m_persistentState.TransferId == 0)
                        {
                            m_persistentState.TransferId = HolderFacade_BC.Instance.getTransferId(setPoint);
                            PersistentProgramLineStateHolder.Instance.updatePersistentProgramLineState(m_persistentState);
                        }
                        // Only the remote-type components built by CreateLMBatch go into this
                        // intake order. The local dosing loop below handles only the four local
                        // types.
                        RemoteOrderStatus remoteOrderStatus = PDBServiceAgent.Instance.sendOrder(m_mineralBatch, m_mixIntake.ScaleId, setPoint, 1, ORDER_TYPE.INTAKE, m_persistentState.TransferId, 0, 0, 0, 0, 0, 0, 0, 0, default(DF_DELIVERY_FOR), 0, 0, 0);
                        // A non-zero Int7 tells reStartIntake that this order was already sent, so
                        // a resume does not send it again.
                        m_persistentState.Int7 = remoteOrderStatus.OrderId;
                        // Save the orderid so we can continue waiting when resuming after a breakdown.
                        PersistentProgramLineStateHolder.Instance.updatePersistentProgramLineState(m_persistentState);
                    }
                    #endregion
                    //If antibiotics were fed, devaluate the amount of water to add.

                    devaluateWaterAmount(decompositionBatch, m_persistentState.Double10);

                    // devaluateWaterAmount has just reduced or removed inline liquid pin entries
                    // by Double10 in place. The space check still uses feedQuantity, which was
                    // computed before that reduction.
                    if (MixFunctions.Instance.isThereSpaceInTank(feedQuantity, m_mixIntake.ScaleId))
                    {



                        // The keys are copied and sorted ascending, so components are dosed in
                        // increasing id. Example: keys 12, 3, 7 give the order 3, 7, 12.
                        allComponentsInMix = addKeysToArrayList(decompositionBatch.BatchConsistOfHT);
                        // The loop walks the copied list, not the hashtable. This lets each pass
                        // remove its entry from BatchConsistOfHT without breaking the enumeration.
                        componentIDEnumerator = allComponentsInMix.GetEnumerator();



                        // Start the feed; the intake of components bacth

                        while (componentIDEnumerator.MoveNext())
                        {
                            // Keys of BatchConsistOfHT are treated as component ids here, in the
                            // Remove call below and in
                            // createIOMsgForStartingAllPreperationEquipment.
                            componentId = (int)componentIDEnumerator.Current;

                            // The component record is taken from the entry's FK_Component_ID. Its
                            // type, id and PreparationTime decide how, and whether, it is dosed.
                            currentComponent = (Component)ComponentHolder.Instance.getComponent(((BatchConsistOf)decompositionBatch.BatchConsistOfHT[componentId]).FK_Component_ID).EntityObject;
                            // Remaining preparation time never goes below zero. Example:
                            // PreparationTime 120 and 45 seconds counted gives 75; 30 and 45 gives
                            // 0.
                            int preparationTimeLeft = currentComponent.PreparationTime > m_timeGoneSincePrepStart ? currentComponent.PreparationTime - m_timeGoneSincePrepStart : 0;

                            //Don't interrupt unexpectedly and feed a component if the task is done.
                            if (m_wasReset || !m_shouldBeRunning)
                            {
                                // The flags are checked before each component. stopExecuting,
                                // reset and hardAlarm can clear m_shouldBeRunning from another
                                // thread, and this ends the run without dosing the rest or calling
                                // programLineDone.
                                break;
                            }

                            // Components with id 0 or less are not dosed, but their entries are
                            // still removed and the prep message rebuilt. Only INLINE_LIQUIDPIN,
                            // LIQUID, DRY and WATER are dosed locally. Both dosing calls pass the
                            // batch amount twice, the mix's agitator speeds and the split values.
                            // The call for the pin-off setpoint id passes -1 as the alternative
                            // component.
                            if (currentComponent.Id > 0)
                            {
                                //Component Type setup. No need for currentComponent.Id check here.
                                if (currentComponent.ComponentType == COMPONENT_TYPE.INLINE_LIQUIDPIN ||
                                    currentComponent.ComponentType == COMPONENT_TYPE.LIQUID ||
                                    currentComponent.ComponentType == COMPONENT_TYPE.DRY ||
                                    currentComponent.ComponentType == COMPONENT_TYPE.WATER)
                                {
                                    //Don't run pin off for water!
                                    if (currentComponent.Id != pinOffSetpoint.Value1)
                                    {
                                        //dosing component.
                                        m_componentExec.execute(new IntakeParam(m_mixIntake.ScaleId, 
                                            ((MixesConsistOf) m_multiPhaseMix.MixesConsistOfHT[componentId]).DigitalAgitatorSpeed,
                                            ((MixesConsistOf) m_multiPhaseMix.MixesConsistOfHT[componentId]).AnalogAgitatorSpeed,
                                            currentComponent.Id, 
                                            ((MixesConsistOf) m_multiPhaseMix.MixesConsistOfHT[componentId]).AlternativeComponentId,
                                            m_mixIntake.PreparationStart,
                                            ((BatchConsistOf)decompositionBatch.BatchConsistOfHT[componentId]).ComponentAmount,
                                            isThereMsgs, 
                                            prepMsg,
                                            true,
                                            preparationTimeLeft,
                                            ((BatchConsistOf)decompositionBatch.BatchConsistOfHT[componentId]).ComponentAmount, 
                                            0, 
                                            m_mixIntake.ScaleId,
                                            m_multiPhaseMix.MixId, 
                                            1, 
                                            m_persistentState, 
                                            INTAKE_COMPONENT_CALLED_BY.MIX_INTAKE,
                                            m_mixIntake.FK_ProgramProcess_Number,
                                            m_mixIntake.StepNumber,
                                            fermentedQuantity,
                                            CountForMixSplit,
                                            DigitalAgitatorSpeed,
                                            NumberOfSplit,
                                            CountForMixTotal
                                            ));
                                    }
                                    else
                                    {
                                        //Pin off dosing of intake mix components
                                        m_componentExec.execute(new IntakeParam( m_mixIntake.ScaleId,
                                            ((MixesConsistOf) m_multiPhaseMix.MixesConsistOfHT[componentId]).DigitalAgitatorSpeed,
                                            ((MixesConsistOf)m_multiPhaseMix.MixesConsistOfHT[componentId]).AnalogAgitatorSpeed,
                                            currentComponent.Id,
                                            -1,
                                            m_mixIntake.PreparationStart,
                                            ((BatchConsistOf)decompositionBatch.BatchConsistOfHT[componentId]).ComponentAmount,
                                            isThereMsgs,
                                            prepMsg,
                                            true,
                                            preparationTimeLeft,
                                            ((BatchConsistOf)decompositionBatch.BatchConsistOfHT[componentId]).ComponentAmount,
                                            0,
                                            m_mixIntake.ScaleId,
                                            m_multiPhaseMix.MixId,
                                            1,
                                            m_persistentState,
                                            INTAKE_COMPONENT_CALLED_BY.MIX_INTAKE,
                                            m_mixIntake.FK_ProgramProcess_Number,
                                            m_mixIntake.StepNumber,
                                            fermentedQuantity,
                                            CountForMixSplit,
                                            DigitalAgitatorSpeed,
                                            NumberOfSplit,
                                            CountForMixTotal
                                           ));
                                    }
                                }
                            }


                            // remove component from hashtable
                            decompositionBatch.BatchConsistOfHT.Remove(currentComponent.Id);

                            //Next loop should be started with new prepmsg! (Until TCP/IP changed to correct protocol)
                            prepMsg = createIOMsgForStartingAllPreperationEquipment(decompositionBatch);
                        }

                        // After the loop the flags are checked again. A stop or reset during the
                        // last component must not report the line as done.
                        if (!m_wasReset && m_shouldBeRunning)
                        {

                            // Pin of sensor noice in HIMA connection
                            // Must be done last for the feed! Is ended at programlinedone in processpinstates.
                            if (!m_wasReset && m_shouldBeRunning)
                            {
                                // Runs only while still running and not reset. The flags are
                                // checked once more afterwards, because the call can take time
                                // while another thread stops the line.
                                emptyScaleHack();
                                if (!m_wasReset && m_shouldBeRunning)
                                {
                                    // programLineDone is reached only when the loop finished every
                                    // component without a stop, reset or hard alarm clearing the
                                    // running flag.
                                    ProgramInterpreter.Instance.programLineDone();
                                }
                            }
                        }
                    }
                    else
                    {
                        //The batch does not fit in the tank
                        AlarmController.Instance.systemHardAlarm(
                            createHardAlarmObject(HARD_ALARM_DESCRIPTION.LAST_BATCH_DONT_FIT_IN_TANK,
                                                 HARD_ALARM_TYPE.PROGRAM_INTERPRETER,
                                                 m_mixIntake.ScaleId,
                                                 "",
                                                 0));
                    }
                }
                else
                {
                    // Nothing to feed
                    // There is nothing to feed to the specified pens  // no message needed
                    m_logALine.logALineToFile("NOTHING TO FEED...",
                        true);

                    // Even with nothing to feed, the line is reported done so the interpreter can
                    // move on. No timer is started, no order is sent and no hard alarm is raised.
                    ProgramInterpreter.Instance.programLineDone();
                }
            }
            catch (StopProgramLineException spe)
            {
                // A stop ends the method with only a log line. There is no hard alarm and no
                // programLineDone, so the line can be resumed later.
                m_logALine.logALineToFile("Execution stopped: " + spe.Message,
                    true);
            }
            catch (RemotePDBServerOfflineException e)
            {
                // The remote server being offline is logged with its stack trace before the alarm
                // is raised.
                m_logALine.logALineToFile("Exception during intake mix: " + e.Message + ", " + e.StackTrace,
                                           true);
                // The Pcid carried by the exception is stored as Int1 of the hard alarm for this
                // scale.
                AlarmController.Instance.systemHardAlarm(
                    createHardAlarmObject(HARD_ALARM_DESCRIPTION.REMOTE_PDB_SERVER_OFFLINE_DURING_BATCH_INTAKE_START,
                                          HARD_ALARM_TYPE.SYSTEM,
                                          m_mixIntake.ScaleId,
                                          "",
                                          e.Pcid));
            }
            catch (DataValidatingException dve)
            {
                // Validation failures are logged the same way as other exceptions.
                m_logALine.logALineToFile("Exception during intake mix: " + dve.Message + ", " + dve.StackTrace,
                                           true);
                // The validation sender is stored as String1, so the alarm shows which data
                // failed.
                AlarmController.Instance.systemHardAlarm(
                    createHardAlarmObject(HARD_ALARM_DESCRIPTION.DATAVALIDATION_ERROR,
                                          HARD_ALARM_TYPE.SYSTEM,
                                          m_mixIntake.ScaleId,
                                          dve.ValidationSender,
                                          0));
            }
            catch (Exception e)
            {
                // Any other exception ends the intake. After logging, it raises a general
                // program-process hard alarm.
                m_logALine.logALineToFile("Exception during intake mix: " + e.Message + ", " + e.StackTrace,
                                           true);
                // The alarm carries only the scale id, with an empty string and 0.
                AlarmController.Instance.systemHardAlarm(
                    createHardAlarmObject(HARD_ALARM_DESCRIPTION.PROGRAM_PROCESS_ERROR,
                                          HARD_ALARM_TYPE.SYSTEM,
                                          m_mixIntake.ScaleId,
                                          "",
                                          0));
            }
        }
        #endregion
        #region Restart funktions


        /// <summary>
        /// Restarts the intake from where it was left.
        /// </summary>
        private void reStartIntake()
        {
            // Same working variables as execute. This path keeps the persistent state restored or
            // built earlier instead of creating a new one.
            ArrayList allComponentsInMix = null;
            Component currentComponent = null;
            Batch decompositionBatch = null;

            IEnumerator componentIDEnumerator = null;

            IOMsg prepMsg = null;

            double wantedWaterQuantity = 0;
            double restQuantity = 0;

            double feedQuantity = 0;

            double fermentedQuantity = 0;

            bool isThereMsgs = false;
            int componentId = 0;

            double waterQuantity = 0;

            //Multiphase mix 
            int DigitalAgitatorSpeed;
            int NumberOfSplit;
            int CountForMixSplit;
            // CountForMixTotal and the values above are recomputed by MPCalcTotalPenAmountInKg,
            // exactly as in a fresh run.
            int CountForMixTotal;

            //Restart vars

            double tAmountInTank = 0;

            //Production must be able to change setpoint during the intake

            // This method is called when the workflow need to be informed that a setpoint has changed
            // It must allways been called after all error checks are done
            // preferably it should be called in a lock area

            //SetPoints must me extracted from batch logical ID's
            SystemSettings pinOffSetpoint;

            try
            {
                // Only the reset flag is cleared here. m_shouldBeRunning was set by
                // resumeExecuting before this thread started. m_componentExec is reused, not
                // recreated.
                m_wasReset = false;

                // A new remote executor is bound to the kept persistent state, which still holds
                // TransferId and the order id in Int7.
                m_remoteComponentExec = new RemoteIntake_BW(m_persistentState, m_mixIntake);

                // Same setting as in execute: the pin-off setpoint's Value1 chooses the dosing
                // branch.
                pinOffSetpoint = ((SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.INLINE_LIQUIDPIN_OFF_SETPOINT).EntityObject);

                m_logALine.logALineToFile("*************************************************",
                    false);
                // Setpoint used for synchronization, transfer id and a possible new remote order.
                int setPoint = ((SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.PREPINTAKESETPOINT).EntityObject).Value1;

                // The GUI steps and synchronization repeat as in execute, using the first pen of
                // the range.
                informgui(PROGRAMLINE_STATUS_MESSAGE.SYNCRONIZING_COMPONENTS);
                PDBServiceAgent.Instance.synchronizeComponents(CreateSynchronizeLMBatch(m_mixIntake.FirstPenInIntakeCalculation), setPoint, m_mixIntake.ScaleId);
                // The quantity is computed again from current pen data, not taken from the state
                // of the interrupted run.
                informgui(PROGRAMLINE_STATUS_MESSAGE.CALCULATING__MIXES);

                // Calculate the amount to be feed
                feedQuantity = MixFunctions.Instance.MPCalcTotalPenAmountInKg(m_mixIntake.FirstPenInIntakeCalculation,
                                                                            m_mixIntake.LastPenInIntakeCalcultion,
                                                                            m_mixIntake.MaxIntakeAtPen,
                                                                            m_mixIntake.IntakeInPercentOfDailyQuantity,
                                                                            out m_multiPhaseMix,
                                                                            out  NumberOfSplit,
                                                                            out  CountForMixTotal,
                                                                            out  CountForMixSplit,
                                                                            out  DigitalAgitatorSpeed,
                                                                            false);

                // Raw total over the pen range, before regulation.
                m_logALine.logALineToFile("Amount to be feed (after run through pen Data):" + feedQuantity,
                    false);

                //*************************************************************
                //USER REGULATION OF MIX
                //*************************************************************
                feedQuantity = MixFunctions.Instance.updateMixQuantityAccordingToRegulationquantity(
                                                                            m_mixIntake.AddQuantity,
                                                                            feedQuantity,
                                                                            m_mixIntake.RegulationQuantity);
                // Regulated total. Zero or less leads to the nothing-to-feed branch.
                m_logALine.logALineToFile("Amount to be feed (after regulation):" + feedQuantity,
                    false);

                //*************************************************************
                //SUBTRACT REST QUANTITY IN TANK
                //*************************************************************
                if (m_mixIntake.CalculateWithRestQuantity)
                {
                    // Double9 is the start weight kept from the original run, so the rest is
                    // measured against the weight before the first dosing.
                    feedQuantity = MixFunctions.Instance.minusRestAmountInTank(feedQuantity, m_persistentState.Double9, m_mixIntake.ScaleId);
                }

                // Quantity after the rest in tank, before decomposition and the restart
                // correction.
                m_logALine.logALineToFile("Amount to be feed (after include rest amount in tank):" + feedQuantity,
                    false);

                //*******************************************************
                //FEED THE AMOUNT
                //*******************************************************
                if (feedQuantity > 0)
                {
                    // Receives only the split batch out value of decompositionOf.
                    Batch splitBatch = null;

                    // Decomposition of a batch
                    if (m_mixIntake.DecompositionOfRestQuantityTank || m_mixIntake.DecompositionOfRestQuantityPipes)
                    {
                        // Recomputes the decomposed batch. The restart correction below may then
                        // raise one of its entries.
                        decompositionBatch = MixFunctions.Instance.decompositionOf(feedQuantity,
                                                                                   m_multiPhaseMix,
                                                                                   m_mixIntake.ScaleId,
                                                                                   m_mixIntake.FirstPenInIntakeCalculation,
                                                                                   m_mixIntake.LastPenInIntakeCalcultion,
                                                                                   m_mixIntake.DecompositionOfRestQuantityPipes,
                                                                                   m_mixIntake.DecompositionOfRestQuantityTank,
                                                                                   out waterQuantity,
                                                                                   out splitBatch,
                                                                                   out restQuantity);

                        // correct the intake amount if there is a recipe restart. 
                        if (m_persistentState.Bool1)
                        {
                            // find the component, and add amount
                            foreach (BatchConsistOf batch in decompositionBatch.BatchConsistOfHT.Values)
                            {
                                // When Bool1 is set, the entry for the component saved in Int6
                                // gets Double7 added, both to the entry and to the batch total.
                                // Example: 40 kg becomes 45 kg and a 300 kg total becomes 305 kg
                                // when Double7 is 5. This happens only on the decomposition path.
                                if (batch.FK_Component_ID == m_persistentState.Int6)
                                {
                                    // Adds the saved extra amount to the component's own amount.
                                    batch.ComponentAmount += m_persistentState.Double7;
                                    // Keeps the batch total equal to the corrected sum, because
                                    // feedQuantity is taken from it next.
                                    decompositionBatch.Amount += m_persistentState.Double7;
                                }
                            }
                        }

                        // feedQuantity includes any restart correction before the fermented-feed
                        // step and the space check.
                        feedQuantity = decompositionBatch.Amount;
                    }
                    else
                    {
                        // Without decomposition no restart correction is applied. waterQuantity
                        // and restQuantity stay 0.
                        decompositionBatch = MixFunctions.Instance.createWantedBatch(feedQuantity,
                                                                                     m_multiPhaseMix,
                                                                                     feedQuantity, out wantedWaterQuantity);
                    }

                    // The returned batch replaces the earlier one and is the batch that is reduced
                    // for water and dosed.
                    decompositionBatch = MixFunctions.Instance.calcFermentedFeed(feedQuantity, m_multiPhaseMix, decompositionBatch, waterQuantity, restQuantity, out fermentedQuantity);

                    // Preparation restarts with a new message and counter, so the time already
                    // counted in the interrupted run does not carry over.
                    if (m_mixIntake.PreparationStart == PREPARATIONTYPE.COMPLETE_PREPARATION)
                    {
                        // An old timer is disposed and the counter zeroed, so preparation time
                        // left starts again from the full PreparationTime.
                        if (m_prepComponentTimer != null)
                        {
                            m_prepComponentTimer.Dispose();
                            m_timeGoneSincePrepStart = 0;
                        }

                        // Covers every component still in the recomputed batch, including those
                        // that are skipped later as already done.
                        prepMsg = createIOMsgForStartingAllPreperationEquipment(decompositionBatch);

                        //(2007-12-03 the check for this is moved to outer section)
                        m_prepComponentTimer = new System.Threading.Timer(new System.Threading.TimerCallback(updatePrepComponentTime),
                                    null, 1000, 1000);// The TimerEvent is called every second, with a delay on 1 second.
                        // Each IntakeParam receives prepMsg as carrying outputs.
                        isThereMsgs = true;

                    }
                    #region LM Communication
                    //Only when no OrderId was saved from earlier execution, check for LM components, and create a new order if there were any.
                    if (m_persistentState.Int7 == 0)
                    {
                        // Runs only when Int7 is 0, meaning no order id was saved earlier. An
                        // order already sent is not sent twice after a resume.
                        if ((m_mineralBatch = CreateLMBatch(decompositionBatch)) != null)
                        {
                            // A missing transfer id, 0 or negative, is fetched and saved before
                            // the order is sent.
                            if (m_persistentState.TransferId <= 0)
                            {
                                m_persistentState.TransferId = HolderFacade_BC.Instance.getTransferId(setPoint);
                                PersistentProgramLineStateHolder.Instance.updatePersistentProgramLineState(m_persistentState);
                            }
                            // Sends the remote-type components of the recomputed batch as one
                            // intake order.
                            RemoteOrderStatus remoteOrderStatus = PDBServiceAgent.Instance.sendOrder(m_mineralBatch, m_mixIntake.ScaleId, setPoint, 1, ORDER_TYPE.INTAKE, m_persistentState.TransferId, 0, 0, 0, 0, 0, 0, 0, 0, default(DF_DELIVERY_FOR), 0, 0, 0);
                            // The order id is stored so that a later resume skips this block.
                            m_persistentState.Int7 = remoteOrderStatus.OrderId;
                            // Save the orderid so we can continue waiting when resuming after a breakdown.
                            PersistentProgramLineStateHolder.Instance.updatePersistentProgramLineState(m_persistentState);
                        }
                    }
                    #endregion
                    //If antibiotics were fed, devaluate the amount of water to add.

                    devaluateWaterAmount(decompositionBatch, m_persistentState.Double10);

                    // Restart handling, for avoiding overfilling. 
                    tAmountInTank = ((Scale)ScaleHolder.Instance.getScale(m_mixIntake.ScaleId).EntityObject).ActualContentKg - m_persistentState.Double9;

                    // tAmountInTank is what was added since the start: current content minus the
                    // start weight Double9, floored at 0. Example: start 200 kg and now 350 kg
                    // gives 150 kg.
                    if (tAmountInTank < 0)
                        tAmountInTank = 0;

                    // Only the part not yet in the tank has to fit. Example: a 500 kg batch with
                    // 150 kg already added asks for space for 350 kg.
                    if (MixFunctions.Instance.isThereSpaceInTank(feedQuantity - tAmountInTank, m_mixIntake.ScaleId))
                    {

                        // Sorted ascending, as in execute. The comparisons with Int6 below depend
                        // on this order.
                        allComponentsInMix = addKeysToArrayList(decompositionBatch.BatchConsistOfHT);
                        // Iterating the copy lets entries be removed from the hashtable inside the
                        // loop.
                        componentIDEnumerator = allComponentsInMix.GetEnumerator();

                        // Start the feed; the intake of components bacth

                        while (componentIDEnumerator.MoveNext())
                        {
                            // Keys are component ids, also used to index the mix's
                            // MixesConsistOfHT.
                            componentId = (int)componentIDEnumerator.Current;

                            // Looks up the component record for the entry's FK_Component_ID.
                            currentComponent = (Component)ComponentHolder.Instance.getComponent(((BatchConsistOf)decompositionBatch.BatchConsistOfHT[componentId]).FK_Component_ID).EntityObject;
                            // Counted from the preparation timer started in this restart, floored
                            // at 0.
                            int preparationTimeLeft = currentComponent.PreparationTime > m_timeGoneSincePrepStart ? currentComponent.PreparationTime - m_timeGoneSincePrepStart : 0;

                            //Don't interrupt unexpectedly and feed a component if the task is done.
                            if (m_wasReset || !m_shouldBeRunning)
                            {
                                // Stop, reset and hard alarm from other threads end the restart
                                // before the next component.
                                break;
                            }
                            // Is the component to be resumed?
                            if (m_persistentState.Int6 > 0 && m_persistentState.Int6 == currentComponent.Id)
                            {
                                // Execute the resume method, and hereby reusing any hardware setup we might have.
                                if (m_persistentState.State < (int)INTAKE_STATE.DONE)
                                {
                                    // The component saved in Int6 is resumed only while its saved
                                    // State is below DONE; a finished one is skipped.
                                    // resumeExecuting gets the entries looked up by the Int6 key,
                                    // including any Double7 correction, so the executor can
                                    // continue with its existing setup.
                                    m_componentExec.resumeExecuting(new IntakeParam(m_mixIntake.ScaleId,
                                        ((MixesConsistOf)m_multiPhaseMix.MixesConsistOfHT[m_persistentState.Int6]).DigitalAgitatorSpeed,
                                        ((MixesConsistOf)m_multiPhaseMix.MixesConsistOfHT[m_persistentState.Int6]).AnalogAgitatorSpeed,
                                        m_persistentState.Int6,
                                        ((MixesConsistOf)m_multiPhaseMix.MixesConsistOfHT[m_persistentState.Int6]).AlternativeComponentId,
                                        m_mixIntake.PreparationStart,
                                        ((BatchConsistOf)decompositionBatch.BatchConsistOfHT[m_persistentState.Int6]).ComponentAmount,
                                        isThereMsgs,
                                        prepMsg,
                                        true,
                                        preparationTimeLeft,
                                        ((BatchConsistOf)decompositionBatch.BatchConsistOfHT[m_persistentState.Int6]).ComponentAmount,
                                        0,
                                        m_mixIntake.ScaleId,
                                        m_multiPhaseMix.MixId,
                                        1,
                                        m_persistentState,
                                        INTAKE_COMPONENT_CALLED_BY.MIX_INTAKE,
                                        m_mixIntake.FK_ProgramProcess_Number,
                                        m_mixIntake.StepNumber,
                                        fermentedQuantity,
                                        CountForMixSplit,
                                        DigitalAgitatorSpeed,
                                        NumberOfSplit,
                                        CountForMixTotal
                                      ));
                                }
                            }
                            else if (currentComponent.Id > 0)
                            {

                                // Only start from where we left off last time.
                                if (currentComponent.Id > m_persistentState.Int6)
                                {
                                    //Component Type setup. No need for currentComponent.Id check here.
                                    if (currentComponent.ComponentType == COMPONENT_TYPE.INLINE_LIQUIDPIN ||
                                        currentComponent.ComponentType == COMPONENT_TYPE.LIQUID ||
                                        currentComponent.ComponentType == COMPONENT_TYPE.DRY ||
                                        currentComponent.ComponentType == COMPONENT_TYPE.WATER)
                                    {
                                        //Don't run pin off for water!
                                        if (currentComponent.Id != pinOffSetpoint.Value1)
                                        {
                                            //dosing component.
                                            m_componentExec.execute(new IntakeParam(m_mixIntake.ScaleId,
                                                ((MixesConsistOf)m_multiPhaseMix.MixesConsistOfHT[componentId]).DigitalAgitatorSpeed, 
                                                ((MixesConsistOf)m_multiPhaseMix.MixesConsistOfHT[componentId]).AnalogAgitatorSpeed,
                                                                                   currentComponent.Id, ((MixesConsistOf)m_multiPhaseMix.MixesConsistOfHT[componentId]).AlternativeComponentId,
                                                                                   m_mixIntake.PreparationStart,
                                                                                   ((BatchConsistOf)decompositionBatch.BatchConsistOfHT[componentId]).ComponentAmount,
                                                                                   isThereMsgs,
                                                                                   prepMsg,
                                                                                   true,
                                                                                   preparationTimeLeft,
                                                ((BatchConsistOf)decompositionBatch.BatchConsistOfHT[componentId]).ComponentAmount,
                                                                                   0,
                                                                                   m_mixIntake.ScaleId,
                                                                                   m_multiPhaseMix.MixId,
                                                                                   1,
                                                                                   m_persistentState,
                                                                                   INTAKE_COMPONENT_CALLED_BY.MIX_INTAKE,
                                                                                   m_mixIntake.FK_ProgramProcess_Number,
                                                                                   m_mixIntake.StepNumber,
                                                                                   fermentedQuantity,
                                                                                   CountForMixSplit,
                                                                                   DigitalAgitatorSpeed,
                                                                                   NumberOfSplit,
                                                                                   CountForMixTotal
                                                                                   ));
                                        }
                                        else
                                        {
                                            // Every fresh dose in the restart runs only for ids
                                            // above Int6, so with the ascending order all
                                            // components below the saved one count as done. As in
                                            // execute, the pin-off setpoint component is dosed
                                            // with -1 as the alternative component.
                                            m_componentExec.execute(new IntakeParam(m_mixIntake.ScaleId,
                                                ((MixesConsistOf)m_multiPhaseMix.MixesConsistOfHT[componentId]).DigitalAgitatorSpeed, 
                                                ((MixesConsistOf)m_multiPhaseMix.MixesConsistOfHT[componentId]).AnalogAgitatorSpeed,
                                                                                 currentComponent.Id,
                                                                                 -1,
                                                                                 m_mixIntake.PreparationStart,
                                                                                 ((BatchConsistOf)decompositionBatch.BatchConsistOfHT[componentId]).ComponentAmount,
                                                                                 isThereMsgs,
                                                                                 prepMsg,
                                                                                 true,
                                                                                 preparationTimeLeft,
                                                ((BatchConsistOf)decompositionBatch.BatchConsistOfHT[componentId]).ComponentAmount,
                                                                                 0,
                                                                                 m_mixIntake.ScaleId,
                                                                                 m_multiPhaseMix.MixId,
                                                                                 1,
                                                                                 m_persistentState,
                                                                                INTAKE_COMPONENT_CALLED_BY.MIX_INTAKE,
                                                                                m_mixIntake.FK_ProgramProcess_Number,
                                                                                m_mixIntake.StepNumber,
                                                                               fermentedQuantity,
                                                                               CountForMixSplit,
                                                                               DigitalAgitatorSpeed,
                                                                               NumberOfSplit,
                                                                               CountForMixTotal
                                                                                 ));
                                        }
                                    }
                                }
                            }

                            // remove component from hashtable
                            decompositionBatch.BatchConsistOfHT.Remove(currentComponent.Id);

                            //Next loop should be started with new prepmsg! (Until TCP/IP changed to correct protocol)
                            prepMsg = createIOMsgForStartingAllPreperationEquipment(decompositionBatch);
                        }

                        // The line is reported done only if nothing stopped or reset the restart
                        // during the loop.
                        if (!m_wasReset && m_shouldBeRunning)
                        {

                            // Pin of sensor noice in HIMA connection
                            // Must be done last for the feed! Is ended at programlinedone in processpinstates.
                            if (!m_wasReset && m_shouldBeRunning)
                            {
                                // Runs only while still running, with the flags checked again
                                // before the line is reported done.
                                emptyScaleHack();
                                if (!m_wasReset && m_shouldBeRunning)
                                {
                                    // Completes the resumed line the same way a fresh run does.
                                    ProgramInterpreter.Instance.programLineDone();
                                }
                            }
                        }

                    }
                    else
                    {
                        //The batch does not fit in the tank
                        AlarmController.Instance.systemHardAlarm(
                            createHardAlarmObject(HARD_ALARM_DESCRIPTION.LAST_BATCH_DONT_FIT_IN_TANK,
                                                 HARD_ALARM_TYPE.PROGRAM_INTERPRETER,
                                                 m_mixIntake.ScaleId,
                                                 "",
                                                 0));
                    }
                }
                else
                {
                    // Nothing to feed
                    // There is nothing to feed to the specified pens  // no message needed
                    m_logALine.logALineToFile("NOTHING TO FEED...",
                        false);

                    // With nothing left to feed, the resumed line is finished at once.
                    ProgramInterpreter.Instance.programLineDone();
                }
            }
            catch (StopProgramLineException spe)
            {
                // A stop during the restart is only logged, so the line can be resumed again.
                m_logALine.logALineToFile("Execution stopped: " + spe.Message,
                    true);
            }
            catch (RemotePDBServerOfflineException e)
            {
                // The remote server went offline during the resumed intake.
                m_logALine.logALineToFile("Exception during intake mix: " + e.Message + ", " + e.StackTrace,
                                           true);
                // Raises the same offline alarm as execute, with the exception's Pcid as Int1.
                AlarmController.Instance.systemHardAlarm(
                    createHardAlarmObject(HARD_ALARM_DESCRIPTION.REMOTE_PDB_SERVER_OFFLINE_DURING_BATCH_INTAKE_START,
                                          HARD_ALARM_TYPE.SYSTEM,
                                          m_mixIntake.ScaleId,
                                          "",
                                          e.Pcid));
            }
            catch (DataValidatingException dve)
            {
                // Validation failure in the resumed intake.
                m_logALine.logALineToFile("Exception during intake mix: " + dve.Message + ", " + dve.StackTrace,
                                           true);
                // The validation sender goes into String1 of the alarm.
                AlarmController.Instance.systemHardAlarm(
                    createHardAlarmObject(HARD_ALARM_DESCRIPTION.DATAVALIDATION_ERROR,
                                          HARD_ALARM_TYPE.SYSTEM,
                                          m_mixIntake.ScaleId,
                                          dve.ValidationSender,
                                          0));
            }
            catch (Exception e)
            {
                // Any other failure of the resumed intake.
                m_logALine.logALineToFile("Exception during intake mix: " + e.Message + ", " + e.StackTrace,
                                           true);
                // A general program-process alarm for the scale.
                AlarmController.Instance.systemHardAlarm(
                    createHardAlarmObject(HARD_ALARM_DESCRIPTION.PROGRAM_PROCESS_ERROR,
                                          HARD_ALARM_TYPE.SYSTEM,
                                          m_mixIntake.ScaleId,
                                          "",
                                          0));
            }
        }

        /// <summary>
        /// Counts the seconds gone since the start of the preparation.
        /// </summary>
        /// <param name="state">
        /// Not used.
        /// </param>
        private void updatePrepComponentTime(object state)
        {
            // Runs on a thread-pool thread once per second for as long as the timer lives. The
            // dosing loops read the count as elapsed preparation seconds.
            m_timeGoneSincePrepStart++;
        }

        #endregion
        #region Help functions

        /// <summary>
        /// Create a message that is used to start the preperation equipment when intake starts.
        /// Gets the physical id that references the pcid and conf msg id.
        /// </summary>
        /// <param name="decompositionBatch">
        /// The decomposition batch.
        /// </param>
        /// <returns>
        /// A message.
        /// </returns>
        private IOMsg createIOMsgForStartingAllPreperationEquipment(Batch decompositionBatch)
        {
            // An empty batch yields a message with no data messages.
            IOMsg prepMsg = new IOMsg();
            IODataMessage temp = null;

            IDictionaryEnumerator tenum = null;
            Component comp = null;

            // Each key is cast to int and used as a component id, so the batch keys must be boxed
            // ints.
            tenum = decompositionBatch.BatchConsistOfHT.GetEnumerator();
            while (tenum.MoveNext())
            {
                comp = (Component)ComponentHolder.Instance.getComponent((int)tenum.Key).EntityObject;

                //Apply working cycle for the current device!

                //Check each component if it should be set!
                temp = new IODataMessage();
                // The component's logical preparation output is mapped to its physical id through
                // LogicalToPhysicalHolder, which returns the message that is then filled in.
                temp.LogicalId = comp.LogicIOPrepComponentOut;
                temp = LogicalToPhysicalHolder.Instance.getPhysicalId(temp);

                temp.IoMessageType = IO_MESSAGE_TYPE.OUTPUT;
                // Only outputs whose value is still 0 are set to 1 and added. Outputs that are
                // already 1 are left out, so the message holds only outputs to switch on.
                if (temp.TheValue == 0)
                {
                    temp.TheValue = 1;
                    prepMsg.addDataMessage(temp);
                }
            }

            // The caller passes this message into IntakeParam.
            return prepMsg;
        }

        /// <summary>
        /// Create an array from the hashtable with ID's
        /// </summary>
        /// <param name="batchPart">
        /// The batchPart, is a hashtable
        /// </param>
        /// <returns>
        /// Arraylist sorted with ID's
        /// </returns>
        private ArrayList addKeysToArrayList(Hashtable batchPart)
        {
            // Copies the keys so the caller can iterate the list while removing entries from the
            // hashtable.
            IDictionaryEnumerator enumerator = null;
            ArrayList list = new ArrayList();

            enumerator = batchPart.GetEnumerator();

            while (enumerator.MoveNext())
            {
                list.Add(enumerator.Key);
            }
            // ArrayList.Sort uses the default comparer. With int keys this gives ascending ids;
            // mixed key types would throw. An empty table gives an empty list.
            list.Sort();
            // The dosing loops rely on this ascending order.
            return list;
        }

        /// <summary>
        /// Creation of hard alarm. Hides detail knowledge. 
        /// </summary>
        /// <param name="hardAlarmDescription">
        /// The hard alarm description.
        /// </param>
        /// <param name="hardAlarmType">
        /// The hard alarm type.
        /// </param>
        /// <param name="scaleId">
        /// The scale id.
        /// </param>
        /// <param name="string1">
        /// A stirng1.
        /// </param>
        /// <param name="int1">
        /// An int1.
        /// </param>
        /// <returns>
        /// The hardalarm object.
        /// </returns>
        private HardAlarm createHardAlarmObject(HARD_ALARM_DESCRIPTION hardAlarmDescription, HARD_ALARM_TYPE hardAlarmType, int scaleId, string string1, int int1){
        // Fills every field in one place so each alarm has wall-clock time, program-clock time,
        // NEW_ALARM status, scale id and both free fields. Every catch block and the tank space
        // check build their alarms here.
        HardAlarm hardAlarm = new HardAlarm();

            // skriver new HardAlarm(); och måste komma ihåg att sätta alla egenskaper
            // samlar all information som HardAlarm klassen ska ha.
            hardAlarm.ActualTime = DateTime.Now;
            hardAlarm.AlarmDescription = hardAlarmDescription;
            hardAlarm.AlarmStatus = HARD_ALARM_STATUS.NEW_ALARM;
            hardAlarm.AlarmType = hardAlarmType;
            // ProgramTime comes from ProgramClock, separate from the wall-clock ActualTime set
            // above.
            hardAlarm.ProgramTime = ProgramClock.Instance.getTime();
            hardAlarm.ScaleId = scaleId;
            hardAlarm.String1 = string1;
            hardAlarm.Int1 = int1;

            // The caller hands the object to AlarmController.systemHardAlarm.
            return hardAlarm;
        }
        #endregion
        #region Resume method

        /// <summary>
        /// Moved on StopProgramLineException. Stops current execution.
        /// </summary>
        public void stopExecuting()
        {
            // The program line is reloaded from the process and step numbers in the persistent
            // state, so a stop also works after a breakdown, when m_mixIntake may be unset.
            ProgramProcess programProcess = (ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(m_persistentState.ProgramProcessNumber).EntityObject;
            m_mixIntake = (MixIntakeMultiphase)(programProcess.ProgramLineHT[m_persistentState.StepNumber]);

            // Lock block for setting current state.
            {
                // The dosing loop sees this flag before its next component and breaks without
                // calling programLineDone.
                m_shouldBeRunning = false;
            }


            // If no executor exists yet, a new one is created only so the stop can be forwarded.
            m_componentExec = m_componentExec != null ? m_componentExec : new ComponentIntakeExec_BW();
            m_componentExec.stopExecuting();

            m_remoteComponentExec = m_remoteComponentExec != null ? m_remoteComponentExec : new RemoteIntake_BW(m_persistentState, m_mixIntake);
            // The remote executor is stopped as well, created from the current state if missing.
            m_remoteComponentExec.stopExecuting();
        }


        /// <summary>
        /// Resumes an execution from where it was left.
        /// Send to new thread.
        /// </summary>
        public void resumeExecuting()
        {
            // Reloads the program line from the persisted process and step numbers.
            ProgramProcess programProcess = (ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(m_persistentState.ProgramProcessNumber).EntityObject;
            m_mixIntake = (MixIntakeMultiphase)(programProcess.ProgramLineHT[m_persistentState.StepNumber]);

            // Set before the thread starts, because reStartIntake clears only the reset flag and
            // its loop breaks while this flag is false.
            m_shouldBeRunning = true;
            // Clears the alarm stored by hardAlarmReset once execution resumes.
            m_hardAlarm = null;
            // Resume execution in background
            // Creates a new thread for every execution

            //start thread for starting intakes.
            System.Threading.Thread intakeThread = new System.Threading.Thread(reStartIntake);
            // Returns at once. The restart runs on its own thread, and each call starts another
            // thread.
            intakeThread.Start();
        }

        /// <summary>
        /// Method to reset the objects execute method.
        /// </summary>
        public void reset()
        {
            // Reloads the line from the persisted process and step numbers before resetting.
            ProgramProcess programProcess = (ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(m_persistentState.ProgramProcessNumber).EntityObject;
            m_mixIntake = (MixIntakeMultiphase)(programProcess.ProgramLineHT[m_persistentState.StepNumber]);
            // Lock block for setting current state.
            {
                m_shouldBeRunning = false;
                // The reset flag makes both loops break. The line is then not reported done, even
                // if running is set true again.
                m_wasReset = true;
            }
            // Forwards the reset to the existing component executor. Unlike the other control
            // methods, this one does not create an executor when none exists.
            m_componentExec.reset();

            m_remoteComponentExec = m_remoteComponentExec != null ? m_remoteComponentExec : new RemoteIntake_BW(m_persistentState, m_mixIntake);
            // The remote executor is reset as well, created from the current state if missing.
            m_remoteComponentExec.reset();
        }

        /// <summary>
        /// resuming an intake after breakdown
        /// </summary>
        /// <param name="oldstate">
        /// The oldstate.
        /// </param>
        public void resumeAfterBreakdown(PersistentProgramLineState oldstate)
        {
            // The old state replaces any current one. From now on it supplies the start weight,
            // Int6, Int7, TransferId and the process and step numbers.
            m_persistentState = oldstate;

            ProgramProcess programProcess = (ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(m_persistentState.ProgramProcessNumber).EntityObject;
            // Reloads the line this state belongs to.
            m_mixIntake = (MixIntakeMultiphase)(programProcess.ProgramLineHT[m_persistentState.StepNumber]);

            //resume component exe


            m_componentExec = m_componentExec != null ? m_componentExec : new ComponentIntakeExec_BW();
            // Passes the old state to the component executor, created if missing. No dosing starts
            // here; only resumeExecuting starts reStartIntake.
            m_componentExec.resumeAfterBreakdown(oldstate);

            //resume remote component exe
            m_remoteComponentExec = m_remoteComponentExec != null ? m_remoteComponentExec : new RemoteIntake_BW(m_persistentState, m_mixIntake);
            // The remote executor is restored from the same state.
            m_remoteComponentExec.resumeAfterBreakdown(oldstate);
        }
        /// <summary>
        /// A softalarm catched, propagate to underlying objects
        /// </summary>
        /// <param name="softAlarm"></param>
        public void softAlarm(SoftAlarm softAlarm)
        {
            // This log line and the one at the end bracket the call with 1 and -1.
            LogToFile.Instance.logALineToFile("del;AO_sa;bwMixIM;1", false, EXTENDED_LOGGING.CALL_TIME);
            // Reloads the line from the persisted state before forwarding.
            ProgramProcess programProcess = (ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(m_persistentState.ProgramProcessNumber).EntityObject;
            m_mixIntake = (MixIntakeMultiphase)(programProcess.ProgramLineHT[m_persistentState.StepNumber]);
            // Flags stay as they are, so a soft alarm does not break the dosing loop. It is only
            // passed on to both executors, which are created if missing.
            m_componentExec = m_componentExec != null ? m_componentExec : new ComponentIntakeExec_BW();
            m_componentExec.softAlarm(softAlarm);

            m_remoteComponentExec = m_remoteComponentExec != null ? m_remoteComponentExec : new RemoteIntake_BW(m_persistentState, m_mixIntake);
            // The remote executor gets the same soft alarm.
            m_remoteComponentExec.softAlarm(softAlarm);
            // Closing log line of the pair.
            LogToFile.Instance.logALineToFile("del;AO_sa;bwMixIM;-1", false, EXTENDED_LOGGING.CALL_TIME);
        }

        #endregion

        #region Alarm Observer

        /// <summary>
        /// Method that is called whenever there is a new active hard alarm.
        /// Method should wait and resume execution later.
        /// </summary>
        /// <param name="hardAlarm">
        /// The hard alarm object.
        /// </param>
        public void hardAlarm(HardAlarm hardAlarm)
        {
            // Opening log line with 1; the closing one at the end uses -1.
            LogToFile.Instance.logALineToFile("del;AO_ha;bwMixIM;1", false, EXTENDED_LOGGING.CALL_TIME);
            // Reloads the line from the persisted process and step numbers.
            ProgramProcess programProcess = (ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(m_persistentState.ProgramProcessNumber).EntityObject;
            m_mixIntake = (MixIntakeMultiphase)(programProcess.ProgramLineHT[m_persistentState.StepNumber]);
            // An executor is created if missing, so the alarm can be forwarded.
            m_componentExec = m_componentExec != null ? m_componentExec : new ComponentIntakeExec_BW();

            // Lock block for setting current state.
            {
                // The flag is cleared before the alarm is forwarded, so the loop stops at its next
                // component check and does not call programLineDone.
                m_shouldBeRunning = false;
            }

            // Passes the hard alarm to the component executor.
            m_componentExec.hardAlarm(hardAlarm);
            m_remoteComponentExec = m_remoteComponentExec != null ? m_remoteComponentExec : new RemoteIntake_BW(m_persistentState, m_mixIntake);
            // Passes the hard alarm to the remote executor, created if missing.
            m_remoteComponentExec.hardAlarm(hardAlarm);
            LogToFile.Instance.logALineToFile("del;AO_ha;bwMixIM;-1", false, EXTENDED_LOGGING.CALL_TIME);
        }

        /// <summary>
        /// Method that is called whenever there is a hard alarm reset and
        /// the method should resume the method.
        /// </summary>
        /// <param name="hardAlarm"></param>
        public void hardAlarmReset(HardAlarm hardAlarm)
        {
            // Opening log line of the pair.
            LogToFile.Instance.logALineToFile("del;AO_hr;bwMixIM;1", false, EXTENDED_LOGGING.CALL_TIME);

            // Reloads the line from the persisted state.
            ProgramProcess programProcess = (ProgramProcess)ProgramProcessHolder.Instance.getProgramProcess(m_persistentState.ProgramProcessNumber).EntityObject;
            m_mixIntake = (MixIntakeMultiphase)(programProcess.ProgramLineHT[m_persistentState.StepNumber]);

            // Lock block for setting current state.
            {
                // Running is set again and the alarm kept, but no thread is started here. Dosing
                // continues only when resumeExecuting starts reStartIntake, which also clears this
                // stored alarm.
                m_shouldBeRunning = true;

                m_hardAlarm = hardAlarm;
            }
            // Closing log line of the pair.
            LogToFile.Instance.logALineToFile("del;AO_hr;bwMixIM;-1", false, EXTENDED_LOGGING.CALL_TIME);
        }

        /// <summary>
        /// Somekind of alarm.. The workflow cannot react to.
        /// </summary>
        /// <param name="softAlarm">
        /// Never used.
        /// </param>
        public void softAlarmReset(SoftAlarm softAlarm)
        {
            // Do nothing
        }
        #endregion
        #region ISetPointObserver Members

        /// <summary>
        /// Setpoint changes go only to the component executor, which is created if missing. The
        /// setpoint read locally in execute and reStartIntake is not changed.
        /// </summary>
        public void setPointChanged(int setPoint)
        {
            m_componentExec = m_componentExec != null ? m_componentExec : new ComponentIntakeExec_BW();
            // The component executor takes over the new setpoint.
            m_componentExec.setPointChanged(setPoint);
        }

        /// <summary>
        /// Get the set ponit that the mixintake uses
        /// </summary>
        /// <returns></returns>
        public int getSetPoint()
        {
            // Reports 0 until some method has created the component executor.
            if (m_componentExec == null)
            {
                return 0;
            }
            // Reads the setpoint held by the component executor.
            return m_componentExec.getSetPoint();
        }
        #endregion

        #region Help Functions
        /// <summary>
        /// Initialize the persistent state
        /// </summary>
        private void initPersistentState()
        {
            // collect the needed info and store it
            m_persistentState = new PersistentProgramLineState();

            // Marks the line as expanded in the stored tuple state.
            m_persistentState.TupleState = PERSISTENT_PROGRAMLINE_TUPLE_STATE.PROGRAMLINE_EXPANDED;
            // The scale content at the start of the run. reStartIntake subtracts it from the
            // current content to find how much was already added, and both paths use it as the
            // rest in tank.
            m_persistentState.Double9 = ((Scale)ScaleHolder.Instance.getScale(m_mixIntake.ScaleId).EntityObject).ActualContentKg;
            // Process and step numbers let every control method and resumeAfterBreakdown find this
            // program line again.
            m_persistentState.ProgramProcessNumber = m_mixIntake.FK_ProgramProcess_Number;
            m_persistentState.StepNumber = m_mixIntake.StepNumber;
            // Logs the start weight so later restart amounts can be checked against it.
            m_logALine.logALineToFile("Start weight is set: " + m_persistentState.Double9, true);
            // Stored right away, so a breakdown during synchronization or dosing can be resumed
            // with this start weight.
            PersistentProgramLineStateHolder.Instance.updatePersistentProgramLineState(m_persistentState);

        }

        /// <summary>
        /// Pin of sensor noice in HIMA connection
        /// </summary>
        private void emptyScaleHack()
        {
        }
        #endregion


        /// <summary>
        /// Create the batch that should be sent to the remote PDBServer.
        /// Extract all inline Pins from the complete batch.
        /// </summary>
        /// <param name="completeBatch">
        /// The complete batch.
        /// </param>
        /// <returns>
        /// The <see cref="Batch"/>.
        /// </returns>
        private Batch CreateLMBatch(Batch completeBatch)
        {
            // Stays null when no entry has one of the listed types. The caller then sends no
            // remote order.
            Batch batch = null;
            BatchConsistOf currentBcOfComponent = null;
            Component currentComponent = null;

            // Walks every entry of the complete batch in hashtable order.
            IDictionaryEnumerator ht = completeBatch.BatchConsistOfHT.GetEnumerator();
            while (ht.MoveNext())
            {
                currentBcOfComponent = (BatchConsistOf)ht.Value;
                // The entry's FK_Component_ID gives the component and its type.
                currentComponent = (Component)ComponentHolder.Instance.getComponent(currentBcOfComponent.FK_Component_ID).EntityObject;
                // The ten remote types listed here are dosed remotely, while the four local types
                // are dosed by the loop.
                if (currentComponent.ComponentType == COMPONENT_TYPE.MINERAL ||
                    currentComponent.ComponentType == COMPONENT_TYPE.FEED ||
                    currentComponent.ComponentType == COMPONENT_TYPE.ENERGY ||
                    currentComponent.ComponentType == COMPONENT_TYPE.BASE_OR_ACID ||
                    currentComponent.ComponentType == COMPONENT_TYPE.VITAMIN ||
                    currentComponent.ComponentType == COMPONENT_TYPE.NON_ENERGY ||
                    currentComponent.ComponentType == COMPONENT_TYPE.ACTIVE_AGENT ||
                    currentComponent.ComponentType == COMPONENT_TYPE.TRACE_ELEMENT ||
                    currentComponent.ComponentType == COMPONENT_TYPE.CLAY ||
                    currentComponent.ComponentType == COMPONENT_TYPE.ANTIBIOTIC
                    )
                {
                    // The batch is created only on the first matching component.
                    if (batch == null)
                    {
                        batch = new Batch();
                    }
                    // The same BatchConsistOf objects are shared with the complete batch, keyed by
                    // component id. Add throws if an id appears twice.
                    batch.BatchConsistOfHT.Add(currentComponent.Id, currentBcOfComponent);
                }
            }

            // null means no remote-type components in the batch.
            return batch;
        }

        /// <summary>
        /// Create the batch that should be sent to the remote PDBServer.
        /// A method to create batch with only the minerals for update remote server.
        /// Ask for amount to put on the pens and then query for which minerlas to be measures. 
        /// Don't query Max values as we want all to be gathered.
        /// </summary>
        /// <param name="penId">
        /// The pen id.
        /// </param>
        /// <returns>
        /// The <see cref="Batch"/>.
        /// </returns>
        private Batch CreateSynchronizeLMBatch(int penId)
        {
            // Stays null when neither mix has a remote-type component with a non-zero amount.
            Batch syncbatch = null;
            MixesConsistOf currentBcOfComponent = null;
            BatchConsistOf newBcOfComponent = null;
            Component currentComponent = null;
            Mixes normalMix = null;
            Mixes mirrorMix = null;

            // Reused for the normal mix first and then for the mirror mix.
            IDictionaryEnumerator ht = null;
            //We ask the batch consist of different types of components
            MixFunctions.Instance.determineTheMPMix(penId, penId, out normalMix, out mirrorMix);
            // normalMix must be non-null here; the mirror mix is optional.
            ht = normalMix.MixesConsistOfHT.GetEnumerator();

            // Each mix entry is checked by component type and amount.
            while (ht.MoveNext())
            {
                // Entries of the normal mix are MixesConsistOf records.
                currentBcOfComponent = (MixesConsistOf)ht.Value;
                // Looks up the component for its type.
                currentComponent = (Component)ComponentHolder.Instance.getComponent(currentBcOfComponent.FK_Component_ID).EntityObject;
                // Same ten remote types as in CreateLMBatch.
                if (currentComponent.ComponentType == COMPONENT_TYPE.MINERAL ||
                    currentComponent.ComponentType == COMPONENT_TYPE.FEED ||
                    currentComponent.ComponentType == COMPONENT_TYPE.ENERGY ||
                    currentComponent.ComponentType == COMPONENT_TYPE.BASE_OR_ACID ||
                    currentComponent.ComponentType == COMPONENT_TYPE.VITAMIN ||
                    currentComponent.ComponentType == COMPONENT_TYPE.NON_ENERGY ||
                    currentComponent.ComponentType == COMPONENT_TYPE.ACTIVE_AGENT ||
                    currentComponent.ComponentType == COMPONENT_TYPE.TRACE_ELEMENT ||
                    currentComponent.ComponentType == COMPONENT_TYPE.CLAY ||
                    currentComponent.ComponentType == COMPONENT_TYPE.ANTIBIOTIC
                    )
                {
                    // Components with a zero amount in the mix are left out of the
                    // synchronization.
                    if (currentBcOfComponent.ComponentAmount != 0)
                    {
                        // The batch is created on the first qualifying component.
                        if (syncbatch == null)
                        {
                            // New synchronization batch.
                            syncbatch = new Batch();
                        }

                        // The new entry carries only the component id and no amount, so the
                        // synchronization names components without sending quantities.
                        newBcOfComponent = new BatchConsistOf();
                        // The component id is the only field set.
                        newBcOfComponent.FK_Component_ID = currentComponent.Id;

                        // A component with a nonzero amount in both the normal and the mirror mix
                        // is sent only once.
                        syncbatch.BatchConsistOfHT.Add(currentComponent.Id, newBcOfComponent);
                    }
                }
            }

            // The mirror mix is optional and only added when present.
            if (mirrorMix != null)
            {
                // Walks the mirror mix with the same filter.
                ht = mirrorMix.MixesConsistOfHT.GetEnumerator();


                // Same checks as for the normal mix.
                while (ht.MoveNext())
                {
                    // Mirror mix entry.
                    currentBcOfComponent = (MixesConsistOf)ht.Value;
                    // Component of the mirror entry.
                    currentComponent = (Component)ComponentHolder.Instance.getComponent(currentBcOfComponent.FK_Component_ID).EntityObject;
                    // Same ten types again.
                    if (currentComponent.ComponentType == COMPONENT_TYPE.MINERAL ||
                    currentComponent.ComponentType == COMPONENT_TYPE.FEED ||
                    currentComponent.ComponentType == COMPONENT_TYPE.ENERGY ||
                    currentComponent.ComponentType == COMPONENT_TYPE.BASE_OR_ACID ||
                    currentComponent.ComponentType == COMPONENT_TYPE.VITAMIN ||
                    currentComponent.ComponentType == COMPONENT_TYPE.NON_ENERGY ||
                    currentComponent.ComponentType == COMPONENT_TYPE.ACTIVE_AGENT ||
                    currentComponent.ComponentType == COMPONENT_TYPE.TRACE_ELEMENT ||
                    currentComponent.ComponentType == COMPONENT_TYPE.CLAY ||
                    currentComponent.ComponentType == COMPONENT_TYPE.ANTIBIOTIC
                        )
                    {
                        // Again only non-zero amounts qualify.
                        if (currentBcOfComponent.ComponentAmount != 0)
                        {
                            // The batch may not exist yet if the normal mix had no qualifying
                            // component.
                            if (syncbatch == null)
                            {
                                // New synchronization batch.
                                syncbatch = new Batch();
                            }

                            // Entry with only the component id set.
                            newBcOfComponent = new BatchConsistOf();
                            // The component id is the only field set.
                            newBcOfComponent.FK_Component_ID = currentComponent.Id;

                            // The indexer overwrites instead of throwing, which keeps the single
                            // entry per component mentioned above.
                            syncbatch.BatchConsistOfHT[currentComponent.Id] = newBcOfComponent;
                        }
                    }
                }
            }

            // Returns null if nothing qualified.
            return syncbatch;
        }

        /// <summary>
        /// Devaluate the water value of a batch.
        /// Item that is intaken is removed!
        /// 
        /// </summary>
        /// <param name="intakeBatch"></param>
        /// <param name="waterAmount"></param>
        /// <returns></returns>
        private Batch devaluateWaterAmount(Batch intakeBatch, double waterAmount)
        {
            // Changes the batch in place. Both callers ignore the return value and keep using
            // their own reference.
            BatchConsistOf tempComponent = null;

            // A zero or negative water amount stops the walk at once and leaves the batch
            // unchanged.
            double remainingWaterAmount = waterAmount;
            // Removals are collected and applied after the walk, because a Hashtable must not be
            // changed while it is being enumerated.
            int[] itemsToBeRemoved = new int[intakeBatch.BatchConsistOfHT.Count];
            int i = 0;
            // Entries are visited in hashtable order, not by id, so which pin is reduced first
            // follows that order.
            IDictionaryEnumerator ht = intakeBatch.BatchConsistOfHT.GetEnumerator();
            Component compTemp = null;

            // Logs the water amount taken from the order before the reduction.
            m_logALine.logALineToFile("Devaluate water amount (From order): " + waterAmount,
                                      true);

            // Stops as soon as all water is accounted for.
            while (ht.MoveNext() && remainingWaterAmount > 0)
            {
                tempComponent = (BatchConsistOf)ht.Value;

                compTemp = (Component)ComponentHolder.Instance.getComponent(tempComponent.FK_Component_ID).EntityObject;

                //Only devaluate inline liquid pins, since they are the only sensors that can have noise.
                if(compTemp.ComponentType == COMPONENT_TYPE.INLINE_LIQUIDPIN){
                // Each inline liquid pin's amount is subtracted from the remaining water.
                remainingWaterAmount -= tempComponent.ComponentAmount;
                // Example with 30 kg water: a 20 kg pin leaves 10 kg and is removed; then a 25 kg
                // pin leaves -15 kg and is cut to 15 kg.
                if (remainingWaterAmount >= 0)
                {
                    // Fully covered pins are zeroed and marked for removal.
                    tempComponent.ComponentAmount = 0;
                    // The removal key is FK_Component_ID, so this relies on the entry key being
                    // the component id.
                    itemsToBeRemoved[i++] = tempComponent.FK_Component_ID;
                }
                else
                {
                    // Partly covered pin: only the shortfall remains to be dosed.
                    tempComponent.ComponentAmount = -remainingWaterAmount;
                }
                }
            }
            // Applies the removals. Batch.Amount is not changed, which is why the space check
            // still sees the larger quantity.
            for (int j = 0; j < i; j++)
            {
                // Removes each fully covered pin from the batch.
                intakeBatch.BatchConsistOfHT.Remove(itemsToBeRemoved[j]);
            }

            // Returns the same batch object it was given.
            return intakeBatch;
        }

        /// <summary>
        /// metod for building an operative message
        /// gather all info needed for the outgoing operative message
        /// </summary>
        /// <param name="message">
        /// </param>
        private void informgui(PROGRAMLINE_STATUS_MESSAGE message)
        {
            // Needs m_mixIntake to be set, because process, step and scale come from it.
            OperationMessage oPMsg = null;

            // Stamps the current time and the INTAKE_MIX line type. The four trailing zeros are
            // passed as given.
            oPMsg = new OperationMessage(DateTime.Now,
                                              ProgramLineType.INTAKE_MIX,
                                              message,
                                              m_mixIntake.FK_ProgramProcess_Number,
                                              m_mixIntake.StepNumber,
                                              m_mixIntake.ScaleId,
                                              0,
                                              0,
                                              0,
                                              0);

            //Send the operative message back to clients
            ClientServiceAgent.Instance.programLineStatus(oPMsg);
        }

    }
}
