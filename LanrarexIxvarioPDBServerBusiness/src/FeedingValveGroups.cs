using System;
using System.Runtime.Serialization;
using System.Collections;
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for FeedingValveGroups.
	/// </summary>
	[Serializable()]
    public class FeedingValveGroups : ISerializable
    {
        /// <summary>
        /// Kept in 0-99 by the Id property; 0 means the group has not been saved to the database
        /// yet.
        /// </summary>
        private int id;
        private int lastValve;
        private string valveGroupName = "";   
        /// <summary>
        /// Maps each valve's Id to its FeedingValve. The constructors always set it to an empty
        /// table, but the public setter can replace it with null.
        /// </summary>
        private Hashtable feedingValvesHT;
        private int logicIOFeedValveActiveOut;
        private int logicIOTroughSensorActiveOut;
        private int logicIORemoteOut;
        private int logicIOSensorIn;
        private int logicIORemoteIn;
        
        /// <summary>
        /// FeedingValveGroups Constructor for parameters
        /// </summary>
        /// <param name="dbId">Database id</param>
        /// <param name="dbValveGroupName">Database valve group name</param>
		/// <param name="dbLastValve">Database lastValve</param>
		public FeedingValveGroups(int dbId, string dbValveGroupName, int dbLastValve)
		{
            // Assigning through the properties runs their range checks, so an out-of-range
            // database value throws DataValidatingException here instead of being stored.
            Id = dbId;
            ValveGroupName = dbValveGroupName;
			LastValve = dbLastValve;
            FeedingValvesHT = new Hashtable();
        }

        /// <summary>
        /// Each logical IO argument must be 0 (no logical IO) or in 10000-50000, or the matching
        /// setter throws. A value of 5000, for example, is rejected.
        /// </summary>
        public FeedingValveGroups(int dbId, string dbValveGroupName, int dbLastValve, 
            int dbLogicIOFeedValveActiveOut, int dbLogicIOTroughSensorActiveOut, int dbLogicIORemoteOut,
            int dbLogicIOSensorIn, int dbLogicIORemoteIn)
        {
            Id = dbId;
            ValveGroupName = dbValveGroupName;
            LastValve = dbLastValve;
            LogicIOFeedValveActiveOut = dbLogicIOFeedValveActiveOut;
            LogicIOTroughSensorActiveOut = dbLogicIOTroughSensorActiveOut;
            LogicIORemoteOut = dbLogicIORemoteOut;
            LogicIOSensorIn = dbLogicIOSensorIn;
            LogicIORemoteIn = dbLogicIORemoteIn;
            FeedingValvesHT = new Hashtable();
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public FeedingValveGroups()
        {
            // The Id, LastValve and logical IO fields keep their default of 0, which every range
            // check here accepts.
            FeedingValvesHT = new Hashtable();
        }

        /// <summary>
        /// Property for database id of feeding valve group.
        /// </summary>
        public int Id
        {
            // Checks validity of value. Note that 0 is valid value, indicating that the object
            // has not been saved to database.
            get
            {
                // The getter checks the range again because the field can also be filled by
                // deserialization, which does not go through this setter.
                if (0 > id || id > 99)
                {
                    throw new DataValidatingException("\nId property not between 0 and 99.", "FeedingValveGroups_Id");
                }
                return id;
            }
            set
            {
                if (0 > value || value > 99)
                {
                    throw new DataValidatingException("\nId set value not between 0 and 99. Value was " + value + ".", "FeedingValveGroups_Id");
                }
                else
                {
                    id = value;
                }
            }
        }

        /// <summary>
        /// Property for name of the feeding group
        /// </summary>
        public string ValveGroupName
        {
            get 
            {
                return valveGroupName; 
            }
            set
            {
                // Single quotes are removed before the name is stored, so "Pen 'A'" is stored as
                // "Pen A". A null value throws NullReferenceException on this call.
                value = value.Replace("'", "");
                valveGroupName = value; 
            }
        }
        
        /// <summary>
        /// Valid range is 0-999. Both the getter and the setter throw DataValidatingException
        /// outside it.
        /// </summary>
        public int LastValve 
        {
            // Checks validity of value. Valid values are 0-999.
            get
            {
                if (0 > lastValve || lastValve > 999)
                {
                    throw new DataValidatingException("\nLastValve property not between 0 and 999.", "FeedingValveGroups_LastValve");
                }
                else
                {
                    return lastValve;
                }
            }
            set
            {
                if (0 > value || value > 999)
                {
                    throw new DataValidatingException("\nLastValve set value not between 0 and 999. Value was " + value + ".", "FeedingValveGroups_LastValve");
                }
                else
                {
                    lastValve = value;
                }
            }
        }
  
        public Hashtable FeedingValvesHT
        {
            get 
            {
                return feedingValvesHT;     
            }
            set 
            {
                feedingValvesHT = value; 
            }
        }

        /// <summary>
        /// Property for the logical IO that must be turned on when a valve in this feeding group is open.
        /// Range 10.000-50.000 or 0. 0 indicates that it does not have a logical io.
        /// </summary>
        public int LogicIOFeedValveActiveOut
        {
            get
            {
                // The range test alone would reject 0, so the inner check lets 0 through as the
                // "no logical IO" marker. For example, 9999 and 50001 throw, while 0, 10000 and
                // 50000 pass.
                if (10000 > logicIOFeedValveActiveOut || logicIOFeedValveActiveOut > 50000)
                {
                    if (logicIOFeedValveActiveOut != 0)
                    {
                        throw new DataValidatingException("\nLogicIOFeedValveActiveOut property not 0 or between 10.000 and 50.000.", "FeedingValveGroups_LogicIOFeedValveActiveOut");
                    }
                }
                return logicIOFeedValveActiveOut;
            }
            set
            {
                // Same rule as the getter: 0 or 10000-50000, with both ends included.
                if (10000 > value || value > 50000)
                {
                    if (value != 0)
                    {
                        throw new DataValidatingException("\nLogicIOFeedValveActiveOut set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "FeedingValveGroups_LogicIOFeedValveActiveOut");
                    }
                }
                logicIOFeedValveActiveOut = value;
            }
        }


        /// <summary>
        /// Property for the logical IO that must be turned on when a trough sensor in this feeding group already
        /// is active and yet anoter are about to be open.
        /// Range 10.000-50.000 or 0. 0 indicates that it does not have a logical io.
        /// </summary>
        public int LogicIOTroughSensorActiveOut
        {
            get
            {
                if (10000 > logicIOTroughSensorActiveOut || logicIOTroughSensorActiveOut > 50000)
                {
                    if (logicIOTroughSensorActiveOut != 0)
                    {
                        throw new DataValidatingException("\nLogicIOTroughSensorActiveOut property not 0 or between 10.000 and 50.000.", "FeedingValveGroups_LogicIOTroughSensorActiveOut");
                    }
                }
                return logicIOTroughSensorActiveOut;
            }
            set
            {
                if (10000 > value || value > 50000)
                {
                    if (value != 0)
                    {
                        throw new DataValidatingException("\nLogicIOTroughSensorActiveOut set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "FeedingValveGroups_LogicIOTroughSensorActiveOut");
                    }
                }
                logicIOTroughSensorActiveOut = value;
            }
        }

        /// <summary>
        /// Property for the logical IO that must be turned on/off when one or more valve from the valvegroup are in manual mode.
        /// Range 10.000-50.000 or 0. 0 indicates that it does not have a logical io.
        /// </summary>
        public int LogicIORemoteOut
        {
            get
            {
                if (10000 > logicIORemoteOut || logicIORemoteOut > 50000)
                {
                    if (logicIORemoteOut != 0)
                    {
                        throw new DataValidatingException("\nLogicIORemoteOut property not 0 or between 10.000 and 50.000.", "FeedingValveGroups_LogicIORemoteOut");
                    }
                }
                return logicIORemoteOut;
            }
            set
            {
                if (10000 > value || value > 50000)
                {
                    if (value != 0)
                    {
                        throw new DataValidatingException("\nLogicIORemoteOut set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "FeedingValveGroups_LogicIORemoteOut");
                    }
                }
                logicIORemoteOut = value;
            }
        }

        /// <summary>
        /// Property for the logical IO that is connected to a sensor that checks that the valvegroup
        /// is in manual mode.
        /// Range 10.000-50.000 or 0. 0 indicates that it does not have a logical io.
        /// </summary>
        public int LogicIOSensorIn
        {
            get
            {
                if (10000 > logicIOSensorIn || logicIOSensorIn > 50000)
                {
                    if (logicIOSensorIn != 0)
                    {
                        throw new DataValidatingException("\nLogicIOSensorIn property not 0 or between 10.000 and 50.000.", "FeedingValveGroups_LogicIOSensorIn");
                    }
                }
                return logicIOSensorIn;
            }
            set
            {
                if (10000 > value || value > 50000)
                {
                    if (value != 0)
                    {
                        throw new DataValidatingException("\nLogicIOSensorIn set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "FeedingValveGroups_LogicIOSensorIn");
                    }
                }
                logicIOSensorIn = value;
            }
        }

        /// <summary>
        /// Property for the logical IO that is turned on/off when all valvegroup valves are in automatic.
        /// Range 10.000-50.000 or 0. 0 indicates that it does not have a logical io.
        /// </summary>
        public int LogicIORemoteIn
        {
            get
            {
                if (10000 > logicIORemoteIn || logicIORemoteIn > 50000)
                {
                    if (logicIORemoteIn != 0)
                    {
                        throw new DataValidatingException("\nLogicIORemoteIn property not 0 or between 10.000 and 50.000.", "FeedingValveGroups_LogicIORemoteIn");
                    }
                }
                return logicIORemoteIn;
            }
            set
            {
                if (10000 > value || value > 50000)
                {
                    if (value != 0)
                    {
                        throw new DataValidatingException("\nLogicIORemoteIn set value not 0 or between 10.000 and 50.000. Value was " + value + ".", "FeedingValveGroups_LogicIORemoteIn");
                    }
                }
                logicIORemoteIn = value;
            }
        }

        /// <summary>
        /// Clones this instance of FeedingValveGroups.
        /// </summary>
        /// <returns>The cloned FeedingValveGroups.</returns>
        public FeedingValveGroups clone()
        {
            // The constructor copies the scalar fields. Reading them through the getters means a
            // field that is out of range makes the clone throw before any valve is copied.
            FeedingValveGroups cloneFeedingValveGroups = new FeedingValveGroups(this.Id, this.ValveGroupName,
                this.LastValve, this.LogicIOFeedValveActiveOut, this.LogicIOTroughSensorActiveOut,
                this.LogicIORemoteOut, this.LogicIOSensorIn, this.LogicIORemoteIn);
            
            try 
            {
                // Builds a deep copy: each valve is cloned and stored under the clone's Id, so the
                // two groups share no FeedingValve objects.
                IDictionaryEnumerator feedingValveEnum = this.FeedingValvesHT.GetEnumerator();
                while (feedingValveEnum.MoveNext())
                {
				    FeedingValve fv = (FeedingValve)feedingValveEnum.Value;
                
                    FeedingValve cloneFeedingValve = fv.clone();
                    // Hashtable.Add throws if two cloned valves have the same Id. That exception
                    // is caught below and ends the copy early.
                    cloneFeedingValveGroups.FeedingValvesHT.Add(cloneFeedingValve.Id, cloneFeedingValve);
                }
            }
            catch (Exception e) {
                // Any exception while copying, such as a null table, a value that is not a
                // FeedingValve, or a duplicate key, is swallowed. The caller then gets a clone
                // holding only the valves copied before the failure, with no signal.
                string s = e.ToString();
            }


            return cloneFeedingValveGroups;
        }

        /// <summary>
        /// Deserialization Constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public FeedingValveGroups(SerializationInfo info, StreamingContext context)
        {
            // Fields are filled by SerializationHelper instead of the property setters, so the
            // range checks run only later, when the getters read the values.
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// Serialization  method
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }

    }

}
