/*
 * Declares two exception types with the same shape: a message constructor, a message-plus-inner
 * constructor and custom serialization routed through SerializationHelper. Neither adds fields of
 * its own.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// This occurs when you search for a silo with a pca logger
    /// that has more then one pipe segment and the datalinesegmentnumber 
    /// is -1 (doesnt exist)
    /// </summary>
    [Serializable]
    public class MoreThanOnePipeSegmentExeption : Exception, ISerializable
    {
        public MoreThanOnePipeSegmentExeption(string message)
            : base(message)
        {

        }

        public MoreThanOnePipeSegmentExeption(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        // For serialization
        public MoreThanOnePipeSegmentExeption(SerializationInfo info, StreamingContext context)
        {
            // The base Exception serialization constructor is not chained, so what gets restored
            // depends entirely on SerializationHelper.deserializeObject.
            SerializationHelper.deserializeObject(info, this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // base.GetObjectData is not called, so only what SerializationHelper.serializeObject
            // writes reaches the stream.
            SerializationHelper.serializeObject(info, this);
        }

    }

    /// <summary>
    /// Same construction and serialization pattern as the exception above, but as a separate type,
    /// so a catch clause can tell the two apart.
    /// </summary>
    [Serializable]
    public class GetObjectFailedException : Exception, ISerializable
    {
        public GetObjectFailedException(string message)
            : base(message)
        {

        }

        public GetObjectFailedException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        // For serialization
        public GetObjectFailedException(SerializationInfo info, StreamingContext context)
        {
            // As above, restoration relies solely on SerializationHelper because the base
            // serialization constructor is not chained.
            SerializationHelper.deserializeObject(info, this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }

    }
}
