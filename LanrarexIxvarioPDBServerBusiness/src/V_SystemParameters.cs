/*
 * Holds the fourteen parameter values of one row. Each setter stores its value, sets the inherited
 * Changed flag and, while the row is in a list, raises ItemChanged at the row's index through
 * InvokeListChanged, which hands it to V_SystemParametersList_Adv. The formatter writes the row
 * with GetObjectData and reads it back through the SerializationInfo constructor, and both use
 * SerializationHelper.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// One row of the ventilation controller's table, edited by the GUI client and held in a V_SystemParametersList_Adv: the values of CenterCom's SYSTEM_PARAMETERS row.
	/// </summary>
	[Serializable()]
	public class V_SystemParameters : V_Changed, ISerializable
	{
		/// <summary>
		/// The byte properties hold 0 to 255 and the ushort ones 0 to 65535. No setter checks a
		/// narrower range, so any value of the type is accepted.
		/// </summary>
		private byte pid_XP;
		private byte pid_I;
		private byte pid_D;
		private ushort pid_I_Time;
		private byte humidity_Max_Heat;
		private byte humidity_Max_Vent;
		private byte heat_Offset;
		private ushort heat_Min_Operation;
		private ushort heat_Cycle;
		private byte outTempLimit_XP;
		private byte outTempLimit_Set;
		private byte outTempLimit_Max;
		private byte hysteresis;
		/// <summary>
		/// Cool_Day is the only signed field here: a short from -32768 to 32767.
		/// </summary>
		private short cool_Day;
		/// <summary>
		/// [NonSerialized] leaves this null in a deserialized row, so its setters raise no list
		/// events until something assigns a V_SystemParametersList_Adv; any other list type fails
		/// the cast in InvokeListChanged.
		/// </summary>
		[NonSerialized()]
		public IList m_list = null;

		public byte Pid_XP
		{
			get{return pid_XP;}
			// Every setter follows the same order: store, mark Changed, then notify. Setting
			// Pid_XP to its current value still marks the row changed and raises an event.
			set{
				pid_XP = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte Pid_I
		{
			get{return pid_I;}
			set{
				pid_I = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte Pid_D
		{
			get{return pid_D;}
			set{
				pid_D = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public ushort Pid_I_Time
		{
			get{return pid_I_Time;}
			set{
				pid_I_Time = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte Humidity_Max_Heat
		{
			get{return humidity_Max_Heat;}
			set{
				humidity_Max_Heat = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte Humidity_Max_Vent
		{
			get{return humidity_Max_Vent;}
			set{
				humidity_Max_Vent = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte Heat_Offset
		{
			get{return heat_Offset;}
			set{
				heat_Offset = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public ushort Heat_Min_Operation
		{
			get{return heat_Min_Operation;}
			set{
				heat_Min_Operation = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public ushort Heat_Cycle
		{
			get{return heat_Cycle;}
			set{
				heat_Cycle = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte OutTempLimit_XP
		{
			get{return outTempLimit_XP;}
			set{
				outTempLimit_XP = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte OutTempLimit_Set
		{
			get{return outTempLimit_Set;}
			set{
				outTempLimit_Set = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte OutTempLimit_Max
		{
			get{return outTempLimit_Max;}
			set{
				outTempLimit_Max = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte Hysteresis
		{
			get{return hysteresis;}
			set{
				hysteresis = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public short Cool_Day
		{
			get{return cool_Day;}
			set{
				cool_Day = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public V_SystemParameters()
		{
		}

		/// <summary>
		/// storeCurrentValue gets the serialization info before SerializationHelper fills this
		/// object, and restoreCurrentValue runs only after it. Whatever the helper sets is
		/// therefore in place when restoreCurrentValue runs.
		/// </summary>
		public V_SystemParameters(SerializationInfo info, StreamingContext context)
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
		/// Forwards the ItemChanged list event to the owning V_SystemParametersList_Adv.
		/// </summary>
		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			// The setters already check m_list, but this method is protected and virtual, so a
			// subclass can call it directly and the second check covers that call.
			if(m_list != null)
				((V_SystemParametersList_Adv)m_list).InvokeOnListChanged(e);
		}
	}
}
