/*
 * Defines three kinds of program line that extend ProgramLine: a default placeholder line, a
 * component intake line and a change-batch-on-pipe line. Each property checks its value against a
 * fixed range or an enum definition on both set and get and throws DataValidatingException
 * otherwise, so bad data is rejected when written and again when read back. The constructors
 * assign through these properties, so building an object validates it; the int-coded overloads
 * cast raw numbers to enums first and leave the check to the setters. Each clone rebuilds the
 * object from its getters through a constructor, and serialization in both directions goes through
 * SerializationHelper.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;



namespace Lanrarex.Ixvario.PDBServer.BusinessEntities {
	#region DefaultProgramLine
	/// <summary>
	/// Beskrivelse for DefaultProgramLine
	/// 
	/// Dette BE (Business Entity) objekt referere til DefaultProgramLine tabellen i DatabaseManager.
	/// </summary>
	[Serializable]
	public class DefaultProgramLine:ProgramLine, ISerializable {

		/// <summary>
		/// One counter shared by every DefaultProgramLine in the process; each construction takes
		/// its current value as Id and then advances it, so the first line gets 1 and the second 2.
		/// </summary>
		private static int defaultId = 1;

		/// <summary>
		/// Constructor for DefaultProgramLine
		/// </summary>
		public DefaultProgramLine(int stepNumber, int fK_ProgramProcess_Number) {
			// The id is taken before the increment below, so the counter holds the next id to hand
			// out.
			this.Id = defaultId;
			// Type is fixed to DEFAULT here; only the step number and the process number come from
			// the caller.
			this.Type = ProgramLineType.DEFAULT;
			this.StepNumber = stepNumber;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			defaultId++;
		}

		#region ICloneable Members

		/// <summary>
		/// Returns the base type, so a caller can copy any line kind through a ProgramLine
		/// reference.
		/// </summary>
		public override ProgramLine clone()
		{
			// Building the copy runs the constructor, which takes a fresh id and advances the
			// shared counter; with the counter at 5, cloning a line whose Id is 2 leaves the
			// counter at 6.
			DefaultProgramLine temp = new DefaultProgramLine(StepNumber, FK_ProgramProcess_Number);
			

			// Id and Type are then overwritten with the source values, so in that example the
			// clone carries Id 2 and the fresh id goes unused.
			temp.Id = Id;
			temp.Type = Type;

			return temp;
		}

		#endregion

		#region De-/Serialization
		
		/// <summary>
		/// Constructor for DefaultProgramLine Deserializing
		/// </summary>
		public DefaultProgramLine(SerializationInfo info, StreamingContext context)
		{
			// Deserialize
			SerializationHelper.deserializeObject(info, this);
			
		}
		/// <summary>
		/// Method for DefaultProgramLine Serializing
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			// Serialize
			SerializationHelper.serializeObject(info, this);
		}

		#endregion

	}
	#endregion

	#region ComponentIntake
	/// <summary>
	/// Description for ComponentIntake
	/// 
	/// This classreference to a ComponentIntake table in the DataBaseMaster
	/// </summary>
	[Serializable]
	public class ComponentIntake:ProgramLine, ISerializable {

		/// <summary>
		/// Numeric backing fields start at zero, which lies inside every range checked below, so
		/// their getters pass on an object from the empty constructor.
		/// </summary>
		private int componentNo;
		private int intakeReplace;
		
		private double acceptableIntake;

		private double intakeQuantity;

		/// <summary>
		/// Starts at enum value 0; the Preparation getter throws if PREPARATIONTYPE declares no
		/// member with that value and nothing has been assigned.
		/// </summary>
		private PREPARATIONTYPE preparation;
		private int alternativeComponent;

		/// <summary>
		/// Empty constructor for ComponentIntake
		/// </summary>
		public ComponentIntake() {

		}
		/// <summary>
		/// Constructor for ComponentIntake
		/// </summary>
		public ComponentIntake(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int componentNo, int intakeReplace, double acceptableIntake,	double intakeQuantity, int preparation, int alternativeComponent) {
			// Raw integers are cast to the enums without any check; for Preparation, a number that
			// names no PREPARATIONTYPE member is rejected by its setter at the end of this list.
			this.Id = id;
			this.Type = (ProgramLineType) type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = (AgitatorSpeed) digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed = analogAgitatorSpeed;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			// Each assignment validates, so the first out-of-range argument throws and
			// construction stops there.
			this.IsActive = isActive;
			this.ComponentNo = componentNo;
			this.IntakeReplace = intakeReplace;
			this.AcceptableIntake = acceptableIntake;
			this.IntakeQuantity = intakeQuantity;
			this.Preparation = (PREPARATIONTYPE) preparation;
			this.AlternativeComponent = alternativeComponent;
		}
		/// <summary>
		/// Constructor for ComponentIntake
		/// </summary>
		public ComponentIntake(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int componentNo, int intakeReplace, double acceptableIntake,	double intakeQuantity, PREPARATIONTYPE preparation, int alternativeComponent) {
			// Same as the overload above but with typed enum parameters, so no casts are needed;
			// the Preparation setter still rejects a value that PREPARATIONTYPE does not define.
			this.Id = id;
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed = analogAgitatorSpeed;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.ComponentNo = componentNo;
			this.IntakeReplace = intakeReplace;
			this.AcceptableIntake = acceptableIntake;
			this.IntakeQuantity = intakeQuantity;
			this.Preparation = preparation;
			this.AlternativeComponent = alternativeComponent;
		}
		/// <summary>
		/// Constructor for ComponentIntake
		/// </summary>
		public ComponentIntake( ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int componentNo, int intakeReplace, double acceptableIntake,	double intakeQuantity, PREPARATIONTYPE preparation, int alternativeComponent) {
			// This overload takes no id and never assigns Id, so Id keeps the default that
			// ProgramLine gives it.
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed = analogAgitatorSpeed;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.ComponentNo = componentNo;
			this.IntakeReplace = intakeReplace;
			this.AcceptableIntake = acceptableIntake;
			this.IntakeQuantity = intakeQuantity;
			this.Preparation = preparation;
			this.AlternativeComponent = alternativeComponent;
		}
		
		/// <summary>
		/// Description of the ComponentNo method
		/// </summary>
		public int ComponentNo {
			get {
				// ComponentNo accepts whole numbers 0..99 inclusive; 100 or -1 throws.
				if (0 > componentNo || componentNo > 99 ) {
					throw new DataValidatingException("\nComponentNo property not between 0 and 99.", "ComponentIntake_ComponentNo");
				}
				return componentNo;
			}
			set {
				if (0 > value || value > 99 ) {
					throw new DataValidatingException("\nComponentNo set value not between 0 and 99. Value was " + value + ".", "ComponentIntake_ComponentNo");
				}
				componentNo = value;
			}
		}

		/// <summary>
		/// Description of the IntakeReplace method
		/// </summary>
		public int IntakeReplace {
			get {
				// IntakeReplace accepts 0..99 inclusive.
				if (0 > intakeReplace || intakeReplace > 99 ) {
					throw new DataValidatingException("\nIntakeReplace property not between 0 and 99.", "ComponentIntake_IntakeReplace");
				}
				return intakeReplace;
			}
			set {
				if (0 > value || value > 99 ) {
					throw new DataValidatingException("\nIntakeReplace set value not between 0 and 99. Value was " + value + ".", "ComponentIntake_IntakeReplace");
				}
				intakeReplace = value;
			}
		}

		/// <summary>
		/// Description of the AcceptableIntake method
		/// </summary>
		public double AcceptableIntake {
			get {
				// The limit is 99999.999 inclusive; the message writes it with a dot for thousands
				// and a comma for decimals.
				if (0 > acceptableIntake || acceptableIntake > 99999.999 ) {
					throw new DataValidatingException("\nAcceptableIntake property not between 0 and 99.999,999.", "ComponentIntake_AcceptableIntake");
				}
				return acceptableIntake;
			}
			set {
				if (0 > value || value > 99999.999 ) {
					throw new DataValidatingException("\nAcceptableIntake set value not between 0 and 99.999,999. Value was " + value + ".", "ComponentIntake_AcceptableIntake");
				}
				acceptableIntake = value;
			}
		}

		/// <summary>
		/// Description of the IntakeQuantity method
		/// </summary>
		public double IntakeQuantity {
			get {
				// IntakeQuantity uses the same 0..99999.999 range as AcceptableIntake; the code
				// does not compare the two.
				if (0 > intakeQuantity || intakeQuantity > 99999.999 ) {
					throw new DataValidatingException("\nIntakeQuantity property not between 0 and 99.999,999.", "ComponentIntake_IntakeQuantity");
				}
				return intakeQuantity;
			}
			set {
				if (0 > value || value > 99999.999 ) {
					throw new DataValidatingException("\nIntakeQuantity set value not between 0 and 99.999,999. Value was " + value + ".", "ComponentIntake_IntakeQuantity");
				}
				intakeQuantity = value;
			}
		}

		/// <summary>
		/// Description of the Preparation method
		/// </summary>
		public PREPARATIONTYPE Preparation {
			get {
				// Enum.IsDefined accepts only values that name a declared member, so a cast number
				// outside PREPARATIONTYPE fails here.
				if (!Enum.IsDefined(typeof(PREPARATIONTYPE), preparation)) {
					throw new DataValidatingException("\nPreparation property not a valid enum.", "ComponentIntake_Preparation");
				}
				return preparation;
			}
			set {
				if (!Enum.IsDefined(typeof(PREPARATIONTYPE), value)) { 
					throw new DataValidatingException("\nPreparation set value not a valid enum. Value was " + value + ".", "ComponentIntake_Preparation");
				}
				preparation = value;
			}
		}
		
		/// <summary>
		/// Description of the AlternativeComponent method
		/// </summary>
		public int AlternativeComponent {
			get {
				// AlternativeComponent uses the same 0..99 range as ComponentNo.
				if (0 > alternativeComponent || alternativeComponent > 99 ) {
					throw new DataValidatingException("\nAlternativeComponent property not between 0 and 99.", "ComponentIntake_AlternativeComponent");
				}
				return alternativeComponent;
			}
			set {
				if (0 > value || value > 99 ) {
					throw new DataValidatingException("\nAlternativeComponent set value not between 0 and 99. Value was " + value + ".", "ComponentIntake_AlternativeComponent");
				}
				alternativeComponent = value;
			}
		}
		
		#region ICloneable Members

		public override ProgramLine clone()
		{
			// The copy is built from the getters with the typed constructor that takes an id, so
			// each field is checked once on read and once on write, and any bad stored value
			// throws.
			return new ComponentIntake(Id, Type, StepNumber, ScaleId, DigitalAgitatorSpeed, AnalogAgitatorSpeed, FK_ProgramProcess_Number, IsActive, ComponentNo, IntakeReplace, AcceptableIntake, IntakeQuantity, Preparation, AlternativeComponent);
		}

		#endregion

		
		#region De-/Serialization
		
		/// <summary>
		/// Constructor for ComponentIntake Deserializing
		/// </summary>
		public ComponentIntake(SerializationInfo info, StreamingContext context)
		{
			// Deserialize
			SerializationHelper.deserializeObject(info, this);
			
		}
		/// <summary>
		/// Method for ComponentIntake Serializing
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			// Serialize
			SerializationHelper.serializeObject(info, this);
		}
		
		#endregion

	}
	#endregion

	#region ChangeBatchOnPipe
	/// <summary>
	/// Beskrivelse for ChangeBatchOnPipe
	/// 
	/// Dette BE (Business Entity) objekt referere til ChangeBatchOn tabellen i DatabaseManager.
	/// </summary>
	[Serializable]
	public class ChangeBatchOnPipe:ProgramLine, ISerializable {

		/// <summary>
		/// Each getter below checks its field again on read, so a zero default reads back without
		/// error except where an enum declares no zero member.
		/// </summary>
		private int pipeId;
		private PUMP_DIRECTION pumpDirection;
		private int buffertankId;
		private int buffertankRemotePcId;
		/// <summary>
		/// Starts at FLOW_AND_PIPE_AND_RECIRCULATION, so an object from the empty constructor reads
		/// a defined ChangeBatchOn, while pumpDirection starts at 0.
		/// </summary>
		private CHANGE_BATCH_ON changeBatchOn = CHANGE_BATCH_ON.FLOW_AND_PIPE_AND_RECIRCULATION;
		/// <summary>
		/// The only field of this class with no check; any bool is accepted.
		/// </summary>
		private bool checkMixInPipe;
		private int recirculationTime;
		private int shoveComponentNo;
		private int alternativeShoveComponentNo;
		private int mixId;

		private int additiveShoveComponentNo;
		private double additiveShoveComponentAmount;
		
		/// <summary>
		/// Empty constructor for ChangeBatchOnPipe
		/// </summary>
		public ChangeBatchOnPipe() {
		}
		/// <summary>
		/// Constructor for ChangeBatchOnPipe
		/// </summary>
		public ChangeBatchOnPipe(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int pipeId, int pumpDirection, int buffertankId, int buffertankRemotePcId, int changeBatchOn, int dbCheckMixInPipe, int dbRecirculationTime, int dbShoveComponentNo, int dbMixId, int dbAdditiveShoveComponentNo, double dbAdditiveShoveComponentAmount, int alternativeShoveComponentNo) {
			// Arguments arrive as raw integers: enum values are cast without a check and left to
			// the setters, and dbCheckMixInPipe is turned into a bool below.
			this.Id = id;
			this.Type = (ProgramLineType) type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = (AgitatorSpeed) digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed = analogAgitatorSpeed;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.PipeId = pipeId;
			this.PumpDirection = (PUMP_DIRECTION) pumpDirection;
			this.BuffertankId = buffertankId;
			this.BuffertankRemotePcId = buffertankRemotePcId;
			this.ChangeBatchOn = (CHANGE_BATCH_ON) changeBatchOn;
			// Zero maps to false and any other number to true, so 1, -1 and 5 all set
			// CheckMixInPipe.
			if (dbCheckMixInPipe == 0) {
				this.CheckMixInPipe = false;
			} else {
				this.CheckMixInPipe = true;
			}
			this.RecirculationTime = dbRecirculationTime;
			this.ShoveComponentNo = dbShoveComponentNo;
			// alternativeShoveComponentNo is the last parameter but is assigned here, before
			// MixId; callers still have to pass it after the additive amount.
			this.AlternativeShoveComponentNo = alternativeShoveComponentNo;
			this.MixId = dbMixId;
			this.AdditiveShoveComponentNo = dbAdditiveShoveComponentNo;
			this.AdditiveShoveComponentAmount = dbAdditiveShoveComponentAmount;
		}
		/// <summary>
		/// Constructor for ChangeBatchOnPipe
		/// </summary>
		public ChangeBatchOnPipe(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int pipeId, PUMP_DIRECTION pumpDirection, int buffertankId, int buffertankRemotePcId, CHANGE_BATCH_ON changeBatchOn, bool dbCheckMixInPipe, int dbRecirculationTime, int dbShoveComponentNo, int dbMixId, int dbAdditiveShoveComponentNo, double dbAdditiveShoveComponentAmount, int alternativeShoveComponentNo) {
			// Typed counterpart of the constructor above with the same parameter order,
			// alternativeShoveComponentNo last after dbAdditiveShoveComponentAmount.
			this.Id = id;
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed = analogAgitatorSpeed;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.PipeId = pipeId;
			this.PumpDirection = pumpDirection;
			this.BuffertankId = buffertankId;
			this.BuffertankRemotePcId = buffertankRemotePcId;
			this.ChangeBatchOn = changeBatchOn;
			this.CheckMixInPipe = dbCheckMixInPipe;
			this.RecirculationTime = dbRecirculationTime;
			this.ShoveComponentNo = dbShoveComponentNo;
			this.AlternativeShoveComponentNo = alternativeShoveComponentNo;
			this.MixId = dbMixId;
			this.AdditiveShoveComponentNo = dbAdditiveShoveComponentNo;
			this.AdditiveShoveComponentAmount = dbAdditiveShoveComponentAmount;
		}
		
		/// <summary>
		/// Description of the PipeId method
		/// </summary>
		public int PipeId {
			get {
				// PipeId accepts 0..99 inclusive.
				if (0 > pipeId || pipeId > 99 ) {
					throw new DataValidatingException("\nPipeId property not between 0 and 99.", "ChangeBatchOnPipe_PipeId");
				}
				return pipeId;
			}
			set {
				if (0 > value || value > 99 ) {
					throw new DataValidatingException("\nPipeId set value not between 0 and 99. Value was " + value + ".", "ChangeBatchOnPipe_PipeId");
				}
				pipeId = value;
			}
		}
		
		/// <summary>
		/// Description of the PumpDirection method
		/// </summary>
		public PUMP_DIRECTION PumpDirection {
			get {
				// A PUMP_DIRECTION produced by casting a number that names no member is rejected
				// here, and again on read if it reached the field some other way.
				if (!Enum.IsDefined(typeof(PUMP_DIRECTION), pumpDirection)) {
					throw new DataValidatingException("\nPumpDirection property not a valid enum.", "ChangeBatchOnPipe_PumpDirection");
				}
				return pumpDirection;
			}
			set {
				if (!Enum.IsDefined(typeof(PUMP_DIRECTION), value)) { 
					throw new DataValidatingException("\nPumpDirection set value not a valid enum. Value was " + value + ".", "ChangeBatchOnPipe_PumpDirection");
				}
				pumpDirection = value;
			}
		}

		/// <summary>
		/// Description of the BuffertankId method
		/// </summary>
		public int BuffertankId {
			get {
				// BuffertankId has the narrowest integer range in this class, 0..5 inclusive, so 6
				// throws.
				if (0 > buffertankId || buffertankId > 5 ) {
					throw new DataValidatingException("\nBuffertankId property not between 0 and 5.", "ChangeBatchOnPipe_BuffertankId");
				}
				return buffertankId;
			}
			set {
				if (0 > value || value > 5 ) {
					throw new DataValidatingException("\nBuffertankId set value not between 0 and 5. Value was " + value + ".", "ChangeBatchOnPipe_BuffertankId");
				}
				buffertankId = value;
			}
		}

		/// <summary>
		/// Description of the BuffertankRemotePcId method
		/// </summary>
		public int BuffertankRemotePcId {
			get {
				// Same 0..199 range that LogProgramProcess applies to PcId.
				if (0 > buffertankRemotePcId || buffertankRemotePcId > 199 ) {
					throw new DataValidatingException("\nBuffertankRemotePcId property not between 0 and 199.", "ChangeBatchOnPipe_BuffertankRemotePcId");
				}
				return buffertankRemotePcId;
			}
			set {
				if (0 > value || value > 199 ) {
					throw new DataValidatingException("\nBuffertankRemotePcId set value not between 0 and 199. Value was " + value + ".", "ChangeBatchOnPipe_BuffertankRemotePcId");
				}
				buffertankRemotePcId = value;
			}
		}
		
		/// <summary>
		/// Description of the ChangeBatchOn method
		/// </summary>
		public CHANGE_BATCH_ON ChangeBatchOn {
			get {
				if (!Enum.IsDefined(typeof(CHANGE_BATCH_ON), changeBatchOn)) {
					throw new DataValidatingException("\nChangeBatchOn property not a valid enum.", "ChangeBatchOnPipe_ChangeBatchOn");
				}
				return changeBatchOn;
			}
			set {
				if (!Enum.IsDefined(typeof(CHANGE_BATCH_ON), value)) { 
					throw new DataValidatingException("\nChangeBatchOn set value not a valid enum. Value was " + value + ".", "ChangeBatchOnPipe_ChangeBatchOn");
				}
				changeBatchOn = value;
			}
		}

		/// <summary>
		/// Description of the CheckMixInPipe method
		/// </summary>
		public bool CheckMixInPipe {
			get {
				return checkMixInPipe;
			}
			set {
				checkMixInPipe = value;
			}
		}

		/// <summary>
		/// Description of the RecirculationTime method
		/// </summary>
		public int RecirculationTime {
			get {
				// RecirculationTime accepts 0..99 inclusive; this code does not fix a unit for it.
				if (0 > recirculationTime || recirculationTime > 99 ) {
					throw new DataValidatingException("\nRecirculationTime property not between 0 and 99.", "ChangeBatchOnPipe_RecirculationTime");
				}
				return recirculationTime;
			}
			set {
				if (0 > value || value > 99 ) {
					throw new DataValidatingException("\nRecirculationTime set value not between 0 and 99. Value was " + value + ".", "ChangeBatchOnPipe_RecirculationTime");
				}
				recirculationTime = value;
			}
		}
		
		/// <summary>
		/// Description of the ShoveComponentNo method
		/// </summary>
		public int ShoveComponentNo {
			// ShoveComponentNo, AlternativeShoveComponentNo and AdditiveShoveComponentNo each
			// accept 0..99 inclusive and are checked independently, so the same number may appear
			// in more than one of them.
			get {
				if (0 > shoveComponentNo || shoveComponentNo > 99 ) {
					throw new DataValidatingException("\nShoveComponentNo property not between 0 and 99.", "ChangeBatchOnPipe_ShoveComponentNo");
				}
				return shoveComponentNo;
			}
			set {
				if (0 > value || value > 99 ) {
					throw new DataValidatingException("\nShoveComponentNo set value not between 0 and 99. Value was " + value + ".", "ChangeBatchOnPipe_ShoveComponentNo");
				}
				shoveComponentNo = value;
			}
		}
		
		/// <summary>
		/// Description of the AlternativeShoveComponentNo method
		/// </summary>
		public int AlternativeShoveComponentNo {
			get {
				if (0 > alternativeShoveComponentNo || alternativeShoveComponentNo > 99 ) {
					throw new DataValidatingException("\nAlternativeShoveComponentNo property not between 0 and 99.", "FeedDistribution_AlternativeShoveComponentNo");
				}
				return alternativeShoveComponentNo;
			}
			set {
				if (0 > value || value > 99 ) {
					throw new DataValidatingException("\nAlternativeShoveComponentNo set value not between 0 and 99. Value was " + value + ".", "FeedDistribution_AlternativeShoveComponentNo");
				}
				alternativeShoveComponentNo = value;
			}
		}
		
		/// <summary>
		/// Description of the MixId method
		/// </summary>
		public int MixId {
			get {
				// MixId is capped at 50, lower than the other numbered fields here; 51 throws.
				if (0 > mixId || mixId > 50 ) {
					throw new DataValidatingException("\nMixId property not between 0 and 50.", "ChangeBatchOnPipe_MixId");
				}
				return mixId;
			}
			set {
				if (0 > value || value > 50 ) {
					throw new DataValidatingException("\nMixId set value not between 0 and 50. Value was " + value + ".", "ChangeBatchOnPipe_MixId");
				}
				mixId = value;
			}
		}

		/// <summary>
		/// Description of the AdditiveShoveComponentNo method
		/// </summary>
		public int AdditiveShoveComponentNo {
			get {
				if (0 > additiveShoveComponentNo || additiveShoveComponentNo > 99 ) {
					throw new DataValidatingException("\nAdditiveShoveComponentNo property not between 0 and 99.", "ChangeBatchOnPipe_AdditiveShoveComponentNo");
				}
				return additiveShoveComponentNo;
			}
			set {
				if (0 > value || value > 99 ) {
					throw new DataValidatingException("\nAdditiveShoveComponentNo set value not between 0 and 99. Value was " + value + ".", "ChangeBatchOnPipe_AdditiveShoveComponentNo");
				}
				additiveShoveComponentNo = value;
			}
		}
		
		/// <summary>
		/// Description of the AdditiveShoveComponentAmount method
		/// </summary>
		public double AdditiveShoveComponentAmount {
			get {
				// This amount is a double bounded by 0 and 99.0 inclusive, so 99.0 passes and
				// 99.01 throws.
				if (0 > additiveShoveComponentAmount || additiveShoveComponentAmount > 99.0 ) {
					throw new DataValidatingException("\nAdditiveShoveComponentAmount property not between 0 and 99.", "ChangeBatchOnPipe_AdditiveShoveComponentAmount");
				}
				return additiveShoveComponentAmount;
			}
			set {
				if (0 > value || value > 99.0 ) {
					throw new DataValidatingException("\nAdditiveShoveComponentAmount set value not between 0 and 99. Value was " + value + ".", "ChangeBatchOnPipe_AdditiveShoveComponentAmount");
				}
				additiveShoveComponentAmount = value;
			}
		}
		#region ICloneable Members

		public override ProgramLine clone()
		{
			// Arguments follow the typed constructor's parameter order, which puts
			// AlternativeShoveComponentNo last; several neighbouring parameters are also int, so a
			// reordering can compile and silently swap values.
			return new ChangeBatchOnPipe(Id, Type, StepNumber, ScaleId,
							DigitalAgitatorSpeed, AnalogAgitatorSpeed, 
							FK_ProgramProcess_Number, IsActive, PipeId, 
							PumpDirection, BuffertankId, BuffertankRemotePcId,
							ChangeBatchOn, CheckMixInPipe, RecirculationTime, 
							ShoveComponentNo, MixId, AdditiveShoveComponentNo, AdditiveShoveComponentAmount, AlternativeShoveComponentNo);
		}

		#endregion
		#region De-/Serialization
		
		/// <summary>
		/// Constructor for ChangeBatchOnPipe Deserializing
		/// </summary>
		public ChangeBatchOnPipe(SerializationInfo info, StreamingContext context)
		{
			// Deserialize
			SerializationHelper.deserializeObject(info, this);
			
		}
		/// <summary>
		/// Method for ChangeBatchOnPipe Serializing
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			// Serialize
			SerializationHelper.serializeObject(info, this);
		}
		
		#endregion

	}
	#endregion
}
