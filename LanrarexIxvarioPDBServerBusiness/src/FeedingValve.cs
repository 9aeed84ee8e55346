/*
 * Holds the settings of one feeding valve: an id, a name, afterflow amounts in kilograms, two
 * analog pump speeds, a valve group id, six logic I/O addresses and a disc position. Most numeric
 * properties check a fixed range in both the setter and the getter. Out-of-range values throw
 * DataValidatingException, tagged with a key such as "FeedingValve_Id". The constructors assign
 * through these setters, so an out-of-range argument aborts construction with the same exception.
 * clone builds its copy through the full constructor, so every value passes the getter checks and
 * then the setter checks again.
 */
using System;
using System.Runtime.Serialization;
using Lanrarex.Ixvario.PDBServer;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Beschreibung für FeedingValve.
	/// </summary>
	[Serializable()]
	public class FeedingValve : ISerializable
	{
		/// <summary>
		/// Full constructor: it assigns each property through its validating setter in the order
		/// shown. The first out-of-range argument throws, and later arguments are never checked.
		/// Callers must follow the parameter order, in which the secondary afterflow comes before
		/// the pump speeds and the disc position comes last.
		/// </summary>
		public FeedingValve(int dbId, string dbName, double dbAfterflowInKg, double dbMaxAfterflow
			, double dbSecondaryAfterflowInKg, int dbAnalogPumpSpeedMix1, int dbAnalogPumpSpeedMix2
			, int dbFeedingValveGroup_ID, int dbLogicIOOnesOut, int dbLogicIOTensOut, int dbLogicIOHundredsOut
			, int dbLogicIOSensorOut, int dbLogicIOOnesForMix1Out, int dbLogicIOOnesForMix2Out, int dfdiscPosition)
		{
			Id = dbId;
			Name = dbName;
			AfterflowInKg = dbAfterflowInKg;
			MaxAfterflow = dbMaxAfterflow;
			FeedingValveGroup_ID = dbFeedingValveGroup_ID;
			SecondaryAfterflowInKg = dbSecondaryAfterflowInKg;
			AnalogPumpeSpeedMix1 = dbAnalogPumpSpeedMix1;
			AnalogPumpeSpeedMix2 = dbAnalogPumpSpeedMix2;
			DF_DiscPosition = dfdiscPosition;
			LogicIOOnesOut = dbLogicIOOnesOut;
			LogicIOTensOut = dbLogicIOTensOut;
			LogicIOHundredsOut = dbLogicIOHundredsOut;
			LogicIOSensorOut = dbLogicIOSensorOut;
			LogicIOOnesForMix1Out = dbLogicIOOnesForMix1Out;
			LogicIOOnesForMix2Out = dbLogicIOOnesForMix2Out;
		}

		/// <summary>
		/// Short constructor: it sets the same values except the valve group id and the six logic
		/// I/O addresses. Those stay 0, which passes all their checks, so they can be read without
		/// throwing.
		/// </summary>
		public FeedingValve(int dbId, string dbName, double dbAfterflowInKg, double dbMaxAfterflow
			, double dbSecondaryAfterflowInKg, int dbAnalogPumpSpeedMix1, int dbAnalogPumpSpeedMix2, int dfdiscPosition)
		{
			Id = dbId;
			Name = dbName;
			AfterflowInKg = dbAfterflowInKg;
			MaxAfterflow = dbMaxAfterflow;
			SecondaryAfterflowInKg = dbSecondaryAfterflowInKg;
			AnalogPumpeSpeedMix1 = dbAnalogPumpSpeedMix1;
			AnalogPumpeSpeedMix2 = dbAnalogPumpSpeedMix2;
			DF_DiscPosition = dfdiscPosition;
		}

		/// <summary>
		/// Leaves every numeric field at 0 and the name at the empty string. Each of these defaults
		/// lies inside its checked range.
		/// </summary>
		public FeedingValve()
		{
		}

		private int id;
		// According to DB interface Id is not nullable;
		public int Id
		{
			get
			{
				// The getter repeats the setter's 0..999 check, so reading throws instead of
				// returning an out-of-range id, however the field was filled.
				if(0 > id || id > 999)
					throw new DataValidatingException("\nId property not between 0 and 999."
						, "FeedingValve_Id");
				
				return id;
			}
			set
			{
				// The range is inclusive: 0 and 999 are accepted, while -1 and 1000 throw. The
				// message includes the rejected value.
				if(0 > value || value > 999)
					throw new DataValidatingException(
						"\nId set value not between 0 and 999. Value was " + 
						value + "."
						, "FeedingValve_Id");
				
				id = value;
			}
		}
		private string name = "";
		// According to DB interface Name is not nullable;
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				// Every apostrophe is removed before the name is stored, so "Valve'3" becomes
				// "Valve3". A null value makes Replace throw NullReferenceException, so the field
				// never holds null after a set.
				value = value.Replace("'", "");
				name = value;
			}
		}
		private double afterflowInKg;
		// According to DB interface AfterflowInKg is not nullable;
		public double AfterflowInKg
		{
			get
			{
				// The range is 0 to 999.999 inclusive: 999.999 passes and 1000.0 throws.
				// MaxAfterflow and SecondaryAfterflowInKg use the same bounds.
				if(0 > afterflowInKg || afterflowInKg > 999.999)
					throw new DataValidatingException("\nAfterflowInKg property not between 0 and 999,999."
						, "FeedingValve_AfterflowInKg");
				
				return afterflowInKg;
			}
			set
			{
				// The check runs before the assignment, so a rejected set leaves the previous
				// value in place.
				if(0 > value || value > 999.999)
					throw new DataValidatingException(
						"\nAfterflowInKg set value not between 0 and 999,999. Value was " + 
						value + "."
						, "FeedingValve_AfterflowInKg");
				
				afterflowInKg = value;
			}
		}
		private double maxAfterflow;
		// According to DB interface MaxAfterflow is not nullable;
		public double MaxAfterflow
		{
			get
			{
				// MaxAfterflow is checked only against its own bounds. Nothing relates it to
				// AfterflowInKg, so it may be smaller than that value.
				if(0 > maxAfterflow || maxAfterflow > 999.999)
					throw new DataValidatingException("\nMaxAfterflow property not between 0 and 999,999."
						, "FeedingValve_MaxAfterflow");
				
				return maxAfterflow;
			}
			set
			{
				if(0 > value || value > 999.999)
					throw new DataValidatingException(
						"\nMaxAfterflow set value not between 0 and 999,999. Value was " + 
						value + "."
						, "FeedingValve_MaxAfterflow");
				
				maxAfterflow = value;
			}
		}
		private int analogPumpeSpeedMix1;
		// According to DB interface AnalogPumpeSpeedMix1 is not nullable;
		public int AnalogPumpeSpeedMix1
		{
			get
			{
				// Pump speed must be 0..100 inclusive: 100 passes and 101 throws.
				// AnalogPumpeSpeedMix2 follows the same rule.
				if(0 > analogPumpeSpeedMix1 || analogPumpeSpeedMix1 > 100)
					throw new DataValidatingException("\nAnalogPumpeSpeedMix1 property not between 0 and 100."
						, "FeedingValve_AnalogPumpeSpeedMix1");
				
				return analogPumpeSpeedMix1;
			}
			set
			{
				if(0 > value || value > 100)
					throw new DataValidatingException(
						"\nAnalogPumpeSpeedMix1 set value not between 0 and 100. Value was " + 
						value + "."
						, "FeedingValve_AnalogPumpeSpeedMix1");
				
				analogPumpeSpeedMix1 = value;
			}
		}
		private int analogPumpeSpeedMix2;
		// According to DB interface AnalogPumpeSpeedMix2 is not nullable;
		public int AnalogPumpeSpeedMix2
		{
			get
			{
				if(0 > analogPumpeSpeedMix2 || analogPumpeSpeedMix2 > 100)
					throw new DataValidatingException("\nAnalogPumpeSpeedMix2 property not between 0 and 100."
						, "FeedingValve_AnalogPumpeSpeedMix2");
				
				return analogPumpeSpeedMix2;
			}
			set
			{
				if(0 > value || value > 100)
					throw new DataValidatingException(
						"\nAnalogPumpeSpeedMix2 set value not between 0 and 100. Value was " + 
						value + "."
						, "FeedingValve_AnalogPumpeSpeedMix2");
				
				analogPumpeSpeedMix2 = value;
			}
		}
		private double secondaryAfterflowInKg;
		// According to DB interface SecondaryAfterflowInKg is not nullable;
		public double SecondaryAfterflowInKg
		{
			get
			{
				if(0 > secondaryAfterflowInKg || secondaryAfterflowInKg > 999.999)
					throw new DataValidatingException("\nSecondaryAfterflowInKg property not between 0 and 999,999."
						, "FeedingValve_SecondaryAfterflowInKg");
				
				return secondaryAfterflowInKg;
			}
			set
			{
				if(0 > value || value > 999.999)
					throw new DataValidatingException(
						"\nSecondaryAfterflowInKg set value not between 0 and 999,999. Value was " + 
						value + "."
						, "FeedingValve_SecondaryAfterflowInKg");
				
				secondaryAfterflowInKg = value;
			}
		}
		private int feedingValveGroup_ID;
		// According to DB interface FeedingValveGroup_ID is not nullable;
		public int FeedingValveGroup_ID
		{
			get
			{
				// The group id must be 0..99 inclusive: 99 passes and 100 throws.
				if(0 > feedingValveGroup_ID || feedingValveGroup_ID > 99)
					throw new DataValidatingException("\nFeedingValveGroup_ID property not between 0 and 99."
						, "FeedingValve_FeedingValveGroup_ID");
				
				return feedingValveGroup_ID;
			}
			set
			{
				if(0 > value || value > 99)
					throw new DataValidatingException(
						"\nFeedingValveGroup_ID set value not between 0 and 99. Value was " + 
						value + "."
						, "FeedingValve_FeedingValveGroup_ID");
				
				feedingValveGroup_ID = value;
			}
		}
		private int logicIOOnesOut;
		// According to DB interface LogicIOOnesOut is nullable;
		public int LogicIOOnesOut
		{
			get
			{
				// Logic I/O addresses must be either 0 or 10000..50000 inclusive. The && lets 0
				// through: for 0 the range test is true but value != 0 is false, so nothing is
				// thrown. For 9999 both parts are true and it throws. 10000 and 50000 both pass.
				// The five other LogicIO properties use identical checks.
				if((10000 > logicIOOnesOut || logicIOOnesOut > 50000) && logicIOOnesOut != 0)
					throw new DataValidatingException("\nLogicIOOnesOut property not 0 or between 10.000 and 50.000."
						, "FeedingValve_LogicIOOnesOut");
				
				return logicIOOnesOut;
			}
			set
			{
				if((10000 > value || value > 50000) && value != 0)
					throw new DataValidatingException(
						"\nLogicIOOnesOut set value not 0 or between 10.000 and 50.000. Value was " + 
						value + "."
						, "FeedingValve_LogicIOOnesOut");
				
				logicIOOnesOut = value;
			}
		}
		private int logicIOTensOut;
		// According to DB interface LogicIOTensOut is nullable;
		public int LogicIOTensOut
		{
			get
			{
				if((10000 > logicIOTensOut || logicIOTensOut > 50000) && logicIOTensOut != 0)
					throw new DataValidatingException("\nLogicIOTensOut property not 0 or between 10.000 and 50.000."
						, "FeedingValve_LogicIOTensOut");
				
				return logicIOTensOut;
			}
			set
			{
				if((10000 > value || value > 50000) && value != 0)
					throw new DataValidatingException(
						"\nLogicIOTensOut set value not 0 or between 10.000 and 50.000. Value was " + 
						value + "."
						, "FeedingValve_LogicIOTensOut");
				
				logicIOTensOut = value;
			}
		}
		private int logicIOHundredsOut;
		// According to DB interface LogicIOHundredsOut is nullable;
		public int LogicIOHundredsOut
		{
			get
			{
				if((10000 > logicIOHundredsOut || logicIOHundredsOut > 50000) && logicIOHundredsOut != 0)
					throw new DataValidatingException("\nLogicIOHundredsOut property not 0 or between 10.000 and 50.000."
						, "FeedingValve_LogicIOHundredsOut");
				
				return logicIOHundredsOut;
			}
			set
			{
				if((10000 > value || value > 50000) && value != 0)
					throw new DataValidatingException(
						"\nLogicIOHundredsOut set value not 0 or between 10.000 and 50.000. Value was " + 
						value + "."
						, "FeedingValve_LogicIOHundredsOut");
				
				logicIOHundredsOut = value;
			}
		}
		private int logicIOSensorOut;
		// According to DB interface LogicIOSensorOut is nullable;
		public int LogicIOSensorOut
		{
			get
			{
				if((10000 > logicIOSensorOut || logicIOSensorOut > 50000) && logicIOSensorOut != 0)
					throw new DataValidatingException("\nLogicIOSensorOut property not 0 or between 10.000 and 50.000."
						, "FeedingValve_LogicIOSensorOut");
				
				return logicIOSensorOut;
			}
			set
			{
				if((10000 > value || value > 50000) && value != 0)
					throw new DataValidatingException(
						"\nLogicIOSensorOut set value not 0 or between 10.000 and 50.000. Value was " + 
						value + "."
						, "FeedingValve_LogicIOSensorOut");
				
				logicIOSensorOut = value;
			}
		}
		private int logicIOOnesForMix1Out;
		// According to DB interface LogicIOOnesForMix1Out is nullable;
		public int LogicIOOnesForMix1Out
		{
			get
			{
				if((10000 > logicIOOnesForMix1Out || logicIOOnesForMix1Out > 50000) && logicIOOnesForMix1Out != 0)
					throw new DataValidatingException("\nLogicIOOnesForMix1Out property not 0 or between 10.000 and 50.000."
						, "FeedingValve_LogicIOOnesForMix1Out");
				
				return logicIOOnesForMix1Out;
			}
			set
			{
				if((10000 > value || value > 50000) && value != 0)
					throw new DataValidatingException(
						"\nLogicIOOnesForMix1Out set value not 0 or between 10.000 and 50.000. Value was " + 
						value + "."
						, "FeedingValve_LogicIOOnesForMix1Out");
				
				logicIOOnesForMix1Out = value;
			}
		}
		private int logicIOOnesForMix2Out;
		// According to DB interface LogicIOOnesForMix2Out is nullable;
		public int LogicIOOnesForMix2Out
		{
			get
			{
				if((10000 > logicIOOnesForMix2Out || logicIOOnesForMix2Out > 50000) && logicIOOnesForMix2Out != 0)
					throw new DataValidatingException("\nLogicIOOnesForMix2Out property not 0 or between 10.000 and 50.000."
						, "FeedingValve_LogicIOOnesForMix2Out");
				
				return logicIOOnesForMix2Out;
			}
			set
			{
				if((10000 > value || value > 50000) && value != 0)
					throw new DataValidatingException(
						"\nLogicIOOnesForMix2Out set value not 0 or between 10.000 and 50.000. Value was " + 
						value + "."
						, "FeedingValve_LogicIOOnesForMix2Out");
				
				logicIOOnesForMix2Out = value;
			}
		}

		/// <summary>
		/// Unlike the other numeric properties, the disc position has no range check, so any int is
		/// stored and returned.
		/// </summary>
		private int df_discPosition;
		public int DF_DiscPosition
		{
			get		
			{
				return df_discPosition;
			}
			set
			{
				df_discPosition = value;
			}
		}
				
		/// <summary>
		/// Copies by passing each getter's value into the full constructor. The copy is validated
		/// again and throws if any field is out of range. Name passes through the setter again,
		/// which strips any apostrophe.
		/// </summary>
		public FeedingValve clone()
		{
			return new FeedingValve(Id, Name, AfterflowInKg, MaxAfterflow, SecondaryAfterflowInKg, AnalogPumpeSpeedMix1 
				, AnalogPumpeSpeedMix2, FeedingValveGroup_ID, LogicIOOnesOut, LogicIOTensOut, LogicIOHundredsOut
				, LogicIOSensorOut, LogicIOOnesForMix1Out, LogicIOOnesForMix2Out, DF_DiscPosition);
		}

		#region serialization methods

		/// <summary>
		/// Deserialization constructor: it starts from the parameterless constructor's defaults and
		/// lets SerializationHelper fill the instance from info. GetObjectData writes the instance
		/// out through the same helper.
		/// </summary>
		public FeedingValve(SerializationInfo info, StreamingContext context) 
			: this()
		{
			SerializationHelper.deserializeObject(info, this);
		}
		
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}	
		#endregion
	}
}
