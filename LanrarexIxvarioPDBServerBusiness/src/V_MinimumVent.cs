/*
 * Holds one editable row of two byte values and three short values for use inside a
 * V_MinimumVentList_Adv. Setters store the value, set the inherited Changed flag and, while m_list
 * points at the owning list, report ItemChanged with this row's current index through
 * InvokeListChanged.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// One row of the ventilation controller's table, edited by the GUI client and held in a V_MinimumVentList_Adv: the values of CenterCom's MINIMUM_VENT row.
	/// </summary>
	[Serializable()]
	public class V_MinimumVent : V_Changed, ISerializable
	{
		private byte output;
		private byte max;
		/// <summary>
		/// Short fields range from -32768 to 32767, so a larger int has to be cast and wraps.
		/// </summary>
		private short day;
		private short on;
		private short off;
		/// <summary>
		/// The owning list's hooks set this; while null, edits set Changed but raise no event.
		/// </summary>
		[NonSerialized()]
		public IList m_list = null;

		public byte Output
		{
			get{return output;}
			set{
				output = value;
				Changed = true;
				// IndexOf searches the list on each assignment, so the cost grows with the number
				// of rows.
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte Max
		{
			get{return max;}
			set{
				max = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public short Day
		{
			get{return day;}
			set{
				day = value;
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

		public V_MinimumVent()
		{
		}

		public V_MinimumVent(SerializationInfo info, StreamingContext context)
		{
			// Keep storeCurrentValue before the helper fills the fields and restoreCurrentValue
			// after.
			storeCurrentValue(info, context);
			SerializationHelper.deserializeObject(info, this);
			restoreCurrentValue();
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}

		/// <summary>
		/// Forwards the ItemChanged list event to the owning V_MinimumVentList_Adv.
		/// </summary>
		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			// Throws InvalidCastException if m_list is not a V_MinimumVentList_Adv.
			if(m_list != null)
				((V_MinimumVentList_Adv)m_list).InvokeOnListChanged(e);
		}
	}
}
