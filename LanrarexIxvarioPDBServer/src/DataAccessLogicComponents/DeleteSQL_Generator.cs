/*
 * Builds parameterized Firebird DELETE commands, one method per table or cleanup job. Each returns
 * an FbCommand with only CommandText and parameters filled in, so the caller must attach a
 * connection (and a transaction if it wants one), execute the command and dispose of it. One
 * shared instance is reached through Instance, and the class keeps no other state, so the methods
 * can be called in any order. Row deletes bind key values taken from an entity or from raw ids.
 * The cleanup methods delete rows older than a cutoff bound as DateTime ticks, and most of them
 * get that cutoff from setFiveDaysAgo. Every method with a try/catch writes the exception's stack
 * trace to the log file and rethrows it.
 */
using System;
using System.Text;
using FirebirdSql.Data.FirebirdClient;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents
{
    /// <summary>
    /// This class generates the "Delete" SQL.
    /// </summary>
    public class DeleteSQL_Generator
    {
        /// <summary>
        /// Holds the single shared instance. It is created lazily by the Instance getter and never
        /// replaced after that.
        /// </summary>
        private static DeleteSQL_Generator instance;     //singleton implimentation for this class.

        /// <summary>
        /// Returns the shared generator. It is created on first access; the private constructor
        /// below stops any other code from making a second one.
        /// </summary>
        public static DeleteSQL_Generator Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DeleteSQL_Generator();
                }

                return instance;
            }
        }

        // This class is singleton.
        private DeleteSQL_Generator()
        {
        }

        /// <summary>
        /// Deletes the row that matches both the process number and the step number taken from the
        /// entity. Both parts of the key are needed, so a step number alone never matches across
        /// processes.
        /// </summary>
        public FbCommand _deletePersistentParallelOutActivated(PersistentParallelOutActivated persistentParallelOutActivated)
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                // Each fragment starts with a space so that the joined text keeps its tokens
                // apart, for example "WHERE " followed by " PROGRAMPROCESSNUMBER".
                sqlQuery.Append(" DELETE FROM persistentparalleloutactivated WHERE ");
                sqlQuery.Append(" PROGRAMPROCESSNUMBER = @ProgramProcessNumber");
                sqlQuery.Append(" AND ");
                sqlQuery.Append(" STEPNUMBER = @StepNumber");

                sqlCommand.CommandText = sqlQuery.ToString();

                // The values are bound as Integer parameters rather than written into the text.
                // The names here must match the @ placeholders in the query exactly, or execution
                // fails.
                sqlCommand.Parameters.Add("@ProgramProcessNumber", FbDbType.Integer).Value = persistentParallelOutActivated.ProgramProcessNumber;
                sqlCommand.Parameters.Add("@StepNumber", FbDbType.Integer).Value = persistentParallelOutActivated.StepNumber;
                return sqlCommand;
            }
            catch (Exception exception)
            {
                // Logs the stack trace to file before rethrowing, so the failure is both recorded
                // and still seen by the caller.
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw exception;
            }
        }
        /// <summary>
        /// Has no WHERE clause, so executing it removes every row in the table. An empty table just
        /// leads to zero affected rows.
        /// </summary>
        public FbCommand _deleteAllPersistentParallelOutActivated()
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM persistentparalleloutactivated ");

                sqlCommand.CommandText = sqlQuery.ToString();
                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw exception;
            }
        }
        /// <summary>
        /// Deletes one soft alarm by its Id. If no row has that Id, the statement affects zero rows
        /// and raises no error.
        /// </summary>
        public FbCommand _deleteSoftAlarm(SoftAlarm softAlarm)
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM softalarm WHERE ");
                sqlQuery.Append(" ID = @Id");

                sqlCommand.CommandText = sqlQuery.ToString();

                sqlCommand.Parameters.Add("@Id", FbDbType.Integer).Value = softAlarm.Id;
                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw exception;
            }
        }
        /// <summary>
        /// Deletes one background refill parameter row by its Id.
        /// </summary>
        public FbCommand _deleteBackGroundRefillParams(BackgroundRefillParams backGroundRefillParams)
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM backgroundrefillparams WHERE ");
                sqlQuery.Append(" ID = @Id");

                sqlCommand.CommandText = sqlQuery.ToString();

                sqlCommand.Parameters.Add("@Id", FbDbType.Integer).Value = backGroundRefillParams.Id;
                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw exception;
            }
        }
        /// <summary>
        /// Deletes one IO module row by its Id.
        /// </summary>
        public FbCommand _deleteIOModule(IOModule iOModule)
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM iomodule WHERE ");
                sqlQuery.Append(" ID = @Id");

                sqlCommand.CommandText = sqlQuery.ToString();

                sqlCommand.Parameters.Add("@Id", FbDbType.Integer).Value = iOModule.Id;
                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw exception;
            }
        }
        /// <summary>
        /// Unlike most deletes here, this one keys on the TID column and binds the entity's Tid
        /// value.
        /// </summary>
        public FbCommand _deletePhysicIO(PhysicIO physicIO)
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM physicio WHERE ");
                sqlQuery.Append(" TID = @Tid");

                sqlCommand.CommandText = sqlQuery.ToString();

                sqlCommand.Parameters.Add("@Tid", FbDbType.Integer).Value = physicIO.Tid;
                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw exception;
            }
        }
        /// <summary>
        /// Deletes one row by Id from batchconsistof.
        /// </summary>
        public FbCommand _deleteBatchConsistOf(BatchConsistOf batchConsistOf)
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM batchconsistof WHERE ");
                sqlQuery.Append(" ID = @Id");

                sqlCommand.CommandText = sqlQuery.ToString();

                // Binds the Id as BigInt, a 64-bit value, where the other id deletes use Integer.
                sqlCommand.Parameters.Add("@Id", FbDbType.BigInt).Value = batchConsistOf.Id;
                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw exception;
            }
        }
        /// <summary>
        /// Uses the same BatchConsistOf entity and Id as the method above, but the statement
        /// targets the tempbatchconsistof table.
        /// </summary>
        public FbCommand _deleteTempBatchConsistOf(BatchConsistOf batchConsistOf)
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM tempbatchconsistof WHERE ");
                sqlQuery.Append(" ID = @Id");

                sqlCommand.CommandText = sqlQuery.ToString();

                sqlCommand.Parameters.Add("@Id", FbDbType.BigInt).Value = batchConsistOf.Id;
                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw exception;
            }
        }
        /// <summary>
        /// Deletes log events whose datotid is earlier than the cutoff returned by setFiveDaysAgo.
        /// </summary>
        public FbCommand _cleanupLogEvents()
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM logevent WHERE datotid < ");
                sqlQuery.Append(" @FiveDaysAgo");

                sqlCommand.CommandText = sqlQuery.ToString();

                DateTime fiveDaysAgo = setFiveDaysAgo();
                // The column is compared against DateTime ticks, a 64-bit count, which is why the
                // parameter type is BigInt and not a date type.
                sqlCommand.Parameters.Add("@FiveDaysAgo", FbDbType.BigInt).Value = fiveDaysAgo.Ticks;

                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw exception;
            }
        }
        /// <summary>
        /// Deletes scale values whose measuretime is older than the shared cutoff.
        /// </summary>
        public FbCommand _cleanupScaleValues()
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM scalevalues WHERE measuretime < ");
                sqlQuery.Append(" @FiveDaysAgo");

                sqlCommand.CommandText = sqlQuery.ToString();

                DateTime fiveDaysAgo = setFiveDaysAgo();
                sqlCommand.Parameters.Add("@FiveDaysAgo", FbDbType.BigInt).Value = fiveDaysAgo.Ticks;

                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw exception;
            }
        }
        /// <summary>
        /// Deletes section values whose measuretime is older than the shared cutoff.
        /// </summary>
        public FbCommand _cleanupSectionValues()
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM sectionvalues WHERE measuretime < ");
                sqlQuery.Append(" @FiveDaysAgo");

                sqlCommand.CommandText = sqlQuery.ToString();

                DateTime fiveDaysAgo = setFiveDaysAgo();
                sqlCommand.Parameters.Add("@FiveDaysAgo", FbDbType.BigInt).Value = fiveDaysAgo.Ticks;

                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw exception;
            }
        }
        /// <summary>
        /// Keys on stoptime, so the age of a process log entry is judged by when it stopped.
        /// </summary>
        public FbCommand _cleanupLogProgramProcess()
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM logprogramprocess WHERE stoptime < ");
                sqlQuery.Append(" @FiveDaysAgo");

                sqlCommand.CommandText = sqlQuery.ToString();

                DateTime fiveDaysAgo = setFiveDaysAgo();
                sqlCommand.Parameters.Add("@FiveDaysAgo", FbDbType.BigInt).Value = fiveDaysAgo.Ticks;

                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw exception;
            }
        }
        /// <summary>
        /// Deletes order log rows older than the cutoff, but only those whose STATUS is DONE or
        /// CANCELED. Rows in any other status stay no matter how old they are.
        /// </summary>
        public FbCommand _cleanupLogOrder()
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM logorder WHERE datotid < ");
                sqlQuery.Append(" @FiveDaysAgo ");
                sqlQuery.Append(" AND ");
                // The parentheses group the two STATUS tests so that the AND with the date test
                // applies to both. Without them, canceled orders of any age would match.
                sqlQuery.Append(" ( ");
                sqlQuery.Append(" STATUS = @Done ");
                sqlQuery.Append(" OR ");
                sqlQuery.Append(" STATUS = @Canceled ");
                sqlQuery.Append(" ) ");
                sqlCommand.CommandText = sqlQuery.ToString();

                DateTime fiveDaysAgo = setFiveDaysAgo();
                // On a feed mill plant the cutoff moves five more days back. For example, a cutoff
                // at four days before today becomes nine days before today, so order logs are kept
                // longer there.
                if (ProcessControllerHolder.Instance.ThisMachine.PlantType == PLANT_TYPE.FEEDMILLPLANT)
                {
                    fiveDaysAgo = fiveDaysAgo.AddDays(-5);
                }
                sqlCommand.Parameters.Add("@FiveDaysAgo", FbDbType.BigInt).Value = fiveDaysAgo.Ticks;
                // The enum members are turned into their integer values with Convert.ToInt32 so
                // that they can be compared with the integer STATUS column.
                sqlCommand.Parameters.Add("@Done", FbDbType.Integer).Value = Convert.ToInt32(LOG_ORDER_STATUS.DONE);
                sqlCommand.Parameters.Add("@Canceled", FbDbType.Integer).Value = Convert.ToInt32(LOG_ORDER_STATUS.CANCELED);

                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw exception;
            }
        }
        /// <summary>
        /// Deletes on/off log rows by logtime.
        /// </summary>
        public FbCommand _cleanupLogOnOff()
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM logonoff WHERE logtime < ");
                sqlQuery.Append(" @FiveDaysAgo");

                sqlCommand.CommandText = sqlQuery.ToString();

                // Builds the cutoff directly as today's midnight minus four days, so the stored
                // cancel-time setting that setFiveDaysAgo reads has no effect on this table.
                DateTime fiveDaysAgo = DateTime.Today.AddDays(-4);
                sqlCommand.Parameters.Add("@FiveDaysAgo", FbDbType.BigInt).Value = fiveDaysAgo.Ticks;

                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw exception;
            }
        }
        /// <summary>
        /// Deletes pen log rows whose timestamp_datetime is older than the shared cutoff.
        /// </summary>
        public FbCommand _cleanupPenLogs()
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM penlog WHERE timestamp_datetime < ");
                sqlQuery.Append(" @FiveDaysAgo");

                sqlCommand.CommandText = sqlQuery.ToString();

                DateTime fiveDaysAgo = setFiveDaysAgo();
                sqlCommand.Parameters.Add("@FiveDaysAgo", FbDbType.BigInt).Value = fiveDaysAgo.Ticks;

                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw exception;
            }
        }
        /// <summary>
        /// Deletes sections older than the cutoff by retdatotid, but only those with recstatus
        /// equal to 1.
        /// </summary>
        public FbCommand _cleanupMoreThanFiveDaysOldSections()
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM section WHERE retdatotid < ");
                sqlQuery.Append(" @FiveDaysAgo");
                sqlQuery.Append(" AND recstatus = 1 ");

                sqlCommand.CommandText = sqlQuery.ToString();

                DateTime fiveDaysAgo = setFiveDaysAgo();
                sqlCommand.Parameters.Add("@FiveDaysAgo", FbDbType.BigInt).Value = fiveDaysAgo.Ticks;

                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw exception;
            }
        }
        /// <summary>
        /// Same rule as for sections: pens older than the cutoff with recstatus 1.
        /// </summary>
        public FbCommand _cleanupMoreThanFiveDaysOldPens()
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM pen WHERE retdatotid < ");
                sqlQuery.Append(" @FiveDaysAgo");
                sqlQuery.Append(" AND recstatus = 1 ");

                sqlCommand.CommandText = sqlQuery.ToString();

                DateTime fiveDaysAgo = setFiveDaysAgo();
                sqlCommand.Parameters.Add("@FiveDaysAgo", FbDbType.BigInt).Value = fiveDaysAgo.Ticks;

                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw exception;
            }
        }
        /// <summary>
        /// For sows, rows with recstatus 1 or 2 are removed. The parentheses keep both status tests
        /// under the date condition.
        /// </summary>
        public FbCommand _cleanupMoreThanFiveDaysOldSows()
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM sow WHERE retdatotid < ");
                sqlQuery.Append(" @FiveDaysAgo");
                sqlQuery.Append(" AND ( recstatus = 1 ");
                sqlQuery.Append(" OR recstatus = 2 ) ");

                sqlCommand.CommandText = sqlQuery.ToString();

                DateTime fiveDaysAgo = setFiveDaysAgo();
                sqlCommand.Parameters.Add("@FiveDaysAgo", FbDbType.BigInt).Value = fiveDaysAgo.Ticks;

                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw exception;
            }
        }
        /// <summary>
        /// Deletes transfer ids by time_stamp and, like _cleanupLogOnOff, uses a fixed cutoff of
        /// four days before today's midnight without reading the cancel-time setting.
        /// </summary>
        public FbCommand _cleanupTransferId()
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM transferid WHERE time_stamp < ");
                sqlQuery.Append(" @FiveDaysAgo");

                sqlCommand.CommandText = sqlQuery.ToString();

                DateTime fiveDaysAgo = DateTime.Today.AddDays(-4);
                sqlCommand.Parameters.Add("@FiveDaysAgo", FbDbType.BigInt).Value = fiveDaysAgo.Ticks;

                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw exception;
            }

        }
        /// <summary>
        /// Chooses the delete rule from the enum. IF_PENBATCH removes old rows with fk_ifpen_id
        /// above 0. ERROR removes old rows with fk_tobatch_id equal to 0 and the AT_DESTINATION
        /// status. For any other value no text is appended, so CommandText stays empty.
        /// </summary>
        public FbCommand _cleanupLogBatch(CLEANUP_LOGBATCH enumValue)
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                // The two tests are independent ifs, but one enum value can match only one of
                // them, so at most one statement is written.
                if (enumValue == CLEANUP_LOGBATCH.IF_PENBATCH)
                {
                    sqlQuery.Append(" DELETE FROM logbatch WHERE datotid < ");
                    sqlQuery.Append(" @FiveDaysAgo");
                    sqlQuery.Append(" AND fk_ifpen_id > 0 ");

                }
                if (enumValue == CLEANUP_LOGBATCH.ERROR)
                {
                    sqlQuery.Append(" DELETE FROM logbatch WHERE datotid < ");
                    sqlQuery.Append(" @FiveDaysAgo");
                    sqlQuery.Append(" AND fk_tobatch_id = 0 AND ");
                    sqlQuery.Append(" STATUS = @Status");
                }
                sqlCommand.CommandText = sqlQuery.ToString();

                DateTime fiveDaysAgo = setFiveDaysAgo();
                // @FiveDaysAgo is added for every enum value, since both statements use it.
                sqlCommand.Parameters.Add("@FiveDaysAgo", FbDbType.BigInt).Value = fiveDaysAgo.Ticks;

                // @Status is added only in the ERROR case, because only that statement contains
                // the placeholder. The two tests have to be kept in step.
                if (enumValue == CLEANUP_LOGBATCH.ERROR)
                {
                    sqlCommand.Parameters.Add("@Status", FbDbType.Integer).Value = Convert.ToInt32(LOG_BATCH_STATUS.AT_DESTINATION);
                }

                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw exception;
            }

        }
        public FbCommand _cleanupBatch_BatchConsistOf_LogBatch()
        {
            return new FbCommand();
        }


        /// <summary>
        /// Works out the cleanup cutoff. It starts at today's midnight minus four days. If the
        /// CLEANUPJOBISCANCELED setting holds a positive tick value, the cutoff can move back to
        /// that moment, but never further back than thirty days before today. It has no try/catch
        /// of its own; the cleanup methods call it inside their try blocks, so their catch logs any
        /// failure.
        /// </summary>
        public DateTime setFiveDaysAgo()
        {
            FarmList farm = FarmListHolder.Instance.ThisFarm;
            DateTime fiveDaysAgo = DateTime.Today;
            // Using Today rather than Now makes the base cutoff fall at midnight. Runs later on
            // the same day therefore produce the same value.
            fiveDaysAgo = fiveDaysAgo.AddDays(-4);

            // How late cleanup job has been cancelled by the user.
            if (((SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.CLEANUPJOBISCANCELED).EntityObject).LongValue > 0)
            {
                // The setting is read as raw ticks added to DateTime's zero value. This is the
                // same scale as the .Ticks values bound as parameters, so the result can be
                // compared directly with stored columns.
                DateTime dt1 = new DateTime();
                long value = ((SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.CLEANUPJOBISCANCELED).EntityObject).LongValue;
                dt1 = dt1.AddTicks(value);
                // Dates only are compared here. With today as day D, a stored value on D-2 leaves
                // the cutoff at D-4. A stored value on D-10 moves the cutoff back to D-10,
                // including its time of day.
                if (fiveDaysAgo.Date.CompareTo(dt1.Date) > 0)
                {
                    fiveDaysAgo = dt1;
                }
                // Sets the lower limit at thirty days before today. A stored value on D-40 makes
                // the cutoff D-30 at midnight, which overrides the assignment above.
                DateTime d = DateTime.Today.AddDays(-30);
                if (dt1.Date.CompareTo(d.Date) < 0)
                {
                    fiveDaysAgo = d;      // We cannot run cleanup job without having minimum amount of information
                }
            }

            // When the setting is zero or negative, none of the adjustments run and the plain
            // four-day cutoff is returned.
            return fiveDaysAgo;
        }
        /// <summary>
        /// to delete CommandProcess from the DB
        /// </summary>
        /// <param name="commandProcess"></param>
        /// <returns></returns>
        public FbCommand deleteCommandProcess(CommandProcess commandProcess)
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM commandprocess WHERE ");
                sqlQuery.Append(" COMMANDPROCESSID = @CommandProcessId");

                sqlCommand.CommandText = sqlQuery.ToString();

                sqlCommand.Parameters.Add("@CommandProcessId", FbDbType.Integer).Value = commandProcess.CommandProcessId;
                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw exception;
            }
        }
        /// <summary>
        /// to delete command step from the DB
        /// </summary>
        /// <param name="commandStep"></param>
        /// <returns></returns>
        public FbCommand deleteCommandStep(CommandStep commandStep)
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM commandstep WHERE ");
                sqlQuery.Append(" COMMANDPROCESSID = @CommandProcessId AND COMMANDSTEPNO = @CommandStepNo");

                sqlCommand.CommandText = sqlQuery.ToString();

                sqlCommand.Parameters.Add("@CommandProcessId", FbDbType.Integer).Value = commandStep.CommandProcessId;
                sqlCommand.Parameters.Add("@CommandStepNo", FbDbType.Integer).Value = commandStep.CommandStepNo;
                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                // A bare throw rethrows the caught exception after logging, with its original
                // stack trace kept.
                throw;
            }
        }
        /// <summary>
        /// to delete DeliveryEquipment from the DB
        /// </summary>
        /// <param name="logicId"></param>
        /// <param name="receiverId"></param>
        /// <returns></returns>
        public FbCommand deleteDeliveryEquipment(int logicId, int receiverId)
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM deliveryequipment WHERE ");
                sqlQuery.Append(" LOGICID = @LogicId AND RECEIVERID = @ReceiverId");

                sqlCommand.CommandText = sqlQuery.ToString();

                sqlCommand.Parameters.Add("@LogicId", FbDbType.Integer).Value = logicId;
                sqlCommand.Parameters.Add("@ReceiverId", FbDbType.Integer).Value = receiverId;

                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw;
            }
        }
        /// <summary>
        /// to delete all records from the DeliveryEquipment table
        /// </summary>
        /// <returns></returns>
        public FbCommand deleteAllDeliveryEquipment()
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM deliveryequipment");

                sqlCommand.CommandText = sqlQuery.ToString();

                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw;
            }
        }
        /// <summary>
        /// to delete ActiveDelivery from the DB
        /// </summary>
        /// <param name="receiverId"></param>
        /// <returns></returns>
        public FbCommand deleteActiveDelivery(int receiverId)
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM activedelivery WHERE ");
                sqlQuery.Append(" RECEIVERID = @ReceiverId");

                sqlCommand.CommandText = sqlQuery.ToString();

                sqlCommand.Parameters.Add("@ReceiverId", FbDbType.Integer).Value = receiverId;

                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw;
            }
        }
        /// <summary>
        /// to delete all records from the ActiveDelivery table
        /// </summary>
        /// <returns></returns>
        public FbCommand deleteAllActiveDelivery()
        {
            try
            {
                FbCommand sqlCommand = new FbCommand();

                StringBuilder sqlQuery = new StringBuilder(4000);
                sqlQuery.Append(" DELETE FROM activedelivery ");

                sqlCommand.CommandText = sqlQuery.ToString();

                return sqlCommand;
            }
            catch (Exception exception)
            {
                LogToFile.Instance.logALineToFile(exception.StackTrace, true);
                throw;
            }
        }
    }
}
