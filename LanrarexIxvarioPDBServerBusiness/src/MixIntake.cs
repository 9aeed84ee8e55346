/*
 * Holds the intake settings of one ProgramLine variant: percentages, pen numbers, a mixture
 * number, a regulation quantity, several enums and four bool flags. Every non-bool property
 * validates in both directions. Setters throw DataValidatingException for a number outside its
 * inclusive range or an enum value that Enum.IsDefined rejects, and getters repeat the same test
 * on the stored field, so a bad value surfaces on read as well as on write. Three value
 * constructors fill the object through those setters; clone reuses the typed one, so copying
 * re-reads and re-checks each field. Serialization is delegated to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Program line that takes in a mixture.
	/// </summary>
	[Serializable]
	public class MixIntake : ProgramLine, ISerializable
	{
		#region Private Member Variables

		/// <summary>
		/// Each numeric field has a range enforced only in its property; writing the field directly
		/// from inside the class skips the setter's check, but the getter still catches it.
		/// </summary>
		private int intakeInPercentOfDailyQuantity;
		private int intakeNumber;
		private int maxIntakeAtPen;
		private int firstPenInIntakeCalculation;
		/// <summary>
		/// The defaults of 1 here, true for calculateWithRestQuantity and MINIMUM_AMOUNT for
		/// regulationOfIntakeQuantity apply only where no constructor or helper writes the field;
		/// all three value constructors overwrite them.
		/// </summary>
		private int mixture = 1;
		private int lastPenInIntakeCalcultion;
		/// <summary>
		/// Enum fields without an initializer start at 0. If 0 is not a declared member of that
		/// enum, reading the property on a default-constructed instance throws
		/// DataValidatingException.
		/// </summary>
		private PREPARATIONTYPE preparationStart;
		private ADD_QUANTITY addQuantity;
		/// <summary>
		/// This is the only floating-point setting; its bound is checked as a double, not as a
		/// count.
		/// </summary>
		private double regulationQuantity;
		private INTAKE_TYPE intakeType;
		private INTAKE_MIX intakeMix;
		private bool isResidueFree;
		private int otherScale;
		private int processControllerNo;
		private bool calculateWithRestQuantity = true; 
		private bool decompositionOfRestQuantityTank;
		private bool decompositionOfRestQuantityPipes; 
		private REGULATION_OF_INTAKE_QUANTITY regulationOfIntakeQuantity = REGULATION_OF_INTAKE_QUANTITY.MINIMUM_AMOUNT;
		private INTAKE_COMPONENT_GROUP intakeComponentGroup;
		#endregion

		#region Constructors

		/// <summary>
		/// MixIntake constructor.
		/// </summary>
		public MixIntake()
		{
		}

		/// <summary>
		/// Raw-int form. Enum settings are cast and the four flags go through Convert.ToBoolean.
		/// Each value then passes a validating setter, so the first out-of-range argument throws
		/// DataValidatingException and construction fails.
		/// </summary>
		public MixIntake(int id
			, int type
			, int stepNumber
			, int scaleId
			, int digitalAgitatorSpeed
			, int analogAgitatorSpeed
			, int fK_ProgramProcess_Number
			, int isActive
			, int intakeInPercentOfDailyQuantity
			, int intakeNumber
			, int maxIntakeAtPen
			, int firstPenInIntakeCalculation
			, int mixture
			, int lastPenInIntakeCalcultion
			, int preparationStart
			, int addQuantity
			, double regulationQuantity
			, int intakeType
			, int otherScale
			, int processControllerNo
			, int calculateWithRestQuantity
			, int decompositionOfRestQuantityTank 
			, int decompositionOfRestQuantityPipes
			, int regulationOfIntakeQuantity
			, int intakeMix
			, int isResidueFree
			, int intakeComponentGroup)
		{
			Id = id;
			Type = (ProgramLineType)type;
			StepNumber = stepNumber;
			ScaleId = scaleId;		
			DigitalAgitatorSpeed = AgitatorSpeed.STOP;		
			AnalogAgitatorSpeed = 0;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			IsActive = isActive;
			IntakeInPercentOfDailyQuantity = intakeInPercentOfDailyQuantity;
			IntakeNumber = intakeNumber;
			MaxIntakeAtPen = maxIntakeAtPen;
			FirstPenInIntakeCalculation = firstPenInIntakeCalculation;
			Mixture = mixture;
			LastPenInIntakeCalcultion = lastPenInIntakeCalcultion;
			// The cast itself never fails; an int with no matching PREPARATIONTYPE member is
			// stopped by the setter's Enum.IsDefined test instead.
			PreparationStart = (PREPARATIONTYPE)preparationStart;
			AddQuantity = (ADD_QUANTITY)addQuantity;
			RegulationQuantity = regulationQuantity;
			IntakeType = (INTAKE_TYPE)intakeType;
			OtherScale = otherScale;
			ProcessControllerNo = processControllerNo;
			// Convert.ToBoolean on an int gives false only for 0: 0 becomes false, while 1, 2 and
			// -1 all become true.
			CalculateWithRestQuantity = Convert.ToBoolean(calculateWithRestQuantity);
			DecompositionOfRestQuantityTank = Convert.ToBoolean(decompositionOfRestQuantityTank);
			DecompositionOfRestQuantityPipes = Convert.ToBoolean(decompositionOfRestQuantityPipes);
			RegulationOfIntakeQuantity = (REGULATION_OF_INTAKE_QUANTITY)regulationOfIntakeQuantity;
			IntakeMix = (INTAKE_MIX)intakeMix;
			IsResidueFree = Convert.ToBoolean(isResidueFree);		
			IntakeComponentGroup = (INTAKE_COMPONENT_GROUP)intakeComponentGroup;	
		}

		/// <summary>
		/// Typed form, used by clone. The setters still run their range and enum checks, so
		/// whatever passes here will read back without throwing.
		/// </summary>
		public MixIntake(int id
			, ProgramLineType type
			, int stepNumber
			, int scaleId
			, AgitatorSpeed digitalAgitatorSpeed
			, int analogAgitatorSpeed
			, int fK_ProgramProcess_Number
			, int isActive
			, int intakeInPercentOfDailyQuantity
			, int intakeNumber
			, int maxIntakeAtPen
			, int firstPenInIntakeCalculation
			, int mixture
			, int lastPenInIntakeCalcultion
			, PREPARATIONTYPE preparationStart
			, ADD_QUANTITY addQuantity
			, double regulationQuantity
			, INTAKE_TYPE intakeType
			, int otherScale
			, int processControllerNo
			, bool calculateWithRestQuantity
			, bool decompositionOfRestQuantityTank 
			, bool decompositionOfRestQuantityPipes
			, REGULATION_OF_INTAKE_QUANTITY regulationOfIntakeQuantity
			, INTAKE_MIX intakeMix
			, bool isResidueFree
			, INTAKE_COMPONENT_GROUP intakeComponentGroup)
		{
			Id = id;
			Type = type;
			StepNumber = stepNumber;
			ScaleId = scaleId;		
			DigitalAgitatorSpeed = AgitatorSpeed.STOP;		
			AnalogAgitatorSpeed = 0;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			IsActive = isActive;
			IntakeInPercentOfDailyQuantity = intakeInPercentOfDailyQuantity;
			IntakeNumber = intakeNumber;
			MaxIntakeAtPen = maxIntakeAtPen;
			FirstPenInIntakeCalculation = firstPenInIntakeCalculation;
			Mixture = mixture;
			LastPenInIntakeCalcultion = lastPenInIntakeCalcultion;
			PreparationStart = preparationStart;
			AddQuantity = addQuantity;
			RegulationQuantity = regulationQuantity;
			IntakeType = intakeType;
			OtherScale = otherScale;
			ProcessControllerNo = processControllerNo;
			CalculateWithRestQuantity = calculateWithRestQuantity;
			DecompositionOfRestQuantityTank = decompositionOfRestQuantityTank;
			DecompositionOfRestQuantityPipes = decompositionOfRestQuantityPipes;
			RegulationOfIntakeQuantity = regulationOfIntakeQuantity;
			IntakeMix = intakeMix;
			IsResidueFree = isResidueFree;			
			IntakeComponentGroup = intakeComponentGroup;
		}

		/// <summary>
		/// Same as the typed form but with no Id argument, so Id is left unassigned by this
		/// constructor.
		/// </summary>
		public MixIntake(ProgramLineType type
			, int stepNumber
			, int scaleId
			, AgitatorSpeed digitalAgitatorSpeed
			, int analogAgitatorSpeed
			, int fK_ProgramProcess_Number
			, int isActive
			, int intakeInPercentOfDailyQuantity
			, int intakeNumber
			, int maxIntakeAtPen
			, int firstPenInIntakeCalculation
			, int mixture
			, int lastPenInIntakeCalcultion
			, PREPARATIONTYPE preparationStart
			, ADD_QUANTITY addQuantity
			, double regulationQuantity
			, INTAKE_TYPE intakeType
			, int otherScale
			, int processControllerNo
			, bool calculateWithRestQuantity
			, bool decompositionOfRestQuantityTank 
			, bool decompositionOfRestQuantityPipes
			, REGULATION_OF_INTAKE_QUANTITY regulationOfIntakeQuantity
			, INTAKE_MIX intakeMix
			, bool isResidueFree
			, INTAKE_COMPONENT_GROUP intakeComponentGroup)
		{
			Type = type;
			StepNumber = stepNumber;
			ScaleId = scaleId;		
			DigitalAgitatorSpeed = AgitatorSpeed.STOP;		
			AnalogAgitatorSpeed = 0;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			IsActive = isActive;
			IntakeInPercentOfDailyQuantity = intakeInPercentOfDailyQuantity;
			IntakeNumber = intakeNumber;
			MaxIntakeAtPen = maxIntakeAtPen;
			FirstPenInIntakeCalculation = firstPenInIntakeCalculation;
			Mixture = mixture;
			LastPenInIntakeCalcultion = lastPenInIntakeCalcultion;
			PreparationStart = preparationStart;
			AddQuantity = addQuantity;
			RegulationQuantity = regulationQuantity;
			IntakeType = intakeType;
			OtherScale = otherScale;
			ProcessControllerNo = processControllerNo;
			CalculateWithRestQuantity = calculateWithRestQuantity;
			DecompositionOfRestQuantityTank = decompositionOfRestQuantityTank;
			DecompositionOfRestQuantityPipes = decompositionOfRestQuantityPipes;
			RegulationOfIntakeQuantity = regulationOfIntakeQuantity;
			IntakeMix = intakeMix;
			IsResidueFree = isResidueFree;
			IntakeComponentGroup = intakeComponentGroup;
		}
		#endregion

		#region Properties

		public int IntakeInPercentOfDailyQuantity
		{
			get
			{				
				// The getter repeats the setter's range test on the field itself, so a value that
				// reached the field without passing the setter throws on read, including inside
				// clone.
				if ( 0 > this.intakeInPercentOfDailyQuantity || this.intakeInPercentOfDailyQuantity > 100)
				{				
					throw new DataValidatingException("\nIntakeInPercentOfDailyQuantity property not between 0 and 100.", 
						"MixIntake_IntakeInPercentOfDailyQuantity");
				}
				return this.intakeInPercentOfDailyQuantity;
			}
			set
			{			
				// Bounds are inclusive: 0 and 100 are accepted, while -1 and 101 throw. The
				// message includes the rejected value, and the second argument names the class and
				// property.
				if ( 0 > value || value > 100)
				{
					throw new DataValidatingException("\nIntakeInPercentOfDailyQuantity set value not between 0 and 100. Value was " + value + ".", 
						"MixIntake_IntakeInPercentOfDailyQuantity");
				}				
				this.intakeInPercentOfDailyQuantity = value;
			}
		}

		public int IntakeNumber
		{
			get
			{				
				// Accepts 0 through 4, which is five values in all.
				if ( 0 > this.intakeNumber || this.intakeNumber > 4)
				{				
					throw new DataValidatingException("\nIntakeNumber property not between 0 and 4.", 
						"MixIntake_IntakeNumber");
				}
				return this.intakeNumber;
			}
			set
			{			
				if ( 0 > value || value > 4)
				{
					throw new DataValidatingException("\nIntakeNumber set value not between 0 and 4. Value was " + value + ".", 
						"MixIntake_IntakeNumber");
				}				
				this.intakeNumber = value;
			}
		}

		public int MaxIntakeAtPen
		{
			get
			{				
				// Uses the same 0 to 100 range as the percentage property.
				if ( 0 > this.maxIntakeAtPen || this.maxIntakeAtPen > 100)
				{				
					throw new DataValidatingException("\nMaxIntakeAtPen property not between 0 and 100.", 
						"MixIntake_MaxIntakeAtPen");
				}
				return this.maxIntakeAtPen;
			}
			set
			{			
				if ( 0 > value || value > 100)
				{
					throw new DataValidatingException("\nMaxIntakeAtPen set value not between 0 and 100. Value was " + value + ".", 
						"MixIntake_MaxIntakeAtPen");
				}				
				this.maxIntakeAtPen = value;
			}
		}

		public int FirstPenInIntakeCalculation
		{
			get
			{				
				// Checked on its own against 0 to 999, with no comparison to
				// LastPenInIntakeCalcultion; for example, first 500 and last 20 both pass.
				if ( 0 > this.firstPenInIntakeCalculation || this.firstPenInIntakeCalculation > 999)
				{				
					throw new DataValidatingException("\nFirstPenInIntakeCalculation property not between 0 and 999.", 
						"MixIntake_FirstPenInIntakeCalculation");
				}
				return this.firstPenInIntakeCalculation;
			}
			set
			{			
				if ( 0 > value || value > 999)
				{
					throw new DataValidatingException("\nFirstPenInIntakeCalculation set value not between 0 and 999. Value was " + value + ".", 
						"MixIntake_FirstPenInIntakeCalculation");
				}				
				this.firstPenInIntakeCalculation = value;
			}
		}

		public int Mixture
		{
			get
			{				
				// The range is 0 to 50; the field's initial 1 lies inside it, so a
				// default-constructed instance reads back without error.
				if ( 0 > this.mixture || this.mixture > 50)
				{				
					throw new DataValidatingException("\nMixture property not between 0 and 50.", 
						"MixIntake_Mixture");
				}
				return this.mixture;
			}
			set
			{			
				if ( 0 > value || value > 50)
				{
					throw new DataValidatingException("\nMixture set value not between 0 and 50. Value was " + value + ".", 
						"MixIntake_Mixture");
				}				
				this.mixture = value;
			}
		}

		public int LastPenInIntakeCalcultion
		{
			get
			{				
				// Uses the same 0 to 999 range as the first pen, and its check is independent of
				// it.
				if ( 0 > this.lastPenInIntakeCalcultion || this.lastPenInIntakeCalcultion > 999)
				{				
					throw new DataValidatingException("\nLastPenInIntakeCalcultion property not between 0 and 999.", 
						"MixIntake_LastPenInIntakeCalcultion");
				}
				return this.lastPenInIntakeCalcultion;
			}
			set
			{			
				if ( 0 > value || value > 999)
				{
					throw new DataValidatingException("\nLastPenInIntakeCalcultion set value not between 0 and 999. Value was " + value + ".", 
						"MixIntake_LastPenInIntakeCalcultion");
				}				
				this.lastPenInIntakeCalcultion = value;
			}
		}

		public PREPARATIONTYPE PreparationStart
		{
			get
			{				
				// Enum.IsDefined compares against declared members only, so any numeric value
				// without its own member throws, including a bitwise combination of members.
				if ( false == Enum.IsDefined(typeof(PREPARATIONTYPE), this.preparationStart ) )
				{				
					throw new DataValidatingException("\nPreparationStart property not a valid enum.", 
						"MixIntake_PreparationStart");
				}
				return this.preparationStart;
			}
			set
			{			
				if ( false == Enum.IsDefined(typeof(PREPARATIONTYPE), value ) )
				{
					throw new DataValidatingException("\nPreparationStart set value not a valid enum. Value was " + value + ".", 
						"MixIntake_PreparationStart");
				}				
				this.preparationStart = value;
			}
		}

		public ADD_QUANTITY AddQuantity
		{
			get
			{				
				// Follows the same IsDefined pattern as PreparationStart, in both getter and
				// setter.
				if ( false == Enum.IsDefined(typeof(ADD_QUANTITY), this.addQuantity ) )
				{				
					throw new DataValidatingException("\nAddQuantity property not a valid enum.", 
						"MixIntake_AddQuantity");
				}
				return this.addQuantity;
			}
			set
			{			
				if ( false == Enum.IsDefined(typeof(ADD_QUANTITY), value ) )
				{
					throw new DataValidatingException("\nAddQuantity set value not a valid enum. Value was " + value + ".", 
						"MixIntake_AddQuantity");
				}				
				this.addQuantity = value;
			}
		}

		public double RegulationQuantity
		{
			get
			{				
				// The range is 0 to 99999.999 inclusive: 99999.999 passes and 100000 throws. NaN
				// makes both comparisons false, so it is stored and returned.
				if ( 0 > this.regulationQuantity || this.regulationQuantity > 99999.999 )
				{				
					throw new DataValidatingException("\nRegulationQuantity property not between 0 and 99.999,999.", 
						"MixIntake_RegulationQuantity");
				}
				return this.regulationQuantity;
			}
			set
			{			
				if ( 0 > value || value > 99999.999 )
				{
					throw new DataValidatingException("\nRegulationQuantity set value not between 0 and 99.999,999. Value was " + value + ".", 
						"MixIntake_RegulationQuantity");
				}				
				this.regulationQuantity = value;
			}
		}

		public INTAKE_TYPE IntakeType
		{
			get
			{				
				// An INTAKE_TYPE received as an int through the raw constructor is first checked
				// here.
				if ( false == Enum.IsDefined(typeof(INTAKE_TYPE), this.intakeType ) )
				{				
					throw new DataValidatingException("\nIntakeType property not a valid enum.", 
						"MixIntake_IntakeType");
				}
				return this.intakeType;
			}
			set
			{			
				if ( false == Enum.IsDefined(typeof(INTAKE_TYPE), value ) )
				{
					throw new DataValidatingException("\nIntakeType set value not a valid enum. Value was " + value + ".", 
						"MixIntake_IntakeType");
				}				
				this.intakeType = value;
			}
		}

		public INTAKE_COMPONENT_GROUP IntakeComponentGroup
		{
			get
			{				
				// IntakeComponentGroup is assigned last in every constructor, so a bad value here
				// throws only after all other settings have passed.
				if ( false == Enum.IsDefined(typeof(INTAKE_COMPONENT_GROUP), this.intakeComponentGroup ) )
				{				
					throw new DataValidatingException("\nIntakeComponentGroup property not a valid enum.", 
						"MixIntake_IntakeComponentGroup");
				}
				return this.intakeComponentGroup;
			}
			set
			{			
				if ( false == Enum.IsDefined(typeof(INTAKE_COMPONENT_GROUP), value ) )
				{
					throw new DataValidatingException("\nIntakeComponentGroup set value not a valid enum. Value was " + value + ".", 
						"MixIntake_IntakeComponentGroup");
				}				
				this.intakeComponentGroup = value;
			}
		}

		public INTAKE_MIX IntakeMix
		{
			get
			{				
				// Validated with the same IsDefined pattern as the other enum settings.
				if ( false == Enum.IsDefined(typeof(INTAKE_MIX), this.intakeMix ) )
				{				
					throw new DataValidatingException("\nIntakeMix property not a valid enum.", 
						"MixIntake_IntakeMix");
				}
				return this.intakeMix;
			}
			set
			{			
				if ( false == Enum.IsDefined(typeof(INTAKE_MIX), value ) )
				{
					throw new DataValidatingException("\nIntakeMix set value not a valid enum. Value was " + value + ".", 
						"MixIntake_IntakeMix");
				}				
				this.intakeMix = value;
			}
		}

		public int OtherScale
		{
			get
			{				
				// Allows 0 through 5, the same bounds Mixing uses for SecondaryScaleId.
				if ( 0 > this.otherScale || this.otherScale > 5)
				{				
					throw new DataValidatingException("\nOtherScale property not between 0 and 5.", 
						"MixIntake_OtherScale");
				}
				return this.otherScale;
			}
			set
			{			
				if ( 0 > value || value > 5)
				{
					throw new DataValidatingException("\nOtherScale set value not between 0 and 5. Value was " + value + ".", 
						"MixIntake_OtherScale");
				}				
				this.otherScale = value;
			}
		}

		public int ProcessControllerNo
		{
			get
			{				
				// Allows 0 through 199 inclusive.
				if ( 0 > this.processControllerNo || this.processControllerNo > 199)
				{				
					throw new DataValidatingException("\nProcessControllerNo property not between 0 and 199.", 
						"MixIntake_ProcessControllerNo");
				}
				return this.processControllerNo;
			}
			set
			{			
				if ( 0 > value || value > 199)
				{
					throw new DataValidatingException("\nProcessControllerNo set value not between 0 and 199. Value was " + value + ".", 
						"MixIntake_ProcessControllerNo");
				}				
				this.processControllerNo = value;
			}
		}

		/// <summary>
		/// The four bool flags have no validation: they are stored and returned exactly as given.
		/// </summary>
		public bool CalculateWithRestQuantity
		{
			get
			{
				return this.calculateWithRestQuantity;
			}
			set
			{
				this.calculateWithRestQuantity = value;
			}
		}

		public bool DecompositionOfRestQuantityTank
		{
			get
			{
				return this.decompositionOfRestQuantityTank;
			}
			set
			{
				this.decompositionOfRestQuantityTank = value;
			}
		}

		public bool DecompositionOfRestQuantityPipes
		{
			get
			{
				return this.decompositionOfRestQuantityPipes;
			}
			set
			{
				this.decompositionOfRestQuantityPipes = value;
			}
		}

		public bool IsResidueFree
		{
			get
			{
				return this.isResidueFree;
			}
			set
			{
				this.isResidueFree = value;
			}
		}

		public REGULATION_OF_INTAKE_QUANTITY RegulationOfIntakeQuantity
		{
			get
			{				
				// On a default-constructed instance this passes, because the field starts at
				// MINIMUM_AMOUNT, a declared member.
				if ( false == Enum.IsDefined(typeof(REGULATION_OF_INTAKE_QUANTITY), this.regulationOfIntakeQuantity ) )
				{				
					throw new DataValidatingException("\nRegulationOfIntakeQuantity property not a valid enum.", 
						"MixIntake_RegulationOfIntakeQuantity");
				}
				return this.regulationOfIntakeQuantity;
			}
			set
			{			
				if ( false == Enum.IsDefined(typeof(REGULATION_OF_INTAKE_QUANTITY), value ) )
				{
					throw new DataValidatingException("\nRegulationOfIntakeQuantity set value not a valid enum. Value was " + value + ".", 
						"MixIntake_RegulationOfIntakeQuantity");
				}				
				this.regulationOfIntakeQuantity = value;
			}
		}

		#endregion


		/// <summary>
		/// Reads every property, so each getter's check runs first; a field holding an invalid
		/// value makes clone throw DataValidatingException instead of copying it. The values then
		/// pass through the typed constructor, whose setters check them again.
		/// </summary>
		public override Lanrarex.Ixvario.PDBServer.BusinessEntities.ProgramLine clone()
		{
			return new MixIntake(			
				this.Id
				, this.Type
				, this.StepNumber
				, this.ScaleId		
				, this.DigitalAgitatorSpeed		
				, this.AnalogAgitatorSpeed
				, this.FK_ProgramProcess_Number
				, this.IsActive
				, this.IntakeInPercentOfDailyQuantity
				, this.IntakeNumber
				, this.MaxIntakeAtPen
				, this.FirstPenInIntakeCalculation
				, this.Mixture
				, this.LastPenInIntakeCalcultion
				, this.PreparationStart
				, this.AddQuantity
				, this.RegulationQuantity
				, this.IntakeType
				, this.OtherScale
				, this.ProcessControllerNo
				, this.CalculateWithRestQuantity
				, this.DecompositionOfRestQuantityTank
				, this.DecompositionOfRestQuantityPipes
				, this.RegulationOfIntakeQuantity
				, this.IntakeMix
				, this.IsResidueFree
				, this.IntakeComponentGroup);
		}

		#region Serialization
		// This deserialization constructor is necessary because ISerializable
		// do not have constructors
		public MixIntake(SerializationInfo info, StreamingContext context) 
		{
			// Runs after the field initializers, so mixture is 1, calculateWithRestQuantity is
			// true and regulationOfIntakeQuantity is MINIMUM_AMOUNT unless SerializationHelper
			// writes those fields.
			SerializationHelper.deserializeObject(info, this);
		}
		
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context)
		{
			// SerializationHelper, not this class, decides which members are written.
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}
