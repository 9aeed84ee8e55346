using System;
using System.Collections;

using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Keeps every activated parallel output in memory, keyed by "ProgramProcessNumber,StepNumber".
    /// For example, process 3 step 12 gives the key "3,12". All access goes through the shared
    /// DatabaseLock.
    /// </summary>
    public class PersistentParallelOutActivatedHolder 
    {
        private static PersistentParallelOutActivatedHolder instance = null;
        private Hashtable persistentParallelOutActivatedHT = new Hashtable();
        LoadStatements loadStatement = new Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.LoadStatements();
        InsertStatements insertStatement = new Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.InsertStatements();
        UpdateStatements updateStatement = new Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.UpdateStatements();
        DeleteStatements deleteStatement = new Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.DeleteStatements();

        private PersistentParallelOutActivatedHolder()
        {
        }

        //Used to get the instance of the PersistentParallelOutActivatedHolder Singleton class
        public static PersistentParallelOutActivatedHolder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PersistentParallelOutActivatedHolder();
                }
                return instance;
            }
        }
        //! Loads all the PersistentParallelOutActivated in the database and put it in the memory.
        /** This function loads all the PersistentParallelOutActivated from the database and put in the memory.
        * \param
        * \return	TRUE if successfully loaded all the PersistentParallelOutActivated; FALSE if otherwise.
        */
        public bool loadPersistentParallelOutActivated()
        {
            DatabaseLock dblock = DatabaseLock.Instance;
            lock (dblock)
            {
                try
                {
                    // Replaces the whole table. If the load throws, the previous table stays and
                    // false is returned.
                    this.persistentParallelOutActivatedHT = this.loadStatement.loadPersistentParallelOutActivated();
                }
                catch (Exception e)
                {
                    return false;
                }
            }
            return true;
        }


        //! This function gets a PersistentParallelOutActivated from the store that is found on PersistentParallelOutActivatedHolder with 
        //                                      PersistentParallelOutActivated's composite key
        /** This function gets a PersistentParallelOutActivated from the store that is found on PersistentParallelOutActivatedHolder with  
        *                PersistentParallelOutActivated's composite key
        * \param	string compositeId	the ProgramProcessNumber and StepNumber separated by a comma
        * \return	A Result entity object that contains the PersistentParallelOutActivated object that matches the composite key.
        *				It contains TRUE if getting the PersistentParallelOutActivated was successful;
        *				FALSE if there's no matching PersistentParallelOutActivated
        *				The PersistentParallelOutActivated also returned as an entity object.
		*				The ErrorCode in Result object will contain ERROR_CODE.EXCEPTION and/or IExceptionMessages.Exception_Code if an exception occurs.
        */
        public Result getPersistentParallelOutActivated(string compositeId)
        {
            DatabaseLock dblock = DatabaseLock.Instance;
            lock (dblock)
            {
                Result result = new Result();
                PersistentParallelOutActivated persistentParallelOutActivated;

                try
                {
                    // The Hashtable indexer returns null for a missing key instead of throwing, so
                    // a miss gives false with a null entity. A null compositeId throws and is
                    // reported as EXCEPTION.
                    persistentParallelOutActivated = (PersistentParallelOutActivated)this.persistentParallelOutActivatedHT[compositeId];
                    if (persistentParallelOutActivated != null)
                    {
                        result.setResult(true, persistentParallelOutActivated);
                    }
                    else
                    {
                        result.setResult(false, persistentParallelOutActivated);
                    }
                }
                catch (Exception ex)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.EXCEPTION;
                    return result;
                }
                return result;
            }
        }
        //! This function gets all the PersistentParallelOutActivated.
        /** This function gets all the PersistentParallelOutActivated from the memory.
        * \return	A Result entity object that contains a list of all the PersistentParallelOutActivated objects. 
        *				It contains TRUE if getting all the PersistentParallelOutActivated was successful;
        *           FALSE if there's no existing PersistentParallelOutActivated.
        *				The list of PersistentParallelOutActivated is also returned as an entity object.
		*				The ErrorCode in Result object will contain ERROR_CODE.EXCEPTION and/or IExceptionMessages.Exception_Code if an exception occurs.
        */
        public Result getAllPersistentParallelOutActivated()
        {
            DatabaseLock dblock = DatabaseLock.Instance;
            lock (dblock)
            {
                Result result = new Result();
                PersistentParallelOutActivatedList persistentParallelOutActivatedLST = new PersistentParallelOutActivatedList();
                // Copying into a SortedList orders the entries by their string key, not by number.
                // For example, "10,1" sorts before "2,1".
                SortedList list = new SortedList();


                if (this.persistentParallelOutActivatedHT != null)
                {
                    IDictionaryEnumerator en = this.persistentParallelOutActivatedHT.GetEnumerator();

                    try
                    {
                        while (en.MoveNext())
                        {
                            list.Add(en.Key, en.Value);
                        }

                        en = list.GetEnumerator();

                        while (en.MoveNext())
                        {
                            persistentParallelOutActivatedLST.List.Add((PersistentParallelOutActivated)en.Value);
                        }

                        // An empty table still gives true with an empty list. Only a null table
                        // gives false.
                        result.setResult(true, persistentParallelOutActivatedLST);
                    }
                    catch (Exception ex)
                    {
                        result.setResult(false, null);
                        result.ErrorCode = ERROR_CODE.EXCEPTION;
                        return result;
                    }
                }
                else
                {
                    result.setResult(false, null);
                }
                return result;
            }
        }



        //! This function creates a new PersistentParallelOutActivated in the database and into the memory.
        /** This function inserts the input PersistentParallelOutActivated object into the database, and into the memory.
        * \param	PersistentParallelOutActivated newPersistentParallelOutActivated	the PersistentParallelOutActivated object to be added.
        * \return	It contains the PersistentParallelOutActivated object that got added if insertion was successful;
        *				It contains null if the PersistentParallelOutActivated already exists.
        */
        public PersistentParallelOutActivated insertPersistentParallelOutActivated(PersistentParallelOutActivated newPersistentParallelOutActivated)
        {
            DatabaseLock dblock = DatabaseLock.Instance;
            lock (dblock)
            {
                LogToFile.Instance.logALineToFile("Start of insertPersistentParallelOutActivated-function. " + newPersistentParallelOutActivated.ToString(), false);
                // The key must be built exactly as in the update and delete methods, or those
                // methods would not find the entry.
                string compositeId = newPersistentParallelOutActivated.ProgramProcessNumber + "," + newPersistentParallelOutActivated.StepNumber;
                // This call takes the same DatabaseLock again. A C# lock is re-entrant on the same
                // thread, so the nested call does not deadlock.
                PersistentParallelOutActivated existingPersistentParallelOutActivated = (PersistentParallelOutActivated)this.getPersistentParallelOutActivated(compositeId).EntityObject;

                // A duplicate key returns null without writing to the database. This is the same
                // null that a failed insert returns.
                if (existingPersistentParallelOutActivated != null)
                    return null;

                try
                {
                    // The database insert comes first. If it throws, nothing is added to the
                    // table.
                    newPersistentParallelOutActivated = this.insertStatement.insertPersistentParallelOutActivated(newPersistentParallelOutActivated);
                    // Hashtable.Add throws on a key that already exists. The check above keeps
                    // that from happening while the lock is held.
                    this.persistentParallelOutActivatedHT.Add(compositeId, newPersistentParallelOutActivated);
                }
                catch (Exception ex)
                {
                    LogToFile.Instance.logALineToFile(ex.ToString(), true);
                    return null;
                }
                return newPersistentParallelOutActivated;
            }
        }
        
        //! This function updates an existing PersistentParallelOutActivated.
        /** This function updates an existing PersistentParallelOutActivated from the memory and the database.
        * \param	PersistentParallelOutActivated newPersistentParallelOutActivated	the PersistentParallelOutActivated object to be updated.
        * \return	A Result entity object that contains the PersistentParallelOutActivated object that got updated.
        *				It contains TRUE if updating the PersistentParallelOutActivated was successful;
        *				FALSE if the input PersistentParallelOutActivated doesn't exist.
        *				It also contains an entity object which is the PersistentParallelOutActivated is also returned.
		*				The ErrorCode in Result object will contain ERROR_CODE.EXCEPTION and/or IExceptionMessages.Exception_Code if an exception occurs.
        */
        public Result updatePersistentParallelOutActivated(PersistentParallelOutActivated newPersistentParallelOutActivated)
        {
            DatabaseLock dblock = DatabaseLock.Instance;
            lock (dblock)
            {
                Result result = new Result();
                LogToFile.Instance.logALineToFile("Start of updatePersistentParallelOutActivated-function. " + newPersistentParallelOutActivated.ToString(), false);
                PersistentParallelOutActivated existingPersistentParallelOutActivated = null;
                string compositeId = newPersistentParallelOutActivated.ProgramProcessNumber + "," + newPersistentParallelOutActivated.StepNumber;
                
                    // The entry is looked up before anything is written. A missing key returns
                    // DB_WRITE_FAIL and the database is not touched.
                    existingPersistentParallelOutActivated = (PersistentParallelOutActivated)this.persistentParallelOutActivatedHT[compositeId];

                if (existingPersistentParallelOutActivated == null)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.DB_WRITE_FAIL;
                    return result;
                }

                try
                {
                    newPersistentParallelOutActivated = this.updateStatement.updatePersistentParallelOutActivated(newPersistentParallelOutActivated);
                    // The key fields are left out of the copy, so the held entry keeps matching
                    // the key it is stored under.
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newPersistentParallelOutActivated, existingPersistentParallelOutActivated, "ProgramProcessNumber", "StepNumber");
                }
                catch (Exception ex)
                {
                    LogToFile.Instance.logALineToFile(ex.ToString(), true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.DB_WRITE_FAIL;
                    return result;
                }
                // The result holds the in-memory entry, not the object returned by the update
                // statement.
                result.setResult(true, existingPersistentParallelOutActivated);
                return result;
            }
        }
        //! This function deletes an existing PersistentParallelOutActivated.
        /** This function delete an existing PersistentParallelOutActivated from the memory and the database.
        * \param	PersistentParallelOutActivated inPersistentParallelOutActivated	The PersistentParallelOutActivated object to be deleted.
        * \return   TRUE if deleting the PersistentParallelOutActivated was successful; FALSE if otherwise.
        */
        public bool deletePersistentParallelOutActivated(PersistentParallelOutActivated inPersistentParallelOutActivated)
        {
            DatabaseLock dblock = DatabaseLock.Instance;
            lock (dblock)
            {
                LogToFile.Instance.logALineToFile("Start of deletePersistentParallelOutActivated-function. " + inPersistentParallelOutActivated.ToString(), false);
                PersistentParallelOutActivated existingPersistentParallelOutActivated = null;
                PersistentParallelOutActivated inDeletePersistentParallelOutActivated = inPersistentParallelOutActivated;

                try
                {
                    string compositeId = inDeletePersistentParallelOutActivated.ProgramProcessNumber + "," + inDeletePersistentParallelOutActivated.StepNumber;
                    // A missing key gives null here rather than an exception.
                    existingPersistentParallelOutActivated = (PersistentParallelOutActivated)this.persistentParallelOutActivatedHT[compositeId];
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.ToString(), true);
                    return false;
                }

                try
                {
                    // The key is rebuilt from the held entry. If no entry exists, this line
                    // throws, so false is returned before the database delete runs.
                    string compositeId = existingPersistentParallelOutActivated.ProgramProcessNumber + "," + existingPersistentParallelOutActivated.StepNumber;
                    // The delete uses the caller's object. The entry is removed from memory only
                    // after the database delete succeeds.
                    this.deleteStatement.deletePersistentParallelOutActivated(inDeletePersistentParallelOutActivated);
                    this.persistentParallelOutActivatedHT.Remove(compositeId);
                }
                catch (Exception ex)
                {
                    LogToFile.Instance.logALineToFile(ex.ToString(), true);
                    return false;
                }
                return true;
            }
        }


        public bool cleanupAllPersistentParallelOutActivated()
        {
            DatabaseLock dblock = DatabaseLock.Instance;
            lock (dblock)
            {
                LogToFile.Instance.logALineToFile("Start of cleanupAllPersistentParallelOutActivated-function.", false);
                try
                {
                    this.deleteStatement.cleanupAllPersistentParallelOutActivated();
                    this.persistentParallelOutActivatedHT.Clear();
                }
                catch (Exception ex)
                {
                    LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                    return false;
                }
                
                return true;
            }
        }
        
      }
}
