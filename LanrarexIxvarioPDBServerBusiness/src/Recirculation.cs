/*
 * Defines the recirculation step of a program as a ProgramLine that adds a pipe circuit, pump
 * direction, run time, recirculation type, secondary scale and a skip-validation flag. Each value
 * is range- or enum-checked both when set and again when read, and both checks throw
 * DataValidatingException. Two constructors build a line from either raw integer codes or typed
 * values, and clone copies through the typed one. Serialization and deserialization are both
 * handed to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// A recirculation line of a program.
    /// </summary>
    [Serializable()]
    public class Recirculation : ProgramLine, ISerializable
    {
        /// <summary>
        /// Backing fields for the validated properties below. A value stored here without going
        /// through the setter is checked again by the getter and throws if out of range. Values
        /// that bypass the setter include the zero defaults left by the parameterless constructor.
        /// </summary>
        private int pipeCircuitNo;
        private PUMP_DIRECTION pumpDirection;
        private int recirculationTimeInMin;
        private bool recirculateWithoutValidate;
        private RECIRCULATION_TYPE recirculationType;
        private int secondaryScaleId;

        /// <summary>
        /// Constructor.
        /// </summary>
        public Recirculation() : base() {}


        /// <summary>
        /// Constructor..
        /// </summary>
        public Recirculation(int id, int type, int stepNumber, int scaleId,
            int digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive,
            int pipeCircuitNo, int pumpDirection, int recirculationTimeInMin,
            int recirculationType, int secondaryScaleId, int recirculateWithoutValidate) : base()
        {
            // Every assignment goes through a property setter, so the first invalid argument
            // throws and no object is returned.
            Id = id;
            Type = (ProgramLineType)type;
            StepNumber = stepNumber;
            ScaleId = scaleId;
            DigitalAgitatorSpeed = (AgitatorSpeed)digitalAgitatorSpeed;
            AnalogAgitatorSpeed = analogAgitatorSpeed;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            IsActive = isActive;
            PipeCircuitNo = pipeCircuitNo;
            // Casting an int to an enum never fails by itself. An undefined code such as 7 passes
            // the cast but is then rejected by the PumpDirection setter's Enum.IsDefined check.
            PumpDirection = (PUMP_DIRECTION)pumpDirection;
            RecirculationTimeInMin = recirculationTimeInMin;
            RecirculationType = (RECIRCULATION_TYPE) recirculationType;
            SecondaryScaleId = secondaryScaleId;

            // convert int to bool. if its bigger than 0 then the flag is true, if not it is false
            if (recirculateWithoutValidate > 0)
                RecirculateWithoutValidate = true;
            else
                RecirculateWithoutValidate = false;

        }

        /// <summary>
        /// Constructor..
        /// </summary>
        public Recirculation(int id, ProgramLineType type, int stepNumber, int scaleId,
            AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive,
            int pipeCircuitNo, PUMP_DIRECTION pumpDirection, int recirculationTimeInMin,
            RECIRCULATION_TYPE recirculationType, int secondaryScaleId, int recirculateWithoutValidate) : base()
        {
            // Same assignment order as the integer constructor. The enum arguments are already
            // typed here, but the setters still reject values that are not defined members.
            Id = id;
            Type = type;
            StepNumber = stepNumber;
            ScaleId = scaleId;
            DigitalAgitatorSpeed = digitalAgitatorSpeed;
            AnalogAgitatorSpeed = analogAgitatorSpeed;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            IsActive = isActive;
            PipeCircuitNo = pipeCircuitNo;
            PumpDirection = pumpDirection;
            RecirculationTimeInMin = recirculationTimeInMin;
            RecirculationType = recirculationType;
            SecondaryScaleId = secondaryScaleId;

            // convert int to bool. if its bigger than 0 then the flag is true, if not it is false
            if (recirculateWithoutValidate > 0)
                RecirculateWithoutValidate = true;
            else
                RecirculateWithoutValidate = false;
        }

        #region public fields

        /// <summary>
        /// Gets and Sets the pipe circuit number (0 to 99).
        /// </summary>
        public int PipeCircuitNo
        {
            get 
            { 
                // Rejects anything outside 0 to 99 inclusive. For example 99 is returned, while
                // 100 or -1 throws.
                if (!(0 <= this.pipeCircuitNo) || !(this.pipeCircuitNo <= 99))
                    throw new DataValidatingException("\n" + "PipeCircuitNo property not between 0 and 99.", "Recirculation" + "_" + "PipeCircuitNo");
                return pipeCircuitNo; 
            }
            set 
            {
                // The message includes the rejected value. The second argument is the key
                // "Recirculation_PipeCircuitNo", built by joining the class and property names
                // with an underscore.
                if (0 > value || value > 99)
                    throw new DataValidatingException("\n" + "PipeCircuitNo set value not between 0 and 99. Value was " + value + ".", "Recirculation" + "_" + "PipeCircuitNo");
                pipeCircuitNo = value; 
            }
        }
    
        /// <summary>
        /// Gets and Sets the pump direction.
        /// </summary>
        public PUMP_DIRECTION PumpDirection
        {
            get 
            {
                // Checked on read as well as write, so a field filled without the setter, such as
                // a default of 0 when 0 is not a defined member, fails here.
                if (!Enum.IsDefined(typeof(PUMP_DIRECTION), this.pumpDirection))
                    throw new DataValidatingException("\n" + "PumpDirection property not a valid enum.", "Recirculation" + "_" + "PumpDirection");
    
                return pumpDirection; 
            }
            set 
            {
                if (!Enum.IsDefined(typeof(PUMP_DIRECTION), value))
                    throw new DataValidatingException("\n" + "PumpDirection set value not a valid enum. Value was " + value+ ".", "Recirculation" + "_" + "PumpDirection");
    
                pumpDirection = value; 
            }
        }
    
        /// <summary>
        /// Gets and Sets the recirculation time in minutes (0 to 99).
        /// </summary>
        public int RecirculationTimeInMin
        {
            get 
            { 
                // Same inclusive 0 to 99 window as PipeCircuitNo. For example 0 and 99 are
                // accepted, 100 is not.
                if (!(0 <= this.recirculationTimeInMin) || !(this.recirculationTimeInMin <= 99))
                    throw new DataValidatingException("\n" + "RecirculationTimeInMin property not between 0 and 99.", "Recirculation" + "_" + "RecirculationTimeInMin");
                return recirculationTimeInMin; 
            }
            set 
            {
                if (0 > value || value > 99)
                    throw new DataValidatingException("\n" + "RecirculationTimeInMin set value not between 0 and 99. Value was " + value + ".", "Recirculation" + "_" + "RecirculationTimeInMin");
                recirculationTimeInMin = value; 
            }
        }
    
        /// <summary>
        /// Gets and Sets the recirculation type.
        /// </summary>
        public RECIRCULATION_TYPE RecirculationType
        {
            get 
            {
                // Fails on read if the stored value is not a defined RECIRCULATION_TYPE member.
                if (!Enum.IsDefined(typeof(RECIRCULATION_TYPE), this.recirculationType))
                    throw new DataValidatingException("\n" + "RecirculationType property not a valid enum.", "Recirculation" + "_" + "RecirculationType");
    
                return recirculationType; 
            }
            set 
            {
                // Rejects any RECIRCULATION_TYPE value that is not a named member before it is
                // stored.
                if (!Enum.IsDefined(typeof(RECIRCULATION_TYPE), value))
                    throw new DataValidatingException("\n" + "RecirculationType set value not a valid enum. Value was " + value+ ".", "Recirculation" + "_" + "RecirculationType");
    
                recirculationType = value; 
            }
        }
    
        /// <summary>
        /// Gets and Sets the secondary scale id (0 to 5).
        /// </summary>
        public int SecondaryScaleId
        {
            get 
            { 
                // Inclusive 0 to 5 window. For example 5 is returned, while 6 throws.
                if (!(0 <= this.secondaryScaleId) || !(this.secondaryScaleId <= 5))
                    throw new DataValidatingException("\n" + "SecondaryScaleId property not between 0 and 5.", "Recirculation" + "_" + "SecondaryScaleId");
                return secondaryScaleId; 
            }
            set 
            {
                // Same 0 to 5 bounds as the getter, checked before the field changes.
                if (0 > value || value > 5)
                    throw new DataValidatingException("\n" + "SecondaryScaleId set value not between 0 and 5. Value was " + value + ".", "Recirculation" + "_" + "SecondaryScaleId");
                secondaryScaleId = value; 
            }
        }

        /// <summary>
        /// Gets and Sets whether to recirculate without validation.
        /// </summary>
        public bool RecirculateWithoutValidate
        {
            get
            {
                // Unlike the other properties, this flag has no check on read or write.
                return recirculateWithoutValidate;
            }
            set
            {
                recirculateWithoutValidate = value; 
            }
        }

        #endregion

        #region clone

        /// <summary>
        /// Used to return clone of this object.
        /// </summary>
        /// <returns>ProgramLine</returns>
        public override ProgramLine clone()
        {
            // Reads every value through its getter, so cloning a line whose fields hold invalid
            // data throws instead of copying it. The bool is sent back as 1 or 0 through
            // Convert.ToInt32. The constructor's greater-than-zero test turns that back into the
            // same flag.
            return new Recirculation(Id, Type, StepNumber, ScaleId,
                DigitalAgitatorSpeed, AnalogAgitatorSpeed, FK_ProgramProcess_Number, IsActive,
                PipeCircuitNo, PumpDirection, RecirculationTimeInMin, RecirculationType, SecondaryScaleId, Convert.ToInt32(RecirculateWithoutValidate));
        }

        #endregion

        #region Custom De/Serialization

        /// <summary>
        /// Constructor used for deserialization
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        public Recirculation(SerializationInfo info, StreamingContext context)
        {            
            // Filling the fields is left wholly to SerializationHelper. Whatever it writes is only
            // range-checked later, when the properties are read.
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// Public serialization method
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writing is handed to the same helper that the deserialization constructor uses to
            // read.
            SerializationHelper.serializeObject(info, this);
        }
        #endregion

    }
}
