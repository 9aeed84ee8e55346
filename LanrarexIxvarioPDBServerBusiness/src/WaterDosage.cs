/*
 * WaterDosage is a ProgramLine step that doses water as a percentage of a daily quantity. It also
 * holds a dosage curve, a pen number range, a pump direction, throttle valve and pause settings,
 * and a residue-free flag. Each numeric value is range-checked and each enum value is checked with
 * Enum.IsDefined, both when it is set and again when it is read, and any violation raises
 * DataValidatingException. The three constructors fill the inherited ProgramLine values first and
 * then these ones. clone copies everything through the getters, and serialization goes through
 * SerializationHelper.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    using System;
    using System.Runtime.Serialization;

    [Serializable ]
    public class WaterDosage: ProgramLine,ISerializable
    {
        public WaterDosage()
        {
        }

        /// <summary>
        /// The raw ints for PumpDirection, ThrottleValves and PauseBetweenFeedValves are cast and
        /// then checked by their setters, so an int that is not a defined member throws
        /// DataValidatingException and no instance is returned. Type and DigitalAgitatorSpeed are
        /// cast too, and their checks depend on the inherited setters.
        /// </summary>
        public WaterDosage
            (
                int id,
                int type,
                int stepNumber,
                int scaleId,
                int digitalAgitatorSpeed,
                int analogAgitatorSpeed,
                int fK_ProgramProcess_Number,
                int isActive,
                int dosageInPercentOfDailyQuantity,
                int dosageCurve,
                int dosageFromPenNo,
                int dosageToPenNo,
                int pumpDirection,
                int throttleValves,
                int pauseBetweenFeedValves,
                bool residueFree
            )
        {

            Id = id;
            Type = (ProgramLineType) type;		
            StepNumber = stepNumber;
            ScaleId = scaleId;
            DigitalAgitatorSpeed = (AgitatorSpeed) digitalAgitatorSpeed;		
            AnalogAgitatorSpeed = analogAgitatorSpeed;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            IsActive = isActive;
            // Values are set one at a time in this order, so the first invalid one decides which
            // DataValidatingException the caller sees. For example, a percentage of 120 fails here
            // before the pen numbers are looked at.
            DosageInPercentOfDailyQuantity = dosageInPercentOfDailyQuantity;
            DosageCurve = dosageCurve;
            DosageFromPenNo = dosageFromPenNo;
            DosageToPenNo = dosageToPenNo;
            PumpDirection = (PUMP_DIRECTION) pumpDirection;		
            ThrottleValves = (THROTTLE_VALVE) throttleValves;		
            // PauseBetweenFeedValves is the last enum checked, so it fails only after the pump
            // direction and throttle valve values have passed.
            PauseBetweenFeedValves = (PAUSE_BETWEEN_FEEDINGVALVES) pauseBetweenFeedValves;		
            ResidueFree = residueFree;

        }		

        public WaterDosage
            (
                int id,
                ProgramLineType type,
                int stepNumber,
                int scaleId,
                AgitatorSpeed digitalAgitatorSpeed,
                int analogAgitatorSpeed,
                int fK_ProgramProcess_Number,
                int isActive,
                int dosageInPercentOfDailyQuantity,
                int dosageCurve,
                int dosageFromPenNo,
                int dosageToPenNo,
                PUMP_DIRECTION pumpDirection,
                THROTTLE_VALVE throttleValves,
                PAUSE_BETWEEN_FEEDINGVALVES pauseBetweenFeedValves,
                bool residueFree)
        {

            // This overload matches the int one apart from the casts, and the enum arguments still
            // go through IsDefined in their setters.
            Id = id;
            Type = type;		
            StepNumber = stepNumber;
            ScaleId = scaleId;
            DigitalAgitatorSpeed = digitalAgitatorSpeed;		
            AnalogAgitatorSpeed = analogAgitatorSpeed;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            IsActive = isActive;
            DosageInPercentOfDailyQuantity = dosageInPercentOfDailyQuantity;
            DosageCurve = dosageCurve;
            DosageFromPenNo = dosageFromPenNo;
            DosageToPenNo = dosageToPenNo;
            PumpDirection = pumpDirection;		
            ThrottleValves = throttleValves;		
            PauseBetweenFeedValves = pauseBetweenFeedValves;		
            ResidueFree = residueFree;

        }		

        /// <summary>
        /// This overload never assigns Id, so Id keeps whatever the base parameterless constructor
        /// leaves in it, and clone passes that Id on.
        /// </summary>
        public WaterDosage
            (
                ProgramLineType type,
                int stepNumber,
                int scaleId,
                AgitatorSpeed digitalAgitatorSpeed,
                int analogAgitatorSpeed,
                int fK_ProgramProcess_Number,
                int isActive,
                int dosageInPercentOfDailyQuantity,
                int dosageCurve,
                int dosageFromPenNo,
                int dosageToPenNo,
                PUMP_DIRECTION pumpDirection,
                THROTTLE_VALVE throttleValves,
                PAUSE_BETWEEN_FEEDINGVALVES pauseBetweenFeedValves,
                bool residueFree)
        {
            Type = type;		
            StepNumber = stepNumber;
            ScaleId = scaleId;
            DigitalAgitatorSpeed = digitalAgitatorSpeed;		
            AnalogAgitatorSpeed = analogAgitatorSpeed;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            IsActive = isActive;
            DosageInPercentOfDailyQuantity = dosageInPercentOfDailyQuantity;
            DosageCurve = dosageCurve;
            DosageFromPenNo = dosageFromPenNo;
            DosageToPenNo = dosageToPenNo;
            PumpDirection = pumpDirection;		
            ThrottleValves = throttleValves;		
            PauseBetweenFeedValves = pauseBetweenFeedValves;		
            ResidueFree = residueFree;

        }				

        /// <summary>
        /// an int from 0 to 100
        /// </summary>		
        public int DosageInPercentOfDailyQuantity
        {
            get
            {
                // The value is checked on read as well, so a value that reached the field without
                // the setter throws here. The bounds are inclusive: 0 and 100 pass and 101 throws.
                if(0 > dosageInPercentOfDailyQuantity || dosageInPercentOfDailyQuantity > 100)
                {
                    throw new DataValidatingException("\nDosageInPercentOfDailyQuantity property not between 0 and 100." ,"WaterDosage_DosageInPercentOfDailyQuantity");
                }
                return 
                    dosageInPercentOfDailyQuantity;
            }
            set
            {
                // The check runs before the assignment, so a rejected value leaves the previous
                // percentage unchanged.
                if(0 > value || value > 100)
                {
                    throw new DataValidatingException
                        ("\nDosageInPercentOfDailyQuantity set value not between 0 and 100. Value was " + value + "." ,"WaterDosage_DosageInPercentOfDailyQuantity");
                }
                dosageInPercentOfDailyQuantity = value;
            }
        }
        /// <summary>
        /// an int from 0 to 40
        /// </summary>		
        public int DosageCurve
        {
            get
            {
                // The range is 0 to 40 inclusive: 40 passes and 41 throws.
                if(0 > dosageCurve || dosageCurve > 40)
                {
                    throw new DataValidatingException("\nDosageCurve property not between 0 and 40." ,"WaterDosage_DosageCurve");
                }
                return 
                    dosageCurve;
            }
            set
            {
                if(0 > value || value > 40)
                {
                    throw new DataValidatingException
                        ("\nDosageCurve set value not between 0 and 40. Value was " + value + "." ,"WaterDosage_DosageCurve");
                }
                dosageCurve = value;
            }
        }
        /// <summary>
        /// an int from 0 to 999
        /// </summary>		
        public int DosageFromPenNo
        {
            get
            {
                // Each pen number is checked on its own against 0 to 999, so a from number greater
                // than the to number, such as 500 and 20, is accepted.
                if(0 > dosageFromPenNo || dosageFromPenNo > 999)
                {
                    throw new DataValidatingException("\nDosageFromPenNo property not between 0 and 999." ,"WaterDosage_DosageFromPenNo");
                }
                return 
                    dosageFromPenNo;
            }
            set
            {
                if(0 > value || value > 999)
                {
                    throw new DataValidatingException("\nDosageFromPenNo set value not between 0 and 999. Value was " + value + "." ,"WaterDosage_DosageFromPenNo");
                }
                dosageFromPenNo = value;
            }
        }
        /// <summary>
        /// an int from 0 to 999
        /// </summary>		
        public int DosageToPenNo
        {
            get
            {
                // This uses the same inclusive range of 0 to 999 as DosageFromPenNo and is checked
                // again on read.
                if(0 > dosageToPenNo || dosageToPenNo > 999)
                {
                    throw new DataValidatingException("\nDosageToPenNo property not between 0 and 999." ,"WaterDosage_DosageToPenNo");
                }
                return 
                    dosageToPenNo;
            }
            set
            {
                if(0 > value || value > 999)
                {
                    throw new DataValidatingException("\nDosageToPenNo set value not between 0 and 999. Value was " + value + "." ,"WaterDosage_DosageToPenNo");
                }
                dosageToPenNo = value;
            }
        }
        /// <summary>
        /// an enum of the type PUMP_DIRECTION
        /// </summary>		
        public PUMP_DIRECTION PumpDirection
        {
            get
            {
                // Enum.IsDefined compares the value against the declared members, so a value made
                // by casting an undeclared int throws here. If 0 is not a declared member, reading
                // this on a default-constructed instance throws as well.
                if(!Enum.IsDefined(typeof(PUMP_DIRECTION),pumpDirection))
                {
                    throw new DataValidatingException("\nPumpDirection property not a valid enum. " ,"WaterDosage_PumpDirection");
                }
                return 
                    pumpDirection;
            }
            set
            {
                // The check comes before the assignment, so this setter never replaces the stored
                // direction with an undeclared value.
                if(!Enum.IsDefined(typeof(PUMP_DIRECTION),value))
                {
                    throw new DataValidatingException("\nPumpDirection set value not a valid enum. Value was " + value + "." ,"WaterDosage_PumpDirection");
                }
                pumpDirection = value;
            }
        }
        /// <summary>
        /// an enum of the type THROTTLE_VALVE
        /// </summary>		
        public THROTTLE_VALVE ThrottleValves
        {
            get
            {
                // The value is checked on read against the declared THROTTLE_VALVE members, so an
                // undeclared value that reached the field another way throws here.
                if(!Enum.IsDefined(typeof(THROTTLE_VALVE),throttleValves))
                {
                    throw new DataValidatingException("\nThrottleValves property not a valid enum. " ,"WaterDosage_ThrottleValves");
                }
                return 
                    throttleValves;
            }
            set
            {
                // As with PumpDirection, an undeclared THROTTLE_VALVE value is rejected before it
                // is stored.
                if(!Enum.IsDefined(typeof(THROTTLE_VALVE),value))
                {
                    throw new DataValidatingException("\nThrottleValves set value not a valid enum. Value was " + value + "." ,"WaterDosage_ThrottleValves");
                }
                throttleValves = value;
            }
        }
        /// <summary>
        /// an enum of the type PAUSE_BETWEEN_FEEDINGVALVES
        /// </summary>		
        public PAUSE_BETWEEN_FEEDINGVALVES PauseBetweenFeedValves
        {
            get
            {
                if(!Enum.IsDefined(typeof(PAUSE_BETWEEN_FEEDINGVALVES),pauseBetweenFeedValves))
                {
                    throw new DataValidatingException("\nPauseBetweenFeedValves property not a valid enum. " ,"WaterDosage_PauseBetweenFeedValves");
                }
                return 
                    pauseBetweenFeedValves;
            }
            set
            {
                // Any value that is not a declared PAUSE_BETWEEN_FEEDINGVALVES member is rejected
                // before it is stored.
                if(!Enum.IsDefined(typeof(PAUSE_BETWEEN_FEEDINGVALVES),value))
                {
                    throw new DataValidatingException("\nPauseBetweenFeedValves set value not a valid enum. Value was " + value + "." ,"WaterDosage_PauseBetweenFeedValves");
                }
                pauseBetweenFeedValves = value;
            }
        }
        public bool ResidueFree
        {
            get
            {
                return 
                    residueFree;
            }
            set
            {
                residueFree = value;
            }
        }

        /// <summary>
        /// The copy comes from the enum overload with Id included. Each value passes through a
        /// getter and then a setter again, so a stored value that fails its check throws instead of
        /// being copied.
        /// </summary>
        public override ProgramLine clone()
        {
            return new WaterDosage(Id,Type,StepNumber,ScaleId,DigitalAgitatorSpeed,AnalogAgitatorSpeed,FK_ProgramProcess_Number,IsActive,DosageInPercentOfDailyQuantity,DosageCurve,DosageFromPenNo,DosageToPenNo,PumpDirection,ThrottleValves,PauseBetweenFeedValves,ResidueFree);
        }

        /*
         * Custom serialization
         */
        private int dosageInPercentOfDailyQuantity;
        /// <summary>
        /// These fields start at 0 and false. The percentage, the curve and both pen numbers accept
        /// 0, so reading them on a default instance succeeds.
        /// </summary>
        private int dosageCurve;
        private int dosageFromPenNo;
        private int dosageToPenNo;
        private PUMP_DIRECTION pumpDirection; 
        private THROTTLE_VALVE throttleValves;
        private PAUSE_BETWEEN_FEEDINGVALVES pauseBetweenFeedValves;
        private bool residueFree;

        /// <summary>
        /// No base constructor is named, so the parameterless ProgramLine constructor runs before
        /// the helper fills this object.
        /// </summary>
        public WaterDosage(SerializationInfo info, StreamingContext context)
        { SerializationHelper.deserializeObject(info, this); }
        public void GetObjectData(SerializationInfo info, StreamingContext context) 
        { SerializationHelper.serializeObject(info, this); }

    } 
}
