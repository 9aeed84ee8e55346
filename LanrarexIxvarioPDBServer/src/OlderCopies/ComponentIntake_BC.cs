/*
 * Keeps a single lazily created instance that owns at most one intake-rate adjustment at a time,
 * so each start replaces whatever was running and each stop ends it.
 */
using Lanrarex.Ixvario.PDBServer.DataComponents;
using Lanrarex.Ixvario.PDBServer.Common;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.HardwareEntities;


namespace Lanrarex.Ixvario.PDBServer.BusinessComponents
{
    public class ComponentIntake_BC
    {
        private static ComponentIntake_BC instance;
        /// <summary>
        /// Null between a stop and the next start; non-null means an adjustment was started and not
        /// yet stopped.
        /// </summary>
        private AdjustIntakeRate m_adjustIntakeRate;

        public static ComponentIntake_BC Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ComponentIntake_BC();
                }
                return instance;
            }
        }

        private ComponentIntake_BC()
        {
        }

        public void startAdjustingIntakeRate(int scaleId, int componentId)
        {
            // Starting again while one runs stops the old adjustment first, so the two do not
            // overlap.
            if (m_adjustIntakeRate != null)
            {
                m_adjustIntakeRate.stopAdjustIntakeRate();
                m_adjustIntakeRate = null;
            }
            m_adjustIntakeRate = new AdjustIntakeRate(scaleId, componentId);
            m_adjustIntakeRate.startAdjustIntakeRate();
        }

        public void stopAdjustingIntakeRate(int scaleId, int componentId)
        {
            if (m_adjustIntakeRate != null)
            {
                m_adjustIntakeRate.stopAdjustIntakeRate();
                m_adjustIntakeRate = null;
            }
            else
            {
                // With nothing running, a stop only writes a log line and changes no state.
                LogToFile.Instance.logALineToFile("Nothing to stop.. :-(", true);
            }
        }
    }
}
