/*
 * Holds every PlantDefinition in an in-memory Hashtable that loadPlantDefinition replaces as a
 * whole from LoadStatements; it starts empty, so queries before a load find nothing. The query
 * methods walk the table under DatabaseLock.Instance and return its live objects, filtered by
 * ScaleNo or not, in a PlantDefinitionList, ArrayList or Id-keyed Hashtable wrapped in a Result.
 * updatePlantDefinition finds the cached definition by Id, writes the new one to the database,
 * then copies the returned values onto the cached object so earlier references stay current.
 * Result order follows Hashtable enumeration, not Id or ScaleNo.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    public class PlantDefinitionHolder
    {

        private static PlantDefinitionHolder instance;

        public static PlantDefinitionHolder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlantDefinitionHolder();
                }
                return instance;
            }
        }

        private LoadStatements loadStatement = new LoadStatements();
        private InsertStatements insertStatement = new InsertStatements();
        private UpdateStatements updateStatement = new UpdateStatements();
        private DeleteStatements deleteStatement = new DeleteStatements();

        /// <summary>
        /// Replaced as a whole by loadPlantDefinition, never merged or cleared.
        /// </summary>
        private Hashtable plantdefinition;


        private PlantDefinitionHolder()
        {
            plantdefinition = new Hashtable();
        }
        public Hashtable Plantdefinition
        {
            get
            {
                lock (DatabaseLock.Instance)
                {
                    // Hands out the cached table itself, not a copy; the lock covers only reading
                    // the reference, not the caller's later use of it.
                    return plantdefinition;
                }
            }
        }

        /// <summary>
        /// 获取当前配置中具有相同ScaleNo的配置对象集合
        /// </summary>
        /// <returns>包含PlantDefinitions的集合</returns>
        public Result getPlantDefinition(int scaleNo)
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                PlantDefinitionList list = new PlantDefinitionList();

                IDictionaryEnumerator myenumerator = plantdefinition.GetEnumerator();
                try
                {
                    while (myenumerator.MoveNext())
                    {
                        PlantDefinition pd = (PlantDefinition)myenumerator.Value;
                        if (pd.ScaleNo.Equals(scaleNo))
                        {
                            list.List.Add(pd);
                        }
                    }
                    // The list is created above and is never null, so a scale with no matching
                    // definitions still gives success with an empty list.
                    if (list != null)
                    {
                        result.setResult(true, list);
                    }
                    else
                    {
                        result.setResult(false, list);
                    }
                }
                catch (Exception e)
                {
                    // Reached for example when a table value is not a PlantDefinition and the cast
                    // throws.
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.NO_ORIGINAL_RECORD_PAIR;
                    return result;
                }
                return result;
            }
        }

        public Result getAllPlantDefinitionHT(int scaleNo)
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                Hashtable myhashtable = new Hashtable();
                IDictionaryEnumerator myenumerator = plantdefinition.GetEnumerator();
                while (myenumerator.MoveNext())
                {
                    PlantDefinition pd = (PlantDefinition)myenumerator.Value;
                    if (pd.ScaleNo.Equals(scaleNo))
                    {
                        // Keys are Id.ToString(), so definitions with Id 5 and 7 on scale 2 give
                        // keys "5" and "7"; two matches with the same Id string make Add throw,
                        // and with no try here the exception leaves the method.
                        myhashtable.Add(pd.Id.ToString(), pd);
                    }
                }
                // The table is created above, so this always reports success, empty or not.
                if (myhashtable != null)
                {
                    result.setResult(true, myhashtable);
                }
                else
                {
                    result.setResult(false, myhashtable);
                }
                return result;
            }
        }

        public Result getAllPlantDefinition()
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                PlantDefinitionList list = new PlantDefinitionList();

                IDictionaryEnumerator myenumerator = plantdefinition.GetEnumerator();
                try
                {
                    while (myenumerator.MoveNext())
                    {
                        // No filtering: every cached definition is included.
                        list.List.Add((PlantDefinition)myenumerator.Value);
                    }
                    if (list != null)
                    {
                        result.setResult(true, list);
                    }
                    else
                    {
                        result.setResult(false, list);
                    }
                }
                catch (Exception e)
                {
                    result.setResult(false, null);
                    // Failures here report DATA_EMPTY, whereas the scale-filtered list query
                    // reports NO_ORIGINAL_RECORD_PAIR.
                    result.ErrorCode = ERROR_CODE.DATA_EMPTY;
                    return result;
                }
                return result;
            }
        }

        public Result getAllPlantDefinitionArray()
        {
            lock (DatabaseLock.Instance)
            {
                Result result = new Result();
                ArrayList list = new ArrayList();

                IDictionaryEnumerator myenumerator = plantdefinition.GetEnumerator();
                try
                {
                    while (myenumerator.MoveNext())
                    {
                        // Same contents as getAllPlantDefinition, in a plain ArrayList.
                        list.Add((PlantDefinition)myenumerator.Value);
                    }
                    if (list != null)
                    {
                        result.setResult(true, list);
                    }
                    else
                    {
                        result.setResult(false, list);
                    }
                }
                catch (Exception e)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.DATA_EMPTY;
                    return result;
                }
                return result;
            }
        }
        public bool loadPlantDefinition()
        {
            lock (DatabaseLock.Instance)
            {
                try
                {
                    // On a throw the existing table is kept, which is the empty one from the
                    // constructor if no load has yet succeeded.
                    plantdefinition = loadStatement.loadAllPlantDefinition();
                }
                catch (Exception e)
                {
                    return false;
                }
            }
            return true;

        }
        public Result updatePlantDefinition(Result inResult)
        {
            lock (DatabaseLock.Instance)
            {
                // The cast runs outside the try, so an EntityObject that is not a PlantDefinition
                // throws out of the method rather than returning a failed Result.
                PlantDefinition aNewDefinition = (PlantDefinition)inResult.EntityObject;
                PlantDefinition plantdefinition_original = null;

                // Hashtable lookup compares the boxed Id with stored keys by Equals and
                // GetHashCode, so it matches only when the table's keys have the same type and
                // value as Id; no match yields null.
                plantdefinition_original = (PlantDefinition)plantdefinition[aNewDefinition.Id];
                if (plantdefinition_original == null)
                {
                    // Reported before any database call, so nothing is written for an unknown Id.
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.OBJECT_NOT_EXIST;
                    return inResult;
                }
                try
                {
                    aNewDefinition = updateStatement.updatePlantDefinition(aNewDefinition);
                    // Copies the database's returned values onto the cached definition with "Id"
                    // as the third argument; the cached object remains the same instance.
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(aNewDefinition, plantdefinition_original, "Id");
                }
                catch (Exception e)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.MODIFY_RECORD_FAILED;
                    return inResult;
                }
                // The caller's own Result object is reused and returned, now carrying the cached
                // definition.
                inResult.setResult(true, plantdefinition_original);
                return inResult;
            }
        }


    }
}
