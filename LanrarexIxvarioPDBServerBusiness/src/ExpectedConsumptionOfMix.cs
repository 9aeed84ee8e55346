/*
 * Holds one expected-consumption record for a mix: an id, a kilogram amount, the mix id and name,
 * and a start and end date. Each property setter stores its value and then, if the object sits in
 * a list, raises an ItemChanged notification for its index. InvokeListChanged passes that
 * notification on to the owning ExpectedConsumptionOfMixList_Adv. Both serialization directions go
 * through SerializationHelper.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Lanrarex.Ixvario.PDBServer;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Beschreibung für ExpectedConsumptionOfMix.
	/// </summary>
	[Serializable()]
	public class ExpectedConsumptionOfMix : ISerializable
	{
		// This keeps track of the list this object is a member of,
		// and provides a hookup to fire the ListChanged event.
		[NonSerialized()] public IList m_list = null;

		/// <summary>
		/// The numeric fields start at -1 and the name at the empty string. The two dates start at
		/// DateTime.MinValue, the default of the struct.
		/// </summary>
		private int id = -1;
		private int kg = -1;
		private int mixId = -1;
		private string mixName = "";
		private DateTime startDate;
		private DateTime endDate;


		

		public ExpectedConsumptionOfMix()
		{
		}



		
		public int Id
		{
			get		{return id;}
			set		
			{
				id = value;
				// m_list.IndexOf(this) returns -1 when the list does not contain this object, and
				// that -1 is passed on unchanged as the changed index.
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(
						ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}
		
		public string MixName
		{
			get		
			{
				return mixName;
			}
			set
			{
				mixName = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(
						ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}
		
		public int Kg
		{
			get		{return kg;}
			set		
			{
				kg = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(
						ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}
				
		public int MixId
		{
			get		{return mixId;}
			set		
			{
				mixId = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(
						ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}
		
		public DateTime StartDate
		{
			get		{return startDate;}
			set		
			{
				startDate = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(
						ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public DateTime EndDate
		{
			get		{return endDate;}
			set		
			{
				endDate = value;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(
						ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

        /// <summary>
        /// m_list must be null or an ExpectedConsumptionOfMixList_Adv. Any other IList makes the
        /// cast throw InvalidCastException.
        /// </summary>
        public virtual void InvokeListChanged(ListChangedEventArgs e)
        {
            if (m_list != null) ((ExpectedConsumptionOfMixList_Adv)m_list).InvokeOnListChanged(e);
        }

		#region serialization methods

		/// <summary>
		/// Deserialization constructor: SerializationHelper fills this new instance from info, and
		/// GetObjectData below writes it out through the same helper.
		/// </summary>
		public ExpectedConsumptionOfMix(SerializationInfo info, StreamingContext context) 
			: this()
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
