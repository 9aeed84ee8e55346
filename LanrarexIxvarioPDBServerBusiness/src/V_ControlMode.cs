/*
 * Holds one editable row of 32 byte settings, eight for each of four phases named PreWashing,
 * Washing, Empty and Heating, with the same eight value kinds repeated per phase. Every setter
 * follows one path: store the value, set the inherited Changed flag, then, while m_list points at
 * the owning V_ControlModeList_Adv, find this item's position with IndexOf and forward an
 * ItemChanged event through InvokeListChanged to that list's subscribers. Serialization runs
 * through ISerializable, with GetObjectData and the deserializing constructor both delegating to
 * SerializationHelper.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// One row of the ventilation controller's table, edited by the GUI client and held in a V_ControlModeList_Adv: the values of CenterCom's ControlMode row.
	/// </summary>
	[Serializable()]
	public class V_ControlMode : V_Changed, ISerializable
	{
		/// <summary>
		/// Each byte holds 0 to 255, so a larger int has to be cast and wraps; for example
		/// (byte)300 stores 44 in an unchecked context.
		/// </summary>
		private byte preWashingOutput;
		private byte preWashingVSpeed;
		private byte preWashingHeat;
		private byte preWashingAlarmLow;
		private byte preWashingAlarmHigh;
		private byte preWashingWashOn;
		private byte preWashingWashOff;
		private byte preWashingAlarm;
		private byte washingOutput;
		private byte washingVSpeed;
		private byte washingHeat;
		private byte washingAlarmLow;
		private byte washingAlarmHigh;
		private byte washingWashOn;
		private byte washingWashOff;
		private byte washingAlarm;
		private byte emptyOutput;
		private byte emptyVSpeed;
		private byte emptyHeat;
		private byte emptyAlarmLow;
		private byte emptyAlarmHigh;
		private byte emptyWashOn;
		private byte emptyWashOff;
		private byte emptyAlarm;
		private byte heatingOutput;
		private byte heatingVSpeed;
		private byte heatingHeat;
		private byte heatingAlarmLow;
		private byte heatingAlarmHigh;
		private byte heatingWashOn;
		private byte heatingWashOff;
		private byte heatingAlarm;
		/// <summary>
		/// The owning list's insert, set, remove and clear hooks assign this field; while it is
		/// null the setters still set Changed but raise no event. It is public and typed as IList,
		/// yet InvokeListChanged casts it to V_ControlModeList_Adv.
		/// </summary>
		[NonSerialized()]
		public IList m_list = null;

		/// <summary>
		/// Worked path: with this item at position 2 of its list, PreWashingOutput = 40 stores 40,
		/// sets Changed, IndexOf returns 2 and subscribers receive ItemChanged with NewIndex 2.
		/// </summary>
		public byte PreWashingOutput
		{
			get{return preWashingOutput;}
			set{
				preWashingOutput = value;
				// Set without comparing to the old value, so writing the current value again still
				// marks the row changed.
				Changed = true;
				// IndexOf searches the list on each assignment, so the cost grows with the number
				// of rows.
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte PreWashingVSpeed
		{
			get{return preWashingVSpeed;}
			set{
				preWashingVSpeed = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte PreWashingHeat
		{
			get{return preWashingHeat;}
			set{
				preWashingHeat = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte PreWashingAlarmLow
		{
			get{return preWashingAlarmLow;}
			set{
				preWashingAlarmLow = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte PreWashingAlarmHigh
		{
			get{return preWashingAlarmHigh;}
			set{
				preWashingAlarmHigh = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte PreWashingWashOn
		{
			get{return preWashingWashOn;}
			set{
				preWashingWashOn = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte PreWashingWashOff
		{
			get{return preWashingWashOff;}
			set{
				preWashingWashOff = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte PreWashingAlarm
		{
			get{return preWashingAlarm;}
			set{
				preWashingAlarm = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// From here to WashingAlarm the setters repeat the PreWashing pattern for the washing
		/// fields; a change to the event or Changed handling has to be made in all 32 setters,
		/// since none share a helper.
		/// </summary>
		public byte WashingOutput
		{
			get{return washingOutput;}
			set{
				washingOutput = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte WashingVSpeed
		{
			get{return washingVSpeed;}
			set{
				washingVSpeed = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte WashingHeat
		{
			get{return washingHeat;}
			set{
				washingHeat = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte WashingAlarmLow
		{
			get{return washingAlarmLow;}
			set{
				washingAlarmLow = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte WashingAlarmHigh
		{
			get{return washingAlarmHigh;}
			set{
				washingAlarmHigh = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte WashingWashOn
		{
			get{return washingWashOn;}
			set{
				washingWashOn = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte WashingWashOff
		{
			get{return washingWashOff;}
			set{
				washingWashOff = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte WashingAlarm
		{
			get{return washingAlarm;}
			set{
				washingAlarm = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Each assignment raises its own event, so writing all eight empty-phase values on a
		/// listed item sends eight ItemChanged notifications for the same index.
		/// </summary>
		public byte EmptyOutput
		{
			get{return emptyOutput;}
			set{
				emptyOutput = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte EmptyVSpeed
		{
			get{return emptyVSpeed;}
			set{
				emptyVSpeed = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte EmptyHeat
		{
			get{return emptyHeat;}
			set{
				emptyHeat = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte EmptyAlarmLow
		{
			get{return emptyAlarmLow;}
			set{
				emptyAlarmLow = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte EmptyAlarmHigh
		{
			get{return emptyAlarmHigh;}
			set{
				emptyAlarmHigh = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte EmptyWashOn
		{
			get{return emptyWashOn;}
			set{
				emptyWashOn = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte EmptyWashOff
		{
			get{return emptyWashOff;}
			set{
				emptyWashOff = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte EmptyAlarm
		{
			get{return emptyAlarm;}
			set{
				emptyAlarm = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// The heating block closes the 32 properties; a property added to any phase needs the same
		/// three steps, or edits to it would be neither marked by Changed nor reported to the list.
		/// </summary>
		public byte HeatingOutput
		{
			get{return heatingOutput;}
			set{
				heatingOutput = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte HeatingVSpeed
		{
			get{return heatingVSpeed;}
			set{
				heatingVSpeed = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte HeatingHeat
		{
			get{return heatingHeat;}
			set{
				heatingHeat = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte HeatingAlarmLow
		{
			get{return heatingAlarmLow;}
			set{
				heatingAlarmLow = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte HeatingAlarmHigh
		{
			get{return heatingAlarmHigh;}
			set{
				heatingAlarmHigh = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte HeatingWashOn
		{
			get{return heatingWashOn;}
			set{
				heatingWashOn = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte HeatingWashOff
		{
			get{return heatingWashOff;}
			set{
				heatingWashOff = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte HeatingAlarm
		{
			get{return heatingAlarm;}
			set{
				heatingAlarm = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Used when a row is built in code; every field starts at 0, and setters raise no event
		/// until the row is inserted into a list.
		/// </summary>
		public V_ControlMode()
		{
		}

		/// <summary>
		/// Called by the formatter for ISerializable types; keep the three calls in this order:
		/// storeCurrentValue with the incoming info and context, the helper's fill of this object,
		/// then restoreCurrentValue.
		/// </summary>
		public V_ControlMode(SerializationInfo info, StreamingContext context)
		{
			storeCurrentValue(info, context);
			SerializationHelper.deserializeObject(info, this);
			restoreCurrentValue();
		}

		/// <summary>
		/// Called by the formatter when serializing; the whole object goes to
		/// SerializationHelper.serializeObject, so this write side and the deserializing
		/// constructor's read side must stay matched.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}

		/// <summary>
		/// Forwards the ItemChanged list event to the owning V_ControlModeList_Adv.
		/// </summary>
		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			// Checked again because the method is protected virtual and reachable outside the
			// setters' own check; a non-null m_list that is not a V_ControlModeList_Adv makes the
			// cast throw InvalidCastException.
			if(m_list != null)
				((V_ControlModeList_Adv)m_list).InvokeOnListChanged(e);
		}
	}
}
