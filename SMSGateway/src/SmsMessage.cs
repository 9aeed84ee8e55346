#region


#endregion

namespace SMSGateway
{
	/// <summary>
	/// This class represents a message. 
	/// </summary>
	public class SmsMessage
	{
        //#########################
        //# Private Variables
        //#########################
		
        #region Private Variables
		internal string strMessageStatus = "";
		/// <summary>
		/// Fields are internal so derived types in this assembly can fill them. Public access is
		/// read-only through the properties below.
		/// </summary>
		internal string strTelephoneNumber = "";
		internal string strDate = "";
		/// <summary>
		/// SmsMessageIn leaves this empty and puts the service centre timestamp in strDate.
		/// </summary>
		internal string strTime = "";
		internal string strMessage = "";
		/// <summary>
		/// Has no public property.
		/// </summary>
		internal int lMessageNumber = 0;
        #endregion

        //#########################
        //# Public Properties
        //#########################

		#region Public Properties
	
        /// <summary>
        /// Returns Date Of This Message
        /// </summary>
		public string Date
		{
			get
			{
				return this.strDate;
			}
		}

        /// <summary>
        /// Returns Status Of This Message
        /// </summary>
		public string Status
		{
			get
			{
				return this.strMessageStatus;
			}
		}

        /// <summary>
        /// Returns Telephone Number 
        /// </summary>
		public string Telephone
		{
			get
			{
				return this.strTelephoneNumber;
			}
		}

        /// <summary>
        /// Returns Time Of This  Message
        /// </summary>
		public string Time
		{
			get
			{
				return this.strTime;
			}
		}

		#endregion
	}
}
