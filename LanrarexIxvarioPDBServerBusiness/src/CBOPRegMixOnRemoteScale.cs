/*
 * A serializable PCParam message that carries the data for a mix intake on a receiving scale: a
 * transfer id, two ArrayLists of batch data, the receiver's scale and PC ids, its start weight,
 * and the transferred Batch. The main constructor sets Type to CBOP_REG_MIX_INTAKE_ON_REMOTE_SCALE
 * and then fills each property. The streaming constructor and GetObjectData pass the whole object
 * to SerializationHelper rather than reading or writing fields one by one.
 */
using System;

using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for CBOPRegMixOnRemoteScale.
	/// </summary>
	[Serializable] public class CBOPRegMixOnRemoteScale: PCParam, ISerializable
	{
		private long transferId;
		private System.Collections.ArrayList		batchConsistOfAL;
		private System.Collections.ArrayList		batchAL;
		private int receiverScaleId;
		private int receiverScalePcId;
		private double receiverScaleStartWeight;

		// Transferred batch/mix
		private Batch transferredBatch;


		#region Get-Set Properties
		public long TransferId
		{
			get{return this.transferId;}
			set{this.transferId = value;}
		}


		public System.Collections.ArrayList BatchConsistOfAL
		{
			get{return this.batchConsistOfAL;}
			set{this.batchConsistOfAL = value;}
		}

		public System.Collections.ArrayList BatchAL
		{
			get{return this.batchAL;}
			set{this.batchAL = value;}
		}

		public int ReceiverScaleId
		{
			get{return this.receiverScaleId;}
			set{this.receiverScaleId = value;}
		}

		public int ReceiverScalePcId
		{
			get{return this.receiverScalePcId;}
			set{this.receiverScalePcId = value;}
		}

		public double ReceiverScaleStartWeight
		{
			get{return this.receiverScaleStartWeight;}
			set{this.receiverScaleStartWeight = value;}
		}

		public Batch TransferredBatch	
		{
			get { return transferredBatch; }
			set { transferredBatch = value; }
		}
		#endregion Get-Set Properties


		public CBOPRegMixOnRemoteScale(long transferId, System.Collections.ArrayList batchConsistOfAL, 
			System.Collections.ArrayList batchAL, 
			int receiverScaleId, int receiverScalePcId, double receiverScaleStartWeight,
			Batch transferredBatch)
		{
			// Only this constructor assigns Type; the deserializing constructor below does not set
			// it directly.
			this.Type = REMOTE_PARAM.CBOP_REG_MIX_INTAKE_ON_REMOTE_SCALE;
			this.BatchAL = batchAL;
			this.BatchConsistOfAL = batchConsistOfAL;
			this.ReceiverScaleId = receiverScaleId;
			this.ReceiverScalePcId = receiverScalePcId;
			this.TransferId = transferId;
			this.ReceiverScaleStartWeight = receiverScaleStartWeight;
			this.TransferredBatch = transferredBatch;
		}


		public CBOPRegMixOnRemoteScale(SerializationInfo info, StreamingContext context)
		{			
			// The base PCParam parameterless constructor runs first, and then the state is read
			// from info through SerializationHelper.
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{			
			// This must stay the counterpart of deserializeObject above, so that whatever is
			// written here is read back there.
			SerializationHelper.serializeObject(info, this);
		}
	}
}
