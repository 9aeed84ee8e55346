using System;
using System.Collections;
using System.Xml;
using ComInterfaces;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
    /// FarmListHolder Holds active FarmList objects in a Hashtable.
    /// This class is a singleton.
	/// </summary>
	/// 
	public class FarmListHolder
	{
		private static FarmListHolder instance = null;
		private FarmList thisFarm;

		private LoadStatements loadStatement = new LoadStatements();
		private InsertStatements insertStatement = new InsertStatements();
		private UpdateStatements updateStatement = new UpdateStatements();
		private DeleteStatements deleteStatement = new DeleteStatements();

		// Key is FarmListId, Value is the entity object FarmList
		private Hashtable farmListHT = new Hashtable();

		private FarmListHolder()
		{
		}

		public static FarmListHolder Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new FarmListHolder();
				}
				return instance;
			}
		}

		public FarmList ThisFarm
		{
			get
			{
				lock (DatabaseLock.Instance)
				{
					return thisFarm;
				}
			}
		}

        ///<summary>
		///FarmId for this PDBServer copy
		///</summary>
		///
		public int ThisFarmId
		{
			get
			{
				return thisFarm.Id;
			}
		}

        ///<summary>
        /// Get an entity object using the objectId of the object
        ///</summary>
        ///<return>
        /// Result object containing the requested entity object
        ///</return>
		///
		public Result getFarmList(int farmListId)
		{
			lock (DatabaseLock.Instance)
			{
				Result result = new Result();
				FarmList farmList;

				try
				{
					farmList = (FarmList) farmListHT[farmListId];

					if ( farmList != null )
					{
						result.setResult(true, farmList);
					}
					else
					{
						// A missing id is not an error here. It gives false with no entity and no
						// ErrorCode.
						result.setResult(false, farmList);
					}

				}
				catch(Exception e)
				{
					result.setResult(false, null);
					result.ErrorCode = ERROR_CODE.UNKNOWN_PDB_INTERNAL_EXCEPTION;
					return result;
				}

				return result;
			}
		}		

		public Result getAllFarmLists()
		{
			lock (DatabaseLock.Instance)
			{
				Result result = new Result();
				FarmList_List farmList_List;
				SortedList sortedList;
				IDictionaryEnumerator enumerator;
				try
				{
					farmList_List = new FarmList_List();

					//Sort the hashtable before adding it to the vector
					sortedList = new SortedList();
					enumerator = farmListHT.GetEnumerator();
					while ( enumerator.MoveNext() )
					{
						sortedList.Add(enumerator.Key, enumerator.Value);
					}
					enumerator = sortedList.GetEnumerator();
					while ( enumerator.MoveNext() )
					{
						farmList_List.List.Add((FarmList) enumerator.Value);
					}
					result.setResult(true, farmList_List);
				}
				catch(Exception e)
				{
					result.setResult(false, null);
					result.ErrorCode = ERROR_CODE.ALL_FARM_LISTS_FAILED;
					return result;
				}

				return result;
			}
		}

		///<summary>
		///Load FarmList objects from repository into a hashtable and
		///select the FarmList of this farm.
		///@return read status
		///</summary>
		public bool loadFarmLists()
		{
			lock (DatabaseLock.Instance)
			{
				int thisFarmId;

				try
				{
					// The table is replaced before the farm id is read, so it stays replaced even
					// when this method returns false.
					farmListHT = loadStatement.loadAllFarmLists();

					XmlDocument xml = new XmlDocument();
					xml.Load(ProcessControllerHolder.Instance.ProcessControllerXmlFile);
					// A missing FarmId element or non-numeric text throws here and ends in a false
					// return.
					thisFarmId = Convert.ToInt32(xml.GetElementsByTagName("FarmId").Item(0).InnerText);
					// Keys are int ids, so the converted int is what matches them.
					thisFarm = (FarmList) farmListHT[thisFarmId];
					if ( thisFarm == null )
					{
						return false;
					}

					LogToFile.Instance.logALineToFile("ThisFarm: " + ThisFarm.Id, true);
				}
				catch(Exception e)
				{
					return false;
				}
				return true;
			}
		}

        ///<summary>
		///Update the FarmList object. This method updates both the object in the
		///memory and the repository.
		///</summary>
		///@param inResult 
		///@return result
		///
		public Result updateFarmList(Result inResult)
		{
			lock (DatabaseLock.Instance)
			{
				FarmList farmList;
				FarmList farmList2;
				farmList = null;

				farmList2 = (FarmList) inResult.EntityObject;

				// Unknown ids are rejected before anything is written to the store.
				farmList = (FarmList) farmListHT[farmList2.Id];

				if ( farmList == null )
				{
					inResult.setResult(false, null);
					inResult.ErrorCode = ERROR_CODE.FARM_LIST_NOT_FOUND;
					return inResult;
				}

				try
				{
					// The store is written first, so if it throws, the cached object is left
					// unchanged and the call reports UPDATE_FARM_LIST_FAILED.
					farmList2 = updateStatement.updateFarmList(farmList2);

					// Values are copied onto the held instance rather than replacing it, so its
					// table entry and any existing references to it see the update.
					BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(farmList2, farmList, "Id");
				}
				catch (Exception e)
				{
					inResult.setResult(false, null);
					inResult.ErrorCode = ERROR_CODE.UPDATE_FARM_LIST_FAILED;
					return inResult;
				}
				
				inResult.setResult(true, farmList);
				return inResult;
			}
		}
	}
}
