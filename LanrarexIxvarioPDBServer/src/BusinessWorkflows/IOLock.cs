using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The lock object guarding the IO module registry (IOModuleHolder), as DatabaseLock guards
    /// the database. Where both are taken, DatabaseLock comes first.
    /// </summary>
    public class IOLock
    {
        private IOLock() { }
        private static IOLock instance;
        private static object syncRoot = new Object();

        public static IOLock Instance
        {
            get
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new IOLock();
                    }
                }
                return instance;
            }
        }
    }
}
