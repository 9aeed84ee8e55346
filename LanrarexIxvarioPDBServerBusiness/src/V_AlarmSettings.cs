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
    public class V_AlarmSettings : V_Changed, ISerializable
	{
		#region attribute (don't use directly, use property)

        /// <summary>
        /// Only Compensate is range-checked. The other settings accept any value of their type.
        /// </summary>
        private Int16 delay;

        private AUX aux;

        private Int16 maxWater;

        private Int16 maxFood;

        private Single compensate;

        private Single highTemperature;

        private YES_NO variableSpeedStop;

        /// <summary>
        /// list that holds this entity
        /// </summary>
        [NonSerialized]
        public IList m_list;

		#endregion

		#region property

        /// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int16 Delay
        {
            get{return delay;} 
            // Marks Changed, then reports the item's current index to its list, if it belongs to
            // one. IndexOf is a linear search on every set.
            set{delay = value;Changed = true;if(m_list != null){this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));}}
        }

        /// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public AUX Aux
        {
            get{return aux;} 
            set{aux = value;Changed = true;if(m_list != null){this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));}}
        }

        /// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int16 MaxWater
        {
            get{return maxWater;} 
            set{maxWater = value;Changed = true;if(m_list != null){this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));}}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int16 MaxFood
        {
            get{return maxFood;} 
            set{maxFood = value;Changed = true;if(m_list != null){this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));}}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Single Compensate
        {
            get{return compensate;} 
            // Accepts 0 to 9.9 inclusive. For example, 10 throws and leaves the old value and
            // Changed untouched.
            set{if(0F > value || 9.9 < value){throw new DataValidatingException("\nCompensate value not between 0 and 9.9. Value was " + value + ".","V_AlarmSettings_Compensate");} compensate = value;Changed = true;if(m_list != null){this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));}}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Single HighTemperature
        {
            get{return highTemperature;} 
            set{highTemperature = value;Changed = true;if(m_list != null){this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));}}
        }

		/// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public YES_NO VariableSpeedStop
        {
            get{return variableSpeedStop;} 
            set{variableSpeedStop = value;Changed = true;if(m_list != null){this.InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,m_list.IndexOf(this)));}}
        }

		#endregion

		#region constructor

		/// <summary>
        /// no param constructor
		/// </summary>
		public V_AlarmSettings()
		{
		}

		#endregion

		#region ISerializable Members

		/// <summary>
        /// deserialize constructor
		/// </summary>
		public V_AlarmSettings(SerializationInfo info, StreamingContext context)
			: this()
		{
			// put current value into the cache
			storeCurrentValue(info, context);

			// Fields are filled between storeCurrentValue and restoreCurrentValue, so the cached
			// current value wins.
			SerializationHelper.deserializeObject(info, this);

			// pick current value out from cache
			restoreCurrentValue();
		}

		/// <summary>
		/// serialize
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}

		#endregion

        #region View notification helper methods

        /// <summary>
        /// send notification changed to view
        /// </summary>
        protected virtual void InvokeListChanged(ListChangedEventArgs e)
        {
            // The cast requires m_list to be a V_AlarmSettingsList_Adv. For any other IList it
            // throws.
            if (m_list != null)
            {
                ((V_AlarmSettingsList_Adv)m_list).InvokeOnListChanged(e);
            }
        }

        #endregion

	}
}
