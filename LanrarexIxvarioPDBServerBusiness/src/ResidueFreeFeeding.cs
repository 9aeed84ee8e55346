using System;
using System.Runtime.Serialization;

using Lanrarex.Ixvario.PDBServer.Front;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities 
{
  	/// <summary>
  	/// Class <c>ResidueFreeFeeding</c> encapsulates the fields of a table Program_ResidueFreeFeeding.
	/// </summary>
	[Serializable]
	public class ResidueFreeFeeding : 
		ProgramLine,
		ISerializable
	{
		/// <summary>
		/// Fields hold only this step's own settings; the step id, type, scale and agitator values
		/// live in ProgramLine.
		/// </summary>
		private int distributionPctOfDailyQuantity;
		private int distributionNo;
		private int maximumDistributionforPen;
		private int distributionForPensFromInclNo;
		private int mix;
		private int distributionForPensToInclNo;
		private PUMP_DIRECTION pumpDirection;
		private THROTTLE_VALVE throttleValves;
		private PAUSE_BETWEEN_FEEDINGVALVES pauseBetweenFeedValves;
		private RESIDUAL_QUANTITY_PRIORITY residualQuantityPriority;
		private FEED_DISTRIBUTION_TYPE feedDistributionType;
		private int secondaryScaleId;
		private int feedingTankBuffertankId;
		private int buffertankPcid;
		private int shoveTankBuffertankId;
		private bool splitFeedingPrPipe;

		/// <summary>
		/// Constructor for an empty ResidueFreeFeeding object.
		/// </summary>
		public ResidueFreeFeeding()
		{
		}

		/// <summary>
		/// Constructor for a ResidueFreeFeeding object.
		/// </summary>
		/// <param name="id"> int </param>
		/// <param name="type"> int </param>
		/// <param name="stepNumber"> int </param>
		/// <param name="scaleId"> int </param>
		/// <param name="digitalAgitatorSpeed"> int </param>
		/// <param name="analogAgitatorSpeed"> int </param>
		/// <param name="fK_ProgramProcess_Number"> int </param>
		/// <param name="isActive"> int </param>
		/// <param name="distributionPctOfDailyQuantity"> int </param>
		/// <param name="distributionNo"> int </param>
		/// <param name="maximumDistributionforPen"> int </param>
		/// <param name="distributionForPensFromInclNo"> int </param>
		/// <param name="mix"> int </param>
		/// <param name="distributionForPensToInclNo"> int </param>
		/// <param name="pumpDirection"> int </param>
		/// <param name="throttleValves"> int </param>
		/// <param name="pauseBetweenFeedValves"> int </param>
		/// <param name="residualQuantityPriority"> int </param>
		/// <param name="feedDistributionType"> int </param>
		/// <param name="secondaryScaleId"> int </param>
		/// <param name="feedingTankBuffertankId"> int </param>
		/// <param name="buffertankPcid"> int </param>
		/// <param name="shoveTankBuffertankId"> int </param>
		/// <param name="splitFeedingPrPipe"> bool </param>
		public ResidueFreeFeeding(
			int id , 
			int type ,
			int stepNumber , 
			int scaleId , 
			int digitalAgitatorSpeed ,
			int analogAgitatorSpeed , 
			int fK_ProgramProcess_Number , 
			int isActive , 
			int distributionPctOfDailyQuantity,	   
			int distributionNo, 
			int maximumDistributionforPen,
			int distributionForPensFromInclNo,
			int mix, 
			int distributionForPensToInclNo,
			int pumpDirection, 
			int throttleValves, 
			int pauseBetweenFeedValves,
			int residualQuantityPriority,  
			int feedDistributionType, 
			int secondaryScaleId,
			int feedingTankBuffertankId,
			int buffertankPcid,
			int shoveTankBuffertankId,
			bool splitFeedingPrPipe)
		{		
			Id							= id;
			// An int cast to an enum is not checked by the cast; for the enum properties below,
			// the setter's Enum.IsDefined check rejects an undefined number.
			Type						= (ProgramLineType) type;
			StepNumber                  = stepNumber;
			ScaleId                     = scaleId;
			DigitalAgitatorSpeed        = (AgitatorSpeed) digitalAgitatorSpeed;
			AnalogAgitatorSpeed         = analogAgitatorSpeed; 
			FK_ProgramProcess_Number    = fK_ProgramProcess_Number; 
			IsActive					= isActive;
			DistributionPctOfDailyQuantity = distributionPctOfDailyQuantity;
			DistributionNo              = distributionNo; 
			MaximumDistributionforPen   = maximumDistributionforPen;
			DistributionForPensFromInclNo=distributionForPensFromInclNo;
			Mix                         = mix;
			DistributionForPensToInclNo = distributionForPensToInclNo;
			// Each cast value is checked by its setter, so a database code with no matching member
			// throws DataValidatingException here.
			PumpDirection               = (PUMP_DIRECTION) pumpDirection;
			ThrottleValves              = (THROTTLE_VALVE) throttleValves;
			PauseBetweenFeedValves      = (PAUSE_BETWEEN_FEEDINGVALVES) pauseBetweenFeedValves;
			ResidualQuantityPriority    = (RESIDUAL_QUANTITY_PRIORITY) residualQuantityPriority;
			FeedDistributionType        = (FEED_DISTRIBUTION_TYPE) feedDistributionType;
			SecondaryScaleId			= secondaryScaleId;
			FeedingTankBuffertankId		= feedingTankBuffertankId;
			BuffertankPcid				= buffertankPcid;
			ShoveTankBuffertankId		= shoveTankBuffertankId;
			// SplitFeedingPrPipe and the three buffer tank fields take any value; no range is
			// checked.
			SplitFeedingPrPipe			= splitFeedingPrPipe;
		}

		/// <summary>
		/// Constructor for a ResidueFreeFeeding object.
		/// </summary>
		/// <param name="id"> int </param>
		/// <param name="type"> ProgramLineType </param>
		/// <param name="stepNumber"> int </param>
		/// <param name="scaleId"> int </param>
		/// <param name="digitalAgitatorSpeed"> AgitatorSpeed </param>
		/// <param name="analogAgitatorSpeed"> int </param>
		/// <param name="fK_ProgramProcess_Number"> int </param>
		/// <param name="isActive"> int </param>
		/// <param name="distributionPctOfDailyQuantity"> int </param>
		/// <param name="distributionNo"> int </param>
		/// <param name="maximumDistributionforPen"> int </param>
		/// <param name="distributionForPensFromInclNo"> int </param>
		/// <param name="mix"> int </param>
		/// <param name="distributionForPensToInclNo"> int </param>
		/// <param name="pumpDirection"> PUMP_DIRECTION </param>
		/// <param name="throttleValves"> THROTTLE_VALVE </param>
		/// <param name="pauseBetweenFeedValves"> PAUSE_BETWEEN_FEEDINGVALVES </param>
		/// <param name="residualQuantityPriority"> RESIDUAL_QUANTITY_PRIORITY </param>
		/// <param name="feedDistributionType"> FEED_DISTRIBUTION_TYPE </param>
		/// <param name="secondaryScaleId"> int </param>
		/// <param name="buffertankId"> int </param>
		/// <param name="buffertankPcid"> int </param>
		/// <param name="shoveTankBuffertankId"> int </param>
		/// <param name="splitFeedingPrPipe"> bool </param>
		public ResidueFreeFeeding(
			int id , 
			ProgramLineType type ,
			int stepNumber , 
			int scaleId , 
			AgitatorSpeed digitalAgitatorSpeed ,
			int analogAgitatorSpeed , 
			int fK_ProgramProcess_Number , 
			int isActive , 
			int distributionPctOfDailyQuantity,	   
			int distributionNo, 
			int maximumDistributionforPen,
			int distributionForPensFromInclNo,
			int mix, 
			int distributionForPensToInclNo,
			PUMP_DIRECTION pumpDirection, 
			THROTTLE_VALVE throttleValves, 
			PAUSE_BETWEEN_FEEDINGVALVES pauseBetweenFeedValves,
			RESIDUAL_QUANTITY_PRIORITY residualQuantityPriority,  
			FEED_DISTRIBUTION_TYPE feedDistributionType, 
			int secondaryScaleId,
			int buffertankId,
			int buffertankPcid,
			int shoveTankBuffertankId,
			bool splitFeedingPrPipe)
		{		
			Id							= id;
			Type						= type;
			StepNumber                  = stepNumber;
			ScaleId                     = scaleId;
			DigitalAgitatorSpeed        = digitalAgitatorSpeed;
			AnalogAgitatorSpeed         = analogAgitatorSpeed; 
			FK_ProgramProcess_Number    = fK_ProgramProcess_Number; 
			IsActive					= isActive;
			DistributionPctOfDailyQuantity = distributionPctOfDailyQuantity;
			DistributionNo              = distributionNo; 
			MaximumDistributionforPen   = maximumDistributionforPen;
			DistributionForPensFromInclNo=distributionForPensFromInclNo;
			Mix                         = mix;
			DistributionForPensToInclNo = distributionForPensToInclNo;
			PumpDirection               = pumpDirection;
			ThrottleValves              = throttleValves;
			PauseBetweenFeedValves      = pauseBetweenFeedValves;
			ResidualQuantityPriority    = residualQuantityPriority;
			FeedDistributionType        = feedDistributionType;
			SecondaryScaleId			= secondaryScaleId;		
			// In this overload the parameter named buffertankId is stored as
			// FeedingTankBuffertankId.
			FeedingTankBuffertankId		= buffertankId;
			BuffertankPcid				= buffertankPcid;	
			ShoveTankBuffertankId		= shoveTankBuffertankId;
			SplitFeedingPrPipe			= splitFeedingPrPipe;
		}

		#region Properties
		/// <summary>
		/// Property <c>SplitFeedingPrPipe</c> to get and set property SplitFeedingPrPipe.
		/// </summary>
		public bool SplitFeedingPrPipe
		{
			get
			{
				return splitFeedingPrPipe;
			}
			set
			{
				this.splitFeedingPrPipe = value;
			}
		}

		/// <summary>
		/// Property <c>DistributionPctOfDailyQuantity</c> to get and set property distributionPctOfDailyQuantity.
		/// </summary>
		public int DistributionPctOfDailyQuantity
		{
			get
			{
				// Percentages run from 0 to 100 inclusive.
				if(distributionPctOfDailyQuantity < 0 || distributionPctOfDailyQuantity > 100) 
				{
					throw new DataValidatingException("\nDistributionPctOfDailyQuantity property not between 0 and 100.",
						"FeedDistribution_DistributionPctOfDailyQuantity");
				}
				return distributionPctOfDailyQuantity;
			}
			set 
			{
				if(value < 0 || value > 100)
				{
					throw new DataValidatingException("\nDistributionPctOfDailyQuantity set value not between 0 and 100. Value was " + value + ".",
						"FeedDistribution_DistributionPctOfDailyQuantity");
				}
				this.distributionPctOfDailyQuantity = value;
			}
		}


		/// <summary>
		/// Property <c>DistributionNo</c> to get and set property distributionNo.
		/// </summary>
		public int DistributionNo
		{
			get
			{
				// Only 0 to 4 inclusive are accepted.
				if(distributionNo < 0 || distributionNo > 4) 
				{
					throw new DataValidatingException("\nDistributionNo property not between 0 and 4.",
						"FeedDistribution_DistributionNo");
				}
				return distributionNo;
			}
			set 
			{
				if(value > 4 || value < 0)
				{
					throw new DataValidatingException("\nDistributionNo set value not between 0 and 4. Value was " + value + ".",
						"FeedDistribution_DistributionNo");
				}
				this.distributionNo = value;
			}
		}


		/// <summary>
		/// Property <c>MaximumDistributionforPen</c> to get and set property maximumDistributionforPen.
		/// </summary>
		public int MaximumDistributionforPen
		{
			get
			{
				if(maximumDistributionforPen < 0 || maximumDistributionforPen > 100) 
				{
					throw new DataValidatingException("\nMaximumDistributionforPen property not between 0 and 100.",
						"FeedDistribution_MaximumDistributionforPen");
				}
				return maximumDistributionforPen;
			}
			set 
			{
				if(value < 0 || value > 100)
				{
					throw new DataValidatingException("\nMaximumDistributionforPen set value not between 0 and 100. Value was " + value + ".",
						"FeedDistribution_MaximumDistributionforPen");
				}
				this.maximumDistributionforPen = value;
			}
		}


		/// <summary>
		/// Property <c>DistributionForPensFromInclNo</c> to get and set property distributionForPensFromInclNo.
		/// </summary>
		public int DistributionForPensFromInclNo
		{
			get
			{
				// The From and To pen numbers are each limited to 0-999, but nothing checks that
				// From is not above To.
				if(distributionForPensFromInclNo < 0 || distributionForPensFromInclNo > 999) 
				{
					throw new DataValidatingException("\nDistributionForPensFromInclNo property not between 0 and 999.",
						"FeedDistribution_DistributionForPensFromInclNo");
				}
				return distributionForPensFromInclNo;
			}
			set 
			{
				if(value < 0 || value > 999)
				{
					throw new DataValidatingException("\nDistributionForPensFromInclNo set value not between 0 and 999. Value was " + value + ".",
						"FeedDistribution_DistributionForPensFromInclNo");
				}
				this.distributionForPensFromInclNo = value;
			}
		}


		/// <summary>
		/// Property <c>Mix</c> to get and set property mix.
		/// </summary>
		public int Mix
		{
			get
			{
				// Mix runs from 0 to 50 inclusive.
				if(mix < 0 || mix > 50) 
				{
					throw new DataValidatingException("\nMix property not between 0 and 50.",
						"FeedDistribution_Mix");
				}
				return mix;
			}
			set 
			{
				if(value < 0 || value > 50)
				{
					throw new DataValidatingException("\nMix set value not between 0 and 50. Value was " + value + ".",
						"FeedDistribution_Mix");
				}
				this.mix = value;
			}
		}


		/// <summary>
		/// Property <c>DistributionForPensToInclNo</c> to get and set property distributionForPensToInclNo.
		/// </summary>
		public int DistributionForPensToInclNo
		{
			get
			{
				if(distributionForPensToInclNo < 0 || distributionForPensToInclNo > 999) 
				{
					throw new DataValidatingException("\nDistributionForPensToInclNo property not between 0 and 999.",
						"FeedDistribution_DistributionForPensToInclNo");
				}
				return distributionForPensToInclNo;
			}
			set 
			{
				if(value < 0 || value > 999)
				{
					throw new DataValidatingException("\nDistributionForPensToInclNo set value not between 0 and 999. Value was " + value + ".",
						"FeedDistribution_DistributionForPensToInclNo");
				}
				this.distributionForPensToInclNo = value;
			}
		}


		/// <summary>
		/// Property <c>PumpDirection</c> to get and set property pumpDirection.
		/// </summary>
		public PUMP_DIRECTION PumpDirection
		{
			get
			{
				// Getters check again because deserialized fields bypass the setters.
				if(!Enum.IsDefined(typeof(PUMP_DIRECTION), this.pumpDirection)) 
				{
					throw new DataValidatingException("\nPumpDirection property not a valid enum.",
						"FeedDistribution_PumpDirection");
				}
				return pumpDirection;
			}
			set 
			{
				if(!Enum.IsDefined(typeof(PUMP_DIRECTION), value))
				{
					throw new DataValidatingException("\nPumpDirection set value not a valid enum. Value was " + value + ".",
						"FeedDistribution_PumpDirection");
				}
				this.pumpDirection = value;
			}
		}


		/// <summary>
		/// Property <c>ThrottleValves</c> to get and set property throttleValves.
		/// </summary>
		public THROTTLE_VALVE ThrottleValves
		{
			get
			{
				if(!Enum.IsDefined(typeof(THROTTLE_VALVE), this.throttleValves)) 
				{
					throw new DataValidatingException("\nThrottleValves property not a valid enum.",
						"FeedDistribution_ThrottleValves");
				}
				return throttleValves;
			}
			set 
			{
				if(!Enum.IsDefined(typeof(THROTTLE_VALVE), value))
				{
					throw new DataValidatingException("\nThrottleValves set value not a valid enum. Value was " + value + ".",
						"FeedDistribution_ThrottleValves");
				}
				this.throttleValves = value;
			}
		}


		/// <summary>
		/// Property <c>PauseBetweenFeedValves</c> to get and set property pauseBetweenFeedValves.
		/// </summary>
		public PAUSE_BETWEEN_FEEDINGVALVES PauseBetweenFeedValves
		{
			get
			{
				if(!Enum.IsDefined(typeof(PAUSE_BETWEEN_FEEDINGVALVES), this.pauseBetweenFeedValves)) 
				{
					throw new DataValidatingException("\nPauseBetweenFeedValves property not a valid enum.",
						"FeedDistribution_PauseBetweenFeedValves");
				}
				return pauseBetweenFeedValves;
			}
			set 
			{
				if(!Enum.IsDefined(typeof(PAUSE_BETWEEN_FEEDINGVALVES), value))
				{
					throw new DataValidatingException("\nPauseBetweenFeedValves set value not a valid enum. Value was " + value + ".",
						"FeedDistribution_PauseBetweenFeedValves");
				}
				this.pauseBetweenFeedValves = value;
			}
		}


		/// <summary>
		/// Property <c>ResidualQuantityPriority</c> to get and set property residualQuantityPriority.
		/// </summary>
		public RESIDUAL_QUANTITY_PRIORITY ResidualQuantityPriority
		{
			get
			{
				if(!Enum.IsDefined(typeof(RESIDUAL_QUANTITY_PRIORITY), this.residualQuantityPriority)) 
				{
					throw new DataValidatingException("\nResidualQuantityPriority property not a valid enum.",
						"FeedDistribution_ResidualQuantityPriority");
				}
				return residualQuantityPriority;
			}
			set 
			{
				if(!Enum.IsDefined(typeof(RESIDUAL_QUANTITY_PRIORITY), value))
				{
					throw new DataValidatingException("\nResidualQuantityPriority set value not a valid enum. Value was " + value + ".",
						"FeedDistribution_ResidualQuantityPriority");
				}
				this.residualQuantityPriority = value;
			}
		}


		/// <summary>
		/// Property <c>FeedDistributionType</c> to get and set property feedDistributionType.
		/// </summary>
		public FEED_DISTRIBUTION_TYPE FeedDistributionType
		{
			get
			{
				if(! Enum.IsDefined(typeof(FEED_DISTRIBUTION_TYPE), this.feedDistributionType)) 
				{
					throw new DataValidatingException("\nFeedDistributionType property not a valid enum.",
						"FeedDistribution_FeedDistributionType");
				}
				return feedDistributionType;
			}
			set 
			{
				if(!Enum.IsDefined(typeof(FEED_DISTRIBUTION_TYPE), value))
				{
					throw new DataValidatingException("\nFeedDistributionType set value not a valid enum. Value was " + value + ".",
						"FeedDistribution_FeedDistributionType");
				}
				this.feedDistributionType = value;
			}
		}


		/// <summary>
		/// Property <c>SecondaryScaleId</c> to get and set property secondaryScaleId.
		/// </summary>
		public int SecondaryScaleId 
		{
			get
			{
				// Only 0 to 5 inclusive are accepted for the secondary scale.
				if(secondaryScaleId < 0 || secondaryScaleId > 5) 
				{
					throw new DataValidatingException("\nSecondaryScaleId property not between 0 and 5.",
						"FeedDistribution_SecondaryScaleId");
				}
				return secondaryScaleId;
			}
			set 
			{
				if(value < 0 || value > 5)
				{
					throw new DataValidatingException("\nSecondaryScaleId set value not between 0 and 5. Value was " + value + ".",
						"FeedDistribution_SecondaryScaleId");
				}
				this.secondaryScaleId = value;
			}
		}

		/// <summary>
		/// Property <c>FeedingTankBuffertankId</c> to get and set property FeedingTankBuffertankId.
		/// </summary>
		public int FeedingTankBuffertankId
		{
			get
			{
				return feedingTankBuffertankId;
			}
			set
			{
				this.feedingTankBuffertankId = value;
			}
		}

		/// <summary>
		/// Property <c>ShoveTankBuffertankId</c> to get and set property ShoveTankBuffertankId.
		/// </summary>
		public int ShoveTankBuffertankId
		{
			get
			{
				return shoveTankBuffertankId;
			}
			set
			{
				this.shoveTankBuffertankId = value;
			}
		}

		/// <summary>
		/// Property <c>BuffertankPcid</c> to get and set property BuffertankPcid.
		/// </summary>
		public int BuffertankPcid
		{
			get
			{
				return buffertankPcid;
			}
			set
			{
				this.buffertankPcid = value;
			}
		}


		#endregion Properties	
			
		/// <summary>
		/// Method to create a deep copy of this object.
		/// </summary>
		/// <returns>Return a deep copy of this object </returns>
		public override ProgramLine clone() 
		{
			// The typed overload is used so no int-to-enum conversion happens; every getter runs,
			// so an invalid stored field throws during clone.
			ResidueFreeFeeding rff = new ResidueFreeFeeding(
				this.Id , 
				this.Type ,
				this.StepNumber , 
				this.ScaleId , 
				this.DigitalAgitatorSpeed ,
				this.AnalogAgitatorSpeed , 
				this.FK_ProgramProcess_Number , 
				this.IsActive , 
				this.DistributionPctOfDailyQuantity ,    
				this.DistributionNo , 
				this.MaximumDistributionforPen ,
				this.DistributionForPensFromInclNo ,
				this.Mix , 
				this.DistributionForPensToInclNo ,
				this.PumpDirection , 
				this.ThrottleValves , 
				this.PauseBetweenFeedValves ,
				this.ResidualQuantityPriority ,   
				this.FeedDistributionType,
				this.SecondaryScaleId,
				this.FeedingTankBuffertankId,
				this.BuffertankPcid,
				this.ShoveTankBuffertankId,
				this.SplitFeedingPrPipe);
			return rff;
		}

		/// <summary>
		/// Fields, including those inherited from ProgramLine if the helper writes them, are
		/// restored by the helper without range checks.
		/// </summary>
		public ResidueFreeFeeding( SerializationInfo info, StreamingContext context )
		{
			SerializationHelper.deserializeObject( info, this );
		}

		public void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			SerializationHelper.serializeObject( info, this ); 
		}
	}
}
