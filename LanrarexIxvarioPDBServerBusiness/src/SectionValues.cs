/*
 * SectionValues carries one timed reading for a section: its id, its temperature and its water
 * usage. SectionId and Temperature are range-checked both on set and on get, while Time and
 * WaterUsage are stored as given. clone copies the values through the getters, and serialization
 * goes through SerializationHelper.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    using System;
    using System.Runtime.Serialization;

	[ Serializable ]
	public class SectionValues : ISerializable
	{
        public SectionValues()
        {
        }

        /// <summary>
        /// Values are assigned through the setters in this order, so an out-of-range sectionId or
        /// temperature throws DataValidatingException and no instance is returned.
        /// </summary>
        public SectionValues
            (
                int sectionId,
                DateTime time,
                double temperature,
                double waterUsage
            )
        {
            SectionId = sectionId;
            Time =  time;
            Temperature = temperature;
            WaterUsage = waterUsage;
        }

        public int SectionId
        {
            get
            {
                // Only 1 to 99 is accepted. An instance from the parameterless constructor, whose
                // field is still 0, therefore throws here until SectionId is set.
                if(1 > sectionId || sectionId > 99)
                {
                    throw new DataValidatingException("\nSectionId property not 0 or between 1 and 99." ,"SectionValues_SectionId");
                }
                return 
                    sectionId;
            }
            set
            {
                if(1 > value || value > 99)
                {
                    throw new DataValidatingException("\nSectionId set value not 0 or between 1 and 99. Value was " + value + "." ,"SectionValues_SectionId");
                }
                sectionId = value;
            }
        }
        public DateTime Time
        {
            get
            {
                return 
                    time;
            }
            set
            {
                time = value;
            }
        }
        public double Temperature
        {
            get
            {
                // The bounds are inclusive: -50 and 100 pass and 100.5 throws. The default value
                // of 0 is in range.
                if(-50 > temperature || temperature > 100)
                {
                    throw new DataValidatingException("\nTemperature property not 0 or between -50 and 100." ,"SectionValues_Temperature");
                }
                return 
                    temperature;
            }
            set
            {
                if(-50 > value || value > 100)
                {
                    throw new DataValidatingException("\nTemperature set value not 0 or between -50 and 100. Value was " + value + "." ,"SectionValues_Temperature");
                }
                temperature = value;
            }
        }
        public double WaterUsage
        {
            get
            {
                return 
                    waterUsage;
            }
            // Any double is accepted here, negative values included.
            set
            {
                waterUsage = value;
            }
        }
    
        /// <summary>
        /// SectionId is read through its getter, so cloning a default-constructed instance throws.
        /// </summary>
        public SectionValues clone()
        {
            return new SectionValues(SectionId,Time,Temperature,WaterUsage);
        }

        //
        // Custom serialization
        //
        private int sectionId;
        private DateTime time; 
        private double temperature;
        private double waterUsage;

        public SectionValues(SerializationInfo info, StreamingContext context)
        { SerializationHelper.deserializeObject(info, this); }
		public void GetObjectData(SerializationInfo info, StreamingContext context) 
        { SerializationHelper.serializeObject(info, this); }

	}
}
