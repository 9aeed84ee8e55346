/*
 * Holds one program line that jumps to another program process and step, with a time period, day
 * and time selectors, a synchronize reference, a process controller, a logic input and a logical
 * state. Every property checks its range both when set and when read, and throws
 * DataValidatingException on a bad value. The two constructors differ only in whether the database
 * ints and ticks or the typed enums and TimeSpan are passed in. clone and the serialization
 * members copy the data through these same checks or through SerializationHelper.
 */
using System;
using System.Runtime.Serialization;
using Microsoft.Win32;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
	public class GoToAndDo : ProgramLine, ISerializable
	{
		#region private member variables
		
		/// <summary>
		/// Backing fields are read only through the checking getters, so a field that holds a bad
		/// value makes its getter throw.
		/// </summary>
		private int			goToProgramProcessNumber;
		private int			goToStepNumber;
		/// <summary>
		/// Starts at zero ticks, so an object built by the empty constructor still passes the
		/// TimePeriode check.
		/// </summary>
		private TimeSpan 	timePeriode = new TimeSpan(0);
		private WhichDay	whichDay;
		/// <summary>
		/// Given a starting value here because the getter demands a defined enum member, unlike
		/// whichDay, which keeps the numeric default.
		/// </summary>
		private WhichTime	whichTime = WhichTime.ALWAYS;
		private int			synchronizeRef;
		private int			processControllerId;
		private int			logicId;
		private int			logicalState;

		#endregion

		#region constructor
		/// <summary>
		/// Leaves every field at its initializer or default. Reading a property whose field value
		/// fails its check will throw.
		/// </summary>
		public GoToAndDo()
		{
		}
		
		// construktor where the datatypes from the database is used
		public GoToAndDo(int id,
						 int type, 
						 int stepNumber, 
						 int scaleId, 
						 int fK_ProgramProcess_Number,
						 int isActive,
						 int goToProgramProcessNumber,
						 int goToStepNumber,
						 long dbTimePeriode,
						 int whichDay,
						 int whichTime,
						 int synchronizeRef,
						 int processControllerId,
						 int logicId,
						 int logicalState)
		{
			// Every assignment goes through a checking setter, so the first bad argument throws
			// and the fields after it are never set.
			this.Id = id;
			this.Type = ( ProgramLineType)type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.GoToProgramProcessNumber = goToProgramProcessNumber;
			this.GoToStepNumber = goToStepNumber;
			// The database value is taken as ticks, so 36000000000 becomes a span of one hour.
			this.TimePeriode = new TimeSpan( dbTimePeriode );
			// The plain cast does not check the int; the WhichDay setter rejects it with
			// Enum.IsDefined if it is not a defined member.
			this.WhichDay = ( WhichDay) whichDay;
			this.WhichTime = ( WhichTime) whichTime;
			this.SynchronizeRef = synchronizeRef;
			this.ProcessControllerId = processControllerId;
			this.LogicId = logicId;
			this.LogicalState = logicalState;
		}

		// construktor where the enums is used
		public GoToAndDo(int id,
						 ProgramLineType type, 
						 int stepNumber, 
						 int scaleId, 
						 int fK_ProgramProcess_Number,
						 int isActive,
						 int goToProgramProcessNumber,
						 int goToStepNumber,
						 TimeSpan dbTimePeriode,
						 WhichDay whichDay,
						 WhichTime whichTime,
						 int synchronizeRef,
						 int processControllerId,
						 int logicId,
						 int logicalState)
		{
			this.Id = id;
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.GoToProgramProcessNumber = goToProgramProcessNumber;
			this.GoToStepNumber = goToStepNumber;
			this.TimePeriode = dbTimePeriode;
			this.WhichDay = whichDay;
			this.WhichTime = whichTime;
			this.SynchronizeRef = synchronizeRef;
			this.ProcessControllerId = processControllerId;
			this.LogicId = logicId;
			this.LogicalState = logicalState;
		}

		#endregion
		
		#region public member variables

		public int GoToProgramProcessNumber
		{
			get
			{
				// The same range as SynchronizeRef, 0 to 99 inclusive; the getter checks again in
				// case the field was written another way, such as by deserialization.
				if (0 > this.goToProgramProcessNumber || goToProgramProcessNumber > 99)
					throw new DataValidatingException( "\nGoToProgramProcessNumber property not between 0 and 99.", "GoToAndDo_GoToProgramProcessNumber");
				return this.goToProgramProcessNumber;
			}
			set
			{
				if (0 > value || value > 99)
					throw new DataValidatingException( "\nGoToProgramProcessNumber set value not between 0 and 99. Value was "+value+".", "GoToAndDo_GoToProgramProcessNumber");
				this.goToProgramProcessNumber = value; 
			}
		}

		public int GoToStepNumber
		{
			get
			{
				// Steps run from 0 to 25 inclusive, so 26 is rejected.
				if (0 > this.goToStepNumber || goToStepNumber > 25)
					throw new DataValidatingException( "\nGoToStepNumber property not between 0 and 25.", "GoToAndDo_GoToStepNumber");
				return this.goToStepNumber;
			}
			set
			{
				if (0 > value || value > 25)
					throw new DataValidatingException( "\nGoToStepNumber set value not between 0 and 25. Value was "+value+".", "GoToAndDo_GoToStepNumber");
				this.goToStepNumber = value; 
			}
		}

		public TimeSpan TimePeriode
		{
			get
			{
				// TimeSpan.Hours and Minutes are already limited to -23..23 and -59..59, so this
				// test only rejects spans with a negative hour or minute part. The Days and
				// Seconds parts are not checked: a span of 1 day 2 hours passes, and so does -10
				// seconds, whose Hours and Minutes are both 0.
				if (0 > this.timePeriode.Hours || this.timePeriode.Hours > 23 || 0 > this.timePeriode.Minutes || this.timePeriode.Minutes > 59)
					throw new DataValidatingException( "\nTimePeriode property not a valid TimeSpan objekt.", "GoToAndDo_TimePeriode");
				return this.timePeriode;
			}
			set
			{
				
				// Uses the same test as the getter; for example, a span of -30 minutes has Minutes
				// of -30 and is rejected.
				if (0 > value.Hours || value.Hours > 23 || 0 > value.Minutes || value.Minutes > 59)
					throw new DataValidatingException( "\nTimePeriode set value not a valid TimeSpan objekt. Value was "+value+".", "GoToAndDo_TimePeriode");
				this.timePeriode = value; 
			}
		}
		
		public WhichDay WhichDay
		{
			get
			{
				// The check is made on the enum value, so a number cast in without a matching
				// member fails here.
				if (!Enum.IsDefined(typeof(WhichDay),whichDay))
					throw new DataValidatingException( "\nWhichDay property not a valid enum.", "GoToAndDo_WhichDay");
				return this.whichDay;
			}
			set
			{
				if (!Enum.IsDefined(typeof(WhichDay),value))
					throw new DataValidatingException( "\nWhichDay set value not a valid enum. Value was "+value+".", "GoToAndDo_WhichDay");
				this.whichDay = value; 
			}
		}
		
		public WhichTime WhichTime
		{
			get
			{
				if (!Enum.IsDefined(typeof(WhichTime),whichTime))
					throw new DataValidatingException( "\nWhichTime property not a valid enum.", "GoToAndDo_WhichTime");
				return this.whichTime;
			}
			set
			{
				if (!Enum.IsDefined(typeof(WhichTime),value))
					throw new DataValidatingException( "\nWhichTime set value not a valid enum. Value was "+value+".", "GoToAndDo_WhichTime");
				this.whichTime = value; 
			}
		}

		public int SynchronizeRef
		{
			get
			{
				if (0 > this.synchronizeRef || synchronizeRef > 99)
					throw new DataValidatingException( "\nSynchronizeRef property not between 0 and 99.", "GoToAndDo_SynchronizeRef");
				return this.synchronizeRef;
			}
			set
			{
				if (0 > value || value > 99)
					throw new DataValidatingException( "\nSynchronizeRef set value not between 0 and 99. Value was "+value+".", "GoToAndDo_SynchronizeRef");
				this.synchronizeRef = value; 
			}
		}

		public int ProcessControllerId
		{
			get
			{
				if (0 > this.processControllerId || processControllerId > 999)
					throw new DataValidatingException( "\nProcessControllerId property not between 0 and 999.", "GoToAndDo_ProcessControllerId");
				return this.processControllerId;
			}
			set
			{
				if (0 > value || value > 999)
					throw new DataValidatingException( "\nProcessControllerId set value not between 0 and 999. Value was "+value+".", "GoToAndDo_ProcessControllerId");
				this.processControllerId = value; 
			}
		}

		public int LogicId
		{
			get
			{
				// A value of 0 is accepted besides the range from Defines.DIGITALINOFFSET to
				// Defines.DIGITALINLAST, so an unset logic id passes.
				if ((Defines.DIGITALINOFFSET > this.logicId || logicId > Defines.DIGITALINLAST) && 0 != logicId)
					throw new DataValidatingException( "\nLogicalState property not between 20000 and 29999.", "GoToAndDo_LogicId");
				return this.logicId;
			}
			set
			{
				if ((Defines.DIGITALINOFFSET > value || value > Defines.DIGITALINLAST) && 0 != value)
					throw new DataValidatingException( "\nLogicId set value not between 20000 and 29999. Value was "+value+".", "GoToAndDo_LogicId");
				this.logicId = value; 
			}
		}

		public int LogicalState
		{
			get
			{
				// Only 0 and 1 are valid.
				if (0 > this.logicalState || logicalState > 1)
					throw new DataValidatingException( "\nLogicalState property not between 0 and 1.", "GoToAndDo_LogicalState");
				return this.logicalState;
			}
			set
			{
				if (0 > value || value > 1)
					throw new DataValidatingException( "\nLogicalState set value not between 0 and 1. Value was "+value+".", "GoToAndDo_LogicalState");
				this.logicalState = value; 
			}
		}

		#endregion

		public override ProgramLine clone()
		{
			// Passing the typed Type, TimeSpan and enum values picks the enum constructor. Each
			// value is read through its getter and written again through its setter, so cloning
			// throws if any stored field is out of range.
			return new GoToAndDo(Id, Type, StepNumber, ScaleId, FK_ProgramProcess_Number, IsActive, 
										GoToProgramProcessNumber, GoToStepNumber, TimePeriode, WhichDay, 
										WhichTime, SynchronizeRef, ProcessControllerId, LogicId, LogicalState);
		}


		#region ISerializable Members
		// a special constructor which is needed for deserialize the datawithin this class
		// it is called within the GetObject to store the data, which should be deserialized in an lokal variable
		public GoToAndDo(SerializationInfo info, StreamingContext context) 
		{  
			// call a static method in the SerializableHelper class, to get the deserialized data back
			SerializationHelper.deserializeObject(info, this);
		}

		// when the serialize method get called, it calls this GetObjectData mehtod, to save/remeber the data
		// of the object in an object
		public void GetObjectData(SerializationInfo info,StreamingContext context)
		{
			// call a static method in the SerializableHelper class, to serialize the data
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	} // class GoToAndDo
} // namespace
