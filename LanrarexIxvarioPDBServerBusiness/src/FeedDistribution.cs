/*
 * Holds one feed-distribution step of a program as a ProgramLine subtype, with settings for
 * percentages, pen ranges, mixes, pumps, valves and shove components. Every property setter
 * range-checks or enum-checks its value and throws DataValidatingException on failure. Every
 * getter repeats the same check on the stored field, so a bad value is rejected both when it is
 * written and when it is read. The two full constructors fill the base fields and then route each
 * setting through these setters; one takes raw ints and casts them to the enums, the other takes
 * typed values. clone reads every value back through the getters and passes it to the typed
 * constructor, and ISerializable support hands both directions to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Marked [Serializable] and implementing ISerializable, so the runtime formatter calls
    /// GetObjectData to write an instance and the (SerializationInfo, StreamingContext) constructor
    /// to read it back, instead of copying fields itself.
    /// </summary>
    [Serializable]
    public class FeedDistribution : ProgramLine, ISerializable
    {
        /// <summary>
        /// The constructors in this class write these backing fields through the validating
        /// setters, and the getters re-check them on every read.
        /// </summary>
        private int distributionPctOfDailyQuantity;
        private int distributionNo;
        private int maximumDistributionforPen;
        private int distributionForPensFromInclNo;
        private int mix;
        private int distributionForPensToInclNo;
        /// <summary>
        /// Enum fields start at underlying value 0. If an enum has no member with value 0, reading
        /// its property before it is set throws, because the getter's Enum.IsDefined check fails.
        /// </summary>
        private PUMP_DIRECTION pumpDirection;
        private THROTTLE_VALVE throttleValves;
        private PAUSE_BETWEEN_FEEDINGVALVES pauseBetweenFeedValves;
        private RESIDUAL_QUANTITY_PRIORITY residualQuantityPriority;
        private int alternativeShoveComponentNo;
        private FEED_DISTRIBUTION_TYPE feedDistributionType;
        private int secondaryScaleId;
        private int secondaryMix;
        private int additiveShoveComponentNo;
        private double additiveShoveComponentAmount;
        /// <summary>
        /// residueFree and shoveComponentNo have explicit defaults. Field initializers run before
        /// any constructor body, so the parameterless and deserialization constructors start with
        /// RESIDUE_FREE.NO and 1.
        /// </summary>
        private RESIDUE_FREE residueFree = RESIDUE_FREE.NO;
        private int shoveComponentNo = 1;

        /// <summary>
        /// Leaves every setting at its field default and runs no validation; the enum-default
        /// caveat above applies to the first read of each enum property.
        /// </summary>
        public FeedDistribution()
            : base()
        {
        }

        /// <summary>
        /// Builds a line from raw ints. A C# cast from int to an enum never checks the range
        /// itself, so validation happens only in the setters. Example: pumpDirection = 7 casts to
        /// PUMP_DIRECTION without error, and the PumpDirection setter then throws unless the enum
        /// defines 7.
        /// </summary>
        public FeedDistribution(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed, 
            int fK_ProgramProcess_Number, int isActive, int distributionPctOfDailyQuantity, int distributionNo, int maximumDistributionforPen,
            int distributionForPensFromInclNo, int mix, int distributionForPensToInclNo, int pumpDirection, int throttleValves, int pauseBetweenFeedValves,
             int residualQuantityPriority, int residueFree, int shoveComponentNo, int feedDistributionType, int secondaryScaleId, int secondaryMix, int additiveShoveComponentNo,
            double additiveShoveComponentAmount, int alternativeShoveComponentNo)
        {
            // type and digitalAgitatorSpeed are cast to ProgramLineType and AgitatorSpeed here,
            // with no check in this class.
            this.Id = id;
            this.Type = (ProgramLineType)type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = (AgitatorSpeed)digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;

            // Settings are assigned one at a time through their setters. The first out-of-range
            // value throws DataValidatingException and the constructor exits, so no half-built
            // object reaches the caller. For instance, distributionPctOfDailyQuantity = 150 fails
            // here before any later setting is looked at.
            this.DistributionPctOfDailyQuantity = distributionPctOfDailyQuantity;
            this.DistributionNo = distributionNo;
            this.MaximumDistributionforPen = maximumDistributionforPen;
            this.DistributionForPensFromInclNo = distributionForPensFromInclNo;
            this.Mix = mix;
            this.DistributionForPensToInclNo = distributionForPensToInclNo;
            // Each of these casts accepts any int; the setter's Enum.IsDefined check is what
            // rejects values that have no named member.
            this.PumpDirection = (PUMP_DIRECTION)pumpDirection;
            this.ThrottleValves = (THROTTLE_VALVE)throttleValves;
            this.PauseBetweenFeedValves = (PAUSE_BETWEEN_FEEDINGVALVES)pauseBetweenFeedValves;
            this.ResidualQuantityPriority = (RESIDUAL_QUANTITY_PRIORITY)residualQuantityPriority;
            // The passed values replace the NO and 1 field defaults here regardless of what those
            // defaults were.
            this.ResidueFree = (RESIDUE_FREE)residueFree;
            this.ShoveComponentNo = shoveComponentNo;
            // The assignment order does not change the result, because each setter checks only its
            // own value.
            this.AlternativeShoveComponentNo = alternativeShoveComponentNo;
            this.FeedDistributionType = (FEED_DISTRIBUTION_TYPE)feedDistributionType;
            this.SecondaryScaleId = secondaryScaleId;
            this.SecondaryMix = secondaryMix;
            this.AdditiveShoveComponentNo = additiveShoveComponentNo;
            this.AdditiveShoveComponentAmount = additiveShoveComponentAmount;
        }

        /// <summary>
        /// Typed counterpart of the int constructor and the one clone uses. Enum arguments still go
        /// through Enum.IsDefined, because a caller can pass a cast value such as
        /// (THROTTLE_VALVE)99 that names no member.
        /// </summary>
        public FeedDistribution(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed,
            int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int distributionPctOfDailyQuantity,
            int distributionNo, int maximumDistributionforPen, int distributionForPensFromInclNo, int mix,
            int distributionForPensToInclNo, PUMP_DIRECTION pumpDirection, THROTTLE_VALVE throttleValves, PAUSE_BETWEEN_FEEDINGVALVES pauseBetweenFeedValves, 
            RESIDUAL_QUANTITY_PRIORITY residualQuantityPriority, RESIDUE_FREE residueFree, int shoveComponentNo, FEED_DISTRIBUTION_TYPE feedDistributionType, 
            int secondaryScaleId, int secondaryMix, int additiveShoveComponentNo, double additiveShoveComponentAmount, int alternativeShoveComponentNo)
        {
            // No casts are needed here; otherwise the assignments and their failure behaviour
            // mirror the int constructor.
            this.Id = id;
            this.Type = type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;

            this.DistributionPctOfDailyQuantity = distributionPctOfDailyQuantity;
            this.DistributionNo = distributionNo;
            this.MaximumDistributionforPen = maximumDistributionforPen;
            this.DistributionForPensFromInclNo = distributionForPensFromInclNo;
            this.Mix = mix;
            this.DistributionForPensToInclNo = distributionForPensToInclNo;

            this.PumpDirection = pumpDirection;
            this.ThrottleValves = throttleValves;
            this.PauseBetweenFeedValves = pauseBetweenFeedValves;
            this.ResidualQuantityPriority = residualQuantityPriority;

            // As in the int constructor, ResidueFree and ShoveComponentNo overwrite their field
            // defaults.
            this.ResidueFree = residueFree;
            this.ShoveComponentNo = shoveComponentNo;
            this.AlternativeShoveComponentNo = alternativeShoveComponentNo;
            this.FeedDistributionType = feedDistributionType;
            this.SecondaryScaleId = secondaryScaleId;
            this.SecondaryMix = secondaryMix;
            this.AdditiveShoveComponentNo = additiveShoveComponentNo;
            this.AdditiveShoveComponentAmount = additiveShoveComponentAmount;
        }

        /// <summary>
        /// Share of the daily quantity as a whole number from 0 to 100 inclusive: 100 is accepted,
        /// and 101 or -1 throw.
        /// </summary>
        public int DistributionPctOfDailyQuantity
        {
            // The getter repeats the setter's bounds, so a field value that did not pass through
            // the setter still fails when read. Its message omits the value, unlike the setter's.
            get
            {
                if ((distributionPctOfDailyQuantity < 0) || (distributionPctOfDailyQuantity > 100))
                {
                    // Thrown from a getter, so even reading the property can fail; code that reads
                    // it, such as clone, must allow for DataValidatingException.
                    throw new DataValidatingException("\nDistributionPctOfDailyQuantity property not between 0 and 100.", "FeedDistribution_DistributionPctOfDailyQuantity");
                }

                return this.distributionPctOfDailyQuantity;
            }
            set
            {
                // Messages begin with a newline and carry a key of the form FeedDistribution_ plus
                // the property name. The key is the same for getter and setter, so callers can
                // tell which property failed.
                if ((value < 0) || (value > 100))
                {
                    throw new DataValidatingException("\nDistributionPctOfDailyQuantity set value not between 0 and 100. Value was " + value + ".", "FeedDistribution_DistributionPctOfDailyQuantity");
                }

                this.distributionPctOfDailyQuantity = value;
            }
        }

        /// <summary>
        /// Accepts 0 through 4 inclusive, which is five values; 5 throws.
        /// </summary>
        public int DistributionNo
        {
            get
            {
                if ((distributionNo < 0) || (distributionNo > 4))
                {
                    throw new DataValidatingException("\nDistributionNo property not between 0 and 4.", "FeedDistribution_DistributionNo");
                }

                return this.distributionNo;
            }
            set
            {
                if ((value < 0) || (value > 4))
                {
                    throw new DataValidatingException("\nDistributionNo set value not between 0 and 4. Value was " + value + ".", "FeedDistribution_DistributionNo");
                }

                this.distributionNo = value;
            }
        }

        /// <summary>
        /// Same 0..100 bounds as DistributionPctOfDailyQuantity, checked separately.
        /// </summary>
        public int MaximumDistributionforPen
        {
            get
            {
                if ((maximumDistributionforPen < 0) || (maximumDistributionforPen > 100))
                {
                    throw new DataValidatingException("\nMaximumDistributionforPen property not between 0 and 100.", "FeedDistribution_MaximumDistributionforPen");
                }

                return this.maximumDistributionforPen;
            }
            set
            {
                if ((value < 0) || (value > 100))
                {
                    throw new DataValidatingException("\nMaximumDistributionforPen set value not between 0 and 100. Value was " + value + ".", "FeedDistribution_MaximumDistributionforPen");
                }

                this.maximumDistributionforPen = value;
            }
        }

        /// <summary>
        /// Lower pen number, 0 to 999 inclusive; it is validated on its own, apart from
        /// DistributionForPensToInclNo.
        /// </summary>
        public int DistributionForPensFromInclNo
        {
            get
            {
                if ((distributionForPensFromInclNo < 0) || (distributionForPensFromInclNo > 999))
                {
                    throw new DataValidatingException("\nDistributionForPensFromInclNo property not between 0 and 999.", "FeedDistribution_DistributionForPensFromInclNo");
                }

                return this.distributionForPensFromInclNo;
            }
            set
            {
                if ((value < 0) || (value > 999))
                {
                    throw new DataValidatingException("\nDistributionForPensFromInclNo set value not between 0 and 999. Value was " + value + ".", "FeedDistribution_DistributionForPensFromInclNo");
                }

                this.distributionForPensFromInclNo = value;
            }
        }

        /// <summary>
        /// Mix number from 0 to 50 inclusive; SecondaryMix uses the same bounds.
        /// </summary>
        public int Mix
        {
            get
            {
                if ((mix < 0) || (mix > 50))
                {
                    throw new DataValidatingException("\nMix property not between 0 and 50.", "FeedDistribution_Mix");
                }

                return this.mix;
            }
            set
            {
                if ((value < 0) || (value > 50))
                {
                    throw new DataValidatingException("\nMix set value not between 0 and 50. Value was " + value + ".", "FeedDistribution_Mix");
                }

                this.mix = value;
            }
        }

        /// <summary>
        /// Upper pen number, also 0 to 999 inclusive.
        /// </summary>
        public int DistributionForPensToInclNo
        {
            get
            {
                if ((distributionForPensToInclNo < 0) || (distributionForPensToInclNo > 999))
                {
                    throw new DataValidatingException("\nDistributionForPensToInclNo property not between 0 and 999.", "FeedDistribution_DistributionForPensToInclNo");
                }

                return this.distributionForPensToInclNo;
            }
            set
            {
                if ((value < 0) || (value > 999))
                {
                    throw new DataValidatingException("\nDistributionForPensToInclNo set value not between 0 and 999. Value was " + value + ".", "FeedDistribution_DistributionForPensToInclNo");
                }

                this.distributionForPensToInclNo = value;
            }
        }

        /// <summary>
        /// Valid means a named member of PUMP_DIRECTION according to Enum.IsDefined. For an unnamed
        /// value, the setter message prints its number, since an enum's ToString falls back to the
        /// number.
        /// </summary>
        public PUMP_DIRECTION PumpDirection
        {
            get
            {
                if (!Enum.IsDefined(typeof(PUMP_DIRECTION), pumpDirection))
                {
                    throw new DataValidatingException("\nPumpDirection property not a valid enum.", "FeedDistribution_PumpDirection");
                }

                return this.pumpDirection;
            }
            set
            {
                if (!Enum.IsDefined(typeof(PUMP_DIRECTION), value))
                {
                    throw new DataValidatingException("\nPumpDirection set value not a valid enum. Value was " + value + ".", "FeedDistribution_PumpDirection");
                }

                this.pumpDirection = value;
            }
        }

        /// <summary>
        /// Same Enum.IsDefined rule, applied against THROTTLE_VALVE.
        /// </summary>
        public THROTTLE_VALVE ThrottleValves
        {
            get
            {
                if (!Enum.IsDefined(typeof(THROTTLE_VALVE), throttleValves))
                {
                    throw new DataValidatingException("\nThrottleValves property not a valid enum.", "FeedDistribution_ThrottleValves");
                }

                return this.throttleValves;
            }
            set
            {
                if (!Enum.IsDefined(typeof(THROTTLE_VALVE), value))
                {
                    throw new DataValidatingException("\nThrottleValves set value not a valid enum. Value was " + value + ".", "FeedDistribution_ThrottleValves");
                }

                this.throttleValves = value;
            }
        }

        /// <summary>
        /// Same rule for PAUSE_BETWEEN_FEEDINGVALVES.
        /// </summary>
        public PAUSE_BETWEEN_FEEDINGVALVES PauseBetweenFeedValves
        {
            get
            {
                if (!Enum.IsDefined(typeof(PAUSE_BETWEEN_FEEDINGVALVES), pauseBetweenFeedValves))
                {
                    throw new DataValidatingException("\nPauseBetweenFeedValves property not a valid enum.", "FeedDistribution_PauseBetweenFeedValves");
                }

                return this.pauseBetweenFeedValves;
            }
            set
            {
                if (!Enum.IsDefined(typeof(PAUSE_BETWEEN_FEEDINGVALVES), value))
                {
                    throw new DataValidatingException("\nPauseBetweenFeedValves set value not a valid enum. Value was " + value + ".", "FeedDistribution_PauseBetweenFeedValves");
                }

                this.pauseBetweenFeedValves = value;
            }
        }

        /// <summary>
        /// Same rule for RESIDUAL_QUANTITY_PRIORITY.
        /// </summary>
        public RESIDUAL_QUANTITY_PRIORITY ResidualQuantityPriority
        {
            get
            {
                if (!Enum.IsDefined(typeof(RESIDUAL_QUANTITY_PRIORITY), residualQuantityPriority))
                {
                    throw new DataValidatingException("\nResidualQuantityPriority property not a valid enum.", "FeedDistribution_ResidualQuantityPriority");
                }

                return this.residualQuantityPriority;
            }
            set
            {
                if (!Enum.IsDefined(typeof(RESIDUAL_QUANTITY_PRIORITY), value))
                {
                    throw new DataValidatingException("\nResidualQuantityPriority set value not a valid enum. Value was " + value + ".", "FeedDistribution_ResidualQuantityPriority");
                }

                this.residualQuantityPriority = value;
            }
        }

        /// <summary>
        /// The getter check also covers the NO default set by the field initializer.
        /// </summary>
        public RESIDUE_FREE ResidueFree
        {
            get
            {
                if (!Enum.IsDefined(typeof(RESIDUE_FREE), residueFree))
                {
                    throw new DataValidatingException("\nResidueFree property not a valid enum.", "FeedDistribution_ResidueFree");
                }

                return this.residueFree;
            }
            set
            {
                if (!Enum.IsDefined(typeof(RESIDUE_FREE), value))
                {
                    throw new DataValidatingException("\nResidueFree set value not a valid enum. Value was " + value + ".", "FeedDistribution_ResidueFree");
                }

                this.residueFree = value;
            }
        }

        /// <summary>
        /// Component number from 0 to 99 inclusive; the field starts at 1, so a parameterless
        /// instance reads back 1.
        /// </summary>
        public int ShoveComponentNo
        {
            get
            {
                if ((shoveComponentNo < 0) || (shoveComponentNo > 99))
                {
                    throw new DataValidatingException("\nShoveComponentNo property not between 0 and 99.", "FeedDistribution_ShoveComponentNo");
                }

                return this.shoveComponentNo;
            }
            set
            {
                if ((value < 0) || (value > 99))
                {
                    throw new DataValidatingException("\nShoveComponentNo set value not between 0 and 99. Value was " + value + ".", "FeedDistribution_ShoveComponentNo");
                }

                this.shoveComponentNo = value;
            }
        }

        /// <summary>
        /// Same 0..99 bounds as ShoveComponentNo but without an initializer, so a parameterless
        /// instance reads 0.
        /// </summary>
        public int AlternativeShoveComponentNo
        {
            get
            {
                if ((alternativeShoveComponentNo < 0) || (alternativeShoveComponentNo > 99))
                {
                    throw new DataValidatingException("\nAlternativeShoveComponentNo property not between 0 and 99.", "FeedDistribution_AlternativeShoveComponentNo");
                }

                return this.alternativeShoveComponentNo;
            }
            set
            {
                if ((value < 0) || (value > 99))
                {
                    throw new DataValidatingException("\nAlternativeShoveComponentNo set value not between 0 and 99. Value was " + value + ".", "FeedDistribution_AlternativeShoveComponentNo");
                }

                this.alternativeShoveComponentNo = value;
            }
        }

        /// <summary>
        /// Same Enum.IsDefined rule for FEED_DISTRIBUTION_TYPE; its field starts at underlying
        /// value 0 like the other enum fields without an initializer.
        /// </summary>
        public FEED_DISTRIBUTION_TYPE FeedDistributionType
        {
            get
            {
                if (!Enum.IsDefined(typeof(FEED_DISTRIBUTION_TYPE), feedDistributionType))
                {
                    throw new DataValidatingException("\nFeedDistributionType property not a valid enum.", "FeedDistribution_FeedDistributionType");
                }

                return this.feedDistributionType;
            }
            set
            {
                if (!Enum.IsDefined(typeof(FEED_DISTRIBUTION_TYPE), value))
                {
                    throw new DataValidatingException("\nFeedDistributionType set value not a valid enum. Value was " + value + ".", "FeedDistribution_FeedDistributionType");
                }

                this.feedDistributionType = value;
            }
        }

        /// <summary>
        /// Accepts 0 to 5 inclusive; the int constructors pass it through unchanged to this setter.
        /// </summary>
        public int SecondaryScaleId
        {
            get
            {
                if ((secondaryScaleId < 0) || (secondaryScaleId > 5))
                {
                    throw new DataValidatingException("\nSecondaryScaleId property not between 0 and 5.", "FeedDistribution_SecondaryScaleId");
                }

                return this.secondaryScaleId;
            }
            set
            {
                if ((value < 0) || (value > 5))
                {
                    throw new DataValidatingException("\nSecondaryScaleId set value not between 0 and 5. Value was " + value + ".", "FeedDistribution_SecondaryScaleId");
                }

                this.secondaryScaleId = value;
            }
        }

        /// <summary>
        /// Same 0..50 bounds as Mix, checked separately.
        /// </summary>
        public int SecondaryMix
        {
            get
            {
                if ((secondaryMix < 0) || (secondaryMix > 50))
                {
                    throw new DataValidatingException("\nSecondarymix property not between 0 and 50.", "FeedDistribution_SecondaryMix");
                }

                return this.secondaryMix;
            }
            set
            {
                if ((value < 0) || (value > 50))
                {
                    throw new DataValidatingException("\nSecondarymix set value not between 0 and 50. Value was " + value + ".", "FeedDistribution_SecondaryMix");
                }

                this.secondaryMix = value;
            }
        }

        /// <summary>
        /// 0..99, like the other shove component numbers.
        /// </summary>
        public int AdditiveShoveComponentNo
        {
            get
            {
                if ((additiveShoveComponentNo < 0) || (additiveShoveComponentNo > 99))
                {
                    throw new DataValidatingException("\nAdditiveShoveComponentNo property not between 0 and 99.", "FeedDistribution_AdditiveShoveComponentNo");
                }

                return this.additiveShoveComponentNo;
            }
            set
            {
                if ((value < 0) || (value > 99))
                {
                    throw new DataValidatingException("\nAdditiveShoveComponentNo set value not between 0 and 99. Value was " + value + ".", "FeedDistribution_AdditiveShoveComponentNo");
                }

                this.additiveShoveComponentNo = value;
            }
        }

        /// <summary>
        /// The only double setting. The bounds are 0 to 99 inclusive on the value itself, so 99.0
        /// passes, 99.01 throws, and a fractional amount such as 12.5 is kept as is.
        /// </summary>
        public double AdditiveShoveComponentAmount
        {
            get
            {
                if ((additiveShoveComponentAmount < 0) || (additiveShoveComponentAmount > 99))
                {
                    throw new DataValidatingException("\nAdditiveShoveComponentAmount property not between 0 and 99.", "FeedDistribution_AdditiveShoveComponentAmount");
                }

                return this.additiveShoveComponentAmount;
            }
            set
            {
                if ((value < 0) || (value > 99))
                {
                    throw new DataValidatingException("\nAdditiveShoveComponentAmount set value not between 0 and 99. Value was " + value + ".", "FeedDistribution_AdditiveShoveComponentAmount");
                }

                this.additiveShoveComponentAmount = value;
            }
        }

        /// <summary>
        /// Builds a new FeedDistribution through the typed constructor, reading each value through
        /// its getter. If any stored value fails its check, clone throws instead of copying it. The
        /// arguments are positional and many are ints, so they must follow the constructor's
        /// parameter order exactly: residueFree comes before shoveComponentNo, and
        /// alternativeShoveComponentNo comes last. A swap would still compile.
        /// </summary>
        public override ProgramLine clone()
        {
            return new FeedDistribution(this.Id, this.Type, this.StepNumber, this.ScaleId, this.DigitalAgitatorSpeed, 
                this.AnalogAgitatorSpeed, this.FK_ProgramProcess_Number, this.IsActive, this.DistributionPctOfDailyQuantity, this.DistributionNo,
                this.MaximumDistributionforPen, this.DistributionForPensFromInclNo, this.Mix, this.DistributionForPensToInclNo, this.PumpDirection,
                this.ThrottleValves, this.PauseBetweenFeedValves, this.ResidualQuantityPriority, this.ResidueFree, this.ShoveComponentNo,
                this.FeedDistributionType, this.SecondaryScaleId, this.SecondaryMix, this.AdditiveShoveComponentNo, this.AdditiveShoveComponentAmount,
                this.AlternativeShoveComponentNo);
        }

        /// <summary>
        /// Deserialization constructor called by the formatter. The field initializers for
        /// residueFree and shoveComponentNo run first, and then
        /// SerializationHelper.deserializeObject receives the info and this instance.
        /// </summary>
        public FeedDistribution(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// ISerializable entry point for writing; it passes the info and this instance to
        /// SerializationHelper.serializeObject, the counterpart of the call in the deserialization
        /// constructor.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
    }
}
