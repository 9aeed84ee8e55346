/*
 * Returns a count of log orders to a remote caller, tagged REMOTE_LOGORDER_COUNT on the PCComObj
 * base. Serialization is handed to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for ReturnRemoteLogOrderCount.
	/// </summary>
	[Serializable]
	public class ReturnRemoteLogOrderCount : PCComObj, ISerializable
	{
		#region Private members

		private int logOrderCount;

		#endregion

		#region Public properties

		public int LogOrderCount
		{
			get
			{
				return logOrderCount;
			}
			set
			{
				logOrderCount = value;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// There is no parameterless constructor, so code outside deserialization must supply the
		/// count here. It is stored without checks, so a negative value is kept as given.
		/// </summary>
		public ReturnRemoteLogOrderCount(int logOrderCount)
		{
			Type = REMOTE_RETURN_TYPE.REMOTE_LOGORDER_COUNT;
			LogOrderCount = logOrderCount;
		}

		#endregion
        #region ISerializable Members
        public ReturnRemoteLogOrderCount(SerializationInfo info, StreamingContext context)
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
