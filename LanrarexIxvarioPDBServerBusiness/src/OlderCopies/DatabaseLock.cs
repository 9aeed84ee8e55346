/*
 * Lazily creates one shared DatabaseLock inside a static lock, so every Instance call returns the
 * same object.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public class DatabaseLock
    {
        private static DatabaseLock instance;

        /// <summary>
        /// Private, so Instance is the only way to get an object.
        /// </summary>
        private DatabaseLock()
        { }

        public static DatabaseLock Instance
        {
            get
            {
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

        /// <summary>
        /// Static initializer runs before Instance first reads it, so the lock object is never
        /// null.
        /// </summary>
        private static Object syncRoot = new Object();
    }
}
