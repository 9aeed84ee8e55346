/*
 * Snapshot of the status of the PCs together with the time it was received; serialization is
 * delegated to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class PCOverview : ISerializable
    {
       
        #region members
        /// <summary>
        /// the pc status(PCStatus)
        /// </summary>
        private PCStatus[] pcStatus = new PCStatus[26];
        
        /// <summary>
        /// the time when it was received.
        /// </summary>
        private DateTime received = new DateTime(0);
        #endregion

        public PCOverview()
        {
        }

        /// <summary>
        /// Starts as 26 slots, all null until filled; the setter replaces the whole array and
        /// accepts any length.
        /// </summary>
        public PCStatus[] PcStatus
        {
            get{return pcStatus;}
            set{pcStatus = value;}
        }

        /// <summary>
        /// Defaults to a DateTime of zero ticks, the earliest value DateTime can hold, until a
        /// receive time is set.
        /// </summary>
        public DateTime Received{
            get{return received;}
            set{received=value;}
        }

        #region Serialisation
        public PCOverview(SerializationInfo info, StreamingContext context)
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
