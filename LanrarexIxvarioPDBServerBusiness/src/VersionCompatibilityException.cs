/*
 * ApplicationException that carries a sender string alongside its message, exposed through
 * ValidationSender. Unlike the helper-based entities, it serializes through the standard exception
 * path and adds the sender under the key "info".
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class VersionCompatibilityException : ApplicationException, ISerializable
	{
		private string validationSender = "";

		public VersionCompatibilityException(string message, string sender) : base(message)
		{
			validationSender = sender;
		}
 
		public VersionCompatibilityException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Reads the entry that GetObjectData writes, so the key "info" must stay the same in
			// both places.
			this.validationSender = info.GetString("info");
		}
 
		public VersionCompatibilityException(string message,
														  Exception innerException,
														  string sender) : base(message,innerException)
		{
			this.validationSender = sender;
		}
 
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The base call writes the message and inner exception first; only the sender is added
			// here.
			base.GetObjectData (info, context);
			info.AddValue("info", validationSender);
		}
 
		public string ValidationSender
		{
			get
			{
				return validationSender;
			}
			set
			{
				validationSender = value;
			}
		}
	}
}
