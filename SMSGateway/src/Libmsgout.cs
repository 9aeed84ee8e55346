/*
 * Models SMS messages for a gateway. SmsMessage keeps text, phone number and time. SmsMessageOut
 * turns its text and number into the hex PDU of an SMS-SUBMIT, and SmsMessageIn fills them by
 * parsing a received PDU. getPDU appends the fields in order: service centre, first octet,
 * reference, destination, protocol, coding, validity and user data. The encoding argument chooses
 * how the user data is laid out. For 7-bit text, the codes from CGSMAlphabets.text2Hex are packed
 * by textToPDU.
 */
using System;
using System.Collections;

namespace SMSGateway
{
    public class SmsMessage
    {
        #region Fields

        private DateTime time;

        private string message = "";

        private string phoneNumber = "";

        #endregion

        #region Constructors

        public SmsMessage()
        {
        }
        #endregion

        #region Properties

        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
        }

        public string PhoneNumber
        {
            get
            {
                return phoneNumber;
            }
            set
            {
                phoneNumber = value;
            }
        }

        public DateTime Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
            }
        }

        #endregion
    }

	public class SmsMessageOut : SmsMessage
	{
		/// <summary>
		/// getPDU leaves this flag unchanged.
		/// </summary>
		private bool sent; // state what if message was sent or not

		public SmsMessageOut(string message, string phoneNumber)
		{
			Message = message;
			PhoneNumber = phoneNumber;			
		}

		public bool Sent
		{
			get
			{
				return sent;
			}
			set
			{
				sent = value;
			}
		}

		public string getPDU()
		{
			
			// Uses 7-bit coding.
			return  getPDU("", MESSAGE_ENCODING.MESSAGE_ENCODING_7BIT);
		}

		protected string getPDU(String smscNumber, MESSAGE_ENCODING encoding)
		{

			smscNumber = "99999999";
			string pdu  = "";
			pdu += "00"; // SMSC length, the default SMSC is used
			pdu += "11"; // (SMS_Submit PDU Type), 0001 0001 (00010001) bin

			pdu += "00"; // 00 Message Reference
            string dest = PhoneNumber;
            // The digits are nibble-swapped by toBCDFormat. PhoneNumber should hold digits only,
            // since every character is copied as one nibble.
            dest = toBCDFormat(dest.Substring(0));

			// The address length counts digits, not octets: 11 digits give "b", padded to "0b".
			string destLength = Convert.ToString(PhoneNumber.Length,16);
		
			if(destLength.Length != 2) destLength = "0"+destLength;

			// 91 marks an international number in the ISDN numbering plan.
			dest = "91" + dest;

			pdu += destLength+dest; 

			pdu += "00"; // TP_PID

			switch(encoding)
			{
				case MESSAGE_ENCODING.MESSAGE_ENCODING_7BIT :
					pdu += "00"; // TP-Data-Coding-Schedule 
					break;
				case MESSAGE_ENCODING.MESSAGE_ENCODING_8BIT :
					pdu += "04"; // TP-Data-Coding-Schedule 
					break;
				case MESSAGE_ENCODING.MESSAGE_ENCODING_UNICODE :
					pdu += "08"; // TP-Data-Coding-Schedule 
					break;
			}
			// This relative validity-period octet is present because the first octet 0x11 sets the
			// relative validity-period format.
			pdu += "AA"; // TP-Validity-Period
	
			switch(encoding)
			{
				case MESSAGE_ENCODING.MESSAGE_ENCODING_7BIT :
					// For 7-bit coding the user data length counts septets: one per character,
					// two for an extension character (escape and code).
					destLength = Convert.ToString(CGSMAlphabets.text2Hex(Message,GSMAlphabet.GSM7BITDEFAULT).Length/2,16);

					if(destLength.Length!=2)
					{
						destLength = "0"+destLength;
					}

					string text = textToPDU(Message);
					
					pdu += destLength + text;
					break;
				case MESSAGE_ENCODING.MESSAGE_ENCODING_8BIT :
					// 8-bit data writes one octet per character as two hex digits, and its length
					// counts characters.
					string s=Message;
					string hx="";
					for(int i=0;i<s.Length;i++)
					{
						char ch=s[i];

						hx+=(Convert.ToString((int)ch,16).Length<2)?("0"+Convert.ToString((int)ch,16)):Convert.ToString((int)ch,16);
						
					}
				
					destLength = Convert.ToString(Message.Length,16);

					if(destLength.Length!=2)
					{
						destLength = "0"+destLength;
					}
					pdu += destLength + hx;
					break;
				case MESSAGE_ENCODING.MESSAGE_ENCODING_UNICODE :
					string str=Message;
					string h="";
					for(int i=0;i<str.Length;i++)
					{
						char ch=str[i];
						// UCS-2 writes each character as a high octet then a low octet, so 'é'
						// gives "00e9"; the length is twice the character count.
						int a=ch/256;
						int b=ch%256;
					
						h+=(Convert.ToString(a,16).Length<2)?("0"+Convert.ToString(a,16)):Convert.ToString(a,16);
						h+=(Convert.ToString(b,16).Length<2)?("0"+Convert.ToString(b,16)):Convert.ToString(b,16);
					
					}
				
					destLength = Convert.ToString(Message.Length*2,16);

					if(destLength.Length!=2)
					{
						destLength = "0"+destLength;
					}
					pdu += destLength + h;
					break;
			}
			// Uppercasing leaves all hex digits in one case.
			return pdu.ToUpper();
		}
		/// <summary>
		/// Turns the code pairs from CGSMAlphabets.text2Hex back into one char per code and lays
		/// each char's 7 bits end to end, low bit first. It then cuts the bit stream into octets,
		/// so the first octet holds all of char 0 plus the low bit of char 1 in bit 7.
		/// </summary>
		private string textToPDU (string text)
		{
			string PDU;
			string s="";
			text=CGSMAlphabets.text2Hex(text,GSMAlphabet.GSM7BITDEFAULT);       
			for(int i=0;i<text.Length;i=i+2) 
			{							
				int num = (Convert.ToInt32(text[i]+"",16) << 4) + Convert.ToInt32(text[i+1]+"",16);
				s = s+(char)num;
			}

			text=s;
		
			char[] ch = text.ToCharArray();

			BitArray bits = new BitArray(text.Length * 8);
			int count = 0;
			// pattern each char's bits in bitArray
			for(int i=0; i < text.Length; i++) 
			{
				for(int angle = 0; angle < 7; angle++) 
				{
					count = i * 7 + angle;
					if((ch[i] & (1 << angle)) != 0) 
					{
						bits.Set(count, true);
					}
				}
			}
    
			// convert the n-th octate to bit number
			count++;
			int j;
			// count is now 7 bits per char, and it is a multiple of 8 only when it is a multiple
			// of 56, so j is count/8 rounded up. 5 chars give 35 bits and 5 octets; 8 chars give
			// 56 bits and 7 octets.
			if(count/56*56!=count)
			{
				j=count/8+1;
			}
			else
			{
				j=count/8;
			}
			if(j==0)
			{
				j=1;
			}
			char[] temp = new char[j];
			for(int i=0; i < j; i++) 
			{
				for(int angle = 0; angle < 8; angle++) 
				{
					if(  (count+1 > i*8+angle) &&  bits.Get(i*8 + angle) ) 
					{
						temp[i] |= (char)(1 << angle);
					}
				}
			}
			PDU = "";

			for(int i=0;i<j;i++)
			{
				s=Convert.ToString((int)temp[i],16);
				if(s.Length != 2)
				{
					s = "0"+s;
				}
				// Keeps exactly two hex digits per octet.
				s=s.Substring(s.Length-2,2);
				PDU +=s;
			}
			return PDU;
		}

		/// <summary>
		/// Swaps each digit pair after padding an odd count with F: "12345" becomes "21435F".
		/// </summary>
		private string toBCDFormat(string s)
		{
			if(s.Length % 2 !=0)
				s +="F";
			string bcds ="";
			for(int i = 0;  i < s.Length;i += 2)
			{
				bcds += s[i + 1] + "" +s[ i];
			}
			return bcds;
		}
	}

	public class SmsMessageIn : SmsMessage
	{
		/// <summary>
		/// This flag and fromSim are plain flags that the parsing constructor does not set.
		/// </summary>
		private bool unread;

		private bool fromSim;

		public SmsMessageIn()
		{
		}

		/// <summary>
		/// Parses the PDU with the same steps as InMessage's constructor and stores the results
		/// through PhoneNumber, Time and Message.
		/// </summary>
		public SmsMessageIn(string pdu, int memIndex)
		{
			// make phonenumber
			string s;
			string pn,msg = "";
			string m;
			int i;
			int	SCAlength;
			int senderNumLength;
			string OAtypeadd;
			int TPPID;
			int TPDCS;
			int year, month, day, hour, minute, second;
			int value8;
			int j;
			s = pdu.Substring(0,2);
			SCAlength = Convert.ToInt32(s, 16);

			
			i = (SCAlength+1) * 2;

			i += 2;
			s = pdu.Substring(i,2);
			senderNumLength = Convert.ToInt32(s, 16);
			int senderNumStart = i + 4;
			pn = "";
			for(j = 0; j < senderNumLength; j +=2)
			{
				// If the PDU ends before the second digit of a pair, '0' is written in its place.
				if(pdu.Length > senderNumStart + j + 1)
				{
					pn += pdu[senderNumStart + j + 1];
				}
				else
				{
					pn += '0';
				}
				pn += pdu[senderNumStart + j];
			}
			pn = "+" + pn;
			if(pn[pn.Length - 1] == 'F')
			{
				pn = pn.Substring(0, pn.Length - 1);
			}
																				
			OAtypeadd = pdu.Substring(senderNumStart - 2, 2);
			value8 = Convert.ToInt32(OAtypeadd,16);
			if(((value8 & 0x40)!= 0) && ((value8 & 0x20)==0) && ((value8 &0x10) != 0))
			{
				/******************************************
				// sender number is alphanumeric
				************************************************/
				m = pduToText(pdu.Substring(senderNumStart,j));
				pn ="";
				for(i = 0; i < m.Length; i++)
				{
					if(m[i] == 0x1B) 
					{
						pn += GSMAlphabet.hex2ExtChar(m[++i],1);
					}
					else
					{
						pn += GSMAlphabet.hex2Char(m[i],1);
					}
				}
			}

			// Skips the address and one more octet; the next octet's bits 2 and 3 choose the
			// coding below.
			i = senderNumStart + j + 2;
			s = pdu[i] + "" + pdu[i+1];
			TPPID = Convert.ToInt32(s, 16);
			i +=2;
			s = pdu[i+1] + "" + pdu[i];
			year = int.Parse(s);
			i +=2;
			s = pdu[i+1] + "" + pdu[i];
			month = int.Parse(s);
			i +=2;
			s = pdu[i+1] + "" + pdu[i];
			day = int.Parse(s);
			i +=2;
			s = pdu[i+1] + "" + pdu[i];
			hour = int.Parse(s);
			i +=2;
			s = pdu[i+1] + "" + pdu[i];
			minute = int.Parse(s);
			i +=2;
			s = pdu[i+1] + "" + pdu[i];
			second = int.Parse(s);
			// Steps past the seconds octet and the time-zone octet. Every timestamp octet above is
			// a swapped decimal pair.
			i +=4;

			DateTime sendTime = new DateTime(year+2000, month, day, hour, minute, second, 0);
			/***********************************
			 * Decide message encodingg scheem
			 ***********************************/
			TPDCS = TPPID & 0xC;
			// 0x00 selects 7-bit, 0x04 selects 8-bit and 0x08 selects 16-bit text; 0x0C leaves
			// Message empty.
			switch (TPDCS)
			{
				case 0x00:
					msg = pduToText(pdu.Substring(i+2));
					m = "";	
					for(j = 0; j < msg.Length; j++)
					{
						if(msg[j] == 0x1B) 
						{
							m += GSMAlphabet.hex2ExtChar(msg[++j],1);
						}
						else
						{
							m += GSMAlphabet.hex2Char(msg[j],1);
						}
					}
					msg=m;
					break;
				case 0x04:
					/***** 8 bit *********/
					i +=2;
					msg = "";
					while(i<pdu.Length)
					{
						j = Convert.ToInt32(pdu[i] + "" +pdu[i+1],16);
						msg += (char)j;
						i +=2;
					}
					break;
				case 0x08:
					/**** UTF16 *******/
					i += 2;
					msg ="";
					while(i< pdu.Length)
					{
						j = Convert.ToInt32(pdu[i] + "" +pdu[i+1],16);
						value8 = Convert.ToInt32(pdu[i+2] + "" +pdu[i+3],16);
						msg += (char)(j*256 + value8);
						i += 4;
					}
					break;
			}
		
			PhoneNumber = pn;
			Time = sendTime;
			Message = msg;
		}
		private string pduToText(string pdu)
		{
			string origTxt;
			
			byte[] pduByteArray = new byte[pdu.Length / 2];
			char[] origTxtArr;
			
			for(int i=0;i<pdu.Length/2;i++)
			{							
				pduByteArray[i] = (byte)(Convert.ToInt32(pdu.Substring(i*2, 1),16) * 16);
				pduByteArray[i] += (byte)Convert.ToInt32(pdu.Substring(i*2 + 1, 1),16);
			}

			int totalBits;
			

			int bitNumber;
			
			BitArray bits = new BitArray((pdu.Length/2) * 8);
			totalBits=0;
			
			for(int i=0;i<(pdu.Length/2);i++)
			{
				for(int j=0;j<8;j++)
				{
					totalBits=((i*8)+j);
					if((pduByteArray[i] & (1 << j)) != 0) 
					{
						bits.Set(totalBits,true);

					}
				}
			}
						 
			// convert the n-th octate to bit number
			totalBits += 1;
			// totalBits now equals 8 per octet, and dividing by 7 gives the septet count: 7 octets
			// give 8 chars.
			bitNumber = (totalBits / 7);
			if(bitNumber==0)
			{
				
				bitNumber++;
				
			}
			origTxtArr = new char[bitNumber];
			// bit pattern to each byte
			for(int i=0; i < (bitNumber); i++) 
			{
				for(int j = 0; j < 7; j++) 
				{
					if(  (totalBits +1> i*7+j) &&  bits.Get(i*7 + j) ) 
					{
						origTxtArr[i] |= (char)(1 << j);
					}
				}
				
			}

			/***********************************************
			 * Padding remove
			 **********************************************/
			if(origTxtArr[bitNumber-1]==0)
			{
				origTxt=new string(origTxtArr,0,(bitNumber-1));
			}
			else
			{
				origTxt=new string(origTxtArr);
			}
			
			return origTxt;	
		}

		public bool Unread
		{
			get
			{
				return unread;
			}
			set
			{
				unread = value;
			}
		}		

		public bool FromSim
		{
			get
			{
				return fromSim;
			}
			set
			{
				fromSim = value;
			}
		}
	}
}
