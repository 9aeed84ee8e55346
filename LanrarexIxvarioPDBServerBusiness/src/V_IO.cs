/*
 * Holds an I/O configuration as enum values: six relay type/mode pairs, five analog outputs, two
 * temperature inputs, a humidity input, two further analog inputs and three digital inputs. Each
 * setter stores its value and sets the inherited Changed flag, with no range check. The
 * deserialization constructor runs SerializationHelper.deserializeObject between storeCurrentValue
 * and restoreCurrentValue. InvokeListChanged forwards list notifications to the owning
 * V_IOList_Adv.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Lanrarex.Ixvario.PDBServer;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Description résumée de V_IO.
	/// </summary>
	[Serializable()]
	public class V_IO : V_Changed, ISerializable
	{
		public V_IO()
		{
		}	
		/// <summary>
		/// storeCurrentValue receives info and context before the helper fills this instance.
		/// restoreCurrentValue takes no arguments and runs after the helper, so anything it sets
		/// overrides what the helper just wrote. Keep this order.
		/// </summary>
		public V_IO(SerializationInfo info, StreamingContext context)
			:this()
		{	
			storeCurrentValue(info, context);
			SerializationHelper.deserializeObject(info, this);
			restoreCurrentValue();
		}
		
		/// <summary>
		/// Writes the instance out through SerializationHelper; this method neither reads nor
		/// resets Changed itself.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}	
		
		private RELAY_TYPE relayType1;
		/// <summary>
		/// Relay modes start as NORM_CLOSED. Relay types and all other enum fields start at their
		/// zero value.
		/// </summary>
		private RELAY_MODE relayMode1 = RELAY_MODE.NORM_CLOSED;
		
		public RELAY_TYPE RelayType1		
		{
			get
			{
				return relayType1;
			}
			set
			{
				relayType1 = value;
				// Changed is set to true on every assignment, even when the new value equals the
				// old one. No list notification is raised here.
				Changed = true;
			}
		}
		public RELAY_MODE RelayMode1
		{
			get
			{
				return relayMode1;
			}
			set
			{
				relayMode1 = value;
				Changed = true;
			}
		}
		private RELAY_TYPE relayType2;
		private RELAY_MODE relayMode2 = RELAY_MODE.NORM_CLOSED;
				
		public RELAY_TYPE RelayType2		
		{
			get
			{
				return relayType2;
			}
			set
			{
				relayType2 = value;
				Changed = true;
			}
		}
		
		public RELAY_MODE RelayMode2
		{
			get
			{
				return relayMode2;
			}
			set
			{
				relayMode2 = value;
				Changed = true;
			}
		}
		
		private RELAY_TYPE relayType3;
		private RELAY_MODE relayMode3 = RELAY_MODE.NORM_CLOSED;
		
		public RELAY_TYPE RelayType3		
		{
			get
			{
				return relayType3;
			}
			set
			{
				relayType3 = value;
				Changed = true;
			}
		}
		
		public RELAY_MODE RelayMode3
		{
			get
			{
				return relayMode3;
			}
			set
			{
				relayMode3 = value;
				Changed = true;
			}
		}
		
		private RELAY_TYPE relayType4;
		private RELAY_MODE relayMode4 = RELAY_MODE.NORM_CLOSED;
		
		public RELAY_TYPE RelayType4		
		{
			get
			{
				return relayType4;
			}
			set
			{
				relayType4 = value;
				Changed = true;
			}
		}
		
		public RELAY_MODE RelayMode4
		{
			get
			{
				return relayMode4;
			}
			set
			{
				relayMode4 = value;
				Changed = true;
			}
		}
		
		private RELAY_TYPE relayType5;
		private RELAY_MODE relayMode5 = RELAY_MODE.NORM_CLOSED;
		
		public RELAY_TYPE RelayType5		
		{
			get
			{
				return relayType5;
			}
			set
			{
				relayType5 = value;
				Changed = true;
			}
		}
		
		public RELAY_MODE RelayMode5
		{
			get
			{
				return relayMode5;
			}
			set
			{
				relayMode5 = value;
				Changed = true;
			}
		}
		
		private RELAY_TYPE relayType6;
		private RELAY_MODE relayMode6 = RELAY_MODE.NORM_CLOSED;
		
		public RELAY_TYPE RelayType6		
		{
			get
			{
				return relayType6;
			}
			set
			{
				relayType6 = value;
				Changed = true;
			}
		}
		
		public RELAY_MODE RelayMode6
		{
			get
			{
				return relayMode6;
			}
			set
			{
				relayMode6 = value;
				Changed = true;
			}
		}
		
		/// <summary>
		/// Like every property in this class, the analog outputs store any ANALOG_OUTPUT_TYPE value
		/// without an Enum.IsDefined check.
		/// </summary>
		private ANALOG_OUTPUT_TYPE analogOutput1;
		
		public ANALOG_OUTPUT_TYPE AnalogOutput1		
		{
			get
			{
				return analogOutput1;
			}
			set
			{
				analogOutput1 = value;
				Changed = true;
			}
		}
		
		private ANALOG_OUTPUT_TYPE analogOutput2;
		
		public ANALOG_OUTPUT_TYPE AnalogOutput2		
		{
			get
			{
				return analogOutput2;
			}
			set
			{
				analogOutput2 = value;
				Changed = true;
			}
		}
		
		private ANALOG_OUTPUT_TYPE analogOutput3;
		
		public ANALOG_OUTPUT_TYPE AnalogOutput3		
		{
			get
			{
				return analogOutput3;
			}
			set
			{
				analogOutput3 = value;
				Changed = true;
			}
		}
		
		private ANALOG_OUTPUT_TYPE analogOutput4;
		
		public ANALOG_OUTPUT_TYPE AnalogOutput4		
		{
			get
			{
				return analogOutput4;
			}
			set
			{
				analogOutput4 = value;
				Changed = true;
			}
		}
		
		private ANALOG_OUTPUT_TYPE analogOutput5;
		
		public ANALOG_OUTPUT_TYPE AnalogOutput5		
		{
			get
			{
				return analogOutput5;
			}
			set
			{
				analogOutput5 = value;
				Changed = true;
			}
		}
		
		private ANALOG_INPUT_TEMPERATURE  analogInputTemperature1;
		
		public ANALOG_INPUT_TEMPERATURE AnalogInputTemperature1		
		{
			get
			{
				return analogInputTemperature1;
			}
			set
			{
				analogInputTemperature1 = value;
				Changed = true;
			}
		}
		
		private ANALOG_INPUT_TEMPERATURE  analogInputTemperature2;
		
		public ANALOG_INPUT_TEMPERATURE AnalogInputTemperature2		
		{
			get
			{
				return analogInputTemperature2;
			}
			set
			{
				analogInputTemperature2 = value;
				Changed = true;
			}
		}

		private ANALOG_INPUT_HUMIDITY  analogInputHumidity;
		
		public ANALOG_INPUT_HUMIDITY AnalogInputHumidity		
		{
			get
			{
				return analogInputHumidity;
			}
			set
			{
				analogInputHumidity = value;
				Changed = true;
			}
		}
		private ANALOG_INPUT  analogInput2;
		
		public ANALOG_INPUT AnalogInput2		
		{
			get
			{
				return analogInput2;
			}
			set
			{
				analogInput2 = value;
				Changed = true;
			}
		}

		private ANALOG_INPUT  analogInput3;
		
		public ANALOG_INPUT AnalogInput3		
		{
			get
			{
				return analogInput3;
			}
			set
			{
				analogInput3 = value;
				Changed = true;
			}
		}
		
		private DIGITAL_INPUT  digitalInput1;
		
		public DIGITAL_INPUT DigitalInput1		
		{
			get
			{
				return digitalInput1;
			}
			set
			{
				digitalInput1 = value;
				Changed = true;
			}
		}
		
		private DIGITAL_INPUT  digitalInput2;
		
		public DIGITAL_INPUT DigitalInput2		
		{
			get
			{
				return digitalInput2;
			}
			set
			{
				digitalInput2 = value;
				Changed = true;
			}
		}
	
		private DIGITAL_INPUT  digitalInput3;
		
		public DIGITAL_INPUT DigitalInput3		
		{
			get
			{
				return digitalInput3;
			}
			set
			{
				digitalInput3 = value;
				Changed = true;
			}
		}		
		
		/// <summary>
		/// Not serialized. It holds the list that owns this object and must be null or a
		/// V_IOList_Adv for the cast in InvokeListChanged to succeed.
		/// </summary>
		[NonSerialized()] public System.Collections.IList m_list = null;
			
	    /// <summary>
	    /// Protected, so only this class or its subclasses can raise the notification. When m_list
	    /// is null, the method does nothing.
	    /// </summary>
	    protected virtual void InvokeListChanged(ListChangedEventArgs e)
        {
	        if (m_list != null) ((V_IOList_Adv)m_list).InvokeOnListChanged(e);
        }
	}
}
