using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	///  TransferId korresponderar till:	FK_MeasureTransfer_Moment_Id och 
	///										FK_MeasureTransfer_Moment_Seconds
	///										i tabellen MeasureTransfer.
	///										Hjälp klass för MeasureTransfer.
	/// </summary>
	[Serializable]	
	public class TransferId : ISerializable
	{
		/// <summary>
		/// Dbobjektets Id.
		/// </summary>
		private long id;

		/// <summary>
		/// Tidstämpel för dbobjektet.
		/// </summary>
		private DateTime timeStamp;

		public TransferId(long dbId, long dbTimeStamp)
		{
			this.Id = dbId;			
			this.TimeStamp = new DateTime();
			// Adds to the zero value set just above, so the result equals new
			// DateTime(dbTimeStamp). For example, 600000000 ticks (60 s) gives 00:01:00 on 1
			// January of year 1. AddTicks throws on a negative count or one past DateTime's range.
			this.TimeStamp = timeStamp.AddTicks(dbTimeStamp);			
		}

		public TransferId(long dbId, System.DateTime dbTimeStamp)
		{
			this.Id = dbId;			
			this.TimeStamp = new DateTime();
			this.TimeStamp = dbTimeStamp;			
		}

		public TransferId()
		{
		}

		/// <summary>
		/// Validering ska göras så att värdet ligger i rång från 0
		/// Mät iden i insmältningspunkten kan vara -1
		/// </summary>
		public long Id
		{					
			get 
			{
				// Validerar
				if (this.id < -1)
				{
					throw new DataValidatingException(
						"\nId property less than 0.", "TransferId_Id");
				}

				return this.id;
			}

			// Same bound as the getter: -1 is the lowest accepted id, and anything below throws.
			set 
			{
				// Validerar
				if (value < -1)
				{
					throw new DataValidatingException(
						"\nId set value less than 0. Value was " + value + ".", "TransferId_Id");
				}

				this.id = value;
			}
		}
	
		public DateTime TimeStamp
		{
			get 
			{
                if (0 > this.timeStamp.Hour || this.timeStamp.Hour > 23
					|| 0 > this.timeStamp.Minute || this.timeStamp.Minute > 59)
				{
					throw new DataValidatingException(
						"\nTimeStamp property not a valid DateTime objekt.", "TransferId_TimeStamp");
				}

				return this.timeStamp;
			}

			set 
			{				
				if (0 > value.Hour || value.Hour > 23
					|| 0 > value.Minute || value.Minute > 59)
				{
					throw new DataValidatingException(
						"\nTimeStamp set value not a valid DateTime objekt.", "TransferId_TimeStamp");
				}

				this.timeStamp = value;
			}
		}

		/// <summary>
		/// Skapar en kopia med samma data som detta objekt.
		/// </summary>
		public TransferId clone()
		{
			// Copies through the validating getters and setters, so an out-of-range value throws
			// here rather than being copied.
			return new TransferId(this.Id, this.TimeStamp);
		}

		/// <summary>
		/// Formatter constructor; state is restored by SerializationHelper, which must mirror
		/// GetObjectData.
		/// </summary>
		public TransferId(SerializationInfo info, StreamingContext context)
		{		
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			SerializationHelper.serializeObject(info, this);
		}			
	}
}
