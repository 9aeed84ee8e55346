/*
 * Holds six values of one row and reports each edit in two ways: every setter sets the inherited
 * Changed flag and, while m_list is set, raises an ItemChanged event with the row's index through
 * InvokeListChanged, which hands it to the owning list's InvokeOnListChanged. Serialization goes
 * through SerializationHelper in both directions. In the deserializing constructor the helper call
 * sits between the base class's storeCurrentValue and restoreCurrentValue.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// One row of the ventilation controller's table, edited by the GUI client and held in a V_SprinklingList_Adv: the values of CenterCom's SPRINKLER row.
	/// </summary>
	[Serializable()]
	public class V_Sprinkling : V_Changed, ISerializable
	{
		private byte set;
		private short stopTime;
		private short startTime;
		private short on;
		private short max;
		private short min;
		/// <summary>
		/// [NonSerialized] keeps the list out of the stream, so a deserialized row starts with a
		/// null m_list and raises no list events until something assigns it. Any non-null value
		/// must be a V_SprinklingList_Adv, because the cast in InvokeListChanged fails for other
		/// list types.
		/// </summary>
		[NonSerialized()]
		public IList m_list = null;

		public byte Set
		{
			get{return set;}
			// Assigning the value the field already holds still sets Changed and raises
			// ItemChanged. IndexOf gives -1 if m_list no longer contains this row.
			set{
				set = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public short StopTime
		{
			get{return stopTime;}
			set{
				stopTime = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public short StartTime
		{
			get{return startTime;}
			set{
				startTime = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public short On
		{
			get{return on;}
			set{
				on = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public short Max
		{
			get{return max;}
			set{
				max = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public short Min
		{
			get{return min;}
			set{
				min = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public V_Sprinkling()
		{
		}

		public V_Sprinkling(SerializationInfo info, StreamingContext context)
		{
			storeCurrentValue(info, context);
			SerializationHelper.deserializeObject(info, this);
			restoreCurrentValue();
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}

		/// <summary>
		/// Forwards the ItemChanged list event to the owning V_SprinklingList_Adv.
		/// </summary>
		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			if(m_list != null)
				((V_SprinklingList_Adv)m_list).InvokeOnListChanged(e);
		}
	}
}
