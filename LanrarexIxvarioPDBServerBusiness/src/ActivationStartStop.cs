/*
 * Represents a program line that adds an activation time, an activation method and ten logical
 * output numbers to the ProgramLine base values. Each of these values is range-checked in both its
 * setter and its getter, and a violation raises DataValidatingException naming the property. All
 * constructors assign through the setters, so a bad argument stops construction at the first value
 * that fails. The agitator values are set to AgitatorSpeed.STOP and 0 whatever is passed. clone
 * reads through the getters and rebuilds through the typed constructor, while serialization is
 * handed to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities {
	/// <summary>
	/// PL_ActivationStartStop
	/// </summary>
	[Serializable()]
	public class ActivationStartStop : ProgramLine , ISerializable {
		#region DVF_properties
		/// <summary>
		/// Seconds, valid from 0 to 999 inclusive; the default 0 is valid.
		/// </summary>
		private int activationTimeInSec;
		/// <summary>
		/// Starts as CONTINUE, so an instance made by the empty constructor already passes the enum
		/// check in the getter.
		/// </summary>
		private ACTIVATIONMETHOD activationMethod = ACTIVATIONMETHOD.CONTINUE;
		/// <summary>
		/// Output number; valid values are 0 or 10000 to 50000 inclusive, and the default 0 passes.
		/// Example: 9999 and 50001 are rejected, 10000 and 50000 are accepted.
		/// </summary>
		private int logicalOut1;
		/// <summary>
		/// Same rule as logicalOut1; each of the ten outputs is checked on its own, so the same
		/// number may appear in several outputs.
		/// </summary>
		private int logicalOut2;
		private int logicalOut3;
		private int logicalOut4;
		private int logicalOut5;
		private int logicalOut6;
		private int logicalOut7;
		private int logicalOut8;
		private int logicalOut9;
		private int logicalOut10;


		/// <summary>
		/// Property for ActivationTimeInSec ( int )
		/// </summary>
		public int ActivationTimeInSec {
			// The getter re-checks the stored value on every read, so an out-of-range field throws
			// here instead of being returned; clone reads through this path too.
			get {
				if (0 > activationTimeInSec || activationTimeInSec > 999 ) throw new DataValidatingException("\nActivationTimeInSec property not between 0 and 999.", "ActivationStartStop_ActivationTimeInSec");
				return activationTimeInSec;
			}
			set {
				// Rejects negatives and anything above 999: -1 and 1000 throw while 0 and 999 are
				// stored; when it throws, the field keeps its previous value.
				if (0 > value || value > 999 )
					throw new DataValidatingException("\nActivationTimeInSec set value not between 0 and 999. Value was " + value + ".", "ActivationStartStop_ActivationTimeInSec");
				activationTimeInSec = value;
			}
		}

		/// <summary>
		/// Property for ActivationMethod ( ACTIVATIONMETHOD )
		/// </summary>
		public ACTIVATIONMETHOD ActivationMethod {
			get {
				// Enum.IsDefined is true only for a value that matches a declared member, so a
				// number cast into ACTIVATIONMETHOD with no matching member is rejected even
				// though the cast itself succeeded.
				if (!Enum.IsDefined(typeof(ACTIVATIONMETHOD), activationMethod))
					throw new DataValidatingException("\nActivationMethod property not a valid enum.", "ActivationStartStop_ActivationMethod");
				return activationMethod;
			}
			set {
				// This is the check that catches bad numbers from the int-based constructor, which
				// converts method with a plain (ACTIVATIONMETHOD) cast.
				if (!Enum.IsDefined(typeof(ACTIVATIONMETHOD), value))
					throw new DataValidatingException("\nActivationMethod set value not a valid enum. Value was " + value + ".", "ActivationStartStop_ActivationMethod");
				activationMethod = value;
			}
		}

		/// <summary>
		/// Property for LogicalOut1 ( int )
		/// </summary>
		public int LogicalOut1 {
			get {
				// Zero is allowed outside the range: the condition throws only when the value is
				// outside 10000 to 50000 and also not 0. Example: 0 passes, 5000 throws, 20000
				// passes.
				if ((10000 > logicalOut1 || logicalOut1 > 50000) && logicalOut1 != 0) throw new DataValidatingException("\nLogicalOut1 property not 0 or between 10.000 and 50.000, or 0.", "ActivationStartStop_LogicalOut1");
				return logicalOut1;
			}
			set {
				// Same rule as the getter; on failure the previous value is kept because the
				// assignment below is skipped.
				if ((10000 > value || value > 50000) && value != 0)
					throw new DataValidatingException("\nLogicalOut1 set value not 0 or between 10.000 and 50.000, or 0. Value was " + value + ".", "ActivationStartStop_LogicalOut1");
				logicalOut1 = value;
			}
		}

		/// <summary>
		/// Property for LogicalOut2 ( int )
		/// </summary>
		public int LogicalOut2 {
			get {
				// Same 0 or 10000 to 50000 rule as LogicalOut1, applied to the stored field on
				// read.
				if ((10000 > logicalOut2 || logicalOut2 > 50000) && logicalOut2 != 0) throw new DataValidatingException("\nLogicalOut2 property not 0 or between 10.000 and 50.000, or 0.", "ActivationStartStop_LogicalOut2");
				return logicalOut2;
			}
			set {
				if ((10000 > value || value > 50000) && value != 0)
					throw new DataValidatingException("\nLogicalOut2 set value not 0 or between 10.000 and 50.000, or 0. Value was " + value + ".", "ActivationStartStop_LogicalOut2");
				logicalOut2 = value;
			}
		}

		/// <summary>
		/// Property for LogicalOut3 ( int )
		/// </summary>
		public int LogicalOut3 {
			get {
				if ((10000 > logicalOut3 || logicalOut3 > 50000) && logicalOut3 != 0) throw new DataValidatingException("\nLogicalOut3 property not 0 or between 10.000 and 50.000, or 0.", "ActivationStartStop_LogicalOut3");
				return logicalOut3;
			}
			set {
				if ((10000 > value || value > 50000) && value != 0)
					throw new DataValidatingException("\nLogicalOut3 set value not 0 or between 10.000 and 50.000, or 0. Value was " + value + ".", "ActivationStartStop_LogicalOut3");
				logicalOut3 = value;
			}
		}

		/// <summary>
		/// Property for LogicalOut4 ( int )
		/// </summary>
		public int LogicalOut4 {
			get {
				if ((10000 > logicalOut4 || logicalOut4 > 50000) && logicalOut4 != 0) throw new DataValidatingException("\nLogicalOut4 property not 0 or between 10.000 and 50.000, or 0.", "ActivationStartStop_LogicalOut4");
				return logicalOut4;
			}
			set {
				if ((10000 > value || value > 50000) && value != 0) 
					throw new DataValidatingException("\nLogicalOut4 set value not 0 or between 10.000 and 50.000, or 0. Value was " + value + ".", "ActivationStartStop_LogicalOut4");
				logicalOut4 = value;
			}
		}

		/// <summary>
		/// Property for LogicalOut5 ( int )
		/// </summary>
		public int LogicalOut5 {
			get {
				if ((10000 > logicalOut5 || logicalOut5 > 50000) && logicalOut5 != 0) throw new DataValidatingException("\nLogicalOut5 property not 0 or between 10.000 and 50.000, or 0.", "ActivationStartStop_LogicalOut5");
				return logicalOut5;
			}
			set {
				if ((10000 > value || value > 50000) && value != 0)
					throw new DataValidatingException("\nLogicalOut5 set value not 0 or between 10.000 and 50.000, or 0. Value was " + value + ".", "ActivationStartStop_LogicalOut5");
				logicalOut5 = value;
			}
		}

		/// <summary>
		/// Property for LogicalOut6 ( int )
		/// </summary>
		public int LogicalOut6 {
			get {
				if ((10000 > logicalOut6 || logicalOut6 > 50000) && logicalOut6 != 0) throw new DataValidatingException("\nLogicalOut6 property not 0 or between 10.000 and 50.000, or 0.", "ActivationStartStop_LogicalOut6");
				return logicalOut6;
			}
			set {
				if ((10000 > value || value > 50000) && value != 0) 
					throw new DataValidatingException("\nLogicalOut6 set value not 0 or between 10.000 and 50.000, or 0. Value was " + value + ".", "ActivationStartStop_LogicalOut6");
				logicalOut6 = value;
			}
		}

		/// <summary>
		/// Property for LogicalOut7 ( int )
		/// </summary>
		public int LogicalOut7 {
			get {
				if ((10000 > logicalOut7 || logicalOut7 > 50000) && logicalOut7 != 0) throw new DataValidatingException("\nLogicalOut7 property not 0 or between 10.000 and 50.000, or 0.", "ActivationStartStop_LogicalOut7");
				return logicalOut7;
			}
			set {
				if ((10000 > value || value > 50000) && value != 0) 
					throw new DataValidatingException("\nLogicalOut7 set value not 0 or between 10.000 and 50.000, or 0. Value was " + value + ".", "ActivationStartStop_LogicalOut7");
				logicalOut7 = value;
			}
		}

		/// <summary>
		/// Property for LogicalOut8 ( int )
		/// </summary>
		public int LogicalOut8 {
			get {
				if ((10000 > logicalOut8 || logicalOut8 > 50000) && logicalOut8 != 0) throw new DataValidatingException("\nLogicalOut8 property not 0 or between 10.000 and 50.000, or 0.", "ActivationStartStop_LogicalOut8");
				return logicalOut8;
			}
			set {
				if ((10000 > value || value > 50000) && value != 0) 
					throw new DataValidatingException("\nLogicalOut8 set value not 0 or between 10.000 and 50.000, or 0. Value was " + value + ".", "ActivationStartStop_LogicalOut8");
				logicalOut8 = value;
			}
		}

		/// <summary>
		/// Property for LogicalOut9 ( int )
		/// </summary>
		public int LogicalOut9 {
			get {
				if ((10000 > logicalOut9 || logicalOut9 > 50000) && logicalOut9 != 0) throw new DataValidatingException("\nLogicalOut9 property not 0 or between 10.000 and 50.000, or 0.", "ActivationStartStop_LogicalOut9");
				return logicalOut9;
			}
			set {
				if ((10000 > value || value > 50000) && value != 0) 
					throw new DataValidatingException("\nLogicalOut9 set value not 0 or between 10.000 and 50.000, or 0. Value was " + value + ".", "ActivationStartStop_LogicalOut9");
				logicalOut9 = value;
			}
		}

		/// <summary>
		/// Property for LogicalOut10 ( int )
		/// </summary>
		public int LogicalOut10 {
			get {
				if ((10000 > logicalOut10 || logicalOut10 > 50000) && logicalOut10 != 0) throw new DataValidatingException("\nLogicalOut10 property not 0 or between 10.000 and 50.000, or 0.", "ActivationStartStop_LogicalOut10");
				return logicalOut10;
			}
			set {
				if ((10000 > value || value > 50000) && value != 0) 
					throw new DataValidatingException("\nLogicalOut10 set value not 0 or between 10.000 and 50.000, or 0. Value was " + value + ".", "ActivationStartStop_LogicalOut10");
				logicalOut10 = value;
			}
		}
		#endregion
		/// <summary>
		/// Empty constructor ( needed for cloning ). 
		/// </summary>
		public ActivationStartStop() {}
		
		/// <summary>
		/// Overloaded Constructor, which accepts following parameters: id, type, stepNumber, scaleId, digitalAgitatorSpeed, analogAgitatorSpeed, processNumber, isActive, activationTimeInSec, method, logicalOut1, logicalOut2, logicalOut3, logicalOut4, logicalOut5, logicalOut6, logicalOut7, logicalOut8, logicalOut9, logicalOut10
		/// </summary>
		public ActivationStartStop(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int activationTimeInSec, int method, int logicalOut1, int logicalOut2, int logicalOut3, int logicalOut4, int logicalOut5, int logicalOut6, int logicalOut7, int logicalOut8, int logicalOut9, int logicalOut10) {
			// Assignments run through the property setters in this order, so the first invalid
			// argument throws and later ones are never checked.
			Id = id;
			// The int is cast without a range check here; any validation of it depends on the Type
			// setter in ProgramLine.
			Type = (ProgramLineType) type;
			StepNumber = stepNumber;
			ScaleId = scaleId;
			// The digitalAgitatorSpeed and analogAgitatorSpeed arguments are not read; every
			// instance built by this constructor gets STOP and 0.
			DigitalAgitatorSpeed = AgitatorSpeed.STOP;
			AnalogAgitatorSpeed = 0;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			IsActive = isActive;
			// Checked against 0 to 999 by the setter.
			ActivationTimeInSec = activationTimeInSec;
			// A plain cast, checked by the ActivationMethod setter through Enum.IsDefined.
			ActivationMethod = (ACTIVATIONMETHOD) method;
			// Each output goes through the 0 or 10000 to 50000 check.
			LogicalOut1 = logicalOut1;
			LogicalOut2 = logicalOut2;
			LogicalOut3 = logicalOut3;
			LogicalOut4 = logicalOut4;
			LogicalOut5 = logicalOut5;
			LogicalOut6 = logicalOut6;
			LogicalOut7 = logicalOut7;
			LogicalOut8 = logicalOut8;
			LogicalOut9 = logicalOut9;
			LogicalOut10 = logicalOut10;
		}

		/// <summary>
		/// Overloaded Constructor, which accepts following parameters: id, type, stepNumber, scaleId, digitalAgitatorSpeed, analogAgitatorSpeed, processNumber, isActive, activationTimeInSec, method, logicalOut1, logicalOut2, logicalOut3, logicalOut4, logicalOut5, logicalOut6, logicalOut7, logicalOut8, logicalOut9, logicalOut10
		/// </summary>
		public ActivationStartStop(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int activationTimeInSec, ACTIVATIONMETHOD method, int logicalOut1, int logicalOut2, int logicalOut3, int logicalOut4, int logicalOut5, int logicalOut6, int logicalOut7, int logicalOut8, int logicalOut9, int logicalOut10) {
			// Typed counterpart of the int constructor and the overload that clone calls, with the
			// same setter validation and order.
			Id = id;
			Type = type;
			StepNumber = stepNumber;
			ScaleId = scaleId;
			// As in the other overloads, the agitator arguments are ignored and STOP and 0 are
			// stored.
			DigitalAgitatorSpeed = AgitatorSpeed.STOP;
			AnalogAgitatorSpeed = 0;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			IsActive = isActive;
			ActivationTimeInSec = activationTimeInSec;
			ActivationMethod = method;
			LogicalOut1 = logicalOut1;
			LogicalOut2 = logicalOut2;
			LogicalOut3 = logicalOut3;
			LogicalOut4 = logicalOut4;
			LogicalOut5 = logicalOut5;
			LogicalOut6 = logicalOut6;
			LogicalOut7 = logicalOut7;
			LogicalOut8 = logicalOut8;
			LogicalOut9 = logicalOut9;
			LogicalOut10 = logicalOut10;
		}

		/// <summary>
		/// Overloaded Constructor, which accepts following parameters: id, type, stepNumber, scaleId, digitalAgitatorSpeed, analogAgitatorSpeed, processNumber, isActive, activationTimeInSec, method, logicalOut1, logicalOut2, logicalOut3, logicalOut4, logicalOut5, logicalOut6, logicalOut7, logicalOut8, logicalOut9, logicalOut10
		/// </summary>
		public ActivationStartStop(ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int activationTimeInSec, ACTIVATIONMETHOD method, int logicalOut1, int logicalOut2, int logicalOut3, int logicalOut4, int logicalOut5, int logicalOut6, int logicalOut7, int logicalOut8, int logicalOut9, int logicalOut10) {
			// Same as the typed overload but without an id, so Id is not assigned here and keeps
			// the value the base class starts it with.
			Type = type;
			StepNumber = stepNumber;
			ScaleId = scaleId;
			// Agitator values are fixed to STOP and 0 here as well.
			DigitalAgitatorSpeed = AgitatorSpeed.STOP;
			AnalogAgitatorSpeed = 0;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			IsActive = isActive;
			ActivationTimeInSec = activationTimeInSec;
			ActivationMethod = method;
			LogicalOut1 = logicalOut1;
			LogicalOut2 = logicalOut2;
			LogicalOut3 = logicalOut3;
			LogicalOut4 = logicalOut4;
			LogicalOut5 = logicalOut5;
			LogicalOut6 = logicalOut6;
			LogicalOut7 = logicalOut7;
			LogicalOut8 = logicalOut8;
			LogicalOut9 = logicalOut9;
			LogicalOut10 = logicalOut10;
		}

		/// <summary>
		/// Method for returning a copy of this instance. ( Please override this method in any extended class! )
		/// </summary>
		/// <returns>Object of new instanciation with same property values.</returns>
		public override ProgramLine clone() {
			// Each argument is read through its getter, so a field that fails validation makes
			// clone throw, and the new instance re-checks everything through its setters. Because
			// the constructor ignores the agitator arguments, the copy always has STOP and 0 for
			// them.
			return new ActivationStartStop(Id,Type,StepNumber,ScaleId,DigitalAgitatorSpeed,AnalogAgitatorSpeed,FK_ProgramProcess_Number,IsActive,ActivationTimeInSec,ActivationMethod,LogicalOut1,LogicalOut2,LogicalOut3,LogicalOut4,LogicalOut5,LogicalOut6,LogicalOut7,LogicalOut8,LogicalOut9,LogicalOut10);
		}

		#region Serialization / ISerializable
		/// Constructor for deserializing this instance.
		public ActivationStartStop(SerializationInfo info, StreamingContext context) {
			// Restoring the fields is delegated to SerializationHelper with this instance as
			// target; this constructor runs no property checks of its own.
			SerializationHelper.deserializeObject(info , this);}

		/// Method for serializing this instance.
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			// Writes this instance's data into info through SerializationHelper, as the
			// counterpart of the deserializing constructor above.
			SerializationHelper.serializeObject(info , this);}
		#endregion
	}
}
