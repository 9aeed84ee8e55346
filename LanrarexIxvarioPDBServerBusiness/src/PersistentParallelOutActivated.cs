/*
 * Holds one row of persistent parallel-output state: a program process and step number, an
 * activation mode, remaining time, a tuple state and ten logical output numbers. Every property
 * checks its value on both write and read and throws DataValidatingException, keyed by class and
 * property name, when the check fails. The two parameterized constructors differ only in whether
 * the enums arrive typed or as ints, and both assign through the setters. clone copies through the
 * getters into the typed constructor, and ToString reads every getter, so both throw if any stored
 * value is invalid.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Class that represent PersistentParallelOutActivated in the system.
	/// </summary>
	[Serializable]
	public class PersistentParallelOutActivated: ISerializable 
	{
		/// <summary>
		/// ProgramProcessNumber admits 0 to 99 and StepNumber admits 0 to 25, both inclusive.
		/// </summary>
		private int programProcessNumber = 0;
		private int stepNumber = 0;
		/// <summary>
		/// Enum fields without an initializer start at the enum's zero value. After the default
		/// constructor, their getters throw unless that value is a defined member.
		/// </summary>
		private ACTIVATIONMETHOD activationMode;
		/// <summary>
		/// Remaining time, kept in the inclusive range 0 to 999; this class fixes no unit for it.
		/// </summary>
		private int timeLeft = 0;
		private PERSISTENT_PROGRAMLINE_TUPLE_STATE tupleState;
		/// <summary>
		/// Each of the ten logical outputs is either 0 or a number from 10000 to 50000; 0 is the
		/// only value below 10000 that passes.
		/// </summary>
		private int logicalout1 = 0;
		private int logicalout2 = 0;
		private int logicalout3 = 0;
		private int logicalout4 = 0;
		private int logicalout5 = 0;
		private int logicalout6 = 0;
		private int logicalout7 = 0;
		private int logicalout8 = 0;
		private int logicalout9 = 0;
		private int logicalout10 = 0;


		/// <summary>
		/// Constructor using validated data.
		/// </summary>
		public PersistentParallelOutActivated(int programProcessNumber, int stepNumber, ACTIVATIONMETHOD activationMode,
			int timeLeft, PERSISTENT_PROGRAMLINE_TUPLE_STATE tupleState, int logicalout1, int logicalout2, int logicalout3,
			int logicalout4, int logicalout5, int logicalout6, int logicalout7, int logicalout8, int logicalout9, int logicalout10)
		{
			// The setters run in this order, and the first rejected value throws out of the
			// constructor, so no partially filled object reaches the caller.
			this.ProgramProcessNumber = programProcessNumber;
			this.StepNumber = stepNumber;
			this.ActivationMode = activationMode;
			this.TimeLeft = timeLeft;
			this.TupleState = tupleState;
			this.Logicalout1 = logicalout1;
			this.Logicalout2 = logicalout2;
			this.Logicalout3 = logicalout3;
			this.Logicalout4 = logicalout4;
			this.Logicalout5 = logicalout5;
			this.Logicalout6 = logicalout6;
			this.Logicalout7 = logicalout7;
			this.Logicalout8 = logicalout8;
			this.Logicalout9 = logicalout9;
			this.Logicalout10 = logicalout10;
		}
    
		/// <summary>
		/// Constructor using int. Enum is an required part. 
		/// </summary>
		public PersistentParallelOutActivated(int programProcessNumber, int stepNumber, int activationMode,
			int timeLeft, int tupleState, int logicalout1, int logicalout2, int logicalout3,
			int logicalout4, int logicalout5, int logicalout6, int logicalout7, int logicalout8, int logicalout9, int logicalout10)
		{
			// Uses the same order and checks as the typed constructor; only the two enum arguments
			// differ.
			this.ProgramProcessNumber = programProcessNumber;
			this.StepNumber = stepNumber;
			// The cast accepts any int, and the setter's Enum.IsDefined check then throws for an
			// int with no named ACTIVATIONMETHOD member.
			this.ActivationMode = (ACTIVATIONMETHOD)activationMode;
			this.TimeLeft = timeLeft;
			// The tuple state is handled the same way: an undefined int fails at this line, after
			// ProgramProcessNumber through TimeLeft have already passed.
			this.TupleState = (PERSISTENT_PROGRAMLINE_TUPLE_STATE)tupleState;
			this.Logicalout1 = logicalout1;
			this.Logicalout2 = logicalout2;
			this.Logicalout3 = logicalout3;
			this.Logicalout4 = logicalout4;
			this.Logicalout5 = logicalout5;
			this.Logicalout6 = logicalout6;
			this.Logicalout7 = logicalout7;
			this.Logicalout8 = logicalout8;
			this.Logicalout9 = logicalout9;
			this.Logicalout10 = logicalout10;
		}
    
		/// <summary>
		/// Default constructor.
		/// </summary>
		public PersistentParallelOutActivated()
			: base()
		{
		}

		public int ProgramProcessNumber
		{
			get
			{
				// The getter repeats the setter's range, so a value placed in the field without
				// the setter is still caught on read.
				if ( (0 > this.programProcessNumber) || (this.programProcessNumber > 99) )
				{
					throw new DataValidatingException("\nProgramProcessNumber property not between 0 and 99.", "PersistentParallelOutActivated_ProgramProcessNumber");
				}
				else
				{
					return this.programProcessNumber;
				}
			}
			set
			{
				if ( (0 > value) || (value > 99) ) 
				{
					throw new DataValidatingException("\nProgramProcessNumber set value not between 0 and 99. Value was " + value + ".", "PersistentParallelOutActivated_ProgramProcessNumber");
				}
				else
				{
					this.programProcessNumber = value;
				}
			}
		}
		public int StepNumber
		{
			get
			{
				// Inclusive bounds: 0 and 25 pass, and 26 throws.
				if ( (0 > this.stepNumber) || (this.stepNumber > 25) )
				{
					throw new DataValidatingException("\nStepNumber property not between 0 and 25.", "PersistentParallelOutActivated_StepNumber");
				}
				else
				{
					return this.stepNumber;
				}
			}
			set
			{
				if ( (0 > value) || (value > 25) ) 
				{
					throw new DataValidatingException("\nStepNumber set value not between 0 and 25. Value was " + value + ".", "PersistentParallelOutActivated_StepNumber");
				}
				else
				{
					this.stepNumber = value;
				}
			}
		}
		public ACTIVATIONMETHOD ActivationMode
		{
			get
			{
				// Runs Enum.IsDefined on the stored field, so a default-constructed object fails
				// here if 0 names no ACTIVATIONMETHOD member.
				if (!Enum.IsDefined(typeof(ACTIVATIONMETHOD), this.activationMode))
				{
					throw new DataValidatingException("\nActivationMode property not a valid enum. ", "PersistentParallelOutActivated_ActivationMode");
				}
				else
				{
					return this.activationMode;
				}
			}
			set
			{
				if (!Enum.IsDefined(typeof(ACTIVATIONMETHOD), value))
				{
					throw new DataValidatingException("\nActivationMode set value not a valid enum. Value was " + value + ".", "PersistentParallelOutActivated_ActivationMode");
				}
				else
				{
					this.activationMode = value;
				}
			}
		}
		public int TimeLeft
		{
			get
			{
				// 0 to 999 inclusive; 1000 or any negative number throws.
				if ( (0 > this.timeLeft) || (this.timeLeft > 999) )
				{
					throw new DataValidatingException("\nTimeLeft property not between 0 and 999.", "PersistentParallelOutActivated_TimeLeft");
				}
				else
				{
					return this.timeLeft;
				}
			}
			set
			{
				if ( (0 > value) || (value > 999) ) 
				{
					throw new DataValidatingException("\nTimeLeft set value not between 0 and 999. Value was " + value + ".", "PersistentParallelOutActivated_TimeLeft");
				}
				else
				{
					this.timeLeft = value;
				}
			}
		}
		public PERSISTENT_PROGRAMLINE_TUPLE_STATE TupleState
		{
			get
			{
				// Same check as ActivationMode, applied to PERSISTENT_PROGRAMLINE_TUPLE_STATE; a
				// default-constructed object fails here if 0 is not a member.
				if (!Enum.IsDefined(typeof(PERSISTENT_PROGRAMLINE_TUPLE_STATE), this.tupleState))
				{
					throw new DataValidatingException("\nTupleState property not a valid enum. ", "PersistentParallelOutActivated_TupleState");
				}
				else
				{
					return this.tupleState;
				}
			}
			set
			{
				if (!Enum.IsDefined(typeof(PERSISTENT_PROGRAMLINE_TUPLE_STATE), value))
				{
					throw new DataValidatingException("\nTupleState set value not a valid enum. Value was " + value + ".", "PersistentParallelOutActivated_TupleState");
				}
				else
				{
					this.tupleState = value;
				}
			}
		}

		public int Logicalout1
		{
			get
			{
				// Throws only when the value is both outside 10000 to 50000 and non-zero. Traced:
				// for 0 the first part is true and the second false, so it passes; 9999 is outside
				// and non-zero, so it throws; 10000 and 50000 pass; 50001 throws.
				if ( ((10000 > this.logicalout1) || (this.logicalout1 > 50000)) && (this.logicalout1 != 0) )
				{
					throw new DataValidatingException("\nLogicalout1 property not 0 or between 10.000 and 50.000.", "PersistentParallelOutActivated_Logicalout1");
				}
				else
				{
					return this.logicalout1;
				}
			}
			set
			{
				// The setter applies the identical rule, so any value the getter accepts can also
				// be written back.
				if ( ((10000 > value) || (value > 50000)) && (value != 0) )
				{
					throw new DataValidatingException("\nLogicalout1 set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "PersistentParallelOutActivated_Logicalout1");
				}
				else
				{
					this.logicalout1 = value;
				}
			}
		}
		/// <summary>
		/// Logicalout2 through Logicalout10 repeat Logicalout1's rule, each on its own field with
		/// its own exception key.
		/// </summary>
		public int Logicalout2
		{
			get
			{
				if ( ((10000 > this.logicalout2) || (this.logicalout2 > 50000)) && (this.logicalout2 != 0) )
				{
					throw new DataValidatingException("\nLogicalout2 property not 0 or between 10.000 and 50.000.", "PersistentParallelOutActivated_Logicalout2");
				}
				else
				{
					return this.logicalout2;
				}
			}
			set
			{
				if ( ((10000 > value) || (value > 50000)) && (value != 0) )
				{
					throw new DataValidatingException("\nLogicalout2 set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "PersistentParallelOutActivated_Logicalout2");
				}
				else
				{
					this.logicalout2 = value;
				}
			}
		}
		public int Logicalout3
		{
			get
			{
				if ( ((10000 > this.logicalout3) || (this.logicalout3 > 50000)) && (this.logicalout3 != 0) )
				{
					throw new DataValidatingException("\nLogicalout3 property not 0 or between 10.000 and 50.000.", "PersistentParallelOutActivated_Logicalout3");
				}
				else
				{
					return this.logicalout3;
				}
			}
			set
			{
				if ( ((10000 > value) || (value > 50000)) && (value != 0) )
				{
					throw new DataValidatingException("\nLogicalout3 set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "PersistentParallelOutActivated_Logicalout3");
				}
				else
				{
					this.logicalout3 = value;
				}
			}
		}
		public int Logicalout4
		{
			get
			{
				if ( ((10000 > this.logicalout4) || (this.logicalout4 > 50000)) && (this.logicalout4 != 0) )
				{
					throw new DataValidatingException("\nLogicalout4 property not 0 or between 10.000 and 50.000.", "PersistentParallelOutActivated_Logicalout4");
				}
				else
				{
					return this.logicalout4;
				}
			}
			set
			{
				if ( ((10000 > value) || (value > 50000)) && (value != 0) )
				{
					throw new DataValidatingException("\nLogicalout4 set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "PersistentParallelOutActivated_Logicalout4");
				}
				else
				{
					this.logicalout4 = value;
				}
			}
		}
		public int Logicalout5
		{
			get
			{
				if ( ((10000 > this.logicalout5) || (this.logicalout5 > 50000)) && (this.logicalout5 != 0) )
				{
					throw new DataValidatingException("\nLogicalout5 property not 0 or between 10.000 and 50.000.", "PersistentParallelOutActivated_Logicalout5");
				}
				else
				{
					return this.logicalout5;
				}
			}
			set
			{
				if ( ((10000 > value) || (value > 50000)) && (value != 0) )
				{
					throw new DataValidatingException("\nLogicalout5 set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "PersistentParallelOutActivated_Logicalout5");
				}
				else
				{
					this.logicalout5 = value;
				}
			}
		}
		public int Logicalout6
		{
			get
			{
				if ( ((10000 > this.logicalout6) || (this.logicalout6 > 50000)) && (this.logicalout6 != 0) )
				{
					throw new DataValidatingException("\nLogicalout6 property not 0 or between 10.000 and 50.000.", "PersistentParallelOutActivated_Logicalout6");
				}
				else
				{
					return this.logicalout6;
				}
			}
			set
			{
				if ( ((10000 > value) || (value > 50000)) && (value != 0) )
				{
					throw new DataValidatingException("\nLogicalout6 set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "PersistentParallelOutActivated_Logicalout6");
				}
				else
				{
					this.logicalout6 = value;
				}
			}
		}
		public int Logicalout7
		{
			get
			{
				if ( ((10000 > this.logicalout7) || (this.logicalout7 > 50000)) && (this.logicalout7 != 0) )
				{
					throw new DataValidatingException("\nLogicalout7 property not 0 or between 10.000 and 50.000.", "PersistentParallelOutActivated_Logicalout7");
				}
				else
				{
					return this.logicalout7;
				}
			}
			set
			{
				if ( ((10000 > value) || (value > 50000)) && (value != 0) )
				{
					throw new DataValidatingException("\nLogicalout7 set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "PersistentParallelOutActivated_Logicalout7");
				}
				else
				{
					this.logicalout7 = value;
				}
			}
		}
		public int Logicalout8
		{
			get
			{
				if ( ((10000 > this.logicalout8) || (this.logicalout8 > 50000)) && (this.logicalout8 != 0) )
				{
					throw new DataValidatingException("\nLogicalout8 property not 0 or between 10.000 and 50.000.", "PersistentParallelOutActivated_Logicalout8");
				}
				else
				{
					return this.logicalout8;
				}
			}
			set
			{
				if ( ((10000 > value) || (value > 50000)) && (value != 0) )
				{
					throw new DataValidatingException("\nLogicalout8 set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "PersistentParallelOutActivated_Logicalout8");
				}
				else
				{
					this.logicalout8 = value;
				}
			}
		}
		public int Logicalout9
		{
			get
			{
				if ( ((10000 > this.logicalout9) || (this.logicalout9 > 50000)) && (this.logicalout9 != 0) )
				{
					throw new DataValidatingException("\nLogicalout9 property not 0 or between 10.000 and 50.000.", "PersistentParallelOutActivated_Logicalout9");
				}
				else
				{
					return this.logicalout9;
				}
			}
			set
			{
				if ( ((10000 > value) || (value > 50000)) && (value != 0) )
				{
					throw new DataValidatingException("\nLogicalout9 set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "PersistentParallelOutActivated_Logicalout9");
				}
				else
				{
					this.logicalout9 = value;
				}
			}
		}
		/// <summary>
		/// The last of the ten outputs follows the same rule of 0 or 10000 to 50000.
		/// </summary>
		public int Logicalout10
		{
			get
			{
				if ( ((10000 > this.logicalout10) || (this.logicalout10 > 50000)) && (this.logicalout10 != 0) )
				{
					throw new DataValidatingException("\nLogicalout10 property not 0 or between 10.000 and 50.000.", "PersistentParallelOutActivated_Logicalout10");
				}
				else
				{
					return this.logicalout10;
				}
			}
			set
			{
				if ( ((10000 > value) || (value > 50000)) && (value != 0) )
				{
					throw new DataValidatingException("\nLogicalout10 set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "PersistentParallelOutActivated_Logicalout10");
				}
				else
				{
					this.logicalout10 = value;
				}
			}
		}


		/// <summary>
		/// Reads all fifteen values through the getters and builds a new object with the typed
		/// constructor. The copy is therefore validated on both read and write, and cloning throws
		/// if the source holds an invalid value.
		/// </summary>
		public PersistentParallelOutActivated clone()
		{
			return new PersistentParallelOutActivated(
				this.ProgramProcessNumber, this.StepNumber, this.ActivationMode, this.TimeLeft, this.TupleState, 
				this.Logicalout1, this.Logicalout2, this.Logicalout3, this.Logicalout4, this.Logicalout5, 
				this.Logicalout6, this.Logicalout7, this.Logicalout8, this.Logicalout9, this.Logicalout10);
		}
    
		/// <summary>
		/// Providing a overrided ToString
		/// </summary>
		public override string ToString()
		{
			// Reads every property through its validating getter, so it throws rather than
			// printing an invalid stored value; the enums appear by their member names.
			return "PersistentParallelOutActivateds values are: " +
				"ProgramProcessNumber = " + this.ProgramProcessNumber + ", " + 
				"StepNumber = " + this.StepNumber + ", " + 
				"ActivationMode = " + this.ActivationMode + ", " +
				"TimeLeft = " + this.TimeLeft + ", " + 
				"TupleState = " + this.TupleState + ", " +
				"Logicalout1 = " + this.Logicalout1 + ", " +
				"Logicalout2 = " + this.Logicalout2 + ", " +
				"Logicalout3 = " + this.Logicalout3 + ", " +
				"Logicalout4 = " + this.Logicalout4 + ", " +
				"Logicalout5 = " + this.Logicalout5 + ", " +
				"Logicalout6 = " + this.Logicalout6 + ", " +
				"Logicalout7 = " + this.Logicalout7 + ", " +
				"Logicalout8 = " + this.Logicalout8 + ", " +
				"Logicalout9 = " + this.Logicalout9 + ", " +
				"Logicalout10 = " + this.Logicalout10;
		}

		#region ISerializable methods
		/// <summary>
		/// Constructor that restores all data from the serialization info.
		/// </summary>
		/// <param name="info">Serializationinfo to deserialize from.</param>
		/// <param name="context">Streamingcontext connect to serialisation stream.</param>
		public PersistentParallelOutActivated (SerializationInfo info, StreamingContext context) 
		{	
			// Restoring the fields is left to SerializationHelper.deserializeObject. The field
			// initializers have already run, so they supply the starting values.
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Sets all data in Serialize info.
		/// </summary>
		/// <param name="info">Serializationinfo to serialize to.</param>
		/// <param name="context">Streamingcontext connect to serialisation stream.</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writing the fields out is left to SerializationHelper.serializeObject, the
			// counterpart of the restoring constructor above.
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}
