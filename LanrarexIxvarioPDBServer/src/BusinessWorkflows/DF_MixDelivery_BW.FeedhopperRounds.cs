/*
 * Works out how many disc rounds a feedhopper must turn to deliver an order's amount in kg, and
 * ends a program line. Both round calculations fetch feedhoppers from DF_FeedhopperHolder by mix
 * silo id and the program line's delivery plant. Each divides the wanted kilograms by the
 * kilograms per round and rounds to a whole count. A kilogram per round value that is not positive
 * throws a SetupErrorException with a hard alarm. The multiphase variant derives kilograms per
 * round from the analog speeds and splits the amount by each silo's percentage; the simple variant
 * uses the feedhopper's fixed AmountInKgPrRound on the whole amount.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class DF_MixDelivery_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver
    {

        private static DF_MixDelivery_BW instance = null;

        private static object instanceLock = new object();

        /// <summary>
        /// Calculates the amount of rounds a feedhopper must be run to deliver the amount in kg of feed wanted by the order
        /// </summary>
        /// <param name="activeLogOrder">The order with the amount</param>
        /// <param name="firstFeedhopperToStopId">Id of the feedhopper with the fastest discs (the first one to stop)</param>
        /// <returns>Amount of disc rounds to do for delivering</returns>
        private int calcFeedhopperRoundsForAmountMultiphase(LogOrder activeLogOrder,
                                                            out int firstFeedhopperToStopId,
                                                            int feedhopperOneAnalogSpeed,
                                                            int feedhopperTwoAnalogSpeed)
        {
            // Only when both silo ids are positive are two feedhoppers considered; otherwise
            // feedhopper one is used alone, and only its percentage counts.
            if (activeLogOrder.MixSiloId1 > 0 && activeLogOrder.MixSiloId2 > 0)
            {

                DF_Feedhopper fOne = (DF_Feedhopper)DF_FeedhopperHolder.Instance.getFeedhopper(activeLogOrder.MixSiloId1,m_programline.DeliveryPlantId).EntityObject;
                DF_Feedhopper fTwo = (DF_Feedhopper)DF_FeedhopperHolder.Instance.getFeedhopper(activeLogOrder.MixSiloId2, m_programline.DeliveryPlantId).EntityObject;
                // Kilograms per round depend on the analog speed passed in, so the same order
                // gives different round counts at different speeds.
                double aFeedhopperOneAmountInKgPrRound = fOne.getCalculatedAmountPrRound(feedhopperOneAnalogSpeed);
                double aFeedhopperTwoAmountInKgPrRound = fTwo.getCalculatedAmountPrRound(feedhopperTwoAnalogSpeed);
                int roundsToDO = 0;
                // Only one feedhopper's rounds are computed: the one with the larger
                // DiscCountToZeroPoint, with a tie going to feedhopper one. Its id is passed back
                // through the out parameter so the caller knows which one the count belongs to.
                if (fOne.DiscCountToZeroPoint >= fTwo.DiscCountToZeroPoint)
                {
                    if (aFeedhopperOneAmountInKgPrRound > 0)
                    {
                        // Example: Amount 1000, PercentOfMixSilo1 40 and 2.5 kg per round give
                        // 1000 * 40 / 100.0 / 2.5 = 160 rounds. Math.Round rounds midpoints to
                        // even, so 160.5 becomes 160.
                        roundsToDO = (int)Math.Round((activeLogOrder.Amount * activeLogOrder.PercentOfMixSilo1 / 100.0 / aFeedhopperOneAmountInKgPrRound), 0);
                    }
                    else
                    {
                        // A zero or negative rate would make the division meaningless, so it is
                        // reported as a setup error rather than computed.
                        throw new SetupErrorException("FeedhopperId : " + fOne.Id + "- AmountInKgPrRound == 0", HARD_ALARM_DESCRIPTION_ENUM.A_PHASE_NO_TIMEOUT);
                    }
                    firstFeedhopperToStopId = fOne.Id;
                }
                else
                {
                    if (aFeedhopperTwoAmountInKgPrRound > 0)
                    {
                        roundsToDO = (int)Math.Round((activeLogOrder.Amount * activeLogOrder.PercentOfMixSilo2 / 100.0 / aFeedhopperTwoAmountInKgPrRound), 0);
                    }
                    else
                    {
                        throw new SetupErrorException("FeedhopperId : " + fTwo.Id + "- AmountInKgPrRound == 0", HARD_ALARM_DESCRIPTION_ENUM.A_PHASE_NO_TIMEOUT);
                    }
                    firstFeedhopperToStopId = fTwo.Id;
                }
                return roundsToDO;
            }
            else
            {
                DF_Feedhopper fOne = (DF_Feedhopper)DF_FeedhopperHolder.Instance.getFeedhopper(activeLogOrder.MixSiloId1, m_programline.DeliveryPlantId).EntityObject;
                double aFeedhopperOneAmountInKgPrRound = fOne.getCalculatedAmountPrRound(feedhopperOneAnalogSpeed);
                int roundsToDO = 0;
                if (aFeedhopperOneAmountInKgPrRound > 0)
                {
                    roundsToDO = (int)Math.Round((activeLogOrder.Amount * activeLogOrder.PercentOfMixSilo1 / 100.0 / aFeedhopperOneAmountInKgPrRound), 0);
                }
                else
                {
                    throw new SetupErrorException("FeedhopperId : " + fOne.Id + "- AmountInKgPrRound == 0", HARD_ALARM_DESCRIPTION_ENUM.A_PHASE_NO_TIMEOUT);
                }
                // In the single silo case the out id is always feedhopper one.
                firstFeedhopperToStopId = fOne.Id;
                return roundsToDO;
            }
        }

        /// <summary>
        ///  Calculates the amount of rounds a feedhopper must be run to deliver the amount in kg of feed wanted by the order
        /// </summary>
        /// <param name="activeLogOrder">The order with the amount</param>
        /// <returns>Amount of disc rounds to do for delivering</returns>
        private int calcFeedhopperRoundsForAmount(LogOrder activeLogOrder)
        {
            DF_Feedhopper fOne = (DF_Feedhopper)DF_FeedhopperHolder.Instance.getFeedhopper(activeLogOrder.MixSiloId1, m_programline.DeliveryPlantId).EntityObject;

            int aFeedhopperOneAmountRounds;
            if (fOne.AmountInKgPrRound > 0)
            {
                // Example: Amount 500 at 4 kg per round gives 125 rounds; no percentage split or
                // speed is applied here.
                aFeedhopperOneAmountRounds = (int)Math.Round(activeLogOrder.Amount / fOne.AmountInKgPrRound, 0);
            }
            else
            {
                throw new SetupErrorException("FeedhopperId : " + fOne.Id + "- AmountInKgPrRound == 0", HARD_ALARM_DESCRIPTION_ENUM.A_PHASE_NO_TIMEOUT);
            }

            return aFeedhopperOneAmountRounds;
        }

        private void programLineDone()
        {
            // The persistent state is set to 3 before the interpreter is notified.
            PersistentProgramLineState = 3;
            // Inform the interpreter.
            ProgramInterpreter.Instance.programLineDone();
        }

    }
}
