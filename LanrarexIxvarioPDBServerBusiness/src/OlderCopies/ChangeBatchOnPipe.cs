/*
 * Holds the settings of one program step: pipe, pump direction, buffer tank and its remote PC id,
 * the condition for changing batch, a mix check flag, recirculation time, and the component
 * numbers, mix and additive amount used to shove, on top of ProgramLine's common fields. Both
 * constructors assign through the validating properties, so any value outside its range throws
 * DataValidatingException. Every checked getter repeats its check on read. The integer overload
 * turns stored codes into enums and a 0/nonzero flag into a bool. clone copies through the typed
 * constructor, and serialization both ways goes through SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class ChangeBatchOnPipe : ProgramLine, ISerializable
	{
		/// <summary>
		/// Each numeric default of 0 or 0.0 lies inside its property's range, and the enum defaults
		/// are declared members, so a parameterless instance reads back without throwing.
		/// </summary>
		private int pipeId = 0;
		private PUMP_DIRECTION pumpDirection = PUMP_DIRECTION.FORWARD;
		private int buffertankId = 0;
		private int buffertankRemotePcId = 0;
		private CHANGE_BATCH_ON changeBatchOn = CHANGE_BATCH_ON.FLOW_AND_PIPE_AND_RECIRCULATION;
		/// <summary>
		/// The only field with no validation; any bool is accepted.
		/// </summary>
		private bool checkMixInPipe = false;
		private int recirculationTime = 0;
		private int shoveComponentNo = 0;
		private int alternativeShoveComponentNo = 0;
		private int mixId = 0;
		private int additiveShoveComponentNo = 0;
		private double additiveShoveComponentAmount = 0.0;
	    
		public ChangeBatchOnPipe()
		{}


		/// <summary>
		/// Integer overload for stored values. alternativeShoveComponentNo comes last, after the
		/// additive amount, even though it is assigned next to ShoveComponentNo, so callers must
		/// keep that positional order.
		/// </summary>
		public ChangeBatchOnPipe(int id, int type, int stepNumber, int scaleId, int digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int pipeId, int pumpDirection, int buffertankId, int buffertankRemotePcId, int changeBatchOn, int dbCheckMixInPipe, int dbRecirculationTime, int dbShoveComponentNo, int dbMixId, int dbAdditiveShoveComponentNo, double dbAdditiveShoveComponentAmount, int alternativeShoveComponentNo)
		{
			this.Id = id;
			this.Type = (ProgramLineType) type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			// Unlike ActivationStartStop, this class keeps the agitator arguments. The cast never
			// fails, and the DigitalAgitatorSpeed setter rejects undefined codes.
			this.DigitalAgitatorSpeed = (AgitatorSpeed) digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed = analogAgitatorSpeed;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.PipeId = pipeId;
			this.PumpDirection = (PUMP_DIRECTION) pumpDirection;
			this.BuffertankId = buffertankId;
			this.BuffertankRemotePcId = buffertankRemotePcId;
			this.ChangeBatchOn = (CHANGE_BATCH_ON) changeBatchOn;
			// Any nonzero value counts as true: 1, 2 or -1 all set the flag, and only 0 clears it.
			if(dbCheckMixInPipe == 0)
				this.CheckMixInPipe = false;
			else
				this.CheckMixInPipe = true;
			this.RecirculationTime = dbRecirculationTime;
			this.ShoveComponentNo = dbShoveComponentNo;
			this.AlternativeShoveComponentNo = alternativeShoveComponentNo;
			this.MixId = dbMixId;
			this.AdditiveShoveComponentNo = dbAdditiveShoveComponentNo;
			this.AdditiveShoveComponentAmount = dbAdditiveShoveComponentAmount;
			
		}

		/// <summary>
		/// Typed overload, also used by clone; the argument order matches the integer overload,
		/// with the alternative shove component last.
		/// </summary>
		public ChangeBatchOnPipe(int id, ProgramLineType type, int stepNumber, int scaleId, AgitatorSpeed digitalAgitatorSpeed, int analogAgitatorSpeed, int fK_ProgramProcess_Number, int isActive, int pipeId, PUMP_DIRECTION pumpDirection, int buffertankId, int buffertankRemotePcId, CHANGE_BATCH_ON changeBatchOn, bool dbCheckMixInPipe, int dbRecirculationTime, int dbShoveComponentNo, int dbMixId, int dbAdditiveShoveComponentNo, double dbAdditiveShoveComponentAmount, int alternativeShoveComponentNo)
		{
			this.Id = id;
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.DigitalAgitatorSpeed = digitalAgitatorSpeed;
			this.AnalogAgitatorSpeed = analogAgitatorSpeed;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.PipeId = pipeId;
			this.PumpDirection = pumpDirection;
			this.BuffertankId = buffertankId;
			this.BuffertankRemotePcId = buffertankRemotePcId;
			this.ChangeBatchOn = changeBatchOn;
			this.CheckMixInPipe = dbCheckMixInPipe;
			this.RecirculationTime = dbRecirculationTime;
			this.ShoveComponentNo = dbShoveComponentNo;
			this.AlternativeShoveComponentNo = alternativeShoveComponentNo;
			this.MixId = dbMixId;
			this.AdditiveShoveComponentNo = dbAdditiveShoveComponentNo;
			this.AdditiveShoveComponentAmount = dbAdditiveShoveComponentAmount;			
		}

		
		public int PipeId
		{
			get
			{
				// Inclusive 0 to 99: 99 is returned and 100 throws.
				if(0 > pipeId || pipeId > 99)
					throw new DataValidatingException("\nPipeId property not between 0 and 99.", "ChangeBatchOnPipe_PipeId");
				else 
					return pipeId;
			}
			set
			{
				if(0 > value || value > 99)
					throw new DataValidatingException("\nPipeId set value not between 0 and 99. Value was " + value + ".", "ChangeBatchOnPipe_PipeId");
				else 
					pipeId = value;
			}
		}

		public PUMP_DIRECTION PumpDirection
		{
			get
			{
				if(!Enum.IsDefined(typeof(PUMP_DIRECTION), pumpDirection))
					throw new DataValidatingException("\nPumpDirection property not a valid enum.", "ChangeBatchOnPipe_PumpDirection");
				else 
					return pumpDirection;
			}
			set
			{
				if(!Enum.IsDefined(typeof(PUMP_DIRECTION), value))
					throw new DataValidatingException("\nPumpDirection set value not a valid enum. Value was " + value + ".", "ChangeBatchOnPipe_PumpDirection");
				else 
					pumpDirection = value;
			}
		}

		public int BuffertankId
		{
			get
			{
				// Only 0 through 5 pass, six values in all.
				if(0 > buffertankId || buffertankId > 5)
					throw new DataValidatingException("\nBuffertankId property not between 0 and 5.", "ChangeBatchOnPipe_BuffertankId");
				else 
					return buffertankId;
			}
			set
			{
				if(0 > value || value > 5)
					throw new DataValidatingException("\nBuffertankId set value not between 0 and 5. Value was " + value + ".", "ChangeBatchOnPipe_BuffertankId");
				else 
					buffertankId = value;
			}
		}

		public int BuffertankRemotePcId
		{
			get
			{
				// Accepts 0 to 199 inclusive, a wider range than PipeId.
				if(0 > buffertankRemotePcId || buffertankRemotePcId > 199)
					throw new DataValidatingException("\nBuffertankRemotePcId property not between 0 and 199.", "ChangeBatchOnPipe_BuffertankRemotePcId");
				else 
					return buffertankRemotePcId;
			}
			set
			{
				if(0 > value || value > 199)
					throw new DataValidatingException("\nBuffertankRemotePcId set value not between 0 and 199. Value was " + value + ".", "ChangeBatchOnPipe_BuffertankRemotePcId");
				else 
					buffertankRemotePcId = value;
			}
		}
	
		
		public CHANGE_BATCH_ON ChangeBatchOn
		{
			get
			{
				// Rejects any value that is not a declared CHANGE_BATCH_ON member, such as an
				// unmatched integer cast in the integer constructor.
				if(!Enum.IsDefined(typeof(CHANGE_BATCH_ON), changeBatchOn))
					throw new DataValidatingException("\nChangeBatchOn property not a valid enum.", "ChangeBatchOnPipe_ChangeBatchOn");
				else 
					return changeBatchOn;
			}
			set
			{
				if(!Enum.IsDefined(typeof(CHANGE_BATCH_ON), value))
					throw new DataValidatingException("\nChangeBatchOn set value not a valid enum. Value was " + value + ".", "ChangeBatchOnPipe_ChangeBatchOn");
				else 
					changeBatchOn = value;
			}
		}

		public bool CheckMixInPipe
		{
			get{ return checkMixInPipe; }
			set{ checkMixInPipe = value; }
		}

		public int RecirculationTime
		{
			get
			{
				// Inclusive 0 to 99: -1 and 100 throw.
				if(0 > recirculationTime || recirculationTime > 99)
					throw new DataValidatingException("\nRecirculationTime property not between 0 and 99.", "ChangeBatchOnPipe_RecirculationTime");
				else 
					return recirculationTime;
			}
			set
			{
				if(0 > value || value > 99)
					throw new DataValidatingException("\nRecirculationTime set value not between 0 and 99. Value was " + value + ".", "ChangeBatchOnPipe_RecirculationTime");
				else 
					recirculationTime = value;
			}
		}

		public int ShoveComponentNo
		{
			get
			{
				if(0 > shoveComponentNo || shoveComponentNo > 99)
					throw new DataValidatingException("\nShoveComponentNo property not between 0 and 99.", "ChangeBatchOnPipe_ShoveComponentNo");
				else 
					return shoveComponentNo;
			}
			set
			{
				if(0 > value || value > 99)
					throw new DataValidatingException("\nShoveComponentNo set value not between 0 and 99. Value was " + value + ".", "ChangeBatchOnPipe_ShoveComponentNo");
				else 
					shoveComponentNo = value;
			}
		}

		public int AlternativeShoveComponentNo
		{
			get
			{
				// Uses the same 0 to 99 range as ShoveComponentNo, but its exceptions carry the
				// FeedDistribution_AlternativeShoveComponentNo key, so code matching on the key
				// must look for that name.
				if(0 > alternativeShoveComponentNo || alternativeShoveComponentNo > 99)
					throw new DataValidatingException("\nAlternativeShoveComponentNo property not between 0 and 99.", "FeedDistribution_AlternativeShoveComponentNo");
				else 
					return alternativeShoveComponentNo;
			}
			set
			{
				if(0 > value || value > 99)
					throw new DataValidatingException("\nAlternativeShoveComponentNo set value not between 0 and 99. Value was " + value + ".", "FeedDistribution_AlternativeShoveComponentNo");
				else 
					alternativeShoveComponentNo = value;
			}
		}
		
		
		public int MixId
		{
			get
			{
				// Narrower than the component numbers: only 0 to 50 pass, so 51 throws.
				if(0 > mixId || mixId > 50)
					throw new DataValidatingException("\nMixId property not between 0 and 50.", "ChangeBatchOnPipe_MixId");
				else 
					return mixId;
			}
			set
			{
				if(0 > value || value > 50)
					throw new DataValidatingException("\nMixId set value not between 0 and 50. Value was " + value + ".", "ChangeBatchOnPipe_MixId");
				else 
					mixId = value;
			}
		}
	
		public int AdditiveShoveComponentNo
		{
			get
			{
				if(0 > additiveShoveComponentNo || additiveShoveComponentNo > 99)
					throw new DataValidatingException("\nAdditiveShoveComponentNo property not between 0 and 99.", "ChangeBatchOnPipe_AdditiveShoveComponentNo");
				else 
					return additiveShoveComponentNo;
			}
			set
			{
				if(0 > value || value > 99)
					throw new DataValidatingException("\nAdditiveShoveComponentNo set value not between 0 and 99. Value was " + value + ".", "ChangeBatchOnPipe_AdditiveShoveComponentNo");
				else 
					additiveShoveComponentNo = value;
			}
		}

		public double AdditiveShoveComponentAmount
		{
			get
			{
				// Compared as a double against 0.0 and 99, so fractional amounts such as 12.5 or
				// 99.0 pass, while 99.01 throws.
				if(0.0 > additiveShoveComponentAmount || additiveShoveComponentAmount > 99)
					throw new DataValidatingException("\nAdditiveShoveComponentAmount property not between 0 and 99.", "ChangeBatchOnPipe_AdditiveShoveComponentAmount");
				else 
					return additiveShoveComponentAmount;
			}
			set
			{
				if(0 > value || value > 99)
					throw new DataValidatingException("\nAdditiveShoveComponentAmount set value not between 0 and 99. Value was " + value + ".", "ChangeBatchOnPipe_AdditiveShoveComponentAmount");
				else 
					additiveShoveComponentAmount = value;
			}
		}

		/// <summary>
		/// Each value is read through its validating getter, so an out-of-range field makes cloning
		/// throw. TypeStr, Activity and the base's public fields are not passed, so the copy keeps
		/// their initial values.
		/// </summary>
		public override ProgramLine clone()
		{
			return new ChangeBatchOnPipe(this.Id,this.Type,this.StepNumber,this.ScaleId,this.DigitalAgitatorSpeed,this.AnalogAgitatorSpeed,this.FK_ProgramProcess_Number,this.IsActive,this.PipeId,this.PumpDirection,this.BuffertankId,this.BuffertankRemotePcId,
				this.ChangeBatchOn,this.CheckMixInPipe,this.RecirculationTime,this.ShoveComponentNo,this.MixId,this.AdditiveShoveComponentNo,this.AdditiveShoveComponentAmount,
				this.AlternativeShoveComponentNo);
		}
		/// <summary>
		/// The formatter calls this when deserializing; after the field initializers run, info and
		/// this object go to SerializationHelper.deserializeObject, and no property setter is
		/// called here.
		/// </summary>
		public ChangeBatchOnPipe(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);	        
		}

		/// <summary>
		/// The formatter calls this when serializing; it passes info and this object to
		/// SerializationHelper.serializeObject.
		/// </summary>
		public void GetObjectData (SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);	        
		}
	}
}
