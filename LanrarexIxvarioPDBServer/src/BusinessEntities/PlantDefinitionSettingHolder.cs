namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    using System;
    using System.Collections;
    using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

    /// <summary>
    /// Keeps the one in-memory PlantDefinitionSetting. Every read and write takes the shared
    /// DatabaseLock, so a reader never sees the setting while an update is copying values onto it.
    /// </summary>
    public class PlantDefinitionSettingHolder
    {
        private static PlantDefinitionSettingHolder instance = null;
        private PlantDefinitionSetting plantdefinitionsetting;
        LoadStatements loadStatement = new Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.LoadStatements();
        InsertStatements insertStatement = new Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.InsertStatements();
        UpdateStatements updateStatement = new Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.UpdateStatements();
        DeleteStatements deleteStatement = new Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents.DeleteStatements();

        private PlantDefinitionSettingHolder()
        {
        }

        //Used to get the instance of the PlantDefinitionSettingHolder Singleton class
        public static PlantDefinitionSettingHolder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlantDefinitionSettingHolder();
                }
                return instance;
            }
        }

        //! This function gets the PlantDefinitionSetting.
        /** This function gets the PlantDefinitionSetting from the memory.
        * \return	A Result entity object that contains the PlantDefinitionSetting object that got retrieved.
        *				It contains TRUE if getting the PlantDefinitionSetting was successful;
        *				FALSE if there's no existing PlantDefinitionSetting.
        *				It also contains an entity object which is the PlantDefinitionSetting is also returned.
		*				The ErrorCode in Result object will contain ERROR_CODE.EXCEPTION and/or IExceptionMessages.Exception_Code if an exception occurs.
        */
        public Result getPlantDefinitionSetting()
        {
            DatabaseLock dblock = DatabaseLock.Instance;
            lock (dblock)
            {
                Result result = new Result();
                try
                {
                    if (this.plantdefinitionsetting != null)
                    {
                        result.setResult(true, this.plantdefinitionsetting);
                    }
                    else
                    {
                        result.setResult(false, null);
                    }
                }
                catch (Exception ex)
                {
                    result.setResult(false, null);
                    result.ErrorCode = ERROR_CODE.EXCEPTION;
                    return result;
                }
                return result;
            }
        }

        //! Loads all the PlantDefinitionSetting in the database and put it in the memory.
        /** This function loads all the PlantDefinitionSetting from the database and put in the memory.
        * \param
        * \return	TRUE if successfully loaded all the PlantDefinitionSetting; FALSE if otherwise.
        */
        public bool loadPlantDefinitionSetting()
        {
            DatabaseLock dblock = DatabaseLock.Instance;
            lock (dblock)
            {
                try
                {
                    // Replaces the held setting as a whole. If the load throws, the previous value
                    // stays and false is returned.
                    this.plantdefinitionsetting = loadStatement.loadPlantDefinitionSetting();
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
            return true;
        }

        //! This function updates an existing PlantDefinitionSetting.
        /** This function updates an existing PlantDefinitionSetting from the memory and the database.
        * \param	Result inResult	The Result entity object that contains the PlantDefinitionSetting object to be updated.
        * \return	A Result entity object that contains the PlantDefinitionSetting object that got updated.
        *				It contains TRUE if updating the PlantDefinitionSetting was successful;
        *				FALSE if the input PlantDefinitionSetting doesn't exist.
        *				It also contains an entity object which is the PlantDefinitionSetting is also returned.
		*				The ErrorCode in Result object will contain ERROR_CODE.EXCEPTION and/or IExceptionMessages.Exception_Code if an exception occurs.
        */
        public Result updatePlantDefinitionSetting(Result inResult)
        {
            DatabaseLock dblock = DatabaseLock.Instance;
            lock (dblock)
            {
                PlantDefinitionSetting eo = (PlantDefinitionSetting)inResult.EntityObject;
                // An update needs a loaded setting to copy into. Without one, nothing is written
                // to the database and DB_WRITE_FAIL is returned.
                if (this.plantdefinitionsetting == null)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.DB_WRITE_FAIL;
                    return inResult;
                }
                try
                {
                    // The database is written first. If this throws, the in-memory setting is left
                    // as it was.
                    eo = this.updateStatement.updatePlantDefinitionSetting(eo);
                    // The held reference is kept and the stored values are copied onto it, so
                    // callers that already hold this object see the new values.
                    BusinessEntitiesHelper.Instance.copyPropertiesOnEntityObject(eo, this.plantdefinitionsetting, "");

                    // This runs after both writes, so a failure here reports EXCEPTION even though
                    // the new setting is already stored in both places.
                    Hashtable hashtable = (Hashtable)ScaleHolder.Instance.getAllScalesHT().EntityObject;
                    IDictionaryEnumerator enumerator = hashtable.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        Scale scale = (Scale)enumerator.Value;
                        // Scale activity follows NumberOfScales: ids 1 to NumberOfScales are
                        // active, and id 0 and any higher id are inactive. For example, with
                        // NumberOfScales 4, scales 1 to 4 are active and scales 0 and 5 are
                        // inactive.
                        if (scale.Id == 0 ||
                            scale.Id > this.plantdefinitionsetting.NumberOfScales)
                            scale.IsActive = false;
                        else
                            scale.IsActive = true;
                    }
                }
                catch (Exception ex)
                {
                    inResult.setResult(false, null);
                    inResult.ErrorCode = ERROR_CODE.EXCEPTION;
                    return inResult;
                }
                inResult.setResult(true, this.plantdefinitionsetting);
            }
            return inResult;
        }
      
    }
}
