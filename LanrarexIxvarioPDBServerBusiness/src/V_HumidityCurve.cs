using System;
using System.Collections;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// One row of the ventilation controller's table, edited by the GUI client and held in a V_HumidityCurveList_Adv: the values of CenterCom's HUMIDITY row.
	/// </summary>
	[Serializable()]
	public class V_HumidityCurve : V_Changed, ISerializable
	{
		private byte target;
		private short day;
		[NonSerialized()]
		public IList m_list = null;

		public byte Target
		{
			get{return target;}
			set{
				target = value;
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

		public V_HumidityCurve()
		{
		}

		public V_HumidityCurve(SerializationInfo info, StreamingContext context)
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
		/// Forwards the ItemChanged list event to the owning V_HumidityCurveList_Adv.
		/// </summary>
		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			if(m_list != null)
				((V_HumidityCurveList_Adv)m_list).InvokeOnListChanged(e);
		}
	}
}
