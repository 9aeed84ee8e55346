using System;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities {
    /// <summary>
    /// This class sends a ComponentSync message from the Remote Unit to the
    /// Launch Manager, specifically containing the list of components that are
    /// currently loaded in the remote unit.
    /// 
    /// [Serializable]
    /// maked this class serializable.
    /// </summary>
    [Serializable]
    public class LMRemoteComponentSync : PCParam, ISerializable {
        // Batch of Components in the Remote (CTSE/TSE).
        private Batch remoteComponents;

        /// <summary>
        /// Gets the list of components that are currently loaded in the remote unit.
        /// </summary>
        public Batch RemoteComponents {
            // Null when built with the parameterless constructor or with a null batch, since
            // neither constructor checks it; callers should handle null.
            get { return remoteComponents; }
            // Accepts null, and the Batch constructor routes through here, so a check added to
            // this setter also applies there.
            set { remoteComponents = value; }
        }

        /// <summary>
        /// Constructor. Sets the type to REMOTE_COMPONENT_SYNC.
        /// </summary>
        public LMRemoteComponentSync() {
            // This tag is set only in the two ordinary constructors. The deserializing constructor
            // leaves Type to SerializationHelper.deserializeObject.
            Type = REMOTE_PARAM.REMOTE_COMPONENT_SYNC;
        }

        /// <summary>
        /// Constructor. Sets the type to REMOTE_COMPONENT_SYNC and the components.
        /// </summary>
        public LMRemoteComponentSync(Batch remoteComponents) {
            // Set the same tag as the parameterless constructor so both construction paths produce
            // the same message type.
            Type = REMOTE_PARAM.REMOTE_COMPONENT_SYNC;
            // Uses the property rather than the field, so any logic added to the setter also runs
            // for this constructor.
            RemoteComponents = remoteComponents;
        }

        #region Constructor and Methods for Serialization and Deserialization
        /// <summary>
        /// The special constructor is used to deserialize values when the object is being created
        /// On the server, objects are automatically deserialized when they are received by the 
        /// server. On the client, you need to add this constructor before you build the client..
        /// 
        /// Since this class implements ISerializable, it should have a special method 
        /// with the following signature;
        /// Implementations of this constructor should restore state and values previously 
        /// serialized for an object. INFO identifies an object described by this instance. 
        /// implemented to define a class that wants deserialization support. For this case, 
        /// a set of forms must be defined in this class. Here the constructor is defined
        /// using the SerializationInfo and StreamingContext params.
        /// This special constructor is used to deserialize an object which was serialized 
        /// using the GetObjectData Methods. To implement deserialization on the client
        /// we must define this constructor, Which calls SerializationHelper.deserializeObject.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public LMRemoteComponentSync(
            SerializationInfo info, StreamingContext context) {
            // Read object data
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// The object which should serialize, must implement this member function.
        /// This function is also fired when client tries to serialize the class using
        /// serialize() function. This function gets called when the obj is recieved
        /// as a response by the client after sending a request.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            // Write object data
            SerializationHelper.serializeObject(info, this);
        }
        #endregion
    }
}
