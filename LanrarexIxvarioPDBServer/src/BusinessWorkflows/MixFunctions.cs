using System;
using System.Collections;
using System.Runtime.CompilerServices;

using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
	/// <summary>
	/// This class is used to construct the MixFunctionsInterface class which is a part of the smyspigcentervc.scr class descriping
	/// all the functions that the ixvario server should be capeble of performentn
	/// </summary>
	public partial class MixFunctions
	{
		#region Public Methods

		/// <summary>
		/// This method looks up the value for a specific curve Id at a givin point of the curve
		/// This point being determined by the current Pen and it's settings
		/// </summary>
		/// <param name="pen">The pen for which to perform the lookup</param>
		/// <param name="mix">The mix that the given curve map to</param>
		/// <param name="MPMix1Percent">The amount of mix 1 to mix into the intake.</param>
		/// <param name="MPMix2Percent">The amount of mix 2 to mix into the intake.</param>
		/// <param name="curveId">The id of the curve at which pen to calculate mix 1 and 2</param>
		/// <param name="intakeNumber">The current intakenumber at which to perform the lookup</param>
		/// <param name="pigKgPerDay">Kg to assign to each pig</param>
		/// <param name="piglettKgPerday">Kg to assign to each piglet</param>
		/// <param name="MPMix1">The mix that the given first curve map to</param>
		/// <param name="MPMix2">The mix that the given second curve map to</param>
		/// <param name="minMixDiff">the minimum mixing in percentage points the intakes should mix</param>
		/// <remarks>Called by pigCenter.cs</remarks>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void determineTheValueForCurvePoint(
			Pen pen,
			out Mixes mix,
			out double MPMix1Percent, out double MPMix2Percent,
			out Mixes MPMix1, out Mixes MPMix2,
			int intakeNumber, int curveId,
			out double pigKgPerDay, out double piglettKgPerday, double minMixDiff)
		{
			// entering critical calculation
			ChangeThreadPriority_BC.Instance.enteringCriticalCalculation();
		    double CurveMax1 = 0.0;
		    
			// All outputs start as zero or null and stay so when the curve is missing.
			mix = null;

			pigKgPerDay = 0.0;
			piglettKgPerday = 0.0;
			int i = 1;
			double kgSlope;

			MPMix1Percent = 0.0;
			MPMix2Percent = 0.0;
			MPMix1 = null;
			MPMix2 = null;

		    // lowerCP ends as the last point below the pen; higherCP is set only when a point
		    // matches the pen exactly.
		    CurvePoint lowerCP = null;
		    CurvePoint higherCP = null;
			double kgPerDay;
            
			if (pen == null)
			{
				// ERROR!!!!
				// should not exist!!!
				ChangeThreadPriority_BC.Instance.leavingCriticalCalculation();
				throw new Exception("Pen was not set");

			}

		    CurvePoint cp;
            Curve theCurve;
		    if (curveId == 0 ||
			        (theCurve = (Curve)CurveHolder.Instance.getCurve(curveId).EntityObject) == null)
			{
				ChangeThreadPriority_BC.Instance.leavingCriticalCalculation();
				m_log.logALineToFile("Curve " + curveId + " did not exist for the current pen",true);
				return;	
			}

			// A curve needs at least two points; with fewer, every output keeps its zero or null
			// start value.
			if (theCurve.CurvePointHT.Count> 1)
			{
				// Walks points by key from 1 upward until a lookup gives null, so keys must run
				// from 1 without gaps, and points must rise in DayNo or Weight for the bracketing
				// to hold. It ends on an exact match, on the first point above the pen, or with cp
				// null when the pen is past the last point.
				while((cp = (CurvePoint)theCurve.CurvePointHT[i]) != null)
				{
					i ++;
					//si on a trop depasse le jour 0
					// on quitte
					if (higherCP != null && cp.DayNo == 0)
					{
						cp = null;
						break;
					}

					if(theCurve.RegType == CURVE_REG_TYPE.DAYS)
					{
						if(cp.DayNo == pen.Days)
						{
							higherCP = cp;
							break;
						}

						if (lowerCP != null)
						{
							if(lowerCP.DayNo < pen.Days && cp.DayNo > pen.Days)
								break;
						}	
						else
						{

							if ( pen.Days < cp.DayNo)
								break;
						}
						lowerCP = cp;
					}
					else if(theCurve.RegType == CURVE_REG_TYPE.WEIGHT)
					{
						if(cp.Weight == pen.Weight)
						{
							higherCP = cp;
							break;
						}

						if (lowerCP != null)
						{
							if(lowerCP.Weight < pen.Weight && cp.Weight > pen.Weight)
								break;
						}	
						else
						{

							if ( pen.Weight < cp.Weight)
								break;
						}
						lowerCP = cp;
					}
				}

				//DAYS-REGULATION
				if(theCurve.RegType == CURVE_REG_TYPE.DAYS)
				{
					m_log.logALineToFile("Curve type: DAYES",false);
					if(higherCP != null)									// found curvepoint is a current curvepoint
					{	
						if (theCurve.FeedingType == CURVE_FEEDING_TYPE.TWO_INTAKES)
						{
							MPMix1 = this.setMixFromCurve(1, cp);
							MPMix2 = this.setMixFromCurve(2, cp);

							MPMix1Percent = higherCP.PercentMix1;
							MPMix2Percent = higherCP.PercentMix2;
						}
						else
						{
							mix = this.setMixFromCurve(intakeNumber, higherCP);
							MPMix1 = MPMix2 = mix;
							MPMix1Percent=100.0;
							MPMix1 = this.setMixFromCurve(1,cp);
						}
						pigKgPerDay = higherCP.KgPerDay;
						piglettKgPerday = higherCP.KgPerDayPiglet;

						// no need to look for mix
					}
					else if(lowerCP == null)								//first curvepoint is a current curvepoint
					{
						// The pen is before the first point, so that point's values are used as
						// they are, with no extrapolation.
						if (theCurve.FeedingType == CURVE_FEEDING_TYPE.TWO_INTAKES)
						{
							MPMix1 = this.setMixFromCurve(1, cp);
							MPMix2 = this.setMixFromCurve(2, cp);

							MPMix1Percent = cp.PercentMix1;
							MPMix2Percent = cp.PercentMix2;
						}
						else
						{	
							mix = this.setMixFromCurve(intakeNumber, cp);
							MPMix1 = MPMix2 = mix;
							MPMix1Percent=100.0;
							MPMix1 = this.setMixFromCurve(1,cp);
						}

						pigKgPerDay = cp.KgPerDay;
						piglettKgPerday = cp.KgPerDayPiglet;
					}
					else if(cp == null)										//last curvepoint is a current curvepoint
					{
						// The walk ran out, so the pen is past the last point and the last point's
						// values are held.
						if (theCurve.FeedingType == CURVE_FEEDING_TYPE.TWO_INTAKES)
						{
							MPMix1 = this.setMixFromCurve(1, lowerCP);
							MPMix2 = this.setMixFromCurve(2, lowerCP);
							MPMix1Percent = lowerCP.PercentMix1;
							MPMix2Percent = lowerCP.PercentMix2;
						}
						else
						{
							mix = this.setMixFromCurve(intakeNumber, lowerCP);
							MPMix1 = MPMix2 = mix;
							MPMix1Percent = 100.0;
							MPMix1 = this.setMixFromCurve(1,lowerCP);
						}

						pigKgPerDay = lowerCP.KgPerDay;
						piglettKgPerday = lowerCP.KgPerDayPiglet;
					}
					else													//between now and last
					{
						m_log.logALineToFile("Between curve " + lowerCP.KgPerDay + " and " + cp.KgPerDay,false);
						if (theCurve.FeedingType == CURVE_FEEDING_TYPE.TWO_INTAKES)
						{
							// Mix 1's share moves linearly toward the next point, and mix 2's
							// share moves by the same amount the other way, so the pair keeps the
							// lower point's sum and cp.PercentMix2 is not read. kgPerDay holds
							// that shift in percentage points. Example: 30/70 on day 10 and 50 for
							// mix 1 on day 20 give 40/60 on day 15. Both mixes come from the lower
							// point.
							CurveMax1 = cp.PercentMix1-lowerCP.PercentMix1; 
							kgSlope = CurveMax1 / (cp.DayNo - lowerCP.DayNo);
							kgPerDay = kgSlope*(pen.Days-lowerCP.DayNo);
							MPMix1 = this.setMixFromCurve(1, lowerCP);
							MPMix2 = this.setMixFromCurve(2, lowerCP);
							MPMix1Percent = lowerCP.PercentMix1 + kgPerDay;
							MPMix2Percent = lowerCP.PercentMix2 - kgPerDay;
						}
						else
						{
							mix = this.setMixFromCurve(intakeNumber, lowerCP);
							// Two mixes are blended only when the lower point has a mix and its
							// mix for this intake differs from the upper point's; otherwise the
							// lower point's Mix1 is given alone at 100%.
							if (mix != null && setMixFromCurve(intakeNumber, cp) != null && setMixFromCurve(intakeNumber, lowerCP).MixId != setMixFromCurve(intakeNumber, cp).MixId)
							{
						
								// The lower mix fades out as the pen nears the next point.
								// Example: points on days 10 and 20 and a pen on day 14 give 60%
								// of the lower mix and 40% of the upper one.
								MPMix1Percent = ((cp.DayNo - pen.Days) * 100.0) / (cp.DayNo - lowerCP.DayNo);
								MPMix2Percent = ((pen.Days - lowerCP.DayNo) * 100.0) / (cp.DayNo - lowerCP.DayNo);
								
							
								MPMix1 = this.setMixFromCurve(1, lowerCP);
								MPMix2 = this.setMixFromCurve(1, cp);
							}
							else
							{
								MPMix1Percent=100.0;
								MPMix2Percent=0.0;
								
								MPMix1 = this.setMixFromCurve(1, lowerCP);
								MPMix2 = MPMix1;
							}
						}

						// Only reached after the walk stopped at a point strictly above the pen
						// with lowerCP strictly below it, so the span is never zero. Example: 1.2 kg
						// on day 10 and 2.0 kg on day 20 give 1.2 + 5 * 0.08 = 1.6 kg on day 15;
						// the piglet amount is interpolated the same way.
						kgSlope = (cp.KgPerDay - lowerCP.KgPerDay) / (cp.DayNo - lowerCP.DayNo);
						pigKgPerDay = lowerCP.KgPerDay + (pen.Days - lowerCP.DayNo) * kgSlope;
						kgSlope = (cp.KgPerDayPiglet - lowerCP.KgPerDayPiglet) / (cp.DayNo - lowerCP.DayNo);
						piglettKgPerday = lowerCP.KgPerDayPiglet + (pen.Days - lowerCP.DayNo) * kgSlope;
					}
				}
				//WEIGHT-REGULATION
				else if(theCurve.RegType == CURVE_REG_TYPE.WEIGHT)
				{
					// Same cases as the day-based curve, with Weight as the axis instead of DayNo.
					m_log.logALineToFile("Curve type: WEIGHT",false);
					if(higherCP != null)									// found curvepoint is a current curvepoint
					{	
						

						if (theCurve.FeedingType == CURVE_FEEDING_TYPE.TWO_INTAKES)
						{
							MPMix1 = this.setMixFromCurve(1, cp);
							MPMix2 = this.setMixFromCurve(2, cp);

							MPMix1Percent = higherCP.PercentMix1;
							MPMix2Percent = higherCP.PercentMix2;
						}
						else
						{
							mix = this.setMixFromCurve(intakeNumber, higherCP);
							MPMix1 = MPMix2 = mix;
							MPMix1Percent=100.0;
							MPMix1 = this.setMixFromCurve(1,cp);
						}
						pigKgPerDay = higherCP.KgPerDay;
						piglettKgPerday = higherCP.KgPerDayPiglet;

						// no need to look for mix
					}
					else if(lowerCP == null)								//first curvepoint is a current curvepoint
					{
						
						if (theCurve.FeedingType == CURVE_FEEDING_TYPE.TWO_INTAKES)
						{
							MPMix1 = this.setMixFromCurve(1, cp);
							MPMix2 = this.setMixFromCurve(2, cp);

							MPMix1Percent = cp.PercentMix1;
							MPMix2Percent = cp.PercentMix2;
						}
						else
						{
							mix = this.setMixFromCurve(intakeNumber, cp);
							MPMix1 = MPMix2 = mix;
							MPMix1Percent=100.0;
							MPMix1 = this.setMixFromCurve(1,cp);
						}

						pigKgPerDay = cp.KgPerDay;
						piglettKgPerday = cp.KgPerDayPiglet;
					}
					else if(cp == null)										//last curvepoint is a current curvepoint
					{
						if (theCurve.FeedingType == CURVE_FEEDING_TYPE.TWO_INTAKES)
						{
							MPMix1 = this.setMixFromCurve(1, lowerCP);
							MPMix2 = this.setMixFromCurve(2, lowerCP);
							MPMix1Percent = lowerCP.PercentMix1;
							MPMix2Percent = lowerCP.PercentMix2;
						}
						else
						{
							mix = this.setMixFromCurve(intakeNumber, lowerCP);
							MPMix1 = MPMix2 = mix;
							MPMix1Percent = 100.0;
							MPMix1 = this.setMixFromCurve(1,lowerCP);
						}

						pigKgPerDay = lowerCP.KgPerDay;
						piglettKgPerday=  lowerCP.KgPerDayPiglet;
					}
					else													//between now and last
					{
						m_log.logALineToFile("Between curve " + lowerCP.KgPerDay + " and " + cp.KgPerDay,false);
				
						if (theCurve.FeedingType == CURVE_FEEDING_TYPE.TWO_INTAKES)
						{
							CurveMax1 = cp.PercentMix1-lowerCP.PercentMix1; 
							kgSlope = CurveMax1 / (cp.Weight - lowerCP.Weight);
							kgPerDay = kgSlope*(pen.Weight-lowerCP.Weight);
							MPMix1 = this.setMixFromCurve(1, lowerCP);
							MPMix2 = this.setMixFromCurve(2, lowerCP);
							MPMix1Percent = lowerCP.PercentMix1 + kgPerDay;
							MPMix2Percent = lowerCP.PercentMix2 - kgPerDay;
						}
						else
						{
							mix = this.setMixFromCurve(intakeNumber, lowerCP);
							if (mix != null && setMixFromCurve(intakeNumber, cp) != null && setMixFromCurve(intakeNumber, lowerCP).MixId != setMixFromCurve(intakeNumber, cp).MixId)
							{
						
								MPMix1Percent = ((cp.Weight - pen.Weight) * 100) / (cp.Weight - lowerCP.Weight);
								MPMix2Percent = ((pen.Weight - lowerCP.Weight) * 100) / (cp.Weight - lowerCP.Weight);
								
							
								MPMix1 = this.setMixFromCurve(1, lowerCP);
								MPMix2 = this.setMixFromCurve(1, cp);
							}
							else
							{
								MPMix1Percent=100.0;
								MPMix2Percent=0.0;
								
								MPMix1 = this.setMixFromCurve(1, lowerCP);
								MPMix2 = MPMix1;
							}
						}

						kgSlope = (cp.KgPerDay - lowerCP.KgPerDay) / (cp.Weight - lowerCP.Weight);
						// starts at beginning curve POINT
						pigKgPerDay = lowerCP.KgPerDay + (pen.Weight - lowerCP.Weight)  * kgSlope;
						kgSlope = (cp.KgPerDayPiglet - lowerCP.KgPerDayPiglet) / (cp.Weight - lowerCP.Weight);
						piglettKgPerday = lowerCP.KgPerDayPiglet + (pen.Weight - lowerCP.Weight) * kgSlope;
					}
			
				}
				// if two intakes

				if (theCurve.FeedingType == CURVE_FEEDING_TYPE.TWO_INTAKES)
				{
					// checks that petcent dont be under the allowed value
					if (100.0 - MPMix1Percent < minMixDiff)
					{
						// A share below what the pump can mix is dropped to zero. Example with
						// minMixDiff 15: 92/8 becomes 100/0 and 10/90 becomes 0/100. Only
						// MPMix1Percent is tested, so this assumes the shares sum to 100. With
						// minMixDiff above 50 every split ends as 100/0 or 0/100, and at exactly
						// 50/50 the first test wins.
						MPMix1Percent = 100.0;
						MPMix2Percent = 0.0;
					}
					else if (MPMix1Percent < minMixDiff )
					{
						MPMix1Percent = 0.0;
						MPMix2Percent = 100.0;
					}

				}



			}
			else
			{
				Console.WriteLine("ERROR : NO Curve points specified for this curve");
			}
			
			// leaving critical execution
			ChangeThreadPriority_BC.Instance.leavingCriticalCalculation();
		}

		/// <summary>
		/// This method looks up the value for a specific curve Id at a givin point of the curve
		/// This point being determined by the current Pen and it's settings
		/// </summary>
		/// <param name="days">the day of the curve to look for</param>
		/// <param name="MPPercent1">the percent of mix 1 to output</param>
		/// <param name="MPPercent2">the percent of mix 2 to output</param>
		/// <param name="mixSiloId1">the mix id of mix1</param>
		/// <param name="mixSiloId2">the mix id of mix2</param>
		/// <param name="curveId">the id to search for in the system (look in Curve.cs)</param>
		/// <param name="weight">weight of the current animal getting fodder</param>
		/// <param name="minMixDiff">The minimum mixing in percentage points the intakes should mix</param>
		/// <remarks>
		/// called by pigCenter.cs
		/// </remarks>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void determineTheValueForCurvePoint(
			int days, double weight,
			out double MPPercent1, out double MPPercent2,
			out int mixSiloId1, out int mixSiloId2,
			int curveId,double minMixDiff)
		{
			// entering critical calculation
			ChangeThreadPriority_BC.Instance.enteringCriticalCalculation();

			// Outputs stay 0 when the curve is missing or has fewer than two points.
			int i = 1;
			mixSiloId1 = 0;
			mixSiloId2 = 0;
			MPPercent1 = 0.0;
			MPPercent2 = 0.0;

			CurvePoint cp;
		    CurvePoint lowerCP = null;
		    CurvePoint higherCP = null;
            Curve theCurve;
		    if (curveId == 0 ||
			        (theCurve = (Curve)CurveHolder.Instance.getCurve(curveId).EntityObject) == null)
			{
				ChangeThreadPriority_BC.Instance.leavingCriticalCalculation();
				m_log.logALineToFile("Curve " + curveId + " did not exist for the current pen",true);
				return;
			}

			

			if (theCurve.CurvePointHT.Count > 1)
			{
				while((cp = (CurvePoint)theCurve.CurvePointHT[i++]) != null)
				{
					// si on a trop depasse le jour 0
					// on quitte
					if (higherCP != null && cp.DayNo == 0)
					{
						cp = null;
						break;
					}

					if(theCurve.RegType == CURVE_REG_TYPE.DAYS)
					{
						if(cp.DayNo == days)
						{
							higherCP = cp;
							break;
						}

						if (lowerCP != null)
						{
							if(lowerCP.DayNo < days && cp.DayNo > days)
								break;
						}	
						else
						{

							if ( days < cp.DayNo)
								break;
						}
						lowerCP = cp;
					}
					else if(theCurve.RegType == CURVE_REG_TYPE.WEIGHT)
					{
						if(cp.Weight == weight)
						{
							higherCP = cp;
							break;
						}

						if (lowerCP != null)
						{
							if(lowerCP.Weight < weight && cp.Weight > weight)
								break;
						}	
						else
						{

							if ( weight < cp.Weight)
								break;
						}
						lowerCP = cp;
					}
				}

				//DAYS-REGULATION
				if(theCurve.RegType == CURVE_REG_TYPE.DAYS)
				{
					m_log.logALineToFile("Curve type: DAYES",false);
					if(higherCP != null)									// found curvepoint is a current curvepoint
					{	
						// On an exact point, before the first or past the last, only Mix1 is given
						// at 100% and mixSiloId2 stays 0.
						mixSiloId1 = higherCP.Mix1;
						mixSiloId2 = 0;
						MPPercent1=100.0;
						MPPercent2=0.0;
					}
					else if(lowerCP == null)								//first curvepoint is a current curvepoint
					{
						mixSiloId1 = cp.Mix1;
						mixSiloId2 = 0;
						MPPercent1=100.0;
						MPPercent2=0.0;

					}
					else if(cp == null)										//last curvepoint is a current curvepoint
					{
						mixSiloId1 = lowerCP.Mix1;
						mixSiloId2 = 0;
						MPPercent1=100.0;
						MPPercent2=0.0;
					}
					else													//between now and last
					{
						m_log.logALineToFile("Between curve " + lowerCP.KgPerDay + " and " + cp.KgPerDay,false);
						// Blends by Mix1 only, with the lower point's share falling linearly
						// toward the upper point. Example: points on days 10 and 20 and day 14
						// give 60/40.
						if (lowerCP.Mix1 != cp.Mix1)
						{
							MPPercent1 = (cp.DayNo - days) * 100 / (cp.DayNo - lowerCP.DayNo);
							MPPercent2 = (days - lowerCP.DayNo) * 100 / (cp.DayNo - lowerCP.DayNo);
						
							mixSiloId1 = lowerCP.Mix1;
							mixSiloId2 = cp.Mix1;

						}
						else
						{
							MPPercent1=100.0;
							MPPercent2=0.0;
						
							mixSiloId1 = lowerCP.Mix1;
							mixSiloId2 = mixSiloId1;
						}
					}
				}
				//WEIGHT-REGULATION
				else if(theCurve.RegType == CURVE_REG_TYPE.WEIGHT)
				{
					m_log.logALineToFile("Curve type: WEIGHT",false);
					if(higherCP != null)									// found curvepoint is a current curvepoint
					{	
						mixSiloId1 = higherCP.Mix1;
						mixSiloId2 = 0;
						MPPercent1=100.0;
						MPPercent2=0.0;

					
					}
					else if(lowerCP == null)								//first curvepoint is a current curvepoint
					{
						mixSiloId1 = cp.Mix1;
						mixSiloId2 = 0;
						MPPercent1=100.0;
						MPPercent2=0.0;

					}
					else if(cp == null)										//last curvepoint is a current curvepoint
					{
						mixSiloId1 = lowerCP.Mix1;
						mixSiloId2 = 0;
						MPPercent1=100.0;
						MPPercent2=0.0;
					}
					else													//between now and last
					{
						m_log.logALineToFile("Between curve " + lowerCP.KgPerDay + " and " + cp.KgPerDay,false);
				
						if (lowerCP.Mix1 != cp.Mix1)
						{
							MPPercent1 = (cp.Weight - weight) * 100 / (cp.Weight - lowerCP.Weight);
							MPPercent2 = (weight - lowerCP.Weight) * 100 / (cp.Weight - lowerCP.Weight);
						
							mixSiloId1 = lowerCP.Mix1;
							mixSiloId2 = cp.Mix1;

						}
						else
						{
							MPPercent1=100.0;
							MPPercent2=0.0;
						
							mixSiloId1 = lowerCP.Mix1;
							mixSiloId2 = mixSiloId1;

						}
					}
			
				}
				// if it is mix curve
				if (theCurve.FeedingType == CURVE_FEEDING_TYPE.MIX)
				{
					// checks that petcent dont be under the allowed value
					if (100.0 - MPPercent1 < minMixDiff)
					{
						// Here the minimum-share clamp applies only to MIX curves, with the same
						// thresholds as the pen overload.
						MPPercent1 = 100.0;
						MPPercent2 = 0.0;
					}
					else if (MPPercent1 < minMixDiff )
					{
						MPPercent1 = 0.0;
						MPPercent2 = 100.0;
					}

				}
			}
			else
			{
				Console.WriteLine("ERROR : NO Curve points specified for this curve");
			}

			// upon leaving
			// resummes thread priority
			ChangeThreadPriority_BC.Instance.leavingCriticalCalculation();
		}

		/// <summary>
		/// Gives the least share, in percentage points, that either intake may get on a two-intake
		/// curve, and 20 when the pipe, setting or rate is missing. Synchronized locks on this
		/// instance, so this and the other synchronized methods never run at once on the same
		/// object.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public double calcMinMixDiff(Pen pen,
										      Pipe prevPipe,
											  out Pipe currentPipe,
											  double prevMinMixDiff)
		{
			double minMixDiff = 20.0;
		    Curve theCurve = null;
		    Result locateResult = PipeHolder.Instance.locatePipe(pen.Id);
		    currentPipe = (locateResult.Succeed) ? (Pipe)locateResult.EntityObject : null;

			if (currentPipe != null)
			{
				// checks if current pipe is different from prevois pipe
				if (prevPipe == null || currentPipe.Id != prevPipe.Id)
				{
					// checks if current curve is for mix:
					theCurve = (Curve) CurveHolder.Instance.getCurve(pen.Curve_ID).EntityObject;
					if (theCurve != null)
					{
						// Only two-intake curves get a computed value; any other curve, or a
						// missing one, keeps 20.
						if (theCurve.FeedingType == CURVE_FEEDING_TYPE.TWO_INTAKES)
						{
						    SystemSettings theSystemSetting = null;
						    Result systemSettingResult = SystemSettingsHolder.Instance.getSystemSetting(
								LIQUID_SYSTEM_SETTINGS.MIN_FLOW_RATE_ANALOG_PUMP);
							if (systemSettingResult.Succeed)
							{
								theSystemSetting = (SystemSettings)systemSettingResult.EntityObject;
								
								// A zero or negative rate or setting would divide by zero or give
								// no usable share, so the default is kept.
								if (theSystemSetting.DoubleValue > 0 && currentPipe.FeedDistributionRate > 0)
								{
									// Smallest share the analog pump can deliver at this pipe's
									// rate. Example: a minimum flow of 3 and a distribution rate
									// of 20 give 15%. Both values must be in the same unit for
									// this to be a percentage.
									minMixDiff = ((theSystemSetting.DoubleValue * 100) / currentPipe.FeedDistributionRate);
							
									LogToFile.Instance.logALineToFile("Setting minMixDiff to " + minMixDiff + " %",true);
								}
								else
								{
									LogToFile.Instance.logALineToFile(
										"FeedDistributionRate OR LIQUID_SYSTEM_SETTINGS.MIN_FLOW_RATE_ANALOG_PUMP is 0...setting minMixDiff to 20 %",true);
									minMixDiff = 20.0;
								}
							}
							else
							{
								// Something wrong...use default 
								LogToFile.Instance.logALineToFile(
									"Pipe OR LIQUID_SYSTEM_SETTINGS.MIN_FLOW_RATE_ANALOG_PUMP is missing...setting minMixDiff to 20 %",true);
								minMixDiff = 20.0;
							}
						}
					}
				}
				else
				{
					// Same pipe as the last call, so the earlier value is reused without reading
					// the curve or the setting again. The caller must pass back the previous
					// currentPipe and result, and a changed setting is only seen once the pipe
					// changes.
					minMixDiff = prevMinMixDiff;
				}
			}
			else
			{
				// not found pipe...use default
				minMixDiff = 20.0;
			}

			return minMixDiff;
		}

		#endregion
		#region Private Methods

		/// <summary>
		/// for determin the mix value
		/// </summary>
		/// <param name="intakeNumber">a number identifieing the intake. Should be an enum</param>
		/// <param name="theCurvePoint">A CurvePoint object as an input to identify the curvepoint to pull the mix Id from</param>
		/// <returns>a MixesObject</returns>
		private Mixes setMixFromCurve(int intakeNumber, CurvePoint theCurvePoint)
		{
			Mixes retObject;

			// Intake numbers 1 to 4 pick Mix1 to Mix4 of the point; any other number gives null.
			switch(intakeNumber)
			{
				case 1:
					retObject = (Mixes)MixesHolder.Instance.getMixes(theCurvePoint.Mix1).EntityObject;
					break;
				case 2:
					retObject = (Mixes)MixesHolder.Instance.getMixes(theCurvePoint.Mix2).EntityObject;
					break;
				case 3:
					retObject = (Mixes)MixesHolder.Instance.getMixes(theCurvePoint.Mix3).EntityObject;
					break;
				case 4:
					retObject = (Mixes)MixesHolder.Instance.getMixes(theCurvePoint.Mix4).EntityObject;
					break;
				default:
					retObject = null;
					break;
			}

			return retObject;
		}

		/// <summary>
		/// This method calculates the average value for all analysis values in a batch...
		/// provided that the analysis values are set for each "subbatch"...
		/// </summary>
		/// <param name="mixesBatch">the mixes batch to caluate the average analysis values for...</param>
		/// <returns>recalculated batch</returns>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public Batch calcAverageAnalysisValuesForBatch(Batch mixesBatch)
		{
			// lock thread priority
			ChangeThreadPriority_BC.Instance.enteringCriticalCalculation();

		    double theNewValue1 = 0.0;
		    double theNewValue2 = 0.0;
		    double theNewValue3 = 0.0;
		    double theNewValue4 = 0.0;
		    double theNewValue5 = 0.0;
		    double theNewValue6 = 0.0;
		    double theNewValue7 = 0.0;
		    double theNewValue8 = 0.0;
		    double theNewValue9 = 0.0;
		    double theNewValue10 = 0.0;
		    double theNewValue11 = 0.0;
		    double theNewValue12 = 0.0;
		    double theNewTotalValue = 0.0;
			
			double prevValue1 = 0.0;
			double prevValue2 = 0.0;
			double prevValue3 = 0.0;
			double prevValue4 = 0.0;
			double prevValue5 = 0.0;
			double prevValue6 = 0.0;
			double prevValue7 = 0.0;
			double prevValue8 = 0.0;
			double prevValue9 = 0.0;
			double prevValue10 = 0.0;
			double prevValue11 = 0.0;
			double prevValue12 = 0.0;
			double prevTotalValue = 0.0;

			double prevAmount = 0.0;
			double newAmount = 0.0;

			// iterate through all batchconsistofs in mixesBatch...
		    BatchConsistOf theBatchConsistOf;
		    // Held over the whole walk so the table cannot change while it is being enumerated.
		    lock (mixesBatch.BatchConsistOfHT.SyncRoot)
		    {
		        IDictionaryEnumerator theIDE = mixesBatch.BatchConsistOfHT.GetEnumerator();
		        while (theIDE.MoveNext())
		        {
		            theBatchConsistOf = (BatchConsistOf) theIDE.Value;

		            Batch theCurrentBatch = (Batch)
		                                    BatchHolder.Instance.getBatchFromBatchHT(
		                                        theBatchConsistOf.FK_ComponentBatch_ID,
		                                        theBatchConsistOf.RemotePcId).EntityObject;
		            // Components with no positive amount, or whose batch is not found, are left
		            // out of both the values and the weights.
		            if (theBatchConsistOf.ComponentAmount > 0 && theCurrentBatch != null)
		            {
		                newAmount += theBatchConsistOf.ComponentAmount;

		                // Running weighted mean by component amount. Example: 100 at value 10,
		                // then 300 at value 20, gives 10 and then (10*100 + 20*300)/400 = 17.5.
		                // newAmount already includes the current amount, so the divisor is never
		                // zero, and the result does not depend on the order of components.
		                theNewValue1 =
		                    ((prevValue1*prevAmount) + (theCurrentBatch.Ana_v_1*theBatchConsistOf.ComponentAmount))/
		                    (newAmount);
		                prevValue1 = theNewValue1;

		                theNewValue2 =
		                    ((prevValue2*prevAmount) + (theCurrentBatch.Ana_v_2*theBatchConsistOf.ComponentAmount))/
		                    (newAmount);
		                prevValue2 = theNewValue2;

		                theNewValue3 =
		                    ((prevValue3*prevAmount) + (theCurrentBatch.Ana_v_3*theBatchConsistOf.ComponentAmount))/
		                    (newAmount);
		                prevValue3 = theNewValue3;

		                theNewValue4 =
		                    ((prevValue4*prevAmount) + (theCurrentBatch.Ana_v_4*theBatchConsistOf.ComponentAmount))/
		                    (newAmount);
		                prevValue4 = theNewValue4;

		                theNewValue5 =
		                    ((prevValue5*prevAmount) + (theCurrentBatch.Ana_v_5*theBatchConsistOf.ComponentAmount))/
		                    (newAmount);
		                prevValue5 = theNewValue5;

		                theNewValue6 =
		                    ((prevValue6*prevAmount) + (theCurrentBatch.Ana_v_6*theBatchConsistOf.ComponentAmount))/
		                    (newAmount);
		                prevValue6 = theNewValue6;

		                theNewValue7 =
		                    ((prevValue7*prevAmount) + (theCurrentBatch.Ana_v_7*theBatchConsistOf.ComponentAmount))/
		                    (newAmount);
		                prevValue7 = theNewValue7;

		                theNewValue8 =
		                    ((prevValue8*prevAmount) + (theCurrentBatch.Ana_v_8*theBatchConsistOf.ComponentAmount))/
		                    (newAmount);
		                prevValue8 = theNewValue8;

		                theNewValue9 =
		                    ((prevValue9*prevAmount) + (theCurrentBatch.Ana_v_9*theBatchConsistOf.ComponentAmount))/
		                    (newAmount);
		                prevValue9 = theNewValue9;

		                theNewValue10 =
		                    ((prevValue10*prevAmount) + (theCurrentBatch.Ana_v_10*theBatchConsistOf.ComponentAmount))/
		                    (newAmount);
		                prevValue10 = theNewValue10;

		                theNewValue11 =
		                    ((prevValue11*prevAmount) + (theCurrentBatch.Ana_v_11*theBatchConsistOf.ComponentAmount))/
		                    (newAmount);
		                prevValue11 = theNewValue11;

		                theNewValue12 =
		                    ((prevValue12*prevAmount) + (theCurrentBatch.Ana_v_12*theBatchConsistOf.ComponentAmount))/
		                    (newAmount);
		                prevValue12 = theNewValue12;

		                theNewTotalValue =
		                    ((prevTotalValue*prevAmount) + (theCurrentBatch.Price*theBatchConsistOf.ComponentAmount))/
		                    (newAmount);
		                prevTotalValue = theNewTotalValue;

		                prevAmount = newAmount;
		            }
		        }
		    }

		    // Averages are stored as absolute values; a batch with no usable component gets zeros.
		    mixesBatch.Ana_v_1 = Math.Abs(theNewValue1);
			mixesBatch.Ana_v_2 = Math.Abs(theNewValue2);
			mixesBatch.Ana_v_3 = Math.Abs(theNewValue3);
			mixesBatch.Ana_v_4 = Math.Abs(theNewValue4);
			mixesBatch.Ana_v_5 = Math.Abs(theNewValue5);
			mixesBatch.Ana_v_6 = Math.Abs(theNewValue6);
			mixesBatch.Ana_v_7 = Math.Abs(theNewValue7);
			mixesBatch.Ana_v_8 = Math.Abs(theNewValue8);
			mixesBatch.Ana_v_9 = Math.Abs(theNewValue9);
			mixesBatch.Ana_v_10 = Math.Abs(theNewValue10);
			mixesBatch.Ana_v_11 = Math.Abs(theNewValue11);
			mixesBatch.Ana_v_12 = Math.Abs(theNewValue12);
			mixesBatch.Price = Math.Abs(theNewTotalValue);

			// unlock priority
			ChangeThreadPriority_BC.Instance.leavingCriticalCalculation();

			// mixesBatch itself is changed in place; the caller gets a copy.
			return mixesBatch.clone();
		}
		#endregion
	}
}
