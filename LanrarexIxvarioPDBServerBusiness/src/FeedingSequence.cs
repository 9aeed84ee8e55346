/*
 * Holds the totals of one feeding sequence: its number, the first and last pipe ids it spans, the
 * total pipe volume and the total feeding amount. The constructor sets all five values through the
 * public setters, and no check ties first to last or limits the totals.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public class FeedingSequence
	{
		private int feedingSequenceNo;
		private int firstPipeId;
		private int lastPipeId;
		/// <summary>
		/// Stored in liters; only the property and constructor parameter names carry the unit, not
		/// the field name.
		/// </summary>
		private double totalPipeVol;
		/// <summary>
		/// Stored in kilograms, as the property name states.
		/// </summary>
		private double totalFeedingAmount;

		public FeedingSequence(int feedingSequenceNo, int firstPipeId, int lastPipeId, double totalPipeVolInLiters, double totalFeedingAmountInKg)
		{
			this.FeedingSequenceNo = feedingSequenceNo;
			this.FirstPipeId = firstPipeId;
			this.LastPipeId = lastPipeId;
			this.TotalPipeVolInLiters = totalPipeVolInLiters;
			this.TotalFeedingAmountInKg = totalFeedingAmountInKg;
		}

		#region Properties
		public int FeedingSequenceNo
		{
			get{return feedingSequenceNo;}
			set{feedingSequenceNo = value;}
		}
		
		public int FirstPipeId
		{
			get{return firstPipeId;}
			set{firstPipeId = value;}
		}
		
		public int LastPipeId
		{
			get{return lastPipeId;}
			set{lastPipeId = value;}
		}

		public double TotalPipeVolInLiters
		{
			get{return totalPipeVol;}
			set{totalPipeVol = value;}
		}
		
		public double TotalFeedingAmountInKg
		{
			get{return totalFeedingAmount;}
			set{totalFeedingAmount = value;}
		}
		#endregion
	}
}
