/*
 * An exception for an offline remote PDB server that can carry an integer Pcid, with its
 * serialized state read and written through SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class RemotePDBServerOfflineException : Exception, ISerializable
    {
        private int pcid;
        public RemotePDBServerOfflineException( String message ) : base(message){}
        /// <summary>
        /// Only this constructor sets Pcid; the others leave it at the int default of 0.
        /// </summary>
        public RemotePDBServerOfflineException( String message, Int32 pcid ) : base(message) { Pcid = pcid; }
        public RemotePDBServerOfflineException( String message, Exception innerException ) : base( message, innerException ){}
        public Int32 Pcid { get { return pcid; } set { pcid = value; } }
        #region ISerializable Members
        /// <summary>
        /// Restores state by handing the instance to SerializationHelper.deserializeObject, the
        /// counterpart of the serializeObject call in GetObjectData below.
        /// </summary>
        public RemotePDBServerOfflineException( SerializationInfo info, StreamingContext context ) { SerializationHelper.deserializeObject( info ,this ); }
        public override void GetObjectData( SerializationInfo info, StreamingContext context ) { SerializationHelper.serializeObject( info ,this ); }
        #endregion
    }
}
