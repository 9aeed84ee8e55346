using System;
using System.Net.Sockets;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities {
    /// <summary>
    /// This class represents and IO monitor object or a process started using the IO action method.
    /// 
    /// [Serializable]
    /// maked this class serializable.
    /// </summary>
    [Serializable]
    public class RemoteExecuteIOMsgStatus : PCComObj, ISerializable {
        #region private data members

        // TRUE if the IO action was performed.
        bool ioActionPerformed;

        #endregion

        #region constructors
        /// <summary>
        /// Constructor. Initializes type to REMOTE_ALLOCATION_STATUS
        /// </summary>
        public RemoteExecuteIOMsgStatus() {
            // Only the parameterless constructor sets this type tag. The deserializing constructor
            // does not, so after deserialization Type holds whatever
            // SerializationHelper.deserializeObject restores.
            Type = REMOTE_RETURN_TYPE.REMOTE_ALLOCATION_STATUS;
        }
        #endregion

        #region public methods

        /// <summary>
        /// Gets and sets ioActionPerformed
        /// </summary>
        public bool IOActionPerformed {
            // A new instance reports false until a sender sets this, so a status that was never
            // filled in reads as "not performed".
            get { return ioActionPerformed; }
            // No validation here; any bool the sender sets is what gets serialized.
            set { ioActionPerformed = value; }
        }

        /// <summary>
        /// Debug code
        /// </summary>
        /// <returns>string</returns>
        public override string ToString() {
            // The bool prints in .NET's form, for example "ioActionPerformed: True" or
            // "ioActionPerformed: False".
            return "ioActionPerformed: " + ioActionPerformed;
        }
        #endregion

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
        public RemoteExecuteIOMsgStatus(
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
