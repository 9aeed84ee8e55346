/*
 * Program line with no members of its own beyond ProgramLine's. Its constructors fill the base
 * values from raw ints, from typed values, or from typed values with the agitator stopped. Clone
 * copies those values, and serialization is handed to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class LiquidMineralIntake: ProgramLine, ISerializable
	{
		public LiquidMineralIntake(){}
		
		public LiquidMineralIntake( int id, int type, int stepNumber, 
			int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed,
			int fK_ProgramProcess_Number, int isActive)
			
		{
			this.Id = id;			
			// These casts accept any int, even one that names no ProgramLineType or AgitatorSpeed
			// member.
			this.Type = (ProgramLineType) type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = (AgitatorSpeed) digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed = analogAgitatorSpeed;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
		}

        public LiquidMineralIntake(int id, ProgramLineType type, int stepNumber,
            int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed,
            int fK_ProgramProcess_Number, int isActive)
			
		{
			this.Id = id;			
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed = analogAgitatorSpeed;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
		}

        /// <summary>
        /// Id is not assigned here. The digital agitator is set to STOP and the analog speed to 0,
        /// whatever the caller intends.
        /// </summary>
        public LiquidMineralIntake(ProgramLineType type, int stepNumber,
            int scaleId, int fK_ProgramProcess_Number, int isActive)
        {
            this.Type = type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
            this.AnalogAgitatorSpeed = 0;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
        }

		#region Methods
		public  override ProgramLine clone()
		{
			// Uses the typed eight-value overload, so each value read through the base getters is
			// passed across unchanged, including Id.
			LiquidMineralIntake r = new LiquidMineralIntake(this.Id, this.Type, 
				this.StepNumber, this.ScaleId,
				this.DigitalAgitatorSpeed, this.AnalogAgitatorSpeed,
				this.FK_ProgramProcess_Number, this.IsActive);

			return r;
		}

		#endregion

		/// <summary>
		///  Deserialization constructor
		/// </summary>
		public LiquidMineralIntake(  SerializationInfo info, StreamingContext context )
		{
			// The runtime calls this constructor and GetObjectData as a pair, and both hand the
			// whole object to SerializationHelper.
			SerializationHelper.deserializeObject( info, this);
		}

		/// <summary>
		/// Serialization function
		/// </summary>
		public void GetObjectData ( SerializationInfo info, StreamingContext context )
		{
			SerializationHelper.serializeObject( info, this);
		}
	}
}
