/*
 * Holds a pulse count for one feedhopper of one delivery plant, with plain get/set properties and
 * an empty constructor for filling it field by field. clone returns a separate instance with the
 * same three values.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Summary description for DF_PulseCounter.
	/// </summary>
	public class DF_PulseCounter
	{
		private int		deliveryPlantId;
		private int		feedhopperId;
		private long	pulseCount;



		/// <summary>
		/// Parameter order differs from the field order: the pulse count comes second and the
		/// feedhopper id third.
		/// </summary>
		public DF_PulseCounter(int dbDeliveryPlantId, long dbPulseCount, int feedhopperId)
		{
			DeliveryPlantId = dbDeliveryPlantId;
			FeedhopperId = feedhopperId;
			PulseCount = dbPulseCount;
		}

		public DF_PulseCounter()
		{
		}



		public int DeliveryPlantId
		{
			get { return deliveryPlantId; }
			set { deliveryPlantId = value; }
		}

		public int FeedhopperId
		{
			get { return feedhopperId; }
			set { feedhopperId = value; }
		}

		public long PulseCount
		{
			get { return pulseCount; }
			set { pulseCount = value; }
		}







		public DF_PulseCounter clone()
		{
			return new DF_PulseCounter(DeliveryPlantId, PulseCount, FeedhopperId);
		}
	}
}
