using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Programme line for a multiphase mix intake. Each numeric and enum property checks its range
	/// on set and again on get, and throws DataValidatingException either way. The three bool flags
	/// accept any value. Since clone() reads through the getters, a bad value in any field makes
	/// cloning fail.
	/// </summary>
	[Serializable()]
	public class MixIntakeMultiphase : ProgramLine, System.Runtime.Serialization.ISerializable
	{
		#region private members
		private int intakeInPercentOfDailyQuantity;
		private int maxIntakeAtPen;
		private int firstPenInIntakeCalculation;
		private int lastPenInIntakeCalcultion;
		private PREPARATIONTYPE preparationStart;
		private ADD_QUANTITY addQuantity;
		private double regulationQuantity;
		private INTAKE_TYPE intakeType;
		private int otherScale;
		private int processControllerNo;
		private bool calculateWithRestQuantity;
		private bool decompositionOfRestQuantityTank;
		private bool decompositionOfRestQuantityPipes;	
		#endregion
		#region Implementation of MixIntakeMultiphase
		/// <summary>
		/// Numeric fields start at 0, which lies inside every range below. Enum fields also start
		/// at 0, so their getters throw until set if 0 is not a defined member of that enum.
		/// </summary>
		public MixIntakeMultiphase () {}
	
		/// <summary>
		/// Constructor with parameters
		/// </summary>
		/// <param name="id">Original ID</param>
		/// <param name="type">Original type.</param>
		/// <param name="stepNumber">Throws DataValidatingException if not ok. </param>
		/// <param name="scaleId">Throws DataValidatingException if not ok.</param>
		/// <param name="digitalAgitatorSpeed">Agitator setting, no validation</param>
		/// <param name="analogAgitatorSpeed">Throws DataValidatingException if not ok.</param>
		/// <param name="fK_ProgramProcess_Number">Throws DataValidatingException if not ok.</param>
		/// <param name="isActive">Throws DataValidatingException if not ok.</param>
		/// <param name="intakeInPercentOfDailyQuantity">Throws DataValidatingException if not ok.</param>
		/// <param name="maxIntakeAtPen">Throws DataValidatingException if not ok.</param>
		/// <param name="firstPenInIntakeCalculation">Throws DataValidatingException if not ok.</param>
		/// <param name="lastPenInIntakeCalcultion">Throws DataValidatingException if not ok.</param>
		/// <param name="preparationStart">Throws DataValidatingException if not ok.</param>
		/// <param name="addQuantity">Throws DataValidatingException if not ok.</param>
		/// <param name="regulationQuantity">Throws DataValidatingException if not ok.</param>
		/// <param name="intakeType">Throws DataValidatingException if not ok.</param>
		/// <param name="otherScale">Throws DataValidatingException if not ok.</param>
		/// <param name="processControllerNo">Throws DataValidatingException if not ok.</param>
		/// <param name="calculateWithRestQuantity">Flag, no validation.</param>
		/// <param name="decompositionOfRestQuantityTank">Flag, no validation.</param>
		/// <param name="decompositionOfRestQuantityPipes">Flag, no validation.</param>
		public MixIntakeMultiphase(
			int id, 
			int type, 
			int stepNumber, 
			int scaleId, 
			int digitalAgitatorSpeed, 
			int analogAgitatorSpeed, 
			int fK_ProgramProcess_Number, 
			int isActive,
			int intakeInPercentOfDailyQuantity,
			int maxIntakeAtPen,
			int firstPenInIntakeCalculation,
			int lastPenInIntakeCalcultion,
			int preparationStart,
			int addQuantity,
			double regulationQuantity,
			int intakeType,
			int otherScale,
			int processControllerNo,
			int calculateWithRestQuantity, 
			int decompositionOfRestQuantityTank,
			int decompositionOfRestQuantityPipes
		) 
		{
			// Values go through the validating setters in this order, so the first out-of-range
			// argument throws DataValidatingException and no object is returned.
			Id = id;
			Type = (ProgramLineType)type;
			StepNumber=stepNumber;
			ScaleId =scaleId;
			DigitalAgitatorSpeed = (AgitatorSpeed)digitalAgitatorSpeed;
			AnalogAgitatorSpeed = analogAgitatorSpeed;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;	
			IsActive = isActive;
			IntakeInPercentOfDailyQuantity=intakeInPercentOfDailyQuantity;
			MaxIntakeAtPen = maxIntakeAtPen;
			FirstPenInIntakeCalculation = firstPenInIntakeCalculation;
			LastPenInIntakeCalcultion = lastPenInIntakeCalcultion;
			// The int-to-enum cast does not validate; an undefined number is caught by the
			// setter's Enum.IsDefined check instead.
			PreparationStart = (PREPARATIONTYPE)preparationStart;
			AddQuantity =(ADD_QUANTITY)addQuantity;
			RegulationQuantity = regulationQuantity;
			IntakeType =(INTAKE_TYPE)intakeType;
			OtherScale = otherScale;
			ProcessControllerNo = processControllerNo;
			// Convert.ToBoolean treats 0 as false and any other int as true, so 1 and 2 both give
			// true.
			CalculateWithRestQuantity= Convert.ToBoolean(calculateWithRestQuantity);
			DecompositionOfRestQuantityTank = Convert.ToBoolean(decompositionOfRestQuantityTank);
			DecompositionOfRestQuantityPipes = Convert.ToBoolean(decompositionOfRestQuantityPipes);
		}

		/// <summary>
		/// Constructor with parameters
		/// </summary>
		/// <param name="id">Original ID</param>
		/// <param name="type">Original type.</param>
		/// <param name="stepNumber">Throws DataValidatingException if not ok. </param>
		/// <param name="scaleId">Throws DataValidatingException if not ok.</param>
		/// <param name="digitalAgitatorSpeed">Agitator setting, no validation</param>
		/// <param name="analogAgitatorSpeed">Throws DataValidatingException if not ok.</param>
		/// <param name="fK_ProgramProcess_Number">Throws DataValidatingException if not ok.</param>
		/// <param name="isActive">Throws DataValidatingException if not ok.</param>
		/// <param name="intakeInPercentOfDailyQuantity">Throws DataValidatingException if not ok.</param>
		/// <param name="maxIntakeAtPen">Throws DataValidatingException if not ok.</param>
		/// <param name="firstPenInIntakeCalculation">Throws DataValidatingException if not ok.</param>
		/// <param name="lastPenInIntakeCalcultion">Throws DataValidatingException if not ok.</param>
		/// <param name="preparationStart">Throws DataValidatingException if not ok.</param>
		/// <param name="addQuantity">Throws DataValidatingException if not ok.</param>
		/// <param name="regulationQuantity">Throws DataValidatingException if not ok.</param>
		/// <param name="intakeType">Throws DataValidatingException if not ok.</param>
		/// <param name="otherScale">Throws DataValidatingException if not ok.</param>
		/// <param name="processControllerNo">Throws DataValidatingException if not ok.</param>
		/// <param name="calculateWithRestQuantity">Flag, no validation.</param>
		/// <param name="decompositionOfRestQuantityTank">Flag, no validation.</param>
		/// <param name="decompositionOfRestQuantityPipes">Flag, no validation.</param>
		public MixIntakeMultiphase(
			int id, 
			ProgramLineType type, 
			int stepNumber, 
			int scaleId, 
			AgitatorSpeed digitalAgitatorSpeed, 
			int analogAgitatorSpeed, 
			int fK_ProgramProcess_Number,	
			int isActive,
			int intakeInPercentOfDailyQuantity,
			int maxIntakeAtPen,
			int firstPenInIntakeCalculation,
			int lastPenInIntakeCalcultion,
			PREPARATIONTYPE preparationStart,	
			ADD_QUANTITY addQuantity,
			double regulationQuantity,
			INTAKE_TYPE intakeType,
			int otherScale,
			int processControllerNo,
			bool calculateWithRestQuantity,	
			bool decompositionOfRestQuantityTank,
			bool decompositionOfRestQuantityPipes
	
		) 
		{
			// Overload taking typed values, used by clone(). It validates the same way as the int
			// overload.
			Id=id;
			Type=type;
			StepNumber=stepNumber;
			ScaleId =scaleId;
			DigitalAgitatorSpeed=digitalAgitatorSpeed;
			AnalogAgitatorSpeed = analogAgitatorSpeed;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;	
			IsActive = isActive;
			IntakeInPercentOfDailyQuantity = intakeInPercentOfDailyQuantity;
			MaxIntakeAtPen = maxIntakeAtPen;
			FirstPenInIntakeCalculation = firstPenInIntakeCalculation;
			LastPenInIntakeCalcultion = lastPenInIntakeCalcultion;
			PreparationStart =preparationStart;
			AddQuantity = addQuantity;
			RegulationQuantity = regulationQuantity;
			IntakeType = intakeType;
			OtherScale = otherScale;
			ProcessControllerNo = processControllerNo;
			CalculateWithRestQuantity = calculateWithRestQuantity;
			DecompositionOfRestQuantityTank = decompositionOfRestQuantityTank;
			DecompositionOfRestQuantityPipes = decompositionOfRestQuantityPipes;
		}
		#endregion
		
		#region Public propertie
		/// <summary>
		/// IntakeInPercentOfDailyQuantity value between 0 and 100
		/// </summary>
		public int IntakeInPercentOfDailyQuantity{
			get{
				// The getter repeats the setter's check, so a value that reached the field by any
				// other path is reported on read instead of being passed on.
				if (0>intakeInPercentOfDailyQuantity || intakeInPercentOfDailyQuantity >100)
					throw new DataValidatingException("\nIntakeInPercentOfDailyQuantity property not between 0 and 100.","MixIntakeMultiphase_IntakeInPercentOfDailyQuantity");
				return intakeInPercentOfDailyQuantity;
			}
			set{
				// Both ends are inclusive: 0 and 100 are accepted, while -1 and 101 throw.
				if (0>value || value >100)
					throw new DataValidatingException("\nIntakeInPercentOfDailyQuantity set value not between 0 and 100. Value was "+value+".","MixIntakeMultiphase_IntakeInPercentOfDailyQuantity");
				intakeInPercentOfDailyQuantity=value;
			}
		}	
		
		/// <summary>
		///  MaxIntakeAtPen value between 0 and 99;
		/// </summary>
		public int MaxIntakeAtPen {
			get{
				if (0>maxIntakeAtPen || maxIntakeAtPen > 99)
					throw new DataValidatingException("\nMaxIntakeAtPen property not between 0 and 99.","MixIntakeMultiphase_MaxIntakeAtPen");
				return maxIntakeAtPen;}
			set{
				if (0>value || value > 99)
					throw new DataValidatingException("\nMaxIntakeAtPen set value not between 0 and 99. Value was "+value+".","MixIntakeMultiphase_MaxIntakeAtPen");
				maxIntakeAtPen = value;}
		}

		/// <summary>
		///  FirstPenInIntakeCalculation value between 0 and 999;
		/// </summary>
		public int FirstPenInIntakeCalculation {
			get{
				if (0>firstPenInIntakeCalculation || firstPenInIntakeCalculation > 999)
					throw new DataValidatingException("\nFirstPenInIntakeCalculation property not between 0 and 999.","MixIntakeMultiphase_FirstPenInIntakeCalculation");
				return firstPenInIntakeCalculation;}
			set{
				// Each pen number is range-checked on its own. First and last are not compared
				// here, so first may exceed last.
				if (0>value || value > 999)
					throw new DataValidatingException("\nFirstPenInIntakeCalculation set value not between 0 and 999. Value was "+value+".","MixIntakeMultiphase_FirstPenInIntakeCalculation");
				firstPenInIntakeCalculation = value;}				
		}
		/// <summary>
		///  LastPenInIntakeCalcultion value between 0 and 999;
		/// </summary>
		public int LastPenInIntakeCalcultion {
			get{
				if (0>lastPenInIntakeCalcultion || lastPenInIntakeCalcultion > 999)
					throw new DataValidatingException("\nLastPenInIntakeCalcultion property not between 0 and 999.","MixIntakeMultiphase_LastPenInIntakeCalcultion");
				return lastPenInIntakeCalcultion;}
			set{
				if (0>value || value > 999)
					throw new DataValidatingException("\nLastPenInIntakeCalcultion set value not between 0 and 999. Value was "+value+".","MixIntakeMultiphase_LastPenInIntakeCalcultion");
				lastPenInIntakeCalcultion = value;}							
		}
		/// <summary>
		/// Gets or sets PreparationStart. PreparationStart can only contain a PREPARATIONTYPE enum value
		/// </summary>
		public PREPARATIONTYPE PreparationStart {
			get{
				// Enum.IsDefined accepts only an exact named member, so a cast from an unknown
				// int, or a combination of members that has no name of its own, throws here.
				if (!Enum.IsDefined(typeof(PREPARATIONTYPE), preparationStart))
					throw new DataValidatingException("\nPreparationStart property not a valid enum.", "MixIntakeMultiphase_PreparationStart");
				return preparationStart;}
			set{
				if (!Enum.IsDefined(typeof(PREPARATIONTYPE), value))
					throw new DataValidatingException("\nPreparationStart set value not a valid enum. Value was "+value+".", "MixIntakeMultiphase_PreparationStart");
				preparationStart = value;}				
		}

		/// <summary>
		/// AddQuantity can only contain a ADD_QUANTITY enum value
		/// </summary>
		public ADD_QUANTITY AddQuantity {
			get{
				if (!Enum.IsDefined(typeof(ADD_QUANTITY), addQuantity))
					throw new DataValidatingException("\nAddQuantity property not a valid enum.", "MixIntakeMultiphase_AddQuantity");
				return addQuantity;}
			set{
				if (!Enum.IsDefined(typeof(ADD_QUANTITY), value))
					throw new DataValidatingException("\nAddQuantity set value not a valid enum. Value was "+value+".", "MixIntakeMultiphase_AddQuantity");
				addQuantity = value;}				
		}
		/// <summary>
		/// RegulationQuantity value between 0 and 99.999,999
		/// </summary>
		public double RegulationQuantity {
			get{
				// The limit 99999.999 is what the messages write as 99.999,999, with dot grouping
				// thousands and comma before the decimals. Both ends are inclusive.
				if (0>regulationQuantity || regulationQuantity>99999.999)
					throw new DataValidatingException("\nRegulationQuantity property not between 0 and 99.999,999.","MixIntakeMultiphase_RegulationQuantity");
				return regulationQuantity;}
			set{
				if (0>value || value>99999.999)
					throw new DataValidatingException("\nRegulationQuantity set value not between 0 and 99.999,999. Value was "+value+".","MixIntakeMultiphase_RegulationQuantity");
				regulationQuantity = value;}				
		}
		/// <summary>
		/// Gets or sets IntakeType. IntakeType can only contain a INTAKE_TYPE enum value
		/// </summary>
		public INTAKE_TYPE IntakeType {
			get{
				if (!Enum.IsDefined(typeof(INTAKE_TYPE), intakeType))
					throw new DataValidatingException("\nIntakeType property not a valid enum.", "MixIntakeMultiphase_IntakeType");
				return intakeType;}
			set{
				if (!Enum.IsDefined(typeof(INTAKE_TYPE), value))
					throw new DataValidatingException("\nIntakeType set value not a valid enum. Value was "+value+".", "MixIntakeMultiphase_IntakeType");
				intakeType = value;}				
		}
		/// <summary>
		/// OtherScale value between 0 and 5
		/// </summary>
		public int OtherScale {
			get{
				if (0>otherScale || otherScale > 5)
					throw new DataValidatingException("\nOtherScale property not between 0 and 5.","MixIntakeMultiphase_OtherScale");
				return otherScale;}
			set{
				if (0>value || value > 5)
					throw new DataValidatingException("\nOtherScale set value not between 0 and 5. Value was "+value+".","MixIntakeMultiphase_OtherScale");
				otherScale = value;}							
		}
		/// <summary>
		/// ProcessControllerNo value between 0 and 10
		/// </summary>
		public int ProcessControllerNo {
			get{
				if (0>processControllerNo || processControllerNo > 10)
					throw new DataValidatingException("\nProcessControllerNo property not between 0 and 10.","MixIntakeMultiphase_ProcessControllerNo");
				return processControllerNo;}
			set{
				if (0>value || value > 10)
					throw new DataValidatingException("\nProcessControllerNo set value not between 0 and 10. Value was "+value+".","MixIntakeMultiphase_ProcessControllerNo");
				processControllerNo = value;}				
		}
		/// <summary>
		/// CalculateWithRestQuantity flag
		/// </summary>
		public bool CalculateWithRestQuantity {
			get{return calculateWithRestQuantity;}
			set{calculateWithRestQuantity=value;}
		}
		/// <summary>
		/// DecompositionOfRestQuantityTank flag
		/// </summary>
		public bool DecompositionOfRestQuantityTank {
			get{return decompositionOfRestQuantityTank;}
			set{decompositionOfRestQuantityTank=value;}
		}
		/// <summary>
		/// DecompositionOfRestQuantityPipes flag
		/// </summary>
		public bool DecompositionOfRestQuantityPipes {
			get{return decompositionOfRestQuantityPipes;}
			set{decompositionOfRestQuantityPipes=value;}
		}
		#endregion

		#region Overrided functions
		
		/// <summary>
		/// Reads every property through its getter and passes the values to the typed constructor,
		/// whose setters check them again. An invalid value in any field therefore throws
		/// DataValidatingException rather than being copied. The fields declared in this class are
		/// all value types, so the copy shares none of them with the original.
		/// </summary>
		public override ProgramLine clone()
		{
			MixIntakeMultiphase mixInEntry = new MixIntakeMultiphase(
				Id, 
				Type, 
				StepNumber,
				ScaleId, 
				DigitalAgitatorSpeed, 
				AnalogAgitatorSpeed, 
				FK_ProgramProcess_Number, 
				IsActive,
				IntakeInPercentOfDailyQuantity,
				MaxIntakeAtPen,
				FirstPenInIntakeCalculation,
				LastPenInIntakeCalcultion,
				PreparationStart,
				AddQuantity,
				RegulationQuantity,
				IntakeType,
				OtherScale,
				ProcessControllerNo,
				CalculateWithRestQuantity,
				DecompositionOfRestQuantityTank,
				DecompositionOfRestQuantityPipes				
				);
			return mixInEntry;
		}
		/// <summary>
		/// Constructor used for deserializing object in .Net Remoting. Must be implemented if ISerializable interface is implemented.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>	
		public MixIntakeMultiphase(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {		
			// Whatever values this call restores, the getters still check each field on its first
			// read.
			SerializationHelper.deserializeObject(info, this);
		}		
		/// <summary>
		/// Is responsible for serializing the object.  This object is needed in .Net Remoting. Must be implemented if ISerializable interface is implemented.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>		
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {

			SerializationHelper.serializeObject(info, this);
		}		
		#endregion
	}
}
