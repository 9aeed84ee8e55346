namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// BusinessEntities adapter class for Table: "CheckOrderQueue".
	/// </summary>
	[Serializable]
	public class CheckOrderQueue : ProgramLine, ISerializable
	{
		#region Membvars

		/// <summary>
		/// Jump targets and the id range checked in the queue. They stay 0 when the parameterless
		/// constructor is used.
		/// </summary>
		private int goToIntake;
		private int goToPause;

		private int checkFromId;
		private int checkToId;
		private int pcid;

		#endregion


		#region Constructors

		public CheckOrderQueue()
			: base()
		{
		}

		/// <summary>
		/// Row-shaped constructor. Both agitator arguments are ignored: digital speed is forced to
		/// STOP and analog speed to 0.
		/// </summary>
		public CheckOrderQueue(
			int dbId,
			int dbType,
			int dbStepNumber,
			int dbScaleId,
			//NOTE digital speed is always STOP for this object.
			int dbDigitalAgitatorSpeed,
			int dbAnalogAgitatorSpeed,
			int dbFK_ProgramProcess_Number,
			int dbIsActive,
			int dbGoToIntake,
			int dbGoToPause,
			int dbCheckFromId,
			int dbCheckToId,
			int dbPcid)
			: base()
		{
			Id = dbId;
			// Plain cast, so an undefined ProgramLineType value is not rejected here.
			Type = (ProgramLineType)dbType;
			StepNumber = dbStepNumber;
			ScaleId = dbScaleId;
			FK_ProgramProcess_Number = dbFK_ProgramProcess_Number;
			IsActive = dbIsActive;
			DigitalAgitatorSpeed = AgitatorSpeed.STOP;
			AnalogAgitatorSpeed = 0;
			GoToIntake = dbGoToIntake;
			GoToPause = dbGoToPause;
			CheckFromId = dbCheckFromId;
			CheckToId = dbCheckToId;
			Pcid = dbPcid;
		}

		#endregion


		#region Properties

		public int GoToIntake
		{
			get { return goToIntake; }
			set { goToIntake = value; }
		}

		public int GoToPause
		{
			get { return goToPause; }
			set { goToPause = value; }
		}

		public int CheckFromId
		{
			get { return checkFromId; }
			set { checkFromId = value; }
		}

		public int CheckToId
		{
			get { return checkToId; }
			set { checkToId = value; }
		}

		public int Pcid
		{
			get { return pcid; }
			set { pcid = value; }
		}

		#endregion


		#region Methods

		/// <summary>
		/// Clone method. Assuming that all properties are correct when calling this method.
		/// </summary>
		/// <returns>cloned object.</returns>
		public override ProgramLine clone()
		{
			// Goes back through the row constructor. The copy therefore always has STOP and analog
			// speed 0, even if the source's speeds were changed after construction.
			return new CheckOrderQueue
				(
				Id,
				(int)Type,
				StepNumber,
				ScaleId,
				(int)DigitalAgitatorSpeed,
				AnalogAgitatorSpeed,
				FK_ProgramProcess_Number,
				IsActive,
				GoToIntake,
				GoToPause,
				CheckFromId,
				CheckToId,
				Pcid);
		}

		/// <summary>
		/// This constructor is used by the .NET Serialization functionality.
		/// </summary>
		/// <param name="inInfo">.NET input parameter.</param>
		/// <param name="inContext">.NET input parameter.</param>
		public CheckOrderQueue(SerializationInfo inInfo, StreamingContext inContext)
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
