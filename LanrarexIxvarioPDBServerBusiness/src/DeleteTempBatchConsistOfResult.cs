using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for DeleteTempBatchConsistOfResult.
	/// </summary>
	[Serializable()]
	public class DeleteTempBatchConsistOfResult : PCComObj, ISerializable
	{
		private bool registrationOk;
		private BatchConsistOf newComponent;

		public bool RegistrationOk
		{
			get { return registrationOk ; }
			set { registrationOk = value ; }
		}

		public BatchConsistOf NewComponent
		{
			get { return newComponent ; }
			set { newComponent = value ; }
		}
		/// <summary>
		/// Default constructor.
		/// </summary>
		public DeleteTempBatchConsistOfResult()
		{
			// Type marks which remote operation this result answers, so the receiver can dispatch
			// on it.
			Type = REMOTE_RETURN_TYPE.RETURN_DELETE_TEMP_BATCHCONSISTOF;
		}

		/// <summary>
		/// Constructor for DeleteTempBatchConsistOfResult values.
		/// </summary>
		public DeleteTempBatchConsistOfResult(bool registrationOk,
			BatchConsistOf newComponent)
		{
			Type = REMOTE_RETURN_TYPE.RETURN_DELETE_TEMP_BATCHCONSISTOF;
			RegistrationOk = registrationOk;
			NewComponent = newComponent;
		}

		/// <summary>
		/// ToString.
		/// </summary>
		/// <returns>Status of DeleteTempBatchConsistOfResult object.</returns>
		public override string ToString()
		{
			// The text reports only the registration flag, not NewComponent.
			return "RegisterMoveMixtureResult: " + registrationOk;
		}

		/// <summary>
		/// Deserialization Constructor
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public DeleteTempBatchConsistOfResult(SerializationInfo info, StreamingContext context)
		{
			// Type is not set here. It has to come from the serialized data through
			// SerializationHelper.
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Serialization  method
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}
