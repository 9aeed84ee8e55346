/*
 * Carries one status snapshot from the production server about the current program line. It holds
 * shared fields such as process number, step, scale, start time, line type, status message and
 * agitator speed, plus groups of fields for mill, component weighing, local movement, component
 * delivery, high-precision scale and production work. It also holds on/off flags for pumps,
 * valves, tanks and agitators, and container limits. Callers fill it through the two constructors
 * and the plain setters; two getters round their value. Serialization runs through ISerializable,
 * with both directions passed to SerializationHelper, and ToString lists each public property by
 * reflection.
 */
using System;
using System.Collections;
using System.Text;
using System.Reflection;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for OperationMessage.
	/// This entity holds status information from the production server on the current operation that 
	/// can be stored in the database. 
	/// Some values may be null, but they are connected either to stored procedures or can be used by other classes
	/// </summary>
	[Serializable]
	public class OperationMessage : ISerializable
	{
		#region private variables , Messages common to all processes
		/// <summary>
		/// Most numeric fields here start at -1, so a value that was never set reads back as -1.
		/// Fields with no initializer, such as sectionId, siloActual, siloSetpoint and
		/// changeInPercent, start at 0, bools at false, strings at null and enums at the value 0.
		/// </summary>
		private int programProcessNo						= -1;
		private int stepNo 									= -1;
		private int scaleId 								= -1;
		/// <summary>
		/// Stays DateTime.MinValue unless a constructor or the setter assigns it.
		/// </summary>
		private DateTime programLineStartTime;
		private ProgramLineType theProgramLineType;
		private PROGRAMLINE_STATUS_MESSAGE programLineStatusMessage;
		private int setPoint 								= -1;
		private int actual 									= -1;
		private int startValue 								= -1;
		private AgitatorSpeed digitalAgitatorSpeed;
		#endregion
		#region private variables , Mill process
		private int pipeId 									= -1;
		private int mixId 									= -1;
		private int recirculationState 						= -1;
		private int recirculationLoss 						= -1;
		private int activationMethod 						= -1;
		#endregion
		#region private variables , Component Weigh process
		private int 		componentId 					= -1;
		private int 		alternativeComponentId 			= -1;
		private string		componentText ;
		private string 		alternativeComponentText ;
		/// <summary>
		/// Kept at full precision; only the ComponentStock getter rounds.
		/// </summary>
		private double 		componentStock 					= -1;
		private double 		afterFlowAmount 				= -1;
		private bool		usingAlternative;
		#endregion
		#region private variables , Local movement process
		private int remotePcId 								= -1;
		private int buffertankId 							= -1;
		private FEEDINGVALVE_STATUS feedingValveStatus;
		private int fromPen 								= -1;
		private int toPen 									= -1;
		#endregion
		#region private variables , Component Delivery process
		private FEED_DISTRIBUTION_STATE		feedDistributionEquipmentStatus;
		private int							referenceNo 				= -1;
		private int 						sectionId;
		/// <summary>
		/// Stored as a double with a -1 default, while the silo actual and setpoint next to it are
		/// ints starting at 0.
		/// </summary>
		private double						maxInSilo  					= -1;
		private int							siloActual; 
		private int							siloSetpoint;
		private int 						satelliteTankId 			= -1;
		private int 						maxInSatelliteTank  		= -1;
		private double 						satelliteTankActualContentKg  = -1;
		private int 						changeInPercent;
		private bool 						activeEquipmentChanged;
		#endregion
		#region private variables , Weight in High Precesion (HP) Scale (Special Movement) process
		private int 		penId 							= -1;
		private int 		expectedAfterflow 				= -1;
		#endregion
		#region private variables , Beratningsprocessen (Production variables)
		private int 		mixId1 							= -1;
		private int 		mixId2 							= -1;
		private int 		transferLoss 					= -1;
		private int 		secondaryPipeId 				= -1;
		private int 		secondaryRecirculationLoss 		= -1;
		private int 		secondarySetPoint				= -1;
		private int 		secondaryActual					= -1;
		private int 		secondaryExpectedAfterflow 		= -1;
		#endregion

		#region Status from equipment
		/// <summary>
		/// These equipment flags have no access modifier, so they are private; all start false and
		/// are read and written through the matching properties further down.
		/// </summary>
		bool	agitatorScale1Active;
		bool	agitatorScale2Active;
		bool	agitatorScale3Active;
		bool	agitatorScale4Active;
		bool	agitatorScale5Active;
		bool	shutOffValveActive;
		bool	feedPumpActive;
		bool	secondaryFeedPumpActive;
		bool	bypassValveActive;
		bool	feedPumpBypassValveActive;
		bool	secondaryFeedPumpBypassValveActive;
		bool	safetyValveActive;
		bool	mixingtankValveActive;
		bool	secondaryMixingtankValveActive;
		bool	recirculationValveOverMixingtankActive;
		bool	throttleValveActive;
		bool	secondaryThrottleValveActive;
		bool	recirculationValveOverSecondaryMixingtankActive;
		bool	centralFlowValveMix1Active;
		bool	decentralFlowValveMix1Active;
		bool	centralRecirculationValveMix1Active;
		bool	decentralRecirculationValveMix1Active;
		bool	secondaryCentralFlowValveMix1Active;
		bool	secondaryDecentralFlowValveMix1Active;
		bool	secondaryCentralRecirculationValveMix1Active;
		bool	secondaryDecentralRecirculationValveMix1Active;
		bool	centralFlowValveMix2Active;
		bool	decentralFlowValveMix2Active;
		bool	centralRecirculationValveMix2Active;
		bool	decentralRecirculationValveMix2Active;
		bool	feedingValveActive;
		bool	secondaryFeedingValveActive;
		bool	millActive;
		bool	lightOnPipeActive;
		bool	lmScaleRinseValveActive;
		bool	lmTankRinseValveActive;
		bool	lmScaleDrainValveActive;
		bool	lmTankPumpActive;
		bool	lmValveOverRemoteScale;
		bool	primaryComponentSiloActive;
		bool	secondaryComponentSiloActive;
		bool	primaryComponentIntakeValveActive;
		bool	secondaryComponentIntakeValveActive;
        bool intakeTankActive;
		bool intakeTankPumpActive;
		bool intakeTankFlowActive;
		bool intakeTankRecirculationActive;
		bool satelliteTankActive;
        bool satelliteTankFlowActive;
        bool satelliteTankRecirculationActive;
		#endregion

		#region Setters and getters Weight in High Precesion (HP) Scale (Special Movement) process
		/// <summary>
		/// Filled by the ten-argument constructor or this setter; the seven-argument constructor
		/// leaves all three scale readings at -1.
		/// </summary>
		public int SetPoint
		{
			get { return setPoint; }
			set { setPoint = value; }
		}
		
		public int Actual
		{
			get { return actual; }
			set { actual = value; }
		}
		
		
		
		public int StartValue
		{
			get { return startValue; }
			set { startValue = value; }
		}
		#endregion
		#region Setters and getters Mill process
		public int PipeId
		{
			get { return pipeId; }
			set { pipeId = value; }
		}
		public int RecirculationState
		{
			get { return recirculationState; }
			set { recirculationState = value; }
		}
		public int RecirculationLoss
		{
			get { return recirculationLoss; }
			set { recirculationLoss = value; }
		}
		public int ActivationMethod
		{
			get { return activationMethod; }
			set { activationMethod = value; }
		}
		#endregion
		#region Setters and getters Component Weigh process
		public int ComponentId
		{
			get { return componentId; }
			set { componentId = value; }
		}
		public int AlternativeComponentId
		{
			get { return alternativeComponentId; }
			set { alternativeComponentId = value; }
		}
		public string ComponentText
		{
			get { return componentText; }
			set { componentText = value; }
		}
		public string AlternativeComponentText
		{
			get { return alternativeComponentText; }
			set { alternativeComponentText = value; }
		}
		public double ComponentStock
		{
			// Returns the stored value rounded to 4 decimals using Math.Round's default
			// round-half-to-even rule, while the field keeps full precision. For example, after
			// setting 2.123456 this reads 2.1235, and the -1 default reads -1.
			get { return System.Math.Round(componentStock, 4); }
			set { componentStock = value; }
		}
		public double AfterFlowAmount
		{
			// Rounds the same way as ComponentStock; the stored afterFlowAmount is unchanged by
			// reading it.
			get { return System.Math.Round(afterFlowAmount, 4); }
			set { afterFlowAmount = value; }
		}
		public bool UsingAlternative
		{
			get { return usingAlternative; }
			set { usingAlternative = value; }
		}
		
		#endregion
		#region Setters and getters  Local movement process
		public int RemotePcId
		{
			get { return remotePcId; }
			set { remotePcId = value; }
		}
		public int BuffertankId
		{
			get { return buffertankId; }
			set { buffertankId = value; }
		}
		public FEEDINGVALVE_STATUS FeedingValveStatus
		{
			get { return feedingValveStatus; }
			set { feedingValveStatus = value; }
		}
		public int FromPen
		{
			get { return fromPen; }
			set { fromPen = value; }
		}
		public int ToPen
		{
			get { return toPen; }
			set { toPen = value; }
		}
		#endregion
		#region Setters and getters Component Delivery process
		/// <summary>
		/// Unlike most ids in this class, sectionId starts at 0, not -1.
		/// </summary>
		public int SectionId
		{
			get { return sectionId; }
			set { sectionId = value; }
		}
	
		public int ReferenceNo
		{
			get { return referenceNo; }
			set { referenceNo = value; }
		}
		/// <summary>
		/// Returned as stored, with no rounding, unlike ComponentStock and AfterFlowAmount.
		/// </summary>
		public double MaxInSilo
		{
			get { return maxInSilo; }
			set { maxInSilo = value; }
		}
		public int SatelliteTankId
		{
			get { return satelliteTankId; }
			set { satelliteTankId = value; }
		}
		public int MaxInSatelliteTank
		{
			get { return maxInSatelliteTank; }
			set { maxInSatelliteTank = value; }
		}
		/// <summary>
		/// Returned unrounded; it starts at -1 like the other satellite tank values.
		/// </summary>
		public double SatelliteTankActualContentKg
		{
			get { return satelliteTankActualContentKg; }
			set { satelliteTankActualContentKg = value; }
		}

		public int ChangeInPercent
		{
			get { return changeInPercent; }
			set { changeInPercent = value; }
		}

		public bool ActiveEquipmentChanged
		{
			get { return activeEquipmentChanged; }
			set { activeEquipmentChanged = value; }
		}
		#endregion
		#region Setters and getters Beratningsprocessen (Production variables)
		public int MixId1
		{
			get { return mixId1; }
			set { mixId1 = value; }
		}
		public int MixId2
		{
			get { return mixId2; }
			set { mixId2 = value; }
		}
		public int TransferLoss
		{
			get { return transferLoss; }
			set { transferLoss = value; }
		}
		public int SecondaryPipeId
		{
			get { return secondaryPipeId; }
			set { secondaryPipeId = value; }
		}
		public int SecondaryRecirculationLoss
		{
			get { return secondaryRecirculationLoss; }
			set { secondaryRecirculationLoss = value; }
		}
		public int SecondarySetPoint
		{
			get { return secondarySetPoint; }
			set { secondarySetPoint = value; }
		}
		public int SecondaryActual
		{
			get { return secondaryActual; }
			set { secondaryActual = value; }
		}
		public int SecondaryExpectedAfterflow
		{
			get { return secondaryExpectedAfterflow; }
			set { secondaryExpectedAfterflow = value; }
		}
		#endregion


		#region Setters and getters

		#region Setters and getters Messages common to all processes
		/// <summary>
		/// The properties in this group are the ones both constructors set.
		/// </summary>
		public int ProgramProcessNo
		{
			get { return programProcessNo; }
			set { programProcessNo = value; }
		}
		public int StepNo
		{
			get { return stepNo; }
			set { stepNo = value; }
		}
		public int ScaleId
		{
			get { return scaleId; }
			set { scaleId = value; }
		}
		public DateTime ProgramLineStartTime
		{
			get { return programLineStartTime; }
			set { programLineStartTime = value; }
		}
		public ProgramLineType TheProgramLineType
		{
			get { return theProgramLineType; }
			set { theProgramLineType = value; }
		}
		public PROGRAMLINE_STATUS_MESSAGE ProgramLineStatusMessage
		{
			get { return programLineStatusMessage; }
			set { programLineStatusMessage = value; }
		}
		public AgitatorSpeed DigitalAgitatorSpeed
		{
			get { return digitalAgitatorSpeed; }
			set { digitalAgitatorSpeed = value; }
		}
		#endregion

		public FEED_DISTRIBUTION_STATE FeedDistributionEquipmentStatus 
		{
			get { return feedDistributionEquipmentStatus; }
			set { feedDistributionEquipmentStatus = value; }
		}
		public int PenId 
		{
			get { return penId; }
			set { penId = value; }
		}
		public int ExpectedAfterflow 
		{
			get { return expectedAfterflow; }
			set { expectedAfterflow = value; }
		}
		/// <summary>
		/// Backs the mixId field from the mill group; production work keeps its two mixes in MixId1
		/// and MixId2.
		/// </summary>
		public int MixId 
		{
			get { return mixId; }
			set { mixId = value; }
		}
		public bool AgitatorScale1Active
		{
			get { return agitatorScale1Active; }
			set { agitatorScale1Active = value; }
		}
		public bool AgitatorScale2Active
		{
			get { return agitatorScale2Active; }
			set { agitatorScale2Active = value; }
		}

		public bool AgitatorScale3Active
		{
			get { return agitatorScale3Active; }
			set { agitatorScale3Active = value; }
		}

		public bool AgitatorScale4Active
		{
			get { return agitatorScale4Active; }
			set { agitatorScale4Active = value; }
		}

		public bool AgitatorScale5Active
		{
			get { return agitatorScale5Active; }
			set { agitatorScale5Active = value; }
		}

		public bool ShutOffValveActive
		{
			get { return shutOffValveActive; }
			set { shutOffValveActive = value; }
		}

		public bool FeedPumpActive
		{
			get { return feedPumpActive; }
			set { feedPumpActive = value; }
		}

		public bool SecondaryFeedPumpActive
		{
			get { return secondaryFeedPumpActive; }
			set { secondaryFeedPumpActive = value; }
		}

		public bool BypassValveActive
		{
			get { return bypassValveActive; }
			set { bypassValveActive = value; }
		}

		public bool FeedPumpBypassValveActive
		{
			get { return feedPumpBypassValveActive; }
			set { feedPumpBypassValveActive = value; }
		}

		public bool SecondaryFeedPumpBypassValveActive
		{
			get { return secondaryFeedPumpBypassValveActive; }
			set { secondaryFeedPumpBypassValveActive = value; }
		}

		public bool SafetyValveActive
		{
			get { return safetyValveActive; }
			set { safetyValveActive = value; }
		}

		public bool MixingtankValveActive
		{
			get { return mixingtankValveActive; }
			set { mixingtankValveActive = value; }
		}

		public bool SecondaryMixingtankValveActive
		{
			get { return secondaryMixingtankValveActive; }
			set { secondaryMixingtankValveActive = value; }
		}

		public bool RecirculationValveOverMixingtankActive
		{
			get { return recirculationValveOverMixingtankActive; }
			set { recirculationValveOverMixingtankActive = value; }
		}

		public bool ThrottleValveActive
		{
			get { return throttleValveActive; }
			set { throttleValveActive = value; }
		}

		public bool SecondaryThrottleValveActive
		{
			get { return secondaryThrottleValveActive; }
			set { secondaryThrottleValveActive = value; }
		}

		public bool RecirculationValveOverSecondaryMixingtankActive
		{
			get { return recirculationValveOverSecondaryMixingtankActive; }
			set { recirculationValveOverSecondaryMixingtankActive = value; }
		}

		public bool CentralFlowValveMix1Active
		{
			get { return centralFlowValveMix1Active; }
			set { centralFlowValveMix1Active = value; }
		}

		public bool DecentralFlowValveMix1Active
		{
			get { return decentralFlowValveMix1Active; }
			set { decentralFlowValveMix1Active = value; }
		}

		public bool CentralRecirculationValveMix1Active
		{
			get { return centralRecirculationValveMix1Active; }
			set { centralRecirculationValveMix1Active = value; }
		}

		public bool DecentralRecirculationValveMix1Active
		{
			get { return decentralRecirculationValveMix1Active; }
			set { decentralRecirculationValveMix1Active = value; }
		}
		
		public bool SecondaryCentralFlowValveMix1Active
		{
			get { return secondaryCentralFlowValveMix1Active; }
			set { secondaryCentralFlowValveMix1Active = value; }
		}

		public bool SecondaryDecentralFlowValveMix1Active
		{
			get { return secondaryDecentralFlowValveMix1Active; }
			set { secondaryDecentralFlowValveMix1Active = value; }
		}

		public bool SecondaryCentralRecirculationValveMix1Active
		{
			get { return secondaryCentralRecirculationValveMix1Active; }
			set { secondaryCentralRecirculationValveMix1Active = value; }
		}

		public bool SecondaryDecentralRecirculationValveMix1Active
		{
			get { return secondaryDecentralRecirculationValveMix1Active; }
			set { secondaryDecentralRecirculationValveMix1Active = value; }
		}

		public bool CentralFlowValveMix2Active
		{
			get { return centralFlowValveMix2Active; }
			set { centralFlowValveMix2Active = value; }
		}

		public bool DecentralFlowValveMix2Active
		{
			get { return decentralFlowValveMix2Active; }
			set { decentralFlowValveMix2Active = value; }
		}

		public bool CentralRecirculationValveMix2Active
		{
			get { return centralRecirculationValveMix2Active; }
			set { centralRecirculationValveMix2Active = value; }
		}

		public bool DecentralRecirculationValveMix2Active
		{
			get { return decentralRecirculationValveMix2Active; }
			set { decentralRecirculationValveMix2Active = value; }
		}

		public bool FeedingValveActive
		{
			get { return feedingValveActive; }
			set { feedingValveActive = value; }
		}

		public bool SecondaryFeedingValveActive
		{
			get { return secondaryFeedingValveActive; }
			set { secondaryFeedingValveActive = value; }
		}

		public bool MillActive
		{
			get { return millActive; }
			set { millActive = value; }
		}

		public bool LightOnPipeActive
		{
			get { return lightOnPipeActive; }
			set { lightOnPipeActive = value; }
		}

		public bool LMScaleRinseValveActive
		{
			get { return lmScaleRinseValveActive; }
			set { lmScaleRinseValveActive = value; }
		}

		public bool LMTankRinseValveActive
		{
			get { return lmTankRinseValveActive; }
			set { lmTankRinseValveActive = value; }
		}

		public bool LMScaleDrainValveActive
		{
			get { return lmScaleDrainValveActive; }
			set { lmScaleDrainValveActive = value; }
		}

		public bool LMTankPumpActive
		{
			get { return lmTankPumpActive; }
			set { lmTankPumpActive = value; }
		}

		public bool LMValveOverRemoteScale
		{
			get { return lmValveOverRemoteScale; }
			set { lmValveOverRemoteScale = value; }
		}

		public bool PrimaryComponentSiloActive
		{
			get { return primaryComponentSiloActive; }
			set { primaryComponentSiloActive = value; }
		}

		public bool SecondaryComponentSiloActive
		{
			get { return secondaryComponentSiloActive; }
			set { secondaryComponentSiloActive = value; }
		}

		public bool PrimaryComponentIntakeValveActive
		{
			get { return primaryComponentIntakeValveActive; }
			set { primaryComponentIntakeValveActive = value; }
		}

		public bool SecondaryComponentIntakeValveActive
		{
			get { return secondaryComponentIntakeValveActive; }
			set { secondaryComponentIntakeValveActive = value; }
		}
		/// <summary>
		/// Backed by a field declared near the end of the class; it has no initializer, so it
		/// starts at 0.
		/// </summary>
		public int SiloId
		{
			get { return siloId; }
			set { siloId = value; }
		}

		/// <summary>
		/// Both percentage properties read fields declared further down, with no initializer, so
		/// they start at 0.
		/// </summary>
		public int ProcentMix1
		{
			get { return procentMix1; }
			set { procentMix1 = value; }
		}

		public int ProcentMix2
		{
			get { return procentMix2; }
			set { procentMix2 = value; }
		}


		// Additional properties for status on local scale and remote scale

		private double actualContentKg;
		/// <summary>
		/// These container fields have no initializer, so limits and ids start at 0 and
		/// containerType at the enum value 0, not -1.
		/// </summary>
		private int maxLimit;
		private int minLimit;
		private int alarmLimit;
		private CONTAINERTYPE containerType;
		private int pcid;
		private int containerNumber;

		public int SiloSetpoint
		{
			get { return siloSetpoint; }
			set { siloSetpoint = value; }
		}


		public int SiloActual
		{
			get { return siloActual; }
			set { siloActual = value; }
		}

		public double ActualContentKg
		{
			get { return actualContentKg; }
			set { actualContentKg = value; }
		}

		public int MaxLimit
		{
			get { return maxLimit; }
			set { maxLimit = value; }
		}

		public int MinLimit
		{
			get { return minLimit; }
			set { minLimit = value; }
		}

		public int AlarmLimit
		{
			get { return alarmLimit; }
			set { alarmLimit = value; }
		}

		public CONTAINERTYPE ContainerType
		{
			get { return containerType; }
			set { containerType = value; }
		}

		public int Pcid
		{
			get { return pcid; }
			set { pcid = value; }
		}
		public int ContainerNumber
		{
			get { return containerNumber; }
			set { containerNumber = value; }
		}


		/*
		 *  Tank status
		 */

		public bool IntakeTankActive
		{
			// The tank flags are read and written through this so they work like the equipment
			// flags above; all start false.
			get { return this.intakeTankActive; }
			set { this.intakeTankActive = value; }
		}

		public bool IntakeTankPumpActive
		{
			get { return this.intakeTankPumpActive; }
			set { this.intakeTankPumpActive = value; }
		}

		public bool IntakeTankFlowActive
		{
			get { return this.intakeTankFlowActive; }
			set { this.intakeTankFlowActive = value; }
		}

		public bool IntakeTankRecirculationActive
		{
			get { return this.intakeTankRecirculationActive; }
			set { this.intakeTankRecirculationActive = value; }
		}

		public bool SatelliteTankActive
		{
			get { return this.satelliteTankActive; }
			set { this.satelliteTankActive = value; }
		}

		public bool SatelliteTankFlowActive
		{
			get { return this.satelliteTankFlowActive; }
			set { this.satelliteTankFlowActive = value; }
		}

		public bool SatelliteTankRecirculationActive
		{
			get { return this.satelliteTankRecirculationActive; }
			set { this.satelliteTankRecirculationActive = value; }
		}

		#endregion

		/// <summary>
		/// Default constructor
		/// </summary>
		public OperationMessage() {}

		/// <summary>
		/// The form of the next constructor without set point, actual and start value, which keep
		/// their defaults.
		/// </summary>
		public OperationMessage(DateTime time, ProgramLineType type, 
			PROGRAMLINE_STATUS_MESSAGE programLineStatusMessage, int programProcessNo, 
			int stepNo, int scaleId, AgitatorSpeed agitatorSpeed)
		{
			// Assigns through the properties, whose setters store values as given with no checks;
			// the scale readings are not touched here.
			ProgramLineStartTime		= time;
			TheProgramLineType			= type;
			ProgramLineStatusMessage	= programLineStatusMessage;
			ProgramProcessNo			= programProcessNo;
			StepNo						= stepNo;
			ScaleId						= scaleId;
			DigitalAgitatorSpeed		= agitatorSpeed;
		}

		/// <summary>
		/// Constructor to directly initiate fields common to all process entities 
		/// </summary>
		/// <param name="type"></param>
		/// <param name="programLineStatusMessage"></param>
		/// <param name="programProcessNo"></param>
		/// <param name="stepNo"></param>
		public OperationMessage(DateTime time, ProgramLineType type, 
			PROGRAMLINE_STATUS_MESSAGE programLineStatusMessage, int programProcessNo, 
			int stepNo, int scaleId, AgitatorSpeed agitatorSpeed, int setPoint, int actual, int startValue)
		{
			// Repeats the seven common assignments of the shorter constructor, then adds the three
			// scale readings, so a new common field must be added to both constructors.
			ProgramLineStartTime		= time;
			TheProgramLineType			= type;
			ProgramLineStatusMessage	= programLineStatusMessage;
			ProgramProcessNo			= programProcessNo;
			StepNo						= stepNo;
			ScaleId						= scaleId;
			DigitalAgitatorSpeed		= agitatorSpeed;
			SetPoint					= setPoint;
			Actual						= actual;
			StartValue					= startValue;
		}

 
		/// <summary>
		/// Builds a one-line dump of the form "Name : value. " for each public property found by
		/// reflection, so a property added later is included without editing this method. Each
		/// value uses its own ToString: an enum shows its member name or number, and a DateTime
		/// uses the current culture. The ArrayList shows its type name, not its items.
		/// ComponentStock and AfterFlowAmount appear rounded because the getters are called. For
		/// example, unset scale values give "SetPoint : -1. Actual : -1. ", though reflection does
		/// not promise declaration order.
		/// </summary>
		public override string ToString()
		{
			// 50 is only the starting capacity; the builder grows as text is appended.
			StringBuilder b = new StringBuilder(50);
			object obj = new Object();
			try
			{
				PropertyInfo[] properties = this.GetType().GetProperties();
				foreach(PropertyInfo property in properties)
				{
					b.Append(property.Name + " : ");
					obj = property.GetValue(this, null);
					// Null can come from the two string properties, from MPViewDeliveryAL after a
					// null is set, or from any other reference-typed property.
					if (obj == null) b.Append("null");
					else b.Append(obj.ToString());
					b.Append(". ");
				}
			}
			catch(Exception e)
			{
				// If a getter throws, the message is written to the console and the text built so
				// far is returned, so the result may stop part-way through the property list.
				Console.WriteLine(e.Message);
			}
			return b.ToString(); 
		}

		/// <summary>
		/// A formatter calls this when deserializing. Field initializers run before this body, so
		/// the -1 defaults and the empty ArrayList already exist when info and this go to
		/// SerializationHelper.deserializeObject, and any field it leaves alone keeps them.
		/// </summary>
		public OperationMessage(SerializationInfo info, StreamingContext context) 
		{
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// A formatter calls this when serializing. It passes the same info and this to
		/// SerializationHelper.serializeObject, so it must stay paired with the deserializing
		/// constructor above.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			SerializationHelper.serializeObject(info, this);
		}

	
		#region Setters and getters

		/// <summary>
		/// These back SiloId, ProcentMix1 and ProcentMix2; where they are declared does not matter
		/// in C#.
		/// </summary>
		private int siloId;
		private int procentMix1;
		private int procentMix2;
		
		// View Delivery Status
		public ArrayList MPViewDeliveryAL
		{
			get { return viewDeliveryAL; }
			set { viewDeliveryAL = value; }
		}
		/// <summary>
		/// Starts as an empty list so MPViewDeliveryAL never reads null unless null is set
		/// explicitly.
		/// </summary>
		private ArrayList viewDeliveryAL = new ArrayList();
		#endregion
	}
}
