/*
 * Holds one log record of a program process run: a PC id, a process number, start and stop times,
 * start and stop steps, a next start time and a name. Each public property checks its value on
 * both set and get and throws DataValidatingException when it is out of range, so a bad stored
 * value surfaces on the first read, including inside clone and ToString. While the object sits in
 * a list assigned to m_list, every property setter reports an ItemChanged event carrying the
 * object's index through InvokeListChanged, which passes it on to the list's InvokeOnListChanged.
 * Serialization in both directions is handed to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Beskrivelse for LogProgramProcess, indeholder programprocesserne der i while programprocessen bliver udført. 
	/// Dette BE (Business Entity) objekt referere til LogProgramProcess tabellen i DatabaseMaster.
	/// </summary>
	[Serializable]
	public class LogProgramProcess: ISerializable
	{
		/// <summary>
		/// Backing fields start at zero or the default DateTime and are range-checked only when
		/// written through the properties; reading a property checks the stored value again.
		/// </summary>
		private int id;
		private int pcId;
		private int programProcessNo;
		private System.DateTime startTime;
		private System.DateTime stopTime;
		private int startStep;
		private int stopStep;
		private System.DateTime nextStartTime;
		/// <summary>
		/// Starts as an empty string, so an object from the empty constructor returns "" for Name.
		/// </summary>
		private String name = "";

		/// <summary>
		/// Assigned from outside to the owning list; it must be a LogProgramProcessList_Adv or
		/// InvokeListChanged throws InvalidCastException. Because it is NonSerialized it is null
		/// after deserialization, so no change events fire until it is set again.
		/// </summary>
		[NonSerialized()] public IList m_list;
		
		/// <summary>
		/// Constructor for LogProgramProcess
		/// </summary>
		public LogProgramProcess(int dbId, int dbPcId, int dbProgramProcessNo, DateTime dbStartTime, DateTime dbStopTime, int dbStartStep, int dbStopStep, DateTime dbNextStartTime, String dbName)
		{
			// Values go through the property setters, so each one is range-checked here;
			// nextStartTime and name are written to the fields directly and keep exactly what was
			// passed, single quotes included.
			this.Id = dbId;
			this.PcId = dbPcId;
			this.ProgramProcessNo = dbProgramProcessNo;
			this.StartTime = dbStartTime;
			this.StopTime = dbStopTime;
			this.StartStep = dbStartStep;
			this.StopStep = dbStopStep;
			this.nextStartTime = dbNextStartTime;
			this.name = dbName;
		}

		/// <summary>
		/// Constructor for LogProgramProcess
		/// </summary>
		public LogProgramProcess(int dbId, int dbPcId, int dbProgramProcessNo, long dbStartTime, long dbStopTime, int dbStartStep, int dbStopStep, String dbName)
		{
			this.Id = dbId;
			this.PcId = dbPcId;
			this.ProgramProcessNo = dbProgramProcessNo;
			// Times arrive as tick counts of 100 ns from the default DateTime, midnight on 1
			// January of year 1; for example 864000000000 ticks gives midnight on 2 January of
			// year 1. AddTicks throws ArgumentOutOfRangeException when the count lands outside the
			// DateTime range, as a negative count does.
			this.StartTime = new System.DateTime();
			this.StartTime = (this.startTime).AddTicks(dbStartTime);
			this.StopTime = new System.DateTime();
			this.StopTime = (this.stopTime).AddTicks(dbStopTime);
			this.StartStep = dbStartStep;
			this.StopStep = dbStopStep;
			// This constructor leaves nextStartTime at the default DateTime and stores name
			// without quote stripping.
			this.name = dbName;
		}
		
		/// <summary>
		/// Constructor for LogProgramProcess
		/// </summary>
		public LogProgramProcess()
		{
		}
		
		
		/// <summary>
		/// Passes a change notification to the owning list when one is attached; the cast assumes
		/// m_list is a LogProgramProcessList_Adv.
		/// </summary>
		public virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			if (this.m_list != null)
			{
				((LogProgramProcessList_Adv) this.m_list).InvokeOnListChanged(e);
			}
		}

		public String Name
		{
			get
			{
				return this.name;
			}
			set
			{
				// Single quotes are removed before storing, so "it's" becomes "its"; a null value
				// throws NullReferenceException from Replace.
				value = value.Replace("'", "");
				this.name = value;
				if (this.m_list != null)
				{
					// IndexOf gives the object's position in the list, or -1 when it is not in it,
					// and that index is carried in the ItemChanged event.
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}
		
		public int Id
		{
			get
			{
				// The getter checks the field as well, so a negative id that reached the field
				// without going through the setter throws on read.
				if (this.id < 0)
				{
					throw new DataValidatingException("\nId property less than 0." , "LogProgramProcess_Id");
				}
				return this.id;
			}
			set
			{
				if (value < 0)
				{
					throw new DataValidatingException("\nId set value less than 0. Value was " + value + "." , "LogProgramProcess_Id");
				}
				this.id = value;
				if (this.m_list != null)
				{
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}
		
		public int PcId
		{
			get
			{
				// PcId must lie in 0..199 inclusive; 199 is accepted and 200 throws.
				if (0 > this.pcId || this.pcId > 199)
				{
					throw new DataValidatingException("\nPcId property not between 0 and 199." , "LogProgramProcess_PcId");
				}
				return this.pcId;
			}
			set
			{
				if (0 > value || value > 199)
				{
					throw new DataValidatingException("\nPcId set value not between 0 and 199. Value was " + value + "." , "LogProgramProcess_PcId");
				}
				this.pcId = value;
				if (this.m_list != null)
				{
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}
		
		public int ProgramProcessNo
		{
			get
			{
				if (0 > this.programProcessNo || this.programProcessNo > 99)
				{
					throw new DataValidatingException("\nProgramProcessNo property not between 0 and 99." , "LogProgramProcess_ProgramProcessNo");
				}
				return this.programProcessNo;
			}
			set
			{
				if (0 > value || value > 99)
				{
					throw new DataValidatingException("\nProgramProcessNo set value not between 0 and 99. Value was " + value + "." , "LogProgramProcess_ProgramProcessNo");
				}
				this.programProcessNo = value;
				if (this.m_list != null)
				{
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}
		
		public System.DateTime NextStartTime
		{
			get
			{
				// Only the hour (0..23) and minute (0..59) are checked; the date part is not
				// examined.
				if (0 > this.nextStartTime.Hour || this.nextStartTime.Hour > 23 || 0 > this.nextStartTime.Minute || this.nextStartTime.Minute > 59)
				{
					throw new DataValidatingException("\nnextStartTime property not a valid DateTime objekt." , "LogProgramProcess_NextStartTime");
				}
				return this.nextStartTime;
			}
			set
			{
				if (0 > value.Hour || value.Hour > 23 || 0 > value.Minute || value.Minute > 59)
				{
					throw new DataValidatingException("\nStartTime set value not a valid DateTime objekt." , "LogProgramProcess_NextStartTime");
				}
				this.nextStartTime = value;
				if (this.m_list != null)
				{
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}
		
		public System.DateTime StartTime
		{
			get
			{
				if (0 > startTime.Hour || startTime.Hour > 23 || 0 > startTime.Minute || startTime.Minute > 59)
				{
					throw new DataValidatingException("\nStartTime property not a valid DateTime objekt." , "LogProgramProcess_StartTime");
				}
				return startTime;
			}
			set
			{
				if (0 > value.Hour || value.Hour > 23 || 0 > value.Minute || value.Minute > 59)
				{
					throw new DataValidatingException("\nStartTime set value not a valid DateTime objekt." , "LogProgramProcess_StartTime");
				}
				startTime = value;
				if (this.m_list != null)
				{
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

		public System.DateTime StopTime
		{
			get
			{
				if (0 > stopTime.Hour || stopTime.Hour > 23 || 0 > stopTime.Minute || stopTime.Minute > 59)
				{
					throw new DataValidatingException("\nStopTime property not a valid DateTime objekt." , "LogProgramProcess_StopTime");
				}
				return stopTime;
			}
			set
			{
				if (0 > value.Hour || value.Hour > 23 || 0 > value.Minute || value.Minute > 59)
				{
					throw new DataValidatingException("\nStopTime set value not a valid DateTime objekt." , "LogProgramProcess_StopTime");
				}
				stopTime = value;
				if (this.m_list != null)
				{
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}
		
		/// <summary>
		/// StartStep and StopStep each accept 0..25 inclusive; the code does not require StartStep
		/// to be at or below StopStep.
		/// </summary>
		public int StartStep
		{
			get
			{
				if (0 > this.startStep || this.startStep > 25)
				{
					throw new DataValidatingException("\nStartStep property not between 0 and 25." , "LogProgramProcess_StartStep");
				}
				return this.startStep;
			}
			set
			{
				if (0 > value || value > 25)
				{
					throw new DataValidatingException("\nStartStep set value not between 0 and 25. Value was " + value + "." , "LogProgramProcess_StartStep");
				}
				this.startStep = value;
				if (this.m_list != null)
				{
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}
		
		public int StopStep
		{
			get
			{
				if (0 > this.stopStep || this.stopStep > 25)
				{
					throw new DataValidatingException("\nStopStep property not between 0 and 25." , "LogProgramProcess_StopStep");
				}
				return this.stopStep;
			}
			set
			{
				if (0 > value || value > 25)
				{
					throw new DataValidatingException("\nStopStep set value not between 0 and 25. Value was " + value + "." , "LogProgramProcess_StopStep");
				}
				this.stopStep = value;
				if (this.m_list != null)
				{
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}
		
		public LogProgramProcess clone()
		{
			// Copies through the getters, so cloning throws if any stored field fails its check;
			// the copy comes from the first constructor, so its m_list is null and it raises no
			// list events.
			return new LogProgramProcess(Id, PcId, ProgramProcessNo, StartTime, StopTime, StartStep, StopStep, NextStartTime, Name);
		}

		public override String ToString()
		{
			// Builds the text through the getters as well, so ToString on an object with an
			// out-of-range field throws DataValidatingException.
			return "LogProgramProcess values are: Id = " + Id + ", PcId = " + PcId + ", ProgramProcessNo = " + ProgramProcessNo + ", StartTime = " + StartTime + ", StopTime = " + StopTime + ", StartStep = " + StartStep + ", StopStep = " + StopStep + ", NextStartTime = " + NextStartTime + ", Name = " + Name;
		}

		#region De-/Serialization
		
		/// <summary>
		/// Constructor for LogProgramProcess Deserializing
		/// </summary>
		public LogProgramProcess(SerializationInfo info, StreamingContext context)
		{
			// Deserialize
			SerializationHelper.deserializeObject(info, this);
			
		}
		/// <summary>
		/// Method for LogProgramProcess Serializing
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			// Serialize
			SerializationHelper.serializeObject(info, this);
		}
	
		#endregion

	}
}
