using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// A PDB server of the farm (table processcontroller): its id, name and plant type. FarmName is
	/// set by the process controller holder for this machine.
	/// </summary>
	[Serializable()]
	public class ProcessController : ISerializable
	{
		private int id;
		private string name = "";
		private PLANT_TYPE plantType;
		private int fK_Farm_ID;
		private string farmName = "";

		public ProcessController()
		{
		}

		public ProcessController(int dbId, string dbName, int dbPlantType, int dbFK_Farm_ID)
		{
			id = dbId;
			name = dbName;
			plantType = (PLANT_TYPE)dbPlantType;
			fK_Farm_ID = dbFK_Farm_ID;
		}

		public int Id
		{
			get { return id; }
			set { id = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public PLANT_TYPE PlantType
		{
			get { return plantType; }
			set { plantType = value; }
		}

		public int FK_Farm_ID
		{
			get { return fK_Farm_ID; }
			set { fK_Farm_ID = value; }
		}

		public string FarmName
		{
			get { return farmName; }
			set { farmName = value; }
		}

		public ProcessController(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}
