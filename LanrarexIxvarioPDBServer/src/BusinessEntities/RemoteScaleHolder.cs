using System;
using System.Collections;

using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;


namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
   /// <summary>
   /// This class holds all RemoteScales
   /// The RemoteScale class hold one scale
   /// This class is a singleton.
   /// </summary>
   public class RemoteScaleHolder
   {
      /// <summary>The static instance reference</summary>
      static RemoteScaleHolder instance = null;

      /// <summary>Hashtable to hold RemoteScales</summary>
      private Hashtable remoteScaleHT;
      private LoadStatements loadStatement = new LoadStatements();
      private InsertStatements insertStatement = new InsertStatements();
      private UpdateStatements updateStatement = new UpdateStatements();
      private DeleteStatements deleteStatement = new DeleteStatements();

      /// <summary>Private Constructor</summary>
      private RemoteScaleHolder()
      {
      }

      /// <summary>
      /// Returns an initialized instance of RemoteScaleHolder
      /// </summary>
      public static RemoteScaleHolder Instance
      {
         get
         {
            if (instance == null)
            {
               instance = new RemoteScaleHolder();
            }
            return instance;
         }
      }

   

      /// <summary>
      /// Load all RemoteScale to memory from DB.
      /// <returns>True or False</returns>
      /// </summary>
      public bool loadRemoteScale()
      {

			// The table is replaced whole, under the lock. If the load throws, the assignment
			// never happens, so the previous table stays and false is returned.
			lock (DatabaseLock.Instance)
			{
				try
				{
					this.remoteScaleHT = this.loadStatement.loadAllRemoteScale();
				}
				catch (Exception)
				{
					return false;
				}
			}
			return true;
      }

      /// <summary>
      /// Updates a RemoteScale
      /// </summary>
      /// <param name="inResult">The result that contains the new RemoteScale</param>
      /// <returns>The Result od the operation</returns>
      public Result updateRemoteScale(Result inResult)
      {
			lock (DatabaseLock.Instance)
			{
				RemoteScale oldRemoteScale = null;
				RemoteScale newRemoteScale = (RemoteScale)inResult.EntityObject;

				// Lookup is by database Id. An Id not in the table gives INVALID_OBJECT and
				// nothing is written to the database.
				oldRemoteScale = (RemoteScale)this.remoteScaleHT[newRemoteScale.Id];
				if (oldRemoteScale == null)
				{
					inResult.setResult(false, null);
					inResult.ErrorCode = ERROR_CODE.INVALID_OBJECT;
					return inResult;
				}

				try
				{
					// The database is written first. The cached object is changed only after that
					// succeeds, so a failed update leaves the cache as it was.
					newRemoteScale = this.updateStatement.updateRemoteScale(newRemoteScale);

					// Copy all properties from the updated RemoteScale to the state of the old object (It's in the hashtable)
					BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(newRemoteScale, oldRemoteScale, "Id");
				}
				catch (Exception)
				{
					inResult.setResult(false, null);
					inResult.ErrorCode = ERROR_CODE.FAILED_TO_UPDATE;
					return inResult;
				}

				// The result carries the cached instance that stays in the table, not the object
				// passed in.
				inResult.setResult(true, oldRemoteScale);
			}
			return inResult;
      }

		/// <summary>
		/// Get a specific RemoteScale based on the information sent from a LeftDriver-machine
		/// </summary>
		/// <param name="remoteScaleId">The RemoteScaleId</param>
		/// <param name="remotePcId">The LeftDriver PC Id</param>
		/// <returns>The wanted RemoteScale</returns>
      public RemoteScale getRemoteScale(int remoteScaleId, int remotePcId)
      {
			lock (DatabaseLock.Instance)
			{
				RemoteScale foundRemoteScale = null;
				try
				{
					IDictionaryEnumerator remoteScaleHTCounter = this.remoteScaleHT.GetEnumerator();
					RemoteScale scale;
					// This scans every entry. If several scales match, the last one enumerated
					// wins, and Hashtable enumeration order is not defined.
					while (remoteScaleHTCounter.MoveNext())
					{
						scale = (RemoteScale)remoteScaleHTCounter.Value;

						if ((scale.ScaleId == remoteScaleId) && (scale.PcId == remotePcId))
						{
							foundRemoteScale = scale;
						}
					}
				}
				catch (Exception)
				{
					return null;
				}
				return foundRemoteScale;
			}
      }

		/// <summary>
		/// Get a specific RemoteScale based on the Id in the Batchserver DB
		/// </summary>
		/// <param name="id">The id of the RemoteScale</param>
		/// <returns>The RemoteScale</returns>
      public RemoteScale getRemoteScale(int id)
      {

			lock (DatabaseLock.Instance)
			{
				RemoteScale scale = null;
				try
				{
					// The Hashtable indexer returns null for a missing key rather than throwing,
					// so an unknown id gives null.
					scale = (RemoteScale)this.remoteScaleHT[id];
				}
				catch (Exception)
				{
					return null;
				}

				return scale;
			}
      }

      /// <summary>
      /// Get a specific RemoteScale based on the RemoteScaleId/PCId
      /// </summary>
      /// <param name="localScaleId">The local ScaleId</param>
      /// <param name="remoteScaleId">The RemoteScaleId</param>
      /// <param name="remotePcId">The LeftDriver PC Id</param>
      /// <returns>The wanted RemoteScale</returns>
      public RemoteScale getRemoteScale( int localScaleId, int remoteScaleId, int remotePcId )
      {
	      lock(DatabaseLock.Instance)
	      {
		      RemoteScale foundRemoteScale = null;
		      try
		      {
			      IDictionaryEnumerator remoteScaleHTCounter = this.remoteScaleHT.GetEnumerator();
			      RemoteScale scale;
			      while(remoteScaleHTCounter.MoveNext())
			      {
				      scale = (RemoteScale)remoteScaleHTCounter.Value;

				      // This is the same as the two-key lookup, but the local scale id must also
				      // match.
				      if ((localScaleId == scale.LocalScaleId) && (scale.ScaleId == remoteScaleId) && (scale.PcId == remotePcId))
				      {
					      foundRemoteScale = scale;
				      }
			      }
		      }
		      catch(Exception)
		      {
			      return null;
		      }
		      return foundRemoteScale;
	      }
      }

		/// <summary>
		/// Fetches all RemoteScales in the system
		/// </summary>
		/// <returns>A result object containing a RemoteScaleList-object</returns>
		public Result getAllRemoteScales()
		{
			lock (DatabaseLock.Instance)
			{
				Result result = new Result();

				RemoteScaleList rsList = new RemoteScaleList();

				// SortedList orders entries by key, so the list comes back in ascending Id order.
				// Keys are unique in the Hashtable, so Add cannot hit a duplicate.
				SortedList resultList = new SortedList();

				if (remoteScaleHT != null)
				{
					try
					{
						foreach (DictionaryEntry iRemoteScaleList in remoteScaleHT)
						{
							resultList.Add(iRemoteScaleList.Key, iRemoteScaleList.Value);
						}

						foreach (DictionaryEntry iRemoteScaleList in resultList)
						{
							rsList.List.Add((RemoteScale)iRemoteScaleList.Value);
						}

						result.setResult(true, rsList);
					}
					catch (Exception)
					{
						result.setResult(false, null);
						result.ErrorCode = ERROR_CODE.FAILED_TO_READ;
						return result;
					}
				}
				else
				{
					// This is reached before the first load. It fails without setting an error
					// code.
					result.setResult(false, null);
					return result;
				}
				return result;
			}
		}
   }
}
