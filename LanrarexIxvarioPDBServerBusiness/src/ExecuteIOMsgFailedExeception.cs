/*
 * Defines a serializable exception that holds a message and, optionally, an inner exception. It
 * does not use the standard Exception serialization path: both GetObjectData and the deserializing
 * constructor go through SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Summary description for ExecuteIOMsgFailedExeception.
    /// </summary>
    [Serializable]
    public class ExecuteIOMsgFailedExeception : Exception, ISerializable
    {
        public ExecuteIOMsgFailedExeception(string message) : base(message)
        {
        }

        public ExecuteIOMsgFailedExeception(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Runs the parameterless base constructor, then lets SerializationHelper fill this
        /// instance from info.
        /// </summary>
        public ExecuteIOMsgFailedExeception(SerializationInfo info, StreamingContext context)
        {
		    SerializationHelper.deserializeObject(info, this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
		}
    }
}
