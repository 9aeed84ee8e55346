/*
 * Holds service readings and their factors, a minimum motor speed, a freeze-protect flag, hourly
 * water and food amounts and three strings. Every setter raises the inherited Changed flag, so
 * edits can be detected. Serialization goes through SerializationHelper, and the deserializing
 * constructor wraps it with inherited store and restore calls. List-change notices are passed on
 * to the list held in m_list.
 */
using System;
using System.ComponentModel;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for V_Service.
	/// </summary>
	[Serializable()] 
	public class V_Service : V_Changed, System.Runtime.Serialization.ISerializable
	{
		private String software = "";
		private String u5 = "";
		private String u10 = "";
		private double temperature1;
		private double temperatureFactor1;
		private double temperature2;
		private double temperatureFactor2;
		private double humidity;
		private double humidityFactor;
		private int minimumMotorSpeed;
		private YES_NO freezeProtect;
		private double waterPerHour;
		private double foodPerHour;
		/// <summary>
		/// Points back to the owning list and is excluded from serialization; while it is null,
		/// InvokeListChanged does nothing.
		/// </summary>
		[NonSerialized] public System.Collections.IList m_list;


		public double Temperature1
		{
			get
			{
				return temperature1;
			}
			set
			{
				temperature1 = value;
				// Every setter in this class sets Changed, even when the new value equals the old
				// one.
				Changed = true;
			}
		}

		public double TemperatureFactor1
		{
			get
			{
				return temperatureFactor1;
			}
			set
			{
				temperatureFactor1 = value;
				Changed = true;
			}
		}
		public double Temperature2
		{
			get
			{
				return temperature2;
			}
			set
			{
				temperature2 = value;
				Changed = true;
			}
		}
		
		public double TemperatureFactor2
		{
			get
			{
				return temperatureFactor2;
			}
			set
			{
				temperatureFactor2 = value;
				Changed = true;
			}
		}
		
		public double Humidity
		{
			get
			{
				return humidity;
			}
			set
			{
				humidity = value;
				Changed = true;
			}
		}
		
		public double HumidityFactor
		{
			get
			{
				return humidityFactor;
			}
			set
			{
				humidityFactor = value;
				Changed = true;
			}
		}
		
		public int MinimumMotorSpeed
		{
			get
			{
				return minimumMotorSpeed;
			}
			set
			{
				minimumMotorSpeed = value;
				Changed = true;
			}
		}
		public YES_NO FreezeProtect
		{
			get
			{
				return freezeProtect;
			}
			set
			{
				freezeProtect = value;
				Changed = true;
			}
		}

		public double WaterPerHour
		{
			get
			{
				return waterPerHour;
			}
			set
			{
				waterPerHour = value;
				Changed = true;
			}
		}
		
		public double FoodPerHour
		{
			get
			{
				return foodPerHour;
			}
			set
			{
				foodPerHour = value;
				Changed = true;
			}
		}
		
		/// <summary>
		/// This attribute indicate the version númber of the software in use.
		/// </summary>
		public String Software
		{
			get
			{
				return software;
			}
			set
			{
				this.software = value;
				Changed = true;
			}
		}

		public String U5
		{
			get
			{
				return u5;
			}
			set
			{
				this.u5 = value;
				Changed = true;
			}
		}

		public String U10
		{
			get
			{
				return u10;
			}
			set
			{
				this.u10 = value;
				Changed = true;
			}
		}
	
		public V_Service()
		{
		}


		public V_Service(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
			// The inherited storeCurrentValue runs before the helper fills the fields and
			// restoreCurrentValue runs after it; keep that order when adding steps.
			storeCurrentValue(info,context);
			SerializationHelper.deserializeObject(info,this);
			restoreCurrentValue();
		}

		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
			// All writing is done by the helper, which the deserializing constructor reads back.
			SerializationHelper.serializeObject(info,this);
		}

		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			// A null list means the notice is dropped; a non-null list of any type other than
			// V_ServiceList_Adv makes the cast throw InvalidCastException.
			if(m_list != null)
			{
				((V_ServiceList_Adv) m_list).InvokeOnListChanged(e);
			}
		}

	}
}
