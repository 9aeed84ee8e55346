namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// BusinessEntities adapter class for REMOTE_PARAM.GET_SCALE, to be used by the ProcessServer.
	/// </summary>
	[Serializable]
	public class GetScaleFromRemotePcId : PCParam, ISerializable
	{
		#region Membvars
		/// <summary>
		/// -1 marks "not set". Field initializers run before every constructor body, including the
		/// serialization constructor.
		/// </summary>
		private int remotePcId = -1;
		private int scaleId = -1;
		#endregion

		#region properties
		/// <summary>
		/// Gets/sets object with the scale id for the GetScaleFromRemotePcId.
		/// Returns -1 if ScaleId has not been set in the constructor or with the set property.
		/// </summary>
		public int ScaleId
		{
			get
			{
				return scaleId;
			}
			set
			{
				scaleId = value;
			}
		}
		/// <summary>
		/// Gets/sets object with the remote pc id for the GetScaleFromRemotePcId.
		/// Returns -1 if RemotePcId has not been set in the constructor or with the set property.
		/// </summary>
		public int RemotePcId
		{
			get
			{
				return remotePcId;
			}
			set
			{
				remotePcId = value;
			}
		}
		#endregion

		/// <summary>
		/// Argument order is scale first, then remote PC, the reverse of the field order. Type is
		/// fixed to REMOTE_PARAM.GET_SCALE here.
		/// </summary>
		public GetScaleFromRemotePcId(int scaleId, int remotePcId)
		{
			Type = REMOTE_PARAM.GET_SCALE;

			ScaleId = scaleId;
			RemotePcId = remotePcId;
		}

		/// <summary>
		/// This constructor is used by the .NET Serialization functionality.
		/// </summary>
		/// <param name="inInfo">.NET input parameter.</param>
		/// <param name="inContext">.NET input parameter.</param>
		public GetScaleFromRemotePcId(SerializationInfo inInfo, StreamingContext inContext)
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
