/*
 * Keeps one PersistentProgramLineState in memory behind a singleton created on first access,
 * filled from the database by loadPersistentProgramLineState and served by
 * getPersistentProgramLineState. Replace and update never swap the cached object; they copy new
 * property values onto it, so every caller already holding the reference sees the change. Update
 * writes through UpdateStatements first and copies only after that succeeds, while replace changes
 * memory alone. Every public method takes the shared DatabaseLock.Instance, and replace and update
 * work on whatever object load last stored, so load must run first.
 */
using System;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public class PersistentProgramLineStateHolder
    {
        private static PersistentProgramLineStateHolder instance;
        private LoadStatements loadStatement = new LoadStatements();
        private InsertStatements insertStatement = new InsertStatements();
        private UpdateStatements updateStatement = new UpdateStatements();
        private DeleteStatements deleteStatement = new DeleteStatements();

        /// <summary>
        /// Null until a load succeeds; afterwards only its properties change, not the reference.
        /// </summary>
        private PersistentProgramLineState persistentProgramLineState;

        private PersistentProgramLineStateHolder()
        {

        }

        #region public property

        public static PersistentProgramLineStateHolder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PersistentProgramLineStateHolder();
                }
                return instance;
            }
        }

        #endregion

        #region public function

        public bool loadPersistentProgramLineState()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // If the call throws, the assignment never runs, so the previously cached
                    // state (or null) remains and false is returned.
                    persistentProgramLineState = loadStatement.loadPersistentProgramLineState();
                }
                catch (Exception e)
                {
                    return false;
                }
            }
            return true;
        }


        public bool replacePersistentProgramLineState(PersistentProgramLineState newPersistentProgramLineState)
        {
            lock (DatabaseLock.Instance)
            {
                PersistentProgramLineState temp_persistentProgramLineState;
                try
                {
                    // A second reference to the cached object, not a copy, so the copy below edits
                    // the cached state in place and nothing reaches the database.
                    temp_persistentProgramLineState = persistentProgramLineState;
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newPersistentProgramLineState, temp_persistentProgramLineState, "");
                }
                catch (Exception e)
                {
                    return false;
                }
            }
            return true;
        }

        public Result getPersistentProgramLineState()
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                try
                {
                    // Success means load has stored an object; before that the result carries
                    // false and null.
                    if (persistentProgramLineState != null)
                    {
                        result.setResult(true, persistentProgramLineState);
                    }
                    else
                    {
                        result.setResult(false, persistentProgramLineState);
                    }
                }
                catch (Exception e)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.NO_ORIGINAL_RECORD_PAIR;
                    return result;
                }
                return result;
            }
        }

        public Result updatePersistentProgramLineState(PersistentProgramLineState newPersistentProgramLineState) 
        {
            lock (DatabaseLock.Instance)
            {
                // ToString runs here, before the try, so a null argument throws out of the method
                // instead of producing a failed Result.
                LogToFile.Instance.logALineToFile("Start of updatePersistentProgramLineState-function. " + newPersistentProgramLineState.ToString(),false);
                Result result = new Result();

                PersistentProgramLineState persistentProgramLineState_original = persistentProgramLineState;


                try
                {
                    // The database write comes first and its returned entity is what gets copied,
                    // so a throw here leaves the cached state untouched and yields
                    // MODIFY_RECORD_FAILED.
                    newPersistentProgramLineState = updateStatement.updatePersistentProgramLineState(newPersistentProgramLineState);
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newPersistentProgramLineState, persistentProgramLineState_original, "");

                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.ToString(), true);
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.MODIFY_RECORD_FAILED;
                    return result;
                }
                // Returns the cached object itself, the same reference
                // getPersistentProgramLineState hands out.
                result.setResult(true, persistentProgramLineState_original);
                return result;

            }
        }
        #endregion
    }
}
