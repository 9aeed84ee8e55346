/*
 * PlantDefinitionSetting is a two-value serializable settings record. It is filled by its
 * constructor or setters, and written and read through SerializationHelper in both ISerializable
 * directions.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// The plant definition settings (table plantdefinitionsettings).
	/// </summary>
	[Serializable()]
	public class PlantDefinitionSetting : ISerializable
	{
		private int numberOfScales;
		private int backgroundcolor;

		public PlantDefinitionSetting()
		{
		}

		/// <summary>
		/// Both values are stored as given, with no range check; the parameterless constructor
		/// leaves both at 0.
		/// </summary>
		public PlantDefinitionSetting(int dbNumberOfScales, int dbBackgroundcolor)
		{
			numberOfScales = dbNumberOfScales;
			backgroundcolor = dbBackgroundcolor;
		}

		public int NumberOfScales
		{
			get { return numberOfScales; }
			set { numberOfScales = value; }
		}

		public int Backgroundcolor
		{
			get { return backgroundcolor; }
			set { backgroundcolor = value; }
		}

		public PlantDefinitionSetting(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}
