/*
 * Decodes one received SMS PDU, given as a hex string, into the public fields origin, date and
 * msg. The constructor walks the PDU with a running index. It skips the service-centre field and
 * reads the sender as nibble-swapped digits or as packed 7-bit text. It then reads a coding octet,
 * the timestamp and the user data. pduToText unpacks 7-bit data into one code per char, which the
 * constructor maps through GSMAlphabet.
 */
using System;
using System.Collections;

namespace SMSGateway
{
	public class InMessage
	{
		public DateTime date;
		public string origin = "";
		public string msg = "";

		public InMessage(string pdu, int memIndex)
		{
			// make phonenumber
			string s;
			string pn;
			string msg = "";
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

			// The first octet counts the service-centre octets after it; doubling gives hex
			// digits, so a length of 7 puts i at 16.
			i = (SCAlength+1) * 2;

			i += 2;
			s = pdu.Substring(i,2);
			// The sender length counts digits, not octets. senderNumStart skips this octet and the
			// type-of-address octet.
			senderNumLength = Convert.ToInt32(s, 16);
			int senderNumStart = i + 4;
			pn = "";
			// Digits are stored in swapped pairs, so "2143" reads as "1234", and an odd count ends
			// in an F filler that is removed below. j ends at the digit count rounded up to even:
			// 11 gives 12.
			for(j = 0; j < senderNumLength; j +=2)
			{
				pn += pdu[senderNumStart + j + 1];
				pn += pdu[senderNumStart + j];
			}
			pn = "+" + pn;
			if(pn[pn.Length - 1] == 'F')
			{
				pn = pn.Substring(0, pn.Length - 1);
			}
																				
			OAtypeadd = pdu.Substring(senderNumStart - 2, 2);
			value8 = Convert.ToInt32(OAtypeadd,16);
			// Bits 6 to 4 of the type-of-address octet equal 101, which marks an alphanumeric
			// sender; its j hex digits are unpacked as 7-bit text.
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

			// Skips the address and one further octet, then reads the octet whose bits 2 and 3
			// choose the coding.
			i = senderNumStart + j + 2;
			s = pdu[i] + "" + pdu[i+1];
			TPPID = Convert.ToInt32(s, 16);
			i +=2;
			// Each timestamp octet holds two decimal digits in swapped order, so "21" parses as
			// 12.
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
			// Steps past the seconds octet and the time-zone octet.
			i +=4;

			DateTime sendTime = new DateTime(year+2000, month, day, hour, minute, second, 0);
			/***********************************
			 * Decide message encodingg scheem
			 ***********************************/
			TPDCS = TPPID & 0xC;
			// A masked value of 0x0C matches no case and leaves msg empty.
			switch (TPDCS)
			{
				case 0x00:
					// i+2 skips the user-data length octet. In the unpacked text, 0x1B means the
					// next char is an extension code.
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
						// The high octet comes first: "00" then "E9" gives U+00E9.
						msg += (char)(j*256 + value8);
						i += 4;
					}
					break;
			}
			origin = pn;
			date = sendTime;
			this.msg = msg;
		}

		/// <summary>
		/// Converts the hex to bytes, lays their bits out low bit first, and takes every 7 bits as
		/// one char; 7 octets give 56 bits and 8 chars, and a final zero char is dropped as
		/// padding.
		/// </summary>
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
	}
}
