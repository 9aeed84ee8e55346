/*
 * Tracks which batches of mixed liquid sit in the flow, pipe and recirculation sections of a chain
 * of linked pipes, and recomputes that when liquid is pushed through. The algorithms walk the
 * chain through PrevPipeId and NextPipeId, reading live pipes from PipeHolder and batches from
 * BatchHolder. They collect each section's contents as BatchInPipe entries (a batch plus liters),
 * in the order the liquid travels. They then cut that ordered list into section-sized slices,
 * giving each section of a pipe clone either its slice's single batch or a new mixed batch. Pipes
 * read from PipeHolder are never modified; only clones and new batches are returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessComponents
{
    /// <summary>
    /// A singleton whose only field is its own instance. Every method works on its arguments and on
    /// the holder singletons it queries, and hands results back through return values and out
    /// parameters.
    /// </summary>
    public class PipeContents_BC
    {
        /// <summary>
        /// Created on first access to Instance and kept for the life of the process.
        /// </summary>
        private static PipeContents_BC instance = null;
        /// <summary>
        /// Guards the null check and the creation in Instance, so two threads reading Instance at
        /// once cannot each build an object.
        /// </summary>
        private static object instanceLock = new object();

        /// <summary>
        /// Private, so Instance is the only way to get the object.
        /// </summary>
        private PipeContents_BC()
        {
        }

        public static PipeContents_BC Instance
        {
            get
            {
                // The lock is taken on every read, not only the first; the null check inside it
                // makes creation happen exactly once.
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new PipeContents_BC();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// Gives a whole line one batch. The given pipe gets newBatchOnPipe in all three sections,
        /// every upstream pipe gets it in its flow section, and every downstream pipe gets it in
        /// its recirculation section. The contents those sections held before are merged by
        /// component into batchConsistOfFromPipeAL. updatedPipesClonesAL holds the changed clones,
        /// starting with the given pipe's clone.
        /// </summary>
        public void changeBatchOnEntityPipe(Batch newBatchOnPipe, Pipe pipe, out ArrayList updatedPipesClonesAL, out ArrayList batchConsistOfFromPipeAL)
        {
            // Every BatchInPipe found, in the order met: the pipe's own three sections, then each
            // upstream flow, then each downstream recirculation.
            ArrayList pipeContentsBatchInPipeAL = new ArrayList();
            ArrayList batchConsistOfAL = new ArrayList();
            ArrayList updatedPipesCloneAL = new ArrayList();

            #region Get original pipe contents
            BatchInPipe batchInPipe = new BatchInPipe();
            // A section whose batch id is not in the mixes table is skipped. Its volume then adds
            // nothing to the merged components.
            if (BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchFlow_ID).Succeed == true)
            {
                // The lookup runs a second time to fetch EntityObject, after the first call only
                // confirmed Succeed.
                batchInPipe.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchFlow_ID).EntityObject;
                batchInPipe.AmountInLiters = pipe.FlowVolume;
                pipeContentsBatchInPipeAL.Add(batchInPipe);
            }

            BatchInPipe newBatch = new BatchInPipe();
            if (BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchPipe_ID).Succeed == true)
            {
                newBatch.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchPipe_ID).EntityObject;
                newBatch.AmountInLiters = pipe.PipeVolume;
                pipeContentsBatchInPipeAL.Add(newBatch);
            }

            BatchInPipe batchInPipe2 = new BatchInPipe();
            if (BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchRecirkulation_ID).Succeed == true)
            {
                batchInPipe2.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchRecirkulation_ID).EntityObject;
                batchInPipe2.AmountInLiters = pipe.RecirculationVolume;
                pipeContentsBatchInPipeAL.Add(batchInPipe2);
            }
            #endregion

            // The edits go on a clone, so nothing changes until the caller applies the returned
            // list. Setting all three foreign keys marks the whole pipe as holding the new batch.
            Pipe pipeClone = pipe.clone();
            pipeClone.FK_BatchFlow_ID = newBatchOnPipe.BatchNo;
            pipeClone.FK_BatchPipe_ID = newBatchOnPipe.BatchNo;
            pipeClone.FK_BatchRecirkulation_ID = newBatchOnPipe.BatchNo;
            updatedPipesCloneAL.Add(pipeClone);

            // Find new batch content on line prior to pipe.
            Pipe tempPipe = pipe;
            // Walks upstream until a pipe reports PrevPipeId 0 or less. Each step either reuses a
            // clone already in the list for that Id or clones the live pipe, so no pipe is cloned
            // twice.
            while (tempPipe.PrevPipeId > 0)
            {
                bool foundTempPipeInUpdatedList = false;
                Pipe pipeInUpdatedList = null;
                foreach (Pipe updatedPipe in updatedPipesCloneAL)
                {
                    // Matches on Id, not on object identity, because the list holds clones.
                    if (updatedPipe.Id == tempPipe.PrevPipeId)  // Clone already in list
                    {
                        // tempPipe moves on to the live pipe, not the clone, so the next
                        // PrevPipeId is read from stored data.
                        tempPipe = (Pipe)PipeHolder.Instance.getPipe(tempPipe.PrevPipeId).EntityObject;
                        pipeInUpdatedList = updatedPipe;
                        foundTempPipeInUpdatedList = true;

                        #region Get batch contents
                        batchInPipe = new BatchInPipe();
                        if (BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchFlow_ID).Succeed == true)
                        {
                            batchInPipe.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchFlow_ID).EntityObject;
                            batchInPipe.AmountInLiters = tempPipe.FlowVolume;
                            pipeContentsBatchInPipeAL.Add(batchInPipe);
                        }
                        #endregion

                        // Only the flow section of the reused clone changes; its other sections
                        // keep whatever earlier steps set.
                        pipeInUpdatedList.FK_BatchFlow_ID = newBatchOnPipe.BatchNo;

                        // Leaves the foreach at once. The ArrayList is not altered inside the
                        // loop, because changing it during enumeration makes the enumerator throw
                        // InvalidOperationException.
                        break;
                    }
                }

                // A new clone is added only here, after the foreach has finished, for the
                // enumeration reason above.
                if (!foundTempPipeInUpdatedList)
                {
                    tempPipe = (Pipe)PipeHolder.Instance.getPipe(tempPipe.PrevPipeId).EntityObject;
                    pipeInUpdatedList = tempPipe.clone();

                    #region Get batch contents
                    batchInPipe = new BatchInPipe();
                    if (BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchFlow_ID).Succeed == true)
                    {
                        batchInPipe.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchFlow_ID).EntityObject;
                        batchInPipe.AmountInLiters = tempPipe.FlowVolume;
                        pipeContentsBatchInPipeAL.Add(batchInPipe);
                    }
                    #endregion

                    // Upstream pipes take the new batch only in their flow section; their pipe and
                    // recirculation ids stay as cloned.
                    pipeInUpdatedList.FK_BatchFlow_ID = newBatchOnPipe.BatchNo;
                    updatedPipesCloneAL.Add(pipeInUpdatedList);
                }
            }

            // Find new batch content on line after pipe.
            tempPipe = pipe;
            // Mirrors the upstream walk, following NextPipeId and reading and changing only
            // recirculation sections.
            while (tempPipe.NextPipeId > 0)
            {
                bool foundTempPipeInUpdatedList = false;
                Pipe pipeInUpdatedList = null;
                foreach (Pipe updatedPipe in updatedPipesCloneAL)
                {
                    if (updatedPipe.Id == tempPipe.NextPipeId)  // Clone already in list
                    {
                        tempPipe = (Pipe)PipeHolder.Instance.getPipe(tempPipe.NextPipeId).EntityObject;
                        pipeInUpdatedList = updatedPipe;
                        foundTempPipeInUpdatedList = true;

                        #region Get batch contents
                        batchInPipe2 = new BatchInPipe();
                        if (BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchRecirkulation_ID).Succeed == true)
                        {
                            batchInPipe2.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchRecirkulation_ID).EntityObject;
                            batchInPipe2.AmountInLiters = tempPipe.RecirculationVolume;
                            pipeContentsBatchInPipeAL.Add(batchInPipe2);
                        }
                        #endregion

                        // Downstream clones change only their recirculation id.
                        pipeInUpdatedList.FK_BatchRecirkulation_ID = newBatchOnPipe.BatchNo;

                        break;
                    }
                }

                if (!foundTempPipeInUpdatedList)
                {
                    tempPipe = (Pipe)PipeHolder.Instance.getPipe(tempPipe.NextPipeId).EntityObject;
                    pipeInUpdatedList = tempPipe.clone();

                    #region Get batch contents
                    batchInPipe2 = new BatchInPipe();
                    if (BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchRecirkulation_ID).Succeed == true)
                    {
                        batchInPipe2.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchRecirkulation_ID).EntityObject;
                        batchInPipe2.AmountInLiters = tempPipe.RecirculationVolume;
                        pipeContentsBatchInPipeAL.Add(batchInPipe2);
                    }
                    #endregion

                    pipeInUpdatedList.FK_BatchRecirkulation_ID = newBatchOnPipe.BatchNo;
                    // The list may grow here, since the foreach over it has already ended.
                    updatedPipesCloneAL.Add(pipeInUpdatedList);
                }
            }

            // Scales each source batch's BatchConsistOfHT entries by the liters that batch held in
            // the line. addComponentToArrayList folds equal component ids together. Example: 200 L
            // of a batch with Amount 1000 and component X at 50 adds 200 * 50 / 1000 = 10 for X.
            foreach (BatchInPipe batchInPipeTemp in pipeContentsBatchInPipeAL)
            {
                Batch batch = batchInPipeTemp.Batch;
                double amountOfBatchInLiters = batchInPipeTemp.AmountInLiters;
                IDictionaryEnumerator iDicEn = batch.BatchConsistOfHT.GetEnumerator();
                while (iDicEn.MoveNext())
                {
                    BatchConsistOf bco = (BatchConsistOf)iDicEn.Value;
                    // The list is passed in and returned by the helper; it is the same object each
                    // time.
                    batchConsistOfAL = addComponentToArrayList(batchConsistOfAL, bco, batch, amountOfBatchInLiters);
                }
            }

            // Both out parameters are assigned only at the very end, after all lookups have
            // succeeded.
            batchConsistOfFromPipeAL = batchConsistOfAL;
            updatedPipesClonesAL = updatedPipesCloneAL;
        }

        /*
         * Get contents on the complete pipe.
         */
        public ArrayList getPipeContents(Pipe pipe)
        {
            // Same collection as changeBatchOnEntityPipe, but without clones: the pipe's three
            // sections, then each upstream flow, then each downstream recirculation.
            ArrayList pipeContentsBatchInPipeAL = new ArrayList();
            ArrayList batchConsistOfAL = new ArrayList();

            #region Get original pipe contents
            BatchInPipe batchInPipe = new BatchInPipe();
            // Sections whose batch id is not found are skipped. A line with no identifiable
            // sections returns an empty list.
            if (BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchFlow_ID).Succeed == true)
            {
                batchInPipe.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchFlow_ID).EntityObject;
                batchInPipe.AmountInLiters = pipe.FlowVolume;
                pipeContentsBatchInPipeAL.Add(batchInPipe);
            }

            BatchInPipe newBatch = new BatchInPipe();
            if (BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchPipe_ID).Succeed == true)
            {
                newBatch.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchPipe_ID).EntityObject;
                newBatch.AmountInLiters = pipe.PipeVolume;
                pipeContentsBatchInPipeAL.Add(newBatch);
            }

            BatchInPipe batchInPipe2 = new BatchInPipe();
            if (BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchRecirkulation_ID).Succeed == true)
            {
                batchInPipe2.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchRecirkulation_ID).EntityObject;
                batchInPipe2.AmountInLiters = pipe.RecirculationVolume;
                pipeContentsBatchInPipeAL.Add(batchInPipe2);
            }
            #endregion

            // Find new batch content on line prior to pipe.
            Pipe tempPipe = pipe;
            // This walk keeps no list of pipes already visited. It stops only when a pipe reports
            // PrevPipeId 0 or less.
            while (tempPipe.PrevPipeId > 0)
            {
                tempPipe = (Pipe)PipeHolder.Instance.getPipe(tempPipe.PrevPipeId).EntityObject;
                #region Get batch contents
                batchInPipe = new BatchInPipe();
                if (BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchFlow_ID).Succeed == true)
                {
                    batchInPipe.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchFlow_ID).EntityObject;
                    batchInPipe.AmountInLiters = tempPipe.FlowVolume;
                    pipeContentsBatchInPipeAL.Add(batchInPipe);
                }
                #endregion
            }

            // Find new batch content on line after pipe.
            tempPipe = pipe;
            // Downstream pipes contribute only their recirculation contents, as in
            // changeBatchOnEntityPipe.
            while (tempPipe.NextPipeId > 0)
            {
                tempPipe = (Pipe)PipeHolder.Instance.getPipe(tempPipe.NextPipeId).EntityObject;
                #region Get batch contents
                batchInPipe2 = new BatchInPipe();
                if (BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchRecirkulation_ID).Succeed == true)
                {
                    batchInPipe2.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchRecirkulation_ID).EntityObject;
                    batchInPipe2.AmountInLiters = tempPipe.RecirculationVolume;
                    pipeContentsBatchInPipeAL.Add(batchInPipe2);
                }
                #endregion
            }

            // Each batch's components are weighted by the liters it occupies in the line, then
            // merged by component id.
            foreach (BatchInPipe batchInPipeTemp in pipeContentsBatchInPipeAL)
            {
                Batch batch = batchInPipeTemp.Batch;
                double amountOfBatchInLiters = batchInPipeTemp.AmountInLiters;
                IDictionaryEnumerator iDicEn = batch.BatchConsistOfHT.GetEnumerator();
                while (iDicEn.MoveNext())
                {
                    BatchConsistOf bco = (BatchConsistOf)iDicEn.Value;
                    batchConsistOfAL = addComponentToArrayList(batchConsistOfAL, bco, batch, amountOfBatchInLiters);
                }
            }
            // The list holds only BatchConsistOf objects created by addComponentToArrayList, never
            // the source batches' own entries.
            return batchConsistOfAL;
        }

        /// <summary>
        /// Folds one component of a source batch into the running list and returns that same list.
        /// The amount added is amountOfBatchInKg times the component's share of pipeBatch.Amount;
        /// callers in this class pass the liters stored on a BatchInPipe. A component id already in
        /// the list is topped up and keeps the component batch with the later DeliveryDate. An id
        /// not yet listed gets a new entry.
        /// </summary>
        public ArrayList addComponentToArrayList(ArrayList batchConsistOfAL, BatchConsistOf batchConsistOfFromPipe, Batch pipeBatch, double amountOfBatchInKg)
        {
            bool foundAComponentInArrayListEqualToComponentInBatch = false;
            // The foreach does not stop at a match. Entries are only appended when no match
            // exists, so this method itself never puts two entries with one component id in the
            // list.
            foreach (BatchConsistOf batchConsistOfInArrayList in batchConsistOfAL)
            {
                if (batchConsistOfInArrayList.FK_Component_ID == batchConsistOfFromPipe.FK_Component_ID)
                {
                    foundAComponentInArrayListEqualToComponentInBatch = true;

                    // Both component batches are fetched so their delivery dates can be compared.
                    // A lookup that finds nothing is logged and leaves the listed component batch
                    // id as it is.
                    Batch batchComponentBatch = (Batch)HolderFacade_BC.Instance.getComponentBatch(batchConsistOfFromPipe.FK_ComponentBatch_ID, batchConsistOfFromPipe.RemotePcId, batchConsistOfFromPipe.FK_Component_ID).EntityObject;
                    Batch batchInArrayListCompBatch = (Batch)HolderFacade_BC.Instance.getComponentBatch(batchConsistOfInArrayList.FK_ComponentBatch_ID, batchConsistOfInArrayList.RemotePcId, batchConsistOfInArrayList.FK_Component_ID).EntityObject;
                    if (batchComponentBatch == null)
                    {
                        LogToFile.Instance.logALineToFile("Component batch: " + batchConsistOfFromPipe.FK_ComponentBatch_ID + " with pcid: " + batchConsistOfFromPipe.RemotePcId + " NOT found", true);
                    }
                    if (batchInArrayListCompBatch == null)
                    {
                        LogToFile.Instance.logALineToFile("Component batch: " + batchConsistOfInArrayList.FK_ComponentBatch_ID + " with pcid: " + batchConsistOfInArrayList.RemotePcId + " NOT found", true);
                    }
                    // Example: if the listed component batch was delivered earlier than the
                    // incoming one, CompareTo is negative and the incoming FK_ComponentBatch_ID
                    // replaces it. Equal or later listed dates keep the listed id.
                    if (batchComponentBatch != null && batchInArrayListCompBatch != null && batchInArrayListCompBatch.DeliveryDate.CompareTo(batchComponentBatch.DeliveryDate) < 0)
                    {
                        batchConsistOfInArrayList.FK_ComponentBatch_ID = batchConsistOfFromPipe.FK_ComponentBatch_ID;
                    }

                    // A zero or negative batch Amount adds nothing, which also avoids dividing by
                    // zero.
                    if (pipeBatch.Amount > 0)
                    {
                        batchConsistOfInArrayList.ComponentAmount += (amountOfBatchInKg * (batchConsistOfFromPipe.ComponentAmount / pipeBatch.Amount));
                    }
                }
            }
            // Reached with the flag still false only when no listed entry shares the component id.
            if (!foundAComponentInArrayListEqualToComponentInBatch)
            {
                BatchConsistOf bco = new BatchConsistOf();
                // The id comes from generateIdNo under the key batchconsistoftemp, a separate key
                // from the batchconsistof key the batch builders below use.
                bco.Id = Connection.Instance.generateIdNo("batchconsistoftemp");
                if (pipeBatch.Amount>0)
                {
                    // Example: 300 L of a batch with Amount 1200 holding 400 of this component
                    // gives 300 * (400 / 1200) = 100.
                    bco.ComponentAmount = amountOfBatchInKg * (batchConsistOfFromPipe.ComponentAmount / pipeBatch.Amount);
                }
                else
                {
                    // A batch with Amount 0 or less still gets a listed entry, with amount 0.
                    bco.ComponentAmount = 0;
                }

                bco.FK_Component_ID = batchConsistOfFromPipe.FK_Component_ID;
                bco.FK_ComponentBatch_ID = batchConsistOfFromPipe.FK_ComponentBatch_ID;

                //if this component is water from overflow set pc-id to this-pc
                int waterComponentId = ((SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.LIQUID_OVERFLOW_COMPONENTID).EntityObject).Value1;
                // The overflow component id comes from system setting LIQUID_OVERFLOW_COMPONENTID,
                // field Value1, and is read for every new entry. For that component, RemotePcId
                // becomes this machine's id when this machine's batch table holds the component
                // batch; otherwise it keeps the source entry's RemotePcId.
                if (bco.FK_Component_ID == waterComponentId)
                {
                    Batch b = (Batch)BatchHolder.Instance.getBatchFromBatchHT(bco.FK_ComponentBatch_ID, ProcessControllerHolder.Instance.ThisMachine.Id).EntityObject;
                    if (b != null)
                    {
                        bco.RemotePcId = ProcessControllerHolder.Instance.ThisMachine.Id;
                    }
                    else
                    {
                        bco.RemotePcId = batchConsistOfFromPipe.RemotePcId;
                    }
                }
                else
                {
                    // Every other component keeps the source entry's RemotePcId unchanged.
                    bco.RemotePcId = batchConsistOfFromPipe.RemotePcId;
                }
                batchConsistOfAL.Add(bco);
            }
            return batchConsistOfAL;
        }

        /// <summary>
        /// Moves shoveAmount liters of the scale batch into the head of the line and shifts every
        /// section's contents downstream by that volume. Contents are listed in line order, scale
        /// content first. getBatchFromBatchesInPipe then consumes the list from the front one
        /// section at a time, so the order of those calls decides which section receives which
        /// liters. The liters pushed past the last section come back as transferedBatch, and every
        /// mixed batch built on the way lands in newBatches.
        /// </summary>
        public void preChangeBatchOnPipeAlgorithm(int scaleBatchNo, Pipe pipe, double shoveAmount, out ArrayList transferedbatchConsistOfAL, out ArrayList updatePipesCloneAL, bool isIntakeFromBufferTank, out double outShoveAmount, out ArrayList newBatches, out Batch transferedBatch)
        {
            try
            {
                LogToFile.Instance.logALineToFile("**preChangeBatchOnPipeAlgorithm ChangeBatchOnPipe***", false);
                ArrayList pipeContentsBatchInPipeAL = new ArrayList();
                ArrayList batchConsistOfAL = new ArrayList();
                ArrayList pipesCloneAL = new ArrayList();
                // Filled by every getBatchFromBatchesInPipe call in this method that has to build
                // a mixed batch.
                newBatches = new ArrayList();

                #region Intake FirstScale and Feed first Pipe
                BatchInPipe batchInPipe;

                Pipe updatePipeInPipesCloneAL = null;
                Pipe tempPipe = pipe;

                // Liters of sections whose batch could not be identified. Only the buffer-tank
                // branch folds this volume back into the contents list.
                double unidentifiedVolume = 0.0;

                double amountOfScaleBatchInPipe = 0.0d;
                // A zero or negative shove amount counts as 0, so the scale then contributes an
                // entry of 0 liters.
                if (shoveAmount > 0)
                {
                    amountOfScaleBatchInPipe = shoveAmount;
                }
                // Starts as the shove volume. For buffer-tank intake, it is raised below by any of
                // the pipe's own unidentified sections.
                outShoveAmount = amountOfScaleBatchInPipe;

                #region Get batch content prior to pipe
                // Update contents prior to pipe.
                tempPipe = pipe;
                // Walking upstream and inserting at index 0 orders both lists from the farthest
                // upstream pipe to the nearest, which is the order the liquid enters the line.
                while (tempPipe.PrevPipeId > 0)
                {
                    tempPipe = (Pipe)PipeHolder.Instance.getPipe(tempPipe.PrevPipeId).EntityObject;
                    batchInPipe = new BatchInPipe();
                    if (BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchFlow_ID).Succeed == true)
                    {
                        batchInPipe.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchFlow_ID).EntityObject;
                        batchInPipe.AmountInLiters = tempPipe.FlowVolume;
                        pipeContentsBatchInPipeAL.Insert(0, batchInPipe);
                    }
                    else
                    {
                        // An unidentified upstream flow gets no entry in the contents list; its
                        // volume is only tallied here.
                        unidentifiedVolume = unidentifiedVolume + tempPipe.FlowVolume;
                    }
                    // The clone is recorded whether or not its flow batch was identified, so every
                    // upstream pipe gets a reassigned flow section.
                    pipesCloneAL.Insert(0, tempPipe.clone());
                }
                #endregion
                
                #region Id ContentOnScale
                // Scale content goes to index 0, ahead of all upstream content, because it enters
                // the line first.
                BatchInPipe contentOnScale = new BatchInPipe();
                if (BatchHolder.Instance.getBatchFromMixesBatchHT(scaleBatchNo).Succeed == true)
                {
                    contentOnScale.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(scaleBatchNo).EntityObject;
                    contentOnScale.AmountInLiters = amountOfScaleBatchInPipe;
                    pipeContentsBatchInPipeAL.Insert(0, contentOnScale);
                }
                else if (pipeContentsBatchInPipeAL.Count > 0)
                {
                    // When the scale batch id is unknown, the shove volume is credited to the
                    // batch at the list head, the farthest upstream flow.
                    contentOnScale.Batch = ((BatchInPipe)pipeContentsBatchInPipeAL[0]).Batch;
                    contentOnScale.AmountInLiters = amountOfScaleBatchInPipe;
                    pipeContentsBatchInPipeAL.Insert(0, contentOnScale);
                }
                else
                {
                    // With nothing in the list to credit, the shove volume is only counted as
                    // unidentified.
                    unidentifiedVolume = unidentifiedVolume + amountOfScaleBatchInPipe;
                }
                #endregion


                // For buffer-tank intake, all current contents are collected before any slicing,
                // so the unidentified volume can be added to the front entry. The other path adds
                // the pipe's and the downstream contents later, after the upstream clones are
                // assigned, and makes no use of the unidentified tally.
                if (isIntakeFromBufferTank)
                {
                    #region Get batch content in pipe
                    batchInPipe = new BatchInPipe();
                    if (BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchFlow_ID).Succeed == true)
                    {
                        batchInPipe.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchFlow_ID).EntityObject;
                        batchInPipe.AmountInLiters = pipe.FlowVolume;
                        pipeContentsBatchInPipeAL.Add(batchInPipe);
                    }
                    else
                    {
                        unidentifiedVolume = unidentifiedVolume + pipe.FlowVolume;
                        // Unidentified sections of the pipe itself also raise outShoveAmount. The
                        // same volume is added to the front entry further down.
                        outShoveAmount = outShoveAmount + pipe.FlowVolume;
                    }
                    #endregion

                    #region Get pipe contents
                    BatchInPipe pipeContents = new BatchInPipe();
                    if (BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchPipe_ID).Succeed == true)
                    {
                        pipeContents.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchPipe_ID).EntityObject;
                        pipeContents.AmountInLiters = pipe.PipeVolume;
                        pipeContentsBatchInPipeAL.Add(pipeContents);
                    }
                    else
                    {
                        unidentifiedVolume = unidentifiedVolume + pipe.PipeVolume;
                        outShoveAmount = outShoveAmount + pipe.PipeVolume;
                    }
                    #endregion

                    #region Get batch content in pipe recirculation
                    BatchInPipe batchInPipeRecirc = new BatchInPipe();
                    if (BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchRecirkulation_ID).Succeed == true)
                    {
                        batchInPipeRecirc.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchRecirkulation_ID).EntityObject;
                        batchInPipeRecirc.AmountInLiters = pipe.RecirculationVolume;
                        pipeContentsBatchInPipeAL.Add(batchInPipeRecirc);
                    }
                    else
                    {
                        unidentifiedVolume = unidentifiedVolume + pipe.RecirculationVolume;
                        outShoveAmount = outShoveAmount + pipe.RecirculationVolume;
                    }
                    #endregion

                    #region Get batch content after pipe
                    // Find new batch content on line after pipe.
                    tempPipe = pipe;
                    // Downstream recirculation contents are appended after the pipe's own three
                    // sections, continuing the line order.
                    while (tempPipe.NextPipeId > 0)
                    {
                        tempPipe = (Pipe)PipeHolder.Instance.getPipe(tempPipe.NextPipeId).EntityObject;
                        batchInPipeRecirc = new BatchInPipe();
                        if (BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchRecirkulation_ID).Succeed == true)
                        {
                            batchInPipeRecirc.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchRecirkulation_ID).EntityObject;
                            batchInPipeRecirc.AmountInLiters = tempPipe.RecirculationVolume;
                            pipeContentsBatchInPipeAL.Add(batchInPipeRecirc);
                        }
                        else
                        {
                            unidentifiedVolume = unidentifiedVolume + tempPipe.RecirculationVolume;
                        }
                    }
                    #endregion

                    #region Add unidentified volume to space intake
                    // Example: a 20 L scale entry at the front and 15 L unidentified give a front
                    // entry of 35 L. With an empty list, the unidentified volume has no entry to
                    // go to.
                    if (pipeContentsBatchInPipeAL.Count > 0)
                    {
                        ((BatchInPipe)pipeContentsBatchInPipeAL[0]).AmountInLiters = ((BatchInPipe)pipeContentsBatchInPipeAL[0]).AmountInLiters + unidentifiedVolume;
                        unidentifiedVolume = 0;
                    }
                    #endregion
                }
                #endregion Intake FirstScale and Feed first Pipe

                #region update BatchInPipes in PipesCloneAL
                // Example: scale S 20 L, then upstream pipes P2 (flow 30 L of A) and P1 (flow 30 L
                // of B) give [S20, A30, B30]. P2 takes S20 plus A10, a mix, so a new batch. P1
                // takes A20 plus B10, another new batch. B20 stays at the front for the pipe
                // itself.
                foreach (Pipe priorPipeClone in pipesCloneAL)
                {
                    priorPipeClone.FK_BatchFlow_ID = getBatchFromBatchesInPipe(priorPipeClone.FlowVolume, ref pipeContentsBatchInPipeAL, newBatches, false).BatchNo;
                }
                #endregion

                #region Get batch contents in pipe
                batchInPipe = new BatchInPipe();
                // Skipped for buffer-tank intake, because these sections were already listed
                // above; adding them again would count their volume twice.
                if (!isIntakeFromBufferTank && BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchFlow_ID).Succeed == true)
                {
                    batchInPipe.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchFlow_ID).EntityObject;
                    batchInPipe.AmountInLiters = pipe.FlowVolume;
                    pipeContentsBatchInPipeAL.Add(batchInPipe);
                }
                #endregion

                #region Get pipe contents
                BatchInPipe contents = new BatchInPipe();
                if (!isIntakeFromBufferTank && BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchPipe_ID).Succeed == true)
                {
                    contents.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchPipe_ID).EntityObject;
                    contents.AmountInLiters = pipe.PipeVolume;
                    pipeContentsBatchInPipeAL.Add(contents);
                }
                #endregion

                #region Get batch content in pipe recirculation
                BatchInPipe batchInPipe2 = new BatchInPipe();
                if (!isIntakeFromBufferTank && BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchRecirkulation_ID).Succeed == true)
                {
                    batchInPipe2.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchRecirkulation_ID).EntityObject;
                    batchInPipe2.AmountInLiters = pipe.RecirculationVolume;
                    pipeContentsBatchInPipeAL.Add(batchInPipe2);
                }
                #endregion

                // The pipe's clone takes its flow, pipe and recirculation volumes from the list
                // front in that order, the order liquid passes through its sections.
                Pipe pipeClone = pipe.clone();
                pipeClone.FK_BatchFlow_ID = getBatchFromBatchesInPipe(pipeClone.FlowVolume, ref pipeContentsBatchInPipeAL, newBatches, false).BatchNo;
                pipeClone.FK_BatchPipe_ID = getBatchFromBatchesInPipe(pipeClone.PipeVolume, ref pipeContentsBatchInPipeAL, newBatches, false).BatchNo;
                pipeClone.FK_BatchRecirkulation_ID = getBatchFromBatchesInPipe(pipeClone.RecirculationVolume, ref pipeContentsBatchInPipeAL, newBatches, false).BatchNo;
                // Inserted at index 0, so the returned list starts with the pipe's clone, followed
                // by the upstream clones from farthest to nearest.
                pipesCloneAL.Insert(0, pipeClone);

                tempPipe = pipe;
                while (tempPipe.NextPipeId > 0)
                {
                    tempPipe = (Pipe)PipeHolder.Instance.getPipe(tempPipe.NextPipeId).EntityObject;

                    bool cloneExist = false;
                    // Reuses a clone with the same Id if one is already listed, so each pipe
                    // appears at most once in the returned list.
                    foreach (Pipe updatePipeClone in pipesCloneAL)
                    {
                        if (updatePipeClone.Id == tempPipe.Id)
                        {
                            updatePipeInPipesCloneAL = updatePipeClone;
                            cloneExist = true;
                            break;
                        }
                    }
                    if (!cloneExist)
                    {
                        updatePipeInPipesCloneAL = tempPipe.clone();
                        pipesCloneAL.Add(updatePipeInPipesCloneAL);
                    }
                    #region Recirculation
                    batchInPipe = new BatchInPipe();
                    // For buffer-tank intake, downstream recirculation contents were collected
                    // earlier; here each downstream pipe only receives its slice.
                    if (!isIntakeFromBufferTank && BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchRecirkulation_ID).Succeed == true)
                    {
                        batchInPipe.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchRecirkulation_ID).EntityObject;
                        batchInPipe.AmountInLiters = tempPipe.RecirculationVolume;
                        pipeContentsBatchInPipeAL.Add(batchInPipe);
                    }
                    #endregion
                    // Downstream pipes have only their recirculation section reassigned.
                    updatePipeInPipesCloneAL.FK_BatchRecirkulation_ID = getBatchFromBatchesInPipe(updatePipeInPipesCloneAL.RecirculationVolume, ref pipeContentsBatchInPipeAL, newBatches, false).BatchNo;
                }

                #region Create Batch From BatchContentsAL
                // Whatever is still in the list is what the shift pushed past the last section.
                // Consuming its whole total with forceNewBatch set gives it a new batch number,
                // even if it all came from one batch.
                double transferedBatchSum = 0;
                foreach (BatchInPipe batchInPIpes in pipeContentsBatchInPipeAL)
                {
                    transferedBatchSum += batchInPIpes.AmountInLiters;
                }
                transferedBatch = getBatchFromBatchesInPipe(transferedBatchSum, ref pipeContentsBatchInPipeAL, newBatches, true);
                #endregion

                // The caller receives the transferred batch's own BatchConsistOf objects, not
                // copies.
                foreach (BatchConsistOf bco in transferedBatch.BatchConsistOfHT.Values)
                {
                    batchConsistOfAL.Add(bco);
                }

                transferedbatchConsistOfAL = batchConsistOfAL;
                updatePipesCloneAL = pipesCloneAL;
            }
            catch (DatabaseErrorException)
            {
                // Database errors are rethrown untouched. Any other exception is first logged with
                // its message and stack trace, then rethrown.
                throw;
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, false);
                LogToFile.Instance.logALineToFile(e.StackTrace, false);
                throw;
            }
        }

        /// <summary>
        /// Takes the next amount liters off the front of allBatchesInPipe and turns them into one
        /// batch. Whole entries are removed; an entry larger than what is still needed is split. A
        /// clone carries the needed part, and the original keeps the rest at the front. Because the
        /// list is changed in place, successive calls hand out consecutive slices. Example: [A 30,
        /// B 50] with amount 40 removes A 30, clones B as 10 and leaves [B 40].
        /// </summary>
        private Batch getBatchFromBatchesInPipe(double amount, ref ArrayList allBatchesInPipe, ArrayList newBatches, bool forceNewBatch)
        {
            BatchInPipe tmpBatch = null;
            int tmpMaxBatchNo = 0;
            double tmpMaxKg = 0.0;
            ArrayList batchesInPipe = new ArrayList();
            double batchRest = amount;

            // Stops when the amount is met or the list is empty. An amount of 0 or less takes
            // nothing, which gives an empty piece list.
            while (batchRest > 0.0d && allBatchesInPipe.Count > 0)
            {
                tmpBatch = (BatchInPipe)allBatchesInPipe[0];
                // The test is strictly greater, so an entry exactly equal to the remainder is
                // taken whole and removed.
                if (tmpBatch.AmountInLiters > batchRest)
                {
                    compareAmounts(batchRest, tmpBatch.Batch, ref tmpMaxBatchNo, ref tmpMaxKg);
                    BatchInPipe newBatch = tmpBatch.clone();
                    newBatch.AmountInLiters = batchRest;
                    batchesInPipe.Add(newBatch);
                    // The original entry shrinks in place and stays at index 0 for the next call.
                    tmpBatch.AmountInLiters -= batchRest;
                    batchRest = 0.0d;
                }
                else
                {
                    compareAmounts(tmpBatch.AmountInLiters, tmpBatch.Batch, ref tmpMaxBatchNo, ref tmpMaxKg);
                    batchRest -= tmpBatch.AmountInLiters;
                    batchesInPipe.Add(tmpBatch);
                    allBatchesInPipe.RemoveAt(0);
                }
            }
            // Both consumed and split pieces go to createBatchFromBatchInPipes. An empty piece
            // list yields a parameterless Batch that is not added to newBatches.
            return createBatchFromBatchInPipes(batchesInPipe, newBatches, forceNewBatch);
        }

        /// <summary>
        /// Keeps the largest amount seen so far and the number of its batch. On ties the earlier
        /// batch stays, because the test is strictly greater.
        /// </summary>
        private void compareAmounts(double tmpAmount, Batch tmpBatch, ref int maxBatchNo, ref double maxAmount)
        {
            if (tmpAmount > maxAmount)
            {
                maxAmount = tmpAmount;
                maxBatchNo = tmpBatch.BatchNo;
            }
        }

        /// <summary>
        /// Shifts the line's flow and pipe sections downstream by shoveAmount liters of the shove
        /// batch, like the non-buffer path of preChangeBatchOnPipeAlgorithm but ending at the given
        /// pipe. Upstream clones get new flow batches; the pipe's clone gets new flow and pipe
        /// batches. Recirculation sections and downstream pipes are not touched, and contents still
        /// listed after the pipe section are not made into a batch.
        /// </summary>
        public void postChangeBatchOnPipeAlgorithm(int shoveBatchNo, double shoveAmount, int feedBatchNo, Pipe pipe, out ArrayList updatePipesCloneAL, out ArrayList newBatchesAL)
        {
            try
            {
                LogToFile.Instance.logALineToFile("**postChangeBatchOnPipeAlgorithm ChangeBatchOnPipe***", false);
                newBatchesAL = new ArrayList();

                double amount = 0.0;
                // Zero or negative shove amounts count as 0.
                if (shoveAmount > 0)
                {
                    amount = shoveAmount;
                }

                ArrayList contentsBatchInPipes = new ArrayList();
                ArrayList pipesCloneAL = new ArrayList();

                Pipe tempPipe = pipe;
                // Insert at index 0 orders contents and clones from the farthest upstream pipe to
                // the nearest. Unidentified flows are neither listed nor tallied here.
                while (tempPipe.PrevPipeId > 0)
                {
                    // Get contents on new pipe prior to the PropagateID pipe
                    tempPipe = (Pipe)PipeHolder.Instance.getPipe(tempPipe.PrevPipeId).EntityObject;
                    BatchInPipe tmpBatchInPipe = new BatchInPipe();
                    if (BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchFlow_ID).Succeed == true)
                    {
                        tmpBatchInPipe.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchFlow_ID).EntityObject;
                        tmpBatchInPipe.AmountInLiters = tempPipe.FlowVolume;
                        contentsBatchInPipes.Insert(0, tmpBatchInPipe);
                    }
                    pipesCloneAL.Insert(0, tempPipe.clone());
                }

                // Get contents on scale
                BatchInPipe contentsOnScale = new BatchInPipe();
                // Shove content goes to the very front. If its batch id is unknown, the farthest
                // upstream batch is credited with the shove volume; with no content at all,
                // nothing is added.
                if (BatchHolder.Instance.getBatchFromMixesBatchHT(shoveBatchNo).Succeed == true)
                {
                    contentsOnScale.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(shoveBatchNo).EntityObject;
                    contentsOnScale.AmountInLiters = amount;
                    contentsBatchInPipes.Insert(0, contentsOnScale);
                }
                else if (contentsBatchInPipes.Count > 0)
                {
                    contentsOnScale.Batch = ((BatchInPipe)contentsBatchInPipes[0]).Batch;
                    contentsOnScale.AmountInLiters = amount;
                    contentsBatchInPipes.Insert(0, contentsOnScale);
                }

                // Each upstream clone, farthest first, takes its FlowVolume from the front of the
                // list.
                foreach (Pipe priorPipeClone in pipesCloneAL)
                {
                    priorPipeClone.FK_BatchFlow_ID = getBatchFromBatchesInPipe(priorPipeClone.FlowVolume, ref contentsBatchInPipes, newBatchesAL, false).BatchNo;
                }

                // Get contents on rest of new pipe
                BatchInPipe contents = new BatchInPipe();
                // Added only after the upstream clones have taken their slices, so these entries
                // sit behind any upstream content not yet consumed.
                if (BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchFlow_ID).Succeed == true)
                {
                    contents.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchFlow_ID).EntityObject;
                    contents.AmountInLiters = pipe.FlowVolume;
                    contentsBatchInPipes.Add(contents);
                }

                BatchInPipe batchInPipe = new BatchInPipe();
                if (BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchPipe_ID).Succeed == true)
                {
                    batchInPipe.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchPipe_ID).EntityObject;
                    batchInPipe.AmountInLiters = pipe.PipeVolume;
                    contentsBatchInPipes.Add(batchInPipe);
                }

                // The pipe's clone gets its flow slice, then its pipe slice. Its recirculation id
                // stays as cloned.
                Pipe pipeClone = pipe.clone();
                pipeClone.FK_BatchFlow_ID = getBatchFromBatchesInPipe(pipeClone.FlowVolume, ref contentsBatchInPipes, newBatchesAL, false).BatchNo;
                pipeClone.FK_BatchPipe_ID = getBatchFromBatchesInPipe(pipeClone.PipeVolume, ref contentsBatchInPipes, newBatchesAL, false).BatchNo;

                // Added last, so the returned list runs from the farthest upstream clone to the
                // pipe's clone.
                pipesCloneAL.Add(pipeClone);

                updatePipesCloneAL = pipesCloneAL;
            }
            catch (DatabaseErrorException)
            {
                // Both handlers rethrow unchanged, without logging.
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the sum of ComponentAmount over the list; an empty list gives 0. Each element is
        /// cast to BatchConsistOf, so any other element type throws InvalidCastException, which is
        /// logged and rethrown.
        /// </summary>
        public double calculateHowMuchWasIntaken(ArrayList component_BCOsAL)
        {
            double tempIntakenAmountInKg;
            double intakenAmountInKg;
            try
            {
                LogToFile.Instance.logALineToFile("**calculateHowMuchWasIntaken TransferMix***", false);

                tempIntakenAmountInKg = 0;
                // Calculate how much of the scale batch entered the batch.
                foreach (BatchConsistOf addingBco in component_BCOsAL)
                {
                    tempIntakenAmountInKg += addingBco.ComponentAmount;
                }
                intakenAmountInKg = tempIntakenAmountInKg;

            }
            catch (DatabaseErrorException)
            {
                throw;
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, false);
                LogToFile.Instance.logALineToFile(e.StackTrace, false);
                throw;
            }
            return intakenAmountInKg;
        }

        /// <summary>
        /// Scales each component of the scale batch by the share of its Amount that left the scale.
        /// Example: pre 500 kg, post 300 kg and batch Amount 400 give 200 moved, and 200 / (400 /
        /// 100) = 50 percent. A component of 80 then becomes 80 * 50 / 100 = 40.
        /// </summary>
        private ArrayList calculateMovedComponentsInKg(double preActualContentKg, double postActualContentKg, Batch batchOnScale)
        {
            try
            {
                ArrayList batchConsistOfAL = new ArrayList();
                LogToFile.Instance.logALineToFile("**calculateMovedComponentsInKg TransferMix***", false);
                //How many kg was transfered ?
                double actualMovedKg = preActualContentKg - postActualContentKg;
                LogToFile.Instance.logALineToFile("actualMovedKg: " + actualMovedKg, false);
                //How much of batch on scale is actually transfered 
                double actualMovedPercent = actualMovedKg / (batchOnScale.Amount / 100.0);
                LogToFile.Instance.logALineToFile("actualMovedPercent: " + actualMovedPercent, false);

                // Calculate how much of the scale batch entered the batch.
                BatchConsistOf tempBatchConsistOf = null;
                IDictionaryEnumerator iDicEn = batchOnScale.BatchConsistOfHT.GetEnumerator();
                while (iDicEn.MoveNext())
                {
                    // Works on clones with CalculatedAmount reset to 0, so the scale batch's own
                    // entries keep their values.
                    tempBatchConsistOf = ((BatchConsistOf)iDicEn.Value).clone();
                    
                    tempBatchConsistOf.CalculatedAmount = 0;
                    tempBatchConsistOf.ComponentAmount = tempBatchConsistOf.ComponentAmount * actualMovedPercent / 100.0;
                    LogToFile.Instance.logALineToFile("tempBatchConsistOf.ComponentAmount: " + tempBatchConsistOf.ComponentAmount, false);

                    batchConsistOfAL.Add(tempBatchConsistOf);
                }
                return batchConsistOfAL;
            }
            catch (DatabaseErrorException)
            {
                throw;
            }
            catch (Exception e)
            {
                LogToFile.Instance.logALineToFile(e.Message, false);
                LogToFile.Instance.logALineToFile(e.StackTrace, false);
                throw;
            }
        }

        /// <summary>
        /// Combines a list of pieces into one batch. If every piece has the same batch number and
        /// no new batch is forced, that existing batch object is returned and the list is left as
        /// it was. Otherwise a new batch with a fresh number is built from all pieces, which
        /// empties the list, and it is added to newBatches. An empty list returns a parameterless
        /// Batch that is not added to newBatches.
        /// </summary>
        public Batch createBatchFromBatchInPipes(ArrayList batchContentsBatchInPipesAL, ArrayList newBatches, bool forceNewBatch)
        {
            if (batchContentsBatchInPipesAL.Count > 0)
            {
                // If all BatchInPipe belong to the same batch return this batch and
                // keep it.
                if (allBatchesInPipeAreTheSameBatch(batchContentsBatchInPipesAL) == true && forceNewBatch == false)
                {
                    // The caller then receives a batch that already exists, and newBatches stays
                    // unchanged.
                    return ((BatchInPipe)batchContentsBatchInPipesAL[0]).Batch;
                }

                Batch newBatch = new Batch();
                newBatch.BatchNo = Connection.Instance.generateIdNo("batch");

                // Set when two pieces carry different positive values in any mix field. Example:
                // FK_ifMix_ID 5 on the first piece and 7 on a later one set it, and all five mix
                // fields are zeroed after averaging. A 0 never conflicts.
                bool deleteIfMixes = false;
                double newBatchAmount = 0.0;
                int scaleId = 0;
                double batchAnalysisFermPercent = 0.0;

                BatchInPipe batchInPipe = null;
                // Pieces are merged in list order, so the first piece with a nonzero scale id or
                // mix value decides that field of the new batch.
                while (batchContentsBatchInPipesAL.Count > 0)
                {
                    // Move amount in
                    batchInPipe = (BatchInPipe)batchContentsBatchInPipesAL[0];

                    if (scaleId == 0)
                    {
                        scaleId = batchInPipe.Batch.ScaleId;
                    }
                    if (newBatch.FK_ifMix_ID == 0)
                    {
                        newBatch.FK_ifMix_ID = batchInPipe.Batch.FK_ifMix_ID;
                    }
                    if (newBatch.IfMixID1 == 0)
                    {
                        newBatch.IfMixID1 = batchInPipe.Batch.IfMixID1;
                    }
                    if (newBatch.IfMixID2 == 0)
                    {
                        newBatch.IfMixID2 = batchInPipe.Batch.IfMixID2;
                    }
                    if (newBatch.PercentMix1 == 0)
                    {
                        newBatch.PercentMix1 = batchInPipe.Batch.PercentMix1;
                    }
                    if (newBatch.PercentMix2 == 0)
                    {
                        newBatch.PercentMix2 = batchInPipe.Batch.PercentMix2;
                    }
                    if ((newBatch.FK_ifMix_ID > 0 && batchInPipe.Batch.FK_ifMix_ID > 0 && newBatch.FK_ifMix_ID != batchInPipe.Batch.FK_ifMix_ID) ||
                        newBatch.IfMixID1 > 0 && batchInPipe.Batch.IfMixID1 > 0 && newBatch.IfMixID1 != batchInPipe.Batch.IfMixID1 ||
                        newBatch.IfMixID2 > 0 && batchInPipe.Batch.IfMixID2 > 0 && newBatch.IfMixID2 != batchInPipe.Batch.IfMixID2 ||
                        newBatch.PercentMix1 > 0 && batchInPipe.Batch.PercentMix1 > 0 && newBatch.PercentMix1 != batchInPipe.Batch.PercentMix1 ||
                        newBatch.PercentMix2 > 0 && batchInPipe.Batch.PercentMix2 > 0 && newBatch.PercentMix2 != batchInPipe.Batch.PercentMix2)
                    {
                        deleteIfMixes = true;
                    }
                    // Adds the piece's liters and components to newBatch, and carries the running
                    // amount and the weighted ferm percent on to the next piece.
                    newBatchAmount = addBatchContentsToBatch(newBatch, newBatchAmount, batchInPipe.Batch, batchInPipe.AmountInLiters, batchAnalysisFermPercent, out batchAnalysisFermPercent);

                    batchContentsBatchInPipesAL.Remove(batchInPipe);
                }
                newBatch.ScaleId = scaleId;
                // The new batch is marked as owned by this machine.
                newBatch.RemotePcId = ProcessControllerHolder.Instance.ThisMachine.Id;
                // Components below their trivia boundary are removed before the analysis
                // averaging. ActualFermPercent then takes the weighted percent rounded with
                // Math.Round, whose default sends halves to the even neighbour, so 12.5 becomes
                // 12.
                newBatch = checkBatchForComponentTriviaBoundary(newBatch);

                // Prepare for analysis
                newBatch.ActualFermPercent = (int)Math.Round(batchAnalysisFermPercent, 0);
                newBatch = MixFunctions.Instance.calcAverageAnalysisValuesForBatch(newBatch);
                // Mix data is cleared only after calcAverageAnalysisValuesForBatch has run, so
                // that call still sees the first pieces' mix values.
                if (deleteIfMixes)
                {
                    newBatch.IfMixID1 = 0;
                    newBatch.IfMixID2 = 0;
                    newBatch.PercentMix1 = 0;
                    newBatch.PercentMix2 = 0;
                    newBatch.FK_ifMix_ID = 0;
                }

                newBatches.Add(newBatch);
                return newBatch;
            }
            return new Batch();
        }

        /// <summary>
        /// Compares every pair of pieces by BatchNo and returns false at the first difference;
        /// empty and single-piece lists return true. Example: batch numbers [7, 7, 9] fail on the
        /// pair (7, 9).
        /// </summary>
        private bool allBatchesInPipeAreTheSameBatch(ArrayList batchContentsBatchInPipesAL)
        {
            BatchInPipe itemA = null;
            BatchInPipe itemB = null;

            for (int i = 0; i < batchContentsBatchInPipesAL.Count; i++)
            {
                itemA = (BatchInPipe)batchContentsBatchInPipesAL[i];
                for (int j = i + 1; j < batchContentsBatchInPipesAL.Count; j++)
                {
                    itemB = (BatchInPipe)batchContentsBatchInPipesAL[j];

                    if (itemA.Batch.BatchNo != itemB.Batch.BatchNo)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Merges batchContentsAmount of a source batch into newBatch and returns the new running
        /// amount. Each source component's ComponentAmount and CalculatedAmount are rescaled to
        /// their share of batchContentsAmount, so the piece adds exactly that much in total.
        /// Example: components 60 and 40 with batchContentsAmount 25 add 15 and 10, and the running
        /// amount grows by 25. The ferm percent comes from IntakeFunctions_BC.calcResultingPercent,
        /// given both percents and both amounts.
        /// </summary>
        private double addBatchContentsToBatch(Batch newBatch, double newBatchAmount, Batch batchContents, double batchContentsAmount, double newBatchFermPercent, out double updatedNewBatchFermPercent)
        {
            updatedNewBatchFermPercent = newBatchFermPercent;
            // A zero-amount piece changes nothing and returns the ferm percent as passed in.
            if (batchContentsAmount == 0.0d)
            {
                return newBatchAmount;
            }
            double totalBatchContentsAmount = 0.0d;
            double totalBatchContentsCalculatedAmount = 0.0d;

            // These totals are the denominators below. A total of 0 leaves the matching amount
            // unscaled, so there is no division by zero.
            foreach (BatchConsistOf batchContentBCO in batchContents.BatchConsistOfHT.Values)
            {
                totalBatchContentsAmount += batchContentBCO.ComponentAmount;
                totalBatchContentsCalculatedAmount += batchContentBCO.CalculatedAmount;
            }

            //Calculate resulting fermpercent
            updatedNewBatchFermPercent = IntakeFunctions_BC.Instance.calcResultingPercent(newBatchFermPercent, batchContents.ActualFermPercent, newBatchAmount, batchContentsAmount);

            BatchConsistOf newBCO = null;
            foreach (BatchConsistOf batchContentBCO in batchContents.BatchConsistOfHT.Values)
            {
                // A component already in newBatch is topped up. Its component batch becomes what
                // BatchHolder.findLatestComponentBatchId returns for the two candidates, with that
                // batch's RemotePcId.
                if (componentIdExitsInBatch(newBatch, batchContentBCO.FK_Component_ID))
                {
                    newBCO = getBatchConsistOfFromBatch(newBatch, batchContentBCO.FK_Component_ID);
                    if (totalBatchContentsAmount > 0.0d)
                    {
                        newBCO.ComponentAmount += batchContentBCO.ComponentAmount * batchContentsAmount / (double)totalBatchContentsAmount;
                    }
                    if (totalBatchContentsCalculatedAmount > 0.0d)
                    {
                        newBCO.CalculatedAmount += batchContentBCO.CalculatedAmount * batchContentsAmount / (double)totalBatchContentsCalculatedAmount;
                    }

                    Batch tempNewBCOCompBatch = BatchHolder.Instance.findLatestComponentBatchId(newBCO.FK_ComponentBatch_ID, newBCO.RemotePcId, newBCO.FK_Component_ID, batchContentBCO.FK_ComponentBatch_ID, batchContentBCO.RemotePcId, batchContentBCO.FK_Component_ID);
                    newBCO.FK_ComponentBatch_ID = tempNewBCOCompBatch.BatchNo;
                    newBCO.RemotePcId = tempNewBCOCompBatch.RemotePcId;
                }
                else
                {
                    // Amounts and id are set on a clone of the source entry. The id comes from the
                    // batchconsistof key, and the clone is stored in newBatch under that id.
                    newBCO = batchContentBCO.clone();
                    if (totalBatchContentsAmount > 0.0d)
                    {
                        newBCO.ComponentAmount = batchContentBCO.ComponentAmount * batchContentsAmount / (double)totalBatchContentsAmount;
                    }
                    if (totalBatchContentsCalculatedAmount > 0.0d)
                    {
                        newBCO.CalculatedAmount = batchContentBCO.CalculatedAmount * batchContentsAmount / (double)totalBatchContentsCalculatedAmount;
                    }
                    newBCO.Id = Connection.Instance.generateIdNo("batchconsistof");
                    newBatch.BatchConsistOfHT.Add(newBCO.Id, newBCO);
                }
                // Over all components this adds batchContentsAmount when the total is positive,
                // and nothing when the total is 0.
                if (totalBatchContentsAmount > 0.0d)
                {
                    newBatchAmount += batchContentBCO.ComponentAmount * batchContentsAmount / (double)totalBatchContentsAmount;
                }
            }
            // Amount is rewritten after every piece, so it always equals the returned running
            // total.
            newBatch.Amount = newBatchAmount;
            return newBatchAmount;
        }

        /// <summary>
        /// Linear search of the batch's entries by component id.
        /// </summary>
        private bool componentIdExitsInBatch(Batch batch, int componentId)
        {
            foreach (BatchConsistOf bco in batch.BatchConsistOfHT.Values)
            {
                if (bco.FK_Component_ID == componentId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first entry with the component id, or null if there is none.
        /// addBatchContentsToBatch calls it only after componentIdExitsInBatch has found one.
        /// </summary>
        private BatchConsistOf getBatchConsistOfFromBatch(Batch batch, int componentId)
        {
            foreach (BatchConsistOf bco in batch.BatchConsistOfHT.Values)
            {
                if (bco.FK_Component_ID == componentId)
                {
                    return bco;
                }
            }
            return null;
        }

        /// <summary>
        /// Drops components whose amount is strictly below the component's TriviaBoundary; an
        /// amount equal to the boundary stays. Removal waits until enumeration ends, because
        /// changing a Hashtable while enumerating its Values makes the enumerator throw.
        /// </summary>
        private Batch checkBatchForComponentTriviaBoundary(Batch batch)
        {
            ArrayList deleteBatchConsistOfAL = new ArrayList();
            Component component;
            foreach (BatchConsistOf batchConsistOf in batch.BatchConsistOfHT.Values)
            {
                // Each component's boundary is read from ComponentHolder by component id.
                component = (Component)ComponentHolder.Instance.getComponent(batchConsistOf.FK_Component_ID).EntityObject;
                if (batchConsistOf.ComponentAmount < component.TriviaBoundary)
                {
                    deleteBatchConsistOfAL.Add(batchConsistOf);
                }
            }
            foreach (BatchConsistOf batchConsistOf in deleteBatchConsistOfAL)
            {
                batch.BatchConsistOfHT.Remove(batchConsistOf.Id);
            }
            return batch;
        }

        #region base on scale
        /// <summary>
        /// Builds one new batch from everything in the scale and the line, and assigns it to every
        /// section. Contents are the scale's batch, the pipe's flow, each upstream flow, the pipe's
        /// pipe and recirculation sections, and each downstream recirculation. The whole total is
        /// consumed with forceNewBatch set. The pipe clone gets the batch in all three sections,
        /// upstream clones in flow, downstream clones in recirculation.
        /// </summary>
        public Batch createRecirculationBatch(Scale scale, Pipe pipe, out ArrayList batchConsistOfsAL, out ArrayList updatedPipeClones)
        {
            ArrayList pipeContentsBatchInPieAL = new ArrayList();
            ArrayList newBatches = new ArrayList();
            #region Get original pipe contents
            BatchInPipe batchInPipe = null;
            double amount = 0;
            //scale
            batchInPipe = new BatchInPipe();
            batchInPipe.Batch = scale.ActualContentBatch;
            // A scale with a load cell supplies its measured ActualContentKg; otherwise the
            // batch's SumKg is used. Either value goes into AmountInLiters, the field all pieces
            // share.
            if (scale.ScaleWithLoadCell == true)
            {
                batchInPipe.AmountInLiters = scale.ActualContentKg;
            }
            else
            {
                batchInPipe.AmountInLiters = scale.ActualContentBatch.SumKg;
            }
            pipeContentsBatchInPieAL.Add(batchInPipe);

            // Sections with zero volume are skipped, and so are sections whose batch lookup gives
            // null. Neither adds a piece.
            if (pipe.FlowVolume > 0)
            {
                //batch-flow
                batchInPipe = new BatchInPipe();
                batchInPipe.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchFlow_ID).EntityObject;
                batchInPipe.AmountInLiters = pipe.FlowVolume;
                if (batchInPipe.Batch != null)
                {
                    pipeContentsBatchInPieAL.Add(batchInPipe);
                }
            }

            //batch-flow
            Pipe tempPipe = pipe;
            // This walk reaches upstream flows between the pipe's flow entry and its pipe-section
            // entry, so the list is not in strict line order. Only the total and the first piece's
            // fields matter for the merge below.
            while (tempPipe.PrevPipeId > 0)
            {
                tempPipe = (Pipe)PipeHolder.Instance.getPipe(tempPipe.PrevPipeId).EntityObject;
                if (tempPipe.FlowVolume > 0)
                {
                    batchInPipe = new BatchInPipe();
                    batchInPipe.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchFlow_ID).EntityObject;
                    batchInPipe.AmountInLiters = tempPipe.FlowVolume;
                    if (batchInPipe.Batch != null)
                    {
                        pipeContentsBatchInPieAL.Add(batchInPipe);
                    }
                }
            }

            if (pipe.PipeVolume > 0)
            {
                //batch-in-pipe
                batchInPipe = new BatchInPipe();
                batchInPipe.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchPipe_ID).EntityObject;
                batchInPipe.AmountInLiters = pipe.PipeVolume;
                if (batchInPipe.Batch != null)
                {
                    pipeContentsBatchInPieAL.Add(batchInPipe);
                }
            }

            if (pipe.RecirculationVolume > 0)
            {
                //batch-reck
                batchInPipe = new BatchInPipe();
                batchInPipe.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(pipe.FK_BatchRecirkulation_ID).EntityObject;
                batchInPipe.AmountInLiters = pipe.RecirculationVolume;
                if (batchInPipe.Batch != null)
                {
                    pipeContentsBatchInPieAL.Add(batchInPipe);
                }
            }

            
            //batch-recirculation
            tempPipe = pipe;
            // Downstream pipes add only their recirculation contents.
            while (tempPipe.NextPipeId > 0)
            {
                tempPipe = (Pipe)PipeHolder.Instance.getPipe(tempPipe.NextPipeId).EntityObject;
                if (tempPipe.RecirculationVolume > 0)
                {
                    batchInPipe = new BatchInPipe();
                    batchInPipe.Batch = (Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchRecirkulation_ID).EntityObject;
                    batchInPipe.AmountInLiters = tempPipe.RecirculationVolume;
                    if (batchInPipe.Batch != null)
                    {
                        pipeContentsBatchInPieAL.Add(batchInPipe);
                    }
                }
            }
            #endregion

            foreach (BatchInPipe bip in pipeContentsBatchInPieAL)
            {
                amount += bip.AmountInLiters;
            }
            // Summing every piece and consuming that total takes the whole list. forceNewBatch
            // makes a new batch even when all pieces share one batch number.
            Batch newBatch = getBatchFromBatchesInPipe(amount, ref pipeContentsBatchInPieAL, newBatches, true);
            // SumKg, ScaleId and FK_ifMix_ID are then taken from the scale, replacing what the
            // merge produced. SumKg is the scale's ActualContentKg even for a scale without a load
            // cell.
            newBatch.SumKg = scale.ActualContentKg;
            newBatch.ScaleId = scale.Id;
            newBatch.FK_ifMix_ID = scale.ActualContentBatch.FK_ifMix_ID;

            // Lists the new batch's own BatchConsistOf objects for the caller.
            batchConsistOfsAL = new ArrayList();
            foreach (BatchConsistOf bco in newBatch.BatchConsistOfHT.Values)
            {
                batchConsistOfsAL.Add(bco);
            }
            


            // Clones are keyed by pipe Id, so each pipe is cloned once. Indexer assignment
            // replaces an existing key, where Hashtable.Add would throw on a duplicate.
            Hashtable tempHashTable = new Hashtable();
            Pipe pipeClonesCol;

            #region Create PipeClones with new BatchInPipe
            pipeClonesCol = pipe.clone();
            pipeClonesCol.FK_BatchFlow_ID = newBatch.BatchNo;
            pipeClonesCol.FK_BatchPipe_ID = newBatch.BatchNo;
            pipeClonesCol.FK_BatchRecirkulation_ID = newBatch.BatchNo;
            tempHashTable.Add(pipeClonesCol.Id, pipeClonesCol);

            //PrevPipe
            Pipe attachedPipeClonesCol = pipeClonesCol;
            // Walks upstream from the pipe's clone, reusing a clone already in the table for the
            // next Id, and sets only the flow section.
            while (attachedPipeClonesCol.PrevPipeId > 0)
            {
                if (tempHashTable.ContainsKey(attachedPipeClonesCol.PrevPipeId))
                {
                    attachedPipeClonesCol = (Pipe)tempHashTable[attachedPipeClonesCol.PrevPipeId];
                }
                else
                {
                    attachedPipeClonesCol = ((Pipe)PipeHolder.Instance.getPipe(attachedPipeClonesCol.PrevPipeId).EntityObject).clone();
                }
                attachedPipeClonesCol.FK_BatchFlow_ID = newBatch.BatchNo;
                tempHashTable[attachedPipeClonesCol.Id] = attachedPipeClonesCol;
            }

            //NextPipe
            attachedPipeClonesCol = pipeClonesCol;
            // Same walk downstream, setting only the recirculation section.
            while (attachedPipeClonesCol.NextPipeId > 0)
            {
                if (tempHashTable.ContainsKey(attachedPipeClonesCol.NextPipeId))
                {
                    attachedPipeClonesCol = (Pipe)tempHashTable[attachedPipeClonesCol.NextPipeId];
                }
                else
                {
                    attachedPipeClonesCol = ((Pipe)PipeHolder.Instance.getPipe(attachedPipeClonesCol.NextPipeId).EntityObject).clone();
                }
                attachedPipeClonesCol.FK_BatchRecirkulation_ID = newBatch.BatchNo;
                tempHashTable[attachedPipeClonesCol.Id] = attachedPipeClonesCol;
            }

            // Hashtable order is unspecified, so the returned clones are in no particular line
            // order.
            updatedPipeClones = new ArrayList(tempHashTable.Values);
            return newBatch;
            #endregion
        }
        #endregion

        #region onLinkedPipe

        /// <summary>
        /// Pushes a shove batch and then a feeding batch into the head of a linked line, and
        /// recomputes every section. Their kilograms are converted to liters and queued before the
        /// line's current contents, which are taken section by section from the first pipe to the
        /// last. A second walk then fills each section from the queue front. Sections whose slice
        /// spans two batch numbers get a new batch from createBatch. What remains after the last
        /// section becomes batchMovedToReceiverScale, built for receiverScaleId.
        /// </summary>
        public void postChangeBatchOnLinkedPipeAlgorithm(int newShoveBatchPushedOnPipe, double newShoveBatchAmountInKg,  int newFeedingBatchPushedOnPipe, double newFeedingBatchAmountInKg, ArrayList pipesAL, out ArrayList updatePipesCloneAL, out ArrayList newBatchesAL, out Batch batchMovedToReceiverScale, int fromScaleId, int receiverScaleId, double feedMixtureDensity, double shoveMixtureDensity)
        {
            try
            {
                updatePipesCloneAL = new ArrayList();
                newBatchesAL = new ArrayList();
                batchMovedToReceiverScale = null;

                Queue contents = new Queue();
                Pipe tempPipe;
                Pipe firstPipe = null;
                // Only the first element of pipesAL is used, as the start of the walk back to the
                // head of the line. An empty list makes the indexer throw
                // ArgumentOutOfRangeException.
                Pipe tempPipe2 = (Pipe)pipesAL[0];
                while (tempPipe2.PrevPipeId > 0)
                {
                    tempPipe2 = (Pipe)PipeHolder.Instance.getPipe(tempPipe2.PrevPipeId).EntityObject;
                }
                firstPipe = tempPipe2;

                
                BatchInPipe contentOnPipe = null;
                // Example: 120 kg of shove mix at density 1.2 is queued as 100 L. Shove content is
                // queued before feeding content, so it fills the sections nearest the head and the
                // feeding content the ones after it.
                if (newShoveBatchAmountInKg > 0)
                {
                    contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(newShoveBatchPushedOnPipe).EntityObject, (newShoveBatchAmountInKg/shoveMixtureDensity));
                    contents.Enqueue(contentOnPipe);
                }
                if (newFeedingBatchAmountInKg > 0)
                {
                    // Convert from kg to liters
                    contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(newFeedingBatchPushedOnPipe).EntityObject, (newFeedingBatchAmountInKg/feedMixtureDensity));
                    contents.Enqueue(contentOnPipe);
                }
                bool loop = true;
                tempPipe = firstPipe;
                // First walk: each section with positive volume is queued in flow, pipe,
                // recirculation order per pipe, carrying its current batch and its own volume.
                // Zero-volume sections queue nothing.
                while (loop)
                {
                    #region Flow
                    if (tempPipe.FlowVolume > 0)
                    {
                        bool isBatchSet = false;
                        // A flow section without a batch id borrows from the nearest upstream pipe
                        // that has one, checking that pipe's recirculation, then pipe, then flow
                        // id.
                        if (tempPipe.FK_BatchFlow_ID > 0)
                        {
                            contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchFlow_ID).EntityObject, tempPipe.FlowVolume);
                            isBatchSet = true;
                        }
                        else
                        {
                        tempPipe2 = tempPipe;
                        while (tempPipe2.PrevPipeId > 0 && isBatchSet == false)
                        {
                            tempPipe2 = (Pipe)PipeHolder.Instance.getPipe(tempPipe2.PrevPipeId).EntityObject;
                            if (tempPipe2.FK_BatchRecirkulation_ID > 0)
                            {
                                contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe2.FK_BatchRecirkulation_ID).EntityObject, tempPipe.FlowVolume);
                                isBatchSet = true;
                            }
                            else if (tempPipe2.FK_BatchPipe_ID > 0)
                            {
                                contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe2.FK_BatchPipe_ID).EntityObject, tempPipe.FlowVolume);
                                isBatchSet = true;
                            }
                            else if (tempPipe2.FK_BatchFlow_ID > 0)
                            {
                                contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe2.FK_BatchFlow_ID).EntityObject, tempPipe.FlowVolume);
                                isBatchSet = true;
                            }
                        }
                        // If no batch is found at all, the section is not queued, and the queue
                        // then holds less volume than the line.
                        if (isBatchSet == false)
                        {
                            //Update not done - was ot nice batch on pipe to follow
                            if (newFeedingBatchAmountInKg > 0)
                            {
                                contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(newFeedingBatchPushedOnPipe).EntityObject, tempPipe.FlowVolume);
                                isBatchSet = true;
                            }
                            else if (newShoveBatchAmountInKg > 0)
                            {
                                contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(newShoveBatchPushedOnPipe).EntityObject, tempPipe.FlowVolume);
                                isBatchSet = true;
                            }
                        }
                        }
                        if (isBatchSet == true)
                        {
                            contents.Enqueue(contentOnPipe);
                        }
                    }
                    #endregion

                    #region Pipe
                    if (tempPipe.PipeVolume > 0)
                    {
                        bool isBatchSet = false;
                        // A pipe section with no batch id first falls back to its own flow id,
                        // then to upstream pipes, and finally to the feeding or shove batch.
                        if (tempPipe.FK_BatchPipe_ID > 0)
                        {
                            contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchPipe_ID).EntityObject, tempPipe.PipeVolume);
                            isBatchSet = true;
                        }
                        else
                        {
                            if (tempPipe.FK_BatchFlow_ID > 0)
                            {
                                contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchFlow_ID).EntityObject, tempPipe.PipeVolume);
                                isBatchSet = true;
                            }

                            if (isBatchSet == false)
                            {
                            tempPipe2 = tempPipe;
                            while (tempPipe2.PrevPipeId > 0 && isBatchSet == false)
                            {
                                tempPipe2 = (Pipe)PipeHolder.Instance.getPipe(tempPipe2.PrevPipeId).EntityObject;
                                if (tempPipe2.FK_BatchRecirkulation_ID > 0)
                                {
                                    contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe2.FK_BatchRecirkulation_ID).EntityObject, tempPipe.PipeVolume);
                                    isBatchSet = true;
                                }
                                else if (tempPipe2.FK_BatchPipe_ID > 0)
                                {
                                    contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe2.FK_BatchPipe_ID).EntityObject, tempPipe.PipeVolume);
                                    isBatchSet = true;
                                }
                                else if (tempPipe2.FK_BatchFlow_ID > 0)
                                {
                                    contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe2.FK_BatchFlow_ID).EntityObject, tempPipe.PipeVolume);
                                    isBatchSet = true;
                                }
                            }

                            if (isBatchSet == false)
                            {
                                if (newFeedingBatchAmountInKg > 0)
                                {
                                    contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(newFeedingBatchPushedOnPipe).EntityObject, tempPipe.PipeVolume);
                                    isBatchSet = true;
                                }
                                else if (newShoveBatchAmountInKg > 0)
                                {
                                    contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(newShoveBatchPushedOnPipe).EntityObject, tempPipe.PipeVolume);
                                    isBatchSet = true;
                                }
                            }
                            }
                        }
                        if (isBatchSet == true)
                        {
                            contents.Enqueue(contentOnPipe);
                        }
                    }
                    #endregion

                    #region Recirkulation
                    if (tempPipe.RecirculationVolume > 0)
                    {
                        bool isBatchSet = false;
                        // A recirculation section tries its own pipe id, then its own flow id,
                        // before searching upstream.
                        if (tempPipe.FK_BatchRecirkulation_ID > 0)
                        {
                            contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchRecirkulation_ID).EntityObject, tempPipe.RecirculationVolume);
                            isBatchSet = true;
                        }
                        else
                        {
                            if (tempPipe.FK_BatchPipe_ID > 0)
                            {
                                contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchPipe_ID).EntityObject, tempPipe.RecirculationVolume);
                                isBatchSet = true;
                            }
                            else if (tempPipe.FK_BatchFlow_ID > 0)
                            {
                                contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchFlow_ID).EntityObject, tempPipe.RecirculationVolume);
                                isBatchSet = true;
                            }

                            if (isBatchSet == false)
                            {
                            tempPipe2 = tempPipe;
                            while (tempPipe2.PrevPipeId > 0 && isBatchSet == false)
                            {
                                tempPipe2 = (Pipe)PipeHolder.Instance.getPipe(tempPipe2.PrevPipeId).EntityObject;
                                if (tempPipe2.FK_BatchRecirkulation_ID > 0)
                                {
                                    contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe2.FK_BatchRecirkulation_ID).EntityObject, tempPipe.RecirculationVolume);
                                    isBatchSet = true;
                                }
                                else if (tempPipe2.FK_BatchPipe_ID > 0)
                                {
                                    contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe2.FK_BatchPipe_ID).EntityObject, tempPipe.RecirculationVolume);
                                    isBatchSet = true;
                                }
                                else if (tempPipe2.FK_BatchFlow_ID > 0)
                                {
                                    contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe2.FK_BatchFlow_ID).EntityObject, tempPipe.RecirculationVolume);
                                    isBatchSet = true;
                                }
                            }

                            if (isBatchSet == false)
                            {
                                if (newFeedingBatchAmountInKg > 0)
                                {
                                    contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(newFeedingBatchPushedOnPipe).EntityObject, tempPipe.RecirculationVolume);
                                    isBatchSet = true;
                                }
                                else if (newShoveBatchAmountInKg > 0)
                                {
                                    contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(newShoveBatchPushedOnPipe).EntityObject, tempPipe.RecirculationVolume);
                                    isBatchSet = true;
                                }
                            }
                            }
                        }
                        if (isBatchSet == true)
                        {
                            contents.Enqueue(contentOnPipe);
                        }
                    }
                    #endregion

                    // The walk follows live pipes from PipeHolder and ends at the pipe with no
                    // NextPipeId.
                    if (tempPipe.NextPipeId > 0)
                    {
                        tempPipe = (Pipe)PipeHolder.Instance.getPipe(tempPipe.NextPipeId).EntityObject;
                    }
                    else
                    {
                        loop = false;
                    }
                }

                loop = true;
                tempPipe = firstPipe;
                // The second walk starts again at the head, with the first queued piece current.
                // Queue.Dequeue throws InvalidOperationException if nothing was queued in either
                // step.
                BatchInPipe tempBip = (BatchInPipe)contents.Dequeue();
                Hashtable tempHashTable = new Hashtable();
                Pipe pipeClonesCol = null;
                bool isSameBatch;
                Batch newBatch;
                ArrayList tempArr;
                double tempAmount;
                while (loop)
                {
                    // Each pipe Id gets one clone, which is reused if the walk meets the same Id
                    // again.
                    if (tempHashTable.ContainsKey(tempPipe.Id))
                    {
                        pipeClonesCol = (Pipe)tempHashTable[tempPipe.Id];
                    }
                    else
                    {
                        pipeClonesCol = tempPipe.clone();
                        tempHashTable.Add(pipeClonesCol.Id, pipeClonesCol);
                    }

                    // When the current piece covers the whole section, the section takes that
                    // piece's batch and the piece shrinks. A zero-volume section also lands here
                    // and takes the current batch.
                    if (tempBip.AmountInLiters >= tempPipe.FlowVolume)    // Within first BatchInPipe
                    {
                        pipeClonesCol.FK_BatchFlow_ID = tempBip.Batch.BatchNo;
                        tempBip.AmountInLiters = tempBip.AmountInLiters - tempPipe.FlowVolume;
                    }
                    else                                                      // Changes BatchInPipe
                    {
                        // Otherwise pieces are collected until the section volume is met. Whole
                        // pieces are moved in and the next one dequeued, and the last piece is
                        // split, a clone holding the part that fits. Example: section 50 L,
                        // current A 20 L, next B 100 L: A 20 goes in whole, B is dequeued and
                        // split, 30 goes to the section and B 70 stays current.
                        tempArr = new ArrayList();
                        tempAmount = 0;
                        while (tempAmount < tempPipe.FlowVolume)
                        {
                            // Within BatchInPipe
                            if (tempPipe.FlowVolume - tempAmount >= tempBip.AmountInLiters)
                            {
                                // Move to next BatchInPipe
                                tempAmount = tempAmount + tempBip.AmountInLiters;
                                tempArr.Add(tempBip);
                                if (contents.Count > 0)
                                {
                                    tempBip = (BatchInPipe)contents.Dequeue();
                                }
                                else
                                {
                                    // No more
                                    pipeClonesCol.FK_BatchFlow_ID = tempBip.Batch.BatchNo;
                                }
                            }
                            else
                            {
                                // New BatchInPipe
                                BatchInPipe tmpBip = tempBip.clone();
                                double totalAmountToRemove = tempPipe.FlowVolume - tempAmount;
                                tempBip.AmountInLiters = tempBip.AmountInLiters - (totalAmountToRemove);
                                tempAmount = tempAmount + totalAmountToRemove;

                                tmpBip.AmountInLiters = totalAmountToRemove;
                                tempArr.Add(tmpBip);
                            }
                        }
                        // The flag is set as soon as two pieces carry different batch numbers;
                        // only then is a new batch built.
                        int tmpBatchNo = 0;
                        isSameBatch = false;
                        foreach (BatchInPipe tmpBip in tempArr)
                        {
                            if (tmpBatchNo == 0)
                            {
                                tmpBatchNo = tmpBip.Batch.BatchNo;
                            }
                            else if (tmpBatchNo != tmpBip.Batch.BatchNo)
                            {
                                // New batch !!!
                                isSameBatch = true;
                                break;
                            }
                        }
                        if (isSameBatch == true)
                        {
                            // The mixed batch is built for fromScaleId and recorded in
                            // newBatchesAL. A slice from one batch, such as pieces [A 20, A 30],
                            // just keeps A's number.
                            newBatch = createBatch(tempArr, fromScaleId);
                            newBatchesAL.Add(newBatch);
                            pipeClonesCol.FK_BatchFlow_ID = newBatch.BatchNo;
                        }
                        else
                        {
                            pipeClonesCol.FK_BatchFlow_ID = tmpBatchNo;
                        }
                    }
                    
                    #region Rest in pipe
                    // The pipe section continues from the same current piece, so one section's
                    // leftover flows straight into the next.
                    if (tempBip.AmountInLiters >= tempPipe.PipeVolume)    // Within first BatchInPipe
                    {
                        pipeClonesCol.FK_BatchPipe_ID = tempBip.Batch.BatchNo;
                        tempBip.AmountInLiters = tempBip.AmountInLiters - tempPipe.PipeVolume;
                    }
                    else                                                      // Changes BatchInPipe
                    {
                        tempArr = new ArrayList();
                        tempAmount = 0;
                        while (tempAmount < tempPipe.PipeVolume)
                        {
                            // Within BatchInPipe
                            if (tempPipe.PipeVolume - tempAmount >= tempBip.AmountInLiters)
                            {
                                // Move to next BatchInPipe
                                tempAmount = tempAmount + tempBip.AmountInLiters;
                                tempArr.Add(tempBip);
                                if (contents.Count > 0)
                                {
                                    tempBip = (BatchInPipe)contents.Dequeue();
                                }
                                else
                                {
                                    pipeClonesCol.FK_BatchPipe_ID = tempBip.Batch.BatchNo;
                                }
                            }
                            else
                            {
                                // New BatchInPipe
                                BatchInPipe tmpBip = tempBip.clone();
                                double totalAmountToRemove = tempPipe.PipeVolume - tempAmount;
                                tempBip.AmountInLiters = tempBip.AmountInLiters - (totalAmountToRemove);
                                tempAmount = tempAmount + totalAmountToRemove;

                                tmpBip.AmountInLiters = totalAmountToRemove;
                                tempArr.Add(tmpBip);
                            }
                        }
                        int tmpBatchNo = 0;
                        isSameBatch = false;
                        foreach (BatchInPipe tmpBip in tempArr)
                        {
                            if (tmpBatchNo == 0)
                            {
                                tmpBatchNo = tmpBip.Batch.BatchNo;
                            }
                            else if (tmpBatchNo != tmpBip.Batch.BatchNo)
                            {
                                // New batch !!!
                                isSameBatch = true;
                                break;
                            }
                        }
                        if (isSameBatch == true)
                        {
                            newBatch = createBatch(tempArr, fromScaleId);
                            newBatchesAL.Add(newBatch);
                            pipeClonesCol.FK_BatchPipe_ID = newBatch.BatchNo;
                        }
                        else
                        {
                            pipeClonesCol.FK_BatchPipe_ID = tmpBatchNo;
                        }
                    }
                    #endregion

                    #region Rest in recirculation
                    // Recirculation is filled last, matching the order used when queuing.
                    if (tempBip.AmountInLiters >= tempPipe.RecirculationVolume)    // Within first BatchInPipe
                    {
                        pipeClonesCol.FK_BatchRecirkulation_ID = tempBip.Batch.BatchNo;
                        tempBip.AmountInLiters = tempBip.AmountInLiters - tempPipe.RecirculationVolume;
                    }
                    else                                                      // Changes BatchInPipe
                    {
                        tempArr = new ArrayList();
                        tempAmount = 0;
                        while (tempAmount < tempPipe.RecirculationVolume)
                        {
                            // Within BatchInPipe
                            if (tempPipe.RecirculationVolume - tempAmount >= tempBip.AmountInLiters)
                            {
                                // Move to next BatchInPipe
                                tempAmount = tempAmount + tempBip.AmountInLiters;
                                tempArr.Add(tempBip);
                                if (contents.Count > 0)
                                {
                                    tempBip = (BatchInPipe)contents.Dequeue();
                                }
                                else
                                {
                                    pipeClonesCol.FK_BatchRecirkulation_ID = tempBip.Batch.BatchNo;
                                }
                            }
                            else
                            {
                                // New BatchInPipe
                                BatchInPipe tmpBip = tempBip.clone();
                                double totalAmountToRemove = tempPipe.RecirculationVolume - tempAmount;
                                tempBip.AmountInLiters = tempBip.AmountInLiters - (totalAmountToRemove);
                                tempAmount = tempAmount + totalAmountToRemove;

                                tmpBip.AmountInLiters = totalAmountToRemove;
                                tempArr.Add(tmpBip);
                            }
                        }
                        int tmpBatchNo = 0;
                        isSameBatch = false;
                        foreach (BatchInPipe tmpBip in tempArr)
                        {
                            if (tmpBatchNo == 0)
                            {
                                tmpBatchNo = tmpBip.Batch.BatchNo;
                            }
                            else if (tmpBatchNo != tmpBip.Batch.BatchNo)
                            {
                                // New batch !!!
                                isSameBatch = true;
                                break;
                            }
                        }
                        if (isSameBatch == true)
                        {
                            newBatch = createBatch(tempArr, fromScaleId);
                            newBatchesAL.Add(newBatch);
                            pipeClonesCol.FK_BatchRecirkulation_ID = newBatch.BatchNo;
                        }
                        else
                        {
                            pipeClonesCol.FK_BatchRecirkulation_ID = tmpBatchNo;
                        }
                    }
                    #endregion

                    // Moves to the next live pipe until the end of the chain.
                    if (tempPipe.NextPipeId > 0)
                    {
                        tempPipe = (Pipe)PipeHolder.Instance.getPipe(tempPipe.NextPipeId).EntityObject;
                    }
                    else
                    {
                        loop = false;
                    }
                }

                #region Update Mix No in pipeclones
                // Fills the display mix numbers of every clone from the batch each section now
                // holds, looked up in this machine's batch table. No batch gives an empty string,
                // a single mix gives its id, and two mix ids give 'id1, id2'. Example: IfMixID1 4
                // and IfMixID2 0 give '4, 0'; no mix data at all gives '0'.
                ProcessController currentPC;
                Batch batchFlow;
                Batch batchPipe;
                Batch batchRecirculation;
                foreach (Pipe pipeClone in tempHashTable.Values)
                {
                    // ThisMachine is read again for each clone; only its Id is used.
                    currentPC = ProcessControllerHolder.Instance.ThisMachine;

                    batchFlow = (Batch)BatchHolder.Instance.getBatchFromBatchHT(pipeClone.FK_BatchFlow_ID, currentPC.Id).EntityObject;
                    if (batchFlow == null)
                    {
                        pipeClone.MixNo_BatchFlow = "";
                    }
                    else if (batchFlow.FK_ifMix_ID > 0)
                    {
                        pipeClone.MixNo_BatchFlow = batchFlow.FK_ifMix_ID.ToString();
                    }
                    else if (batchFlow.IfMixID1 > 0 || batchFlow.IfMixID2 > 0)
                    {
                        pipeClone.MixNo_BatchFlow = batchFlow.IfMixID1.ToString() + ", " + batchFlow.IfMixID2.ToString();
                    }
                    else
                    {
                        pipeClone.MixNo_BatchFlow = "0";
                    }

                    batchPipe = (Batch)BatchHolder.Instance.getBatchFromBatchHT(pipeClone.FK_BatchPipe_ID, currentPC.Id).EntityObject;
                    if (batchPipe == null)
                    {
                        pipeClone.MixNo_BatchPipe = "";
                    }
                    else if (batchPipe.FK_ifMix_ID > 0)
                    {
                        pipeClone.MixNo_BatchPipe = batchPipe.FK_ifMix_ID.ToString();
                    }
                    else if (batchPipe.IfMixID1 > 0 || batchPipe.IfMixID2 > 0)
                    {
                        pipeClone.MixNo_BatchPipe = batchPipe.IfMixID1.ToString() + ", " + batchPipe.IfMixID2.ToString();
                    }
                    else
                    {
                        pipeClone.MixNo_BatchPipe = "0";
                    }

                    batchRecirculation = (Batch)BatchHolder.Instance.getBatchFromBatchHT(pipeClone.FK_BatchRecirkulation_ID, currentPC.Id).EntityObject;
                    if (batchRecirculation == null)
                    {
                        pipeClone.MixNo_BatchRecirkulation = "";
                    }
                    else if (batchRecirculation.FK_ifMix_ID > 0)
                    {
                        pipeClone.MixNo_BatchRecirkulation = batchRecirculation.FK_ifMix_ID.ToString();
                    }
                    else if (batchRecirculation.IfMixID1 > 0 || batchRecirculation.IfMixID2 > 0)
                    {
                        pipeClone.MixNo_BatchRecirkulation = batchRecirculation.IfMixID1.ToString() + ", " + batchRecirculation.IfMixID2.ToString();
                    }
                    else
                    {
                        pipeClone.MixNo_BatchRecirkulation = "0";
                    }
                    updatePipesCloneAL.Add(pipeClone);
                }
                #endregion


                // Whatever the line did not take, the current piece plus all remaining queued
                // pieces, forms the batch moved to the receiver scale. When every section found a
                // batch, the queue held the pushed liters plus the line's volume, so this
                // remainder equals the pushed liters. For example, 40 L pushed into a 300 L line
                // leaves 40 L.
                ArrayList batchesIn = new ArrayList();
                batchesIn.Add(tempBip);
                while (contents.Count > 0)
                {
                    batchesIn.Add(contents.Dequeue());
                }
                // createBatch always builds a new batch here, even when every remaining piece
                // comes from one batch.
                batchMovedToReceiverScale = createBatch(batchesIn, receiverScaleId);
            }
            catch (Exception)
            {
                // Rethrows unchanged, without logging.
                throw;
            }
        }

        /// <summary>
        /// Builds a new batch for scaleId from pieces given in liters. Each piece is converted to
        /// kilograms with its mix density, and that weight is split by the source batch's component
        /// proportions. Components found in several pieces are summed into one entry, and
        /// components at or below their TriviaBoundary are dropped. Amount and SumKg both become
        /// the sum of what remains.
        /// </summary>
        private Batch createBatch(ArrayList batchInPipeAL, int scaleId)
        {
            // Gets a fresh number from the batch key and is owned by this machine.
            Batch batch = new Batch();
            batch.BatchNo = Connection.Instance.generateIdNo("batch");
            batch.RemotePcId = ProcessControllerHolder.Instance.ThisMachine.Id;
            batch.ScaleId = scaleId;
            BatchConsistOf tempBco = null;
            double amount = 0.0d;
            double computedStockInBox=0.0d;
            double percentContent=0.0d;
            double mixtureDensity=0.0d;
            // Density comes from the piece's mix: FK_ifMix_ID first; otherwise the two mixes
            // weighted by PercentMix1 and PercentMix2; otherwise whichever single mix id is set;
            // otherwise 1.0. Example: densities 1.1 at 60 percent and 1.3 at 40 percent give 0.66
            // + 0.52 = 1.18.
            foreach (BatchInPipe bip in batchInPipeAL)
            {
                //Calculate the average density of all content in a pipe
                if (bip.Batch.FK_ifMix_ID > 0)
                {
                    mixtureDensity = ((Mixes)MixesHolder.Instance.getMixes(bip.Batch.FK_ifMix_ID).EntityObject).Density;
                }
                else if (bip.Batch.IfMixID1 > 0 && bip.Batch.IfMixID2 > 0)
                {
                    mixtureDensity = ((Mixes)MixesHolder.Instance.getMixes(bip.Batch.IfMixID1).EntityObject).Density * bip.Batch.PercentMix1 / 100 +
                        ((Mixes)MixesHolder.Instance.getMixes(bip.Batch.IfMixID2).EntityObject).Density * bip.Batch.PercentMix2 / 100;
                }
                else if (bip.Batch.IfMixID1 > 0 && bip.Batch.IfMixID2 == 0)
                {
                    mixtureDensity = ((Mixes)MixesHolder.Instance.getMixes(bip.Batch.IfMixID1).EntityObject).Density;
                }
                else if (bip.Batch.IfMixID1 == 0 && bip.Batch.IfMixID2 > 0)
                {
                    mixtureDensity =((Mixes)MixesHolder.Instance.getMixes(bip.Batch.IfMixID2).EntityObject).Density;
                }
                else
                {
                    mixtureDensity = 1.0d;
                }

               
                
                // The sum of the source batch's component amounts, used to turn each amount into a
                // share.
                percentContent = 0.0d;
                foreach (BatchConsistOf bco in bip.Batch.BatchConsistOfHT.Values)
                {
                    percentContent += bco.ComponentAmount;
                }
               
                foreach (BatchConsistOf bco in bip.Batch.BatchConsistOfHT.Values)
                {
                    // Example: 100 L at density 1.2 with components 30 and 70 (sum 100) gives a
                    // factor of 1.2, so 36 kg and 84 kg, 120 kg in all. The source batch's total
                    // cancels out; only the proportions matter.
                    computedStockInBox = (bip.AmountInLiters * mixtureDensity / percentContent);
                    amount = (double)(bco.ComponentAmount * computedStockInBox);

                    bool newComponentInBatch = false;
                    // Only properties of existing entries change inside this loop. A new entry is
                    // added after the loop ends, since adding to the Hashtable during enumeration
                    // makes the enumerator throw.
                    foreach (BatchConsistOf newBco in batch.BatchConsistOfHT.Values)
                    {
                        if (bco.FK_Component_ID == newBco.FK_Component_ID)
                        {
                            ((BatchConsistOf)batch.BatchConsistOfHT[newBco.Id]).ComponentAmount = ((BatchConsistOf)batch.BatchConsistOfHT[newBco.Id]).ComponentAmount + amount;
                            ((BatchConsistOf)batch.BatchConsistOfHT[newBco.Id]).CalculatedAmount = ((BatchConsistOf)batch.BatchConsistOfHT[newBco.Id]).CalculatedAmount + amount;
                            newComponentInBatch = true;
                        }
                    }

                    if (newComponentInBatch == false)
                    {
                        // A new entry copies component type, source batch id, component batch and
                        // RemotePcId from the source entry, and gets a fresh id from the
                        // batchconsistof key.
                        tempBco = new BatchConsistOf(amount, amount, bco.FK_Component_ID);
                        tempBco.ComponentType = bco.ComponentType;
                        tempBco.FK_Batch_ID = bco.FK_Batch_ID;
                        tempBco.FK_ComponentBatch_ID = bco.FK_ComponentBatch_ID;
                        tempBco.RemotePcId = bco.RemotePcId;
                        tempBco.Id = Connection.Instance.generateIdNo("batchconsistof");
                        batch.BatchConsistOfHT.Add(tempBco.Id, tempBco);
                    }
                }
            }
            ArrayList batchConsistOfAL = new ArrayList();
            Component component = null;
            double batchAmount = 0.0;
            foreach (BatchConsistOf bco in batch.BatchConsistOfHT.Values)
            {
                component = (Component)ComponentHolder.Instance.getComponent(bco.FK_Component_ID).EntityObject;
                // An amount equal to the boundary is dropped here too, whereas
                // checkBatchForComponentTriviaBoundary keeps it.
                if (bco.ComponentAmount <= component.TriviaBoundary)
                {
                    batchConsistOfAL.Add(bco.Id);
                }
                else
                {
                    batchAmount += bco.ComponentAmount;
                }
            }

            // Removal waits until the enumeration is over, because removing from a Hashtable while
            // enumerating it throws.
            foreach (long bco in batchConsistOfAL)
            {
                batch.BatchConsistOfHT.Remove(bco);
            }

            // The total counts only the components that were kept.
            batch.Amount = batchAmount;
            batch.SumKg = batchAmount;
            return batch;
        }

        /// <summary>
        /// Same two-walk shifting as postChangeBatchOnLinkedPipeAlgorithm, starting from the head
        /// of the line that holds pipe lastPipeFeedId. The pushed amounts are already liters and
        /// are queued without conversion. Recirculation sections are queued and filled only in
        /// pipes whose Id is greater than lastPipeFeedId. Whatever remains in the queue afterwards
        /// is not made into a batch.
        /// </summary>
        public void postFeedingOnLinkedPipeAlgorithm(int newShoveBatchPushedOnPipe, double newShoveBatchAmountInLiters, int newFeedingBatchPushedOnPipe, double newFeedingBatchAmountInLiters, int lastPipeFeedId, out ArrayList updatePipesCloneAL, out ArrayList newBatchesAL, int fromScaleId, double feedMixtureDensity, double shoveMixtureDensity)
        {
            try
            {
                updatePipesCloneAL = new ArrayList();
                newBatchesAL = new ArrayList();

                Queue contents = new Queue();
                Pipe tempPipe;
                Pipe firstPipe = null;
                // lastPipeFeedId is looked up only to find the head of its line, by following
                // PrevPipeId.
                Pipe tempPipe2 = (Pipe)PipeHolder.Instance.getPipe(lastPipeFeedId).EntityObject;
                while (tempPipe2.PrevPipeId > 0)
                {
                    tempPipe2 = (Pipe)PipeHolder.Instance.getPipe(tempPipe2.PrevPipeId).EntityObject;
                }
                firstPipe = tempPipe2;

                BatchInPipe contentOnPipe = null;
                // Shove content is queued ahead of feeding content, so it fills the sections
                // nearest the head.
                if (newShoveBatchAmountInLiters > 0)
                {
                    contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(newShoveBatchPushedOnPipe).EntityObject, newShoveBatchAmountInLiters);
                    contents.Enqueue(contentOnPipe);
                }
                if (newFeedingBatchAmountInLiters > 0)
                {
                    contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(newFeedingBatchPushedOnPipe).EntityObject, newFeedingBatchAmountInLiters);
                    contents.Enqueue(contentOnPipe);
                }
                bool loop = true;
                tempPipe = firstPipe;
                while (loop)
                {
                    #region Flow
                    if (tempPipe.FlowVolume > 0)
                    {
                        bool isBatchSet = false;
                        // A flow section without a batch id borrows from upstream pipes, then from
                        // the feeding or shove batch, in the same order as the linked algorithm.
                        if (tempPipe.FK_BatchFlow_ID > 0)
                        {
                            contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchFlow_ID).EntityObject, tempPipe.FlowVolume);
                            isBatchSet = true;
                        }
                        else
                        {
                        tempPipe2 = tempPipe;
                        while (tempPipe2.PrevPipeId > 0 && isBatchSet == false)
                        {
                            tempPipe2 = (Pipe)PipeHolder.Instance.getPipe(tempPipe2.PrevPipeId).EntityObject;
                            if (tempPipe2.FK_BatchRecirkulation_ID > 0)
                            {
                                contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe2.FK_BatchRecirkulation_ID).EntityObject, tempPipe.FlowVolume);
                                isBatchSet = true;
                            }
                            else if (tempPipe2.FK_BatchPipe_ID > 0)
                            {
                                contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe2.FK_BatchPipe_ID).EntityObject, tempPipe.FlowVolume);
                                isBatchSet = true;
                            }
                            else if (tempPipe2.FK_BatchFlow_ID > 0)
                            {
                                contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe2.FK_BatchFlow_ID).EntityObject, tempPipe.FlowVolume);
                                isBatchSet = true;
                            }
                        }
                        if (isBatchSet == false)
                        {
                            //Update not done - was ot nice batch on pipe to follow
                            if (newFeedingBatchAmountInLiters > 0)
                            {
                                contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(newFeedingBatchPushedOnPipe).EntityObject, tempPipe.FlowVolume);
                                isBatchSet = true;
                            }
                            else if (newShoveBatchAmountInLiters > 0)
                            {
                                contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(newShoveBatchPushedOnPipe).EntityObject, tempPipe.FlowVolume);
                                isBatchSet = true;
                            }
                        }
                        }
                        if (isBatchSet == true)
                        {
                            contents.Enqueue(contentOnPipe);
                        }
                    }
                    #endregion

                    #region Pipe
                    if (tempPipe.PipeVolume > 0)
                    {
                        bool isBatchSet = false;
                        if (tempPipe.FK_BatchPipe_ID > 0)
                        {
                            contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchPipe_ID).EntityObject, tempPipe.PipeVolume);
                            isBatchSet = true;
                        }
                        else
                        {
                            if (tempPipe.FK_BatchFlow_ID > 0)
                            {
                                contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchFlow_ID).EntityObject, tempPipe.PipeVolume);
                                isBatchSet = true;
                            }

                            if (isBatchSet == false)
                            {
                                tempPipe2 = tempPipe;
                                while (tempPipe2.PrevPipeId > 0 && isBatchSet == false)
                                {
                                    tempPipe2 = (Pipe)PipeHolder.Instance.getPipe(tempPipe2.PrevPipeId).EntityObject;
                                    if (tempPipe2.FK_BatchRecirkulation_ID > 0)
                                    {
                                        contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe2.FK_BatchRecirkulation_ID).EntityObject, tempPipe.PipeVolume);
                                        isBatchSet = true;
                                    }
                                    else if (tempPipe2.FK_BatchPipe_ID > 0)
                                    {
                                        contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe2.FK_BatchPipe_ID).EntityObject, tempPipe.PipeVolume);
                                        isBatchSet = true;
                                    }
                                    else if (tempPipe2.FK_BatchFlow_ID > 0)
                                    {
                                        contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe2.FK_BatchFlow_ID).EntityObject, tempPipe.PipeVolume);
                                        isBatchSet = true;
                                    }
                                }

                                if (isBatchSet == false)
                                {
                                    if (newFeedingBatchAmountInLiters > 0)
                                    {
                                        contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(newFeedingBatchPushedOnPipe).EntityObject, tempPipe.PipeVolume);
                                        isBatchSet = true;
                                    }
                                    else if (newShoveBatchAmountInLiters > 0)
                                    {
                                        contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(newShoveBatchPushedOnPipe).EntityObject, tempPipe.PipeVolume);
                                        isBatchSet = true;
                                    }
                                }
                            }
                        }
                        if (isBatchSet == true)
                        {
                            contents.Enqueue(contentOnPipe);
                        }
                    }
                    #endregion

                    #region Recirkulation
                    // Recirculation is queued only for pipes whose Id is greater than
                    // lastPipeFeedId. The second walk applies the same test, so both walks see the
                    // same sections.
                    if (tempPipe.RecirculationVolume > 0 && tempPipe.Id > lastPipeFeedId)
                    {
                        bool isBatchSet = false;
                        if (tempPipe.FK_BatchRecirkulation_ID > 0)
                        {
                            contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchRecirkulation_ID).EntityObject, tempPipe.RecirculationVolume);
                            isBatchSet = true;
                        }
                        else
                        {
                            if (tempPipe.FK_BatchPipe_ID > 0)
                            {
                                contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchPipe_ID).EntityObject, tempPipe.RecirculationVolume);
                                isBatchSet = true;
                            }
                            else if (tempPipe.FK_BatchFlow_ID > 0)
                            {
                                contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe.FK_BatchFlow_ID).EntityObject, tempPipe.RecirculationVolume);
                                isBatchSet = true;
                            }

                            if (isBatchSet == false)
                            {
                                tempPipe2 = tempPipe;
                                while (tempPipe2.PrevPipeId > 0 && isBatchSet == false)
                                {
                                    tempPipe2 = (Pipe)PipeHolder.Instance.getPipe(tempPipe2.PrevPipeId).EntityObject;
                                    if (tempPipe2.FK_BatchRecirkulation_ID > 0)
                                    {
                                        contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe2.FK_BatchRecirkulation_ID).EntityObject, tempPipe.RecirculationVolume);
                                        isBatchSet = true;
                                    }
                                    else if (tempPipe2.FK_BatchPipe_ID > 0)
                                    {
                                        contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe2.FK_BatchPipe_ID).EntityObject, tempPipe.RecirculationVolume);
                                        isBatchSet = true;
                                    }
                                    else if (tempPipe2.FK_BatchFlow_ID > 0)
                                    {
                                        contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(tempPipe2.FK_BatchFlow_ID).EntityObject, tempPipe.RecirculationVolume);
                                        isBatchSet = true;
                                    }
                                }

                                if (isBatchSet == false)
                                {
                                    if (newFeedingBatchAmountInLiters > 0)
                                    {
                                        contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(newFeedingBatchPushedOnPipe).EntityObject, tempPipe.RecirculationVolume);
                                        isBatchSet = true;
                                    }
                                    else if (newShoveBatchAmountInLiters > 0)
                                    {
                                        contentOnPipe = new BatchInPipe((Batch)BatchHolder.Instance.getBatchFromMixesBatchHT(newShoveBatchPushedOnPipe).EntityObject, tempPipe.RecirculationVolume);
                                        isBatchSet = true;
                                    }
                                }
                            }
                        }
                        if (isBatchSet == true)
                        {
                            contents.Enqueue(contentOnPipe);
                        }
                    }
                    #endregion

                    // Both conditions must hold to move on: a next pipe exists, and the current Id
                    // is greater than lastPipeFeedId. Example: with lastPipeFeedId 12, a head pipe
                    // with Id 10 ends the walk after its own flow and pipe sections.
                    if (tempPipe.NextPipeId > 0 && tempPipe.Id > lastPipeFeedId)
                    {
                        tempPipe = (Pipe)PipeHolder.Instance.getPipe(tempPipe.NextPipeId).EntityObject;
                    }
                    else
                    {
                        loop = false;
                    }
                }

                loop = true;
                tempPipe = firstPipe;
                // Dequeue throws InvalidOperationException when no push amount and no section was
                // queued.
                BatchInPipe tempBip = (BatchInPipe)contents.Dequeue();
                Hashtable tempHashTable = new Hashtable();
                Pipe pipeClonesCol = null;
                bool isSameBatch;
                Batch newBatch;
                ArrayList tempArr;
                double tempAmount;
                while (loop)
                {
                    if (tempHashTable.ContainsKey(tempPipe.Id))
                    {
                        pipeClonesCol = (Pipe)tempHashTable[tempPipe.Id];
                    }
                    else
                    {
                        pipeClonesCol = tempPipe.clone();
                        tempHashTable.Add(pipeClonesCol.Id, pipeClonesCol);
                    }

                    // Slicing works as in postChangeBatchOnLinkedPipeAlgorithm. A piece that
                    // covers the section is used directly; otherwise pieces are collected and the
                    // last one split.
                    if (tempBip.AmountInLiters >= tempPipe.FlowVolume)    // Within first BatchInPipe
                    {
                        pipeClonesCol.FK_BatchFlow_ID = tempBip.Batch.BatchNo;
                        tempBip.AmountInLiters = tempBip.AmountInLiters - tempPipe.FlowVolume;
                    }
                    else                                                      // Changes BatchInPipe
                    {
                        tempArr = new ArrayList();
                        tempAmount = 0;
                        while (tempAmount < tempPipe.FlowVolume)
                        {
                            // Within BatchInPipe
                            if (tempPipe.FlowVolume - tempAmount >= tempBip.AmountInLiters)
                            {
                                // Move to next BatchInPipe
                                tempAmount = tempAmount + tempBip.AmountInLiters;
                                tempArr.Add(tempBip);
                                if (contents.Count > 0)
                                {
                                    tempBip = (BatchInPipe)contents.Dequeue();
                                }
                                else
                                {
                                    // No more
                                    pipeClonesCol.FK_BatchFlow_ID = tempBip.Batch.BatchNo;
                                }
                            }
                            else
                            {
                                // New BatchInPipe
                                BatchInPipe tmpBip = tempBip.clone();
                                double totalAmountToRemove = tempPipe.FlowVolume - tempAmount;
                                tempBip.AmountInLiters = tempBip.AmountInLiters - (totalAmountToRemove);
                                tempAmount = tempAmount + totalAmountToRemove;

                                tmpBip.AmountInLiters = totalAmountToRemove;
                                tempArr.Add(tmpBip);
                            }
                        }
                        int tmpBatchNo = 0;
                        isSameBatch = false;
                        foreach (BatchInPipe tmpBip in tempArr)
                        {
                            if (tmpBatchNo == 0)
                            {
                                tmpBatchNo = tmpBip.Batch.BatchNo;
                            }
                            else if (tmpBatchNo != tmpBip.Batch.BatchNo)
                            {
                                // New batch !!!
                                isSameBatch = true;
                                break;
                            }
                        }
                        if (isSameBatch == true)
                        {
                            // Each mixed slice gets its own new batch for fromScaleId, recorded in
                            // newBatchesAL.
                            newBatch = createBatch(tempArr, fromScaleId);
                            newBatchesAL.Add(newBatch);
                            pipeClonesCol.FK_BatchFlow_ID = newBatch.BatchNo;
                        }
                        else
                        {
                            pipeClonesCol.FK_BatchFlow_ID = tmpBatchNo;
                        }
                    }

                    #region Rest in pipe
                    if (tempBip.AmountInLiters >= tempPipe.PipeVolume)    // Within first BatchInPipe
                    {
                        pipeClonesCol.FK_BatchPipe_ID = tempBip.Batch.BatchNo;
                        tempBip.AmountInLiters = tempBip.AmountInLiters - tempPipe.PipeVolume;
                    }
                    else                                                      // Changes BatchInPipe
                    {
                        tempArr = new ArrayList();
                        tempAmount = 0;
                        while (tempAmount < tempPipe.PipeVolume)
                        {
                            // Within BatchInPipe
                            if (tempPipe.PipeVolume - tempAmount >= tempBip.AmountInLiters)
                            {
                                // Move to next BatchInPipe
                                tempAmount = tempAmount + tempBip.AmountInLiters;
                                tempArr.Add(tempBip);
                                if (contents.Count > 0)
                                {
                                    tempBip = (BatchInPipe)contents.Dequeue();
                                }
                                else
                                {
                                    pipeClonesCol.FK_BatchPipe_ID = tempBip.Batch.BatchNo;
                                }
                            }
                            else
                            {
                                // New BatchInPipe
                                BatchInPipe tmpBip = tempBip.clone();
                                double totalAmountToRemove = tempPipe.PipeVolume - tempAmount;
                                tempBip.AmountInLiters = tempBip.AmountInLiters - (totalAmountToRemove);
                                tempAmount = tempAmount + totalAmountToRemove;

                                tmpBip.AmountInLiters = totalAmountToRemove;
                                tempArr.Add(tmpBip);
                            }
                        }
                        int tmpBatchNo = 0;
                        isSameBatch = false;
                        foreach (BatchInPipe tmpBip in tempArr)
                        {
                            if (tmpBatchNo == 0)
                            {
                                tmpBatchNo = tmpBip.Batch.BatchNo;
                            }
                            else if (tmpBatchNo != tmpBip.Batch.BatchNo)
                            {
                                // New batch !!!
                                isSameBatch = true;
                                break;
                            }
                        }
                        if (isSameBatch == true)
                        {
                            newBatch = createBatch(tempArr, fromScaleId);
                            newBatchesAL.Add(newBatch);
                            pipeClonesCol.FK_BatchPipe_ID = newBatch.BatchNo;
                        }
                        else
                        {
                            pipeClonesCol.FK_BatchPipe_ID = tmpBatchNo;
                        }
                    }
                    #endregion

                    #region Rest in recirculation
                    // For pipes whose Id is not greater than lastPipeFeedId, the recirculation id
                    // stays as cloned; the first walk queued nothing for them.
                    if (tempPipe.Id > lastPipeFeedId)
                    {
                        if (tempBip.AmountInLiters >= tempPipe.RecirculationVolume)    // Within first BatchInPipe
                        {
                            pipeClonesCol.FK_BatchRecirkulation_ID = tempBip.Batch.BatchNo;
                            tempBip.AmountInLiters = tempBip.AmountInLiters - tempPipe.RecirculationVolume;
                        }
                        else                                                      // Changes BatchInPipe
                        {
                            tempArr = new ArrayList();
                            tempAmount = 0;
                            while (tempAmount < tempPipe.RecirculationVolume)
                            {
                                // Within BatchInPipe
                                if (tempPipe.RecirculationVolume - tempAmount >= tempBip.AmountInLiters)
                                {
                                    // Move to next BatchInPipe
                                    tempAmount = tempAmount + tempBip.AmountInLiters;
                                    tempArr.Add(tempBip);
                                    if (contents.Count > 0)
                                    {
                                        tempBip = (BatchInPipe)contents.Dequeue();
                                    }
                                    else
                                    {
                                        pipeClonesCol.FK_BatchRecirkulation_ID = tempBip.Batch.BatchNo;
                                    }
                                }
                                else
                                {
                                    // New BatchInPipe
                                    BatchInPipe tmpBip = tempBip.clone();
                                    double totalAmountToRemove = tempPipe.RecirculationVolume - tempAmount;
                                    tempBip.AmountInLiters = tempBip.AmountInLiters - (totalAmountToRemove);
                                    tempAmount = tempAmount + totalAmountToRemove;

                                    tmpBip.AmountInLiters = totalAmountToRemove;
                                    tempArr.Add(tmpBip);
                                }
                            }
                            int tmpBatchNo = 0;
                            isSameBatch = false;
                            foreach (BatchInPipe tmpBip in tempArr)
                            {
                                if (tmpBatchNo == 0)
                                {
                                    tmpBatchNo = tmpBip.Batch.BatchNo;
                                }
                                else if (tmpBatchNo != tmpBip.Batch.BatchNo)
                                {
                                    // New batch !!!
                                    isSameBatch = true;
                                    break;
                                }
                            }
                            if (isSameBatch == true)
                            {
                                newBatch = createBatch(tempArr, fromScaleId);
                                newBatchesAL.Add(newBatch);
                                pipeClonesCol.FK_BatchRecirkulation_ID = newBatch.BatchNo;
                            }
                            else
                            {
                                pipeClonesCol.FK_BatchRecirkulation_ID = tmpBatchNo;
                            }
                        }
                    }
                    #endregion

                    if (tempPipe.NextPipeId > 0 && tempPipe.Id > lastPipeFeedId)
                    {
                        tempPipe = (Pipe)PipeHolder.Instance.getPipe(tempPipe.NextPipeId).EntityObject;
                    }
                    else
                    {
                        loop = false;
                    }
                }

                #region Update Mix No in pipeclones
                ProcessController currentPC;
                Batch batchFlow;
                Batch batchPipe;
                Batch batchRecirculation;
                // Mix number strings are filled exactly as in
                // postChangeBatchOnLinkedPipeAlgorithm, from this machine's batch table.
                foreach (Pipe pipeClone in tempHashTable.Values)
                {
                    currentPC = ProcessControllerHolder.Instance.ThisMachine;

                    batchFlow = (Batch)BatchHolder.Instance.getBatchFromBatchHT(pipeClone.FK_BatchFlow_ID, currentPC.Id).EntityObject;
                    if (batchFlow == null)
                    {
                        pipeClone.MixNo_BatchFlow = "";
                    }
                    else if (batchFlow.FK_ifMix_ID > 0)
                    {
                        pipeClone.MixNo_BatchFlow = batchFlow.FK_ifMix_ID.ToString();
                    }
                    else if (batchFlow.IfMixID1 > 0 || batchFlow.IfMixID2 > 0)
                    {
                        pipeClone.MixNo_BatchFlow = batchFlow.IfMixID1.ToString() + ", " + batchFlow.IfMixID2.ToString();
                    }
                    else
                    {
                        pipeClone.MixNo_BatchFlow = "0";
                    }

                    batchPipe = (Batch)BatchHolder.Instance.getBatchFromBatchHT(pipeClone.FK_BatchPipe_ID, currentPC.Id).EntityObject;
                    if (batchPipe == null)
                    {
                        pipeClone.MixNo_BatchPipe = "";
                    }
                    else if (batchPipe.FK_ifMix_ID > 0)
                    {
                        pipeClone.MixNo_BatchPipe = batchPipe.FK_ifMix_ID.ToString();
                    }
                    else if (batchPipe.IfMixID1 > 0 || batchPipe.IfMixID2 > 0)
                    {
                        pipeClone.MixNo_BatchPipe = batchPipe.IfMixID1.ToString() + ", " + batchPipe.IfMixID2.ToString();
                    }
                    else
                    {
                        pipeClone.MixNo_BatchPipe = "0";
                    }

                    batchRecirculation = (Batch)BatchHolder.Instance.getBatchFromBatchHT(pipeClone.FK_BatchRecirkulation_ID, currentPC.Id).EntityObject;
                    if (batchRecirculation == null)
                    {
                        pipeClone.MixNo_BatchRecirkulation = "";
                    }
                    else if (batchRecirculation.FK_ifMix_ID > 0)
                    {
                        pipeClone.MixNo_BatchRecirkulation = batchRecirculation.FK_ifMix_ID.ToString();
                    }
                    else if (batchRecirculation.IfMixID1 > 0 || batchRecirculation.IfMixID2 > 0)
                    {
                        pipeClone.MixNo_BatchRecirkulation = batchRecirculation.IfMixID1.ToString() + ", " + batchRecirculation.IfMixID2.ToString();
                    }
                    else
                    {
                        pipeClone.MixNo_BatchRecirkulation = "0";
                    }
                    updatePipesCloneAL.Add(pipeClone);
                }
                #endregion

            }
            catch (Exception)
            {
                // Rethrows unchanged. The liters left in the queue and in the current piece end
                // with the method's local variables.
                throw;
            }
        }

        #endregion
    }
}
