/*
 * Request parameter that identifies a component batch and a PC by integer ids. It is tagged with
 * GET_REMOTE_COMPONENT_BATCH in the inherited Type. Both ids stay at -1 until assigned.
 * Serialization in both directions is delegated to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Remote request container. Sent from PDBProducerController to PCService. 
    /// Request a remote component batch.
    /// </summary>
    [Serializable()]
    public class GetRemoteComponentBatch : PCParam, ISerializable
    {
        /// <summary>
        /// -1 remains when the parameterless constructor is used and no id is assigned afterwards.
        /// </summary>
        private int componentBatchId = -1;
        private int pcId = -1;

        public GetRemoteComponentBatch()
        {
            // Only the type tag is set here, so both ids keep their -1 defaults.
            Type = REMOTE_PARAM.GET_REMOTE_COMPONENT_BATCH;
        }

        public GetRemoteComponentBatch(int componentBatchId, int pcId)
        {
            PcId = pcId;
            Type = REMOTE_PARAM.GET_REMOTE_COMPONENT_BATCH;
            ComponentBatchId = componentBatchId;
        }

        public int ComponentBatchId
        {
            get
            {
                return componentBatchId;
            }
            set
            {
                componentBatchId = value;
            }
        }

        public int PcId
        {
            get
            {
                return pcId;
            }
            set
            {
                pcId = value;
            }
        }

        // For serialization
        public GetRemoteComponentBatch(SerializationInfo info, StreamingContext context)
        {
            // The serialization constructor and GetObjectData both hand the whole object to
            // SerializationHelper, so the two must stay symmetric for a round trip to restore both
            // ids.
            SerializationHelper.deserializeObject(info, this);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
    }
}
