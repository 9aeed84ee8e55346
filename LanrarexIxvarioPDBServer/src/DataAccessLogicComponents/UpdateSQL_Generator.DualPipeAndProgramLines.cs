/*
 * Builds parameterized Firebird UPDATE commands for the dual-pipe settings table and for the kinds
 * of rows kept in the shared programline table, and returns each FbCommand without running it and
 * with no connection or transaction set. Each method appends the SET list to a StringBuilder,
 * copies it into CommandText and then binds one named parameter per placeholder from the entity
 * passed in. The programline methods write a common set of columns (type, step, scale, process
 * number, active flag and, except for pauses, both agitator speeds). They differ in how many of
 * the generic SMALLINTn and DECIMAL1 columns they fill from type-specific properties. None of
 * these methods reads or writes instance state, and any exception raised while building is logged
 * through LogToFile and thrown again to the caller.
 */
using System;
using System.Data.SqlTypes;
using System.Text;
using FirebirdSql.Data.FirebirdClient;

using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    public partial class UpdateSQL_Generator
    {
        /// <summary>
        /// Returns an UPDATE for the four dual-pipe timing and speed values; the caller must attach
        /// a connection (and a transaction if wanted) before executing it, because the command is
        /// built bare.
        /// </summary>
        public FbCommand updateDualPipeSettings(DualPipeSettings newDualPipeSettings)
        {
            try
            {
                // Created with the parameterless constructor, so Connection and Transaction stay
                // unset until the caller fills them in.
                FbCommand cmd = new FbCommand();
                StringBuilder SQLBuilder = new StringBuilder(4000);

                // The statement has no WHERE clause, so when executed it applies the same four
                // values to every row of dualpipesettings, whether that is one row or several.
                SQLBuilder.Append(" UPDATE dualpipesettings SET ");
                SQLBuilder.Append(" PUMPSTARTUPTIME = @PumpStartupTime");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" PUMPSPEEDINCREASEMENTINPERCENT = @PumpSpeedIncreasementInPercent");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" RECIRCULATIONTIMEATMAXPUMPSPEED = @RecirculationTimeAtMaxPumpSpeed");
                SQLBuilder.Append(" , ");
                // The column is ADJUSTPUMPTOSPEEDTIME while the placeholder is
                // @AdjustPumpToDistributionSpeedTime; only the placeholder has to match the name
                // used in Parameters.Add below.
                SQLBuilder.Append(" ADJUSTPUMPTOSPEEDTIME = @AdjustPumpToDistributionSpeedTime");

                cmd.CommandText = SQLBuilder.ToString();
                // Unlike the programline methods, these values are assigned as they are, with no
                // Convert.ToInt16, so no Int16 range check happens here and the Integer parameter
                // type governs what the provider accepts.
                cmd.Parameters.Add("@PumpStartupTime", FbDbType.Integer).Value = newDualPipeSettings.PumpStartUpTime;
                cmd.Parameters.Add("@PumpSpeedIncreasementInPercent", FbDbType.Integer).Value = newDualPipeSettings.PumpSpeedIncreasementInPercent;
                cmd.Parameters.Add("@RecirculationTimeAtMaxPumpSpeed", FbDbType.Integer).Value = newDualPipeSettings.RecirculationTimeAtMaxPumpSpeed;
                cmd.Parameters.Add("@AdjustPumpToDistributionSpeedTime", FbDbType.Integer).Value = newDualPipeSettings.AdjustPumpToDistributionSpeedTime;

                return cmd;
            }
            catch (Exception ex)
            {
                // This method logs the message followed by the stack trace, while the methods
                // below log only the stack trace; in both cases the exception is thrown on to the
                // caller after logging.
                LogToFile.Instance.logALineToFile(ex.Message + " " + ex.StackTrace, true);
                throw ex;
            }
        }

        /// <summary>
        /// Writes a mix-intake program line: the seven common columns plus eighteen type-specific
        /// values in SMALLINT1 to SMALLINT18 and one in DECIMAL1, selected by Id. A null obj makes
        /// the first property read throw a NullReferenceException, which goes through the catch
        /// below.
        /// </summary>
        public FbCommand _updateMixIntake(MixIntake obj)
        {
            try
            {
                FbCommand cmd = new FbCommand();
                StringBuilder SQLBuilder = new StringBuilder(4000);

                // Leading and trailing spaces on each fragment keep keywords, column names and
                // commas apart once the pieces are joined into one string.
                SQLBuilder.Append(" UPDATE programline SET ");
                SQLBuilder.Append(" PROGRAMLINETYPE = @Type");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" STEPNUMBER = @StepNumber");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SCALEID = @ScaleId");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" DIGITALAGITATORSPEED = @DigitalAgitatorSpeed");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" ANALOGAGITATORSPEED = @AnalogAgitatorSpeed");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" FK_PROGRAMPROCESS_NUMBER = @FK_ProgramProcess_Number");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" ISACTIVE = @IsActive");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SMALLINT1 = @SmallInt1");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SMALLINT2 = @SmallInt2");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SMALLINT3 = @SmallInt3");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SMALLINT4 = @SmallInt4");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SMALLINT5 = @SmallInt5");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SMALLINT6 = @SmallInt6");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SMALLINT7 = @SmallInt7");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SMALLINT8 = @SmallInt8");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SMALLINT9 = @SmallInt9");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SMALLINT10 = @SmallInt10");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SMALLINT11 = @SmallInt11");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SMALLINT12 = @SmallInt12");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SMALLINT13 = @SmallInt13");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SMALLINT14 = @SmallInt14");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SMALLINT15 = @SmallInt15");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SMALLINT16 = @SmallInt16");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SMALLINT17 = @SmallInt17");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SMALLINT18 = @SmallInt18");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" DECIMAL1 = @Decimal1");
                // The row is chosen only by Id; if no row has that Id, executing the command
                // changes zero rows and raises no error.
                SQLBuilder.Append(" WHERE ID = @Id");

                cmd.CommandText = SQLBuilder.ToString();
                // Convert.ToInt16 throws OverflowException for values outside -32768 to 32767, so
                // a property holding 40000 stops the build here and lands in the catch instead of
                // reaching the database.
                cmd.Parameters.Add("@Type", FbDbType.SmallInt).Value = Convert.ToInt16(obj.Type);
                cmd.Parameters.Add("@StepNumber", FbDbType.SmallInt).Value = Convert.ToInt16(obj.StepNumber);
                cmd.Parameters.Add("@ScaleId", FbDbType.SmallInt).Value = Convert.ToInt16(obj.ScaleId);
                cmd.Parameters.Add("@DigitalAgitatorSpeed", FbDbType.SmallInt).Value = Convert.ToInt16(obj.DigitalAgitatorSpeed);
                cmd.Parameters.Add("@AnalogAgitatorSpeed", FbDbType.SmallInt).Value = Convert.ToInt16(obj.AnalogAgitatorSpeed);
                cmd.Parameters.Add("@FK_ProgramProcess_Number", FbDbType.SmallInt).Value = Convert.ToInt16(obj.FK_ProgramProcess_Number);
                cmd.Parameters.Add("@IsActive", FbDbType.SmallInt).Value = Convert.ToInt16(obj.IsActive);
                // The generic SMALLINTn columns are bound as FbDbType.Integer, but each value is
                // still narrowed with Convert.ToInt16 first, so the Int16 range applies to them as
                // well.
                cmd.Parameters.Add("@SmallInt1", FbDbType.Integer).Value = Convert.ToInt16(obj.IntakeInPercentOfDailyQuantity);
                // The slot number is the only link between a property and its column: IntakeNumber
                // lands in SMALLINT2 here, and moving it to another slot writes it to a different
                // column of the same row.
                cmd.Parameters.Add("@SmallInt2", FbDbType.Integer).Value = Convert.ToInt16(obj.IntakeNumber);
                cmd.Parameters.Add("@SmallInt3", FbDbType.Integer).Value = Convert.ToInt16(obj.MaxIntakeAtPen);
                cmd.Parameters.Add("@SmallInt4", FbDbType.Integer).Value = Convert.ToInt16(obj.FirstPenInIntakeCalculation);
                cmd.Parameters.Add("@SmallInt5", FbDbType.Integer).Value = Convert.ToInt16(obj.Mixture);
                cmd.Parameters.Add("@SmallInt6", FbDbType.Integer).Value = Convert.ToInt16(obj.LastPenInIntakeCalcultion);
                cmd.Parameters.Add("@SmallInt7", FbDbType.Integer).Value = Convert.ToInt16(obj.PreparationStart);
                cmd.Parameters.Add("@SmallInt8", FbDbType.Integer).Value = Convert.ToInt16(obj.AddQuantity);
                cmd.Parameters.Add("@SmallInt9", FbDbType.Integer).Value = Convert.ToInt16(obj.IntakeType);
                cmd.Parameters.Add("@SmallInt10", FbDbType.Integer).Value = Convert.ToInt16(obj.OtherScale);
                cmd.Parameters.Add("@SmallInt11", FbDbType.Integer).Value = Convert.ToInt16(obj.ProcessControllerNo);
                cmd.Parameters.Add("@SmallInt12", FbDbType.Integer).Value = Convert.ToInt16(obj.CalculateWithRestQuantity);
                cmd.Parameters.Add("@SmallInt13", FbDbType.Integer).Value = Convert.ToInt16(obj.DecompositionOfRestQuantityTank);
                cmd.Parameters.Add("@SmallInt14", FbDbType.Integer).Value = Convert.ToInt16(obj.DecompositionOfRestQuantityPipes);
                cmd.Parameters.Add("@SmallInt15", FbDbType.Integer).Value = Convert.ToInt16(obj.RegulationOfIntakeQuantity);
                cmd.Parameters.Add("@SmallInt16", FbDbType.Integer).Value = Convert.ToInt16(obj.IntakeMix);
                cmd.Parameters.Add("@SmallInt17", FbDbType.Integer).Value = Convert.ToInt16(obj.IsResidueFree);
                cmd.Parameters.Add("@SmallInt18", FbDbType.Integer).Value = Convert.ToInt16(obj.IntakeComponentGroup);
                // RegulationQuantity is the one non-integer value and is bound as a Double without
                // conversion, so it is not subject to the Int16 narrowing used for the other
                // fields.
                cmd.Parameters.Add("@Decimal1", FbDbType.Double).Value = obj.RegulationQuantity;
                // Id is bound as Integer without narrowing, so ids above 32767 still select the
                // right row.
                cmd.Parameters.Add("@Id", FbDbType.Integer).Value = obj.Id;

                return cmd;
            }
            catch (Exception ex)
            {
                // Only the stack trace is written, not the exception message.
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                throw ex;
            }
        }

        /// <summary>
        /// Writes a mixing program line: the common columns plus three values in SMALLINT1 to
        /// SMALLINT3. Columns not named in the SET list, such as SMALLINT4 onward and DECIMAL1,
        /// keep whatever values the row already holds.
        /// </summary>
        public FbCommand _updateMixing(Mixing obj)
        {
            try
            {
                FbCommand cmd = new FbCommand();
                StringBuilder SQLBuilder = new StringBuilder(4000);

                SQLBuilder.Append(" UPDATE programline SET ");
                SQLBuilder.Append(" PROGRAMLINETYPE = @Type");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" STEPNUMBER = @StepNumber");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SCALEID = @ScaleId");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" DIGITALAGITATORSPEED = @DigitalAgitatorSpeed");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" ANALOGAGITATORSPEED = @AnalogAgitatorSpeed");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" FK_PROGRAMPROCESS_NUMBER = @FK_ProgramProcess_Number");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" ISACTIVE = @IsActive");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SMALLINT1 = @SmallInt1");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SMALLINT2 = @SmallInt2");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SMALLINT3 = @SmallInt3");
                // With no SMALLINT4 to SMALLINT18 in the list, a row previously stored by another
                // line type keeps those old values after this update.
                SQLBuilder.Append(" WHERE ID = @Id");

                cmd.CommandText = SQLBuilder.ToString();
                cmd.Parameters.Add("@Type", FbDbType.SmallInt).Value = Convert.ToInt16(obj.Type);
                cmd.Parameters.Add("@StepNumber", FbDbType.SmallInt).Value = Convert.ToInt16(obj.StepNumber);
                cmd.Parameters.Add("@ScaleId", FbDbType.SmallInt).Value = Convert.ToInt16(obj.ScaleId);
                cmd.Parameters.Add("@DigitalAgitatorSpeed", FbDbType.SmallInt).Value = Convert.ToInt16(obj.DigitalAgitatorSpeed);
                cmd.Parameters.Add("@AnalogAgitatorSpeed", FbDbType.SmallInt).Value = Convert.ToInt16(obj.AnalogAgitatorSpeed);
                cmd.Parameters.Add("@FK_ProgramProcess_Number", FbDbType.SmallInt).Value = Convert.ToInt16(obj.FK_ProgramProcess_Number);
                cmd.Parameters.Add("@IsActive", FbDbType.SmallInt).Value = Convert.ToInt16(obj.IsActive);
                // MixingTime, MixingType and SecondaryScaleId go to slots 1, 2 and 3 in that
                // order; a mixing time of 90 becomes Int16 90, while 70000 would overflow and
                // throw.
                cmd.Parameters.Add("@SmallInt1", FbDbType.Integer).Value = Convert.ToInt16(obj.MixingTime);
                cmd.Parameters.Add("@SmallInt2", FbDbType.Integer).Value = Convert.ToInt16(obj.MixingType);
                cmd.Parameters.Add("@SmallInt3", FbDbType.Integer).Value = Convert.ToInt16(obj.SecondaryScaleId);
                cmd.Parameters.Add("@Id", FbDbType.Integer).Value = obj.Id;

                return cmd;
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                throw ex;
            }
        }

        /// <summary>
        /// Writes only the seven common columns for a reset-start-time line, so every SMALLINTn and
        /// DECIMAL1 value on that row is left unchanged.
        /// </summary>
        public FbCommand _updateResetStarttime(ResetStarttime obj)
        {
            try
            {
                FbCommand cmd = new FbCommand();
                StringBuilder SQLBuilder = new StringBuilder(4000);

                SQLBuilder.Append(" UPDATE programline SET ");
                SQLBuilder.Append(" PROGRAMLINETYPE = @Type");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" STEPNUMBER = @StepNumber");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SCALEID = @ScaleId");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" DIGITALAGITATORSPEED = @DigitalAgitatorSpeed");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" ANALOGAGITATORSPEED = @AnalogAgitatorSpeed");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" FK_PROGRAMPROCESS_NUMBER = @FK_ProgramProcess_Number");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" ISACTIVE = @IsActive");
                // The statement text is the same as the one built for backup/restore and
                // clear-order-queue lines; only the entity type accepted differs.
                SQLBuilder.Append(" WHERE ID = @Id");

                cmd.CommandText = SQLBuilder.ToString();
                cmd.Parameters.Add("@Type", FbDbType.SmallInt).Value = Convert.ToInt16(obj.Type);
                cmd.Parameters.Add("@StepNumber", FbDbType.SmallInt).Value = Convert.ToInt16(obj.StepNumber);
                cmd.Parameters.Add("@ScaleId", FbDbType.SmallInt).Value = Convert.ToInt16(obj.ScaleId);
                cmd.Parameters.Add("@DigitalAgitatorSpeed", FbDbType.SmallInt).Value = Convert.ToInt16(obj.DigitalAgitatorSpeed);
                cmd.Parameters.Add("@AnalogAgitatorSpeed", FbDbType.SmallInt).Value = Convert.ToInt16(obj.AnalogAgitatorSpeed);
                cmd.Parameters.Add("@FK_ProgramProcess_Number", FbDbType.SmallInt).Value = Convert.ToInt16(obj.FK_ProgramProcess_Number);
                cmd.Parameters.Add("@IsActive", FbDbType.SmallInt).Value = Convert.ToInt16(obj.IsActive);
                // Id is the last parameter added, but binding is by name, so the order of
                // Parameters.Add calls does not have to follow the order of the placeholders.
                cmd.Parameters.Add("@Id", FbDbType.Integer).Value = obj.Id;

                return cmd;
            }
            catch (Exception ex)
            {
                // The same log-and-rethrow pattern as the other programline methods.
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                throw ex;
            }
        }

        /// <summary>
        /// Writes the common columns for a database backup/restore line; it carries no
        /// type-specific values, so the generic columns are not touched.
        /// </summary>
        public FbCommand _updateDatabaseBackupRestore(DatabaseBackupRestore obj)
        {
            try
            {
                FbCommand cmd = new FbCommand();
                StringBuilder SQLBuilder = new StringBuilder(4000);

                SQLBuilder.Append(" UPDATE programline SET ");
                SQLBuilder.Append(" PROGRAMLINETYPE = @Type");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" STEPNUMBER = @StepNumber");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SCALEID = @ScaleId");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" DIGITALAGITATORSPEED = @DigitalAgitatorSpeed");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" ANALOGAGITATORSPEED = @AnalogAgitatorSpeed");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" FK_PROGRAMPROCESS_NUMBER = @FK_ProgramProcess_Number");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" ISACTIVE = @IsActive");
                SQLBuilder.Append(" WHERE ID = @Id");

                // Each Convert.ToInt16 call can throw for an out-of-range value before the command
                // is returned, so a partly built command is never handed back.
                cmd.CommandText = SQLBuilder.ToString();
                cmd.Parameters.Add("@Type", FbDbType.SmallInt).Value = Convert.ToInt16(obj.Type);
                cmd.Parameters.Add("@StepNumber", FbDbType.SmallInt).Value = Convert.ToInt16(obj.StepNumber);
                cmd.Parameters.Add("@ScaleId", FbDbType.SmallInt).Value = Convert.ToInt16(obj.ScaleId);
                cmd.Parameters.Add("@DigitalAgitatorSpeed", FbDbType.SmallInt).Value = Convert.ToInt16(obj.DigitalAgitatorSpeed);
                cmd.Parameters.Add("@AnalogAgitatorSpeed", FbDbType.SmallInt).Value = Convert.ToInt16(obj.AnalogAgitatorSpeed);
                cmd.Parameters.Add("@FK_ProgramProcess_Number", FbDbType.SmallInt).Value = Convert.ToInt16(obj.FK_ProgramProcess_Number);
                cmd.Parameters.Add("@IsActive", FbDbType.SmallInt).Value = Convert.ToInt16(obj.IsActive);
                cmd.Parameters.Add("@Id", FbDbType.Integer).Value = obj.Id;

                return cmd;
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                throw ex;
            }
        }

        /// <summary>
        /// Writes the common columns for a clear-order-queue line, identical in SQL and parameters
        /// to the reset and backup/restore versions.
        /// </summary>
        public FbCommand _updateClearOrderQueue(ClearOrderQueue obj)
        {
            try
            {
                FbCommand cmd = new FbCommand();
                StringBuilder SQLBuilder = new StringBuilder(4000);

                SQLBuilder.Append(" UPDATE programline SET ");
                SQLBuilder.Append(" PROGRAMLINETYPE = @Type");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" STEPNUMBER = @StepNumber");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SCALEID = @ScaleId");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" DIGITALAGITATORSPEED = @DigitalAgitatorSpeed");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" ANALOGAGITATORSPEED = @AnalogAgitatorSpeed");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" FK_PROGRAMPROCESS_NUMBER = @FK_ProgramProcess_Number");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" ISACTIVE = @IsActive");
                SQLBuilder.Append(" WHERE ID = @Id");

                cmd.CommandText = SQLBuilder.ToString();
                // Type is stored as a SmallInt, so whatever obj.Type holds must convert to a
                // 16-bit integer.
                cmd.Parameters.Add("@Type", FbDbType.SmallInt).Value = Convert.ToInt16(obj.Type);
                cmd.Parameters.Add("@StepNumber", FbDbType.SmallInt).Value = Convert.ToInt16(obj.StepNumber);
                cmd.Parameters.Add("@ScaleId", FbDbType.SmallInt).Value = Convert.ToInt16(obj.ScaleId);
                cmd.Parameters.Add("@DigitalAgitatorSpeed", FbDbType.SmallInt).Value = Convert.ToInt16(obj.DigitalAgitatorSpeed);
                cmd.Parameters.Add("@AnalogAgitatorSpeed", FbDbType.SmallInt).Value = Convert.ToInt16(obj.AnalogAgitatorSpeed);
                cmd.Parameters.Add("@FK_ProgramProcess_Number", FbDbType.SmallInt).Value = Convert.ToInt16(obj.FK_ProgramProcess_Number);
                cmd.Parameters.Add("@IsActive", FbDbType.SmallInt).Value = Convert.ToInt16(obj.IsActive);
                cmd.Parameters.Add("@Id", FbDbType.Integer).Value = obj.Id;

                return cmd;
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                throw ex;
            }
        }

        /// <summary>
        /// Writes a pause line: type, step, scale, process number, active flag and the pause length
        /// in SMALLINT1. It omits both agitator speed columns, so they keep their existing values
        /// on the row.
        /// </summary>
        public FbCommand _updatePause(Pause obj)
        {
            try
            {
                FbCommand cmd = new FbCommand();
                StringBuilder SQLBuilder = new StringBuilder(4000);

                SQLBuilder.Append(" UPDATE programline SET ");
                SQLBuilder.Append(" PROGRAMLINETYPE = @Type");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" STEPNUMBER = @StepNumber");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SCALEID = @ScaleId");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" FK_PROGRAMPROCESS_NUMBER = @FK_ProgramProcess_Number");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" ISACTIVE = @IsActive");
                SQLBuilder.Append(" , ");
                SQLBuilder.Append(" SMALLINT1 = @SmallInt1");
                // SMALLINT2 onward are not listed, so a pause update leaves them as they were.
                SQLBuilder.Append(" WHERE ID = @Id");

                cmd.CommandText = SQLBuilder.ToString();
                cmd.Parameters.Add("@Type", FbDbType.SmallInt).Value = Convert.ToInt16(obj.Type);
                cmd.Parameters.Add("@StepNumber", FbDbType.SmallInt).Value = Convert.ToInt16(obj.StepNumber);
                cmd.Parameters.Add("@ScaleId", FbDbType.SmallInt).Value = Convert.ToInt16(obj.ScaleId);
                cmd.Parameters.Add("@FK_ProgramProcess_Number", FbDbType.SmallInt).Value = Convert.ToInt16(obj.FK_ProgramProcess_Number);
                cmd.Parameters.Add("@IsActive", FbDbType.SmallInt).Value = Convert.ToInt16(obj.IsActive);
                // PauseTimeInMinutes is narrowed to Int16, so the longest pause that passes is
                // 32767 minutes; a value of 40000 throws OverflowException and is logged and
                // rethrown.
                cmd.Parameters.Add("@SmallInt1", FbDbType.Integer).Value = Convert.ToInt16(obj.PauseTimeInMinutes);
                cmd.Parameters.Add("@Id", FbDbType.Integer).Value = obj.Id;

                return cmd;
            }
            catch (Exception ex)
            {
                // Logs the stack trace and rethrows, so a caller sees the same exception type as
                // any other build failure in this class.
                LogToFile.Instance.logALineToFile(ex.StackTrace, true);
                throw ex;
            }
        }
    }
}
