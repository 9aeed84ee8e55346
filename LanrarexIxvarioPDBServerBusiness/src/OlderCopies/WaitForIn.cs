/*
 * Describes a program step that waits on a logical input, adding a logical id and a 0-or-1 state
 * to the ProgramLine fields. Both properties validate on set and on read, the row constructor
 * assigns through them, and serialization is delegated to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;
using Lanrarex.Ixvario.PDBServer;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities 
{
	/// <summary>
	/// This object represents the properties and methods of a WaitForIn.
	/// </summary>
	[Serializable]
	public class WaitForIn : ProgramLine, ISerializable 
	{
		#region Properties

		#region LogicalId validating property

		private int logicalId = 0;

		/// <summary>
		/// LogicalId (From table WaitForIn)
		/// </summary>
		public int LogicalId
		{
			set 
			{
			    // Zero is accepted as well as 20000 to 29999. For example, 15000 fails the range
			    // test and, being nonzero, throws. A value of 0 also fails the range test, but it
			    // skips the throw and is stored.
			    if ( 20000 > value || value > 29999 )
					if ( value != 0 )
						throw new DataValidatingException("\nLogicalState set value not between 20000 and 29999. Value was " + value + ".", "WaitForIn_LogicalState");

				this.logicalId = value;
			}
			get 
			{
			    // The read check only throws for negatives or values above 29999, so any stored
			    // value from 0 to 29999 is returned.
			    if ( 0 > this.logicalId || this.logicalId > 29999 )
					if ( this.logicalId != 0 )
						throw new DataValidatingException("\nLogicalId property not between 20000 and 29999.", "WaitForIn_LogicalState");

				return this.logicalId;
			}
		}
		
		#endregion


		#region LogicalState validating property

		private int logicalState = 0;

		/// <summary>
		/// LogicalState (From table WaitForIn)
		/// </summary>
		public int LogicalState
		{
			set 
			{
			    // Only 0 and 1 are accepted; 2 or -1 throws and leaves the field unchanged.
			    if ( 0 > value || value > 1 )
					throw new DataValidatingException("\nLogicalState set value not between 0 and 1. Value was " + value + ".", "WaitForIn_LogicalState");

				this.logicalState = value;
			}
			get 
			{
			    if ( 0 > this.logicalState || this.logicalState > 1 )
					throw new DataValidatingException("\nLogicalState property not between 0 and 1.", "WaitForIn_LogicalState");

				return this.logicalState;
			}
		}
		
		#endregion


		#endregion

		#region Constructors

		/// <summary>
		/// Generic constructor.
		/// </summary>
		public WaitForIn () : base()
		{
		}
		
		/// <summary>
		/// Constructor with postional property values.
		/// </summary>
		public WaitForIn(
			Int32 dbId,
			Int32 dbType,
			Int32 dbStepNumber,
			Int32 dbScaleId,
			Int32 dbDigitalAgitatorSpeed,
			Int32 dbAnalogAgitatorSpeed,
			Int32 dbFK_ProgramProcess_Number,
			Int32 dbIsActive,
			Int32 dblogicalId,
			Int32 dbLogicalState
			)
		{
			// Base values are assigned first, then LogicalId and LogicalState through their
			// setters. A logical id that is neither 0 nor in 20000 to 29999 throws here, and no
			// object is returned.
			Id = dbId;
			Type = (ProgramLineType) dbType;
			StepNumber = dbStepNumber;
			ScaleId = dbScaleId;
			DigitalAgitatorSpeed = AgitatorSpeed.STOP;
			AnalogAgitatorSpeed = dbAnalogAgitatorSpeed;
			FK_ProgramProcess_Number = dbFK_ProgramProcess_Number;
			IsActive = dbIsActive;
			LogicalId = dblogicalId;
			LogicalState = dbLogicalState;
		}
		#endregion


		#region ClassReflector
		/// <summary>
		/// The formatter calls this when deserializing, and the field initializers have already
		/// run; the restoring is handed to SerializationHelper.deserializeObject.
		/// </summary>
		public WaitForIn(SerializationInfo info, StreamingContext context) 
		{
			SerializationHelper.deserializeObject(info, (WaitForIn) this);
		}
		/// <summary>
		/// The formatter calls this when serializing. It must write what deserializeObject above
		/// expects to read.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			SerializationHelper.serializeObject(info, this);
		}
	
	#endregion

	}
}
