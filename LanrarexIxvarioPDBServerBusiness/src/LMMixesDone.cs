/*
 * Serializable PCParam that carries one Batch as TransferBatch. Both directions of custom
 * serialization are delegated to SerializationHelper. GetObjectData writes this object's state
 * into the SerializationInfo, and the special constructor reads it back in place of the
 * parameterless constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for LMMixesDone.
	/// </summary>
	[Serializable()]
	public class LMMixesDone : PCParam, ISerializable
	{
		private Batch transferBatch;


		public LMMixesDone()
		{
		}


		public Batch TransferBatch
		{
			get { return transferBatch; }
			set { transferBatch = value; }
		}
	

		#region deserialization constructor
		public LMMixesDone(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}
		#endregion


		
		#region serialization method
		public void GetObjectData (
		System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}
