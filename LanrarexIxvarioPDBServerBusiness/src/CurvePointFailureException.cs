/*
 * Defines an exception for curve point failures that can be built from a message and an optional
 * inner exception. Its serialization constructor and GetObjectData both hand the whole field copy
 * to SerializationHelper rather than to the base Exception serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class CurvePointFailureException: Exception, ISerializable
	{
		#region Constructor
		public CurvePointFailureException(string message):base(message)
		{}
		public CurvePointFailureException(string message, Exception innerException):base(message, innerException)
		{}
		#endregion

		#region Serialization Constructur and Method
		public CurvePointFailureException(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}
