/*
 * A ProgramLine subtype that carries feed-distribution settings: a percentage of a daily quantity,
 * a per-pen maximum, a from/to pen range, four enum options, a residue-free option and a component
 * number. Each added property checks its range or enum membership in both its setter and its
 * getter, and throws DataValidatingException with a message and a key of the form
 * FeedDistributionMultiphase_<Property>. Both constructors assign through these properties, so an
 * invalid argument fails construction. clone reads back through the getters into the typed
 * constructor. Serialization hands the whole object to SerializationHelper in both directions.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class FeedDistributionMultiphase : ProgramLine, ISerializable
    {
        /// <summary>
        /// Fields are reached only through the validating properties below. The getters repeat the
        /// checks, so a value that reached a field without its setter throws when read.
        /// </summary>
        private int distributionPctOfDailyQuantity;

        private int maximumDistributionforPen;

        private int distributionForPensFromInclNo;

        private int distributionForPensToInclNo;

        private PUMP_DIRECTION pumpDirection;

        private THROTTLE_VALVE throttleValves;

        private PAUSE_BETWEEN_FEEDINGVALVES pauseBetweenFeedValves;

        private RESIDUAL_QUANTITY_PRIORITY residualQuantityPriority;

        /// <summary>
        /// Starts at NO, while the other enum fields start at their type's zero value. After the
        /// default constructor, each of those getters throws unless 0 is a defined member of its
        /// enum.
        /// </summary>
        private RESIDUE_FREE residueFree = RESIDUE_FREE.NO;

        private int shoveComponentNo;

        public FeedDistributionMultiphase() 
        {
        }

        /// <summary>
        /// Raw-int overload. Each enum argument is cast without a check here, but the property
        /// setters it assigns through reject undefined values. For example, a pumpDirection of 7
        /// throws unless 7 is a PUMP_DIRECTION member. The inherited properties are set first, and
        /// a throw partway through means no object is returned.
        /// </summary>
        public FeedDistributionMultiphase(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int distributionPctOfDailyQuantity, int maximumDistributionforPen, int distributionForPensFromInclNo, int distributionForPensToInclNo, int pumpDirection, int throttleValves, int pauseBetweenFeedValves, int residualQuantityPriority, int residueFree, int shoveComponentNo) 
        {
            this.Id = id;
            this.Type = (ProgramLineType)type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = (AgitatorSpeed)digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
            this.DistributionPctOfDailyQuantity = distributionPctOfDailyQuantity;
            this.MaximumDistributionforPen = maximumDistributionforPen;
            this.DistributionForPensFromInclNo = distributionForPensFromInclNo;
            this.DistributionForPensToInclNo = distributionForPensToInclNo;
            this.PumpDirection = (PUMP_DIRECTION)pumpDirection;
            this.ThrottleValves = (THROTTLE_VALVE)throttleValves;
            this.PauseBetweenFeedValves = (PAUSE_BETWEEN_FEEDINGVALVES)pauseBetweenFeedValves;
            this.ResidualQuantityPriority = (RESIDUAL_QUANTITY_PRIORITY)residualQuantityPriority;
            this.ResidueFree = (RESIDUE_FREE)residueFree;
            this.ShoveComponentNo = shoveComponentNo;
        }

        /// <summary>
        /// Typed overload used by clone. The same setter validation applies to every added value.
        /// </summary>
        public FeedDistributionMultiphase(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int distributionPctOfDailyQuantity, int maximumDistributionforPen, int distributionForPensFromInclNo, int distributionForPensToInclNo, PUMP_DIRECTION pumpDirection, THROTTLE_VALVE throttleValves, PAUSE_BETWEEN_FEEDINGVALVES pauseBetweenFeedValves, RESIDUAL_QUANTITY_PRIORITY residualQuantityPriority, RESIDUE_FREE residueFree, int shoveComponentNo) 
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
            this.MaximumDistributionforPen = maximumDistributionforPen;
            this.DistributionForPensFromInclNo = distributionForPensFromInclNo;
            this.DistributionForPensToInclNo = distributionForPensToInclNo;
            this.PumpDirection = pumpDirection;
            this.ThrottleValves = throttleValves;
            this.PauseBetweenFeedValves = pauseBetweenFeedValves;
            this.ResidualQuantityPriority = residualQuantityPriority;
            this.ResidueFree = residueFree;
            this.ShoveComponentNo = shoveComponentNo;
        }

        public int DistributionPctOfDailyQuantity
        {
            get
            {
                // Repeats the setter's inclusive 0–100 check on read, so an out-of-range field
                // value throws here instead of being returned.
                if (((0 > this.distributionPctOfDailyQuantity) 
                            || (this.distributionPctOfDailyQuantity > 100)))
                {
                    throw new DataValidatingException(("\n" 
                                    + ("DistributionPctOfDailyQuantity property not between 0 and 100." 
                                    + ""))
                                , ("FeedDistributionMultiphase_" +
                                "DistributionPctOfDailyQuantity"));
                }
                return this.distributionPctOfDailyQuantity;
            }
            set
            {
                // Bounds are inclusive: 0 and 100 pass, while -1 or 101 throw with a message
                // quoting the rejected value.
                if (((0 > value) 
                            || (value > 100)))
                {
                    throw new DataValidatingException(((("\n"
                                    + ("DistributionPctOfDailyQuantity set value not between 0 and 100. Value was " 
                                    + value)) 
                                    + ".") 
                                    + ""), ("FeedDistributionMultiphase_" +
                                    "DistributionPctOfDailyQuantity"));
                }
                this.distributionPctOfDailyQuantity = value;
            }
        }

        /// <summary>
        /// The allowed range is 0–99, one less than the percentage's upper bound.
        /// </summary>
        public int MaximumDistributionforPen
        {
            get
            {
                if (((0 > this.maximumDistributionforPen) 
                            || (this.maximumDistributionforPen > 99)))
                {
                    throw new DataValidatingException("\nMaximumDistributionforPen property not between 0 and 99.", "FeedDistributionMultiphase_MaximumDistributionforPen");
                }
                return this.maximumDistributionforPen;
            }
            set
            {
                if (((0 > value) 
                            || (value > 99)))
                {
                    // string.Concat over the two parts produces the same message shape as the
                    // other setters: the text, then the value, then a period.
                    throw new DataValidatingException(string.Concat("\nMaximumDistributionforPen set value not between 0 and 99. Value was " 
                                    + value, (object)"." 
                                    + "")
                                , "FeedDistributionMultiphase_MaximumDistributionforPen");
                }
                this.maximumDistributionforPen = value;
            }
        }

        /// <summary>
        /// The from and to pen numbers are each checked only against 0–999. Nothing here compares
        /// them, so from 10 to 5 is accepted.
        /// </summary>
        public int DistributionForPensFromInclNo
        {
            get
            {
                if (((0 > this.distributionForPensFromInclNo) 
                            || (this.distributionForPensFromInclNo > 999)))
                {
                    throw new DataValidatingException("\nDistributionForPensFromInclNo property not between 0 and 999." 
                                + "", "FeedDistributionMultiphase_DistributionForPensFromInclNo");
                }
                return this.distributionForPensFromInclNo;
            }
            set
            {
                // Inclusive: 999 passes and 1000 throws.
                if (((0 > value) 
                            || (value > 999)))
                {
                    throw new DataValidatingException(((("\nDistributionForPensFromInclNo set value not between 0 and 999. Value was " 
                                    + value) 
                                    + ".") 
                                    + ""), ("FeedDistributionMultiphase_DistributionForPensFromIn" +
                                    "clNo"));
                }
                this.distributionForPensFromInclNo = value;
            }
        }

        /// <summary>
        /// Same 0–999 inclusive rule as the from number, checked on read and on write.
        /// </summary>
        public int DistributionForPensToInclNo
        {
            get
            {
                if (((0 > this.distributionForPensToInclNo) 
                            || (this.distributionForPensToInclNo > 999)))
                {
                    throw new DataValidatingException("\nDistributionForPensToInclNo property not between 0 and 999." 
                                    + "", "FeedDistributionMultiphase_DistributionForPensToInclNo");
                }
                return this.distributionForPensToInclNo;
            }
            set
            {
                if (((0 > value) 
                            || (value > 999)))
                {
                    throw new DataValidatingException(((("\nDistributionForPensToInclNo set value not between 0 an" +
                                    "d 999. Value was " 
                                    + value) 
                                    + ".") 
                                    + ""), ("FeedDistributionMultiphase_DistributionForPensToIncl" +
                                    "No"));
                }
                this.distributionForPensToInclNo = value;
            }
        }

        public PUMP_DIRECTION PumpDirection
        {
            get
            {
                // Enum.IsDefined requires the stored value to equal a declared PUMP_DIRECTION
                // member. An int cast to the enum that matches no member fails here.
                if (!Enum.IsDefined(typeof(PUMP_DIRECTION), this.pumpDirection))
                {
                    throw new DataValidatingException("\nPumpDirection property not a valid enum." 
                                    + "", "FeedDistributionMultiphase_PumpDirection");
                }
                return this.pumpDirection;
            }
            set
            {
                // Rejects undefined values before storing them, so the field keeps its previous
                // value when this throws.
                if (!Enum.IsDefined(typeof(PUMP_DIRECTION), value))
                {
                    // Concatenating the enum value writes its member name when one exists,
                    // otherwise its number.
                    throw new DataValidatingException((("\nPumpDirection set value not a valid enum. Value was " 
                                    + value) 
                                    + "."), "FeedDistributionMultiphase_PumpDirection");
                }
                this.pumpDirection = value;
            }
        }

        public THROTTLE_VALVE ThrottleValves
        {
            get
            {
                // Same defined-member rule as PumpDirection, applied to THROTTLE_VALVE on read.
                if (!Enum.IsDefined(typeof(THROTTLE_VALVE), this.throttleValves))
                {
                    throw new DataValidatingException("\nThrottleValves property not a valid enum." 
                                + "", "FeedDistributionMultiphase_ThrottleValves");
                }
                return this.throttleValves;
            }
            set
            {
                // A rejected value leaves throttleValves unchanged.
                if (!Enum.IsDefined(typeof(THROTTLE_VALVE), value))
                {
                    throw new DataValidatingException("\nThrottleValves set value not a valid enum. Value was " 
                                + value + ".", "FeedDistributionMultiphase_ThrottleValves");
                }
                this.throttleValves = value;
            }
        }

        public PAUSE_BETWEEN_FEEDINGVALVES PauseBetweenFeedValves
        {
            get
            {
                // Read-side check against PAUSE_BETWEEN_FEEDINGVALVES members.
                if (!Enum.IsDefined(typeof(PAUSE_BETWEEN_FEEDINGVALVES), this.pauseBetweenFeedValves))
                {
                    throw new DataValidatingException("\nPauseBetweenFeedValves property not a valid enum." 
                                + "", "FeedDistributionMultiphase_PauseBetweenFeedValves");
                }
                return this.pauseBetweenFeedValves;
            }
            set
            {
                // A rejected value leaves pauseBetweenFeedValves unchanged.
                if (!Enum.IsDefined(typeof(PAUSE_BETWEEN_FEEDINGVALVES), value))
                {
                    throw new DataValidatingException((("\nPauseBetweenFeedValves set value not a valid enum. " +
                                    "Value was " 
                                    + value) 
                                    + "."), "FeedDistributionMultiphase_PauseBetweenFeedValves");
                }
                this.pauseBetweenFeedValves = value;
            }
        }

        public RESIDUAL_QUANTITY_PRIORITY ResidualQuantityPriority
        {
            get
            {
                // Read-side check against RESIDUAL_QUANTITY_PRIORITY members.
                if (!Enum.IsDefined(typeof(RESIDUAL_QUANTITY_PRIORITY), this.residualQuantityPriority))
                {
                    throw new DataValidatingException("\nResidualQuantityPriority property not a valid enum." 
                                    + "", "FeedDistributionMultiphase_ResidualQuantityPriority");
                }
                return this.residualQuantityPriority;
            }
            set
            {
                // A rejected value leaves residualQuantityPriority unchanged.
                if (!Enum.IsDefined(typeof(RESIDUAL_QUANTITY_PRIORITY), value))
                {
                    throw new DataValidatingException((("\nResidualQuantityPriority set value not a valid enum. " +
                                    "Value was " 
                                    + value) 
                                    + "."), "FeedDistributionMultiphase_ResidualQuantityPriority");
                }
                this.residualQuantityPriority = value;
            }
        }

        public RESIDUE_FREE ResidueFree
        {
            get
            {
                // Because the field starts at NO, this getter passes on a default-constructed
                // instance as long as NO is a defined member.
                if (!Enum.IsDefined(typeof(RESIDUE_FREE), this.residueFree))
                {
                    throw new DataValidatingException("\nResidueFree property not a valid enum." 
                                + "", "FeedDistributionMultiphase_ResidueFree");
                }
                return this.residueFree;
            }
            set
            {
                if (!Enum.IsDefined(typeof(RESIDUE_FREE), value))
                {
                    // The inner value + "." is built first and the outer string is then prepended.
                    // The message reads the same as in the other setters.
                    throw new DataValidatingException(("\nResidueFree set value not a valid enum. " +
                                    "Value was " 
                                    + (value + ".")), "FeedDistributionMultiphase_ResidueFree");
                }
                this.residueFree = value;
            }
        }

        public int ShoveComponentNo
        {
            get
            {
                // Inclusive 0–99 check on read, matching the setter.
                if (((0 > this.shoveComponentNo) 
                            || (this.shoveComponentNo > 99)))
                {
                    throw new DataValidatingException("\nShoveComponentNo property not between 0 and 99." 
                                + "", "FeedDistributionMultiphase_ShoveComponentNo");
                }
                return this.shoveComponentNo;
            }
            set
            {
                // Inclusive: 0 and 99 pass, while -1 or 100 throw with the value in the message.
                if (((0 > value) 
                            || (value > 99)))
                {
                    throw new DataValidatingException(((("\nShoveComponentNo set value not between 0 and 99. Value was " 
                                    + value) 
                                    + ".") 
                                    + ""), "FeedDistributionMultiphase_ShoveComponentNo");
                }
                this.shoveComponentNo = value;
            }
        }

        /// <summary>
        /// Reads every value through the validating getters, so cloning an instance whose fields
        /// hold invalid values throws rather than copying them. The result is a separate object
        /// with the same values.
        /// </summary>
        public override ProgramLine clone()
        {
            return new FeedDistributionMultiphase(this.Id, this.Type, this.StepNumber, this.ScaleId, this.DigitalAgitatorSpeed, this.AnalogAgitatorSpeed, this.FK_ProgramProcess_Number, this.IsActive, this.DistributionPctOfDailyQuantity, this.MaximumDistributionforPen, this.DistributionForPensFromInclNo, this.DistributionForPensToInclNo, this.PumpDirection, this.ThrottleValves, this.PauseBetweenFeedValves, this.ResidualQuantityPriority, this.ResidueFree, this.ShoveComponentNo);
        }

        /// <summary>
        /// Deserialization constructor: SerializationHelper fills this instance from info. Any
        /// value it stores without a setter is checked only when its getter is next read.
        /// </summary>
        public FeedDistributionMultiphase(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// Counterpart of the constructor above: what SerializationHelper writes into info here is
        /// what it reads back there.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
    }
}
