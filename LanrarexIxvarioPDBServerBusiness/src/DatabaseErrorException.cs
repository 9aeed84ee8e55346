/*
 * Exception for database errors that carries a message and optionally an inner exception, and
 * passes its serialization in both directions to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class DatabaseErrorException : System.Exception, ISerializable
	{
		public DatabaseErrorException(string message) : base(message)
		{
		}

		public DatabaseErrorException(string message, System.Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// Deserialization constructor that fills this instance from info through
		/// SerializationHelper.
		/// </summary>
		public DatabaseErrorException(SerializationInfo info, StreamingContext context)
		{		
			SerializationHelper.deserializeObject(info, this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}
