/*
 * Holds the settings of one feed-distribution program line as a ProgramLine subclass. It adds
 * distribution percentages, a pen range, mix numbers, pump and valve modes, and shove-component
 * numbers to the base line values. Each added property checks its range or enum rule both when
 * written and when read, and throws DataValidatingException with a message and a per-property key.
 * The two full constructors pass every value through those setters: one takes raw integers cast to
 * enums, the other takes typed values. clone reads every getter back into the typed constructor,
 * and both serialization directions hand this instance to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class FeedDistribution : ProgramLine, ISerializable
    {
        /// <summary>
        /// Every backing field starts at a value its setter would accept, so an instance made with
        /// the parameterless constructor reads back from the properties declared here without an
        /// exception. All integer fields start at 0, which lies inside each range below.
        /// </summary>
        private int distributionPctOfDailyQuantity = 0;
        private int distributionNo = 0;
        private int maximumDistributionforPen = 0;
        private int distributionForPensFromInclNo = 0;
        private int mix = 0;
        private int distributionForPensToInclNo = 0;
        /// <summary>
        /// Each enum field starts at a named member, so Enum.IsDefined accepts it on the first
        /// read.
        /// </summary>
        private PUMP_DIRECTION pumpDirection = PUMP_DIRECTION.FORWARD;
        private THROTTLE_VALVE throttleValves = THROTTLE_VALVE.ZERO;
        private PAUSE_BETWEEN_FEEDINGVALVES pauseBetweenFeedValves = PAUSE_BETWEEN_FEEDINGVALVES.NONE;
        private RESIDUAL_QUANTITY_PRIORITY residualQuantityPriority = RESIDUAL_QUANTITY_PRIORITY.NONE;
        private RESIDUE_FREE residueFree = RESIDUE_FREE.NO;
        /// <summary>
        /// shoveComponentNo is the only field here that starts at a non-zero value;
        /// alternativeShoveComponentNo and additiveShoveComponentNo start at 0.
        /// </summary>
        private int shoveComponentNo = 1;
        private int alternativeShoveComponentNo = 0;
        private FEED_DISTRIBUTION_TYPE feedDistributionType = FEED_DISTRIBUTION_TYPE.FIX_MIX;
        private int secondaryScaleId = 0;
        private int secondaryMix = 0;
        private int additiveShoveComponentNo = 0;
        private double additiveShoveComponentAmount = 0d;


        /// <summary>
        /// Sets nothing itself, so the added fields keep their initializers and the base values
        /// stay at whatever ProgramLine starts them with.
        /// </summary>
        public FeedDistribution()
		{
		}


        /// <summary>
        /// Builds a line from plain integers. Enum parameters are cast without checking, but each
        /// cast value then goes through its property setter, where Enum.IsDefined rejects a number
        /// that names no member. For example, a pumpDirection of 7 throws unless PUMP_DIRECTION has
        /// a member with the value 7. Any setter that throws aborts construction, so the caller
        /// receives no partly filled instance.
        /// </summary>
        public FeedDistribution(
            int id, 
            int type, 
            int stepNumber, 
            int scaleId, 
            int digitalAgitatorSpeed, 
            int analogAgitatorSpeed, 
            int fK_ProgramProcess_Number, 
            int isActive, 
            int distributionPctOfDailyQuantity, 
            int distributionNo, 
            int maximumDistributionforPen, 
            int distributionForPensFromInclNo, 
            int mix, 
            int distributionForPensToInclNo, 
            int pumpDirection, 
            int throttleValves, 
            int pauseBetweenFeedValves, 
            int residualQuantityPriority, 
            int residueFree, 
            int shoveComponentNo, 
            int feedDistributionType,
            int secondaryScaleId,
            int secondaryMix,
            int additiveShoveComponentNo,
            double additiveShoveComponentAmount,
            int alternativeShoveComponentNo)
        {
            // Values are assigned through the properties rather than the fields, so every range
            // and enum rule of the properties declared here applies. The first value that fails
            // stops the constructor with its DataValidatingException, and later values are not
            // checked.
            this.Id = id;
            this.Type = (ProgramLineType)type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = (AgitatorSpeed)digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
            this.DistributionPctOfDailyQuantity = distributionPctOfDailyQuantity;
            this.DistributionNo = distributionNo;
            this.MaximumDistributionforPen = maximumDistributionforPen;
            this.DistributionForPensFromInclNo = distributionForPensFromInclNo;
            this.Mix = mix;
            this.DistributionForPensToInclNo = distributionForPensToInclNo;
            // Casting an int to an enum never throws in C#, so the actual check is the
            // Enum.IsDefined test inside the setter.
            this.PumpDirection = (PUMP_DIRECTION)pumpDirection;
            this.ThrottleValves = (THROTTLE_VALVE)throttleValves;
            this.PauseBetweenFeedValves = (PAUSE_BETWEEN_FEEDINGVALVES)pauseBetweenFeedValves;
            this.ResidualQuantityPriority = (RESIDUAL_QUANTITY_PRIORITY)residualQuantityPriority;
            this.ResidueFree = (RESIDUE_FREE)residueFree;
            this.ShoveComponentNo = shoveComponentNo;
            // alternativeShoveComponentNo is the last parameter but is assigned here, next to
            // ShoveComponentNo. Callers must still pass it last, after
            // additiveShoveComponentAmount.
            this.AlternativeShoveComponentNo = alternativeShoveComponentNo;
            this.FeedDistributionType = (FEED_DISTRIBUTION_TYPE)feedDistributionType;
            this.SecondaryScaleId = secondaryScaleId;
            this.SecondaryMix = secondaryMix;
            this.AdditiveShoveComponentNo = additiveShoveComponentNo;
            this.AdditiveShoveComponentAmount = additiveShoveComponentAmount;
        }

        /// <summary>
        /// Typed counterpart of the integer constructor, taking the enums directly; clone uses this
        /// one. Values still pass through the setters, so an enum value produced by casting an
        /// undefined number is rejected here as well.
        /// </summary>
        public FeedDistribution(
            int id,
            ProgramLineType type,
            int stepNumber,
            int scaleId,
            AgitatorSpeed digitalAgitatorSpeed,
            int analogAgitatorSpeed,
            int fK_ProgramProcess_Number,
            int isActive,
            int distributionPctOfDailyQuantity,
            int distributionNo,
            int maximumDistributionforPen,
            int distributionForPensFromInclNo,
            int mix,
            int distributionForPensToInclNo,
            PUMP_DIRECTION pumpDirection,
            THROTTLE_VALVE throttleValves,
            PAUSE_BETWEEN_FEEDINGVALVES pauseBetweenFeedValves,
            RESIDUAL_QUANTITY_PRIORITY residualQuantityPriority,
            RESIDUE_FREE residueFree,
            int shoveComponentNo,
            FEED_DISTRIBUTION_TYPE feedDistributionType,
            int secondaryScaleId,
            int secondaryMix,
            int additiveShoveComponentNo,
            double additiveShoveComponentAmount,
            int alternativeShoveComponentNo)
        {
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
            this.ResidueFree = residueFree;
            this.ShoveComponentNo = shoveComponentNo;
            this.AlternativeShoveComponentNo = alternativeShoveComponentNo;
            this.FeedDistributionType = feedDistributionType;
            this.SecondaryScaleId = secondaryScaleId;
            this.SecondaryMix = secondaryMix;
            this.AdditiveShoveComponentNo = additiveShoveComponentNo;
            this.AdditiveShoveComponentAmount = additiveShoveComponentAmount;
        }

        #region Getters and setters

        /// <summary>
        /// Accepted only from 0 to 100 inclusive: 0 and 100 pass, while -1 and 101 throw.
        /// </summary>
        public int DistributionPctOfDailyQuantity
        {
            get
            {
                // The getter repeats the setter's check, so a value that reached the field without
                // going through the setter is caught on read instead of being passed on. Every
                // property in this class follows the same pattern.
                if (this.distributionPctOfDailyQuantity < 0 || this.distributionPctOfDailyQuantity > 100) throw new DataValidatingException("\nDistributionPctOfDailyQuantity property not between 0 and 100.", "FeedDistribution_DistributionPctOfDailyQuantity");
                return this.distributionPctOfDailyQuantity;
            }

            set
            {
                // Only the setter message includes the rejected value; a value of 150 ends the
                // message with "Value was 150.". The second argument is a fixed key made of the
                // class and property names.
                if (value < 0 || value > 100) throw new DataValidatingException("\nDistributionPctOfDailyQuantity set value not between 0 and 100. Value was " + value + ".", "FeedDistribution_DistributionPctOfDailyQuantity");
                this.distributionPctOfDailyQuantity = value;
            }
        }

        /// <summary>
        /// Valid values are 0 through 4, five in all.
        /// </summary>
        public int DistributionNo
        {
            get
            {
                if (this.distributionNo < 0 || this.distributionNo > 4) throw new DataValidatingException("\nDistributionNo property not between 0 and 4.", "FeedDistribution_DistributionNo");
                return this.distributionNo;
            }

            set
            {
                if (value < 0 || value > 4) throw new DataValidatingException("\nDistributionNo set value not between 0 and 4. Value was " + value + ".", "FeedDistribution_DistributionNo");
                this.distributionNo = value;
            }
        }

        /// <summary>
        /// Uses the same 0 to 100 bounds as DistributionPctOfDailyQuantity, but the two are checked
        /// independently, so no relation between them is enforced.
        /// </summary>
        public int MaximumDistributionforPen
        {
            get
            {
                if (this.maximumDistributionforPen < 0 || this.maximumDistributionforPen > 100) throw new DataValidatingException("\nMaximumDistributionforPen property not between 0 and 100.", "FeedDistribution_MaximumDistributionforPen");
                return this.maximumDistributionforPen;
            }

            set
            {
                if (value < 0 || value > 100) throw new DataValidatingException("\nMaximumDistributionforPen set value not between 0 and 100. Value was " + value + ".", "FeedDistribution_MaximumDistributionforPen");
                this.maximumDistributionforPen = value;
            }
        }

        /// <summary>
        /// The From and To pen numbers each accept 0 to 999 and are checked separately, so a From
        /// of 10 with a To of 5 is stored as given.
        /// </summary>
        public int DistributionForPensFromInclNo
        {
            get
            {
                if (this.distributionForPensFromInclNo < 0 || this.distributionForPensFromInclNo > 999) throw new DataValidatingException("\nDistributionForPensFromInclNo property not between 0 and 999.", "FeedDistribution_DistributionForPensFromInclNo");
                return this.distributionForPensFromInclNo;
            }

            set
            {
                if (value < 0 || value > 999) throw new DataValidatingException("\nDistributionForPensFromInclNo set value not between 0 and 999. Value was " + value + ".", "FeedDistribution_DistributionForPensFromInclNo");
                this.distributionForPensFromInclNo = value;
            }
        }

        /// <summary>
        /// Mix accepts 0 to 50, the same range as SecondaryMix.
        /// </summary>
        public int Mix
        {
            get
            {
                if (this.mix < 0 || this.mix > 50) throw new DataValidatingException("\nMix property not between 0 and 50.", "FeedDistribution_Mix");
                return this.mix;
            }

            set
            {
                if (value < 0 || value > 50) throw new DataValidatingException("\nMix set value not between 0 and 50. Value was " + value + ".", "FeedDistribution_Mix");
                this.mix = value;
            }
        }

        public int DistributionForPensToInclNo
        {
            get
            {
                if (this.distributionForPensToInclNo < 0 || this.distributionForPensToInclNo > 999) throw new DataValidatingException("\nDistributionForPensToInclNo property not between 0 and 999.", "FeedDistribution_DistributionForPensToInclNo");
                return this.distributionForPensToInclNo;
            }

            set
            {
                if (value < 0 || value > 999) throw new DataValidatingException("\nDistributionForPensToInclNo set value not between 0 and 999. Value was " + value + ".", "FeedDistribution_DistributionForPensToInclNo");
                this.distributionForPensToInclNo = value;
            }
        }

        /// <summary>
        /// The enum properties accept only values that Enum.IsDefined finds among the named
        /// members. A number cast into the enum type that matches no member throws, and so does a
        /// combination of members that is not itself named.
        /// </summary>
        public PUMP_DIRECTION PumpDirection
        {
            get
            {
                if (!Enum.IsDefined(typeof(PUMP_DIRECTION), this.pumpDirection)) throw new DataValidatingException("\nPumpDirection property not a valid enum.", "FeedDistribution_PumpDirection");
                return this.pumpDirection;
            }

            set
            {
                if (!Enum.IsDefined(typeof(PUMP_DIRECTION), value)) throw new DataValidatingException("\nPumpDirection set value not a valid enum. Value was " + value + ".", "FeedDistribution_PumpDirection");
                this.pumpDirection = value;
            }
        }

        public THROTTLE_VALVE ThrottleValves
        {
            get
            {
                if (!Enum.IsDefined(typeof(THROTTLE_VALVE), this.throttleValves)) throw new DataValidatingException("\nThrottleValves property not a valid enum.", "FeedDistribution_ThrottleValves");
                return this.throttleValves;
            }

            set
            {
                if (!Enum.IsDefined(typeof(THROTTLE_VALVE), value)) throw new DataValidatingException("\nThrottleValves set value not a valid enum. Value was " + value + ".", "FeedDistribution_ThrottleValves");
                this.throttleValves = value;
            }
        }

        public PAUSE_BETWEEN_FEEDINGVALVES PauseBetweenFeedValves
        {
            get
            {
                if (!Enum.IsDefined(typeof(PAUSE_BETWEEN_FEEDINGVALVES), this.pauseBetweenFeedValves)) throw new DataValidatingException("\nPauseBetweenFeedValves property not a valid enum.", "FeedDistribution_PauseBetweenFeedValves");
                return this.pauseBetweenFeedValves;
            }

            set
            {
                if (!Enum.IsDefined(typeof(PAUSE_BETWEEN_FEEDINGVALVES), value)) throw new DataValidatingException("\nPauseBetweenFeedValves set value not a valid enum. Value was " + value + ".", "FeedDistribution_PauseBetweenFeedValves");
                this.pauseBetweenFeedValves = value;
            }
        }

        public RESIDUAL_QUANTITY_PRIORITY ResidualQuantityPriority
        {
            get
            {
                if (!Enum.IsDefined(typeof(RESIDUAL_QUANTITY_PRIORITY), this.residualQuantityPriority)) throw new DataValidatingException("\nResidualQuantityPriority property not a valid enum.", "FeedDistribution_ResidualQuantityPriority");
                return this.residualQuantityPriority;
            }

            set
            {
                if (!Enum.IsDefined(typeof(RESIDUAL_QUANTITY_PRIORITY), value)) throw new DataValidatingException("\nResidualQuantityPriority set value not a valid enum. Value was " + value + ".", "FeedDistribution_ResidualQuantityPriority");
                this.residualQuantityPriority = value;
            }
        }

        public RESIDUE_FREE ResidueFree
        {
            get
            {
                if (!Enum.IsDefined(typeof(RESIDUE_FREE), this.residueFree)) throw new DataValidatingException("\nResidueFree property not a valid enum.", "FeedDistribution_ResidueFree");
                return this.residueFree;
            }

            set
            {
                if (!Enum.IsDefined(typeof(RESIDUE_FREE), value)) throw new DataValidatingException("\nResidueFree set value not a valid enum. Value was " + value + ".", "FeedDistribution_ResidueFree");
                this.residueFree = value;
            }
        }

        /// <summary>
        /// ShoveComponentNo, AlternativeShoveComponentNo and AdditiveShoveComponentNo share the 0
        /// to 99 range.
        /// </summary>
        public int ShoveComponentNo
        {
            get
            {
                if (this.shoveComponentNo < 0 || this.shoveComponentNo > 99) throw new DataValidatingException("\nShoveComponentNo property not between 0 and 99.", "FeedDistribution_ShoveComponentNo");
                return this.shoveComponentNo;
            }

            set
            {
                if (value < 0 || value > 99) throw new DataValidatingException("\nShoveComponentNo set value not between 0 and 99. Value was " + value + ".", "FeedDistribution_ShoveComponentNo");
                this.shoveComponentNo = value;
            }
        }

        public int AlternativeShoveComponentNo
        {
            get
            {
                if (this.alternativeShoveComponentNo < 0 || this.alternativeShoveComponentNo > 99) throw new DataValidatingException("\nAlternativeShoveComponentNo property not between 0 and 99.", "FeedDistribution_AlternativeShoveComponentNo");
                return this.alternativeShoveComponentNo;
            }

            set
            {
                if (value < 0 || value > 99) throw new DataValidatingException("\nAlternativeShoveComponentNo set value not between 0 and 99. Value was " + value + ".", "FeedDistribution_AlternativeShoveComponentNo");
                this.alternativeShoveComponentNo = value;
            }
        }
        /// <summary>
        /// Starts as FIX_MIX through its field initializer and is checked with Enum.IsDefined like
        /// the other enum properties.
        /// </summary>
        public FEED_DISTRIBUTION_TYPE FeedDistributionType
        {
            get
            {
                if (!Enum.IsDefined(typeof(FEED_DISTRIBUTION_TYPE), this.feedDistributionType)) throw new DataValidatingException("\nFeedDistributionType property not a valid enum.", "FeedDistribution_FeedDistributionType");
                return this.feedDistributionType;
            }

            set
            {
                if (!Enum.IsDefined(typeof(FEED_DISTRIBUTION_TYPE), value)) throw new DataValidatingException("\nFeedDistributionType set value not a valid enum. Value was " + value + ".", "FeedDistribution_FeedDistributionType");
                this.feedDistributionType = value;
            }
        }

        /// <summary>
        /// Accepts 0 to 5. Nothing here compares it with the base ScaleId.
        /// </summary>
        public int SecondaryScaleId
        {
            get
            {
                if (this.secondaryScaleId < 0 || this.secondaryScaleId > 5) throw new DataValidatingException("\nSecondaryScaleId property not between 0 and 5.", "FeedDistribution_SecondaryScaleId");
                return this.secondaryScaleId;
            }

            set
            {
                if (value < 0 || value > 5) throw new DataValidatingException("\nSecondaryScaleId set value not between 0 and 5. Value was " + value + ".", "FeedDistribution_SecondaryScaleId");
                this.secondaryScaleId = value;
            }
        }

        /// <summary>
        /// Accepts 0 to 50. Its exception messages spell the name as "Secondarymix", but the key
        /// matches the property name.
        /// </summary>
        public int SecondaryMix
        {
            get
            {
                if (this.secondaryMix < 0 || this.secondaryMix > 50) throw new DataValidatingException("\nSecondarymix property not between 0 and 50.", "FeedDistribution_SecondaryMix");
                return this.secondaryMix;
            }

            set
            {
                if (value < 0 || value > 50) throw new DataValidatingException("\nSecondarymix set value not between 0 and 50. Value was " + value + ".", "FeedDistribution_SecondaryMix");
                this.secondaryMix = value;
            }
        }

        public int AdditiveShoveComponentNo
        {
            get
            {
                if (this.additiveShoveComponentNo < 0 || this.additiveShoveComponentNo > 99) throw new DataValidatingException("\nAdditiveShoveComponentNo property not between 0 and 99.", "FeedDistribution_AdditiveShoveComponentNo");
                return this.additiveShoveComponentNo;
            }

            set
            {
                if (value < 0 || value > 99) throw new DataValidatingException("\nAdditiveShoveComponentNo set value not between 0 and 99. Value was " + value + ".", "FeedDistribution_AdditiveShoveComponentNo");
                this.additiveShoveComponentNo = value;
            }
        }

        /// <summary>
        /// A double with the same 0 to 99 bounds as the component numbers, so fractional amounts
        /// are allowed: 12.5 and 99.0 pass, while 99.01 and -0.5 throw.
        /// </summary>
        public double AdditiveShoveComponentAmount
        {
            get
            {
                if (this.additiveShoveComponentAmount < 0 || this.additiveShoveComponentAmount > 99) throw new DataValidatingException("\nAdditiveShoveComponentAmount property not between 0 and 99.", "FeedDistribution_AdditiveShoveComponentAmount");
                return this.additiveShoveComponentAmount;
            }

            set
            {
                if (value < 0 || value > 99) throw new DataValidatingException("\nAdditiveShoveComponentAmount set value not between 0 and 99. Value was " + value + ".", "FeedDistribution_AdditiveShoveComponentAmount");
                this.additiveShoveComponentAmount = value;
            }
        }

        #endregion Getters and setters


        /// <summary>
        /// Returns a new instance with the same values by reading every property and passing each
        /// one to the typed constructor. Because each getter validates, cloning an instance whose
        /// field holds an out-of-range value throws instead of copying it. The new instance then
        /// runs all the setter checks again.
        /// </summary>
        public override ProgramLine clone()
        {
            // copy this objekt
            FeedDistribution ret = new FeedDistribution(
                this.Id, 
                this.Type, 
                this.StepNumber, 
                this.ScaleId, 
                this.DigitalAgitatorSpeed, 
                this.AnalogAgitatorSpeed, 
                this.FK_ProgramProcess_Number, 
                this.IsActive, 
                this.DistributionPctOfDailyQuantity, 
                this.DistributionNo, 
                this.MaximumDistributionforPen, 
                this.DistributionForPensFromInclNo, 
                this.Mix, 
                this.DistributionForPensToInclNo, 
                this.PumpDirection, 
                this.ThrottleValves, 
                this.PauseBetweenFeedValves, 
                this.ResidualQuantityPriority, 
                this.ResidueFree, 
                this.ShoveComponentNo, 
                this.FeedDistributionType,
                this.SecondaryScaleId, 
                this.SecondaryMix, 
                this.AdditiveShoveComponentNo, 
                this.AdditiveShoveComponentAmount,
                this.AlternativeShoveComponentNo);
            // The copy shares no mutable state with this instance, because every value passed is
            // an int, a double or an enum.
            return ret;
        }
        

        #region ISerialized Members

        /// <summary>
        /// Constructure used to deserialize object
        /// </summary>
        public FeedDistribution(SerializationInfo info,
          StreamingContext context)
        {
            // Hands the SerializationInfo and this new instance to SerializationHelper to fill in.
            // Field initializers run before this body, so any field the helper does not set keeps
            // its initializer value, such as a shoveComponentNo of 1.
            SerializationHelper.deserializeObject(info, this);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes this instance through SerializationHelper; this is the counterpart of the
            // deserializing constructor above.
            SerializationHelper.serializeObject(info, this);
        }
        #endregion

    }
}
