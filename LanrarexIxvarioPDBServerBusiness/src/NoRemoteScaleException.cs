using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities {
    
    /// <summary>
    /// this exception is thrown when their is no remote scale 
    /// which can do this operation. 
    /// Normaly this exception can be ignored.
    /// </summary>
    [Serializable]
    public class NoRemoteScaleException : Exception, ISerializable{

        public NoRemoteScaleException(String message) :base(message){ }

        public NoRemoteScaleException(String message, Exception innerException) : base(message, innerException) { }

        #region Serialisation
        public NoRemoteScaleException(SerializationInfo info, StreamingContext context) { }

        /// <summary>
        /// Writes only the message and inner exception through the base class; this type adds no
        /// fields of its own.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion
    }
}
