/*
 * Holds one editable row of six values, a byte, four shorts and a float, for use inside a
 * V_CoolingList_Adv. Each setter stores the value, sets the inherited Changed flag and, while
 * m_list is set, looks up its own index and forwards an ItemChanged event through
 * InvokeListChanged to the owning list's subscribers. Serialization runs through
 * SerializationHelper in both directions.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// One row of the ventilation controller's table, edited by the GUI client and held in a V_CoolingList_Adv: the values of CenterCom's COOLING row.
	/// </summary>
	[Serializable()]
	public class V_Cooling : V_Changed, ISerializable
	{
		private byte rh;
		private short stopTime;
		/// <summary>
		/// Short fields hold -32768 to 32767; a larger int has to be cast and wraps, so
		/// (short)40000 stores -25536 in an unchecked context.
		/// </summary>
		private short startTime;
		private short on;
		private short off;
		private float diff;
		/// <summary>
		/// The owning list's hooks assign this; while it is null the setters still set Changed but
		/// raise no event.
		/// </summary>
		[NonSerialized()]
		public IList m_list = null;

		public byte Rh
		{
			get{return rh;}
			set{
				// No comparison with the old value, so writing the current value again still marks
				// the row changed and raises an event.
				rh = value;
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

		public short Off
		{
			get{return off;}
			set{
				off = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public float Diff
		{
			get{return diff;}
			set{
				diff = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public V_Cooling()
		{
		}

		public V_Cooling(SerializationInfo info, StreamingContext context)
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
		/// Forwards the ItemChanged list event to the owning V_CoolingList_Adv.
		/// </summary>
		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			// A non-null m_list that is not a V_CoolingList_Adv makes this cast throw
			// InvalidCastException.
			if(m_list != null)
				((V_CoolingList_Adv)m_list).InvokeOnListChanged(e);
		}
	}
}
