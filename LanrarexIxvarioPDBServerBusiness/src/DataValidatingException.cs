/*
 * Application exception that carries a message plus a string naming the sender of a failed
 * validation. For serialization, GetObjectData stores the sender under the key "info", and the
 * serialization constructor reads it back from that key.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public sealed class DataValidatingException : ApplicationException
    {
        public string ValidationSender
        {
            get{return validationSender;}
            set{validationSender = value;}
        }

        public DataValidatingException(string message, string sender) : base(message)
        {
            ValidationSender = sender;
        }

        public DataValidatingException(SerializationInfo info, StreamingContext context) : base (info, context)
        {
            // Must read the same key that GetObjectData writes, otherwise GetString throws
            // SerializationException for a missing entry.
            ValidationSender = info.GetString("info");
        }

        public DataValidatingException(string message, Exception innerException, string sender) : 
            base(message, innerException)
        {
            ValidationSender = sender;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context) 
        {
            base.GetObjectData(info, context);
            info.AddValue("info", ValidationSender);
        }

        string validationSender = "";

    }//DataValidatingException


}//Lanrarex.Ixvario.PDBServer.BusinessEntities
