/*
 * Keeps this process controller's mixsilos in memory in one lazily created singleton. They are
 * loaded at start-up together with the batches lying in each silo; the class then serves lookups,
 * views of their logic and physical IO, and changes to them. Most public operations take
 * DatabaseLock.Instance first, and the table reads in updateMixsilo, getMixsilo and getAllMixsilo
 * then lock the Hashtable's SyncRoot, always in that order. A change works on a clone and hands
 * it, with related log rows, to an InsertStatements or UpdateStatements call. It then walks the
 * returned RelatedTable entries by table name and pushes each object into its holder, while
 * replaceMixsilo copies the mixsilo onto the stored instance and refreshes the GUI. Draws from a
 * mixsilo consume its batches starting at index 0 of the list sorted by the Batch comparer,
 * writing usage log batches, section totals and a virtual component batch that describes what left
 * the silo.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public class MP_MixsiloHolder
    {
        /// <summary>
        /// Built on the first Instance access and kept for the life of the process; lockObj guards
        /// only this creation check.
        /// </summary>
        private static MP_MixsiloHolder instance = null;
        private static object lockObj = new object();

        /// <summary>
        /// Only loadMixsilos assigns this table; the lookups below index it by MixsiloId, and
        /// loadMixsilos also indexes it by batch.SiloId - 100. The other methods only look entries
        /// up and copy new values onto them, so a reference obtained from getMixsilo keeps seeing
        /// later changes.
        /// </summary>
        private System.Collections.Hashtable m_mixsilosHT = new Hashtable();

        /// <summary>
        /// lock to avoid problems with concurrent register drop into the same mixsilo
        /// </summary>
        private object m_regMixTransferCompletedLock = new object();

        /// <summary>
        /// Private so the only holder is the one built through Instance.
        /// </summary>
        private MP_MixsiloHolder()
        {
        }


        /// <summary>
        /// The lock is taken on every access, not only the first, so two threads racing on first
        /// use cannot build two holders.
        /// </summary>
        public static MP_MixsiloHolder Instance
        {
            get
            {
                lock(lockObj)
                {
                    if (instance == null)
                    {
                        instance = new MP_MixsiloHolder();
                    }
                    return instance;
                }
            }
		}

        // This is called once by Central as to load all MP-mixsilo - objects
        // when the program starts up.
		public bool loadMixsilos() 
		{
			// Any exception makes this return false, including a batch whose SiloId - 100 matches
			// no stored mixsilo, because the null cast then fails on mixsilo.Id. The table is
			// assigned before the batch loop, so after such a failure it holds the freshly loaded
			// mixsilos with only part of their batch lists filled.
			try
			{
				// Replaces the whole table, so objects handed out from a previous table are no
				// longer what getMixsilo returns.
				m_mixsilosHT = new LoadStatements().loadAllMixsilos();

                //Add Batches to mixsilos
                MP_Mixsilo mixsilo;
                Batch batch;
                // Batch doubles as the IComparer that orders a silo's batches; every list here is
                // sorted with it so that index 0 is the batch the draw methods consume first.
                IComparer batchCompare = new Batch();

                // Walks every batch BatchHolder knows, not just mixsilo ones, and picks the
                // mixsilo batches by their SiloId.
                Hashtable batches = (Hashtable)BatchHolder.Instance.getAllBatchesHT().EntityObject;
                IDictionaryEnumerator batchEnum = batches.GetEnumerator();
                while(batchEnum.MoveNext())
                {
                    batch = (Batch)batchEnum.Value;

                    // SiloId values above 100 registered by this PC are treated as mixsilo batches
                    // and mapped to the table key SiloId - 100; for example, SiloId 103 with
                    // RemotePcId equal to this machine goes to the mixsilo at key 3.
                    if(batch.SiloId > 100 && batch.RemotePcId == ProcessControllerHolder.Instance.ThisMachine.Id)
                    {
                        mixsilo = (MP_Mixsilo)m_mixsilosHT[batch.SiloId - 100];

                        // A batch with an active log-batch record goes into both lists: BatchAL is
                        // the list the draw methods consume, while AllBatchesAL also keeps batches
                        // that are no longer active on the silo.
                        bool batchIsActive = LogBatchHolder.Instance.ifBatchIsActive(mixsilo.Id, batch.BatchNo);
                        if(batchIsActive)
                        {
                            mixsilo.BatchAL.Add(batch);
                            mixsilo.AllBatchesAL.Add(batch);
                        }
                        // This check is independent of the one above: a batch not ActiveOnSilo is
                        // given its full Amount as SumKg and added to AllBatchesAL whatever the
                        // active check decided.
                        if(!batch.ActiveOnSilo)
                        {
                           batch.SumKg = batch.Amount;
                           mixsilo.AllBatchesAL.Add(batch);
                        }
                    }
                }
                // Sorting after all adds restores comparer order in both lists of every mixsilo,
                // which the index-0 logic of the draw loops depends on.
                IDictionaryEnumerator mixsiloEnum = m_mixsilosHT.GetEnumerator();
                while(mixsiloEnum.MoveNext())
                {
                    mixsilo = (MP_Mixsilo)mixsiloEnum.Value;
                    mixsilo.BatchAL.Sort(batchCompare);
                    mixsilo.AllBatchesAL.Sort(batchCompare);
                }

				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Applies a mixsilo edited elsewhere, passed in inResult.EntityObject. It writes the
		/// mixsilo through UpdateStatements, copies the written values onto the instance in the
		/// table, refreshes the GUI and, when the name changed, refreshes the state of the
		/// mixsilo's logic IOs. The caller's batch lists are never taken over; the stored lists
		/// stay. Returns inResult itself, set to the stored instance on success, or to false with
		/// PC_NOT_FOUND or CENTER_INTERNAL_ERROR.
		/// </summary>
		public Result updateMixsilo(Result inResult)
        {
            lock(DatabaseLock.Instance)
            {
                MP_Mixsilo origMixsilo = null;
                MP_Mixsilo newMixsilo = (MP_Mixsilo)inResult.EntityObject;
                bool changedName = false;

                // Only the table read holds SyncRoot; the rest of the update is serialized by
                // DatabaseLock, which replaceMixsilo and the register methods also hold.
                lock(m_mixsilosHT.SyncRoot)
                {
                    origMixsilo = (MP_Mixsilo)m_mixsilosHT[newMixsilo.MixsiloId];
                }
                // An unknown MixsiloId is reported as PC_NOT_FOUND before anything is written.
                if(origMixsilo == null)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.PC_NOT_FOUND;
                    return inResult;
                }
                try
                {
                    // This is a diagnostic only: when the incoming object would shrink a batch
                    // list down to zero entries, the call chain is written to the dryfeed log.
                    // Nothing is blocked, and the stored lists are kept further down anyway.
                    if(newMixsilo.BatchAL.Count < origMixsilo.BatchAL.Count ||
                        newMixsilo.AllBatchesAL.Count < origMixsilo.AllBatchesAL.Count)
                    {
                        if(newMixsilo.BatchAL.Count == 0 || newMixsilo.AllBatchesAL.Count == 0)
                        {
                            try
                            {
                                LogToFile.Instance.dryfeedLogALineToFile("*** ERROR ****");
                                LogToFile.Instance.dryfeedLogALineToFile("Last batch removed from mixsilo.");
                                LogToFile.Instance.dryfeedLogALineToFile("Lanrarex.Ixvario.PDBServer.BusinessEntities.MP_MixsiloHolder.updateMixsilo");
                                // Frames 1 to 20 are the callers, frame 0 being this method;
                                // GetFrame returns null past the bottom of the stack, which ends
                                // the loop early. Any failure while logging is swallowed, so the
                                // update still goes ahead.
                                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
                                for(int i=1;i<=20;i++)
                                {
                                    System.Diagnostics.StackFrame stackFrame = stackTrace.GetFrame(i);
                                    if(stackFrame == null)
                                    {
                                        break;
                                    }
                                    System.Reflection.MethodBase methodBase = stackFrame.GetMethod();
                                    LogToFile.Instance.dryfeedLogALineToFile(methodBase.ReflectedType.FullName + "." + methodBase.Name);
                                }
                            }
                            catch(Exception)
                            {
                            }
                        }
                    }

                    // Decided before the write; the IO refresh that depends on it runs only after
                    // the write and the copy have gone through.
                    if(newMixsilo.Name != origMixsilo.Name)
                    {
                        changedName = true;
                    }
                    //property MixsiloId on panel and batchAL is not sent to Center what-so-ever
                    newMixsilo = new UpdateStatements().updateMixsilo(newMixsilo);
                    newMixsilo.BatchAL = origMixsilo.BatchAL;
                    newMixsilo.AllBatchesAL = origMixsilo.AllBatchesAL;

                    // Copies onto the stored instance rather than swapping it, so anyone holding a
                    // reference from getMixsilo, including the GUI call below, sees the change.
                    // The helper is given "Id" here, whereas replaceMixsilo gives "MixsiloId".
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(
                        newMixsilo, origMixsilo, "Id");

                    //update GUI
                    GuiHelperComponent.Instance.updateMixsilo(origMixsilo);

                    // The mixsilo's logic IOs are refreshed one by one: each logic id is a fixed
                    // offset plus MixsiloId, resolved to its LogicIO, then to its PhysicIO through
                    // FK_PhysicIO_tID, and passed to updateLogicPhysicIOState. Any exception in
                    // this refresh lands in the catch below as CENTER_INTERNAL_ERROR, even though
                    // the database write and the copy onto the stored instance have already
                    // happened.
                    if(changedName)
                    {
                        LogicIO logicIO = null;
                        PhysicIO physicIO = null;
                        // L1 plants refresh three IOs, at offsets 24500, 24400 and 24300; for
                        // example, MixsiloId 3 gives logic ids 24503, 24403 and 24303. These calls
                        // pass no mixsilo id or name.
                        if(ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.L1)
                        {
                            int logicId;

                            logicId = 24500 + origMixsilo.MixsiloId;
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicId).EntityObject;
                            physicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(physicIO, logicIO, true);
                            logicId = 24400 + origMixsilo.MixsiloId;
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicId).EntityObject;
                            physicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(physicIO, logicIO, true);
                            logicId = 24300 + origMixsilo.MixsiloId;
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicId).EntityObject;
                            physicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(physicIO, logicIO, true);
                        }
                        else if(ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.DRYFEED)
                        {
                            // Dryfeed plants refresh thirteen IOs and pass the mixsilo id and its
                            // new name with each; for example, MixsiloId 3 gives 15003, 15203 and
                            // so on up to 22403. Most of these offsets are also the per-mixsilo
                            // rows built by df_viewAllMixsiloLogicPhysicIO. Other plant types
                            // refresh nothing.
                            int logicId;
                            logicId = 15000 + origMixsilo.MixsiloId;
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicId).EntityObject;
                            physicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(physicIO, logicIO, true, origMixsilo.MixsiloId, origMixsilo.Name);
                            logicId = 15200 + origMixsilo.MixsiloId;
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicId).EntityObject;
                            physicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(physicIO, logicIO, true, origMixsilo.MixsiloId, origMixsilo.Name);
                            logicId = 15400 + origMixsilo.MixsiloId;
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicId).EntityObject;
                            physicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(physicIO, logicIO, true, origMixsilo.MixsiloId, origMixsilo.Name);

                            logicId = 15500 + origMixsilo.MixsiloId;
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicId).EntityObject;
                            physicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(physicIO, logicIO, true, origMixsilo.MixsiloId, origMixsilo.Name);
                            logicId = 15600 + origMixsilo.MixsiloId;
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicId).EntityObject;
                            physicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(physicIO, logicIO, true, origMixsilo.MixsiloId, origMixsilo.Name);
                            logicId = 15700 + origMixsilo.MixsiloId;
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicId).EntityObject;
                            physicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(physicIO, logicIO, true, origMixsilo.MixsiloId, origMixsilo.Name);

                            logicId = 22300 + origMixsilo.MixsiloId;
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicId).EntityObject;
                            physicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(physicIO, logicIO, true, origMixsilo.MixsiloId, origMixsilo.Name);

                            logicId = 25000 + origMixsilo.MixsiloId;
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicId).EntityObject;
                            physicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(physicIO, logicIO, true, origMixsilo.MixsiloId, origMixsilo.Name);
                            logicId = 25100 + origMixsilo.MixsiloId;
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicId).EntityObject;
                            physicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(physicIO, logicIO, true, origMixsilo.MixsiloId, origMixsilo.Name);
                            logicId = 25200 + origMixsilo.MixsiloId;
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicId).EntityObject;
                            physicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(physicIO, logicIO, true, origMixsilo.MixsiloId, origMixsilo.Name);
                            logicId = 25300 + origMixsilo.MixsiloId;
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicId).EntityObject;
                            physicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(physicIO, logicIO, true, origMixsilo.MixsiloId, origMixsilo.Name);
                            logicId = 25600 + origMixsilo.MixsiloId;
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicId).EntityObject;
                            physicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(physicIO, logicIO, true, origMixsilo.MixsiloId, origMixsilo.Name);

                            logicId = 22400 + origMixsilo.MixsiloId;
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(logicId).EntityObject;
                            physicIO = (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;
                            LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(physicIO, logicIO, true, origMixsilo.MixsiloId, origMixsilo.Name);
                        }
                    }
                }
                catch(Exception)
                {
                    // Failures from the write, the copy, the GUI call or the IO refresh all end
                    // here with no entity on inResult; changes already made are not undone.
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.CENTER_INTERNAL_ERROR;
                    return inResult;
                }
			
                // The stored instance is returned, not the object from the write, so callers keep
                // working with the live table entry.
                inResult.setResult(true, origMixsilo);
                return inResult;
            }
        }

		/// <summary>
		/// Returns the live table entry itself, not a copy, so callers that change it must clone it
		/// first, as the register methods do. For an unknown id the Result is returned as
		/// constructed, without setResult, and the register methods cast and clone its EntityObject
		/// straight away.
		/// </summary>
		public Result getMixsilo(int mixsiloId) 
		{
            Result result = new Result();

            // Taken before SyncRoot, the same order as in updateMixsilo and getAllMixsilo. C#
            // locks are reentrant, so the register methods can call this while already holding
            // DatabaseLock.
            lock(DatabaseLock.Instance)
            {
                lock(m_mixsilosHT.SyncRoot)
                {
                    if(m_mixsilosHT[mixsiloId] != null)
                    {
                        result.setResult(true, (MP_Mixsilo)m_mixsilosHT[mixsiloId]);
                    }
                }
                return result;
            }
		}

		/// <summary>
		/// Lists the stored mixsilos with MixsiloId above 0, in Hashtable enumeration order, which
		/// is unspecified. The list holds the live instances, and it succeeds even when the table
		/// is empty.
		/// </summary>
		public Result getAllMixsilo()  
		{
            Result result = new Result();
            MP_MixsiloList_Adv list = new MP_MixsiloList_Adv();

            lock(DatabaseLock.Instance)
            {
                lock(m_mixsilosHT.SyncRoot)
                {
                    foreach(MP_Mixsilo mixsilo in m_mixsilosHT.Values)
                    {
                        // Mixsilos with ID = 0 is not real  mixsilos, which means
                        // that we shouldn't return them.
                        if(mixsilo.MixsiloId > 0)
                        {
                            list.Add(mixsilo);
                        }
                    }
                }
            }
            // Set after both locks are released; the list itself is new, so later table changes do
            // not alter which mixsilos it contains.
            result.setResult(true, list);
            return result;
        }

		/// <summary>
		/// Copies a new version of a mixsilo onto the stored instance with the same MixsiloId and
		/// refreshes the GUI, with no database write; the register methods call it after their own
		/// writes. With keepOldBatchArraylists true, the stored BatchAL and AllBatchesAL are kept
		/// by first assigning them to newMixsilo; with false, the incoming lists replace them.
		/// Returns false only when no mixsilo with that id is stored.
		/// </summary>
		public bool replaceMixsilo(MP_Mixsilo newMixsilo, bool keepOldBatchArraylists) 
		{
            lock(DatabaseLock.Instance)
            {
                // Read without SyncRoot; DatabaseLock, taken just above, is what serializes this
                // against the other writers.
                MP_Mixsilo origMixsilo = (MP_Mixsilo)m_mixsilosHT[newMixsilo.MixsiloId];
			
                if(origMixsilo == null)
                {
                    return false;
                }
            
                // After this assignment both counts equal the stored ones, so the empty-list
                // diagnostic below can only fire on calls made with false.
                if(keepOldBatchArraylists)
                {
                    newMixsilo.AllBatchesAL = origMixsilo.AllBatchesAL;
                    newMixsilo.BatchAL = origMixsilo.BatchAL;
                }

                // Same diagnostic as in updateMixsilo: it only logs the caller chain when a list
                // would drop to zero entries, and the replace proceeds regardless.
                if(newMixsilo.BatchAL.Count < origMixsilo.BatchAL.Count ||
                    newMixsilo.AllBatchesAL.Count < origMixsilo.AllBatchesAL.Count)
                {
                    if(newMixsilo.BatchAL.Count == 0 || newMixsilo.AllBatchesAL.Count == 0)
                    {
                        try
                        {
                            LogToFile.Instance.dryfeedLogALineToFile("*** ERROR ****");
                            LogToFile.Instance.dryfeedLogALineToFile("Last batch removed from mixsilo.");
                            LogToFile.Instance.dryfeedLogALineToFile("Lanrarex.Ixvario.PDBServer.BusinessEntities.MP_MixsiloHolder.replaceMixsilo");
                            System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
                            for(int i=1;i<=20;i++)
                            {
                                System.Diagnostics.StackFrame stackFrame = stackTrace.GetFrame(i);
                                if(stackFrame == null)
                                {
                                    break;
                                }
                                System.Reflection.MethodBase methodBase = stackFrame.GetMethod();
                                LogToFile.Instance.dryfeedLogALineToFile(methodBase.ReflectedType.FullName + "." + methodBase.Name);
                            }
                        }
                        catch(Exception)
                        {
                        }
                    }
                }

                // The copy goes onto the existing instance, so references already held by the GUI
                // or by callers stay valid; the helper is given "MixsiloId" here.
                BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(
                    newMixsilo, origMixsilo, "MixsiloId");

                //update GUI
                GuiHelperComponent.Instance.updateMixsilo(origMixsilo);
            }
			
            return true;
        }

		/// <summary>
		/// Builds one view row for each sensor input (bottom, middle and top) of every stored
		/// mixsilo with MixsiloId above 0, each filled from the LogicIO that the sensor's logic id
		/// points to. The rows are collected in a SortedList keyed by LogicIOId and copied out in
		/// ascending key order, so the result is ordered by logic IO id rather than by mixsilo.
		/// </summary>
		public Result viewAllMixsiloLogicPhysicIO()
		{
            lock(DatabaseLock.Instance)
            {
                Result result = new Result();
                // SortedList.Add throws on a duplicate key, so two sensors set to the same logic
                // id end the whole call in the catch with DATABASE_FAILURE and no list.
                SortedList combineInSameListWithKey = new SortedList();
                ViewLogicPhysicIOsList_Adv list = new ViewLogicPhysicIOsList_Adv();

                // Enumerates the table without SyncRoot, relying on DatabaseLock alone.
                IDictionaryEnumerator mixsiloEnum = m_mixsilosHT.GetEnumerator();
                try
                {
                    while(mixsiloEnum.MoveNext())
                    {
                        MP_Mixsilo mixsilo = (MP_Mixsilo)mixsiloEnum.Value;
                        if(mixsilo.MixsiloId > 0)
                        {
                            ViewLogicPhysicIOs vLPIO = new ViewLogicPhysicIOs();
                            vLPIO.Id = mixsilo.MixsiloId;
                            vLPIO.Name = mixsilo.Name;
                            vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.MP_MIXSILO;
                            vLPIO.MixsiloInputType = MIXSILO_INPUT_TYPE.BOTTOM;

                            LogicIO logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(
                                mixsilo.SensorBottomDigitalInLogicId).EntityObject;
                            vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                            combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);
                            
                            vLPIO = new ViewLogicPhysicIOs();
                            vLPIO.Id = mixsilo.MixsiloId;
                            vLPIO.Name = mixsilo.Name;
                            vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.MP_MIXSILO;
                            vLPIO.MixsiloInputType = MIXSILO_INPUT_TYPE.MIDDLE;
                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(
                                mixsilo.SensorMiddleDigitalInLogicId).EntityObject;
                            vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                            combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);

                            vLPIO = new ViewLogicPhysicIOs();
                            vLPIO.Id = mixsilo.MixsiloId;
                            vLPIO.Name = mixsilo.Name;
                            vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.MP_MIXSILO;
                            vLPIO.MixsiloInputType = MIXSILO_INPUT_TYPE.TOP;

                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(
                                mixsilo.SensorTopDigitalInLogicId).EntityObject;

                            vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                            combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);
                        }
                    }

                    // The enumerator variable is reused for the SortedList, whose entries come out
                    // sorted by key.
                    mixsiloEnum = combineInSameListWithKey.GetEnumerator();
                    while(mixsiloEnum.MoveNext())
                    {
                        list.Add((ViewLogicPhysicIOs)mixsiloEnum.Value);
                    }
					
                    result.setResult(true, list);
                }
                catch(Exception ex)
                {
                    LogToFile.Instance.logALineToFile("getViewOutletLogicPhysicIO: " 
                        + ex.Message + ", " + ex.StackTrace, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.DATABASE_FAILURE;
                    return result;
                }
                return result;
            }
		}

		/// <summary>
		/// Writes an order sent for a mixsilo, together with its log event and program-line state,
		/// through InsertStatements, then applies each returned RelatedTable entry locally by table
		/// name. Returns the stored mixsilo on success, or false with CENTER_INTERNAL_ERROR.
		/// </summary>
		public Result regMixsiloOrderSend(MP_Mixsilo newMixsilo, 
            LogEvent newLogEvent, 
            PersistentProgramLineState persistentProgramLineState)
        {
            lock(DatabaseLock.Instance)
            {
                Result result = new Result();

                MP_Mixsilo origMixsilo = null;

                //statements
                ArrayList batch_sqlStatements = null;
                try
                {
                    // The returned list decides what gets applied; an entry whose table name is
                    // not matched below is ignored.
                    batch_sqlStatements = new InsertStatements().regMixsiloOrderSend(newMixsilo, newLogEvent, persistentProgramLineState);

                    //update states 
                    foreach(RelatedTable rt in batch_sqlStatements)
                    {
                        // Table names are matched with a case-sensitive Equals, so these lowercase
                        // names must match exactly what regMixsiloOrderSend returns;
                        // regTransferToMixsilo matches differently cased names such as "LogEvent".
                        if(rt.TableName.Equals("mixsilo"))
                        {
                            // This is the stored instance, so once replaceMixsilo runs it already
                            // holds the copied values. It is the caller's newMixsilo, not
                            // rt.ReturnObject, that gets copied in, with the stored batch lists
                            // kept.
                            origMixsilo = (MP_Mixsilo)Instance.getMixsilo(newMixsilo.MixsiloId).EntityObject;

                            // Hack: When updating the number of orders on the local Mixsilo,
                            // it's possible that we get the "old" Mixsilo object (that is
                            // an object that have been sent to the Center, and the Center is
                            // replying with the same object.

                            // The problem, then, is that the object is not necessarily of the
                            // same version as the Mixsilo is on Central, and trigger'ing an
                            // update would BREAK Center, because Center normally gets Mixsilo
                            // - Update, then compares (since Central now don't think it's in
                            // sync) - then updates the Mixsilo-object.

                            // We need to change order-count, WITHOUT updating it on the
                            // local mixsilo object #1. This is done with "replaceMixsilo"

                            replaceMixsilo(newMixsilo, true);
                        }
                        // The same returned LogEvent object goes to both LogEventHolder and the
                        // GUI.
                        if(rt.TableName.Equals("logevent"))
                        {
                            // we don't receive our own log events
                            // therefore we have to add the log events "manually"
                            LogEventHolder.Instance.addNewLogEvent((LogEvent)rt.ReturnObject);

                            GuiHelperComponent.Instance.insertLogEvent((LogEvent)rt.ReturnObject);
                        }
                        if(rt.TableName.Equals("persistentprogramlinestate"))
                        {
                            // Central have a PeristentProgramLineState object that Sequence needs
                            // to read. Therefore this object needs to be passed on
                            PersistentProgramLineStateHolder.Instance.replacePersistentProgramLineState(
                                (PersistentProgramLineState)rt.ReturnObject);
                        }

                    }
                    // Also reached when no "mixsilo" entry came back; Succeed is then true while
                    // the entity is null.
                    result.setResult(true, origMixsilo);
                }
                catch(Exception)
                {
                    // Entries applied before the exception stay applied; nothing is rolled back.
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.CENTER_INTERNAL_ERROR;
                    return result;
                }

                return result;
            }
        }

        /// <summary>
        /// Registers a new batch dropped into a mixsilo. It stamps the batch as this PC's batch on
        /// the silo, sums its components into Amount, logs a RECEPTION, settles a negative silo
        /// content as a GAIN on the bottom batch, drops exhausted batches from the lists, and
        /// writes it all through insertComponentBatchOnStock. The returned entries then update
        /// BatchHolder, LogBatchHolder, the stored mixsilo (with the new batch in both lists), log
        /// events, program-line state and the log order. Returns the stored mixsilo, or false with
        /// DATABASE_INSERT_FAILURE.
        /// </summary>
        public Result regTransferToMixsilo(int scaleId, int mixsiloId, Batch newBatch, 
            LogEvent newLogEvent, LogOrder newLogOrder,
            PersistentProgramLineState persistentProgramLineState) 
        {
            // Logged before the lock is taken, so this line can appear while another database
            // operation is still running.
            LogToFile.Instance.logALineToFile(
                "insertMixesBatchOnMixsilo-function started.", false);

            lock(DatabaseLock.Instance)
            {
                Result result = new Result();

                IComparer batchCompare = new Batch();
                // Collects the existing log batches of batches being removed, plus, with a scale,
                // those found for its content batch. They go with the insert and come back under
                // "deleteLogBatchAL" to be removed from LogBatchHolder.
                ArrayList logBatchAL = new ArrayList();

                // As in the draw methods, the changes below to ActualContentKg and the batch lists
                // are made on a clone with its own lists, so the stored mixsilo only changes when
                // the "mixsilo" entry is applied. An unknown mixsiloId fails on the next line,
                // outside the try, so the exception leaves the method.
                MP_Mixsilo cloneSilo = ((MP_Mixsilo)Instance.getMixsilo(mixsiloId).EntityObject).clone();
                cloneSilo.BatchAL = new ArrayList(cloneSilo.BatchAL);
                cloneSilo.AllBatchesAL = new ArrayList(cloneSilo.AllBatchesAL);

                // SiloId takes the clone's Id, the value loadMixsilos reads back at start-up,
                // where SiloId above 100 marks a mixsilo batch.
                newBatch.SiloId = cloneSilo.Id;
                newBatch.ScaleId = 0;
                newBatch.RemotePcId = ProcessControllerHolder.Instance.ThisMachine.Id;
                newBatch.DeliveryDate = DateTime.Now;
                newBatch.ActiveOnSilo = true;

                LogBatch ologbatch = null;
                // With components present, Amount becomes their sum and overrides whatever the
                // caller set; for example, components of 40 and 60 kg give Amount 100. Without
                // components the caller's Amount is kept.
                if(newBatch.BatchConsistOfHT.Count > 0)
                {
                    double sumAmount = 0;
                    foreach(BatchConsistOf bco in newBatch.BatchConsistOfHT.Values)
                    {
                        sumAmount += bco.ComponentAmount;
                    }

                    newBatch.Amount = sumAmount;
                }

                // ActualAmount is copied from the final Amount, so the component sum above must
                // come first.
                LogBatch logbatch = new LogBatch();
                logbatch.DatoTid = DateTime.Now;
                logbatch.Description = "Insert mixesbatch on mixsilo";
                logbatch.Type = LOG_BATCH_TYPE.RECEPTION;
                logbatch.Status = LOG_BATCH_STATUS.ACTIVE;
                logbatch.ActualAmount = newBatch.Amount;
                logbatch.FK_IfSilo_ID = newBatch.SiloId;
                logbatch.BatchPcid = newBatch.RemotePcId;

                // mixsilo has the wrong amount registred, the batch consist of diffrence btw. then and now
                // sets the mixsilo to zero
                if(cloneSilo.ActualContentKg < 0)
                {
                    // A negative content is reset to zero before the new amount is added. If
                    // batches exist, the negative amount is first recorded as a GAIN log batch
                    // against the bottom batch at index 0; for example, content -12.5 kg with a
                    // 100 kg drop gives a GAIN of -12.5 on the bottom batch and content 100. With
                    // no batches, the reset happens without any log.
                    if(cloneSilo.BatchAL.Count > 0)
                    {
                        double gain = cloneSilo.ActualContentKg;

                        Batch bottomBatch = (Batch)cloneSilo.BatchAL[0];
                        ologbatch = new LogBatch();
                        ologbatch.DatoTid = DateTime.Now;
                        ologbatch.Description = "Reg gain on batch in mixsilo " + cloneSilo.MixsiloId;
                        ologbatch.FK_Batch_ID = bottomBatch.BatchNo;
                        ologbatch.Type = LOG_BATCH_TYPE.GAIN;
                        ologbatch.Status = LOG_BATCH_STATUS.ACTIVE;
                        ologbatch.ActualAmount = gain;
                        ologbatch.FK_IfSilo_ID = bottomBatch.SiloId;
                        ologbatch.BatchPcid = bottomBatch.RemotePcId;
                    }
					
                    cloneSilo.ActualContentKg = 0;
                }
                // For example, content 30 kg plus a 100 kg batch gives 130 kg.
                cloneSilo.ActualContentKg = cloneSilo.ActualContentKg + newBatch.Amount;

                // find batches with amount zero or below zero
                ArrayList cloneBatchList = new ArrayList();
                // This copy is what the loop iterates over, because matching batches are removed
                // from BatchAL inside the loop, and indexing the shrinking list directly would
                // skip entries.
                for(int i=0; i < cloneSilo.BatchAL.Count; i++)
                {
                    cloneBatchList.Add(cloneSilo.BatchAL[i]);
                }

                for(int i=0; i < cloneBatchList.Count; i++)
                {
                    // For each batch in the silo, the entry with the same BatchNo is looked up in
                    // AllBatchesAL so it can be removed from both lists; the search stops at the
                    // first match.
                    Batch tempBatch = (Batch)cloneBatchList[i];
                    Batch siloBatch = null; 
					
                    //find siloBatch for clone-batch
                    for(int j=0;j<cloneSilo.AllBatchesAL.Count; j++)
                    {
                        siloBatch = (Batch)cloneSilo.AllBatchesAL[j];
                        if(siloBatch.BatchNo == tempBatch.BatchNo)
                        {
                            break;
                        }
                    }
					
                    // top or bottom contains zero or less kg
                    if(tempBatch.Amount == 0 || tempBatch.SumKg < 0) 
                    {
                        // Batches with zero Amount or negative SumKg leave both lists of the
                        // clone, and all their current log batches are collected for deletion; for
                        // example, a batch left at SumKg -3 by an overdraw is dropped when the
                        // next batch arrives.
                        cloneSilo.BatchAL.Remove(tempBatch);
                        cloneSilo.AllBatchesAL.Remove(siloBatch);
                        //Change database
                        Hashtable orgLogBatchs = LogBatchHolder.Instance.findLogBatchObj(tempBatch.BatchNo, tempBatch.RemotePcId);
                        IDictionaryEnumerator logBatchEnum = orgLogBatchs.GetEnumerator();
                        while(logBatchEnum.MoveNext())
                        {
                            logBatchAL.Add(logBatchEnum.Value);
                        }
                    }
                }

                // Sorting leaves index 0 of each list as the next batch the draw methods consume.
                cloneSilo.BatchAL.Sort(batchCompare);
                cloneSilo.AllBatchesAL.Sort(batchCompare);
                
                // if mixsilo measure other than 100 kg, the batches in mixsilo might not contain an amount of 100 kg together.
                // this must be corrected
                if(scaleId > 0)
                {
                    // The scale's current content batch is looked up by scale id, batch number and
                    // PC id, and the log batches found join the same deletion list.
                    Scale scale = (Scale)ScaleHolder.Instance.getScale(scaleId).EntityObject;
                    Hashtable siloLogBatchHT = LogBatchHolder.Instance.findLogBatchObjInclBatchZero(scale.Id, scale.ActualContentBatch.BatchNo, scale.ActualContentBatch.RemotePcId);
                    IDictionaryEnumerator logBatchEnum = siloLogBatchHT.GetEnumerator();
                    while(logBatchEnum.MoveNext())
                    {
                        logBatchAL.Add(logBatchEnum.Value);
                    }
                }
                
                // connect to database:
                ArrayList sqlStatements = null; 
                try
                {
                    // Everything computed above goes into one call; at this point only the clone
                    // has changed, and the stored mixsilo is still untouched.
                    sqlStatements = new InsertStatements().insertComponentBatchOnStock(newBatch, logbatch, ologbatch, cloneSilo,
                        newLogEvent, newLogOrder, logBatchAL, persistentProgramLineState);

                    //update states 
                    foreach(RelatedTable rt in sqlStatements)
                    {
                        // The database's batch replaces the local one, with SumKg starting at its
                        // full Amount. The "mixsilo" entry adds whatever newBatch holds at that
                        // moment, so this returned batch is the one added only if "batch" comes
                        // earlier in the list.
                        if(rt.TableName.Equals("batch"))
                        {
                            newBatch = (Batch)rt.ReturnObject;
                            newBatch.SumKg = newBatch.Amount;
                            BatchHolder.Instance.addNewMixesBatch(newBatch);
                        }
								
                        if(rt.TableName.Equals("logbatch"))
                        {
                            LogBatchHolder.Instance.addNewLogBatch((LogBatch)rt.ReturnObject);
                        }

                        // Handled exactly like a "logbatch" entry: one more log batch for
                        // LogBatchHolder.
                        if(rt.TableName.Equals("lossOrGain"))
                        {
                            LogBatchHolder.Instance.addNewLogBatch((LogBatch)rt.ReturnObject);
                        }
								
                        if(rt.TableName.Equals("mixsilo"))
                        {
                            // The returned mixsilo takes the clone's lists plus the new batch,
                            // re-sorted, and replaceMixsilo with false copies those lists onto the
                            // stored instance; this is where the stored mixsilo first changes.
                            MP_Mixsilo newMixsiloLogBatchLists =  (MP_Mixsilo)rt.ReturnObject;

                            ((Silo)newMixsiloLogBatchLists).BatchAL = ((Silo)cloneSilo).BatchAL;
                            ((Silo)newMixsiloLogBatchLists).BatchAL.Add(newBatch);
                            ((Silo)newMixsiloLogBatchLists).BatchAL.Sort(batchCompare);
                            ((Silo)newMixsiloLogBatchLists).AllBatchesAL = ((Silo)cloneSilo).AllBatchesAL;
                            ((Silo)newMixsiloLogBatchLists).AllBatchesAL.Add(newBatch);
                            ((Silo)newMixsiloLogBatchLists).AllBatchesAL.Sort(batchCompare);
                            Instance.replaceMixsilo(newMixsiloLogBatchLists, false);
                        }
							
                        if(rt.TableName.Equals("LogEvent"))
                        {
                            // we don't receive our own log events
                            // therefore we have to add the log events "manually"
                            LogEventHolder.Instance.addNewLogEvent((LogEvent)rt.ReturnObject);

                            GuiHelperComponent.Instance.insertLogEvent((LogEvent)rt.ReturnObject);
                        }

                        // logBatchAL is replaced by the list the database layer reports back, and
                        // each entry is removed from LogBatchHolder.
                        if(rt.TableName.Equals("deleteLogBatchAL"))
                        {
                            logBatchAL = (ArrayList)rt.ReturnObject;
                            foreach(LogBatch lb in logBatchAL)
                            {
                                LogBatchHolder.Instance.removeLogBatch(lb);
                            } 
                        }
                        if(rt.TableName.Equals("PersistentProgramLineState"))
                        {
                            // Central have a PeristentProgramLineState object that Sequence needs
                            // to read. Therefore this object needs to be passed on
                            PersistentProgramLineStateHolder.Instance.replacePersistentProgramLineState(
                                (PersistentProgramLineState)rt.ReturnObject);
                        }

                        if(rt.TableName.Equals("LogOrder"))
                        {
                            LogOrderHolder.Instance.replaceLogOrder((LogOrder)rt.ReturnObject);
                        }



                    }
                    // The stored instance is read again so the caller sees the state after all
                    // entries were applied; the static field is used directly, and Instance has
                    // already set it.
                    result.setResult(true, (MP_Mixsilo)instance.getMixsilo(mixsiloId).EntityObject);
                }
                catch(Exception)
                {
                    // Entries applied before the failure are not undone, so the mixsilo may
                    // already be replaced while later entries, such as the log order, were never
                    // applied.
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.DATABASE_INSERT_FAILURE;
                    return result;
                }
                
                return result;
            }
        }

        /// <summary>
        /// Registers a draw of transferedAmountKg from a mixsilo. On a clone, it consumes the
        /// silo's batches from index 0, writing a USE log batch for each batch touched. For each
        /// batch that gives kg, it also adds a section transfer log and section totals through
        /// regTransferFromMixsiloBatch, and the batch's per-component share through
        /// addBatchConsistOfsToTransferHT. Those shares become a new virtual component batch, and a
        /// BatchConsistOf linking transferId to it is written with the logs, the clone and the
        /// section through regIntakeFromSilo. Returns that BatchConsistOf, with ExtraMessage
        /// T_MIXSILO_EMPTY when the last batch was reached.
        /// </summary>
        public Result regTransferFromMixsilo(int mixsiloId, double transferedAmountKg,
            LogEvent logEvent,
            PersistentProgramLineState persistentProgramLineState,
            long transferId)
		{
            lock(DatabaseLock.Instance)
            {

                LogToFile.Instance.logALineToFile("regIntakeFromSilo-function started.", true);

                Result result = new Result();

                // As in regTransferToMixsilo, the mixsilo and its section are cloned outside any
                // try, so an exception here leaves the method; the stored objects only change when
                // the returned entries are applied.
                MP_Mixsilo cloneSilo = ((MP_Mixsilo)Instance.getMixsilo(mixsiloId).EntityObject).clone();
                //every time a transfer of components is registered on a mixsilo, the sections analysis
                //data is updated
                Section section = ((Section)SectionHolder.Instance.getSection(cloneSilo.SectionId).EntityObject).clone();
                ArrayList cloneBatchList = null;
                ArrayList batchList = null;
			
                // test batches and register logBatch
                ArrayList logBatchAL = new ArrayList();
                // deleteLogBatchAL gathers the log batches of fully consumed batches, and
                // deleteBatchHT holds those batches by BatchNo so they can be dropped from
                // AllBatchesAL later. A repeated BatchNo would make Hashtable.Add throw into the
                // catch.
                ArrayList deleteLogBatchAL = new ArrayList();
                Hashtable deleteBatchHT = new Hashtable();
                IComparer batchCompare = new Batch();
                // Holds the content before the draw, which case 4.1.5 restores when the last batch
                // has no Amount.
                double possibleTransfer = 0;
                // Per-component shares of everything drawn, keyed by FK_Component_ID; this becomes
                // the BatchConsistOfHT of the virtual batch.
                Hashtable transferedBatchConsistOfsHT = new Hashtable();
                TransferId transferIdClone = new TransferId();
                transferIdClone.Id = transferId;
                transferIdClone.TimeStamp = DateTime.Now;
                try
                {
                    LogToFile.Instance.logALineToFile(
                        "regIntakeFromSilo: Updating the silo (Clone).", false);

                    // Update the Mixsilo clone			
                    cloneSilo.TotalConsumption = cloneSilo.TotalConsumption + transferedAmountKg;
					
                    // The silo totals change by the full requested amount, whatever the batches
                    // cover; for example, content 150 with a 200 kg draw leaves ActualContentKg at
                    // -50, which regTransferToMixsilo settles as a gain on the next drop.
                    possibleTransfer = cloneSilo.ActualContentKg;
                    cloneSilo.ActualContentKg = cloneSilo.ActualContentKg - transferedAmountKg;
                    cloneSilo.DailyUseOfComponent += transferedAmountKg;

                    LogToFile.Instance.logALineToFile(
                        "regIntakeFromSilo: Updating the silo (Clone) done.", false);

                    // batchList is the clone's BatchAL and is only read here; the working copies
                    // whose SumKg changes live in cloneBatchList.
                    batchList = cloneSilo.BatchAL;
                    cloneBatchList = new ArrayList();
                    for(int i=0; i < batchList.Count; i++)
                    {
                        cloneBatchList.Add(((Batch)batchList[i]).clone());
                    }
                    
                    // The loop walks batchList by k but always changes cloneBatchList[0], removing
                    // it when a batch is used up. batchList[k] and cloneBatchList[0] therefore
                    // refer to the same batch only while batchList is itself in comparer order,
                    // which loadMixsilos and the register methods keep by sorting.
                    cloneBatchList.Sort(batchCompare);

                    LogToFile.Instance.logALineToFile("--- No batches on silo ---", false);

                    // Begin the loop, that does all the calculations
                    double currentRequestedAmount = transferedAmountKg;
                    // currentRequestedAmount is what remains to be drawn. It only shrinks in case
                    // 4.1.4, where a batch is emptied and the rest carries on to the next batch;
                    // every other case breaks out. For example, 120 kg from batches of 50 and 100
                    // kg: the first gives 50 (4.1.4, 70 left), and the second gives 70 and keeps
                    // 30 (4.1.1).
                    for(int k=0; k < batchList.Count; k++) 
                    {
                        Batch batchInSilo = (Batch)batchList[k];

                        // 4.1.1
                        if((batchInSilo.SumKg - currentRequestedAmount) > 0) 
                        {
                            LogToFile.Instance.logALineToFile(
                                "regIntakeFromSilo: 4.1.1 if the current Batch on the Silo contains more than enough kg.", false);

                            //change logbatch
                            LogToFile.Instance.logALineToFile(
                                "regIntakeFromSilo: Updating the existing Batch in LogBatch.", false);

                            // There is enough left in this batch, so one ACTIVE USE log records
                            // minus the remainder, the working copy's SumKg is reduced, and the
                            // batch stays on the silo; for example, SumKg 80 with 30 requested
                            // leaves 50.
                            LogBatch logbatch = new LogBatch();
                            logbatch.DatoTid = DateTime.Now;
                            logbatch.Type = LOG_BATCH_TYPE.USE;
                            logbatch.Status = LOG_BATCH_STATUS.ACTIVE;
                            logbatch.ActualAmount = - (currentRequestedAmount);
                            logbatch.Description = "Mixsilo " + mixsiloId + " amount used " + currentRequestedAmount;
                            logbatch.FK_IfSilo_ID = cloneSilo.Id;
                            logbatch.FK_Batch_ID = batchInSilo.BatchNo;
                            logbatch.BatchPcid = batchInSilo.RemotePcId;
                            logBatchAL.Add(logbatch);

                            //change batch
                            ((Batch)cloneBatchList[0]).SumKg = ((Batch)cloneBatchList[0]).SumKg - currentRequestedAmount;

                            LogToFile.Instance.logALineToFile(
                                "regIntakeFromSilo: Updating the existing Batch in LogBatch Done.", false);
							
                            // Every case that takes kg from a batch adds that batch's component
                            // shares for the amount taken and a section transfer log built from
                            // it.
                            addBatchConsistOfsToTransferHT(transferedBatchConsistOfsHT, batchInSilo, currentRequestedAmount);
    
                            logBatchAL.Add(regTransferFromMixsiloBatch(cloneSilo, section, batchInSilo, currentRequestedAmount));

                            break;	// break out from loop
                        }
                        // 4.1.2 and 4.1.3
                        else if((batchInSilo.SumKg - currentRequestedAmount) ==0) 
                        {
                            LogToFile.Instance.logALineToFile(
                                "regIntakeFromSilo: 4.1.2 & 4.1.3 the current Batch on the Silo contains JUST enough kg.", false);

                            // 4.1.2
                            if(cloneBatchList.Count > 1)
                            { 
                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: 4.1.2 there is more Batch´es on the Silo.", false);

                                //change logbatch
                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: Updating the logbatch (Inactive).", false);

                                // The batch is used up exactly and other batches follow, so an
                                // INACTIVE USE log closes it; the batch then leaves the working
                                // list, and its log batches are queued for deletion.
                                LogBatch logbatch = new LogBatch();
                                logbatch.DatoTid = DateTime.Now;
                                logbatch.Type = LOG_BATCH_TYPE.USE;
                                logbatch.Status = LOG_BATCH_STATUS.INACTIVE;
                                logbatch.ActualAmount = -(currentRequestedAmount);
                                logbatch.Description = "Mixsilo " + mixsiloId + " amount used " + transferedAmountKg;
                                logbatch.FK_IfSilo_ID = cloneSilo.Id;
                                logbatch.FK_Batch_ID = batchInSilo.BatchNo;
                                logbatch.BatchPcid = batchInSilo.RemotePcId;
                                logBatchAL.Add(logbatch);
                                
                                //change batch
                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: removing the inactive and moving the others down.", false);

                                // Shifting every entry down one and then removing the last
                                // reference is the same as dropping index 0, because the last two
                                // slots hold the same object and Remove drops the first of them;
                                // for example, A,B,C becomes B,C,C and then B,C.
                                deleteBatchHT.Add(((Batch)cloneBatchList[0]).BatchNo, (Batch)cloneBatchList[0]);
                                for(int i=0; i < cloneBatchList.Count-1; i++) 
                                {
                                    cloneBatchList[i] = (Batch)cloneBatchList[i+1];
                                }
                                cloneBatchList.Remove((Batch)cloneBatchList[cloneBatchList.Count-1]);

                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: removing the inactive and moving the others down Done.", false);
							
                                //delete old logBatch
                                Hashtable orgLogBatchs = LogBatchHolder.Instance.findLogBatchObj(batchInSilo.BatchNo, batchInSilo.RemotePcId);
                                IDictionaryEnumerator logBatchEnum = orgLogBatchs.GetEnumerator();
                                while(logBatchEnum.MoveNext())
                                {
                                    deleteLogBatchAL.Add(logBatchEnum.Value);
                                }

                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: 4.1.2 there is more Batch´es on the Silo Done.", false);
							
                                addBatchConsistOfsToTransferHT(transferedBatchConsistOfsHT, batchInSilo, currentRequestedAmount);
                                
                                logBatchAL.Add(regTransferFromMixsiloBatch(cloneSilo, section, batchInSilo, currentRequestedAmount));

                                break;	// break out from loop
                            }
                            // 4.1.3
                            else // Batch is the last Batch registred on the Silo.
                            {  
                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: 4.1.3 the Batch is the last Batch registred on the Silo.", false);

                                //change logbatch
                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: Continue to use it, update logbatch (Active)", false);

                                // The batch is used up exactly but it is the last one, so it stays
                                // on the silo at SumKg 0 under an ACTIVE log, and the result is
                                // flagged T_MIXSILO_EMPTY.
                                LogBatch logbatch = new LogBatch();
                                logbatch.DatoTid = DateTime.Now;
                                logbatch.Type = LOG_BATCH_TYPE.USE;
                                logbatch.Status = LOG_BATCH_STATUS.ACTIVE;
                                logbatch.ActualAmount = - (currentRequestedAmount);
                                logbatch.Description = "Mixsilo " + mixsiloId + " amount used " + transferedAmountKg;
                                logbatch.FK_IfSilo_ID = cloneSilo.Id;
                                logbatch.FK_Batch_ID = batchInSilo.BatchNo;
                                logbatch.BatchPcid = batchInSilo.RemotePcId;
                                logBatchAL.Add(logbatch);
                                
                                //change batch
                                ((Batch)cloneBatchList[0]).SumKg = ((Batch)cloneBatchList[0]).SumKg - currentRequestedAmount;
                                result.ExtraMessage = RESULT_EXTRA_MESSAGE.T_MIXSILO_EMPTY;
                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: 4.1.3 the Batch is the last Batch registred on the Silo Done.", false);
							
                                addBatchConsistOfsToTransferHT(transferedBatchConsistOfsHT, batchInSilo, currentRequestedAmount);
                                
                                logBatchAL.Add(regTransferFromMixsiloBatch(cloneSilo, section, batchInSilo, currentRequestedAmount));

                                break;  // break out from loop
                            }
                        }
                        // 4.1.4 and 4.1.5 
                        else if((batchInSilo.SumKg - currentRequestedAmount) < 0) 
                        {
                            LogToFile.Instance.logALineToFile(
                                "regIntakeFromSilo: 4.1.4 & 4.1.5 the current Batch on the Silo DOS NOT contain enough kg.", false);

                            // 4.1.4
                            if(cloneBatchList.Count > 1) 
                            { 
                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: 4.1.4 there are more Batch´es on the Silo.", false);
							
                                // A batch already at 0 kg among others is removed without a USE
                                // log, section log or component share, and the loop moves on with
                                // the same remainder.
                                if(batchInSilo.SumKg == 0) 
                                {

                                    LogToFile.Instance.logALineToFile(
                                        "regIntakeFromSilo: batchInSilo.SumKg == 0.", false);
                                    //delete
                                    LogToFile.Instance.logALineToFile(
                                        "regIntakeFromSilo: Removing batch from silo", false);

                                    deleteBatchHT.Add(((Batch)cloneBatchList[0]).BatchNo, (Batch)cloneBatchList[0]);
                                    for(int i=0; i < cloneBatchList.Count - 1; i++) 
                                    {
                                        cloneBatchList[i] = (Batch)cloneBatchList[i+1];
                                    }
                                    cloneBatchList.Remove((Batch)cloneBatchList[cloneBatchList.Count - 1]);

                                    LogToFile.Instance.logALineToFile(
                                        "regIntakeFromSilo: Removed batch from silo", false);
							
                                    //delete old logBatch
                                    Hashtable orgLogBatchs = LogBatchHolder.Instance.findLogBatchObj(batchInSilo.BatchNo, batchInSilo.RemotePcId);
                                    IDictionaryEnumerator logBatchEnum = orgLogBatchs.GetEnumerator();
                                    while(logBatchEnum.MoveNext())
                                    {
                                        deleteLogBatchAL.Add(logBatchEnum.Value);
                                    }
                                    LogToFile.Instance.logALineToFile(
                                        "regIntakeFromSilo: Go to next batch.", false);

                                }
                                else 
                                {
                                    LogToFile.Instance.logALineToFile(
                                        "regIntakeFromSilo: Updating the logBatch (Inactive)", false);

                                    // This batch is smaller than the remainder: all of its SumKg
                                    // is logged as INACTIVE use, the batch is dropped as above,
                                    // and the remainder is reduced by its SumKg before the next
                                    // batch is tried.
                                    LogBatch logbatch = new LogBatch();
                                    logbatch.DatoTid = DateTime.Now;
                                    logbatch.Type = LOG_BATCH_TYPE.USE;
                                    logbatch.Status = LOG_BATCH_STATUS.INACTIVE;
                                    logbatch.ActualAmount = -batchInSilo.SumKg;
                                    logbatch.Description = "Mixsilo " + mixsiloId + " amount used " + batchInSilo.SumKg;
                                    logbatch.FK_IfSilo_ID = cloneSilo.Id;
                                    logbatch.FK_Batch_ID = batchInSilo.BatchNo;
                                    logbatch.BatchPcid = batchInSilo.RemotePcId;
                                    logBatchAL.Add(logbatch);

                                    deleteBatchHT.Add(((Batch)cloneBatchList[0]).BatchNo, (Batch)cloneBatchList[0]);
                                    for(int i=0; i < cloneBatchList.Count-1; i++) 
                                    {
                                        cloneBatchList[i] = (Batch)cloneBatchList[i+1];
                                    }
                                    cloneBatchList.Remove((Batch)cloneBatchList[cloneBatchList.Count-1]);

                                    //delete old logBatch
                                    Hashtable orgLogBatchs = LogBatchHolder.Instance.findLogBatchObj(batchInSilo.BatchNo, batchInSilo.RemotePcId);
                                    IDictionaryEnumerator logBatchEnum = orgLogBatchs.GetEnumerator();
                                    while(logBatchEnum.MoveNext())
                                    {
                                        deleteLogBatchAL.Add(logBatchEnum.Value);
                                    }
                                    // batchInSilo comes from batchList, whose SumKg is never
                                    // changed in this loop, so this subtracts the batch's full
                                    // current amount.
                                    currentRequestedAmount = currentRequestedAmount - batchInSilo.SumKg;
                                    
                                    addBatchConsistOfsToTransferHT(transferedBatchConsistOfsHT, batchInSilo, batchInSilo.SumKg);
                                    
                                    logBatchAL.Add(regTransferFromMixsiloBatch(cloneSilo, section, batchInSilo, batchInSilo.SumKg));

                                    LogToFile.Instance.logALineToFile(
                                        "regIntakeFromSilo: Updating the logBatch (Inactive) done", false);
                                    LogToFile.Instance.logALineToFile(
                                        "regIntakeFromSilo: 4.1.4 there are more Batch´es on the Silo Done.", false);
                                
                                }
                            }

                            // 4.1.5
                            else 
                            { // this Batch is the last Batch registred on the Silo.
                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: 4.1.5 this Batch is the last Batch registred on the Silo.", false);

                                //change logbatch
                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: Updating the logbatch (Active).", false);

                                // The last batch cannot cover the remainder; an ACTIVE USE log
                                // still records the full remainder, and the result is flagged
                                // T_MIXSILO_EMPTY.
                                LogBatch logbatch = new LogBatch();
                                logbatch.DatoTid = DateTime.Now;
                                logbatch.Type = LOG_BATCH_TYPE.USE;
                                logbatch.Status = LOG_BATCH_STATUS.ACTIVE;
                                logbatch.ActualAmount = - (currentRequestedAmount);
                                logbatch.Description = "Mixsilo " + mixsiloId + " amount used " + currentRequestedAmount;
                                logbatch.FK_IfSilo_ID = cloneSilo.Id;
                                logbatch.FK_Batch_ID = batchInSilo.BatchNo;
                                logbatch.BatchPcid = batchInSilo.RemotePcId;
                                logBatchAL.Add(logbatch);

                                //change batch
                                if(batchInSilo.Amount>0) 
                                { //kontrol om lademølle = modtag behp. ellers er batch næsten tom og skal ikke trækkes fra!
                        
                                    // With Amount above 0, the working SumKg goes negative,
                                    // rounded to 2 decimals; for example, SumKg 20 with 35
                                    // requested gives -15.
                                    LogToFile.Instance.logALineToFile( 
                                        "regIntakeFromSilo: batchInSilo.Amount: " + batchInSilo.Amount, false);
                                    ((Batch)cloneBatchList[0]).SumKg = Math.Round(((Batch)cloneBatchList[0]).SumKg - currentRequestedAmount, 2);
                                }
                                else 
                                {
                                    LogToFile.Instance.logALineToFile(
                                        "regIntakeFromSilo: Stock management not available", false);

                                    // A last batch without Amount keeps its SumKg and puts
                                    // ActualContentKg back to its value before the draw, while
                                    // TotalConsumption and DailyUseOfComponent keep the full draw.
                                    cloneSilo.ActualContentKg = possibleTransfer;
                                }
							

                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: Updating the logbatch (Active) done.", false);
                                result.ExtraMessage = RESULT_EXTRA_MESSAGE.T_MIXSILO_EMPTY;
                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: 4.1.5 this Batch is the last Batch registred on the Silo Done.", false);
							
                                addBatchConsistOfsToTransferHT(transferedBatchConsistOfsHT, batchInSilo, currentRequestedAmount);
                                logBatchAL.Add(regTransferFromMixsiloBatch(cloneSilo, section, batchInSilo, currentRequestedAmount));

                                break;	// break out from loop
                            }
                        }
                    }
                }
                catch(Exception ex)
                {
                    // A failure in the walk stops before anything is written: no virtual batch, no
                    // database change, and MIXSILO_FAILURE is returned.
                    LogToFile.Instance.logALineToFile(ex.StackTrace + ", " + ex.Message, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.MIXSILO_FAILURE;
                    return result;
                }
			
                // Get the Batch type for this batch.
                //request this batch as a virtual component batch
                Batch transferBatch = new Batch();
                // The collected component shares become a batch of their own, whose analysis
                // values MixFunctions averages before the batch is inserted as a virtual component
                // batch.
                transferBatch.BatchConsistOfHT = transferedBatchConsistOfsHT;

                transferBatch = MixFunctions.Instance.calcAverageAnalysisValuesForBatch(transferBatch);

                // result is replaced by the insert's Result, so drawResult keeps the
                // T_MIXSILO_EMPTY flag from the walk to be copied over.
                Result drawResult = result;
                result = BatchHolder.Instance.insertVirtualComponentBatch(transferBatch);

                // If the virtual batch cannot be inserted, its failed Result is returned as is,
                // and none of the draw is written.
                if(!result.Succeed)
                {
                    return result;
                }

                if(drawResult.ExtraMessage == RESULT_EXTRA_MESSAGE.T_MIXSILO_EMPTY)
                {
                    result.ExtraMessage = drawResult.ExtraMessage;
                }
                transferBatch = (Batch)result.EntityObject;

                // BatchConsistOf 
                BatchConsistOf batchConsistOfCloneSilo = new BatchConsistOf();
                // The link records transferedAmountKg, the requested total, not the sum of the
                // component shares; the two differ, for example, when the silo holds no batches.
                batchConsistOfCloneSilo.Id = transferId;
                batchConsistOfCloneSilo.FK_ComponentBatch_ID = transferBatch.BatchNo;
                batchConsistOfCloneSilo.ComponentAmount = transferedAmountKg;
                batchConsistOfCloneSilo.RemotePcId = transferBatch.RemotePcId;

                // connect to database:
                ArrayList sqlStatements = null; 
                try
                {
                    // One database call writes the consist-of, the log batches to insert and to
                    // delete, the clone, the log event, the program-line state, the transfer id
                    // and the section.
                    sqlStatements = new InsertStatements().regIntakeFromSilo(batchConsistOfCloneSilo, logBatchAL, 
                        cloneSilo, deleteLogBatchAL, logEvent, 
                        persistentProgramLineState, transferIdClone, section);

                    // The mixsilo is reloaded from the database and appended at the end, so it is
                    // applied after the entries regIntakeFromSilo returned.
                    MP_Mixsilo origMixsilo = new LoadStatements().loadSingleMixsilo(cloneSilo.MixsiloId);
                    sqlStatements.Add(new RelatedTable("mixsilo", origMixsilo));
                    //update states 
                    foreach(RelatedTable rt in sqlStatements)
                    {			

                        if(rt.TableName.Equals("TempBatchConsistOf"))
                        {
                            // A null or non-BatchConsistOf object is only logged here; a non-null
                            // object of another type then fails the cast and ends in the catch,
                            // while null simply skips the add.
                            if(rt.ReturnObject == null || rt.ReturnObject.GetType() != typeof(BatchConsistOf))
                            {
                                LogToFile.Instance.logALineToFile("(tempBCO) rt.ReturnObject is either null or not a BatchConsistOf", true);
                            }
                            batchConsistOfCloneSilo = (BatchConsistOf)rt.ReturnObject;
                            if(batchConsistOfCloneSilo != null)
                            {
                                BatchHolder.Instance.addTempBatchConsistOfToHT(batchConsistOfCloneSilo);
                            }
                        }

                        if(rt.TableName.Equals("insertLogBatchAL"))
                        {
                            logBatchAL = (ArrayList)rt.ReturnObject;
                            foreach(LogBatch lb in logBatchAL)
                            {
                                LogBatchHolder.Instance.addNewLogBatch(lb);
                            }
                        }

                        if(rt.TableName.Equals("LogEvent"))
                        {
                            // we don't receive our own log events
                            // therefore we have to add the log events "manually"

                            LogEventHolder.Instance.addNewLogEvent((LogEvent)rt.ReturnObject);

                            GuiHelperComponent.Instance.insertLogEvent((LogEvent)rt.ReturnObject);

                        }

                        if(rt.TableName.Equals("PersistentProgramLineState") && (PersistentProgramLineState)rt.ReturnObject != null)
                        {
                            // Central have a PeristentProgramLineState object that Sequence needs
                            // to read. Therefore this object needs to be passed on
                            PersistentProgramLineStateHolder.Instance.replacePersistentProgramLineState(
                                (PersistentProgramLineState)rt.ReturnObject);

                        }

                        if(rt.TableName.Equals("mixsilo"))
                        {
                            // The working lists are saved in a clone first because cloneSilo
                            // itself is about to be reassigned to the reloaded mixsilo.
                            MP_Mixsilo cloneSiloLogBatchLists = cloneSilo.clone();

                            cloneSilo = (MP_Mixsilo)rt.ReturnObject;
                            ((Silo)cloneSilo).AllBatchesAL = ((Silo)cloneSiloLogBatchLists).AllBatchesAL;

                            // Batches used up in the walk are removed from AllBatchesAL by
                            // BatchNo.
                            IDictionaryEnumerator hashEnum = deleteBatchHT.GetEnumerator();
                            while(hashEnum.MoveNext())
                            {
                                Batch tempBatch = (Batch)hashEnum.Value;
                                Batch siloBatch = null;
                                for(int j=0;j<((Silo)cloneSilo).AllBatchesAL.Count; j++)
                                {
                                    siloBatch = (Batch)((Silo)cloneSilo).AllBatchesAL[j];
                                    if(siloBatch.BatchNo == tempBatch.BatchNo)
                                    {
                                        break;
                                    }
                                }
                                ((Silo)cloneSilo).AllBatchesAL.Remove(siloBatch);
                            }

                            // Each surviving batch carries its new SumKg, rounded to 2 decimals,
                            // into the matching AllBatchesAL entry.
                            for(int j=0;j<cloneBatchList.Count; j++)
                            {
                                Batch tempBatch = (Batch)cloneBatchList[j];
                                for(int k=0; k<((Silo)cloneSilo).AllBatchesAL.Count;k++)
                                {
                                    Batch siloBatch = null;
                                    siloBatch = (Batch)((Silo)cloneSilo).AllBatchesAL[k];
                                    if(tempBatch.BatchNo == siloBatch.BatchNo)
                                    {
                                        siloBatch.SumKg = Math.Round(tempBatch.SumKg, 2);
                                    }
                                }
                            }
                            // Both lists are rebuilt from the objects
                            // BatchHolder.getBatchFromBatchHT returns, setting each one's SumKg to
                            // the working value rounded to 2 decimals, and are then sorted.
                            ArrayList batchAL = new ArrayList();
                            Batch tempBatch2 = null;
                            foreach(Batch batch in cloneBatchList)
                            {
                                tempBatch2 = (Batch)BatchHolder.Instance.getBatchFromBatchHT(batch.BatchNo, batch.RemotePcId).EntityObject;
                                tempBatch2.SumKg = Math.Round(batch.SumKg, 2);
                                batchAL.Add(tempBatch2);
                            }
                            ((Silo)cloneSilo).BatchAL = batchAL;

                            batchAL = new ArrayList();
                            tempBatch2 = null;
                            foreach(Batch batch in ((Silo)cloneSilo).AllBatchesAL)
                            {
                                tempBatch2 = (Batch)BatchHolder.Instance.getBatchFromBatchHT(batch.BatchNo, batch.RemotePcId).EntityObject;
                                tempBatch2.SumKg = Math.Round(batch.SumKg, 2);
                                batchAL.Add(tempBatch2);
                            } 
                            ((Silo)cloneSilo).AllBatchesAL = batchAL;
                    
                            ((Silo)cloneSilo).AllBatchesAL.Sort(batchCompare);
                            ((Silo)cloneSilo).BatchAL.Sort(batchCompare);

                            // With false, these rebuilt lists replace the stored ones.
                            replaceMixsilo(cloneSilo, false);
                        }

                        if(rt.TableName.Equals("updateLogBatchAL"))
                        {
                            // The log batches of consumed batches, as the database layer returns
                            // them, leave LogBatchHolder.
                            deleteLogBatchAL = (ArrayList)rt.ReturnObject;
                            foreach(LogBatch lb in deleteLogBatchAL)
                            {
                                LogBatchHolder.Instance.removeLogBatch(lb);
                            }
                        }

                        if(rt.TableName.Equals("TransferId") && (TransferId)rt.ReturnObject != null)
                        {
                            TransferIdHolder.Instance.addNewTransferId(
                                (TransferId)rt.ReturnObject);
                        }

                        if(rt.TableName.Equals("Section"))
                        {
                            // The section comes back with the totals added by
                            // regTransferFromMixsiloBatch. A failed setAttributes returns
                            // CENTER_INTERNAL_ERROR at once, leaving the remaining entries,
                            // including the appended mixsilo, unapplied.
                            Section section1 = (Section)rt.ReturnObject;
                            Pen pen = (Pen)PenHolder.Instance.getPen(section1.Id).EntityObject;
                            if(!SectionHolder.Instance.setAttributes(section1, pen, true))
                            {
                                result.setResult(false, null);
                                result.ErrorCode = ERROR_CODE.CENTER_INTERNAL_ERROR;
                                return result;
                            }
                        }

                    }
                }
                catch(Exception ex)
                {
                    // Entries applied before the failure stay applied, and the virtual batch stays
                    // inserted.
                    LogToFile.Instance.logALineToFile(ex.StackTrace + ", " + ex.Message, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.DATABASE_INSERT_FAILURE;
                    return result;
                }

                LogToFile.Instance.logALineToFile(
                    "regIntakeFromSilo-function succeeded.", false);

                // The BatchConsistOf returned is the one from a "TempBatchConsistOf" entry when
                // one was returned, otherwise the locally built one.
                result.setResult(true, batchConsistOfCloneSilo);
                return result;
            }
        }

        /// <summary>
        /// Registers lostAmount taken off a mixsilo with no destination. It runs the same batch
        /// walk as regTransferFromMixsilo, but every log batch is of type GAIN, no component shares
        /// or section transfer logs are made, and no virtual batch or consist-of is written, since
        /// null goes to regIntakeFromSilo. Returns a plain object on success.
        /// </summary>
        public Result regLossOrGainOnMixsilo(int mixsiloId, double lostAmount,
            LogEvent logEvent,
            PersistentProgramLineState persistentProgramLineState,
            long transferId)
        {
            lock(DatabaseLock.Instance)
            {
                // The log lines here reuse the regIntakeFromSilo texts, so searching the log for
                // them finds both kinds of draw.
                LogToFile.Instance.logALineToFile("regIntakeFromSilo-function started.", true);

                Result result = new Result();

                MP_Mixsilo cloneSilo = ((MP_Mixsilo)Instance.getMixsilo(mixsiloId).EntityObject).clone();
                //every time a transfer of components is registered on a mixsilo, the sections analysis
                //data is updated
                Section section = ((Section)SectionHolder.Instance.getSection(cloneSilo.SectionId).EntityObject).clone();
                ArrayList cloneBatchList = null;
                ArrayList batchList = null;
			
                // test batches and register logBatch
                ArrayList logBatchAL = new ArrayList();
                ArrayList deleteLogBatchAL = new ArrayList();
                Hashtable deleteBatchHT = new Hashtable();
                IComparer batchCompare = new Batch();
                double possibleTransfer = 0;
                TransferId transferIdClone = new TransferId();
                transferIdClone.Id = transferId;
                transferIdClone.TimeStamp = DateTime.Now;
                try
                {
                    LogToFile.Instance.logALineToFile(
                        "regIntakeFromSilo: Updating the silo (Clone).", false);

                    // A loss counts toward TotalConsumption and DailyUseOfComponent just like a
                    // draw. A negative lostAmount works the other way: the content rises, and in
                    // case 4.1.1 the bottom batch's SumKg grows; for example, -5 on a 40 kg batch
                    // gives 45 with a GAIN log of +5.
                    cloneSilo.TotalConsumption = cloneSilo.TotalConsumption + lostAmount;
					
                    possibleTransfer = cloneSilo.ActualContentKg;
                    cloneSilo.ActualContentKg = cloneSilo.ActualContentKg - lostAmount;
                    cloneSilo.DailyUseOfComponent += lostAmount;

                    LogToFile.Instance.logALineToFile(
                        "regIntakeFromSilo: Updating the silo (Clone) done.", false);

                    batchList = cloneSilo.BatchAL;
                    cloneBatchList = new ArrayList();
                    for(int i=0; i < batchList.Count; i++)
                    {
                        cloneBatchList.Add(((Batch)batchList[i]).clone());
                    }
                    
                    cloneBatchList.Sort(batchCompare);

                    LogToFile.Instance.logALineToFile("--- No batches on silo ---", false);

                    // Begin the loop, that does all the calculations
                    double currentRequestedAmount = lostAmount;
                    // The cases match those in regTransferFromMixsilo, and the notes there apply;
                    // only the log type differs, and nothing goes to a section or to component
                    // shares.
                    for(int k=0; k < batchList.Count; k++) 
                    {
                        Batch batchInSilo = (Batch)batchList[k];

                        // 4.1.1
                        if((batchInSilo.SumKg - currentRequestedAmount) > 0) 
                        {
                            LogToFile.Instance.logALineToFile(
                                "regIntakeFromSilo: 4.1.1 if the current Batch on the Silo contains more than enough kg.", false);

                            //change logbatch
                            LogToFile.Instance.logALineToFile(
                                "regIntakeFromSilo: Updating the existing Batch in LogBatch.", false);

                            // Type GAIN with a negative ActualAmount records a loss taken from
                            // this batch.
                            LogBatch logbatch = new LogBatch();
                            logbatch.DatoTid = DateTime.Now;
                            logbatch.Type = LOG_BATCH_TYPE.GAIN;
                            logbatch.Status = LOG_BATCH_STATUS.ACTIVE;
                            logbatch.ActualAmount = - (currentRequestedAmount);
                            logbatch.Description = "Mixsilo " + mixsiloId + " amount used " + currentRequestedAmount;
                            logbatch.FK_IfSilo_ID = cloneSilo.Id;
                            logbatch.FK_Batch_ID = batchInSilo.BatchNo;
                            logbatch.BatchPcid = batchInSilo.RemotePcId;
                            logBatchAL.Add(logbatch);

                            //change batch
                            ((Batch)cloneBatchList[0]).SumKg = ((Batch)cloneBatchList[0]).SumKg - currentRequestedAmount;

                            LogToFile.Instance.logALineToFile(
                                "regIntakeFromSilo: Updating the existing Batch in LogBatch Done.", false);

                            break;	// break out from loop
                        }
                        // 4.1.2 and 4.1.3
                        else if((batchInSilo.SumKg - currentRequestedAmount) ==0) 
                        {
                            LogToFile.Instance.logALineToFile(
                                "regIntakeFromSilo: 4.1.2 & 4.1.3 the current Batch on the Silo contains JUST enough kg.", false);

                            // 4.1.2
                            if(cloneBatchList.Count > 1)
                            { 
                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: 4.1.2 there is more Batch´es on the Silo.", false);

                                //change logbatch
                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: Updating the logbatch (Inactive).", false);

                                LogBatch logbatch = new LogBatch();
                                logbatch.DatoTid = DateTime.Now;
                                logbatch.Type = LOG_BATCH_TYPE.GAIN;
                                logbatch.Status = LOG_BATCH_STATUS.INACTIVE;
                                logbatch.ActualAmount = -(currentRequestedAmount);
                                logbatch.Description = "Mixsilo " + mixsiloId + " amount used " + lostAmount;
                                logbatch.FK_IfSilo_ID = cloneSilo.Id;
                                logbatch.FK_Batch_ID = batchInSilo.BatchNo;
                                logbatch.BatchPcid = batchInSilo.RemotePcId;
                                logBatchAL.Add(logbatch);
                                
                                //change batch
                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: removing the inactive and moving the others down.", false);

                                // Drops index 0 of the working list, the same way as in the draw
                                // method.
                                deleteBatchHT.Add(((Batch)cloneBatchList[0]).BatchNo, (Batch)cloneBatchList[0]);
                                for(int i=0; i < cloneBatchList.Count-1; i++) 
                                {
                                    cloneBatchList[i] = (Batch)cloneBatchList[i+1];
                                }
                                cloneBatchList.Remove((Batch)cloneBatchList[cloneBatchList.Count-1]);

                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: removing the inactive and moving the others down Done.", false);
							
                                //delete old logBatch
                                Hashtable orgLogBatchs = LogBatchHolder.Instance.findLogBatchObj(batchInSilo.BatchNo, batchInSilo.RemotePcId);
                                IDictionaryEnumerator logBatchEnum = orgLogBatchs.GetEnumerator();
                                while(logBatchEnum.MoveNext())
                                {
                                    deleteLogBatchAL.Add(logBatchEnum.Value);
                                }

                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: 4.1.2 there is more Batch´es on the Silo Done.", false);
							
                                break;	// break out from loop
                            }
                            // 4.1.3
                            else // Batch is the last Batch registred on the Silo.
                            {  
                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: 4.1.3 the Batch is the last Batch registred on the Silo.", false);

                                //change logbatch
                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: Continue to use it, update logbatch (Active)", false);

                                LogBatch logbatch = new LogBatch();
                                logbatch.DatoTid = DateTime.Now;
                                logbatch.Type = LOG_BATCH_TYPE.GAIN;
                                logbatch.Status = LOG_BATCH_STATUS.ACTIVE;
                                logbatch.ActualAmount = - (currentRequestedAmount);
                                logbatch.Description = "Mixsilo " + mixsiloId + " amount used " + lostAmount;
                                logbatch.FK_IfSilo_ID = cloneSilo.Id;
                                logbatch.FK_Batch_ID = batchInSilo.BatchNo;
                                logbatch.BatchPcid = batchInSilo.RemotePcId;
                                logBatchAL.Add(logbatch);
                                
                                //change batch
                                ((Batch)cloneBatchList[0]).SumKg = ((Batch)cloneBatchList[0]).SumKg - currentRequestedAmount;
                                result.ExtraMessage = RESULT_EXTRA_MESSAGE.T_MIXSILO_EMPTY;
                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: 4.1.3 the Batch is the last Batch registred on the Silo Done.", false);

                                break;  // break out from loop
                            }
                        }
                        // 4.1.4 and 4.1.5 
                        else if((batchInSilo.SumKg - currentRequestedAmount) < 0) 
                        {
                            LogToFile.Instance.logALineToFile(
                                "regIntakeFromSilo: 4.1.4 & 4.1.5 the current Batch on the Silo DOS NOT contain enough kg.", false);

                            // 4.1.4
                            if(cloneBatchList.Count > 1) 
                            { 
                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: 4.1.4 there are more Batch´es on the Silo.", false);
							
                                // A 0 kg batch among others is removed without a log, as in the
                                // draw method.
                                if(batchInSilo.SumKg == 0) 
                                {

                                    LogToFile.Instance.logALineToFile(
                                        "regIntakeFromSilo: batchInSilo.SumKg == 0.", false);
                                    //delete
                                    LogToFile.Instance.logALineToFile(
                                        "regIntakeFromSilo: Removing batch from silo", false);

                                    deleteBatchHT.Add(((Batch)cloneBatchList[0]).BatchNo, (Batch)cloneBatchList[0]);
                                    for(int i=0; i < cloneBatchList.Count - 1; i++) 
                                    {
                                        cloneBatchList[i] = (Batch)cloneBatchList[i+1];
                                    }
                                    cloneBatchList.Remove((Batch)cloneBatchList[cloneBatchList.Count - 1]);

                                    LogToFile.Instance.logALineToFile(
                                        "regIntakeFromSilo: Removed batch from silo", false);
							
                                    //delete old logBatch
                                    Hashtable orgLogBatchs = LogBatchHolder.Instance.findLogBatchObj(batchInSilo.BatchNo, batchInSilo.RemotePcId);
                                    IDictionaryEnumerator logBatchEnum = orgLogBatchs.GetEnumerator();
                                    while(logBatchEnum.MoveNext())
                                    {
                                        deleteLogBatchAL.Add(logBatchEnum.Value);
                                    }
                                    LogToFile.Instance.logALineToFile(
                                        "regIntakeFromSilo: Go to next batch.", false);
                                }
                                else 
                                {
                                    LogToFile.Instance.logALineToFile(
                                        "regIntakeFromSilo: Updating the logBatch (Inactive)", false);

                                    LogBatch logbatch = new LogBatch();
                                    logbatch.DatoTid = DateTime.Now;
                                    logbatch.Type = LOG_BATCH_TYPE.GAIN;
                                    logbatch.Status = LOG_BATCH_STATUS.INACTIVE;
                                    logbatch.ActualAmount = -batchInSilo.SumKg;
                                    logbatch.Description = "Mixsilo " + mixsiloId + " amount used " + batchInSilo.SumKg;
                                    logbatch.FK_IfSilo_ID = cloneSilo.Id;
                                    logbatch.FK_Batch_ID = batchInSilo.BatchNo;
                                    logbatch.BatchPcid = batchInSilo.RemotePcId;
                                    logBatchAL.Add(logbatch);

                                    deleteBatchHT.Add(((Batch)cloneBatchList[0]).BatchNo, (Batch)cloneBatchList[0]);
                                    for(int i=0; i < cloneBatchList.Count-1; i++) 
                                    {
                                        cloneBatchList[i] = (Batch)cloneBatchList[i+1];
                                    }
                                    cloneBatchList.Remove((Batch)cloneBatchList[cloneBatchList.Count-1]);

                                    //delete old logBatch
                                    Hashtable orgLogBatchs = LogBatchHolder.Instance.findLogBatchObj(batchInSilo.BatchNo, batchInSilo.RemotePcId);
                                    IDictionaryEnumerator logBatchEnum = orgLogBatchs.GetEnumerator();
                                    while(logBatchEnum.MoveNext())
                                    {
                                        deleteLogBatchAL.Add(logBatchEnum.Value);
                                    }
                                    // The remainder carries on to the next batch.
                                    currentRequestedAmount = currentRequestedAmount - batchInSilo.SumKg;

                                    LogToFile.Instance.logALineToFile(
                                        "regIntakeFromSilo: Updating the logBatch (Inactive) done", false);
                                    LogToFile.Instance.logALineToFile(
                                        "regIntakeFromSilo: 4.1.4 there are more Batch´es on the Silo Done.", false);
                                
                                }
                            }

                            // 4.1.5
                            else 
                            { // this Batch is the last Batch registred on the Silo.
                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: 4.1.5 this Batch is the last Batch registred on the Silo.", false);

                                //change logbatch
                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: Updating the logbatch (Active).", false);

                                LogBatch logbatch = new LogBatch();
                                logbatch.DatoTid = DateTime.Now;
                                logbatch.Type = LOG_BATCH_TYPE.GAIN;
                                logbatch.Status = LOG_BATCH_STATUS.ACTIVE;
                                logbatch.ActualAmount = - (currentRequestedAmount);
                                logbatch.Description = "Mixsilo " + mixsiloId + " amount used " + currentRequestedAmount;
                                logbatch.FK_IfSilo_ID = cloneSilo.Id;
                                logbatch.FK_Batch_ID = batchInSilo.BatchNo;
                                logbatch.BatchPcid = batchInSilo.RemotePcId;
                                logBatchAL.Add(logbatch);

                                //change batch
                                if(batchInSilo.Amount>0) 
                                { //kontrol om lademølle = modtag behp. ellers er batch næsten tom og skal ikke trækkes fra!
                        
                                    LogToFile.Instance.logALineToFile( 
                                        "regIntakeFromSilo: batchInSilo.Amount: " + batchInSilo.Amount, false);
                                    ((Batch)cloneBatchList[0]).SumKg = Math.Round(((Batch)cloneBatchList[0]).SumKg - currentRequestedAmount, 2);
                                }
                                else 
                                {
                                    LogToFile.Instance.logALineToFile(
                                        "regIntakeFromSilo: Stock management not available", false);

                                    // As in the draw method, a last batch without Amount puts the
                                    // content back to its value before the loss.
                                    cloneSilo.ActualContentKg = possibleTransfer;
                                }

                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: Updating the logbatch (Active) done.", false);
                                result.ExtraMessage = RESULT_EXTRA_MESSAGE.T_MIXSILO_EMPTY;
                                LogToFile.Instance.logALineToFile(
                                    "regIntakeFromSilo: 4.1.5 this Batch is the last Batch registred on the Silo Done.", false);
							
                                break;	// break out from loop
                            }
                        }
                    }
                }
                catch(Exception ex)
                {
                    LogToFile.Instance.logALineToFile(ex.StackTrace + ", " + ex.Message, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.MIXSILO_FAILURE;
                    return result;
                }

                ArrayList sqlStatements = null; 
                try
                {
                    // null for the consist-of, because a loss creates no virtual batch.
                    sqlStatements = new InsertStatements().regIntakeFromSilo(null, logBatchAL, 
                        cloneSilo, deleteLogBatchAL, logEvent, 
                        persistentProgramLineState, transferIdClone, section);

                    // As in the draw method, the mixsilo is reloaded and appended, so it is
                    // applied after the returned entries.
                    MP_Mixsilo origMixsilo = new LoadStatements().loadSingleMixsilo(cloneSilo.MixsiloId);
                    sqlStatements.Add(new RelatedTable("mixsilo", origMixsilo));
                    //update states 
                    foreach(RelatedTable rt in sqlStatements)
                    {			

                        if(rt.TableName.Equals("insertLogBatchAL"))
                        {
                            logBatchAL = (ArrayList)rt.ReturnObject;
                            foreach(LogBatch lb in logBatchAL)
                            {
                                LogBatchHolder.Instance.addNewLogBatch(lb);
                            }
                        }

                        if(rt.TableName.Equals("LogEvent"))
                        {
                            // we don't receive our own log events
                            // therefore we have to add the log events "manually"

                            LogEventHolder.Instance.addNewLogEvent((LogEvent)rt.ReturnObject);

                            GuiHelperComponent.Instance.insertLogEvent((LogEvent)rt.ReturnObject);

                        }

                        if(rt.TableName.Equals("PersistentProgramLineState") && (PersistentProgramLineState)rt.ReturnObject != null)
                        {
                            // Central have a PeristentProgramLineState object that Sequence needs
                            // to read. Therefore this object needs to be passed on
                            PersistentProgramLineStateHolder.Instance.replacePersistentProgramLineState(
                                (PersistentProgramLineState)rt.ReturnObject);

                        }

                        if(rt.TableName.Equals("mixsilo"))
                        {
                            // The lists are rebuilt exactly as the draw method rebuilds them,
                            // before the stored mixsilo is replaced.
                            MP_Mixsilo cloneSiloLogBatchLists = cloneSilo.clone();

                            cloneSilo = (MP_Mixsilo)rt.ReturnObject;
                            cloneSilo.AllBatchesAL = cloneSiloLogBatchLists.AllBatchesAL;

                            IDictionaryEnumerator hashEnum = deleteBatchHT.GetEnumerator();
                            while(hashEnum.MoveNext())
                            {
                                Batch tempBatch = (Batch)hashEnum.Value;
                                Batch siloBatch = null;
                                for(int j=0;j<cloneSilo.AllBatchesAL.Count; j++)
                                {
                                    siloBatch = (Batch)cloneSilo.AllBatchesAL[j];
                                    if(siloBatch.BatchNo == tempBatch.BatchNo)
                                    {
                                        break;
                                    }
                                }
                                cloneSilo.AllBatchesAL.Remove(siloBatch);
                            }
                    
                            for(int j=0;j<cloneBatchList.Count; j++)
                            {
                                Batch tempBatch = (Batch)cloneBatchList[j];
                                for(int k=0; k<cloneSilo.AllBatchesAL.Count;k++)
                                {
                                    Batch siloBatch = null;
                                    siloBatch = (Batch)cloneSilo.AllBatchesAL[k];
                                    if(tempBatch.BatchNo == siloBatch.BatchNo)
                                    {
                                        siloBatch.SumKg = Math.Round(tempBatch.SumKg, 2);
                                    }
                                }
                            }

                            ArrayList batchAL = new ArrayList();
                            Batch tempBatch2 = null;
                            foreach(Batch batch in cloneBatchList)
                            {
                                tempBatch2 = (Batch)BatchHolder.Instance.getBatchFromBatchHT(batch.BatchNo, batch.RemotePcId).EntityObject;
                                tempBatch2.SumKg = Math.Round(batch.SumKg, 2);
                                batchAL.Add(tempBatch2);
                            }
                            cloneSilo.BatchAL = batchAL;

                            batchAL = new ArrayList();
                            tempBatch2 = null;
                            foreach(Batch batch in cloneSilo.AllBatchesAL)
                            {
                                tempBatch2 = (Batch)BatchHolder.Instance.getBatchFromBatchHT(batch.BatchNo, batch.RemotePcId).EntityObject;
                                tempBatch2.SumKg = Math.Round(batch.SumKg, 2);
                                batchAL.Add(tempBatch2);
                            } 
                            cloneSilo.AllBatchesAL = batchAL;
                    
                            cloneSilo.AllBatchesAL.Sort(batchCompare);
                            cloneSilo.BatchAL.Sort(batchCompare);

                            replaceMixsilo(cloneSilo, false);
                        }

                        if(rt.TableName.Equals("updateLogBatchAL"))
                        {
                            deleteLogBatchAL = (ArrayList)rt.ReturnObject;
                            foreach(LogBatch lb in deleteLogBatchAL)
                            {
                                LogBatchHolder.Instance.removeLogBatch(lb);
                            }
                        }

                        if(rt.TableName.Equals("TransferId") && (TransferId)rt.ReturnObject != null)
                        {
                            TransferIdHolder.Instance.addNewTransferId(
                                (TransferId)rt.ReturnObject);
                        }

                        if(rt.TableName.Equals("Section"))
                        {
                            // A returned section is applied as in the draw method, although this
                            // method never adds to the section itself.
                            Section section1 = (Section)rt.ReturnObject;
                            Pen pen = (Pen)PenHolder.Instance.getPen(section1.Id).EntityObject;
                            if(!SectionHolder.Instance.setAttributes(section1, pen, true))
                            {
                                result.setResult(false, null);
                                result.ErrorCode = ERROR_CODE.CENTER_INTERNAL_ERROR;
                                return result;
                            }
                        }

                    }
                }
                catch(Exception ex)
                {
                    LogToFile.Instance.logALineToFile(ex.StackTrace + ", " + ex.Message, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.DATABASE_INSERT_FAILURE;
                    return result;
                }

                LogToFile.Instance.logALineToFile(
                    "regIntakeFromSilo-function succeeded.", false);

                // Success carries a plain new object as its entity, so callers get only Succeed
                // and ExtraMessage from it.
                result.setResult(true, new object());
                return result;
            }
        }

	    /// <summary>
	    /// Adds one batch's contribution to the cloned section's running totals and builds the
	    /// transfer log batch for it, returning the log even when it was left empty. The section
	    /// clone is changed in place, so the same object later passed to regIntakeFromSilo carries
	    /// every contribution of one draw.
	    /// </summary>
	    private LogBatch regTransferFromMixsiloBatch(MP_Mixsilo cloneSilo, Section clonSection, Batch batchInSilo, double componentAmount) 
		{
            LogBatch logbatch = new LogBatch();

			// With a section, the totals grow by the amount and by amount-weighted batch values:
			// Ana_v_3 and Ana_v_4 are divided by 100, Ana_v_7 by 1000, and Ana_v_1, Ana_v_2 and
			// Price are used as they stand. For example, 50 kg at Ana_v_3 = 88 adds 44 to
			// SumDrymatter, and at Price 2 adds 100 to SumCost.
			if(cloneSilo.SectionId>0) 
			{
				clonSection.RetDatoTid = DateTime.Now;
				clonSection.SumAmount = clonSection.SumAmount + componentAmount;
				clonSection.SumDrymatter = clonSection.SumDrymatter + (batchInSilo.Ana_v_3 * componentAmount / 100);
				clonSection.SumEnergy1 = clonSection.SumEnergy1 + (batchInSilo.Ana_v_1 * componentAmount);
				clonSection.SumEnergy2 = clonSection.SumEnergy2 + (batchInSilo.Ana_v_2 * componentAmount);
				clonSection.SumRawProtein = clonSection.SumRawProtein + (batchInSilo.Ana_v_4 * componentAmount / 100);
				clonSection.SumPhosphorus = clonSection.SumPhosphorus + (batchInSilo.Ana_v_7 * componentAmount / 1000);
				clonSection.SumCost = clonSection.SumCost + (batchInSilo.Price * componentAmount);
				// BatchHolder adjusts the per-component amounts for the section and returns the
				// table, which is stored back.
				clonSection.ComponentPerSectionHT = (Hashtable)BatchHolder.Instance.adjustComponentPerSection(componentAmount, batchInSilo, clonSection.ComponentPerSectionHT, clonSection.Id);

				// The transfer log is filled only when the mixsilo's pen PC is this machine or
				// unset (0); otherwise a LogBatch with none of these fields set is returned, and
				// the caller still adds it to its list.
				if(cloneSilo.PenPcid ==  ProcessControllerHolder.Instance.ThisMachine.Id || cloneSilo.PenPcid == 0)
                {
					//Get the pen, to obtain the PenTid
					Pen pen = (Pen)PenHolder.Instance.getPen(cloneSilo.SectionId).EntityObject;
					// The pen is fetched by SectionId to obtain both its id and its Tid for the
					// log.
					logbatch.DatoTid = DateTime.Now;
					logbatch.Type = LOG_BATCH_TYPE.BORTF_TIL_FODRINGSSEKTION;
					logbatch.Status = LOG_BATCH_STATUS.INACTIVE;
					logbatch.ActualAmount = componentAmount;
					logbatch.Description = "Used from Mixsilo";
					logbatch.FK_IfPen_ID = pen.Id;
					logbatch.FK_IfPen_tID = pen.Tid;
					logbatch.FK_ToBatch_ID = batchInSilo.BatchNo;
					logbatch.CalcFeedingAmount = componentAmount;
					logbatch.BatchPcid = batchInSilo.RemotePcId;
				}
			}
			else
			{
				//Get the pen, to obtain the PenTid
				Pen pen = (Pen)PenHolder.Instance.getPen(cloneSilo.MixsiloId).EntityObject;
				// Without a section (SectionId 0 or below), no totals change and the pen is looked
				// up by MixsiloId instead; on this branch the log is always filled.
				logbatch.DatoTid = DateTime.Now;
				logbatch.Type = LOG_BATCH_TYPE.BORTF_TIL_FODRINGSSEKTION;
				logbatch.Status = LOG_BATCH_STATUS.INACTIVE;
				logbatch.ActualAmount = componentAmount;
				logbatch.Description = "Used from Mixsilo";
				logbatch.FK_IfPen_ID = pen.Id;
				logbatch.FK_IfPen_tID = pen.Tid;
				logbatch.FK_ToBatch_ID = batchInSilo.BatchNo;
				logbatch.CalcFeedingAmount = componentAmount;
				logbatch.BatchPcid = batchInSilo.RemotePcId;
			}
			return logbatch;
		}

		/// <summary>
		/// Merges the share of each component of transferedBatch for a drawn amount into the shared
		/// table, keyed by component id. Each share is the component's amount scaled by amount /
		/// batch.Amount; for example, 50 kg of a component in a 200 kg batch with 40 kg drawn gives
		/// 10 kg. A batch with Amount 0 or less contributes 0 kg per component but still adds
		/// entries.
		/// </summary>
		public void addBatchConsistOfsToTransferHT(Hashtable transferedBatchConsistOfsHT, Batch transferedBatch, double amount)
		{
			// The BatchConsistOf objects scaled below belong to this clone. The first one seen for
			// a component is stored in the table as is, and later shares for that component are
			// added onto it.
			Batch batch = transferedBatch.clone();
			BatchConsistOf tempBCO = null;
			Batch cBatch1 = null;
			Batch cBatch2 = null;
			foreach(BatchConsistOf bco in batch.BatchConsistOfHT.Values)
			{
				if(batch.Amount > 0)
				{
					bco.ComponentAmount = (amount / batch.Amount) * bco.ComponentAmount;
				}
				else
				{
					bco.ComponentAmount = 0;
				}
				if(!transferedBatchConsistOfsHT.ContainsKey(bco.FK_Component_ID))
				{
					transferedBatchConsistOfsHT.Add(bco.FK_Component_ID, bco);
					continue;
				}
				else
				{
					tempBCO = (BatchConsistOf)transferedBatchConsistOfsHT[bco.FK_Component_ID];
					//		if the ID's of the Component Batches on the BCOs are the same, its ok just to add them
					// 		else we need to check wich of the Batches have the earliest DeliveryDate and then add
					//      the two BCOs and update the Component Batch ID of the BCO
					if(tempBCO.FK_Batch_ID == bco.FK_Batch_ID)
					{
						tempBCO.ComponentAmount += bco.ComponentAmount;
					}
					else
					{
						tempBCO.ComponentAmount += bco.ComponentAmount;
						// Both component batches are fetched by their FK_ComponentBatch_ID and PC
						// id. A missing one is logged with LOSS_LOG enabled, and the entry then
						// keeps its current component batch.
						cBatch1 = (Batch)BatchHolder.Instance.getBatchFromBatchHT(bco.FK_ComponentBatch_ID, bco.RemotePcId).EntityObject;
						cBatch2 = (Batch)BatchHolder.Instance.getBatchFromBatchHT(tempBCO.FK_ComponentBatch_ID, tempBCO.RemotePcId).EntityObject;
						if(cBatch1 == null)
						{
                            LogToFile.enableLog(EXTENDED_LOG_MODE.LOSS_LOG);
                            LogToFile.Instance.logALineToFile(
                                "Missing Component batch with id : " + bco.FK_ComponentBatch_ID + " and pcid : " 
                                + bco.RemotePcId + " ComponentId : " + bco.FK_Component_ID, true);
						}
						if(cBatch2 == null)
						{
                            LogToFile.enableLog(EXTENDED_LOG_MODE.LOSS_LOG);
                            LogToFile.Instance.logALineToFile(
                                "Missing Component batch with id : " + tempBCO.FK_ComponentBatch_ID + " and pcid : " 
                                + tempBCO.RemotePcId + " ComponentId : " + tempBCO.FK_Component_ID, true);
						}
						if(cBatch1 != null && cBatch2 != null)
						{
							// Only a strictly earlier delivery re-points the entry; equal ticks
							// keep the current one, and FK_Batch_ID on the entry is left as it
							// was.
							if(cBatch1.DeliveryDate.Ticks < cBatch2.DeliveryDate.Ticks)
							{
								tempBCO.FK_ComponentBatch_ID = cBatch1.BatchNo;
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// Marks a log order as completed and lowers the mixsilo's waiting-order count by one,
        /// writing both through UpdateStatements and applying the returned objects. Returns the
        /// stored mixsilo on success; on an exception it logs and returns the Result without
        /// setResult.
        /// </summary>
        public Result regMixTransferCompleted(int mixsiloId,
            int logOrderId)
        {
            lock(DatabaseLock.Instance)
            {
                Result result = new Result();

                try
                {
                    // Also taken by updateNumberOfWaitingOrders; both methods already hold
                    // DatabaseLock and take this lock inside it.
                    lock(m_regMixTransferCompletedLock)
                    {
                        LogOrder origLogOrder = (LogOrder)LogOrderHolder.Instance.getLogOrder(logOrderId).EntityObject;
                        // The order and the mixsilo are cloned, so the stored objects only change
                        // through replaceLogOrder and replaceMixsilo after the write.
                        LogOrder newLogOrder = origLogOrder.clone();
                        newLogOrder.Status = LOG_ORDER_STATUS.COMPLETED;
					
                        MP_Mixsilo origMixsilo = (MP_Mixsilo)getMixsilo(mixsiloId).EntityObject;
                        MP_Mixsilo newMixsilo = origMixsilo.clone();

                        // check that we don't have a negativt number of orders
                        if(newMixsilo.NumberOfOrdersWaiting > 0)
                        {
                            // For example, 3 waiting becomes 2; at 0 the count stays 0 and only a
                            // log line is written.
                            newMixsilo.NumberOfOrdersWaiting -= 1;
                        }
                        else
                        {
                            LogToFile.Instance.logALineToFile("NumberOfOrdersWaiting on mixsilo: " + newMixsilo.MixsiloId + " not > 0", true);
                        }

                        // Writes the completed order and the new count together; the entries are
                        // matched with ==, which compares strings ordinally and case-sensitively.
                        ArrayList sqlStatements = new UpdateStatements().regTransferToMixsilo(newLogOrder, newMixsilo);

                        foreach(RelatedTable rt in sqlStatements)
                        {
                            if(rt.TableName == "MP_Mixsilo")
                            {
                                // With true, the stored batch lists are kept, and only fields such
                                // as the order count are copied.
                                replaceMixsilo((MP_Mixsilo)rt.ReturnObject,
                                    true);
                            }
                            if(rt.TableName == "LogOrder")
                            {
                                LogOrderHolder.Instance.replaceLogOrder((LogOrder)rt.ReturnObject);
                            }
                        }
                        // origMixsilo is the stored instance, so it already carries the new count;
                        // the GUI gets a clone of it.
                        result.setResult(true, origMixsilo);
                        //update GUI
                        GuiHelperComponent.Instance.updateMixsilo(origMixsilo.clone());
                        return result;
                    }
                }
                catch(Exception ex)
                {
                    LogToFile.Instance.logALineToFile(ex.Message + "\n" + ex.StackTrace, true);
                    return result;
                }
            }
        }

        /// <summary>
        /// Recounts the orders waiting for a mixsilo, locally and on at most one other PC, and
        /// writes the total through updateMixsilo when it differs from the stored count. The Result
        /// is updateMixsilo's when a write happens, a fresh Result without setResult when the count
        /// already matched, or false with no error code on any exception.
        /// </summary>
        public Result updateNumberOfWaitingOrders(int mixsiloId)
        {
            lock(DatabaseLock.Instance)
            {
                Result result = new Result();
                try
                {
                    lock(m_regMixTransferCompletedLock)
                    {
                        MP_Mixsilo origMixsilo = (MP_Mixsilo)getMixsilo(mixsiloId).EntityObject;

                        int numberOfWaitingOrders = 0;
                        // get within this Center.Future -- that doesn't schedule (only return final orders)
                        int numberOfOrdersInFuture = LogOrderHolder.Instance.getNumberOfWaitingOrdersForMixsilo(mixsiloId);
                        // A negative count means the lookup failed; throwing sends it to the
                        // catch, so nothing is written.
                        if(numberOfOrdersInFuture >= 0)
                        {
                            numberOfWaitingOrders += numberOfOrdersInFuture;
                        }
                        else
                        {
                            throw new Exception("Check number of orders waiting failed (return -1)");
                        }

                        // get from other Centers
                        SystemSettings numberOfCentersWithFutureSetting = (SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(
                            LIQUID_SYSTEM_SETTINGS.NUMBER_OF_HOLDERS_WITH_FUTURE).EntityObject;

                        // Value1 of this setting is used as a PC id: it is compared with this
                        // machine's Id and is the target of sendMsg.
                        int numberOfCentersWithFuture = numberOfCentersWithFutureSetting.Value1;

                        // The other PC is asked only when it is a different machine and the
                        // setting is above 0; for example, Value1 = 2 on PC 1 asks PC 2, while
                        // Value1 = 1 on PC 1, or 0 anywhere, uses the local count alone.
                        if(ProcessControllerHolder.Instance.ThisMachine.Id != numberOfCentersWithFuture
                            && numberOfCentersWithFuture > 0)
                        {
                            PCComObj tempOut = PDBServiceAgent.Instance.sendMsg(
                                new RemoteGetNumberOfWaitingOrders(mixsiloId),
                                numberOfCentersWithFuture);
                            // A reply of any other type is ignored and the local count stands
                            // alone; a negative remote count throws like the local one.
                            if(tempOut.Type == REMOTE_RETURN_TYPE.REMOTE_NUMBER_OF_ORDERS_WAITING)
                            {
                                if(((RemoteNumberOfWaitingOrders)tempOut).NumberOfWaitingOrders >= 0)
                                {
                                    numberOfWaitingOrders += ((RemoteNumberOfWaitingOrders)tempOut).NumberOfWaitingOrders;
                                }
                                else
                                {
                                    throw new Exception("Check number of orders waiting failed (return -1)");
                                }
                            }
                        }
           

                        // For example, 2 local plus 1 remote against a stored 2 gives 3, so a
                        // clone carrying 3 is written; a match leaves everything as it is.
                        if(numberOfWaitingOrders != origMixsilo.NumberOfOrdersWaiting)
                        {
                            MP_Mixsilo newMixsilo = origMixsilo.clone();
                            newMixsilo.NumberOfOrdersWaiting = numberOfWaitingOrders;
                            // updateMixsilo takes DatabaseLock again, which works because C# locks
                            // are reentrant; it writes to the database and copies onto the stored
                            // instance.
                            result = this.updateMixsilo(new Result(newMixsilo));
                        }
                    }
                }
                catch(Exception)
                {
                    result.setResult(false, null);
                }
                return result;
            }
        }


        /// <summary>
        /// Dryfeed counterpart of viewAllMixsiloLogicPhysicIO. It first adds eight shared rows for
        /// weighting units 1 to 8 from fixed logic ids, then fifteen rows for each stored mixsilo
        /// with MixsiloId above 0, each logic id being a fixed offset plus MixsiloId. All rows go
        /// through one SortedList keyed by LogicIOId and come out in ascending logic id order.
        /// </summary>
        public Result df_viewAllMixsiloLogicPhysicIO()
        {
            lock(DatabaseLock.Instance)
            {
                Result result = new Result();
                SortedList combineInSameListWithKey = new SortedList();
                ViewLogicPhysicIOsList_Adv list = new ViewLogicPhysicIOsList_Adv();

                IDictionaryEnumerator mixsiloEnum = m_mixsilosHT.GetEnumerator();
                try
                {
                    //Create the GP-input terminals
                    {
                        // These eight rows depend on no mixsilo and are added even when the table
                        // is empty; they carry no Id or Name.
                        ViewLogicPhysicIOs vLPIO = new ViewLogicPhysicIOs();
                        vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_MIXSILO_SHARED;
                        vLPIO.DF_MixsiloType = DF_MIXSILO_INPUT_OUTPUT_TYPE.WEIGHTING_UNIT_1;

                        LogicIO logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(24402).EntityObject;
                        vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                        combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);

                        vLPIO = new ViewLogicPhysicIOs();
                        vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_MIXSILO_SHARED;
                        vLPIO.DF_MixsiloType = DF_MIXSILO_INPUT_OUTPUT_TYPE.WEIGHTING_UNIT_2;

                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(24403).EntityObject;
                        vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                        combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);

                        vLPIO = new ViewLogicPhysicIOs();
                        vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_MIXSILO_SHARED;
                        vLPIO.DF_MixsiloType = DF_MIXSILO_INPUT_OUTPUT_TYPE.WEIGHTING_UNIT_3;

                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(24404).EntityObject;
                        vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                        combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);

                        vLPIO = new ViewLogicPhysicIOs();
                        vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_MIXSILO_SHARED;
                        vLPIO.DF_MixsiloType = DF_MIXSILO_INPUT_OUTPUT_TYPE.WEIGHTING_UNIT_4;

                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(24405).EntityObject;
                        vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                        combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);

                        vLPIO = new ViewLogicPhysicIOs();
                        vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_MIXSILO_SHARED;
                        vLPIO.DF_MixsiloType = DF_MIXSILO_INPUT_OUTPUT_TYPE.WEIGHTING_UNIT_5;

                        // Units 5 to 8 use the fixed ids 24902 to 24905, after 24402 to 24405 for
                        // units 1 to 4.
                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(24902).EntityObject;
                        vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                        combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);

                        vLPIO = new ViewLogicPhysicIOs();
                        vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_MIXSILO_SHARED;
                        vLPIO.DF_MixsiloType = DF_MIXSILO_INPUT_OUTPUT_TYPE.WEIGHTING_UNIT_6;

                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(24903).EntityObject;
                        vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                        combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);

                        vLPIO = new ViewLogicPhysicIOs();
                        vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_MIXSILO_SHARED;
                        vLPIO.DF_MixsiloType = DF_MIXSILO_INPUT_OUTPUT_TYPE.WEIGHTING_UNIT_7;

                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(24904).EntityObject;
                        vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                        combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);

                        vLPIO = new ViewLogicPhysicIOs();
                        vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_MIXSILO_SHARED;
                        vLPIO.DF_MixsiloType = DF_MIXSILO_INPUT_OUTPUT_TYPE.WEIGHTING_UNIT_8;

                        logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(24905).EntityObject;
                        vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                        combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);
                    }

                    // Per-mixsilo ids are offset plus MixsiloId; for example, MixsiloId 2 gives
                    // 15002, 15202, 15402 and so on. With offsets 100 apart, the keys stay
                    // distinct only while MixsiloId is at most 100: 15500 + 101 and 15600 + 1 both
                    // give 15601, and the duplicate SortedList.Add throws into the catch.
                    while(mixsiloEnum.MoveNext())
                    {
                        MP_Mixsilo mixsilo = (MP_Mixsilo)mixsiloEnum.Value;
                        if(mixsilo.MixsiloId > 0)
                        {
                            ViewLogicPhysicIOs vLPIO = new ViewLogicPhysicIOs();
                            vLPIO.Id = mixsilo.MixsiloId;
                            vLPIO.Name = mixsilo.Name;
                            vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_MIXSILO_SHARED;
                            vLPIO.DF_MixsiloType = DF_MIXSILO_INPUT_OUTPUT_TYPE.MIXSILO1_UNLOADING;

                            LogicIO logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(15000+mixsilo.MixsiloId).EntityObject;
                            vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                            combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);

                            vLPIO = new ViewLogicPhysicIOs();
                            vLPIO.Id = mixsilo.MixsiloId;
                            vLPIO.Name = mixsilo.Name;
                            vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_MIXSILO_SHARED;
                            vLPIO.DF_MixsiloType = DF_MIXSILO_INPUT_OUTPUT_TYPE.MIXSILO1_MIXING_STARTED;

                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(
                                15200 + mixsilo.MixsiloId).EntityObject;
                            vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                            combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);

                            vLPIO = new ViewLogicPhysicIOs();
                            vLPIO.Id = mixsilo.MixsiloId;
                            vLPIO.Name = mixsilo.Name;
                            vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_MIXSILO_SHARED;
                            vLPIO.DF_MixsiloType = DF_MIXSILO_INPUT_OUTPUT_TYPE.MIXSILO1_MIXING_COMPLETED;

                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(
                                15400 + mixsilo.MixsiloId).EntityObject;
                            vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                            combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);

                            vLPIO = new ViewLogicPhysicIOs();
                            vLPIO.Id = mixsilo.MixsiloId;
                            vLPIO.Name = mixsilo.Name;
                            vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_MIXSILO_SHARED;
                            vLPIO.DF_MixsiloType = DF_MIXSILO_INPUT_OUTPUT_TYPE.MIXSILO1_BOARD;

                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(
                                15500 + mixsilo.MixsiloId).EntityObject;
                            vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                            combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);

                            vLPIO = new ViewLogicPhysicIOs();
                            vLPIO.Id = mixsilo.MixsiloId;
                            vLPIO.Name = mixsilo.Name;
                            vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_MIXSILO_SHARED;
                            vLPIO.DF_MixsiloType = DF_MIXSILO_INPUT_OUTPUT_TYPE.MIXSILO2_UNLOADING;

                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(
                                15600 + mixsilo.MixsiloId).EntityObject;
                            vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                            combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);

                            vLPIO = new ViewLogicPhysicIOs();
                            vLPIO.Id = mixsilo.MixsiloId;
                            vLPIO.Name = mixsilo.Name;
                            vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_MIXSILO_SHARED;
                            vLPIO.DF_MixsiloType = DF_MIXSILO_INPUT_OUTPUT_TYPE.MIXSILO2_MIXING_STARTED;

                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(
                                15700 + mixsilo.MixsiloId).EntityObject;
                            vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                            combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);

                            vLPIO = new ViewLogicPhysicIOs();
                            vLPIO.Id = mixsilo.MixsiloId;
                            vLPIO.Name = mixsilo.Name;
                            vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_MIXSILO_SHARED;
                            vLPIO.DF_MixsiloType = DF_MIXSILO_INPUT_OUTPUT_TYPE.MIXSILO1_LOWER_SENSOR;

                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(
                                22300 + mixsilo.MixsiloId).EntityObject;
                            vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                            combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);

                            vLPIO = new ViewLogicPhysicIOs();
                            vLPIO.Id = mixsilo.MixsiloId;
                            vLPIO.Name = mixsilo.Name;
                            vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_MIXSILO_SHARED;
                            vLPIO.DF_MixsiloType = DF_MIXSILO_INPUT_OUTPUT_TYPE.MIXSILO1_ERROR;

                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(
                                25000 + mixsilo.MixsiloId).EntityObject;
                            vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                            combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);

                            vLPIO = new ViewLogicPhysicIOs();
                            vLPIO.Id = mixsilo.MixsiloId;
                            vLPIO.Name = mixsilo.Name;
                            vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_MIXSILO_SHARED;
                            vLPIO.DF_MixsiloType = DF_MIXSILO_INPUT_OUTPUT_TYPE.MIXSILO1_COMPENSATION_EMPTY;

                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(
                                25100 + mixsilo.MixsiloId).EntityObject;
                            vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                            combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);

                            vLPIO = new ViewLogicPhysicIOs();
                            vLPIO.Id = mixsilo.MixsiloId;
                            vLPIO.Name = mixsilo.Name;
                            vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_MIXSILO_SHARED;
                            vLPIO.DF_MixsiloType = DF_MIXSILO_INPUT_OUTPUT_TYPE.MIXSILO1_COMPENSATION_ON;

                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(
                                25200 + mixsilo.MixsiloId).EntityObject;
                            vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                            combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);

                            vLPIO = new ViewLogicPhysicIOs();
                            vLPIO.Id = mixsilo.MixsiloId;
                            vLPIO.Name = mixsilo.Name;
                            vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_MIXSILO_SHARED;
                            vLPIO.DF_MixsiloType = DF_MIXSILO_INPUT_OUTPUT_TYPE.MIXSILO1_COMPENSATION_OFF;

                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(
                                25300 + mixsilo.MixsiloId).EntityObject;
                            vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                            combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);

                            vLPIO = new ViewLogicPhysicIOs();
                            vLPIO.Id = mixsilo.MixsiloId;
                            vLPIO.Name = mixsilo.Name;
                            vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_MIXSILO_SHARED;
                            vLPIO.DF_MixsiloType = DF_MIXSILO_INPUT_OUTPUT_TYPE.MIXSILO2_COMPENSATION_CHANGE_MATERIAL_TYPE;

                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(
                                25600 + mixsilo.MixsiloId).EntityObject;
                            vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                            combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);


                            vLPIO = new ViewLogicPhysicIOs();
                            vLPIO.Id = mixsilo.MixsiloId;
                            vLPIO.Name = mixsilo.Name;
                            vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_MIXSILO_SHARED;
                            vLPIO.DF_MixsiloType = DF_MIXSILO_INPUT_OUTPUT_TYPE.MIXSILO2_UPPER_SENSOR;

                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(
                                22400 + mixsilo.MixsiloId).EntityObject;
                            vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                            combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);

                            vLPIO = new ViewLogicPhysicIOs();
                            vLPIO.Id = mixsilo.MixsiloId;
                            vLPIO.Name = mixsilo.Name;
                            vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_MIXSILO_SHARED;
                            vLPIO.DF_MixsiloType = DF_MIXSILO_INPUT_OUTPUT_TYPE.MIXSILO1_EMPTY_COMPENSATION;

                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(
                                25400 + mixsilo.MixsiloId).EntityObject;
                            vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                            combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);

                            vLPIO = new ViewLogicPhysicIOs();
                            vLPIO.Id = mixsilo.MixsiloId;
                            vLPIO.Name = mixsilo.Name;
                            vLPIO.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_MIXSILO_SHARED;
                            vLPIO.DF_MixsiloType = DF_MIXSILO_INPUT_OUTPUT_TYPE.MIXSILO2_EMPTY_COMPENSATION;

                            logicIO = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(
                                25500 + mixsilo.MixsiloId).EntityObject;
                            vLPIO = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(vLPIO,logicIO);
                            combineInSameListWithKey.Add(vLPIO.LogicIOId, vLPIO);
                        }
                    }

                    mixsiloEnum = combineInSameListWithKey.GetEnumerator();
                    while(mixsiloEnum.MoveNext())
                    {
                        list.Add((ViewLogicPhysicIOs)mixsiloEnum.Value);
                    }
					
                    result.setResult(true, list);
                }
                catch(Exception ex)
                {
                    // A failure on any row returns DATABASE_FAILURE with no list, not a partial
                    // one.
                    LogToFile.Instance.logALineToFile("getViewOutletLogicPhysicIO: " 
                        + ex.Message + ", " + ex.StackTrace, true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.DATABASE_FAILURE;
                    return result;
                }
                return result;
            }
        }
    }
}
