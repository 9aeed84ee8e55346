/*
 * Holds one section silo row as plain fields with property access, filled either by the positional
 * constructor from a database row or by the serialization constructor. GetObjectData and the
 * serialization constructor are the ISerializable pair, and both hand this instance to
 * SerializationHelper. The m_list back-reference is cleared on every clone, so a copy starts
 * outside any list.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// A section silo of a dry-feed delivery plant (table sectionsilo).
	/// </summary>
	[Serializable()]
	public class DF_SectionSilo : ISerializable
	{
		private int sectionSiloId;
		/// <summary>
		/// Empty for the parameterless constructor; the row constructor copies dbName as given,
		/// null included.
		/// </summary>
		private string name = "";
		private int sectionPlantId;
		private int emptySensorAmount;
		private int levelSensorAmount;
		private int fullSensorAmount;
		private int outletId;
		private int feedhopperPositionInDisc;
		private int returnOutletPositionInDisc;

		/// <summary>
		/// Internal, so only code in this assembly sets it; it links the silo to a containing list.
		/// </summary>
		[NonSerialized()]
		internal IList m_list;

		public DF_SectionSilo()
		{
		}

		/// <summary>
		/// Arguments follow the column order of the row; all but dbName are int, so two swapped
		/// arguments compile and fill the wrong fields.
		/// </summary>
		public DF_SectionSilo(int dbSectionSiloId, string dbName, int dbSectionPlantId, int dbEmptySensorAmount, int dbLevelSensorAmount, int dbFullSensorAmount, int dbOutletId, int dbFeedhopperPositionInDisc, int dbReturnOutletPositionInDisc)
		{
			sectionSiloId = dbSectionSiloId;
			name = dbName;
			sectionPlantId = dbSectionPlantId;
			emptySensorAmount = dbEmptySensorAmount;
			levelSensorAmount = dbLevelSensorAmount;
			fullSensorAmount = dbFullSensorAmount;
			outletId = dbOutletId;
			feedhopperPositionInDisc = dbFeedhopperPositionInDisc;
			returnOutletPositionInDisc = dbReturnOutletPositionInDisc;
		}

		public int SectionSiloId
		{
			get { return sectionSiloId; }
			set { sectionSiloId = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public int SectionPlantId
		{
			get { return sectionPlantId; }
			set { sectionPlantId = value; }
		}

		public int EmptySensorAmount
		{
			get { return emptySensorAmount; }
			set { emptySensorAmount = value; }
		}

		public int LevelSensorAmount
		{
			get { return levelSensorAmount; }
			set { levelSensorAmount = value; }
		}

		public int FullSensorAmount
		{
			get { return fullSensorAmount; }
			set { fullSensorAmount = value; }
		}

		public int OutletId
		{
			get { return outletId; }
			set { outletId = value; }
		}

		public int FeedhopperPositionInDisc
		{
			get { return feedhopperPositionInDisc; }
			set { feedhopperPositionInDisc = value; }
		}

		public int ReturnOutletPositionInDisc
		{
			get { return returnOutletPositionInDisc; }
			set { returnOutletPositionInDisc = value; }
		}

		/// <summary>
		/// Returns a shallow copy of this instance: lists and referenced objects are shared.
		/// </summary>
		public DF_SectionSilo clone()
		{
			DF_SectionSilo copy = (DF_SectionSilo)this.MemberwiseClone();
			// The copy keeps every field value of the original but must not claim membership of
			// the original's list.
			copy.m_list = null;
			return copy;
		}

		public DF_SectionSilo(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}
