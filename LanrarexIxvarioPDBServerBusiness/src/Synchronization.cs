/*
 * Synchronization is a ProgramLine that adds a reference number to set, a reference number to wait
 * for and a process controller number, each range-checked on set and on get. Its constructors fill
 * the inherited ProgramLine values first and then these three. One constructor takes raw ints and
 * casts them to the type and agitator enums, one takes the enums, and one omits Id. clone rebuilds
 * a full copy from the getters, Id included, and serialization goes through SerializationHelper.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    using System;
    using System.Runtime.Serialization;

    [Serializable ]
    public class Synchronization: ProgramLine,ISerializable
    {
        public Synchronization()
        {
        }

        /// <summary>
        /// Type and DigitalAgitatorSpeed are plain casts here, so any int becomes an enum value,
        /// and whether it is then rejected depends on the inherited setters.
        /// </summary>
        public Synchronization
            (
			    int id,
			    int type,
			    int stepNumber,
			    int scaleId,
			    int digitalAgitatorSpeed,
			    int analogAgitatorSpeed,
			    int fK_ProgramProcess_Number,
			    int isActive,
			    int setRefNo,
			    int waitForRefNo,
			    int processControllerNo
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
            SetRefNo = setRefNo;
            WaitForRefNo = waitForRefNo;
            // ProcessControllerNo is assigned last, so an exception from it comes only after every
            // other value has been accepted.
            ProcessControllerNo = processControllerNo;

        }		

        public Synchronization
            (
			    int id,
                ProgramLineType type,
                int stepNumber,
                int scaleId,
                AgitatorSpeed digitalAgitatorSpeed,
                int analogAgitatorSpeed,
                int fK_ProgramProcess_Number,
                int isActive,
                int setRefNo,
                int waitForRefNo,
                int processControllerNo
            )
        {

		    Id = id;
            Type = type;		
            StepNumber = stepNumber;
            ScaleId = scaleId;
            DigitalAgitatorSpeed = digitalAgitatorSpeed;		
            AnalogAgitatorSpeed = analogAgitatorSpeed;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            IsActive = isActive;
            SetRefNo = setRefNo;
            WaitForRefNo = waitForRefNo;
            ProcessControllerNo = processControllerNo;

        }		

        /// <summary>
        /// This overload never assigns Id, so Id keeps whatever the base parameterless constructor
        /// leaves in it.
        /// </summary>
        public Synchronization
            (
                ProgramLineType type,
                int stepNumber,
                int scaleId,
                AgitatorSpeed digitalAgitatorSpeed,
                int analogAgitatorSpeed,
                int fK_ProgramProcess_Number,
                int isActive,
                int setRefNo,
                int waitForRefNo,
                int processControllerNo
            )
        {
            Type = type;		
            StepNumber = stepNumber;
            ScaleId = scaleId;
            DigitalAgitatorSpeed = digitalAgitatorSpeed;		
            AnalogAgitatorSpeed = analogAgitatorSpeed;
            FK_ProgramProcess_Number = fK_ProgramProcess_Number;
            IsActive = isActive;
            SetRefNo = setRefNo;
            WaitForRefNo = waitForRefNo;
            ProcessControllerNo = processControllerNo;

        }		

        /// <summary>
        /// an int from 0 to 99
        /// </summary>		
        public int SetRefNo
        {
            // The value is checked on read too, so a value that reached the field without the
            // setter throws here instead of travelling further.
            get
            {
                if(0 > setRefNo || setRefNo > 99)
                {
                    throw new DataValidatingException("\nSetRefNo property not between 0 and 99." ,"Synchronization_SetRefNo");
                }
                return 
                    setRefNo;
            }
            set
            {
                // The setter throws before it assigns, so a rejected value such as 100 leaves the
                // previous value in place.
                if(0 > value || value > 99)
                {
                    throw new DataValidatingException("\nSetRefNo set value not between 0 and 99. Value was " + value + "." ,"Synchronization_SetRefNo");
                }
                setRefNo = value;
            }
        }
        /// <summary>
        /// an int from 0 to 99
        /// </summary>		
        public int WaitForRefNo
        {
            get
            {
                if(0 > waitForRefNo || waitForRefNo > 99)
                {
                    throw new DataValidatingException("\nWaitForRefNo property not between 0 and 99." ,"Synchronization_WaitForRefNo");
                }
                return 
                    waitForRefNo;
            }
            set
            {
                if(0 > value || value > 99)
                {
                    throw new DataValidatingException("\nWaitForRefNo set value not between 0 and 99. Value was " + value + "." ,"Synchronization_WaitForRefNo");
                }
                waitForRefNo = value;
            }
        }
        /// <summary>
        /// an int from 0 to 199
        /// </summary>		
        public int ProcessControllerNo
        {
            get
            {
                // The range is 0 to 199 inclusive: 150 passes and 200 throws.
                if(0 > processControllerNo || processControllerNo > 199)
                {
                    throw new DataValidatingException("\nProcessControllerNo property not between 0 and 10." ,"Synchronization_ProcessControllerNo");
                }
                return 
                    processControllerNo;
            }
            set
            {
                if(0 > value || value > 199)
                {
                    throw new DataValidatingException("\nProcessControllerNo set value not between 0 and 10. Value was " + value + "." ,"Synchronization_ProcessControllerNo");
                }
                processControllerNo = value;
            }
        }	
		
        /// <summary>
        /// The copy is built with the Id overload, so it keeps the same Id. Every value passes
        /// through a getter and then a setter again, so an invalid stored value throws instead of
        /// being copied.
        /// </summary>
        public override ProgramLine clone()
        {
		    return new Synchronization(Id,Type,StepNumber,ScaleId,DigitalAgitatorSpeed,AnalogAgitatorSpeed,FK_ProgramProcess_Number,IsActive,SetRefNo,WaitForRefNo,ProcessControllerNo);
        }
		
        /*
         * Custom serialization
         */
        private int setRefNo;
        private int waitForRefNo;
        private int processControllerNo;

        /// <summary>
        /// No base constructor is named, so the parameterless ProgramLine constructor runs before
        /// the helper fills this object.
        /// </summary>
        public Synchronization(SerializationInfo info, StreamingContext context)
        { SerializationHelper.deserializeObject(info, this); }
        
		public void GetObjectData(SerializationInfo info, StreamingContext context) 
        { SerializationHelper.serializeObject(info, this); }

    } 
}
