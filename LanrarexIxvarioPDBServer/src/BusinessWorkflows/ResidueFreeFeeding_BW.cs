/*
 * Sets up a residue-free feed distribution for one scale. It reserves the scale pump's outputs,
 * saves run state, works out the feed mixture and its density, and selects the pens and pipes to
 * feed. prepareForDistribution is the entry point: it blocks until the pump outputs are reserved,
 * then creates or reuses the persistent state and fills the fields from the program line. Last, it
 * calls calculateDistributionAmount, which selects pens and then starts distribution. Most run
 * state is held in generic slots of m_persistentProgramLineState through the private properties,
 * and stateChanged saves that object whenever the distribution state moves on.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class ResidueFreeFeeding_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver, IIOMessageObserver
    {
        const int MINIMUM_SHOVE_COMPONENT_PERCENT = 50;
        const int MINIMUM_DISRIBUTION_AMOUNT_KG = 20;
        const int LEGAL_FEEDING_AMOUNT_BELOW_MININTANK = -10;
        const int LEGAL_CHANGE_BATCH_AMOUNT_BELOW_MININTANK = 10;

        private Object m_canLockObject = new Object();
        private Scale m_scale;
        private Mixes m_mixToFeed;
        private Mixes m_MPMix1;
        private Mixes m_MPMix2;
        private double m_MPMix1Percent;
        private double m_MPMix2Percent;

        private PersistentProgramLineState m_persistentProgramLineState;
        private ResidueFreeFeeding m_programLine;

        private DISTRIBUTION_TYPE m_distributionType;


        private Object m_setpointLock = new Object();
        private ComponentIntakeExec_BW componentIntakeExec_BW;



        private int shutOffValveOpenTimeInSec = 20;

        /// <summary>
        /// The restart pen range starts at -1, and the methods here never change it.
        /// </summary>
        private int m_restartDistributionFromPenId = -1;
        private int m_restartDistributionToPenId = -1;

        /// <summary>
        /// The fields below stay at -1 until prepareForDistribution copies them from the program
        /// line. That happens before calculateDistributionAmount reads them.
        /// </summary>
        private int m_distributionFromPenId = -1;
        private int m_distributionToPenId = -1;
        private int m_distributionNo = -1;
        private int m_maximumDistributionforPen = -1;
        private int m_mixId = -1;
        private int m_distributionPctOfDailyQuantity = -1;
        /// <summary>
        /// Both distribution types in prepareForDistribution set this to ZERO.
        /// findPensInDistribution reads it to decide which end of the pen range the stored Int9
        /// limits.
        /// </summary>
        private RESIDUE_FREE m_residueFree = RESIDUE_FREE.ONE;


        /// <summary>
        /// These hold the FeedingPenData of the pen being fed and of the one before it. The methods
        /// here do not set them.
        /// </summary>
        private FeedingPenData m_activeFeedingPenData;
        private FeedingPenData m_lastFeedingPenData;


        private DISTRIBUTION_STATE m_state;
        private OperationMessage m_equipmentMessage;

        private System.Timers.Timer m_openShutOffValveTimer;
        private System.Timers.Timer m_setShutOffValveInPositionTimer;
        private System.Timers.Timer m_pumpStartDelayTimer;
        private System.Timers.Timer m_pressureTestingTimer;
        private System.Timers.Timer m_afterflowMeasuringTimer;
        private System.Timers.Timer m_pumpStopDelayTimer;

        private bool m_shouldBeRunning = false;

        private bool m_shutOffValveOpen = false;
        private bool m_shutOffValveIsInPosition = false;
        private bool m_pumpStartDelayDone = false;
        private bool m_pressureTestingDone = false;
        private bool m_penNoXXXXQuantityTooSmall = false;
        private int m_penNoXXXXQuantityTooSmallCounter = 0;
        private bool m_continueMeasuringAfterflow = false;
        private bool m_pauseBetweenFeedingValvesDone = false;
        private int m_pauseTimeBetweenFeedingValve;
        private int m_eventId; // id som binder penevent og allocation sammen
        private bool m_thresholdReached = false;
        private bool m_readyToSwitchToShoveScale = false;
        private bool m_waitingForPumpStopDelay = false;
        private bool m_changingSetpoint = false;
        private bool m_readyForResidueFreeComponentIntakeAfterPen = false;
        private bool m_intakeOfComponentDone = false;
        private double m_setpoint;
        private double m_correction;//in kg
        private double m_nextPensStartWeight;

        /// <summary>
        /// Each findPensInDistribution call rebuilds this list and m_pensIncludedInDistributionAL.
        /// This list holds the FeedingPenData built from the selected pens, in the same order.
        /// </summary>
        private ArrayList m_allFeedingPenDataAL;
        private ArrayList m_feedingPenDataOnPipeAL;
        private ArrayList m_pensIncludedInDistributionAL;
        private THROTTLE_VALVE m_throttleValve;
        private RESIDUAL_QUANTITY_PRIORITY m_residualQuantityPriority;
        private PAUSE_BETWEEN_FEEDINGVALVES m_pauseBetweenFeedingValves;
        private PUMP_DIRECTION m_pumpDirection;
        private double m_sumAmountForCalc;
        private double m_totAmount;

        private Curve m_curve;
        private int m_curveId = -1;

        private double m_scalethresholdInKg;

        private System.Timers.Timer m_pumpKeepAliveTimerMix1;
        private System.Timers.Timer m_pumpKeepAliveTimerMix2;
        private bool m_keepPumpMix1Running;
        private bool m_keepPumpMix2Running;
        private Object m_pumpKeepAliveMix1Lock = new Object();
        private Object m_pumpKeepAliveMix2Lock = new Object();


        private bool m_scaleAndPipeEquipmentRunning;


        private Stack m_feedingSeqStack;
        private ArrayList m_pensInFeedingSeqAL;

        private ArrayList m_remainingFeedingSequencesAL = new ArrayList();

        private bool m_openingShutOffValve = false;
        private System.Timers.Timer m_openingShutOffValveTimer;
        private bool m_startAdjustingFlowSpeed = false;




        private int preSafetyMarginInLiters;
        private int postSafetyMarginInLiters;


        #region singleton

        /// <summary>
        /// The constructor is private, so the Instance property is the only way to get an object of
        /// this class.
        /// </summary>
        private ResidueFreeFeeding_BW()
        {
        }

        public static ResidueFreeFeeding_BW Instance
        {
            get
            {
                // The check and the creation both happen inside the lock, so two threads calling
                // Instance together still create only one object.
                lock (m_instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new ResidueFreeFeeding_BW();
                    }
                }
                return instance;
            }
        }

        #endregion

        #region PersistentProgramLineState-properties

        /// <summary>
        /// Each property in this region is a named view over a generic slot of
        /// m_persistentProgramLineState. Using any of them before prepareForDistribution has
        /// created or restored that object throws NullReferenceException.
        /// </summary>
        private bool PipeReadyForFeeding
        {
            get { return m_persistentProgramLineState.Bool8; }
            set { m_persistentProgramLineState.Bool8 = value; }
        }
        private bool ChangeBatchOnPipeRunning
        {
            get { return m_persistentProgramLineState.Bool9; }
            set { m_persistentProgramLineState.Bool9 = value; }
        }
        private bool FeedingRunning
        {
            get { return m_persistentProgramLineState.Bool10; }
            set { m_persistentProgramLineState.Bool10 = value; }
        }

        private bool RestartChangeBatchOnPipe
        {
            get { return m_persistentProgramLineState.Bool4; }
            set { m_persistentProgramLineState.Bool4 = value; }
        }
        private bool SwitchedToShoveScaleDone
        {
            get { return m_persistentProgramLineState.Bool6; }
            set { m_persistentProgramLineState.Bool6 = value; }
        }
        private bool UseShoveScale
        {
            get { return m_persistentProgramLineState.Bool7; }
            set { m_persistentProgramLineState.Bool7 = value; }
        }
        /// <summary>
        /// The flag is stored as a number in Long3. The setter writes 1 or 0, and the getter treats
        /// every value other than 1 as false, so a stored 2 reads as false.
        /// </summary>
        private bool AmountInScaleChecked
        {
            get { if (m_persistentProgramLineState.Long3 == 1) { return true; } else { return false; } }
            set { if (value == true) { m_persistentProgramLineState.Long3 = 1; } else { m_persistentProgramLineState.Long3 = 0; } }
        }

        private double CalculatedChangeBatchOnPipeAmountInLiters
        {
            get { return m_persistentProgramLineState.Double1; }
            set { m_persistentProgramLineState.Double1 = value; }
        }
        private double FeedMixtureDensity
        {
            get { return m_persistentProgramLineState.Double3; }
            set { m_persistentProgramLineState.Double3 = value; }
        }
        private double ShoveMixtureDensity
        {
            get { return m_persistentProgramLineState.Double4; }
            set { m_persistentProgramLineState.Double4 = value; }
        }
        private double ScaleWeightAtStartFeedingSeq
        {
            get { return m_persistentProgramLineState.Double5; }
            set { m_persistentProgramLineState.Double5 = value; }
        }
        private double AmountPushedOnPipeBeforeSwitchedToShoveScaleInLiters
        {
            get { return m_persistentProgramLineState.Double12; }
            set { m_persistentProgramLineState.Double12 = value; }
        }
        private double FeedingAmountPushedOnPipeInLiters
        {
            get { return m_persistentProgramLineState.Double2; }
            set { m_persistentProgramLineState.Double2 = value; }
        }
        private double RemainingChangeBatchOnPipeAmountInLiters
        {
            get { return m_persistentProgramLineState.Double15; }
            set { m_persistentProgramLineState.Double15 = value; }
        }

        private double ScaleWeightAtFeedingStartInKg
        {
            get { return m_persistentProgramLineState.Double15; }
            set { m_persistentProgramLineState.Double15 = value; }
        }
        /// <summary>
        /// The value is rounded to whole litres before it is stored in a long. Math.Round rounds
        /// halves to the even number, so 12.5 is stored as 12 and 13.5 as 14.
        /// </summary>
        private double FeedAmountBeforeSwitchedToShoveScaleInLiters
        {
            get { return m_persistentProgramLineState.Long5; }
            set { m_persistentProgramLineState.Long5 = (long)(Math.Round(value, 0)); }
        }

        private double ShoveScaleStartWeightInKg
        {
            get { return m_persistentProgramLineState.Double13; }
            set { m_persistentProgramLineState.Double13 = value; }
        }

        private double ScaleStartWeightInKg
        {
            get { return m_persistentProgramLineState.Double11; }
            set { m_persistentProgramLineState.Double11 = value; }
        }

        private double FeedAmountInPipeInLiters
        {
            get { return m_persistentProgramLineState.Double14; }
            set { m_persistentProgramLineState.Double14 = value; }
        }


        private int FeedingFromBatchNo
        {
            get { return m_persistentProgramLineState.Int12; }
            set { m_persistentProgramLineState.Int12 = value; }
        }

        /// <summary>
        /// The value is stored as a long in Long4 and cast to int on every read.
        /// </summary>
        private int LastPipeInOperation
        {
            get { return (int)m_persistentProgramLineState.Long4; }
            set { m_persistentProgramLineState.Long4 = value; }
        }

        #endregion


        #region Distribution Common

        /// <summary>
        /// The field, the Int10 slot and the database are updated in this order on every call, so
        /// the saved state matches the latest state. The caller must have set up
        /// m_persistentProgramLineState first.
        /// </summary>
        private void stateChanged(DISTRIBUTION_STATE state)
        {
            m_state = state;
            Console.WriteLine(m_state);
            m_persistentProgramLineState.Int10 = (int)m_state;
            savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
        }

        /// <summary>
        /// This call blocks until the pump outputs are reserved or a stop is requested. It then
        /// sets up the state and fields and runs pen selection and distribution through
        /// calculateDistributionAmount. programline must be a ResidueFreeFeeding, because of the
        /// casts further down.
        /// </summary>
        private void prepareForDistribution(ProgramLine programline, int distributionFromPenId, int distributionToPenId)
        {
            // One IO message carries two digital outputs, the pump's low-speed and middle-speed
            // lines, both set to 0. Allocating this message reserves those units for the
            // distribution.
            IOMsg activityPumpObstructandEmpty = new IOMsg();
            activityPumpObstructandEmpty.Id = UniqueIdCreater.Instance.getUniqueId();

            IODataMessage ioMessage = new IODataMessage();
            // The logical id comes from the pump of this scale as ScaleHolder holds it. The
            // message returned with the physical id replaces the local one, and the type and value
            // are set on that returned object.
            ioMessage.LogicalId = ((Scale)ScaleHolder.Instance.getScale(m_scale.Id).EntityObject).PumpObj.LogicIOSpeedLowOut.LogicId;
            ioMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(ioMessage);
            ioMessage.IoMessageType = IO_MESSAGE_TYPE.DIGITAL_OUT;
            ioMessage.TheValue = 0;
            activityPumpObstructandEmpty.addDataMessage(ioMessage);

            ioMessage = new IODataMessage();
            ioMessage.LogicalId = ((Scale)ScaleHolder.Instance.getScale(m_scale.Id).EntityObject).PumpObj.LogicIOSpeedMiddleOut.LogicId;
            ioMessage = LogicalToPhysicalHolder.Instance.getPhysicalId(ioMessage);
            ioMessage.IoMessageType = IO_MESSAGE_TYPE.DIGITAL_OUT;
            ioMessage.TheValue = 0;
            activityPumpObstructandEmpty.addDataMessage(ioMessage);

            // This message tells the GUI that the line is waiting for the pump to be reserved. It
            // is sent again on each retry.
            OperationMessage opMsgActivityPumpObstructandEmpty
                = new OperationMessage(Clock.Instance.getTime(),
                    programline.Type, PROGRAMLINE_STATUS_MESSAGE.ACTIVITYPUMPOBSTRUCTANDEMPTY
                    , programline.FK_ProgramProcess_Number, programline.StepNumber, m_scale.Id
                    , programline.DigitalAgitatorSpeed, 0, 0, 0);
            informGui(opMsgActivityPumpObstructandEmpty);

            AllocationHelper allocationHelper = new AllocationHelper();
            // The loop retries the allocation about once a second and refreshes the start time
            // shown in the GUI each time. If m_shouldBeRunning turns false, it throws
            // StopProgramLineException and the rest of the setup does not run.
            while (!allocationHelper.allocateUnits(activityPumpObstructandEmpty, ALLOCATED_BY.DISTRIBUTION))
            {
                if (!m_shouldBeRunning)
                {
                    throw new StopProgramLineException("m_shouldBeRunning == false");
                }

                opMsgActivityPumpObstructandEmpty.ProgramLineStartTime = Clock.Instance.getTime();
                informGui(opMsgActivityPumpObstructandEmpty);
                System.Threading.Thread.Sleep(1000);
            }
            m_programLine = (ResidueFreeFeeding)programline;

            double correctionTimeInMillisecods = 0;
            double correction = 0;

            // A new state is created only when none exists. A restored state therefore keeps its
            // start ticks in Long2 and its batch number in Int12, which FeedingFromBatchNo reads.
            if (m_persistentProgramLineState == null)
            {
                m_persistentProgramLineState = new PersistentProgramLineState(PERSISTENT_PROGRAMLINE_TUPLE_STATE.RUNNING
                    , programline.Type
                    , 0
                    , programline.FK_ProgramProcess_Number
                    , programline.StepNumber
                    , m_scale.Id);

                // Long2 keeps the start time as ticks. The status messages below rebuild a
                // DateTime from it, so they show the first start and not the time of this call.
                m_persistentProgramLineState.Long2 = Clock.Instance.getTime().Ticks; //p_persistentProgramLineState_starttimeAndDate

                m_persistentProgramLineState.Int12 = m_scale.ActualContentBatch.BatchNo;
            }

            OperationMessage opMsg = new OperationMessage(new DateTime(m_persistentProgramLineState.Long2) //StartTimeAndDate
                        , m_programLine.Type, PROGRAMLINE_STATUS_MESSAGE.ACTIVE,
                        m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, m_scale.Id,
                        m_programLine.DigitalAgitatorSpeed, 0, 0, 0);
            informGui(opMsg);

            // The equipment message is built once and kept in the field. Later calls reuse it with
            // its first start time.
            if (m_equipmentMessage == null)
            {
                m_equipmentMessage = new OperationMessage(new DateTime(m_persistentProgramLineState.Long2) //StartTimeAndDate
                            , m_programLine.Type, PROGRAMLINE_STATUS_MESSAGE.SINGLEDOSEAGITATORACTIVITYPUMPOBSTRUCTANDEMPTY,
                            m_programLine.FK_ProgramProcess_Number, m_programLine.StepNumber, m_scale.Id,
                            m_programLine.DigitalAgitatorSpeed, 0, 0, 0);
            }

            // The state is saved as OPENMIXVALVE before the distribution type is handled, so the
            // database shows this state even if the switch below fails.
            stateChanged(DISTRIBUTION_STATE.OPENMIXVALVE);

            ResidueFreeFeeding residueFreeFeeding = (ResidueFreeFeeding)programline;
            m_residualQuantityPriority = residueFreeFeeding.ResidualQuantityPriority;

            // Only PENBATCH and MIXTURE are handled. For any other type, m_distributionType, Int9
            // and FeedMixtureDensity keep their earlier values.
            switch (residueFreeFeeding.FeedDistributionType)
            {
                case FEED_DISTRIBUTION_TYPE.PENBATCH:

                    // The priority is taken from the program line on every run, so a value from an
                    // earlier run does not carry over.
                    if (residueFreeFeeding.ResidualQuantityPriority == RESIDUAL_QUANTITY_PRIORITY.ONE)
                    {
                        m_residualQuantityPriority = RESIDUAL_QUANTITY_PRIORITY.ONE;
                    }


                    m_distributionType = DISTRIBUTION_TYPE.COMPONENTINTAKE_INIT;
                    m_residueFree = RESIDUE_FREE.ZERO;
                    // Int9 keeps the last pen of the range. Because m_residueFree is ZERO,
                    // findPensInDistribution then selects pens from the start pen up to this pen.
                    m_persistentProgramLineState.Int9 = distributionToPenId;

                    // The alarm is raised when the scale batch has no mix coded at all and the
                    // switch to the shove scale has not happened yet.
                    if (m_scale.ActualContentBatch.FK_ifMix_ID == 0
                       && m_scale.ActualContentBatch.IfMixID1 == 0
                       && m_scale.ActualContentBatch.IfMixID2 == 0
                       && !SwitchedToShoveScaleDone)
                    {
                        createHardAlarm(HARD_ALARM_TYPE.SCALE
                            , HARD_ALARM_DESCRIPTION.CHANGEBATCHONPIPE_LIQUIDCOMPONENTNOTCODED
                            , m_scale.Id, m_scale.Id, 0);
                    }

                    m_distributionNo = residueFreeFeeding.DistributionNo;

                    // Int13 keeps the mix id, and its density becomes the feed density used for
                    // converting between litres and kilograms.
                    m_persistentProgramLineState.Int13 = residueFreeFeeding.Mix;
                    FeedMixtureDensity = ((Mixes)(MixesHolder.Instance.getMixes(residueFreeFeeding.Mix).EntityObject)).Density;

                    break;

                case FEED_DISTRIBUTION_TYPE.MIXTURE:

                    m_distributionType = DISTRIBUTION_TYPE.MPCOMPONENTINTAKE_INIT;
                    m_residueFree = RESIDUE_FREE.ZERO;
                    m_persistentProgramLineState.Int9 = distributionToPenId;

                    if (residueFreeFeeding.ResidualQuantityPriority == RESIDUAL_QUANTITY_PRIORITY.ONE)
                    {
                        m_residualQuantityPriority = RESIDUAL_QUANTITY_PRIORITY.ONE;
                    }

                    m_distributionNo = 0;

                    // For a mixture, this call returns the two component mixes and their
                    // percentages for the pen range. The correction outputs are kept only in
                    // locals of this method.
                    MixFunctions.Instance.MPGetTheValueForTheCurvePointAndMixDescription(residueFreeFeeding.DistributionForPensFromInclNo
                                        , residueFreeFeeding.DistributionForPensToInclNo
                                        , out m_MPMix1Percent
                                        , out m_MPMix2Percent
                                        , out m_MPMix1
                                        , out m_MPMix2, out correctionTimeInMillisecods,
                                                out correction);

                    m_mixToFeed =
                        MixFunctions.Instance.MPCreateWantedBatchMix(m_MPMix1Percent, m_MPMix2Percent, m_MPMix1,
                                                                     m_MPMix2);

                    // The batch's component mix ids are written only while intake is not done, so
                    // ids saved before the intake are not overwritten.
                    if (!m_intakeOfComponentDone)
                    {
                        m_persistentProgramLineState.Int14 = m_scale.ActualContentBatch.IfMixID1;
                        m_persistentProgramLineState.Int15 = m_scale.ActualContentBatch.IfMixID2;
                    }
                    // The density is the average of the two mixes weighted by percent. For
                    // example, 60 % at 1.05 plus 40 % at 1.10 gives 0.63 + 0.44 = 1.07. The
                    // percentages are doubles, so dividing by 100 keeps the fractions.
                    FeedMixtureDensity = m_MPMix1Percent / 100 * m_MPMix1.Density + m_MPMix2Percent / 100 * m_MPMix2.Density;
                    break;
            }
            // The shove density comes from the secondary scale's current batch. If that batch has
            // no mix id above 0, the density falls back to 1.
            Scale secondaryScale = (Scale)ScaleHolder.Instance.getScale(residueFreeFeeding.SecondaryScaleId).EntityObject;

            if (secondaryScale.ActualContentBatch.FK_ifMix_ID > 0)
            {
                ShoveMixtureDensity = ((Mixes) MixesHolder.Instance.getMixes(secondaryScale.ActualContentBatch.FK_ifMix_ID).EntityObject).Density;
            }
            else
            {
                ShoveMixtureDensity = 1;
            }
            // The state is saved again so that Int9, the mix ids and both densities are stored
            // before pen selection starts.
            ProgramInterpreter.Instance.saveProgramState(m_persistentProgramLineState);

            // These fields are copied after the switch and before calculateDistributionAmount,
            // because findPensInDistribution and the pen data builder read them.
            m_distributionFromPenId = residueFreeFeeding.DistributionForPensFromInclNo; // Fra pen
            m_distributionToPenId = residueFreeFeeding.DistributionForPensToInclNo; // Til pen
            m_mixId = residueFreeFeeding.Mix; // Mix
            m_maximumDistributionforPen = residueFreeFeeding.MaximumDistributionforPen; // Mix portions
            m_distributionPctOfDailyQuantity = residueFreeFeeding.DistributionPctOfDailyQuantity;
            m_throttleValve = residueFreeFeeding.ThrottleValves;
            m_pauseBetweenFeedingValves = residueFreeFeeding.PauseBetweenFeedValves;
            m_pumpDirection = residueFreeFeeding.PumpDirection;
            calculateDistributionAmount();
        }

        /// <summary>
        /// Pen selection fills m_allFeedingPenDataAL and the related fields first, and distribution
        /// then starts from those results.
        /// </summary>
        private void calculateDistributionAmount()
        {
            findPensInDistribution();

            startDistributionToPensResidueFree();
        }

        private void findPensInDistribution()
        {
            ArrayList pensInDistributionInterval = null;
            m_pensIncludedInDistributionAL = null;

            // A stored Int9 above 0 limits the range. For example, with pens 1 to 40 and Int9 =
            // 25, ZERO selects pens 1 to 25 and ONE selects pens 25 to 40. Without Int9, the full
            // configured range is used.
            if (m_persistentProgramLineState.Int9 > 0) // foedning skal startes i anden ende
            {
                if (m_residueFree == RESIDUE_FREE.ZERO)
                {
                    pensInDistributionInterval = getPensInDistributionInterval(m_distributionFromPenId, m_persistentProgramLineState.Int9);
                }
                else if (m_residueFree == RESIDUE_FREE.ONE)
                {
                    pensInDistributionInterval = getPensInDistributionInterval(m_persistentProgramLineState.Int9, m_distributionToPenId);
                }
            }
            else
            {
                pensInDistributionInterval = getPensInDistributionInterval(m_distributionFromPenId, m_distributionToPenId);
            }

            // 1: Filtrer på mix og kommer dem først i listen
            FEEDINGVALVE_STATUS inCaseOfEmptyListReturnValveStatus = FEEDINGVALVE_STATUS.CLOSED_OK; // den her returneres kun, hvis AL ikke indeholder elemnter
            // The valve status returned here is passed to createFeedingPenDataObjects with the
            // selected pens and the distribution settings.
            m_pensIncludedInDistributionAL = getPensIncludedInDistribution(pensInDistributionInterval, m_distributionType, m_residualQuantityPriority, out inCaseOfEmptyListReturnValveStatus);

            m_allFeedingPenDataAL = createFeedingPenDataObjects(m_pensIncludedInDistributionAL,
                    m_distributionType,
                    m_distributionNo,
                    m_maximumDistributionforPen,
                    m_mixId,
                    m_distributionPctOfDailyQuantity,
                    m_residualQuantityPriority,
                    inCaseOfEmptyListReturnValveStatus);
        }

        /// <summary>
        /// Both ends of the range are included. Pens that PenHolder cannot return, and pens with
        /// neither pigs nor sows, are left out. If the start pen is above the end pen, the result
        /// is an empty list.
        /// </summary>
        private ArrayList getPensInDistributionInterval(int distributionFromPenId, int distributionToPenId)
        {
            ArrayList pensAL = new ArrayList();
            Pen pen = null;
            for (int penNo = distributionFromPenId; penNo <= distributionToPenId; penNo++)
            {
                Result result = PenHolder.Instance.getPen(penNo);
                if (result.Succeed)
                {
                    pen = (Pen)result.EntityObject;

                    if (pen.NoOfPigs > 0 || pen.NoOfSows > 0)
                    {
                        pensAL.Add(pen);
                    }
                }
            }
            return pensAL;
        }

        /// <summary>
        /// Every branch here sets the out status to CLOSED_CANCELLED_BY_REMOTE. A type other than
        /// the four listed returns an empty list.
        /// </summary>
        private ArrayList getPensIncludedInDistribution(ArrayList pensAL
                                        , DISTRIBUTION_TYPE feedingType
                                        , RESIDUAL_QUANTITY_PRIORITY residualQuantityPriority
                                        , out FEEDINGVALVE_STATUS valveStatus)
        {
            valveStatus = FEEDINGVALVE_STATUS.CLOSED_CANCELLED_BY_REMOTE;
            ArrayList pensIncludedInDistributionAL = new ArrayList();

            switch (feedingType)
            {
                case DISTRIBUTION_TYPE.PEN:
                case DISTRIBUTION_TYPE.COMPONENTINTAKE_INIT:

                    // to sets of pens will be selected partly at this IF condition, partly after the if condition
                    // the 2 sets are merged

                    valveStatus = FEEDINGVALVE_STATUS.CLOSED_CANCELLED_BY_REMOTE; // Vi har brug for en værdi grundet postFeedingValve.

                    // A pen is included when its valve is closed or its obstruction has ended and
                    // its mixture matches m_mixId. Every other pen, including a closed pen with
                    // another mix, gets a clone with DistributionQuantityKg set to 0 saved to the
                    // database.
                    foreach (Pen pen in pensAL)
                    {
                        if ((pen.ValveStatus == FEEDINGVALVE_STATUS.CLOSED_OK
                                    || pen.ValveStatus == FEEDINGVALVE_STATUS.CLOSED_CANCELLED_BY_REQUEST
                                    || pen.ValveStatus == FEEDINGVALVE_STATUS.CLOSED_CANCELLED_BY_REMOTE
                                    || pen.ValveStatus == FEEDINGVALVE_STATUS.OBSTRUCTION_NEVER_RELEASED_AFTER_PULSINGTIME
                                    || pen.ValveStatus == FEEDINGVALVE_STATUS.OBSTRUCTION_NORMALRELEASE_AFTER_TEMPTI
                                    || pen.ValveStatus == FEEDINGVALVE_STATUS.OBSTRUCTION_RELEASED_AFTER_STOPPED_PULSING)
                                    && pen.Mixture == m_mixId)
                        {
                            pensIncludedInDistributionAL.Add(pen);
                        }
                        else
                        {
                            Pen penClone = pen.clone();
                            penClone.DistributionQuantityKg = 0;
                            savePenCloneToDataBase(penClone);
                        }
                    }

                    // in addition to the above set of pens, this set of pens is selected if residualQuantityPriority = ONE

                    if (m_residualQuantityPriority == RESIDUAL_QUANTITY_PRIORITY.ONE)
                    {
                        foreach (Pen pen in pensAL)
                        {
                            if ((pen.ValveStatus == FEEDINGVALVE_STATUS.OPEN_OK
                                || pen.ValveStatus == FEEDINGVALVE_STATUS.OPEN_ON_REMOTE_CONTROLLER
                                || pen.ValveStatus == FEEDINGVALVE_STATUS.OBSTRUCTED_ON_REMOTE)
                                && pen.Mixture == m_mixId)
                            {
                                pensIncludedInDistributionAL.Add(pen);
                            }
                        }
                    }
                    break;

                case DISTRIBUTION_TYPE.MP_COMPONENT:
                case DISTRIBUTION_TYPE.MPCOMPONENTINTAKE_INIT:
                    // to sets of pens will be selected partly at this IF condition, partly after the if condition
                    // the 2 sets are merged

                    valveStatus = FEEDINGVALVE_STATUS.CLOSED_CANCELLED_BY_REMOTE; // Vi har brug for en værdi grundet postFeedingValve.

                    // This branch repeats the pen-batch rule without the mixture check, so for
                    // mixture feeding only the valve status decides which pens are included.
                    foreach (Pen pen in pensAL)
                    {
                        if (pen.ValveStatus == FEEDINGVALVE_STATUS.CLOSED_OK
                            || pen.ValveStatus == FEEDINGVALVE_STATUS.CLOSED_CANCELLED_BY_REQUEST
                            || pen.ValveStatus == FEEDINGVALVE_STATUS.CLOSED_CANCELLED_BY_REMOTE
                            || pen.ValveStatus == FEEDINGVALVE_STATUS.OBSTRUCTION_NEVER_RELEASED_AFTER_PULSINGTIME
                            || pen.ValveStatus == FEEDINGVALVE_STATUS.OBSTRUCTION_NORMALRELEASE_AFTER_TEMPTI
                            || pen.ValveStatus == FEEDINGVALVE_STATUS.OBSTRUCTION_RELEASED_AFTER_STOPPED_PULSING)
                        {
                            pensIncludedInDistributionAL.Add(pen);

                        }
                        else
                        {
                            Pen penClone = pen.clone();
                            penClone.DistributionQuantityKg = 0;
                            savePenCloneToDataBase(penClone);
                        }
                    }

                    // used if residualQuantityPriority = ONE happens

                    if (m_residualQuantityPriority == RESIDUAL_QUANTITY_PRIORITY.ONE && m_residualQuantityPriority == RESIDUAL_QUANTITY_PRIORITY.ONE)
                    {
                        foreach (Pen pen in pensAL)
                        {
                            if (pen.ValveStatus == FEEDINGVALVE_STATUS.OPEN_OK
                                || pen.ValveStatus == FEEDINGVALVE_STATUS.OPEN_ON_REMOTE_CONTROLLER
                                || pen.ValveStatus == FEEDINGVALVE_STATUS.OBSTRUCTED_ON_REMOTE)
                            {
                                pensIncludedInDistributionAL.Add(pen);
                            }
                        }
                    }

                    break;

            }
            return pensIncludedInDistributionAL;
        }

        /// <summary>
        /// Each pipe that serves at least one pen is returned once, keyed by pipe id. A pen whose
        /// pipe lookup throws NullReferenceException raises a hard alarm and is skipped.
        /// </summary>
        private Hashtable getPipesToPens(ArrayList feedingPenDataAL)
        {
            Hashtable pipesHT = new Hashtable();
            Pipe pipe = null;

            foreach (FeedingPenData feedingPenData in feedingPenDataAL)
            {
                try
                {
                    pipe = (Pipe)PipeHolder.Instance.locatePipe(feedingPenData.Pen.Id).EntityObject;
                }
                catch (NullReferenceException)
                {
                    // The alarm offers the stop-process button. The loop then goes on to the next
                    // pen.
                    createHardAlarm(HARD_ALARM_TYPE.SCALE
                                , HARD_ALARM_DESCRIPTION.PENNOTCONNECTEDTOPIPE
                                , m_scale.Id, 0
                                , HARD_ALARM_DESCRIPTION_ENUM.BUTTON_STOPPROCESS);
                    continue;
                }
                if (!pipesHT.ContainsKey(pipe.Id))
                {
                    pipesHT.Add(pipe.Id, pipe);
                }
            }
            return pipesHT;
        }

        /// <summary>
        /// Starting from the given pipe, this follows the PrevPipeId links and then the NextPipeId
        /// links until an id of 0 or less, and adds each pipe once. For example, pipe 5 with
        /// previous pipe 3 and next pipe 7 gives 5, 3 and 7.
        /// </summary>
        private Hashtable getAllLogicalPipesForPhysicalPipe(int pipeId)
        {
            Hashtable allPipesHT = new Hashtable();
            Pipe pipe = (Pipe)PipeHolder.Instance.getPipe(pipeId).EntityObject;
            allPipesHT.Add(pipe.Id, pipe);

            Pipe pipe2 = pipe;
            while (pipe2.PrevPipeId > 0)
            {
                pipe2 = (Pipe)PipeHolder.Instance.getPipe(pipe2.PrevPipeId).EntityObject;

                if (!allPipesHT.ContainsKey(pipe2.Id))
                {
                    allPipesHT.Add(pipe2.Id, pipe2);
                }
            }

            Pipe pipe3 = pipe;
            while (pipe3.NextPipeId > 0)
            {
                pipe3 = (Pipe)PipeHolder.Instance.getPipe(pipe3.NextPipeId).EntityObject;

                if (!allPipesHT.ContainsKey(pipe3.Id))
                {
                    allPipesHT.Add(pipe3.Id, pipe3);
                }
            }

            return allPipesHT;
        }
        #endregion
    }
}
