/*
 * Represents a program line of type Return that carries only the shared ProgramLine values. The
 * constructors differ only in whether Type arrives as a raw int or as the enum, and whether Id is
 * given. clone uses the enum form that includes Id.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for Return.
	/// </summary>
	[Serializable]
	public class Return : ProgramLine, ISerializable
	{
		public Return()
		{
		}

		public Return(int id, int type, int stepNumber, int scaleId, int fK_ProgramProcess_Number, int isActive)
		{
			this.Id = id;
			this.Type = (ProgramLineType)type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
		}

		public Return(int id, ProgramLineType type, int stepNumber, int scaleId, int fK_ProgramProcess_Number, int isActive)
		{
			this.Id = id;
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
		}

		/// <summary>
		/// Id is not assigned here; every other shared value is.
		/// </summary>
		public Return(ProgramLineType type, int stepNumber, int scaleId, int fK_ProgramProcess_Number, int isActive)
		{
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
		}

		#region ICloneable Members

		/// <summary>
		/// Copies Id, Type, step, scale, process number and active state. No agitator speeds are
		/// set, matching the constructors.
		/// </summary>
		public override ProgramLine clone()
		{
			Return dest = new Return(this.Id, this.Type, this.StepNumber, this.ScaleId, this.FK_ProgramProcess_Number, this.IsActive);
			return dest;
		}

		#endregion

		#region ISerializable Members
		public Return(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public new void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}
