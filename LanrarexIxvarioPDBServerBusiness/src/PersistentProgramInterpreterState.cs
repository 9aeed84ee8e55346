using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// business entity class
	/// </summary>
	[Serializable]
	public class PersistentProgramInterpreterState : ISerializable
	{
		#region attribute (don't use directly, use property)

		/// <summary>
		/// State has no range check. Every other number here accepts -1 as its lowest value.
		/// </summary>
		private Int32 state;

        private Boolean returnSet;

        private Int32 returnProgramProcessNumber;

		private Int32 returnProgramProcessStepNumber;

        private Int32 activeProgramProcessNumber;

		private Int32 activeProgramLineNumber;

		private Boolean programProcessExecutingStopped;

        private Boolean parallelActivatedOuts;

		#endregion

		#region constructor

		/// <summary>
		/// constructor to initialize business entity
		/// </summary>
		/// <param name="dbReturnProgramProcessNumber">database column ReturnProgramProcessNumber value</param>
		/// <param name="dbReturnProgramProcessStepNumber">database column ReturnProgramProcessStepNumber value</param>
		/// <param name="dbState">database column State value</param>
        /// <param name="dbActiveProgramProcessNumber">database column ActiveProgramProcessNumber value</param>
		/// <param name="dbActiveProgramLineNumber">database column ActiveProgramLineNumber value</param>
        /// <param name="dbProgramProcessExecutingStopped">database column ProgramProcessExecutingStopped value</param>
        /// <param name="dbReturnSet">database column ReturnSet value</param>
        /// <param name="dbParallelActivatedOuts">database column ParallelActivatedOuts value</param>
        public PersistentProgramInterpreterState(Int32 dbReturnProgramProcessNumber, Int32 dbReturnProgramProcessStepNumber, Int32 dbState, Int32 dbActiveProgramProcessNumber, Int32 dbActiveProgramLineNumber, Int32 dbProgramProcessExecutingStopped, Int32 dbReturnSet, Int32 dbParallelActivatedOuts)
		{
            // Goes through the checking setters. An out-of-range process or line number throws
            // before the object is built.
            ReturnProgramProcessNumber = dbReturnProgramProcessNumber;
			ReturnProgramProcessStepNumber = dbReturnProgramProcessStepNumber;
			State = dbState;
			ActiveProgramProcessNumber = dbActiveProgramProcessNumber;
			ActiveProgramLineNumber = dbActiveProgramLineNumber;
			// Database integers map to bool by zero or non-zero. For example, 0 gives false, and 1
			// or 2 give true.
			if(0 == dbProgramProcessExecutingStopped)
			{
				ProgramProcessExecutingStopped = false;
			}
			else
			{
				ProgramProcessExecutingStopped = true;
			}
            if (0 == dbReturnSet)
            {
                ReturnSet = false;
            }
            else
            {
                ReturnSet = true;
            }
            if (0 == dbParallelActivatedOuts)
            {
                ParallelActivatedOuts = false;
            }
            else
            {
                ParallelActivatedOuts = true;
            }
		}

        /// <summary>
        /// constructor to initialize business entity
        /// </summary>
        /// <param name="dbReturnProgramProcessNumber">database column ReturnProgramProcessNumber value</param>
        /// <param name="dbReturnProgramProcessStepNumber">database column ReturnProgramProcessStepNumber value</param>
        /// <param name="dbState">database column State value</param>
        /// <param name="dbActiveProgramProcessNumber">database column ActiveProgramProcessNumber value</param>
        /// <param name="dbActiveProgramLineNumber">database column ActiveProgramLineNumber value</param>
        /// <param name="dbProgramProcessExecutingStopped">database column ProgramProcessExecutingStopped value</param>
        /// <param name="dbReturnSet">database column ReturnSet value</param>
        /// <param name="dbParallelActivatedOuts">database column ParallelActivatedOuts value</param>
        public PersistentProgramInterpreterState(Int32 dbReturnProgramProcessNumber, Int32 dbReturnProgramProcessStepNumber, Int32 dbState, Int32 dbActiveProgramProcessNumber, Int32 dbActiveProgramLineNumber, Boolean dbProgramProcessExecutingStopped, Boolean dbReturnSet, Boolean dbParallelActivatedOuts)
        {
            ReturnProgramProcessNumber = dbReturnProgramProcessNumber;
            ReturnProgramProcessStepNumber = dbReturnProgramProcessStepNumber;
            State = dbState;
            ActiveProgramProcessNumber = dbActiveProgramProcessNumber;
            ActiveProgramLineNumber = dbActiveProgramLineNumber;
            ProgramProcessExecutingStopped = dbProgramProcessExecutingStopped;
            ReturnSet = dbReturnSet;
            ParallelActivatedOuts = dbParallelActivatedOuts;
        }

		#endregion

        #region column property

        /// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int32 ReturnProgramProcessNumber
        {
            get
            {
                // Accepts -1 to 99 inclusive. -1 is the lowest allowed value, and the default of 0
                // is also valid.
                if (-1 > returnProgramProcessNumber || 99 < returnProgramProcessNumber)
                {
                    throw new DataValidatingException("\nReturnProgramProcessNumber property not between -1 and 99.", "PersistentProgramInterpreterState_ReturnProgramProcessNumber");
                }
                return returnProgramProcessNumber;
            }
            set
            {
                if (-1 > value || 99 < value)
                {
                    throw new DataValidatingException("\nReturnProgramProcessNumber set value not between -1 and 99. Value was " + value + ".", "PersistentProgramInterpreterState_ReturnProgramProcessNumber");
                }
                returnProgramProcessNumber = value;
            }
        }

        /// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int32 ReturnProgramProcessStepNumber
        {
            get
            {
                // Accepts -1 to 25 inclusive, the same range as ActiveProgramLineNumber.
                if (-1 > returnProgramProcessStepNumber || 25 < returnProgramProcessStepNumber)
                {
                    throw new DataValidatingException("\nReturnProgramProcessStepNumber property not between -1 and 25.", "PersistentProgramInterpreterState_ReturnProgramProcessStepNumber");
                }
                return returnProgramProcessStepNumber;
            }
            set
            {
                if (-1 > value || 25 < value)
                {
                    throw new DataValidatingException("\nReturnProgramProcessStepNumber set value not between -1 and 25. Value was " + value + ".", "PersistentProgramInterpreterState_ReturnProgramProcessStepNumber");
                }
                returnProgramProcessStepNumber = value;
            }
        }

		/// <summary>
		/// Gets and sets the base value on other value constraints
		/// </summary>
		public Int32 State
		{
			get
			{
				return state;
			}
			set
			{
				state = value;
			}
		}

        /// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Int32 ActiveProgramProcessNumber
        {
            get
            {
                if (-1 > activeProgramProcessNumber || 99 < activeProgramProcessNumber)
                {
                    throw new DataValidatingException("\nActiveProgramProcessNumber property not between -1 and 99.", "PersistentProgramInterpreterState_ActiveProgramProcessNumber");
                }
                return activeProgramProcessNumber;
            }
            set
            {
                if (-1 > value || 99 < value)
                {
                    throw new DataValidatingException("\nActiveProgramProcessNumber set value not between -1 and 99. Value was " + value + ".", "PersistentProgramInterpreterState_ActiveProgramProcessNumber");
                }
                activeProgramProcessNumber = value;
            }
        }

		/// <summary>
		/// Gets and sets the base value on other value constraints
		/// </summary>
		public Int32 ActiveProgramLineNumber
		{
			get
			{
                // Accepts -1 to 25. For example, 26 throws when set and also when a stored 26 is
                // read.
                if (-1 > activeProgramLineNumber || 25 < activeProgramLineNumber)
                {
                    throw new DataValidatingException("\nActiveProgramLineNumber property not between -1 and 25.", "PersistentProgramInterpreterState_ActiveProgramLineNumber");
                }
				return activeProgramLineNumber;
			}
			set
			{
                if (-1 > value || 25 < value)
                {
                    throw new DataValidatingException("\nActiveProgramLineNumber set value not between -1 and 25. Value was " + value + ".", "PersistentProgramInterpreterState_ActiveProgramLineNumber");
                }
				activeProgramLineNumber = value;
			}
		}

		/// <summary>
		/// Gets and sets the base value on other value constraints
		/// </summary>
		public Boolean ProgramProcessExecutingStopped
		{
			get
			{
				return programProcessExecutingStopped;
			}
			set
			{
				programProcessExecutingStopped = value;
			}
		}

        /// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Boolean ReturnSet
        {
            get
            {
                return returnSet;
            }
            set
            {
                returnSet = value;
            }
        }

        /// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
        public Boolean ParallelActivatedOuts
        {
            get
            {
                return parallelActivatedOuts;
            }
            set
            {
                parallelActivatedOuts = value;
            }
        }

		#endregion

        #region instance methods

        /// <summary>
        /// clone a new PersistentProgramInterpreterState 
        /// </summary>
        /// <returns></returns>
		public PersistentProgramInterpreterState clone()
		{
            // Uses the Boolean overload, so the flags are copied directly. The ranged getters
            // still throw on invalid stored values.
            return new PersistentProgramInterpreterState(this.ReturnProgramProcessNumber, this.ReturnProgramProcessStepNumber, this.State, this.ActiveProgramProcessNumber, this.ActiveProgramLineNumber, this.ProgramProcessExecutingStopped, this.ReturnSet, this.ParallelActivatedOuts);
		}

        /// <summary>
        /// ToString()
        /// </summary>
        /// <returns></returns>
		public override String ToString()
		{
			// Reads through the validating getters, so ToString can throw on invalid stored data.
			return "PersistentProgramInterpreterStates values are: ReturnProgramProcessNumber = " + this.ReturnProgramProcessNumber + ", ReturnProgramProcessStepNumber = " + this.ReturnProgramProcessStepNumber + ", State = " + this.State + ", ActiveProgramProcessNumber = " + this.ActiveProgramProcessNumber + ", ActiveProgramLineNumber = " + this.ActiveProgramLineNumber + ", ProgramProcessExecutingStopped = " + this.ProgramProcessExecutingStopped + ", ReturnSet = " + this.ReturnSet + ", ParallelActivatedOuts = " + this.ParallelActivatedOuts;
		}

		#endregion

		#region serialize method
		/// <summary>
        /// serializable constructor for use serializable
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public PersistentProgramInterpreterState(SerializationInfo info, StreamingContext context)
		{
			// Fields are set directly by SerializationHelper. Range checks apply only later, when
			// the values are read.
			SerializationHelper.deserializeObject(info,this);
		}

		/// <summary>
		/// Populates a System.Runtime.Serialization.SerializationInfo with the data needed to serialize the target object
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info,this);
		}
		#endregion

		/// <summary>
		/// no param constructor
		/// </summary>
		public PersistentProgramInterpreterState()
		{
        }
	}
}
