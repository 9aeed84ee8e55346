/*
 * Holds one snapshot of manual advanced operation settings: agitator and feed pump speeds, valve
 * and relay flags, mill state, liquid component scale valves, outlets, augers, silos, feedhoppers,
 * sections and unload containers, together with identifiers such as scale, pen, outlet, silo and
 * feedhopper numbers. The members are independent get/set pairs, and AnalogFeedPumpSpeed is the
 * only one that validates, on both read and write. clone() builds a fresh instance and copies a
 * set of the properties across. Serialization in both directions is handed to SerializationHelper.
 * Identifier fields default to 1, except ScaleNo at -1 and DeliveryplantlevelId at 0.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Type: Adv (Manual Advanced)
	/// </summary>
	[Serializable]
	public class ManualOperation : ISerializable
	{
		#region Local Variables
		//vm_valve_agitator
		private int scaleNo = -1;
		/// <summary>
		/// Speeds exist in two forms, a digital enum and an analog integer; which one is used is
		/// decided outside this class.
		/// </summary>
		private AgitatorSpeed digitalAgitatorSpeed;
		/// <summary>
		/// Unlike analogFeedPumpSpeed, this analog speed has no range check anywhere in the class,
		/// so any int, negative or above 100, is stored by the property and copied by clone()
		/// unchanged.
		/// </summary>
		private int analogAgitatorSpeed;
		/// <summary>
		/// The valve settings are enum values, so a new instance holds each enum's zero value until
		/// a caller sets it.
		/// </summary>
		private SHUTOFF_VALVE shutOffValve;
		private THROTTLE_VALVE throttleValve;

		//vm_feed_pump
		private int pipeCircuitNo = 1;
		/// <summary>
		/// As with the agitator, the digital and analog feed pump speeds are separate fields, and
		/// setting one never changes the other.
		/// </summary>
		private FEED_PUMP_SPEED digitalFeedPumpSpeed;
		/// <summary>
		/// Starts at 0, which lies inside the 0..100 range its property enforces, so reading or
		/// cloning a freshly constructed instance does not throw.
		/// </summary>
		private int analogFeedPumpSpeed;
		private bool startWhenFeedValveOpens;

		//vm_intake_component
		private int penNo = 1;
		private VALVE_TROUGH_SENSOR_ACT valveTroughSensorAct;
		/// <summary>
		/// Stored as a whole number of kilograms, and the property accepts any int, including zero
		/// or negative values.
		/// </summary>
		private int distributedQuantityKg;
		/// <summary>
		/// Component, pen and pipe circuit numbers start at 1, so an instance that is never
		/// configured still refers to unit 1 rather than 0.
		/// </summary>
		private int componentNo = 1;

		//vm_filterstation
		private bool coFunctioningEquipmentInOperation;
		private bool preparationInOperation;
		private bool intakeInOperation;
		private bool lightIsOn;
		
		private bool byPassValveOpened;
		private bool feedPumpBypassValveOpened;
		private bool valveUnderMixingTankOpened;
		
		/// <summary>
		/// Forward and backward direction are two independent flags, and nothing here stops both
		/// being true or both false, so a consumer that needs exactly one of them must check that
		/// itself.
		/// </summary>
		private bool pumpDirectionForward;
		private bool pumpDirectionBackward;
		/// <summary>
		/// The NC relay alarm flags here and the NO flags in the mill group are four separate
		/// booleans, and setting one pair leaves the other pair as it was.
		/// </summary>
		private bool relaySoftAlarmActiveNC;
		private bool relayHardAlarmActiveNC;
		private bool recirculationValveAboveMixingTankOpened;

		//vm_mill
		private MILL_SPEED digitalMillSpeed;
		private int analogMillSpeed;
		private MILL_DIRECTION millDirection;
		private bool relaySoftAlarmActiveNO;
		private bool relayHardAlarmActiveNO;
		private bool centralFlowValveMix1;
		private bool decentralFlowValveMix1;
		private bool centralFlowValveMix2;
		private bool decentralFlowValveMix2;
		private bool centralRecirculationValveMix1;
		private bool decentralRecirculationValveMix1;
		private bool centralRecirculationValveMix2;
		private bool decentralRecirculationValveMix2;
		private bool millIsRunning;

		//vm_scale_extraLiquidComponents_in_subUnitWithMix
		private bool lm_scaleDrainValveOpened;
		private bool lm_scaleRinseValveOpened;
		private bool lm_tankRinseValveOpened;
		private bool lm_componentIntakeInOperation;
		private bool lm_transferPumpRunning;
		private bool lm_valveOverRemoteTankOpened;
		/// <summary>
		/// The remote scale of the liquid component group has its own identifier, independent of
		/// scaleNo, and it defaults to 1.
		/// </summary>
		private int lm_remoteScaleId = 1;

		//vm_valve_groups
		private bool recirculationActiveValveOpened;
		private bool intakeValveOverMixingTankOpened;

		//vm_outlet
		private int outletId = 1;
		/// <summary>
		/// For the scale outlet and the general outlet, the command flag and the open and closed
		/// input flags are separate booleans, so a state with both open and closed true can be
		/// stored and is not rejected here.
		/// </summary>
		private bool scaleOutletOpen;
		private bool scaleOutletOpenIn;
		private bool scaleOutletClosedIn;
		private bool outletOpen;
		private bool outletOpenIn;
		private bool outletClosedIn;

		//augers
		private int augerId = 1;
		/// <summary>
		/// Auger state is a single id and a single active flag, so an instance describes one auger
		/// at a time.
		/// </summary>
		private bool augerActive;

		//mix_has_delivery_start
		//mm_mixsilo
		private int mixsiloId = 1;
		private bool startingDeliveryPassage;
		private bool deliveryPassageActive;
		/// <summary>
		/// The mix silo's delivery plant id is separate from deliveryplantId,
		/// feedhopperDeliveryPlantId and outletDeliveryPlantId, and each of these defaults to 1 and
		/// is set on its own.
		/// </summary>
		private int mixsiloDeliveryPlantId = 1;


		//gps
		private ManualOperationDeliveryPlantLevelList_Adv deliveryplantlevelList= new ManualOperationDeliveryPlantLevelList_Adv();
		private int deliveryplantId = 1;
		/// <summary>
		/// This identifier has no initializer, so it starts at 0 while deliveryplantId starts at 1.
		/// </summary>
		private int deliveryplantlevelId;

		//vm_feedhopper
		private int feedhopperId = 1;
		private bool feedhopperActive;
		private int analogFeedhopperSpeed;
		private FEEDHOPPER_RUNNING_AS feedhopperRunningAs;
		/// <summary>
		/// Feedhopper amounts are doubles, per round and per minute, and this class derives neither
		/// from the other or from the analog speed.
		/// </summary>
		private double feedhopperAmountInKgPrRound;
		private double feedhopperAmountInKgPrMin;

		/// <summary>
		/// Taring values are kept apart from the running values, so setting FeedhopperTaringRunAs
		/// does not change DF_FeedhopperRunningAs, and the taring speed does not change
		/// DF_AnalogFeedhopperSpeed.
		/// </summary>
		private int feedhopperTaringNumberOfRounds;
		private double feedhopperTaringTimeInSec;
		private int feedhopperTaringFeedhopperAnalogSpeed;
		private FEEDHOPPER_RUNNING_AS feedhopperTaringRunAs;

		/// <summary>
		/// A flag only, and setting it neither alters nor checks the taring values above.
		/// </summary>
		private bool taringFeedhopper;

		// gf_feedhopper_fixedamountil2distributionscale
		private int feedhopperTaringDeliveryplantId = 1;
		private int feedhopperTaringFeedhopperId = 1;

		/// <summary>
		/// Three independent booleans: setting OpenReturnOutlet does not change ReturnOutletOpen or
		/// ReturnOutletClosed, and this class never sets those two from it.
		/// </summary>
		private bool openReturnOutlet;
		private bool returnOutletOpen;
		private bool returnOutletClosed;

		//gf_deliveryplant
		private int feedhopperDeliveryPlantId = 1;

		//vm_feardling_passage_section
		private int sectionId = 1;
		private SECTION_DELIVERYPLANT_DIRECTION sectionDirection;
		private bool sectionForwardFull;
		/// <summary>
		/// The forward and backward full flags are independent, so both may be set at the same
		/// time.
		/// </summary>
		private bool sectionBackwardFull;

		//vm_sectionsilo
		private int sectionsiloId = 1;
		private bool sectionSiloFeedhopperRunning;

		//vm_delivery_passage_permanent_missing_ingredient
		private TWO_WAY_DISTRIBUTOR_POSITION twoWayDistributorPosition;
		/// <summary>
		/// The activation flags for distributor, bottom bamper and mixer are plain booleans with no
		/// link to twoWayDistributorPosition.
		/// </summary>
		private bool activateTwoWayDistributor;
		private bool activateBottomBamper;
		private bool activateMixer;

		//vm_unload_container
		private bool position1Active;
		private bool position2Active;
		/// <summary>
		/// Each buffer container has its own empty flag next to the two position flags, and none of
		/// these four affects another here.
		/// </summary>
		private bool bufferContainer1EmptyActive;
		private bool bufferContainer2EmptyActive;
		
		//dmoutlet
		private int outletDeliveryPlantId = 1;
		#endregion

		#region Constructor
		/// <summary>
		/// Leaves every field at its initializer. It must be declared because the class also
		/// declares the serialization constructor, which removes the implicit parameterless one
		/// that clone() calls.
		/// </summary>
		public ManualOperation() { }
		#endregion

		#region Properties
		/// <summary>
		/// This is the one identifier that defaults to -1 instead of 1, and the property returns
		/// and stores it without any check.
		/// </summary>
		public int ScaleNo
		{
			get { return scaleNo; }
			set { scaleNo = value; }
		}
		public AgitatorSpeed DigitalAgitatorSpeed
		{
			get { return digitalAgitatorSpeed; }
			set { digitalAgitatorSpeed = value; }
		}
		public int AnalogAgitatorSpeed
		{
			get { return analogAgitatorSpeed; } 
			set { analogAgitatorSpeed = value; }
		}
		public SHUTOFF_VALVE ShutOffValve
		{
			get { return shutOffValve; }
			set { shutOffValve = value; }
		}
		public THROTTLE_VALVE ThrottleValve
		{
			get { return throttleValve; }
			set { throttleValve = value; }
		}
		public int PipeCircuitNo
		{
			get { return pipeCircuitNo; }
			set { pipeCircuitNo = value; }
		}
		public FEED_PUMP_SPEED DigitalFeedPumpSpeed
		{
			get { return digitalFeedPumpSpeed; }
			set { digitalFeedPumpSpeed = value; }
		}
		/// <summary>
		/// The getter checks the range as well as the setter, so a stored value outside 0..100
		/// throws on every read, and clone() reads it too.
		/// </summary>
		public int AnalogFeedPumpSpeed
		{
			get
			{
				// The message carries the value that was read; for example, a stored 150 gives a
				// message ending "Value was 150." with the key
				// ManualOperation_AnalogFeedPumpSpeed.
				if (analogFeedPumpSpeed < 0 || analogFeedPumpSpeed > 100)
					throw new DataValidatingException(		"\nAnalogFeedPumpSpeed not between 0 and 100. Value was " + analogFeedPumpSpeed + "."		, "ManualOperation_AnalogFeedPumpSpeed");

				return analogFeedPumpSpeed;
			}
			set
			{
				// Valid range is 0 to 100 inclusive, for example 100 is accepted and 101 or -1
				// throws DataValidatingException.
				if (value < 0 || value > 100)
					throw new DataValidatingException(		"\nAnalogFeedPumpSpeed not between 0 and 100. Value was " + value + "."	, "ManualOperation_AnalogFeedPumpSpeed");

				// The field is assigned only after the check passes, so a rejected value leaves
				// the previous speed in place.
				analogFeedPumpSpeed = value;
			}
		}
		public bool StartWhenFeedValveOpens
		{
			get { return startWhenFeedValveOpens; }
			set { startWhenFeedValveOpens = value; }
		}
		public int PenNo
		{
			get { return penNo; }
			set { penNo = value; }
		}
		public VALVE_TROUGH_SENSOR_ACT ValveTroughSensorAct
		{
			get { return valveTroughSensorAct; }
			set { valveTroughSensorAct = value; }
		}
		public int DistributedQuantityKg
		{
			get { return distributedQuantityKg; }
			set { distributedQuantityKg = value; }
		}
		public int ComponentNo
		{
			get { return componentNo; }
			set { componentNo = value; }
		}
		public bool CoFunctioningEquipmentInOperation
		{
			get { return coFunctioningEquipmentInOperation; }
			set { coFunctioningEquipmentInOperation = value; }
		}
		public bool PreparationInOperation
		{
			get { return preparationInOperation; }
			set { preparationInOperation = value; }
		}
		public bool IntakeInOperation
		{
			get { return intakeInOperation; }
			set { intakeInOperation = value; }
		}
		public bool LightIsOn
		{
			get { return lightIsOn; }
			set { lightIsOn = value; }
		}

		public bool ByPassValveOpened
		{
		    get { return byPassValveOpened; }
		    set { byPassValveOpened = value; }
		}
		public bool FeedPumpBypassValveOpened
		{
		    get { return feedPumpBypassValveOpened; }
		    set { feedPumpBypassValveOpened = value; }
		}
		public bool ValveUnderMixingTankOpened
		{
		    get { return valveUnderMixingTankOpened; }
		    set { valveUnderMixingTankOpened = value; }
		}
		public bool RecirculationValveAboveMixingTankOpened
		{
			get { return recirculationValveAboveMixingTankOpened; }
			set { recirculationValveAboveMixingTankOpened = value; }
		}
		public bool PumpDirectionForward
		{
			get { return pumpDirectionForward;}
			set { pumpDirectionForward = value;}
		}
		public bool PumpDirectionBackward
		{
			get { return pumpDirectionBackward; }
			set { pumpDirectionBackward = value; }
		}
		public bool RelaySoftAlarmActiveNC
		{
			get { return relaySoftAlarmActiveNC; }
			set { relaySoftAlarmActiveNC = value; }
		}
		public bool RelayHardAlarmActiveNC
		{
			get { return relayHardAlarmActiveNC; }
			set { relayHardAlarmActiveNC = value; }
		}
		public bool RelaySoftAlarmActiveNO
		{
			get { return relaySoftAlarmActiveNO; }
			set { relaySoftAlarmActiveNO = value; }
		}
		public bool RelayHardAlarmActiveNO
		{
			get { return relayHardAlarmActiveNO; }
			set { relayHardAlarmActiveNO = value; }
		}
		public bool CentralFlowValveMix1
		{
			get { return centralFlowValveMix1; }
			set { centralFlowValveMix1 = value; }
		}
		public bool DecentralFlowValveMix1
		{
			get { return decentralFlowValveMix1; }
			set { decentralFlowValveMix1 = value; }
		}
		public bool CentralFlowValveMix2
		{
			get { return centralFlowValveMix2; }
			set { centralFlowValveMix2 = value; }
		}
		public bool DecentralFlowValveMix2
		{
			get { return decentralFlowValveMix2; }
			set { decentralFlowValveMix2 = value; }
		}
		public bool CentralRecirculationValveMix1
		{
			get { return centralRecirculationValveMix1; }
			set { centralRecirculationValveMix1 = value; }
		}
		public bool DecentralRecirculationValveMix1
		{
			get { return decentralRecirculationValveMix1; }
			set { decentralRecirculationValveMix1 = value; }
		}
		public bool CentralRecirculationValveMix2
		{
			get { return centralRecirculationValveMix2; }
			set { centralRecirculationValveMix2 = value; }
		}
		public bool DecentralRecirculationValveMix2
		{
			get { return decentralRecirculationValveMix2; }
			set { decentralRecirculationValveMix2 = value; }
		}
		public MILL_SPEED DigitalMillSpeed
		{
			get { return digitalMillSpeed; }
			set { digitalMillSpeed = value; }
		}
		public int AnalogMillSpeed
		{
			get { return analogMillSpeed; }
			set { analogMillSpeed = value; }
		}
		public MILL_DIRECTION MillDirection
		{
			get { return millDirection; }
			set { millDirection = value; }
		}
		public bool MillIsRunning
		{
			get { return millIsRunning; }
			set { millIsRunning = value; }
		}

		//vm_scale_extraLiquidComponents_in_subUnitWithMix
		public bool LM_ScaleDrainValveOpened
		{
			get { return lm_scaleDrainValveOpened; }
			set { lm_scaleDrainValveOpened = value; }
		}
		public bool LM_ScaleRinseValveOpened
		{
			get { return lm_scaleRinseValveOpened; }
			set { lm_scaleRinseValveOpened = value; }
		}
		public bool LM_TankRinseValveOpened
		{
			get { return lm_tankRinseValveOpened; }
			set { lm_tankRinseValveOpened = value; }
		}
		public bool LM_ComponentIntakeInOperation
		{
			get { return lm_componentIntakeInOperation; }
			set { lm_componentIntakeInOperation = value; }
		}
		public bool LM_TransferPumpRunning
		{
			get { return lm_transferPumpRunning; }
			set { lm_transferPumpRunning = value; }
		}
		public bool LM_ValveOverRemoteTankOpened
		{
			get { return lm_valveOverRemoteTankOpened; }
			set { lm_valveOverRemoteTankOpened = value; }
		}
		public int LM_RemoteScaleId
		{
			get { return lm_remoteScaleId; }
			set { lm_remoteScaleId = value; }
		}

		//vm_valve_groups
		public bool RecirculationActiveValveOpened
		{
			get { return recirculationActiveValveOpened; }
			set { recirculationActiveValveOpened = value; }
		}
		public bool IntakeValveOverMixingTankOpened
		{
			get { return intakeValveOverMixingTankOpened; }
			set { intakeValveOverMixingTankOpened = value; }
		}

		//vm_outlet
		public bool ScaleOutletOpen
		{
			get { return scaleOutletOpen; }
			set { scaleOutletOpen = value; }
		}
		public bool ScaleOutletOpenIn
		{
			get { return scaleOutletOpenIn; }
			set { scaleOutletOpenIn = value; }
		}
		public bool ScaleOutletClosedIn
		{
			get { return scaleOutletClosedIn; }
			set { scaleOutletClosedIn = value; }
		}
		public int OutletId
		{
			get { return outletId; }
			set { outletId = value; }
		}
		public bool OutletOpen
		{
			get { return outletOpen; }
			set { outletOpen = value; }
		}
		public bool OutletOpenIn
		{
			get { return outletOpenIn; }
			set { outletOpenIn = value; }
		}
		public bool OutletClosedIn
		{
			get { return outletClosedIn; }
			set { outletClosedIn = value; }
		}

		//augers
		public int AugerId
		{
			get { return augerId; }
			set { augerId = value; }
		}
		public bool AugerActive
		{
			get { return augerActive; }
			set { augerActive = value; }
		}

		//mix_has_delivery_start
		//mm_mixsilo
		public int MixsiloId
		{
			get { return mixsiloId; }
			set { mixsiloId = value; }
		}
		public bool StartingDeliveryPassage
		{
			get { return startingDeliveryPassage; }				
			set { startingDeliveryPassage = value; }
		}
		public bool DeliveryPassageActive
		{
			get { return deliveryPassageActive; }
			set { deliveryPassageActive = value; }
		}

		//gps
		public ManualOperationDeliveryPlantLevelList_Adv DeliveryplantlevelList
		{
			// The setter stores any reference as is, null included, and a list set here is the one
			// a later clone() shares with its copy.
			get { return deliveryplantlevelList; }
			set { deliveryplantlevelList = value; }
		}
		public int DeliveryplantId
		{
			get { return deliveryplantId; }
			set { deliveryplantId = value; }
		}
		public int DeliveryplantlevelId
		{
			get { return deliveryplantlevelId; }
			set { deliveryplantlevelId = value; }
		}

		//vm_feedhopper
		public double FeedhopperAmountInKgPrRound
		{
			get { return feedhopperAmountInKgPrRound; }
			set { feedhopperAmountInKgPrRound = value; }
		}
		public double FeedhopperAmountInKgPrMin
		{
			get { return feedhopperAmountInKgPrMin; }
			set { feedhopperAmountInKgPrMin = value; }
		}

		// added for checksiloweight
		public int FeedhopperTaringDeliveryplantId
		{
			get { return feedhopperTaringDeliveryplantId; }
			set { feedhopperTaringDeliveryplantId = value; }
		}
		public int FeedhopperTaringFeedhopperId
		{
			get { return feedhopperTaringFeedhopperId; }
			set { feedhopperTaringFeedhopperId = value; }
		}
		public int FeedhopperTaringNumberOfRounds
		{
			get { return feedhopperTaringNumberOfRounds; }
			set { feedhopperTaringNumberOfRounds = value; }
		}
		public double FeedhopperTaringTimeInSec
		{
			get { return feedhopperTaringTimeInSec; }
			set { feedhopperTaringTimeInSec = value; }
		}
		public int FeedhopperTaringFeedhopperAnalogSpeed
		{
			get { return feedhopperTaringFeedhopperAnalogSpeed; }
			set { feedhopperTaringFeedhopperAnalogSpeed = value; }
		}
		public FEEDHOPPER_RUNNING_AS FeedhopperTaringRunAs
		{
			get { return feedhopperTaringRunAs; }
			set { feedhopperTaringRunAs = value; }
		}
		public bool TaringFeedhopper
		{
			get { return taringFeedhopper; }
			set { taringFeedhopper = value; }
		}
		/// <summary>
		/// The DF_ prefix is used only on these public names; the backing fields have no prefix.
		/// </summary>
		public int DF_FeedhopperId
		{
			get { return feedhopperId; }
			set { feedhopperId = value; }
		}
		public bool DF_FeedhopperActive
		{
			get { return feedhopperActive; }
			set { feedhopperActive = value; }
		}
		public int DF_AnalogFeedhopperSpeed
		{
			get { return analogFeedhopperSpeed; }
			set { analogFeedhopperSpeed = value; }
		}
		public FEEDHOPPER_RUNNING_AS DF_FeedhopperRunningAs
		{
			get { return feedhopperRunningAs; }
			set { feedhopperRunningAs = value; }
		}

		//vm_feedhopper_runs_f_to_l_through_deliveryplant
		public int FeedhopperDeliveryPlantId
		{
			get { return feedhopperDeliveryPlantId; }
			set { feedhopperDeliveryPlantId = value; }
		}

		public int SectionId
		{
			get { return sectionId;	}
			set { sectionId = value; }
		}
		public SECTION_DELIVERYPLANT_DIRECTION SectionDirection
		{
			get { return sectionDirection; }
			set { sectionDirection = value; }
		}
		public bool SectionForwardFull
		{
			get { return sectionForwardFull; }
			set { sectionForwardFull = value; }
		}
		public bool SectionBackwardFull
		{
			get { return sectionBackwardFull; }
			set { sectionBackwardFull = value; }
		}

		public int SectionsiloId
		{
			get { return sectionsiloId; }
			set { sectionsiloId = value; }
		}
		public bool SectionSiloFeedhopperRunning
		{
			get { return sectionSiloFeedhopperRunning; }
			set { sectionSiloFeedhopperRunning = value; }
		}
		public TWO_WAY_DISTRIBUTOR_POSITION TwoWayDistributorPosition
		{
			get { return twoWayDistributorPosition; }
			set { twoWayDistributorPosition = value; }
		}
		public bool ActivateTwoWayDistributor
		{
			get { return activateTwoWayDistributor; }
			set { activateTwoWayDistributor = value; }
		}
		public bool ActivateBottomBamper
		{
			get { return activateBottomBamper; }
			set { activateBottomBamper = value; }
		}
		public bool ActivateMixer
		{
			get { return activateMixer; }
			set { activateMixer = value; }
		}
		public bool Position1Active
		{
			get { return position1Active; }
			set { position1Active = value; }
		}
		public bool Position2Active
		{
			get { return position2Active; }
			set { position2Active = value; }
		}
		public bool BufferContainer1EmptyActive
		{
			get { return bufferContainer1EmptyActive; }
			set { bufferContainer1EmptyActive = value; }
		}
		public bool BufferContainer2EmptyActive
		{
			get { return bufferContainer2EmptyActive; }
			set { bufferContainer2EmptyActive = value; }
		}
		public int MixsiloDeliveryPlantId
		{
			get { return mixsiloDeliveryPlantId; }
			set { mixsiloDeliveryPlantId = value; }
		}
		#endregion

		/// <summary>
		/// These return-outlet and outlet delivery plant properties sit outside the Properties
		/// region but work the same way, as plain get/set pairs.
		/// </summary>
		public bool OpenReturnOutlet
		{
			get { return openReturnOutlet; }
			set { openReturnOutlet = value; }
		}
		public bool ReturnOutletOpen
		{
			get { return returnOutletOpen; }
			set { returnOutletOpen = value; }
		}
		public bool ReturnOutletClosed
		{
			get { return returnOutletClosed; }
			set { returnOutletClosed = value; }
		}
		public int OutletDeliveryPlantId
		{
			get { return outletDeliveryPlantId; }
			set { outletDeliveryPlantId = value; }
		}

		#region Clone
		/// <summary>
		/// Create a clone of this manualoperation_adv.
		/// </summary>
		/// <returns></returns>
		public ManualOperation clone()
		{
			// The copy starts from the field initializers, so any property not assigned below
			// keeps its default in the clone rather than the source's value.
			ManualOperation newEntity = new ManualOperation();

				newEntity.ScaleNo														= ScaleNo;
				// This reads the backing field directly; the getter has no logic, so the result is
				// the same as reading DigitalAgitatorSpeed.
				newEntity.DigitalAgitatorSpeed					= digitalAgitatorSpeed;
				newEntity.AnalogAgitatorSpeed										= AnalogAgitatorSpeed;
				newEntity.ShutOffValve							= ShutOffValve;
				newEntity.ThrottleValve										= ThrottleValve;

				newEntity.PipeCircuitNo											= PipeCircuitNo;
				newEntity.DigitalFeedPumpSpeed					= DigitalFeedPumpSpeed;
				// This goes through the validating getter and setter, so an out-of-range speed
				// makes clone() throw.
				newEntity.AnalogFeedPumpSpeed										= AnalogFeedPumpSpeed;
				newEntity.StartWhenFeedValveOpens								= StartWhenFeedValveOpens;

				// As above, the field is read directly and gives the same value as the PenNo
				// getter.
				newEntity.PenNo															= penNo;
				newEntity.ValveTroughSensorAct					= ValveTroughSensorAct;
				newEntity.DistributedQuantityKg									= DistributedQuantityKg;
				newEntity.ComponentNo												= ComponentNo;

				newEntity.CoFunctioningEquipmentInOperation		= CoFunctioningEquipmentInOperation;
				newEntity.PreparationInOperation								= PreparationInOperation;
				newEntity.IntakeInOperation											= IntakeInOperation;
				newEntity.LightIsOn															= LightIsOn;

				newEntity.ByPassValveOpened											= ByPassValveOpened;
				newEntity.FeedPumpBypassValveOpened							= FeedPumpBypassValveOpened;
				newEntity.ValveUnderMixingTankOpened						= ValveUnderMixingTankOpened;
				
				newEntity.PumpDirectionForward									= PumpDirectionForward;
				newEntity.PumpDirectionBackward									= PumpDirectionBackward;
				newEntity.RelaySoftAlarmActiveNC								= RelaySoftAlarmActiveNC;
				newEntity.RelayHardAlarmActiveNC								= RelayHardAlarmActiveNC;
				newEntity.RecirculationValveAboveMixingTankOpened				= RecirculationValveAboveMixingTankOpened;

				newEntity.DigitalMillSpeed						= DigitalMillSpeed;
				newEntity.AnalogMillSpeed												= AnalogMillSpeed;
				newEntity.MillDirection											= MillDirection;
				newEntity.RelaySoftAlarmActiveNO								= RelaySoftAlarmActiveNO;
				newEntity.RelayHardAlarmActiveNO								= RelayHardAlarmActiveNO;
				newEntity.CentralFlowValveMix1									= CentralFlowValveMix1;
				newEntity.DecentralFlowValveMix1								= DecentralFlowValveMix1;
				newEntity.CentralFlowValveMix2									= CentralFlowValveMix2;
				newEntity.DecentralFlowValveMix2								= DecentralFlowValveMix2;
				newEntity.CentralRecirculationValveMix1							= CentralRecirculationValveMix1;
				newEntity.DecentralRecirculationValveMix1						= DecentralRecirculationValveMix1;
				newEntity.CentralRecirculationValveMix2							= CentralRecirculationValveMix2;
				newEntity.DecentralRecirculationValveMix2						= DecentralRecirculationValveMix2;

				newEntity.LM_ComponentIntakeInOperation							= LM_ComponentIntakeInOperation;
				newEntity.LM_RemoteScaleId											= LM_RemoteScaleId;
				newEntity.LM_ScaleDrainValveOpened								= LM_ScaleDrainValveOpened;
				newEntity.LM_ScaleRinseValveOpened								= LM_ScaleRinseValveOpened;
				newEntity.LM_TankRinseValveOpened								= LM_TankRinseValveOpened;
				newEntity.LM_TransferPumpRunning								= LM_TransferPumpRunning;
				newEntity.LM_ValveOverRemoteTankOpened							= LM_ValveOverRemoteTankOpened;

				newEntity.RecirculationActiveValveOpened						= RecirculationActiveValveOpened;
				newEntity.IntakeValveOverMixingTankOpened						= IntakeValveOverMixingTankOpened;
				newEntity.MillIsRunning											= MillIsRunning;

				newEntity.ScaleOutletOpen										= ScaleOutletOpen;
				newEntity.ScaleOutletOpenIn											= ScaleOutletOpenIn;
				newEntity.ScaleOutletClosedIn									= ScaleOutletClosedIn;
				newEntity.OutletId													= OutletId;
				newEntity.OutletOpen															= OutletOpen;
				newEntity.OutletOpenIn											= OutletOpenIn;
				newEntity.OutletClosedIn										= OutletClosedIn;

				newEntity.AugerId													= AugerId;
				newEntity.AugerActive															= AugerActive;

				newEntity.MixsiloId													= MixsiloId;
				newEntity.StartingDeliveryPassage								= StartingDeliveryPassage;
				newEntity.DeliveryPassageActive									= DeliveryPassageActive;

				// The list reference is assigned, so the copy and the source share the same
				// DeliveryplantlevelList instance.
				newEntity.DeliveryplantlevelList								= DeliveryplantlevelList;
				// Level id and delivery plant id are plain int copies, so changing them on the
				// clone does not affect the source, unlike the shared list above.
				newEntity.DeliveryplantlevelId									= DeliveryplantlevelId;
				newEntity.DeliveryplantId										= DeliveryplantId;

				newEntity.FeedhopperAmountInKgPrRound							= FeedhopperAmountInKgPrRound;
				newEntity.FeedhopperAmountInKgPrMin								= FeedhopperAmountInKgPrMin;

				// From the feedhopper group only the taring flag and the DF_ values are copied;
				// the taring ids, rounds, time, speed and run mode, the feedhopper delivery plant
				// id and the section, container and return outlet values stay at their defaults.
				newEntity.TaringFeedhopper										= TaringFeedhopper;
				newEntity.DF_FeedhopperId										= DF_FeedhopperId;
				newEntity.DF_AnalogFeedhopperSpeed								= DF_AnalogFeedhopperSpeed;
				newEntity.DF_FeedhopperActive									= DF_FeedhopperActive;
				newEntity.DF_FeedhopperRunningAs								= DF_FeedhopperRunningAs;

				// Each call returns a new object, and cloning does not modify the source instance.
				return newEntity;
		}
		#endregion

		#region Serialization Constructor and Method
		/// <summary>
		/// Deserialization is handed to SerializationHelper, so fields are restored by that helper
		/// and not by the field initializers above.
		/// </summary>
		public ManualOperation(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}
		/// <summary>
		/// This is the counterpart of the constructor above: what SerializationHelper writes here
		/// is what that constructor reads back, so both must keep using the same helper.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}
