/*
 * Holds one program line that sets a feeding valve status for a range of pens, keeping both pen
 * numbers within 0 to 999 and the status to a declared FEEDINGVALVE_STATUS member. Every
 * constructor assigns through the validating properties, so bad input throws
 * DataValidatingException before the object exists, and each getter checks its field again on
 * read. clone builds a copy through the id-taking constructor. The ISerializable pair hands both
 * directions of serialization to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class SetValveStatus : ProgramLine, ISerializable
    {
        /// <summary>
        /// These start at values that pass the getters' checks, so an object made by the
        /// parameterless constructor can be read without throwing.
        /// </summary>
        private int fromPenNo = 0;
        private int toPenNo = 0;
        private FEEDINGVALVE_STATUS valveStatus =
            FEEDINGVALVE_STATUS.V0_FEED_VALVE_FREE_FOR_INTAKE;

        /// <summary>
        /// Leaves every field at its initializer; nothing is validated until a property is set or
        /// read.
        /// </summary>
        public SetValveStatus()
        { }

        /// <summary>
        /// Takes the type and valve status as raw integers and casts them. A cast does not check
        /// range, so an integer that matches no FEEDINGVALVE_STATUS member is caught only by the
        /// ValveStatus setter, which throws.
        /// </summary>
        public SetValveStatus(int id, int type, int stepNumber, int scaleId, int fK_ProgramProcess_Number, int isActive,
            int fromPenNo, int toPenNo, int valveStatus)
        {
            this.Id = id;
            this.Type = (ProgramLineType)type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
            this.FromPenNo = fromPenNo;
            this.ToPenNo = toPenNo;
            this.ValveStatus = (FEEDINGVALVE_STATUS)valveStatus;
            // DigitalAgitatorSpeed is set to STOP in all three constructors here, and
            // AnalogAgitatorSpeed is not assigned, so neither value comes from the caller.
            this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
        }
        
		public SetValveStatus(int id, ProgramLineType type, int stepNumber, int scaleId, int fK_ProgramProcess_Number, int isActive,
            int fromPenNo, int toPenNo, FEEDINGVALVE_STATUS valveStatus)
        {
            this.Id = id;
            this.Type = type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
            this.FromPenNo = fromPenNo;
            this.ToPenNo = toPenNo;
            this.ValveStatus = valveStatus;
            this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
        }
		
		/// <summary>
		/// This form takes no id, so Id is not assigned here.
		/// </summary>
		public SetValveStatus(ProgramLineType type, int stepNumber, int scaleId, int fK_ProgramProcess_Number, int isActive,
            int fromPenNo, int toPenNo, FEEDINGVALVE_STATUS valveStatus)
        {
            this.Type = type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
            this.FromPenNo = fromPenNo;
            this.ToPenNo = toPenNo;
            this.ValveStatus = valveStatus;
            this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
        }

        public int FromPenNo
        {
            get
            {
                // The stored field is checked again on read, so a value that reached the field
                // without passing the setter throws here instead of being returned; 0 and 999
                // themselves are accepted.
                if (0 > fromPenNo || fromPenNo > 999)
                    throw new DataValidatingException("\nFromPenNo property not between 0 and 999.",
                        "SetValveStatus_FromPenNo");
                return fromPenNo;
            }
            set
            {
                // Bounds are inclusive: 999 is stored, while 1000 or -1 throws and the field keeps
                // its previous value.
                if (0 > value || value > 999)
                    throw new DataValidatingException("\nFromPenNo set value not between 0 and 999. Value was " +
                        value + ".", "SetValveStatus_FromPenNo");
                fromPenNo = value;
            }
        }
        public int ToPenNo
        {
            get
            {
                if (0 > toPenNo || toPenNo > 999)
                    throw new DataValidatingException("\nToPenNo property not between 0 and 999.",
                        "SetValveStatus_ToPenNo");
                return toPenNo;
            }
            set
            {
                if (0 > value || value > 999)
                    throw new DataValidatingException("\nToPenNo set value not between 0 and 999. Value was " +
                        value + ".", "SetValveStatus_ToPenNo");
                toPenNo = value;
            }
        }
        public FEEDINGVALVE_STATUS ValveStatus
        {
            get
            {
                // Enum.IsDefined accepts only values equal to a declared member, so a number cast
                // into the enum that matches none is rejected.
                if (!Enum.IsDefined(typeof(FEEDINGVALVE_STATUS), valveStatus))
                    throw new DataValidatingException("\nValveStatus property not a valid enum.",
                        "SetValveStatus_ValveStatus");
                return valveStatus;
            }
            set
            {
                if (!Enum.IsDefined(typeof(FEEDINGVALVE_STATUS), value))
                    throw new DataValidatingException("\nValveStatus set value not a valid enum. Value was " +
                        value + ".", "SetValveStatus_ValveStatus");
                valveStatus = value;
            }
        }

        /// <summary>
        /// Reads every value through the validating getters, so a line whose fields are out of
        /// range cannot be copied. The constructor used here also sets DigitalAgitatorSpeed to STOP
        /// on the copy.
        /// </summary>
        public override ProgramLine clone()
        {
            SetValveStatus cloneSetValveStatus = new SetValveStatus(this.Id, this.Type, this.StepNumber, this.ScaleId, this.FK_ProgramProcess_Number, this.IsActive,
                this.FromPenNo, this.ToPenNo, this.ValveStatus);
            return (cloneSetValveStatus);
        }

        /// <summary>
        /// The formatter calls this constructor when deserializing; filling the fields is left
        /// entirely to SerializationHelper.
        /// </summary>
        public SetValveStatus(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// This is the serialization entry point that pairs with the constructor above, so what one
        /// writes the other must read.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
    }
}
