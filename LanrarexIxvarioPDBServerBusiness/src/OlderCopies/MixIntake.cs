/*
 * Holds the settings of one mix intake program line: pen range, share of the daily quantity,
 * intake number, mixture, preparation and quantity modes, regulation settings, another scale, a
 * process controller and several boolean flags. Each non-boolean value is guarded by a property
 * that checks its range or enum on both write and read. The four boolean flags are stored without
 * a check. Three constructors fill the object through those properties. The first takes
 * database-style ints and converts them to enums and booleans. The second takes typed values with
 * an id, and the third takes typed values without one. clone copies through the typed constructor,
 * and serialization delegates both directions to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Busines class of table MixingSstep.
	/// @see Lanrarex.Ixvario.PDBServer.BusinessEntities.ProgramLine
	/// @see Lanrarex.Ixvario.PDBServer.BusinessEntities.BusinessObject
	/// @see Lanrarex.Ixvario.PDBServer.BusinessEntities.DataValidating
	/// </summary>
	[Serializable()]
	public class MixIntake : ProgramLine, ISerializable
	{
		#region Constants, Fields
		/// <summary>
		/// All defaults sit inside the ranges the properties enforce, so a parameterless instance
		/// reads back without throwing.
		/// </summary>
		private int intakeInPercentOfDailyQuantity 			     = 0;
		private int intakeNumber 					= 0;
		private int maxIntakeAtPen 					= 0;
		private int firstPenInIntakeCalculation 	= 0;
		/// <summary>
		/// The default of 1 is within the 0 to 50 range that Mixture checks.
		/// </summary>
		private int mixture							= 1;
		private int lastPenInIntakeCalcultion	 	= 0;
		private PREPARATIONTYPE preparationStart 			= PREPARATIONTYPE.NONE;
		private ADD_QUANTITY addQuantity 			= ADD_QUANTITY.NONE;
		private double regulationQuantity 			= 0;
		private INTAKE_TYPE intakeType = INTAKE_TYPE.FOR_PEN;
		private INTAKE_MIX intakeMix = INTAKE_MIX.REGULAR_MIX;
		private int otherScale = 0;
		private int processControllerNo = 0;
		/// <summary>
		/// Starts true, unlike the other boolean flags, which start false.
		/// </summary>
		private bool calculateWithRestQuantity = true;
		
		private bool decompositionOfRestQuantityTank = false;
		private bool decompositionOfRestQuantityPipes = false;

		private REGULATION_OF_INTAKE_QUANTITY regulationOfIntakeQuantity = REGULATION_OF_INTAKE_QUANTITY.MINIMUM_AMOUNT;

		/// <summary>
		/// Has no initializer, so it starts as false, the C# default for bool.
		/// </summary>
		private bool isResidueFree;

		/// <summary>
		/// Every enum field starts at a named member so that its getter's Enum.IsDefined check
		/// passes before any setter has run.
		/// </summary>
		private INTAKE_COMPONENT_GROUP intakeComponentGroup = INTAKE_COMPONENT_GROUP.NOT_USED;
		#endregion


		#region Constructors

		/// <summary>
		/// constructor
		/// </summary>
		public MixIntake()
		{
		}

		/// <summary>
		/// constructor for deserialization
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public MixIntake(SerializationInfo info, StreamingContext context)
		{
			// Field initializers run before this body, so any field the helper does not restore
			// keeps its declared default.
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="id"></param>
		/// <param name="type"></param>
		/// <param name="stepNumber"></param>
		/// <param name="scaleId"></param>
		/// <param name="digitalAgitatorSpeed"></param>
		/// <param name="analogAgitatorSpeed"></param>
		/// <param name="fK_ProgramProcess_Number"></param>
		/// <param name="isActive"></param>
		/// <param name="intakeInPercentOfDailyQuantity"></param>
		/// <param name="intakeNumber"></param>
		/// <param name="maxIntakeAtPen"></param>
		/// <param name="firstPenInIntakeCalculation"></param>
		/// <param name="mixture"></param>
		/// <param name="lastPenInIntakeCalcultion"></param>
		/// <param name="preparationStart"></param>
		/// <param name="addQuantity"></param>
		/// <param name="regulationQuantity"></param>
		/// <param name="intakeType"></param>
		/// <param name="otherScale"></param>
		/// <param name="processControllerNo"></param>
		/// <param name="calculateWithRestQuantity"></param>
		/// <param name="decompositionOfRestQuantityTank"></param>
		/// <param name="decompositionOfRestQuantityPipes"></param>
		/// <param name="regulationOfIntakeQuantity"></param>
		/// <param name="intakeMix"></param>
		/// <param name="isResidueFree"></param>
		/// <param name="intakeComponentGroup"></param>
		public MixIntake(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed, 
			int fK_ProgramProcess_Number, int isActive, int intakeInPercentOfDailyQuantity, int intakeNumber, int maxIntakeAtPen, 
			int firstPenInIntakeCalculation, int mixture, int lastPenInIntakeCalcultion, 
			int preparationStart, int addQuantity, double regulationQuantity,
			int intakeType, int otherScale, int processControllerNo, 
			int calculateWithRestQuantity, 
			int decompositionOfRestQuantityTank, int decompositionOfRestQuantityPipes,
			int regulationOfIntakeQuantity, int intakeMix, int isResidueFree, int intakeComponentGroup)
		{
			// Assignments go through the checking setters, so the first out-of-range argument
			// throws a DataValidatingException and construction stops there.
			this.Id							= id;
			this.Type						= (ProgramLineType) type;
			this.StepNumber					= stepNumber;
			this.ScaleId					= scaleId;
			this.DigitalAgitatorSpeed		= AgitatorSpeed.STOP;
			this.AnalogAgitatorSpeed		= 0;
			this.FK_ProgramProcess_Number	= fK_ProgramProcess_Number;
			this.IsActive					= isActive;
			this.IntakeInPercentOfDailyQuantity= intakeInPercentOfDailyQuantity;
			this.IntakeNumber				= intakeNumber;
			this.MaxIntakeAtPen				= maxIntakeAtPen;
			this.FirstPenInIntakeCalculation= firstPenInIntakeCalculation;
			this.Mixture					= mixture;
			this.LastPenInIntakeCalcultion	= lastPenInIntakeCalcultion;
			// An int-to-enum cast accepts any number, so the real check happens in the setter. For
			// example, a preparationStart value that PREPARATIONTYPE does not declare throws
			// there.
			this.PreparationStart			= (PREPARATIONTYPE)preparationStart;
			this.AddQuantity				= (ADD_QUANTITY)addQuantity;
			this.RegulationQuantity			= regulationQuantity;
			this.IntakeType					= (INTAKE_TYPE)intakeType;
			this.OtherScale					= otherScale;
			this.ProcessControllerNo		= processControllerNo;
			// Convert.ToBoolean on an int gives false for 0 and true for any other value, so 1, 2
			// and -1 all become true; no range is checked.
			this.CalculateWithRestQuantity	= Convert.ToBoolean(calculateWithRestQuantity);
			
			this.DecompositionOfRestQuantityTank = Convert.ToBoolean(decompositionOfRestQuantityTank);
			this.DecompositionOfRestQuantityPipes = Convert.ToBoolean(decompositionOfRestQuantityPipes);
			this.RegulationOfIntakeQuantity = (REGULATION_OF_INTAKE_QUANTITY) regulationOfIntakeQuantity;
			
			this.IntakeMix = (INTAKE_MIX) intakeMix;
			// The database int is turned into a bool in the same way: 0 gives false and anything
			// else gives true.
			this.IsResidueFree = Convert.ToBoolean(isResidueFree);

			this.IntakeComponentGroup = (INTAKE_COMPONENT_GROUP) intakeComponentGroup;
		}
		
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="intakeInPercentOfDailyQuantity"></param>
		/// <param name="intakeNumber"></param>
		/// <param name="stepNumber"></param>
		/// <param name="type"></param>
		/// <param name="maxIntakeAtPen"></param>
		/// <param name="firstPenInIntakeCalculation"></param>
		/// <param name="mixture"></param>
		/// <param name="lastPenInIntakeCalcultion"></param>
		/// <param name="preparationStart"></param>
		/// <param name="addQuantity"></param>
		/// <param name="regulationQuantity"></param>
		/// <param name="intakeType"></param>
		/// <param name="otherScale"></param>
		/// <param name="processControllerNo"></param>
		/// <param name="calculateWithRestQuantity"></param>
		/// <param name="digitalAgitatorSpeed"></param>
		/// <param name="analogAgitatorSpeed"></param>
		/// <param name="fK_ProgramProcess_Number"></param>
		/// <param name="isActive"></param>
		/// <param name="scaleId"></param>
		/// <param name="id"></param>
		/// <param name="decompositionOfRestQuantityTank"></param>
		/// <param name="decompositionOfRestQuantityPipes"></param>
		/// <param name="regulationOfIntakeQuantity"></param>
		/// <param name="intakeMix"></param>
		/// <param name="isResidueFree"></param>
		/// <param name="intakeComponentGroup"></param>
		public MixIntake(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, 
			int fK_ProgramProcess_Number, int isActive, int intakeInPercentOfDailyQuantity, int intakeNumber, int maxIntakeAtPen, 
			int firstPenInIntakeCalculation, int mixture, int lastPenInIntakeCalcultion, 
			PREPARATIONTYPE preparationStart,  ADD_QUANTITY addQuantity, double regulationQuantity, INTAKE_TYPE intakeType, int otherScale, 
			int processControllerNo, bool calculateWithRestQuantity, 
			bool decompositionOfRestQuantityTank, bool decompositionOfRestQuantityPipes, 
			REGULATION_OF_INTAKE_QUANTITY regulationOfIntakeQuantity, 
			INTAKE_MIX intakeMix, bool isResidueFree, INTAKE_COMPONENT_GROUP intakeComponentGroup)
		{
			// The typed parameters still pass through the setters, because a caller can cast any
			// int to these enum types.
			this.Id							= id;
			this.Type						= type;
			this.StepNumber					= stepNumber;
			this.ScaleId					= scaleId;
			this.DigitalAgitatorSpeed		= AgitatorSpeed.STOP;
			this.AnalogAgitatorSpeed		= 0;
			this.FK_ProgramProcess_Number	= fK_ProgramProcess_Number;
			this.IsActive					= isActive;
			this.IntakeInPercentOfDailyQuantity= intakeInPercentOfDailyQuantity;
			this.IntakeNumber				= intakeNumber;
			this.MaxIntakeAtPen				= maxIntakeAtPen;
			this.FirstPenInIntakeCalculation= firstPenInIntakeCalculation;
			this.Mixture					= mixture;
			this.LastPenInIntakeCalcultion	= lastPenInIntakeCalcultion;
			this.PreparationStart			= preparationStart;
			this.AddQuantity				= addQuantity;
			this.RegulationQuantity			= regulationQuantity;
			this.IntakeType					= intakeType;
			this.OtherScale					= otherScale;
			this.ProcessControllerNo		= processControllerNo;
			this.CalculateWithRestQuantity	= calculateWithRestQuantity;
			
			this.DecompositionOfRestQuantityTank = decompositionOfRestQuantityTank;
			this.DecompositionOfRestQuantityPipes = decompositionOfRestQuantityPipes;
			this.RegulationOfIntakeQuantity = regulationOfIntakeQuantity;
			
			this.IntakeMix = intakeMix;
			this.IsResidueFree = isResidueFree;			
			this.IntakeComponentGroup = intakeComponentGroup;
		}
		
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="intakeInPercentOfDailyQuantity"></param>
		/// <param name="intakeNumber"></param>
		/// <param name="stepNumber"></param>
		/// <param name="type"></param>
		/// <param name="maxIntakeAtPen"></param>
		/// <param name="firstPenInIntakeCalculation"></param>
		/// <param name="mixture"></param>
		/// <param name="lastPenInIntakeCalcultion"></param>
		/// <param name="preparationStart"></param>
		/// <param name="addQuantity"></param>
		/// <param name="regulationQuantity"></param>
		/// <param name="intakeType"></param>
		/// <param name="otherScale"></param>
		/// <param name="processControllerNo"></param>
		/// <param name="calculateWithRestQuantity"></param>
		/// <param name="digitalAgitatorSpeed"></param>
		/// <param name="analogAgitatorSpeed"></param>
		/// <param name="fK_ProgramProcess_Number"></param>
		/// <param name="isActive"></param>
		/// <param name="scaleId"></param>
		/// <param name="decompositionOfRestQuantityTank"></param>
		/// <param name="decompositionOfRestQuantityPipes"></param>
		/// <param name="regulationOfIntakeQuantity"></param>
		/// <param name="intakeMix"></param>
		/// <param name="isResidueFree"></param>
		/// <param name="intakeComponentGroup"></param>
		public MixIntake(ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, 
			int fK_ProgramProcess_Number, int isActive, int intakeInPercentOfDailyQuantity, int intakeNumber, int maxIntakeAtPen, 
			int firstPenInIntakeCalculation, int mixture, int lastPenInIntakeCalcultion, 
			PREPARATIONTYPE preparationStart, ADD_QUANTITY addQuantity, double regulationQuantity, INTAKE_TYPE intakeType, 
			int otherScale, int processControllerNo, bool calculateWithRestQuantity, 
			bool decompositionOfRestQuantityTank, bool decompositionOfRestQuantityPipes, 
			REGULATION_OF_INTAKE_QUANTITY regulationOfIntakeQuantity, 
			INTAKE_MIX intakeMix, bool isResidueFree, INTAKE_COMPONENT_GROUP intakeComponentGroup)
		{
			// This constructor takes no id and does not assign Id; every other value goes through
			// the same checking setters as in the constructors above.
			this.Type						= type;
			this.StepNumber					= stepNumber;
			this.ScaleId					= scaleId;
			this.DigitalAgitatorSpeed		= AgitatorSpeed.STOP;
			this.AnalogAgitatorSpeed		= 0;
			this.FK_ProgramProcess_Number	= fK_ProgramProcess_Number;
			this.IsActive					= isActive;
			this.IntakeInPercentOfDailyQuantity= intakeInPercentOfDailyQuantity;
			this.IntakeNumber				= intakeNumber;
			this.MaxIntakeAtPen				= maxIntakeAtPen;
			this.FirstPenInIntakeCalculation= firstPenInIntakeCalculation;
			this.Mixture					= mixture;
			this.LastPenInIntakeCalcultion	= lastPenInIntakeCalcultion;
			this.PreparationStart			= preparationStart;
			this.AddQuantity				= addQuantity;
			this.RegulationQuantity			= regulationQuantity;
			this.IntakeType					= intakeType;
			this.OtherScale					= otherScale;
			this.ProcessControllerNo		= processControllerNo;
			this.CalculateWithRestQuantity	= calculateWithRestQuantity;
			
			this.DecompositionOfRestQuantityTank = decompositionOfRestQuantityTank;
			this.DecompositionOfRestQuantityPipes = decompositionOfRestQuantityPipes;
			this.RegulationOfIntakeQuantity = regulationOfIntakeQuantity;

			this.IntakeMix = intakeMix;
			this.IsResidueFree = isResidueFree;

			this.IntakeComponentGroup	= intakeComponentGroup;
		}
		#endregion



		#region Public properties 
		
		/// <summary>
        /// Gets or sets the intakeInPercentOfDailyQuantity [intake_in_percent_of_daily_quantity] [0..100].
        /// </summary>
        public int IntakeInPercentOfDailyQuantity
        {
            get      
            { 
				// The getter checks the stored field again, so a value that reached the field
				// without passing the setter throws on read.
				if ((0 > this.intakeInPercentOfDailyQuantity) || (this.intakeInPercentOfDailyQuantity > 100)) 
					throw new DataValidatingException("\nIntakeInPercentOfDailyQuantity property not between 0 and 100.", 
						"MixIntake_IntakeInPercentOfDailyQuantity");
				return this.intakeInPercentOfDailyQuantity; 
			}
            set      
            { 
				// Accepts 0 through 100 inclusive: 100 is stored, 101 throws with the value in the
				// message.
				if ((0 > value) || (value > 100))
					throw new DataValidatingException("\nIntakeInPercentOfDailyQuantity set value not between 0 and 100. Value was " + value 
						+ ".", "MixIntake_IntakeInPercentOfDailyQuantity");
				this.intakeInPercentOfDailyQuantity = value; 
			}
        }
		
        /// <summary>
        /// Gets or sets the intakeNumber [intake_number] [0..4].
        /// </summary>
        public int IntakeNumber
        {
            get      
            { 
				if ((0 > intakeNumber) || (intakeNumber > 4)) 
					throw new DataValidatingException("\nIntakeNumber property not between 0 and 4.", "MixIntake_IntakeNumber");
				return intakeNumber; 
			}
            set      
            { 
				// Accepts 0 through 4 inclusive, e.g. 4 is stored and 5 throws.
				if ((0 > value) || (value > 4))
					throw new DataValidatingException("\nIntakeNumber set value not between 0 and 4. Value was " + value 
						+ ".", "MixIntake_IntakeNumber");
				intakeNumber = value; 
			}
        }
		
        /// <summary>
        /// Gets or sets the maxIntakeAtPen [max_intake_at_pen] [0..100].
        /// </summary>
        public int MaxIntakeAtPen
        {
            get      
            { 
				if ((0 > maxIntakeAtPen) || (maxIntakeAtPen > 100)) 
					throw new DataValidatingException("\nMaxIntakeAtPen property not between 0 and 100.", "MixIntake_MaxIntakeAtPen");
				return maxIntakeAtPen; 
			}
            set      
            { 
				// Accepts 0 through 100 inclusive; the value is not compared with
				// IntakeInPercentOfDailyQuantity.
				if ((0 > value) || (value > 100))
					throw new DataValidatingException("\nMaxIntakeAtPen set value not between 0 and 100. Value was " + value 
						+ ".", "MixIntake_MaxIntakeAtPen");
				maxIntakeAtPen = value; 
			}
        }

		/// <summary>
        /// Gets or sets the firstPenInIntakeCalculation [first_pen_in_intake_calculation] [0..999].
        /// </summary>
        public int FirstPenInIntakeCalculation
        {
            get      
            { 
				if ((0 > firstPenInIntakeCalculation) || (firstPenInIntakeCalculation > 999)) 
					throw new DataValidatingException("\nFirstPenInIntakeCalculation property not between 0 and 999.", 
						"MixIntake_FirstPenInIntakeCalculation");
				return firstPenInIntakeCalculation; 
			}
            set      
            { 
				// Accepts 0 through 999 inclusive. Nothing here or in LastPenInIntakeCalcultion
				// checks that the first pen is at or below the last.
				if ((0 > value) || (value > 999))
					throw new DataValidatingException("\nFirstPenInIntakeCalculation set value not between 0 and 999. Value was " + value 
						+ ".", "MixIntake_FirstPenInIntakeCalculation");
				firstPenInIntakeCalculation = value; 
			}
        }
		
		/// <summary>
        /// Gets or sets the mixture [mixture] [0..50].
        /// </summary>
        public int Mixture
        {
            get      
            { 
				if ((0 > mixture) || (mixture > 50)) 
					throw new DataValidatingException("\nMixture property not between 0 and 50.", "MixIntake_Mixture");
				return mixture; 
			}
            set      
            { 
				// Accepts 0 through 50 inclusive, e.g. 50 is stored and 51 throws.
				if ((0 > value) || (value > 50))
					throw new DataValidatingException("\nMixture set value not between 0 and 50. Value was " + value 
						+ ".", "MixIntake_Mixture");
				mixture = value; 
			}
        }
		
        /// <summary>
        /// Gets or sets the lastPenInIntakeCalcultion [last_pen_in_intake_calcultion] [0..999].
        /// </summary>
        public int LastPenInIntakeCalcultion
        {
            get      
            { 
				if ((0 > lastPenInIntakeCalcultion) || (lastPenInIntakeCalcultion > 999)) 
					throw new DataValidatingException("\nLastPenInIntakeCalcultion property not between 0 and 999.", 
						"MixIntake_LastPenInIntakeCalcultion");
				return lastPenInIntakeCalcultion; 
			}
            set      
            { 
				// Same 0 to 999 range as FirstPenInIntakeCalculation, checked on its own.
				if ((0 > value) || (value > 999))
					throw new DataValidatingException("\nLastPenInIntakeCalcultion set value not between 0 and 999. Value was " + value 
						+ ".", "MixIntake_LastPenInIntakeCalcultion");
				lastPenInIntakeCalcultion = value; 
			}
        }
		
		/// <summary>
        /// Gets or sets the preparationStart [prepartion_start].
        /// </summary>
        public PREPARATIONTYPE PreparationStart
        {
            get      
            { 
				if (!Enum.IsDefined(typeof(PREPARATIONTYPE), preparationStart)) 
					throw new DataValidatingException("\nPreparationStart property not a valid enum.", "MixIntake_PreparationStart");
				return preparationStart; 
			}
            set      
            { 
				// For an undeclared value the message shows the number, since Enum.ToString
				// returns the numeric text for values without a name.
				if (!Enum.IsDefined(typeof(PREPARATIONTYPE), value))
					throw new DataValidatingException("\nPreparationStart set value not a valid enum. Value was " + value 
						+ ".", "MixIntake_PreparationStart");
				preparationStart = value; 
			}
        }
		
		/// <summary>
        /// Gets or sets the addQuantity [add_quantity].
        /// </summary>
        public ADD_QUANTITY AddQuantity
        {
            get      
            { 
				if (!Enum.IsDefined(typeof(ADD_QUANTITY), addQuantity)) 
					throw new DataValidatingException("\nAddQuantity property not a valid enum.", "MixIntake_AddQuantity");
				return addQuantity; 
			}
            set      
            { 
				// Only declared ADD_QUANTITY members pass; any other cast number throws.
				if (!Enum.IsDefined(typeof(ADD_QUANTITY), value))
					throw new DataValidatingException("\nAddQuantity set value not a valid enum. Value was " + value 
						+ ".", "MixIntake_AddQuantity");
				addQuantity = value; 
			}
        }
		
		/// <summary>
        /// Gets or sets the regulationQuantity [regulation_quantity] [0..99,999].
        /// </summary>
        public double RegulationQuantity
        {
            get      
            { 
				// The getter repeats the setter's bounds on the stored double and throws if the
				// stored value is outside them.
				if ((0 > regulationQuantity) || (regulationQuantity > 99999.999)) 
					throw new DataValidatingException("\nRegulationQuantity property not between 0 and 99.999,999.", 
						"MixIntake_RegulationQuantity");
				return regulationQuantity; 
			}
            set      
            { 
				// Bounds are inclusive on a double: 0 and 99999.999 are stored, while 100000 or
				// -0.5 throws.
				if ((0 > value) || (value > 99999.999))
					throw new DataValidatingException("\nRegulationQuantity set value not between 0 and 99.999,999. Value was " + value 
						+ ".", "MixIntake_RegulationQuantity");
				regulationQuantity = value; 
			}
        }
		
		/// <summary>
        /// Gets or sets the intakeType [intake_type].
        /// </summary>
        public INTAKE_TYPE IntakeType
        {
            get      
            { 
				if (!Enum.IsDefined(typeof(INTAKE_TYPE), intakeType)) 
					throw new DataValidatingException("\nIntakeType property not a valid enum.", "MixIntake_IntakeType");
				return intakeType; 
			}
            set      
            { 
				// Only declared INTAKE_TYPE members pass, so FOR_PEN as the default and any other
				// declared member are accepted.
				if (!Enum.IsDefined(typeof(INTAKE_TYPE), value))
					throw new DataValidatingException("\nIntakeType set value not a valid enum. Value was " + value 
						+ ".", "MixIntake_IntakeType");
				intakeType = value; 
			}
        }
		
		/// <summary>
        /// Gets or sets the intakeComponentGroup [intake_component_group].
        /// </summary>
        public INTAKE_COMPONENT_GROUP IntakeComponentGroup
        {
            get      
            { 
				if (!Enum.IsDefined(typeof(INTAKE_COMPONENT_GROUP), intakeComponentGroup)) 
					throw new DataValidatingException("\nIntakeComponentGroup property not a valid enum.", "MixIntake_IntakeComponentGroup");
				return intakeComponentGroup; 
			}
            set      
            { 
				// Only declared INTAKE_COMPONENT_GROUP members pass; the default NOT_USED is one
				// of them.
				if (!Enum.IsDefined(typeof(INTAKE_COMPONENT_GROUP), value))
					throw new DataValidatingException("\nIntakeComponentGroup set value not a valid enum. Value was " + value 
						+ ".", "MixIntake_IntakeComponentGroup");
				intakeComponentGroup = value; 
			}
        }
        
		/// <summary>
		/// Gets or sets the intakeMix
		/// </summary>
		public INTAKE_MIX IntakeMix
		{
			get      
			{ 
				if (!Enum.IsDefined(typeof(INTAKE_MIX), intakeMix)) 
					throw new DataValidatingException("\nIntakeMix property not a valid enum.", "MixIntake_IntakeMix");
				return intakeMix; 
			}
			set      
			{ 
				// Only declared INTAKE_MIX members pass, matching the check in the getter above.
				if (!Enum.IsDefined(typeof(INTAKE_MIX), value))
					throw new DataValidatingException("\nIntakeMix set value not a valid enum. Value was " + value 
						+ ".", "MixIntake_IntakeMix");
				intakeMix = value; 
			}
		}
		
		/// <summary>
		/// Gets or sets the otherScale
		/// </summary>
		public int OtherScale
		{
			get      
			{ 
				if ((0 > otherScale) || (otherScale > 5)) 
					throw new DataValidatingException("\nOtherScale property not between 0 and 5.", "MixIntake_OtherScale");
				return otherScale; 
			}
			set      
			{ 
				// Accepts 0 through 5 inclusive, the same range used for scale numbers in the
				// other program lines.
				if ((0 > value) || (value > 5))
					throw new DataValidatingException("\nOtherScale set value not between 0 and 5. Value was " + value 
						+ ".", "MixIntake_OtherScale");
				otherScale = value; 
			}
		}
		
		/// <summary>
		/// Gets or sets the processControllerNo
		/// </summary>
		public int ProcessControllerNo
		{
			get      
			{ 
				if ((0 > processControllerNo) || (processControllerNo > 199)) 
					throw new DataValidatingException("\nProcessControllerNo property not between 0 and 199.", 
						"MixIntake_ProcessControllerNo");
				return processControllerNo; 
			}
			set      
			{ 
				// Accepts 0 through 199 inclusive, e.g. 199 is stored and 200 throws.
				if ((0 > value) || (value > 199))
					throw new DataValidatingException("\nProcessControllerNo set value not between 0 and 199. Value was " + value 
						+ ".", "MixIntake_ProcessControllerNo");
				processControllerNo = value; 
			}
		}
		
		/// <summary>
		/// Gets or sets the calculateWithRestQuantity
		/// </summary>
		public bool CalculateWithRestQuantity
		{
			// The boolean properties do no checking, since both bool values are acceptable.
			get { return calculateWithRestQuantity; }
			set { calculateWithRestQuantity = value; }
		}

		/// <summary>
		/// Gets or sets the decompositionOfRestQuantityTank
		/// </summary>
		public bool DecompositionOfRestQuantityTank
		{
			get { return decompositionOfRestQuantityTank; }
			set { decompositionOfRestQuantityTank = value; }
		}

		/// <summary>
		/// Gets or sets the decompositionOfRestQuantityPipes
		/// </summary>
		public bool DecompositionOfRestQuantityPipes
		{
			get { return decompositionOfRestQuantityPipes; }
			set { decompositionOfRestQuantityPipes = value; }
		}

		/// <summary>
		/// Gets or sets the isResidueFree
		/// </summary>
		public bool IsResidueFree
		{
			get	{ return isResidueFree; }
			set { isResidueFree = value; }
		}
			
		/// <summary>
		/// Gets or sets the regulationOfIntakeQuantity
		/// </summary>
		public REGULATION_OF_INTAKE_QUANTITY RegulationOfIntakeQuantity
		{
			get      
			{ 
				if (!Enum.IsDefined(typeof(REGULATION_OF_INTAKE_QUANTITY), regulationOfIntakeQuantity)) 
					throw new DataValidatingException("\nRegulationOfIntakeQuantity property not a valid enum.", "MixIntake_RegulationOfIntakeQuantity");
				return regulationOfIntakeQuantity; 
			}
			set      
			{ 
				// Only declared REGULATION_OF_INTAKE_QUANTITY members pass; the default
				// MINIMUM_AMOUNT is one of them.
				if (!Enum.IsDefined(typeof(REGULATION_OF_INTAKE_QUANTITY), value))
					throw new DataValidatingException("\nRegulationOfIntakeQuantity set value not a valid enum. Value was " + value 
						+ ".", "MixIntake_RegulationOfIntakeQuantity");
				regulationOfIntakeQuantity = value; 
			}
		}
			
		#endregion 
	

		/// <summary>
		/// cloning a mixintake
		/// </summary>
		/// <returns></returns>
		public override ProgramLine clone()
		{
			// The typed constructor with an id is used, so the copy keeps Id. Every value is read
			// through its getter and written through its setter, which checks each value twice
			// during the copy.
			MixIntake clonedMixIntake = new MixIntake(this.Id, this.Type, this.StepNumber, this.ScaleId, this.DigitalAgitatorSpeed, 
				this.AnalogAgitatorSpeed, this.FK_ProgramProcess_Number, this.IsActive, this.IntakeInPercentOfDailyQuantity, 
				this.IntakeNumber, this.MaxIntakeAtPen, this.FirstPenInIntakeCalculation, this.Mixture, this.LastPenInIntakeCalcultion, 
				this.PreparationStart, this.AddQuantity, this.RegulationQuantity, this.IntakeType, 
				this.OtherScale, this.ProcessControllerNo, this.CalculateWithRestQuantity,
				this.DecompositionOfRestQuantityTank, this.DecompositionOfRestQuantityPipes, 
				this.RegulationOfIntakeQuantity, this.IntakeMix, this.IsResidueFree, this.IntakeComponentGroup);
			return clonedMixIntake;
		}

		#region Serialization
		/// <summary>
		/// Serialization is handed to SerializationHelper, whose output has to match what
		/// deserializeObject reads back in the deserialization constructor.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}
