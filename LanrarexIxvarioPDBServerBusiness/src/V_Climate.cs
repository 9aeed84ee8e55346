/*
 * Holds climate settings (two temperatures, a day and a hysteresis byte) that flag themselves as
 * changed on every property set. When attached to a list, they report each edit to it. Each setter
 * stores the value, sets the inherited Changed flag and then raises an ItemChanged event carrying
 * this object's position in m_list. InvokeListChanged forwards that event to the owning
 * V_ClimateList_Adv. SerializationHelper handles both writing and reading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;

using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class V_Climate : V_Changed , ISerializable
	{
		private short temperatureStart;
		private short temperatureEnd;
		private short day;
		private byte hysterese;
		[NonSerialized]
		public IList m_list;

		public short TemperatureStart
		{
			get{return temperatureStart;}
			set{
					temperatureStart = value;	
						Changed = true;
					if(m_list != null)
					{

						// IndexOf returns -1 if this object is not in m_list, and that index is
						// passed on unchanged.
						this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
					}
			}
		}
		public short TemperatureEnd
		{
			get{return temperatureEnd;}
			set{
				temperatureEnd = value;
					Changed = true;
					if(m_list != null)
					{
						
						this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
					}
			}
		}
		public short Day
		{
			get{return day;}
			set{
					day = value;
						Changed = true;
					if(m_list != null)
					{
						
						this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
					}
			}
		}
		public byte Hysterese
		{
			get{return hysterese;}
			set{
					hysterese = value;
						Changed = true;
					if(m_list != null)
					{

						this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
					}
			}
		}

		public V_Climate()
		{ 
		}

		public V_Climate(SerializationInfo info, StreamingContext context)
		{
			// storeCurrentValue runs before SerializationHelper fills the fields and
			// restoreCurrentValue runs after, so this order must stay.
			storeCurrentValue(info, context);		
			SerializationHelper.deserializeObject(info,this);
			restoreCurrentValue();
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info,this);
		}

		/// <summary>
		/// Forwards the ItemChanged list event to the owning list, so that it can notify the GUI.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			if(m_list != null)
			{
				((Lanrarex.Ixvario.PDBServer.BusinessEntities.V_ClimateList_Adv)m_list).InvokeOnListChanged(e);
			}
		}

	}
}
