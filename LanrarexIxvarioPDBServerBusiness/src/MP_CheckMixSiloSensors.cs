using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for MP_CheckMixSiloSensors.
	/// </summary>
	[Serializable()]
	public class MP_CheckMixSiloSensors : ProgramLine, ISerializable
	{
		/// <summary>
		/// These default to 0, which passes every range check below.
		/// </summary>
		private int orderAtPcid     , 
                    checkFromMixSiloId, 
                    checkToMixSiloId ,
                    goToIntakeStep,
                    goToPauseStep;

        private int orderAtLogicState;
	    /// <summary>
	    /// Defaults to 1, not 0.
	    /// </summary>
	    private int orderAtScaleId = 1;

		private SILO_SENSOR checkSensorAt      = SILO_SENSOR.BOTTOM;

        /// <summary>
        /// Fields keep their defaults, all of which are within range, so the properties read
        /// without throwing.
        /// </summary>
        public MP_CheckMixSiloSensors()
        {
        }
		/// <summary>
		/// Values are assigned through the properties, so any out-of-range or undefined value
		/// throws DataValidatingException during construction. Parameter order must match the call
		/// in clone exactly; all are ints, so a swapped pair still compiles.
		/// </summary>
		public MP_CheckMixSiloSensors(	int dbId,
										int dbType,
                                        int dbStepNumber,
                                        int dbScaleId,
										int dbDigitalAgitatorSpeed,
										int dbAnalogAgitatorSpeed,
										int dbFK_ProgramProcess_Number,
										int dbIsActive,
                                        int dbCheckFromMixSiloId,
                                        int dbCheckToMixSiloId,
                                        int dbOrderAtScaleId,
                                        int dbOrderAtPcid,
                                        int dbCheckSensorAt,
                                        int dbOrderAtLogicState,
                                        int dbGoToIntakeStep,
                                        int dbGoToPauseStep)
		{
			this.Id							= dbId;
			this.Type						= (ProgramLineType) dbType;
            this.StepNumber                 = dbStepNumber;
            this.ScaleId                    = dbScaleId;
            this.DigitalAgitatorSpeed       = AgitatorSpeed.STOP;
            this.AnalogAgitatorSpeed        = dbAnalogAgitatorSpeed;
			this.FK_ProgramProcess_Number	            = dbFK_ProgramProcess_Number;
			this.IsActive					= dbIsActive;
            this.CheckFromMixSiloId         = dbCheckFromMixSiloId;
            this.CheckToMixSiloId           = dbCheckToMixSiloId;
            this.OrderAtScaleId             = dbOrderAtScaleId;
            this.OrderAtPcid                = dbOrderAtPcid;
            // The cast accepts any int; the CheckSensorAt setter then rejects values not defined
            // in SILO_SENSOR.
            this.CheckSensorAt              = (SILO_SENSOR) dbCheckSensorAt;
			this.OrderAtLogicState		    = dbOrderAtLogicState;
            this.GoToIntakeStep             = dbGoToIntakeStep;
            this.GoToPauseStep              = dbGoToPauseStep;
		}

		/// <summary>
		/// Property OrderAtScaleId
		/// The OrderAtScaleId can have values from 0 to 5, depending on how many scales the mix-silo have.
		/// </summary>
        public int OrderAtScaleId
        {
            // Reading checks again, so a value that reached the field without the setter is still
            // reported. Valid range is 0 to 5 inclusive.
            get 
			{ 
				if (orderAtScaleId > 5 || orderAtScaleId < 0)
					throw new DataValidatingException("\nOrderAtScaleId property not between 0 and 5.", "MP_CheckMixSiloSensors_OrderAtScaleId");
				return orderAtScaleId; 
			}
            set 
			{
				if (value > 5 || value < 0)
					throw new DataValidatingException("\nOrderAtScaleId set value not between 0 and 5. Value was " + value + ".", "MP_CheckMixSiloSensors_OrderAtScaleId");
				orderAtScaleId = value;
			}
        }

		/// <summary>
		/// Property OrderAtPcid
		/// OrderAtPcid is a refrence to an orderat product code, valid values are 0 to 199.
		/// </summary>
        public int OrderAtPcid
        {
            // Valid range is 0 to 199 inclusive, checked on both read and write.
            get 
			{ 
				if (orderAtPcid > 199 || orderAtPcid < 0)
					throw new DataValidatingException("\nOrderAtPcid property not between 0 and 199.", "MP_CheckMixSiloSensors_OrderAtPcid");
				return orderAtPcid; 
			}
            set 
			{
                if (value > 199 || value < 0)
                    throw new DataValidatingException("\nOrderAtPcid set value not between 0 and 199. Value was " + value + ".", "MP_CheckMixSiloSensors_OrderAtPcid");
				orderAtPcid = value;
			}
        }

        /// <summary>
        /// Property CheckFromMixSiloId
        /// SiloId to check from, valid values are 0 to 99, a value 0 incidates that the selected sensor have to be closed, a value
        /// between 1 to 99 indicates that it is a mixsilo to check.
        /// </summary>
        public int CheckFromMixSiloId
        {
            // Valid range is 0 to 99 inclusive; 0 has the meaning described above.
            get 
            { 
                if (checkFromMixSiloId > 99 || checkFromMixSiloId < 0)
                    throw new DataValidatingException("\nCheckFromMixSiloId property not between 0 and 99.", "MP_CheckMixSiloSensors_CheckFromMixSiloId");
				return checkFromMixSiloId; 
            }
            set 
            {
                if (value > 99 || value < 0)
                    throw new DataValidatingException("\nCheckFromMixSiloId set value not between 0 and 99. Value was " + value + ".", "MP_CheckMixSiloSensors_CheckFromMixSiloId");
                checkFromMixSiloId = value;
            }
        }

        /// <summary>
        /// Property CheckToMixSiloId
        /// SiloId to check to, valid values are 0 to 99, a value 0 incidates that the selected sensor have to be closed, a value
        /// between 1 to 99 indicates that it is a mixsilo to check.
        /// </summary>
        public int CheckToMixSiloId
        {
            // Same range and meaning as CheckFromMixSiloId.
            get 
            { 
                if (checkToMixSiloId > 99 || checkToMixSiloId < 0)
                    throw new DataValidatingException("\nCheckToMixSiloId property not between 0 and 99.", "MP_CheckMixSiloSensors_CheckToMixSiloId");
				return checkToMixSiloId; 
            }
            set 
            {
                if (value > 99 || value < 0)
                    throw new DataValidatingException("\nCheckToMixSiloId set value not between 0 and 99. Value was " + value + ".", "MP_CheckMixSiloSensors_CheckToMixSiloId");
                checkToMixSiloId = value;
            }
        }

		/// <summary>
		/// Property CheckSensorAt
		/// At wich silosensor the check shall happend SILO_SENSOR.BOTTOM or SILO_SENSOR.TOP
		/// </summary>
		public SILO_SENSOR CheckSensorAt
		{
			get
			{
				if (!Enum.IsDefined(typeof(SILO_SENSOR), checkSensorAt))
					throw new DataValidatingException("\nCheckSensorAt property not a valid enum.", "MP_CheckMixSiloSensors_CheckSensorAt");
				return checkSensorAt;
			}
			set
			{
				if (!Enum.IsDefined(typeof(SILO_SENSOR), value))
					throw new DataValidatingException("\nCheckSensorAt set value not a valid enum.", "MP_CheckMixSiloSensors_CheckSensorAt");
				checkSensorAt = value;
			}
		}

        /// <summary>
        /// Property GoToIntakeStep
        /// An intake step can be marked as a check position point and the program can be started
        /// from that same intake step again if after checking that, it was not possible to issue at
        /// least one addition to the destination. If no check found that satisfy the destination no
        /// jump is done back to the first assigned check seq.no
        /// </summary>
        public int GoToIntakeStep
        {
            // Valid range is 0 to 25 inclusive; 26 already throws.
            get
            {
                if (goToIntakeStep > 25 || goToIntakeStep < 0)
                    throw new DataValidatingException("\nGoToIntakeStep property not between 0 and 99.", "MP_CheckMixSiloSensors_GoToIntakeStep");
                return goToIntakeStep;
            }
            set
            {
                if (value > 25 || value < 0)
                    throw new DataValidatingException("\nGoToIntakeStep set value not between 0 and 25. Value was " + value + ".", "MP_CheckMixSiloSensors_GoToIntakeStep");
                goToIntakeStep = value;
            }
        }

        /// <summary>
        /// Property GoToPauseStep
        /// An pause step can be marked as a point to go to.
        /// No jump is done back to the first assigned check seq.no if no check found that satisfy the destination,
        /// instead a possible manual generated occured (and a failed occured is logged) and the program
        /// is again paused.
        /// </summary>
        public int GoToPauseStep
        {
            // Same range as GoToIntakeStep: 0 to 25 inclusive.
            get
            {
                if (goToPauseStep > 25 || goToPauseStep < 0)
                    throw new DataValidatingException("\nGoToPauseStep property not between 0 and 99.", "MP_CheckMixSiloSensors_GoToPauseStep");
                return goToPauseStep;
            }
            set
            {
                if (value > 25 || value < 0)
                    throw new DataValidatingException("\nGoToPauseStep set value not between 0 and 25. Value was " + value + ".", "MP_CheckMixSiloSensors_GoToPauseStep");
                goToPauseStep = value;
            }
        }

		/// <summary>
		/// Only 0 and 1 are accepted. Errors carry the key MP_CheckMixSiloSensors_OrderAtStatus,
		/// not one named after OrderAtLogicState.
		/// </summary>
		public int OrderAtLogicState
		{
			get 
			{ 
				if (orderAtLogicState > 1 || orderAtLogicState < 0)
					throw new DataValidatingException("\nOrderAtStatus property not between 0 and 1", "MP_CheckMixSiloSensors_OrderAtStatus");
				return orderAtLogicState; 
			}
			set 
			{
				if (value > 1 || value < 0)
					throw new DataValidatingException("\nOrderAtStatus set value not between 0 and 1. Value was " + value + ".", "MP_CheckMixSiloSensors_OrderAtStatus");
				orderAtLogicState = value;
			}
		}

		/// <summary>
		/// Reads every value through its getter, so an out-of-range field makes clone throw instead
		/// of copying it. The copy is built through the constructor and passes the same checks
		/// again; enum values travel as ints and are cast back.
		/// </summary>
		public override ProgramLine clone()
		{
			
			return new MP_CheckMixSiloSensors (this.Id,
                                                                            (int) this.Type,
                                                                            this.StepNumber,
                                                                            this.ScaleId,
                                                                            (int) this.DigitalAgitatorSpeed,
                                                                            this.AnalogAgitatorSpeed,
                                                                            this.FK_ProgramProcess_Number,
                                                                            this.IsActive,
                                                                            this.CheckFromMixSiloId,
                                                                            this.CheckToMixSiloId,
                                                                            this.OrderAtScaleId,
                                                                            this.OrderAtPcid,
                                                                            (int) this.CheckSensorAt,
																			this.OrderAtLogicState,
                                                                            this.GoToIntakeStep,
                                                                            this.GoToPauseStep );
		}

        /// <summary>
        /// Filled by SerializationHelper; keep this paired with GetObjectData below.
        /// </summary>
        public MP_CheckMixSiloSensors(SerializationInfo info, StreamingContext context) 
		{
			SerializationHelper.deserializeObject(info, this);
		}
    
		public void GetObjectData (SerializationInfo info, StreamingContext context) 
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}
