/*
 * Describes a tank-emptying program line: the ProgramLine fields plus the valves to empty through,
 * an acceptable quantity and a quantity to empty in kg, pump direction, emptying method, and
 * digital and analog feed-pump speed. Each added property checks its value both when set and again
 * when read, throwing DataValidatingException with a field-specific key. Constructors take either
 * raw integers cast to the enums or typed values, and each one routes through those setters, so a
 * bad value aborts construction. clone reads through the checked getters and rebuilds through the
 * typed constructor, while serialization is handed to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// This class is representing program lines in pipe. 
	/// </summary>
	[Serializable()]
	public class TankEmptying : ProgramLine, ISerializable
	{
		private int emptyThroughFlowValve;
		private int emptyThroughFeedValve;
		/// <summary>
		/// Both quantities start at 0.0, inside the 0 to 99999.999 range that their properties
		/// enforce.
		/// </summary>
		private double acceptableQuantityInKg;
		private double quantityToBeEmptiedInKg;
		/// <summary>
		/// Starts as BYPASS, so a line built with the parameterless constructor already reads back
		/// a valid pump direction.
		/// </summary>
		private PUMP_DIRECTION pumpDirection = PUMP_DIRECTION.BYPASS;
		/// <summary>
		/// Has no initializer, so it starts at the enum's zero value; if EMPTYING_METHOD has no
		/// member equal to 0, reading EmptyingMethod on a default-built object throws.
		/// </summary>
		private EMPTYING_METHOD emptyingMethod;
		/// <summary>
		/// Starts as MIDDLE, a named member, so the getter accepts it before any setter runs.
		/// </summary>
		private FEED_PUMP_SPEED digitalFeedPumpSpeed = FEED_PUMP_SPEED.MIDDLE;
		/// <summary>
		/// Starts at 0, which lies within the 0 to 100 range the property enforces.
		/// </summary>
		private int analogFeedPumpSpeed;

		/// <summary>
		/// Leaves the valves, quantities and analog speed at 0 and the three enums at their initial
		/// values.
		/// </summary>
		public TankEmptying()
		{
		}

		/// <summary>
		/// In this raw-integer form the enum casts below accept any int, so an undefined code, such
		/// as an unknown pump direction, is stopped only by the matching property setter, which
		/// throws DataValidatingException.
		/// </summary>
		public TankEmptying(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, 
			int analogAgitatorSpeed, int fK_ProgramProcess_Number,
			int isActive,
			int emptyThroughFlowValve, int emptyThroughFeedValve, double acceptableQuantityInKg, double quantityToBeEmptiedInKg,
			int pumpDirection, int emptyingMethod, int digitalFeedPumpSpeed, int analogFeedPumpSpeed)
		{
			this.Id = id;
			this.Type = (ProgramLineType)type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = (AgitatorSpeed)digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed = analogAgitatorSpeed;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;

			// From here on each assignment is checked for range or enum membership, so the first
			// invalid value throws and no object is returned.
			this.EmptyThroughFlowValve = emptyThroughFlowValve;
			this.EmptyThroughFeedValve = emptyThroughFeedValve;
			this.AcceptableQuantityInKg = acceptableQuantityInKg;
			this.QuantityToBeEmptiedInKg = quantityToBeEmptiedInKg;
			this.PumpDirection = (PUMP_DIRECTION)pumpDirection;
			this.EmptyingMethod = (EMPTYING_METHOD)emptyingMethod;
			this.DigitalFeedPumpSpeed = (FEED_PUMP_SPEED)digitalFeedPumpSpeed;
			this.AnalogFeedPumpSpeed = analogFeedPumpSpeed;
		}

		/// <summary>
		/// This typed form is used by clone, and the same setter checks still run.
		/// </summary>
		public TankEmptying(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed,
			int analogAgitatorSpeed, int fK_ProgramProcess_Number,
			int isActive,
			int emptyThroughFlowValve, int emptyThroughFeedValve, double acceptableQuantityInKg, double quantityToBeEmptiedInKg,
			PUMP_DIRECTION pumpDirection, EMPTYING_METHOD emptyingMethod, FEED_PUMP_SPEED digitalFeedPumpSpeed, int analogFeedPumpSpeed)
		{
			this.Id = id;
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed = analogAgitatorSpeed;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;

			this.EmptyThroughFlowValve = emptyThroughFlowValve;
			this.EmptyThroughFeedValve = emptyThroughFeedValve;
			this.AcceptableQuantityInKg = acceptableQuantityInKg;
			this.QuantityToBeEmptiedInKg = quantityToBeEmptiedInKg;
			this.PumpDirection = pumpDirection;
			this.EmptyingMethod = emptyingMethod;
			this.DigitalFeedPumpSpeed = digitalFeedPumpSpeed;
			this.AnalogFeedPumpSpeed = analogFeedPumpSpeed;
		}

		/// <summary>
		/// Same as the typed form but without an id, so Id is not assigned.
		/// </summary>
		public TankEmptying(ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed,
			int analogAgitatorSpeed, int fK_ProgramProcess_Number,
			int isActive,
			int emptyThroughFlowValve, int emptyThroughFeedValve, double acceptableQuantityInKg, double quantityToBeEmptiedInKg,
			PUMP_DIRECTION pumpDirection, EMPTYING_METHOD emptyingMethod, FEED_PUMP_SPEED digitalFeedPumpSpeed, int analogFeedPumpSpeed)
		{
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed = analogAgitatorSpeed;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;

			this.EmptyThroughFlowValve = emptyThroughFlowValve;
			this.EmptyThroughFeedValve = emptyThroughFeedValve;
			this.AcceptableQuantityInKg = acceptableQuantityInKg;
			this.QuantityToBeEmptiedInKg = quantityToBeEmptiedInKg;
			this.PumpDirection = pumpDirection;
			this.EmptyingMethod = emptyingMethod;
			this.DigitalFeedPumpSpeed = digitalFeedPumpSpeed;
			this.AnalogFeedPumpSpeed = analogFeedPumpSpeed;
		}

		/// <summary>
		/// Property for EmptyThroughFlowValve. Set value must be between 0 and 99. Get value return EmptyThroughFlowValve property. 
		/// </summary>
		public int EmptyThroughFlowValve
		{
			get
			{
				// The getter repeats the setter's check, so an out-of-range value in the field
				// throws on read instead of being returned.
				if(this.emptyThroughFlowValve < 0 || this.emptyThroughFlowValve > 99)
				{
					throw new DataValidatingException("\nEmptyThroughFlowValve property not between 0 and 99.", "TankEmptying_EmptyThroughFlowValve");
				}
				return emptyThroughFlowValve;
			}
			set
			{
				// Both ends are inclusive: 0 and 99 are stored, while -1 or 100 throws with the
				// rejected value in the message.
				if(value < 0 || value > 99)
				{
					throw new DataValidatingException("\nEmptyThroughFlowValve set value not between 0 and 99. Value was " 
						+ value + ".", "TankEmptying_EmptyThroughFlowValve");
				}
				emptyThroughFlowValve = value;
			}
		}

		/// <summary>
		/// Property for EmptyThroughFeedValve. Set value must be between 0 and 999. Get EmptyThroughFeedValve property. 
		/// </summary>
		public int EmptyThroughFeedValve
		{
			get
			{
				if(this.emptyThroughFeedValve < 0 || this.emptyThroughFeedValve > 999)
				{
					throw new DataValidatingException("\nEmptyThroughFeedValve property not between 0 and 999.", "TankEmptying_EmptyThroughFeedValve");
				}
				return emptyThroughFeedValve;
			}
			set
			{
				// The inclusive range here is wider than for the flow valve, 0 to 999, so 999 is
				// kept and 1000 throws.
				if(value < 0 || value > 999)
				{
					throw new DataValidatingException("\nEmptyThroughFeedValve set value not between 0 and 999. Value was " 
						+ value + ".", "TankEmptying_EmptyThroughFeedValve");
				}
				emptyThroughFeedValve = value;
			}
		}

		/// <summary>
		/// Property for AcceptableQuantityInKg. Set value must be between 0 and 99999.999. Get value return AcceptableQuantityInKg property. 
		/// </summary>
		public double AcceptableQuantityInKg
		{
			get
			{
				if(this.acceptableQuantityInKg < 0 || this.acceptableQuantityInKg > 99999.999)
				{
					throw new DataValidatingException("\nAcceptableQuantityInKg property not between 0 and 99.999,999.", "TankEmptying_AcceptableQuantityInKg");
				}
				return acceptableQuantityInKg;
			}
			set
			{
				// Inclusive double bounds: 99999.999 is accepted, while 100000.0 lies above it and
				// throws.
				if(value < 0 || value > 99999.999)
				{
					throw new DataValidatingException("\nAcceptableQuantityInKg set value not between 0 and 99.999,999. Value was " 
						+ value + ".", "TankEmptying_AcceptableQuantityInKg");
				}
				acceptableQuantityInKg = value;
			}
		}

		/// <summary>
		/// Property for QuantityToBeEmptiedInKg. Set value must be between 0 and 99999.999. Get value return QuantityToBeEmptiedInKg property. 
		/// </summary>
		public double QuantityToBeEmptiedInKg
		{
			get
			{
				if(this.quantityToBeEmptiedInKg < 0 || this.quantityToBeEmptiedInKg > 99999.999)
				{
					throw new DataValidatingException("\nQuantityToBeEmptiedInKg property not between 0 and 99.999,999.", "TankEmptying_QuantityToBeEmptiedInKg");
				}
				return quantityToBeEmptiedInKg;
			}
			set
			{
				// Same bounds as AcceptableQuantityInKg; nothing here compares the two quantities
				// with each other.
				if(value < 0 || value > 99999.999)
				{
					throw new DataValidatingException("\nQuantityToBeEmptiedInKg set value not between 0 and 99.999,999. Value was " 
						+ value + ".", "TankEmptying_QuantityToBeEmptiedInKg");
				}
				quantityToBeEmptiedInKg = value;
			}
		}

		/// <summary>
		/// Property for PumpDirection. Set value must be of PUMP_DIRECTION type. Get value return PumpDirection property. 
		/// </summary>
		public PUMP_DIRECTION PumpDirection
		{
			get
			{
				// Enum.IsDefined matches the stored value against the named members of
				// PUMP_DIRECTION, so a number that came in through an int cast and has no name
				// fails here.
				if(!Enum.IsDefined(typeof(PUMP_DIRECTION), this.pumpDirection))
				{
					throw new DataValidatingException("\nPumpDirection property not a valid enum. ", "TankEmptying_PumpDirection");
				}
				return pumpDirection;
			}
			set
			{
				// An int cast never fails, so this check is what turns away a number with no
				// matching PUMP_DIRECTION member.
				if(!Enum.IsDefined(typeof(PUMP_DIRECTION), value))
				{						
					throw new DataValidatingException("\nPumpDirection set value not a valid enum. Value was " + value + ".",
						"TankEmptying_PumpDirection");
				}
				pumpDirection = value;
			}
		}

		/// <summary>
		/// Property for EmptyingMethod. Set value must be of EMPTYING_METHOD type. Get value return EmptyingMethod property. 
		/// </summary>
		public EMPTYING_METHOD EmptyingMethod
		{
			get
			{
				if(!Enum.IsDefined(typeof(EMPTYING_METHOD), this.emptyingMethod))
				{
					throw new DataValidatingException("\nEmptyingMethod property not a valid enum. ", "TankEmptying_EmptyingMethod");
				}
				return emptyingMethod;
			}
			set
			{
				// Applies the same named-member check as PumpDirection, here to EMPTYING_METHOD.
				if(!Enum.IsDefined(typeof(EMPTYING_METHOD), value))
				{						
					throw new DataValidatingException("\nEmptyingMethod set value not a valid enum. Value was " + value + ".",
						"TankEmptying_EmptyingMethod");
				}
				emptyingMethod = value;
			}
		}

		/// <summary>
		/// Property for DigitalFeedPumpSpeed. Set value must be of FEED_PUMP_SPEED type. Get value return DigitalFeedPumpSpeed property. 
		/// </summary>
		public FEED_PUMP_SPEED DigitalFeedPumpSpeed
		{
			get
			{
				if(!Enum.IsDefined(typeof(FEED_PUMP_SPEED), this.digitalFeedPumpSpeed))
				{
					throw new DataValidatingException("\nDigitalFeedPumpSpeed property not a valid enum. ", "TankEmptying_DigitalFeedPumpSpeed");
				}
				return digitalFeedPumpSpeed;
			}
			set
			{
				// Applies the same named-member check, here to FEED_PUMP_SPEED.
				if(!Enum.IsDefined(typeof(FEED_PUMP_SPEED), value))
				{						
					throw new DataValidatingException("\nDigitalFeedPumpSpeed set value not a valid enum. Value was " + value + ".",
						"TankEmptying_DigitalFeedPumpSpeed");
				}
				digitalFeedPumpSpeed = value;
			}
		}

		/// <summary>
		/// Property for AnalogFeedPumpSpeed. Set value must be between 0 and 100. Get value return AnalogFeedPumpSpeed property. 
		/// </summary>
		public int AnalogFeedPumpSpeed
		{
			get
			{
				if(this.analogFeedPumpSpeed < 0 || this.analogFeedPumpSpeed > 100)
				{
					throw new DataValidatingException("\nAnalogFeedPumpSpeed property not between 0 and 100.", "TankEmptying_AnalogFeedPumpSpeed");
				}
				return analogFeedPumpSpeed;
			}
			set
			{
				// The range is inclusive from 0 to 100, so 100 is kept and 101 throws; the digital
				// speed is not consulted.
				if(value < 0 || value > 100)
				{
					throw new DataValidatingException("\nAnalogFeedPumpSpeed set value not between 0 and 100. Value was " 
						+ value + ".", "TankEmptying_AnalogFeedPumpSpeed");
				}
				analogFeedPumpSpeed = value;
			}
		}

		public override ProgramLine clone()
		{
			// Each argument is read through a checking getter, so clone throws on a line that
			// holds an invalid value instead of copying it, and the typed constructor then checks
			// each value again.
			return new TankEmptying(this.Id, this.Type, this.StepNumber, this.ScaleId, this.DigitalAgitatorSpeed, 
				this.AnalogAgitatorSpeed, this.FK_ProgramProcess_Number, this.IsActive,
				this.EmptyThroughFlowValve, this.EmptyThroughFeedValve, this.AcceptableQuantityInKg, this.QuantityToBeEmptiedInKg,
				this.PumpDirection, this.EmptyingMethod, this.DigitalFeedPumpSpeed, this.AnalogFeedPumpSpeed);
		}
		
		/// <summary>
		/// Constructor used for deserialize object.
		/// </summary>
		public TankEmptying(SerializationInfo info, StreamingContext context)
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
