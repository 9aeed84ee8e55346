/*
 * Declares a serializable exception that carries a sender string alongside its message.
 * GetObjectData writes that string under the key "info", and the serialization constructor reads
 * it back from the same key.
 */
using System;
using System.Text;
using System.Runtime.Serialization;


namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable()]
    public sealed class DataValidatingException : System.ApplicationException, ISerializable
    {
        private string _validationSender = "";


        public DataValidatingException(string message, string sender) : base(message)
        {
            _validationSender = sender;
        }

        /// <summary>
        /// Used on deserialization. The key "info" must match the one GetObjectData writes, or
        /// GetString throws.
        /// </summary>
        public DataValidatingException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            _validationSender = info.GetString("info");
        }

        public DataValidatingException(string message, Exception innerException, string sender) : base(message, innerException)
        {
            _validationSender = sender;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("info", _validationSender);
        }
		
		public string ValidationSender
		{
		    get { return _validationSender; }
		    set { _validationSender = value; }
		}
	}
}
