/*
 * Orders MixesConsistOf entries by FK_Component_ID in ascending order, as CompareTo defines it. If
 * either argument is not a MixesConsistOf, null included, the pair compares as equal and 0 is
 * returned.
 */
using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public class MixesConsistIComparer: System.Collections.IComparer
	{
		public MixesConsistIComparer()
		{
			
		}


		public int Compare(Object x, Object y)
		{					
			try
			{
				if((x is MixesConsistOf) && (y is MixesConsistOf))
				{
					MixesConsistOf mixesConsistOf = (MixesConsistOf)x;
					MixesConsistOf mixesConsistOf2  = (MixesConsistOf)y;
					return mixesConsistOf.FK_Component_ID.CompareTo(mixesConsistOf2.FK_Component_ID);
				}
			}
			catch (Exception)
			{
				throw;
			}


			return 0;
		}




	}
}
