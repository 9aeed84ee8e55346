/*
 * PlantDefinition is a serializable record of one plant definition row. It is filled by the
 * database constructor or by its setters, and written and read through ISerializable, where both
 * directions hand the whole object to SerializationHelper.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// One entry of the plant definition (table plantdefinition): a component shown for a scale of a plant type.
	/// </summary>
	[Serializable()]
	public class PlantDefinition : ISerializable
	{
		private int id;
		private int scaleNo;
		/// <summary>
		/// Has no initializer, so it is null after the parameterless constructor until set.
		/// </summary>
		private string componentName;
		/// <summary>
		/// Kept as a raw int, not a bool. Any value the database holds is passed through.
		/// </summary>
		private int visible;
		private PLANT_TYPE plantType;

		public PlantDefinition()
		{
		}

		/// <summary>
		/// The plant type arrives already typed, unlike the int columns.
		/// </summary>
		public PlantDefinition(int dbId, int dbScaleNo, string dbComponentName, int dbVisible, PLANT_TYPE dbPlantType, int dbCompType)
		{
			id = dbId;
			scaleNo = dbScaleNo;
			componentName = dbComponentName;
			visible = dbVisible;
			plantType = dbPlantType;
		}

		public int Id
		{
			get { return id; }
			set { id = value; }
		}

		public int ScaleNo
		{
			get { return scaleNo; }
			set { scaleNo = value; }
		}

		public string ComponentName
		{
			get { return componentName; }
			set { componentName = value; }
		}

		public int Visible
		{
			get { return visible; }
			set { visible = value; }
		}

		public PLANT_TYPE PlantType
		{
			get { return plantType; }
			set { plantType = value; }
		}

		/// <summary>
		/// No field has an initializer, so everything this object holds comes from
		/// SerializationHelper.
		/// </summary>
		public PlantDefinition(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}
