/*
 * Describes one intake program line. On top of the shared ProgramLine fields it adds which intake
 * the line is for, a delivery plant id, a preparation type and an intake-from/intake-to pair. A
 * line is built either from raw ints, which are cast straight to the enums, or from typed values.
 * clone copies through the typed constructor, and serialization in both directions is handed to
 * SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class DF_MixIntake : ProgramLine, ISerializable
    {

        // Private memberr variable
        private DF_INTAKE_FOR intakeFor;
        /// <summary>
        /// Starts at 1, not 0, so a line built by the parameterless or deserialization constructor
        /// holds plant 1 until something assigns it.
        /// </summary>
        private int deliveryPlantId = 1;
        private PREPARATIONTYPE preperation;
        private int intakeFrom;
        private int intakeTo;

        #region Getter/Setter methods
        public DF_INTAKE_FOR IntakeFor
        {
            get { return intakeFor; }
            set { intakeFor = value; }
        }

        public int DeliveryPlantId
        {
            get { return deliveryPlantId; }
            set { deliveryPlantId = value; }
        }

        public PREPARATIONTYPE Preperation
        {
            get { return preperation; }
            set { preperation = value; }
        }

        public int IntakeFrom
        {
            get { return intakeFrom; }
            set { intakeFrom = value; }
        }

        public int IntakeTo
        {
            get { return intakeTo; }
            set { intakeTo = value; }
        }

        #endregion

        #region Constructors
        public DF_MixIntake()
        {

        }

        /// <summary>
        /// Used where values arrive as plain ints. Each enum cast is unchecked, so an int with no
        /// matching member is stored as is rather than rejected. The two agitator arguments are not
        /// kept: the line always gets STOP and 0.
        /// </summary>
        public DF_MixIntake(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed,
                        int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int intakeFor, int deliveryPlantId,
                        int preperation, int intakeFrom, int intakeTo)
        {
            DigitalAgitatorSpeed = AgitatorSpeed.STOP;
            AnalogAgitatorSpeed = 0;
            Id = id;
            Type = (ProgramLineType)type;
            StepNumber = stepNumber;
            ScaleId = scaleId;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            IsActive = isActive;
            this.intakeFor      = (DF_INTAKE_FOR)intakeFor;
            DeliveryPlantId     = deliveryPlantId;
            Preperation         = (PREPARATIONTYPE)preperation;
            IntakeFrom          = intakeFrom;
            IntakeTo            = intakeTo;
        }

        /// <summary>
        /// Same agitator rule as the int overload: whatever speeds are passed, DigitalAgitatorSpeed
        /// ends as STOP and AnalogAgitatorSpeed as 0.
        /// </summary>
        public DF_MixIntake(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed,
                        int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, DF_INTAKE_FOR intakeFor, int deliveryPlantId,
                        PREPARATIONTYPE preperation, int intakeFrom, int intakeTo)
        {
            DigitalAgitatorSpeed = AgitatorSpeed.STOP;
            AnalogAgitatorSpeed = 0;
            Id = id;
            Type = type;
            StepNumber = stepNumber;
            ScaleId = scaleId;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            IsActive = isActive;
            IntakeFor = intakeFor;
            DeliveryPlantId = deliveryPlantId;
            Preperation = preperation;
            IntakeFrom = intakeFrom;
            IntakeTo = intakeTo;
        }

        #endregion

        /// <summary>
        /// Passes every current value to the typed constructor, but that constructor drops the
        /// agitator arguments. A line whose AnalogAgitatorSpeed was later set to 50 therefore
        /// clones with 0, and its digital speed comes back as STOP.
        /// </summary>
        public override ProgramLine clone()
        {
            return new DF_MixIntake(Id,
                                                    Type,
                                                    StepNumber,
                                                    ScaleId,
                                                    DigitalAgitatorSpeed,
                                                    AnalogAgitatorSpeed,
                                                    FK_ProgramProcess_Number,
                                                    IsActive,
                                                    IntakeFor,
                                                    DeliveryPlantId,
                                                    Preperation,
                                                    IntakeFrom,
                                                    IntakeTo);
        }

        #region ISerializable Members

        /// <summary>
        /// The runtime calls this constructor for ISerializable types. Field initializers run
        /// first, so deliveryPlantId is 1 before the body hands info to SerializationHelper.
        /// </summary>
        public DF_MixIntake(SerializationInfo info,StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// Counterpart of the constructor above. Both directions go through SerializationHelper, so
        /// what is written and what is read must stay in step there.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }

        #endregion
    }

}
