/*
 * Holds the settings of one program line that takes an intake from a buffer tank, as a ProgramLine
 * subtype that can be serialized. Values arrive either as raw database column integers, which the
 * first constructor casts to enums or converts to booleans, or as already typed values; both
 * constructors route every assignment through the property setters. Each numeric or enum property
 * checks its range when set and checks the stored field again when read, throwing
 * DataValidatingException with a per-property key on failure. clone reads every property and feeds
 * them to the typed constructor, so a copy passes the same checks, and serialization in both
 * directions is delegated to SerializationHelper.
 */
#region Using directives

using System;
using System.Runtime.Serialization;

#endregion

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// This class represents the <b>IntakeFromBuffertank</b> database entity
    /// </summary> 
    [Serializable]
    public class IntakeFromBuffertank : ProgramLine, ISerializable
    {
        //*****
        // declaration of attributes
        //*****
        private int otherScale;
        /// <summary>
        /// The backing fields below are only written through their properties in both value
        /// constructors, except calculateWithRestQuantity, whose property does no checking anyway.
        /// Every field of this class is a value type (int, double, bool or enum), so copying a
        /// field copies the whole value.
        /// </summary>
        private int processControllerNo;
        /// <summary>
        /// This initializer only survives the parameterless constructor; both value constructors
        /// overwrite it. Field initializers run before any constructor body, so MIDDLE is also
        /// already in place when the serialization constructor hands the object to
        /// SerializationHelper.
        /// </summary>
        private AgitatorSpeed remoteDigitalAgitatorSpeed = AgitatorSpeed.MIDDLE;
        private int remoteAnalogAgitatorSpeed;
        private int intakeAsComponentNo;
        /// <summary>
        /// Together with acceptableQuantityInKg, regulationQuantity and maxIntakeFromResidueTank,
        /// this is one of the four doubles, each checked against the same closed range 0.000 to
        /// 99999.999.
        /// </summary>
        private double intakeQuantity;
        private double acceptableQuantityInKg;
        /// <summary>
        /// Fields of enum type start at the enum's zero value under the parameterless constructor;
        /// if zero is not a defined member of that enum, the matching getter throws until a valid
        /// value is set.
        /// </summary>
        private PREPARATIONTYPE preparation;
        private int intakeInPercentOfDailyQuantity;
        private int intakeNumber;
        private int maxIntakeAtPen;
        private int firstPenInIntakeCalculation;
        private int mixture;
        private int lastPenInIntakeCalcultion;
        private ADD_QUANTITY addQuantity;
        private double regulationQuantity;
        /// <summary>
        /// Like the other enum fields, this is checked with Enum.IsDefined on every get and set,
        /// not on assignment in the raw constructor's cast.
        /// </summary>
        private INTAKE_TYPE intakeType;
        private INTAKE_MIX intakeMix;
        private bool isResidueFree;
        private int receiverScale;
        private int receiverProcessControllerNo;
        /// <summary>
        /// Starts true, so an object built with the parameterless constructor calculates with the
        /// rest quantity unless told otherwise; both value constructors replace it with the given
        /// flag.
        /// </summary>
        private bool calculateWithRestQuantity = true;
        private bool decompositionOfRestQuantityTank;
        private bool decompositionOfRestQuantityPipes;
        private double maxIntakeFromResidueTank;
        private AMOUNT_FROM_RESIDUE_TANK amountTypeFromResidueTank;
        private int mixComponent;
        /// <summary>
        /// Unlike the other flags, this one is already a bool in the raw constructor's parameter
        /// list, so it needs no conversion there.
        /// </summary>
        private bool splitFeedingPrPipe;

    
        /// <summary> 
        /// Constructor to instantly create an instance of this class.
        /// </summary> 
        public IntakeFromBuffertank()
        {

        }
    
        /// <summary> 
        /// Constructor to instantly create an instance of this class. 
        /// Needes the database column information of the store procedure.
        /// </summary>
        public IntakeFromBuffertank (int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int otherScale, int processControllerNo, int remoteDigitalAgitatorSpeed, int remoteAnalogAgitatorSpeed, int intakeAsComponentNo, double intakeQuantity, double acceptableQuantityInKg, int preparation, int intakeInPercentOfDailyQuantity, int intakeNumber, int maxIntakeAtPen, int firstPenInIntakeCalculation, int mixture, int lastPenInIntakeCalcultion, int addQuantity, double regulationQuantity, int intakeType, int intakeMix, int isResidueFree, int receiverScale, int receiverProcessControllerNo, int decompositionOfRestQuantityTank, int decompositionOfRestQuantityPipes, int calculateWithRestQuantity, int amountTypeFromResidueTank, double maxIntakeFromResidueTank, int mixComponent, bool splitFeedingPrPipe)
        {
            // Every assignment here goes through a property, so one out-of-range column aborts
            // construction with DataValidatingException. For example intakeNumber 5 passes
            // everything up to IntakeNumber and then fails its 0 to 4 check; the partly filled
            // object is never returned.
            Id = id;
            // A cast from int to an enum never fails by itself; for the enum properties of this
            // class, the setter's Enum.IsDefined check is what rejects an undefined number.
            Type = (ProgramLineType)type;
            StepNumber = stepNumber;
            ScaleId = scaleId;
            DigitalAgitatorSpeed = (AgitatorSpeed)digitalAgitatorSpeed;
            AnalogAgitatorSpeed = analogAgitatorSpeed;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            IsActive = isActive;
            OtherScale = otherScale;
            ProcessControllerNo = processControllerNo;
            // An undefined speed number, say one past the last member, becomes an enum value here
            // without error and is rejected by the RemoteDigitalAgitatorSpeed setter, whose
            // message then shows the raw number.
            RemoteDigitalAgitatorSpeed = (AgitatorSpeed)remoteDigitalAgitatorSpeed;
            RemoteAnalogAgitatorSpeed = remoteAnalogAgitatorSpeed;
            IntakeAsComponentNo = intakeAsComponentNo;
            IntakeQuantity = intakeQuantity;
            AcceptableQuantityInKg = acceptableQuantityInKg;
            // The raw column is cast and then validated by the Preparation setter, the same
            // pattern as AddQuantity, IntakeType, IntakeMix and AmountTypeFromResidueTank below.
            Preparation = (PREPARATIONTYPE)preparation;
            IntakeInPercentOfDailyQuantity = intakeInPercentOfDailyQuantity;
            IntakeNumber = intakeNumber;
            MaxIntakeAtPen = maxIntakeAtPen;
            FirstPenInIntakeCalculation = firstPenInIntakeCalculation;
            Mixture = mixture;
            LastPenInIntakeCalcultion = lastPenInIntakeCalcultion;
            AddQuantity = (ADD_QUANTITY)addQuantity;
            RegulationQuantity = regulationQuantity;
            IntakeType = (INTAKE_TYPE)intakeType;
            IntakeMix = (INTAKE_MIX)intakeMix;
            // Convert.ToBoolean on an int yields false only for 0; any other value, such as 1, 2
            // or -1, becomes true, so these flag columns get no range check.
            IsResidueFree = Convert.ToBoolean(isResidueFree);
            ReceiverScale = receiverScale;
            ReceiverProcessControllerNo = receiverProcessControllerNo;
            DecompositionOfRestQuantityTank = Convert.ToBoolean(decompositionOfRestQuantityTank);
            DecompositionOfRestQuantityPipes = Convert.ToBoolean(decompositionOfRestQuantityPipes);
            // Assigns the field directly instead of the property; because
            // CalculateWithRestQuantity has no check, the result is the same as going through the
            // setter.
            this.calculateWithRestQuantity = Convert.ToBoolean(calculateWithRestQuantity);
            // The cast is written with a space but behaves like the others; an undefined number is
            // caught by the AmountTypeFromResidueTank setter.
            AmountTypeFromResidueTank = (AMOUNT_FROM_RESIDUE_TANK) amountTypeFromResidueTank;
            MaxIntakeFromResidueTank = maxIntakeFromResidueTank;
            MixComponent = mixComponent;
            SplitFeedingPrPipe = splitFeedingPrPipe;
	
        } // end ctor

        /// <summary> 
        /// Constructor to instantly create an instance of this class 
        /// from already typed values.
        /// </summary>
        public IntakeFromBuffertank (int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int otherScale, int processControllerNo, AgitatorSpeed remoteDigitalAgitatorSpeed, int remoteAnalogAgitatorSpeed, int intakeAsComponentNo, double intakeQuantity, double acceptableQuantityInKg, PREPARATIONTYPE preparation, int intakeInPercentOfDailyQuantity, int intakeNumber, int maxIntakeAtPen, int firstPenInIntakeCalculation, int mixture, int lastPenInIntakeCalcultion, ADD_QUANTITY addQuantity, double regulationQuantity, INTAKE_TYPE intakeType, INTAKE_MIX intakeMix, bool isResidueFree, int receiverScale, int receiverProcessControllerNo, bool decompositionOfRestQuantityTank, bool decompositionOfRestQuantityPipes, bool calculateWithRestQuantity, AMOUNT_FROM_RESIDUE_TANK amountTypeFromResidueTank, double maxIntakeFromResidueTank, int mixComponent, bool splitFeedingPrPipe)
        {
            // Same assignments in the same order as the raw constructor, minus the casts and
            // conversions; clone relies on this overload, and the setters still validate, so typed
            // but out-of-range values throw just as raw ones do.
            Id = id;
            Type = type;
            StepNumber = stepNumber;
            ScaleId = scaleId;
            DigitalAgitatorSpeed = digitalAgitatorSpeed;
            AnalogAgitatorSpeed = analogAgitatorSpeed;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            IsActive = isActive;
            OtherScale = otherScale;
            ProcessControllerNo = processControllerNo;
            RemoteDigitalAgitatorSpeed = remoteDigitalAgitatorSpeed;
            RemoteAnalogAgitatorSpeed = remoteAnalogAgitatorSpeed;
            IntakeAsComponentNo = intakeAsComponentNo;
            IntakeQuantity = intakeQuantity;
            AcceptableQuantityInKg = acceptableQuantityInKg;
            Preparation = preparation;
            IntakeInPercentOfDailyQuantity = intakeInPercentOfDailyQuantity;
            IntakeNumber = intakeNumber;
            MaxIntakeAtPen = maxIntakeAtPen;
            FirstPenInIntakeCalculation = firstPenInIntakeCalculation;
            Mixture = mixture;
            LastPenInIntakeCalcultion = lastPenInIntakeCalcultion;
            AddQuantity = addQuantity;
            RegulationQuantity = regulationQuantity;
            IntakeType = intakeType;
            IntakeMix = intakeMix;
            IsResidueFree = isResidueFree;
            ReceiverScale = receiverScale;
            ReceiverProcessControllerNo = receiverProcessControllerNo;
            DecompositionOfRestQuantityTank = decompositionOfRestQuantityTank;
            DecompositionOfRestQuantityPipes = decompositionOfRestQuantityPipes;
            // Direct field write, equivalent to the unchecked CalculateWithRestQuantity setter.
            this.calculateWithRestQuantity = calculateWithRestQuantity;
            AmountTypeFromResidueTank = amountTypeFromResidueTank;
            MaxIntakeFromResidueTank = maxIntakeFromResidueTank;
            MixComponent = mixComponent;
            SplitFeedingPrPipe = splitFeedingPrPipe;

        } // end ctor
    
    
        //*****
        // implementation of properties
        //*****
        /// <summary>
        /// Gets or sets the mix component
        /// </summary>
        /// <exception cref="DataValidatingException">Throws an exception if value is not between 0 and 99.</exception>
        public int MixComponent
        {
            get
            {
                // The getter rechecks the stored value instead of trusting the setter, so a field
                // that ever holds something outside 0 to 99 makes every read throw; clone reads
                // this property and would fail the same way.
                if (0 > mixComponent || mixComponent > 99)
                {
                    throw new DataValidatingException("\nMixComponent property not between 0 and 99.",
                                                      "IntakeFromBuffertank_MixComponent");
                }
                return mixComponent;
            }
            set
            {
                // Closed range: 0 and 99 are accepted, -1 and 100 are rejected, and the field
                // keeps its previous value when the check fails.
                if (0 > value || value > 99)
                {
                    throw new DataValidatingException("\nMixComponent set value not between 0 and 99. Value was " + value + ".", 
                                                      "IntakeFromBuffertank_MixComponent");
                }
                mixComponent = value;
            }
        }

        /// <summary>
        /// Gets or sets the AmountTypeFromResidueTank
        /// </summary>
        /// <exception cref="DataValidatingException">Throws an exception if value
        ///  is not of type AmountTypeFromResidueTank.</exception>
        public AMOUNT_FROM_RESIDUE_TANK AmountTypeFromResidueTank
        {
            get
            {
                // Enum.IsDefined compares against the declared members, so a value produced by
                // casting an arbitrary integer fails here even though the cast itself succeeded.
                if (!Enum.IsDefined(typeof(AMOUNT_FROM_RESIDUE_TANK), amountTypeFromResidueTank))
                {
                    throw new DataValidatingException("\namountTypeFromResidueTank property not a valid enum.",
                                                      "IntakeFromBuffertank_amountTypeFromResidueTank");
                }

                return amountTypeFromResidueTank;
            }
            set
            {
                if (!Enum.IsDefined(typeof(AMOUNT_FROM_RESIDUE_TANK), value))
                {
                    // Concatenating an undefined enum value prints its number, while a defined one
                    // prints its member name, so the message shows the raw value that was
                    // rejected.
                    throw new DataValidatingException("\namountTypeFromResidueTank set value not a valid enum. Value was " + 
                                                      value + ".", "IntakeFromBuffertank_amountTypeFromResidueTank");
                }
                amountTypeFromResidueTank = value;

            }
        }

        /// <summary>
        /// Gets or sets the MaxIntakeFromResidueTank
        /// </summary>
        /// <exception cref="DataValidatingException">Throws an exception if value is not between 0 and 99999.999.</exception>
        public double MaxIntakeFromResidueTank
        {
            get
            {
                // Range 0.000 to 99999.999 inclusive; for example 99999.999 passes while 100000.0
                // and -0.001 throw.
                if (0.000 > maxIntakeFromResidueTank || maxIntakeFromResidueTank > 99999.999)
                {
                    throw new DataValidatingException("\nMaxIntakeFromResidueTank property not between 0 and 99999.999.",
                                                      "IntakeFromBuffertank_MaxIntakeFromResidueTank");
                }
                return maxIntakeFromResidueTank;
            }
            set
            {
                if (0.000 > value || value > 99999.999)
                {
                    // Concatenating a double uses its default ToString, which follows the current
                    // culture, so the reported value can appear with a comma decimal separator.
                    throw new DataValidatingException("\nMaxIntakeFromResidueTank set value not between 0 and 99999.999. Value was " + value + ".", 
                                                      "IntakeFromBuffertank_MaxIntakeFromResidueTank");
                }
                maxIntakeFromResidueTank = value;
            }
        }

        /// <summary>
        /// Gets or sets the ReceiverScale
        /// </summary>
        /// <exception cref="DataValidatingException">Throws an exception if value is not between 0 and 5.</exception>
        public int ReceiverScale
        {
            get
            {
                // Allowed receiver scale numbers are 0 through 5, the same bound OtherScale uses.
                if (0 > receiverScale || receiverScale > 5)
                {
                    throw new DataValidatingException("\nReceiverScale property not between 0 and 5.",
                                                      "IntakeFromBuffertank_ReceiverScale");
                }
                return receiverScale;
            }
            set
            {
                if (0 > value || value > 5)
                {
                    // The setter message includes the rejected value; the getter message above
                    // does not, because it reports the stored field instead.
                    throw new DataValidatingException("\nReceiverScale set value not between 0 and 5. Value was " + value + ".", 
                                                      "IntakeFromBuffertank_ReceiverScale");
                }
                receiverScale = value;
            }
        }

        /// <summary>
        /// Gets or sets the ReceiverProcessControllerNo
        /// </summary>
        /// <exception cref="DataValidatingException">Throws a exception if value is not between 0 and 199.</exception>
        public int ReceiverProcessControllerNo
        {
            get
            {
                // Range 0 to 199, the same bound ProcessControllerNo uses, so both controller
                // numbers accept exactly the same values.
                if (0 > receiverProcessControllerNo || receiverProcessControllerNo > 199)
                {
                    throw new DataValidatingException("\nReceiverProcessControllerNo property not between 0 and 199.",
                                                      "IntakeFromBuffertank_ReceiverProcessControllerNo");
                }
                return receiverProcessControllerNo;
            }
            set
            {
                if (0 > value || value > 199)
                {
                    throw new DataValidatingException("\nReceiverProcessControllerNo set value not between 0 and 199. Value was " + value + ".", 
                                                      "IntakeFromBuffertank_ReceiverProcessControllerNo");
                }
                receiverProcessControllerNo = value;
            }
        }

        /// <summary>
        /// Gets or sets the CalculateWithRestQuantity
        /// </summary>
        public bool CalculateWithRestQuantity
        {
            get
            {
                // No validation: any bool is valid, so this getter cannot throw, unlike most
                // properties here.
                return calculateWithRestQuantity;
            }
            set
            {
                calculateWithRestQuantity = value;
            }
        }

        /// <summary>
        /// Gets or sets the DecompositionOfRestQuantityTank
        /// </summary>
        public bool DecompositionOfRestQuantityTank
        {
            get
            {
                // Plain flag without checks; the raw constructor derives it from a column through
                // Convert.ToBoolean.
                return decompositionOfRestQuantityTank;
            }
            set
            {
                decompositionOfRestQuantityTank = value;
            }
        }

        /// <summary>
        /// Gets or sets the DecompositionOfRestQuantityPipes
        /// </summary>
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

        /// <summary>
        /// Gets or sets the IsResidueFree
        /// </summary>
        public bool IsResidueFree
        {
            get
            {
                // Plain flag; set from a nonzero or zero database column in the raw constructor.
                return isResidueFree;
            }
            set
            {
                isResidueFree = value;
            }
        }

        /// <summary>
        /// Gets or sets the AddQuantity
        /// </summary>
        /// <exception cref="DataValidatingException">Throws an exception if value
        ///  is not of type AddQuantity.</exception>
        public ADD_QUANTITY AddQuantity
        {
            get
            {
                // Rechecked on read, so an undefined stored value, for example the enum's zero
                // value when zero is not declared, throws here instead of being returned.
                if (!Enum.IsDefined(typeof(ADD_QUANTITY), addQuantity))
                {
                    throw new DataValidatingException("\nAddQuantity property not a valid enum.",
                                                      "IntakeFromBuffertank_AddQuantity");
                }

                return addQuantity;
            }
            set
            {
                if (!Enum.IsDefined(typeof(ADD_QUANTITY), value))
                {
                    throw new DataValidatingException("\nAddQuantity set value not a valid enum. Value was " + value + ".", 
                                                      "IntakeFromBuffertank_AddQuantity");
                }
                addQuantity = value;

            }
        }

        /// <summary>
        /// Gets or sets the RegulationQuantity
        /// </summary>
        /// <exception cref="DataValidatingException">Throws an exception if value is not between 0 and 99999.999.
        ///  </exception>
        public double RegulationQuantity
        {
            get
            {
                // Same 0.000 to 99999.999 bound as IntakeQuantity; the message writes the upper
                // bound as 99.999,999, dot for thousands and comma for decimals, which is the same
                // number.
                if (0.000 > regulationQuantity || regulationQuantity > 99999.999)
                {
                    throw new DataValidatingException("\nRegulationQuantity property not between 0 and 99.999,999.",
                                                      "IntakeFromBuffertank_RegulationQuantity");
                }
                return regulationQuantity;
            }
            set
            {
                if (0.000 > value || value > 99999.999)
                {
                    // Rejected values leave regulationQuantity unchanged, because the assignment
                    // below is only reached after the check.
                    throw new DataValidatingException("\nRegulationQuantity set value not between 0 and 99.999,999. Value was " + value + ".", 
                                                      "IntakeFromBuffertank_RegulationQuantity");
                }
                regulationQuantity = value;
            }
        }

        /// <summary>
        /// Gets or sets the IntakeType
        /// </summary>
        /// <exception cref="DataValidatingException">Throws an exception if value
        /// is not of type IntakeTypeEnum.</exception>
        public INTAKE_TYPE IntakeType
        {
            get
            {
                // Both accessors apply Enum.IsDefined to INTAKE_TYPE; the getter throws without
                // the value, the setter with it.
                if (!Enum.IsDefined(typeof(INTAKE_TYPE), intakeType))
                {
                    throw new DataValidatingException("\nIntakeType property not a valid enum.",
                                                      "IntakeFromBuffertank_IntakeType");
                }

                return intakeType;
            }
            set
            {
                if (!Enum.IsDefined(typeof(INTAKE_TYPE), value))
                {
                    throw new DataValidatingException("\nIntakeType set value not a valid enum. Value was " + value + ".", 
                                                      "IntakeFromBuffertank_IntakeType");
                }
                intakeType = value;
            }
        }

        /// <summary>
        /// Gets or sets the IntakeMix
        /// </summary>
        /// <exception cref="DataValidatingException">Throws an exception if value
        ///  is not of type IntakeMix.</exception>
        public INTAKE_MIX IntakeMix
        {
            get
            {
                // Checked against the declared INTAKE_MIX members on each read, the same way as
                // IntakeType.
                if (!Enum.IsDefined(typeof(INTAKE_MIX), intakeMix))
                {
                    throw new DataValidatingException("\nIntakeMix property not a valid enum.",
                                                      "IntakeFromBuffertank_IntakeMix");
                }

                return intakeMix;
            }
            set
            {
                if (!Enum.IsDefined(typeof(INTAKE_MIX), value))
                {
                    throw new DataValidatingException("\nIntakeMix set value not a valid enum. Value was " + value + ".", 
                                                      "IntakeFromBuffertank_IntakeMix");
                }
                intakeMix = value;
            }
        }

        /// <summary>
        /// Gets or sets the IntakeInPercentOfDailyQuantity
        /// </summary>
        /// <exception cref="DataValidatingException">Throws an exception if value is not between 0 and 100.</exception>
        public int IntakeInPercentOfDailyQuantity
        {
            get
            {
                // A percentage: 0 and 100 both pass, 101 throws.
                if (0 > intakeInPercentOfDailyQuantity || intakeInPercentOfDailyQuantity > 100)
                {
                    throw new DataValidatingException("\nIntakeInPercentOfDailyQuantity property not between 0 and 100.",
                                                      "IntakeFromBuffertank_IntakeInPercentOfDailyQuantity");
                }
                return intakeInPercentOfDailyQuantity;
            }
            set
            {
                if (0 > value || value > 100)
                {
                    throw new DataValidatingException("\nIntakeInPercentOfDailyQuantity set value not between 0 and 100. Value was " + value + ".", 
                                                      "IntakeFromBuffertank_IntakeInPercentOfDailyQuantity");
                }
                intakeInPercentOfDailyQuantity = value;
            }
        }

        /// <summary>
        /// Gets or sets the IntakeNumber
        /// </summary>
        /// <exception cref="DataValidatingException">Throws an exception if value is not between 0 and 4.</exception>
        public int IntakeNumber
        {
            get
            {
                // Only 0 to 4 is accepted; this is the tightest integer range in the class apart
                // from the scale numbers.
                if (0 > intakeNumber || intakeNumber > 4)
                {
                    throw new DataValidatingException("\nIntakeNumber property not between 0 and 4.",
                                                      "IntakeFromBuffertank_IntakeNumber");
                }
                return intakeNumber;
            }
            set
            {
                if (0 > value || value > 4)
                {
                    throw new DataValidatingException("\nIntakeNumber set value not between 0 and 4. Value was " + value + ".", 
                                                      "IntakeFromBuffertank_IntakeNumber");
                }
                intakeNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets the MaxIntakeAtPen
        /// </summary>
        /// <exception cref="DataValidatingException">Throws an exception if value is not between 0 and 100.</exception>
        public int MaxIntakeAtPen
        {
            get
            {
                // Same 0 to 100 bound as IntakeInPercentOfDailyQuantity.
                if (0 > maxIntakeAtPen || maxIntakeAtPen > 100)
                {
                    throw new DataValidatingException("\nMaxIntakeAtPen property not between 0 and 100.",
                                                      "IntakeFromBuffertank_MaxIntakeAtPen");
                }
                return maxIntakeAtPen;
            }
            set
            {
                if (0 > value || value > 100)
                {
                    throw new DataValidatingException("\nMaxIntakeAtPen set value not between 0 and 100. Value was " + value + ".", 
                                                      "IntakeFromBuffertank_MaxIntakeAtPen");
                }
                maxIntakeAtPen = value;
            }
        }

        /// <summary>
        /// Gets or sets the FirstPenInIntakeCalculation
        /// </summary>
        /// <exception cref="DataValidatingException">Throws an exception if value is not between 0 and 999.</exception>
        public int FirstPenInIntakeCalculation
        {
            get
            {
                // Checked alone against 0 to 999; no relation to LastPenInIntakeCalcultion is
                // checked, so a first pen of 500 and a last pen of 10 both pass.
                if (0 > firstPenInIntakeCalculation || firstPenInIntakeCalculation > 999)
                {
                    throw new DataValidatingException("\nFirstPenInIntakeCalculation property not between 0 and 999.",
                                                      "IntakeFromBuffertank_FirstPenInIntakeCalculation");
                }
                return firstPenInIntakeCalculation;
            }
            set
            {
                if (0 > value || value > 999)
                {
                    throw new DataValidatingException("\nFirstPenInIntakeCalculation set value not between 0 and 999. Value was " + value + ".", 
                                                      "IntakeFromBuffertank_FirstPenInIntakeCalculation");
                }
                firstPenInIntakeCalculation = value;
            }
        }

        /// <summary>
        /// Gets or sets the Mixture
        /// </summary>
        /// <exception cref="DataValidatingException">Throws an exception if value is not between 0 and 50.</exception>
        public int Mixture
        {
            get
            {
                // Mixture numbers run from 0 to 50, a different bound from MixComponent's 0 to 99.
                if (0 > mixture || mixture > 50)
                {
                    throw new DataValidatingException("\nMixture property not between 0 and 50.",
                                                      "IntakeFromBuffertank_Mixture");
                }
                return mixture;
            }
            set
            {
                if (0 > value || value > 50)
                {
                    throw new DataValidatingException("\nMixture set value not between 0 and 50. Value was " + value + ".", 
                                                      "IntakeFromBuffertank_Mixture");
                }
                mixture = value;
            }
        }

        /// <summary>
        /// Gets or sets the LastPenInIntakeCalcultion
        /// </summary>
        /// <exception cref="DataValidatingException">Throws an exception if value is not between 0 and 999.</exception>
        public int LastPenInIntakeCalcultion
        {
            get
            {
                // Same 0 to 999 range as FirstPenInIntakeCalculation, checked independently of it.
                if (0 > lastPenInIntakeCalcultion || lastPenInIntakeCalcultion > 999)
                {
                    throw new DataValidatingException("\nLastPenInIntakeCalcultion property not between 0 and 999.",
                                                      "IntakeFromBuffertank_LastPenInIntakeCalcultion");
                }
                return lastPenInIntakeCalcultion;
            }
            set
            {
                if (0 > value || value > 999)
                {
                    throw new DataValidatingException("\nLastPenInIntakeCalcultion set value not between 0 and 999. Value was " + value + ".", 
                                                      "IntakeFromBuffertank_LastPenInIntakeCalcultion");
                }
                lastPenInIntakeCalcultion = value;
            }
        }

        /// <summary>
        /// Gets or sets the OtherScale
        /// </summary>
        /// <exception cref="DataValidatingException">Throws an exception
        /// if value is not between 0 and 5.</exception>
        public int OtherScale
        {
            get
            {
                // Same 0 to 5 bound as ReceiverScale.
                if (0 > otherScale || otherScale > 5)
                {
                    throw new DataValidatingException("\nOtherScale property not between 0 and 5.",
                                                      "IntakeFromBuffertank_OtherScale");
                }
                return otherScale;
            }
            set
            {
                if (0 > value || value > 5)
                {
                    throw new DataValidatingException("\nOtherScale set value not between 0 and 5. Value was " + value + ".", 
                                                      "IntakeFromBuffertank_OtherScale");
                }
                otherScale = value;
            }
        }

        /// <summary>
        /// Gets or sets the ProcessControllerNo
        /// </summary>
        /// <exception cref="DataValidatingException">Throws a exception if value
        ///  is not between 0 and 199.</exception>
        public int ProcessControllerNo
        {
            get
            {
                // Range 0 to 199, shared with ReceiverProcessControllerNo.
                if (0 > processControllerNo || processControllerNo > 199)
                {
                    throw new DataValidatingException("\nProcessControllerNo property not between 0 and 199.",
                                                      "IntakeFromBuffertank_ProcessControllerNo");
                }
                return processControllerNo;
            }
            set
            {
                if (0 > value || value > 199)
                {
                    throw new DataValidatingException("\nProcessControllerNo set value not between 0 and 199. Value was " + value + ".", 
                                                      "IntakeFromBuffertank_ProcessControllerNo");
                }
                processControllerNo = value;
            }
        }

        /// <summary>
        /// Gets or sets the RemoteDigitalAgitatorSpeed
        /// </summary>
        /// <exception cref="DataValidatingException">Throws an exception
        ///  if value is not of type DigitalAgitatorSpeed.</exception>
        public AgitatorSpeed RemoteDigitalAgitatorSpeed
        {
            get
            {
                // Even though the field starts as MIDDLE, this check still runs on every read, so
                // a later invalid value could only come from outside this setter.
                if (!Enum.IsDefined(typeof(AgitatorSpeed), remoteDigitalAgitatorSpeed))
                {
                    throw new DataValidatingException("\nRemoteDigitalAgitatorSpeed property not a valid enum. ",
                                                      "IntakeFromBuffertank_RemoteDigitalAgitatorSpeed");
                }

                return remoteDigitalAgitatorSpeed;
            }
            set
            {
                // An AgitatorSpeed value cast from an undeclared integer fails here; the raw
                // constructor reaches this through its cast at construction.
                if (!Enum.IsDefined(typeof(AgitatorSpeed), value))
                {
                    throw new DataValidatingException(
                        "\nRemoteDigitalAgitatorSpeed set value not a valid enum. Value was " + value + ".", 
                        "IntakeFromBuffertank_RemoteDigitalAgitatorSpeed");
                }

                remoteDigitalAgitatorSpeed = value;
            }
        }

        /// <summary>
        /// Gets or sets the RemoteAnalogAgitatorSpeed
        /// </summary>
        /// <exception cref="DataValidatingException">Throws a exception
        /// if value is not between 0 and 100.</exception>
        public int RemoteAnalogAgitatorSpeed
        {
            get
            {
                // Analog speed is a plain 0 to 100 integer, unlike the digital speed, which is an
                // enum.
                if (0 > remoteAnalogAgitatorSpeed || remoteAnalogAgitatorSpeed > 100)
                {
                    throw new DataValidatingException("\nRemoteAnalogAgitatorSpeed property not between 0 and 100.",
                                                      "IntakeFromBuffertank_RemoteAnalogAgitatorSpeed");
                }
                return remoteAnalogAgitatorSpeed;
            }
            set
            {
                if (0 > value || value > 100)
                {
                    throw new DataValidatingException("\nRemoteAnalogAgitatorSpeed set value not between 0 and 100. Value was " + value + ".", 
                                                      "IntakeFromBuffertank_RemoteAnalogAgitatorSpeed");
                }
                remoteAnalogAgitatorSpeed = value;
            }
        }

        /// <summary>
        /// Gets or sets the IntakeAsComponentNo
        /// </summary>
        /// <exception cref="DataValidatingException">Throws an exception if value is not between 0 and 99.</exception>
        public int IntakeAsComponentNo
        {
            get
            {
                // Same 0 to 99 bound as MixComponent.
                if (0 > intakeAsComponentNo || intakeAsComponentNo > 99)
                {
                    throw new DataValidatingException("\nIntakeAsComponentNo property not between 0 and 99.",
                                                      "IntakeFromBuffertank_IntakeAsComponentNo");
                }
                return intakeAsComponentNo;
            }
            set
            {
                if (0 > value || value > 99)
                {
                    throw new DataValidatingException("\nIntakeAsComponentNo set value not between 0 and 99. Value was " + value + ".", 
                                                      "IntakeFromBuffertank_IntakeAsComponentNo");
                }
                intakeAsComponentNo = value;
            }
        }

        /// <summary>
        /// Gets or sets the IntakeQuantity
        /// </summary>
        /// <exception cref="DataValidatingException">Throws a exception if value 
        /// is not between 0.000 and 99999.999.</exception>
        public double IntakeQuantity
        {
            get
            {
                // Closed range 0.000 to 99999.999; the message text shows the upper bound as
                // 99.999,999.
                if (0.000 > intakeQuantity || intakeQuantity > 99999.999)
                {
                    throw new DataValidatingException("\nIntakeQuantity property not between 0 and 99.999,999.",
                                                      "IntakeFromBuffertank_IntakeQuantity");
                }
                return intakeQuantity;
            }
            set
            {
                if (0.000 > value || value > 99999.999)
                {
                    throw new DataValidatingException("\nIntakeQuantity set value not between 0 and 99.999,999. Value was " + value + ".", 
                                                      "IntakeFromBuffertank_IntakeQuantity");
                }
                intakeQuantity = value;
            }
        }

        /// <summary>
        /// Gets or sets the AcceptableQuantityInKg
        /// </summary>
        /// <exception cref="DataValidatingException">Throws a exception if value
        ///  is not between 0.000 and 99999.999.</exception>
        public double AcceptableQuantityInKg
        {
            get
            {
                // Same checks and bound as IntakeQuantity; the failing value is only shown in the
                // setter's message.
                if (0.000 > acceptableQuantityInKg || acceptableQuantityInKg > 99999.999)
                {
                    throw new DataValidatingException("\nAcceptableQuantityInKg property not between 0 and 99.999,999.",
                                                      "IntakeFromBuffertank_AcceptableQuantityInKg");
                }
                return acceptableQuantityInKg;
            }
            set
            {
                if (0.000 > value || value > 99999.999)
                {
                    throw new DataValidatingException("\nAcceptableQuantityInKg set value not between 0 and 99.999,999. Value was " + value + ".", 
                                                      "IntakeFromBuffertank_AcceptableQuantityInKg");
                }
                acceptableQuantityInKg = value;
            }
        }

        /// <summary>
        /// Gets or sets the Preparation
        /// </summary>
        /// <exception cref="DataValidatingException">Throws a exception
        /// if value is not of type Preparation.</exception>
        public PREPARATIONTYPE Preparation
        {
            get
            {
                // Validated against PREPARATIONTYPE's declared members on every read and write.
                if (!Enum.IsDefined(typeof(PREPARATIONTYPE), preparation))
                {
                    throw new DataValidatingException("\nPreparation property not a valid enum.",
                                                      "IntakeFromBuffertank_Preparation");
                }

                return preparation;
            }
            set
            {
                if (!Enum.IsDefined(typeof(PREPARATIONTYPE), value))
                {
                    throw new DataValidatingException("\nPreparation set value not a valid enum. Value was " + value + ".", 
                                                      "IntakeFromBuffertank_Preparation");
                }
                preparation = value;
            }
        }

        /// <summary>
        /// Gets or sets the SplitFeedingPrPipe
        /// </summary>
        public bool SplitFeedingPrPipe
        {
            get
            {
                // Plain flag without checks, copied as is by clone.
                return splitFeedingPrPipe;
            }
            set
            {
                splitFeedingPrPipe = value;
            }
        }

        //*****
        // overrinding clone method
        //*****
        /// <summary>
        /// This method clones the current object and returns a ProgramLine object containing all the data values.
        /// </summary>
        /// <returns>The cloned object as a ProgramLine object.</returns>
        public override ProgramLine clone()
        {

            // Reads every property and passes them to the typed constructor in its parameter
            // order, so each value is checked twice, once by the getter and once by the setter;
            // the first invalid stored value throws and no copy is returned. Because every field
            // is a value type, the copy shares no state with this object.
            IntakeFromBuffertank intake = new IntakeFromBuffertank(this.Id, this.Type, this.StepNumber, this.ScaleId,
                                                                   this.DigitalAgitatorSpeed, this.AnalogAgitatorSpeed,
                                                                   this.FK_ProgramProcess_Number,
                                                                   this.IsActive, this.OtherScale,
                                                                   this.ProcessControllerNo,
                                                                   this.RemoteDigitalAgitatorSpeed,
                                                                   this.RemoteAnalogAgitatorSpeed,
                                                                   this.IntakeAsComponentNo, this.IntakeQuantity,
                                                                   this.AcceptableQuantityInKg, this.Preparation,
                                                                   this.IntakeInPercentOfDailyQuantity,
                                                                   this.IntakeNumber,
                                                                   this.MaxIntakeAtPen, this.FirstPenInIntakeCalculation,
                                                                   this.Mixture,
                                                                   this.LastPenInIntakeCalcultion, this.AddQuantity,
                                                                   this.RegulationQuantity,
                                                                   this.IntakeType, this.IntakeMix, this.IsResidueFree,
                                                                   this.ReceiverScale,
                                                                   this.ReceiverProcessControllerNo,
                                                                   this.DecompositionOfRestQuantityTank,
                                                                   this.DecompositionOfRestQuantityPipes,
                                                                   this.CalculateWithRestQuantity,
                                                                   this.AmountTypeFromResidueTank,
                                                                   this.MaxIntakeFromResidueTank, this.MixComponent,
                                                                   this.SplitFeedingPrPipe);

            // Returned as ProgramLine to match the base signature; callers that need these
            // properties must cast back to IntakeFromBuffertank.
            return intake;
        }


        #region ISerializable Members

        /// <summary>
        /// Deserializes the given intake buffer tank.
        /// </summary>
        /// <param name="info">The SerializationInfo to use.</param>
        /// <param name="context">The StreamingContext to use.</param>
        public IntakeFromBuffertank(SerializationInfo info, StreamingContext context)
        {
            // The formatter calls this constructor when deserializing, since the class is
            // Serializable and implements ISerializable; it must stay paired with GetObjectData so
            // both sides go through the same helper.
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// Serializes this intake buffer tank.
        /// </summary>
        /// <param name="info">The SerializationInfo to use.</param>
        /// <param name="context">The StreamingContext to use.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The formatter calls this when serializing; all writing of the values is done by
            // SerializationHelper.serializeObject, the counterpart of the deserializing
            // constructor above.
            SerializationHelper.serializeObject(info, this);
        }

        #endregion

    } // END class
} // END namespace
