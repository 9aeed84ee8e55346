/*
 * Models one numbered process made of a table of program lines, with a name, a start time, a
 * clamped duration and an actual start time. Each public constructor checks the scalar values
 * through the property setters. It then fills ProgramLineHT with 25 DefaultProgramLine
 * placeholders keyed by step number. clone() rebuilds the process through the DateTime constructor
 * and copies each line by switching on its Type to the matching subclass's clone(). Serialization
 * skips the public constructors and hands both reading and writing to SerializationHelper.
 */
using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// This class hold all the values to describe a ProgramProcess in Priamos2000.
	/// </summary>
	[Serializable()] 
	public class ProgramProcess : System.Runtime.Serialization.ISerializable{
		/// <summary>
		/// Number of placeholder lines each public constructor creates, with step numbers 1 through
		/// 25 inclusive.
		/// </summary>
		private const int numberOfProgramLines = 25;
		/// <summary>
		/// Backing field for ProgramProcessNumber; the getter checks the 0 to 99 range again, so a
		/// value placed here without the setter still fails when read.
		/// </summary>
		private int programProcessNumber;
		private String name = "";
		private DateTime startTime;
		private int duration; 
		private DateTime actualStartTime;
		/// <summary>
		/// Maps a step number to its ProgramLine; the public ProgramLineHT setter lets callers swap
		/// the whole table, so nothing here forces it to hold 25 entries.
		/// </summary>
		private Hashtable programLineHT;

		/// <summary>
		/// The constructor gets the ProgramProcessNumber and the ProgramLine objekts is added in the ProgramLineHT.
		/// </summary>
		/// <param name="dbProgramProcessNumber">ProgramProcess number</param>
		public ProgramProcess(int dbProgramProcessNumber){
			// The number is set first, so an out-of-range number throws DataValidatingException
			// before any line is built.
			ProgramProcessNumber = dbProgramProcessNumber;
			ProgramLineHT = new Hashtable();
			// Runs from 1 to 25 inclusive, giving each placeholder its step number and this
			// process's number; Hashtable.Add throws ArgumentException if two lines report the
			// same StepNumber.
			for(int i = 1; i <= numberOfProgramLines; i++){
				DefaultProgramLine tempProgramLine = new DefaultProgramLine(i, dbProgramProcessNumber);
				ProgramLineHT.Add(tempProgramLine.StepNumber, tempProgramLine);
			}
		}

		/// <summary>
		/// The constructor gets the ProgramProcessNumber, name, starttime and duration, and the ProgramLine objekts is added in the ProgramLineHT.
		/// </summary>
		/// <param name="dbProgramProcessNumber">ProgramProcess number</param>
		/// <param name="dbName">The name of the ProgramProcess</param>
		/// <param name="dbStartTime">The time where the ProgramProcess need to be started, hour and min are used here</param>
		/// <param name="dbDuration">The duration in hours fromt the start</param>
		/// <param name="dbActualStartTime">The actually time of the first start</param>
		public ProgramProcess(int dbProgramProcessNumber, String dbName, DateTime dbStartTime, int dbDuration, DateTime dbActualStartTime){
			// Scalars go through the property setters, so the same range checks and quote
			// stripping apply here as for later edits.
			ProgramProcessNumber = dbProgramProcessNumber;
			Name = dbName;

			startTime = new DateTime();   //overrides the wait for second 
			StartTime = dbStartTime;
			
			// The Duration setter clamps instead of rejecting, so this step never throws.
			Duration = dbDuration;

			actualStartTime = new DateTime(); //overrides the wait for second 
			ActualStartTime = dbActualStartTime;
			ProgramLineHT = new Hashtable();
			
			// The line table does not depend on the name or times; it is rebuilt from placeholders
			// exactly as in the number-only constructor.
			for(int i = 1; i <= numberOfProgramLines; i++){
				DefaultProgramLine tempProgramLine = new DefaultProgramLine(i, dbProgramProcessNumber);
				ProgramLineHT.Add(tempProgramLine.StepNumber, tempProgramLine);
			}
		}

		/// <summary>
		/// The constructor gets the ProgramProcessNumber, name, starttime and duration, and the ProgramLine objekts is added in the ProgramLineHT.
		/// </summary>
		/// <param name="dbProgramProcessNumber">ProgramProcess number</param>
		/// <param name="dbName">The name of the ProgramProcess</param>
		/// <param name="dbStartTime">The time where the ProgramProcess need to be started, hour and min are used here</param>
		/// <param name="dbDuration">The duration in hours fromt the start</param>
		/// <param name="dbActualStartTime">The actually time of the first start</param>
		public ProgramProcess(int dbProgramProcessNumber, String dbName, long dbStartTime, int dbDuration, long dbActualStartTime){
			// Same order as the DateTime overload, except the two times arrive as tick counts.
			ProgramProcessNumber = dbProgramProcessNumber;
			Name = dbName;

			startTime = new DateTime();   //overrides the wait for second 
			// ActualStartTime is first set to the default value through its property, so the tick
			// addition below starts from that default.
			ActualStartTime = new DateTime();//overrides the wait for second 
			// The ticks are added to the default DateTime, midnight of 1 January in year 1:
			// 36,000,000,000 ticks, which is one hour, gives 01:00 on that day.
			StartTime = startTime.AddTicks(dbStartTime);
			Duration = dbDuration;
			// Same tick conversion as StartTime, applied to the default value set above.
			ActualStartTime = ActualStartTime.AddTicks(dbActualStartTime);

			ProgramLineHT = new Hashtable();
			
			for(int i = 1; i <= numberOfProgramLines; i++){
				DefaultProgramLine tempProgramLine = new DefaultProgramLine(i, dbProgramProcessNumber);
				ProgramLineHT.Add(tempProgramLine.StepNumber, tempProgramLine);
			}
		}

		/// <summary>
		/// Holds the ProgramProcessNumber
		/// <value>0 to 99<value>
		/// </summary>
		public int ProgramProcessNumber{
			get{
				// Repeats the setter's 0 to 99 check, so a field filled without the setter still
				// fails when read; for example, 150 throws.
				if(programProcessNumber < 0 || programProcessNumber > 99){
					throw new DataValidatingException("\nProgramProcessNumber property not between 0 and 99.", "ProgramProcess_ProgramProcessNumber");
				}
				return programProcessNumber;
			}
			set{
				// Rejects values such as -1 or 100 with a DataValidatingException naming the
				// value, and the field keeps its previous value.
				if(value < 0 || value > 99){
					throw new DataValidatingException("\nProgramProcessNumber set value not between 0 and 99. Value was " 
						+ value + ".", "ProgramProcess_ProgramProcessNumber");
				}
				programProcessNumber = value;
			}
		}

		/// <summary>
		/// Holds the name of the ProgramProcess
		/// <value>String<value>
		/// </summary>
		public String Name{
			get{
				return name;
			}
			// Only the apostrophe character is removed, so "A'B" is stored as "AB". A null value
			// throws NullReferenceException at Replace and leaves the name unchanged.
			set{
				//Removes sql 
				value = value.Replace("'", "");
				name = value;
			}	
		}
		
		/// <summary>
		/// Holds the Start time of the ProgramProcess
		/// <value>Hour: 0-23  Min: 0 to 59<value>
		/// </summary>
		public DateTime StartTime{
			get{
				// Only the hour and minute are tested, so the date part of the stored value is
				// returned unchanged.
				if(startTime.Hour < 0 || startTime.Hour > 23 || startTime.Minute < 0 || startTime.Minute > 59){
					throw new DataValidatingException("\nStartTime property not a valid DateTime objekt.", "ProgramProcess_StartTime");
				}
				else{
					return startTime;
				}
			}
			set{
				// On failure, the DataValidatingException includes the rejected value and the
				// field keeps its old value.
				if(value.Hour < 0 || value.Hour > 23 || value.Minute < 0 || value.Minute > 59){
					throw new DataValidatingException("\nStartTime set value not a valid DateTime objekt. Value was " + value+".", "ProgramProcess_StartTime");
				}
				else{
					startTime = value;
				}
			}
		}

		/// <summary>
		/// Holds the duration of the ProcessProgram, counted from teh startTime
		/// <value>0-1439<value>
		/// </summary>
		public int Duration{
			get{
				// Because the setter clamps, this getter throws only if the field was filled
				// without the setter.
				if(duration < 0 || duration > 1439){
					throw new DataValidatingException("\nDuration property not between 0 and 1439.", "ProgramProcess_Duration");
				}
				return duration; 
			}
			set{
				// Out-of-range values are clamped to the nearest bound instead of throwing, unlike
				// the other checked properties: -5 becomes 0 and 2000 becomes 1439.
				if(value < 0 || value > 1439){
					if(value < 0){
						duration = 0;                                       
					}                                                   
					else if(value > 1439){                              
						duration = 1439;
					}
				}
				else{
					duration = value;
				}
			}
		}
		
		/// <summary>
		/// Holds the actuall start time of the ProgramPross
		/// <value>Hour: 0-23  Min: 0 to 59<value>
		/// </summary>
		public DateTime ActualStartTime{
			get{
				// Same hour and minute check as StartTime.
				if(actualStartTime.Hour < 0 || actualStartTime.Hour > 23 || actualStartTime.Minute < 0 || actualStartTime.Minute > 59){
					throw new DataValidatingException("\nActualStartTime property not a valid DateTime objekt.", "ProgramProcess_ActualStartTime");
				}
				return actualStartTime;
			}
			set{
				// Unlike the StartTime setter, this exception message does not include the
				// rejected value.
				if(value.Hour < 0 || value.Hour > 23 || value.Minute < 0 || value.Minute > 59){
					throw new DataValidatingException("\nActualStartTime set value not a valid DateTime objekt.", "ProgramProcess_ActualStartTime");
				}
				actualStartTime = value;
			}
		}

		/// <summary>
		/// Holds the system.Collections.Hashtable whitch contains the ProgramLine objekts that belongs to this ProgramProcess
		/// key is ProgramLine.ProgramLineNumber
		/// <value>System.Collections.Hashtable<value>
		/// </summary>
		public Hashtable ProgramLineHT{
			// Returns the live table, not a copy, so changes a caller makes to it alter this
			// process directly.
			get{return programLineHT;}
			set{programLineHT = value;}
		}


		/// <summary>
		/// The scalars for the copy are read through the checking getters, so an out-of-range
		/// number, duration or time throws before anything is copied.
		/// </summary>
		public ProgramProcess clone(){
			// This constructor also creates 25 placeholder lines, which are thrown away right
			// after.
			ProgramProcess temp = new ProgramProcess(ProgramProcessNumber, Name, StartTime, Duration, ActualStartTime);
			IDictionaryEnumerator enu = ProgramLineHT.GetEnumerator();
			// A new empty table replaces the placeholders, so the copy holds exactly this
			// process's entries, under the same step-number keys.
			temp.ProgramLineHT = new Hashtable();

			// Hashtable enumeration order is unspecified, but each entry keeps its own key, so the
			// resulting table is the same whatever the order.
			while(enu.MoveNext()){
				// The cast throws InvalidCastException if the table holds a value that is not a
				// ProgramLine.
				ProgramLine programLine = (ProgramLine)enu.Value;
				// Branches on the Type tag rather than the runtime class. Each branch adds the
				// subclass's own clone() result under the line's StepNumber, and its cast throws
				// InvalidCastException if tag and class disagree.
				switch(programLine.Type){
						#region cases
					case ProgramLineType.MIX_INTAKE:
						programLine = (MixIntake)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((MixIntake)programLine).clone());
						break;
					case ProgramLineType.MIXING:
						programLine = (Mixing)programLine;
						temp.programLineHT.Add(programLine.StepNumber,((Mixing)programLine).clone());
						break;
					case ProgramLineType.RESET_STARTTIME:
						programLine = (ResetStarttime)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((ResetStarttime)programLine).clone());
						break;
					case ProgramLineType.DATABASE_BACKUP_RESTORE:
						programLine = (DatabaseBackupRestore)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((DatabaseBackupRestore)programLine).clone());
						break;
					case ProgramLineType.CLEAR_ORDER_QUEUE:
						programLine = (ClearOrderQueue)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((ClearOrderQueue)programLine).clone());
						break;
					case ProgramLineType.PAUSE:
						programLine = (Pause)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((Pause)programLine).clone());
						break;
					case ProgramLineType.RECIRCULATION:
						programLine = (Recirculation)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((Recirculation)programLine).clone());
						break;
					case ProgramLineType.FEED_DISTRIBUTION:
						programLine = (FeedDistribution)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((FeedDistribution)programLine).clone());
						break;
					case ProgramLineType.COMPONENT_INTAKE:
						programLine = (ComponentIntake)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((ComponentIntake)programLine).clone());
						break;
					case ProgramLineType.WATER_DOSAGE:
						programLine = (WaterDosage)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((WaterDosage)programLine).clone());
						break;
					case ProgramLineType.TANK_EMPTYING:
						programLine = (TankEmptying)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((TankEmptying)programLine).clone());
						break;
					case ProgramLineType.STRATEGY:
						programLine = (Strategy)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((Strategy)programLine).clone());
						break;
					case ProgramLineType.GOTOANDDO:
						programLine = (GoToAndDo)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((GoToAndDo)programLine).clone());
						break;
					case ProgramLineType.RETURN:
						programLine = (Return)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((Return)programLine).clone());
						break;
					case ProgramLineType.ACTIVATIONSTARTSTOP:
						programLine = (ActivationStartStop)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((ActivationStartStop)programLine).clone());
						break;
					case ProgramLineType.CHECK_DISTRIBUTION:
						programLine = (CheckDistribution)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((CheckDistribution)programLine).clone());
						break;
					case ProgramLineType.SYNCHRONIZATION:
						programLine = (Synchronization)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((Synchronization)programLine).clone());
						break;
					case ProgramLineType.SETVALVESTATUS:
						programLine = (SetValveStatus)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((SetValveStatus)programLine).clone());
						break;
					case ProgramLineType.TRANSFER_MIX:
						programLine = (TransferMix)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((TransferMix)programLine).clone());
						break;
					case ProgramLineType.MIDNIGHT_CALCULATION:
						programLine = (MidnightCalculation)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((MidnightCalculation)programLine).clone());
						break;
					case ProgramLineType.DATABASE_CLEANER:
						programLine = (DatabaseCleaner)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((DatabaseCleaner)programLine).clone());
						break;
					case ProgramLineType.LIQUID_MINERAL_INTAKE:
						programLine = (LiquidMineralIntake)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((LiquidMineralIntake)programLine).clone());
						break;
					case ProgramLineType.CHANGE_BATCH_ON_PIPE:
						programLine = (ChangeBatchOnPipe)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((ChangeBatchOnPipe)programLine).clone());
						break;
					case ProgramLineType.ORDER_MIXTURE:
						programLine = (OrderMixture)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((OrderMixture)programLine).clone());
						break;
					case ProgramLineType.INTAKE_FROM_BUFFERTANK:
						programLine = (IntakeFromBuffertank)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((IntakeFromBuffertank)programLine).clone());
						break;
					case ProgramLineType.CHECK_MIXSILO_SENSORS:
						programLine = (MP_CheckMixSiloSensors)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((MP_CheckMixSiloSensors)programLine).clone());
						break;
					case ProgramLineType.MIX_DELIVERY_TO_MIXSILO:
						programLine = (MP_MixDeliveryToMixsilo)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((MP_MixDeliveryToMixsilo)programLine).clone());
						break;
					case ProgramLineType.MP_MIX_INTAKE:
						programLine = (MP_MixIntake)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((MP_MixIntake)programLine).clone());
						break;
					case ProgramLineType.CHECK_LOGORDER_QUEUE:
						programLine = (CheckOrderQueue)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((CheckOrderQueue)programLine).clone());
						break;
					case ProgramLineType.MP_TRANSFERMIX:
						programLine = (MP_TransferMix)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((MP_TransferMix)programLine).clone());
						break;


						//Dry feed
					case ProgramLineType.DRYFEED_ORDERMIXTURE:
						programLine = (DF_OrderMixture)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((DF_OrderMixture)programLine).clone());
						break;
					case ProgramLineType.DRYFEED_CHECK_ORDER_QUEUE:
						programLine = (DF_CheckOrderQueue)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((DF_CheckOrderQueue)programLine).clone());
						break;
					case ProgramLineType.DRYFEED_MIX_INTAKE:
						programLine = (DF_MixIntake)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((DF_MixIntake)programLine).clone());
						break;
					case ProgramLineType.DRYFEED_MOVE_MIXTURE:
						programLine = (DF_MoveMixture)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((DF_MoveMixture)programLine).clone());
						break;
					case ProgramLineType.DRYFEED_MIX_DELIVERY:
						programLine = (DF_MixDelivery)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((DF_MixDelivery)programLine).clone());
						break;
					case ProgramLineType.DRYFEED_RUN_EMPTY:
						programLine = (DF_RunEmpty)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((DF_RunEmpty)programLine).clone());
						break;
					case ProgramLineType.WAIT_FOR_IN:
						programLine = (WaitForIn)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((WaitForIn)programLine).clone());
						break;
					case ProgramLineType.CHECK_IN:
						programLine = (CheckIn)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((CheckIn)programLine).clone());
						break;
                    case ProgramLineType.RESIDUE_FREE_INTAKE:
                        programLine = (ResidueFreeIntake)programLine;
                        temp.programLineHT.Add(programLine.StepNumber, ((ResidueFreeIntake)programLine).clone());
                        break;

                    case ProgramLineType.RESIDUE_FREE_FEEDING:
                        programLine = (ResidueFreeFeeding)programLine;
                        temp.programLineHT.Add(programLine.StepNumber, ((ResidueFreeFeeding)programLine).clone());
                        break;

					case ProgramLineType.DEFAULT:
						programLine = (DefaultProgramLine)programLine;
						temp.programLineHT.Add(programLine.StepNumber, ((DefaultProgramLine)programLine).clone());
						break;
					// A type with no branch only writes a console message and is left out, so the
					// copy then has fewer lines than the source.
					default:
						System.Console.Out.WriteLine("******************* \n ERROR!!! DEFAULT CASE CALLED IN CLONE() IN THE PROGRAMPROCESS ENTITY CLASS \n ***********************");
						break;
						#endregion
				}
			}
			// The copy gets its own table filled with per-line clone() results, so it does not
			// share this process's Hashtable.
			return temp;
		}
		
		/// <summary>
		/// Used for deserialization in place of the public constructors, so no placeholder lines
		/// are built here and every field is left to SerializationHelper.
		/// </summary>
		public ProgramProcess(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context){
			SerializationHelper.deserializeObject(info,this);
		}

		/// <summary>
		/// Writing is handed entirely to SerializationHelper, the counterpart of the deserializing
		/// constructor above.
		/// </summary>
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context){
			SerializationHelper.serializeObject(info,this);
		}
	}
}
