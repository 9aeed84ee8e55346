using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// This class is representing the persisted state of the program clock. 
	/// </summary>
	[Serializable()]
	public class PersistentProgramClockState : ISerializable
	{
		/// <summary>
		/// Both times are kept as DateTime values. The integer constructor rebuilds them from tick
		/// counts.
		/// </summary>
		private DateTime programClockTime;
		private DateTime lastCheckedMinut;
		private bool runningProgram;

		/// <summary>
		/// Constructor.
		/// </summary>
		public PersistentProgramClockState(DateTime dbProgramClockTime, DateTime dbLastCheckedMinut, bool dbRunningProgram)
		{	
			this.ProgramClockTime = dbProgramClockTime;
			this.LastCheckedMinut = dbLastCheckedMinut;
			this.RunningProgram = dbRunningProgram;
		}

		/// <summary>
		/// Constructor. Used to receive db value.
		/// </summary>
		/// <param name="dbProgramClockTime">ProgramClockTime value.</param>
		/// <param name="dbLastCheckedMinut">LastCheckedMinut value.</param>
		/// <param name="dbRunningProgram">RunningProgram value.</param>
		public PersistentProgramClockState(long dbProgramClockTime, long dbLastCheckedMinut, int dbRunningProgram)
		{	
			this.ProgramClockTime = new DateTime();
			// new DateTime() is tick zero, so adding the stored ticks rebuilds the exact moment.
			// For example, 864000000000 ticks gives 2 January of year 1 at 00:00.
			this.ProgramClockTime = programClockTime.AddTicks(dbProgramClockTime);
			this.LastCheckedMinut = new DateTime();
			this.LastCheckedMinut = lastCheckedMinut.AddTicks(dbLastCheckedMinut);
			// Any nonzero stored value, not just 1, counts as running.
			if(dbRunningProgram == 0)
			{
				this.RunningProgram = false;
			}
			else
			{
				this.RunningProgram = true;
			}
		}

		public PersistentProgramClockState()
		{
		}

		/// <summary>
		/// Property for ProgramClockTime.
		/// </summary>
		public DateTime ProgramClockTime
		{
			get
			{
				// DateTime Hour is always 0 to 23 and Minute always 0 to 59, so this check never
				// throws.
				if(programClockTime.Hour < 0 || programClockTime.Hour > 23
					|| programClockTime.Minute < 0 || programClockTime.Minute > 59)
				{
					throw new DataValidatingException("\nProgramClockTime property not a valid DateTime objekt.", "PersistentProgramClockState_ProgramClockTime");
				}
				return programClockTime;
			}
			set
			{				
				if(value.Hour < 0 || value.Hour > 23
					|| value.Minute < 0 || value.Minute > 59)
				{
					throw new DataValidatingException("\nProgramClockTime set value not a valid DateTime objekt.", "PersistentProgramClockState_ProgramClockTime");
				}
				
				programClockTime = value;
			}
		}

		/// <summary>
		/// Property for LastCheckedMinut.
		/// </summary>
		public DateTime LastCheckedMinut
		{
			get
			{
				if(lastCheckedMinut.Hour < 0 || lastCheckedMinut.Hour > 23 
					|| lastCheckedMinut.Minute < 0 || lastCheckedMinut.Minute > 59)
				{
					throw new DataValidatingException("\nLastCheckedMinut property not a valid DateTime objekt.", "PersistentProgramClockState_LastCheckedMinut");
				}
				return lastCheckedMinut;
			}
			set
			{				
				if(value.Hour < 0 || value.Hour > 23 
					|| value.Minute < 0 || value.Minute > 59)
				{
					throw new DataValidatingException("\nLastCheckedMinut set value not a valid DateTime objekt.", "PersistentProgramClockState_LastCheckedMinut");
				}
				lastCheckedMinut = value;
			}
		}

		/// <summary>
		/// Property for runningProgram.
		/// </summary>
		public bool RunningProgram
		{
			get{return runningProgram;}
			set{runningProgram = value;}
		}

		/// <summary>
		/// Returns a object that is identical with the current object.
		/// </summary>
		public PersistentProgramClockState clone()
		{
			// The copy passes through the validating properties.
			return
				new PersistentProgramClockState(ProgramClockTime, LastCheckedMinut, RunningProgram);
		}

		/// <summary>
		/// Returns correct field values.
		/// </summary>
		public override string ToString()
		{
			// Uses the getters, so the DateTime parts are formatted with the current culture.
			return "PersistentProgramClockStates values are: " + 
				ProgramClockTime + ", " + LastCheckedMinut + ", " + RunningProgram;
		}		
		
		/// <summary>
		/// Constructor used for deserialize object.
		/// </summary>
		public PersistentProgramClockState(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		
		/// <summary>
		/// Method used for serialize object.
		/// </summary>
		[SecurityPermissionAttribute(SecurityAction.Demand,SerializationFormatter=true)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{			
			SerializationHelper.serializeObject(info, this);	
		}
	}
}
