/*
 * Describes one tank-emptying step. It names which flow valve (0 to 99) and which feed valve (0 to
 * 999) to empty through, the quantity to empty and the acceptable quantity in kilograms (each 0 to
 * 99999.999), the pump direction, the emptying method, and the feed pump speed both as a
 * FEED_PUMP_SPEED member and as an analog value from 0 to 100. Every constructor assigns through
 * the checking properties, so the first out-of-range argument stops construction with
 * DataValidatingException. The getters repeat the checks, which means clone, reading through them,
 * refuses to copy an invalid line. Serialization in both directions is handed to
 * SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class TankEmptying : ProgramLine, ISerializable
    {
        /// <summary>
        /// Every initial value passes the getters' checks: 0 is within each numeric range, and each
        /// enum default is a declared member.
        /// </summary>
        private int emptyThroughFlowValve = 0;
        private int emptyThroughFeedValve = 0;
        private double acceptableQuantityInKg = 0.0;
        private double quantityToBeEmptiedInKg = 0.0;
        private PUMP_DIRECTION pumpDirection = PUMP_DIRECTION.BYPASS;
        private EMPTYING_METHOD emptyingMethod = EMPTYING_METHOD.AMOUNT;
        private FEED_PUMP_SPEED digitalFeedPumpSpeed = FEED_PUMP_SPEED.MIDDLE;
        /// <summary>
        /// The analog speed is stored alongside digitalFeedPumpSpeed; this class keeps both and
        /// never derives one from the other.
        /// </summary>
        private int analogFeedPumpSpeed = 0;

        public TankEmptying()
        { }

        /// <summary>
        /// This is the raw-integer form, and its five enum-typed arguments are cast from int. The
        /// pump direction, emptying method and digital feed pump speed are then checked by
        /// Enum.IsDefined in their setters, so a pump direction number that names no member throws
        /// at that assignment.
        /// </summary>
        public TankEmptying(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed,
             int fK_ProgramProcess_Number, int isActive, int emptyThroughFlowValve, int emptyThroughFeedValve, double acceptableQuantityInKg,
            double quantityToBeEmptiedInKg, int pumpDirection, int emptyingMethod, int digitalFeedPumpSpeed, int analogFeedPumpSpeed)
        {
            this.Id = id;
            this.Type = (ProgramLineType)type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = (AgitatorSpeed)digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
            // The class-specific values are set after the base members, in declaration order, so a
            // bad emptyThroughFlowValve stops construction before any later value is checked.
            this.EmptyThroughFlowValve = emptyThroughFlowValve;
            this.EmptyThroughFeedValve = emptyThroughFeedValve;
            // Each quantity is compared only with the fixed bounds and not with the other
            // quantity, so an acceptable quantity larger than the quantity to be emptied is
            // accepted.
            this.AcceptableQuantityInKg = acceptableQuantityInKg;
            this.QuantityToBeEmptiedInKg = quantityToBeEmptiedInKg;
            this.PumpDirection = (PUMP_DIRECTION)pumpDirection;
            this.EmptyingMethod = (EMPTYING_METHOD)emptyingMethod;
            this.DigitalFeedPumpSpeed = (FEED_PUMP_SPEED)digitalFeedPumpSpeed;
            this.AnalogFeedPumpSpeed = analogFeedPumpSpeed;
        }
        
		public TankEmptying(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed,
             int fK_ProgramProcess_Number, int isActive, int emptyThroughFlowValve, int emptyThroughFeedValve, double acceptableQuantityInKg,
            double quantityToBeEmptiedInKg, PUMP_DIRECTION pumpDirection, EMPTYING_METHOD emptyingMethod, FEED_PUMP_SPEED digitalFeedPumpSpeed, int analogFeedPumpSpeed)
        {
            this.Id = id;
            this.Type = type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
            this.EmptyThroughFlowValve = emptyThroughFlowValve;
            this.EmptyThroughFeedValve = emptyThroughFeedValve;
            this.AcceptableQuantityInKg = acceptableQuantityInKg;
            this.QuantityToBeEmptiedInKg = quantityToBeEmptiedInKg;
            this.PumpDirection = pumpDirection;
            this.EmptyingMethod = emptyingMethod;
            this.DigitalFeedPumpSpeed = digitalFeedPumpSpeed;
            this.AnalogFeedPumpSpeed = analogFeedPumpSpeed;
        }
		
		/// <summary>
		/// Same as the id-taking form, but Id is not assigned.
		/// </summary>
		public TankEmptying(ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed,
             int fK_ProgramProcess_Number, int isActive, int emptyThroughFlowValve, int emptyThroughFeedValve, double acceptableQuantityInKg,
            double quantityToBeEmptiedInKg, PUMP_DIRECTION pumpDirection, EMPTYING_METHOD emptyingMethod, FEED_PUMP_SPEED digitalFeedPumpSpeed, int analogFeedPumpSpeed)
        {
            this.Type = type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
            this.EmptyThroughFlowValve = emptyThroughFlowValve;
            this.EmptyThroughFeedValve = emptyThroughFeedValve;
            this.AcceptableQuantityInKg = acceptableQuantityInKg;
            this.QuantityToBeEmptiedInKg = quantityToBeEmptiedInKg;
            this.PumpDirection = pumpDirection;
            this.EmptyingMethod = emptyingMethod;
            this.DigitalFeedPumpSpeed = digitalFeedPumpSpeed;
            this.AnalogFeedPumpSpeed = analogFeedPumpSpeed;
        }

        public int EmptyThroughFlowValve
        {
            get
            {
                // This is the check on read: a field holding 100 makes the getter throw, even
                // though int can hold it.
                if (0 > emptyThroughFlowValve || emptyThroughFlowValve > 99)
                    throw new DataValidatingException("\nEmptyThroughFlowValve property not between 0 and 99.",
                        "TankEmptying_EmptyThroughFlowValve");
                return emptyThroughFlowValve;
            }
            set
            {
                if (0 > value || value > 99)
                    throw new DataValidatingException("\nEmptyThroughFlowValve set value not between 0 and 99. " +
                       "Value was " + value + ".",
                       "TankEmptying_EmptyThroughFlowValve");
                emptyThroughFlowValve = value;
            }
        }
        public int EmptyThroughFeedValve
        {
            get
            {
                // Feed valves allow three digits (0 to 999) while flow valves allow two (0 to 99),
                // so 500 is valid here but not for EmptyThroughFlowValve.
                if (0 > emptyThroughFeedValve || emptyThroughFeedValve > 999)
                    throw new DataValidatingException("\nEmptyThroughFeedValve property not between 0 and 999.",
                        "TankEmptying_EmptyThroughFeedValve");
                return emptyThroughFeedValve;
            }
            set
            {
                if (0 > value || value > 999)
                    throw new DataValidatingException("\nEmptyThroughFeedValve set value not between 0 and 999. " +
                        "Value was " + value + ".",
                        "TankEmptying_EmptyThroughFeedValve");
                emptyThroughFeedValve = value;
            }
        }
        public double AcceptableQuantityInKg
        {
            get
            {
                // The upper bound 99999.999 is inclusive: 99999.999 passes and 100000.0 throws,
                // and any negative quantity throws.
                if (0.0 > acceptableQuantityInKg || acceptableQuantityInKg > 99999.999)
                    throw new DataValidatingException("\nAcceptableQuantityInKg property not between 0 and 99.999,999.",
                      "TankEmptying_AcceptableQuantityInKg");
                return acceptableQuantityInKg;
            }
            set
            {
                // Assignment comes after the check, so a failed set leaves the previous quantity
                // in place.
                if (0.0 > value || value > 99999.999)
                    throw new DataValidatingException("\nAcceptableQuantityInKg set value not between 0 and 99.999,999. " +
                        "Value was " + value + ".",
                        "TankEmptying_AcceptableQuantityInKg");
                acceptableQuantityInKg = value;
            }
        }
        public double QuantityToBeEmptiedInKg
        {
            get
            {
                if (0.0 > quantityToBeEmptiedInKg || quantityToBeEmptiedInKg > 99999.999)
                    throw new DataValidatingException("\nQuantityToBeEmptiedInKg property not between 0 and 99.999,999.",
                        "TankEmptying_QuantityToBeEmptiedInKg");
                return quantityToBeEmptiedInKg;
            }
            set
            {
                if (0.0 > value || value > 99999.999)
                    throw new DataValidatingException("\nQuantityToBeEmptiedInKg set value not between 0 and 99.999,999. " +
                        "Value was " + value + ".",
                        "TankEmptying_QuantityToBeEmptiedInKg");
                quantityToBeEmptiedInKg = value;
            }
        }
        public PUMP_DIRECTION PumpDirection
        {
            get
            {
                // Enum.IsDefined accepts only exact declared members, so a value cast from an
                // integer that names no member fails both here and in the setter.
                if (!Enum.IsDefined(typeof(PUMP_DIRECTION), pumpDirection))
                    throw new DataValidatingException("\nPumpDirection property not a valid enum. ",
                        "TankEmptying_PumpDirection");
                return pumpDirection;
            }
            set
            {
                if (!Enum.IsDefined(typeof(PUMP_DIRECTION), value))
                    throw new DataValidatingException("\nPumpDirection set value not a valid enum. Value was " +
                       value + ".", "TankEmptying_PumpDirection");
                pumpDirection = value;
            }
        }
        public EMPTYING_METHOD EmptyingMethod
        {
            get
            {
                if (!Enum.IsDefined(typeof(EMPTYING_METHOD), emptyingMethod))
                    throw new DataValidatingException("\nEmptyingMethod property not a valid enum. ",
                        "TankEmptying_EmptyingMethod");
                return emptyingMethod;
            }
            set
            {
                // The emptying method is stored on its own; no rule here ties it to the quantity
                // fields or to the pump settings.
                if (!Enum.IsDefined(typeof(EMPTYING_METHOD), value))
                    throw new DataValidatingException("\nEmptyingMethod set value not a valid enum. Value was " +
                       value + ".", "TankEmptying_EmptyingMethod");
                emptyingMethod = value;
            }
        }

        public FEED_PUMP_SPEED DigitalFeedPumpSpeed
        {
            get
            {
                if (!Enum.IsDefined(typeof(FEED_PUMP_SPEED), digitalFeedPumpSpeed))
                    throw new DataValidatingException("\nDigitalFeedPumpSpeed property not a valid enum. ",
                        "TankEmptying_DigitalFeedPumpSpeed");
                return digitalFeedPumpSpeed;
            }
            set
            {
                if (!Enum.IsDefined(typeof(FEED_PUMP_SPEED), value))
                    throw new DataValidatingException("\nDigitalFeedPumpSpeed set value not a valid enum. Value was " +
                       value + ".", "TankEmptying_DigitalFeedPumpSpeed");
                digitalFeedPumpSpeed = value;
            }
        }

        public int AnalogFeedPumpSpeed
        {
            get
            {
                // The range is inclusive from 0 to 100: 100 passes and 101 throws.
                if (0 > analogFeedPumpSpeed || analogFeedPumpSpeed > 100)
                    throw new DataValidatingException("\nAnalogFeedPumpSpeed property not between 0 and 100.",
                        "TankEmptying_AnalogFeedPumpSpeed");
                return analogFeedPumpSpeed;
            }
            set
            {
                // Like every setter in this class, this one leaves the old value in place when it
                // throws, so a caller that catches the exception still holds a line that passes
                // every getter.
                if (0 > value || value > 100)
                    throw new DataValidatingException("\nAnalogFeedPumpSpeed set value not between 0 and 100. " +
                        "Value was " + value + ".",
                        "TankEmptying_AnalogFeedPumpSpeed");
                analogFeedPumpSpeed = value;
            }
        }

        /// <summary>
        /// Copies all sixteen values through the getters into the id-taking constructor, so each
        /// field is validated on read and again on assignment. An invalid original throws instead
        /// of producing a copy.
        /// </summary>
        public override ProgramLine clone()
        {
            TankEmptying cloneTankEmptying = new TankEmptying(this.Id, this.Type, this.StepNumber, this.ScaleId, this.DigitalAgitatorSpeed,
                this.AnalogAgitatorSpeed, this.FK_ProgramProcess_Number, this.IsActive, this.EmptyThroughFlowValve,
                this.EmptyThroughFeedValve, this.AcceptableQuantityInKg, this.QuantityToBeEmptiedInKg, this.PumpDirection,
                this.EmptyingMethod, this.DigitalFeedPumpSpeed, this.AnalogFeedPumpSpeed);
            return (cloneTankEmptying);
        }

        /// <summary>
        /// The formatter calls this constructor when deserializing. It bypasses the other
        /// constructors, so their setter checks run here only if SerializationHelper uses the
        /// properties.
        /// </summary>
        public TankEmptying(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// This is the serialization hook paired with the constructor above; both hand the whole
        /// object to SerializationHelper, so they must stay in step.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
    }
}
