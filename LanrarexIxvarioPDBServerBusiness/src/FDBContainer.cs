/*
 * Bundles the result of one period query: a Success flag and thirteen ArrayList properties, each
 * filled by the loading code and read by the caller. Neither constructor creates a list, so every
 * list is null and Success is false until assigned. The ISerializable pair routes both directions
 * through SerializationHelper.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Everything the farm database tools fetch for one period in one call;
	/// Success tells that every list was loaded.
	/// </summary>
	[Serializable()]
	public class FDBContainer : ISerializable
	{
		/// <summary>
		/// The flag and the lists are set independently, so a reader checks Success before trusting
		/// any list.
		/// </summary>
		private bool success;
		private ArrayList batchList;
		private ArrayList batchConsistOfList;
		private ArrayList componentList;
		private ArrayList logBatchList;
		private ArrayList mixesConsistOfList;
		private ArrayList mixesList;
		private ArrayList penList;
		private ArrayList penLogList;
		private ArrayList sectionList;
		private ArrayList sowList;
		private ArrayList sectionValues;
		private ArrayList scaleValues;
		private ArrayList scales;

		public FDBContainer()
		{
		}

		/// <summary>The period is the caller's: the lists carry what was fetched for it.</summary>
		public FDBContainer(DateTime dbFromDate, DateTime dbToDate)
		{
		}

		public bool Success
		{
			get { return success; }
			set { success = value; }
		}

		/// <summary>
		/// ArrayList is untyped: the element type of each list is fixed only by the code that fills
		/// it, and a wrong cast shows only when an element is read.
		/// </summary>
		public ArrayList BatchList
		{
			get { return batchList; }
			set { batchList = value; }
		}

		public ArrayList BatchConsistOfList
		{
			get { return batchConsistOfList; }
			set { batchConsistOfList = value; }
		}

		public ArrayList ComponentList
		{
			get { return componentList; }
			set { componentList = value; }
		}

		public ArrayList LogBatchList
		{
			get { return logBatchList; }
			set { logBatchList = value; }
		}

		public ArrayList MixesConsistOfList
		{
			get { return mixesConsistOfList; }
			set { mixesConsistOfList = value; }
		}

		public ArrayList MixesList
		{
			get { return mixesList; }
			set { mixesList = value; }
		}

		public ArrayList PenList
		{
			get { return penList; }
			set { penList = value; }
		}

		public ArrayList PenLogList
		{
			get { return penLogList; }
			set { penLogList = value; }
		}

		public ArrayList SectionList
		{
			get { return sectionList; }
			set { sectionList = value; }
		}

		public ArrayList SowList
		{
			get { return sowList; }
			set { sowList = value; }
		}

		public ArrayList SectionValues
		{
			get { return sectionValues; }
			set { sectionValues = value; }
		}

		public ArrayList ScaleValues
		{
			get { return scaleValues; }
			set { scaleValues = value; }
		}

		public ArrayList Scales
		{
			get { return scales; }
			set { scales = value; }
		}

		/// <summary>
		/// Needed for ISerializable deserialization; it and GetObjectData both pass this instance
		/// to SerializationHelper.
		/// </summary>
		public FDBContainer(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}
