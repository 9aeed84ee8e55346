/*
 * Enumerations of I/O and device settings. Several fix explicit integer values, so converting
 * stored integers to and from these types relies on those numbers staying unchanged.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	//added in SE400
	public enum ANALOGINMODE { VOLTAGE, POWER, Default, UNKNOWN }

	/// <summary>
	/// Same names and values as ANALOG_OUTPUT_TYPE, so an integer cast converts between the two
	/// without changing meaning; for example, RECIRCULATION is 9 in both.
	/// </summary>
	public enum IO_OUTPUTTYPE {NONE=0, VARIABLE_HEAT=1, OUTLET_DUMPER=2, INLET_DUMPER=3, EXTRA_FUNCTION_1=4,
								     EXTRA_FUNCTION_2=5, EXTRA_FUNCTION_3=6, EXTRA_FUNCTION_4=7, EXTRA_FUNCTION_5=8, RECIRCULATION=9, TRIAC=10};

	//added in SE400
	public enum ANALOG_OUTPUT_TYPE {NONE=0, VARIABLE_HEAT=1, OUTLET_DUMPER=2, INLET_DUMPER=3, EXTRA_FUNCTION_1=4,
								     EXTRA_FUNCTION_2=5, EXTRA_FUNCTION_3=6, EXTRA_FUNCTION_4=7, EXTRA_FUNCTION_5=8, RECIRCULATION=9, TRIAC=10};

	//added in SE400
	public enum AUGER_TYPE {AUGER=0, REDLER=1, TRANSPORT_LINE=2, ELEVATOR=3, DEFAULT4=4, DEFAULT5=5, DEFAULT6=6, DEFAULT7=7, DEFAULT8=8, DEFAULT9=9, DEFAULT10=10};

    /// <summary>
    /// Implicit values: NONE is 0 and each RELAY_n is n, e.g. RELAY_3 is 3.
    /// </summary>
    public enum AUX    {  NONE,
                      RELAY_1,
                      RELAY_2,
                      RELAY_3,
                      RELAY_4,
                      RELAY_5,
                      RELAY_6
                   };

	//added in SE400
	public enum BAUD_RATE {BAUD_1200=1200, BAUD_2400=2400, BAUD_4800=4800, BAUD_9600=9600, BAUD_19200=19200, BAUD_38400=38400};
	public enum ANALOG_INPUT {NONE, POTENTIOMETER, PRESSURE}
	public enum ANALOG_INPUT_TEMPERATURE{NONE, IN, OUT, CLIMATE_2_ZONE}
	public enum ANALOG_INPUT_HUMIDITY{NONE, SET}
	public enum BRIDGE_VOLTAGE {V5=0, V10=1};
	public enum CALIBRATION {NORMAL=0, INTERNAL_CALIBRATION = 1}
	/// <summary>
	/// NONE is an alias of STOP, both 0, so the two compare equal and ToString on a value of 0 may
	/// return either name.
	/// </summary>
	public enum AgitatorSpeed { STOP = 0, LOW = 1, MIDDLE = 2,HIGH = 3, NotSpesified = 4, Undefined = 5, NONE = STOP /* Agitator.getDigitalSpeed reports a stopped agitator as STOP */ }
}
