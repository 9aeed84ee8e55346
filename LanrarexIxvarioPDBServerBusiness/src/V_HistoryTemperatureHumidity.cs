/*
 * Serializable daily history record: a day number with a minimum, a maximum and an average value.
 * It derives from V_Changed. None of its setters set Changed or call InvokeListChanged; they only
 * store the value. InvokeListChanged forwards an event to the owning
 * V_HistoryTemperatureHumidityList_Adv only when it is called and m_list is set.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for HistoryTemperatureHumidity.
	/// </summary>
	[Serializable()]
	public class V_HistoryTemperatureHumidity : V_Changed, ISerializable
	{
        private ushort day;
        private float min;
        private float max;
        private float average;

        /// <summary>
        /// Not serialized, so a deserialized record starts without an owning list.
        /// </summary>
        [NonSerialized()]
		public System.Collections.IList m_list = null;

        public ushort Day
		{
			get { return day;  }
			set { day = value; }
		}

        public float Min 
		{
			get { return min; }
			set 
			{ 
				min		=value; 
			}
		}

        public float Max
		{
			get { return max; }
			set 
			{ 
				max		=value; 
			}
		}

        public float Average 
		{
			get { return average; }
			set 
			{ 
				average		=value; 
			}
		}
        
        public V_HistoryTemperatureHumidity()
		{		
		}
        /// <summary>
        /// Assigns the fields directly, so building a record leaves Changed untouched.
        /// </summary>
        public V_HistoryTemperatureHumidity(ushort day, float min, float max, float average)
		{
            this.day        = day;
            this.min        = min;
            this.max        = max;
            this.average    = average;
        }
        public V_HistoryTemperatureHumidity(SerializationInfo info, StreamingContext context) 
		{
			// storeCurrentValue runs before the helper fills the fields and restoreCurrentValue
			// after, matching the other V_Changed entities.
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
                        // The cast requires m_list to be a V_HistoryTemperatureHumidityList_Adv.
                        if (m_list != null)
				        ((V_HistoryTemperatureHumidityList_Adv) m_list).InvokeOnListChanged(e);
        }
	}
}
