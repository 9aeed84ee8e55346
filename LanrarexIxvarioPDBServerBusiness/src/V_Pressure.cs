/*
 * Holds one editable row of eleven values, three bytes, six shorts and two floats, for use inside
 * a V_PressureList_Adv. Each setter stores the value, sets the inherited Changed flag and, while
 * m_list is set, reports ItemChanged with this row's index through InvokeListChanged to the owning
 * list's subscribers. Serialization goes through SerializationHelper, with the deserializing
 * constructor calling storeCurrentValue before the fill and restoreCurrentValue after it.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// One row of the ventilation controller's table, edited by the GUI client and held in a V_PressureList_Adv: the values of CenterCom's PRESSURE row.
	/// </summary>
	[Serializable()]
	public class V_Pressure : V_Changed, ISerializable
	{
		/// <summary>
		/// Byte fields hold 0 to 255; (byte)300 stores 44 in an unchecked context.
		/// </summary>
		private byte pid;
		private byte wind;
		private byte minVent;
		/// <summary>
		/// Short fields hold -32768 to 32767.
		/// </summary>
		private short inlet;
		private short alarmLow;
		private short alarmHigh;
		private short targetWarm;
		private short targetCold;
		private short band;
		/// <summary>
		/// Floats are stored as given, so NaN or infinity set here is kept as is.
		/// </summary>
		private float tempWarm;
		private float tempCold;
		/// <summary>
		/// The owning list's hooks assign and clear this; while null, setters raise no event.
		/// </summary>
		[NonSerialized()]
		public IList m_list = null;

		/// <summary>
		/// Worked path: with this row at position 1 of its list, Pid = 5 stores 5, sets Changed and
		/// sends ItemChanged with NewIndex 1.
		/// </summary>
		public byte Pid
		{
			get{return pid;}
			set{
				pid = value;
				// No old-value comparison, so repeating a value still marks the row changed and
				// raises an event.
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte Wind
		{
			get{return wind;}
			set{
				wind = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte MinVent
		{
			get{return minVent;}
			set{
				minVent = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public short Inlet
		{
			get{return inlet;}
			set{
				inlet = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public short AlarmLow
		{
			get{return alarmLow;}
			set{
				alarmLow = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public short AlarmHigh
		{
			get{return alarmHigh;}
			set{
				alarmHigh = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public short TargetWarm
		{
			get{return targetWarm;}
			set{
				targetWarm = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public short TargetCold
		{
			get{return targetCold;}
			set{
				targetCold = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public short Band
		{
			get{return band;}
			set{
				band = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public float TempWarm
		{
			get{return tempWarm;}
			set{
				tempWarm = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public float TempCold
		{
			get{return tempCold;}
			set{
				tempCold = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public V_Pressure()
		{
		}

		public V_Pressure(SerializationInfo info, StreamingContext context)
		{
			// Keep these three calls in this order when editing the constructor.
			storeCurrentValue(info, context);
			SerializationHelper.deserializeObject(info, this);
			restoreCurrentValue();
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}

		/// <summary>
		/// Forwards the ItemChanged list event to the owning V_PressureList_Adv.
		/// </summary>
		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			// Casting throws InvalidCastException if m_list is any other IList.
			if(m_list != null)
				((V_PressureList_Adv)m_list).InvokeOnListChanged(e);
		}
	}
}
