/*
 * Keeps one LanrarexSys settings object in memory behind a lazily created shared instance.
 * loadLanrarexSys replaces it with the row read from the database. updateLanrarexSys first writes
 * the caller's object through UpdateStatements, then passes the written object and the cached one
 * to copyPropertiesOnEntityObject, and returns the cached one. getLanrarexSys wraps the cached
 * reference in a Result.
 */
using System;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Caches the single LanrarexSys settings row. Every access takes DatabaseLock.Instance, the
	/// same lock used for database work.
	/// </summary>
	public class LanrarexSysHolder
	{
		private static LanrarexSysHolder instance =  null;

		/// <summary>
		/// Supplies the row that loadLanrarexSys stores as the cached object.
		/// </summary>
		private LoadStatements loadStatement = new LoadStatements();
		private InsertStatements insertStatement = new InsertStatements();
		private UpdateStatements updateStatement = new UpdateStatements();
		private DeleteStatements deleteStatement = new DeleteStatements();

		/// <summary>
		/// Starts as a new object, so getLanrarexSys succeeds even before loadLanrarexSys runs.
		/// </summary>
		private LanrarexSys lanrarexSysObj = new LanrarexSys();

        /// <summary>
        /// Plain get/set value, read and written without taking the database lock.
        /// </summary>
        private string serverVersionInfo = "";


		private LanrarexSysHolder()
		{

		}

		public static LanrarexSysHolder Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new LanrarexSysHolder();
                }
                return instance;
            }
        }


        public string ServerVersionInfo
        {
            get { return serverVersionInfo; }
            set { serverVersionInfo = value; }
        }

		/// <summary>
		/// Returns false when the load throws and drops the exception. The assignment is then
		/// skipped, so the previously cached object stays in place.
		/// </summary>
		public bool loadLanrarexSys()
		{
			lock (DatabaseLock.Instance) 
			{
                try
                {
				    this.lanrarexSysObj = loadStatement.loadLanrarexSys();
				}
				catch (Exception e)
				{
					return false;
				}
			}
			return true;
		}

        /// <summary>
        /// Fills and returns the same Result it was given. The cast below is outside the try, so an
        /// EntityObject that is not a LanrarexSys throws to the caller instead of setting an error
        /// code.
        /// </summary>
        public Result updateLanrarexSys(Result inResult)
        {
            lock (DatabaseLock.Instance)
            {
                LanrarexSys obj = (LanrarexSys)inResult.EntityObject;
                LanrarexSys aLanrarexSys = lanrarexSysObj;

                // The cache starts non-null and is only reassigned by a successful load, so this
                // refusal needs a load that returned null.
                if (aLanrarexSys == null)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.ERROR_NO_TRICONSYS;
                    return inResult;
                }

                try
                {
                    // The database write runs first, so if it throws the cached values are left
                    // untouched and ERROR_UPDATE_TRICONSYS is returned.
                    obj = updateStatement.updateLanrarexSys(obj);
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(obj, aLanrarexSys, "");
                }
                catch (Exception e)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.ERROR_UPDATE_TRICONSYS;
                    return inResult;
                }

                inResult.setResult(true, aLanrarexSys);
            }
            return inResult;
        }

        /// <summary>
        /// Succeeds whenever the cached reference is non-null, which holds from construction unless
        /// a load returned null.
        /// </summary>
        public Result getLanrarexSys()
        {
            Result r = new Result();

			lock (DatabaseLock.Instance) 
			{
                try
                {
                    if (this.lanrarexSysObj != null)
                    {
                        r.setResult(true, this.lanrarexSysObj );
                    }
                    else
                    {
                        r.setResult(false, this.lanrarexSysObj);
                    }
                }
                catch (Exception e)
                {
                    r.setResult(false, null );
                    r.ErrorCode = ERROR_CODE.NO_ERROR;
                    return r;
                }
			}
			return r;
		}
	}
}
