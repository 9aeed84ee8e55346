/*
 * Serializable analog output setting with a number, an output type, and minimum and maximum
 * voltages, with change tracking inherited from V_Changed. The type and voltage setters flag
 * Changed; Number's setter does not. An item can be linked to an owning V_IOList_Adv through
 * m_list, and InvokeListChanged forwards events to that list when the link is set.
 */
using System;
using System.Runtime.Serialization;


namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for Combination.
	/// </summary>
	[Serializable()]
	public class V_AO : V_Changed, ISerializable
	{
		private byte number;
		private	ANALOG_OUTPUT_TYPE analogOutput;
		private float minVoltage;
		private float maxVoltage;

		/// <summary>
		/// Not serialized, so a deserialized item has no owning list until the link is set again.
		/// </summary>
		[NonSerialized()]
		public System.Collections.IList m_list = null;

		public byte Number
		{
			get { return number;  }
			set { number = value; }
		}

		public ANALOG_OUTPUT_TYPE AnalogOutput 
		{
			get { return analogOutput; }
			set 
			{ 
				analogOutput = value; 
				Changed		=true;
			}
		}

		public float MinVoltage
		{
			get { return minVoltage;}
			set 
			{ 
				minVoltage = value; 
				Changed =true;
			}
		}

		public float MaxVoltage
		{
			get { return maxVoltage;}
			set 
			{ 
				maxVoltage = value; 
				Changed =true;
			}
		}
		
		public V_AO()
		{		
		}

		public V_AO(SerializationInfo info, StreamingContext context) 
		{
			// Keep this order: storeCurrentValue runs before the helper overwrites the fields, and
			// restoreCurrentValue runs after.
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
			// The cast assumes the owner is a V_IOList_Adv; any other IList stored in m_list makes
			// it throw InvalidCastException.
			if (m_list != null)
				((V_IOList_Adv) m_list).InvokeOnListChanged(e);
		}
	}
}
