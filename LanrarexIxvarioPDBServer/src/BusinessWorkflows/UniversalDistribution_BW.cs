/*
 * Prepares a singleton workflow for one distribution program line, which is either feed
 * distribution or water dosage. It first reserves the scale's pump outputs, retrying until
 * allocation succeeds or the line is told to stop. It then loads the scale and creates or reuses
 * the persistent program line state. Its branches fill the distribution fields from the line type,
 * and calculateDistributionAmount runs last. The named persistent properties map flags and amounts
 * onto generic slots of that state object. stateChanged keeps m_state, the Int10 slot and the
 * database copy in step.
 */
#region

using System;
using System.Collections;
using System.Security.Policy;
using System.Threading;
using System.Timers;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Timer = System.Timers.Timer;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

#endregion

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
	public partial class UniversalDistribution_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver, IIOMessageObserver
	{
		private const double MAX_DISTRIBUTION_TIME_DEVIATION = 1d;
		private const int CHANGE_ANALOG_PUMP_SPEED_FACTOR = 5;
		private const int MINIMUM_SHOVE_COMPONENT_PERCENT = 50;
		private const int MINIMUM_DISRIBUTION_AMOUNT_KG = 20;
		private const int LEGAL_FEEDING_AMOUNT_BELOW_MININTANK = 10;

		private Scale m_scale;
		private Mixes m_mixToFeed;
		private Mixes m_MPMix1;
		private Mixes m_MPMix2;
		private double m_MPMix1Percent;
		private double m_MPMix2Percent;
		/// <summary>
		/// Holds the values kept across restarts. prepareForDistribution creates it only while it
		/// is null, so a resumed line keeps the slots it already had, including the start time in
		/// Long2.
		/// </summary>
		private PersistentProgramLineState m_persistentProgramLineState;
		private ProgramLine m_programLine;
		/// <summary>
		/// Set by prepareForDistribution from the line type and subtype. For example, a STANDARD
		/// feed line with ResidueFree NO becomes RESIDUE_FREE_FOR_PIPE, and every DUAL_MODULE line
		/// becomes DUAL.
		/// </summary>
		private DISTRIBUTION_TYPE m_distributionType;
		private ComponentIntakeExec_BW componentIntakeExec_BW;
		private FeedingPenData m_activeFeedingPenData;
		private FeedingPenData m_lastFeedingPenData;
		/// <summary>
		/// Change this only through stateChanged, so that the saved Int10 slot matches it.
		/// </summary>
		private DISTRIBUTION_STATE m_state;
		/// <summary>
		/// Created once, on the first prepareForDistribution that finds it null, and reused after
		/// that. In the DUAL_MODULE case its ScaleId is set to the primary scale.
		/// </summary>
		private OperationMessage m_equipmentMessage;
		private System.Timers.Timer m_openShutOffValveTimer;
		private System.Timers.Timer m_setShutOffValveInPositionTimer;
		private System.Timers.Timer m_pumpStartDelayTimer;
		private System.Timers.Timer m_pressureTestingTimer;
		private System.Timers.Timer m_afterflowMeasuringTimer;
		private System.Timers.Timer m_pumpStopDelayTimer;
		private System.Timers.Timer m_stopShutoffValveTimer;
		/// <summary>
		/// Polled on every retry of the unit allocation loop. When it is false,
		/// prepareForDistribution aborts with StopProgramLineException.
		/// </summary>
		private bool m_shouldBeRunning;
		private bool m_shutOffValveOpen;
		private bool m_shutOffValveIsInPosition;
		private bool m_pumpStartDelayDone;
		private bool m_pressureTestingDone;
		private bool m_penNoXXXXQuantityTooSmall;
		private bool m_continueMeasuringAfterflow;
		private bool m_pauseBetweenFeedingValvesDone;
		private bool m_thresholdReached;
		private bool m_readyForResidueFreeComponentIntake;
		private bool m_waitingForPumpStopDelay;
		private bool m_changingSetpoint;
		private bool m_readyForResidueFreeComponentIntakeAfterPen;
		/// <summary>
		/// Set to true in the MIX_PROGRAM branch when the shove component makes up more than half
		/// of the scale batch. In that case the mix ids read from the pipe's batch are kept and not
		/// replaced by the scale batch's ids.
		/// </summary>
		private bool m_intakeOfComponentDone;
		private bool m_runningIntake;
		private System.Timers.Timer m_event1SucceededTimer;
		private System.Timers.Timer m_event2SucceededTimer;
		private int m_maxPressureTestTime;
		private bool m_startRecirculationMix1;
		private bool m_startRecirculationMix2;
		private int m_penNoXXXXQuantityTooSmallCounter;
		private int m_pauseTimeBetweenFeedingValve;
		private int m_eventId;
		private double m_setpoint;
		private double m_correction;
		private double m_nextPensStartWeight;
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
		private double m_scalethresholdInKg;
		private Scale m_scale2;
		/// <summary>
		/// m_mix1Id and m_mix2Id are only assigned in the DUAL_MODULE case, from the line's Mix and
		/// SecondaryMix.
		/// </summary>
		private int m_mix1Id;
		private int m_mix2Id;
		/// <summary>
		/// m_scaleMix1 and m_scaleMix2 are only assigned in the DUAL_MODULE case, where they become
		/// the primary and secondary scales.
		/// </summary>
		private Scale m_scaleMix1;
		private Scale m_scaleMix2;
		private bool m_event1Succeeded;
		private bool m_event2Succeeded;
		private bool m_recirculationValveMix1Open;
		private bool m_recirculationValveMix2Open;
		private FeedingPenData m_nextFeedingPenData;
		private DateTime m_distributionStartTime;
		private double m_calculatedDistributionTimeInSec;
		private bool m_doneMeasuringAfterflowMix1;
		private bool m_doneMeasuringAfterflowMix2;
		private double m_primaryAfterflow;
		private double m_secondaryAfterflow;
		private System.Timers.Timer m_pausePeriodeTimer;
		private bool m_pausePeriodeDone;
		private double m_weightAfterThresholdMix1;
		private double m_weightAfterThresholdMix2;
		private FlowRateMonitor m_flowRateMonitorMix1;
		private FlowRateMonitor m_flowRateMonitorMix2;
		private bool m_penNoXXXXQuantityTooSmallMix1;
		private bool m_penNoXXXXQuantityTooSmallMix2;
		private int m_weighingRateTooLowScaleId;
		private System.Timers.Timer m_dualPipeLogTimer;
		private DateTime m_feedingMix1Done;
		private DateTime m_feedingMix2Done;
		private System.Timers.Timer m_pumpKeepAliveTimerMix1;
		private System.Timers.Timer m_pumpKeepAliveTimerMix2;
		private bool m_keepPumpMix1Running;
		private bool m_keepPumpMix2Running;
		private bool m_scaleAndPipeEquipmentRunning;
		private Stack m_feedingSeqStack;
		private ArrayList m_pensInFeedingSeqAL;
		private SpeedRegulatingState m_speedRegulatingState;
		private object m_canLockObject = new object();
		private object m_setpointLock = new object();
		private int shutOffValveOpenTimeInSec = 20;
		/// <summary>
		/// A value of -1 means the field has not been filled. prepareForDistribution fills only the
		/// fields its line type supplies, so m_curveId stays -1 for feed lines and
		/// m_shoveComponentId stays -1 for water dosage.
		/// </summary>
		private int m_restartDistributionFromPenId = -1;
		private int m_restartDistributionToPenId = -1;
		private int m_distributionFromPenId = -1;
		private int m_distributionToPenId = -1;
		private int m_distributionNo = -1;
		private int m_maximumDistributionforPen = -1;
		private int m_mixId = -1;
		private int m_distributionPctOfDailyQuantity = -1;
		private int m_shoveComponentId = -1;
		/// <summary>
		/// Feed lines overwrite this from their ResidueFree setting, and water dosage always sets
		/// it back to YES.
		/// </summary>
		private RESIDUE_FREE m_residueFree = RESIDUE_FREE.YES;
		private int m_curveId = -1;
		private object m_pumpKeepAliveMix1Lock = new object();
		private object m_pumpKeepAliveMix2Lock = new object();

		/// <summary>
		/// The constructor is private, so the Instance property is the only way to create the
		/// object.
		/// </summary>
		private UniversalDistribution_BW()
		{
		}

		public static UniversalDistribution_BW Instance 
		{
			get 
			{
                bool lockTaken = false;
                try
                {
                    // Monitor.Enter with lockTaken, together with the check in the finally block,
                    // releases the lock only when it was actually taken. Creation and return both
                    // happen under the lock, so concurrent callers get the same instance.
                    Monitor.Enter(m_instanceLock, ref lockTaken);

                    if (instance == null) 
                    {
                        instance = new UniversalDistribution_BW();
                    }
                    return instance;
                }
                finally
                {
                    if (lockTaken) 
                        Monitor.Exit(m_instanceLock);
                }
            }
		}

        #region Persistent state properties
        /// <summary>
        /// Each property below reads or writes a slot of m_persistentProgramLineState directly, so
        /// it fails while that object is null. A change is only stored when
        /// savePersistentProgramLineStateToDatabase runs, for example through stateChanged.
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
        /// <summary>
        /// prepareForDistribution's shove branch writes the same Double11 slot directly, with the
        /// scale's actual content.
        /// </summary>
        private double ScaleStartWeight
        {
            get { return m_persistentProgramLineState.Double11; }
            set { m_persistentProgramLineState.Double11 = value; }
        }
        //
        // Amount still on the feeding pipe when distribution started
        // For ChangeBatchpipe
        private double FeedAmountInPipe
        {
            get { return m_persistentProgramLineState.Double14; }
            set { m_persistentProgramLineState.Double14 = value; }
        }
        //
        // Intake of cleaning component
        private bool ComponentIntakeDone
        {
            // The shove branch sets this same Bool6 slot directly. The STANDARD residue-free NO
            // check reads it to decide whether to raise the missing intake alarm.
            get { return m_persistentProgramLineState.Bool6; }
            set { m_persistentProgramLineState.Bool6 = value; }
        }
        private bool ReadyForComponentIntake
        {
            // The shove branch clears this same Bool7 slot both through this property and through
            // a direct write.
            get { return m_persistentProgramLineState.Bool7; }
            set { m_persistentProgramLineState.Bool7 = value; }
        }
        private int FeedingFromBatchNo
        {
            // Int12 is seeded with the scale's batch number when the state is created. The shove
            // branch later replaces it with the batch number of the pipe's batch.
            get { return m_persistentProgramLineState.Int12; }
            set { m_persistentProgramLineState.Int12 = value; }
        }
        private double AmountPushedOnPipeBeforeComponentIntake
        {
            get { return m_persistentProgramLineState.Double12; }
            set { m_persistentProgramLineState.Double12 = value; }
        }

        //
        // ChangeBatchOnPipe
        private double RemainingChangeBatchOnPipeAmount
        {
            get { return m_persistentProgramLineState.Double15; }
            set { m_persistentProgramLineState.Double15 = value; }
        }
        private double ScaleWeightAtFeedingStart
        {
            get { return m_persistentProgramLineState.Double15; }
            set { m_persistentProgramLineState.Double15 = value; }
        }
        private double FeedAmountBeforeComponentIntake
        {
            // The value is stored in a long slot, rounded to whole kg. Math.Round rounds to even,
            // so 12.5 is stored as 12 and 13.5 as 14, and reading it back gives whole numbers
            // only.
            get { return m_persistentProgramLineState.Long5; }
            set { m_persistentProgramLineState.Long5 = (long)Math.Round(value, 0); }
        }
        private bool AmountInScaleChecked
        {
            get
            {
                // Only a stored 1 counts as true. Any other value in Long3, including values never
                // written by this setter, reads as false.
                if (m_persistentProgramLineState.Long3 == 1)
                    return true;
                else
                    return false;
            }
            set
            {
                if (value)
                    m_persistentProgramLineState.Long3 = 1;
                else
                    m_persistentProgramLineState.Long3 = 0;
            }
        }
        private int LastPipeInOperation
        {
            // The value is kept in the long slot Long4 and cast back to int on read.
            get { return (int)m_persistentProgramLineState.Long4; }
            set { m_persistentProgramLineState.Long4 = value; }
        }
        #endregion

        /// <summary>
        /// The whole state is saved on every call, not just Int10. This requires
        /// m_persistentProgramLineState to exist, which prepareForDistribution ensures before its
        /// first call.
        /// </summary>
        private void stateChanged( DISTRIBUTION_STATE state )
		{
			m_state = state;
			Console.WriteLine(m_state);
			m_persistentProgramLineState.Int10 = (int)m_state;
			savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
		}

		/// <summary>
		/// The steps must run in this order. Units are reserved first, then m_programLine, the
		/// scale and the persistent state are set, then state DISTRIBUTION_INITIALIZING is saved.
		/// After that the type-specific fields are filled, and calculateDistributionAmount runs at
		/// the end on those fields. Lookup failures throw GetObjectFailedException or
		/// DatabaseErrorException, and a stop request throws StopProgramLineException.
		/// </summary>
		private void prepareForDistribution(ProgramLine programline, int distributionFromPenId, int distributionToPenId)
		{
			// Reserve Scale and Pump
			// First make a message containing the components being worked on
			IOMsg msg = new IOMsg();
			// The allocation message lists the units to reserve: the pump's low-speed and
			// middle-speed outputs, each written with value 0.
			msg.Id = UniqueIdCreater.Instance.getUniqueId();

			IODataMessage ioData = new IODataMessage();
			// The pump output is named by its logical IO id. LogicalToPhysicalHolder returns the
			// message with the physical id filled in, so the returned object replaces ioData.
			ioData.LogicalId = ((Scale)ScaleHolder.Instance.getScale(programline.ScaleId).EntityObject).PumpObj.LogicIOSpeedLowOut.LogicId;
			ioData = LogicalToPhysicalHolder.Instance.getPhysicalId(ioData);
			ioData.IoMessageType = IO_MESSAGE_TYPE.WRITE;
			ioData.TheValue = 0;
			msg.addDataMessage(ioData);

			ioData = new IODataMessage();
			ioData.LogicalId = ((Scale)ScaleHolder.Instance.getScale(programline.ScaleId).EntityObject).PumpObj.LogicIOSpeedMiddleOut.LogicId;
			ioData = LogicalToPhysicalHolder.Instance.getPhysicalId(ioData);
			ioData.IoMessageType = IO_MESSAGE_TYPE.WRITE;
			ioData.TheValue = 0;
			msg.addDataMessage(ioData);

			OperationMessage opMsg = new OperationMessage(Clock.Instance.getTime(),
															programline.Type,
															PROGRAMLINE_STATUS_MESSAGE.UBW_WAITING_FOR_PREPARATION,
															programline.FK_ProgramProcess_Number,
															programline.StepNumber,
															programline.ScaleId,
															programline.DigitalAgitatorSpeed);
			
			// The GUI shows the waiting status before the first allocation attempt.
			informGui(opMsg);

			AllocationHelper aloctaionHelper = new AllocationHelper();
			// Allocation is retried once a second. Each retry stamps the current time into the GUI
			// message and sends it again, so the operator sees the line is still waiting.
			while (!aloctaionHelper.allocateUnits(msg,ALLOCATED_BY.UBW))
			{
				if (!m_shouldBeRunning)
				{
					// The exception leaves the method before m_programLine, m_scale or the
					// persistent state are touched.
					throw new StopProgramLineException("m_shouldBeRunning == false");
				}
				opMsg.ProgramLineStartTime = Clock.Instance.getTime();
				informGui(opMsg);
				Thread.Sleep(1000);
			}

			// Assigned only once the units are reserved.
			m_programLine = programline;

			// These receive two outputs of MPGetTheValueForTheCurvePointAndMixDescription in the
			// MIX_PROGRAM branch and are not used afterwards.
			double temp1 = 0;
			double temp2 = 0;
            

			// The scale is looked up again here, and this time a failed result stops the method
			// with GetObjectFailedException.
			Result scaleResult = ScaleHolder.Instance.getScale(programline.ScaleId);
			if (scaleResult.Succeed)
				m_scale = (Scale)scaleResult.EntityObject;
			else
				throw new GetObjectFailedException("Get scale with id : " + programline.ScaleId + " failed");
            
            // Persistent state stuff
			if (m_persistentProgramLineState == null)
			{
				// A new state records the start time as ticks in Long2 and the scale's current
				// batch number in Int12. A resumed line skips this and keeps its earlier values.
				m_persistentProgramLineState = new PersistentProgramLineState(PERSISTENT_PROGRAMLINE_TUPLE_STATE.ACTIVE_PROGRAM_LINE,
																				programline.Type,
																				PERSISTENT_PROGRAM_LINE_STATE.NOT_RUNNING,
																				programline.FK_ProgramProcess_Number,
																				programline.StepNumber,
																				programline.ScaleId);
				m_persistentProgramLineState.Long2 = Clock.Instance.getTime().Ticks;
				m_persistentProgramLineState.Int12 = m_scale.ActualContentBatch.BatchNo;
			}
			// Building the DateTime from the saved Long2 ticks means that a resumed line reports
			// its original start time, not the time of the resume.
			opMsg = new OperationMessage(new DateTime(m_persistentProgramLineState.Long2),
																										m_programLine.Type,
																										PROGRAMLINE_STATUS_MESSAGE.UBW_STARTING_PROGRAM_LINE,
																										m_programLine.FK_ProgramProcess_Number,
																										m_programLine.StepNumber,
																										m_programLine.ScaleId,
																										m_programLine.DigitalAgitatorSpeed);
			informGui(opMsg);
			if (m_equipmentMessage == null)
			{
				m_equipmentMessage = new OperationMessage(new DateTime(m_persistentProgramLineState.Long2),
																											m_programLine.Type,
																											PROGRAMLINE_STATUS_MESSAGE.ALARM_WAITING_FOR_EQUIPMENT_TO_BECOME_AVAILABLE,
																											m_programLine.FK_ProgramProcess_Number,
																											m_programLine.StepNumber,
																											m_programLine.ScaleId,
																											m_programLine.DigitalAgitatorSpeed);
			}

			// From here on, a saved DISTRIBUTION_INITIALIZING state shows that preparation got
			// past allocation and scale lookup.
			stateChanged(DISTRIBUTION_STATE.DISTRIBUTION_INITIALIZING);
            


			m_residualQuantityPriority = RESIDUAL_QUANTITY_PRIORITY.OFF;
			// Only FEED_DISTRIBUTION and WATERING_DOSAGE are handled. Any other type leaves the
			// distribution fields as they were before calculateDistributionAmount runs.
			switch (programline.Type)
			{
				case ProgramLineType.FEED_DISTRIBUTION:
					FeedDistribution feedDistribution = (FeedDistribution) programline;
					switch (feedDistribution.FeedDistributionType)
					{
						case FEED_DISTRIBUTION_TYPE.STANDARD:
							// Priority is switched on here when the line has it on; it was cleared
							// above, so a value from an earlier line does not carry over.
							if (feedDistribution.ResidualQuantityPriority == RESIDUAL_QUANTITY_PRIORITY.ON)
							{
								m_residualQuantityPriority = RESIDUAL_QUANTITY_PRIORITY.ON;
							}
							// Int9 holds the pen the distribution is tied to. With residue-free
							// YES it is the from-pen, and with NO it is the to-pen, so a line for
							// pens 5 to 12 stores 5 or 12 respectively.
							if (feedDistribution.ResidueFree == RESIDUE_FREE.YES)
							{
								// Pipe is on finisher pen
								m_distributionType = DISTRIBUTION_TYPE.RESIDUE_FREE_AFTER_PIPE;
								m_residueFree = RESIDUE_FREE.YES;
								m_persistentProgramLineState.Int9 = distributionFromPenId;
							}
							else if (feedDistribution.ResidueFree == RESIDUE_FREE.NO)
							{
								// Pipe is on starter pen
								m_distributionType = DISTRIBUTION_TYPE.RESIDUE_FREE_FOR_PIPE;
								m_residueFree = RESIDUE_FREE.NO;
								m_persistentProgramLineState.Int9 = distributionToPenId;

                                // The hard alarm is raised when the scale batch carries none of
                                // the three mix ids and the component intake has not been marked
                                // done.
                                if (m_scale.ActualContentBatch.FK_ifMix_ID == 0 & m_scale.ActualContentBatch.IfMixID1 == 0 &&
								    m_scale.ActualContentBatch.IfMixID2 == 0 && ComponentIntakeDone == false)
                                {
                                    createHardAlarm(HARD_ALARM_TYPE.COMPONENT_INTAKE, HARD_ALARM_DESCRIPTION.MISSING_COMPONENT_INTAKE_ALARM, m_scale.Id, m_scale.Id, 0);
                                }
							}
							// Int13 stores the line's mix id in the persistent state.
							m_distributionNo = feedDistribution.DistributionNo;
							m_persistentProgramLineState.Int13 = feedDistribution.Mix;
							break;
						case FEED_DISTRIBUTION_TYPE.MIX_PROGRAM:
							if (feedDistribution.ResidueFree == RESIDUE_FREE.YES)
							{
								m_distributionType = DISTRIBUTION_TYPE.RESIDUE_FREE_BETWEEN_PENS_AFTER_PIPE;
								m_residueFree = RESIDUE_FREE.YES;
								m_persistentProgramLineState.Int9 = distributionFromPenId;
							}
							else if (feedDistribution.ResidueFree == RESIDUE_FREE.NO)
							{
								m_distributionType = DISTRIBUTION_TYPE.RESIDUE_FREE_BETWEEN_PENS_FOR_PIPE;
								m_residueFree = RESIDUE_FREE.NO;
								m_persistentProgramLineState.Int9 = distributionToPenId;

                                // The shove check runs only when the scale batch has no mix ids.
                                // For each batch component that is the shove or the alternative
                                // shove component, its share of the recipe is scaled to kg. For
                                // example, with a ComponentAmount of 3, a batch Amount of 4 and a
                                // SumKg of 200, the share is 150 kg. That gives 75 percent, which
                                // is above 50, so the intake counts as done.
                                if (m_scale.ActualContentBatch.FK_ifMix_ID == 0 &&
                                    m_scale.ActualContentBatch.IfMixID1 == 0 &&
                                    m_scale.ActualContentBatch.IfMixID2 == 0)
                                {
                                    double totalShoveComponentAmountInBatch = 0;
                                    foreach (BatchConsistOf bco in m_scale.ActualContentBatch.BatchConsistOfHT.Values)
                                    {
                                        if (bco.FK_Component_ID == feedDistribution.ShoveComponentNo ||
                                            bco.FK_Component_ID ==
                                            feedDistribution.AlternativeShoveComponentNo)
                                        {
                                            // A batch Amount of 0 adds nothing to the sum, which
                                            // avoids dividing by zero.
                                            if (m_scale.ActualContentBatch.Amount > 0)
                                            {
                                                totalShoveComponentAmountInBatch +=
                                                    (bco.ComponentAmount / m_scale.ActualContentBatch.Amount) *
                                                    m_scale.ActualContentBatch.SumKg;
                                            }
                                        }
                                    }
                                    if (((totalShoveComponentAmountInBatch)*100)/
                                        m_scale.ActualContentBatch.SumKg > 50)
                                    {
                                        // Marks the intake done in memory and in Bool6. It then
                                        // takes the batch on the pipe that feeds the from-pen as
                                        // the new feeding batch, stores its number and mix ids,
                                        // and records the current scale content in Double13 and
                                        // Double11.
                                        m_intakeOfComponentDone = true;
                                        m_persistentProgramLineState.Bool6 = true;

                                        // Remember new batchno
                                        Pen fromPen =
                                            (Pen)PenHolder.Instance.getPen(feedDistribution.DistributionForPensFromInclNo).EntityObject;

                                        Pipe pipe = getPipeToPen(fromPen);

                                        Batch newBatch =
                                            (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchPipe_ID).EntityObject;

                                        m_persistentProgramLineState.Int12 = newBatch.BatchNo;
                                        m_residualQuantityPriority = RESIDUAL_QUANTITY_PRIORITY.OFF;
                                        m_persistentProgramLineState.Double13 = m_scale.ActualContentKg;
                                        m_persistentProgramLineState.Double11 = m_scale.ActualContentKg;
                                        m_persistentProgramLineState.Int14 = newBatch.IfMixID1;
                                        m_persistentProgramLineState.Int15 = newBatch.IfMixID2;

                                        // The state is saved twice. The second save also stores
                                        // the cleared ready-for-intake flag that is set just
                                        // below.
                                        savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);

                                        // To have an up to data copy i memory as well
                                        m_readyForResidueFreeComponentIntake = false;
                                        ReadyForComponentIntake = false;
                                        m_persistentProgramLineState.Bool7 = m_readyForResidueFreeComponentIntake;
                                        savePersistentProgramLineStateToDatabase(m_persistentProgramLineState);
                                    }
                                }
							}
							// This check runs after the shove branch, so a line with priority on
							// ends up with priority on, even if the shove branch had turned it
							// off.
							if (feedDistribution.ResidualQuantityPriority == RESIDUAL_QUANTITY_PRIORITY.ON)
							{
								m_residualQuantityPriority = RESIDUAL_QUANTITY_PRIORITY.ON;
							}
							m_distributionNo = 0;

                            // Fetches the two mixes and their percentages for the line's pen
                            // range. The last two outputs go into temp1 and temp2, and the
                            // combined mix to feed is built from the four values.
                            MixFunctions.Instance.MPGetTheValueForTheCurvePointAndMixDescription(feedDistribution.DistributionForPensFromInclNo,
                                                                                                 feedDistribution.DistributionForPensToInclNo,
                                                                                                 out m_MPMix1Percent,
                                                                                                 out m_MPMix2Percent,
                                                                                                 out m_MPMix1,
                                                                                                 out m_MPMix2,
                                                                                                 out temp1,
                                                                                                 out temp2);

                            m_mixToFeed =
                                MixFunctions.Instance.MPCreateWantedBatchMix(m_MPMix1Percent, m_MPMix2Percent, m_MPMix1, m_MPMix2);

                            // Without a completed intake, the mix ids come from the scale's
                            // current batch. Otherwise the ids taken from the pipe's batch above
                            // stay in place.
                            if (m_intakeOfComponentDone == false)
                            {
                                m_persistentProgramLineState.Int14 = m_scale.ActualContentBatch.IfMixID1;
                                m_persistentProgramLineState.Int15 = m_scale.ActualContentBatch.IfMixID2;
                            }

							break;
                        case FEED_DISTRIBUTION_TYPE.DUAL_MODULE:
                            // The dual module needs a second scale, and a failed lookup stops
                            // preparation with GetObjectFailedException.
                            Result scaleResult2 = ScaleHolder.Instance.getScale(feedDistribution.SecondaryScaleId);
                            if (scaleResult2.Succeed)
								m_scale2 = (Scale)scaleResult2.EntityObject;
			                else
                              throw new GetObjectFailedException("Get scale with id : " + feedDistribution.SecondaryScaleId + " failed");

                            // Update mes scale with information about it's dual partner scale
                            if (feedDistribution.SecondaryScaleId != m_scale.SecondaryScaleId)
                            {
                                Scale scaleToUpdate = m_scale.clone();
                                scaleToUpdate.SecondaryScaleId = m_scale2.Id;
                                if ((ScaleHolder.Instance.updateScale(scaleToUpdate).Succeed) == false)
                                {
                                    throw new DatabaseErrorException("updateScale with scale failed");
                                }
                            }

                            if (feedDistribution.ResidualQuantityPriority == RESIDUAL_QUANTITY_PRIORITY.ON)
                            {
                                m_residualQuantityPriority = RESIDUAL_QUANTITY_PRIORITY.ON;
                            }

                            // Int9 acts as a resume point. A value of 0 means no pen is saved yet,
                            // so the line's first pen is used. For example, a saved 7 restarts the
                            // calculation at pen 7 instead of at the line's from-pen.
                            int distFromPen_inclusive = m_persistentProgramLineState.Int9;

                            if (distFromPen_inclusive == 0)
                                distFromPen_inclusive = feedDistribution.DistributionForPensFromInclNo;

                            // The duration of the amount calculation is written to the log file.
                            DateTime msStart = DateTime.Now;

                            Mixes calculatedMix;
                            int calculatedValue1;
                            int calculatedValue2;
                            int calculatedMix1Id;
                            int calculatedMix2Id;
						    // Of the outputs, only the two calculated mix ids are used below. They
						    // are compared with the mixes actually present on each scale.
						    MixFunctions.Instance.MPCalcTotalPenAmountInKg(distFromPen_inclusive,
																            feedDistribution.DistributionForPensToInclNo,
																            feedDistribution.MaximumDistributionforPen,
																            feedDistribution.DistributionPctOfDailyQuantity,
																            out calculatedMix,
                                                                            out calculatedValue1,
                                                                            out calculatedValue2,
																            out calculatedMix1Id,
                                                                            out calculatedMix2Id,
                                                                            false);
                            DateTime msEnd = DateTime.Now;
                            LogToFile.Instance.logALineToFile("MixFunctions.Instance.MPCalcTotalPenAmountInKg - Time : " + (msEnd - msStart) + " ", true);

                            // When the primary scale's batch mix is not the calculated first mix,
                            // a soft alarm is raised. It carries the scale id in Int1 and the
                            // line's process and step numbers.
                            if (m_scale.ActualContentBatch.FK_ifMix_ID != calculatedMix1Id)
                            {
                                SoftAlarm aSoftAlarm = null;

                                if (feedDistribution.FeedDistributionType == FEED_DISTRIBUTION_TYPE.STANDARD)
                                {
                                   aSoftAlarm = new SoftAlarm(m_programLine.ScaleId,
                                                                   SOFT_ALARM_CODE.CANT_MIX_ON_SCALE1_ALARM,
                                                                   SOFT_ALARM_STATUS.ACTIVE,
                                                                   Clock.Instance.getTime(),
                                                                   ProgramClock.Instance.getTime());
                                    aSoftAlarm.Int1 = m_scale.Id;
                                }
                                else if (feedDistribution.FeedDistributionType == FEED_DISTRIBUTION_TYPE.DUAL_MODULE)
                                {
                                    aSoftAlarm = new SoftAlarm(m_programLine.ScaleId,
                                                                   SOFT_ALARM_CODE.CANT_MIX_ON_SCALE1_ALARM_DUAL_HELP,
                                                                   SOFT_ALARM_STATUS.ACTIVE,
                                                                   Clock.Instance.getTime(),
                                                                   ProgramClock.Instance.getTime());
                                    aSoftAlarm.Int1 = m_scale.Id;
                                }

                                if (aSoftAlarm != null)
                                {
                                    aSoftAlarm.ProgramProcessNo = m_programLine.FK_ProgramProcess_Number;
                                    aSoftAlarm.StepNo = m_programLine.StepNumber;
                                    AlarmController.Instance.systemSoftAlarm(aSoftAlarm);
                                }
                            }

                            // The same check is made for the secondary scale against the
                            // calculated second mix, with the secondary scale's id in Int1.
                            if (m_scale2.ActualContentBatch.FK_ifMix_ID != calculatedMix2Id)
                            {
                                SoftAlarm aSoftAlarm = null;

                                if (feedDistribution.FeedDistributionType == FEED_DISTRIBUTION_TYPE.STANDARD)
                                {
                                    aSoftAlarm = new SoftAlarm(m_programLine.ScaleId,
                                                                   SOFT_ALARM_CODE.CANT_MIX_ON_SCALE1_ALARM,
                                                                   SOFT_ALARM_STATUS.ACTIVE,
                                                                   Clock.Instance.getTime(),
                                                                   ProgramClock.Instance.getTime());
                                    aSoftAlarm.Int1 = m_scale2.Id;
                                }
                                else if (feedDistribution.FeedDistributionType == FEED_DISTRIBUTION_TYPE.DUAL_MODULE)
                                {
                                    aSoftAlarm = new SoftAlarm(m_programLine.ScaleId,
                                                                   SOFT_ALARM_CODE.CANT_MIX_ON_SCALE1_ALARM_DUAL_HELP,
                                                                   SOFT_ALARM_STATUS.ACTIVE,
                                                                   Clock.Instance.getTime(),
                                                                   ProgramClock.Instance.getTime());
                                    aSoftAlarm.Int1 = m_scale2.Id;
                                }

                                if (aSoftAlarm != null)
                                {
                                    aSoftAlarm.ProgramProcessNo = m_programLine.FK_ProgramProcess_Number;
                                    aSoftAlarm.StepNo = m_programLine.StepNumber;
                                    AlarmController.Instance.systemSoftAlarm(aSoftAlarm);
                                }
                            }
                            
                            m_scaleMix1                         = m_scale;
                            m_scaleMix2 = m_scale2;

                            // The mix ids configured on the line are stored in Int14 and Int15 and
                            // overwrite any earlier values.
                            m_distributionType                  = DISTRIBUTION_TYPE.DUAL;
                            m_mix1Id                            = feedDistribution.Mix;
                            m_mix2Id                            = feedDistribution.SecondaryMix;
                            m_persistentProgramLineState.Int14  = m_mix1Id;
                            m_persistentProgramLineState.Int15  = m_mix2Id;

                            m_equipmentMessage.ScaleId          = m_scaleMix1.Id;

							break;
					}
					// The program state is saved for every feed subtype. After that, the line's
					// pen range, limits, valve, pause and pump settings are copied into fields.
					ProgramInterpreter.Instance.saveProgramState(m_persistentProgramLineState);
					m_distributionFromPenId = feedDistribution.DistributionForPensFromInclNo;
					m_distributionToPenId = feedDistribution.DistributionForPensToInclNo;
					m_mixId = feedDistribution.Mix;
					m_maximumDistributionforPen = feedDistribution.MaximumDistributionforPen;
					m_distributionPctOfDailyQuantity = feedDistribution.DistributionPctOfDailyQuantity;
					m_shoveComponentId = feedDistribution.ShoveComponentNo;
					m_throttleValve = feedDistribution.ThrottleValves;
					m_pauseBetweenFeedingValves = feedDistribution.PauseBetweenFeedValves;
					m_pumpDirection = feedDistribution.PumpDirection;
					break;
				// Water dosage uses no mix and no per-pen maximum, so those fields are set to 0,
				// and the dosage curve id is kept.
				case ProgramLineType.WATERING_DOSAGE:
					m_distributionType = DISTRIBUTION_TYPE.WATERING_DOSAGE;
					WaterDosage waterDosage = (WaterDosage) programline;
					m_distributionFromPenId = waterDosage.DosageFromPenNo;
					m_distributionToPenId = waterDosage.DosageToPenNo;
					m_distributionPctOfDailyQuantity = waterDosage.DosageInPercentOfDailyQuantity;
					m_pauseBetweenFeedingValves = waterDosage.PauseBetweenFeedValves;
					m_pumpDirection = waterDosage.PumpDirection;
					m_throttleValve = waterDosage.ThrottleValves;
					m_distributionNo = 0;
					m_maximumDistributionforPen = 0;
					m_mixId = 0;
					m_curveId = waterDosage.DosageCurve;
					m_residueFree = RESIDUE_FREE.YES;

                    // A failed curve lookup stops preparation. A curve with a positive Id must use
                    // KG quantities, so a positive Id with any other unit throws. A curve whose Id
                    // is 0 or less passes the check without regard to its unit.
                    Result curveResult = CurveHolder.Instance.getCurve(waterDosage.DosageCurve);
                    if (!curveResult.Succeed)
                    {
                        throw new GetObjectFailedException("Get curve with id " + waterDosage.DosageCurve + " failed");
                    }
                    Lanrarex.Ixvario.PDBServer.BusinessEntities.Curve curve = (Curve)curveResult.EntityObject;

                    if (curve.Id > 0 && curve.QuantityAmount != CURVE_QUANTITY_AMOUNT.KG)
                    {
                        throw new GetObjectFailedException("Curve is not a kg curve");
                    }
					break;
			}
			// Runs only after every field that the line type supplies has been set above.
			calculateDistributionAmount();
		}
    }
}
