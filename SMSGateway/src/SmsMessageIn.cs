namespace SMSGateway
{
	using System;
	using System.Text;

    /// <summary>
    /// This class represents an SMS message that has been recived from the modem
    /// </summary>
    public class SmsMessageIn : SmsMessage
    {
        //#########################
        //# Private Variables
        //#########################
        #region Private Variables
        string strIndex = "";
        string strStorage= "";
        
        #endregion

        //#########################
        //# Public Properties
        //#########################
        #region Public Properties
        /// <summary>
        /// Returns SMS Index
        /// </summary>
        public string Index
        {
            get
            {
                return this.strIndex;
            }
        }

        /// <summary>
        /// Returns Message 
        /// </summary>
        public string Message
        {
            get
            {
                return this.strMessage;
            }
        }

        /// <summary>
        /// Returns Storage Location
        /// </summary>
        public string SmsStorage
        {
            get
            {
                return this.strStorage;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Special internal constructor.
        /// </summary>
        /// <param name="pdu">PDU of the message.</param>
        /// <param name="sms_index">Index of the message in the modem.</param>
        public SmsMessageIn(string pdu, int sms_index)
        {
            // DecodeMessage runs last. If it throws, the constructor throws, and decodeSms logs it
            // without raising an event.
            this.lMessageNumber = 0;
            this.strTelephoneNumber = "";
            this.strDate = "";
            this.strTime = "";
            this.strMessage = "";
            this.strMessageStatus = "";
            // The modem storage index as given. For example, 17 gives "17".
            this.strIndex = sms_index.ToString();
            this.strStorage = "";
            this.DecodeMessage(pdu);
        }
        #endregion

        //#########################
        //# Others
        //#########################

        private class GsmText : CGSMAlphabets
        {
            /// <summary>
            /// Nested subclass so the protected hex2Text can be reached through inheritance.
            /// </summary>
            internal static string Decode(string hex, int charSet)
            {
                return hex2Text(hex, charSet);
            }
        }

        /// <summary>
        /// Skips the SMSC header: a first octet of "07" gives an offset of 16 hex digits. The rest,
        /// starting at the first TPDU octet, goes to PDUDecoder, and the results are read from its
        /// static fields.
        /// </summary>
        private void DecodeMessage(string pdu)
        {
            string hexPDU = pdu;

            string oneByte = hexPDU.Substring(0,2);
            int smscLen = Convert.ToInt32(oneByte, 16);

            //jump to next semi-octet, which is the next two bytes
            int offset = (smscLen + 1) * 2;
            oneByte = hexPDU.Substring(offset, 2);
            //get the type of PDU (whether it is SMS-DELIVER or SMS-SUBMIT)
            int pduType = Convert.ToInt32(oneByte, 16);

            //discard rest of SMSC info, as it is of unknown type
            hexPDU = hexPDU.Substring(offset);

            //send the PDU hex to the decoder
            new PDUDecoder(hexPDU);

            StringBuilder sb = new StringBuilder();
				string messageString = PDUDecoder._UCS2;
				
				// The text is decoded as hex pairs through the GSM default alphabet (charSet 1).
				this.strMessage = GsmText.Decode(messageString,0x01);
				messageString = this.strMessage.Replace("=23","#");
                this.strTelephoneNumber = PDUDecoder.phoneNumber;
                this.strDate = PDUDecoder.scTimeStamp;
                // Status is always "INCOMMING" for this type.
                this.strMessageStatus = "INCOMMING";
                sb.Append(this.strMessage);
        }
    }
}
