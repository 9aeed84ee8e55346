/*
 * Holds the settings of one program line that checks silo sensors: a from/to silo range, which
 * sensor to check, an order target, a logic state and two step numbers to jump to. Every value
 * goes through a property that checks a range or an enum on both write and read. The full
 * constructor assigns through those setters. clone rebuilds a copy by passing the getters' values
 * back into that constructor. Serialization hands the whole object to SerializationHelper in both
 * directions.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for MP_CheckMixSiloSensors.
	/// </summary>
	[Serializable()]
	public class MP_CheckMixSiloSensors : ProgramLine, ISerializable
	{
		// Variables
		private int orderAtScaleId					= 1;
		/// <summary>
		/// Each default lies inside the range its property enforces, so an instance from the
		/// parameterless constructor reads back without a DataValidatingException; orderAtScaleId
		/// alone starts at 1 rather than 0.
		/// </summary>
		private int orderAtPcid						= 0;
		private int checkFromMixSiloId				= 0;
		private int checkToMixSiloId				= 0;
		/// <summary>
		/// BOTTOM is a declared SILO_SENSOR member, so this default passes the Enum.IsDefined check
		/// in CheckSensorAt.
		/// </summary>
		private SILO_SENSOR checkSensorAt			= SILO_SENSOR.BOTTOM;
		private int goToIntakeStep					= 0;
		private int goToPauseStep					= 0;
		private int orderAtLogicState				= 0;

		/// <summary>
		/// constructor
		/// </summary>
		public MP_CheckMixSiloSensors()
		{
		}

		/// <summary>
		/// constructor
		/// </summary>
		public MP_CheckMixSiloSensors(int dbId, int dbType, int dbStepNumber, 
			int dbScaleId, 
			int dbDigitalAgitatorSpeed, int dbAnalogAgitatorSpeed, 
			int dbFK_ProgramProcess_Number, int dbIsActive, 
			int dbCheckFromMixSiloId, int dbCheckToMixSiloId, 
			int dbOrderAtScaleId, int dbOrderAtPcid, 
			int dbCheckSensorAt, int dbOrderAtLogicState, 
			int dbGoToIntakeStep, int dbGoToPauseStep)
		{
			// Every assignment here runs a checking property setter, so the first out-of-range
			// argument throws a DataValidatingException and no instance is produced.
			this.Id							= dbId;
			this.Type						= (ProgramLineType) dbType;
			this.StepNumber					= dbStepNumber;
			this.ScaleId					= dbScaleId;
			this.DigitalAgitatorSpeed		= AgitatorSpeed.STOP;
			this.AnalogAgitatorSpeed		= dbAnalogAgitatorSpeed;
			this.FK_ProgramProcess_Number	= dbFK_ProgramProcess_Number;
			this.IsActive					= dbIsActive;
			this.CheckFromMixSiloId			= dbCheckFromMixSiloId;
			this.CheckToMixSiloId			= dbCheckToMixSiloId;
			this.OrderAtScaleId				= dbOrderAtScaleId;
			this.OrderAtPcid				= dbOrderAtPcid;
			// Casting an int to an enum never fails by itself; the CheckSensorAt setter then
			// rejects any number that SILO_SENSOR does not declare.
			this.CheckSensorAt				= (SILO_SENSOR)dbCheckSensorAt;
			this.OrderAtLogicState			= dbOrderAtLogicState;
			this.GoToIntakeStep				= dbGoToIntakeStep;
			this.GoToPauseStep				= dbGoToPauseStep;
		}

		#region public properties
		/// <summary>
		/// Gets or sets the orderAtScaleId
		/// </summary>
		public int OrderAtScaleId
		{
			// The getter checks the stored field again, so a value that reached the field without
			// passing the setter throws here on read instead of being returned.
			get      
			{ 
				if (orderAtScaleId > 5 || orderAtScaleId < 0) 
					throw new DataValidatingException("\nOrderAtScaleId property not between 0 and 5.", 
						"MP_CheckMixSiloSensors_OrderAtScaleId");
				return orderAtScaleId; 
			}
			set      
			{ 
				// Accepts 0 through 5 inclusive: 5 is stored, while 6 or -1 throws with the
				// rejected value in the message.
				if (value > 5 || value < 0)
					throw new DataValidatingException("\nOrderAtScaleId set value not between 0 and 5. Value was " + value + ".", 
						"MP_CheckMixSiloSensors_OrderAtScaleId");
				orderAtScaleId = value; 
			}
		}
		
		/// <summary>
		/// Gets or sets the orderAtPcid
		/// </summary>
		public int OrderAtPcid
		{
			get      
			{ 
				if (orderAtPcid > 199 || orderAtPcid < 0) 
					throw new DataValidatingException("\nOrderAtPcid property not between 0 and 199.", 
						"MP_CheckMixSiloSensors_OrderAtPcid");
				return orderAtPcid; 
			}
			set      
			{ 
				// Accepts 0 through 199 inclusive, e.g. 199 is stored and 200 throws.
				if (value > 199 || value < 0)
					throw new DataValidatingException("\nOrderAtPcid set value not between 0 and 199. Value was " + value + ".", 
						"MP_CheckMixSiloSensors_OrderAtPcid");
				orderAtPcid = value; 
			}
		}
		
		/// <summary>
		/// Gets or sets the checkFromMixSiloId
		/// </summary>
		public int CheckFromMixSiloId
		{
			get      
			{ 
				if (checkFromMixSiloId > 99 || checkFromMixSiloId < 0) 
					throw new DataValidatingException("\nCheckFromMixSiloId property not between 0 and 99.", 
						"MP_CheckMixSiloSensors_CheckFromMixSiloId");
				return checkFromMixSiloId; 
			}
			set      
			{ 
				// Same 0 to 99 range as CheckToMixSiloId; neither setter compares the two ids, so
				// a from id above the to id is accepted.
				if (value > 99 || value < 0)
					throw new DataValidatingException("\nCheckFromMixSiloId set value not between 0 and 99. Value was " + value + ".", 
						"MP_CheckMixSiloSensors_CheckFromMixSiloId");
				checkFromMixSiloId = value; 
			}
		}
		
		/// <summary>
		/// Gets or sets the checkToMixSiloId
		/// </summary>
		public int CheckToMixSiloId
		{
			get      
			{ 
				if (checkToMixSiloId > 99 || checkToMixSiloId < 0) 
					throw new DataValidatingException("\nCheckToMixSiloId property not between 0 and 99.", 
						"MP_CheckMixSiloSensors_CheckToMixSiloId");
				return checkToMixSiloId; 
			}
			set      
			{ 
				if (value > 99 || value < 0)
					throw new DataValidatingException("\nCheckToMixSiloId set value not between 0 and 99. Value was " + value + ".", 
						"MP_CheckMixSiloSensors_CheckToMixSiloId");
				checkToMixSiloId = value; 
			}
		}
		
		/// <summary>
		/// Gets or sets the checkSensorAt
		/// </summary>
		public SILO_SENSOR CheckSensorAt
		{
			get      
			{ 
				if (!Enum.IsDefined(typeof(SILO_SENSOR), checkSensorAt)) 
					throw new DataValidatingException("\nCheckSensorAt property not a valid enum.", 
						"MP_CheckMixSiloSensors_CheckSensorAt");
				return checkSensorAt; 
			}
			set      
			{ 
				// Enum.IsDefined only matches declared members, so a cast number such as
				// (SILO_SENSOR)99 fails unless 99 is declared.
				if (!Enum.IsDefined(typeof(SILO_SENSOR), value))  
					throw new DataValidatingException("\nCheckSensorAt set value not a valid enum.", 
						"MP_CheckMixSiloSensors_CheckSensorAt");
				checkSensorAt = value; 
			}
		}
		
		/// <summary>
		/// Gets or sets the goToIntakeStep
		/// </summary>
		public int GoToIntakeStep
		{
			get      
			{ 
				if (goToIntakeStep > 25 || goToIntakeStep < 0) 
					throw new DataValidatingException("\nGoToIntakeStep property not between 0 and 99.", 
						"MP_CheckMixSiloSensors_GoToIntakeStep");
				return goToIntakeStep; 
			}
			set      
			{ 
				// Accepts 0 through 25 inclusive: 25 is stored, 26 throws.
				if (value > 25 || value < 0)
					throw new DataValidatingException("\nGoToIntakeStep set value not between 0 and 25. Value was " + value + ".", 
						"MP_CheckMixSiloSensors_GoToIntakeStep");
				goToIntakeStep = value; 
			}
		}
		
		/// <summary>
		/// Gets or sets the goToPausenStep
		/// </summary>
		public int GoToPauseStep
		{
			get      
			{ 
				if (goToPauseStep > 25 || goToPauseStep < 0) 
					throw new DataValidatingException("\nGoToPauseStep property not between 0 and 99.", 
						"MP_CheckMixSiloSensors_GoToPauseStep");
				return goToPauseStep; 
			}
			set      
			{ 
				if (value > 25 || value < 0)
					throw new DataValidatingException("\nGoToPauseStep set value not between 0 and 25. Value was " + value + ".", 
						"MP_CheckMixSiloSensors_GoToPauseStep");
				goToPauseStep = value; 
			}
		}
		
		/// <summary>
		/// Gets or sets the orderAtLogicalState
		/// </summary>
		public int OrderAtLogicState
		{
			get      
			{ 
				if (orderAtLogicState > 1 || orderAtLogicState < 0) 
					throw new DataValidatingException("\nOrderAtStatus property not between 0 and 1", 
						"MP_CheckMixSiloSensors_OrderAtStatus");
				return orderAtLogicState; 
			}
			set      
			{ 
				// Only 0 and 1 pass, so this holds a two-state value.
				if (value > 1 || value < 0)
					throw new DataValidatingException("\nOrderAtStatus set value not between 0 and 1. Value was " + value + ".", 
						"MP_CheckMixSiloSensors_OrderAtStatus");
				orderAtLogicState = value; 
			}
		}

		#endregion

		/// <summary>
		/// cloning a check of mix silo sensors
		/// </summary>
		/// <returns></returns>
		public override ProgramLine clone()
		{
			// Each argument is read through its getter, so an invalid stored value throws during
			// cloning rather than being copied. The enums are cast to int to fit the constructor's
			// int parameters, and the constructor casts them back.
			MP_CheckMixSiloSensors clonedMP_CheckMixSiloSensors = new MP_CheckMixSiloSensors(this.Id, (int) this.Type, this.StepNumber, 
				this.ScaleId, (int) this.DigitalAgitatorSpeed, this.AnalogAgitatorSpeed, this.FK_ProgramProcess_Number, 
				this.IsActive, this.CheckFromMixSiloId, this.CheckToMixSiloId, this.OrderAtScaleId, this.OrderAtPcid, 
				(int)this.CheckSensorAt, this.OrderAtLogicState, this.GoToIntakeStep, 
				this.GoToPauseStep);
			return clonedMP_CheckMixSiloSensors;
		}


		#region Serialization
		/// <summary>
		/// deserialization helper constructor 
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public MP_CheckMixSiloSensors(SerializationInfo info, StreamingContext context)
		{
			// Field initializers run before this body, so any field the helper does not fill keeps
			// its declared default.
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// serialize this object 
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writing is left entirely to SerializationHelper, which must match what
			// deserializeObject reads back in the constructor above.
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}
