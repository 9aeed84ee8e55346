using System;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// The feed a strategy line still has to give the pens fromPen..toPen. For each pen the
    /// daily quantity of the mix is reduced by the part already given (PercentOfMaxDailyQuantity)
    /// and limited to MaxDistInPercentOfDailyQuan of the day. Unless simpleCheck is set, a pen
    /// owed less than one portion (PortionQuanInPercentOfDailyQuan of the day) is not counted.
    /// The strategy is finished when no pen is owed anything.
    /// </summary>
    public class StrategySharedFunctions_BW
    {
        private volatile bool m_shouldBeRunning = true;

        private delegate double DailyQuantity(Pen pen);

        public void resumeExecuting()
        {
            m_shouldBeRunning = true;
        }

        public void stopExecuting()
        {
            m_shouldBeRunning = false;
        }

        public void reset()
        {
            m_shouldBeRunning = false;
        }

        private double calculate(int fromPen, int toPen, int portionPercent, int maxDistPercent, bool simpleCheck,
            DailyQuantity dailyQuantity, out bool programFinished)
        {
            double total = 0;
            programFinished = true;
            for (int penId = fromPen; penId <= toPen; penId++)
            {
                if (!m_shouldBeRunning)
                {
                    throw new StopProgramLineException("Strategy stopped");
                }
                Result r = PenHolder.Instance.getPen(penId);
                if (!r.Succeed || r.EntityObject == null)
                {
                    continue;
                }
                Pen pen = (Pen)r.EntityObject;
                double daily = dailyQuantity(pen);
                double owed = daily * (100.0 - pen.PercentOfMaxDailyQuantity) / 100.0;
                if (daily <= 0 || owed <= 0)
                {
                    continue;
                }
                programFinished = false;
                if (!simpleCheck && owed < daily * portionPercent / 100.0)
                {
                    continue;
                }
                total += Math.Min(owed, daily * maxDistPercent / 100.0);
            }
            LogToFile.Instance.logALineToFile("Strategy pens " + fromPen + "-" + toPen + ": " + total + " kg owed, finished " + programFinished, true);
            return total;
        }

        /// <summary>
        /// One mix for all pens; a pen fed another mix counts nothing.
        /// </summary>
        public double calculateTotalAmountForPens(int fromPen, int toPen, int intakeDistNo, int mix, int portionPercent,
            int maxDistPercent, bool simpleCheck, out bool programFinished)
        {
            return calculate(fromPen, toPen, portionPercent, maxDistPercent, simpleCheck,
                delegate(Pen pen) { return MixFunctions.Instance.calcPenAmountInKg(pen, intakeDistNo, mix); }, out programFinished);
        }

        /// <summary>
        /// Each pen its own mixture.
        /// </summary>
        public double MPcalculateTotalAmountForPens(int fromPen, int toPen, int portionPercent, int maxDistPercent,
            bool simpleCheck, out bool programFinished)
        {
            return calculate(fromPen, toPen, portionPercent, maxDistPercent, simpleCheck,
                delegate(Pen pen) { return MixFunctions.Instance.calcPenAmountInKg(pen, 0, pen.Mixture); }, out programFinished);
        }

        /// <summary>
        /// The defined multiproduct quantity of each pen.
        /// </summary>
        public double DPcalculateTotalAmountForPens(int fromPen, int toPen, int intakeDistNo, int mix, int portionPercent,
            int maxDistPercent, bool simpleCheck, out bool programFinished)
        {
            return calculate(fromPen, toPen, portionPercent, maxDistPercent, simpleCheck,
                delegate(Pen pen) { return MixFunctions.Instance.DPCalcTotalPenAmountInKg(pen.Id, pen.Id, intakeDistNo, 100.0); }, out programFinished);
        }
    }
}
