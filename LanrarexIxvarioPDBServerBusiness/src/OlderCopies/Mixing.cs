using System;
using System.Runtime.Serialization;


namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Busines class of table Mixing.
	/// @see Lanrarex.Ixvario.PDBServer.BusinessEntities.ProgramLine
	/// @see Lanrarex.Ixvario.PDBServer.BusinessEntities.BusinessObject
	/// @see Lanrarex.Ixvario.PDBServer.BusinessEntities.DataValidating
	/// </summary>
	[Serializable()]
	public class Mixing : ProgramLine, ISerializable
	{
		#region Constants, Fields
		/// <summary>
		/// Initial values lie inside their property ranges, so a default Mixing reads back without
		/// throwing.
		/// </summary>
		private MIXING_TYPE mixingType 				= MIXING_TYPE.NORMAL;
		private int mixingTime						= 0;
		private int secondaryScaleId					= 0;
		#endregion

		#region Constructors

		/// <summary>
		/// constructor of mixing
		/// </summary>
		public Mixing()
		{
		}

		/// <summary>
		/// constructor of mixing
		/// </summary>
		/// <param name="id"></param>
		/// <param name="type"></param>
		/// <param name="stepNumber"></param>
		/// <param name="scaleId"></param>
		/// <param name="digitalAgitatorSpeed"></param>
		/// <param name="analogAgitatorSpeed"></param>
		/// <param name="fK_ProgramProcess_Number"></param>
		/// <param name="isActive"></param>
		/// <param name="mixingTime"></param>
		/// <param name="mixingType"></param>
		/// <param name="secondaryScaleId"></param>
		public Mixing(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number,
					   int isActive, int mixingTime, int mixingType, int secondaryScaleId)
		{
			this.Id							= id;
			this.Type						= (ProgramLineType) type;
			this.StepNumber					= stepNumber;
			this.ScaleId					= scaleId;
			// The int is cast to AgitatorSpeed without a check here. Whether it is validated is up
			// to the DigitalAgitatorSpeed property.
			this.DigitalAgitatorSpeed		= (AgitatorSpeed) digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed		= analogAgitatorSpeed;
			this.FK_ProgramProcess_Number	= fK_ProgramProcess_Number;
			this.IsActive					= isActive;
			this.MixingTime					= mixingTime;
			// An undefined number survives the cast and is rejected only by the MixingType setter.
			this.MixingType					= (MIXING_TYPE)mixingType;
			this.SecondaryScaleId			= secondaryScaleId;
		}
		
		/// <summary>
		/// constructor of mixing
		/// </summary>
		/// <param name="id"></param>
		/// <param name="type"></param>
		/// <param name="stepNumber"></param>
		/// <param name="scaleId"></param>
		/// <param name="digitalAgitatorSpeed"></param>
		/// <param name="analogAgitatorSpeed"></param>
		/// <param name="fK_ProgramProcess_Number"></param>
		/// <param name="isActive"></param>
		/// <param name="mixingTime"></param>
		/// <param name="mixingType"></param>
		/// <param name="secondaryScaleId"></param>
		public Mixing(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, 
			int fK_ProgramProcess_Number, int isActive, int mixingTime, MIXING_TYPE mixingType, int secondaryScaleId)
		{
			this.Id							= id;
			this.Type						= type;
			this.StepNumber					= stepNumber;
			this.ScaleId					= scaleId;
			this.DigitalAgitatorSpeed		= digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed		= analogAgitatorSpeed;
			this.FK_ProgramProcess_Number	= fK_ProgramProcess_Number;
			this.IsActive					= isActive;
			this.MixingTime					= mixingTime;
			this.MixingType					= mixingType;
			this.SecondaryScaleId			= secondaryScaleId;
		}
		
		/// <summary>
		/// constructor of mixing
		/// </summary>
		/// <param name="type"></param>
		/// <param name="stepNumber"></param>
		/// <param name="scaleId"></param>
		/// <param name="digitalAgitatorSpeed"></param>
		/// <param name="analogAgitatorSpeed"></param>
		/// <param name="fK_ProgramProcess_Number"></param>
		/// <param name="isActive"></param>
		/// <param name="mixingTime"></param>
		/// <param name="mixingType"></param>
		/// <param name="secondaryScaleId"></param>
		public Mixing(ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, 
					   int fK_ProgramProcess_Number, int isActive, int mixingTime, MIXING_TYPE mixingType, int secondaryScaleId)
		{
			// Id is not assigned by this overload; it keeps whatever value ProgramLine starts it
			// with.
			this.Type						= type;
			this.StepNumber					= stepNumber;
			this.ScaleId					= scaleId;
			this.DigitalAgitatorSpeed		= digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed		= analogAgitatorSpeed;
			this.FK_ProgramProcess_Number	= fK_ProgramProcess_Number;
			this.IsActive					= isActive;
			this.MixingTime					= mixingTime;
			this.MixingType					= mixingType;
			this.SecondaryScaleId			= secondaryScaleId;
		}
				
		#endregion



		#region Public properties 
		
		/// <summary>
        /// Gets or sets the mixingTime [mixing_time] [0..99].
        /// </summary>
        public int MixingTime
        {
            get      
            { 
				// Inclusive 0..99, checked again on read, so an out-of-range field fails when
				// accessed.
				if ((0 > mixingTime) || (mixingTime > 99)) 
					throw new DataValidatingException("\nMixingTime property not between 0 and 99.", "Mixing_MixingTime");
				return mixingTime; 
			}
            set      
            { 
				if ((0 > value) || (value > 99))
					throw new DataValidatingException("\nMixingTime set value not between 0 and 99. Value was " + value 
						+ ".", "Mixing_MixingTime");
				mixingTime = value; 
			}
        }
		
		/// <summary>
        /// Gets or sets the mixingType [mixing_type].
        /// </summary>
        public MIXING_TYPE MixingType
        {
            get      
            { 
				if (!Enum.IsDefined(typeof(MIXING_TYPE), mixingType)) 
					throw new DataValidatingException("\nMixingType property not a valid enum.", "Mixing_MixingType");
				return mixingType; 
			}
            set      
            { 
				if (!Enum.IsDefined(typeof(MIXING_TYPE), value))
					throw new DataValidatingException("\nMixingType set value not a valid enum. Value was " + value 
						+ ".", "Mixing_MixingType");
				mixingType = value; 
			}
        }

		/// <summary>
		/// Gets or sets the mixingSecondaryScaleId
		/// </summary>
		public int SecondaryScaleId
		{
			get      
			{ 
				// Same 0..5 range as OtherScale in MixIntake and OrderAtScaleId in
				// MP_CheckMixSiloSensors.
				if ((0 > secondaryScaleId) || (secondaryScaleId > 5)) 
					throw new DataValidatingException("\nSecondaryScaleId property not between 0 and 5.", "Mixing_SecondaryScaleId");
				return secondaryScaleId; 
			}
			set      
			{ 
				if ((0 > value) || (value > 5))
					throw new DataValidatingException("\nSecondaryScaleId set value not between 0 and 5. Value was " + value 
						+ ".", "Mixing_SecondaryScaleId");
				secondaryScaleId = value; 
			}
		}
		#endregion 
		
	
		
		/// <summary>
		/// cloning a mixing
		/// </summary>
		/// <returns></returns>
		public override ProgramLine clone()
		{
			// The clone shares Id with this line, and reading each property revalidates it, so an
			// invalid field makes clone throw.
			Mixing clonedMixing = new Mixing(this.Id, this.Type, this.StepNumber, this.ScaleId, this.DigitalAgitatorSpeed, 
			                                 this.AnalogAgitatorSpeed, this.FK_ProgramProcess_Number, this.IsActive, 
											 this.MixingTime, this.MixingType, this.SecondaryScaleId);
			return clonedMixing;
		}

		#region Serialization
		/// <summary>
		/// deserialization helper constructor 
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public Mixing(SerializationInfo info, StreamingContext context)
		{
			// Rebuilds an ISerializable object. It must handle the same fields that GetObjectData
			// writes through SerializationHelper.
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// serialize this object 
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}
