/*
 * Reports whether any component mixing valve is open by scanning a fixed block of logic IO ids
 * through the LogicalToPhysicalHolder singleton. A valve counts as open only when its logic IO is
 * mapped to a physical IO and its LogicState is 1. The waiting check retries this scan once after
 * a pause.
 */
using System;
using System.Data.SqlClient;
using Lanrarex.Ixvario.PDBServer;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessComponents {
    /// <summary>
    /// ESS Machine Mix intake functions
    /// </summary>
    public class MixIntake_BC {
        private static MixIntake_BC instance = null;
        private static Object syncInstance = new Object();
        public static MixIntake_BC Instance {
            get {
                lock (syncInstance) {
                    // The lock ensures concurrent first callers share one instance.
                    return instance ?? (instance = new MixIntake_BC());
                }

            }
        }

        private MixIntake_BC() {
            
        }

        /// <summary>
        ///  check that each of the component mixing valves are closed, checking once more after a wait.
        /// </summary>
        public bool checkAndWaitForComponentValvesAreClosed() {
            if (areValvesClosed()) return true;
            // Blocks the calling thread for 20 seconds before the single retry.
            System.Threading.Thread.Sleep(20000);
            if (areValvesClosed()) return true;
            return false;
        }

        public bool areValvesClosed() {
            int margerineLogicIOId = 22501;
            LogicIO monLogicIO = null;
            // Covers ids 22501 through 22599 and stops at the first open valve.
            for (int i = 0; i < 99; i++) {
                monLogicIO = getIOIfSet(margerineLogicIOId + i);
                if (monLogicIO != null && monLogicIO.LogicState == 1) {
                    return false;
                }

            }
            return true;
        }

        private LogicIO getIOIfSet(int logicIOId) {
            LogicIO monLogicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicIOId).EntityObject;
            // Unmapped ids (FK_PhysicIO_tID not above zero) return null, so they never count as
            // open.
            if (monLogicIO != null && monLogicIO.FK_PhysicIO_tID > 0)
                return monLogicIO;
            return null;
        }
    }
}
