using System;
using System.Runtime.Serialization;

using Lanrarex.Ixvario.PDBServer.Front;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities 
{
  	/// <summary>
  	/// Class <c>LogicIO</c> encapsulates the fields of a table LogicIO. 
	/// </summary>
	[Serializable]
	public class LogicIO : 
		ISerializable
	{
		private int logicId;
		private string name = "";
		private int logicState;
		private int fK_PhysicIO_tID;

		/// <summary>
		/// Constructor for an empty LogicIO object.
		/// </summary>
		public LogicIO()
		{}

		/// <summary>
		/// Constructor for an LogicIO object.
		/// </summary>
		/// <param name="dbLogicId"> int between 10000 and 50000 or 0 </param>
		/// <param name="dbName"> string, apostrophes are removed </param>
		/// <param name="dbLogicState"> int with the logic state </param>
		/// <param name="dbFK_PhysicIO_tID"> int greater or equal than 0 </param>
		public LogicIO(
			int dbLogicId , 
			string dbName, 
			int dbLogicState, 
			int dbFK_PhysicIO_tID)
		{
			LogicId            = dbLogicId;
			Name               = dbName;
			LogicState         = dbLogicState;
			FK_PhysicIO_tID    = dbFK_PhysicIO_tID;
		}

		/// <summary>
		/// Constructor for an LogicIO object.
		/// </summary>
		/// <param name="dbLogicId"> int between 10000 and 50000 or 0 </param>
		/// <param name="dbName"> string, apostrophes are removed </param>
		/// <param name="dbFK_PhysicIO_tID"> int greater or equal than 0 </param>
		public LogicIO(
			int dbLogicId , 
			string dbName, 
			int dbFK_PhysicIO_tID)
		{
			LogicId            = dbLogicId;
			Name               = dbName;
			FK_PhysicIO_tID    = dbFK_PhysicIO_tID;
		}
		
		/// <summary>
		/// Property <c>LogicId</c> to get and set property LogicId. Must be between 10000 and 50000 or 0.
		/// </summary>
		public int LogicId 
		{
			get
			{
				// 0 is the only value accepted outside 10000-50000; both ends are inclusive, so
				// 10000 and 50000 pass, while 9999 and 50001 throw.
				if(10000 > logicId || logicId > 50000) 
				{
					if(logicId != 0)
					{
						throw new DataValidatingException("\nLogicId property not 0 or between 10.000 and 50.000.",
							"LogicIO_LogicId");
					}
				}
				return logicId;
			}
			set 
			{
				if(10000 > value || value > 50000) 
				{
					if (value != 0)
					{
						throw new DataValidatingException("\nLogicId set value not 0 or between 10.000 and 50.000. Value was "  + value + ".",
							"LogicIO_LogicId");
					}
				}
				this.logicId = value;
			}
		}

		/// <summary>
		/// Property <c>Name</c> to get and set property Name. Apostrophes are removed.
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
			set 
			{
				// A null value throws NullReferenceException here.
				value = value.Replace("'",""); // Do not allow '
				this.name = value;
			}
		}

		/// <summary>
		/// Property <c>LogicState</c> to get and set property LogicState.
		/// </summary>
		public int LogicState
		{
			get
			{
				// LogicState always reads as 0 unless the point is linked to a physic IO or its id
				// is 10000-19999 or 30000-39999, whatever was stored; 25000 with no link reads 0.
				if(FK_PhysicIO_tID != 0 || 
					(LogicId			>= 10000  && LogicId < 20000) || 
					(LogicId			>= 30000 && LogicId < 40000))
				{
					// Is linked to a PhysicId or from 10.000 - 19.999 or 30.000 - 39.999
					// all may have a logic state
					return logicState;
				}
				else
				{
					// Is either unused or a nonphysicId
					return 0;
				}
			}
			set 
			{
				// The value is stored even when the getter will hide it, so it shows again if the
				// id or link later changes.
				this.logicState = value;
			}
		}


		/// <summary>
		/// Property <c>FK_PhysicIO_tID</c> to get and set property fK_PhysicIO_tID. Must be greater or equal to zero.
		/// </summary>
		public int FK_PhysicIO_tID
		{
			get
			{
				if(fK_PhysicIO_tID < 0) 
				{
					throw new DataValidatingException("\nFK_PhysicIO_tID property less than 0.",
						"LogicIO_FK_PhysicIO_tID");
				}
				return fK_PhysicIO_tID;
			}
			set 
			{
				if(value < 0) 
				{
					throw new DataValidatingException("\nFK_PhysicIO_tID set value less than 0. Value was " + value + ".",
						"LogicIO_FK_PhysicIO_tID");
				}
				this.fK_PhysicIO_tID = value;
			}
		}


		/// <summary>
		/// Method to create a deep copy of this object.
		/// </summary>
		/// <returns>Return a deep copy of this object </returns>
		public LogicIO clone() 
		{
			// Passing the masked LogicState means a hidden stored state becomes 0 in the copy.
			return new LogicIO(
				LogicId , 
				Name, 
				LogicState , 
				FK_PhysicIO_tID);
		}


        /// <summary>
        /// Fields are restored by the shared helper and not through the setters, so Name can come
        /// back null and apostrophes are not removed.
        /// </summary>
        public LogicIO( SerializationInfo info, StreamingContext context )
        {
            SerializationHelper.deserializeObject( info, this );
        }


        public void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            SerializationHelper.serializeObject( info, this ); 
        }
    }
}
