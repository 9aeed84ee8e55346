/*
 * Holds one editable row of ten byte settings for use inside a V_LevelList_Adv. Each setter stores
 * its value, sets the inherited Changed flag and, while m_list is set, finds its own index with
 * IndexOf and passes an ItemChanged event to the owning list through InvokeListChanged.
 * ISerializable is implemented by delegating to SerializationHelper in GetObjectData and in the
 * deserializing constructor.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// One row of the ventilation controller's table, edited by the GUI client and held in a V_LevelList_Adv: the values of CenterCom's LEVEL row.
	/// </summary>
	[Serializable()]
	public class V_Level : V_Changed, ISerializable
	{
		/// <summary>
		/// Each field holds 0 to 255; a larger int has to be cast and wraps, so (byte)260 stores 4
		/// in an unchecked context.
		/// </summary>
		private byte output;
		private byte outlet;
		private byte inlet;
		private byte winch;
		private byte function1;
		private byte function2;
		private byte function3;
		private byte function4;
		private byte function5;
		private byte recirculation;
		/// <summary>
		/// The owning list's hooks assign and clear this; while it is null the setters only set
		/// Changed.
		/// </summary>
		[NonSerialized()]
		public IList m_list = null;

		/// <summary>
		/// Worked path: with this row at position 3 of its list, Output = 50 stores 50, sets
		/// Changed, IndexOf returns 3 and subscribers receive ItemChanged with NewIndex 3.
		/// </summary>
		public byte Output
		{
			get{return output;}
			set{
				output = value;
				// Set without comparing to the old value, so repeating the current value still
				// marks the row changed.
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte Outlet
		{
			get{return outlet;}
			set{
				outlet = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte Inlet
		{
			get{return inlet;}
			set{
				inlet = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte Winch
		{
			get{return winch;}
			set{
				winch = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte Function1
		{
			get{return function1;}
			set{
				function1 = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte Function2
		{
			get{return function2;}
			set{
				function2 = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte Function3
		{
			get{return function3;}
			set{
				function3 = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte Function4
		{
			get{return function4;}
			set{
				function4 = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte Function5
		{
			get{return function5;}
			set{
				function5 = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte Recirculation
		{
			get{return recirculation;}
			set{
				recirculation = value;
				Changed = true;
				if(m_list != null)
					this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public V_Level()
		{
		}

		public V_Level(SerializationInfo info, StreamingContext context)
		{
			// storeCurrentValue runs before the helper fills this object and restoreCurrentValue
			// after it; keep the three calls in this order.
			storeCurrentValue(info, context);
			SerializationHelper.deserializeObject(info, this);
			restoreCurrentValue();
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}

		/// <summary>
		/// Forwards the ItemChanged list event to the owning V_LevelList_Adv.
		/// </summary>
		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			// The cast throws InvalidCastException if m_list holds any other IList.
			if(m_list != null)
				((V_LevelList_Adv)m_list).InvokeOnListChanged(e);
		}
	}
}
