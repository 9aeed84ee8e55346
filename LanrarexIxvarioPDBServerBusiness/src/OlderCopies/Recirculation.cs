/*
 * Describes one recirculation step of a program. It holds the shared program-line values from
 * ProgramLine plus a pipe circuit, a pump direction, a run time in minutes, a recirculation type,
 * a secondary scale and a flag. Both full constructors assign through the validating setters, so
 * out-of-range numbers or undefined enum values throw DataValidatingException while the object is
 * being built. clone rebuilds the step through the enum-typed constructor, turning the flag into
 * an int and back.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for Recirculation.
	/// </summary>
	[Serializable]
	public class Recirculation : ProgramLine, ISerializable
	{
		/// <summary>
		/// These defaults give a parameterless instance circuit 0, FORWARD, zero minutes, NORMAL
		/// type, scale 0 and the flag off.
		/// </summary>
		private int pipeCircuitNo = 0;
		private PUMP_DIRECTION pumpDirection = PUMP_DIRECTION.FORWARD;
		private int recirculationTimeInMin = 0;	
		private bool recirculateWithoutValidate = false;
		private RECIRCULATION_TYPE recirculationType = RECIRCULATION_TYPE.NORMAL;
		private int secondaryScaleId = 0;

		public Recirculation()
		{
		}

		/// <summary>
		/// Takes every value as a raw int. The casts to PUMP_DIRECTION and RECIRCULATION_TYPE check
		/// nothing themselves, so an undefined number is caught only by the setter's Enum.IsDefined
		/// test.
		/// </summary>
		public Recirculation(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int pipeCircuitNo, int pumpDirection, int recirculationTimeInMin, int recirculationType, int secondaryScaleId, int recirculateWithoutValidate)
		{
			this.Id = id;
			this.Type = (ProgramLineType)type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = (AgitatorSpeed)digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed = analogAgitatorSpeed;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;

			this.PipeCircuitNo = pipeCircuitNo;
			this.PumpDirection = (PUMP_DIRECTION)pumpDirection;
			this.RecirculationTimeInMin = recirculationTimeInMin;
			this.RecirculationType = (RECIRCULATION_TYPE)recirculationType;
			this.SecondaryScaleId = secondaryScaleId;
			// Any positive int turns the flag on, while 0 and negative values turn it off; an
			// input of 2 reads back as true, and clone later passes it on as 1.
			if(recirculateWithoutValidate > 0)
				this.RecirculateWithoutValidate = true;
			else
				this.RecirculateWithoutValidate = false;
 		}
 		/// <summary>
 		/// Enum-typed variant used by clone. The flag still arrives as an int and is decoded with
 		/// the same positive test.
 		/// </summary>
 		public Recirculation(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int pipeCircuitNo, PUMP_DIRECTION pumpDirection, int recirculationTimeInMin, RECIRCULATION_TYPE recirculationType, int secondaryScaleId, int recirculateWithoutValidate)
		{
			this.Id = id;
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed = analogAgitatorSpeed;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;

			this.PipeCircuitNo = pipeCircuitNo;
			this.PumpDirection = pumpDirection;
			this.RecirculationTimeInMin = recirculationTimeInMin;
			this.RecirculationType = recirculationType;
			this.SecondaryScaleId = secondaryScaleId;
			if(recirculateWithoutValidate > 0)
				this.RecirculateWithoutValidate = true;
			else
				this.RecirculateWithoutValidate = false;
		}
		#region Properties
		public int PipeCircuitNo
		{
			get
			{
				// The getter throws if the field holds anything outside 0..99.
				if (0 > this.pipeCircuitNo || this.pipeCircuitNo > 99)
					throw new DataValidatingException("\nPipeCircuitNo property not between 0 and 99.", "Recirculation_PipeCircuitNo");
				return this.pipeCircuitNo;
			}
			set
			{
				// Accepts 0..99 inclusive; 100 throws and keeps the old value.
				if (0 > value || value > 99)
					throw new DataValidatingException("\nPipeCircuitNo set value not between 0 and 99. Value was " + value + ".", "Recirculation_PipeCircuitNo");
				this.pipeCircuitNo = value;
			}			
		}

		public PUMP_DIRECTION PumpDirection
		{
			get
			{
				// Enum.IsDefined matches only named members, so a numeric value with no named
				// member throws on read.
				if (!Enum.IsDefined(typeof(PUMP_DIRECTION), pumpDirection))
					throw new DataValidatingException("\nPumpDirection property not a valid enum.", "Recirculation_PumpDirection");
				return this.pumpDirection;
			}

			set
			{
				if (!Enum.IsDefined(typeof(PUMP_DIRECTION), value))
					throw new DataValidatingException("\nPumpDirection set value not a valid enum. Value was " + value + ".", "Recirculation_PumpDirection");
				this.pumpDirection = value;
			}
		}

		public int RecirculationTimeInMin
		{
			get
			{
				if (0 > this.recirculationTimeInMin || this.recirculationTimeInMin > 99)
					throw new DataValidatingException("\nRecirculationTimeInMin property not between 0 and 99.", "Recirculation_RecirculationTimeInMin");
				return this.recirculationTimeInMin;
			}

			set
			{
				// Minutes must be in 0..99; unlike ProgramProcess.Duration there is no clamping,
				// so 120 throws.
				if (0 > value || value > 99)
					throw new DataValidatingException("\nRecirculationTimeInMin set value not between 0 and 99. Value was " + value + ".", "Recirculation_RecirculationTimeInMin");
				this.recirculationTimeInMin = value;
			}
		}

		public RECIRCULATION_TYPE RecirculationType
		{
			get
			{
				if (!Enum.IsDefined(typeof(RECIRCULATION_TYPE), this.recirculationType))
					throw new DataValidatingException("\nRecirculationType property not a valid enum.", "Recirculation_RecirculationType");
				return this.recirculationType;
			}

			set
			{
				if (!Enum.IsDefined(typeof(RECIRCULATION_TYPE), value))
					throw new DataValidatingException("\nRecirculationType set value not a valid enum. Value was " + value + ".", "Recirculation_RecirculationType");
				this.recirculationType = value;
			}
		}

		public int SecondaryScaleId
		{
			get
			{
				if (0 > this.secondaryScaleId || this.secondaryScaleId > 5)
					throw new DataValidatingException("\nSecondaryScaleId property not between 0 and 5.", "Recirculation_SecondaryScaleId");
				return this.secondaryScaleId;
			}

			set
			{
				// Scale ids 0 through 5 are accepted; 6 throws.
				if (0 > value || value > 5)
					throw new DataValidatingException("\nSecondaryScaleId set value not between 0 and 5. Value was " + value + ".", "Recirculation_SecondaryScaleId");
				this.secondaryScaleId = value;
			}
		}

		/// <summary>
		/// Plain flag with no check; any bool is valid.
		/// </summary>
		public bool RecirculateWithoutValidate
		{
			get{return recirculateWithoutValidate;}
			set{recirculateWithoutValidate = value;}
		}
		#endregion

		public override ProgramLine clone()
		{
			// Convert.ToInt32 maps true to 1 and false to 0, and the constructor's positive test
			// turns that back into the same bool. The getters run their range checks here, so a
			// bad stored value throws instead of being copied.
			Recirculation dest = new Recirculation(this.Id, this.Type, this.StepNumber, this.ScaleId, this.DigitalAgitatorSpeed, this.AnalogAgitatorSpeed, this.FK_ProgramProcess_Number, this.IsActive, this.PipeCircuitNo, this.PumpDirection, this.RecirculationTimeInMin, this.RecirculationType, this.SecondaryScaleId, Convert.ToInt32(this.RecirculateWithoutValidate));
			return dest;
		}

		#region Serialization
		/// <summary>
		/// Field initializers run first. SerializationHelper then fills the state from info,
		/// without going through the other constructors or their setters.
		/// </summary>
		public Recirculation(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Marked new, so it is reached through the ISerializable interface this class lists, not
		/// as an override of a base method.
		/// </summary>
		public new void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}
