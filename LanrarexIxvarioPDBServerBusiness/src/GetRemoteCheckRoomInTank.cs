namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// BusinessEntities adapter class for REMOTE_PARAM.GET_REMOTE_CHECK_ROOM_IN_TANK, to be used by the ProcessServer.
	/// </summary>
	[Serializable]
	public class GetRemoteCheckRoomInTank : PCParam, ISerializable
	{
		#region Membvars
		/// <summary>
		/// Tank, PC and amount are 0 until assigned.
		/// </summary>
		private int tankId;
		private int tankPcid;
		/// <summary>
		/// The amount has no range or sign check, so whatever is set is carried as is.
		/// </summary>
		private double amountToBeTransfered;
		#endregion

		/// <summary>
		/// Sets only the request type.
		/// </summary>
		public GetRemoteCheckRoomInTank()
			: base()
		{
			Type = REMOTE_PARAM.GET_REMOTE_CHECK_ROOM_IN_TANK;
		}

		/// <summary>
		/// Constructor that initializes all members.
		/// </summary>
		/// <param name="tankId">Id of tank.</param>
		/// <param name="tankPcid">Id of remote pc to the tank.</param>
		/// <param name="amountToBeTransfered">amount to be transfered.</param>
		public GetRemoteCheckRoomInTank(
			int tankId,
			int tankPcid,
			double amountToBeTransfered)
		{
			// Both public constructors fix Type to GET_REMOTE_CHECK_ROOM_IN_TANK, so the request
			// kind does not depend on the caller.
			Type = REMOTE_PARAM.GET_REMOTE_CHECK_ROOM_IN_TANK;
			TankId = tankId;
			TankPcid = tankPcid;
			AmountToBeTransfered = amountToBeTransfered;
		}


		#region Properties

		/// <summary>
		/// Gets/sets object with the id of the tank on the remote pc for the GetRemoteCheckRoomInTank.
		/// </summary>
		public int TankId
		{
			get { return tankId; }
			set { tankId = value; }
		}
		/// <summary>
		/// Gets/sets object with the id of the remote pc for the GetRemoteCheckRoomInTank.
		/// </summary>
		public int TankPcid
		{
			get { return tankPcid; }
			set { tankPcid = value; }
		}

		/// <summary>
		/// Gets/sets the amount to be transfered to the tank.
		/// </summary>
		public double AmountToBeTransfered
		{
			get { return amountToBeTransfered; }
			set { amountToBeTransfered = value; }
		}
		#endregion

		/// <summary>
		/// This constructor is used by the .NET Serialization functionality.
		/// </summary>
		/// <param name="inInfo">.NET input parameter.</param>
		/// <param name="inContext">.NET input parameter.</param>
		public GetRemoteCheckRoomInTank(SerializationInfo inInfo, StreamingContext inContext)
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
	}
}
