/*
 * Program line for an intake from a buffer tank, holding 27 settings on top of the ProgramLine
 * base: scales, process controllers, remote agitator, quantities, pen range, mixing and
 * residue-tank handling. Each numeric and enum property checks its value in both getter and setter
 * and throws DataValidatingException with a message and a key built from class and property name;
 * the four bool properties have no checks. Both large constructors pass this class's values
 * through those properties, so construction fails at the first bad argument. Clone reads each
 * value back through the getters, so a stored value out of range also fails there.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class IntakeFromBuffertank: ProgramLine, ISerializable
	{
		#region data members
		/// <summary>
		/// C# runs these initializers in every constructor that does not chain to another one, so
		/// the parameterless and deserialization constructors both start from these values.
		/// </summary>
		private bool isResidueFree;
		private int otherScale				= 0;
		private int processControllerNo		= 0;
		/// <summary>
		/// Starts at MIDDLE rather than zero, so an instance built without arguments still passes
		/// the RemoteDigitalAgitatorSpeed enum check on read.
		/// </summary>
		private AgitatorSpeed remoteDigitalAgitatorSpeed = AgitatorSpeed.MIDDLE;
		private int remoteAnalogAgitatorSpeed		= 0;
		private int intakeAsComponentNo		= 0;
		private double intakeQuantity		= 0.0;
		private double acceptableQuantityInKg		= 0.0;
		private PREPARATIONTYPE preparation = PREPARATIONTYPE.NONE;
		private int intakeInPercentOfDailyQuantity = 0;
		private int intakeNumber			= 0;
		private int maxIntakeAtPen		= 0;
		private int firstPenInIntakeCalculation		= 0;
		private int mixture		= 0;
		private int lastPenInIntakeCalcultion		= 0;
		private ADD_QUANTITY addQuantity = ADD_QUANTITY.NONE;
		private double regulationQuantity		= 0.0;
		private INTAKE_TYPE intakeType = INTAKE_TYPE.FOR_PEN;
		private INTAKE_MIX intakeMix = INTAKE_MIX.REGULAR_MIX;
		private int receiverScale		= 0;
		private int receiverProcessControllerNo		= 0;
		private bool decompositionOfRestQuantityTank = false;
		private bool decompositionOfRestQuantityPipes = false;
		/// <summary>
		/// This is the only bool field that starts out true; the other three start false.
		/// </summary>
		private bool calculateWithRestQuantity = true;
		private double maxIntakeFromResidueTank			= 0.0;
		private AMOUNT_FROM_RESIDUE_TANK amountTypeFromResidueTank = AMOUNT_FROM_RESIDUE_TANK.AMOUNT;
		private int mixComponent = 0;
		
		#endregion 
		#region constructors
		/// <summary>
		/// Leaves every field of this class at the initial values above.
		/// </summary>
		public IntakeFromBuffertank(){}
		
		/// <summary>
		/// Raw-int overload. Enum values arrive as ints and are cast, and a cast accepts any int,
		/// even one that names no member. Such a value is rejected only when the property's
		/// Enum.IsDefined check runs. Flags arrive as ints and go through Convert.ToBoolean, so 0
		/// becomes false and any other value becomes true.
		/// </summary>
		public IntakeFromBuffertank( int id, int type, int stepNumber, 
			int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed,
			int fK_ProgramProcess_Number, int isActive, int otherScale, int processControllerNo, 
			int remoteDigitalAgitatorSpeed, int remoteAnalogAgitatorSpeed, int intakeAsComponentNo, 
			double intakeQuantity, double acceptableQuantityInKg, int preparation, 
			int intakeInPercentOfDailyQuantity, 
			int intakeNumber, int maxIntakeAtPen, int firstPenInIntakeCalculation, int mixture, 
			int lastPenInIntakeCalcultion, int addQuantity, double regulationQuantity,
			int intakeType, int intakeMix, int isResidueFree, int receiverScale, 
			int receiverProcessControllerNo, int decompositionOfRestQuantityTank, 
			int decompositionOfRestQuantityPipes, int calculateWithRestQuantity,
			int amountTypeFromResidueTank, double maxIntakeFromResidueTank, int mixComponent )
			
		{
			this.Id = id;			
			this.Type = (ProgramLineType) type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = (AgitatorSpeed) digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed = analogAgitatorSpeed;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			// From here on every assignment goes through a validating setter, and the constructor
			// throws at the first bad value. For example, otherScale 6 fails in OtherScale, and no
			// object results.
			this.OtherScale = otherScale;
			this.ProcessControllerNo = processControllerNo;
			this.RemoteDigitalAgitatorSpeed = (AgitatorSpeed) remoteDigitalAgitatorSpeed;
			this.RemoteAnalogAgitatorSpeed = remoteAnalogAgitatorSpeed;
			this.IntakeAsComponentNo = intakeAsComponentNo;
			this.IntakeQuantity = intakeQuantity;
			this.AcceptableQuantityInKg = acceptableQuantityInKg;
			this.Preparation = (PREPARATIONTYPE) preparation;
			this.IntakeInPercentOfDailyQuantity = intakeInPercentOfDailyQuantity;
			this.IntakeNumber = intakeNumber;
			this.MaxIntakeAtPen = maxIntakeAtPen;
			this.FirstPenInIntakeCalculation = firstPenInIntakeCalculation;
			this.Mixture = mixture;
			this.LastPenInIntakeCalcultion = lastPenInIntakeCalcultion;
			this.AddQuantity = (ADD_QUANTITY) addQuantity;
			this.RegulationQuantity = regulationQuantity;
			this.IntakeType = (INTAKE_TYPE) intakeType;
			this.IntakeMix = (INTAKE_MIX) intakeMix;
			this.IsResidueFree = Convert.ToBoolean( isResidueFree );
			this.ReceiverScale = receiverScale;
			this.ReceiverProcessControllerNo = receiverProcessControllerNo;
			this.DecompositionOfRestQuantityTank = Convert.ToBoolean( decompositionOfRestQuantityTank );
			this.DecompositionOfRestQuantityPipes = Convert.ToBoolean( decompositionOfRestQuantityPipes );
			// Assigns the field directly instead of going through the property.
			// CalculateWithRestQuantity has no check, so the result is the same.
			this.calculateWithRestQuantity = Convert.ToBoolean( calculateWithRestQuantity );
			this.AmountTypeFromResidueTank = (AMOUNT_FROM_RESIDUE_TANK) amountTypeFromResidueTank;
			this.MaxIntakeFromResidueTank = maxIntakeFromResidueTank;
			this.MixComponent = mixComponent;
		}

        /// <summary>
        /// Typed overload, used by clone. Values arrive already converted but still pass through
        /// the same validating setters. An enum value outside its declared members, or a number
        /// outside its range, throws just as it does in the int overload.
        /// </summary>
        public IntakeFromBuffertank(int id, ProgramLineType type, int stepNumber,
            int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed,
            int fK_ProgramProcess_Number, int isActive, int otherScale, int processControllerNo,
            AgitatorSpeed remoteDigitalAgitatorSpeed, int remoteAnalogAgitatorSpeed, int intakeAsComponentNo,
            double intakeQuantity, double acceptableQuantityInKg, PREPARATIONTYPE preparation,
            int intakeInPercentOfDailyQuantity,
            int intakeNumber, int maxIntakeAtPen, int firstPenInIntakeCalculation, int mixture,
            int lastPenInIntakeCalcultion, ADD_QUANTITY addQuantity, double regulationQuantity,
            INTAKE_TYPE intakeType, INTAKE_MIX intakeMix, bool isResidueFree, int receiverScale,
            int receiverProcessControllerNo, bool decompositionOfRestQuantityTank,
            bool decompositionOfRestQuantityPipes, bool calculateWithRestQuantity,
            AMOUNT_FROM_RESIDUE_TANK amountTypeFromResidueTank, double maxIntakeFromResidueTank, int mixComponent)
			
		{
			this.Id = id;			
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed = analogAgitatorSpeed;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.OtherScale = otherScale;
			this.ProcessControllerNo = processControllerNo;
			this.RemoteDigitalAgitatorSpeed = remoteDigitalAgitatorSpeed;
			this.RemoteAnalogAgitatorSpeed = remoteAnalogAgitatorSpeed;
			this.IntakeAsComponentNo = intakeAsComponentNo;
			this.IntakeQuantity = intakeQuantity;
			this.AcceptableQuantityInKg = acceptableQuantityInKg;
			this.Preparation = preparation;
			this.IntakeInPercentOfDailyQuantity = intakeInPercentOfDailyQuantity;
			this.IntakeNumber = intakeNumber;
			this.MaxIntakeAtPen = maxIntakeAtPen;
			this.FirstPenInIntakeCalculation = firstPenInIntakeCalculation;
			this.Mixture = mixture;
			this.LastPenInIntakeCalcultion = lastPenInIntakeCalcultion;
			this.AddQuantity = addQuantity;
			this.RegulationQuantity = regulationQuantity;
			this.IntakeType = (INTAKE_TYPE) intakeType;
			this.IntakeMix = (INTAKE_MIX) intakeMix;
			this.IsResidueFree = isResidueFree;
			this.ReceiverScale = receiverScale;
			this.ReceiverProcessControllerNo = receiverProcessControllerNo;
			this.DecompositionOfRestQuantityTank = decompositionOfRestQuantityTank;
			this.DecompositionOfRestQuantityPipes = decompositionOfRestQuantityPipes;
			this.calculateWithRestQuantity = calculateWithRestQuantity;
			this.AmountTypeFromResidueTank = amountTypeFromResidueTank;
			this.MaxIntakeFromResidueTank = maxIntakeFromResidueTank;
			this.MixComponent = mixComponent;

		}

		#endregion

		/// <summary>
		/// Range is 0 to 99 inclusive: 99 is stored, while 100 or -1 throws. The getter repeats the
		/// check, so a value that reached the field without the setter is caught on read, including
		/// during clone.
		/// </summary>
		public int MixComponent
		{
			get
			{
				if( 	0 >		mixComponent	
					|| 	99 <		mixComponent
					)
					throw new DataValidatingException("\nMixComponent property not between 0 and 99.","IntakeFromBuffertank_MixComponent");

				return mixComponent;
			}
			set
			{
				if( 0 > value || 99 < value)
					throw new DataValidatingException("\nMixComponent set value not between 0 and 99. Value was " + value + ".","IntakeFromBuffertank_MixComponent");

				mixComponent = value;
			}
		}

        /// <summary>
        /// Enum.IsDefined accepts only values equal to a declared member. An int cast to
        /// AMOUNT_FROM_RESIDUE_TANK that matches no member throws here, both on write and on read.
        /// </summary>
        public AMOUNT_FROM_RESIDUE_TANK AmountTypeFromResidueTank
		{
			get
			{
                if (!Enum.IsDefined(typeof(AMOUNT_FROM_RESIDUE_TANK), amountTypeFromResidueTank))
                    throw new DataValidatingException("\namountTypeFromResidueTank property not a valid enum.", 
						"IntakeFromBuffertank_amountTypeFromResidueTank");

                return amountTypeFromResidueTank;
            }
			set
			{
                if (!Enum.IsDefined(typeof(AMOUNT_FROM_RESIDUE_TANK), value))
                    throw new DataValidatingException("\namountTypeFromResidueTank set value not a valid enum. Value was " + value + ".", 
						"IntakeFromBuffertank_amountTypeFromResidueTank");

                amountTypeFromResidueTank = value;
			}
		}

		/// <summary>
		/// Inclusive range for a double, 0 to 99999.999. 99999.999 is kept, while 100000 or -0.001
		/// throws.
		/// </summary>
		public double MaxIntakeFromResidueTank 
		{	
			get
			{
				if( 	0 >		maxIntakeFromResidueTank	
					|| 	99999.999 <		maxIntakeFromResidueTank
					)
					throw new DataValidatingException("\nMaxIntakeFromResidueTank property not between 0 and 99999.999.","IntakeFromBuffertank_MaxIntakeFromResidueTank");

				return maxIntakeFromResidueTank;
			}
			set
			{
				if( 0 > value || 99999.999 < value)
					throw new DataValidatingException("\nMaxIntakeFromResidueTank set value not between 0 and 99999.999. Value was " + value + ".","IntakeFromBuffertank_MaxIntakeFromResidueTank");

				maxIntakeFromResidueTank = value;
			}
		}
		
		
		/// <summary>
		/// Same 0 to 5 range as OtherScale; 5 is accepted and 6 throws.
		/// </summary>
		public int ReceiverScale
		{
			get
			{
				if( 	0 >		receiverScale	
					|| 	5 <		receiverScale
					)
					throw new DataValidatingException("\nReceiverScale property not between 0 and 5.","IntakeFromBuffertank_ReceiverScale");

				return receiverScale;
			}
			set
			{
				if( 0 > value || 5 < value)
					throw new DataValidatingException("\nReceiverScale set value not between 0 and 5. Value was " + value + ".","IntakeFromBuffertank_ReceiverScale");

				receiverScale = value;
			}
		}

		/// <summary>
		/// Same 0 to 199 range as ProcessControllerNo; 199 is accepted and 200 throws.
		/// </summary>
		public int ReceiverProcessControllerNo
		{
			get
			{
				if( 	0 >		receiverProcessControllerNo	
					|| 	199 <		receiverProcessControllerNo
					)
					throw new DataValidatingException("\nReceiverProcessControllerNo property not between 0 and 199.","IntakeFromBuffertank_ReceiverProcessControllerNo");

				return receiverProcessControllerNo;
			}
			set
			{
				if( 0 > value || 199 < value)
					throw new DataValidatingException("\nReceiverProcessControllerNo set value not between 0 and 199. Value was " + value + ".","IntakeFromBuffertank_ReceiverProcessControllerNo");

				receiverProcessControllerNo = value;
			}
		}

		/// <summary>
		/// This and the next three bool properties accept and return any value unchanged. Unlike
		/// the numeric and enum properties, none of them can throw.
		/// </summary>
		public bool CalculateWithRestQuantity
		{
			get
			{
				return calculateWithRestQuantity;
			}
			set
			{
				calculateWithRestQuantity = value;
			}
		}
		
		public bool DecompositionOfRestQuantityTank
		{
			get
			{
				return decompositionOfRestQuantityTank;
			}
			set
			{
				decompositionOfRestQuantityTank = value;
			}
		}

		public bool DecompositionOfRestQuantityPipes
		{
			get
			{
				return decompositionOfRestQuantityPipes;
			}
			set
			{
				decompositionOfRestQuantityPipes = value;
			}
		}
		
		public bool IsResidueFree 
		{	
			get
			{
				return isResidueFree;
			}
			set
			{
				isResidueFree = value;
			}
		}

		/// <summary>
		/// Enum membership is checked on both read and write, in the same way as
		/// AmountTypeFromResidueTank.
		/// </summary>
		public ADD_QUANTITY AddQuantity
		{
			get
			{
                if (!Enum.IsDefined(typeof(ADD_QUANTITY), addQuantity))
					throw new DataValidatingException("\nAddQuantity property not a valid enum.", "IntakeFromBuffertank_AddQuantity");

				return addQuantity;
							
			}
			set
			{
                if (!Enum.IsDefined(typeof(ADD_QUANTITY), value))
					throw new DataValidatingException("\nAddQuantity set value not a valid enum. Value was " + value + ".", "IntakeFromBuffertank_AddQuantity");

				addQuantity = value;				
			}
		}

		/// <summary>
		/// Same inclusive 0 to 99999.999 range as MaxIntakeFromResidueTank, IntakeQuantity and
		/// AcceptableQuantityInKg.
		/// </summary>
		public double RegulationQuantity
		{
			get
			{
				if( 	0 >		regulationQuantity	
					|| 	99999.999 <		regulationQuantity
					)
					throw new DataValidatingException("\nRegulationQuantity property not between 0 and 99.999,999.","IntakeFromBuffertank_RegulationQuantity");

				return regulationQuantity;
			}
			set
			{
				if( 0 > value || 99999.999 < value)
					throw new DataValidatingException("\nRegulationQuantity set value not between 0 and 99.999,999. Value was " + value + ".","IntakeFromBuffertank_RegulationQuantity");

				regulationQuantity = value;
			}
		}


		
		/// <summary>
		/// Rejects any INTAKE_TYPE value that matches no declared member, on write and again on
		/// read.
		/// </summary>
		public INTAKE_TYPE  IntakeType
		{
			get
			{
                if (!Enum.IsDefined(typeof(INTAKE_TYPE), intakeType))
					throw new DataValidatingException("\nIntakeType property not a valid enum.", "IntakeFromBuffertank_IntakeType");

				return intakeType;
							
			}
			set
			{
                if (!Enum.IsDefined(typeof(INTAKE_TYPE), value))
					throw new DataValidatingException("\nIntakeType set value not a valid enum. Value was " + value + ".", "IntakeFromBuffertank_IntakeType");

				intakeType = value;				
			}
		}

		/// <summary>
		/// Rejects any INTAKE_MIX value that matches no declared member, on write and again on
		/// read.
		/// </summary>
		public INTAKE_MIX IntakeMix
		{
			get
			{
                if (!Enum.IsDefined(typeof(INTAKE_MIX), intakeMix))
					throw new DataValidatingException("\nIntakeMix property not a valid enum.", "IntakeFromBuffertank_IntakeMix");

				return intakeMix;
							
			}
			set
			{
                if (!Enum.IsDefined(typeof(INTAKE_MIX), value))
					throw new DataValidatingException("\nIntakeMix set value not a valid enum. Value was " + value + ".", "IntakeFromBuffertank_IntakeMix");

				intakeMix = value;				
			}
		}
		
		/// <summary>
		/// Range is 0 to 100 inclusive: 100 is accepted, while 101 throws.
		/// </summary>
		public int IntakeInPercentOfDailyQuantity
		{
			get
			{
				if( 	0 >		intakeInPercentOfDailyQuantity	
					|| 	100 <		intakeInPercentOfDailyQuantity
					)
					throw new DataValidatingException("\nIntakeInPercentOfDailyQuantity property not between 0 and 100.","IntakeFromBuffertank_IntakeInPercentOfDailyQuantity");

				return intakeInPercentOfDailyQuantity;
			}
			set
			{
				if( 0 > value || 100 < value)
					throw new DataValidatingException("\nIntakeInPercentOfDailyQuantity set value not between 0 and 100. Value was " + value + ".","IntakeFromBuffertank_IntakeInPercentOfDailyQuantity");

				intakeInPercentOfDailyQuantity = value;
			}
		}

		/// <summary>
		/// Range is 0 to 4 inclusive, the narrowest numeric range in this class. 4 is accepted,
		/// while 5 throws.
		/// </summary>
		public int IntakeNumber
		{
			get
			{
				if( 	0 >		intakeNumber	
					|| 	4 <		intakeNumber
					)
					throw new DataValidatingException("\nIntakeNumber property not between 0 and 4.","IntakeFromBuffertank_IntakeNumber");

				return intakeNumber;
			}
			set
			{
				if( 0 > value || 4 < value)
					throw new DataValidatingException("\nIntakeNumber set value not between 0 and 4. Value was " + value + ".","IntakeFromBuffertank_IntakeNumber");

				intakeNumber = value;
			}
		}

		/// <summary>
		/// Range is 0 to 100 inclusive, the same bounds as IntakeInPercentOfDailyQuantity.
		/// </summary>
		public  int MaxIntakeAtPen
		{
			get
			{
				if( 	0 >		maxIntakeAtPen	
					|| 	100 <		maxIntakeAtPen
					)
					throw new DataValidatingException("\nMaxIntakeAtPen property not between 0 and 100.","IntakeFromBuffertank_MaxIntakeAtPen");

				return maxIntakeAtPen;
			}
			set
			{
				if( 0 > value || 100 < value)
					throw new DataValidatingException("\nMaxIntakeAtPen set value not between 0 and 100. Value was " + value + ".","IntakeFromBuffertank_MaxIntakeAtPen");

				maxIntakeAtPen = value;
			}
		}

		/// <summary>
		/// Checked only against 0 to 999. Nothing here compares it with LastPenInIntakeCalcultion,
		/// so a first value of 500 and a last value of 10 are both accepted.
		/// </summary>
		public int FirstPenInIntakeCalculation
		{
			get
			{
				if( 	0 >		firstPenInIntakeCalculation	
					|| 	999 <		firstPenInIntakeCalculation
					)
					throw new DataValidatingException("\nFirstPenInIntakeCalculation property not between 0 and 999.","IntakeFromBuffertank_FirstPenInIntakeCalculation");

				return firstPenInIntakeCalculation;
			}
			set
			{
				if( 0 > value || 999 < value)
					throw new DataValidatingException("\nFirstPenInIntakeCalculation set value not between 0 and 999. Value was " + value + ".","IntakeFromBuffertank_FirstPenInIntakeCalculation");

				firstPenInIntakeCalculation = value;
			}
		}

		/// <summary>
		/// Range is 0 to 50 inclusive: 50 is accepted, while 51 throws.
		/// </summary>
		public  int Mixture	
		{	
			get
			{
				if( 	0 >		mixture	
					|| 	50 <		mixture
					)
					throw new DataValidatingException("\nMixture property not between 0 and 50.","IntakeFromBuffertank_Mixture");

				return mixture;
			}
			set
			{
				if( 0 > value || 50 < value)
					throw new DataValidatingException("\nMixture set value not between 0 and 50. Value was " + value + ".","IntakeFromBuffertank_Mixture");

				mixture = value;
			}
		}

		/// <summary>
		/// Same independent 0 to 999 check as FirstPenInIntakeCalculation, with no ordering check
		/// between the two.
		/// </summary>
		public int LastPenInIntakeCalcultion
		{
			get
			{
				if( 	0 >		lastPenInIntakeCalcultion	
					|| 	999 <		lastPenInIntakeCalcultion
					)
					throw new DataValidatingException("\nLastPenInIntakeCalcultion property not between 0 and 999.","IntakeFromBuffertank_LastPenInIntakeCalcultion");

				return lastPenInIntakeCalcultion;
			}
			set
			{
				if( 0 > value || 999 < value)
					throw new DataValidatingException("\nLastPenInIntakeCalcultion set value not between 0 and 999. Value was " + value + ".","IntakeFromBuffertank_LastPenInIntakeCalcultion");

				lastPenInIntakeCalcultion = value;
			}
		}

		/// <summary>
		/// Range is 0 to 5 inclusive, matching ReceiverScale.
		/// </summary>
		public int OtherScale
		{
			get
			{
				if( 0 > otherScale || 5 < otherScale )
					throw new DataValidatingException( "\nOtherScale property not between 0 and 5.",
						"IntakeFromBuffertank_OtherScale" );
				return otherScale;
			}
			set
			{
				if( 0 > value || 5 < value ) 
					throw new DataValidatingException( "\nOtherScale set value not between 0 and 5. Value was " + value + ".",
						"IntakeFromBuffertank_OtherScale" );
				otherScale = value;
			}
		}

		/// <summary>
		/// Range is 0 to 199 inclusive, matching ReceiverProcessControllerNo.
		/// </summary>
		public int ProcessControllerNo
		{
			get
			{
				if( 0 > processControllerNo || 199 < processControllerNo )
					throw new DataValidatingException( "\nProcessControllerNo property not between 0 and 199.",
						"IntakeFromBuffertank_ProcessControllerNo" );

				return processControllerNo;
			}
			set
			{
				if( 0 > value || 199 < value ) 
					throw new DataValidatingException( "\nProcessControllerNo set value not between 0 and 199. Value was " + value + ".",
						"IntakeFromBuffertank_ProcessControllerNo" );
				processControllerNo = value;
			}
		}

		/// <summary>
		/// Enum check on read and write. Because the field starts at MIDDLE, an instance that never
		/// had this property set reads back without throwing.
		/// </summary>
		public AgitatorSpeed RemoteDigitalAgitatorSpeed
		{
			get
			{
                if (!Enum.IsDefined(typeof(AgitatorSpeed), remoteDigitalAgitatorSpeed))
					throw new DataValidatingException( "\nRemoteDigitalAgitatorSpeed property not a valid enum. ", 
						"IntakeFromBuffertank_RemoteDigitalAgitatorSpeed" );
				return remoteDigitalAgitatorSpeed;
			}
			set
			{				
                if (!Enum.IsDefined(typeof(AgitatorSpeed), value))
					throw new DataValidatingException("\nRemoteDigitalAgitatorSpeed set value not a valid enum. Value was " + value + ".",
						"IntakeFromBuffertank_RemoteDigitalAgitatorSpeed" );

				remoteDigitalAgitatorSpeed = value;
			}
		}

		/// <summary>
		/// Range is 0 to 100 inclusive: 100 is accepted, while 101 throws.
		/// </summary>
		public int RemoteAnalogAgitatorSpeed
		{
			get
			{
				if( 0 > remoteAnalogAgitatorSpeed || 100 < remoteAnalogAgitatorSpeed )
					throw new DataValidatingException( "\nRemoteAnalogAgitatorSpeed property not between 0 and 100.",
						"IntakeFromBuffertank_RemoteAnalogAgitatorSpeed");
				return remoteAnalogAgitatorSpeed;
			}
			set
			{
				if( 0 > value || 100 < value )
					throw new DataValidatingException( "\nRemoteAnalogAgitatorSpeed set value not between 0 and 100. Value was " + value + ".",
						"IntakeFromBuffertank_RemoteAnalogAgitatorSpeed");
				remoteAnalogAgitatorSpeed = value;
			}
		}

		/// <summary>
		/// Range is 0 to 99 inclusive, the same bounds as MixComponent.
		/// </summary>
		public int IntakeAsComponentNo
		{
			get
			{
				if( 0 > intakeAsComponentNo || 99 < intakeAsComponentNo )
					throw new DataValidatingException( "\nIntakeAsComponentNo property not between 0 and 99.",
						"IntakeFromBuffertank_IntakeAsComponentNo");
				return intakeAsComponentNo;
			}
			set
			{
				if( 0 > value || 99 < value )
					throw new DataValidatingException( "\nIntakeAsComponentNo set value not between 0 and 99. Value was " + value + ".",
						"IntakeFromBuffertank_IntakeAsComponentNo");
				intakeAsComponentNo = value;
			}
		}

		/// <summary>
		/// Inclusive range is 0 to 99999.999. A negative quantity throws in both directions.
		/// </summary>
		public double IntakeQuantity
		{
			get
			{
				if( 0 > intakeQuantity || 99999.999 < intakeQuantity )
					throw new DataValidatingException( "\nIntakeQuantity property not between 0 and 99.999,999.",
						"IntakeFromBuffertank_IntakeQuantity");
				return intakeQuantity;
			}
			set
			{
				if( 0 > value || 99999.999 < value )
					throw new DataValidatingException( "\nIntakeQuantity set value not between 0 and 99.999,999. Value was " + value + ".",
						"IntakeFromBuffertank_IntakeQuantity");
				intakeQuantity = value;
			}
		}

		/// <summary>
		/// Same 0 to 99999.999 bounds as IntakeQuantity.
		/// </summary>
		public double AcceptableQuantityInKg
		{
			get
			{
				if( 0 > acceptableQuantityInKg || 99999.999 < acceptableQuantityInKg )
					throw new DataValidatingException( "\nAcceptableQuantityInKg property not between 0 and 99.999,999.",
						"IntakeFromBuffertank_AcceptableQuantityInKg");
				return acceptableQuantityInKg;
			}
			set
			{
				if( 0 > value || 99999.999 < value )
					throw new DataValidatingException( "\nAcceptableQuantityInKg set value not between 0 and 99.999,999. Value was " + value + ".",
						"IntakeFromBuffertank_AcceptableQuantityInKg");
				acceptableQuantityInKg = value;
			}
		}

		/// <summary>
		/// Enum check on read and write. The field starts at NONE, and an int cast to
		/// PREPARATIONTYPE that matches no member throws.
		/// </summary>
		public PREPARATIONTYPE Preparation
		{
			get
			{
                if (!Enum.IsDefined(typeof(PREPARATIONTYPE), preparation))
					throw new DataValidatingException( "\nPreparation property not a valid enum.",
						"IntakeFromBuffertank_Preparation" );
				return preparation;
			}
			set
			{
                if (!Enum.IsDefined(typeof(PREPARATIONTYPE), value))
					throw new DataValidatingException( "\nPreparation set value not a valid enum. Value was " + value + ".",
						"IntakeFromBuffertank_Preparation" );
				preparation = value;
			}
		}
		#region Methods
		/// <summary>
		/// Each argument is read through a getter, so every check runs twice: once on read and once
		/// in the typed constructor's setters. A field holding an invalid value makes clone throw
		/// instead of copying it. All copied values are ints, doubles, bools or enums, so the copy
		/// shares no mutable state with the source.
		/// </summary>
		public  override ProgramLine clone()
		{
			IntakeFromBuffertank r = new IntakeFromBuffertank(this.Id, this.Type, 
				this.StepNumber, this.ScaleId,
				this.DigitalAgitatorSpeed, this.AnalogAgitatorSpeed,
				this.FK_ProgramProcess_Number, this.IsActive,
				this.OtherScale, this.ProcessControllerNo, this.RemoteDigitalAgitatorSpeed,
				this.RemoteAnalogAgitatorSpeed, this.IntakeAsComponentNo, this.IntakeQuantity,
				this.AcceptableQuantityInKg, this.Preparation, 
				this.IntakeInPercentOfDailyQuantity, this.IntakeNumber, this.MaxIntakeAtPen,
				this.FirstPenInIntakeCalculation, this.Mixture, this.LastPenInIntakeCalcultion,
				this.AddQuantity, this.RegulationQuantity, this.IntakeType, this.IntakeMix,
				this.IsResidueFree, this.ReceiverScale, this.ReceiverProcessControllerNo,
				this.DecompositionOfRestQuantityTank, this.DecompositionOfRestQuantityPipes,
				this.CalculateWithRestQuantity, this.AmountTypeFromResidueTank,
				this.MaxIntakeFromResidueTank, this.MixComponent);

			return r;
		}

		#endregion

		/// <summary>
		///  Deserialization constructor
		/// </summary>
		public IntakeFromBuffertank(  SerializationInfo info, StreamingContext context )
		{
			// The field initializers above have already run when this body starts, so the helper
			// starts from those defaults.
			SerializationHelper.deserializeObject( info, this);
		}

		/// <summary>
		/// Serialization function
		/// </summary>
		public void GetObjectData ( SerializationInfo info, StreamingContext context )
		{
			
			// The formatter calls this method when serializing; it is the counterpart to the
			// constructor above and goes through the same helper.
			SerializationHelper.serializeObject( info, this);
		}
	}
}
