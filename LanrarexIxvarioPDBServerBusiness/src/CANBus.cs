using System;
using System.Runtime.Serialization;
using System.Collections;
using Microsoft.Win32;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// A field bus port on the PC and its input/output modules, kept in a hashtable keyed by module
	/// Id.
	/// </summary>
	[Serializable]
	public class CANBus : ISerializable
	{
		private int pcCANId;
		private int port;
		private Hashtable iOModuleHT;
		
		public CANBus (
			int dbPort,
			int dbPcCANId
			)
		{
			this.Port = dbPort;
			this.PcCANId = dbPcCANId;
			this.IOModuleHT = new Hashtable();
		}

		/// <summary>
		/// PcCANId stays 0 here, so reading PcCANId throws until a value from 100 to 103 is set.
		/// </summary>
		public CANBus (
			int dbPort
			) 
		{
			this.Port = dbPort;
			this.IOModuleHT = new Hashtable();
		}

		/// <summary>
		/// Port and PcCANId stay 0; Port 0 is valid but PcCANId 0 fails its getter.
		/// </summary>
		public CANBus ()
		{
			this.IOModuleHT = new Hashtable();
		}


		public int PcCANId
		{
			get
			{
				// Only the four values 100 to 103 are accepted.
				if (100 > this.pcCANId || pcCANId > 103)
					throw new DataValidatingException( "\nPcCANId property not between 100 and 103.", "CANBus_PcCANId");
				return this.pcCANId;
			}
			set
			{
				if (100 > value || value > 103)
					throw new DataValidatingException( "\nPcCANId set value not between 100 and 103. Value was "+value+".", "CANBus_PcCANId");
				this.pcCANId = value;
			}
		}

		public int Port
		{
			get
			{
				if (0 > this.port || port > 9)
					throw new DataValidatingException( "\nPort property not between 0 and 9.", "CANBus_Port");
				return this.port;
			}
			set
			{
				if (0 > value || value > 9)
					throw new DataValidatingException( "\nPort set value not between 0 and 9. Value was "+value+".", "CANBus_Port");
				this.port = value;
			}
		}

		public Hashtable IOModuleHT
		{
			get
			{
				return this.iOModuleHT;
			}
			set
			{
				// Accepts null, after which clone copies no modules.
				this.iOModuleHT = value;
			}
		}

		public CANBus clone()
		{
			// Reads PcCANId through its getter, so a port without a valid PcCANId throws before
			// any module is copied.
			CANBus retObj = new CANBus(this.Port, this.PcCANId);
			try
			{
				// Each module is cloned and stored again under its own Id.
				IDictionaryEnumerator myEnum = this.IOModuleHT.GetEnumerator();
				while (myEnum.MoveNext()) 
				{
					IOModule ioModule = (IOModule) myEnum.Value;
					IOModule clonedModule = ioModule.clone();
					// Add throws on a duplicate Id, and any such error stops the loop silently, so
					// the copy may hold only some modules.
					retObj.IOModuleHT.Add(clonedModule.Id, clonedModule);
				}
			}
			catch (Exception) {};
			return retObj;
		}


		#region ISerializable Members
		// a special constructor which is needed for deserialize the datawithin this class
		// it is called within the GetObject to store the data, which should be deserialized in an lokal variable
		public CANBus(SerializationInfo info, StreamingContext context) 
		{  
			// call a static method in the SerializableHelper class, to get the deserialized data back
			SerializationHelper.deserializeObject(info, this);
		}

		// when the serialize method get called, it calls this GetObjectData mehtod, to save/remeber the data
		// of the object in an object
		public void GetObjectData(SerializationInfo info,StreamingContext context)
		{
			// call a static method in the SerializableHelper class, to serialize the data
			SerializationHelper.serializeObject(info, this);
		}
		#endregion

	} // class CANBus
} // namespace
