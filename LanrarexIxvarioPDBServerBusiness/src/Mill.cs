/*
 * Groups six logic I/O points for a mill: three speed outputs, forward and backward outputs and a
 * fail input. Each point may be null; when present, its LogicId must be 0 or 10000 to 50000, which
 * is checked on both set and get with DataValidatingException. getDigitalSpeed decodes the middle
 * and low speed outputs into a MILL_SPEED, and getAnalogSpeed reads the frequency output's state;
 * both return a stop value instead of throwing. clone makes a deep copy by cloning each non-null
 * point.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities {
	/// <summary>
	/// Mill
	/// </summary>
	[Serializable()]
	public class Mill : ISerializable {
		#region members
		/// <summary>
		/// Together with logicIOSpeedLowOut this forms the two-bit speed code read by
		/// getDigitalSpeed.
		/// </summary>
		private LogicIO logicIOSpeedMiddleOut;
		private LogicIO logicIOSpeedLowOut;
		/// <summary>
		/// Its LogicState is returned by getAnalogSpeed.
		/// </summary>
		private LogicIO logicIOSpeedFreqOut;
		private LogicIO logicIOForwardOut;
		private LogicIO logicIOBackwardOut;
		private LogicIO logicIOFailIn;
		#endregion

		#region constructors
		/// <summary>
		/// Empty constructor ( needed for cloning ). 
		/// </summary>
		public Mill() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="Mill"/> class.
		/// </summary>
		public Mill(LogicIO dbLogicIOSpeedMiddleOut, LogicIO dbLogicIOSpeedLowOut,
			LogicIO dbLogicIOSpeedFreqOut, LogicIO dbLogicIOForwardOut,LogicIO dbLogicIOBackwardOut,
			LogicIO dbLogicIOFailIn) {
			// Assigned through the setters, so any point with a LogicId outside the allowed range
			// stops construction; null arguments are accepted.
			LogicIOSpeedMiddleOut = dbLogicIOSpeedMiddleOut;
			LogicIOSpeedLowOut = dbLogicIOSpeedLowOut;
			LogicIOSpeedFreqOut = dbLogicIOSpeedFreqOut;
			LogicIOForwardOut = dbLogicIOForwardOut;
			LogicIOBackwardOut = dbLogicIOBackwardOut;
			LogicIOFailIn = dbLogicIOFailIn;
		}
		#endregion

		#region properties
		public LogicIO LogicIOSpeedMiddleOut {
			get {
				if (logicIOSpeedMiddleOut != null) {
					// Only LogicId is checked, not LogicState. Example: LogicId 0 or 12000 passes,
					// 9000 throws.
					if ((10000 > logicIOSpeedMiddleOut.LogicId || logicIOSpeedMiddleOut.LogicId > 50000) && logicIOSpeedMiddleOut.LogicId != 0)
						throw new DataValidatingException("\nLogicIOSpeedMiddleOut´s LogicId property not 0 or between 10.000 and 50.000.", "Mill_LogicIOSpeedMiddleOut");
				}
				return logicIOSpeedMiddleOut;
			}
			set {
				if (value != null) {
					// On failure the old reference is kept, since the assignment is skipped.
					if ((10000 > value.LogicId || value.LogicId > 50000) && value.LogicId != 0)
						throw new DataValidatingException("\nLogicIOSpeedMiddleOut´s LogicId set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Mill_LogicIOSpeedMiddleOut");
				}
				logicIOSpeedMiddleOut = value;
			}
		}
		public LogicIO LogicIOSpeedLowOut {
			get {
				if (logicIOSpeedLowOut != null) {
					if ((10000 > logicIOSpeedLowOut.LogicId || logicIOSpeedLowOut.LogicId > 50000) && logicIOSpeedLowOut.LogicId != 0)
						throw new DataValidatingException("\nLogicIOSpeedLowOut´s LogicId property not 0 or between 10.000 and 50.000.", "Mill_LogicIOSpeedLowOut");
				}
				return logicIOSpeedLowOut;
			}
			set {
				if (value != null) {
					if ((10000 > value.LogicId || value.LogicId > 50000) && value.LogicId != 0)
						throw new DataValidatingException("\nLogicIOSpeedLowOut´s LogicId set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Mill_LogicIOSpeedLowOut");
				}
				logicIOSpeedLowOut = value;
			}
		}
		public LogicIO LogicIOSpeedFreqOut {
			get {
				if (logicIOSpeedFreqOut != null) {
					if ((10000 > logicIOSpeedFreqOut.LogicId || logicIOSpeedFreqOut.LogicId > 50000) && logicIOSpeedFreqOut.LogicId != 0)
						throw new DataValidatingException("\nLogicIOSpeedFreqOut´s LogicId property not 0 or between 10.000 and 50.000.", "Mill_LogicIOSpeedFreqOut");
				}
				return logicIOSpeedFreqOut;
			}
			set {
				if (value != null) {
					if ((10000 > value.LogicId || value.LogicId > 50000) &&  value.LogicId != 0)
						throw new DataValidatingException("\nLogicIOSpeedFreqOut´s LogicId set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Mill_LogicIOSpeedFreqOut");
				}
				logicIOSpeedFreqOut = value;
			}
		}
		public LogicIO LogicIOForwardOut {
			get {
				if (logicIOForwardOut != null) {
					if ((10000 > logicIOForwardOut.LogicId || logicIOForwardOut.LogicId > 50000) && logicIOForwardOut.LogicId != 0)
						throw new DataValidatingException("\nLogicIOForwardOut´s LogicId property not 0 or between 10.000 and 50.000.", "Mill_LogicIOForwardOut");
				}
				return logicIOForwardOut;
			}
			set {
				if (value != null) {
					if ((10000 > value.LogicId || value.LogicId > 50000) && value.LogicId != 0)
						throw new DataValidatingException("\nLogicIOForwardOut´s LogicId set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Mill_LogicIOForwardOut");
				}
				logicIOForwardOut = value;
			}
		}
		public LogicIO LogicIOBackwardOut {
			get {
				if (logicIOBackwardOut != null) {
					if ((10000 > logicIOBackwardOut.LogicId || logicIOBackwardOut.LogicId > 50000) && logicIOBackwardOut.LogicId != 0)
						throw new DataValidatingException("\nLogicIOBackwardOut´s LogicId property not 0 or between 10.000 and 50.000.", "Mill_LogicIOBackwardOut");
				}
				return logicIOBackwardOut;
			}
			set {
				if (value != null) {
					if ((10000 > value.LogicId || value.LogicId > 50000) && value.LogicId != 0)
						throw new DataValidatingException("\nLogicIOBackwardOut´s LogicId set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Mill_LogicIOBackwardOut");
				}
				logicIOBackwardOut = value;
			}
		}
		public LogicIO LogicIOFailIn {
			get {
				if (logicIOFailIn != null) {
					if ((10000 > logicIOFailIn.LogicId || logicIOFailIn.LogicId > 50000) &&  logicIOFailIn.LogicId != 0)
						throw new DataValidatingException("\nLogicIOFailIn´s LogicId property not 0 or between 10.000 and 50.000.", "Mill_LogicIOFailIn");
				}
				return logicIOFailIn;
			}
			set {
				if (value != null) {
					if ((10000 > value.LogicId || value.LogicId > 50000) && value.LogicId != 0)
						throw new DataValidatingException("\nLogicIOFailIn´s LogicId set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "Mill_LogicIOFailIn");
				}
				logicIOFailIn = value;
			}
		}
		#endregion

		#region public methods
		/// <summary>
		/// Method for returning a copy of this instance. ( Please override this method in any extended class! )
		/// </summary>
		/// <returns>Object of new instanciation with same property values.</returns>
		public Mill clone() {
			// Reads through the getters, so an invalid point throws here. Each non-null LogicIO is
			// cloned, so the copy shares no point objects with this instance, and nulls stay null.
			return new Mill(
				this.LogicIOSpeedMiddleOut != null ? this.LogicIOSpeedMiddleOut.clone() : null,
				this.LogicIOSpeedLowOut != null ? this.LogicIOSpeedLowOut.clone() : null,
				this.LogicIOSpeedFreqOut != null ? this.LogicIOSpeedFreqOut.clone() : null,
				this.LogicIOForwardOut != null ? this.LogicIOForwardOut.clone() : null,
				this.LogicIOBackwardOut != null ? this.LogicIOBackwardOut.clone() : null,
				this.LogicIOFailIn != null ? this.LogicIOFailIn.clone() : null
				);
		}

		/// <summary>
		/// Gets the digital speed.
		/// </summary>
		/// <returns>MILL_SPEED</returns>
		public MILL_SPEED getDigitalSpeed() {
			// Reads the fields directly rather than the properties, so LogicId is not checked
			// here; a null point raises NullReferenceException, which the catch turns into STOP.
			try {
				// Middle and low states decode as 0/0 STOP, 0/1 LOW, 1/0 MIDDLE, 1/1 HIGH.
				if (logicIOSpeedMiddleOut.LogicState.Equals(0) && logicIOSpeedLowOut.LogicState.Equals(0))
					return MILL_SPEED.STOP;
				if (logicIOSpeedMiddleOut.LogicState.Equals(0) && logicIOSpeedLowOut.LogicState.Equals(1))
					return MILL_SPEED.LOW;
				if (logicIOSpeedMiddleOut.LogicState.Equals(1) && logicIOSpeedLowOut.LogicState.Equals(0))
					return MILL_SPEED.MIDDLE;
				if (logicIOSpeedMiddleOut.LogicState.Equals(1) && logicIOSpeedLowOut.LogicState.Equals(1))
					return MILL_SPEED.HIGH;
				// A state other than 0 or 1 on either output, e.g. 2, matches no case and also
				// gives STOP.
				return MILL_SPEED.STOP;
			} catch (Exception) {
				return MILL_SPEED.STOP;
			}
		}

		/// <summary>
		/// Gets the analog speed.
		/// </summary>
		/// <returns></returns>
		public int getAnalogSpeed() {
			try {
				// Goes through the property getter, so a null point (NullReferenceException) or an
				// invalid LogicId (DataValidatingException) ends in the catch and yields 0;
				// otherwise the raw state is returned unscaled.
				return LogicIOSpeedFreqOut.LogicState;
			} catch (Exception) {
				return 0;
			}
		}
		#endregion

		#region Serialization / ISerializable
		/// Constructor for deserializing this instance.
		public Mill(SerializationInfo info, StreamingContext context) {
			// Restoring the six points is delegated to SerializationHelper.
			SerializationHelper.deserializeObject(info , this);}

		/// Method for serializing this instance.
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			// Counterpart of the constructor above, writing this instance into info.
			SerializationHelper.serializeObject(info , this);}
		#endregion
	}
}
