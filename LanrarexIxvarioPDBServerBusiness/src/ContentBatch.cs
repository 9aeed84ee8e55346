/*
 * Data holder for one content batch, serialized through ISerializable with both directions handed
 * to SerializationHelper. The database-style constructor fills the number, amount, twelve analysis
 * values and fermentation percent. Pipe segment type and component lines are set through their
 * properties.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// A batch as shown in the contents of a pipe or tank: its number, amount, analysis values and
	/// (BatchConsistOfAL) its ContentBatchConsistOf component lines.
	/// </summary>
	[Serializable()]
	public class ContentBatch : ISerializable
	{
		/// <summary>
		/// Analysis values ana_v_1 to ana_v_12 are kept as twelve separate fields, each with its
		/// own property.
		/// </summary>
		private int batchNo;
		private double amount;
		private double ana_v_1;
		private double ana_v_2;
		private double ana_v_3;
		private double ana_v_4;
		private double ana_v_5;
		private double ana_v_6;
		private double ana_v_7;
		private double ana_v_8;
		private double ana_v_9;
		private double ana_v_10;
		private double ana_v_11;
		private double ana_v_12;
		private int actualFermPercent;
		/// <summary>
		/// The constructor does not set this field, so it keeps the enum's default until the setter
		/// is called.
		/// </summary>
		private PIPE_SEGMENT_TYPE pipeSegmentType;
		/// <summary>
		/// Starts as an empty list, so it is non-null unless the setter assigns null.
		/// </summary>
		private ArrayList batchConsistOfAL = new ArrayList();

		/// <summary>
		/// Not serialized, so a deserialized batch has a null m_list.
		/// </summary>
		[NonSerialized()]
		internal IList m_list;

		public ContentBatch()
		{
		}

		/// <summary>
		/// Fills every field except pipeSegmentType and batchConsistOfAL.
		/// </summary>
		public ContentBatch(int dbBatchNo, double dbAmount, double dbAna_v_1, double dbAna_v_2, double dbAna_v_3, double dbAna_v_4, double dbAna_v_5, double dbAna_v_6, double dbAna_v_7, double dbAna_v_8, double dbAna_v_9, double dbAna_v_10, double dbAna_v_11, double dbAna_v_12, int dbActualFermPercent)
		{
			batchNo = dbBatchNo;
			amount = dbAmount;
			ana_v_1 = dbAna_v_1;
			ana_v_2 = dbAna_v_2;
			ana_v_3 = dbAna_v_3;
			ana_v_4 = dbAna_v_4;
			ana_v_5 = dbAna_v_5;
			ana_v_6 = dbAna_v_6;
			ana_v_7 = dbAna_v_7;
			ana_v_8 = dbAna_v_8;
			ana_v_9 = dbAna_v_9;
			ana_v_10 = dbAna_v_10;
			ana_v_11 = dbAna_v_11;
			ana_v_12 = dbAna_v_12;
			actualFermPercent = dbActualFermPercent;
		}

		public int BatchNo
		{
			get { return batchNo; }
			set { batchNo = value; }
		}

		public double Amount
		{
			get { return amount; }
			set { amount = value; }
		}

		public double Ana_v_1
		{
			get { return ana_v_1; }
			set { ana_v_1 = value; }
		}

		public double Ana_v_2
		{
			get { return ana_v_2; }
			set { ana_v_2 = value; }
		}

		public double Ana_v_3
		{
			get { return ana_v_3; }
			set { ana_v_3 = value; }
		}

		public double Ana_v_4
		{
			get { return ana_v_4; }
			set { ana_v_4 = value; }
		}

		public double Ana_v_5
		{
			get { return ana_v_5; }
			set { ana_v_5 = value; }
		}

		public double Ana_v_6
		{
			get { return ana_v_6; }
			set { ana_v_6 = value; }
		}

		public double Ana_v_7
		{
			get { return ana_v_7; }
			set { ana_v_7 = value; }
		}

		public double Ana_v_8
		{
			get { return ana_v_8; }
			set { ana_v_8 = value; }
		}

		public double Ana_v_9
		{
			get { return ana_v_9; }
			set { ana_v_9 = value; }
		}

		public double Ana_v_10
		{
			get { return ana_v_10; }
			set { ana_v_10 = value; }
		}

		public double Ana_v_11
		{
			get { return ana_v_11; }
			set { ana_v_11 = value; }
		}

		public double Ana_v_12
		{
			get { return ana_v_12; }
			set { ana_v_12 = value; }
		}

		public int ActualFermPercent
		{
			get { return actualFermPercent; }
			set { actualFermPercent = value; }
		}

		public PIPE_SEGMENT_TYPE PipeSegmentType
		{
			get { return pipeSegmentType; }
			set { pipeSegmentType = value; }
		}

		public ArrayList BatchConsistOfAL
		{
			get { return batchConsistOfAL; }
			set { batchConsistOfAL = value; }
		}

		/// <summary>
		/// The special constructor that ISerializable deserialization calls; it fills this instance
		/// through SerializationHelper.
		/// </summary>
		public ContentBatch(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Writes this instance into info through SerializationHelper, the counterpart of the
		/// constructor above.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
	}
}
