using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// What the entity holders share: the statement objects they write through and the process
    /// controller they run on.
    /// </summary>
    public abstract class BaseEntityHolder
    {
        protected LoadStatements loadStatement = new LoadStatements();
        protected InsertStatements insertStatement = new InsertStatements();
        protected UpdateStatements updateStatement = new UpdateStatements();
        protected DeleteStatements deleteStatement = new DeleteStatements();

        /// <summary>
        /// Read on each use, as the process controllers are loaded after the holders are made.
        /// </summary>
        protected ProcessController thisMachine
        {
            get { return ProcessControllerHolder.Instance.ThisMachine; }
        }

        /// <summary>
        /// The entity held under key; fails with OBJECT_NOT_FOUND and a null entity when there is
        /// none. Takes no lock: callers lock as their table needs.
        /// </summary>
        internal static Result getFrom(Hashtable table, object key)
        {
            Result result = new Result();
            object entity = table[key];
            result.setResult(entity != null, entity);
            if (entity == null)
                result.ErrorCode = ERROR_CODE.OBJECT_NOT_FOUND;
            return result;
        }

        /// <summary>
        /// Copies newEntity, but for its keyProperty, onto the entity held under key, so references
        /// to the held one see the change. Returns the held entity, or fails as getFrom does. Takes
        /// no lock: callers lock as their table needs.
        /// </summary>
        internal static Result replaceHeld(Hashtable table, object key, object newEntity, string keyProperty)
        {
            Result result = getFrom(table, key);
            if (result.Succeed)
                BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newEntity, result.EntityObject, keyProperty);
            return result;
        }
    }
}
