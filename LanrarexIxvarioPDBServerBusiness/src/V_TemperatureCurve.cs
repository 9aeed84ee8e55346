/*
 * Holds one row of four values. Each setter stores its value, sets the inherited Changed flag and,
 * while m_list is set, raises ItemChanged at the row's index through the owning
 * V_TemperatureCurveList_Adv. Serialization runs through SerializationHelper, and the
 * deserializing constructor brackets it with the base class's storeCurrentValue and
 * restoreCurrentValue.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// One row of the ventilation controller's table, edited by the GUI client and held in a V_TemperatureCurveList_Adv: the values of CenterCom's TEMPERATURE row.
	/// </summary>
	[Serializable()]
	public class V_TemperatureCurve : V_Changed, ISerializable
	{
		private byte low;
		private byte high;
		private short day;
		/// <summary>
		/// Target is the only float. Unlike the byte Low and High, it can hold fractions, NaN or
		/// infinity, and the setter accepts any of them without a check.
		/// </summary>
		private float target;
		[NonSerialized()]
		public IList m_list = null;

		public byte Low
		{
			get{return low;}
			set{
				low = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte High
		{
			get{return high;}
			set{
				high = value;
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

		public float Target
		{
			get{return target;}
			set{
				target = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public V_TemperatureCurve()
		{
		}

		public V_TemperatureCurve(SerializationInfo info, StreamingContext context)
		{
			// The order is fixed: the info is handed to storeCurrentValue before the helper fills
			// the fields, and restoreCurrentValue runs after.
			storeCurrentValue(info, context);
			SerializationHelper.deserializeObject(info, this);
			restoreCurrentValue();
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}

		/// <summary>
		/// Forwards the ItemChanged list event to the owning V_TemperatureCurveList_Adv.
		/// </summary>
		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			if(m_list != null)
				((V_TemperatureCurveList_Adv)m_list).InvokeOnListChanged(e);
		}
	}
}
