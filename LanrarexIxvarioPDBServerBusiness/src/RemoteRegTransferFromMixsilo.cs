/*
 * Carries the parameters for registering a transfer out of a mixsilo: the silo id, the amount
 * transferred in kilograms and a transfer id. Both normal constructors tag the PCParam base with
 * REMOTE_REG_TRANSFER_FROM_MIXSILO. The properties are unchecked, so a negative or zero amount is
 * stored as given. Serialization is handed to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for RemoteRegTransferFromMixsilo.
	/// </summary>
	[Serializable]
	public class RemoteRegTransferFromMixsilo : PCParam, ISerializable
	{
		#region Private members

		private int mixsiloId;
		private double transferedAmountKg;
        /// <summary>
        /// A long, unlike the int silo id, so it can hold values beyond the int range.
        /// </summary>
        private long transferId;

		#endregion

		#region Constructors
		/// <summary>
		/// Only the type tag is set. The id and amount stay 0 and the transfer id stays 0L until
		/// assigned through the properties.
		/// </summary>
		public RemoteRegTransferFromMixsilo()
		{
			Type = REMOTE_PARAM.REMOTE_REG_TRANSFER_FROM_MIXSILO;
		}

		/// <summary>
		/// The amount parameter is spelled transferAmountkg but is stored in TransferedAmountKg.
		/// </summary>
		public RemoteRegTransferFromMixsilo(int mixsiloId, double transferAmountkg, long transferId)
		{
			Type			   = REMOTE_PARAM.REMOTE_REG_TRANSFER_FROM_MIXSILO;
			MixsiloId		   = mixsiloId;
			TransferedAmountKg = transferAmountkg;
            TransferId = transferId;
		}
		#endregion

		#region Public properties
		public int MixsiloId
		{
			get
			{
				return mixsiloId;
			}
			set
			{
				mixsiloId = value;
			}
		}

		public double TransferedAmountKg
		{
			get
			{
				return  transferedAmountKg;
			}
			set
			{
				transferedAmountKg = value;
			}
		}

        public long TransferId
        {
            get
            {
                return transferId;
            }
            set
            {
                transferId = value;
            }
        }
        
		#endregion
        #region ISerializable Members
        public RemoteRegTransferFromMixsilo(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
        #endregion
    }
}
