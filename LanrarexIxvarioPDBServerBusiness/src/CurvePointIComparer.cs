/*
 * Orders CurvePoint objects by ascending PointNo. If either argument is not a CurvePoint, null
 * included, the pair compares as equal and 0 is returned.
 */
using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	public class CurvePointIComparer: System.Collections.IComparer
	{
		public CurvePointIComparer()
		{
			
		}


		public int Compare(Object x, Object y)
		{					
			try
			{
				if( (x is CurvePoint) && (y is CurvePoint) )
				{
					CurvePoint pointX = (CurvePoint)x;
					CurvePoint pointY = (CurvePoint)y;
					return pointX.PointNo.CompareTo(pointY.PointNo);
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
