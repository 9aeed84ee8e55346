/*
 * Loads every data list for one time window into a single FDBContainer and reports the outcome
 * through its Success flag instead of throwing. A single shared instance hands the window, as
 * DateTime ticks, to each loader of one FDBLoadStatements object in turn, and a static lock lets
 * only one such load run at a time. If any loader throws, the lists read so far are dropped and an
 * empty container with Success false is returned.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public class FDBCallHandler
    {
        private static FDBCallHandler instance;
        /// <summary>
        /// The one loader object used by every call; the lock in getAllFDBObjects keeps calls from
        /// using it at the same time.
        /// </summary>
        private FDBLoadStatements fdbLoadStatement = new FDBLoadStatements();
        private static object callLock = new object();

        private FDBCallHandler()
        {
        }

        public static FDBCallHandler Instance
        {
            get
            {
                // Created on the first read of Instance.
                if (instance == null)
                {
                    instance = new FDBCallHandler();
                }
                return instance;
            }
        }

        public FDBContainer getAllFDBObjects(DateTime fromDate, DateTime toDate)
        {
            // One call at a time: every load takes FDBConnection's one connection, which each
            // access closes and reopens.
            lock (callLock)
            try
            {
                FDBContainer fdbContainer = new FDBContainer(fromDate, toDate);

                // A tick is 100 ns, so a one-day window spans 864,000,000,000 ticks between
                // dFromDate and dToDate.
                long dFromDate = fromDate.Ticks;
                long dToDate = toDate.Ticks;

                fdbContainer.BatchList = fdbLoadStatement.loadBatches(dFromDate, dToDate);
                fdbContainer.BatchConsistOfList = fdbLoadStatement.loadBatchConsistOfs(dFromDate, dToDate);
                fdbContainer.ComponentList = fdbLoadStatement.loadComponents(dFromDate, dToDate);
                fdbContainer.LogBatchList = fdbLoadStatement.loadLogBatches(dFromDate, dToDate);
                fdbContainer.MixesConsistOfList = fdbLoadStatement.loadMixesConsistOfs(dFromDate, dToDate);
                fdbContainer.MixesList = fdbLoadStatement.loadMixes(dFromDate, dToDate);
                fdbContainer.PenList = fdbLoadStatement.loadPens(dFromDate, dToDate);
                fdbContainer.PenLogList = fdbLoadStatement.loadPenLogs(dFromDate, dToDate);
                fdbContainer.SectionList = fdbLoadStatement.loadSections(dFromDate, dToDate);
                fdbContainer.SowList = fdbLoadStatement.loadSows(dFromDate, dToDate);
                fdbContainer.SectionValues = fdbLoadStatement.loadSectionValues(dFromDate, dToDate);
                fdbContainer.ScaleValues = fdbLoadStatement.loadScaleValues(dFromDate, dToDate);
                // Scales take no window, so all scales are loaded whatever the dates.
                fdbContainer.Scales = fdbLoadStatement.loadScales();

                // Reached only after all thirteen loads have returned.
                fdbContainer.Success = true;
                return fdbContainer;
            }
            catch (Exception)
            {
                // Built with the parameterless constructor, so it keeps neither the window nor any
                // list loaded before the failure; callers must check Success before reading lists.
                FDBContainer fdbContainer = new FDBContainer();
                fdbContainer.Success = false;
                return fdbContainer;
            }
        }
    }
}
