/*
 * Holds one strategy line of a program: a ProgramLine with range-checked settings for distribution
 * quantities, pen numbers, mix, timing and an intake mix choice. Values come in through one of
 * three constructors. The parameterless one leaves the defaults, the typed one assigns every value
 * through the property setters, and the int-based one casts raw numbers and ticks and then chains
 * to the typed one. Each property declared here except SimpleCheck checks its range on both get
 * and set and throws a DataValidatingException, so a bad value can fail when written or when read.
 * clone rebuilds the line through the getters and the typed constructor, and GetObjectData passes
 * serialization to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public partial class Strategy : ProgramLine, ISerializable
    {
        /// <summary>
        /// Fields have no initialisers, so a new instance starts with every number at 0,
        /// TimeOfLastIntake at DateTime's default, and intakeMix at the enum's zero value. A later
        /// read of IntakeMix throws if INTAKE_MIX defines no member for 0.
        /// </summary>
        private int maxDistInPercentOfDailyQuan;
        /// <summary>
        /// Each int field here backs a property of the same name that checks a fixed inclusive
        /// range. The field itself does no checking, so only values written through the setters are
        /// checked on entry.
        /// </summary>
        private int portionQuanInPercentOfDailyQuan;
        private int intakeDistNo;
        private int strategyFromPenNo;
        private int mix;
        private int strategyToPenNo;
        /// <summary>
        /// Backs TimeOfLastIntake. The full DateTime is kept, not just the hour and minute that the
        /// property inspects.
        /// </summary>
        private DateTime timeOfLastIntake;
        private int smallestDistQuanInKgForStartUp;
        private int maxWaitTimeInMinBeforeDist;
        private int strategyPeriodEnd;
        private int intakeNecessary;
        private int directDistribution;
        private int pausePeriod;
        /// <summary>
        /// Backs IntakeMix. It is an enum, so any integer can sit here after a cast, which is why
        /// the property's getter checks it again with Enum.IsDefined.
        /// </summary>
        private INTAKE_MIX intakeMix;
        /// <summary>
        /// Backs SimpleCheck, the only field with no range or validity check. The typed constructor
        /// does not set it, so it must be assigned after construction.
        /// </summary>
        private bool simpleCheck;

        /// <summary>
        /// Creates an instance with no checks at all. Values are validated only later, when a
        /// property is written or read.
        /// </summary>
        public Strategy()
        {
        }

        public Strategy(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed,
            int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive,
            int maxDistInPercentOfDailyQuan, int portionQuanInPercentOfDailyQuan, int intakeDistNo,
            int strategyFromPenNo, int mix, int strategyToPenNo, DateTime timeOfLastIntake, int smallestDistQuanInKgForStartUp,
            int maxWaitTimeInMinBeforeDist, int strategyPeriodEnd, int intakeNecessary, int directDistribution, int pausePeriod, INTAKE_MIX intakeMix)
        {
            // Every value goes through its property setter, not straight into the field, so each
            // range check runs here in this order. The first bad argument throws and no instance
            // is returned. For example, mix = 60 fails at the Mix assignment with "Value was 60."
            // after the earlier properties have already been set.
            this.Id = id;
            this.Type = type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
            this.MaxDistInPercentOfDailyQuan = maxDistInPercentOfDailyQuan;
            this.PortionQuanInPercentOfDailyQuan = portionQuanInPercentOfDailyQuan;
            this.IntakeDistNo = intakeDistNo;
            this.StrategyFromPenNo = strategyFromPenNo;
            this.Mix = mix;
            this.StrategyToPenNo = strategyToPenNo;
            this.TimeOfLastIntake = timeOfLastIntake;
            this.SmallestDistQuanInKgForStartUp = smallestDistQuanInKgForStartUp;
            this.MaxWaitTimeInMinBeforeDist = maxWaitTimeInMinBeforeDist;
            this.StrategyPeriodEnd = strategyPeriodEnd;
            this.IntakeNecessary = intakeNecessary;
            this.DirectDistribution = directDistribution;
            this.PausePeriod = pausePeriod;
            // IntakeMix is assigned last, so an undefined enum value is reported only after all
            // the numeric ranges have passed.
            this.IntakeMix = intakeMix;
        }

        /// <summary>
        /// Database layout: smallint1 to smallint6, the time of the last intake in ticks
        /// (doubleprecision), smallint7 to smallint13 and the simple-check flag (smallint14).
        /// </summary>
        public Strategy(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed,
            int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive,
            int maxDistInPercentOfDailyQuan, int portionQuanInPercentOfDailyQuan, int intakeDistNo,
            int strategyFromPenNo, int mix, int strategyToPenNo, long timeOfLastIntake, int smallestDistQuanInKgForStartUp,
            int maxWaitTimeInMinBeforeDist, int strategyPeriodEnd, int intakeNecessary, int directDistribution, int pausePeriod, int intakeMix,
            bool simpleCheck)
            : this(id, (ProgramLineType)type, stepNumber, scaleId, (AgitatorSpeed)digitalAgitatorSpeed, analogAgitatorSpeed,
                fK_ProgramProcess_Number, isActive, maxDistInPercentOfDailyQuan, portionQuanInPercentOfDailyQuan, intakeDistNo,
                strategyFromPenNo, mix, strategyToPenNo, new DateTime(timeOfLastIntake), smallestDistQuanInKgForStartUp,
                maxWaitTimeInMinBeforeDist, strategyPeriodEnd, intakeNecessary, directDistribution, pausePeriod, (INTAKE_MIX)intakeMix)
        {
            // Before this runs, the chained constructor has built a DateTime from the ticks, which
            // throws ArgumentOutOfRangeException for a tick count outside DateTime's range. It has
            // also cast type, digitalAgitatorSpeed and intakeMix without checking them. An
            // undefined intakeMix is then rejected by the IntakeMix setter, not by the cast.
            // SimpleCheck is set here because the typed constructor has no parameter for it.
            this.SimpleCheck = simpleCheck;
        }

        /// <summary>
        /// A plain flag with no validation, so any true or false value is accepted on get and set.
        /// </summary>
        public bool SimpleCheck
        {
            get { return simpleCheck; }
            set { simpleCheck = value; }
        }

        /// <summary>
        /// Given as a percentage of the daily quantity and limited to 0 to 100. For example, 25
        /// with a daily quantity of 800 kg allows at most 200 kg in one distribution.
        /// </summary>
        public int MaxDistInPercentOfDailyQuan
        {
            get
            {
                // The getter repeats the setter's check. Any value that reached the field by a
                // path other than the setter is still refused when read. The second argument of
                // the exception is "Strategy_" followed by the property name, the same pattern
                // used by every property below.
                if (0 > maxDistInPercentOfDailyQuan || maxDistInPercentOfDailyQuan > 100)
                    throw new DataValidatingException("\nMaxDistInPercentOfDailyQuan property not between 0 and 100.",
                        "Strategy_MaxDistInPercentOfDailyQuan");
                return maxDistInPercentOfDailyQuan;
            }
            set
            {
                // Both bounds are inclusive. For example, 0 and 100 are stored, while -1 or 101
                // throws and leaves the previous value unchanged.
                if (0 > value || value > 100)
                    throw new DataValidatingException("\nMaxDistInPercentOfDailyQuan set value not between 0 and " +
                        "100. Value was " + value + ".",
                        "Strategy_MaxDistInPercentOfDailyQuan");
                maxDistInPercentOfDailyQuan = value;
            }
        }

        /// <summary>
        /// Same 0 to 100 percentage rule as MaxDistInPercentOfDailyQuan. A portion of 10 against
        /// 800 kg a day is 80 kg.
        /// </summary>
        public int PortionQuanInPercentOfDailyQuan
        {
            get
            {
                if (0 > portionQuanInPercentOfDailyQuan || portionQuanInPercentOfDailyQuan > 100)
                    throw new DataValidatingException("\nPortionQuanInPercentOfDailyQuan property not " +
                        "between 0 and 100.",
                        "Strategy_PortionQuanInPercentOfDailyQuan");
                return portionQuanInPercentOfDailyQuan;
            }
            set
            {
                // A failed set throws before the assignment, so the field keeps its old value, for
                // example after an attempt to store 150.
                if (0 > value || value > 100)
                    throw new DataValidatingException("\nPortionQuanInPercentOfDailyQuan set value not between 0 " +
                        "and 100. Value was " + value + ".",
                        "Strategy_PortionQuanInPercentOfDailyQuan");
                portionQuanInPercentOfDailyQuan = value;
            }
        }

        /// <summary>
        /// Only 0 to 4 is accepted. A value of 5 throws on set.
        /// </summary>
        public int IntakeDistNo
        {
            get
            {
                if (0 > intakeDistNo || intakeDistNo > 4)
                    throw new DataValidatingException("\nIntakeDistNo property not between 0 and 4.",
                        "Strategy_IntakeDistNo");
                return intakeDistNo;
            }
            set
            {
                // The upper bound here is 4, far smaller than the other counters, so a value
                // passed on from a percentage or pen field can easily fail this check.
                if (0 > value || value > 4)
                    throw new DataValidatingException("\nIntakeDistNo set value not between 0 and " +
                        "4. Value was " + value + ".",
                        "Strategy_IntakeDistNo");
                intakeDistNo = value;
            }
        }

        public int StrategyFromPenNo
        {
            get
            {
                // Pen numbers run from 0 to 999 inclusive. StrategyToPenNo uses the same range,
                // but nothing here checks that the from pen is not greater than the to pen.
                if (0 > strategyFromPenNo || strategyFromPenNo > 999)
                    throw new DataValidatingException("\nStrategyFromPenNo property not between 0 and 999.",
                        "Strategy_StrategyFromPenNo");
                return strategyFromPenNo;
            }
            set
            {
                // For example, pen 999 is accepted and pen 1000 throws with "Value was 1000."
                if (0 > value || value > 999)
                    throw new DataValidatingException("\nStrategyFromPenNo set value not between 0 and " +
                        "999. Value was " + value + ".",
                        "Strategy_StrategyFromPenNo");
                strategyFromPenNo = value;
            }
        }

        /// <summary>
        /// Mix is limited to 0 to 50, a narrower range than the pen numbers beside it.
        /// </summary>
        public int Mix
        {
            get
            {
                if (0 > mix || mix > 50)
                    throw new DataValidatingException("\nMix property not between 0 and 50.",
                        "Strategy_Mix");
                return mix;
            }
            set
            {
                if (0 > value || value > 50)
                    throw new DataValidatingException("\nMix set value not between 0 and " +
                        "50. Value was " + value + ".",
                        "Strategy_Mix");
                mix = value;
            }
        }

        public int StrategyToPenNo
        {
            get
            {
                // Same 0 to 999 check as StrategyFromPenNo, applied to this field on its own.
                if (0 > strategyToPenNo || strategyToPenNo > 999)
                    throw new DataValidatingException("\nStrategyToPenNo property not between 0 and 999.",
                        "Strategy_StrategyToPenNo");
                return strategyToPenNo;
            }
            set
            {
                if (0 > value || value > 999)
                    throw new DataValidatingException("\nStrategyToPenNo set value not between 0 and 999. " +
                        "Value was " + value + ".",
                        "Strategy_StrategyToPenNo");
                strategyToPenNo = value;
            }
        }

        /// <summary>
        /// Only the hour and minute are checked, so the date part is kept as given and is not
        /// validated.
        /// </summary>
        public DateTime TimeOfLastIntake
        {
            get
            {
                // The message calls the value not a valid DateTime, but the check looks only at
                // Hour and Minute. Seconds, milliseconds and the date are never examined.
                if (0 > timeOfLastIntake.Hour || timeOfLastIntake.Hour > 23 ||
                    0 > timeOfLastIntake.Minute || timeOfLastIntake.Minute > 59)
                    throw new DataValidatingException("\nTimeOfLastIntake property not a valid DateTime objekt.",
                        "Strategy_TimeOfLastIntake");
                return timeOfLastIntake;
            }
            set
            {
                if (0 > value.Hour || value.Hour > 23 ||
                    0 > value.Minute || value.Minute > 59)
                    throw new DataValidatingException("\nTimeOfLastIntake set value not a valid DateTime objekt.",
                        "Strategy_TimeOfLastIntake");
                // The value is stored exactly as given, including any seconds and the date part.
                // Later reads and clone return it unchanged.
                timeOfLastIntake = value;
            }
        }

        /// <summary>
        /// Whole kilograms only, from 0 to 999.
        /// </summary>
        public int SmallestDistQuanInKgForStartUp
        {
            get
            {
                if (0 > smallestDistQuanInKgForStartUp || smallestDistQuanInKgForStartUp > 999)
                    throw new DataValidatingException("\nSmallestDistQuanInKgForStartUp property not between 0 and" +
                        " 999.",
                        "Strategy_SmallestDistQuanInKgForStartUp");
                return smallestDistQuanInKgForStartUp;
            }
            set
            {
                // For example, 999 kg is the largest start-up quantity that can be stored. 1000
                // throws and the old quantity stays.
                if (0 > value || value > 999)
                    throw new DataValidatingException("\nSmallestDistQuanInKgForStartUp set value not between 0 and" +
                        " 999. Value was " + value + ".",
                        "Strategy_SmallestDistQuanInKgForStartUp");
                smallestDistQuanInKgForStartUp = value;
            }
        }

        /// <summary>
        /// Minutes from 0 to 99. Anything longer, such as 120, is rejected rather than clamped.
        /// </summary>
        public int MaxWaitTimeInMinBeforeDist
        {
            get
            {
                if (0 > maxWaitTimeInMinBeforeDist || maxWaitTimeInMinBeforeDist > 99)
                    throw new DataValidatingException("\nMaxWaitTimeInMinBeforeDist property not" +
                        " between 0 and 99.",
                        "Strategy_MaxWaitTimeInMinBeforeDist");
                return maxWaitTimeInMinBeforeDist;
            }
            set
            {
                // For example, 99 minutes is stored and 100 throws. There is no conversion from
                // hours, so 2 hours must be given as 120 and would be rejected.
                if (0 > value || value > 99)
                    throw new DataValidatingException("\nMaxWaitTimeInMinBeforeDist set value not between 0 and" +
                        " 99. Value was " + value + ".",
                        "Strategy_MaxWaitTimeInMinBeforeDist");
                maxWaitTimeInMinBeforeDist = value;
            }
        }

        /// <summary>
        /// StrategyPeriodEnd, IntakeNecessary, DirectDistribution and PausePeriod all share the 0
        /// to 25 range. A change to one limit needs a matching change to the others only if they
        /// must stay equal.
        /// </summary>
        public int StrategyPeriodEnd
        {
            get
            {
                if (0 > strategyPeriodEnd || strategyPeriodEnd > 25)
                    throw new DataValidatingException("\nStrategyPeriodEnd property not between 0 and 25.",
                        "Strategy_StrategyPeriodEnd");
                return strategyPeriodEnd;
            }
            set
            {
                // For example, 25 is stored and 26 throws with "Value was 26."
                if (0 > value || value > 25)
                    throw new DataValidatingException("\nStrategyPeriodEnd set value not between 0 and 25. " +
                        "Value was " + value + ".",
                        "Strategy_StrategyPeriodEnd");
                strategyPeriodEnd = value;
            }
        }

        public int IntakeNecessary
        {
            get
            {
                if (0 > intakeNecessary || intakeNecessary > 25)
                    throw new DataValidatingException("\nIntakeNecessary property not between 0 and 25.",
                        "Strategy_IntakeNecessary");
                return intakeNecessary;
            }
            set
            {
                // Same inclusive 0 to 25 check as StrategyPeriodEnd, with its own exception key.
                if (0 > value || value > 25)
                    throw new DataValidatingException("\nIntakeNecessary set value not between 0 and 25. " +
                        "Value was " + value + ".",
                        "Strategy_IntakeNecessary");
                intakeNecessary = value;
            }
        }

        public int DirectDistribution
        {
            get
            {
                if (0 > directDistribution || directDistribution > 25)
                    throw new DataValidatingException("\nDirectDistribution property not between 0 and 25.",
                        "Strategy_DirectDistribution");
                return directDistribution;
            }
            set
            {
                // Same inclusive 0 to 25 check as the two properties above. It is an int, not a
                // bool, so values such as 7 are accepted.
                if (0 > value || value > 25)
                    throw new DataValidatingException("\nDirectDistribution set value not between 0 and 25. " +
                        "Value was " + value + ".",
                        "Strategy_DirectDistribution");
                directDistribution = value;
            }
        }

        public int PausePeriod
        {
            get
            {
                if (0 > pausePeriod || pausePeriod > 25)
                    throw new DataValidatingException("\nPausePeriod property not between 0 and 25.",
                        "Strategy_PausePeriod");
                return pausePeriod;
            }
            set
            {
                // Same inclusive 0 to 25 check as StrategyPeriodEnd, IntakeNecessary and
                // DirectDistribution.
                if (0 > value || value > 25)
                    throw new DataValidatingException("\nPausePeriod set value not between 0 and 25. " +
                        "Value was " + value + ".",
                        "Strategy_PausePeriod");
                pausePeriod = value;
            }
        }

        /// <summary>
        /// Rejects any number that has no named INTAKE_MIX member, including a value read back from
        /// stored data.
        /// </summary>
        public INTAKE_MIX IntakeMix
        {
            get
            {
                // Enum.IsDefined passes only values that equal a named INTAKE_MIX constant. A
                // number cast from an int that matches no member is rejected, and so is a
                // combination of members that is not itself named.
                if (!Enum.IsDefined(typeof(INTAKE_MIX), intakeMix))
                    throw new DataValidatingException("\nIntakeMix property not a valid enum.",
                        "Strategy_IntakeMix");
                return intakeMix;
            }
            set
            {
                if (!Enum.IsDefined(typeof(INTAKE_MIX), value))
                    throw new DataValidatingException("\nIntakeMix set value not a valid enum. Value was " +
                        value + ".", "Strategy_IntakeMix");
                intakeMix = value;
            }
        }

        /// <summary>
        /// Copies every field through its getter, so cloning throws if any stored value is out of
        /// range. Unlike SetValveStatus, this copy keeps both agitator speeds.
        /// </summary>
        public override ProgramLine clone()
        {
            // Type, DigitalAgitatorSpeed, TimeOfLastIntake and IntakeMix are passed as their own
            // types rather than int or long, so this binds to the typed constructor. Each value is
            // checked twice: by this instance's getter on the way out and by the new instance's
            // setter on the way in.
            Strategy cloneStrategy = new Strategy(this.Id, this.Type, this.StepNumber, this.ScaleId, this.DigitalAgitatorSpeed,
                this.AnalogAgitatorSpeed, this.FK_ProgramProcess_Number, this.IsActive,
                this.MaxDistInPercentOfDailyQuan, this.PortionQuanInPercentOfDailyQuan, this.IntakeDistNo,
                this.StrategyFromPenNo, this.Mix, this.StrategyToPenNo, this.TimeOfLastIntake, this.SmallestDistQuanInKgForStartUp,
                this.MaxWaitTimeInMinBeforeDist, this.StrategyPeriodEnd, this.IntakeNecessary, this.DirectDistribution, this.PausePeriod, this.IntakeMix);
            // The typed constructor has no SimpleCheck parameter, so the flag is copied here.
            // Without this line the clone would always have false.
            cloneStrategy.SimpleCheck = this.SimpleCheck;
            return (cloneStrategy);
        }

        /// <summary>
        /// Serialization is left entirely to SerializationHelper.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The serializer calls this for ISerializable. The whole instance is passed to the
            // helper, so what is written depends entirely on SerializationHelper.serializeObject.
            SerializationHelper.serializeObject(info, this);
        }
    }
}
