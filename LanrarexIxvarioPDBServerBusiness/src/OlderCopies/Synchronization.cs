/*
 * Holds one program line that sets a synchronization reference number, waits for another and names
 * a process controller. The two reference numbers are limited to 0 to 99 and the controller number
 * to 0 to 199. Both agitator speeds come from the caller. Each constructor routes its values
 * through the range-checked properties, so one bad argument throws DataValidatingException during
 * construction, and the getters repeat the checks on read. clone copies through the id-taking
 * constructor, and serialization in both directions goes to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class Synchronization : ProgramLine, ISerializable
    {
        /// <summary>
        /// All three start at 0, which is inside every range, so a line made by the parameterless
        /// constructor reads without error.
        /// </summary>
        private int setRefNo = 0;
        private int waitForRefNo = 0;
        private int processControllerNo = 0;

        public Synchronization()
        { }

        /// <summary>
        /// This is the raw-integer form. The type and digital agitator speed are cast without any
        /// check here and passed to the base properties as given.
        /// </summary>
        public Synchronization(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed,
            int fK_ProgramProcess_Number, int isActive, int setRefNo, int waitForRefNo, int processControllerNo)
        {
            this.Id = id;
            this.Type = (ProgramLineType)type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = (AgitatorSpeed)digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
            // These are set last, in this order. If SetRefNo throws, WaitForRefNo and
            // ProcessControllerNo are never assigned and the constructor fails.
            this.SetRefNo = setRefNo;
            this.WaitForRefNo = waitForRefNo;
            this.ProcessControllerNo = processControllerNo;
        }
        
		public Synchronization(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed,
            int fK_ProgramProcess_Number, int isActive, int setRefNo, int waitForRefNo, int processControllerNo)
        {
            this.Id = id;
            this.Type = type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
            this.SetRefNo = setRefNo;
            this.WaitForRefNo = waitForRefNo;
            this.ProcessControllerNo = processControllerNo;
        }
		
		/// <summary>
		/// Same as the id-taking form, but Id is left unassigned.
		/// </summary>
		public Synchronization(ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed,
            int fK_ProgramProcess_Number, int isActive, int setRefNo, int waitForRefNo, int processControllerNo)
        {
            this.Type = type;
            this.StepNumber = stepNumber;
            this.ScaleId = scaleId;
            this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = analogAgitatorSpeed;
            this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            this.IsActive = isActive;
            this.SetRefNo = setRefNo;
            this.WaitForRefNo = waitForRefNo;
            this.ProcessControllerNo = processControllerNo;
        }

        public int SetRefNo
        {
            get
            {
                // The check is inclusive: 0 and 99 pass and 100 throws. It is repeated on read, so
                // a field value that bypassed the setter is never returned.
                if (0 > setRefNo || setRefNo > 99)
                    throw new DataValidatingException("\nSetRefNo property not between 0 and 99.",
                        "Synchronization_SetRefNo");
                return setRefNo;
            }
            set
            {
                if (0 > value || value > 99)
                    throw new DataValidatingException("\nSetRefNo set value not between 0 and 99. Value was " +
                        value + ".", "Synchronization_SetRefNo");
                setRefNo = value;
            }
        }

        public int WaitForRefNo
        {
            get
            {
                if (0 > waitForRefNo || waitForRefNo > 99)
                    throw new DataValidatingException("\nWaitForRefNo property not between 0 and 99.",
                        "Synchronization_WaitForRefNo");
                return waitForRefNo;
            }
            set
            {
                if (0 > value || value > 99)
                    throw new DataValidatingException("\nWaitForRefNo set value not between 0 and 99. Value was " +
                        value + ".", "Synchronization_WaitForRefNo");
                waitForRefNo = value;
            }
        }

        public int ProcessControllerNo
        {
            get
            {
                // This range is wider than the one for the reference numbers: 150 is valid here
                // but would throw for SetRefNo or WaitForRefNo.
                if (0 > processControllerNo || processControllerNo > 199)
                    throw new DataValidatingException("\nProcessControllerNo property not between 0 and 199.",
                        "Synchronization_ProcessControllerNo");
                return processControllerNo;
            }
            set
            {
                // The message includes the rejected value, so setting 200 throws with "Value was
                // 200." appended.
                if (0 > value || value > 199)
                    throw new DataValidatingException("\nProcessControllerNo set value not between 0 and 199. Value was "
                        + value + ".",
                        "Synchronization_ProcessControllerNo");
                processControllerNo = value;
            }
        }

        /// <summary>
        /// Passes every value through the getters and the full constructor, so the copy is
        /// validated again. A line holding an out-of-range field throws instead of cloning, and the
        /// result is a new object separate from the original.
        /// </summary>
        public override ProgramLine clone()
        {
            Synchronization cloneSynchronization = new Synchronization(this.Id, this.Type, this.StepNumber, this.ScaleId, this.DigitalAgitatorSpeed,
                this.AnalogAgitatorSpeed, this.FK_ProgramProcess_Number, this.IsActive, this.SetRefNo, this.WaitForRefNo,
                this.ProcessControllerNo);
            return (cloneSynchronization);
        }

        /// <summary>
        /// The formatter calls this constructor when deserializing. It does not go through the
        /// other constructors, so their setter checks run here only if SerializationHelper uses the
        /// properties; the getters still check on read.
        /// </summary>
        public Synchronization(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// This is the serialization hook. What it writes must match what the constructor above
        /// reads, and both are delegated to SerializationHelper.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
    }
}
