/*
 * Holds one system setting: an id from the LIQUID_SYSTEM_SETTINGS enum, three numeric values and a
 * free-form name. The Id and numeric properties check their values on both set and get and throw
 * DataValidatingException for an undefined enum member or a negative number. The constructors
 * assign through these setters, so bad database values fail during construction. Binary
 * serialization is handed to SerializationHelper, through the ISerializable constructor on the way
 * in and GetObjectData on the way out.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class SystemSettings : ISerializable
	{
        /// <summary>
        /// The fields keep their defaults (id 0, numbers 0, name ""), so reading Id throws unless 0
        /// is a defined member of the enum.
        /// </summary>
        public SystemSettings()
        {
        }

        /// <summary>
        /// Converts/typecasts values explicitly provided from DB layer
        /// </summary>
        public SystemSettings(int dbId, int dbValue1,
            long dbLongValue, double dbDoubleValue)
        {
            // The cast itself does no range check; the Id setter catches it, so a dbId with no
            // matching enum member throws here.
            Id = (LIQUID_SYSTEM_SETTINGS)dbId;
            Value1 = dbValue1;
            LongValue = dbLongValue;
            DoubleValue = dbDoubleValue;
        }

        public SystemSettings(LIQUID_SYSTEM_SETTINGS dbId, int dbValue1,
            long dbLongValue, double dbDoubleValue)
        {
            Id = dbId;
            Value1 = dbValue1;
            LongValue = dbLongValue;
            DoubleValue = dbDoubleValue;
        }

        // Properties

        /// check that the value is inbounds of enum type
        public LIQUID_SYSTEM_SETTINGS Id
        {
            get
            {
                // Checked again on read, so an id that reached the field without passing the
                // setter still fails here.
                if (!Enum.IsDefined(typeof(LIQUID_SYSTEM_SETTINGS), id))
                {
                    throw new DataValidatingException("\nId property not a valid enum. ", "SystemSettings_Id");
                }

                return id;
            }
            set 
            {
                if (!Enum.IsDefined(typeof(LIQUID_SYSTEM_SETTINGS), value))
                {
                    throw new DataValidatingException("\nId set value not a valid enum. Value was " + value + ".", "SystemSettings_Id");
                }

                id = value;
            }
        }

        /// check that value is noneg
        public int Value1
        {
            get
            {
                // Zero is allowed; only values below 0 throw.
                if (value1 < 0)
                {
                    throw new DataValidatingException("\nValue1 property less than 0.", "SystemSettings_Value1");
                }

                return value1;
            }
            set
            {
                if (value < 0)
                {
                    throw new DataValidatingException("\nValue1 set value less than 0. Value was " + value + ".", "SystemSettings_Value1");
                }

                value1 = value;
            }
        }

        /// check that value is noneg
        public long LongValue
        {
            get
            {
                if (longValue < 0)
                {
                    throw new DataValidatingException("\nLongValue property less than 0.", "SystemSettings_LongValue");
                }

                return longValue;
            }
            set
            {
                if (value < 0)
                {
                    throw new DataValidatingException("\nLongValue set value less than 0. Value was " + value + ".", "SystemSettings_LongValue");
                }

                longValue = value;
            }
        }

        /// check that value is noneg
        public double DoubleValue
        {
            get
            {
                if (doubleValue < 0)
                {
                    throw new DataValidatingException("\nDoubleValue property less than 0.", "SystemSettings_DoubleValue");
                }

                return doubleValue;
            }
            set
            {
                // NaN compares false with 0, so a NaN value passes this check.
                if (value < 0)
                {
                    throw new DataValidatingException("\nDoubleValue set value less than 0. Value was " + value + ".", "SystemSettings_DoubleValue");
                }

                doubleValue = value;
            }
        }

       

        /// don't care about anything  related to these attributes
        public String Name
        {
            get
            {
                // No check is made here, so null can be stored even though the field starts as "".
                return name;
            }

            set
            {
                name = value;
            }
        }

        // methods
        /// just create a deep copy, don't care that it's the same as every other entity 
        /// since so easy to do here
        public SystemSettings clone()
        { 
            // The values are read through the getters, so cloning an instance with invalid field
            // data throws. Name is not passed on, so the clone's Name is "".
            return new SystemSettings(Id, Value1, LongValue, DoubleValue);
        }

        /// WARNING - this is only for serialization (required by ISerializable) and Remoting (implied)
        /// use the full prop constructor for easier XML (de)ser, etc
        public SystemSettings (SerializationInfo info, StreamingContext context)
        {
            // Field initializers run before this body, so name is already "" when
            // SerializationHelper fills the object.
            SerializationHelper.deserializeObject (info, this); 
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Pairs with the deserializing constructor above; both hand the whole object to
            // SerializationHelper.
            SerializationHelper.serializeObject (info, this); 
        }

        // attributes
        private LIQUID_SYSTEM_SETTINGS id;
        /// <summary>
        /// Stays 0 until set; the getter accepts 0.
        /// </summary>
        private int value1;
        private long longValue;
        private double doubleValue;
        /// <summary>
        /// Starts as "" so that a new instance reports an empty Name rather than null.
        /// </summary>
        private String name = "";
	}
}
