using System;
using System.Runtime.Serialization;

//<summary> 
// Parameterobjekt um einen Auftrag in die Remote Auftragstabelle 
// dem Bdt zu transferieren
//</summary>
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
      /// <summary>
      /// Remote parameter that carries a log order and its batch for transfer into the remote order
      /// table; the parameter type is fixed to TRANSFER_REMOTE_ORDER by both constructors.
      /// </summary>
      [Serializable()]
      public class TransferRemoteOrder : PCParam, ISerializable 
      {
	/**
	 * Auftrag  der Ueberpruft werden soll, paramType = TransferRemoteOrder
	 */
        private LogOrder logOrder;

	/**
	 * BdtAuftrag  der Ueberpruft werden soll, paramType = TransferRemoteOrder
	 */
        private Batch orderBatch;
        
	/**
	 * Id des Transfers ob z.Bsp aufgrund eines Batchwechsels oder Rezepturwechsels erfolgte 
	 */
	private long transferId = (long)-1;

      	public TransferRemoteOrder()
      	{
		Type = REMOTE_PARAM.TRANSFER_REMOTE_ORDER;
      	}

      	/// <summary>
      	/// The properties are assigned as given, so nulls pass through unchecked.
      	/// </summary>
      	public TransferRemoteOrder(LogOrder logOrder, Batch orderBatch, long transferId) 
        {
    	    Type = Lanrarex.Ixvario.PDBServer.BusinessEntities.REMOTE_PARAM.TRANSFER_REMOTE_ORDER;
            this.LogOrder = logOrder;
            this.OrderBatch = orderBatch;
	    this.TransferId = transferId;
        }


	#region Private-Variables-Getter / Setter
 
      		public LogOrder LogOrder 
		{
			get{return this.logOrder;}
			set{this.logOrder = value;}
		}

      		public Batch OrderBatch 
		{
			get{return this.orderBatch;}
			set{this.orderBatch = value;}
		}

      		/// <summary>
      		/// Defaults to -1 when built with the parameterless constructor, which marks that no
      		/// transfer id was set.
      		/// </summary>
      		public long TransferId 
		{
			get{return this.transferId;}
			set{this.transferId = value;}
		}
	#endregion

	#region ISerializable Members
		public TransferRemoteOrder(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info,StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	#endregion
    }
}
