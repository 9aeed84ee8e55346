/*
 * Holds one point of a throttle valve table: an Id from 1 to 10, a FlowRate from 0 to 9.9 and a
 * THROTTLE_VALVE value that must be a declared enum member. Every property checks its range in
 * both getter and setter and throws DataValidatingException. As a result, clone and ToString,
 * which read through the getters, throw on invalid state. Serialization goes through
 * SerializationHelper.
 */
using System; 
using System.Runtime.Serialization; 
using System.Reflection; 
using System.Windows.Forms; 
using System.Xml.Schema; 

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities 
{ 
    /// <summary> 
    /// Version 4.0 
    /// </summary> 

    [Serializable()] 
    public class ThrottleValveTablePoint : ISerializable 
    { 
        /// <summary>
        /// Defaults to 0, which is below Id's minimum of 1, so reading Id before it is assigned
        /// throws.
        /// </summary>
        private int id; 
        private double flowRate; 
        private THROTTLE_VALVE throttleValve; 


        /// <summary>
        /// Database overload; the int is cast to THROTTLE_VALVE and rejected by the setter if no
        /// member has that value.
        /// </summary>
        public ThrottleValveTablePoint(int dbId, 
            double dbFlowRate, 
            int dbThrottleValve) 
        { 
            this.Id = dbId; 
            this.FlowRate = dbFlowRate; 
            this.ThrottleValve = (THROTTLE_VALVE)dbThrottleValve; 

        } 

        public ThrottleValveTablePoint(int dbId, 
            double dbFlowRate, 
            THROTTLE_VALVE dbThrottleValve) 
        { 
            this.Id = dbId; 
            this.FlowRate = dbFlowRate; 
            this.ThrottleValve = dbThrottleValve; 

        } 
        #region Properties 


        public int Id 
        { 
            get 
            { 
                // Range is 1 to 10 inclusive: 1 and 10 pass, 0 and 11 throw.
                if ((1 > id) || (id > 10)) 
                    throw new DataValidatingException("\nId property not between 1 and 10.", "ThrottleValveTablePoint_Id"); 
                return id; 
            } 
            set 
            { 
                if ((1 > value) || (value > 10)) 
                    throw new DataValidatingException("\nId set value not between 1 and 10. Value was " + value + ".", "ThrottleValveTablePoint_Id"); 
                id = value; 
            } 
        } 

        public double FlowRate 
        { 
            get 
            { 
                // The upper bound is inclusive: 9.9 passes, 9.91 throws.
                if ((0 > flowRate) || (flowRate > 9.9)) 
                    throw new DataValidatingException("\nFlowRate property not between 0 and 9,9.", "ThrottleValveTablePoint_FlowRate"); 
                return flowRate; 
            } 
            set 
            { 
                if ((0 > value) || (value > 9.9)) 
                    throw new DataValidatingException("\nFlowRate set value not between 0 and 9,9. Value was " + value + ".", "ThrottleValveTablePoint_FlowRate"); 
                flowRate = value; 
            } 
        } 

        public THROTTLE_VALVE ThrottleValve 
        { 
            get 
            { 
                if (!Enum.IsDefined(typeof(THROTTLE_VALVE), throttleValve)) 
                    throw new DataValidatingException("\nThrottleValve property not a valid enum.", "ThrottleValveTablePoint_ThrottleValve"); 
                return throttleValve; 
            } 
            set 
            { 
                if (!Enum.IsDefined(typeof(THROTTLE_VALVE), value)) 
                    throw new DataValidatingException("\nThrottleValve set value not a valid enum. Value was " + value + ".", "ThrottleValveTablePoint_ThrottleValve"); 
                throttleValve = value; 
            } 
        } 
        #endregion // End of Properties 


        /// <summary>
        /// Builds a new instance through the enum overload, so the copy is validated again as it is
        /// built.
        /// </summary>
        public ThrottleValveTablePoint clone() 
        { 
            return new ThrottleValveTablePoint( 
            this.Id, 
            this.FlowRate, 
            this.ThrottleValve 
            ); 
        } 
        public override string ToString() 
        { 
            // The double is formatted with the current culture, so a FlowRate of 2.5 may appear as
            // 2,5.
            return "ThrottleValveTablePoint values are: " + 
                "Id = " + this.Id + ", " + 
                "FlowRate = " + this.FlowRate + ", " + 
                "ThrottleValve = " + this.ThrottleValve; 
        } 





        #region Deserialization Constructor 
        /// <summary>
        /// Field defaults, including id 0, are in place when the helper is called.
        /// </summary>
        public ThrottleValveTablePoint(SerializationInfo info, StreamingContext context) 
        { 
            SerializationHelper.deserializeObject(info, this); 
        } 

        #endregion 

        #region ISerializable Members 

        public void GetObjectData(SerializationInfo info, StreamingContext context) 
        { 
            SerializationHelper.serializeObject(info, this); 
        } 

        #endregion 
    } 
} 
