/*
 * Builds parameterized Firebird update and insert commands from business entities without
 * executing them or assigning a connection, so the caller must attach a connection or transaction
 * and run what it receives. A lazily created shared instance exposes five generator methods. The
 * user method returns an ArrayList that starts with one userdata UPDATE, followed by one insert or
 * update per user setting that is new or changed compared with the old user's settings. The other
 * four methods each return a single FbCommand for one table. Each of the five logs the stack trace
 * of any exception to a file and rethrows it. The two mix methods also overwrite the DatoTid of
 * the object they are given with the current time and store it as ticks.
 */
using System;
using System.Collections;
using FirebirdSql.Data.FirebirdClient;
using System.Text;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    /// <summary>
    /// This class auto generates the SQL code for the different update methods
    /// </summary>
    public partial class UpdateSQL_Generator
    {
        /// <summary>
        /// Holds the single shared generator and stays null until Instance is first read.
        /// </summary>
        private static UpdateSQL_Generator instance;
        public static UpdateSQL_Generator Instance
        {
            get
            {
                // The instance is created on first access; the generator keeps no per-call state,
                // so every method builds fresh commands only from its arguments.
                if (instance == null)
                {
                    instance = new UpdateSQL_Generator();
                }
                return instance;
            }
        }
        /// <summary>
        /// Private, so instances can only come through Instance.
        /// </summary>
        private UpdateSQL_Generator()
        {
        }
        #region UpdateUser
        /// <summary>
        /// User Inserter/Updater
        /// </summary>
        public ArrayList _updateUser(UserData newUser, UserData oldUser)
          {
            // Compares newUser against oldUser and returns commands in order: exactly one userdata
            // UPDATE first, then one command per new or changed setting, following the iteration
            // order of newUser.UserSettings. oldUser is read only for its UserSettings, and the
            // user id bound in every command always comes from newUser.
            try
            {
                ArrayList sqlCommands = new ArrayList();

                // updateTable is always added to the list, while the settings commands are
                // recreated for each setting, so every list entry is a distinct command with its
                // own parameters.
                FbCommand updateTable = new FbCommand();
                FbCommand insertIntoTableSettings = null;
                FbCommand updateTableSettings = new FbCommand();

                StringBuilder sql = new StringBuilder(4000);

                #region Update user table

                // With a UserId of 0, only LANGUAGE is written, to the row whose USERID is 0;
                // name, password, profession and active flag keep their stored values.
                if (newUser.UserId == 0)
                {
                    sql.Append(" UPDATE userdata SET ");
                    sql.Append(" LANGUAGE\t\t\t\t\t\t\t=  @Language");
                    sql.Append(" WHERE USERID\t\t\t\t\t\t=  @UserId");

                    updateTable.CommandText = sql.ToString();
                    updateTable.Parameters.Add("@Language", FbDbType.VarChar).Value = newUser.Language;
                    updateTable.Parameters.Add("@UserId", FbDbType.Integer).Value = newUser.UserId;

                    sqlCommands.Add(updateTable);
                }
                else
                {
                    // The tab characters only pad the SQL text; the builder is new for each call,
                    // so the statement holds exactly one UPDATE.
                    sql.Append(" UPDATE userdata SET ");
                    sql.Append(" USERNAME\t\t\t\t\t\t\t=  @UserName");
                    sql.Append(" , ");
                    sql.Append(" USERPASSWORD\t\t\t\t\t\t=  @UserPassword");
                    sql.Append(" , ");
                    sql.Append(" PROFESSION\t\t\t\t\t\t\t=  @Profession");
                    sql.Append(" , ");
                    sql.Append(" LANGUAGE\t\t\t\t\t\t\t=  @Language");
                    sql.Append(" , ");
                    sql.Append(" ISACTIVE\t\t\t\t\t\t\t=  @IsActive");
                    sql.Append(" WHERE USERID\t\t\t\t\t\t=  @UserId");

                    updateTable.CommandText = sql.ToString();
                    updateTable.Parameters.Add("@UserName", FbDbType.VarChar).Value = newUser.UserName;
                    // The password is passed through EncDec.Encrypt before binding, so the column
                    // receives the result of that call rather than the value held in newUser.
                    updateTable.Parameters.Add("@UserPassword", FbDbType.VarChar).Value = EncDec.Encrypt(newUser.UserPassword);
                    updateTable.Parameters.Add("@Profession", FbDbType.VarChar).Value = newUser.Profession;
                    updateTable.Parameters.Add("@Language", FbDbType.VarChar).Value = newUser.Language;
                    updateTable.Parameters.Add("@IsActive", FbDbType.Integer).Value = newUser.IsActive;
                    updateTable.Parameters.Add("@UserId", FbDbType.Integer).Value = newUser.UserId;

                    sqlCommands.Add(updateTable);
                }

                #endregion

                #region Insert or update user settings
                // Each setting in newUser becomes an insert when oldUser lacks it, an update when
                // its value differs, and nothing when the values are equal; settings present only
                // in oldUser produce no command, so none are deleted here.
                foreach (DictionaryEntry dEntry in newUser.UserSettings)
                {
                    // A null lookup result counts as not stored, so a key whose old value is null
                    // is inserted again rather than updated.
                    object oldSetting = oldUser.UserSettings[dEntry.Key];

                    if (oldSetting == null)//If entry does not exist in the database insert it
                    {
                        insertIntoTableSettings = new FbCommand();
                        // The row keeps one typed column per kind of value; data_type tells which
                        // column holds the real value, and the unused columns get -1 or an empty
                        // string.
                        insertIntoTableSettings.CommandText = "INSERT INTO usersettings" +
                                                              "(" +
                                                              "user_id, setting_type, data_type, int_value, double_value, string_value" +
                                                              ") " +
                                                              "VALUES" +
                                                              "(@userid, @settingtype, @datatype, @intval, @doubleval, @stringval);";

                        insertIntoTableSettings.Parameters.Add("@userid", FbDbType.Integer).Value = newUser.UserId;
                        insertIntoTableSettings.Parameters.Add("@settingtype", FbDbType.VarChar).Value = dEntry.Key;
                        // Example: key K with a boxed int 5 gives data_type 1, int_value 5,
                        // double_value -1 and string_value ""; a double 2.5 gives data_type 2,
                        // with 2.5 in double_value and -1 in int_value.
                        if (dEntry.Value is Int32)
                        {
                            insertIntoTableSettings.Parameters.Add("@datatype", FbDbType.Integer).Value = 1;
                            insertIntoTableSettings.Parameters.Add("@intval", FbDbType.Integer).Value = dEntry.Value;
                            insertIntoTableSettings.Parameters.Add("@doubleval", FbDbType.Double).Value = -1;
                            insertIntoTableSettings.Parameters.Add("@stringval", FbDbType.VarChar).Value = "";
                        }
                        else if (dEntry.Value is Double)
                        {
                            insertIntoTableSettings.Parameters.Add("@datatype", FbDbType.Integer).Value = 2;
                            insertIntoTableSettings.Parameters.Add("@intval", FbDbType.Integer).Value = -1;
                            insertIntoTableSettings.Parameters.Add("@doubleval", FbDbType.Double).Value = dEntry.Value;
                            insertIntoTableSettings.Parameters.Add("@stringval", FbDbType.VarChar).Value = "";
                        }
                        else if (dEntry.Value is string)
                        {
                            insertIntoTableSettings.Parameters.Add("@datatype", FbDbType.Integer).Value = 3;
                            insertIntoTableSettings.Parameters.Add("@intval", FbDbType.Integer).Value = -1;
                            insertIntoTableSettings.Parameters.Add("@doubleval", FbDbType.Double).Value = -1;
                            insertIntoTableSettings.Parameters.Add("@stringval", FbDbType.VarChar).Value = dEntry.Value;
                        }
                        else if (dEntry.Value is DateTime)
                        {
                            // DateTime values get data_type 4 and are stored as their Ticks count
                            // in the double column, so the stored number is a tick count rather
                            // than a formatted date.
                            insertIntoTableSettings.Parameters.Add("@datatype", FbDbType.Integer).Value = 4;
                            insertIntoTableSettings.Parameters.Add("@intval", FbDbType.Integer).Value = -1;
                            insertIntoTableSettings.Parameters.Add("@doubleval", FbDbType.Double).Value = ((DateTime)dEntry.Value).Ticks;
                            insertIntoTableSettings.Parameters.Add("@stringval", FbDbType.VarChar).Value = "";
                        }
                        else //Unknown datatype
                        {
                            // Any other value type is recorded with data_type 0 and placeholder
                            // values only; the value itself is not written anywhere.
                            insertIntoTableSettings.Parameters.Add("@datatype", FbDbType.Integer).Value = 0;
                            insertIntoTableSettings.Parameters.Add("@intval", FbDbType.Integer).Value = -1;
                            insertIntoTableSettings.Parameters.Add("@doubleval", FbDbType.Double).Value = -1;
                            insertIntoTableSettings.Parameters.Add("@stringval", FbDbType.VarChar).Value = "";
                        }

                        sqlCommands.Add(insertIntoTableSettings);
                    }
                    else //Update the entry if it does exists
                    {
                        // Equals compares boxed values by type and value: old 3 and new 5, both
                        // int, issue an update; old 5 and new 5 issue nothing; old int 5 against
                        // new double 5.0 counts as changed, because Int32.Equals returns false for
                        // a Double.
                        if (!oldSetting.Equals(dEntry.Value)) //only update if the value is changed to save database write
                        {
                            updateTableSettings = new FbCommand();

                            // Only the column matching the new value's type is set; data_type and
                            // the other value columns keep whatever the row already holds.
                            if (dEntry.Value is int)
                            {
                                updateTableSettings.CommandText = "UPDATE usersettings SET int_value = @VAL WHERE user_id = @userid AND setting_type = @settingtype";
                                updateTableSettings.Parameters.Add("@VAL", FbDbType.Integer).Value = dEntry.Value;
                            }
                            else if (dEntry.Value is double)
                            {
                                updateTableSettings.CommandText = "UPDATE usersettings SET double_value = @VAL WHERE user_id = @userid AND setting_type = @settingtype";
                                updateTableSettings.Parameters.Add("@VAL", FbDbType.Double).Value = dEntry.Value;
                            }
                            else if (dEntry.Value is string)
                            {
                                updateTableSettings.CommandText = "UPDATE usersettings SET string_value = @VAL WHERE user_id = @userid AND setting_type = @settingtype";
                                updateTableSettings.Parameters.Add("@VAL", FbDbType.VarChar).Value = dEntry.Value;
                            }
                            else if (dEntry.Value is DateTime)
                            {
                                // A changed DateTime overwrites double_value with its tick count,
                                // matching how the insert branch stores dates.
                                updateTableSettings.CommandText = "UPDATE usersettings SET double_value = @VAL WHERE user_id = @userid AND setting_type = @settingtype";
                                updateTableSettings.Parameters.Add("@VAL", FbDbType.Double).Value = ((DateTime)dEntry.Value).Ticks;
                            }
                            else //Unknown datatype is not updated
                            {
                                // The FbCommand created just above is dropped, and nothing is
                                // added to the list for this setting.
                                continue;
                            }

                            // user_id and setting_type together select the settings row to change,
                            // so both are bound after whichever typed @VAL the branch added.
                            updateTableSettings.Parameters.Add("@userid", FbDbType.Integer).Value = newUser.UserId;
                            updateTableSettings.Parameters.Add("@settingtype", FbDbType.VarChar).Value = dEntry.Key;
                            sqlCommands.Add(updateTableSettings);
                        }
                    }
                }
                #endregion

                return sqlCommands;
            }
            catch (Exception ex)
            {
                // Only the exception's stack trace is logged to file; rethrowing means the caller
                // still receives the failure and no partial list is returned.
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                throw ex;
            }
        }
        #endregion

        #region UpdatePlantDefinition
        /// <summary>
        /// Builds one UPDATE that sets only VISIBLE on the plantdefinition row with the given Id,
        /// and returns it unexecuted.
        /// </summary>
        public FbCommand _updatePlantDefinition(PlantDefinition newDefinition)
        {
            try
            {
                FbCommand updateStringPointersCommand = new FbCommand();
                StringBuilder sql = new StringBuilder(4000);

                #region Update Table

                sql.Append(" UPDATE plantdefinition SET ");
                sql.Append(" VISIBLE = @Visible ");
                sql.Append(" WHERE ID = @Id");

                updateStringPointersCommand.CommandText = sql.ToString();
                updateStringPointersCommand.Parameters.Add("@Visible", FbDbType.Integer).Value = newDefinition.Visible;
                updateStringPointersCommand.Parameters.Add("@Id", FbDbType.Integer).Value = newDefinition.Id;

                #endregion

                return updateStringPointersCommand;
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                throw ex;
            }
        }
        #endregion

        #region UpdatePlantDefinitionSetting
        /// <summary>
        /// Builds one UPDATE of plantdefinitionsettings that writes NUMBEROFSCALES and
        /// backgroundcolor from the given object, both bound as integers.
        /// </summary>
        public FbCommand _updatePlantDefinitionSetting(PlantDefinitionSetting newDefinition)
        {
            try
            {
                FbCommand updateStringPointersCommand = new FbCommand();
                StringBuilder sql = new StringBuilder(4000);

                #region Update Table

                sql.Append(" UPDATE plantdefinitionsettings SET ");
                sql.Append(" NUMBEROFSCALES = @NumberOfScales ");
                sql.Append(", backgroundcolor = @backgroundcolor ");

                updateStringPointersCommand.CommandText = sql.ToString();
                updateStringPointersCommand.Parameters.Add("@NumberOfScales", FbDbType.Integer).Value = newDefinition.NumberOfScales;
                updateStringPointersCommand.Parameters.Add("@backgroundcolor", FbDbType.Integer).Value = newDefinition.Backgroundcolor;

                #endregion

                return updateStringPointersCommand;
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                throw ex;
            }
        }
        #endregion

        #region UpdateMixesConsistOf
        /// <summary>
        /// Builds one UPDATE of the mixesconsistof row selected by Id, rewriting all ten listed
        /// columns from mixConsistOf.
        /// </summary>
        public FbCommand _updateMixesConsistOf(MixesConsistOf mixConsistOf)
        {
            try
            {
                // Stamps the argument itself with the current local time before binding, so the
                // caller's object carries the new DatoTid after the call even if the command is
                // never run.
                mixConsistOf.DatoTid = DateTime.Now;

                FbCommand updateStringPointersCommand = new FbCommand();
                StringBuilder sql = new StringBuilder(4000);

                #region Update Table

                sql.Append(" UPDATE mixesconsistof SET ");
                sql.Append(" COMPONENTAMOUNT = @ComponentAmount");
                sql.Append(" , ");
                sql.Append(" ALTERNATIVECOMPONENTID = @AlternativeComponentId");
                sql.Append(" , ");
                sql.Append(" DIGITALAGITATORSPEED = @DigitalAgitatorSpeed");
                sql.Append(" , ");
                sql.Append(" ANALOGAGITATORSPEED = @AnalogAgitatorSpeed");
                sql.Append(" , ");
                sql.Append(" LASTINTAKECALCULATEDKG = @LastIntakeCalculatedKg");
                sql.Append(" , ");
                sql.Append(" LASTINTAKEACTUALKG = @LastIntakeActualKg");
                sql.Append(" , ");
                sql.Append(" FK_MIXES_ID = @FK_Mixes_ID");
                sql.Append(" , ");
                sql.Append(" FK_COMPONENT_ID = @FK_Component_ID");
                sql.Append(" , ");
                sql.Append(" DATOTID = @DatoTid");
                sql.Append(" , ");
                sql.Append(" UPDATEMIXTUREATCOMPONENTEMPTY = @UpdateMixtureAtComponentEmpty");
                sql.Append(" WHERE ID = @Id");

                updateStringPointersCommand.CommandText = sql.ToString();
                updateStringPointersCommand.Parameters.Add("@ComponentAmount", FbDbType.Double).Value = mixConsistOf.ComponentAmount;
                updateStringPointersCommand.Parameters.Add("@AlternativeComponentId", FbDbType.Integer).Value = mixConsistOf.AlternativeComponentId;
                // Convert.ToInt32 turns the value into the integer that the Integer parameter
                // expects; UpdateMixtureAtComponentEmpty is converted the same way below.
                updateStringPointersCommand.Parameters.Add("@DigitalAgitatorSpeed", FbDbType.Integer).Value = Convert.ToInt32(mixConsistOf.DigitalAgitatorSpeed);
                updateStringPointersCommand.Parameters.Add("@AnalogAgitatorSpeed", FbDbType.Integer).Value = mixConsistOf.AnalogAgitatorSpeed;
                updateStringPointersCommand.Parameters.Add("@LastIntakeCalculatedKg", FbDbType.Double).Value = mixConsistOf.LastIntakeCalculatedKg;
                updateStringPointersCommand.Parameters.Add("@LastIntakeActualKg", FbDbType.Double).Value = mixConsistOf.LastIntakeActualKg;
                updateStringPointersCommand.Parameters.Add("@FK_Mixes_ID", FbDbType.Integer).Value = mixConsistOf.FK_Mixes_ID;
                updateStringPointersCommand.Parameters.Add("@FK_Component_ID", FbDbType.Integer).Value = mixConsistOf.FK_Component_ID;
                // DatoTid is bound as a BigInt holding Ticks, a 64-bit count that fits that column
                // type.
                updateStringPointersCommand.Parameters.Add("@DatoTid", FbDbType.BigInt).Value = mixConsistOf.DatoTid.Ticks;
                updateStringPointersCommand.Parameters.Add("@UpdateMixtureAtComponentEmpty", FbDbType.Integer).Value = Convert.ToInt32(mixConsistOf.UpdateMixtureAtComponentEmpty);
                updateStringPointersCommand.Parameters.Add("@Id", FbDbType.Integer).Value = mixConsistOf.Id;

                #endregion

                return updateStringPointersCommand;
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                throw ex;
            }
        }
        #endregion

        #region UpdateMixes
        /// <summary>
        /// Builds one UPDATE of the mixes row whose MIXID equals mixes.MixId, rewriting ten columns
        /// from the given object.
        /// </summary>
        public FbCommand _updateMixes(Mixes mixes)
        {
            try
            {
                // As in _updateMixesConsistOf, the passed object's DatoTid is overwritten with the
                // current local time before it is bound.
                mixes.DatoTid = DateTime.Now;

                FbCommand updateStringPointersCommand = new FbCommand();
                StringBuilder sql = new StringBuilder(4000);

                #region Update Table

                sql.Append(" UPDATE mixes SET ");
                sql.Append(" NAME = @Name");
                sql.Append(" , ");
                sql.Append(" FERMPERCENT = @FermPercent");
                sql.Append(" , ");
                sql.Append(" FK_PC_ID = @Fk_Pc_ID");
                sql.Append(" , ");
                sql.Append(" DATOTID = @DatoTid");
                sql.Append(" , ");
                sql.Append(" PROTEINSICKDAYS = @ProteinSickDays");
                sql.Append(" , ");
                sql.Append(" PROTEINREGULATION = @ProteinRegulation");
                sql.Append(" , ");
                sql.Append(" USESINCELASTMIDNIGHTCALCULATION = @UseSinceLastMidnightCalculation");
                sql.Append(" , ");
                sql.Append(" DAILYUSEOFMIX = @DailyUseOfMix");
                sql.Append(" , ");
                sql.Append(" Density = @Density");
                sql.Append(" , ");
                sql.Append(" LastMixesBatchNo = @LastMixesBatchNo");

                sql.Append(" WHERE MIXID = @MixId");


                updateStringPointersCommand.CommandText = sql.ToString();
                updateStringPointersCommand.Parameters.Add("@Name", FbDbType.VarChar).Value = mixes.Name;
                updateStringPointersCommand.Parameters.Add("@FermPercent", FbDbType.Integer).Value = mixes.FermPercent;
                // The FK_PC_ID column is filled from the Pc_ID property.
                updateStringPointersCommand.Parameters.Add("@Fk_Pc_ID", FbDbType.Integer).Value = mixes.Pc_ID;
                updateStringPointersCommand.Parameters.Add("@DatoTid", FbDbType.BigInt).Value = mixes.DatoTid.Ticks;
               
                updateStringPointersCommand.Parameters.Add("@ProteinSickDays", FbDbType.Integer).Value = mixes.ProteinSickDays;
                updateStringPointersCommand.Parameters.Add("@ProteinRegulation", FbDbType.Integer).Value = mixes.ProteinRegulation;
                // Parameters are matched to the SQL by name, so @MixId can be bound here among the
                // SET values even though it appears last in the text.
                updateStringPointersCommand.Parameters.Add("@MixId", FbDbType.Integer).Value = mixes.MixId;
                updateStringPointersCommand.Parameters.Add("@UseSinceLastMidnightCalculation", FbDbType.Double).Value = mixes.UseSinceLastMidnightCalculation;
                updateStringPointersCommand.Parameters.Add("@DailyUseOfMix", FbDbType.Double).Value = mixes.DailyUseOfMix;
                updateStringPointersCommand.Parameters.Add("@Density", FbDbType.Double).Value = mixes.Density;
                updateStringPointersCommand.Parameters.Add("@LastMixesBatchNo", FbDbType.Integer).Value = mixes.LastMixesBatchNo;

                #endregion

                return updateStringPointersCommand;
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                throw ex;
            }
        }
        #endregion

    }
}
