using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Holds the users with their settings, keyed by UserId as a string (as loadAllUserData keys
    /// them).
    /// </summary>
    public class UserDataHolder
    {
        private static UserDataHolder instance = null;
        private static object m_syncInstance = new object();

        /// <summary>
        /// UserId of the admin user that Connection.checkDefaultUsers creates.
        /// </summary>
        private const int adminUserId = 0;

        private Hashtable m_userDataHT = new Hashtable();

        private UserDataHolder()
        {
        }

        public static UserDataHolder Instance
        {
            get
            {
                lock (m_syncInstance)
                {
                    if (instance == null)
                        instance = new UserDataHolder();
                    return instance;
                }
            }
        }

        public bool loadUserData()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    m_userDataHT = new LoadStatements().loadAllUserData();
                }
                catch (Exception e)
                {
                    LogToFile.Instance.logALineToFile(e.StackTrace, true);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Fails with OBJECT_NOT_FOUND while no admin user is loaded.
        /// </summary>
        public Result getAdminUser()
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                UserData admin = (UserData)m_userDataHT[adminUserId.ToString()];
                result.setResult(admin != null, admin);
                if (admin == null)
                    result.ErrorCode = ERROR_CODE.OBJECT_NOT_FOUND;
            }
            return result;
        }

        /// <summary>
        /// The active user with the login's name and password; fails with INVALID_USER if none.
        /// </summary>
        public Result getUserData(ClientLogin login)
        {
            Result result = new Result();
            lock (DatabaseLock.Instance)
            {
                foreach (UserData user in m_userDataHT.Values)
                {
                    if (user.UserName == login.Username && user.UserPassword == login.Password && user.IsActive == 1)
                    {
                        result.setResult(true, user);
                        return result;
                    }
                }
            }
            result.setResult(false, null);
            result.ErrorCode = ERROR_CODE.INVALID_USER;
            return result;
        }
    }
}
