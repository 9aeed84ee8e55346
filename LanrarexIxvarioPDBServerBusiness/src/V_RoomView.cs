using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// business entity class for view
	/// </summary>
	[Serializable]
    public class V_RoomView : V_Changed, ISerializable
	{
		#region attribute (don't use directly, use property)

        /// <summary>
        /// Every field of this view is a plain value with no range checks, unlike RemoteScale.
        /// </summary>
        private Int32 growthDay;

        private DateTime time;

        private Double averageTemperature;

        private Double targetTemperature;

        private Double outsideTemperature;

        private Double temperatureSensor1;

        private Double temperatureSensor2;

        private Double humidity;

        private Double targetHumidity;

        private Double pressure;

        private Double targetPressure;

        private Int32 vent;

        private Int32 heat;

        private Int32 variableFanSpeed;

        private Int32 outletDumper;

        private Int32 inletDumper;

        private Int32 winch;

        private Int32 extraFunction1;

        private Int32 extraFunction2;

        private Int32 extraFunction3;

        private Int32 extraFunction4;

        private Int32 extraFunction5;

        /// <summary>
        /// The ON_OFF_MULTI fields, Mode and AlarmList are set without marking Changed. The other
        /// properties set Changed = true.
        /// </summary>
        private ON_OFF_MULTI fan1;

        private ON_OFF_MULTI fan2;

        private ON_OFF_MULTI fan3;

        private ON_OFF_MULTI fan4;

        private ON_OFF_MULTI fan5;

        private ON_OFF_MULTI cycleHeat;

        private ON_OFF_MULTI contHeat;

        private ON_OFF_MULTI cool;

        private ON_OFF_MULTI sprinkler;

        private ON_OFF_MULTI extraSystem;

        private Int32 feedDaily;

        private Int32 feedDailyChange;

        private Int32 feedDailyTotal;

        private Int32 waterDaily;

        private Int32 waterDailyChange;

        private Int32 waterTotal;

        private YES_NO alarm;

        /// <summary>
        /// None of the setters in this class raise ListChanged, even when m_list is set.
        /// </summary>
        private VentilationMode mode;

        /// <summary>
        /// list that holds this entity
        /// </summary>
        [NonSerialized]
        public IList m_list;

		#endregion

        #region subentiy

        /// <summary>
        /// adapter to table map
        /// </summary>
        private V_AlarmList_Adv alarmList = new V_AlarmList_Adv();

        #endregion

		#region property

        /// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int32 GrowthDay
        {
            get{return growthDay;} 
            // Marks the entity dirty on every set, even when the value is the same.
            set{growthDay = value;Changed = true;}
        }

        /// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public DateTime Time
        {
            get{return time;} 
            set{time = value;Changed = true; }
        }

        /// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Double AverageTemperature
        {
            get{return averageTemperature;} 
            set{averageTemperature = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Double TargetTemperature
        {
            get{return targetTemperature;} 
            set{targetTemperature = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Double OutsideTemperature
        {
            get{return outsideTemperature;} 
            set{outsideTemperature = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Double TemperatureSensor1
        {
            get{return temperatureSensor1;} 
            set{temperatureSensor1 = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Double TemperatureSensor2
        {
            get{return temperatureSensor2;} 
            set{temperatureSensor2 = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Double Humidity
        {
            get{return humidity;} 
            set{humidity = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Double TargetHumidity
        {
            get{return targetHumidity;} 
            set{targetHumidity = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Double Pressure
        {
            get{return pressure;} 
            set{pressure = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Double TargetPressure
        {
            get{return targetPressure;} 
            set{targetPressure = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int32 Vent
        {
            get{return vent;} 
            set{vent = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int32 Heat
        {
            get{return heat;} 
            set{heat = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int32 VariableFanSpeed
        {
            get{return variableFanSpeed;} 
            set{variableFanSpeed = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int32 OutletDumper
        {
            get{return outletDumper;} 
            set{outletDumper = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int32 InletDumper
        {
            get{return inletDumper;} 
            set{inletDumper = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int32 Winch
        {
            get{return winch;} 
            set{winch = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int32 ExtraFunction1
        {
            get{return extraFunction1;} 
            set{extraFunction1 = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int32 ExtraFunction2
        {
            get{return extraFunction2;} 
            set{extraFunction2 = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int32 ExtraFunction3
        {
            get{return extraFunction3;} 
            set{extraFunction3 = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int32 ExtraFunction4
        {
            get{return extraFunction4;} 
            set{extraFunction4 = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int32 ExtraFunction5
        {
            get{return extraFunction5;} 
            set{extraFunction5 = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public ON_OFF_MULTI Fan1
        {
            get{return fan1;} 
            // Unlike the numeric properties, this setter does not set Changed, so a fan-only edit
            // leaves the entity looking unmodified.
            set{fan1 = value;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public ON_OFF_MULTI Fan2
        {
            get{return fan2;} 
            set{fan2 = value;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public ON_OFF_MULTI Fan3
        {
            get{return fan3;} 
            set{fan3 = value;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public ON_OFF_MULTI Fan4
        {
            get{return fan4;} 
            set{fan4 = value;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public ON_OFF_MULTI Fan5
        {
            get{return fan5;} 
            set{fan5 = value;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public ON_OFF_MULTI CycleHeat
        {
            get{return cycleHeat;} 
            set{cycleHeat = value;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public ON_OFF_MULTI ContHeat
        {
            get{return contHeat;} 
            set{contHeat = value;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public ON_OFF_MULTI Cool
        {
            get{return cool;} 
            set{cool = value;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public ON_OFF_MULTI Sprinkler
        {
            get{return sprinkler;} 
            set{sprinkler = value;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public ON_OFF_MULTI ExtraSystem
        {
            get{return extraSystem;} 
            set{extraSystem = value;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int32 FeedDaily
        {
            get{return feedDaily;} 
            set{feedDaily = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int32 FeedDailyChange
        {
            get{return feedDailyChange;} 
            set{feedDailyChange = value;Changed = true;}
        }

        /// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int32 FeedDailyTotal
        {
            get{return feedDailyTotal;} 
            set{feedDailyTotal = value;Changed = true;}
        }

        /// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int32 WaterDaily
        {
            get{return waterDaily;} 
            set{waterDaily = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int32 WaterDailyChange
        {
            get{return waterDailyChange;} 
            set{waterDailyChange = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int32 WaterTotal
        {
            get{return waterTotal;} 
            set{waterTotal = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public YES_NO Alarm
        {
            get{return alarm;} 
            set{alarm = value;Changed = true;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public V_AlarmList_Adv AlarmList
        {
            get{return alarmList;} 
            // The sub-list is replaced as a whole and Changed is not set.
            set{alarmList = value;}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public VentilationMode Mode
        {
            get{return mode;} 
            // Changed is not set when the mode changes.
            set{mode = value;}
        }

		#endregion

		#region constructor

		/// <summary>
        /// no param constructor
		/// </summary>
		public V_RoomView()
		{
		}

		#endregion

		#region ISerializable Members

		/// <summary>
        /// deserialize constructor
		/// </summary>
		public V_RoomView(SerializationInfo info, StreamingContext context)
			: this()
		{
			// put current value into the cache
			storeCurrentValue(info, context);

			// Runs between storing and restoring the current value, so whatever the cache holds is
			// put back after the fields are filled.
			SerializationHelper.deserializeObject(info, this);

			// pick current value out from cache
			restoreCurrentValue();
		}

		/// <summary>
		/// serialize
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// All fields go through SerializationHelper. m_list is public and marked
			// NonSerialized.
			SerializationHelper.serializeObject(info, this);
		}

		#endregion

        #region View notification helper methods

        /// <summary>
        /// send notification changed to view
        /// </summary>
        protected virtual void InvokeListChanged(ListChangedEventArgs e)
        {
            // Without an owning list there is nobody to notify. m_list must be a
            // V_RoomViewList_Adv, or the cast throws.
            if (m_list != null)
            {
                ((V_RoomViewList_Adv)m_list).InvokeOnListChanged(e);
            }
        }

        #endregion

	}
}
