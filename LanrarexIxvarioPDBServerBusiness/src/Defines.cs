/*
 * Holds numeric logical ids for plant input and output signals as compile-time constants, grouped
 * into four bands of ten thousand: digital out 10000 to 19999, digital in 20000 to 29999, analog
 * out 30000 to 39999 and analog in 40000 to 49999. The named device constants sit inside those
 * bands, mostly in blocks of one hundred, and a few small step constants sit beside them. A lazily
 * created, lock-guarded singleton hands out one shared object, and the serialization members pass
 * both directions to SerializationHelper. Const values are copied into the code that uses them at
 * compile time, so changing a number here needs every dependent assembly rebuilt.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a BusinessEntity class containing all the defines used
    /// in the polarDBMSProcess.
    /// </summary>
    public class Defines : ISerializable
    {
        /// <summary>
        /// Set on the first read of Instance and kept for the life of the process; the private
        /// constructor stops other code from making more through new.
        /// </summary>
        private static Defines instance = null;
        /// <summary>
        /// Guards both the null test and the assignment in Instance, so two threads reading it at
        /// the same moment cannot each create an object.
        /// </summary>
        static object syncObject = new object();

        /// <summary>
        /// Cycle for scale to flush output table and insert new analog-input values, if applicable
        /// </summary>
        public const int SCALEPOLLINTERVAL = 25;

        /// <summary>
        /// Lower bound of the digital output band; the leading digit of an id tells its band, so
        /// 13026 below is a digital output because it lies between this value and DIGITALOUTLAST.
        /// </summary>
        public const int DIGITALOUTOFFSET = 10000;

        /// <summary>
        /// Inclusive upper bound, which gives the band 10000 ids.
        /// </summary>
        public const int DIGITALOUTLAST = 19999;

        /// <summary>
        /// First digital out signal after all scale processes
        /// </summary>
        public const int SCALEACTIVEOUTOFFSET = 13026;

        /// <summary>
        /// When water intake and scales get filled through the same valve define the offset, normally the same as SCALEACTIVEOUTOFFSET
        /// </summary>
        public const int INTAKE_VALVE_OVER_SCALE_OFFSET = 13029;

        /// <summary>
        /// Digital inputs start here; for example 26401 lies between this value and DIGITALINLAST,
        /// so it is a digital input.
        /// </summary>
        public const int DIGITALINOFFSET = 20000;

        public const int DIGITALINLAST = 29999;

        /// <summary>
        /// Together with SECTIONWATERUSAGEINLAST this spans 21101 to 21199 inclusive, which is 99
        /// ids inside the digital input band.
        /// </summary>
        public const int SECTIONWATERUSAGEINOFFSET = 21101;

        public const int SECTIONWATERUSAGEINLAST = 21199;

        public const int TANK_BOTTOM_SENSOR_LOGICALID_OFFSET = 23008;

        public const int TANK_TOP_SENSOR_LOGICALID_OFFSET = 23009;

        /// <summary>
        /// With ANALOGOUTLAST this bounds 30000 to 39999, where the feed hopper analog outputs at
        /// 34401 and above fall.
        /// </summary>
        public const int ANALOGOUTOFFSET = 30000;

        public const int ANALOGOUTLAST = 39999;

        /// <summary>
        /// With ANALOGINLAST this bounds 40000 to 49999, which holds the scale ids at 43001 and
        /// 43003 and the section temperature id at 41101.
        /// </summary>
        public const int ANALOGINOFFSET = 40000;

        public const int ANALOGINLAST = 49999;

        public const int SCALEWEIGHINGSIGNALOFFSET = 43001;

        public const int SCALEPHINOFFSET = 43003;

        public const int SECTIONTEMPERATUREINOFFSET = 41101;


        public const int JUMPTONEXTSECTIONDIGITALOUT = 1;

        public const int JUMPTONEXTSECTIONDIGITALIN = 1;

        public const int JUMPTONEXTSECTIONSILODIGITALIN = 1;

        public const int JUMPTONEXTPENDIGITALIN = 100;

        /// <summary>
        /// Step sizes here are either 1 or 100; as a worked case, SCALEWEIGHINGSIGNALOFFSET 43001
        /// plus this 100 is 43101, still inside the analog input band.
        /// </summary>
        public const int JUMPTONEXTSCALEANALOGIN = 100;

        public const int JUMPTONEXTSECTIONANALOGIN = 1;


        /// <summary>
        /// Same value, 14000, as DF_DELIVERYPLANT_ONE_ACTIVATE_POWERLINE_DRIVE_UNIT_DIGITAL_OUT, so
        /// a switch on these constants cannot use both as case labels.
        /// </summary>
        public const int MP_TRANSPORT_EQUIPMENT_DIGITAL_OUT = 14000;

        //24000-24599 MP Transport
        public const int MP_TRANSPORT_EQUIPMENT_REVOLUTION_GUARD_DIGITAL_IN = 24000;

        /// <summary>
        /// Same value, 24600, as DF_DELIVERYPLANT_TWO_OUTLET_OPEN_FEEDBACK_DIGITAL_IN; likewise the
        /// revolution guard above shares 24000 with
        /// DF_DELIVERYPLANT_ONE_BROKEN_CHAIN_SWITCH_DIGITAL_IN.
        /// </summary>
        public const int MP_TRANSPORT_EQUIPMENT_THERMAL_DROP_DIGITAL_IN = 24600;


        //11800 DF Section
        public const int DF_SECTION_LIGHT_DIGITAL_OUT = 11800;


        //13020 SR Section
        public const int BOTTOM_BAMPER_OPEN = 13020;


        //13031 Two Way Destributor
        public const int SET_TWO_WAY_DISTRIBUTOR_TO_POSITION_1 = 13031;

        /// <summary>
        /// Follows position 1 at 13031; the matching reporting inputs, 23031 and 23032, are exactly
        /// ten thousand higher in the digital input band.
        /// </summary>
        public const int SET_TWO_WAY_DISTRIBUTOR_TO_POSITION_2 = 13032;

        //14000-14999 DF Deliveryplant One
        public const int DF_DELIVERYPLANT_ONE_ACTIVATE_POWERLINE_DRIVE_UNIT_DIGITAL_OUT = 14000;

        public const int DF_DELIVERYPLANT_ONE_OUTLET_DIGITAL_OUT = 14100;

        //14500-14999 DF Deliveryplant Two
        public const int DF_DELIVERYPLANT_TWO_ACTIVATE_POWERLINE_DRIVE_UNIT_DIGITAL_OUT = 14500;

        public const int DF_DELIVERYPLANT_TWO_OUTLET_DIGITAL_OUT = 14600;
        
        //15000-15699 DF Mix Silo of Deliveryplant one and two
        public const int DF_MIXSILO_RETURN_OUTLET_DELIVERYPLANT_ONE_DIGITAL_OUT = 15000;

        public const int DF_MIXSILO_RETURN_OUTLET_DELIVERYPLANT_TWO_DIGITAL_OUT = 15200;


        public const int DF_FEEDHOPPER_DELIVERYPLANT_ONE_ACTIVATE_PRIMARY_DIGITAL_OUT = 15400;

        public const int DF_FEEDHOPPER_DELIVERYPLANT_TWO_ACTIVATE_PRIMARY_DIGITAL_OUT = 15500;

        public const int DF_FEEDHOPPER_DELIVERYPLANT_ONE_ACTIVATE_SECONDARY_DIGITAL_OUT = 15600;

        public const int DF_FEEDHOPPER_DELIVERYPLANT_TWO_ACTIVATE_SECONDARY_DIGITAL_OUT = 15700;

        public const int DF_SECTION_FORWARD_POWERLINE_DRIVE_UNIT_DIGITAL_OUT = 16000;
        /// <summary>
        /// One above the drive unit constant before it; the same base-plus-one pairing holds for
        /// 16101, 16901, 25801, 25901, 26001, 26401, 26501, 26601, 26801 and 26901.
        /// </summary>
        public const int SECTION_RUN_LEFT = 16001;

        public const int DF_SECTION_BACKWARD_POWERLINE_DRIVE_UNIT_DIGITAL_OUT = 16100;
        public const int SECTION_RUN_RIGHT = 16101;

        public const int DF_SECTION_SECTIONSILO_OUTLET_DIGITAL_OUT = 16200;

        public const int DF_SECTION_FEEDHOPPER_DIGITAL_OUT = 16900;
        public const int SECTION_FEED_HOPPER = 16901;

        /// <summary>
        /// Declared after 16900 but its value lies between 16200 and 16900, so the blocks are not
        /// in source order by value.
        /// </summary>
        public const int DF_SECTIONSILO_RETURN_OUTLET_DIGITAL_OUT = 16300;


        //Water Alarm
        public const int DF_THERMAL_DROP_INTAKE_OF_COMPONENT = 22000;
        public const int DF_THERMAL_DROP_PREPERATION_OF_COMPONENT = 22100;
        public const int DF_THERMAL_DROP_COFUNCTIONING_EQUIPMENT = 22200;
        
        public const int DF_MIXSILO_ALARM_LIMIT_DIGITAL_IN = 22300;
        public const int DF_MIXSILO_FULL_SENSOR_DIGITAL_IN = 22400;

        public const int DF_INTAKE_OUTLET_CLOSED = 22500;

    
        /// <summary>
        /// Tank, air pressure, agitator and mill alarm inputs use 23001 to 23006, just below the
        /// tank sensor ids 23008 and 23009.
        /// </summary>
        public const int DF_EXTERNAL_ERROR_TANK_1 = 23001;

        public const int DF_AIRPRESSURE_TO_LOW = 23002;

        public const int DF_THERMAL_DROP_TANK_1 = 23003;

        public const int DF_THERMAL_DROP_AGITATOR = 23004;

        public const int DF_THERMAL_DROP_MILL = 23006;

        public const int TWO_WAY_DISTRUBTOR_POSITION_1_REPORTING_UNIT = 23031;
        public const int TWO_WAY_DISTRUBTOR_POSITION_2_REPORTING_UNIT = 23032;

        public const int BUFFERCONTAINER_EMPTY_SENSOR_FOR_DELIVERYPLANT_1 = 23033;
        public const int BUFFERCONTAINER_EMPTY_SENSOR_FOR_DELIVERYPLANT_2 = 23034;


        //24000-24699 DF Deliveryplant One and Two
        public const int DF_DELIVERYPLANT_ONE_BROKEN_CHAIN_SWITCH_DIGITAL_IN = 24000;

        public const int DF_DELIVERYPLANT_ONE_REVOLUTION_GUARD_DIGITAL_IN = 24020;

        public const int DF_DELIVERYPLANT_ONE_THERMAL_DROP_DIGITAL_IN = 24040;

        public const int DF_DELIVERYPLANT_ONE_OUTLET_OPEN_FEEDBACK_DIGITAL_IN = 24100;

        public const int DF_DELIVERYPLANT_ONE_OUTLET_CLOSED_FEEDBACK_DIGITAL_IN = 24200;

        /// <summary>
        /// Pulse counter, feed hopper errors and disc counters take 24401 to 24405; deliveryplant
        /// two repeats every id of this group five hundred higher, for example 24020 becomes 24520
        /// and 24401 becomes 24901.
        /// </summary>
        public const int DF_DELIVERYPLANT_ONE_PULSE_COUNTER_DIGITAL_IN = 24401;

        public const int DF_DELIVERYPLANT_ONE_PRIMARY_FEEDHOPPER_ERROR_DIGITAL_IN = 24402;

        public const int DF_DELIVERYPLANT_ONE_SECONDARY_FEEDHOPPER_ERROR_DIGITAL_IN = 24403;
        
        public const int DF_DELIVERYPLANT_ONE_PRIMARY_FEEDHOPPER_DISC_COUNTER_DIGITAL_IN = 24404;
        
        public const int DF_DELIVERYPLANT_ONE_SECONDARY_FEEDHOPPER_DISC_COUNTER_DIGITAL_IN = 24405;

        public const int DF_DELIVERYPLANT_TWO_BROKEN_CHAIN_SWITCH_DIGITAL_IN = 24500;

        public const int DF_DELIVERYPLANT_TWO_REVOLUTION_GUARD_DIGITAL_IN = 24520;

        public const int DF_DELIVERYPLANT_TWO_THERMAL_DROP_DIGITAL_IN = 24540;

        public const int DF_DELIVERYPLANT_TWO_OUTLET_OPEN_FEEDBACK_DIGITAL_IN = 24600;

        public const int DF_DELIVERYPLANT_TWO_OUTLET_CLOSED_FEEDBACK_DIGITAL_IN = 24700;

        public const int DF_DELIVERYPLANT_TWO_PULSE_COUNTER_DIGITAL_IN = 24901;

        public const int DF_DELIVERYPLANT_TWO_PRIMARY_FEEDHOPPER_ERROR_DIGITAL_IN = 24902;

        public const int DF_DELIVERYPLANT_TWO_SECONDARY_FEEDHOPPER_ERROR_DIGITAL_IN = 24903;
        
        public const int DF_DELIVERYPLANT_TWO_PRIMARY_FEEDHOPPER_DISC_COUNTER_DIGITAL_IN = 24904;
        
        public const int DF_DELIVERYPLANT_TWO_SECONDARY_FEEDHOPPER_DISC_COUNTER_DIGITAL_IN = 24905;

        //25000-25999 DF
        public const int DF_MIXSILO_RETURN_OUTLET_OPEN_DELIVERYPLANT_ONE_DIGITAL_IN = 25000;

        public const int DF_MIXSILO_RETURN_OUTLET_CLOSED_DELIVERYPLANT_ONE_DIGITAL_IN = 25100;
        
        public const int DF_MIXSILO_RETURN_OUTLET_OPEN_DELIVERYPLANT_TWO_DIGITAL_IN = 25200;
        
        public const int DF_MIXSILO_RETURN_OUTLET_CLOSED_DELIVERYPLANT_TWO_DIGITAL_IN = 25300;
        
        public const int DF_MIXSILO_ONE_FEEDHOPPER_ERROR = 25400;
        
        public const int DF_MIXSILO_TWO_FEEDHOPPER_ERROR = 25500;

        public const int DF_MIXSILO_EMPTY_SENSOR_DIGITAL_IN = 25600;



        public const int DF_SECTION_BROKEN_CHAIN_SWITCH_DIGITAL_IN = 25800;
        public const int SECTION_CHAIN_BROKEN = 25801;

        public const int DF_SECTION_REVOLUTION_GUARD_DIGITAL_IN = 25900;
        public const int SECTION_ROUNDTURN_WATCH = 25901;

        public const int DF_SECTION_THERMAL_DROP_DIGITAL_IN = 26000;
        //Distributor Thermal Drop
        public const int SECTION_DISTRIBUTOR_THERMAL_DROP = 26001;

        public const int DF_SECTION_OVERFLOW_SENSOR_DIGITAL_IN = 26100;

        public const int DF_SECTION_SECTIONSILO_OUTLET_OPEN_DIGITAL_IN = 26200;

        public const int DF_SECTION_SECTIONSILO_OUTLET_CLOSED_DIGITAL_IN = 26300;

        public const int DF_SECTIONSILO_TOP_SENSOR_DIGITAL_IN = 26400;
        public const int SECTIONSILO_FULL_SENSOR_OFFSET = 26401;//full sensor

        public const int DF_SECTIONSILO_MIDDLE_SENSOR_DIGITAL_IN = 26500;
        public const int SECTIONSILO_LEVEL_SENSOR_OFFSET = 26501;//level sensor

        public const int DF_SECTIONSILO_BOTTOM_SENSOR_DIGITAL_IN = 26600;
        public const int SECTIONSILO_EMPTY_SENSOR_OFFSET = 26601;//empty sensor

        public const int DF_SECTION_FORWARD_FULL_DIGITAL_IN = 26700;
        /// <summary>
        /// Holds the same value, 26700, as DF_SECTION_FORWARD_FULL_DIGITAL_IN, unlike the
        /// neighbouring pairs where the second constant is one higher than the first.
        /// </summary>
        public const int SECTION_EMPTY_SENSOR_OFFSET = 26700;//Section Empty

        public const int DF_SECTION_BACKWARD_FULL_DIGITAL_IN = 26800;
        public const int SECTION_FULL_SENSOR_OFFSET = 26801;//Section Full 

        public const int DF_SECTION_FEEDHOPPER_ERROR_DIGITAL_IN = 26900;
        public const int SECTION_FEEDHOPPER_ERROR = 26901;

        public const int DF_SECTIONSILO_RETURN_OUTLET_OPEN_DIGITAL_IN = 27000;

        public const int DF_SECTIONSILO_RETURN_OUTLET_CLOSED_DIGITAL_IN = 27100;


        //34000-34999
        public const int DF_DELIVERYPLANT_ONE_PRIMARY_FEEDHOPPER_ANALOG_OUT = 34401;

        /// <summary>
        /// The analog feed hopper outputs follow the same five-hundred gap: 34401 and 34402 for
        /// deliveryplant one, 34901 and 34902 for deliveryplant two.
        /// </summary>
        public const int DF_DELIVERYPLANT_ONE_SECONDARY_FEEDHOPPER_ANALOG_OUT = 34402;

        public const int DF_DELIVERYPLANT_TWO_PRIMARY_FEEDHOPPER_ANALOG_OUT = 34901;

        public const int DF_DELIVERYPLANT_TWO_SECONDARY_FEEDHOPPER_ANALOG_OUT = 34902;


        /// <summary>
        /// Get instance of Defines BusinessEntity and if needed creates a new one.
        /// </summary>
        public static Defines Instance
        {
            get
            {
                // The lock is taken on every read, not only on first creation; holding it across
                // both the null test and the assignment is what keeps the instance single.
                lock(syncObject)
                {
                    if(instance != null)
                    {
                        return instance;
                    }
                    // Reached only on the first read, while the lock is still held.
                    instance = new Defines();
                    return instance;
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        private Defines()
        {
        }

        #region ISerializable Members

        /// <summary>
        /// Constructor for Serialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public Defines(SerializationInfo info, StreamingContext context)
        {
            // Fills this object through SerializationHelper; an object built this way is separate
            // from the one held in instance, so Instance does not return it.
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// Serializes Defines.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes this object's data through SerializationHelper; the constants are static, so
            // they belong to no single object.
            SerializationHelper.serializeObject(info, this);
        }

        #endregion
    }
}
