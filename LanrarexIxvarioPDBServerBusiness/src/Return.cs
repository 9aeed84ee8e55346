/*
 * Builds and copies a program line of the Return kind from the fields inherited from ProgramLine,
 * except the agitator speeds, which no constructor here sets. The raw-integer and typed
 * constructors take the same values, and the typed one backs clone. A third constructor omits the
 * id. Serialization calls are forwarded to SerializationHelper.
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
	public class Return : ProgramLine, ISerializable
	{
		public Return()
		{
		}

		public Return(int id, int type, int stepNumber, int scaleId, 
			int fK_ProgramProcess_Number,
			int isActive)
		{
			this.Id = id;
			// Casting the int to ProgramLineType performs no range check of its own.
			this.Type = (ProgramLineType)type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
		}

		public Return(int id, ProgramLineType type, int stepNumber, int scaleId, 
			int fK_ProgramProcess_Number,
			int isActive)
		{
			this.Id = id;
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
		}

		/// <summary>
		/// There is no id parameter, so Id is not assigned here.
		/// </summary>
		public Return(ProgramLineType type, int stepNumber, int scaleId, 
			int fK_ProgramProcess_Number,
			int isActive)
		{
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
		}
		
		public override ProgramLine clone()
		{
			// The copy carries no agitator speeds over, matching what the constructors accept.
			return new Return(this.Id, this.Type, this.StepNumber, this.ScaleId,
				this.FK_ProgramProcess_Number, this.IsActive);
		}
		
		/// <summary>
		/// Constructor used for deserialize object.
		/// </summary>
		public Return(SerializationInfo info, StreamingContext context)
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
