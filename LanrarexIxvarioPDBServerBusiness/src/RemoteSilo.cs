/*
 * Return object that wraps a Silo for remote transfer, tagged with REMOTE_SILO in the inherited
 * Type. The Silo is held by reference and can be replaced through RemoteSiloObj. Serialization of
 * the wrapper is delegated to SerializationHelper in both directions.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Represents the current status of a Silo. Can be sent remotely
    /// </summary>
    [Serializable()]
    public class RemoteSilo : PCComObj, ISerializable
    {
        private Silo remoteSiloObj;

        public Silo RemoteSiloObj
        {
            get { return remoteSiloObj; }
            set { remoteSiloObj = value; }
        }
        
        public RemoteSilo(Silo silo)  
        {
            RemoteSiloObj = silo;
            Type = REMOTE_RETURN_TYPE.REMOTE_SILO;     
        }
                
        // For serialization
        public RemoteSilo(SerializationInfo info, StreamingContext context)     
        {
            // The contained Silo is restored only as far as SerializationHelper.deserializeObject
            // handles it.
            SerializationHelper.deserializeObject(info, this);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
    }
}
