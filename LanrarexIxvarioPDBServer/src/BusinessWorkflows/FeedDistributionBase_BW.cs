/*
 * Gives the feed distribution lines shared helpers that turn their steps into IO messages,
 * database saves, log events and alarms. IO steps that go through executeIOMsg check
 * ShouldBeRunning first, so a stop surfaces as StopProgramLineException at the next send or while
 * waitForFlag polls. startFlagTimer runs a handler once after a delay, and waitForFlag polls a
 * bool until it is true. Failed saves become DatabaseErrorException, and a failed log-event insert
 * also raises a database hard alarm for LineScaleId. setThresholdToScale subscribes the line
 * itself as an IIOMessageObserver, so a derived class that does not implement that interface fails
 * there with InvalidCastException.
 */
using System;
using System.Collections;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// What the two feed distribution lines, ResidueFreeFeeding_BW and UniversalDistribution_BW,
    /// call alike: GUI messages, the saves, hard alarms, IO messages that a stop cuts off, flag
    /// timers, the scale threshold and the pen lookups.
    /// </summary>
    public abstract class FeedDistributionBase_BW
    {
        /// <summary>False once the line is stopped.</summary>
        protected abstract bool ShouldBeRunning { get; }

        /// <summary>The scale and the mix of the running line, for its log events.</summary>
        protected abstract int LineScaleId { get; }

        protected abstract int LineMixId { get; }

        protected void informGui(OperationMessage operationMessage)
        {
            // A null message is skipped, so a caller can pass an optional status straight through
            // without checking it.
            if (operationMessage != null)
                ClientServiceAgent.Instance.programLineStatus(operationMessage);
        }

        protected void savePersistentProgramLineStateToDatabase(PersistentProgramLineState persistentProgramLineState)
        {
            // The holder's failed Result becomes an exception, so a failed save ends the calling
            // sequence unless the caller catches DatabaseErrorException.
            if (!PersistentProgramLineStateHolder.Instance.updatePersistentProgramLineState(persistentProgramLineState).Succeed)
                throw new DatabaseErrorException("Update persistentProgramLineState failed");
        }

        protected void saveLogEventToDatabase(LogEvent logEvent)
        {
            if (!LogEventHolder.Instance.insertLogEventDB(logEvent).Succeed)
            {
                // The hard alarm goes out before the throw and carries the line's scale, with int1
                // and int2 both zero.
                createHardAlarm(HARD_ALARM_TYPE.HARD_ALARM_TYPE_DATABASE_ERROR, HARD_ALARM_DESCRIPTION.DATABASE_ERROR, LineScaleId, 0, 0);
                throw new DatabaseErrorException("insertLogEventDB failed");
            }
        }

        protected void savePenCloneToDataBase(Pen pen)
        {
            // updatePenWithOutLog reports failure as false, not as a Result; that is turned into
            // the same DatabaseErrorException.
            if (!PenHolder.Instance.updatePenWithOutLog(pen))
                throw new DatabaseErrorException("updatePen failed for pen " + pen.Id);
        }

        /// <summary>
        /// A stop cuts a sequence off before its next IO message.
        /// </summary>
        protected void executeIOMsg(IOMsg msg)
        {
            // Checked before every send, so once the line is stopped no further IO message leaves
            // through this helper; the exception unwinds the caller's sequence.
            if (!ShouldBeRunning)
                throw new StopProgramLineException("ShouldBeRunning == false");
            if (!ExecuteIOMsg.Instance.executeIOMsg(msg))
            {
                // A failed send throws only in OP_FORCE mode; in any other operation mode the
                // failure is ignored and the sequence goes on.
                if (OperationModeHandler.Instance.OperationMode == OperationMode.OP_FORCE)
                    throw new ExecuteIOMsgFailedExeception("executeIOMsg failed");
            }
        }

        protected void createHardAlarm(HARD_ALARM_TYPE alarmType, HARD_ALARM_DESCRIPTION alarmDescription, int scaleId, int int1, int int2)
        {
            // Both the program clock time and the wall clock time are stored, and each alarm gets
            // a fresh id from UniqueIdCreater.
            AlarmController.Instance.systemHardAlarm(new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), alarmType, alarmDescription,
                scaleId, HARD_ALARM_STATUS.NEW, ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, int1, int2, 0, 0, 0, 0));
        }

        protected void createHardAlarm(HARD_ALARM_TYPE alarmType, HARD_ALARM_DESCRIPTION alarmDescription, int scaleId, int int1,
            HARD_ALARM_DESCRIPTION_ENUM enum1)
        {
            // Built like the overload above with int2 zero; the description enum is set on Enum1
            // after construction because the constructor takes no such value.
            HardAlarm hardAlarm = new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), alarmType, alarmDescription,
                scaleId, HARD_ALARM_STATUS.NEW, ProgramClock.Instance.getTime(), Clock.Instance.getTime(), 0, int1, 0, 0, 0, 0, 0);
            hardAlarm.Enum1 = enum1;
            AlarmController.Instance.systemHardAlarm(hardAlarm);
        }

        protected Pipe getPipeToPen(Pen pen)
        {
            // The pipe is located by the pen id; a failure throws GetObjectFailedException rather
            // than returning null.
            Result result = PipeHolder.Instance.locatePipe(pen.Id);
            if (!result.Succeed)
                throw new GetObjectFailedException("locatePipe for pen " + pen.Id + " failed");
            return (Pipe)result.EntityObject;
        }

        protected double calculationPen100ProcentDistibutionAmountInKg(Pen pen)
        {
            return MixFunctions.Instance.calcPenAmountInKg(pen, 0, pen.Mixture);
        }

        /// <summary>
        /// The scale raises eventId when its content passes thresholdInKg; the line's
        /// eventOnCANSucceeded receives it.
        /// </summary>
        protected void setThresholdToScale(Scale scale, double thresholdInKg, int eventId)
        {
            // Subscribing before the threshold message is sent means a threshold event raised
            // right after the send finds the line already listening.
            IOMessageHandler.Instance.subscribeEvent((IIOMessageObserver)this, eventId);
            IOMsg msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            msg.addDataMessage(MixFunctions.Instance.createScaleThresholdMessage(scale, thresholdInKg, eventId));
            // The threshold message is subject to the stop check and the OP_FORCE rule of
            // executeIOMsg.
            executeIOMsg(msg);
        }

        /// <summary>
        /// An IO data message setting the valve output logicId to value, tagged with eventId.
        /// </summary>
        protected IODataMessage createValveDataMessage(int logicId, IO_VALUE value, int eventId)
        {
            IODataMessage data = new IODataMessage();
            data.IoMessageType = IO_MESSAGE_TYPE.IO_DATA_MESSAGE;
            data.LogicalId = logicId;
            // getPhysicalId's result replaces data, so the value and event id are set on the
            // message it returns.
            data = LogicalToPhysicalHolder.Instance.getPhysicalId(data);
            data.TheValue = (int)value;
            data.EventID = eventId;
            return data;
        }

        /// <summary>
        /// The lists are kept in feeding order: without a pen the first entry, else the entry after
        /// that pen's; null at the end.
        /// </summary>
        protected FeedingPenData getNextFeedingPenData(ArrayList feedingPenDataAL, Pen currentPen)
        {
            if (feedingPenDataAL == null || feedingPenDataAL.Count == 0)
                return null;
            if (currentPen == null)
                return (FeedingPenData)feedingPenDataAL[0];
            // The loop stops one entry short of the end, so when the current pen is last, or not
            // in the list at all, the method returns null. Example: pens 5, 7, 9 with current pen
            // 7 gives 9; current pen 9 gives null.
            for (int i = 0; i < feedingPenDataAL.Count - 1; i++)
            {
                if (((FeedingPenData)feedingPenDataAL[i]).Pen.Id == currentPen.Id)
                    return (FeedingPenData)feedingPenDataAL[i + 1];
            }
            return null;
        }

        protected System.Timers.Timer startFlagTimer(double seconds, System.Timers.ElapsedEventHandler handler)
        {
            // The interval is in milliseconds and kept at least 1 because a Timer rejects a zero
            // interval: 2.5 s gives 2500 ms, 0 s gives 1 ms. AutoReset false makes it fire once.
            System.Timers.Timer timer = new System.Timers.Timer(Math.Max(1, seconds * 1000));
            timer.AutoReset = false;
            timer.Elapsed += handler;
            timer.Start();
            return timer;
        }

        protected void waitForFlag(ref bool flag)
        {
            // The flag is read through ref on every pass, so the loop ends once the caller's field
            // has been set elsewhere; a stop throws StopProgramLineException out of the wait.
            while (!flag)
            {
                if (!ShouldBeRunning)
                    throw new StopProgramLineException("ShouldBeRunning == false");
                // Polling every 100 ms means both a set flag and a stop are noticed within about a
                // tenth of a second.
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Drives the scale's shutoff valve (UP, DOWN, STOP or CLOSE).
        /// </summary>
        protected void driveShutOffValve(int scaleId, SHUTOFF_VALVE direction)
        {
            IOMsg msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            // addShutOffValve fills the message, which then goes through the stop check of
            // executeIOMsg.
            executeIOMsg(ScaleEquipment_BC.Instance.addShutOffValve(scaleId, direction, msg));
        }

        protected void createStartAtPenLogEvent(int penId)
        {
            // Start and stop events are written through saveLogEventToDatabase, so a failed insert
            // raises the database hard alarm and throws.
            saveLogEventToDatabase(new LogEvent(Clock.Instance.getTime(), LOGEVENT_ENTRY_TYPE.START_DISTRIBUTION_OF_MIX_int1_FROM_PEN_NO_int2,
                LOGEVENT_LOG_GROUP.PERIODE_PROGRAM, LineScaleId, 0, LineMixId, penId));
        }

        protected void createStopAtPenLogEvent(int penId)
        {
            saveLogEventToDatabase(new LogEvent(Clock.Instance.getTime(), LOGEVENT_ENTRY_TYPE.STOP_DISTRIBUTION_OF_MIX_int1_AT_PEN_NO_int2,
                LOGEVENT_LOG_GROUP.PERIODE_PROGRAM, LineScaleId, 0, LineMixId, penId));
        }
    }
}
