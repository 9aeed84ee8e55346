namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// BusinessEntities adapter class for Table: "ClearOrderQueue".
	/// </summary>
	[Serializable]
	public class ClearOrderQueue : ProgramLine, ISerializable
	{
		#region Constructor

		/// <summary>
		/// Parameterless constructor leaves every property as the base class sets it, so properties
		/// are filled in afterwards.
		/// </summary>
		public ClearOrderQueue()
			: base()
		{
		}

		/// <summary>
		/// Row-shaped overload taking raw ints. The digitalAgitatorSpeed argument is ignored: this
		/// step always gets STOP, whatever value was stored.
		/// </summary>
		public ClearOrderQueue(
			int id,
			int type,
			int stepNumber,
			int scaleId,
			// digital value is always STOP in this object
			int digitalAgitatorSpeed,
			int analogAgitatorSpeed,
			int fK_ProgramProcess_Number,
			int isActive)
			: base()
		{
			Id = id;
			// Plain cast, so an int with no matching ProgramLineType member is not rejected here.
			Type = (ProgramLineType)type;
			StepNumber = stepNumber;
			ScaleId = scaleId;
			DigitalAgitatorSpeed = AgitatorSpeed.STOP;
			AnalogAgitatorSpeed = analogAgitatorSpeed;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			IsActive = isActive;
		}

		/// <summary>
		/// Typed overload that keeps the given digital speed, so an object built here can hold a
		/// speed other than STOP.
		/// </summary>
		public ClearOrderQueue(
			int id,
			ProgramLineType type,
			int stepNumber,
			int scaleId,
			AgitatorSpeed digitalAgitatorSpeed,
			int analogAgitatorSpeed,
			int fK_ProgramProcess_Number,
			int isActive)
			: base()
		{
			Id = id;
			Type = type;
			StepNumber = stepNumber;
			ScaleId = scaleId;
			DigitalAgitatorSpeed = digitalAgitatorSpeed;
			AnalogAgitatorSpeed = analogAgitatorSpeed;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			IsActive = isActive;
		}

		/// <summary>
		/// Same as the typed overload but with no id, for a line not yet stored. Id stays as the
		/// base class sets it.
		/// </summary>
		public ClearOrderQueue(
			ProgramLineType type,
			int stepNumber,
			int scaleId,
			AgitatorSpeed digitalAgitatorSpeed,
			int analogAgitatorSpeed,
			int fK_ProgramProcess_Number,
			int isActive)
			: base()
		{
			Type = type;
			StepNumber = stepNumber;
			ScaleId = scaleId;
			DigitalAgitatorSpeed = digitalAgitatorSpeed;
			AnalogAgitatorSpeed = analogAgitatorSpeed;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			IsActive = isActive;
		}

		#endregion


		#region Methods

		/// <summary>
		/// Clone method. Assuming that all properties are correct when calling this method.
		/// </summary>
		/// <returns>cloned object.</returns>
		public override ProgramLine clone()
		{
			// Uses the typed overload, so the current digital speed is copied as it is rather than
			// reset to STOP.
			return new ClearOrderQueue
				(
				Id,
				Type,
				StepNumber,
				ScaleId,
				DigitalAgitatorSpeed,
				AnalogAgitatorSpeed,
				FK_ProgramProcess_Number,
				IsActive
				);
		}

		/// <summary>
		/// This constructor is used by the .NET Serialization functionality.
		/// </summary>
		/// <param name="inInfo">.NET input parameter.</param>
		/// <param name="inContext">.NET input parameter.</param>
		public ClearOrderQueue(SerializationInfo inInfo, StreamingContext inContext)
		{
			SerializationHelper.deserializeObject(inInfo, this);
		}

		/// <summary>
		/// This method is used by the .NET Serialization functionality.
		/// </summary>
		/// <param name="inInfo">.NET input parameter.</param>
		/// <param name="inContext">.NET input parameter.</param>
		public void GetObjectData(SerializationInfo inInfo, StreamingContext inContext)
		{
			SerializationHelper.serializeObject(inInfo, this);
		}

		#endregion
	}
}
