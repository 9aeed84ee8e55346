/*
 * Holds the settings of one ProgramLine variant with three values of its own: a MIXING_TYPE, a
 * mixing time from 0 to 99, and a secondary scale number from 0 to 5. Unlike DF_CheckOrderQueue
 * and MixIntake, whose constructors assign AgitatorSpeed.STOP and 0, these constructors store the
 * agitator speeds they are given. Getters and setters both validate and throw
 * DataValidatingException. clone copies through the typed constructor, and serialization goes to
 * SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Program line that mixes for a given time.
	/// </summary>
	[Serializable]
	public class Mixing : ProgramLine, ISerializable
	{
		#region Private Member Variables

		/// <summary>
		/// There is no initializer, so a default-constructed instance holds the enum value 0; if no
		/// member has value 0, reading MixingType throws.
		/// </summary>
		private MIXING_TYPE mixingType;
		private int mixingTime;
		private int secondaryScaleId;

		#endregion

		#region Constructors

		/// <summary>
		/// Mixing object constructor.
		/// </summary>
		public Mixing()
		{
		}

		/// <summary>
		/// Raw-int form. digitalAgitatorSpeed is cast to AgitatorSpeed with no check in this class,
		/// while the MIXING_TYPE cast is checked by the MixingType setter.
		/// </summary>
		public Mixing(int id
			, int type
			, int stepNumber
			, int scaleId
			, int digitalAgitatorSpeed
			, int analogAgitatorSpeed
			, int fK_ProgramProcess_Number
			, int isActive
			, int mixingTime
			, int mixingType
			, int secondaryScaleId)
		{
			Id = id;
			Type = (ProgramLineType)type;
			StepNumber = stepNumber;
			ScaleId = scaleId;		
			DigitalAgitatorSpeed = (AgitatorSpeed)digitalAgitatorSpeed;	
			AnalogAgitatorSpeed = analogAgitatorSpeed;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			IsActive = isActive;
			MixingTime = mixingTime;
			MixingType = (MIXING_TYPE)mixingType;
			SecondaryScaleId = secondaryScaleId;
		}

		/// <summary>
		/// Typed form, used by clone. All three own settings pass through validating setters, so a
		/// bad argument throws before the object is returned.
		/// </summary>
		public Mixing(int id
			, ProgramLineType type
			, int stepNumber
			, int scaleId
			, AgitatorSpeed digitalAgitatorSpeed
			, int analogAgitatorSpeed
			, int fK_ProgramProcess_Number
			, int isActive
			, int mixingTime
			, MIXING_TYPE mixingType
			, int secondaryScaleId)
		{
			Id = id;
			Type = type;
			StepNumber = stepNumber;
			ScaleId = scaleId;
			DigitalAgitatorSpeed = digitalAgitatorSpeed;
			AnalogAgitatorSpeed = analogAgitatorSpeed;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			IsActive = isActive;
			MixingTime = mixingTime;
			MixingType = mixingType;
			SecondaryScaleId = secondaryScaleId;
		}

		/// <summary>
		/// Has no Id argument, so Id is left unassigned by this constructor.
		/// </summary>
		public Mixing(ProgramLineType type
			, int stepNumber
			, int scaleId
			, AgitatorSpeed digitalAgitatorSpeed
			, int analogAgitatorSpeed
			, int fK_ProgramProcess_Number
			, int isActive
			, int mixingTime
			, MIXING_TYPE mixingType
			, int secondaryScaleId)
		{
			Type = type;
			StepNumber = stepNumber;
			ScaleId = scaleId;
			DigitalAgitatorSpeed = digitalAgitatorSpeed;
			AnalogAgitatorSpeed = analogAgitatorSpeed;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			IsActive = isActive;
			MixingTime = mixingTime;
			MixingType = mixingType;
			SecondaryScaleId = secondaryScaleId;
		}
		#endregion

		#region Properties

		public int MixingTime
		{
			get
			{				
				// Inclusive bounds: 0 and 99 are accepted, while 100 and -1 throw.
				if ( 0 > this.mixingTime || this.mixingTime > 99)
				{				
					throw new DataValidatingException("\nMixingTime property not between 0 and 99.", 
						"Mixing_MixingTime");
				}
				return this.mixingTime;
			}
			set
			{			
				if ( 0 > value || value > 99)
				{
					throw new DataValidatingException("\nMixingTime set value not between 0 and 99. Value was " + value + ".", 
						"Mixing_MixingTime");
				}				
				this.mixingTime = value;
			}
		}

		public MIXING_TYPE MixingType
		{
			get
			{				
				// Enum.IsDefined accepts only declared members, so a cast int such as 42 with no
				// matching member throws here on read.
				if ( false == Enum.IsDefined(typeof(MIXING_TYPE), this.mixingType ) )
				{				
					throw new DataValidatingException("\nMixingType property not a valid enum.", 
						"Mixing_MixingType");
				}
				return this.mixingType;
			}
			set
			{			
				if ( false == Enum.IsDefined(typeof(MIXING_TYPE), value ) )
				{
					throw new DataValidatingException("\nMixingType set value not a valid enum. Value was " + value + ".", 
						"Mixing_MixingType");
				}				
				this.mixingType = value;
			}
		}

		public int SecondaryScaleId
		{
			get
			{				
				// The getter re-checks the stored field, so an out-of-range value written without
				// the setter throws on read.
				if ( 0 > this.secondaryScaleId || this.secondaryScaleId > 5)
				{				
					throw new DataValidatingException("\nSecondaryScaleId property not between 0 and 5.", 
						"Mixing_SecondaryScaleId");
				}
				return this.secondaryScaleId;
			}
			set
			{			
				if ( 0 > value || value > 5)
				{
					throw new DataValidatingException("\nSecondaryScaleId set value not between 0 and 5. Value was " + value + ".", 
						"Mixing_SecondaryScaleId");
				}				
				this.secondaryScaleId = value;
			}
		}
		#endregion

		public override Lanrarex.Ixvario.PDBServer.BusinessEntities.ProgramLine clone()
		{
			// Reads every value through the getters, so an invalid MixingTime, MixingType or
			// SecondaryScaleId makes the copy throw. The agitator speeds are passed through and
			// kept by the typed constructor.
			return new Mixing(this.Id, this.Type, this.StepNumber, this.ScaleId, this.DigitalAgitatorSpeed
				, this.AnalogAgitatorSpeed, this.FK_ProgramProcess_Number, this.IsActive, this.MixingTime, this.MixingType, this.SecondaryScaleId);
		}

		#region Serialization
		// This deserialization constructor is necessary because ISerializable
		// do not have constructors
		public Mixing(SerializationInfo info, StreamingContext context) 
		{
			// No field has an initializer, so any field SerializationHelper does not write stays
			// at its type default.
			SerializationHelper.deserializeObject(info, this);
		}
		
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context)
		{
			// SerializationHelper, not this class, decides which members are written.
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}
