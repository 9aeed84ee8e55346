/*
 * Holds an SMS recipient id and a phone number, and checks both in the property accessors, so
 * construction, cloning and ToString all go through the same checks. Serialization in both
 * directions is passed to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class SMSGateWay : ISerializable
	{
		private int tid;
		private string phoneNum = "";

		public SMSGateWay()
		{
		}
		/// <summary>
		/// Assigns through the properties, so a negative id or a non-numeric number throws
		/// DataValidatingException here.
		/// </summary>
		public SMSGateWay(int dbTid, string dbPhoneNum)
		{
			this.Tid = dbTid;
			this.PhoneNum = dbPhoneNum;
		}

		/// <summary>
		/// Id på mottagare av SMS
		/// </summary>
		public int Tid
		{
			get 
			{
				// Validerar
				if (this.tid < 0)
				{
					throw new DataValidatingException(
						"\nTid property less than 0.", "SMSGateWay_Tid");
				}

				return this.tid;
			}

			set 
			{
				// Validerar
				if (value < 0)
				{
					throw new DataValidatingException(
						"\nTid set value less than 0. Value was " + value + ".", "SMSGateWay_Tid");
				}

				this.tid = value;
			}
		}
	
		/// <summary>
	    /// Sms nummer
		/// </summary>
		public string PhoneNum
		{
			get 
			{  
				return phoneNum;
			}

			set 
			{			
				phoneNum = value;
				
				// Valideraring av telefonnummer.
				if (phoneNum != string.Empty)
				{
					// An empty string skips the check; any other value must parse as a long, so
					// "0701234" passes and "070-1234" throws.
					try 
					{
						long.Parse(phoneNum);
					}			
				
					catch (Exception e)
					{
						e = e;

						// Every parse failure surfaces as DataValidatingException, including null
						// input and a value too large for a long.
						throw new DataValidatingException(
							"\nPhoneNum set value not a valid number. Value was " + value + ".", "SMSGateWay_PhoneNum");
					}
				}
			}
		}
		/// <summary>
		/// Skapar en kopia med samma data som detta objekt.
		/// </summary>
		public SMSGateWay clone()
		{
			// Goes through the validating constructor, so the copy is checked like a new object.
			return new SMSGateWay(this.Tid, this.PhoneNum);
		}

		/// <summary>
		/// För loggning till Log4Net
		/// </summary>
		public override string ToString()
		{
			return "SMSGateWay values are: Tid = " + this.Tid + 
				", PhoneNum = " + this.PhoneNum;
		}

		public SMSGateWay(SerializationInfo info, StreamingContext context)
		{		
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			SerializationHelper.serializeObject(info, this);
		}
	}	
}
