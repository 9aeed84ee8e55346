/*
 * Holds one program line that transfers mix between scales. To ProgramLine's values it adds the
 * other scale, ProcessControllerNo, digital and analog feed pump speeds, pump direction, what to
 * transfer, wanted and acceptable quantities in kilograms, and a pipe id. Each added property
 * checks its range or enum membership on both set and get and throws DataValidatingException,
 * naming the property, on failure. The three constructors and clone therefore stop at the first
 * bad value. The int-typed constructor serves raw integer rows, the enum-typed ones serve typed
 * callers, and clone runs through the enum-typed one. Serialization in both directions goes to
 * SerializationHelper.
 */
using System;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable()]
    public class TransferMix : ProgramLine, ISerializable
    {
        private int otherScale;
        private int processControllerNo;
        /// <summary>
        /// Starts at MIDDLE rather than the enum's zero value; because field initializers run in
        /// every constructor, a TransferMix built with no arguments already holds a defined feed
        /// pump speed.
        /// </summary>
        private FEED_PUMP_SPEED digitalFeedPumpSpeed = FEED_PUMP_SPEED.MIDDLE;
        private int analogFeedPumpSpeed;
        private PUMP_DIRECTION pumpDirection;
        /// <summary>
        /// Defaults to QUANTITY in the same way, so the parameterless and serialization
        /// constructors start from a defined TRANSFER member.
        /// </summary>
        private TRANSFER whatToTransfer = TRANSFER.QUANTITY;
        /// <summary>
        /// The quantity fields start at 0.0, which lies inside the 0 to 99999.999 range their
        /// properties enforce.
        /// </summary>
        private double wantedQuantityInKg;
        private double acceptableQuantityInKg;
        private int pipeId;

        /// <summary>
        /// Among the enum fields only pumpDirection has no initializer, so on an instance built
        /// here PumpDirection can be read back only if PUMP_DIRECTION defines value 0. The int and
        /// double fields declared here start at 0, which each of their ranges accepts.
        /// </summary>
        public TransferMix()
        {
        }

        // Version with int
        public TransferMix(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed,
            int fK_ProgramProcess_Number, int isActive, int otherScale, int processControllerNo, int digitalFeedPumpSpeed,
            int analogFeedPumpSpeed, int pumpDirection, int whatToTransfer, double wantedQuantityInKg,
            double acceptableQuantityInKg, int pipeId
            )
        {
            this.Id = id;
            this.Type = (ProgramLineType)type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = (AgitatorSpeed)digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
            // Assignments run in order, so the first value out of range stops construction; e.g.
            // an otherScale of 6 throws here before ProcessControllerNo is looked at.
            this.OtherScale = otherScale;
            this.ProcessControllerNo = processControllerNo;
            // Each int is cast to its enum and then checked by the matching setter, so a code that
            // matches no member, e.g. an undefined pumpDirection two lines down, makes this
            // constructor throw DataValidatingException instead of storing it.
            this.DigitalFeedPumpSpeed = (FEED_PUMP_SPEED)digitalFeedPumpSpeed;
            this.AnalogFeedPumpSpeed = analogFeedPumpSpeed;
            this.PumpDirection = (PUMP_DIRECTION)pumpDirection;
            this.WhatToTransfer = (TRANSFER)whatToTransfer;
            this.WantedQuantityInKg = wantedQuantityInKg;
            this.AcceptableQuantityInKg = acceptableQuantityInKg;
            this.PipeId = pipeId;
        }

        // Version with enums
        public TransferMix(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed,
            int fK_ProgramProcess_Number, int isActive, int otherScale, int processControllerNo, FEED_PUMP_SPEED digitalFeedPumpSpeed,
            int analogFeedPumpSpeed, PUMP_DIRECTION pumpDirection, TRANSFER whatToTransfer, double wantedQuantityInKg, 
            double acceptableQuantityInKg, int pipeId)
        {
            this.Id = id;
            this.Type = type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
            this.OtherScale = otherScale;
            this.ProcessControllerNo = processControllerNo;
            this.DigitalFeedPumpSpeed = digitalFeedPumpSpeed;
            this.AnalogFeedPumpSpeed = analogFeedPumpSpeed;
            this.PumpDirection = pumpDirection;
            this.WhatToTransfer = whatToTransfer;
            this.WantedQuantityInKg = wantedQuantityInKg;
            this.AcceptableQuantityInKg = acceptableQuantityInKg;
            this.PipeId = pipeId;
        }

        // Version with enums, but no id
        public TransferMix(ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed,
	        int fK_ProgramProcess_Number, int isActive, int otherScale, int processControllerNo, FEED_PUMP_SPEED digitalFeedPumpSpeed,
	        int analogFeedPumpSpeed, PUMP_DIRECTION pumpDirection, TRANSFER whatToTransfer, double wantedQuantityInKg, 
	        double acceptableQuantityInKg, int pipeId)
        {
            // Id is not assigned here, so it keeps whatever ProgramLine gives it by default; the
            // other values are checked exactly as in the constructor with an id.
            this.Type = type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
            this.OtherScale = otherScale;
            this.ProcessControllerNo = processControllerNo;
            this.DigitalFeedPumpSpeed = digitalFeedPumpSpeed;
            this.AnalogFeedPumpSpeed = analogFeedPumpSpeed;
            this.PumpDirection = pumpDirection;
            this.WhatToTransfer = whatToTransfer;
            this.WantedQuantityInKg = wantedQuantityInKg;
            this.AcceptableQuantityInKg = acceptableQuantityInKg;
            this.PipeId = pipeId;
        }

        public int OtherScale
        {
            get
            {
                // Inclusive bounds: 0 through 5 pass, 6 throws.
                if (!(0 <= otherScale && otherScale <= 5))
                    throw new DataValidatingException("\nOtherScale property not between 0 and 5.", "TransferMix_OtherScale");
                return otherScale;
            }
            set
            {
                if (!(0 <= value && value <= 5))
                    throw new DataValidatingException("\nOtherScale set value not between 0 and 5." +
                           " Value was " + value + ".", "TransferMix_OtherScale");
                otherScale = value;
            }
        }

        public int ProcessControllerNo
        {
            get
            {
                // Accepts 0 to 199 inclusive; e.g. 199 passes and 200 throws.
                if (!(0 <= processControllerNo && processControllerNo <= 199))
                    throw new DataValidatingException("\nProcessControllerNo property not between 0 and 10.", "TransferMix_ProcessControllerNo");
                return processControllerNo;
            }
            set
            {
                if (!(0 <= value && value <= 199))
                    throw new DataValidatingException("\nProcessControllerNo set value not between 0 and 10." +
                           " Value was " + value + ".", "TransferMix_ProcessControllerNo");
                processControllerNo = value;
            }
        }

        public FEED_PUMP_SPEED DigitalFeedPumpSpeed
        {
            get
            {
                if (!Enum.IsDefined(typeof(FEED_PUMP_SPEED), digitalFeedPumpSpeed))
                    throw new DataValidatingException("\nDigitalFeedPumpSpeed property not a valid enum. ", "TransferMix_DigitalFeedPumpSpeed");
                return digitalFeedPumpSpeed;
            }
            set
            {
                if (!Enum.IsDefined(typeof(FEED_PUMP_SPEED), value))
                    throw new DataValidatingException("\nDigitalFeedPumpSpeed set value not a valid enum." +
                           " Value was " + value + ".", "TransferMix_DigitalFeedPumpSpeed");
                digitalFeedPumpSpeed = value;
            }
        }

        public int AnalogFeedPumpSpeed
        {
            get
            {
                // Accepts 0 to 100 inclusive, so 100 passes and 101 throws.
                if (!(0 <= analogFeedPumpSpeed && analogFeedPumpSpeed <= 100))
                    throw new DataValidatingException("\nAnalogFeedPumpSpeed property not between 0 and 100.", "TransferMix_AnalogFeedPumpSpeed");
                return analogFeedPumpSpeed;
            }
            set
            {
                if (!(0 <= value && value <= 100))
                    throw new DataValidatingException("\nAnalogFeedPumpSpeed set value not between 0 and 100." +
                           " Value was " + value + ".", "TransferMix_AnalogFeedPumpSpeed");
                analogFeedPumpSpeed = value;
            }
        }

        public PUMP_DIRECTION PumpDirection
        {
            get
            {
                // Checked on read too, so a field that got its value without the setter, such as
                // the default from the parameterless constructor, is caught when read.
                if (!Enum.IsDefined(typeof(PUMP_DIRECTION), pumpDirection))
                    throw new DataValidatingException("\nPumpDirection property not a valid enum. ", "TransferMix_PumpDirection");
                return pumpDirection;
            }
            set
            {
                if (!Enum.IsDefined(typeof(PUMP_DIRECTION), value))
                    throw new DataValidatingException("\nPumpDirection set value not a valid enum." +
                           " Value was " + value + ".", "TransferMix_PumpDirection");
                pumpDirection = value;
            }
        }

        public TRANSFER WhatToTransfer
        {
            get
            {
                if (!Enum.IsDefined(typeof(TRANSFER), whatToTransfer))
                    throw new DataValidatingException("\nWhatToTransfer property not a valid enum. ", "TransferMix_WhatToTransfer");
                return whatToTransfer;
            }
            set
            {
                if (!Enum.IsDefined(typeof(TRANSFER), value))
                    throw new DataValidatingException("\nWhatToTransfer set value not a valid enum." +
                           " Value was " + value + ".", "TransferMix_WhatToTransfer");
                whatToTransfer = value;
            }
        }

        public double WantedQuantityInKg
        {
            get
            {
                // The test is a negated range, so NaN, which fails every comparison, is rejected
                // along with values below 0 or above 99999.999; e.g. 99999.999 passes and 100000
                // throws.
                if (!(0.0 <= wantedQuantityInKg && wantedQuantityInKg <= 99999.999))
                    throw new DataValidatingException("\nWantedQuantityInKg property not between 0 and 99.999,999.", "TransferMix_WantedQuantityInKg");
                return wantedQuantityInKg;
            }
            set
            {
                if (!(0.0 <= value && value <= 99999.999))
                    throw new DataValidatingException("\nWantedQuantityInKg set value not between 0 and 99.999,999." +
                           " Value was " + value + ".", "TransferMix_WantedQuantityInKg");
                wantedQuantityInKg = value;
            }
        }

        public double AcceptableQuantityInKg
        {
            get
            {
                if (!(0.0 <= acceptableQuantityInKg && acceptableQuantityInKg <= 99999.999))
                    throw new DataValidatingException("\nAcceptableQuantityInKg property not between 0 and 99.999,999.", "TransferMix_AcceptableQuantityInKg");
                return acceptableQuantityInKg;
            }
            set
            {
                // Same bounds as WantedQuantityInKg; the two quantities are checked independently
                // of each other.
                if (!(0.0 <= value && value <= 99999.999))
                    throw new DataValidatingException("\nAcceptableQuantityInKg set value not between 0 and 99.999,999." +
                           " Value was " + value + ".", "TransferMix_AcceptableQuantityInKg");
                acceptableQuantityInKg = value;
            }
        }

        public int PipeId
        {
            get
            {
                // Accepts 0 to 99 inclusive, so 99 passes and 100 throws.
                if (!(0 <= pipeId && pipeId <= 99))
                    throw new DataValidatingException("\nPipeId property not between 0 and 99.", "TransferMix_PipeId");
                return pipeId;
            }
            set
            {
                if (!(0 <= value && value <= 99))
                    throw new DataValidatingException("\nPipeId set value not between 0 and 99." +
                           " Value was " + value + ".", "TransferMix_PipeId");
                pipeId = value;
            }
        }

        /// <summary>
        /// Every value is read through its checking getter and written through the enum-typed
        /// constructor's setters, so a clone is validated twice and fails if the source holds any
        /// out-of-range value.
        /// </summary>
        public override ProgramLine clone()
        {
            return new TransferMix(this.Id, this.Type, this.StepNumber, this.ScaleId, this.DigitalAgitatorSpeed, this.AnalogAgitatorSpeed,
                this.FK_ProgramProcess_Number, this.IsActive, this.OtherScale, this.ProcessControllerNo, this.DigitalFeedPumpSpeed,
                this.AnalogFeedPumpSpeed, this.PumpDirection, this.WhatToTransfer, this.WantedQuantityInKg, 
                this.AcceptableQuantityInKg, this.PipeId);
        }

        #region ISerializable Members
        /// <summary>
        /// Invoked by the runtime when this ISerializable object is deserialized; the initializers
        /// for feed pump speed and transfer choice still run before SerializationHelper fills this
        /// instance.
        /// </summary>
        public TransferMix(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// Called by the runtime when serializing; SerializationHelper decides what is written into
        /// info.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
        #endregion
    }
}
