/*
 * Holds four values (id, mix id, mix name, date) and, while m_list is set, reports each property
 * change to that list as an ItemChanged event at the item's index. Serialization of the fields
 * goes through SerializationHelper.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Runtime.Serialization;
		
	[Serializable()]
	public class ExpectedCriticalStockOfMix : ISerializable
	{
		/// <summary>
		/// Owning list. When null, setters only store the value. It is excluded from serialization,
		/// so a deserialized instance raises no change events until it is set again. It must be an
		/// ExpectedCriticalStockOfMixList_Adv, because InvokeListChanged casts it to that type.
		/// </summary>
		[NonSerialized()] public IList m_list = null;
		private System.Int32 id = -1;
		private System.Int32 mixId = -1;
		private System.String mixName = "";
		private DateTime date = new DateTime();


		
		public ExpectedCriticalStockOfMix()
		{
		}
		
		public System.Int32 Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
				if (m_list != null)
				{
					// The index comes from m_list.IndexOf(this) at the moment of the change, so it
					// follows the item's current position in the list.
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
		}
		
		public System.Int32 MixId
		{
			get
			{
				return mixId;
			}
			set
			{
				mixId = value;
				if (m_list != null)
				{
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
		}
		
		public System.String MixName
		{
			get
			{
				return mixName;
			}
			set
			{
				mixName = value;
				if (m_list != null)
				{
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
		}
		
		public DateTime Date
		{
			get
			{
				return date;
			}
			set
			{
				date = value;
				if (m_list != null)
				{
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
		}
		
		/// <summary>
		/// This is overridable. The base version forwards the event to the owning list's
		/// InvokeOnListChanged and does nothing when detached.
		/// </summary>
		public virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			if (m_list != null)
			{
				((ExpectedCriticalStockOfMixList_Adv)m_list).InvokeOnListChanged(e);
			}
		}

		#region Serialization
		/// <summary>
		/// Deserialization constructor used through ISerializable. It fills the fields through
		/// SerializationHelper and leaves m_list null.
		/// </summary>
		public ExpectedCriticalStockOfMix(SerializationInfo info, StreamingContext context)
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
