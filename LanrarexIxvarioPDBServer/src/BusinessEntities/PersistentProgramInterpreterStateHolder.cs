using System;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Keeps the one in-memory PersistentProgramInterpreterState. All access goes through the
    /// shared DatabaseLock.
    /// </summary>
    public class PersistentProgramInterpreterStateHolder
    {
        private static PersistentProgramInterpreterStateHolder instance = null;
        private PersistentProgramInterpreterState persistentProgramInterpreterState;

        LoadStatements loadStatement = new Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.LoadStatements();
        InsertStatements insertStatement = new Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.InsertStatements();
        UpdateStatements updateStatement = new Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.UpdateStatements();
        DeleteStatements deleteStatement = new Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.DeleteStatements();
        private PersistentProgramInterpreterStateHolder()
        {
        }

        //Used to get the instance of the PersistentProgramInterpreterStateHolder class
        public static PersistentProgramInterpreterStateHolder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PersistentProgramInterpreterStateHolder();
                }
                return instance;
            }
        }

        // Loads the PersistentProgramInterpreterState from the database into memory
        public bool loadPersistentProgramInterpreterState()
        {
            DatabaseLock dblock = DatabaseLock.Instance;
            lock (dblock)
            {
                try
                {
                    // Replaces the held state as a whole. If the load throws, the previous value
                    // stays and false is returned.
                    this.persistentProgramInterpreterState = this.loadStatement.loadPersistentProgramInterpreterState();
                }
                catch (Exception e)
                {
                    return false;
                }
            }
            return true;
        }

        //! This function gets the PersistentProgramInterpreterState from the memory.
      
        public Result getPersistentProgramInterpreterState()
        {
            DatabaseLock dblock = DatabaseLock.Instance;
            lock (dblock)
            {
                Result result = new Result();
                try
                {
                    if (this.persistentProgramInterpreterState != null)
                    {
                        result.setResult(true, this.persistentProgramInterpreterState);
                    }
                    else
                    {
                        // This branch is reached only when the held state is null, so the entity
                        // object is always null with a false result.
                        result.setResult(false, this.persistentProgramInterpreterState);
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
               
        //! This function updates an existing PersistentProgramInterpreterState.
        /** This function updates an existing PersistentProgramInterpreterState from the memory and the database.
        * \param	PersistentProgramInterpreterState newPersistentProgramInterpreterState	the PersistentProgramInterpreterState object to be updated.
        * \return	A Result entity object that contains the PersistentProgramInterpreterState object that got updated.
        *				It contains TRUE if updating the PersistentProgramInterpreterState was successful;
        *				FALSE if the input PersistentProgramInterpreterState  doesn't exist.
        *				It also contains an entity object which is the PersistentProgramInterpreterState is also returned.
		*				The ErrorCode in Result object will contain ERROR_CODE.EXCEPTION and/or IExceptionMessages.Exception_Code if an exception occurs.
        */
        public Result updatePersistentProgramInterpreterState(PersistentProgramInterpreterState newPersistentProgramInterpreterState)
        {
            DatabaseLock dblock = DatabaseLock.Instance;
            lock (dblock)
            {
                Result result = new Result();
                // ToString is called before the try block, so a null argument throws to the caller
                // instead of producing a Result.
                LogToFile.Instance.logALineToFile("Start of updatePersistentProgramInterpreterState-function. " + newPersistentProgramInterpreterState.ToString(), false);

                try
                {
                    // Update the value in database FIRST before updating in memory
                    newPersistentProgramInterpreterState = this.updateStatement.updatePersistentProgramInterpreterState(newPersistentProgramInterpreterState);
                    // This assignment comes after the database write, so a failed write leaves
                    // memory unchanged. The held reference is replaced here, not copied onto, so
                    // objects fetched earlier keep their old values.
                    this.persistentProgramInterpreterState = newPersistentProgramInterpreterState;
                }
                catch (Exception ex)
                {
                    LogToFile.Instance.logALineToFile(ex.ToString(), true);
                    result.setResult(false, null);
                    // Every exception here is reported as DB_WRITE_FAIL, not as EXCEPTION.
                    result.ErrorCode = ERROR_CODE.DB_WRITE_FAIL;
                    return result;
                }
                result.setResult(true, newPersistentProgramInterpreterState);
                return result;
            }
        }

        //! This function only updates an existing PersistentProgramInterpreterState and PersistentProgramLineState.
        /** This function updates  an existing PersistentProgramInterpreterState and PersistentProgramLineState from the memory and the database.
        * \param	PersistentProgramInterpreterState newPersistentProgramInterpreterState	the PersistentProgramInterpreterState object to be updated.
        * \param	PersistentProgramLineState        newPersistentProgramLineState         the PersistentProgramLineState object to be updated.
        * \return	TRUE if updating the PersistentProgramInterpreterState and PersistentProgramLineState  was successful;  
        *           FALSE if an exception occurs.  
        */
        public bool updatePersistentProgramInterpreterState_PersistentProgramLineState(PersistentProgramInterpreterState newPersistentProgramInterpreterState,
            PersistentProgramLineState newPersistentProgramLineState)
        {
            DatabaseLock dblock = DatabaseLock.Instance;
            lock (dblock)
            {
                // Both arguments have ToString called on them outside the try block, so a null in
                // either one throws to the caller.
                LogToFile.Instance.logALineToFile("Start of updatePersistentProgramInterpreterState_PersistentProgramLineState-function. " + newPersistentProgramInterpreterState.ToString() + ", " + newPersistentProgramLineState.ToString(), false);
                ArrayList tableArrayList = null;

                try
                {
                    // Update the value in database FIRST before updating in memory
                     tableArrayList = this.updateStatement.updatePersistentProgramInterpreterState_PersistentProgramLineState(newPersistentProgramInterpreterState, newPersistentProgramLineState);
 
                     foreach (RelatedTable rt in tableArrayList)
                     {
                         // Table names must match exactly, including case. A RelatedTable with any
                         // other name is skipped without error.
                         if (rt.TableName.Equals("persistentProgramInterpreterState"))
                         {
                             PersistentProgramInterpreterState existingpersistentProgramInterpreterState =
                                 this.persistentProgramInterpreterState;
                             newPersistentProgramInterpreterState = (PersistentProgramInterpreterState)rt.ReturnObject;
                             // The returned values are copied onto the held state object; the held
                             // reference itself is not replaced.
                             BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newPersistentProgramInterpreterState, existingpersistentProgramInterpreterState, "");
 
                         }
                         if (rt.TableName.Equals("persistentProgramLineState"))
                         {
                             // The line state is held by PersistentProgramLineStateHolder and is
                             // replaced there, not in this class.
                             PersistentProgramLineStateHolder.Instance.replacePersistentProgramLineState((PersistentProgramLineState)rt.ReturnObject);
                         }

                     }
                }
                catch (Exception ex)
                {
                    // If the loop throws partway through, entries already applied to memory stay
                    // applied, and false is returned.
                    LogToFile.Instance.logALineToFile(ex.ToString(), true);
                    return false;
                }
                    return true;
            }
        }
    }
}
