/*
 * Holds a program line that names a target process and step, a time span, day and time selectors,
 * and several reference numbers, as a partial ProgramLine subclass. Each property checks its range
 * or enum rule on both write and read and throws DataValidatingException with a per-property key.
 * clone passes every getter, base values first and then these nine, to a constructor, and
 * GetObjectData writes the instance through SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public partial class GoToAndDo : ProgramLine, ISerializable
    {
        /// <summary>
        /// These fields have no initializers, so they start at 0, TimeSpan.Zero and enum value 0.
        /// If WhichDay or WhichTime has no member with the value 0, reading that property on an
        /// untouched instance throws.
        /// </summary>
        private int goToProgramProcessNumber;
        private int goToStepNumber;
        private TimeSpan timePeriode;
        private WhichDay whichDay;
        private WhichTime whichTime;
        private int synchronizeRef;
        private int processControllerId;
        private int logicId;
        private int logicalState;

        #region Getters and setters

        public int GoToProgramProcessNumber
        {
            get
            {
                if (this.goToProgramProcessNumber < 0 || this.goToProgramProcessNumber > 99) throw new DataValidatingException("\nGoToProgramProcessNumber property not between 0 and 99.", "GoToAndDo_GoToProgramProcessNumber");
                return this.goToProgramProcessNumber;
            }

            set
            {
                if (value < 0 || value > 99) throw new DataValidatingException("\nGoToProgramProcessNumber set value not between 0 and 99. Value was " + value + ".", "GoToAndDo_GoToProgramProcessNumber");
                this.goToProgramProcessNumber = value;
            }
        }

        /// <summary>
        /// Accepts only 0 to 25, a narrower range than the 0 to 99 of GoToProgramProcessNumber.
        /// </summary>
        public int GoToStepNumber
        {
            get
            {
                if (this.goToStepNumber < 0 || this.goToStepNumber > 25) throw new DataValidatingException("\nGoToStepNumber property not between 0 and 25.", "GoToAndDo_GoToStepNumber");
                return this.goToStepNumber;
            }
            
            set
            {
                if (value < 0 || value > 25) throw new DataValidatingException("\nGoToStepNumber set value not between 0 and 25. Value was " + value + ".", "GoToAndDo_GoToStepNumber");
                this.goToStepNumber = value;
            }
        }

        /// <summary>
        /// Hours and Minutes are TimeSpan components, not totals, so days and seconds are ignored:
        /// 1.02:30 has Hours 2 and passes. Only a negative component fails. For example, -00:30 has
        /// Minutes -30 and throws, while -1.00:00 has Hours and Minutes of 0 and passes.
        /// </summary>
        public TimeSpan TimePeriode
        {
            get
            {
                if ((this.timePeriode.Hours < 0 || this.timePeriode.Hours > 23) || (this.timePeriode.Minutes < 0 || this.timePeriode.Minutes > 59)) throw new DataValidatingException("\nTimePeriode property not a valid TimeSpan objekt.", "GoToAndDo_TimePeriode");
                return this.timePeriode;
            }
            
            set
            {
                if ((value.Hours < 0 || value.Hours > 23) ||(value.Minutes < 0 || value.Minutes > 59)) throw new DataValidatingException("\nTimePeriode set value not a valid TimeSpan objekt. Value was " + value + ".", "GoToAndDo_TimePeriode");
                this.timePeriode = value;
            }
        }

        /// <summary>
        /// Checked with Enum.IsDefined, so only named members pass.
        /// </summary>
        public WhichDay WhichDay
        {
            get
            {
                if (!Enum.IsDefined(typeof(WhichDay), this.whichDay)) throw new DataValidatingException("\nWhichDay property not a valid enum.", "GoToAndDo_WhichDay");
                return this.whichDay;
            }

            set
            {
                if (!Enum.IsDefined(typeof(WhichDay), value)) throw new DataValidatingException("\nWhichDay set value not a valid enum. Value was " + value + ".", "GoToAndDo_WhichDay");
                this.whichDay = value;
            }
        }

        public WhichTime WhichTime
        {
            get
            {
                if (!Enum.IsDefined(typeof(WhichTime), this.whichTime)) throw new DataValidatingException("\nWhichTime property not a valid enum.", "GoToAndDo_WhichTime");
                return this.whichTime;
            }
            
            set
            {
                if (!Enum.IsDefined(typeof(WhichTime), value)) throw new DataValidatingException("\nWhichTime set value not a valid enum. Value was " + value + ".", "GoToAndDo_WhichTime");
                this.whichTime = value;
            }
        }

        /// <summary>
        /// Accepts 0 to 99.
        /// </summary>
        public int SynchronizeRef
        {
            get
            {
                if (this.synchronizeRef < 0 || this.synchronizeRef > 99) throw new DataValidatingException("\nSynchronizeRef property not between 0 and 99.", "GoToAndDo_SynchronizeRef");
                return this.synchronizeRef;
            }

            set
            {
                if (value < 0 || value > 99) throw new DataValidatingException("\nSynchronizeRef set value not between 0 and 99. Value was " + value + ".", "GoToAndDo_SynchronizeRef");
                this.synchronizeRef = value;
            }
        }

        /// <summary>
        /// Accepts 0 to 999.
        /// </summary>
        public int ProcessControllerId
        {
            get
            {
                if (this.processControllerId < 0 || this.processControllerId > 999) throw new DataValidatingException("\nProcessControllerId property not between 0 and 999.", "GoToAndDo_ProcessControllerId");
                return this.processControllerId;
            }

            set
            {
                if (value < 0 || value > 999) throw new DataValidatingException("\nProcessControllerId set value not between 0 and 999. Value was " + value + ".", "GoToAndDo_ProcessControllerId");
                this.processControllerId = value;
            }
        }

        /// <summary>
        /// Takes 0 or any value from 20000 to 29999: 0 and 25000 pass, while 19999 and 30000 throw.
        /// Allowing 0 lets an untouched instance read back its field default.
        /// </summary>
        public int LogicId
        {
            get
            {
                if ((this.logicId < 20000 || this.logicId > 29999) && (this.logicId != 0)) throw new DataValidatingException("\nLogicalState property not between 20000 and 29999.", "GoToAndDo_LogicId");
                return this.logicId;
            }

            set
            {
                if ((value < 20000 || value > 29999) && (value != 0)) throw new DataValidatingException("\nLogicId set value not between 20000 and 29999. Value was " + value + ".", "GoToAndDo_LogicId");
                this.logicId = value;
            }
        }

        /// <summary>
        /// A two-value flag held as an int, either 0 or 1.
        /// </summary>
        public int LogicalState
        {
            get
            {
                if (this.logicalState < 0 || this.logicalState > 1) throw new DataValidatingException("\nLogicalState property not between 0 and 1.", "GoToAndDo_LogicalState");
                return this.logicalState;
            }

            set
            {
                if (value < 0 || value > 1) throw new DataValidatingException("\nLogicalState set value not between 0 and 1. Value was " + value + ".", "GoToAndDo_LogicalState");
                this.logicalState = value;
            }
        }
        #endregion Getters and setters


        /// <summary>
        /// Copies the line by reading the six base getters and then the nine getters declared here.
        /// A stored value that fails its check makes clone throw rather than copy it.
        /// </summary>
        public override ProgramLine clone()
        {
            // copy this objekt
            GoToAndDo ret = new GoToAndDo(
                this.Id, 
                this.Type, 
                this.StepNumber, 
                this.ScaleId, 
                this.FK_ProgramProcess_Number, 
                this.IsActive, 
                this.GoToProgramProcessNumber, 
                this.GoToStepNumber, 
                this.TimePeriode, 
                this.WhichDay, 
                this.WhichTime, 
                this.SynchronizeRef, 
                this.ProcessControllerId, 
                this.LogicId, 
                this.LogicalState);
            return ret;
        }
        
        #region ISerialized Members
        /// <summary>
        /// Serializes this instance through SerializationHelper, the same way FeedDistribution
        /// does.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
        #endregion

    }
}
