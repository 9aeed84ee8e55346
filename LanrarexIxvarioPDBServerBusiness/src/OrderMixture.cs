/*
 * Models a mixture-order program line by adding intake, pen-range, mixture, regulation, scale and
 * controller settings and several flags to the ProgramLine base. Most numeric settings and both
 * enum settings are checked in their setters and again in their getters, throwing
 * DataValidatingException with a message and a property key. Three constructors set the base
 * fields and then assign every setting through those checked properties. One takes database-style
 * ints and converts them to bools and enums, one takes typed values, and one leaves Id unassigned.
 * clone builds a copy through the typed constructor, and serialization is handed to
 * SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{

    [Serializable]
    public class OrderMixture : ProgramLine, ISerializable
    {
        #region Private members

        /// <summary>
        /// These defaults apply only to the parameterless constructor. Each of them lies inside its
        /// property's allowed range, so a default instance can be read without throwing.
        /// </summary>
        private int intakeInPercentOfDailyQuantity = 0;
        private int intakeNumber = 0;
        private int maxIntakeAtPen = 0;
        private int firstPenInIntakeCalculation = 0;
        /// <summary>
        /// Defaults to 1, unlike the other numeric settings, which default to 0. Any value from 0
        /// to 50 passes the Mixture check.
        /// </summary>
        private int mixture = 1;
        private int lastPenInIntakeCalcultion = 0;
        private double regulationQuantity = 0.0;
        private int otherScale = 0;
        private int processControllerNo = 0;
        /// <summary>
        /// Defaults to true, while every other flag here defaults to false.
        /// </summary>
        private bool calculateWithRestQuantity = true;
        private bool decompositionOfRestQuantityTank = false;
        private bool decompositionOfRestQuantityPipes = false;
        private ADD_QUANTITY addQuantity = ADD_QUANTITY.NO_ADD;
        private INTAKE_MIX intakeMix = INTAKE_MIX.START;
        private bool isResidueFree = false;
        private bool splitFeedingPrPipe = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Calls the ProgramLine parameterless constructor and keeps the field defaults above.
        /// </summary>
        public OrderMixture()
            : base()
        {

        }
        
        /// <summary>
        /// Takes raw ints for the flags and enums. Type and the two enums are cast directly, and
        /// each flag goes through Convert.ToBoolean, which maps 0 to false and any other int to
        /// true (for example, calculateWithRestQuantity = 2 gives true).
        /// </summary>
        public OrderMixture(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int intakeInPercentOfDailyQuantity, int intakeNumber, int maxIntakeAtPen, int firstPenInIntakeCalculation, int mixture, int lastPenInIntakeCalcultion, double regulationQuantity, int otherScale, int processControllerNo, int calculateWithRestQuantity, int decompositionOfRestQuantityTank, int decompositionOfRestQuantityPipes, int addQuantity, int intakeMix, int isResidueFree, bool splitFeedingPrPipe)
        {
            Id = id;
            Type = (ProgramLineType)type;
            StepNumber = stepNumber;
            ScaleId = scaleId;
            DigitalAgitatorSpeed = AgitatorSpeed.STOP; 
            AnalogAgitatorSpeed = analogAgitatorSpeed;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;

            IsActive = isActive;

            // Assigning through the checked properties means any out-of-range argument makes the
            // constructor throw DataValidatingException. For example, intakeNumber = 5 fails the
            // 0–4 check, so no instance is returned.
            IntakeInPercentOfDailyQuantity = intakeInPercentOfDailyQuantity;
            IntakeNumber = intakeNumber;
            MaxIntakeAtPen = maxIntakeAtPen;
            FirstPenInIntakeCalculation = firstPenInIntakeCalculation;
            Mixture = mixture;
            LastPenInIntakeCalcultion = lastPenInIntakeCalcultion;
            RegulationQuantity = regulationQuantity;
            OtherScale = otherScale;
            ProcessControllerNo = processControllerNo;
            CalculateWithRestQuantity = Convert.ToBoolean(calculateWithRestQuantity);

            DecompositionOfRestQuantityTank = Convert.ToBoolean(decompositionOfRestQuantityTank);
            DecompositionOfRestQuantityPipes = Convert.ToBoolean(decompositionOfRestQuantityPipes);
            // Casting an int to an enum never fails in C#. An int that matches no ADD_QUANTITY
            // member is rejected by the AddQuantity setter's Enum.IsDefined check, and INTAKE_MIX
            // is handled the same way by its setter on the next line.
            AddQuantity = (ADD_QUANTITY)addQuantity;
            IntakeMix = (INTAKE_MIX)intakeMix;
            IsResidueFree = Convert.ToBoolean(isResidueFree);
            SplitFeedingPrPipe = splitFeedingPrPipe;
        }

        /// <summary>
        /// This is the typed counterpart of the previous constructor. The values arrive already as
        /// bools and enums, so no conversion is done, but the same property checks apply. clone
        /// uses this constructor.
        /// </summary>
        public OrderMixture(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int intakeInPercentOfDailyQuantity, int intakeNumber, int maxIntakeAtPen, int firstPenInIntakeCalculation, int mixture, int lastPenInIntakeCalcultion, double regulationQuantity, int otherScale, int processControllerNo, bool calculateWithRestQuantity, bool decompositionOfRestQuantityTank, bool decompositionOfRestQuantityPipes, ADD_QUANTITY addQuantity, INTAKE_MIX intakeMix, bool isResidueFree, bool splitFeedingPrPipe)
        {
            Id = id;
            Type = type;
            StepNumber = stepNumber;
            ScaleId = scaleId;
            DigitalAgitatorSpeed = AgitatorSpeed.STOP; 
            AnalogAgitatorSpeed = analogAgitatorSpeed;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;

            IsActive = isActive;

            IntakeInPercentOfDailyQuantity = intakeInPercentOfDailyQuantity;
            IntakeNumber = intakeNumber;
            MaxIntakeAtPen = maxIntakeAtPen;
            FirstPenInIntakeCalculation = firstPenInIntakeCalculation;
            Mixture = mixture;
            LastPenInIntakeCalcultion = lastPenInIntakeCalcultion;
            RegulationQuantity = regulationQuantity;
            OtherScale = otherScale;
            ProcessControllerNo = processControllerNo;
            CalculateWithRestQuantity = calculateWithRestQuantity;

            DecompositionOfRestQuantityTank = decompositionOfRestQuantityTank;
            DecompositionOfRestQuantityPipes = decompositionOfRestQuantityPipes;
            AddQuantity = addQuantity;
            IntakeMix = intakeMix;
            IsResidueFree = isResidueFree;
            SplitFeedingPrPipe = splitFeedingPrPipe;
        }
        
        /// <summary>
        /// Same as the typed constructor above but without an id. Id is never assigned here, so it
        /// keeps whatever value the ProgramLine base gives it.
        /// </summary>
        public OrderMixture(ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int intakeInPercentOfDailyQuantity, int intakeNumber, int maxIntakeAtPen, int firstPenInIntakeCalculation, int mixture, int lastPenInIntakeCalcultion, double regulationQuantity, int otherScale, int processControllerNo, bool calculateWithRestQuantity, bool decompositionOfRestQuantityTank, bool decompositionOfRestQuantityPipes, ADD_QUANTITY addQuantity, INTAKE_MIX intakeMix, bool isResidueFree, bool splitFeedingPrPipe)
        {
            Type = type;
            StepNumber = stepNumber;
            ScaleId = scaleId;
            DigitalAgitatorSpeed = AgitatorSpeed.STOP; 
            AnalogAgitatorSpeed = analogAgitatorSpeed;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;

            IsActive = isActive;

            IntakeInPercentOfDailyQuantity = intakeInPercentOfDailyQuantity;
            IntakeNumber = intakeNumber;
            MaxIntakeAtPen = maxIntakeAtPen;
            FirstPenInIntakeCalculation = firstPenInIntakeCalculation;
            Mixture = mixture;
            LastPenInIntakeCalcultion = lastPenInIntakeCalcultion;
            RegulationQuantity = regulationQuantity;
            OtherScale = otherScale;
            ProcessControllerNo = processControllerNo;
            CalculateWithRestQuantity = calculateWithRestQuantity;

            DecompositionOfRestQuantityTank = decompositionOfRestQuantityTank;
            DecompositionOfRestQuantityPipes = decompositionOfRestQuantityPipes;
            AddQuantity = addQuantity;
            IntakeMix = intakeMix;
            IsResidueFree = isResidueFree;
            SplitFeedingPrPipe = splitFeedingPrPipe;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The getter repeats the setter's range check. A value that reached the field by some path
        /// other than this setter throws on read instead of being returned.
        /// </summary>
        public int IntakeInPercentOfDailyQuantity
        {
            get
            {
                // Both bounds are inclusive, so 0 and 100 are accepted and -1 or 101 throw. The
                // same inclusive pattern is used by every range check below.
                if ((0 > intakeInPercentOfDailyQuantity || intakeInPercentOfDailyQuantity > 100))
                {
                    throw new DataValidatingException("\nIntakeInPercentOfDailyQuantity property not between 0 and 100.", "OrderMixture_IntakeInPercentOfDailyQuantity");
                }
                return intakeInPercentOfDailyQuantity;
            }
            set
            {
                if ((0 > value || value > 100))
                {
                    // The message includes the rejected value. The second argument is a key made
                    // of the class and property names, which every check in this class builds the
                    // same way.
                    throw new DataValidatingException("\nIntakeInPercentOfDailyQuantity set value not between 0 and 100. Value was " + value + ".", "OrderMixture_IntakeInPercentOfDailyQuantity");
                }
                else
                {
                    intakeInPercentOfDailyQuantity = value;
                }
            }
        }

        public int IntakeNumber
        {
            get
            {
                // Allows intake numbers 0 through 4. For example, 4 passes and 5 throws.
                if ((0 > intakeNumber || intakeNumber > 4))
                {
                    throw new DataValidatingException("\nIntakeNumber property not between 0 and 4.", "OrderMixture_IntakeNumber");
                }
                return intakeNumber;
            }
            set
            {
                if ((0 > value || value > 4))
                {
                    throw new DataValidatingException("\nIntakeNumber set value not between 0 and 4. Value was " + value + ".", "OrderMixture_IntakeNumber");
                }
                else
                {
                    intakeNumber = value;
                }
            }
        }

        public int MaxIntakeAtPen
        {
            get
            {
                // Uses the same 0–100 inclusive range as IntakeInPercentOfDailyQuantity.
                if ((0 > maxIntakeAtPen || maxIntakeAtPen > 100))
                {
                    throw new DataValidatingException("\nMaxIntakeAtPen property not between 0 and 100.", "OrderMixture_MaxIntakeAtPen");
                }
                return maxIntakeAtPen;
            }
            set
            {
                if ((0 > value || value > 100))
                {
                    throw new DataValidatingException("\nMaxIntakeAtPen set value not between 0 and 100. Value was " + value + ".", "OrderMixture_MaxIntakeAtPen");
                }
                else
                {
                    maxIntakeAtPen = value;
                }
            }
        }

        public int FirstPenInIntakeCalculation
        {
            get
            {
                // Allows pens 0 through 999. Nothing in the class compares this value with
                // LastPenInIntakeCalcultion, so the first pen may be greater than the last.
                if ((0 > firstPenInIntakeCalculation || firstPenInIntakeCalculation > 999))
                {
                    throw new DataValidatingException("\nFirstPenInIntakeCalculation property not between 0 and 999.", "OrderMixture_FirstPenInIntakeCalculation");
                }
                return firstPenInIntakeCalculation;
            }
            set
            {
                if ((0 > value || value > 999))
                {
                    throw new DataValidatingException("\nFirstPenInIntakeCalculation set value not between 0 and 999. Value was " + value + ".", "OrderMixture_FirstPenInIntakeCalculation");
                }
                else
                {
                    firstPenInIntakeCalculation = value;
                }
            }
        }

        public int Mixture
        {
            get
            {
                // Allows mixtures 0 through 50. The field default of 1 is inside this range.
                if ((0 > mixture || mixture > 50))
                {
                    throw new DataValidatingException("\nMixture property not between 0 and 50.", "OrderMixture_Mixture");
                }
                return mixture;
            }
            set
            {
                if ((0 > value || value > 50))
                {
                    throw new DataValidatingException("\nMixture set value not between 0 and 50. Value was " + value + ".", "OrderMixture_Mixture");
                }
                else
                {
                    mixture = value;
                }
            }
        }

        public int LastPenInIntakeCalcultion
        {
            get
            {
                // Uses the same 0–999 range as FirstPenInIntakeCalculation, and is checked
                // independently of it.
                if ((0 > lastPenInIntakeCalcultion || lastPenInIntakeCalcultion > 999))
                {
                    throw new DataValidatingException("\nLastPenInIntakeCalcultion property not between 0 and 999.", "OrderMixture_LastPenInIntakeCalcultion");
                }
                return lastPenInIntakeCalcultion;
            }
            set
            {
                if ((0 > value || value > 999))
                {
                    throw new DataValidatingException("\nLastPenInIntakeCalcultion set value not between 0 and 999. Value was " + value + ".", "OrderMixture_LastPenInIntakeCalcultion");
                }
                else
                {
                    lastPenInIntakeCalcultion = value;
                }
            }
        }

        public double RegulationQuantity
        {
            get
            {
                // Accepts 0.000 through 99999.999 inclusive, so 99999.9995 throws. NaN compares
                // false on both sides, so it passes this check.
                if ((0.000 > regulationQuantity || regulationQuantity > 99999.999))
                {
                    throw new DataValidatingException("\nRegulationQuantity property not between 0 and 99.999,999.", "OrderMixture_RegulationQuantity");
                }
                return regulationQuantity;
            }
            set
            {
                if ((0.000 > value || value > 99999.999))
                {
                    throw new DataValidatingException("\nRegulationQuantity set value not between 0 and 99.999,999. Value was " + value + ".", "OrderMixture_RegulationQuantity");
                }
                else
                {
                    regulationQuantity = value;
                }
            }
        }

        public INTAKE_MIX IntakeMix
        {
            get
            {
                // Enum.IsDefined accepts only values that equal a named INTAKE_MIX member. A
                // number cast to INTAKE_MIX that matches no member throws here.
                if (false == Enum.IsDefined(typeof(INTAKE_MIX), intakeMix))
                {
                    throw new DataValidatingException("\nIntakeMix property not a valid enum.", "OrderMixture_IntakeMix");
                }
                return intakeMix;
            }
            set
            {
                if (false == Enum.IsDefined(typeof(INTAKE_MIX), value))
                {
                    throw new DataValidatingException("\nIntakeMix set value not a valid enum. Value was " + value + ".", "OrderMixture_IntakeMix");
                }
                else
                {
                    intakeMix = value;
                }
            }
        }

        public int OtherScale
        {
            get
            {
                // Allows scale numbers 0 through 5.
                if ((0 > otherScale || otherScale > 5))
                {
                    throw new DataValidatingException("\nOtherScale property not between 0 and 5.", "OrderMixture_OtherScale");
                }
                return otherScale;
            }
            set
            {
                if ((0 > value || value > 5))
                {
                    throw new DataValidatingException("\nOtherScale set value not between 0 and 5. Value was " + value + ".", "OrderMixture_OtherScale");
                }
                else
                {
                    otherScale = value;
                }
            }
        }

        public int ProcessControllerNo
        {
            get
            {
                // Allows controller numbers 0 through 199.
                if ((0 > processControllerNo || processControllerNo > 199))
                {
                    throw new DataValidatingException("\nProcessControllerNo property not between 0 and 199.", "OrderMixture_ProcessControllerNo");
                }
                return processControllerNo;
            }
            set
            {
                if ((0 > value || value > 199))
                {
                    throw new DataValidatingException("\nProcessControllerNo set value not between 0 and 199. Value was " + value + ".", "OrderMixture_ProcessControllerNo");
                }
                else
                {
                    processControllerNo = value;
                }
            }
        }

        /// <summary>
        /// This and the other bool settings below have no checks, because any bool value is
        /// accepted.
        /// </summary>
        public bool CalculateWithRestQuantity
        {
            get
            {
                return calculateWithRestQuantity;
            }
            set
            {
                calculateWithRestQuantity = value;
            }
        }

        public bool DecompositionOfRestQuantityTank
        {
            get
            {
                return decompositionOfRestQuantityTank;
            }
            set
            {
                decompositionOfRestQuantityTank = value;
            }
        }

        public bool DecompositionOfRestQuantityPipes
        {
            get
            {
                return decompositionOfRestQuantityPipes;
            }
            set
            {
                decompositionOfRestQuantityPipes = value;
            }
        }

        public bool IsResidueFree
        {
            get
            {
                return isResidueFree;
            }
            set
            {
                isResidueFree = value;
            }
        }

        public ADD_QUANTITY AddQuantity
        {
            get
            {
                // Uses the same Enum.IsDefined rule as IntakeMix, this time against ADD_QUANTITY.
                if (false == Enum.IsDefined(typeof(ADD_QUANTITY), addQuantity))
                {
                    throw new DataValidatingException("\nAddQuantity property not a valid enum.", "OrderMixture_AddQuantity");
                }
                return addQuantity;
            }
            set
            {
                if (false == Enum.IsDefined(typeof(ADD_QUANTITY), value))
                {
                    throw new DataValidatingException("\nAddQuantity set value not a valid enum. Value was " + value + ".", "OrderMixture_AddQuantity");
                }
                else
                {
                    addQuantity = value;
                }
            }
        }

        public bool SplitFeedingPrPipe
        {
            get
            {
                return splitFeedingPrPipe;
            }
            set
            {
                splitFeedingPrPipe = value;
            }
        }

        #endregion

        /// <summary>
        /// Reads every value through its getter, so a stored value outside its range throws
        /// DataValidatingException here rather than being copied. All copied values are ints,
        /// doubles, bools or enums, so the copy shares no mutable state with the original through
        /// these settings.
        /// </summary>
        public override ProgramLine clone()
        {
            OrderMixture om =
                new OrderMixture(
                this.Id,
                this.Type,
                this.StepNumber,
                this.ScaleId,
                this.DigitalAgitatorSpeed,
                this.AnalogAgitatorSpeed,
                this.FK_ProgramProcess_Number,
                this.IsActive,
                this.IntakeInPercentOfDailyQuantity,
                this.IntakeNumber,
                this.MaxIntakeAtPen,
                this.FirstPenInIntakeCalculation,
                this.Mixture,
                this.LastPenInIntakeCalcultion,
                this.RegulationQuantity,
                this.OtherScale,
                this.ProcessControllerNo,
                this.CalculateWithRestQuantity,
                this.DecompositionOfRestQuantityTank,
                this.DecompositionOfRestQuantityPipes,
                this.AddQuantity,
                this.IntakeMix,
                this.IsResidueFree,
                this.SplitFeedingPrPipe);
            return om;
        }

        #region ISerializable Members
        /// <summary>
        /// Field initializers run before this body, so the defaults above are in place before
        /// SerializationHelper.deserializeObject fills the instance.
        /// </summary>
        public OrderMixture(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }
        /// <summary>
        /// Passes the whole instance to SerializationHelper.serializeObject. This must stay paired
        /// with the deserialization constructor above.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
        #endregion
    }
}
