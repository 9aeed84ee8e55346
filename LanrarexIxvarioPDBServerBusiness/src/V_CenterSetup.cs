/*
 * V_CenterSetup holds centre-wide settings: a language, units for temperature, pressure and wind
 * speed, a time and several byte-sized values. Every setter stores its value without checks and
 * then sets the inherited Changed flag, so the object records that it was edited. Deserialization
 * runs SerializationHelper between the inherited storeCurrentValue and restoreCurrentValue calls.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    using System;
    using System.Collections;
    using System.Runtime.Serialization;

    [Serializable ]
    public class V_CenterSetup : V_Changed, ISerializable
    {

        public LANGUAGE Language
        {
            get
            {
                return language;
            }
            set
            {
                // Changed is set even when the new value equals the old one, so assigning the same
                // language again still marks the object as edited.
                language = value;
                Changed = true;
            }
        }
        public TEMPERATURE_UNIT TemperatureUnit
        {
            get
            {
                return temperatureUnit;
            }
            set
            {
                temperatureUnit = value;
                Changed = true;
            }
        }
        public PRESSURE_UNIT PressureUnit
        {
            get
            {
                return pressureUnit;
            }
            set
            {
                pressureUnit = value;
                Changed = true;
            }
        }
        public WINDSPEED_UNIT WindspeedUnit
        {
            get
            {
                return windspeedUnit;
            }
            set
            {
                windspeedUnit = value;
                Changed = true;
            }
        }
        public DateTime Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
                Changed = true;
            }
        }
        /// <summary>
        /// As a byte, this value is limited to 0 to 255 by its type, and no further range is
        /// checked.
        /// </summary>
        public byte NumberOfRooms
        {
            get
            {
                return numberOfRooms;
            }
            set
            {
                numberOfRooms = value;
                Changed = true;
            }
        }
        public byte OutdoorTemperature
        {
            get
            {
                return outdoorTemperature;
            }
            set
            {
                outdoorTemperature = value;
                Changed = true;
            }
        }
        public byte Exhaust
        {
            get
            {
                return exhaust;
            }
            set
            {
                exhaust = value;
                Changed = true;
            }
        }
        public byte Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
                Changed = true;
            }
        }
        public byte BaudRate
        {
            get
            {
                return baudRate;
            }
            set
            {
                baudRate = value;
                Changed = true;
            }
        }		

        /// <summary>
        /// The parameterless constructor leaves every enum at its zero value and Time at
        /// DateTime.MinValue, and it does not touch Changed.
        /// </summary>
        public V_CenterSetup()
        {
        }

        private LANGUAGE language;
        private TEMPERATURE_UNIT temperatureUnit;
        private PRESSURE_UNIT pressureUnit;
        private WINDSPEED_UNIT windspeedUnit;
        private DateTime time;
        private byte numberOfRooms;
        private byte outdoorTemperature;
        private byte exhaust;
        private byte unit;
        private byte baudRate;

    /// <summary>
    /// Nothing in this class reads or writes this list.
    /// </summary>
    [NonSerialized ]
        public IList m_list = null;

        /// <summary>
        /// The three steps must stay in this order. storeCurrentValue sees the SerializationInfo
        /// before the helper fills this object, and restoreCurrentValue runs only after the helper
        /// has written its values.
        /// </summary>
        public V_CenterSetup(SerializationInfo info, StreamingContext context) {
      storeCurrentValue(info, context);
      SerializationHelper.deserializeObject(info, this);
      restoreCurrentValue();
    }

        public void GetObjectData(SerializationInfo info, StreamingContext context) 
        { SerializationHelper.serializeObject(info, this); }
    } 
}
