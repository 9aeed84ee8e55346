/*
 * Holds the settings of one scale. ScaleId is limited to 0 to 5 and the notch filter is checked
 * against its enum, while the other configurable values are stored as given. Gain, calibration and
 * scale resolution come from constants, and their setters discard any assignment. Both value
 * constructors set every configurable field through the properties, so the field initializers only
 * survive when the object is built by the deserialization constructor, which hands the data to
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
    /// Version 4.4 with use of new technology 
    /// </summary> 
    [Serializable()] 
    public class ScaleSettings : ISerializable 
    { 
        private int scaleId; 
        private int timeConstant = 5;//Hardcoded fra gammel.. 
        private NOTCH_FILTER notchFilter; 
        private NOMINAL_SENSITIVITY nominalSensitivity = NOMINAL_SENSITIVITY.NS_2mV_V;//Hardcoded fra gammel.. 
        private BRIDGE_VOLTAGE bridgeVoltage = BRIDGE_VOLTAGE.V10;//Hardcoded fra gammel.. 
        private int inputOutputResistance = 350;//Hardcoded fra gammel.. 
        private int numberOfLoadCelles; 

        //New setting in V4.4 with use of new technology 
        private const int gain = 3; 
        /// <summary>
        /// Constants cannot change at run time; the Gain, Calibration and ScaleResolution
        /// properties return them and ignore writes.
        /// </summary>
        private const CALIBRATION calibration = CALIBRATION.INTERNAL_CALIBRATION; 
        private const SCALE_RESOLUTION scaleResolution = SCALE_RESOLUTION.SCALE_RESOLUTION_16_bit; 


        /// <summary>
        /// Database overload: the ints are cast to enums, but only the notch filter is checked, so
        /// an undefined sensitivity or voltage value is stored as it is.
        /// </summary>
        public ScaleSettings(int dbScaleId, 
            int dbTimeConstant, 
            int dbNotchFilter, 
            int dbNominalSensitivity, 
            int dbBridgeVoltage, 
            int dbInputOutputResistance, 
            int dbNumberOfLoadCelles) 
        { 
            // ScaleId is assigned first, so an out-of-range id throws before any other field is
            // set.
            this.ScaleId = dbScaleId; 
            this.TimeConstant = dbTimeConstant; 
            this.NotchFilter = (NOTCH_FILTER)dbNotchFilter; 
            this.NominalSensitivity = (NOMINAL_SENSITIVITY)dbNominalSensitivity; 
            this.BridgeVoltage = (BRIDGE_VOLTAGE)dbBridgeVoltage; 
            this.InputOutputResistance = dbInputOutputResistance; 
            this.NumberOfLoadCelles = dbNumberOfLoadCelles; 
        } 
        public ScaleSettings(int scaleId, 
            int timeConstant, 
            NOTCH_FILTER notchFilter, 
            NOMINAL_SENSITIVITY nominalSensitivity, 
            BRIDGE_VOLTAGE bridgeVoltage, 
            int inputOutputResistance, 
            int numberOfLoadCelles) 
        { 
            this.ScaleId = scaleId; 
            this.TimeConstant = timeConstant; 
            this.NotchFilter = notchFilter; 
            this.NominalSensitivity = nominalSensitivity; 
            this.BridgeVoltage = bridgeVoltage; 
            this.InputOutputResistance = inputOutputResistance; 
            this.NumberOfLoadCelles = numberOfLoadCelles; 
        } 

        #region Properties 
        public int ScaleId 
        { 
            get 
            { 
                // Range is 0 to 5 inclusive: 5 passes and 6 throws, on read as well as on write.
                if ((0 > scaleId) || (scaleId > 5)) 
                    throw new DataValidatingException("\nScaleId property not between 0 and 5.", "ScaleSettings_ScaleId"); 
                return scaleId; 
            } 
            set 
            { 
                if ((0 > value) || (value > 5)) 
                    throw new DataValidatingException("\nScaleId set value not between 0 and 5. Value was " + value + ".", "ScaleSettings_ScaleId"); 
                scaleId = value; 
            } 
        } 

        /// <summary>
        /// No check here, so any int, including zero or a negative value, is accepted.
        /// </summary>
        public int TimeConstant 
        { 
            get 
            { 
                return timeConstant; 
            } 
            set 
            { 
                timeConstant = value; 
            } 
        } 

        public NOTCH_FILTER NotchFilter 
        { 
            get 
            { 
                // An integer cast to NOTCH_FILTER that matches no declared member throws here and
                // in the setter.
                if (!Enum.IsDefined(typeof(NOTCH_FILTER), notchFilter)) 
                    throw new DataValidatingException("\nNotchFilter property not a valid enum.", "ScaleSettings_NotchFilter"); 
                return notchFilter; 
            } 
            set 
            { 
                if (!Enum.IsDefined(typeof(NOTCH_FILTER), value)) 
                    throw new DataValidatingException("\nNotchFilter set value not a valid enum. Value was " + value + ".", "ScaleSettings_NotchFilter"); 
                notchFilter = value; 
            } 
        } 

        /// <summary>
        /// Unlike NotchFilter, this enum is not checked, so any cast integer is kept.
        /// </summary>
        public NOMINAL_SENSITIVITY NominalSensitivity 
        { 
            get 
            { 
                return nominalSensitivity; 
            } 
            set 
            { 
                nominalSensitivity = value; 
            } 
        } 

        public BRIDGE_VOLTAGE BridgeVoltage 
        { 
            get 
            { 
                return bridgeVoltage; 
            } 
            set 
            { 
                bridgeVoltage = value; 
            } 
        } 

        public int InputOutputResistance 
        { 
            get 
            { 
                return inputOutputResistance; 
            } 
            set 
            { 
                inputOutputResistance = value; 
            } 
        } 

        /// <summary>
        /// Stored without a range check, so zero is accepted.
        /// </summary>
        public int NumberOfLoadCelles 
        { 
            get 
            { 
                return numberOfLoadCelles; 
            } 
            set 
            { 
                numberOfLoadCelles = value; 
            } 
        } 

        /// <summary>
        /// Always returns the constant 3; the setter ignores its value.
        /// </summary>
        public int Gain 
        { 
            get 
            { 
                return gain; 
            } 
            set 
            { 

            } 
        } 

        public CALIBRATION Calibration 
        { 
            get 
            { 
                return calibration; 
            } 
            set 
            { 

            } 
        } 

        public SCALE_RESOLUTION ScaleResolution 
        { 
            get 
            { 
                return scaleResolution; 
            } 
            set 
            { 

            } 
        } 
        #endregion // End of Properties 




        #region Deserialization Constructor 

        /// <summary>
        /// Field initializers (time constant 5, resistance 350 and the sensitivity and voltage
        /// defaults) run before SerializationHelper is called.
        /// </summary>
        public ScaleSettings(SerializationInfo info, StreamingContext context) 
        { 
            SerializationHelper.deserializeObject(info, this); 
        } 

        #endregion 

        #region ISerializable Members 

        /// <summary>
        /// Counterpart of the constructor above; both delegate to SerializationHelper, and this
        /// class raises no change notifications.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context) 
        { 
            SerializationHelper.serializeObject(info, this); 
        } 

        #endregion 
    } 
} 
