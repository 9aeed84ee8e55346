/*
 * Carries the persisted state of one program line: a tuple state and a line type, the process,
 * step and scale numbers, a transfer id, and fixed banks of generic slots. The banks hold fifteen
 * ints, fifteen doubles, five strings, ten bools and five longs. Enum and range-checked properties
 * validate in both setter and getter and throw DataValidatingException on bad values; the slots
 * accept anything, except that strings lose their apostrophes. The int-coded constructor turns
 * 0/non-zero columns into bools and int codes into enums, while the typed constructor takes values
 * already in property form and is the one clone uses. Serialization is delegated to
 * SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class PersistentProgramLineState : ISerializable
	{
		/// <summary>
		/// Backing fields for the enum and range-checked properties; they are validated only when
		/// accessed through the properties below.
		/// </summary>
		PERSISTENT_PROGRAMLINE_TUPLE_STATE tupleState;
		ProgramLineType programLineType;
		/// <summary>
		/// Unlike its neighbours, state has no range check and takes any int.
		/// </summary>
		int state;
		int programProcessNumber;
		int stepNumber;
		int scaleId;
		long transferId;
		/// <summary>
		/// The string slots start as empty strings rather than null, so String1 to String5 return
		/// empty text until they are set.
		/// </summary>
		string string1="";
		string string2="";
		string string3="";
		string string4="";
		string string5="";
		/// <summary>
		/// First slot bank. The constructors and clone take Int1 to Int10, Double1 to Double10,
		/// String1 to String5, Bool1 to Bool5 and Long1 to Long5, in that order, before the second
		/// bank.
		/// </summary>
		int int1;
		int int2;
		int int3;
		int int4;
		int int5;
		int int6;
		int int7;
		int int8;
		int int9;
		int int10;
		double double1;
		double double2;
		double double3;
		double double4;
		double double5;
		double double6;
		double double7;
		double double8;
		double double9;
		double double10;
		bool bool1;
		bool bool2;
		bool bool3;
		bool bool4;
		bool bool5;
		long long1;
		long long2;
		long long3;
		long long4;
		long long5;

		/// <summary>
		/// Second slot bank. In every long parameter list these come after Long5 and before
		/// TransferId, not next to the first bank of the same type.
		/// </summary>
		int int11;
		int int12;
		int int13;
		int int14;
		int int15;
		double double11;
		double double12;
		double double13;
		double double14;
		double double15;
		bool bool6;
		bool bool7;
		bool bool8;
		bool bool9;
		bool bool10;

		/// <summary>
		/// Leaves every field at its default: numbers 0, bools false, strings empty. Zero is inside
		/// each range check, but the enum getters throw if zero is not a defined member.
		/// </summary>
		public PersistentProgramLineState()
		{
		}

		/// <summary>
		/// Fills only the header fields through the validating setters; all slots and TransferId
		/// keep their defaults.
		/// </summary>
		public PersistentProgramLineState(
			PERSISTENT_PROGRAMLINE_TUPLE_STATE dbTupleState, 
			ProgramLineType dbProgramLineType, 
			int dbState, 
			int dbProgramProcessNumber, 
			int dbStepNumber,
			int dbScaleId
			)
		{
			this.TupleState = dbTupleState; 
			this.ProgramLineType = dbProgramLineType; 
			this.State = dbState;
			this.ProgramProcessNumber = dbProgramProcessNumber;
			this.StepNumber = dbStepNumber;
			this.ScaleId = dbScaleId;
		}

		/// <summary>
		/// Builds the object from integer-coded columns, with enums arriving as int codes and bools
		/// as ints. Setters run in the order written, so the first invalid value throws and no
		/// object is returned.
		/// </summary>
		public PersistentProgramLineState(
			int dbTupleState, 
			int dbProgramLineType, 
			int dbState, 
			int dbProgramProcessNumber, 
			int dbStepNumber,
			int dbScaleId, 
			int dbInt1, 
			int dbInt2, 
			int dbInt3, 
			int dbInt4, 
			int dbInt5, 
			int dbInt6, 
			int dbInt7, 
			int dbInt8, 
			int dbInt9, 
			int dbInt10, 
			double dbDouble1, 
			double dbDouble2, 
			double dbDouble3, 
			double dbDouble4, 
			double dbDouble5, 
			double dbDouble6, 
			double dbDouble7, 
			double dbDouble8, 
			double dbDouble9, 
			double dbDouble10,
			string dbString1, 
			string dbString2, 
			string dbString3, 
			string dbString4, 
			string dbString5, 
			int dbBool1, 
			int dbBool2,
			int dbBool3, 
			int dbBool4, 
			int dbBool5, 
			long dbLong1, 
			long dbLong2, 
			long dbLong3, 
			long dbLong4, 
			long dbLong5,
			int dbInt11, 
			int dbInt12, 
			int dbInt13, 
			int dbInt14, 
			int dbInt15, 
			double dbDouble11, 
			double dbDouble12, 
			double dbDouble13, 
			double dbDouble14, 
			double dbDouble15,
			int dbBool6, 
			int dbBool7,
			int dbBool8, 
			int dbBool9, 
			int dbBool10,
			long dbTransferId
			)
		{
			// The cast itself accepts any int; the TupleState and ProgramLineType setters reject
			// codes that are not defined members.
			TupleState = (PERSISTENT_PROGRAMLINE_TUPLE_STATE)dbTupleState; 
			ProgramLineType = (ProgramLineType)dbProgramLineType; 
			State = dbState;
			ProgramProcessNumber = dbProgramProcessNumber;
			StepNumber = dbStepNumber;
			ScaleId = dbScaleId;
			Int1 = dbInt1;
			Int2 = dbInt2;
			Int3 = dbInt3;
			Int4 = dbInt4;
			Int5 = dbInt5;
			Int6 = dbInt6;
			Int7 = dbInt7;
			Int8 = dbInt8;
			Int9 = dbInt9;
			Int10 = dbInt10;
			Int11 = dbInt11;
			Int12 = dbInt12;
			Int13 = dbInt13;
			Int14 = dbInt14;
			Int15 = dbInt15;
			Double1 = dbDouble1;
			Double2 = dbDouble2;
			Double3 = dbDouble3;
			Double4 = dbDouble4;
			Double5 = dbDouble5;
			Double6 = dbDouble6;
			Double7 = dbDouble7;
			Double8 = dbDouble8;
			Double9 = dbDouble9;
			Double10 = dbDouble10;
			Double11 = dbDouble11;
			Double12 = dbDouble12;
			Double13 = dbDouble13;
			Double14 = dbDouble14;
			Double15 = dbDouble15;
			// Each string setter calls Replace on its value, so passing null here throws
			// NullReferenceException.
			String1 = dbString1;
			String2 = dbString2;
			String3 = dbString3;
			String4 = dbString4;
			String5 = dbString5;
			// Only 0 maps to false; any other value, such as 1, -1 or 2, maps to true.
			if (dbBool1 == 0)
				Bool1 = false;
			else
				Bool1 = true;
			if (dbBool2 == 0)
				Bool2 = false;
			else
				Bool2 = true;
			if (dbBool3 == 0)
				Bool3 = false;
			else
				Bool3 = true;
			if (dbBool4 == 0)
				Bool4 = false;
			else
				Bool4 = true;
			if (dbBool5 == 0)
				Bool5 = false;
			else
				Bool5 = true;
			if (dbBool6 == 0)
				Bool6 = false;
			else
				Bool6 = true;
			if (dbBool7 == 0)
				Bool7 = false;
			else
				Bool7 = true;
			if (dbBool8 == 0)
				Bool8 = false;
			else
				Bool8 = true;
			if (dbBool9 == 0)
				Bool9 = false;
			else
				Bool9 = true;
			if (dbBool10 == 0)
				Bool10 = false;
			else
				Bool10 = true;
			Long1 = dbLong1;
			Long2 = dbLong2;
			Long3 = dbLong3;
			Long4 = dbLong4;
			Long5 = dbLong5;
			TransferId = dbTransferId;
		}
		
		/// <summary>
		/// Takes each value in its property type, so no int-to-enum or int-to-bool conversion
		/// happens; clone relies on this overload. The parameter order matches the int-coded
		/// overload, with the second slot bank after Long5.
		/// </summary>
		public PersistentProgramLineState(
			PERSISTENT_PROGRAMLINE_TUPLE_STATE dbTupleState, 
			ProgramLineType dbProgramLineType, 
			int dbState, 
			int dbProgramProcessNumber, 
			int dbStepNumber, 
			int dbScaleId, 
			int dbInt1, 
			int dbInt2, 
			int dbInt3, 
			int dbInt4, 
			int dbInt5,
			int dbInt6, 
			int dbInt7, 
			int dbInt8, 
			int dbInt9, 
			int dbInt10, 
			double dbDouble1, 
			double dbDouble2, 
			double dbDouble3, 
			double dbDouble4, 
			double dbDouble5, 
			double dbDouble6, 
			double dbDouble7, 
			double dbDouble8, 
			double dbDouble9, 
			double dbDouble10, 
			string dbString1, 
			string dbString2, 
			string dbString3, 
			string dbString4, 
			string dbString5,
			bool dbBool1, 
			bool dbBool2, 
			bool dbBool3, 
			bool dbBool4, 
			bool dbBool5, 
			long dbLong1, 
			long dbLong2, 
			long dbLong3, 
			long dbLong4, 
			long dbLong5,
			int dbInt11, 
			int dbInt12, 
			int dbInt13, 
			int dbInt14, 
			int dbInt15, 
			double dbDouble11, 
			double dbDouble12, 
			double dbDouble13, 
			double dbDouble14, 
			double dbDouble15,
			bool dbBool6, 
			bool dbBool7, 
			bool dbBool8, 
			bool dbBool9, 
			bool dbBool10,
			long dbTransferId
			)
		{
			TupleState = dbTupleState; 
			ProgramLineType = dbProgramLineType; 
			State = dbState;
			ProgramProcessNumber = dbProgramProcessNumber;
			StepNumber = dbStepNumber;
			ScaleId = dbScaleId;
			Int1 = dbInt1;
			Int2 = dbInt2;
			Int3 = dbInt3;
			Int4 = dbInt4;
			Int5 = dbInt5;
			Int6 = dbInt6;
			Int7 = dbInt7;
			Int8 = dbInt8;
			Int9 = dbInt9;
			Int10 = dbInt10;
			Int11 = dbInt11;
			Int12 = dbInt12;
			Int13 = dbInt13;
			Int14 = dbInt14;
			Int15 = dbInt15;
			Double1 = dbDouble1;
			Double2 = dbDouble2;
			Double3 = dbDouble3;
			Double4 = dbDouble4;
			Double5 = dbDouble5;
			Double6 = dbDouble6;
			Double7 = dbDouble7;
			Double8 = dbDouble8;
			Double9 = dbDouble9;
			Double10 = dbDouble10;
			Double11 = dbDouble11;
			Double12 = dbDouble12;
			Double13 = dbDouble13;
			Double14 = dbDouble14;
			Double15 = dbDouble15;
			String1 = dbString1;
			String2 = dbString2;
			String3 = dbString3;
			String4 = dbString4;
			String5 = dbString5;
			Bool1 = dbBool1;
			Bool2 = dbBool2;
			Bool3 = dbBool3;
			Bool4 = dbBool4;
			Bool5 = dbBool5;
			Bool6 = dbBool6;
			Bool7 = dbBool7;
			Bool8 = dbBool8;
			Bool9 = dbBool9;
			Bool10 = dbBool10;
			Long1 = dbLong1;
			Long2 = dbLong2;
			Long3 = dbLong3;
			Long4 = dbLong4;
			Long5 = dbLong5;
			TransferId = dbTransferId;
		}

		
		/// <summary>
		/// Both accessors call Enum.IsDefined, so an undefined value cannot be stored through the
		/// setter, and one that reached the field another way throws on read.
		/// </summary>
		public PERSISTENT_PROGRAMLINE_TUPLE_STATE TupleState
		{
			get{ if(!Enum.IsDefined(typeof(PERSISTENT_PROGRAMLINE_TUPLE_STATE), tupleState))
					 throw new DataValidatingException("\nTupleState property not a valid enum. ", "PersistentProgramLineState_TupleState");
				else
				return tupleState; }
			set{ if(!Enum.IsDefined(typeof(PERSISTENT_PROGRAMLINE_TUPLE_STATE), value))
					 throw new DataValidatingException("\nTupleState set value not a valid enum. Value was "+value+".", "PersistentProgramLineState_TupleState");
				else
				tupleState = value; }
		}

		public ProgramLineType ProgramLineType
		{
			get{ if(!Enum.IsDefined(typeof(ProgramLineType), programLineType))
					 throw new DataValidatingException("\nProgramLineType property not a valid enum. ", "PersistentProgramLineState_ProgramLineType");
				else
				return programLineType; }
			set{ if(!Enum.IsDefined(typeof(ProgramLineType), value))
					 throw new DataValidatingException("\nProgramLineType set value not a valid enum. Value was "+value+".", "PersistentProgramLineState_ProgramLineType");
				else
				programLineType = value; }
		}

		/// <summary>
		/// No validation: any int is stored and returned unchanged.
		/// </summary>
		public int State
		{
			get{ return state; }
			set{ state = value; }
		}

        /// <summary>
        /// -1 is accepted alongside 0 to 99. For example, -1 and 99 pass while -2 and 100 throw, on
        /// read as well as on write.
        /// </summary>
        public int ProgramProcessNumber
        {
            get
            {
                if (-1 > programProcessNumber || programProcessNumber > 99)
                    throw new DataValidatingException("\nProgramProcessNumber property not between -1 and 99.", "PersistentProgramLineState_ProgramProcessNumber");
                else
                    return programProcessNumber;
            }
            set
            {
                if (-1 > value || value > 99)
                    throw new DataValidatingException("\nProgramProcessNumber set value not between -1 and 99. Value was " + value + ".", "PersistentProgramLineState_ProgramProcessNumber");
                else
                    programProcessNumber = value;
            }
        }

        /// <summary>
        /// Same pattern with the range -1 to 25: -1 and 25 pass, 26 throws.
        /// </summary>
        public int StepNumber
        {
            get
            {
                if (-1 > stepNumber || stepNumber > 25)
                    throw new DataValidatingException("\nStepNumber property not between -1 and 25.", "PersistentProgramLineState_StepNumber");
                else
                    return stepNumber;
            }
            set
            {
                if (-1 > value || value > 25)
                    throw new DataValidatingException("\nStepNumber set value not between -1 and 25. Value was " + value + ".", "PersistentProgramLineState_StepNumber");
                else
                    stepNumber = value;
            }
        }

        /// <summary>
        /// The check admits -1 through 5; -2 or 6 throws, on read as well as on write.
        /// </summary>
        public int ScaleId
        {
            get
            {
                if (-1 > scaleId || scaleId > 5)
                    throw new DataValidatingException("\nScaleId property not between 0 and 5.", "PersistentProgramLineState_ScaleId");
                else
                    return scaleId;
            }
            set
            {
                if (-1 > value || value > 5)
                    throw new DataValidatingException("\nScaleId set value not between 0 and 5. Value was " + value + ".", "PersistentProgramLineState_ScaleId");
                else
                    scaleId = value;
            }
        }

        /// <summary>
        /// Not range-checked; any long is kept.
        /// </summary>
        public long TransferId
        {
            get { return transferId; }
            set { transferId = value; }
        }

		/// <summary>
		/// The numbered slots carry no checks and no meaning here; any value of the type is stored
		/// and returned as is.
		/// </summary>
		public int Int1
		{
			get{ return int1; }
			set{ int1 = value; }
		}
		
		public int Int2
		{
			get{ return int2; }
			set{ int2 = value; }
		}
		
		public int Int3
		{
			get{ return int3; }
			set{ int3 = value; }
		}
		
		public int Int4
		{
			get{ return int4; }
			set{ int4 = value; }
		}
		
		public int Int5
		{
			get{ return int5; }
			set{ int5 = value; }
		}
		
		public int Int6
		{
			get{ return int6; }
			set{ int6 = value; }
		}
		
		public int Int7
		{
			get{ return int7; }
			set{ int7 = value; }
		}
		
		public int Int8
		{
			get{ return int8; }
			set{ int8 = value; }
		}
		
		public int Int9
		{
			get{ return int9; }
			set{ int9 = value; }
		}
		
		public int Int10
		{
			get{ return int10; }
			set{ int10 = value; }
		}

		public int Int11
		{
			get{ return int11; }
			set{ int11 = value; }
		}
		
		public int Int12
		{
			get{ return int12; }
			set{ int12 = value; }
		}
		
		public int Int13
		{
			get{ return int13; }
			set{ int13 = value; }
		}
		
		public int Int14
		{
			get{ return int14; }
			set{ int14 = value; }
		}
		
		public int Int15
		{
			get{ return int15; }
			set{ int15 = value; }
		}

		public double Double1
		{
			get{ return double1; }
			set{ double1 = value; }
		}
		
		public double Double2
		{
			get{ return double2; }
			set{ double2 = value; }
		}
		
		public double Double3
		{
			get{ return double3; }
			set{ double3 = value; }
		}
		
		public double Double4
		{
			get{ return double4; }
			set{ double4 = value; }
		}
		
		public double Double5
		{
			get{ return double5; }
			set{ double5 = value; }
		}
		
		public double Double6
		{
			get{ return double6; }
			set{ double6 = value; }
		}
		
		public double Double7
		{
			get{ return double7; }
			set{ double7 = value; }
		}
		
		public double Double8
		{
			get{ return double8; }
			set{ double8 = value; }
		}
		
		public double Double9
		{
			get{ return double9; }
			set{ double9 = value; }
		}
		
		public double Double10
		{
			get{ return double10; }
			set{ double10 = value; }
		}

		public double Double11
		{
			get{ return double11; }
			set{ double11 = value; }
		}
		
		public double Double12
		{
			get{ return double12; }
			set{ double12 = value; }
		}
		
		public double Double13
		{
			get{ return double13; }
			set{ double13 = value; }
		}
		
		public double Double14
		{
			get{ return double14; }
			set{ double14 = value; }
		}
		
		public double Double15
		{
			get{ return double15; }
			set{ double15 = value; }
		}

		public string String1
		{
			get{ return string1; }
			// Every apostrophe is removed before storing, e.g. it's becomes its, so the getter
			// returns the stripped text. A null value throws on Replace before the field changes.
			set{ value=value.Replace("'", "");
				string1 = value; }
		}
		
		public string String2
		{
			get{ return string2; }
			set{ value=value.Replace("'", "");
				string2 = value; }
		}
		
		public string String3
		{
			get{ return string3; }
			set{ value=value.Replace("'", "");
				string3 = value; }
		}
		
		public string String4
		{
			get{ return string4; }
			set{ value=value.Replace("'", "");
				string4 = value; }
		}
		
		public string String5
		{
			get{ return string5; }
			set{ value=value.Replace("'", "");
				string5 = value; }
		}
		
		/// <summary>
		/// Plain bool slots; conversion from 0/non-zero happens only in the int-coded constructor.
		/// </summary>
		public bool Bool1
		{
			get{ return bool1; }
			set{ bool1 = value; }
		}
		
		public bool Bool2
		{
			get{ return bool2; }
			set{ bool2 = value; }
		}
		
		public bool Bool3
		{
			get{ return bool3; }
			set{ bool3 = value; }
		}
		
		public bool Bool4
		{
			get{ return bool4; }
			set{ bool4 = value; }
		}
		
		public bool Bool5
		{
			get{ return bool5; }
			set{ bool5 = value; }
		}

		public bool Bool6
		{
			get{ return bool6; }
			set{ bool6 = value; }
		}
		
		public bool Bool7
		{
			get{ return bool7; }
			set{ bool7 = value; }
		}
		
		public bool Bool8
		{
			get{ return bool8; }
			set{ bool8 = value; }
		}
		
		public bool Bool9
		{
			get{ return bool9; }
			set{ bool9 = value; }
		}
		
		public bool Bool10
		{
			get{ return bool10; }
			set{ bool10 = value; }
		}

		/// <summary>
		/// Long slots, stored without checks.
		/// </summary>
		public long Long1
		{
			get{ return long1; }
			set{ long1 = value; }
		}
		
		public long Long2
		{
			get{ return long2; }
			set{ long2 = value; }
		}
		
		public long Long3
		{
			get{ return long3; }
			set{ long3 = value; }
		}
		
		public long Long4
		{
			get{ return long4; }
			set{ long4 = value; }
		}
		
		public long Long5
		{
			get{ return long5; }
			set{ long5 = value; }
		}

		/// <summary>
		/// Copies by reading every property and passing it to the typed constructor, so each value
		/// is validated twice and an invalid stored value throws instead of being copied. Strings
		/// are immutable, so sharing them is enough, and already-stripped strings pass Replace
		/// unchanged.
		/// </summary>
		public PersistentProgramLineState clone()
		{
			// Arguments are positional and many share a type, so the compiler cannot catch a
			// swapped pair. This order must match the typed constructor exactly, including Int11
			// to Double15 and Bool6 to Bool10 after Long5.
			PersistentProgramLineState retVal = new PersistentProgramLineState(
				this.TupleState, 
				this.ProgramLineType, 
				this.State,
				this.ProgramProcessNumber,
				this.StepNumber,
				this.ScaleId,
				this.Int1,
				this.Int2,
				this.Int3,
				this.Int4,
				this.Int5,
				this.Int6,
				this.Int7,
				this.Int8,
				this.Int9,
				this.Int10,
				this.Double1, 
				this.Double2, 
				this.Double3, 
				this.Double4, 
				this.Double5, 
				this.Double6, 
				this.Double7, 
				this.Double8, 
				this.Double9, 
				this.Double10,				
				this.String1, 
				this.String2, 
				this.String3, 
				this.String4, 
				this.String5,
				this.Bool1, 
				this.Bool2, 
				this.Bool3, 
				this.Bool4, 
				this.Bool5,
				this.Long1,
				this.Long2,
				this.Long3,
				this.Long4,
				this.Long5,
				this.Int11,
				this.Int12,
				this.Int13,
				this.Int14,
				this.Int15,
				this.Double11, 
				this.Double12, 
				this.Double13, 
				this.Double14, 
				this.Double15,
				this.Bool6, 
				this.Bool7, 
				this.Bool8, 
				this.Bool9, 
				this.Bool10, 
				this.TransferId
				);
			return retVal;
		}

		/// <summary>
		/// Reads every value through its getter, so an out-of-range or undefined stored value makes
		/// ToString throw DataValidatingException instead of returning text.
		/// </summary>
		public override string ToString()
		{
			string retVal;
			// String concatenation prints enums by member name and bools as True or False.
			retVal="PersistentProgramLineStates values are: TupleState = " + this.TupleState + ", ProgramLineType = " + this.ProgramLineType + ", State = " + this.State + ", ProgramProcessNumber = " + this.ProgramProcessNumber + ", StepNumber = " + this.StepNumber + ", ScaleId = " + this.ScaleId +  ", Int1 = " + this.Int1 +
				", Int2 = " + this.Int2 + ", Int3 = " + this.Int3 + ", Int4 = " + this.Int4 + ", Int5 = " + this.Int5 + ", Int6 = " + this.Int6 + ", Int7 = " + this.Int7 + ", Int8 = " + this.Int8 + ", Int9 = " + this.Int9 + ", Int10 = " + this.Int10 + ", Int11 = " + this.Int11 + ", Int12 = " + this.Int12 + ", Int13 = " + this.Int13 + ", Int14 = " + this.Int14 + ", Int15 = " + this.Int15 + ", Double1 = " + this.Double1 +
				", Double2 = " + this.Double2 + ", Double3 = " + this.Double3 + ", Double4 = " + this.Double4 + ", Double5 = " + this.Double5 + ", Double6 = " + this.Double6 + ", Double7 = " + this.Double7 + ", Double8 = " + this.Double8 + ", Double9 = " + this.Double9 + ", Double10 = " + this.Double10 + ", Double11 = " + this.Double11 + ", Double12 = " + this.Double12 + ", Double13 = " + this.Double13 + ", Double14 = " + this.Double14 + ", Double15 = " + this.Double15 +
				", String1 = " + this.String1 + ", String2 = " + this.String2 + ", String3 = " + this.String3 + ", String4 = " + this.String4 + ", String5 = " + this.String5 + 
				", Bool1 = " + this.Bool1 + ", Bool2 = " + this.Bool2 + ", Bool3 = " + this.Bool3 + ", Bool4 = " + this.Bool4 + ", Bool5 = " + this.Bool5 + ", Bool6 = " + this.Bool6 + ", Bool7 = " + this.Bool7 + ", Bool8 = " + this.Bool8 + ", Bool9 = " + this.Bool9 + ", Bool10 = " + this.Bool10 + 
				", Long1 = " + this.Long1 + ", Long2 = " + this.Long2 + ", Long3 = " + this.Long3 + ", Long4 = " + this.Long4 + ", Long5 = " + this.Long5 + 
                ", TransferId = " + this.TransferId
                ;
			return retVal;
		}

		/// <summary>
		/// This constructor calls no setter itself; what is restored, and whether it is checked, is
		/// decided by SerializationHelper, which must stay paired with GetObjectData.
		/// </summary>
		public PersistentProgramLineState(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info,this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes through the same helper that the constructor above reads with.
			SerializationHelper.serializeObject(info,this);
		}
	}
}
