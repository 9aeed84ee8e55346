/*
 * Builds and copies a program line of the LiquidMineralIntake kind that carries only the fields
 * inherited from ProgramLine: id, type, step number, scale id, the two agitator speeds, the
 * program-process number and the active flag. Two constructors take the same values, one as raw
 * integers cast to ProgramLineType and AgitatorSpeed and one as already typed values, and clone
 * relies on the typed one. Serialization goes through the ISerializable pair, which passes all
 * field work to SerializationHelper in both directions.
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
	public class LiquidMineralIntake : ProgramLine, ISerializable
	{
		public LiquidMineralIntake()
		{
		}

		public LiquidMineralIntake(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, 
			int analogAgitatorSpeed, int fK_ProgramProcess_Number,
			int isActive)
		{
			this.Id = id;
			// A cast from int to an enum accepts any integer, so an unknown type code passes this
			// line unchanged.
			this.Type = (ProgramLineType)type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = (AgitatorSpeed)digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed = analogAgitatorSpeed;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
		}

		public LiquidMineralIntake(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed,
			int analogAgitatorSpeed, int fK_ProgramProcess_Number,
			int isActive)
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
		/// Id is not assigned here, and both agitator speeds are fixed to STOP and 0 instead of
		/// being taken from the caller.
		/// </summary>
		public LiquidMineralIntake(ProgramLineType type, int stepNumber, int scaleId,
			int fK_ProgramProcess_Number, int isActive)
		{
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
			this.AnalogAgitatorSpeed = 0;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
		}
		
		public override ProgramLine clone()
		{
			// Passes the typed values through the second constructor, so the copy goes through the
			// same property setters as a newly built line.
			return new LiquidMineralIntake(this.Id, this.Type, this.StepNumber, this.ScaleId,
				this.DigitalAgitatorSpeed, this.AnalogAgitatorSpeed, this.FK_ProgramProcess_Number, this.IsActive);
		}
		
		/// <summary>
		/// Constructor used for deserialize object.
		/// </summary>
		public LiquidMineralIntake(SerializationInfo info, StreamingContext context)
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
