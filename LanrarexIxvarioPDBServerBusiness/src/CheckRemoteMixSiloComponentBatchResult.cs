namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// BusinessEntities adapter class for REMOTE_RETURN_TYPE.CHECK_REMOTE_MIXSILO_COMPONENT_RESULT, to be used by the ProcessServer.
	/// </summary>
	[Serializable]
	public class CheckRemoteMixSiloComponentBatchResult : PCComObj, ISerializable
	{
		#region Membvars
		/// <summary>
		/// Null until set; neither constructor requires a value.
		/// </summary>
		private Result result;
		#endregion

		#region Properties
		/// <summary>
		/// Gets/sets object with the result for the CheckRemoteMixSiloComponentBatchResult.
		/// Returns NULL if result has not been set in the constructor or with the set property.
		/// </summary>
		public Result TheResult
		{
			get
			{
				return result;
			}
			set
			{
				result = value;
			}
		}
		#endregion

		public CheckRemoteMixSiloComponentBatchResult() : base()
		{
			// Both public constructors fix Type to CHECK_REMOTE_MIXSILO_COMPONENT_RESULT.
			Type = REMOTE_RETURN_TYPE.CHECK_REMOTE_MIXSILO_COMPONENT_RESULT;
		}

		public CheckRemoteMixSiloComponentBatchResult(Result result)
		{
			Type = REMOTE_RETURN_TYPE.CHECK_REMOTE_MIXSILO_COMPONENT_RESULT;
			TheResult = result;
		}


		public override string ToString()
		{
			// The label reads CheckRemoteMixSiloComponentResult, not the class name. With a null
			// result, concatenation gives the label with nothing after it.
			return "CheckRemoteMixSiloComponentResult: " + TheResult;
		}

		/// <summary>
		/// This constructor is used by the .NET Serialization functionality.
		/// </summary>
		/// <param name="inInfo">.NET input parameter.</param>
		/// <param name="inContext">.NET input parameter.</param>
		public CheckRemoteMixSiloComponentBatchResult(SerializationInfo inInfo, StreamingContext inContext)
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
