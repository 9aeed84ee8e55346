/*
 * An application exception that also carries a sender string naming where it came from, and keeps
 * that string across serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable()]
	public class WaitForIntakeToFinishException : ApplicationException, ISerializable
	{
		private string validationSender = "";

		public WaitForIntakeToFinishException(string message, string sender) : base (message)
		{
			ValidationSender = sender;

		}

		public WaitForIntakeToFinishException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) 
		{
			// The key "info" must match the one used in GetObjectData, or the sender is lost when
			// the exception is deserialized.
			ValidationSender = info.GetString("info");
		}


		public WaitForIntakeToFinishException(string message, System.Exception innerException, string sender) : base (message, innerException)
		{
			ValidationSender = sender;

		}
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Base data is written first, then the sender under the key "info".
			base.GetObjectData(info, context);
			info.AddValue("info", ValidationSender);
		}

		public string ValidationSender
		{
			get { return validationSender; }
			set { validationSender = value; }
		}
	}
}
