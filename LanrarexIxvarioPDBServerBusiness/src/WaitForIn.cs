/*
 * Adds an input-wait step to a program line: a logical id and a logical state, both range-checked
 * on read and on write. The database constructor assigns through the properties, so the same
 * checks run while loading.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// WaitForIn
	/// </summary>
	[Serializable()]
	public class WaitForIn : ProgramLine, ISerializable
	{

		private int logicalId;
		
		private int logicalState;

		public int LogicalId
		{
			
			get 
			{
				// The read check is looser than the write check: a stored 15000 passes here, but
				// only negative values or values above 29999 throw.
				if(logicalId < 0 || logicalId > 29999)
				{
					if(logicalId != 0)
						throw new DataValidatingException("\nLogicalId property not between 20000 and 29999.", "WaitForIn_LogicalState");
				}
				return logicalId;
			}
			set 
			{
				// Only 0 or 20000 to 29999 is accepted, so 19999 throws and 0 is stored.
				if(value < 20000 || value > 29999)
				{
					if(value != 0)
						throw new DataValidatingException("\nLogicalState set value not between 20000 and 29999. Value was " + value + ".", "WaitForIn_LogicalState");
				}
				logicalId = value; 
			}
		}

		public int LogicalState
		{
			
			get 
			{
				// Only 0 or 1 is allowed, on both read and write.
				if(logicalState < 0 || logicalState > 1)
					throw new DataValidatingException("\nLogicalState property not between 0 and 1.", "WaitForIn_LogicalState");
				return logicalState;
			}
			set 
			{
				if(value < 0 || value > 1)
					throw new DataValidatingException("\nLogicalState set value not between 0 and 1. Value was " + value + ".", "WaitForIn_LogicalState");
				logicalState = value; 
			}
		}

		

		public WaitForIn()
		{}

		public WaitForIn(int dbId, int dbType, int dbStepNumber, int dbScaleId, int dbDigitalAgitatorSpeed, int dbAnalogAgitatorSpeed, int dbFK_ProgramProcess_Number, int dbIsActive, int dblogicalId, int dbLogicalState)
		{
			Id = dbId;
			// Casting an int to an enum does not check that the value is defined.
			Type = (ProgramLineType) dbType; 
			StepNumber = dbStepNumber; 
			ScaleId = dbScaleId; 
			DigitalAgitatorSpeed = (AgitatorSpeed) dbDigitalAgitatorSpeed; 
			AnalogAgitatorSpeed = dbAnalogAgitatorSpeed; 
			FK_ProgramProcess_Number = dbFK_ProgramProcess_Number;
			IsActive = dbIsActive;
			// LogicalId is set before LogicalState, so if both are invalid, the id error is the
			// one thrown.
			LogicalId = dblogicalId;
			LogicalState = dbLogicalState;
		}

	
		public WaitForIn (SerializationInfo info, StreamingContext context) 
		{
			SerializationHelper.deserializeObject(info , this); 
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this); 
		}
	}
}
