/*
 * Deletes rows from a Firebird database and returns whether the delete went through. Each public
 * method collects one or more FbCommand objects in an ArrayList and hands the whole list to
 * Connection.Instance.updateTransaction_Command in a single call. Most commands come ready-made
 * from DeleteSQL_Generator.Instance. The batch cleanup method builds its own parameterised DELETE
 * statements and splits large sets of batches over several commands. Every failure has its stack
 * trace written through LogToFile.Instance and is then rethrown, so callers still see the
 * exception.
 */
using System;
using System.Collections;
using System.Text;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    /// <summary>
    /// Holds no connection or transaction of its own. Every call gets its SQL from the
    /// DeleteSQL_Generator singleton and its database access from the Connection singleton, so
    /// instances can be created freely and cost almost nothing.
    /// </summary>
    public class DeleteStatements
    {
        #region Local Variables

        /// <summary>
        /// Scratch slot for the command most recently built by whichever method is running. It is
        /// overwritten on every use and only matters until the command has been added to that
        /// call's list. No method reads it after returning.
        /// </summary>
        private FbCommand myDeleteCommand;

        #endregion

        #region Constructors

        /// <summary>
        /// Does nothing; all work happens in the operation methods, which build a fresh command
        /// list on every call.
        /// </summary>
        public DeleteStatements()
        {
        }


        #endregion

        #region Operations

        /// <summary>
        /// Removes the stored record for one persistent parallel-out activation as a one-command
        /// list. The generator decides which row matches the given object.
        /// </summary>
        public bool deletePersistentParallelOutActivated(PersistentParallelOutActivated newPersistentParallelOutActivated)
        {
            ArrayList myCommands = new ArrayList();
            // The generator returns a complete FbCommand, meaning SQL text plus parameters, that
            // matches the passed entity.
            myDeleteCommand = DeleteSQL_Generator.Instance._deletePersistentParallelOutActivated(newPersistentParallelOutActivated);
            myCommands.Add(myDeleteCommand);

            try
            {
                // The bool comes straight from the connection layer; this method adds no checks of
                // its own.
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                // The trace is logged before rethrowing. The rethrow with `throw err` gives the
                // caller a trace that starts at this line, so the file holds the deeper trace.
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }

        /// <summary>
        /// Single-command delete of one soft alarm, following the same build, execute,
        /// log-and-rethrow pattern as the other single-entity deletes.
        /// </summary>
        public bool deleteSoftAlarm(SoftAlarm newSoftAlarm)
        {
            ArrayList myCommands = new ArrayList();
            myDeleteCommand = DeleteSQL_Generator.Instance._deleteSoftAlarm(newSoftAlarm);
            myCommands.Add(myDeleteCommand);

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }

        /// <summary>
        /// Single-command delete of one set of background refill parameters.
        /// </summary>
        public bool deleteBackgroundRefillParams(BackgroundRefillParams backgroundRefillParams)
        {
            ArrayList myCommands = new ArrayList();
            myDeleteCommand = DeleteSQL_Generator.Instance._deleteBackGroundRefillParams(backgroundRefillParams);
            myCommands.Add(myDeleteCommand);

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }

        /// <summary>
        /// Deletes an IO module together with every PhysicIO held in its PhysicIoHT table. The
        /// module's command is first in the list, followed by one command per PhysicIO. For
        /// example, a module holding 3 PhysicIO entries produces a list of 4 commands.
        /// </summary>
        public bool deleteIOModule(IOModule newIOModule)
        {
            ArrayList myCommands = new ArrayList();
            myDeleteCommand = DeleteSQL_Generator.Instance._deleteIOModule(newIOModule);
            myCommands.Add(myDeleteCommand);

            // PhysicIO commands follow Hashtable enumeration order, which has no defined sequence.
            // Nothing here depends on the order among the PhysicIO deletes.
            IDictionaryEnumerator myEnumerator = newIOModule.PhysicIoHT.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                // The cast assumes every value in PhysicIoHT is a PhysicIO. Any other type throws
                // InvalidCastException before anything is sent to the database.
                PhysicIO myPhysicIO = (PhysicIO)myEnumerator.Value;
                myDeleteCommand = DeleteSQL_Generator.Instance._deletePhysicIO(myPhysicIO);
                myCommands.Add(myDeleteCommand);
            }

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }

        #region Batch Package commands delete

        /// <summary>
        /// Single-command delete of one temporary batch-consist-of entry.
        /// </summary>
        public bool deleteTempBatchConsistOf(BatchConsistOf batchConsistOf)
        {
            ArrayList myCommands = new ArrayList();
            myDeleteCommand = DeleteSQL_Generator.Instance._deleteTempBatchConsistOf(batchConsistOf);
            myCommands.Add(myDeleteCommand);

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }

        /// <summary>
        /// Builds one delete per BatchConsistOf found in the scale's
        /// TankContainerBatch.BatchConsistOfHT. If that table is empty, an empty list is passed on.
        /// The in-memory table is left untouched here, whereas _clearScaleBatch clears its table
        /// after deleting.
        /// </summary>
        public bool deleteBatchConsistOfFromTankContainerBatch(Scale scale)
        {
            ArrayList myCommands = new ArrayList();
            IDictionaryEnumerator myEnumerator = scale.TankContainerBatch.BatchConsistOfHT.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                BatchConsistOf myBatchConsistOf = (BatchConsistOf)myEnumerator.Value;
                myDeleteCommand = DeleteSQL_Generator.Instance._deleteBatchConsistOf(myBatchConsistOf);
                myCommands.Add(myDeleteCommand);
            }

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        } 

        #endregion

        #region Cleanup
        /// <summary>
        /// The cleanup methods in this region take no arguments. Which rows count as old or
        /// removable is decided entirely inside the matching generator method, and each of them
        /// sends exactly one command.
        /// </summary>
        public bool cleanupLogEvents()
        {
            ArrayList myCommands = new ArrayList();
            myDeleteCommand = DeleteSQL_Generator.Instance._cleanupLogEvents();
            myCommands.Add(myDeleteCommand);

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }

        /// <summary>
        /// One generator-built cleanup statement for scale values.
        /// </summary>
        public bool cleanupScaleValues()
        {
            ArrayList myCommands = new ArrayList();
            myDeleteCommand = DeleteSQL_Generator.Instance._cleanupScaleValues();
            myCommands.Add(myDeleteCommand);

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }

        /// <summary>
        /// One generator-built cleanup statement for section values.
        /// </summary>
        public bool cleanupSectionValues()
        {
            ArrayList myCommands = new ArrayList();
            myDeleteCommand = DeleteSQL_Generator.Instance._cleanupSectionValues();
            myCommands.Add(myDeleteCommand);

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }

        /// <summary>
        /// One generator-built cleanup statement for the program-process log.
        /// </summary>
        public bool cleanupLogProgramProcess()
        {
            ArrayList myCommands = new ArrayList();
            myDeleteCommand = DeleteSQL_Generator.Instance._cleanupLogProgramProcess();
            myCommands.Add(myDeleteCommand);

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }

        /// <summary>
        /// One generator-built cleanup statement for the on/off log.
        /// </summary>
        public bool cleanupLogOnOff()
        {
            ArrayList myCommands = new ArrayList();
            myDeleteCommand = DeleteSQL_Generator.Instance._cleanupLogOnOff();
            myCommands.Add(myDeleteCommand);

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }

        /// <summary>
        /// One generator-built cleanup statement for pen logs.
        /// </summary>
        public bool cleanupPenLogs()
        {
            ArrayList myCommands = new ArrayList();
            myDeleteCommand = DeleteSQL_Generator.Instance._cleanupPenLogs();
            myCommands.Add(myDeleteCommand);

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }

        /// <summary>
        /// One generator-built cleanup statement for the order log.
        /// </summary>
        public bool cleanupLogOrder()
        {
            ArrayList myCommands = new ArrayList();
            myDeleteCommand = DeleteSQL_Generator.Instance._cleanupLogOrder();
            myCommands.Add(myDeleteCommand);

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }

        
        #endregion

        #region Clean Batch Log
        /// <summary>
        /// Cleanup batches according to batchesToCleanup
        /// </summary>
        public bool cleanupBatch_BatchConsistOf_LogBatch(ArrayList batchesToCleanup, int thisMachineId)
        {
            // The method runs four sections in order: batch, batchconsistof, logbatch by
            // FK_BATCH_ID, and logbatch by FK_TOBATCH_ID. Each section ORs one condition per
            // qualifying batch into a DELETE statement. When a statement already holds 1001
            // conditions, it is closed and a new FbCommand is started, which keeps each
            // statement's text and parameter count bounded. A null batchesToCleanup throws at the
            // first Count check, before the try block, so that case is not logged.
            FbCommand myCommandTemp = new FbCommand();
            // 100000 is only the starting capacity. The builder grows if a chunk of up to 1001
            // conditions needs more room.
            StringBuilder myStringBuilder = new StringBuilder(100000);

            ArrayList myCommands = new ArrayList();
            // Counts the conditions in the statement currently being built. It is reset at the
            // start of each section and set back to 1 or 0 whenever a chunk is flushed.
            int m_total = 0;

            //BATCH
            if (batchesToCleanup.Count > 0)
            {
                // The batch section matches on BATCHNO and REMOTEPCID together, because the same
                // batch number can exist for different remote PCs. Each OR'ed term is wrapped in
                // parentheses so that AND binds inside it.
                myStringBuilder.Append("DELETE FROM batch WHERE ");
                m_total = 0;
                // parameterNo is never reset inside a section, so parameter names stay unique
                // across all chunks. For example, the second chunk starts at @BatchNo1002 rather
                // than @BatchNo1.
                int parameterNo = 1;
                foreach(Batch myBatch in batchesToCleanup)
                {
                    // The check runs before the increment, so a statement takes conditions while
                    // m_total is 0 through 1000, which makes 1001 conditions. Example: 2500
                    // batches give chunks of 1001, 1001 and 498, so three batch commands.
                    if (m_total <= 1000)
                    {
                        m_total += 1;
                        // The first condition in a statement gets no leading OR; every later one
                        // is prefixed with OR.
                        if (m_total == 1)
                        {
                            myStringBuilder.Append(" ( "); 
                            myStringBuilder.Append(" BATCHNO = @BatchNo" + parameterNo);
                            myStringBuilder.Append(" AND ");
                            myStringBuilder.Append(" REMOTEPCID = @RemotePcId" + parameterNo);
                            myStringBuilder.Append(" )"); 
                            myCommandTemp.Parameters.Add("@BatchNo" + parameterNo, FbDbType.Integer).Value = myBatch.BatchNo;
                            myCommandTemp.Parameters.Add("@RemotePcId" + parameterNo, FbDbType.Integer).Value = myBatch.RemotePcId;
                            parameterNo += 1;
                        }
                        else
                        {
                            myStringBuilder.Append(" OR ( ");
                            myStringBuilder.Append(" BATCHNO = @BatchNo" + parameterNo);
                            myStringBuilder.Append(" AND ");
                            myStringBuilder.Append(" REMOTEPCID = @RemotePcId" + parameterNo);
                            myStringBuilder.Append(" )");
                            myCommandTemp.Parameters.Add("@BatchNo" + parameterNo, FbDbType.Integer).Value = myBatch.BatchNo;
                            myCommandTemp.Parameters.Add("@RemotePcId" + parameterNo, FbDbType.Integer).Value = myBatch.RemotePcId;
                            parameterNo += 1;
                        }
                    }
                    else
                    {
                        // The current chunk is full. Its text is fixed and the command goes into
                        // the list before the batch at hand starts the next chunk.
                        myCommandTemp.CommandText = myStringBuilder.ToString();
                        myCommands.Add(myCommandTemp);

                        // A new command and builder are needed because parameters added to the old
                        // FbCommand would otherwise pile up in the next statement.
                        myCommandTemp = new FbCommand();
                        myStringBuilder = new StringBuilder(100000);
                        myStringBuilder.Append(" DELETE FROM batch WHERE ");
                        myStringBuilder.Append(" ( ");
                        myStringBuilder.Append(" BATCHNO = @BatchNo" + parameterNo);
                        myStringBuilder.Append(" AND ");
                        myStringBuilder.Append(" REMOTEPCID = @RemotePcId" + parameterNo);
                        myStringBuilder.Append(" )");
                        myCommandTemp.Parameters.Add("@BatchNo" + parameterNo, FbDbType.Integer).Value = myBatch.BatchNo;
                        myCommandTemp.Parameters.Add("@RemotePcId" + parameterNo, FbDbType.Integer).Value = myBatch.RemotePcId;
                        parameterNo += 1;
                        // The batch that triggered the flush is already the first condition of the
                        // new chunk, so the count restarts at 1 and not 0.
                        m_total = 1;
                    }
                }
                // Flushes the last, partly filled chunk. In this section every batch qualifies, so
                // any non-empty input reaches this point with m_total of at least 1.
                if (m_total > 0)
                {
                    myCommandTemp.CommandText = myStringBuilder.ToString();
                    myCommands.Add(myCommandTemp);
                }
            }
            //BATCHCONSISTOF
            myCommandTemp = new FbCommand();
            // Fresh objects for the next section; the previous section's last command is already
            // in the list.
            myStringBuilder = new StringBuilder(100000);
            if (batchesToCleanup.Count > 0)
            {
                // This header text is thrown away unless at least one batch qualifies, because the
                // final flush requires m_total > 0. That prevents a statement ending in a bare
                // WHERE.
                myStringBuilder.Append(" DELETE FROM batchconsistof WHERE ");
                m_total = 0;
                int parameterNo = 1;
                foreach (Batch myBatch in batchesToCleanup)
                {
                    if (m_total <= 1000)
                    {
                        // Only batches whose in-memory BatchConsistOfHT holds entries get a
                        // condition. Skipped batches use no parameter number and do not count
                        // toward the 1001 limit. Rows are matched by FK_BATCH_ID alone, without
                        // the remote PC id.
                        if (myBatch.BatchConsistOfHT.Count > 0)
                        {
                            m_total += 1;
                            if (m_total == 1)
                            {
                                myStringBuilder.Append(" FK_BATCH_ID = @BatchNo" + parameterNo);
                                myCommandTemp.Parameters.Add("@BatchNo" + parameterNo, FbDbType.Integer).Value = myBatch.BatchNo;
                                parameterNo += 1;
                            }
                            else
                            {
                                myStringBuilder.Append(" OR FK_BATCH_ID = @BatchNo" + parameterNo);
                                myCommandTemp.Parameters.Add("@BatchNo" + parameterNo, FbDbType.Integer).Value = myBatch.BatchNo;
                                parameterNo += 1;
                            }
                        }
                    }
                    else
                    {
                        myCommandTemp.CommandText = myStringBuilder.ToString();
                        myCommands.Add(myCommandTemp);

                        myCommandTemp = new FbCommand();
                        myStringBuilder = new StringBuilder(100000);
                        // A chunk can overflow on a batch that does not qualify. In that case the
                        // new statement starts with only its header and m_total 0, so the next
                        // qualifying batch is written as a first condition without OR. If none
                        // follows, the header is discarded.
                        if (myBatch.BatchConsistOfHT.Count > 0)
                        {
                            myStringBuilder.Append(" DELETE FROM batchconsistof WHERE ");
                            myStringBuilder.Append(" FK_BATCH_ID = @BatchNo" + parameterNo);
                            myCommandTemp.Parameters.Add("@BatchNo" + parameterNo, FbDbType.Integer).Value = myBatch.BatchNo;
                            parameterNo += 1;
                            m_total = 1;
                        }
                        else
                        {
                            myStringBuilder.Append(" DELETE FROM batchconsistof WHERE ");
                            m_total = 0;
                        }
                    }
                }
                if (m_total > 0)
                {
                    myCommandTemp.CommandText = myStringBuilder.ToString();
                    myCommands.Add(myCommandTemp);
                }
            }

            //LOGBATCH_FROM
            myCommandTemp = new FbCommand();
            // Third section: logbatch rows linked to each batch through FK_BATCH_ID.
            myStringBuilder = new StringBuilder(100000);
            if (batchesToCleanup.Count > 0)
            {
                myStringBuilder.Append(" DELETE FROM logbatch WHERE ");
                m_total = 0;
                int parameterNo = 1;
                foreach (Batch myBatch in batchesToCleanup)
                {
                    if (m_total <= 1000)
                    {
                        // Only batches with a positive SiloId that belong to this machine
                        // (RemotePcId equal to thisMachineId) qualify. For example, SiloId 3,
                        // ScaleId 0 and a matching machine id adds a condition here but not in the
                        // FK_TOBATCH_ID section.
                        if (myBatch.SiloId > 0 && myBatch.RemotePcId == thisMachineId)
                        {
                            m_total += 1;
                            if (m_total == 1)
                            {
                                myStringBuilder.Append(" ( FK_BATCH_ID = @BatchNo" + parameterNo);
                                myStringBuilder.Append(" AND ");
                                myStringBuilder.Append(" STATUS = @Status" + parameterNo);
                                myStringBuilder.Append(" ) "); 
                                myCommandTemp.Parameters.Add("@BatchNo" + parameterNo, FbDbType.Integer).Value = myBatch.BatchNo;
                                // Each condition also requires STATUS to equal the BAT_DELETED
                                // status converted to its integer value. Only logbatch rows
                                // already marked with that status are removed. The value is
                                // repeated as its own parameter in every condition.
                                myCommandTemp.Parameters.Add("@Status" + parameterNo, FbDbType.Integer).Value = Convert.ToInt32(LOG_BATCH_STATUS.BAT_DELETED);
                                parameterNo += 1;
                            }
                            else
                            {
                                myStringBuilder.Append(" OR ( FK_BATCH_ID = @BatchNo" + parameterNo);
                                myStringBuilder.Append(" AND ");
                                myStringBuilder.Append(" STATUS = @Status" + parameterNo);
                                myStringBuilder.Append(" ) ");
                                myCommandTemp.Parameters.Add("@BatchNo" + parameterNo, FbDbType.Integer).Value = myBatch.BatchNo;
                                myCommandTemp.Parameters.Add("@Status" + parameterNo, FbDbType.Integer).Value = Convert.ToInt32(LOG_BATCH_STATUS.BAT_DELETED);
                                parameterNo += 1;
                            }
                        }
                    }
                    else
                    {
                        myCommandTemp.CommandText = myStringBuilder.ToString();
                        myCommands.Add(myCommandTemp);

                        myCommandTemp = new FbCommand();
                        myStringBuilder = new StringBuilder(100000);
                        // Same overflow handling as in the batchconsistof section. The qualifying
                        // test is repeated here because the batch that caused the flush may or may
                        // not belong in the new chunk.
                        if (myBatch.SiloId > 0 && myBatch.RemotePcId == thisMachineId)
                        {
                            myStringBuilder.Append(" DELETE FROM logbatch WHERE ");
                            myStringBuilder.Append(" ( FK_BATCH_ID = @BatchNo" + parameterNo);
                            myStringBuilder.Append(" AND ");
                            myStringBuilder.Append(" STATUS = @Status" + parameterNo);
                            myStringBuilder.Append(" ) ");
                            myCommandTemp.Parameters.Add("@BatchNo" + parameterNo, FbDbType.Integer).Value = myBatch.BatchNo;
                            myCommandTemp.Parameters.Add("@Status" + parameterNo, FbDbType.Integer).Value = Convert.ToInt32(LOG_BATCH_STATUS.BAT_DELETED);
                            parameterNo += 1;
                            m_total = 1;
                        }
                        else
                        {
                            myStringBuilder.Append(" DELETE FROM logbatch WHERE ");
                            m_total = 0;
                        }
                    }
                }
                // This section adds nothing when no batch has a positive SiloId on this machine.
                if (m_total > 0)
                {
                    myCommandTemp.CommandText = myStringBuilder.ToString();
                    myCommands.Add(myCommandTemp);
                }
            }

            //LOGBATCH_TO
            myCommandTemp = new FbCommand();
            // Fourth section: logbatch rows linked to each batch through FK_TOBATCH_ID.
            myStringBuilder = new StringBuilder(100000);
            if (batchesToCleanup.Count > 0)
            {
                myStringBuilder.Append(" DELETE FROM logbatch WHERE ");
                m_total = 0;
                int parameterNo = 1;
                foreach (Batch myBatch in batchesToCleanup)
                {
                    if (m_total <= 1000)
                    {
                        // Here the test uses ScaleId instead of SiloId. A batch with both ids
                        // positive on this machine contributes to both logbatch sections. A batch
                        // from another machine contributes to neither, although it is still
                        // removed from batch and batchconsistof.
                        if (myBatch.ScaleId > 0 && myBatch.RemotePcId == thisMachineId )
                        {
                            m_total += 1;
                            if (m_total == 1)
                            {
                                myStringBuilder.Append(" ( FK_TOBATCH_ID = @BatchNo" + parameterNo);
                                myStringBuilder.Append(" AND ");
                                myStringBuilder.Append(" STATUS = @Status" + parameterNo);
                                myStringBuilder.Append(" ) ");
                                myCommandTemp.Parameters.Add("@BatchNo" + parameterNo, FbDbType.Integer).Value = myBatch.BatchNo;
                                myCommandTemp.Parameters.Add("@Status" + parameterNo, FbDbType.Integer).Value = Convert.ToInt32(LOG_BATCH_STATUS.BAT_DELETED);
                                parameterNo += 1;
                            }
                            else
                            {
                                myStringBuilder.Append(" OR ( FK_TOBATCH_ID = @BatchNo" + parameterNo);
                                myStringBuilder.Append(" AND ");
                                myStringBuilder.Append(" STATUS = @Status" + parameterNo);
                                myStringBuilder.Append(" ) ");
                                myCommandTemp.Parameters.Add("@BatchNo" + parameterNo, FbDbType.Integer).Value = myBatch.BatchNo;
                                myCommandTemp.Parameters.Add("@Status" + parameterNo, FbDbType.Integer).Value = Convert.ToInt32(LOG_BATCH_STATUS.BAT_DELETED);
                                parameterNo += 1;
                            }
                        }
                    }
                    else
                    {
                        myCommandTemp.CommandText = myStringBuilder.ToString();
                        myCommands.Add(myCommandTemp);

                        myCommandTemp = new FbCommand();
                        myStringBuilder = new StringBuilder(100000);
                        // Mirrors the overflow handling of the FK_BATCH_ID section, using the
                        // ScaleId test.
                        if (myBatch.ScaleId > 0 && myBatch.RemotePcId == thisMachineId)
                        {
                            myStringBuilder.Append(" DELETE FROM logbatch WHERE ");
                            myStringBuilder.Append(" ( FK_TOBATCH_ID = @BatchNo" + parameterNo);
                            myStringBuilder.Append(" AND ");
                            myStringBuilder.Append(" STATUS = @Status" + parameterNo);
                            myStringBuilder.Append(" ) ");
                            myCommandTemp.Parameters.Add("@BatchNo" + parameterNo, FbDbType.Integer).Value = myBatch.BatchNo;
                            myCommandTemp.Parameters.Add("@Status" + parameterNo, FbDbType.Integer).Value = Convert.ToInt32(LOG_BATCH_STATUS.BAT_DELETED);
                            parameterNo += 1;
                            m_total = 1;
                        }
                        else
                        {
                            myStringBuilder.Append(" DELETE FROM logbatch WHERE ");
                            m_total = 0;
                        }
                    }
                }
                if (m_total > 0)
                {
                    myCommandTemp.CommandText = myStringBuilder.ToString();
                    myCommands.Add(myCommandTemp);
                }
            }

            // The list holds the sections in the order they were built: batch, batchconsistof,
            // logbatch FK_BATCH_ID, logbatch FK_TOBATCH_ID. An empty batchesToCleanup produces an
            // empty list.
            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }

        /// <summary>
        /// The enum value is passed through unchanged; the generator uses it to choose which
        /// logbatch rows the statement removes.
        /// </summary>
        public bool cleanupLogBatch(CLEANUP_LOGBATCH enumValue)
        {
            ArrayList myCommands = new ArrayList();
            myDeleteCommand = DeleteSQL_Generator.Instance._cleanupLogBatch(enumValue);
            myCommands.Add(myDeleteCommand);

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }
        #endregion

        /// <summary>
        /// One generator-built statement removes section rows. The row selection lives entirely in
        /// the generator.
        /// </summary>
        public bool cleanupSection()
        {
            ArrayList myCommands = new ArrayList();
            myDeleteCommand = DeleteSQL_Generator.Instance._cleanupMoreThanFiveDaysOldSections();
            myCommands.Add(myDeleteCommand);

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }

        /// <summary>
        /// One generator-built statement removes pen rows.
        /// </summary>
        public bool cleanupPen()
        {
            ArrayList myCommands = new ArrayList();
            myDeleteCommand = DeleteSQL_Generator.Instance._cleanupMoreThanFiveDaysOldPens();
            myCommands.Add(myDeleteCommand);

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }

        /// <summary>
        /// One generator-built statement removes sow rows.
        /// </summary>
        public bool cleanupSow()
        {
            ArrayList myCommands = new ArrayList();
            myDeleteCommand = DeleteSQL_Generator.Instance._cleanupMoreThanFiveDaysOldSows();
            myCommands.Add(myDeleteCommand);

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }

        /// <summary>
        /// Unlike deletePersistentParallelOutActivated, this takes no entity: the generator's
        /// statement covers all persistent parallel-out activations.
        /// </summary>
        public bool cleanupAllPersistentParallelOutActivated()
        {
            ArrayList myCommands = new ArrayList();
            myDeleteCommand = DeleteSQL_Generator.Instance._deleteAllPersistentParallelOutActivated();
            myCommands.Add(myDeleteCommand);

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }

        /// <summary>
        /// One generator-built statement cleans up transfer ids.
        /// </summary>
        public bool cleanupTransferId()
        {
            ArrayList myCommands = new ArrayList();
            myDeleteCommand = DeleteSQL_Generator.Instance._cleanupTransferId();
            myCommands.Add(myDeleteCommand);

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }


        #region CommandProcess, Commands
        /// <summary>
        /// Deletes a command process and each CommandStep in its CommandStepHT. The process command
        /// goes first in the list, followed by one command per step in hashtable order. For
        /// example, a process with 2 steps sends 3 commands.
        /// </summary>
        public bool deleteCommandProcess(CommandProcess commandProcess)
        {
            ArrayList myCommands = new ArrayList();
            myDeleteCommand = DeleteSQL_Generator.Instance.deleteCommandProcess(commandProcess);
            myCommands.Add(myDeleteCommand);

            #region CommandSteps
            foreach (CommandStep myCommandStep in commandProcess.CommandStepHT.Values)
            {
                // delete commandstep
                myDeleteCommand = DeleteSQL_Generator.Instance.deleteCommandStep(myCommandStep);
                myCommands.Add(myDeleteCommand);

            } 
            #endregion

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                // The bare `throw` keeps the exception's original stack trace for the caller.
                throw;
            }

        }

        /// <summary>
        /// Deletes a single step on its own, without touching the process that owns it.
        /// </summary>
        public bool deleteCommandStep(CommandStep commandStep)
        {
            ArrayList myCommands = new ArrayList();
            myDeleteCommand = DeleteSQL_Generator.Instance.deleteCommandStep(commandStep);
            myCommands.Add(myDeleteCommand);

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        } 
        #endregion

        #region CleanDelivery
        /// <summary>
        /// Deletes every BatchConsistOf row of the scale's ActualContentBatch, then empties the
        /// in-memory table and returns the same Scale instance, not a copy.
        /// </summary>
        public Scale _clearScaleBatch(Scale scale)
        {
            ArrayList _myCommands = new ArrayList();

            // delete all batchconsistof
            foreach (BatchConsistOf batchConsist in scale.ActualContentBatch.BatchConsistOfHT.Values)
            {
                myDeleteCommand = DeleteSQL_Generator.Instance._deleteBatchConsistOf(batchConsist);
                _myCommands.Add(myDeleteCommand);
            }

            try
            {
                // The bool result is not used, so the in-memory clear below happens whenever no
                // exception is thrown.
                Connection.Instance.updateTransaction_Command(_myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw;
            }

            // This line is reached only if the database call did not throw, so on failure the
            // table keeps its entries and the exception goes to the caller.
            scale.ActualContentBatch.BatchConsistOfHT.Clear();
            return scale;
        }
        #endregion

        #region DeliveryEquipment
        /// <summary>
        /// Removes the delivery equipment entry identified by the logic id and receiver id pair.
        /// Both values go to the generator, which builds the matching condition.
        /// </summary>
        public bool deleteDeliveryEquipment(int logicId, int receiverId)
        {
            ArrayList myCommands = new ArrayList();
            myDeleteCommand = DeleteSQL_Generator.Instance.deleteDeliveryEquipment(logicId, receiverId);
            myCommands.Add(myDeleteCommand);

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }

        /// <summary>
        /// Generator-built statement with no filter argument, covering all delivery equipment
        /// entries.
        /// </summary>
        public bool deleteAllDeliveryEquipment()
        {
            ArrayList myCommands = new ArrayList();
            myDeleteCommand = DeleteSQL_Generator.Instance.deleteAllDeliveryEquipment();
            myCommands.Add(myDeleteCommand);

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }

        /// <summary>
        /// Removes the active delivery for one receiver id.
        /// </summary>
        public bool deleteActiveDelivery(int receiverId)
        {
            ArrayList myCommands = new ArrayList();
            myDeleteCommand = DeleteSQL_Generator.Instance.deleteActiveDelivery(receiverId);
            myCommands.Add(myDeleteCommand);

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }

        /// <summary>
        /// Generator-built statement covering all active deliveries; no receiver id is passed in.
        /// </summary>
        public bool deleteAllActiveDelivery()
        {
            ArrayList myCommands = new ArrayList();
            myDeleteCommand = DeleteSQL_Generator.Instance.deleteAllActiveDelivery();
            myCommands.Add(myDeleteCommand);

            try
            {
                return Connection.Instance.updateTransaction_Command(myCommands);
            }
            catch (Exception err)
            {
                LogToFile.Instance.logALineToFile(err.StackTrace, true);
                throw err;
            }
        }
        #endregion

        #endregion
    }
}
