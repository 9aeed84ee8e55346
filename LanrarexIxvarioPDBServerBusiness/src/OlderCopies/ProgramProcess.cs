/*
 * Holds one numbered program process: a name, a planned and an actual start time, a duration and a
 * table of program lines keyed by step number. The three ordinary constructors set their values
 * through the validating property setters. Each of them then fills the table with
 * DefaultProgramLine entries for steps 1 through 25, so a process built this way starts with a
 * full set of placeholder steps. clone builds a new process from the current values and then swaps
 * that placeholder table for per-type copies of the source's lines. Serialization passes the whole
 * object to SerializationHelper in both directions.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for ProgramProcess.
	/// </summary>
	[Serializable]
	public class ProgramProcess : ISerializable
	{
		/// <summary>
		/// Number of placeholder lines each ordinary constructor puts into the table, numbered 1
		/// through 25 inclusive.
		/// </summary>
		private const int numberOfProgramLines = 25;

		
		/// <summary>
		/// Backing fields for the properties below: setting them through the properties keeps
		/// programProcessNumber in 0..99 and duration in 0..1439.
		/// </summary>
		private int programProcessNumber = 0;
		private string name = "";
		private DateTime startTime;
		private int duration = 0;
		private DateTime actualStartTime;

		//Key: StepNumber
		//Value: ProgramLine
		private Hashtable programLineHT;

		/// <summary>
		/// Builds a process with only its number set. The name stays empty and both start times
		/// keep the default DateTime, which is midnight on 0001-01-01. A number outside 0..99
		/// throws DataValidatingException before the table is created.
		/// </summary>
		public ProgramProcess(int dbProgramProcessNumber)
		{
			this.ProgramProcessNumber = dbProgramProcessNumber;
			this.ProgramLineHT = new Hashtable();
			// Step numbers run from 1, not 0, up to numberOfProgramLines. Each line is stored
			// under its own StepNumber, and Hashtable.Add throws ArgumentException on a repeated
			// key.
			for (int i = 1; i <= numberOfProgramLines; ++i)
			{
				DefaultProgramLine defProgLine = new DefaultProgramLine(i, dbProgramProcessNumber);
				this.ProgramLineHT.Add(defProgLine.StepNumber, defProgLine);
			}
		}

		/// <summary>
		/// Rebuilds a process from stored raw values in which both times arrive as tick counts.
		/// </summary>
		public ProgramProcess(int dbProgramProcessNumber, string dbName, long dbStartTime, int dbDuration, long dbActualStartTime)
		{
			this.ProgramProcessNumber = dbProgramProcessNumber;
			this.Name = dbName;
			// Adding the ticks to a default DateTime (tick 0) turns the stored count back into a
			// DateTime. For example, 36,000,000,000 ticks (one hour at 10,000,000 ticks per
			// second) gives 01:00 on 0001-01-01. A negative count, or one past DateTime.MaxValue,
			// makes AddTicks throw ArgumentOutOfRangeException.
			this.StartTime = new DateTime();
			this.StartTime = StartTime.AddTicks(dbStartTime);
			this.Duration = dbDuration;
			// The actual start time is rebuilt the same way from its own tick count.
			this.ActualStartTime = new DateTime();
			this.ActualStartTime = ActualStartTime.AddTicks(dbActualStartTime);
			
			this.ProgramLineHT = new Hashtable();
			for (int i = 1; i <= numberOfProgramLines; ++i)
			{
				DefaultProgramLine defProgLine = new DefaultProgramLine(i, dbProgramProcessNumber);
				this.ProgramLineHT.Add(defProgLine.StepNumber, defProgLine);
			}
		}

		/// <summary>
		/// Same as the tick-based constructor but takes DateTime values directly. clone uses this
		/// overload, so a copy first gets the source's number, name, times and duration plus a
		/// fresh placeholder table.
		/// </summary>
		public ProgramProcess(int dbProgramProcessNumber, string dbName, DateTime dbStartTime, int dbDuration, DateTime dbActualStartTime)
		{
			this.ProgramProcessNumber = dbProgramProcessNumber;
			this.Name = dbName;
			this.StartTime = new DateTime();
			this.StartTime = dbStartTime;
			this.Duration = dbDuration;
			this.ActualStartTime = new DateTime();
			this.ActualStartTime = dbActualStartTime;

			this.ProgramLineHT = new Hashtable();
			for (int i = 1; i <= numberOfProgramLines; ++i)
			{
				DefaultProgramLine defProgLine = new DefaultProgramLine(i, dbProgramProcessNumber);
				this.ProgramLineHT.Add(defProgLine.StepNumber, defProgLine);
			}
		}

		#region Properties

		public int ProgramProcessNumber
		{
			get
			{
				// The getter repeats the 0..99 check, so an out-of-range value held in the field
				// throws on read instead of being returned.
				if (0 > this.programProcessNumber || this.programProcessNumber > 99)
					throw new DataValidatingException("\n" + "ProgramProcessNumber property not between 0 and 99.", "ProgramProcess_ProgramProcessNumber");
				return this.programProcessNumber;
			}

			set
			{
				// Setting 100 or -1 throws DataValidatingException and leaves the previous number
				// in place.
				if (!(0 <= value && value <= 99))
					throw new DataValidatingException("\n" + "ProgramProcessNumber set value not between 0 and 99. Value was " + value + ".", "ProgramProcess_ProgramProcessNumber");
				this.programProcessNumber = value;
			}
		}

		public string Name
		{
			get{return this.name;}
			set
			{
				// Every single quote is removed before storing, so "it's" is kept as "its". A null
				// value throws NullReferenceException from Replace.
				value = value.Replace("'","");
				this.name = value;
			}
		}


		public DateTime StartTime
		{
			get
			{
				
				// Only the hour and minute are examined; the date part of the value is not checked
				// at all.
				if (0 > this.startTime.Hour || this.startTime.Hour > 23 || 0 > this.startTime.Minute || this.startTime.Minute > 59)
					throw new DataValidatingException("\n" + "StartTime property not a valid DateTime objekt.", "ProgramProcess_StartTime");
				return this.startTime;
			}

			set
			{
				// A rejected value throws DataValidatingException with the value in its message,
				// and the field keeps its old value.
				if (!(0 <= value.Hour && value.Hour <= 23 && 0 <= value.Minute && value.Minute <= 59))
					throw new DataValidatingException("\n" + "StartTime set value not a valid DateTime objekt. Value was " + value + ".", "ProgramProcess_StartTime");
				this.startTime = value;
			}
		}

		public int Duration
		{
			get
			{
				// The getter throws if the field holds anything outside 0..1439.
				if (0 > this.duration || this.duration > 1439)
					throw new DataValidatingException("\n" + "Duration property not between 0 and 1439.", "ProgramProcess_Duration");
				return this.duration;
			}

			set
			{
				// Out-of-range input is clamped instead of rejected: -5 is stored as 0 and 2000 as
				// 1439, while 0..1439 is stored unchanged. Unlike the other setters in this class,
				// this one never throws.
				if (!(0 <= value && value <= 1439))
				{
					if(value < 0)
						this.duration = 0;
					else if(value > 1439)
						this.duration = 1439;
				}
				else
					this.duration = value;
			}
		}

		public DateTime ActualStartTime
		{
			get
			{
				// Checked the same way as StartTime: only the hour and minute are looked at.
				if (0 > this.actualStartTime.Hour || this.actualStartTime.Hour > 23 || 0 > this.actualStartTime.Minute || this.actualStartTime.Minute > 59)
					throw new DataValidatingException("\n" + "ActualStartTime property not a valid DateTime objekt.", "ProgramProcess_ActualStartTime");
				return this.actualStartTime;
			}

			set
			{
				if (!(0 <= value.Hour && value.Hour <= 23 && 0 <= value.Minute && value.Minute <= 59))
					throw new DataValidatingException("\n" + "ActualStartTime set value not a valid DateTime objekt.", "ProgramProcess_ActualStartTime");
				this.actualStartTime = value;
			}
		}

		/// <summary>
		/// Returns the table object itself, so callers that add or replace entries change this
		/// process directly. The setter replaces the whole table, which clone relies on.
		/// </summary>
		public Hashtable ProgramLineHT
		{
			get{return  this.programLineHT;}
			set{this.programLineHT = value;}
		}



		#endregion


		/// <summary>
		/// Produces a copy whose lines are separate objects. The header values go through the
		/// DateTime constructor and its placeholder table is discarded. Each source line is then
		/// copied by its own type's clone and stored under that line's StepNumber. Reading the
		/// properties here runs their getter checks, so an out-of-range stored value throws before
		/// any copying starts.
		/// </summary>
		public ProgramProcess clone()
		{
			ProgramProcess dest = new ProgramProcess(this.ProgramProcessNumber, this.Name, this.StartTime, this.Duration, this.ActualStartTime);

			IDictionaryEnumerator en = this.ProgramLineHT.GetEnumerator();
			// A new empty table drops the 25 placeholders the constructor added. Without it, Add
			// would throw on the first step number already present.
			dest.ProgramLineHT = new Hashtable();
			while(en.MoveNext())
			{
				// The Type value decides which concrete class the entry is cast to. A line whose
				// Type does not match its actual class throws InvalidCastException.
				ProgramLine programLine = (ProgramLine)en.Value;
				switch(programLine.Type)
				{
					case ProgramLineType.MIX_INTAKE:
						programLine = (MixIntake)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (MixIntake)((MixIntake)programLine).clone());
						break;

					case ProgramLineType.MIXING:
						programLine = (Mixing)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (Mixing)((Mixing)programLine).clone());
						break;

					case ProgramLineType.PAUSE:
						programLine = (Pause)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (Pause)((Pause)programLine).clone());
						break;

					case ProgramLineType.RECIRCULATION:
						programLine = (Recirculation)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (Recirculation)((Recirculation)programLine).clone());
						break;

					case ProgramLineType.FEED_DISTRIBUTION:
						programLine = (FeedDistribution)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (FeedDistribution)((FeedDistribution)programLine).clone());
						break;
					
					case ProgramLineType.COMPONENT_INTAKE:
						programLine = (ComponentIntake)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (ComponentIntake)((ComponentIntake)programLine).clone());
						break;

					case ProgramLineType.WATER_DOSAGE:
						programLine = (WaterDosage)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (WaterDosage)((WaterDosage)programLine).clone());
						break;
					
					case ProgramLineType.TANK_EMPTYING:
						programLine = (TankEmptying)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (TankEmptying)((TankEmptying)programLine).clone());
						break;

					case ProgramLineType.STRATEGY:
						programLine = (Strategy)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (Strategy)((Strategy)programLine).clone());
						break;

					case ProgramLineType.GOTOANDDO:
						programLine = (GoToAndDo)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (GoToAndDo)((GoToAndDo)programLine).clone());
						break;

					case ProgramLineType.RETURN:
						programLine = (Return)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (Return)((Return)programLine).clone());
						break;

					case ProgramLineType.ACTIVATIONSTARTSTOP:
						programLine = (ActivationStartStop)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (ActivationStartStop)((ActivationStartStop)programLine).clone());
						break;

					case ProgramLineType.CHECK_DISTRIBUTION:
						programLine = (CheckDistribution)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (CheckDistribution)((CheckDistribution)programLine).clone());
						break;

					case ProgramLineType.SYNCHRONIZATION:
						programLine = (Synchronization)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (Synchronization)((Synchronization)programLine).clone());
						break;

					case ProgramLineType.SETVALVESTATUS:
						programLine = (SetValveStatus)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (SetValveStatus)((SetValveStatus)programLine).clone());
						break;

					case ProgramLineType.TRANSFER_MIX:
						programLine = (TransferMix)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (TransferMix)((TransferMix)programLine).clone());
						break;

					case ProgramLineType.MIDNIGHT_CALCULATION:
						programLine = (MidnightCalculation)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (MidnightCalculation)((MidnightCalculation)programLine).clone());
						break;

					case ProgramLineType.DATABASE_CLEANER:
						programLine = (DatabaseCleaner)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (DatabaseCleaner)((DatabaseCleaner)programLine).clone());
						break;						

					case ProgramLineType.LIQUID_MINERAL_INTAKE:
						programLine = (LiquidMineralIntake)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (LiquidMineralIntake)((LiquidMineralIntake)programLine).clone());
						break;						

					case ProgramLineType.CHANGE_BATCH_ON_PIPE:
						programLine = (ChangeBatchOnPipe)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (ChangeBatchOnPipe)((ChangeBatchOnPipe)programLine).clone());
						break;

					case ProgramLineType.ORDER_MIXTURE:
						programLine = (OrderMixture)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (OrderMixture)((OrderMixture)programLine).clone());
						break;

					case ProgramLineType.INTAKE_FROM_BUFFERTANK:
						programLine = (IntakeFromBuffertank)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (IntakeFromBuffertank)((IntakeFromBuffertank)programLine).clone());
						break;

					case ProgramLineType.CHECK_MIXSILO_SENSORS:
						programLine = (MP_CheckMixSiloSensors)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (MP_CheckMixSiloSensors)((MP_CheckMixSiloSensors)programLine).clone());
						break;

					case ProgramLineType.MIX_DELIVERY_TO_MIXSILO:
						programLine = (MP_MixDeliveryToMixsilo)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (MP_MixDeliveryToMixsilo)((MP_MixDeliveryToMixsilo)programLine).clone());
						break;
						
					case ProgramLineType.MP_MIX_INTAKE:
						programLine = (MP_MixIntake)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (MP_MixIntake)((MP_MixIntake)programLine).clone());
						break;
						
					case ProgramLineType.CHECK_LOGORDER_QUEUE:
						programLine = (CheckOrderQueue)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (CheckOrderQueue)((CheckOrderQueue)programLine).clone());
						break;

					case ProgramLineType.MP_TRANSFERMIX:
						programLine = (MP_TransferMix)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (MP_TransferMix)((MP_TransferMix)programLine).clone());
						break;								
						
					case ProgramLineType.DRYFEED_ORDERMIXTURE:
						programLine = (DF_OrderMixture)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (DF_OrderMixture)((DF_OrderMixture)programLine).clone());
						break;								
						
					case ProgramLineType.DRYFEED_CHECK_ORDER_QUEUE:
						programLine = (DF_CheckOrderQueue)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (DF_CheckOrderQueue)((DF_CheckOrderQueue)programLine).clone());
						break;								
												
					case ProgramLineType.DRYFEED_MIX_INTAKE:
						programLine = (DF_MixIntake)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (DF_MixIntake)((DF_MixIntake)programLine).clone());
						break;
						
					case ProgramLineType.DRYFEED_MOVE_MIXTURE:
						programLine = (DF_MoveMixture)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (DF_MoveMixture)((DF_MoveMixture)programLine).clone());
						break;
						
					case ProgramLineType.DRYFEED_MIX_DELIVERY:
						programLine = (DF_MixDelivery)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (DF_MixDelivery)((DF_MixDelivery)programLine).clone());
						break;
						
					case ProgramLineType.DRYFEED_RUN_EMPTY:
						programLine = (DF_RunEmpty)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (DF_RunEmpty)((DF_RunEmpty)programLine).clone());
						break;
						
					case ProgramLineType.WAIT_FOR_IN:
						programLine = (WaitForIn)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (WaitForIn)((WaitForIn)programLine).clone());
						break;

					// Placeholder lines are copied too, so steps never filled in stay present in
					// the copy.
					case ProgramLineType.DEFAULT :
						programLine = (DefaultProgramLine)programLine;
						dest.programLineHT.Add(programLine.StepNumber, (DefaultProgramLine)((DefaultProgramLine)programLine).clone());
						break;

					// A Type not listed above is only written to the console and is left out of
					// the copy, so the copy can then hold fewer lines than the source.
					default:
					System.Console.Out.WriteLine("******************* \n ERROR!!! DEFAULT CASE CALLED IN CLONE() IN THE PROGRAMPROCESS ENTITY CLASS \n ***********************");
					break;
				}
			}

			return dest;
		}

		#region ISerializable Members

		/// <summary>
		/// Deserializing constructor: none of the other constructors run, so no placeholder table
		/// is created here. Any state beyond the field initializers is filled in by
		/// SerializationHelper from info.
		/// </summary>
		public ProgramProcess(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Pairs with the constructor above, which reads info back through the same helper.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}
