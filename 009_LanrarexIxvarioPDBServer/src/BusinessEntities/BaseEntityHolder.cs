using System;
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
    }
}
