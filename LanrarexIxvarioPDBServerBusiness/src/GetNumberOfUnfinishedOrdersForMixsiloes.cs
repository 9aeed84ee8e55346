using System;
using System.Runtime.Serialization;

// <summary> 
// returns number of Orders for Scale(ScaleId) with FromMixsiloId and ToMixsiloId
// </summary>

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Remote parameter asking for the number of unfinished orders of one scale between a
	/// from-mixsilo and a to-mixsilo; its type is always GET_UNFINISHED_LOG_ORDER_COUNT.
	/// </summary>
	[Serializable()]
	public class GetNumberOfUnfinishedOrdersForMixsiloes : PCParam, ISerializable
	{
		#region Variables

		/* siloId of Scale where the count should be asked for */
		private int scaleId;

		/* siloId of from mixsilo where the count should be asked for */
		private int fromMixsiloId;

		/* siloId of to mixsilo where the count should be asked for */
		private int toMixsiloId;

		#endregion

		#region Getter-Setter

		public int ScaleId 
		{
			get{ return(this.scaleId);}
			set{ this.scaleId = value;}
		}
		public int FromMixsiloId 
		{
			get{ return(this.fromMixsiloId);}
			set{ this.fromMixsiloId = value;}
		}
		public int ToMixsiloId 
		{
			get{ return(this.toMixsiloId);}
			set{ this.toMixsiloId = value;}
		}

		#endregion

		#region Constructor
		/// <summary>
		/// The ids are stored without checks; 0 is kept as given and means whatever the receiving
		/// side makes of it.
		/// </summary>
		public GetNumberOfUnfinishedOrdersForMixsiloes(int scaleId, int fromMixsiloId, int toMixsiloId) 
		{
			this.ScaleId = scaleId;
			this.FromMixsiloId = fromMixsiloId;
			this.ToMixsiloId = toMixsiloId;
			this.Type = Lanrarex.Ixvario.PDBServer.BusinessEntities.REMOTE_PARAM.GET_UNFINISHED_LOG_ORDER_COUNT;
		}
		public GetNumberOfUnfinishedOrdersForMixsiloes() 
		{
			this.Type = REMOTE_PARAM.GET_UNFINISHED_LOG_ORDER_COUNT;
		}

		#endregion

		#region ISerializable Members
		public GetNumberOfUnfinishedOrdersForMixsiloes(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(SerializationInfo info,StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}

		#endregion
	}
}
