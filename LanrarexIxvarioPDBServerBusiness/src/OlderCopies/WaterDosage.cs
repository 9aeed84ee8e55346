/*
 * Holds the settings of one water dosing step as a ProgramLine subtype: a percentage of a daily
 * quantity, a dosage curve, a pen range, pump direction, throttle valves and a pause between feed
 * valves. Each property checks its range or enum membership on set and again on read, and throws
 * DataValidatingException with a WaterDosage_ key. The three positional constructors assign base
 * values first and then these properties through their setters. clone copies the object through
 * the typed constructor, and serialization is delegated to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;
using Lanrarex.Ixvario.PDBServer;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities 
{
	/// <summary>
	/// This object represents the properties and methods of a WaterDosage.
	/// </summary>
	[Serializable]
	public class WaterDosage : ProgramLine, ISerializable 
	{
		#region Properties

		#region DosageInPercentOfDailyQuantity validating property

		/// <summary>
		/// The default 0 is within 0 to 100, so a fresh object reads back cleanly.
		/// </summary>
		private int dosageInPercentOfDailyQuantity = 0;

		/// <summary>
		/// DosageInPercentOfDailyQuantity (From table WaterDosage)
		/// </summary>
		public int DosageInPercentOfDailyQuantity
		{
			set 
			{
			    // Inclusive bounds: 100 is stored and 101 throws, and the old value stays in place
			    // after a failed set.
			    if ( 0 > value || value > 100 )
					throw new DataValidatingException("\nDosageInPercentOfDailyQuantity set value not between 0 and 100. Value was " + value + ".", "WaterDosage_DosageInPercentOfDailyQuantity");

				this.dosageInPercentOfDailyQuantity = value;
			}
			get 
			{
			    if ( 0 > this.dosageInPercentOfDailyQuantity || this.dosageInPercentOfDailyQuantity > 100 )
					throw new DataValidatingException("\nDosageInPercentOfDailyQuantity property not between 0 and 100.", "WaterDosage_DosageInPercentOfDailyQuantity");

				return this.dosageInPercentOfDailyQuantity;
			}
		}
		
		#endregion


		#region DosageCurve validating property

		private int dosageCurve = 0;

		/// <summary>
		/// DosageCurve (From table WaterDosage)
		/// </summary>
		public int DosageCurve
		{
			set 
			{
			    // Accepts 0 to 40 inclusive; a curve number of 41 throws.
			    if ( 0 > value || value > 40 )
					throw new DataValidatingException("\nDosageCurve set value not between 0 and 40. Value was " + value + ".", "WaterDosage_DosageCurve");

				this.dosageCurve = value;
			}
			get 
			{
			    if ( 0 > this.dosageCurve || this.dosageCurve > 40 )
					throw new DataValidatingException("\nDosageCurve property not between 0 and 40.", "WaterDosage_DosageCurve");

				return this.dosageCurve;
			}
		}
		
		#endregion


		#region DosageFromPenNo validating property

		private int dosageFromPenNo = 0;

		/// <summary>
		/// DosageFromPenNo (From table WaterDosage)
		/// </summary>
		public int DosageFromPenNo
		{
			set 
			{
			    // Accepts 0 to 999 inclusive. The from and to pen numbers are each checked on
			    // their own, and no comparison between the two is made in these setters.
			    if ( 0 > value || value > 999 )
					throw new DataValidatingException("\nDosageFromPenNo set value not between 0 and 999. Value was " + value + ".", "WaterDosage_DosageFromPenNo");

				this.dosageFromPenNo = value;
			}
			get 
			{
			    if ( 0 > this.dosageFromPenNo || this.dosageFromPenNo > 999 )
					throw new DataValidatingException("\nDosageFromPenNo property not between 0 and 999.", "WaterDosage_DosageFromPenNo");

				return this.dosageFromPenNo;
			}
		}
		
		#endregion


		#region DosageToPenNo validating property

		private int dosageToPenNo = 0;

		/// <summary>
		/// DosageToPenNo (From table WaterDosage)
		/// </summary>
		public int DosageToPenNo
		{
			set 
			{
			    // The same 0 to 999 range applies as for DosageFromPenNo.
			    if ( 0 > value || value > 999 )
					throw new DataValidatingException("\nDosageToPenNo set value not between 0 and 999. Value was " + value + ".", "WaterDosage_DosageToPenNo");

				this.dosageToPenNo = value;
			}
			get 
			{
			    if ( 0 > this.dosageToPenNo || this.dosageToPenNo > 999 )
					throw new DataValidatingException("\nDosageToPenNo property not between 0 and 999.", "WaterDosage_DosageToPenNo");

				return this.dosageToPenNo;
			}
		}
		
		#endregion


		#region PumpDirection validating property

		/// <summary>
		/// The FORWARD default is a declared member, so the getter's IsDefined check passes on a
		/// new object.
		/// </summary>
		private PUMP_DIRECTION pumpDirection = PUMP_DIRECTION.FORWARD;

		/// <summary>
		/// PumpDirection (From table WaterDosage)
		/// </summary>
		public PUMP_DIRECTION PumpDirection
		{
			set 
			{
				// An int cast in the int constructor is not validated by the cast itself;
				// IsDefined rejects any number that is not a declared PUMP_DIRECTION member.
				if (! Enum.IsDefined(typeof(PUMP_DIRECTION), value))
					throw new DataValidatingException("\nPumpDirection set value not a valid enum. Value was " + value + ".", "WaterDosage_PumpDirection");

				this.pumpDirection = value;
			}
			get 
			{
				if (! Enum.IsDefined(typeof(PUMP_DIRECTION), this.pumpDirection))
					throw new DataValidatingException("\nPumpDirection property not a valid enum. ", "WaterDosage_PumpDirection");
					
				return this.pumpDirection;
			}
		}
		
		#endregion


		#region ThrottleValves validating property

		/// <summary>
		/// The default ZERO keeps a fresh object readable through the validating getter.
		/// </summary>
		private THROTTLE_VALVE throttleValves = THROTTLE_VALVE.ZERO;

		/// <summary>
		/// ThrottleValves (From table WaterDosage)
		/// </summary>
		public THROTTLE_VALVE ThrottleValves
		{
			set 
			{
				// This rejects THROTTLE_VALVE values that are not declared members, which can
				// arrive through the unchecked cast in the int constructor.
				if (! Enum.IsDefined(typeof(THROTTLE_VALVE), value))
					throw new DataValidatingException("\nThrottleValves set value not a valid enum. Value was " + value + ".", "WaterDosage_ThrottleValves");

				this.throttleValves = value;
			}
			get 
			{
				if (! Enum.IsDefined(typeof(THROTTLE_VALVE), this.throttleValves))
					throw new DataValidatingException("\nThrottleValves property not a valid enum. ", "WaterDosage_ThrottleValves");
					
				return this.throttleValves;
			}
		}
		
		#endregion


		#region PauseBetweenFeedValves validating property

		/// <summary>
		/// The default NONE is a declared member, so a new object passes the read check.
		/// </summary>
		private PAUSE_BETWEEN_FEEDINGVALVES pauseBetweenFeedValves = PAUSE_BETWEEN_FEEDINGVALVES.NONE;

		/// <summary>
		/// PauseBetweenFeedValves (From table WaterDosage)
		/// </summary>
		public PAUSE_BETWEEN_FEEDINGVALVES PauseBetweenFeedValves
		{
			set 
			{
				// This is the same membership guard as the other enum properties, applied to
				// PAUSE_BETWEEN_FEEDINGVALVES.
				if (! Enum.IsDefined(typeof(PAUSE_BETWEEN_FEEDINGVALVES), value))
					throw new DataValidatingException("\nPauseBetweenFeedValves set value not a valid enum. Value was " + value + ".", "WaterDosage_PauseBetweenFeedValves");

				this.pauseBetweenFeedValves = value;
			}
			get 
			{
				if (! Enum.IsDefined(typeof(PAUSE_BETWEEN_FEEDINGVALVES), this.pauseBetweenFeedValves))
					throw new DataValidatingException("\nPauseBetweenFeedValves property not a valid enum. ", "WaterDosage_PauseBetweenFeedValves");
					
				return this.pauseBetweenFeedValves;
			}
		}
		
		#endregion


		#endregion

		#region Constructors

		/// <summary>
		/// Generic constructor.
		/// </summary>
		public WaterDosage () : base()
		{
		}
		
		/// <summary>
		/// Constructor with postional property values.
		/// </summary>
		public WaterDosage(
			Int32 id,
			Int32 type,
			Int32 stepNumber,
			Int32 scaleId,
			Int32 digitalAgitatorSpeed,
			Int32 analogAgitatorSpeed,
			Int32 fK_ProgramProcess_Number,
			Int32 isActive,
			Int32 dosageInPercentOfDailyQuantity,
			Int32 dosageCurve,
			Int32 dosageFromPenNo,
			Int32 dosageToPenNo,
			Int32 pumpDirection,
			Int32 throttleValves,
			Int32 pauseBetweenFeedValves
			)
		{
			// This is the int-typed variant. Its enum arguments are cast without checking, and the
			// setters then enforce both the ranges and enum membership. The first invalid argument
			// throws and stops the remaining assignments.
			this.Id = id;
			this.Type = (ProgramLineType) type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = (AgitatorSpeed) digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed = analogAgitatorSpeed;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.DosageInPercentOfDailyQuantity = dosageInPercentOfDailyQuantity;
			this.DosageCurve = dosageCurve;
			this.DosageFromPenNo = dosageFromPenNo;
			this.DosageToPenNo = dosageToPenNo;
			this.PumpDirection = (PUMP_DIRECTION) pumpDirection;
			this.ThrottleValves = (THROTTLE_VALVE) throttleValves;
			this.PauseBetweenFeedValves = (PAUSE_BETWEEN_FEEDINGVALVES) pauseBetweenFeedValves;
		}

		
		/// <summary>
		/// Constructor with postional property values.
		/// </summary>
		public WaterDosage(
			Int32 id,
			ProgramLineType type,
			Int32 stepNumber,
			Int32 scaleId,
			AgitatorSpeed digitalAgitatorSpeed,
			Int32 analogAgitatorSpeed,
			Int32 fK_ProgramProcess_Number,
			Int32 isActive,
			Int32 dosageInPercentOfDailyQuantity,
			Int32 dosageCurve,
			Int32 dosageFromPenNo,
			Int32 dosageToPenNo,
			PUMP_DIRECTION pumpDirection,
			THROTTLE_VALVE throttleValves,
			PAUSE_BETWEEN_FEEDINGVALVES pauseBetweenFeedValves
			)
		{
			// This is the typed variant that clone uses. The values still pass through every
			// validating setter.
			this.Id = id;
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed = analogAgitatorSpeed;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.DosageInPercentOfDailyQuantity = dosageInPercentOfDailyQuantity;
			this.DosageCurve = dosageCurve;
			this.DosageFromPenNo = dosageFromPenNo;
			this.DosageToPenNo = dosageToPenNo;
			this.PumpDirection = pumpDirection;
			this.ThrottleValves = throttleValves;
			this.PauseBetweenFeedValves = pauseBetweenFeedValves;
		}

		/// <summary>
		/// Constructor with postional property values.
		/// </summary>
		public WaterDosage(
			ProgramLineType type,
			Int32 stepNumber,
			Int32 scaleId,
			AgitatorSpeed digitalAgitatorSpeed,
			Int32 analogAgitatorSpeed,
			Int32 fK_ProgramProcess_Number,
			Int32 isActive,
			Int32 dosageInPercentOfDailyQuantity,
			Int32 dosageCurve,
			Int32 dosageFromPenNo,
			Int32 dosageToPenNo,
			PUMP_DIRECTION pumpDirection,
			THROTTLE_VALVE throttleValves,
			PAUSE_BETWEEN_FEEDINGVALVES pauseBetweenFeedValves
			)
		{
			// Id is not assigned here and keeps whatever value it has after the base constructor
			// runs.
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed = analogAgitatorSpeed;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.DosageInPercentOfDailyQuantity = dosageInPercentOfDailyQuantity;
			this.DosageCurve = dosageCurve;
			this.DosageFromPenNo = dosageFromPenNo;
			this.DosageToPenNo = dosageToPenNo;
			this.PumpDirection = pumpDirection;
			this.ThrottleValves = throttleValves;
			this.PauseBetweenFeedValves = pauseBetweenFeedValves;
		}
		#endregion


		#region public method

		/// <summary>
		/// Returns a shallow copy of the current Object. 
		/// </summary>
		public override ProgramLine clone()
		{
			// Every property is read through its validating getter and passed to the typed
			// constructor, so cloning an object holding an invalid value throws. All fifteen
			// values are value types, so the copy shares no mutable state with the source through
			// them.
			WaterDosage myWaterDosage = new WaterDosage(
				Id, 
				Type,
				StepNumber,
				ScaleId,
				DigitalAgitatorSpeed,
				AnalogAgitatorSpeed,
				FK_ProgramProcess_Number,
				IsActive,
				DosageInPercentOfDailyQuantity,
				DosageCurve,
				DosageFromPenNo,
				DosageToPenNo,
				PumpDirection,
				ThrottleValves,
				PauseBetweenFeedValves);

			return myWaterDosage;
		}
		#endregion
		#region ClassReflector
		/// <summary>
		/// The formatter calls this during deserialization, after the field initializers have set
		/// the defaults. The restoring itself is done by SerializationHelper.deserializeObject.
		/// </summary>
		public WaterDosage(SerializationInfo info, StreamingContext context) 
		{
			SerializationHelper.deserializeObject(info, (WaterDosage) this);
		}
		/// <summary>
		/// The formatter calls this during serialization. Keep what serializeObject writes in step
		/// with what deserializeObject above reads.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			SerializationHelper.serializeObject(info, this);
		}
	
	#endregion

	}
}
