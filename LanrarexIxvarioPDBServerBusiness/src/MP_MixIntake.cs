/*
 * Holds one program line that carries a preparation start setting and a pair of mix silo numbers,
 * on top of the step, scale, agitator and activity values kept by ProgramLine. Callers build it
 * from raw integers, from enum values, or from enum values without an id. clone copies it through
 * the enum-typed constructor, and the ISerializable pair hands both directions of serialization to
 * SerializationHelper. Only PreparationStart is validated in this class; the silo numbers take any
 * int.
 */
using System;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable()]
    public class MP_MixIntake : ProgramLine, ISerializable
    {
        /// <summary>
        /// Read and written only through PreparationStart, which checks it against the
        /// PREPARATIONTYPE members on both set and get.
        /// </summary>
        private PREPARATIONTYPE preparationStart;
        private int mixSiloFrom;
        private int mixSiloTo;

        /// <summary>
        /// Leaves every field at its default, so PreparationStart can be read back only if
        /// PREPARATIONTYPE defines a member with value 0; otherwise the getter throws.
        /// </summary>
        public MP_MixIntake()
        {
        }

        // Version with int
        public MP_MixIntake(int id, int type,  int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, 
           int isActive, PREPARATIONTYPE preparationStart, int mixSiloFrom, int mixSiloTo)
        {
            this.Id = id;
            this.Type = (ProgramLineType)type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = (AgitatorSpeed)digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;            
            // PreparationStart arrives already typed, but the setter still rejects a cast value
            // outside the enum, so the constructor throws DataValidatingException before it
            // returns.
            this.PreparationStart = preparationStart;
            this.MixSiloFrom = mixSiloFrom;
            this.MixSiloTo = mixSiloTo;
        }

        // Version with enums
        public MP_MixIntake(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, 
            int isActive, PREPARATIONTYPE preparationStart, int mixSiloFrom, int mixSiloTo)
        {
            this.Id = id;
            this.Type = type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;            
            this.PreparationStart = preparationStart;
            this.MixSiloFrom = mixSiloFrom;
            this.MixSiloTo = mixSiloTo;
        }

        // Version with enums, but no id
        public MP_MixIntake(ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, 
            int isActive, PREPARATIONTYPE preparationStart, int mixSiloFrom, int mixSiloTo)
        {
            // Id is not assigned here, so it keeps whatever value ProgramLine gives it by default.
            this.Type = type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
            this.PreparationStart = preparationStart;
            this.MixSiloFrom = mixSiloFrom;
            this.MixSiloTo = mixSiloTo;
        }

        public PREPARATIONTYPE PreparationStart
        {
            get
            {
                // Checking on read as well as on write catches a value that reached the field
                // without the setter, such as the default left by the parameterless constructor.
                if (!Enum.IsDefined(typeof(PREPARATIONTYPE), preparationStart))
                    throw new DataValidatingException("\nPreparationStart property not a valid enum.", "MP_MixIntake_PreparationStart");
                return preparationStart;
            }
            set
            {
                if (!Enum.IsDefined(typeof(PREPARATIONTYPE), value))
                    throw new DataValidatingException("\nPreparationStart set value not a valid enum." +
                           " Value was " + value + ".", "MP_MixIntake_PreparationStart");
                preparationStart = value;
            }
        }


        public int MixSiloFrom
        {
            get { return mixSiloFrom; }
            set { mixSiloFrom = value; }
        }


        public int MixSiloTo
        {
            get { return mixSiloTo; }
            set { mixSiloTo = value; }
        }

        /// <summary>
        /// Reads each value through its getter and feeds the enum-typed constructor, so the copy is
        /// validated again, and a source whose PreparationStart is invalid makes clone throw.
        /// </summary>
        public override ProgramLine clone()
        {
            return new MP_MixIntake(this.Id, this.Type, this.StepNumber, this.ScaleId, this.DigitalAgitatorSpeed, this.AnalogAgitatorSpeed,
                this.FK_ProgramProcess_Number, this.IsActive, this.PreparationStart, 
                this.MixSiloFrom, this.MixSiloTo);
        }

        #region ISerializable Members
        /// <summary>
        /// Called by the runtime when this ISerializable object is deserialized;
        /// SerializationHelper decides what is restored into this instance.
        /// </summary>
        public MP_MixIntake(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
        #endregion
    }
}
