/*
 * A mutable record of one delivery to a mix silo: ids for the record, scale, silo and scale-empty
 * reference, a batch number, an amount as double, a DELIVERY_TO_MIXSILO_STATE and a start time.
 * There is no parameterless constructor, so instances come either from the seven-value constructor
 * or from deserialization through SerializationHelper. No property validates its value.
 */
using System;
using System.Runtime.Serialization;


namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class DeliveryToMixsilo : ISerializable	
	{
		#region Properties
		public int Id
		{
			get
			{
				return id;
			}
			set
			{   
				id = value;
			}
		}

		public int ScaleId
		{
			get
			{
				return scaleId;
			}
			set
			{   
				scaleId = value;
			}
		}

		public int MixsiloId
		{
			get
			{
				return mixsiloId;
			}
			set
			{   
				mixsiloId = value;
			}
		}

		public int ScaleEmptyReferenceId
		{
			get
			{
				return scaleEmptyReferenceId;
			}
			set
			{   
				scaleEmptyReferenceId = value;
			}
		}

		public int BatchNo
		{
			get
			{
				return batchNo;
			}
			set
			{   
				batchNo = value;
			}
		}

		public double Amount
		{
			get
			{
				return amount;
			}
			set
			{   
				amount = value;
			}
		}

		public DELIVERY_TO_MIXSILO_STATE State
		{
			get
			{
				return state;
			}
			set
			{   
				state = value;
			}
		}

		public DateTime StartTime
		{
			get
			{
				return startTime;
			}
			set
			{   
				startTime = value;
			}
		}

		#endregion
		#region Constructors

		/// <summary>
		/// DeliveryToMixsilo constructor.
		/// </summary>
		public DeliveryToMixsilo(int dbid
			, int dbscaleId
			, int dbmixsiloId
			, DELIVERY_TO_MIXSILO_STATE dbstate
			, int dbscaleEmptyReferenceId
			, int dbbatchNo
			, double dbamount)
		{
			// The state is the fourth argument but is assigned last; positional callers must
			// follow the signature order, not the property order. StartTime is not an argument, so
			// it stays DateTime.MinValue until a caller sets it.
			this.Id = dbid;
			this.ScaleId = dbscaleId;
			this.MixsiloId = dbmixsiloId;
			this.ScaleEmptyReferenceId = dbscaleEmptyReferenceId;
			this.BatchNo = dbbatchNo;
			this.Amount = dbamount;
			this.State = dbstate;
		}
		#endregion

		#region Serialization
		
		// This deserialization constructor is necessary because ISerializable
		// do not have constructors
		public DeliveryToMixsilo(SerializationInfo info, StreamingContext context) 
		{
			// Runs after the field initializers, so startTime is DateTime.MinValue here unless
			// SerializationHelper writes it.
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
		#region Member Variables
		private int id;
		private int scaleId;
		private int mixsiloId;
		private DELIVERY_TO_MIXSILO_STATE state;
		private int scaleEmptyReferenceId;
		private int batchNo;
		private double amount;
		/// <summary>
		/// This is the only field with an initializer; the others start at their type defaults,
		/// which is 0 for the ints and the double.
		/// </summary>
		private DateTime startTime = DateTime.MinValue;
		#endregion
	}
}
