/*
 * Provides one process-wide DatabaseLock object, created on first use; the private constructor
 * leaves Instance as the only way to get it.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public class DatabaseLock
    {
        private DatabaseLock() { }

        private static DatabaseLock instance;

        private static object syncRoot = new Object();

        public static DatabaseLock Instance
        {
            get
            {
                // The null test runs under syncRoot so concurrent first calls still create one
                // instance.
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new DatabaseLock();
                    }
                }

                return instance;
            }
        }
    }
}
