/*
 * Exception for setup errors that can carry a hard-alarm description code. Its serialization
 * constructor and GetObjectData both hand the whole object to SerializationHelper, so data written
 * by one is read back by the other.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class SetupErrorException : Exception,ISerializable
    {
        /// <summary>
        /// Leaves SetupErrorType at the enum's default value, as does the inner-exception
        /// constructor.
        /// </summary>
        public SetupErrorException(string message)
            : base(message)
        { }
        public SetupErrorException(string message, HARD_ALARM_DESCRIPTION_ENUM setupErrorType)
            : base(message)
        {
            this.SetupErrorType = setupErrorType;
        }

        public SetupErrorException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        private HARD_ALARM_DESCRIPTION_ENUM setupErrorType;

        /// <summary>
        /// Defines the Setup Error
        /// </summary>
        public HARD_ALARM_DESCRIPTION_ENUM SetupErrorType
        {
            get { return setupErrorType; }
            set { setupErrorType = value; }
        }

        #region ISerializable Members

        /// <summary>
        /// Runtime serialization calls this to rebuild the exception, and SerializationHelper fills
        /// the fields from info.
        /// </summary>
        public SetupErrorException(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// Writes this object's state into info through SerializationHelper, which the
        /// deserialization constructor above reads back.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }

        #endregion
    }
}
