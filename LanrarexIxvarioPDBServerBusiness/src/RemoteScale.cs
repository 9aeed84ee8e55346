using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// business entity class
	/// </summary>
	[Serializable]
	public class RemoteScale : ISerializable
	{
		#region attribute (don't use directly, use property)

		/// <summary>
		/// Default field values (0 and an empty name) pass every getter check below, so a new
		/// RemoteScale can be read at once.
		/// </summary>
		private Int32 id;

		private String name = "";

		private Int32 scaleId;

		private Int32 pcId;

		private Int32 hoseAirTime;

		private Int32 hoseWaterTime;

		private Int32 drainValveIOId;

		private Int32 pipeId;

		private Int32 localScaleId;

		private Double afterflowInKg;

		#endregion


		#region constructor

		/// <summary>
		/// No param constructor (not by default in C#,use Activator instead)
		/// </summary>
		public RemoteScale()
		{
		}

		/// <summary>
		/// constructor to initialize business entity
		/// </summary>
		/// <param name="dbId">database column Id value</param>
		/// <param name="dbName">database column Name value</param>
		/// <param name="dbScaleId">database column ScaleId value</param>
		/// <param name="dbPcId">database column PcId value</param>
		/// <param name="dbHoseAirTime">database column HoseAirTime value</param>
		/// <param name="dbHoseWaterTime">database column HoseWaterTime value</param>
		/// <param name="dbDrainValveIOId">database column DrainValveIOId value</param>
		/// <param name="dbPipeId">database column PipeId value</param>
		/// <param name="dbLocalScaleId">database column LocalScaleId value</param>
		/// <param name="dbAfterFlowInKg">database column AfterFlowInKg value</param>
		public RemoteScale(Int32 dbId, String dbName, Int32 dbScaleId, Int32 dbPcId, Int32 dbHoseAirTime, Int32 dbHoseWaterTime, Int32 dbDrainValveIOId, Int32 dbPipeId, Int32 dbLocalScaleId, Double dbAfterFlowInKg)
		{
            // Every value passes through the checking setters, so one out-of-range argument throws
            // and the object is never built.
            Id = dbId;
            Name = dbName;
            ScaleId = dbScaleId;
            PcId = dbPcId;
			HoseAirTime = dbHoseAirTime;
			HoseWaterTime = dbHoseWaterTime;
			DrainValveIOId = dbDrainValveIOId;
			PipeId = dbPipeId;
            LocalScaleId = dbLocalScaleId;
			AfterflowInKg = dbAfterFlowInKg;
		}

		#endregion


		#region column property

        /// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
		public Int32 Id
		{
			get
			{
                // The getters repeat the setter checks, because deserialization may fill the
                // fields without going through the setters.
                if (0 > id || 10 < id)
                {
                    throw new DataValidatingException("\nId property not between 0 and 10.", "RemoteScale_Id");
                }
				return id;
			}
			set
			{
                if (0 > value || 10 < value)
                {
                    throw new DataValidatingException("\nId set value not between 0 and 10. Value was " + value + ".", "RemoteScale_Id");
                }
				id = value;
			}
		}

		/// <summary>
		/// Gets and sets the base value on other value constraints
		/// </summary>
		public String Name
		{
			get
			{
				return name;
			}
			set
			{
                // Single quotes are stripped, so "O'Neil" is stored as "ONeil". A null name throws
                // here.
                value=value.Replace("'", "");
				name = value;
			}
		}

        /// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
		public Int32 ScaleId
		{
			get
			{
                if (0 > scaleId || 5 < scaleId)
                {
                    throw new DataValidatingException("\nScaleId property not between 0 and 5.", "RemoteScale_ScaleId");
                }
				return scaleId;
			}
			set
			{
                if (0 > value || 5 < value)
                {
                    throw new DataValidatingException("\nScaleId set value not between 0 and 5. Value was " + value + ".", "RemoteScale_ScaleId");
                }
				scaleId = value;
			}
		}

        /// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
		public Int32 PcId
		{
			get
			{
                if (0 > pcId || 199 < pcId)
                {
                    throw new DataValidatingException("\nPcId property not between 0 and 199.", "RemoteScale_PcId");
                }
				return pcId;
			}
			set
			{
                if (0 > value || 199 < value)
                {
                    throw new DataValidatingException("\nPcId set value not between 0 and 199. Value was " + value + ".", "RemoteScale_PcId");
                }
				pcId = value;
			}
		}

        /// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
		public Int32 HoseAirTime
		{
			get
			{
                if (0 > hoseAirTime)
                {
                    throw new DataValidatingException("\nHoseAirTime property less than 0.", "RemoteScale_HoseAirTime");
                }
				return hoseAirTime;
			}
			set
			{
                if (0 > value)
                {
                    throw new DataValidatingException("\nHoseAirTime set value less than 0. Value was " + value + ".", "RemoteScale_HoseAirTime");
                }
				hoseAirTime = value;
			}
		}

        /// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
		public Int32 HoseWaterTime
		{
			get
			{
                if (0 > hoseWaterTime)
                {
                    throw new DataValidatingException("\nHoseWaterTime property less than 0.", "RemoteScale_HoseWaterTime");
                }
				return hoseWaterTime;
			}
			set
			{
                if (0 > value)
                {
                    throw new DataValidatingException("\nHoseWaterTime set value less than 0. Value was " + value + ".", "RemoteScale_HoseWaterTime");
                }
				hoseWaterTime = value;
			}
		}

        /// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
		public Int32 DrainValveIOId
		{
			get
			{
                // 0 is accepted as well as 10000 to 50000. For example, 5000 throws but 0 does
                // not.
                if (10000 > drainValveIOId || 50000 < drainValveIOId)
                {
                    if (0 != drainValveIOId)
                    {
                        throw new DataValidatingException("\nDrainValveIOId property not 0 or between 10.000 and 50.000.", "RemoteScale_DrainValveIOId");
                    }
                }
				return drainValveIOId;
			}
			set
			{
                if (10000 > value || 50000 < value)
                {
                    if (0 != value)
                    {
                        throw new DataValidatingException("\nDrainValveIOId set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "RemoteScale_DrainValveIOId");
                    }
                }
				drainValveIOId = value;
			}
		}

        /// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
		public Int32 PipeId
		{
			get
			{
                if (0 > pipeId || 99 < pipeId)
                {
                    throw new DataValidatingException("\nPipeId property not between 0 and 99.", "RemoteScale_PipeId");
                }
				return pipeId;
			}
			set
			{
                if (0 > value || 99 < value)
                {
                    throw new DataValidatingException("\nPipeId set value not between 0 and 99. Value was " + value + ".", "RemoteScale_PipeId");
                }
				pipeId = value;
			}
		}

        /// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
		public Int32 LocalScaleId
		{
			get
			{
                if (0 > localScaleId || 5 < localScaleId)
                {
                    throw new DataValidatingException("\nLocalScaleId property not between 0 and 5.", "RemoteScale_LocalScaleId");
                }
				return localScaleId;
			}
			set
			{
                if (0 > value || 5 < value)
                {
                    throw new DataValidatingException("\nLocalScaleId set value not between 0 and 5. Value was " + value + ".", "RemoteScale_LocalScaleId");
                }
				localScaleId = value;
			}
		}

        /// <summary>
        /// Gets and sets the base value on other value constraints
        /// </summary>
		public Double AfterflowInKg
		{
			get
			{
                // Accepts 0 to 99999.999 kg inclusive.
                if (0 > afterflowInKg || 99999.999 < afterflowInKg)
                {
                    throw new DataValidatingException("\nAfterflowInKg property not between 0 and 99.999,999.", "RemoteScale_AfterflowInKg");
                }
				return afterflowInKg;
			}
			set
			{
                if (0 > value || 99999.999 < value)
                {
                    throw new DataValidatingException("\nAfterflowInKg set value not between 0 and 99.999,999. Value was " + value + ".", "RemoteScale_AfterflowInKg");
                }
				afterflowInKg = value;
			}
		}

		#endregion

        #region instance methods

        /// <summary>
        /// clone a new RemoteScale 
        /// </summary>
        /// <returns></returns>
		public RemoteScale clone()
		{
			// Copies through the getters and the checking constructor, so an invalid stored field
			// makes clone throw rather than copy it.
			return new RemoteScale(this.Id,this.Name,this.ScaleId,this.PcId,this.HoseAirTime,this.HoseWaterTime,this.DrainValveIOId,this.PipeId,this.LocalScaleId,this.AfterflowInKg);
		}

        /// <summary>
        /// ToString()
        /// </summary>
        /// <returns></returns>
		public override String ToString()
		{
			// Reads through the validating getters, so ToString can throw on invalid stored data.
			return "RemoteScale values are: Id = " + this.Id + ", Name = " + this.Name + ", ScaleId = " + this.ScaleId + ", PcId = " + this.PcId + ", HoseAirTime = " + this.HoseAirTime + ", HoseWaterTime = " + this.HoseWaterTime + ", DrainValveIOId = " + this.DrainValveIOId + ", PipeId = " + this.PipeId + ", LocalScaleId = " + this.LocalScaleId + ", AfterflowInKg = " + this.AfterflowInKg;
		}

		#endregion

		#region serialize method
		/// <summary>
        /// serializable constructor for use serializable
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public RemoteScale(SerializationInfo info, StreamingContext context)
		{
			// Unlike the V_ classes, there is no current-value caching here. Fields come only from
			// SerializationHelper.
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

	}
}
