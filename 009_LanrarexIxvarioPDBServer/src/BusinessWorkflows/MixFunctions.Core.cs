using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class MixFunctions
    {
        private static readonly MixFunctions instance = new MixFunctions();
        private LogToFile m_log = LogToFile.Instance;

        private MixFunctions()
        {
        }

        public static MixFunctions Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Per-animal amounts for a pen. A pen without curve (combo pen) gets its fixed quantity;
        /// a curve pen gets the curve values, looked up at the pen's point when none are given.
        /// </summary>
        public void setPigAndSowQuantity(Curve curve, Pen pen, double pigCurveValue, double sowCurveValue, out double pigAmount, out double sowAmount)
        {
            if (curve == null)
            {
                pigAmount = pen.FixedQuantity;
                sowAmount = pen.FixedQuantity;
                return;
            }
            if (pigCurveValue == 0.0 && sowCurveValue == 0.0)
            {
                Mixes mix, mix1, mix2;
                double percent1, percent2;
                determineTheValueForCurvePoint(pen, out mix, out percent1, out percent2, out mix1, out mix2, 0, curve.Id, out pigCurveValue, out sowCurveValue, 0.0);
            }
            pigAmount = pigCurveValue;
            sowAmount = sowCurveValue;
        }

        /// <summary>
        /// Raises ('+') or lowers ('-') the pen's amount by its deviation percent.
        /// </summary>
        private double updatePenQuantityAccordingToPenDeviation(Pen pen, double amount)
        {
            if (pen.DeviationPercent <= 0)
                return amount;
            if (pen.Deviation == '+')
                return amount * (100.0 + pen.DeviationPercent) / 100.0;
            if (pen.Deviation == '-')
                return amount * (100.0 - pen.DeviationPercent) / 100.0;
            return amount;
        }

        /// <summary>
        /// The mix's components scaled to intakeAmount out of mixTotal. Returns the grain
        /// components' parts by component id; total is the mix's own total, totalOfParts the sum
        /// of the scaled parts of all components (grain, water and others).
        /// </summary>
        private Hashtable getMixComponentParts(out double total, out double totalOfParts, Mixes mix, double mixTotal, double intakeAmount)
        {
            Hashtable grainHT = new Hashtable();
            total = 0;
            totalOfParts = 0;
            foreach (DictionaryEntry de in mix.MixesConsistOfHT)
            {
                MixesConsistOf mc = (MixesConsistOf)de.Value;
                double part = mc.ComponentAmount / mixTotal * intakeAmount;
                total += mc.ComponentAmount;
                totalOfParts += part;
                Component comp = (Component)ComponentHolder.Instance.getComponent(mc.FK_Component_ID).EntityObject;
                if (comp != null && comp.ComponentType == COMPONENT_TYPE.GRAIN)
                    grainHT[mc.FK_Component_ID] = part;
                m_log.logALineToFile("Component :" + mc.FK_Component_ID + ", amount:" + part, true);
            }
            return grainHT;
        }

        /// <summary>
        /// Each grain component of the mix as a percent of total, by component id.
        /// </summary>
        private Hashtable getMixPercentsOfGrainComponents(double total, Mixes mix)
        {
            Hashtable returnHT = new Hashtable();
            foreach (DictionaryEntry de in mix.MixesConsistOfHT)
            {
                MixesConsistOf mc = (MixesConsistOf)de.Value;
                Component comp = (Component)ComponentHolder.Instance.getComponent(mc.FK_Component_ID).EntityObject;
                if (comp != null && comp.ComponentType == COMPONENT_TYPE.GRAIN)
                {
                    returnHT[mc.FK_Component_ID] = mc.ComponentAmount / total * 100.0;
                    m_log.logALineToFile("Component :" + mc.FK_Component_ID + ", px:" + returnHT[mc.FK_Component_ID], true);
                }
            }
            return returnHT;
        }
    }
}
