using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for DeleteTempBatchConsistOf.
	/// </summary>
	[Serializable()]
	public class DeleteTempBatchConsistOf : PCParam, ISerializable
	{
		/// <summary>
		/// The BatchConsistOf entry to delete. No range is checked, so any long is accepted.
		/// </summary>
		private long batchConsistOfId;

		public long BatchConsistOfId
		{
			get { return batchConsistOfId ; }
			set { batchConsistOfId = value ; }
		}

		/// <summary>
		/// Constructor for parameters.
		/// </summary>
		public DeleteTempBatchConsistOf(long batchConsistOfId)
		{
			// Every constructor that builds a new request sets Type, which tags the message as a
			// delete request for the receiver.
			Type = REMOTE_PARAM.DELETE_TEMP_BATCHCONSISTOF;
			BatchConsistOfId = batchConsistOfId;
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		public DeleteTempBatchConsistOf()
		{
			Type = REMOTE_PARAM.DELETE_TEMP_BATCHCONSISTOF;
		}

		/// <summary>
		/// Deserialization Constructor
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public DeleteTempBatchConsistOf(SerializationInfo info, StreamingContext context)
		{
			// Type is restored from the stream rather than set here.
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
