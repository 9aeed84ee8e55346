/*
 * Serializable combination row holding an id, a Min and a Total byte, and five YES_NO vent flags,
 * with change tracking from V_Changed. Every setter except Id's sets Changed. When the row belongs
 * to a list (m_list is set), that setter also raises an ItemChanged event at the row's current
 * index, passed through InvokeListChanged to the owning V_CombinationList_Adv. Deserialization
 * places the helper call between the base class's storeCurrentValue and restoreCurrentValue.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Collections;


namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for Combination.
	/// </summary>
	[Serializable()]
	public class V_Combination : V_Changed, ISerializable
	{
		private byte		id;
		private byte		min;
		private byte		total;
		private YES_NO vent1;
		private YES_NO vent2;
		private YES_NO vent3;
		private YES_NO vent4;
		private YES_NO vent5;

		/// <summary>
		/// Not serialized; null means the row has no owning list, and the setters then skip
		/// notification.
		/// </summary>
		[NonSerialized()]
		public System.Collections.IList m_list = null;

		public byte Id
		{
			get { return id;  }
			// Id changes set neither Changed nor any list event.
			set { id = value; }
		}

		public byte Min 
		{
			get { return min; }
			set 
			{ 
				min		=value; 
				Changed=true;
				// The event index comes from m_list.IndexOf(this), so it reports where the row
				// currently sits in its list.
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public byte Total 
		{
			get { return total; }
			set 
			{ 
				total		=value; 
				Changed	=true;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public YES_NO Vent1 
		{
			get { return vent1;}
			set 
			{ 
				vent1	=value; 
				Changed =true;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public YES_NO Vent2
		{
			get { return vent2;}
			set 
			{ 
				vent2	=value; 
				Changed =true;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public YES_NO Vent3
		{
			get { return vent3;}
			set 
			{ 
				vent3	=value; 
				Changed =true;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public YES_NO Vent4
		{
			get { return vent4;}
			set 
			{ 
				vent4	=value; 
				Changed =true;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public YES_NO Vent5
		{
			get { return vent5;}
			set 
			{ 
				vent5	=value; 
				Changed =true;
				if (m_list != null)
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}
		
		public V_Combination()
		{		
		}

		public V_Combination(SerializationInfo info, StreamingContext context) 
		{
			// storeCurrentValue must run before the helper overwrites the fields, and
			// restoreCurrentValue after it.
			storeCurrentValue (info, context);
			SerializationHelper.deserializeObject(info, this);
			restoreCurrentValue();
		}
    
		public void GetObjectData (SerializationInfo info, StreamingContext context) 
		{
			SerializationHelper.serializeObject(info, this);
		}

		protected virtual void InvokeListChanged(System.ComponentModel.ListChangedEventArgs e) 
		{
			// The cast assumes m_list holds a V_CombinationList_Adv; any other IList makes it
			// throw InvalidCastException.
			if (m_list != null)
				((V_CombinationList_Adv) m_list).InvokeOnListChanged(e);
		}
	}
}
