/*
 * A ProgramLine whose two value constructors set the id, type, step number, program process number
 * and active flag, and both force DigitalAgitatorSpeed to AgitatorSpeed.STOP; serialization copies
 * its public properties through SerializationHelper.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class DatabaseCleaner : ProgramLine, ISerializable
	{
		public DatabaseCleaner()
		{
			
		}

		public DatabaseCleaner(int id, int type, int stepNumber, int fK_ProgramProcess_Number, int isActive)
		{
			this.Id = id;
			// The int is cast to ProgramLineType without a check, so a value outside the enum's
			// members is kept as it is.
			this.Type = (ProgramLineType) type;
			this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
			this.StepNumber = stepNumber;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
		}

		public DatabaseCleaner(int id, ProgramLineType type, int stepNumber, int fK_ProgramProcess_Number, int isActive)
		{
			this.Id = id;
			this.Type = type;
			this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
			this.StepNumber = stepNumber;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
		}

		/// <summary>
		/// Create a copy of this DatabaseCleaner.
		/// </summary>
		/// <returns></returns>
		public override ProgramLine clone() 
		{
			// Rebuilds through the typed constructor, so only these five values are copied and
			// DigitalAgitatorSpeed goes back to STOP.
			return new DatabaseCleaner(this.Id, this.Type, this.StepNumber, this.FK_ProgramProcess_Number, this.IsActive); 
		}

		#region serialization methods

		public DatabaseCleaner(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion 

	}
}
