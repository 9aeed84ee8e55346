/*
 * Holds one program line for a component intake: the component number, an intake replacement,
 * acceptable and requested intake quantities, a preparation type and an alternative component, on
 * top of the inherited ProgramLine fields, which include agitator speeds. Each of its own settings
 * is validated by its property on both set and get: whole numbers must lie from 0 to 99 and
 * quantities from 0 to 99999.999. Because the three constructors assign through these properties,
 * they throw DataValidatingException at the first bad value. clone reads every property into the
 * typed constructor, and serialization is handed to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class ComponentIntake : ProgramLine, ISerializable
    {
        #region Private variables

        /// <summary>
        /// The defaults of 0, 0.0 and NONE all pass their property checks, so the parameterless
        /// constructor yields an object whose getters do not throw.
        /// </summary>
        private int componentNo = 0;
        private int intakeReplace = 0;
        private double acceptableIntake = 0.0;
        private double intakeQuantity = 0.0;
        private PREPARATIONTYPE preparation = PREPARATIONTYPE.NONE;
        private int alternativeComponent = 0;

        #endregion

        #region Constructors

        public ComponentIntake() { }

        /// <summary>
        /// Used to create ComponentIntake object during Data access. Some conversion must be made from integer to appropriate enum.
        /// </summary>
        public ComponentIntake(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed,
            int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int componentNo,
            int intakeReplace, double acceptableIntake, double intakeQuantity, int preparation,
            int alternativeComponent)
        {
            // Data-access constructor: integers are cast to ProgramLineType, AgitatorSpeed and
            // PREPARATIONTYPE. The Preparation setter rejects a preparation integer with no named
            // member; any check on the other two casts is up to the ProgramLine properties.
            this.Id = id;
            this.Type = (ProgramLineType)type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = (AgitatorSpeed)digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;

            // The assignments run in order, so with ComponentNo 5 and IntakeReplace 120 the
            // IntakeReplace setter throws and the constructor returns no object.
            this.ComponentNo = componentNo;
            this.IntakeReplace = intakeReplace;
            this.AcceptableIntake = acceptableIntake;
            this.IntakeQuantity = intakeQuantity;
            this.Preparation = (PREPARATIONTYPE)preparation;
            this.AlternativeComponent = alternativeComponent;
        }

        public ComponentIntake(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed,
            int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int componentNo,
            int intakeReplace, double acceptableIntake, double intakeQuantity, PREPARATIONTYPE preparation,
            int alternativeComponent)
        {
            // Typed counterpart of the data-access constructor, with the same property order and
            // the same checks but no integer casts.
            this.Id = id;
            this.Type = type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;

            this.ComponentNo = componentNo;
            this.IntakeReplace = intakeReplace;
            this.AcceptableIntake = acceptableIntake;
            this.IntakeQuantity = intakeQuantity;
            this.Preparation = preparation;
            this.AlternativeComponent = alternativeComponent;
        }

        public ComponentIntake(ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed,
            int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int componentNo,
            int intakeReplace, double acceptableIntake, double intakeQuantity, PREPARATIONTYPE preparation,
            int alternativeComponent)
        {
            // Leaves Id unassigned, so it keeps whatever ProgramLine gives it; every other field
            // is set as in the typed constructor.
            this.Type = type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;

            this.ComponentNo = componentNo;
            this.IntakeReplace = intakeReplace;
            this.AcceptableIntake = acceptableIntake;
            this.IntakeQuantity = intakeQuantity;
            this.Preparation = preparation;
            this.AlternativeComponent = alternativeComponent;
        }


        #endregion

        #region Public properties

        /// <exception cref="DataValidatingException">The value is not between 0 and 99.</exception>
        public int ComponentNo
        {
            get
            {
                // The getters re-check the stored field as the setters do, so a value that reached
                // the field without the setter throws on read.
                if (0 > this.componentNo || this.componentNo > 99)
                    throw new DataValidatingException("\nComponentNo property not between 0 and 99.", "ComponentIntake_ComponentNo");
                return this.componentNo;
            }
            set
            {
                // The bounds are inclusive: 0 and 99 are stored, while 100 or -1 throws with the
                // value in the message.
                if (0 > value || value > 99)
                    throw new DataValidatingException("\nComponentNo set value not between 0 and 99. Value was " + value + ".", "ComponentIntake_ComponentNo");
                this.componentNo = value;
            }
        }

        /// <exception cref="DataValidatingException">The value is not between 0 and 99.</exception>
        public int IntakeReplace
        {
            get
            {
                if (0 > this.intakeReplace || this.intakeReplace > 99)
                    throw new DataValidatingException("\nIntakeReplace property not between 0 and 99.", "ComponentIntake_IntakeReplace");
                return this.intakeReplace;
            }
            set
            {
                if (0 > value || value > 99)
                    throw new DataValidatingException("\nIntakeReplace set value not between 0 and 99. Value was " + value + ".", "ComponentIntake_IntakeReplace");
                this.intakeReplace = value;
            }
        }

        /// <exception cref="DataValidatingException">The value is not between 0 and 99999,999.</exception>
        public double AcceptableIntake
        {
            get
            {
                // The limit is compared as a double, so 99999.999 passes and 100000.0 throws. The
                // message writes the bound in comma-decimal form.
                if (0 > this.acceptableIntake || this.acceptableIntake > 99999.999)
                    throw new DataValidatingException("\nAcceptableIntake property not between 0 and 99.999,999.", "ComponentIntake_AcceptableIntake");
                return this.acceptableIntake;
            }
            set
            {
                if (0 > value || value > 99999.999)
                    throw new DataValidatingException("\nAcceptableIntake set value not between 0 and 99.999,999. Value was " + value + ".", "ComponentIntake_AcceptableIntake");
                this.acceptableIntake = value;
            }
        }

        /// <exception cref="DataValidatingException">The value is not between 0 and 99999,999.</exception>
        public double IntakeQuantity
        {
            get
            {
                if (0 > this.intakeQuantity || this.intakeQuantity > 99999.999)
                    throw new DataValidatingException("\nIntakeQuantity property not between 0 and 99.999,999.", "ComponentIntake_IntakeQuantity");
                return this.intakeQuantity;
            }
            set
            {
                // Uses the same inclusive range of 0 to 99999.999 as AcceptableIntake. No check
                // ties the two quantities together, so an acceptable intake larger than the intake
                // quantity is stored.
                if (0 > value || value > 99999.999)
                    throw new DataValidatingException("\nIntakeQuantity set value not between 0 and 99.999,999. Value was " + value + ".", "ComponentIntake_IntakeQuantity");
                this.intakeQuantity = value;
            }
        }

        /// <exception cref="DataValidatingException">The value is not a valid enum.</exception>
        public PREPARATIONTYPE Preparation
        {
            get
            {
                // Enum.IsDefined passes only values equal to a named PREPARATIONTYPE member, so an
                // integer cast in with no matching name throws.
                if (!Enum.IsDefined(typeof(PREPARATIONTYPE), this.preparation))
                    throw new DataValidatingException("\nPreparation property not a valid enum.", "ComponentIntake_Preparation");
                return this.preparation;
            }
            set
            {
                if (!Enum.IsDefined(typeof(PREPARATIONTYPE), value))
                    throw new DataValidatingException("\nPreparation set value not a valid enum. Value was " + value + ".", "ComponentIntake_Preparation");
                this.preparation = value;
            }
        }

        /// <exception cref="DataValidatingException">The value is not between 0 and 99.</exception>
        public int AlternativeComponent
        {
            get
            {
                // Shares the inclusive range of 0 to 99 with ComponentNo, and nothing compares the
                // two, so they may hold the same number.
                if (0 > this.alternativeComponent || this.alternativeComponent > 99)
                    throw new DataValidatingException("\nAlternativeComponent property not between 0 and 99.", "ComponentIntake_AlternativeComponent");
                return this.alternativeComponent;
            }
            set
            {
                if (0 > value || value > 99)
                    throw new DataValidatingException("\nAlternativeComponent set value not between 0 and 99. Value was " + value + ".", "ComponentIntake_AlternativeComponent");
                this.alternativeComponent = value;
            }
        }

        #endregion

        public override ProgramLine clone()
        {
            // Reads each property through its getter and feeds the typed constructor, whose
            // setters check again; a field out of range therefore makes clone throw rather than
            // copy.
            ComponentIntake tmp = new ComponentIntake(
                this.Id,
                this.Type,
                this.StepNumber,
                this.ScaleId,
                this.DigitalAgitatorSpeed,
                this.AnalogAgitatorSpeed,
                this.FK_ProgramProcess_Number,
                this.IsActive,
                this.ComponentNo,
                this.IntakeReplace,
                this.AcceptableIntake,
                this.IntakeQuantity,
                this.Preparation,
                this.AlternativeComponent);
            return tmp;
        }

        #region ISerializable Members

        public ComponentIntake(SerializationInfo info, StreamingContext context)
        {
            // Restoring the fields is handed to SerializationHelper; this constructor sets nothing
            // itself.
            SerializationHelper.deserializeObject(info, this);
        }

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writing the fields is handed to SerializationHelper.
            SerializationHelper.serializeObject(info, this);
        }

        #endregion

        #endregion
    }
}
