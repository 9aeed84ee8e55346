using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Settings for one delivery plant: speed, minimum run values and a display name. Unlike the
    /// program steps, it does not declare ISerializable.
    /// </summary>
    [Serializable]
    public class DF_DeliveryPlant
    {
        // Private member variables
        private int id;
        private int speedInDiscPrMin;
        private int minimumSpeedInDisc;
        private int minimumSpeedInSec;
        /// <summary>
        /// Starts as an empty string rather than null, so a plant built with the parameterless
        /// constructor has a non-null Name.
        /// </summary>
        private string name = "";

        /**
         * Default constructor
         * This is used by serializable to create a object at run time
         */
        public DF_DeliveryPlant() { }

        /**
         * This constructor is used by the local machine to create a DF_DeliveryPlant 
         * opject with the specified values.
         */
        public DF_DeliveryPlant(int id, int speedInDiscPrMin, string name, int minimumSpeedInDisc, int minimumSpeedInSec)
        {
            Id = id;
            SpeedInDiscPrMin = speedInDiscPrMin;
            Name = name;
            MinimumSpeedInDisc = minimumSpeedInDisc;
            MinimumSpeedInSec = minimumSpeedInSec;
        }

        #region Getter/Setter methods

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int SpeedInDiscPrMin
        {
            get { return speedInDiscPrMin; }
            set { speedInDiscPrMin = value; }
        }

        public int MinimumSpeedInDisc
        {
            get { return minimumSpeedInDisc; }
            set { minimumSpeedInDisc = value; }

        }


        public int MinimumSpeedInSec
        {
            get { return minimumSpeedInSec; }
            set { minimumSpeedInSec = value; }

        }

        #endregion

        #region SERIALIZATION
        //Deserialization constructor
        public DF_DeliveryPlant(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            //Get the values from info and assign them to the appropriate properties
            SerializationHelper.deserializeObject(info, this);
        }

        //Serialization function.
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Same shared helper the program steps use, so the field names it writes must match
            // what the deserialization constructor reads back.
            SerializationHelper.serializeObject(info, this);
        }

        #endregion

        /// <summary>
        /// Copies through the full constructor; the returned object shares the Name string
        /// reference, which is fine because strings are immutable.
        /// </summary>
        public DF_DeliveryPlant clone()
        {
            return new DF_DeliveryPlant(Id, SpeedInDiscPrMin, Name, MinimumSpeedInDisc, MinimumSpeedInSec);
        }
    }
}
