/*
 * Carries a request to set a scale's agitator, with a digital AgitatorSpeed value, an analog speed
 * as an int and the scale id. Both normal constructors tag the PCParam base with
 * SET_REMOTE_AGITATOR. The properties store values unchecked. Serialization is handed to
 * SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for SetRemoteAgitator.
	/// </summary>
	[Serializable]
	public class SetRemoteAgitator : PCParam, ISerializable
	{
		
		#region Private fields

        /// <summary>
        /// Kept alongside the digital speed. Nothing in this class keeps the two speeds consistent
        /// or limits the analog value to a range.
        /// </summary>
        private int analogAgitatorSpeed;
        private AgitatorSpeed digitalAgitatorSpeed;
		
        // Current scale ID
        private int scaleId;
		#endregion

		#region Public properties
        
        public int AnalogAgitatorSpeed
		{
			get 
			{ 
				return analogAgitatorSpeed;
			}
			set 
			{ 
				analogAgitatorSpeed = value;
			}
		}

        public int ScaleId
        {
            get
            {
                return scaleId;
            }
            set
            {
                scaleId = value;
            }
        }

        public AgitatorSpeed DigitalAgitatorSpeed
        {
            get
            {
                return digitalAgitatorSpeed;
            }
            set
            {
                digitalAgitatorSpeed = value;
            }
        }

		#endregion
		
		#region Constructors

		/// <summary>
		/// The parameter order differs from the assignment order, but each assignment is
		/// independent, so the order has no effect.
		/// </summary>
		public SetRemoteAgitator(AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int scaleId)
		{
			Type = REMOTE_PARAM.SET_REMOTE_AGITATOR;
            AnalogAgitatorSpeed = analogAgitatorSpeed;
            DigitalAgitatorSpeed = digitalAgitatorSpeed;
            ScaleId = scaleId;
		}

		/// <summary>
		/// Sets only the type tag. The speeds and the scale id keep their defaults (0 and the
		/// AgitatorSpeed default) until assigned.
		/// </summary>
		public SetRemoteAgitator()
		{
			Type = REMOTE_PARAM.SET_REMOTE_AGITATOR;
		}

		#endregion

        #region ISerializable Members
        /// <summary>
        /// Deserialization does not set the type tag itself. Whatever
        /// SerializationHelper.deserializeObject fills in is the value that ends up in Type.
        /// </summary>
        public SetRemoteAgitator(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
        #endregion

	}
}
