/*
 * Gathers a snapshot of system status into a PDBSummary wrapped in a Result: local and program
 * clock times, the current operation message, the hard alarm, soft alarms, and up to five scales'
 * names and weights. A single lazily created instance serves all callers. getPDBSummary holds the
 * shared DatabaseLock while it reads the other holders, so code that locks the same object cannot
 * run in between. An unexpected scale id or any exception gives a failed Result with
 * OBJECT_DOES_NOT_EXIST and no summary.
 */
using System;

using Lanrarex.Ixvario.PDBServer.ServiceAgents;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// To hold PDB summary
    /// </summary>
    public class PDBSummaryHolder
    {
        /// <summary>
        /// Created on first access of Instance and never reset afterwards.
        /// </summary>
        private static PDBSummaryHolder instance;
        
        public static PDBSummaryHolder Instance
        {
            get
            {
                if (PDBSummaryHolder.instance == null)
                {
                    PDBSummaryHolder.instance = new PDBSummaryHolder();
                }

                return PDBSummaryHolder.instance;
            }
        }

        /// <summary>
        /// Private, so Instance is the only way to obtain an object.
        /// </summary>
        private PDBSummaryHolder()
        {  
        }

        /// <summary>
        /// Set to a fresh summary on every call, so a later call builds a new object instead of
        /// changing one already returned to a caller.
        /// </summary>
        private PDBSummary pDBSummary;

        /// <summary>
        /// Return PDB summary
        /// </summary>
        /// <returns></returns>
        public Result getPDBSummary()
        {
            // The clock, alarm and scale reads all happen inside one critical section shared with
            // any other code that locks DatabaseLock.Instance.
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();

                pDBSummary = new PDBSummary();

                try
                {
                    pDBSummary.LocalTime = Lanrarex.Ixvario.PDBServer.BusinessWorkflows.Clock.Instance.getTime();
                    pDBSummary.ProgramTime = ProgramClock.Instance.getTime();
                    pDBSummary.OperationMessage = ClientServiceAgent.Instance.M_operationMessage;

                    // The hard alarm is copied into the summary only when IsActive equals 0; any
                    // other value leaves HardAlarm null.
                    HardAlarm hardAlarm = (HardAlarm)AlarmHolder.Instance.getHardAlarm().EntityObject;

                    if ( hardAlarm.IsActive == 0 )
                    {
                        pDBSummary.HardAlarm = hardAlarm;
                    }
                    else
                    {
                        pDBSummary.HardAlarm = null;
                    }

                    pDBSummary.SoftAlarms = (System.Collections.Hashtable)
                                                AlarmHolder.Instance.getAllSoftAlarms().EntityObject;

                    System.Collections.Hashtable scaleList =
                     (System.Collections.Hashtable)ScaleHolder.Instance.
                             getAllScalesHT().EntityObject;

                    System.Collections.IDictionaryEnumerator enumerator =
                                scaleList.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        Scale scale = (Scale)enumerator.Value;

                        // Scale ids 1 to 5 map to array slots 0 to 4, and a null name is stored as
                        // an empty string. For example, Id 3 fills ScaleNames[2] and
                        // ScaleWeights[2]. Id 0 is skipped.
                        switch (scale.Id)
                        {
                            case 0:
                                break;
                            case 1:
                                pDBSummary.ScaleNames[0] = ( scale.Name != null ) ?
                                                                scale.Name : "";

                                pDBSummary.ScaleWeights[0] = scale.ActualContentKg;

                                break;
                            case 2:
                                pDBSummary.ScaleNames[1] = ( scale.Name != null ) ?
                                                                scale.Name : "";

                                pDBSummary.ScaleWeights[1] = scale.ActualContentKg;

                                break;
                            case 3:
                                pDBSummary.ScaleNames[2] = ( scale.Name != null ) ?
                                                                scale.Name : "";

                                pDBSummary.ScaleWeights[2] = scale.ActualContentKg;

                                break;
                            case 4:
                                pDBSummary.ScaleNames[3] = ( scale.Name != null ) ?
                                                                scale.Name : "";

                                pDBSummary.ScaleWeights[3] = scale.ActualContentKg;

                                break;
                            case 5:
                                pDBSummary.ScaleNames[4] = ( scale.Name != null ) ?
                                                                scale.Name : "";

                                pDBSummary.ScaleWeights[4] = scale.ActualContentKg;

                                break;
                            // Any id outside 0 to 5 fails the whole call and discards scales
                            // already copied. Hashtable order is not defined, so how many scales
                            // were copied first varies.
                            default:
                                result.setResult(false, null);

                                result.ErrorCode = ERROR_CODE.OBJECT_DOES_NOT_EXIST;

                                return result;
                        }                    
                    }
                }
                catch (Exception)
                {
                    // An exception thrown while reading the holders or casting their EntityObject
                    // is reported the same way as an unknown scale id.
                    result.setResult(false, null);

                    result.ErrorCode = ERROR_CODE.OBJECT_DOES_NOT_EXIST;

                    return result;
                }

                // Reached only when every scale id was between 0 and 5. Slots for ids that are not
                // present keep whatever PDBSummary initialised them to.
                result.setResult(true, pDBSummary);

                return result;
            }
        }
    }
}
