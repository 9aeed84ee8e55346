/*
 * Holds one check-in program step: a ProgramLine that also carries a logical input id, the
 * low/high state expected for it and a step number to go to. The database constructor passes each
 * of its columns through the property setters, so an out-of-range column throws
 * DataValidatingException while the object is being built. The three added properties check their
 * range both when set and when read. Serialization is handed to SerializationHelper in both
 * directions.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class CheckIn : ProgramLine, ISerializable
    {
        
        #region members
      
        /// <summary>
        /// unique number for each logical value.
        /// </summary>
        private int logicalId;
        /// <summary>
        /// the low/high state of the logicalId.
        /// </summary>
        private int logicalState;
        /// <summary>
        /// the step number for program goto.
        /// </summary>
        private int gotoStepNumber ;

        #endregion

        /// <summary>
        /// Leaves the three added fields at 0, which each of their getters accepts, so a default
        /// instance can be read without throwing.
        /// </summary>
        public CheckIn() {}

        /// <summary>
        /// Type and digital agitator speed are cast straight to their enums, so an undefined number
        /// is stored as it is; the casts themselves do not validate.
        /// </summary>
        public CheckIn(int dbId, int dbType, int dbStepNumber, int dbScaleId, int dbDigitalAgitatorSpeed,
                        int dbAnalogAgitatorSpeed, int dbFK_ProgramProcess_Number, int dbIsActive, int dblogicalId, int dbLogicalState, int gotoStepNumber) 
        {
            this.Id = dbId;
            this.Type = (ProgramLineType)dbType;
            this.StepNumber = dbStepNumber;
            this.ScaleId = dbScaleId;
            this.DigitalAgitatorSpeed = (AgitatorSpeed)dbDigitalAgitatorSpeed;
            this.AnalogAgitatorSpeed = dbAnalogAgitatorSpeed;
            this.FK_ProgramProcess_Number = dbFK_ProgramProcess_Number;
            this.IsActive = dbIsActive;
            // These last three assignments run the range checks below in this order, so for a row
            // with several bad values the first failing one decides which exception is thrown.
            this.LogicalId = dblogicalId;
            this.LogicalState = dbLogicalState;
            this.GotoStepNumber = gotoStepNumber;
        }

        public int LogicalId
        {
            get
            {
                // Reading throws only for a negative id or one above DIGITALINLAST; a stored 0
                // always passes.
                if(0 > logicalId || logicalId > Defines.DIGITALINLAST)
                {
                    if(logicalId != 0)
                        throw new DataValidatingException("\nLogicalId property not between 20000 and 29999.",
                                                          "CheckIn_LogicalState");
                }
                return logicalId;
            }
            set
            {
                // A value is accepted when it lies within DIGITALINOFFSET..DIGITALINLAST inclusive
                // or is exactly 0; any other value throws and the stored id keeps its previous
                // value.
                if (Defines.DIGITALINOFFSET > value || value > Defines.DIGITALINLAST)
                {
                    if(value != 0)
                        throw new DataValidatingException("\nLogicalState set value not between 20000 and 29999. Value was "+value+".",
                                                          "CheckIn_LogicalState");
                }
                    
                logicalId = value;
            }
        }

        public int LogicalState
        {
            get
            {
                if (0 > logicalState || logicalState > 1)
                {
                    throw new DataValidatingException("\nLogicalState property not between 0 and 1.", "CheckIn_LogicalState");
                }
                return logicalState;
            }
            set
            {
                // Only 0 and 1 pass; for example 2 or -1 throws and the field is left unchanged.
                if (0 > value || value > 1)
                {
                    throw new DataValidatingException("\nLogicalState set value not between 0 and 1. Value was "+value+".", "CheckIn_LogicalState");
                }
                logicalState = value;
            }
        }

        public int GotoStepNumber
        {
            get
            {
                if (0 > gotoStepNumber || gotoStepNumber > 25)
                {
                    throw new DataValidatingException("\nGotoStepNumber property not between 0 and 25.", "CheckIn_GotoStepNumber");
                }
                return gotoStepNumber;
            }
            set
            {
                // Bounds are inclusive: 25 is stored, 26 throws.
                if (0 > value || value > 25)
                {
                    throw new DataValidatingException("\nGotoStepNumber set value not between 0 and 25. Value was "+value+".", "CheckIn_GotoStepNumber");
                }
                gotoStepNumber = value;
            }
        }

        #region Serialisation
        /// <summary>
        /// Called by the runtime for ISerializable types; it must stay paired with GetObjectData,
        /// since both go through SerializationHelper.
        /// </summary>
        public CheckIn(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
        #endregion
    }
}
