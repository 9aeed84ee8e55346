/*
 * Holds one cached copy of the program clock state read from the database, and saves changes to
 * it, behind a single instance that is created lazily. Every method takes DatabaseLock.Instance,
 * so loading, reading and updating wait for any other code holding that lock.
 * loadPersistentProgramClockState must succeed before getPersistentProgramClockState reports
 * success. An update writes through UpdateStatements and then copies values between the returned
 * object and the cached one, so the cached reference stays the one handed out.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public class PersistentProgramClockStateHolder
    {
        private static PersistentProgramClockStateHolder instance = null;
        private PersistentProgramClockState persistentProgramClockState;

        private LoadStatements loadStatement = new LoadStatements();
        private InsertStatements insertStatement = new InsertStatements();
        private UpdateStatements updateStatement = new UpdateStatements();
        private DeleteStatements deleteStatement = new DeleteStatements();

        private PersistentProgramClockStateHolder()
        {
        }

        /// <summary>
        /// The instance is created on first read; its cached state stays null until a load runs.
        /// </summary>
        public static PersistentProgramClockStateHolder Instance
        {
            get
            {
                if (instance == null)
                    instance = new PersistentProgramClockStateHolder();
                return instance;
            }
        }

        /// <summary>
        /// Returns true whenever the load call does not throw, even if it yields null; exception
        /// details are dropped.
        /// </summary>
        public bool loadPersistentProgramClockState()
        {
            lock (DatabaseLock.Instance)
            {
                try
                { 
                    persistentProgramClockState = loadStatement.loadPersistentProgramClockState();
                }
                catch (Exception exception)
                {
                    return false;
                }
            }
            return true;
        }

        public Result getPersistentProgramClockState()
        {
            Result result = new Result();

            lock (DatabaseLock.Instance)
            {
                try
                {
                    // A null cache gives a false result with no error code set, while the catch
                    // path marks DATABASE_ERROR.
                    if (persistentProgramClockState != null)
                        result.setResult(true, persistentProgramClockState);
                    else
                        result.setResult(false, persistentProgramClockState);
                }
                catch (Exception exception)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.DATABASE_ERROR;
                    return result;
                }
            }
            return result;
        }

        public Result updatePersistentProgramClockState(PersistentProgramClockState newPersistentProgramClockState)
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                LogToFile.Instance.logALineToFile("Start of updatePersistentProgramClockState-function. " + newPersistentProgramClockState.ToString(), false);

                // Kept so that on success callers get the existing cached object back, not the
                // object returned by the update.
                PersistentProgramClockState oldPersistentProgramClockState = persistentProgramClockState;
                try
                {
                    newPersistentProgramClockState = updateStatement.updatePersistentProgramClockState(
                        newPersistentProgramClockState);
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newPersistentProgramClockState, oldPersistentProgramClockState, "");
                }
                catch (Exception exception) // Could not update an entity.
                {

                    // If the database update throws, the property copy never runs; the error is
                    // logged and the caller gets COULD_NOT_UPDATE_ENTITY with a null payload.
                    LogToFile.Instance.logALineToFile(exception.ToString(), true);

                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.COULD_NOT_UPDATE_ENTITY;
                    return result;
                }
                // Success returns the same object reference that getPersistentProgramClockState
                // hands out.
                result.setResult(true, oldPersistentProgramClockState);
            }
            return result;
        }
    }
}
