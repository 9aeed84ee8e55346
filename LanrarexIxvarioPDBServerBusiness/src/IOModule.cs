/*
 * Holds one IO module's record: an id, three enum codes, a CAN bus port number and a Hashtable of
 * PhysicIO children. Each scalar property validates in both its setter and its getter, and throws
 * DataValidatingException when a value is out of range or is not a defined enum member. The
 * constructors build the record either from integer codes or from typed enums. clone copies the
 * scalars through those checked properties and then clones each child into a new table.
 * Serialization in both directions is handed to SerializationHelper.
 */
using System;
using System.Runtime.Serialization;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class IOModule : ISerializable
	{	
		int id;
		IOMODULE_MODULTYPE modulType;
		IOMODULE_CANBUSMODULTYPE canBusModulType;
		IOMODULE_STATUS status;
		int fK_canBus_Port;
		/// <summary>
		/// Values are PhysicIO objects; clone casts each value to PhysicIO and stores its copy
		/// under that copy's Tid.
		/// </summary>
		Hashtable physicIoHT;

		/// <summary>
		/// Only the table is created here; the other fields keep their zero defaults, so an enum
		/// getter throws on read if zero is not a defined member of its enum.
		/// </summary>
		public IOModule()
		{
			PhysicIoHT = new Hashtable();
		}

		/// <summary>
		/// The casts from int check nothing themselves; the property setters reject undefined
		/// codes, e.g. a status code with no IOMODULE_STATUS member throws DataValidatingException
		/// before the table is created.
		/// </summary>
		public IOModule(int dbId, int dbModulType, int dbCanBusModulType, int dbStatus, int dbFK_canBus_Port)
		{
			this.Id = dbId;
			this.ModulType = (IOMODULE_MODULTYPE)dbModulType;
			this.CanBusModulType = (IOMODULE_CANBUSMODULTYPE)dbCanBusModulType;
			this.Status = (IOMODULE_STATUS)dbStatus;
			this.FK_canBus_Port = dbFK_canBus_Port;

			PhysicIoHT = new Hashtable();
		}
		
		public IOModule(int dbId, IOMODULE_MODULTYPE dbModulType, IOMODULE_CANBUSMODULTYPE dbCanBusModulType, IOMODULE_STATUS dbStatus, int dbFK_canBus_Port)
		{
			this.Id = dbId;
			this.ModulType = dbModulType;
			this.CanBusModulType = dbCanBusModulType;
			this.Status = dbStatus;
			this.FK_canBus_Port = dbFK_canBus_Port;

			PhysicIoHT = new Hashtable();
		}

		/// <summary>
		/// Module id, valid between 0 and 99 or between 1000 and 1099.
		/// </summary>
		public int Id
		{
			// The getter re-checks the stored field, so a value that reached it without the setter
			// is caught on read. Example: 150 fails because it is above 99 and below 1000; 1050
			// passes; 1100 fails.
			get{ if(0 > id || id > 1099 || (id > 99 && 1000 > id))
					 throw new DataValidatingException("\nId property not between 0 and 99 or between 1000 and 1099.", "IOModule_Id");
				else
				return id; }
			set{ if(0 > value || value > 1099 || (value > 99 && 1000 > value))
					 throw new DataValidatingException("\nId set value not between 0 and 99 or between 1000 and 1099. Value was "+value+".", "IOModule_Id");
				else
				id = value; }
		}

		public IOMODULE_MODULTYPE ModulType
		{
			get{ if(!Enum.IsDefined(typeof(IOMODULE_MODULTYPE), modulType))
					 throw new DataValidatingException("\nModulType property not a valid enum.", "IOModule_ModulType");
				else
				return modulType; }
			set{ if(!Enum.IsDefined(typeof(IOMODULE_MODULTYPE), value))
					 throw new DataValidatingException("\nModulType set value not a valid enum. Value was "+value+".", "IOModule_ModulType");
				else
				modulType = value; }
		}

		public IOMODULE_CANBUSMODULTYPE CanBusModulType
		{
			get{ if(!Enum.IsDefined(typeof(IOMODULE_CANBUSMODULTYPE), canBusModulType))
					 throw new DataValidatingException("\nCanBusModulType property not a valid enum.", "IOModule_CanBusModulType");
				else
				return canBusModulType; }
			set{ if(!Enum.IsDefined(typeof(IOMODULE_CANBUSMODULTYPE), value))
					 throw new DataValidatingException("\nCanBusModulType set value not a valid enum. Value was "+value+".", "IOModule_CanBusModulType");
				else
				canBusModulType = value; }
		}

		public IOMODULE_STATUS Status
		{
			get{ if(!Enum.IsDefined(typeof(IOMODULE_STATUS), status))
					 throw new DataValidatingException("\nStatus property not a valid enum.", "IOModule_Status");
				else
				return status; }
			set{ if(!Enum.IsDefined(typeof(IOMODULE_STATUS), value))
					 throw new DataValidatingException("\nStatus set value not a valid enum. Value was "+value+".", "IOModule_Status");
				else
				status = value; }
		}

		public int FK_canBus_Port
		{
			// Accepts 0 through 9 inclusive, checked on read as well as on write; 10 or -1 throws.
			get{ if(0 > fK_canBus_Port || fK_canBus_Port > 9)
					 throw new DataValidatingException("\nFK_canBus_Port property not between 0 and 9.", "IOModule_FK_canBus_Port");
				else
				return fK_canBus_Port; }
			set{ if(0 > value || value > 9)
					 throw new DataValidatingException("\nFK_canBus_Port set value not between 0 and 9. Value was "+value+".", "IOModule_FK_canBus_Port");
				else
				fK_canBus_Port = value; }
		}

		public Hashtable PhysicIoHT
		{
			get { return physicIoHT; }
			// No check here: null is accepted, and the table reference is replaced, not copied.
			set { physicIoHT = value; } 
		}

		/// <summary>
		/// Reads every scalar through its validating getter, so an invalid stored value throws
		/// before any copy is made.
		/// </summary>
		public IOModule clone()
		{
			IOModule retVal = new IOModule(this.Id, this.ModulType, this.CanBusModulType, this.Status, this.FK_canBus_Port);

			try
			{
				
				System.Collections.IDictionaryEnumerator enumerator = this.PhysicIoHT.GetEnumerator(); 
				while(enumerator.MoveNext()) 
				{ 
					// Each value must be a PhysicIO. The copy is added under its own Tid rather
					// than the original key, and Hashtable.Add throws on a repeated key.
					PhysicIO currentPhysicIo = (PhysicIO)enumerator.Value;
					PhysicIO clonedPhysicIo = currentPhysicIo.clone();
					retVal.PhysicIoHT.Add(clonedPhysicIo.Tid, clonedPhysicIo);
				}
			}
			catch(Exception ex)
			{
				ex = ex;
			}

			return retVal;
		}
		
		public IOModule(SerializationInfo info, StreamingContext context)
		{
			// Unlike the other constructors, this one creates no table itself; the object takes
			// whatever SerializationHelper restores, and this must stay paired with GetObjectData
			// below.
			SerializationHelper.deserializeObject(info,this);
		}

		public void GetObjectData(SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			SerializationHelper.serializeObject(info,this);
		}
	}
}
