/*
 * A serializable exception whose message and inner-exception constructors pass straight to
 * System.Exception. Its streaming constructor runs Exception's parameterless constructor and then
 * reads state through SerializationHelper. GetObjectData overrides Exception's version, writes
 * through the same helper, and demands the serialization-formatter permission.
 */
using System;

using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for NoReturnPointException.
	/// </summary>
	[Serializable]
	public class NoReturnPointException : System.Exception, ISerializable
	{
		public NoReturnPointException(String message) : base(message)
		{
		}


		public NoReturnPointException(String message, Exception innerException) : base(message, innerException)
		{
		}

	
		public NoReturnPointException(SerializationInfo info, StreamingContext context) 
		{			
			SerializationHelper.deserializeObject(info, this);
		}

		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{			
			SerializationHelper.serializeObject(info, this);
		}

	}
}
