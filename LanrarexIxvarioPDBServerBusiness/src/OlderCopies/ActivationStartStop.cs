/*
 * Holds one program step that runs for a set number of seconds and drives up to ten logical
 * outputs, on top of the common step data kept by ProgramLine. The constructors assign through the
 * validating properties, so out-of-range input throws DataValidatingException during construction.
 * The getters repeat the same checks on read. The digital and analog agitator arguments are never
 * stored: each constructor writes STOP and 0 instead. clone rebuilds a new instance through the
 * typed constructor, and both directions of serialization are handed to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;


namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Implementing ISerializable makes the formatter call GetObjectData when writing and the
	/// (SerializationInfo, StreamingContext) constructor when reading, instead of copying fields on
	/// its own.
	/// </summary>
	[Serializable]
	public class ActivationStartStop : ProgramLine, ISerializable
	{
		/// <summary>
		/// Seconds the activation lasts; the property keeps it within 0 to 999 inclusive.
		/// </summary>
		private int activationTimeInSec = 0;
		/// <summary>
		/// Starts as CONTINUE so an instance from the parameterless constructor reads back a
		/// defined enum value instead of throwing.
		/// </summary>
		private ACTIVATIONMETHOD activationMethod = ACTIVATIONMETHOD.CONTINUE;
		/// <summary>
		/// Each of the ten outputs starts at 0, which the LogicalOut properties accept alongside
		/// the 10000 to 50000 range.
		/// </summary>
		private int logicalOut1 = 0;
		private int logicalOut2 = 0;
		private int logicalOut3 = 0;
		private int logicalOut4 = 0;
		private int logicalOut5 = 0;
		private int logicalOut6 = 0;
		private int logicalOut7 = 0;
		private int logicalOut8 = 0;
		private int logicalOut9 = 0;
		private int logicalOut10 = 0;
	    
		/// <summary>
		/// Leaves every field at its initial value, and all of those initial values pass the
		/// getters' checks.
		/// </summary>
		public ActivationStartStop()
		{}

		/// <summary>
		/// Takes raw integers; the casts to ProgramLineType and ACTIVATIONMETHOD never fail, so
		/// undefined codes are caught only when the Type and ActivationMethod setters throw.
		/// </summary>
		public ActivationStartStop(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int activationTimeInSec, int method, int logicalOut1, int logicalOut2, int logicalOut3, int logicalOut4, int logicalOut5, int logicalOut6, int logicalOut7, int logicalOut8, int logicalOut9, int logicalOut10)
		{
			this.Id = id;
			this.Type = (ProgramLineType) type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			// The digitalAgitatorSpeed and analogAgitatorSpeed arguments are not read; every
			// instance built here gets STOP and 0 whatever the caller passes.
			this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
			this.AnalogAgitatorSpeed = 0;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			// Setters run in this order, so the first invalid value aborts the constructor and the
			// exception reaches the caller without any object being returned.
			this.ActivationTimeInSec = activationTimeInSec;
			this.ActivationMethod = (ACTIVATIONMETHOD) method;
			this.LogicalOut1 = logicalOut1;
			this.LogicalOut2 = logicalOut2;
			this.LogicalOut3 = logicalOut3;
			this.LogicalOut4 = logicalOut4;
			this.LogicalOut5 = logicalOut5;
			this.LogicalOut6 = logicalOut6;
			this.LogicalOut7 = logicalOut7;
			this.LogicalOut8 = logicalOut8;
			this.LogicalOut9 = logicalOut9;
			this.LogicalOut10 = logicalOut10;
		}

		
		/// <summary>
		/// Same assignments as the integer overload, but with typed enums; an enum value outside
		/// the declared members still throws in its setter.
		/// </summary>
		public ActivationStartStop(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int activationTimeInSec, ACTIVATIONMETHOD method, int logicalOut1, int logicalOut2, int logicalOut3, int logicalOut4, int logicalOut5, int logicalOut6, int logicalOut7, int logicalOut8, int logicalOut9, int logicalOut10)
		{
			this.Id = id;
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
			this.AnalogAgitatorSpeed = 0;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.ActivationTimeInSec = activationTimeInSec;
			this.ActivationMethod = method;
			this.LogicalOut1 = logicalOut1;
			this.LogicalOut2 = logicalOut2;
			this.LogicalOut3 = logicalOut3;
			this.LogicalOut4 = logicalOut4;
			this.LogicalOut5 = logicalOut5;
			this.LogicalOut6 = logicalOut6;
			this.LogicalOut7 = logicalOut7;
			this.LogicalOut8 = logicalOut8;
			this.LogicalOut9 = logicalOut9;
			this.LogicalOut10 = logicalOut10;
		}

		/// <summary>
		/// Has no id parameter, so Id keeps the base field's initial value of 0.
		/// </summary>
		public ActivationStartStop(ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int activationTimeInSec, ACTIVATIONMETHOD method, int logicalOut1, int logicalOut2, int logicalOut3, int logicalOut4, int logicalOut5, int logicalOut6, int logicalOut7, int logicalOut8, int logicalOut9, int logicalOut10)
		{
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
			this.AnalogAgitatorSpeed = 0;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.ActivationTimeInSec = activationTimeInSec;
			this.ActivationMethod = method;
			this.LogicalOut1 = logicalOut1;
			this.LogicalOut2 = logicalOut2;
			this.LogicalOut3 = logicalOut3;
			this.LogicalOut4 = logicalOut4;
			this.LogicalOut5 = logicalOut5;
			this.LogicalOut6 = logicalOut6;
			this.LogicalOut7 = logicalOut7;
			this.LogicalOut8 = logicalOut8;
			this.LogicalOut9 = logicalOut9;
			this.LogicalOut10 = logicalOut10;
		}

		public int ActivationTimeInSec
		{
			get
			{
				// Inclusive bounds: 0 and 999 are returned, while -1 or 1000 throw. Repeating the
				// setter's check here means a value that reached the field some other way is still
				// rejected on read.
				if(0 > activationTimeInSec || activationTimeInSec > 999)
					throw new DataValidatingException("\nActivationTimeInSec property not between 0 and 999.", "ActivationStartStop_ActivationTimeInSec");
				else 
					return activationTimeInSec;
			}
			set
			{
				if(0 > value || value > 999)
					throw new DataValidatingException("\nActivationTimeInSec set value not between 0 and 999. Value was " + value + ".", "ActivationStartStop_ActivationTimeInSec");
				else 
					activationTimeInSec = value;
			}
		}

		public ACTIVATIONMETHOD ActivationMethod
		{
			get
			{
				// Enum.IsDefined compares against the declared members only, so a cast integer
				// that matches no member throws here.
				if(!Enum.IsDefined(typeof(ACTIVATIONMETHOD), activationMethod))
					throw new DataValidatingException("\nActivationMethod property not a valid enum.", "ActivationStartStop_ActivationMethod");
				else 
					return activationMethod;
			}
			set
			{
				if(!Enum.IsDefined(typeof(ACTIVATIONMETHOD), value))
					throw new DataValidatingException("\nActivationMethod set value not a valid enum. Value was " + value + ".", "ActivationStartStop_ActivationMethod");
				else 
					activationMethod = value;
			}
		}

		/// <summary>
		/// Accepts 0, or any value from 10000 to 50000 inclusive; all ten LogicalOut properties
		/// share this rule and differ only in field and exception key.
		/// </summary>
		public int LogicalOut1
		{
			get
			{
				// The outer test catches anything outside 10000 to 50000, and the inner test lets
				// 0 through. For example, 0 and 25000 are returned, while 9999 and 50001 throw.
				if(10000 > logicalOut1 || logicalOut1 > 50000 )
					if (logicalOut1 != 0)
						throw new DataValidatingException("\nLogicalOut1 property not 0 or between 10.000 and 50.000, or 0.", "ActivationStartStop_LogicalOut1");
				return logicalOut1;
			}
			set
			{
				// Same rule on write: setting 5 throws, while setting 0 or 10000 stores the value.
				if(10000 > value || value > 50000)
					if (value != 0)
						throw new DataValidatingException("\nLogicalOut1 set value not 0 or between 10.000 and 50.000, or 0. Value was " + value + ".", "ActivationStartStop_LogicalOut1");
				logicalOut1 = value;
			}
		}

		public int LogicalOut2
		{
			get
			{
				if(10000 > logicalOut2 || logicalOut2 > 50000)
					if (logicalOut2 != 0)
						throw new DataValidatingException("\nLogicalOut2 property not 0 or between 10.000 and 50.000, or 0.", "ActivationStartStop_LogicalOut2");
				return logicalOut2;
			}
			set
			{
				if(10000 > value || value > 50000)
					if (value != 0)
						throw new DataValidatingException("\nLogicalOut2 set value not 0 or between 10.000 and 50.000, or 0. Value was " + value + ".", "ActivationStartStop_LogicalOut2");
				logicalOut2 = value;
			}
		}

		public int LogicalOut3
		{
			get
			{
				if(10000 > logicalOut3 || logicalOut3 > 50000 )
					if (logicalOut3 != 0)
						throw new DataValidatingException("\nLogicalOut3 property not 0 or between 10.000 and 50.000, or 0.", "ActivationStartStop_LogicalOut3");
				return logicalOut3;
			}
			set
			{
				if(10000 > value || value > 50000)
					if (value != 0)
						throw new DataValidatingException("\nLogicalOut3 set value not 0 or between 10.000 and 50.000, or 0. Value was " + value + ".", "ActivationStartStop_LogicalOut3");
				logicalOut3 = value;
			}
		}

		public int LogicalOut4
		{
			get
			{
				if(10000 > logicalOut4 || logicalOut4 > 50000)
					if (logicalOut4 != 0)
						throw new DataValidatingException("\nLogicalOut4 property not 0 or between 10.000 and 50.000, or 0.", "ActivationStartStop_LogicalOut4");
				return logicalOut4;
			}
			set
			{
				if(10000 > value || value > 50000)
					if (value != 0)
						throw new DataValidatingException("\nLogicalOut4 set value not 0 or between 10.000 and 50.000, or 0. Value was " + value + ".", "ActivationStartStop_LogicalOut4");
				logicalOut4 = value;
			}
		}

		public int LogicalOut5
		{
			get
			{
				if(10000 > logicalOut5 || logicalOut5 > 50000 )
					if (logicalOut5 != 0)
						throw new DataValidatingException("\nLogicalOut5 property not 0 or between 10.000 and 50.000, or 0.", "ActivationStartStop_LogicalOut5");
				return logicalOut5;
			}
			set
			{
				if(10000 > value || value > 50000)
					if (value != 0)
						throw new DataValidatingException("\nLogicalOut5 set value not 0 or between 10.000 and 50.000, or 0. Value was " + value + ".", "ActivationStartStop_LogicalOut5");
				logicalOut5 = value;
			}
		}

		public int LogicalOut6
		{
			get
			{
				if(10000 > logicalOut6 || logicalOut6 > 50000)
					if (logicalOut6 != 0)
						throw new DataValidatingException("\nLogicalOut6 property not 0 or between 10.000 and 50.000, or 0.", "ActivationStartStop_LogicalOut6");
				return logicalOut6;
			}
			set
			{
				if(10000 > value || value > 50000)
					if (value != 0)
						throw new DataValidatingException("\nLogicalOut6 set value not 0 or between 10.000 and 50.000, or 0. Value was " + value + ".", "ActivationStartStop_LogicalOut6");
				logicalOut6 = value;
			}
		}

		public int LogicalOut7
		{
			get
			{
				if(10000 > logicalOut7 || logicalOut7 > 50000 )
					if (logicalOut7 != 0)
						throw new DataValidatingException("\nLogicalOut7 property not 0 or between 10.000 and 50.000, or 0.", "ActivationStartStop_LogicalOut7");
				return logicalOut7;
			}
			set
			{
				if(10000 > value || value > 50000)
					if (value != 0)
						throw new DataValidatingException("\nLogicalOut7 set value not 0 or between 10.000 and 50.000, or 0. Value was " + value + ".", "ActivationStartStop_LogicalOut7");
				logicalOut7 = value;
			}
		}

		public int LogicalOut8
		{
			get
			{
				if(10000 > logicalOut8 || logicalOut8 > 50000)
					if (logicalOut8 != 0)
						throw new DataValidatingException("\nLogicalOut8 property not 0 or between 10.000 and 50.000, or 0.", "ActivationStartStop_LogicalOut8");
				return logicalOut8;
			}
			set
			{
				if(10000 > value || value > 50000)
					if (value != 0)
						throw new DataValidatingException("\nLogicalOut8 set value not 0 or between 10.000 and 50.000, or 0. Value was " + value + ".", "ActivationStartStop_LogicalOut8");
				logicalOut8 = value;
			}
		}

		public int LogicalOut9
		{
			get
			{
				if(10000 > logicalOut9 || logicalOut9 > 50000 )
					if (logicalOut9 != 0)
						throw new DataValidatingException("\nLogicalOut9 property not 0 or between 10.000 and 50.000, or 0.", "ActivationStartStop_LogicalOut9");
				return logicalOut9;
			}
			set
			{
				if(10000 > value || value > 50000)
					if (value != 0)
						throw new DataValidatingException("\nLogicalOut9 set value not 0 or between 10.000 and 50.000, or 0. Value was " + value + ".", "ActivationStartStop_LogicalOut9");
				logicalOut9 = value;
			}
		}

		public int LogicalOut10
		{
			get
			{
				if(10000 > logicalOut10 || logicalOut10 > 50000)
					if (logicalOut10 != 0)
						throw new DataValidatingException("\nLogicalOut10 property not 0 or between 10.000 and 50.000, or 0.", "ActivationStartStop_LogicalOut10");
				return logicalOut10;
			}
			set
			{
				if(10000 > value || value > 50000)
					if (value != 0)
						throw new DataValidatingException("\nLogicalOut10 set value not 0 or between 10.000 and 50.000, or 0. Value was " + value + ".", "ActivationStartStop_LogicalOut10");
				logicalOut10 = value;
			}
		}


		/// <summary>
		/// Reads every value through the validating getters, so cloning throws
		/// DataValidatingException if any stored field is out of range. The result is a new object.
		/// TypeStr, Activity and the base's public smallInt, decimal and doubleprecision fields are
		/// not passed, so the copy keeps their initial values.
		/// </summary>
		override public ProgramLine clone()
		{
			ActivationStartStop ret= new ActivationStartStop(this.Id,this.Type,this.StepNumber,this.ScaleId,this.DigitalAgitatorSpeed,this.AnalogAgitatorSpeed,this.FK_ProgramProcess_Number,this.IsActive,this.ActivationTimeInSec,this.ActivationMethod,this.LogicalOut1,this.LogicalOut2,this.LogicalOut3,this.LogicalOut4,this.LogicalOut5,this.LogicalOut6,this.LogicalOut7,this.LogicalOut8,this.LogicalOut9,this.LogicalOut10);
			return ret;
		}
		/// <summary>
		/// The formatter calls this during deserialization. Field initializers still run first,
		/// then info and this object are passed to SerializationHelper.deserializeObject; no other
		/// constructor's validation runs.
		/// </summary>
		public ActivationStartStop(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);	        
		}

		/// <summary>
		/// The formatter calls this when serializing; it passes info and this object to
		/// SerializationHelper.serializeObject, the counterpart of the constructor above.
		/// </summary>
		public void GetObjectData (SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);	        
		}
	}
}
