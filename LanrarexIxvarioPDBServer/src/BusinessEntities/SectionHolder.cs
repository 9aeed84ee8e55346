/*
 * Keeps the server's in-memory set of sections, each with its pens and components-per-section,
 * plus a table of timed section values, and keeps them in step with the database through the
 * insert, load, update and delete statement objects. At startup the components-per-section table
 * and the pen holder's pens must be loaded first, because loadSections attaches both to the
 * freshly loaded sections and then computes each section's summary fields from its pens. A section
 * edit is fanned out to every pen of the section, written to the database, and then folded back
 * into the cached objects and pushed to the pen holder, log holder, GUI and subscribers. Most
 * public methods take the process-wide DatabaseLock and also sectionHT's SyncRoot around table
 * access; C# locks are reentrant on one thread, so these methods can call each other while holding
 * them. The IO views are built from logic IO ids formed by adding fixed offsets to a section id.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    using Lanrarex.Ixvario.PDBServer.BusinessComponents;
    using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;
    using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
    using Lanrarex.Ixvario.PDBServer.ServiceAgents;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Singleton that owns the cached sections and section values, keeps their derived summary
    /// fields, and builds the IO mapping views for sections.
    /// </summary>
    public class SectionHolder
    {
        /// <summary>
        /// The one shared instance, created on first access through Instance.
        /// </summary>
        private static SectionHolder instance;
        /// <summary>
        /// Cached sections keyed by section Id. loadSections replaces the whole table, and its
        /// SyncRoot guards single reads and enumerations. Updates copy properties onto the existing
        /// entries instead of swapping them, so a Section reference taken from here stays the live
        /// object after updateSection or setAttributes runs.
        /// </summary>
        private Hashtable sectionHT = new Hashtable();      
        /// <summary>
        /// Section values keyed by a string built from the section id and the value's timestamp
        /// down to the second. getSectionValues and insertSectionValues must build that key in
        /// exactly the same format, or lookups miss entries that were inserted.
        /// </summary>
        private Hashtable sectionValuesHT = new Hashtable();                                                                 
        /// <summary>
        /// Staging table filled by loadComponentPerSections. loadSections reads it and adds each
        /// entry to the ComponentPerSectionHT of the section named by its FK_Section_ID, so it must
        /// be loaded before loadSections runs.
        /// </summary>
        private Hashtable componentPerSectionHT = new Hashtable();
        /// <summary>
        /// One statement object per database operation kind. These are the only paths this class
        /// uses to read from or write to the database.
        /// </summary>
        private InsertStatements insertStatement = new InsertStatements();
        private LoadStatements loadStatement = new LoadStatements();        
        private UpdateStatements updateStatement = new UpdateStatements();
        private DeleteStatements deleteStatement = new DeleteStatements(); 
        /// <summary>
        /// Added to a section Id to get the logic IO id of that section's water counter, e.g.
        /// section 7 gives 7 + 21100 = 21107. getIOForSectionWater later looks up the stored
        /// LogicIOWaterCounter.
        /// </summary>
        private const int logicIOWaterCounterOffset = 21100;
        /// <summary>
        /// Added to a section Id to get the logic IO id of the section temperature input, e.g.
        /// section 7 gives 41107. getIOForSectionTemperature reads this back through
        /// LogicIOSectionTemperature.
        /// </summary>
        private const int logicIOSectionTemperatureOffset = 41100; 
        
        /// <summary>
        /// Private, so every instance comes through the Instance property.
        /// </summary>
        private SectionHolder()
        {
            this.sectionHT = new Hashtable();
        }
        
        /// <summary>
        /// Looks up one cached section by id and never touches the database. The Result is true
        /// with the section when the id is present, and false with a null entity when it is not.
        /// </summary>
        public Result getSection(int sectionId)
        {
            // The process-wide database lock serialises this read with any update or reload of the
            // section table that is in progress.
            object locker = DatabaseLock.Instance;
            lock (locker)
            {
                Result result = new Result();
                try
                {
                    Section section = null;
                    // The table's SyncRoot is taken only for the single indexer read. The returned
                    // Section is then used outside it, because entries are mutated in place rather
                    // than replaced.
                    lock (this.sectionHT.SyncRoot)
                    {
                        section = (Section) this.sectionHT[sectionId];
                    }
                    // A Hashtable indexer returns null for a missing key instead of throwing, so
                    // an unknown id ends up here on the false branch and not in the catch.
                    if (section != null)
                    {
                        result.setResult(true, section);
                    }
                    else
                    {
                        result.setResult(false, section);
                    }
                }
                catch (Exception)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.NO_ERROR;
                    return result;
                }
                return result;
            }
        }
        
        /// <summary>
        /// Returns every cached section as a SectionList ordered by section id. The Hashtable's own
        /// enumeration order is arbitrary, so the entries are first copied into a SortedList and
        /// the list is built from that.
        /// </summary>
        public Result getAllSections()
        {
            object locker = DatabaseLock.Instance;
            lock (locker)
            {
                Result result = new Result();
                SectionList list = new SectionList();
                // SortedList orders its entries by key. With section ids 3, 1 and 2 in the table,
                // the list comes out as 1, 2, 3.
                SortedList sortedList = new SortedList();
                IDictionaryEnumerator enumerator = null;
                // The start and end log lines bracket the time spent holding sectionHT's lock. The
                // end line is not written when the catch returns early.
                LogToFile.Instance.logALineToFile("getAllSections...Start: lock sectionHT", true);
                lock (sectionHT.SyncRoot)
                {
                    enumerator = sectionHT.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            // SortedList.Add compares keys, so every key in sectionHT has to be of
                            // one comparable type (the int section ids). A mixed key type would
                            // throw here and the call would fail with INTERNAL_ERROR.
                            sortedList.Add(enumerator.Key, enumerator.Value);
                        }
                        enumerator = sortedList.GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            list.List.Add((Section)enumerator.Value);
                        }
                        result.setResult(true, list);
                    }
                    catch (Exception ex)
                    {
                        // Logs the message and stack trace before reporting INTERNAL_ERROR, so a
                        // failed sort or cast can still be traced afterwards.
                        LogToFile.Instance.logALineToFile(ex.Message + ", " + ex.StackTrace, true);
                        result.setResult(false, null);
                        result.ErrorCode = ERROR_CODE.INTERNAL_ERROR;
                        return result;
                    }
                }                
                LogToFile.Instance.logALineToFile("getAllSections...End: lock sectionHT", true);
                return result;
            }
        }

        /// <summary>
        /// Hands the section table itself to setResult, with no sorting or filtering. A caller that
        /// enumerates what it receives does so outside sectionHT's SyncRoot.
        /// </summary>
        public Result getAllSectionsHT()
        {
            object locker = DatabaseLock.Instance;
            lock (locker)
            {
                Result result = new Result();
                try
                {
                    result.setResult(true, this.sectionHT);
                }
                catch (Exception)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.INTERNAL_ERROR;
                    return result;
                }
                return result;
            }
        }

        /// <summary>
        /// Builds (id-as-string, name) pairs for every section except Id 0, in ascending id order,
        /// by reusing getAllSections. The result is an ArrayList of DictionaryEntry, suited to a
        /// lookup or selection list.
        /// </summary>
        public Result getAllSectionsDefinitions()
        {
            object locker = DatabaseLock.Instance;
            lock (locker)
            {
                Result result = new Result();
                ArrayList list = new ArrayList();
				SectionList list2;
                try
                {
                    // This nested call takes DatabaseLock again on the same thread. Monitor locks
                    // are reentrant, so it does not deadlock. Any exception from the cast or the
                    // enumeration falls into the catch below.
                    list2 = (SectionList) this.getAllSections().EntityObject;
                    foreach (Section section in list2.List)
                    {
                        // Id 0 is left out of this list. getIOForSectionWater and
                        // getIOForSectionTemperature also consider only ids above zero.
                        if (section.Id != 0)
                        {
                            // The key is the id as text. Section 12 named "North" becomes the
                            // entry ("12", "North").
                            list.Add(new DictionaryEntry(section.Id.ToString(), section.Name));
                        }
                    }
                }
                catch (Exception)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.INTERNAL_ERROR;
                    return result;
                }
                result.setResult(true, list);
                return result;
            }
        }

        /// <summary>
        /// Returns the components-per-section of one cached section as a
        /// ComponentPerSectionList_Adv, ordered by their table keys. An unknown section id gives
        /// SECTION_DOES_NOT_EXIST instead of an empty list.
        /// </summary>
        public Result getComponentPerSection(int sectionId)
        {
            object locker = DatabaseLock.Instance;
            lock (locker)
            {
                Result result = new Result();
                Section section = null;
                ComponentPerSectionList_Adv list = new ComponentPerSectionList_Adv();
                SortedList sortedList = new SortedList();
                lock (this.sectionHT.SyncRoot)
                {
                    // The indexer returns null for a missing id, and the check below turns that
                    // into SECTION_DOES_NOT_EXIST.
                    section = (Section)this.sectionHT[sectionId];
                }
                if (section == null)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.SECTION_DOES_NOT_EXIST;
                    return result;
                }

                // The section's component table is enumerated under DatabaseLock only, not under
                // sectionHT's SyncRoot. Code that changes ComponentPerSectionHT while holding
                // DatabaseLock therefore cannot interleave with this loop.
                IDictionaryEnumerator enumerator = section.ComponentPerSectionHT.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        // Sorted by key, as in getAllSections. The keys of ComponentPerSectionHT
                        // are the component-per-section Ids that loadSections and
                        // updateComponentPerSection insert under.
                        sortedList.Add(enumerator.Key, enumerator.Value);
                    }
                    enumerator = sortedList.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        list.Add((ComponentPerSection)enumerator.Value);
                    }
                    result.setResult(true, list);
                }
                catch (Exception)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.INTERNAL_ERROR;
                    return result;
                }
                return result;
            }
        }

        /// <summary>
        /// Reads the retrieval sections from the database on every call, not from the cache, and
        /// keeps those whose RetDatoTid lies within fromDate..toDate, both ends included. The
        /// result is a Hashtable of stripped clones keyed by Tid.
        /// </summary>
        public Result FDB_getSections(DateTime fromDate, DateTime toDate)
        {
            object locker = DatabaseLock.Instance;
            lock (locker)
            {
                Result result = new Result();
                Hashtable hashtable = new Hashtable();
                try
                {
                    // The database holds one record per logged revision, which is why this query
                    // is used instead of sectionHT. Here the key is Tid, whereas the cached table
                    // uses Id.
                    Hashtable hashtable2 = this.loadStatement.loadRetrievalSections();
                    IDictionaryEnumerator enumerator = hashtable2.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        Section section = (Section)enumerator.Value;
                        // Comparing Ticks makes both bounds inclusive. A section retired exactly
                        // at toDate is kept, and one retired one tick later is not. Ticks ignore
                        // DateTimeKind, so both ends and the stored value are compared as raw
                        // clock values.
                        if ((section.RetDatoTid.Ticks >= fromDate.Ticks) && (section.RetDatoTid.Ticks <= toDate.Ticks))
                        {
                            // The filtering works on a clone, and PensHT and ComponentPerSectionHT
                            // are then cleared on that clone, so the returned sections carry no
                            // pen or component entries.
                            Section section2 = section.clone();
                            section2.PensHT.Clear();
                            section2.ComponentPerSectionHT.Clear();
                            // Hashtable.Add throws on a repeated Tid. That exception ends in the
                            // catch and fails the whole call with AN_ERROR_HAS_OCCURRED.
                            hashtable.Add(section2.Tid, section2);
                        }
                    }
                    result.setResult(true, hashtable);
                }
                catch (Exception)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.AN_ERROR_HAS_OCCURRED;
                    return result;
                }
                return result;
            }
        }

        /// <summary>
        /// Applies an edited section to every pen of the cached section, writes the section, the
        /// pens and an optional log event to the database, and then merges the stored results back
        /// into the cached section, the pen holder, the log holder and the GUI. withLog stamps the
        /// section as a new revision that points back to the previous Tid. The result is returned
        /// on inResult and carries the cached section on success.
        /// </summary>
        public Result updateSection(Result inResult, bool withLog)
        {
            // Marks the start of a critical calculation for the thread priority component. Each
            // return path shown below calls leavingCriticalCalculation first, so the two calls
            // stay paired.
            ChangeThreadPriority_BC.Instance.enteringCriticalCalculation();
            LogToFile.Instance.logALineToFile("updateSection-function started.", false);
            object locker = DatabaseLock.Instance;
            lock (locker)
            {
                Section section = null;
                Section section2 = (Section)inResult.EntityObject;
                Section section3 = null;
                ArrayList newPen = new ArrayList();
                string oldName = null;
                LogEvent newLogEvent = null;

                Pen pen;
                Pen newObject;
                IDictionaryEnumerator enumerator;

                lock (sectionHT.SyncRoot)
                {
                    // The incoming section is matched to the cache by Id. Its own Tid is not used
                    // for the lookup.
                    section = (Section)sectionHT[section2.Id];
                }

                // An unknown section id is reported as SECTION_VALUES_DOES_NOT_EXIST. The thread
                // priority marker is released before returning.
                if (section == null)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.SECTION_VALUES_DOES_NOT_EXIST;
                    ChangeThreadPriority_BC.Instance.leavingCriticalCalculation();
                    return inResult;
                }

                // The name is kept from before the update, so a rename can be detected after the
                // merge and propagated to the AMENU IO points.
                oldName = section.Name;

                // The cached Tid overrides whatever Tid the caller sent, so the database update
                // and the revision chain below start from the record that is current in memory.
                if (section.Tid != section2.Tid)
                {
                    section2.Tid = section.Tid;
                }
                
                // Snapshot of the incoming per-section values taken before the withLog stamping.
                // After the database round trip these values are copied back onto the stored
                // section, so the request's Day, Weight, sums and so on survive even if the
                // returned object lacks them.
                section3 = section2.clone();

                // A log event is generated from the difference between the cached and the incoming
                // section only when a real user id is attached. A login with UserId -1 leaves
                // newLogEvent null, and the statements receive null.
                if (inResult.Login.UserId != -1)
                {
                    newLogEvent = LogEventHolder.Instance.generateLogEvent(section, section2, inResult.Login.UserId);
                }

                // With logging, the new record links to the previous one through PrevtID. Its
                // OprDatoTid takes the RetDatoTid the caller sent, and RetDatoTid becomes the
                // current local time.
                if (withLog)
                {
                    section2.PrevtID = section.Tid;
                    section2.OprDatoTid = section2.RetDatoTid;
                    section2.RetDatoTid = DateTime.Now;
                }

                try
                {
                    pen = null;
                    newObject = null;
                    // Builds one modified clone per pen of the cached section. Only the clones go
                    // to the database, and the cached pens are replaced later from the returned
                    // "Pen" table.
                    enumerator = section.PensHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        pen = (Pen)enumerator.Value;
                        newObject = pen.clone();
                        // A negative section value means "leave each pen's own value", which
                        // matches the -1 that the setX helpers produce when pens disagree. Only
                        // non-negative values overwrite the pen.
                        if (section2.Day >= 0)
                            newObject.Days = section2.Day;
                        // The section weight is copied to every pen as it is, fraction included.
                        if (section2.Weight >= 0)
                            newObject.Weight = section2.Weight;
                        // When only the weight changed, the age is derived from it. Example: a pen
                        // at 30 days and 20 kg with section Weight 25 and Day -1: the weight
                        // differs and the days match, so Days becomes whatever getAgeFromWeight
                        // returns for 25, unless it returns -1. The next check then sees the days
                        // changed but the weight not equal to the original, so the weight is not
                        // re-derived.
                        if (pen.Weight != newObject.Weight && pen.Days == newObject.Days)
                        {
                            int newAge = MixFunctions.Instance.getAgeFromWeight(newObject.Weight, pen);
                            if (newAge != -1)
                                newObject.Days = newAge;
                        }
                        // The mirror case: when only the days changed, the weight is taken from
                        // getWeightFromAge for the new age, unless that returns -1. When both the
                        // days and the weight changed, both explicit values are kept and neither
                        // is derived.
                        if (pen.Days != newObject.Days && pen.Weight == newObject.Weight)
                        {
                            double newWeight = MixFunctions.Instance.getWeightFromAge(newObject.Days, pen);
                            if (newWeight != -1)
                                newObject.Weight = newWeight;
                        }
                        if (section2.Big >= 0)
                            newObject.NoOfSows = section2.Big;
                        if (section2.Small >= 0)
                            newObject.NoOfPigs = section2.Small;
                        if (section2.RecipeId >= 0)
                            newObject.Mixture = section2.RecipeId;
                        if (section2.CurveId >= 0)
                            newObject.Curve_ID = section2.CurveId;
                        // Only '+' and '-' are applied. Any other sign, such as the '!' that
                        // setDeviationSign uses when pens disagree, leaves each pen's deviation
                        // unchanged.
                        if (section2.DeviationSign == '+' || section2.DeviationSign == '-')
                            newObject.Deviation = section2.DeviationSign;
                        if (section2.DeviationDays >= 0)
                            newObject.DeviationDays = section2.DeviationDays;
                        if (section2.DeviationPct >= 0)
                            newObject.DeviationPercent = section2.DeviationPct;
                        if (section2.PenDays >= 0)
                            newObject.PenDays = section2.PenDays;
                        if (section2.FixAmount >= 0)
                            newObject.FixedQuantity = section2.FixAmount;
                        // ValveStatus travels on the section as an int, so -1 means "mixed / leave
                        // unchanged". A non-negative value is cast back to FEEDINGVALVE_STATUS for
                        // the pen.
                        if (section2.ValveStatus >= 0)
                            newObject.ValveStatus = (FEEDINGVALVE_STATUS)section2.ValveStatus;
                        if (section2.PctOfMaxDayAmount >= 0)
                            newObject.PercentOfMaxDailyQuantity = section2.PctOfMaxDayAmount;
                        if (section2.GroupId >= 0)
                            newObject.Group_ID = section2.GroupId;
                        
                        newPen.Add(newObject);
                    }
                }
                catch (Exception)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.SECTION_VALUES_DOES_NOT_EXIST;
                    ChangeThreadPriority_BC.Instance.leavingCriticalCalculation();
                    return inResult;
                }
                
                ArrayList rltList = null;
                try
                {
                    // The two statements differ only in whether the section row is written as a
                    // logged revision. Both receive the same pen clones and the same log event
                    // (possibly null), and both return the stored rows as a list of RelatedTable
                    // entries.
                    if (withLog)
                        rltList = this.updateStatement.updateSectionPenWithLog(section2, newPen, newLogEvent);
                    else
                        rltList = this.updateStatement.updateSectionPenWithOutLog(section2, newPen, newLogEvent);

                    foreach (RelatedTable table in rltList)
                    {
                        if (table.TableName.Equals("Section"))
                        {
                            // The stored section replaces the request object. The cached section's
                            // pen and component tables are then attached to it, so the property
                            // copy below keeps those tables on the cached section.
                            section2 = (Section)table.ReturnObject;
                            section2.PensHT = section.PensHT;
                            section2.ComponentPerSectionHT = section.ComponentPerSectionHT;
                            // The per-section values come from section3, the snapshot taken before
                            // the revision stamping, and not from the database result.
                            section2.Day = section3.Day;
                            section2.Weight = section3.Weight;
                            section2.Big = section3.Big;
                            section2.Small = section3.Small;
                            section2.RecipeId = section3.RecipeId;
                            section2.CurveId = section3.CurveId;
                            section2.DeviationSign = section3.DeviationSign;
                            section2.DeviationDays = section3.DeviationDays;
                            section2.DeviationPct = section3.DeviationPct;
                            section2.PenDays = section3.PenDays;
                            section2.FixAmount = section3.FixAmount;
                            section2.SumWeight = section3.SumWeight;
                            section2.SumBig = section3.SumBig;
                            section2.SumSmall = section3.SumSmall;
                            section2.SumNitrogen = section3.SumNitrogen;
                            section2.FeedingAmount = section3.FeedingAmount;
                            section2.PctOfMaxDayAmount = section3.PctOfMaxDayAmount;
                            section2.ValveStatus = section3.ValveStatus;
                            section2.GroupId = section3.GroupId;
                            // The logic IO ids are recomputed from the Id, e.g. Id 4 gives 21104
                            // and 41104, exactly as setAttributes computes them.
                            section2.LogicIOWaterCounter = section2.Id + logicIOWaterCounterOffset;
                            section2.LogicIOSectionTemperature = section2.Id + logicIOSectionTemperatureOffset;
                            section2.CurrentTemp = section3.CurrentTemp;
                            section2.CurrentWaterUsage = section3.CurrentWaterUsage;
                            // These comparisons run before copyPropertiesOnEntityObject, while
                            // section still holds the old flags. Moving them below the copy would
                            // compare the new values with themselves, and TaskScheduler would
                            // never be told about a change.
                            if (section2.TempBalancing != section.TempBalancing)
                                TaskScheduler.Instance.setSingleSectionTempBalancing(section2);
                            if (section2.WaterBalancing != section.WaterBalancing)
                                TaskScheduler.Instance.setSingleSectionWaterBalancing(section2);
                            section2.TempAdSignal = section3.TempAdSignal;
                            section2.WaterAdCounter = section3.WaterAdCounter;
                            // Every property except Id is copied onto the cached section object,
                            // so references to it held elsewhere see the update without the table
                            // being touched.
                            BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(section2, section, "Id");
                        }
                        if (table.TableName.Equals("Pen"))
                        {
                            // The "Pen" table returns the stored pens. Each one replaces its entry
                            // in PenHolder and is pushed to the GUI.
                            newPen = (ArrayList)table.ReturnObject;
                            foreach (Pen penTemp in newPen)
                            {
                                PenHolder.Instance.replacePen(penTemp);
								GuiHelperComponent.Instance.updatePen(penTemp);
                            }
                        }
                        // The log table can come back with a null object, for example when no user
                        // id produced a log event, so null is checked before adding the event and
                        // showing it.
                        if (table.TableName.Equals("LogEvent") && (LogEvent)table.ReturnObject != null)
                        {
                            LogEventHolder.Instance.addNewLogEvent((LogEvent)table.ReturnObject);
                            GuiHelperComponent.Instance.insertLogEvent((LogEvent)table.ReturnObject);
                        }
                    }
                }
                catch (Exception exception)
                {
                    LogToFile.Instance.logALineToFile(exception.Message + ", " + exception.StackTrace, true);
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.COULD_NOT_UPDATE_IN_DATABASE;
                    ChangeThreadPriority_BC.Instance.leavingCriticalCalculation();
                    return inResult;
                }
                // Recomputes the section's summary fields (Day, Weight, sums, valve status and
                // others) from the pens in its PensHT, without a GUI refresh.
                setAttributes(section.Id, false);
                inResult.setResult(true, section);
                // After a rename on an AMENU plant, the new name is pushed to the section's IO
                // points. The result has already been set to success before this step.
                if (oldName != section.Name && ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.AMENU)
                {
                    LogicIO newLogicIO;
                    PhysicIO newPhysicIO;
                    try
                    {

                    // Each block looks up the logic IO at a fixed offset plus the section id, then
                    // its physical IO by Tid, and updates both with the section id and new name.
                    // These are the same eleven offsets that df_viewSectionLogicPhysicIO lists.
                    newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(11800 + section.Id).EntityObject);
                    newPhysicIO = (PhysicIO)(LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(newLogicIO.FK_PhysicIO_tID).EntityObject);
                    LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(newPhysicIO, newLogicIO, true, section.Id, section.Name);

                    newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(16900 + section.Id).EntityObject);
                    newPhysicIO = (PhysicIO)(LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(newLogicIO.FK_PhysicIO_tID).EntityObject);
                    LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(newPhysicIO, newLogicIO, true, section.Id, section.Name);

                    newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(16000 + section.Id).EntityObject);
                    newPhysicIO = (PhysicIO)(LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(newLogicIO.FK_PhysicIO_tID).EntityObject);
                    LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(newPhysicIO, newLogicIO, true, section.Id, section.Name);

                    newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(16100 + section.Id).EntityObject);
                    newPhysicIO = (PhysicIO)(LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(newLogicIO.FK_PhysicIO_tID).EntityObject);
                    LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(newPhysicIO, newLogicIO, true, section.Id, section.Name);
                    
                    newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(26100 + section.Id).EntityObject);
                    newPhysicIO = (PhysicIO)(LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(newLogicIO.FK_PhysicIO_tID).EntityObject);
                    LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(newPhysicIO, newLogicIO, true, section.Id, section.Name);

                    newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(26700 + section.Id).EntityObject);
                    newPhysicIO = (PhysicIO)(LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(newLogicIO.FK_PhysicIO_tID).EntityObject);
                    LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(newPhysicIO, newLogicIO, true, section.Id, section.Name);

                    newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(26800 + section.Id).EntityObject);
                    newPhysicIO = (PhysicIO)(LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(newLogicIO.FK_PhysicIO_tID).EntityObject);
                    LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(newPhysicIO, newLogicIO, true, section.Id, section.Name);
                    
                    newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(25800 + section.Id).EntityObject);
                    newPhysicIO = (PhysicIO)(LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(newLogicIO.FK_PhysicIO_tID).EntityObject);
                    LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(newPhysicIO, newLogicIO, true, section.Id, section.Name);

                    newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(25900 + section.Id).EntityObject);
                    newPhysicIO = (PhysicIO)(LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(newLogicIO.FK_PhysicIO_tID).EntityObject);
                    LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(newPhysicIO, newLogicIO, true, section.Id, section.Name);

                    newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(26000 + section.Id).EntityObject);
                    newPhysicIO = (PhysicIO)(LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(newLogicIO.FK_PhysicIO_tID).EntityObject);
                    LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(newPhysicIO, newLogicIO, true, section.Id, section.Name);

                    newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(26900 + section.Id).EntityObject);
                    newPhysicIO = (PhysicIO)(LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(newLogicIO.FK_PhysicIO_tID).EntityObject);
                    LogicalToPhysicalHolder.Instance.updateLogicPhysicIOState(newPhysicIO, newLogicIO, true, section.Id, section.Name);
                    }
                    catch (Exception exception)
                    {
                        // A failure in any of the IO renames is only logged. Later blocks are
                        // skipped, and the update is still returned as succeeded.
                        LogToFile.Instance.logALineToFile(exception.Message + ", " + exception.StackTrace, true);
                    }
                }
            }
            // Released after the database lock, on the success path, as the pair of
            // enteringCriticalCalculation.
            ChangeThreadPriority_BC.Instance.leavingCriticalCalculation();

            LogToFile.Instance.logALineToFile("updateSection-function succeeded.", false);
            return inResult;
        }
        
        /// <summary>
        /// Writes one edited component-per-section to the database and replaces the matching entry
        /// in its section's component table, then refreshes that section in the GUI. Log events
        /// returned alongside are added to LogEventHolder and shown.
        /// </summary>
        public Result updateComponentPerSection(Result inResult)
        {
            object locker = DatabaseLock.Instance;
            lock (locker)
            {
                Result result = new Result();
                ComponentPerSection section = null;
                Section section2 = null;
                try
                {
                    section = (ComponentPerSection)inResult.EntityObject;
                    // The owning section is found through getSection, which takes DatabaseLock
                    // again (reentrant) and returns the cached section object, not a copy.
                    section2 = (Section)getSection(section.FK_Section_ID).EntityObject;                    
                }
                catch (Exception)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.SECTION_VALUES_DOES_NOT_EXIST;
                    return result;
                }
                
                ArrayList rltList = null;
                try
                {
                    // No log event is passed, so any "LogEvent" table that comes back holds
                    // whatever the statement produced itself.
                    rltList = this.updateStatement.updateComponentPerSection(section, null);
                    foreach (RelatedTable table in rltList)
                    {
                        if (table.TableName.Equals("ComponentPerSection"))
                        {
                            section = (ComponentPerSection)table.ReturnObject;
                            // The indexer assigns by Id, so it replaces the cached entry with the
                            // stored one, or adds it if the id is new.
                            section2.ComponentPerSectionHT[section.Id] = section;
                            GuiHelperComponent.Instance.updateSection(section2, false);
                        }
                        if (table.TableName.Equals("LogEvent") && (LogEvent)table.ReturnObject != null)
                        {
                            LogEventHolder.Instance.addNewLogEvent((LogEvent)table.ReturnObject);
                            GuiHelperComponent.Instance.insertLogEvent((LogEvent)table.ReturnObject);
                        }
                    }
                    result.setResult(true, section);
                }
                catch (Exception exception)
                {
                    LogToFile.Instance.logALineToFile(exception.Message + ", " + exception.StackTrace, true);
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.COULD_NOT_UPDATE_IN_DATABASE;
                    return inResult;
                }                
                return result;
            }
        }
        
        /// <summary>
        /// This method take two input;(1) id of the ArticleType effected (2) new name
        /// then it will check on the ComponentPerSection, if the id of ArticleType proccude
        /// in the ComponentPerSection the comp. id it will update it with the new name
        /// </summary>
        public void updateComponentNameOnComponentPerSection(int componentId, string newComponentName)
        {
            // Runs without DatabaseLock or sectionHT's SyncRoot, unlike the other mutators, and
            // any exception, including one from a table changing during enumeration, is swallowed
            // silently.
            try
            {
                foreach (Section section2 in this.sectionHT.Values)
                {                    
                    if (section2.ComponentPerSectionHT.Count > 0)
                    {
						// Console trace listing each section that has components. It has no effect
						// on the rename.
						Console.WriteLine("Section no. " + section2.Id + " section.ComponentPerSectionHT.Count: " + section2.ComponentPerSectionHT.Count);
                    }
                    foreach (ComponentPerSection section3 in section2.ComponentPerSectionHT.Values)
                    {
                        // Components match on FK_Component_ID. Only the first match in each
                        // section is renamed, because the loop breaks right after it, and each
                        // section is published to subscribers at most once.
                        if (section3.FK_Component_ID == componentId)
                        {
                            section3.ComponentName = newComponentName;                                                        
                            // The whole section is sent to all subscribers, the caller included,
                            // so clients replace their copy of the section and its component names
                            // with it.
                            ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.Section, section2, Status.Update);
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Rebuilds the section cache from the database. It attaches every pen from PenHolder and
        /// every component-per-section from componentPerSectionHT to its section, and computes each
        /// section's summary fields. It returns false on the first failure and leaves the cache
        /// partly built.
        /// </summary>
        public bool loadSections()
        {
            object locker = DatabaseLock.Instance;
            lock (locker)
            {
                try
                {
                    lock (sectionHT.SyncRoot)
                    {
                        // The whole table is replaced with a newly loaded one. Any Section
                        // references handed out before this point no longer belong to the cache.
                        sectionHT = loadStatement.loadAllSections();
                    }
                    // Uses PenHolder's in-memory pens, so PenHolder must already be loaded.
                    // Otherwise sections get no pens and their summary fields stay as loaded.
                    Hashtable penHT = (Hashtable)PenHolder.Instance.getAllPensHT().EntityObject;
                    Section section = null;
                    Pen pen = null;
                    IDictionaryEnumerator enumerator = penHT.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        pen = (Pen)enumerator.Value;
                        lock (sectionHT.SyncRoot)
                        {
                            // A pen whose Section_Id is not in the table yields a null section,
                            // and the Add below throws. Hashtable.Add also throws on a repeated
                            // pen Id. Either case makes loadSections return false.
                            section = (Section)sectionHT[pen.Section_Id];
                        }
                        section.PensHT.Add(pen.Id, pen);
                    }
                    
                    IDictionaryEnumerator enumerator2;

                    lock (sectionHT.SyncRoot)
                    {
                        enumerator2 = sectionHT.GetEnumerator();
                        while (enumerator2.MoveNext())
                        {
                            section = (Section)enumerator2.Value;
                            // Summary fields are computed per section only after every pen has
                            // been attached, because each setX helper reads the section's complete
                            // PensHT. setAttributes takes sectionHT's SyncRoot again, which is
                            // fine since the lock is reentrant.
                            setAttributes(section.Id, false);
                        }
                    }
                    
                    ComponentPerSection componentPerSection = null;
                    // componentPerSectionHT must have been filled by loadComponentPerSections
                    // beforehand. An empty table leaves every section without components, and no
                    // error is raised.
                    enumerator2 = componentPerSectionHT.GetEnumerator();
                    while (enumerator2.MoveNext())
                    {
                        componentPerSection = (ComponentPerSection)enumerator2.Value;
                        lock (sectionHT.SyncRoot)
                        {
                            section = (Section)sectionHT[componentPerSection.FK_Section_ID];
                        }
                        // As with pens, an unknown FK_Section_ID or a repeated component Id throws
                        // and makes the load return false.
                        section.ComponentPerSectionHT.Add(componentPerSection.Id, componentPerSection);
                    }
                }
                catch (Exception exception)
                {
                    // Only the stack trace is logged, not the message.
                    LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                    return false;
                }
                return true;
            }
        }
        
        /// <summary>
        /// Replaces the staging table that loadSections distributes to sections. It returns false
        /// on any exception and logs nothing.
        /// </summary>
        public bool loadComponentPerSections()
        {
            object locker = DatabaseLock.Instance;
            lock (locker)
            {
                try
                {
                    componentPerSectionHT = loadStatement.loadAllComponentPerSections();
                }
                catch (Exception)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Replaces the whole section-values table from the database. cleanupSectionValues also
        /// calls it after deleting rows.
        /// </summary>
        public bool loadSectionValues()
        {
            object locker = DatabaseLock.Instance;
            lock (locker)
            {
                try
                {
                    sectionValuesHT = loadStatement.loadAllSectionValues();
                }
                catch (Exception exception)
                {
                    LogToFile.Instance.logALineToFile(exception.Message + " " + exception.StackTrace, true);
                    return false;
                }
                
                return true;
            }
        }
                
        /// <summary>
        /// Returns the section-values table without taking DatabaseLock, so it can run while a
        /// reload replaces the field.
        /// </summary>
        public Result getAllSectionValuesHT()
        {
            Result result = new Result();
            result.setResult(true, sectionValuesHT);
            return result;
        }

        /// <summary>
        /// Finds the values of one section at one timestamp, matching to the second. A timestamp
        /// that differs only in milliseconds maps to the same key.
        /// </summary>
        public Result getSectionValues(int sectionId, DateTime time)
        {
            object locker = DatabaseLock.Instance;
            lock (locker)
            {
                Result result = new Result();
                try
                {
                    // The key is "id,day:month:year,hour:minute:second" with no zero padding.
                    // Section 3 at day 5, month 2, 08:07:09 becomes "3,5:2:<year>,8:7:9". The
                    // colons and commas keep values such as day 1 month 11 and day 11 month 1 from
                    // colliding.
                    SectionValues sectionValues = (SectionValues)sectionValuesHT[sectionId + "," + time.Day + ":" + time.Month + 
                        ":" + time.Year + "," + time.Hour + ":" + time.Minute + ":" + time.Second];
                    if (sectionValues == null)
                    {
                        result.setResult(false, null);
                        result.ErrorCode = ERROR_CODE.SECTION_VALUES_DOES_NOT_EXIST;
                        return result;
                    }
                    result.setResult(true, sectionValues);
                }
                catch (Exception)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.SECTION_VALUES_DOES_NOT_EXIST;
                    return result;
                }
                return result;
            }
        }
        
        /// <summary>
        /// Updates one section-values record in the database and copies the stored values onto the
        /// cached object found under the same section id and timestamp. A record not present in the
        /// cache is rejected before anything is written.
        /// </summary>
        public Result updateSectionValues(Result inResult)
        {
            object locker = DatabaseLock.Instance;
            lock (locker)
            {
                SectionValues sectionValues = null;
                SectionValues newObject = (SectionValues)inResult.EntityObject;
                // This relies on getSectionValues giving a null entity for a missing key, which
                // the check below turns into SECTION_VALUES_DOES_NOT_EXIST.
                sectionValues = (SectionValues)getSectionValues(newObject.SectionId, newObject.Time).EntityObject;
                if (sectionValues == null)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.SECTION_VALUES_DOES_NOT_EXIST;
                    return inResult;
                }
                try
                {
                    newObject = this.updateStatement.updateSectionValues(newObject);
                    // An empty exclusion name is passed, so the copy onto the cached instance is
                    // meant to include Id as well, unlike the section copies, which pass "Id".
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newObject, sectionValues, "");
                }
                catch (Exception)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.COULD_NOT_UPDATE_IN_DATABASE;
                    return inResult;
                }
                inResult.setResult(true, sectionValues);
                return inResult;
            }
        }

        /// <summary>
        /// Inserts a new section-values record into the database and the cache and notifies
        /// subscribers. It returns the stored object, or null when a record for that section and
        /// second already exists or when any step throws.
        /// </summary>
        public SectionValues insertSectionValues(SectionValues sectionValues)
        {
            object locker = DatabaseLock.Instance;
            lock (locker)
            {
                SectionValues newSectionValues = sectionValues;
                // Duplicate check against the cache only. A second insert for the same section and
                // second returns null and writes nothing.
                SectionValues temp = (SectionValues)getSectionValues(newSectionValues.SectionId, newSectionValues.Time).EntityObject;
                if (temp != null)
                {
                    Console.WriteLine("Exists");
                    return null;
                }
                try
                {
                    newSectionValues = this.insertStatement.insertSectionValues(newSectionValues);
                    // The key is built from the stored object in the same format as
                    // getSectionValues. A mismatch here would make the new entry impossible to
                    // find there.
                    sectionValuesHT.Add(newSectionValues.SectionId + "," + newSectionValues.Time.Day + ":" + newSectionValues.Time.Month + ":" + 
                        newSectionValues.Time.Year + "," + newSectionValues.Time.Hour + ":" + newSectionValues.Time.Minute + ":" + newSectionValues.Time.Second, newSectionValues);
                    // Subscribers, the caller included, receive the stored object as an insert.
                    ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.SectionValues, newSectionValues, Status.Insert);

                }
                catch (Exception)
                {
                    return null;
                }
                return newSectionValues;
            }
        }
        
        /// <summary>
        /// Deletes section values in the database, then reloads the cache from what remains and
        /// tells the GUI. If the reload fails, false is returned after the table has been cleared,
        /// and the GUI is not told.
        /// </summary>
        public bool cleanupSectionValues()
        {
            object locker = DatabaseLock.Instance;
            lock (locker)
            {
                LogToFile.Instance.logALineToFile("Start of cleanupSectionValues-function.", false);
                try
                {
                    this.deleteStatement.cleanupSectionValues();
                    // Clearing first means stale rows cannot outlive a cleanup, even though
                    // loadSectionValues replaces the whole field with a new table anyway.
                    sectionValuesHT.Clear();
                    if (!loadSectionValues())
                    {
                        return false;
                    }
					GuiHelperComponent.Instance.cleanupSectionValues();
                }
                catch(Exception exception)
                {
                    LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                    return false;
                }
                return true;
            }
        }
        
        /// <summary>
        /// Merges an edited section into the cached one. Its summary fields are computed against a
        /// given pen: each field keeps that pen's value only if every pen in the section has the
        /// same value, and otherwise becomes -1 ('!' for the sign). It returns false if the section
        /// is not cached or the copy throws.
        /// </summary>
        public bool setAttributes(Section newSection, Pen pen, bool callUpdate)
        {
            object locker = DatabaseLock.Instance;
            lock (locker)
            {                
                Section section = null;
                try
                {
                    lock (sectionHT.SyncRoot)
                    {
                        section = (Section)sectionHT[newSection.Id];
                    }
				
                    // The edited object borrows the cached pen table, so the comparisons below run
                    // over the real pens, and the copy at the end puts the same table back.
                    newSection.PensHT = section.PensHT;
                    // With no pens, the per-pen and sum fields keep whatever the edited object
                    // carried. Only the logic IO ids are set.
                    if (newSection.PensHT.Count > 0)
                    {
                        // Example for the pen-based helpers: pens with Days 40, 40 and 40 and the
                        // given pen at 40 give Day 40. If one pen is at 41, the first mismatch
                        // returns -1.
                        newSection.Day = setDay(newSection, pen);
                        newSection.Weight = setWeight(newSection, pen);
                        newSection.Big = setBig(newSection, pen);
                        newSection.Small = setSmall(newSection, pen);
                        newSection.RecipeId = setRecipeId(newSection, pen);
                        newSection.CurveId = setCurveId(newSection, pen);
                        newSection.DeviationSign = setDeviationSign(newSection, pen);
                        newSection.DeviationDays = setDeviationDays(newSection, pen);
                        newSection.DeviationPct = setDeviationPct(newSection, pen);
                        newSection.PenDays = setPenDays(newSection, pen);
                        newSection.FixAmount = setFixAmount(newSection, pen);

                        // The sums have no pen argument and always aggregate over all pens,
                        // whereas the fields above compare against the given pen.
                        newSection.SumWeight = setSumWeight(newSection);
                        newSection.SumBig = setSumBig(newSection);
                        newSection.SumSmall = setSumSmall(newSection);
                        newSection.SumNitrogen = setSumNitrogen(newSection);
                        newSection.FeedingAmount = setFeedingAmount(newSection);
                        newSection.PctOfMaxDayAmount = setPctOfMaxDayAmount(newSection, pen);
                        newSection.ValveStatus = setValveStatus(newSection);
                        newSection.GroupId = setGroupId(newSection, pen);
                    }
                
                    newSection.LogicIOWaterCounter = newSection.Id + logicIOWaterCounterOffset;
                    newSection.LogicIOSectionTemperature = newSection.Id + logicIOSectionTemperatureOffset;
               
                    // All properties except Id are copied onto the cached section, so the edited
                    // object's fields, including the pen table it borrowed, end up on the cached
                    // instance.
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newSection, section, "Id");
                }
                catch (Exception)
                {
                    return false;
                }
                
                if (callUpdate)
                {
                    try
                    {
                        // The GUI receives the edited object, not the cached one, although both
                        // now hold the same values.
                        GuiHelperComponent.Instance.updateSection(newSection);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Recomputes the summary fields of the pen's own section directly on the cached object,
        /// comparing against the given pen. There is no intermediate copy.
        /// </summary>
        public bool setAttributes(Pen pen, bool callUpdate)
        {
            object locker = DatabaseLock.Instance;
            lock (locker)
            {
                Section section = null;
                lock (sectionHT.SyncRoot)
                {
                    // With no try around this part, a pen whose Section_Id is not cached leaves
                    // section null, and the next line throws out of the method instead of
                    // returning false.
                    section = (Section)sectionHT[pen.Section_Id];
                }
                // An empty pen table skips every summary field. Only the logic IO ids are
                // refreshed.
                if (section.PensHT.Count > 0)
                {
                    section.Day = setDay(section, pen);
                    section.Weight = setWeight(section, pen);
                    section.Big = setBig(section, pen);
                    section.Small = setSmall(section, pen);
                    section.RecipeId = setRecipeId(section, pen);
                    section.CurveId = setCurveId(section, pen);
                    section.DeviationSign = setDeviationSign(section, pen);
                    section.DeviationDays = setDeviationDays(section, pen);
                    section.DeviationPct = setDeviationPct(section, pen);
                    section.PenDays = setPenDays(section, pen);
                    section.FixAmount = setFixAmount(section, pen);

                    section.SumWeight = setSumWeight(section);
                    section.SumBig = setSumBig(section);
                    section.SumSmall = setSumSmall(section);
                    section.SumNitrogen = setSumNitrogen(section);
                    section.FeedingAmount = setFeedingAmount(section);
                    section.PctOfMaxDayAmount = setPctOfMaxDayAmount(section, pen);
                    section.ValveStatus = setValveStatus(section);
                    section.GroupId = setGroupId(section, pen);
                }
                
                section.LogicIOWaterCounter = section.Id + logicIOWaterCounterOffset;
                section.LogicIOSectionTemperature = section.Id + logicIOSectionTemperatureOffset;
                
                if (callUpdate)
                {
                    try
                    {
                        GuiHelperComponent.Instance.updateSection(section);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Recomputes a cached section's summary fields from its pens alone: each per-pen field
        /// takes the first pen's value when all pens agree, or -1 ('!' for the sign) when any
        /// differ. loadSections and updateSection call it after changing pens.
        /// </summary>
        public bool setAttributes(int sectionId, bool callUpdate)
        {
            object locker = DatabaseLock.Instance;
            lock (locker)
            {
                Section section = null;
                lock (sectionHT.SyncRoot)
                {
                    // As in the pen overload, an unknown id gives null, and the PensHT access
                    // below throws out of the method.
                    section = (Section)sectionHT[sectionId];
                }
                // The helpers' defaults for an empty table (0, or '+' for the sign) are never used
                // from here, because an empty pen table skips this block.
                if (section.PensHT.Count > 0)
                {
                    section.Day = setDay(section);
                    section.Weight = setWeight(section);
                    section.Big = setBig(section);
                    section.Small = setSmall(section);
                    section.RecipeId = setRecipeId(section);
                    section.CurveId = setCurveId(section);
                    section.DeviationSign = setDeviationSign(section);
                    section.DeviationDays = setDeviationDays(section);
                    section.DeviationPct = setDeviationPct(section);
                    section.PenDays = setPenDays(section);
                    section.FixAmount = setFixAmount(section);

                    section.SumWeight = setSumWeight(section);
                    section.SumBig = setSumBig(section);
                    section.SumSmall = setSumSmall(section);
                    section.SumNitrogen = setSumNitrogen(section);
                    section.FeedingAmount = setFeedingAmount(section);
                    section.PctOfMaxDayAmount = setPctOfMaxDayAmount(section);
                    section.ValveStatus = setValveStatus(section);
                    section.GroupId = setGroupId(section);
                }
                
                // The logic IO ids are set even for a section without pens, so the IO views can
                // find that section's water counter and temperature points.
                section.LogicIOWaterCounter = section.Id + logicIOWaterCounterOffset;
                section.LogicIOSectionTemperature = section.Id + logicIOSectionTemperatureOffset;
                
                if (callUpdate)
                {
                    try
                    {
                        GuiHelperComponent.Instance.updateSection(section);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
				
        /// <summary>
        /// Returns the given pen's Days if every pen in the section has the same Days, otherwise
        /// -1. The given pen does not have to be in the section, and with no pens it simply returns
        /// its Days.
        /// </summary>
        private int setDay(Section section, Pen pen)
        {
            int day = -1;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            while (enumerator.MoveNext())
            {
                temp = (Pen)enumerator.Value;
                if (temp.Days != pen.Days)
                    return day;
            }
            day = pen.Days;
            return day;
        }

        /// <summary>
        /// Takes the first pen's Days as the reference and returns -1 on the first pen that
        /// differs. Days 10, 10 and 10 give 10, while 10, 12 and 10 give -1. An empty table gives
        /// 0.
        /// </summary>
        private int setDay(Section section)
        {
            int day = 0;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            if (enumerator.MoveNext())
            {
                day = ((Pen)enumerator.Value).Days;
                while (enumerator.MoveNext())
                {
                    temp = (Pen)enumerator.Value;

                    if (temp.Days != day)
                    {
                        return -1;
                    }
                }
            }

            return day;
        }

        /// <summary>
        /// Same rule as the pen-based setDay but for Weight. Weights are compared with exact double
        /// equality, so 20.0 and 20.0000001 count as different and give -1.
        /// </summary>
        private double setWeight(Section section, Pen pen)
        {
            double weight = -1;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            while (enumerator.MoveNext())
            {
                temp = (Pen)enumerator.Value;
                if (temp.Weight != pen.Weight)
                    return weight;
            }
            weight = pen.Weight;
            return weight;
        }

        /// <summary>
        /// Weight counterpart of setDay(section) with exact double comparison: 25.5 and 25.5 give
        /// 25.5, and any differing pen gives -1.
        /// </summary>
        private double setWeight(Section section)
        {
            double weight = 0;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            if (enumerator.MoveNext())
            {
                weight = ((Pen)enumerator.Value).Weight;
                while (enumerator.MoveNext())
                {
                    temp = (Pen)enumerator.Value;

                    if (temp.Weight != weight)
                    {
                        return -1;
                    }
                }
            }
            return weight;
        }

        /// <summary>
        /// Returns the given pen's NoOfSows when all pens share it, otherwise -1.
        /// </summary>
        private int setBig(Section section, Pen pen)
        {
            int big = -1;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            while (enumerator.MoveNext())
            {
                temp = (Pen)enumerator.Value;
                if (temp.NoOfSows != pen.NoOfSows)
                    return big;
            }
            big = pen.NoOfSows;
            return big;
        }

        /// <summary>
        /// Common NoOfSows across all pens, or -1 when they differ. Pens with 2, 2 and 3 sows give
        /// -1, not the sum, which setSumBig computes separately.
        /// </summary>
        private int setBig(Section section)
        {
            int big = 0;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            if (enumerator.MoveNext())
            {
                big = ((Pen)enumerator.Value).NoOfSows;
                while (enumerator.MoveNext())
                {
                    temp = (Pen)enumerator.Value;

                    if (temp.NoOfSows != big)
                    {
                        return -1;
                    }
                }
            }
            return big;
        }

        /// <summary>
        /// Returns the given pen's NoOfPigs when all pens share it, otherwise -1.
        /// </summary>
        private int setSmall(Section section, Pen pen)
        {
            int small = -1;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            while (enumerator.MoveNext())
            {
                temp = (Pen)enumerator.Value;
                if (temp.NoOfPigs != pen.NoOfPigs)
                    return small;
            }
            small = pen.NoOfPigs;
            return small;
        }

        /// <summary>
        /// Common NoOfPigs across all pens, or -1 when any differs. An empty table gives 0.
        /// </summary>
        private int setSmall(Section section)
        {
            int small = 0;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            if (enumerator.MoveNext())
            {
                small = ((Pen)enumerator.Value).NoOfPigs;
                while (enumerator.MoveNext())
                {
                    temp = (Pen)enumerator.Value;

                    if (temp.NoOfPigs != small)
                    {
                        return -1;
                    }
                }
            }
            return small;
        }

        /// <summary>
        /// The section's RecipeId is the pens' shared Mixture value. A mixed section gives -1,
        /// which updateSection later treats as "leave each pen's mixture".
        /// </summary>
        private int setRecipeId(Section section, Pen pen)
        {
            int recipeId = -1;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            while (enumerator.MoveNext())
            {
                temp = (Pen)enumerator.Value;
                if (temp.Mixture != pen.Mixture)
                    return recipeId;
            }
            recipeId = pen.Mixture;
            return recipeId;
        }

        /// <summary>
        /// Shared Mixture of all pens, or -1 if they differ. An empty table gives 0.
        /// </summary>
        private int setRecipeId(Section section)
        {
            int recipeId = 0;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            if (enumerator.MoveNext())
            {
                recipeId = ((Pen)enumerator.Value).Mixture;
                while (enumerator.MoveNext())
                {
                    temp = (Pen)enumerator.Value;

                    if (temp.Mixture != recipeId)
                    {
                        return -1;
                    }
                }
            }
            return recipeId;
        }

        /// <summary>
        /// Returns the given pen's Curve_ID when all pens share it, otherwise -1.
        /// </summary>
        private int setCurveId(Section section, Pen pen)
        {
            int curveId = -1;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            while (enumerator.MoveNext())
            {
                temp = (Pen)enumerator.Value;
                if (temp.Curve_ID != pen.Curve_ID)
                    return curveId;
            }
            curveId = pen.Curve_ID;
            return curveId;
        }

        /// <summary>
        /// Shared Curve_ID of all pens, or -1 when mixed. An empty table gives 0.
        /// </summary>
        private int setCurveId(Section section)
        {
            int curveId = 0;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            if (enumerator.MoveNext())
            {
                curveId = ((Pen)enumerator.Value).Curve_ID;
                while (enumerator.MoveNext())
                {
                    temp = (Pen)enumerator.Value;

                    if (temp.Curve_ID != curveId)
                    {
                        return -1;
                    }
                }
            }
            return curveId;
        }

        /// <summary>
        /// Uses '!' instead of -1 as the "pens disagree" marker, because the result is a char.
        /// updateSection applies only '+' or '-', so '!' leaves each pen's deviation unchanged.
        /// </summary>
        private char setDeviationSign(Section section, Pen pen)
        {
            char sign = '!';
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            while (enumerator.MoveNext())
            {
                temp = (Pen)enumerator.Value;
                if (temp.Deviation != pen.Deviation)
                    return sign;
            }
            sign = pen.Deviation;
            return sign;
        }

        /// <summary>
        /// Shared Deviation sign of all pens, '!' when mixed, and '+' for an empty table.
        /// </summary>
        private char setDeviationSign(Section section)
        {
            char sign = '+';
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            if (enumerator.MoveNext())
            {
                sign = ((Pen)enumerator.Value).Deviation;
                while (enumerator.MoveNext())
                {
                    temp = (Pen)enumerator.Value;

                    if (temp.Deviation != sign)
                    {
                        return '!';
                    }
                }
            }
            return sign;
        }

        /// <summary>
        /// Returns the given pen's DeviationDays when all pens share it, otherwise -1.
        /// </summary>
        private int setDeviationDays(Section section, Pen pen)
        {
            int devDays = -1;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            while (enumerator.MoveNext())
            {
                temp = (Pen)enumerator.Value;
                if (temp.DeviationDays != pen.DeviationDays)
                    return devDays;
            }
            devDays = pen.DeviationDays;
            return devDays;
        }

        /// <summary>
        /// Shared DeviationDays of all pens, or -1 when mixed. An empty table gives 0.
        /// </summary>
        private int setDeviationDays(Section section)
        {
            int devDays = 0;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            if (enumerator.MoveNext())
            {
                devDays = ((Pen)enumerator.Value).DeviationDays;
                while (enumerator.MoveNext())
                {
                    temp = (Pen)enumerator.Value;

                    if (temp.DeviationDays != devDays)
                    {
                        return -1;
                    }
                }
            }
            return devDays;
        }

        /// <summary>
        /// The common value is converted with Convert.ToInt32 before it is returned as the
        /// section's DeviationPct. A mismatch returns -1.
        /// </summary>
        private int setDeviationPct(Section section, Pen pen)
        {
            int deviationPct = -1;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            while (enumerator.MoveNext())
            {
                temp = (Pen)enumerator.Value;
                if (temp.DeviationPercent != pen.DeviationPercent)
                    return deviationPct;
            }
            deviationPct = Convert.ToInt32(pen.DeviationPercent);
            return deviationPct;
        }

        /// <summary>
        /// Shared DeviationPercent of all pens, or -1 when any differs. An empty table gives 0.
        /// </summary>
        private int setDeviationPct(Section section)
        {
            int deviationPct = 0;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            if (enumerator.MoveNext())
            {
                deviationPct = ((Pen)enumerator.Value).DeviationPercent;
                while (enumerator.MoveNext())
                {
                    temp = (Pen)enumerator.Value;

                    if (temp.DeviationPercent != deviationPct)
                    {
                        return -1;
                    }
                }
            }
            return deviationPct;
        }

        /// <summary>
        /// Returns the given pen's PenDays when all pens share it, otherwise -1.
        /// </summary>
        private int setPenDays(Section section, Pen pen)
        {
            int penDays = -1;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            while (enumerator.MoveNext())
            {
                temp = (Pen)enumerator.Value;
                if (temp.PenDays != pen.PenDays)
                    return penDays;
            }
            penDays = pen.PenDays;
            return penDays;
        }

        /// <summary>
        /// Shared PenDays of all pens, or -1 when mixed. An empty table gives 0.
        /// </summary>
        private int setPenDays(Section section)
        {
            int penDays = 0;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            if (enumerator.MoveNext())
            {
                penDays = ((Pen)enumerator.Value).PenDays;
                while (enumerator.MoveNext())
                {
                    temp = (Pen)enumerator.Value;

                    if (temp.PenDays != penDays)
                    {
                        return -1;
                    }
                }
            }
            return penDays;
        }

        /// <summary>
        /// Returns the given pen's FixedQuantity when all pens share it exactly, otherwise -1.
        /// </summary>
        private double setFixAmount(Section section, Pen pen)
        {
            double fix = -1;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            while (enumerator.MoveNext())
            {
                temp = (Pen)enumerator.Value;
                if (temp.FixedQuantity != pen.FixedQuantity)
                    return fix;
            }
            fix = pen.FixedQuantity;
            return fix;
        }

        /// <summary>
        /// Shared FixedQuantity of all pens under exact double comparison, or -1 when any differs.
        /// An empty table gives 0.
        /// </summary>
        private double setFixAmount(Section section)
        {
            double fix = 0;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            if (enumerator.MoveNext())
            {
                fix = ((Pen)enumerator.Value).FixedQuantity;
                while (enumerator.MoveNext())
                {
                    temp = (Pen)enumerator.Value;

                    if (temp.FixedQuantity != fix)
                    {
                        return -1;
                    }
                }
            }
            return fix;
        }

        /// <summary>
        /// Average pen weight weighted by pig count. Pens (20 kg, 10 pigs) and (30 kg, 30 pigs)
        /// give (200 + 900) / 40 = 27.5. Sows are not counted.
        /// </summary>
        private double setSumWeight(Section section)
        {
            double sumWeight = 0;
            int totAmountI = this.setSumSmall(section);
            // A total of zero pigs returns 0 instead of dividing by zero.
            if (totAmountI != 0)
            {
                double tot = 0;
                Pen temp;
                IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    temp = (Pen)enumerator.Value;
                    tot += temp.Weight * (double)temp.NoOfPigs;
                }
                sumWeight = tot / (double)totAmountI;
            }
            return sumWeight;
        }
        
        /// <summary>
        /// Total NoOfSows over all pens: 2, 3 and 0 give 5.
        /// </summary>
        private int setSumBig(Section section)
        {
            int sumBig = 0;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            while (enumerator.MoveNext())
            {
                temp = (Pen)enumerator.Value;
                sumBig += temp.NoOfSows;
            }
            return sumBig;
        }
        
        /// <summary>
        /// Total NoOfPigs over all pens. setSumWeight also uses it as the divisor.
        /// </summary>
        private int setSumSmall(Section section)
        {
            int sumSmall = 0;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            while (enumerator.MoveNext())
            {
                temp = (Pen)enumerator.Value;
                sumSmall += temp.NoOfPigs;
            }
            return sumSmall;
        }

        /// <summary>
        /// Derived only from SumRawProtein, which nothing in this class sets. A SumRawProtein of
        /// 100 gives 16.
        /// </summary>
        private double setSumNitrogen(Section section)
        {
            return (section.SumRawProtein * 0.16);
        }

        /// <summary>
        /// Total DistributionQuantityKg over all pens. An empty table gives 0.
        /// </summary>
        private double setFeedingAmount(Section section)
        {
            double feedingAmount = 0;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            while (enumerator.MoveNext())
            {
                temp = (Pen)enumerator.Value;
                feedingAmount += temp.DistributionQuantityKg;
            }
            return feedingAmount;
        }

        /// <summary>
        /// Returns the given pen's PercentOfMaxDailyQuantity when all pens share it exactly,
        /// otherwise -1.
        /// </summary>
        private double setPctOfMaxDayAmount(Section section, Pen pen)
        {
            double pct = -1;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            while (enumerator.MoveNext())
            {
                temp = (Pen)enumerator.Value;
                if (temp.PercentOfMaxDailyQuantity != pen.PercentOfMaxDailyQuantity)
                    return pct;
            }
            pct = pen.PercentOfMaxDailyQuantity;
            return pct;
        }

        /// <summary>
        /// Shared PercentOfMaxDailyQuantity of all pens, or -1 when any differs. An empty table
        /// gives 0.
        /// </summary>
        private double setPctOfMaxDayAmount(Section section)
        {
            double pct = 0;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            if (enumerator.MoveNext())
            {
                pct = ((Pen)enumerator.Value).PercentOfMaxDailyQuantity;
                while (enumerator.MoveNext())
                {
                    temp = (Pen)enumerator.Value;

                    if (temp.PercentOfMaxDailyQuantity != pct)
                    {
                        return -1;
                    }
                }
            }
            return pct;
        }

        /// <summary>
        /// The common valve status as an int, or -1 when pens disagree. An empty table gives the
        /// int value of UNKNOWN. updateSection reads the int back and casts it to
        /// FEEDINGVALVE_STATUS only when it is not negative.
        /// </summary>
        private int setValveStatus(Section section)
        {
            Pen temp;
            FEEDINGVALVE_STATUS valve = FEEDINGVALVE_STATUS.UNKNOWN;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            if (enumerator.MoveNext())
            {
                temp = (Pen)enumerator.Value;
                valve = temp.ValveStatus;
                while (enumerator.MoveNext())
                {
                    temp = (Pen)enumerator.Value;

                    if (temp.ValveStatus != valve)
                    {
                        return -1;
                    }
                }
            }
            return (int)valve;
        }

        /// <summary>
        /// Returns the given pen's Group_ID when all pens share it, otherwise -1.
        /// </summary>
        private int setGroupId(Section section, Pen pen)
        {
            int groupId = -1;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            while (enumerator.MoveNext())
            {
                temp = (Pen)enumerator.Value;
                if (temp.Group_ID != pen.Group_ID)
                    return groupId;
            }
            groupId = pen.Group_ID;
            return groupId;
        }

        /// <summary>
        /// Shared Group_ID of all pens, or -1 when mixed. An empty table gives 0.
        /// </summary>
        private int setGroupId(Section section)
        {
            int groupId = 0;
            Pen temp;
            IDictionaryEnumerator enumerator = section.PensHT.GetEnumerator();
            if (enumerator.MoveNext())
            {
                groupId = ((Pen)enumerator.Value).Group_ID;
                while (enumerator.MoveNext())
                {
                    temp = (Pen)enumerator.Value;

                    if (temp.Group_ID != groupId)
                    {
                        return -1;
                    }
                }
            }
            return groupId;
        }
        
        /// <summary>
        /// Moves a pen between the pen tables of two sections. The old section is looked up in the
        /// cache by id, while the receiving Section object is used exactly as passed in. Neither
        /// section's summary fields are recomputed here.
        /// </summary>
        public bool swapPens(int oldSectionId, Pen toSwap, Section receiverSection)
        {
            object locker = DatabaseLock.Instance;
            lock (locker)
            {
                try
                {
                    Section section = null;
                    lock (sectionHT.SyncRoot)
                    {
                        section = (Section)sectionHT[oldSectionId];
                    }
                    section.PensHT.Remove(toSwap.Id);
                    // Hashtable.Add throws when the receiver already holds this pen Id. The catch
                    // then returns false.
                    receiverSection.PensHT.Add(toSwap.Id, toSwap);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the water-counter IO mapping view for every section with an id above zero. Each
        /// row joins the section to its logic IO and, when one is mapped, to the physical IO and
        /// its hardwire allocations. Rows are ordered by section id.
        /// </summary>
        public Result getIOForSectionWater()
        {
            object locker = DatabaseLock.Instance;
            lock (locker)
            {
                Result result = new Result();
                PhysicIO newPhysicIO = null;
                Section newObject = null;
                ViewLogicPhysicIOs io2 = null;
                SortedList list = new SortedList();
                ViewLogicPhysicIOsList_Adv list2 = new ViewLogicPhysicIOsList_Adv();
                IDictionaryEnumerator enumerator = null;
                LogicIO newLogicIO = null;

                try
                {
                    lock (sectionHT.SyncRoot)
                    {
                        enumerator = sectionHT.GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            newObject = (Section)enumerator.Value;
                            // Sections with Id 0 or below get no row.
                            if (newObject.Id > 0)
                            {
                                io2 = new ViewLogicPhysicIOs();
                                io2.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.SECTION_WATER;
                                io2.Id = newObject.Id;
                                io2.Name = newObject.Name;
                                // The logic IO id comes from LogicIOWaterCounter, which
                                // setAttributes sets to Id + 21100. A section never passed through
                                // setAttributes would look up whatever value it was loaded with.
                                newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(newObject.LogicIOWaterCounter).EntityObject);
                                // A missing logic IO or one with LogicId 0 falls to the else
                                // branch: all zeros, ExitType NONE and IsAllocatedByPCId 0.
                                if (newLogicIO != null && !newLogicIO.LogicId.Equals(0))
                                {
                                    io2.LogicIOId = newLogicIO.LogicId;
                                    io2.LogicState = newLogicIO.LogicState;
                                    newPhysicIO = (PhysicIO)(LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(newLogicIO.FK_PhysicIO_tID).EntityObject);
                                    // A logic IO whose physical IO has PhysicId 0 is shown as
                                    // unmapped. It differs from the no-logic-IO case by
                                    // IsAllocatedByPCId -1 and by an exit type looked up from the
                                    // logic id.
                                    if (newPhysicIO.PhysicId.Equals(0))
                                    {
                                        io2.PhysicIOId = 0;
                                        io2.OldPhysicIOId = 0;
                                        io2.PhysicState = 0;
                                        io2.IoModuleNo = 0;
                                        io2.OldIoModuleNo = 0;
                                        io2.IsAllocated = false;
                                        io2.IsAllocatedByPCId = -1;
                                        io2.ExitType = LogicalToPhysicalHolder.Instance.findPhysicIO_ExitType(newLogicIO.LogicId);
                                        io2.AllocatedExitType = PHYSICIO_EXIT_TYPE.UNKNOWN;
                                        io2.AllocatedNodeId = 0;
                                        io2.AllocatedPhysicId = 0;
                                        io2.IsAllocatedExitType = PHYSICIO_EXIT_TYPE.UNKNOWN;
                                        io2.IsAllocatedNodeId = 0;
                                        io2.IsAllocatedPhysicId = 0;
                                        io2.MyAllocatedExitType = PHYSICIO_EXIT_TYPE.EXCESSIVE;
                                        io2.MyAllocatedNodeId = 0;
                                        io2.MyAllocatedPhysicId = 0;
                                        io2.IsHardwired = false;
                                        io2.IsInverted = false;
                                        io2.AnalogInMode = ANALOGINMODE.UNKNOWN;
                                        io2.DigitalInMode = DIGITALINMODE.UNKNOWN;
                                    }
                                    else
                                    {
                                        io2.PhysicIOId = newPhysicIO.PhysicId;
                                        io2.OldPhysicIOId = newPhysicIO.PhysicId;
                                        io2.PhysicState = newPhysicIO.PhysicState;
                                        io2.IoModuleNo = newPhysicIO.FK_IOModule_ID;
                                        io2.OldIoModuleNo = newPhysicIO.FK_IOModule_ID;
                                        io2.IsAllocated = newPhysicIO.IsAllocated;
                                        io2.IsAllocatedByPCId = newPhysicIO.IsAllocatedByPc;
                                        io2.ExitType = LogicalToPhysicalHolder.Instance.findPhysicIO_ExitType(newLogicIO.LogicId);
                                        IsHeavyThreaded isHeavyThreaded1 = null;
                                        IsHeavyThreaded isHeavyThreaded2 = null;
                                        IsHeavyThreaded isHeavyThreaded3 = null;
                                        // The three hardwire allocations are read only when the
                                        // table holds exactly three entries. With any other count
                                        // every allocated node and physical id is shown as 0.
                                        if (newPhysicIO.HeavyThreadedHT.Count == 3)
                                        {
                                            isHeavyThreaded1 = (IsHeavyThreaded)newPhysicIO.HeavyThreadedHT[HARDWIRE_ALLOCATION_TYPE.ISALLOCATED];
                                            isHeavyThreaded2 = (IsHeavyThreaded)newPhysicIO.HeavyThreadedHT[HARDWIRE_ALLOCATION_TYPE.ISALLOCATED_EXITTYPE];
                                            isHeavyThreaded3 = (IsHeavyThreaded)newPhysicIO.HeavyThreadedHT[HARDWIRE_ALLOCATION_TYPE.MYALLOCATED_EXITTYPE];
                                        }
                                        // Each allocation's physical IO is resolved by its Tid.
                                        // The node is the IO module id, and a null lookup shows 0.
                                        PhysicIO physicIO1 = newPhysicIO.HeavyThreadedHT.Count == 3 ? (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(isHeavyThreaded1.HeavyThreadPhysicIO_TId).EntityObject : null;
                                        io2.AllocatedExitType = PHYSICIO_EXIT_TYPE.UNKNOWN;
                                        io2.AllocatedNodeId = physicIO1 != null ? physicIO1.FK_IOModule_ID : 0;
                                        io2.AllocatedPhysicId = physicIO1 != null ? physicIO1.PhysicId : 0;
                                        PhysicIO physicIO2 = newPhysicIO.HeavyThreadedHT.Count == 3 ? (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(isHeavyThreaded2.HeavyThreadPhysicIO_TId).EntityObject : null;
                                        io2.IsAllocatedExitType = PHYSICIO_EXIT_TYPE.UNKNOWN;
                                        io2.IsAllocatedNodeId = physicIO2 != null ? physicIO2.FK_IOModule_ID : 0;
                                        io2.IsAllocatedPhysicId = physicIO2 != null ? physicIO2.PhysicId : 0;
                                        PhysicIO physicIO3 = newPhysicIO.HeavyThreadedHT.Count == 3 ? (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(isHeavyThreaded3.HeavyThreadPhysicIO_TId).EntityObject : null;
                                        io2.MyAllocatedExitType = PHYSICIO_EXIT_TYPE.EXCESSIVE;
                                        io2.MyAllocatedNodeId = physicIO3 != null ? physicIO3.FK_IOModule_ID : 0;
                                        io2.MyAllocatedPhysicId = physicIO3 != null ? physicIO3.PhysicId : 0;
                                        // A row counts as hardwired only when the
                                        // MYALLOCATED_EXITTYPE allocation resolves to a physical
                                        // IO on a module id above zero.
                                        io2.IsHardwired = physicIO3 != null && physicIO3.FK_IOModule_ID > 0;
                                        io2.IsInverted = newPhysicIO.IsInverted;
                                        io2.AnalogInMode = newPhysicIO.AnalogInMode;
                                        io2.DigitalInMode = newPhysicIO.DigitalInMode;
                                    }
                                }
                                else
                                {
                                    io2.LogicIOId = 0;
                                    io2.LogicState = 0;
                                    io2.PhysicIOId = 0;
                                    io2.OldPhysicIOId = 0;
                                    io2.PhysicState = 0;
                                    io2.IoModuleNo = 0;
                                    io2.OldIoModuleNo = 0;
                                    io2.IsAllocated = false;
                                    io2.IsAllocatedByPCId = 0;
                                    io2.ExitType = PHYSICIO_EXIT_TYPE.NONE;
                                    io2.AllocatedExitType = PHYSICIO_EXIT_TYPE.UNKNOWN;
                                    io2.AllocatedNodeId = 0;
                                    io2.AllocatedPhysicId = 0;
                                    io2.IsAllocatedExitType = PHYSICIO_EXIT_TYPE.UNKNOWN;
                                    io2.IsAllocatedNodeId = 0;
                                    io2.IsAllocatedPhysicId = 0;
                                    io2.MyAllocatedExitType = PHYSICIO_EXIT_TYPE.EXCESSIVE;
                                    io2.MyAllocatedNodeId = 0;
                                    io2.MyAllocatedPhysicId = 0;
                                    io2.IsHardwired = false;
                                    io2.IsInverted = false;
                                    io2.AnalogInMode = ANALOGINMODE.UNKNOWN;
                                    io2.DigitalInMode = DIGITALINMODE.UNKNOWN;
                                }
                                // SortedList keyed by section id puts rows in ascending id order.
                                // Ids are unique in sectionHT, so Add cannot collide here.
                                list.Add(io2.Id, io2);
                            }
                        }
                    }
                    enumerator = list.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        list2.Add((ViewLogicPhysicIOs)enumerator.Value);
                    }
                    result.setResult(true, list2);
                }
                catch (Exception)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.INTERNAL_ERROR;
                    return result;
                }
                return result;
            }
        }

        /// <summary>
        /// Same construction as getIOForSectionWater, but for the temperature input. The logic IO
        /// comes from LogicIOSectionTemperature (Id + 41100) and rows are tagged
        /// SECTION_TEMPERATURE. The zero, unmapped and hardwire rules match the water view.
        /// </summary>
        public Result getIOForSectionTemperature()
        {
            object locker = DatabaseLock.Instance;
            lock (locker)
            {
                Result result = new Result();
                Section newObject = null;
                ViewLogicPhysicIOs io2 = null;
                SortedList list = new SortedList();
                ViewLogicPhysicIOsList_Adv list2 = new ViewLogicPhysicIOsList_Adv();
                LogicIO newLogicIO = null;
                PhysicIO physicIO2 = null;
                IDictionaryEnumerator enumerator = null;

                try
                {
                    lock (sectionHT.SyncRoot)
                    {
                        enumerator = sectionHT.GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            newObject = (Section)enumerator.Value;
                            if (newObject.Id > 0)
                            {
                                io2 = new ViewLogicPhysicIOs();
                                io2.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.SECTION_TEMPERATURE;
                                io2.Id = newObject.Id;
                                io2.Name = newObject.Name;
                                // For section 9 this looks up logic IO 41109 once setAttributes
                                // has run.
                                newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(newObject.LogicIOSectionTemperature).EntityObject);
                                if (newLogicIO != null && !newLogicIO.LogicId.Equals(0))
                                {
                                    io2.LogicIOId = newLogicIO.LogicId;
                                    io2.LogicState = newLogicIO.LogicState;
                                    physicIO2 = (PhysicIO)(LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(newLogicIO.FK_PhysicIO_tID).EntityObject);
                                    if (physicIO2.PhysicId.Equals(0))
                                    {
                                        io2.PhysicIOId = 0;
                                        io2.OldPhysicIOId = 0;
                                        io2.PhysicState = 0;
                                        io2.IoModuleNo = 0;
                                        io2.OldIoModuleNo = 0;
                                        io2.IsAllocated = false;
                                        io2.IsAllocatedByPCId = -1;
                                        io2.ExitType = LogicalToPhysicalHolder.Instance.findPhysicIO_ExitType(newLogicIO.LogicId);
                                        io2.AllocatedExitType = PHYSICIO_EXIT_TYPE.UNKNOWN;
                                        io2.AllocatedNodeId = 0;
                                        io2.AllocatedPhysicId = 0;
                                        io2.IsAllocatedExitType = PHYSICIO_EXIT_TYPE.UNKNOWN;
                                        io2.IsAllocatedNodeId = 0;
                                        io2.IsAllocatedPhysicId = 0;
                                        io2.MyAllocatedExitType = PHYSICIO_EXIT_TYPE.EXCESSIVE;
                                        io2.MyAllocatedNodeId = 0;
                                        io2.MyAllocatedPhysicId = 0;
                                        io2.IsHardwired = false;
                                        io2.IsInverted = false;
                                        io2.AnalogInMode = ANALOGINMODE.UNKNOWN;
                                        io2.DigitalInMode = DIGITALINMODE.UNKNOWN;
                                    }
                                    else
                                    {
                                        io2.PhysicIOId = physicIO2.PhysicId;
                                        io2.OldPhysicIOId = physicIO2.PhysicId;
                                        io2.PhysicState = physicIO2.PhysicState;
                                        io2.IoModuleNo = physicIO2.FK_IOModule_ID;
                                        io2.OldIoModuleNo = physicIO2.FK_IOModule_ID;
                                        io2.IsAllocated = physicIO2.IsAllocated;
                                        io2.IsAllocatedByPCId = physicIO2.IsAllocatedByPc;
                                        io2.ExitType = LogicalToPhysicalHolder.Instance.findPhysicIO_ExitType(newLogicIO.LogicId);
                                        IsHeavyThreaded isHeavyThreaded1 = null;
                                        IsHeavyThreaded isHeavyThreaded2 = null;
                                        IsHeavyThreaded isHeavyThreaded3 = null;
                                        // Exactly three hardwire entries are needed before any
                                        // allocation is resolved, as in the water view.
                                        if (physicIO2.HeavyThreadedHT.Count == 3)
                                        {
                                            isHeavyThreaded1 = (IsHeavyThreaded)physicIO2.HeavyThreadedHT[HARDWIRE_ALLOCATION_TYPE.ISALLOCATED];
                                            isHeavyThreaded2 = (IsHeavyThreaded)physicIO2.HeavyThreadedHT[HARDWIRE_ALLOCATION_TYPE.ISALLOCATED_EXITTYPE];
                                            isHeavyThreaded3 = (IsHeavyThreaded)physicIO2.HeavyThreadedHT[HARDWIRE_ALLOCATION_TYPE.MYALLOCATED_EXITTYPE];
                                        }
                                        PhysicIO physicIO3 = physicIO2.HeavyThreadedHT.Count == 3 ? (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(isHeavyThreaded1.HeavyThreadPhysicIO_TId).EntityObject : null;
                                        io2.AllocatedExitType = PHYSICIO_EXIT_TYPE.UNKNOWN;
                                        io2.AllocatedNodeId = physicIO3 != null ? physicIO3.FK_IOModule_ID : 0;
                                        io2.AllocatedPhysicId = physicIO3 != null ? physicIO3.PhysicId : 0;
                                        PhysicIO physicIO4 = physicIO2.HeavyThreadedHT.Count == 3 ? (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(isHeavyThreaded2.HeavyThreadPhysicIO_TId).EntityObject : null;
                                        io2.IsAllocatedExitType = PHYSICIO_EXIT_TYPE.UNKNOWN;
                                        io2.IsAllocatedNodeId = physicIO4 != null ? physicIO4.FK_IOModule_ID : 0;
                                        io2.IsAllocatedPhysicId = physicIO4 != null ? physicIO4.PhysicId : 0;
                                        PhysicIO physicIO5 = physicIO2.HeavyThreadedHT.Count == 3 ? (PhysicIO)LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(isHeavyThreaded3.HeavyThreadPhysicIO_TId).EntityObject : null;
                                        io2.MyAllocatedExitType = PHYSICIO_EXIT_TYPE.EXCESSIVE;
                                        io2.MyAllocatedNodeId = physicIO5 != null ? physicIO5.FK_IOModule_ID : 0;
                                        io2.MyAllocatedPhysicId = physicIO5 != null ? physicIO5.PhysicId : 0;
                                        io2.IsHardwired = physicIO5 != null && physicIO5.FK_IOModule_ID > 0;
                                        io2.IsInverted = physicIO2.IsInverted;
                                        io2.AnalogInMode = physicIO2.AnalogInMode;
                                        io2.DigitalInMode = physicIO2.DigitalInMode;
                                    }
                                }
                                else
                                {
                                    io2.LogicIOId = 0;
                                    io2.LogicState = 0;
                                    io2.PhysicIOId = 0;
                                    io2.OldPhysicIOId = 0;
                                    io2.PhysicState = 0;
                                    io2.IoModuleNo = 0;
                                    io2.OldIoModuleNo = 0;
                                    io2.IsAllocated = false;
                                    io2.IsAllocatedByPCId = 0;
                                    io2.ExitType = PHYSICIO_EXIT_TYPE.NONE;
                                    io2.AllocatedExitType = PHYSICIO_EXIT_TYPE.UNKNOWN;
                                    io2.AllocatedNodeId = 0;
                                    io2.AllocatedPhysicId = 0;
                                    io2.IsAllocatedExitType = PHYSICIO_EXIT_TYPE.UNKNOWN;
                                    io2.IsAllocatedNodeId = 0;
                                    io2.IsAllocatedPhysicId = 0;
                                    io2.MyAllocatedExitType = PHYSICIO_EXIT_TYPE.EXCESSIVE;
                                    io2.MyAllocatedNodeId = 0;
                                    io2.MyAllocatedPhysicId = 0;
                                    io2.IsHardwired = false;
                                    io2.IsInverted = false;
                                    io2.AnalogInMode = ANALOGINMODE.UNKNOWN;
                                    io2.DigitalInMode = DIGITALINMODE.UNKNOWN;
                                }
                                // Ascending section id order, one row per section with a positive
                                // id.
                                list.Add(io2.Id, io2);
                            }
                        }
                    }
                    enumerator = list.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        list2.Add((ViewLogicPhysicIOs)enumerator.Value);
                    }
                    result.setResult(true, list2);
                }
                catch (Exception)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.INTERNAL_ERROR;
                    return result;
                }
                return result;
            }
        }
        
        /// <summary>
        /// Runs the section cleanup statement in the database only. sectionHT is not reloaded, so
        /// the cache keeps its contents until loadSections runs again.
        /// </summary>
        public bool cleanupSection()
        {
            object locker = DatabaseLock.Instance;
            lock (locker)
            {
                LogToFile.Instance.logALineToFile("Start of cleanupSection-function.", false);
                try
                {
                    this.deleteStatement.cleanupSection();
                }
                catch (Exception exception)
                {
                    LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Lazily created singleton accessor. The instance is created on the first read with no
        /// lock, and loadComponentPerSections and loadSections must still be called before the
        /// section data is usable.
        /// </summary>
        public static SectionHolder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SectionHolder();
                }
                return instance;
            }
        }
        
        /// <summary>
        /// Rolls each section's current water usage into its daily and running totals and saves
        /// that as a logged section revision. It processes only sections with a positive id and
        /// positive usage, and stops with false at the first failed update, leaving earlier
        /// sections updated.
        /// </summary>
        public bool updateSectionWaterConsumption()
        {
            object locker = DatabaseLock.Instance;
            lock (locker)
            {
                try
                {
                    Section dailySection = null;
                    foreach (Section section in sectionHT.Values)
                    {
                        if (section.Id > 0 && section.CurrentWaterUsage > 0)
                        {                            
                            // Works on a clone, so the cached section changes only through
                            // updateSection's merge.
                            dailySection = section.clone();
                            // Usage 12 with SumWater 100 gives DailyWater 12, SumWater 112 and
                            // CurrentWaterUsage 0. updateSection restores CurrentWaterUsage from
                            // its snapshot of this clone, so the zero reaches the cached section.
                            dailySection.DailyWater = dailySection.CurrentWaterUsage;
                            dailySection.SumWater += dailySection.CurrentWaterUsage;
                            dailySection.CurrentWaterUsage = 0;
                            // withLog true makes each daily roll-up a new revision. updateSection
                            // takes DatabaseLock again on this thread (reentrant). It copies
                            // properties onto the cached object without touching sectionHT's
                            // entries, so the enumeration over Values continues.
                            if (!updateSection(new Result(new ClientLogin(), dailySection), true).Succeed)
                            {
                                return false;
                            }
                            // Subscribers, the caller included, get the cached section as it is
                            // after the merge.
                            ClientServiceAgent.Instance.updateEntitySubscribersIncludeTheCaller(EntityType.Section, (Section)getSection(section.Id).EntityObject, Status.Update);
                        }
                    }
                }
                catch 
                {
                    return false;
                }
                return true;                
            }
        }

        /// <summary>
        /// Builds the IO mapping view for every cached section, Id 0 included, with eleven rows per
        /// section for its limit gate, feeding valve, warning door, seven raw-material feedbacks
        /// and scale gearbox. Each row is filled from the logic IO at a fixed offset plus the
        /// section id. Rows are ordered by logic IO id.
        /// </summary>
        public Result df_viewSectionLogicPhysicIO()
        {
            object locker = DatabaseLock.Instance;
            lock (locker)
            {
                Result result = new Result();
                SortedList list = new SortedList();
                ViewLogicPhysicIOsList_Adv list2 = new ViewLogicPhysicIOsList_Adv();
                ViewLogicPhysicIOs io = null;                
                IDictionaryEnumerator enumerator = null;
                LogicIO newLogicIO = null;

                try
                {
                    foreach (Section section in sectionHT.Values)
                    {
                        io = new ViewLogicPhysicIOs();
                        io.Id = section.Id;
                        io.Name = section.Name;
                        io.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_SECTION;

                        #region OUTPUTS                        
                        io.DF_SectionType = DF_SECTION_INPUT_OUTPUT_TYPE.LIMIT_GATE_BEFORE;
                        // The filling of each row is left to setViewLogicPhysicIOValues, which
                        // also supplies the LogicIOId used as the sort key.
                        newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(16000 + section.Id).EntityObject);
                        io = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(io, newLogicIO);
                        // SortedList.Add throws on a repeated key, so two rows ending with the
                        // same LogicIOId make the whole call return INTERNAL_ERROR with no partial
                        // list.
                        list.Add(io.LogicIOId, io);

                        io = new ViewLogicPhysicIOs();
                        io.Id = section.Id;
                        io.Name = section.Name;
                        io.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_SECTION;
                        io.DF_SectionType = DF_SECTION_INPUT_OUTPUT_TYPE.FEEDING_VALVE;
                        newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(16100 + section.Id).EntityObject);
                        io = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(io, newLogicIO);
                        list.Add(io.LogicIOId, io);

                        io = new ViewLogicPhysicIOs();
                        io.Id = section.Id;
                        io.Name = section.Name;
                        io.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_SECTION;
                        io.DF_SectionType = DF_SECTION_INPUT_OUTPUT_TYPE.WARNING_DOOR;
                        newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(16900 + section.Id).EntityObject);
                        io = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(io, newLogicIO);
                        list.Add(io.LogicIOId, io);

                        io = new ViewLogicPhysicIOs();
                        io.Id = section.Id;
                        io.Name = section.Name;
                        io.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_SECTION;
                        io.DF_SectionType = DF_SECTION_INPUT_OUTPUT_TYPE.FEEBACK_FIRST_WEIGHTING_UNIT_RAW_MATERIAL_1;
                        newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(25800 + section.Id).EntityObject);
                        io = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(io, newLogicIO);
                        list.Add(io.LogicIOId, io);

                        io = new ViewLogicPhysicIOs();
                        io.Id = section.Id;
                        io.Name = section.Name;
                        io.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_SECTION;
                        io.DF_SectionType = DF_SECTION_INPUT_OUTPUT_TYPE.FEEBACK_FIRST_WEIGHTING_UNIT_RAW_MATERIAL_2;
                        newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(25900 + section.Id).EntityObject);
                        io = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(io, newLogicIO);
                        list.Add(io.LogicIOId, io);

                        io = new ViewLogicPhysicIOs();
                        io.Id = section.Id;
                        io.Name = section.Name;
                        io.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_SECTION;
                        io.DF_SectionType = DF_SECTION_INPUT_OUTPUT_TYPE.FEEBACK_FIRST_WEIGHTING_UNIT_RAW_MATERIAL_3;
                        newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(26000 + section.Id).EntityObject);
                        io = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(io, newLogicIO);
                        list.Add(io.LogicIOId, io);

                        io = new ViewLogicPhysicIOs();
                        io.Id = section.Id;
                        io.Name = section.Name;
                        io.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_SECTION;
                        io.DF_SectionType = DF_SECTION_INPUT_OUTPUT_TYPE.FEEBACK_FIRST_WEIGHTING_UNIT_RAW_MATERIAL_4;
                        newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(26100 + section.Id).EntityObject);
                        io = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(io, newLogicIO);
                        list.Add(io.LogicIOId, io);

                        io = new ViewLogicPhysicIOs();
                        io.Id = section.Id;
                        io.Name = section.Name;
                        io.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_SECTION;
                        io.DF_SectionType = DF_SECTION_INPUT_OUTPUT_TYPE.FEEBACK_FIRST_WEIGHTING_UNIT_RAW_MATERIAL_5;
                        newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(26700 + section.Id).EntityObject);
                        io = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(io, newLogicIO);
                        list.Add(io.LogicIOId, io);

                        io = new ViewLogicPhysicIOs();
                        io.Id = section.Id;
                        io.Name = section.Name;
                        io.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_SECTION;
                        io.DF_SectionType = DF_SECTION_INPUT_OUTPUT_TYPE.FEEBACK_FIRST_WEIGHTING_UNIT_RAW_MATERIAL_6;
                        newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(26800 + section.Id).EntityObject);
                        io = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(io, newLogicIO);
                        list.Add(io.LogicIOId, io);

                        io = new ViewLogicPhysicIOs();
                        io.Id = section.Id;
                        io.Name = section.Name;
                        io.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_SECTION;
                        io.DF_SectionType = DF_SECTION_INPUT_OUTPUT_TYPE.FEEBACK_FIRST_WEIGHTING_UNIT_RAW_MATERIAL_7;
                        newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(26900 + section.Id).EntityObject);
                        io = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(io, newLogicIO);
                        list.Add(io.LogicIOId, io);

                        io = new ViewLogicPhysicIOs();
                        io.Id = section.Id;
                        io.Name = section.Name;
                        io.View_logic_physic_io_type = VIEW_LOGIC_PHYSIC_IO_TYPE.DF_SECTION;
                        io.DF_SectionType = DF_SECTION_INPUT_OUTPUT_TYPE.SCALE_GEARBOX;
                        newLogicIO = (LogicIO)(LogicalToPhysicalHolder.Instance.getLogicIO(11800 + section.Id).EntityObject);
                        io = LogicalToPhysicalHolder.Instance.setViewLogicPhysicIOValues(io, newLogicIO);
                        list.Add(io.LogicIOId, io);
                        #endregion
                    }

                    // Ordering by LogicIOId groups rows by IO kind across sections rather than by
                    // section. Sections 1 and 2 give 11801, 11802, 16001, 16002 and so on.
                    enumerator = list.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        list2.Add((ViewLogicPhysicIOs)enumerator.Value);
                    }
                    result.setResult(true, list2);
                }
                catch (Exception)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.INTERNAL_ERROR;
                    return result;
                }
                return result;
            }
        }     
    } 
}
