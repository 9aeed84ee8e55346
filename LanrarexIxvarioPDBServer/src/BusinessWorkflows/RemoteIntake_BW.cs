/*
 * Runs one local intake step that takes in a batch delivered by a remote PC, as a resumable state
 * machine whose step is stored in a PersistentProgramLineState so that an interrupted run restarts
 * where it stopped. executeRemoteIntake reads the stored step and start weight, then dispatches on
 * m_state while the remote order exists: it waits for the remote PC to set the reference keyed 100
 * plus this machine's id, records the local scale weight, publishes the freeze state under 100
 * plus remotePc, polls until the remote side reports done, and registers the delivered batch.
 * registerRemoteIntake chains three stored steps: insert mixes, register the intake on the scale,
 * and update mixes. stateChanged keeps m_state and the stored State in step and persists them.
 * hardAlarm, stopExecuting and reset clear m_shouldBeRunning, which ends the polling loops.
 */
using Lanrarex.Ixvario.PDBServer.ServiceAgents;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using System;
using System.Collections;
using System.Threading;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Of the many observer and program-line members, only hardAlarm, stopExecuting,
    /// resumeExecuting, reset, resumeAfterBreakdown and CanEvent have a body; the rest are empty.
    /// </summary>
    public class RemoteIntake_BW : IClockObserver, IAllocationObserver, IIOMessageObserver, ProgramLine_BW, IAlarmObserver, ISetPointObserver
    {
        private LogToFile m_log = LogToFile.Instance;
        private Thread m_theCallersThread;
        /// <summary>
        /// Shared with the persistence holder: State holds the current COMPONENTINTAKE value as an
        /// int and Double1 holds the start weight, so both survive a restart.
        /// </summary>
        private PersistentProgramLineState m_freezeState;
        /// <summary>
        /// Scale content in kg when the intake began; insertMixesBatch receives it and the
        /// diagnostic log subtracts it from the current content.
        /// </summary>
        private double m_startWeight;
        /// <summary>
        /// In-memory step. It can lag behind m_freezeState.State, because several places assign the
        /// stored State directly before a call, and stateChanged detects that mismatch.
        /// </summary>
        private COMPONENTINTAKE m_state;				
        private ProgramLine m_programLine;
        /// <summary>
        /// Cleared by hardAlarm, stopExecuting and reset, and set by resumeExecuting; the main loop
        /// and the remote-wait loop both read it.
        /// </summary>
        private bool m_shouldBeRunning = true;


        #region Construction
        /// <summary>
        /// freezeState must not be null, because executeRemoteIntake reads its State and Double1
        /// without a check.
        /// </summary>
        public RemoteIntake_BW(PersistentProgramLineState freezeState, ProgramLine programLine)
        {
            m_freezeState = freezeState;
            m_programLine = programLine;
        }
        #endregion


        #region Public methods
        /// <summary>
        /// With waitForCompleteIntake false, the do-while makes exactly one pass; with it true, the
        /// method keeps serving deliveries until the remote order is gone or a stop is requested.
        /// </summary>
        public void executeRemoteIntake(int remotePc, Scale localeScale, int remoteOrderId, bool waitForCompleteIntake, Batch orderBatch, int percentOfMix1, int percentOfMix2, int mixId, int mixId1, int mixId2, double fermpercent)
        {
            // Casting the stored int back to the enum lets a restarted run enter the switch at the
            // step it had reached.
            m_state = (COMPONENTINTAKE)m_freezeState.State;
            // The start weight of an interrupted intake comes back with it (Double1).
            m_startWeight = m_freezeState.Double1;

            try
            {
                // If the remote order is not found at entry, no step runs and only the cleanup
                // check below is evaluated.
                if (PDBServiceAgent.Instance.checkRemoteOrder(remoteOrderId, remotePc))
                {
                    do
                    {
                        switch (m_state)
                        {
                            case COMPONENTINTAKE.STATE_WFD_ORDER_DELIVERY_FINISHED:
                                // While the remote PC has not set its flag this returns false, the
                                // case does nothing, and the loop sleeps 500 ms before checking
                                // again.
                                if (isRemoteIntakeReady(remotePc))
                                {
                                    // isRemoteIntakeDone reads the same remote reference pair as
                                    // the readiness check, so the ready flag must be cleared first
                                    // or it would be taken at once as "done".
                                    clearRemoteRef(remotePc);

                                    // The stored State is advanced before the freeze state is
                                    // published under 100 + remotePc; m_state is not changed here.
                                    m_freezeState.State = (int)COMPONENTINTAKE.STATE_RFA_SET_START_WEIGHT;
                                    wait("Before setting flag ready...");
                                    ReferenceHolder.Instance.setReference(100 + remotePc, m_freezeState);

                                    startAndWaitForRemoteIntake(remotePc, localeScale, remoteOrderId, percentOfMix1, percentOfMix2, mixId, mixId1, mixId2, fermpercent);

                                    // After registration, the published freeze state carries
                                    // STATE_REMOTE_INTAKE_REGISTERED.
                                    m_freezeState.State = (int)COMPONENTINTAKE.STATE_REMOTE_INTAKE_REGISTERED;
                                    wait("Before remote intake finished");
                                    ReferenceHolder.Instance.setReference(100 + remotePc, m_freezeState);

                                    // Going back to the waiting state means the next loop pass, if
                                    // any, waits for a new delivery.
                                    stateChanged(COMPONENTINTAKE.STATE_WFD_ORDER_DELIVERY_FINISHED);
                                }
                                break;

                            // Resume point after readiness was seen: it runs the same sequence as
                            // above without checking readiness again.
                            case COMPONENTINTAKE.STATE_WFR_SET_START_WEIGHT:
                                clearRemoteRef(remotePc);

                                m_freezeState.State = (int)COMPONENTINTAKE.STATE_RFA_SET_START_WEIGHT;
                                wait("Before setting flag ready...");
                                ReferenceHolder.Instance.setReference(100 + remotePc, m_freezeState);

                                startAndWaitForRemoteIntake(remotePc, localeScale, remoteOrderId, percentOfMix1, percentOfMix2, mixId, mixId1, mixId2, fermpercent);

                                m_freezeState.State = (int)COMPONENTINTAKE.STATE_REMOTE_INTAKE_REGISTERED;
                                wait("Before remote intake finished");
                                ReferenceHolder.Instance.setReference(100 + remotePc, m_freezeState);

                                stateChanged(COMPONENTINTAKE.STATE_WFD_ORDER_DELIVERY_FINISHED);
                                break;

                            // Resume point after the flag was already published, so it neither
                            // clears nor publishes again before waiting.
                            case COMPONENTINTAKE.STATE_RFA_SET_START_WEIGHT:
                                startAndWaitForRemoteIntake(remotePc, localeScale, remoteOrderId, percentOfMix1, percentOfMix2, mixId, mixId1, mixId2, fermpercent);

                                m_freezeState.State = (int)COMPONENTINTAKE.STATE_REMOTE_INTAKE_REGISTERED;
                                wait("Before remote intake finished");
                                ReferenceHolder.Instance.setReference(100 + remotePc, m_freezeState);

                                stateChanged(COMPONENTINTAKE.STATE_WFD_ORDER_DELIVERY_FINISHED);
                                break;

                            // Resume point while waiting for the remote PC;
                            // startAndWaitForRemoteIntake does not take a new start weight in this
                            // state and keeps the Double1 read at entry.
                            case COMPONENTINTAKE.STATE_LFA_WAIT_REMOTE_INTAKE:
                                startAndWaitForRemoteIntake(remotePc, localeScale, remoteOrderId, percentOfMix1, percentOfMix2, mixId, mixId1, mixId2, fermpercent);

                                m_freezeState.State = (int)COMPONENTINTAKE.STATE_REMOTE_INTAKE_REGISTERED;
                                wait("Before remote intake finished");
                                ReferenceHolder.Instance.setReference(100 + remotePc, m_freezeState);

                                stateChanged(COMPONENTINTAKE.STATE_WFD_ORDER_DELIVERY_FINISHED);
                                break;

                            // The remote PC reported done but registration did not finish. After
                            // registering, the goto reuses the MIXES_UPDATED case to publish the
                            // registered state.
                            case COMPONENTINTAKE.STATE_WFR_REMOTE_INTAKE_FINISHED:
                                clearRemoteRef(remotePc);
                                registerRemoteIntake(remoteOrderId, remotePc, localeScale, percentOfMix1, percentOfMix2, mixId, mixId1, mixId2, fermpercent);
                                goto case COMPONENTINTAKE.STATE_RFA_MIXES_UPDATED;

                            // Resume point in the middle of registration; registerRemoteIntake
                            // switches on m_state itself and skips the steps already done.
                            case COMPONENTINTAKE.STATE_RFA_FERMS_INSERTED:
                                registerRemoteIntake(remoteOrderId, remotePc, localeScale, percentOfMix1, percentOfMix2, mixId, mixId1, mixId2, fermpercent);

                                m_freezeState.State = (int)COMPONENTINTAKE.STATE_REMOTE_INTAKE_REGISTERED;
                                wait("Before remote intake finished");
                                ReferenceHolder.Instance.setReference(100 + remotePc, m_freezeState);

                                stateChanged(COMPONENTINTAKE.STATE_REMOTE_INTAKE_REGISTERED);
                                break;

                            case COMPONENTINTAKE.STATE_RFA_REGISTER_INTAKE:
                                registerRemoteIntake(remoteOrderId, remotePc, localeScale, percentOfMix1, percentOfMix2, mixId, mixId1, mixId2, fermpercent);

                                m_freezeState.State = (int)COMPONENTINTAKE.STATE_REMOTE_INTAKE_REGISTERED;
                                wait("Before remote intake finished");
                                ReferenceHolder.Instance.setReference(100 + remotePc, m_freezeState);

                                stateChanged(COMPONENTINTAKE.STATE_REMOTE_INTAKE_REGISTERED);
                                break;

                            case COMPONENTINTAKE.STATE_RFA_MIXES_UPDATED:
                                m_freezeState.State = (int)COMPONENTINTAKE.STATE_REMOTE_INTAKE_REGISTERED;
                                wait("Before remote intake finished");
                                ReferenceHolder.Instance.setReference(100 + remotePc, m_freezeState);

                                stateChanged(COMPONENTINTAKE.STATE_REMOTE_INTAKE_REGISTERED);
                                break;

                            // Already registered: only moves back to the waiting state for the
                            // next pass.
                            case COMPONENTINTAKE.STATE_REMOTE_INTAKE_REGISTERED:
                                stateChanged(COMPONENTINTAKE.STATE_WFD_ORDER_DELIVERY_FINISHED);
                                break;
                        }

                        Thread.Sleep(500);
                    }
                    // The remote order is checked again on every pass, so deleting it ends the
                    // loop after the current pass.
                    while (waitForCompleteIntake	
                        && PDBServiceAgent.Instance.checkRemoteOrder(remoteOrderId, remotePc) 
                        && m_shouldBeRunning);
                }

                // After a waiting run whose remote order is gone, this drops the reference that
                // this machine published for the remote PC, if it is still set.
                if (waitForCompleteIntake && !PDBServiceAgent.Instance.checkRemoteOrder(remoteOrderId, remotePc) && ReferenceHolder.Instance.checkReference(100 + remotePc).IsSet)
                {
                    ReferenceHolder.Instance.clearReference(100 + remotePc);
                }
            }
            catch (StopProgramLineException)
            {
                LogToFile.Instance.logALineToFile("--- Programline stopped ---", true);
            }
            catch (Exception e)
            {
                // Any other failure, including the step failures thrown by registerRemoteIntake,
                // is logged with its stack trace and rethrown to the caller.
                LogToFile.Instance.logALineToFile("Errror (during remote intake): " + e.Message + e.StackTrace, true);
                throw;
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Called on every poll. stateChanged(WFD) does nothing when m_state and the stored State
        /// are already WFD, so polling does not log or persist again each 500 ms.
        /// </summary>
        private bool isRemoteIntakeReady(int remotePc)
        {
            bool isReady = false;

            informgui(PROGRAMLINE_STATUS_MESSAGE.PS_Locale_PC_IS_WAITING);
            stateChanged(COMPONENTINTAKE.STATE_WFD_ORDER_DELIVERY_FINISHED);

            // The flag is read from the remote PC under key 100 plus this machine's id; when it is
            // set, the step moves to WFR_SET_START_WEIGHT.
            if (isReady = PDBServiceAgent.Instance.checkRemoteReference(remotePc, 100 + ProcessControllerHolder.Instance.ThisMachine.Id))
            {
                stateChanged(COMPONENTINTAKE.STATE_WFR_SET_START_WEIGHT);
            }

            return isReady;
        }

        /// <summary>
        /// Clears the flag on the remote PC under this machine's key, the same key that both the
        /// readiness and done checks read.
        /// </summary>
        private void clearRemoteRef(int remotePc)
        {
            PDBServiceAgent.Instance.clearRemoteReference(remotePc, 100 + ProcessControllerHolder.Instance.ThisMachine.Id);
        }

        /// <summary>
        /// Because the flag was cleared after readiness, seeing it set again here means the remote
        /// PC has finished its part.
        /// </summary>
        private bool isRemoteIntakeDone(int remotePc)
        {
            bool remoteIntakeDone = false;

            if (remoteIntakeDone = PDBServiceAgent.Instance.checkRemoteReference(remotePc, 100 + ProcessControllerHolder.Instance.ThisMachine.Id))
            {
                stateChanged(COMPONENTINTAKE.STATE_WFR_REMOTE_INTAKE_FINISHED);
            }

            return remoteIntakeDone;
        }


        /// <summary>
        /// Takes the start weight, persists the waiting state, polls every 500 ms until the remote
        /// PC reports done or the order disappears, then registers. Registration also runs when the
        /// loop ends because the order is gone.
        /// </summary>
        private void startAndWaitForRemoteIntake(int remotePc, Scale localeScale, int remoteOrderId, int percentOfMix1, int percentOfMix2, int mixId, int mixId1, int mixId2, double fermpercent)
        {
            bool isStopped = false;

            // When resuming in the waiting state, executeRemoteIntake has read the start weight back.
            if (m_state != COMPONENTINTAKE.STATE_LFA_WAIT_REMOTE_INTAKE)
            {
                registerStartWeight(localeScale);
            }

            // Persisting the waiting state before polling means a restart enters the LFA_WAIT case
            // and keeps the stored weight instead of measuring a new one.
            stateChanged(COMPONENTINTAKE.STATE_LFA_WAIT_REMOTE_INTAKE);

            informgui(PROGRAMLINE_STATUS_MESSAGE.PS_WAITING_FOR_REMOTE_PC);
            while (!isRemoteIntakeDone(remotePc) && PDBServiceAgent.Instance.checkRemoteOrder(remoteOrderId, remotePc))
            {
                if (m_shouldBeRunning)
                {
                    Thread.Sleep(500);
                }
                else
                {
                    isStopped = true;

                    // Leaves the method with the waiting state already persisted;
                    // executeRemoteIntake catches this exception.
                    throw new StopProgramLineException("Stopped", null);
                }
            }

            if (!isStopped)
            {
                // Persisting FINISHED before clearing the flag means that a restart from here
                // enters the WFR_REMOTE_INTAKE_FINISHED case, which clears the flag and registers.
                stateChanged(COMPONENTINTAKE.STATE_WFR_REMOTE_INTAKE_FINISHED);
                clearRemoteRef(remotePc);

                registerRemoteIntake(remoteOrderId, remotePc, localeScale, percentOfMix1, percentOfMix2, mixId, mixId1, mixId2, fermpercent);
            }

        }

        private void registerStartWeight(Scale scale)
        {
            // The value is stored in memory and in Double1; the stateChanged(LFA_WAIT) call that
            // follows persists it.
            m_freezeState.Double1 = m_startWeight = scale.ActualContentKg;
        }

        /// <summary>
        /// Steps run by m_state: the default case calls insertMixesBatch, FERMS_INSERTED calls
        /// regIntakeOnScale, and REGISTER_INTAKE calls updateMixesBatch, falling through in that
        /// order. Each failure throws, which leaves m_state at the last completed step.
        /// </summary>
        private void registerRemoteIntake(int remoteOrderId, int remotePc, Scale localeScale, int percentOfMix1, int percentOfMix2, int mixId, int mixId1, int mixId2, double fermpercent)
        {
            Batch remoteBatch = null;
            Result result = null;
            ArrayList remote_com_BCOSAL = new ArrayList();

            // The returned batch is used without a null check, so it must not be null.
            remoteBatch = PDBServiceAgent.Instance.GetRemoteIntakeBatch(remoteOrderId, remotePc, localeScale, ORDER_TYPE.INQUIRY_ORDER);


            #region Diagnostic logging
            BatchConsistOf batchConsistOf = null;
            double sumOfCalc = 0.0;
            double sumOfActu = 0.0;

            // The list of components follows the enumeration order of BatchConsistOfHT, not any
            // order sent by the remote PC.
            IDictionaryEnumerator enumBCO = remoteBatch.BatchConsistOfHT.GetEnumerator();

            LogToFile.Instance.logALineToFile("******************************* Remote Batch *****************************'", true);

            LogToFile.Instance.logALineToFile("RemotePcId: " + remoteBatch.RemotePcId, true);
            LogToFile.Instance.logALineToFile("RemoteComponentId: " + remoteBatch.RemoteComponentId, true);

            while (enumBCO.MoveNext())
            {
                batchConsistOf = (BatchConsistOf)enumBCO.Value;

                sumOfCalc += batchConsistOf.CalculatedAmount;
                sumOfActu += batchConsistOf.ComponentAmount;

                remote_com_BCOSAL.Add(batchConsistOf);

                LogToFile.Instance.logALineToFile("ComponentId: " + batchConsistOf.FK_Component_ID + ", ComponentAmount: " + batchConsistOf.ComponentAmount + ", CalculatedComponentAmount: " + batchConsistOf.CalculatedAmount + ", ComponentType: " + Enum.GetName(typeof(COMPONENT_TYPE), batchConsistOf.ComponentType) + ", RemotePcId: " + batchConsistOf.RemotePcId, true);

            }

            LogToFile.Instance.logALineToFile("Sum calculated: " + sumOfCalc + ", Sum ComponentAmount: " + sumOfActu, true);
            // Example: a start weight of 120.0 kg and current content of 370.5 kg log 250.5, which
            // can be compared with the logged sum of ComponentAmount.
            LogToFile.Instance.logALineToFile("Locale Scale difference: " + (localeScale.ActualContentKg - m_startWeight), true);

            LogToFile.Instance.logALineToFile("******************************* Remote Batch *****************************'", true);
            #endregion Diagnostic logging

            Batch localeBatch = new Batch();
            localeBatch.ScaleId = localeScale.Id;
            // The cast drops the fraction, so 12.8 becomes 12.
            localeBatch.ActualFermPercent = (int)fermpercent;
            localeBatch.FK_ifMix_ID = mixId;
            localeBatch.IfMixID1 = mixId1;
            localeBatch.IfMixID2 = mixId2;

            switch (m_state)
            {
                case COMPONENTINTAKE.STATE_RFA_FERMS_INSERTED:
                    wait("Before intake registered");
                    // The freeze state handed to the call already holds the step that comes after
                    // it.
                    m_freezeState.State = (int)COMPONENTINTAKE.STATE_RFA_REGISTER_INTAKE;

                    // The remote components are passed both as a list and as a transfer batch
                    // keyed by component Id.
                    result = BatchHolder.Instance.regIntakeOnScale(remote_com_BCOSAL, localeScale.ActualContentBatch, 0, new LogEvent(), m_freezeState, percentOfMix1, percentOfMix2, new ArrayList(), 0, false, createTransferBatch(remote_com_BCOSAL));
                    if (!result.Succeed)
                    {
                        throw new Exception("RegIntake on scale failed...", null);
                    }



                    stateChanged(COMPONENTINTAKE.STATE_RFA_REGISTER_INTAKE);
                    // Continues straight into the mix update in the same call.
                    goto case COMPONENTINTAKE.STATE_RFA_REGISTER_INTAKE;

                case COMPONENTINTAKE.STATE_RFA_REGISTER_INTAKE:

                    wait("Before intake updated");
                    m_freezeState.State = (int)COMPONENTINTAKE.STATE_RFA_MIXES_UPDATED;

                    // The average analysis values are computed from
                    // localeScale.ActualContentBatch.clone() before updateMixesBatch runs.
                    result = BatchHolder.Instance.updateMixesBatch(MixFunctions.Instance.calcAverageAnalysisValuesForBatch(localeScale.ActualContentBatch.clone()), new LogEvent(), m_freezeState);
                    if (result.Succeed)
                    {
                        localeBatch = (Batch)result.EntityObject;
                    }
                    else
                    {
                        throw new Exception("updateMixesBatch failed...", null);
                    }

                    stateChanged(COMPONENTINTAKE.STATE_RFA_MIXES_UPDATED);
                    // Ends at MIXES_UPDATED; each caller then publishes and stores
                    // STATE_REMOTE_INTAKE_REGISTERED.
                    return;

                // Catches every other m_state, including WFR_REMOTE_INTAKE_FINISHED, which
                // startAndWaitForRemoteIntake sets just before calling this method.
                default:
                    wait("Before Mixes inserted");
                    m_freezeState.State = (int)COMPONENTINTAKE.STATE_RFA_FERMS_INSERTED;

                    result = BatchHolder.Instance.insertMixesBatch(localeBatch, localeScale.ActualContentBatch, m_startWeight, new LogEvent(), m_freezeState);
                    if (!result.Succeed)
                    {
                        throw new Exception("insertMixesBatch failed...", null);
                    }

                    stateChanged(COMPONENTINTAKE.STATE_RFA_FERMS_INSERTED);
                    goto case COMPONENTINTAKE.STATE_RFA_FERMS_INSERTED;
            }
        }

        /// <summary>
        /// Builds a batch whose BatchConsistOfHT maps each component's Id to the component.
        /// </summary>
        private Batch createTransferBatch(ArrayList com_BCOSAL)
        {
            Batch transferBatch = new Batch();
            foreach (BatchConsistOf bco in com_BCOSAL)
            {
                transferBatch.BatchConsistOfHT.Add(bco.Id, bco);
            }

            return transferBatch;
        }

        /// <summary>
        /// Example: a remote sum of 500 kg, start weight 100 and current content 590 give a local
        /// amount of 490 and a shortfall of 10, so the result is true when LeakingPipeAlarmLimit is
        /// at least 10. If the content fell, the local amount is clamped to 0.
        /// </summary>
        private bool isRemoteAmountEnough(Batch remoteBatch, Scale localeScale)
        {
            BatchConsistOf batchConsistOf = null;
            double sum = 0.0;
            double localAmount = 0.0;

            IDictionaryEnumerator enumBCO = remoteBatch.BatchConsistOfHT.GetEnumerator();

            while (enumBCO.MoveNext())
            {
                batchConsistOf = (BatchConsistOf)enumBCO.Value;

                sum += batchConsistOf.ComponentAmount;
            }

            localAmount = localeScale.ActualContentKg - m_startWeight > 0 ? localeScale.ActualContentKg - m_startWeight : 0;

            return (sum - localAmount) <= localeScale.LeakingPipeAlarmLimit;
        }

        private void stateChanged(COMPONENTINTAKE state)
        {
            // && binds tighter than ||, so this acts when the state changes or when a non-null
            // freeze state stores a State other than m_state, such as after one of the direct
            // assignments before a call.
            if (state != m_state || m_freezeState != null && m_freezeState.State != (int)m_state)
            {
                // Only five states get a log line; the others are persisted without logging.
                switch (state)
                {
                    case COMPONENTINTAKE.STATE_WFD_ORDER_DELIVERY_FINISHED: m_log.logALineToFile("NEW STATE :" + Enum.GetName(typeof(COMPONENTINTAKE), COMPONENTINTAKE.STATE_WFD_ORDER_DELIVERY_FINISHED), true); wait(""); break;
                    case COMPONENTINTAKE.STATE_WFR_SET_START_WEIGHT: m_log.logALineToFile("NEW STATE :" + Enum.GetName(typeof(COMPONENTINTAKE), COMPONENTINTAKE.STATE_WFR_SET_START_WEIGHT), true); wait(""); break;
                    case COMPONENTINTAKE.STATE_LFA_WAIT_REMOTE_INTAKE: m_log.logALineToFile("NEW STATE :" + Enum.GetName(typeof(COMPONENTINTAKE), COMPONENTINTAKE.STATE_LFA_WAIT_REMOTE_INTAKE), true); wait(""); break;
                    case COMPONENTINTAKE.STATE_WFR_REMOTE_INTAKE_FINISHED: m_log.logALineToFile("NEW STATE :" + Enum.GetName(typeof(COMPONENTINTAKE), COMPONENTINTAKE.STATE_WFR_REMOTE_INTAKE_FINISHED), true); wait(""); break;
                    case COMPONENTINTAKE.STATE_RFA_REGISTER_INTAKE: m_log.logALineToFile("NEW STATE :" + Enum.GetName(typeof(COMPONENTINTAKE), COMPONENTINTAKE.STATE_RFA_REGISTER_INTAKE), true); wait(""); break;
                }

                if (m_freezeState != null)
                {
                    m_freezeState.State = (int)state;
                    updatePersistentState();
                }

                m_state = state;
            }
        }

        private void wait(string text)
        {
        }

        private void updatePersistentState()
        {
            // Writes the whole freeze state, including Double1, through the holder.
            PersistentProgramLineStateHolder.Instance.updatePersistentProgramLineState(m_freezeState);
        }

        /// <summary>
        /// Builds a RAISED alarm stamped with both the wall clock and the program clock.
        /// </summary>
        private HardAlarm createHardAlarmObject(HARD_ALARM_DESCRIPTION hardAlarmDescription, HARD_ALARM_TYPE hardAlarmType, int scaleId)
        {
            HardAlarm hardAlarm = new HardAlarm();

            hardAlarm.ActualTime = DateTime.Now;
            hardAlarm.AlarmDescription = hardAlarmDescription;
            hardAlarm.AlarmStatus = HARD_ALARM_STATUS.RAISED;
            hardAlarm.AlarmType = hardAlarmType;
            hardAlarm.ProgramTime = ProgramClock.Instance.getTime();
            hardAlarm.ScaleId = scaleId;

            return hardAlarm;
        }
        #endregion private methods

        #region Tools
        private void resumeTheSuspendedCaller()
        {
            m_log.logALineToFile("THREADSTATE : " + m_theCallersThread.ThreadState + "...Running : " + ThreadState.Running, true);

            // ThreadState is a flags value, so these equality tests match only the four exact
            // combinations listed; any other, such as Running, is logged as already resumed.
            if (m_theCallersThread.ThreadState == ThreadState.Suspended
                  || m_theCallersThread.ThreadState == (ThreadState.Background | ThreadState.Suspended)
                  || m_theCallersThread.ThreadState == ThreadState.SuspendRequested
                  || m_theCallersThread.ThreadState == (ThreadState.SuspendRequested | ThreadState.Background))
            {
                m_theCallersThread.Resume();

                m_log.logALineToFile("IT IS NOW RESUMED", true);
            }
            else
            {
                m_log.logALineToFile("THIS IS ALREADY RESUMED", true);
            }

        }

        private void SuspendTheCallersThread()
        {
            m_log.logALineToFile("THREADSTATE : " + m_theCallersThread.ThreadState + "...Suspended : " + ThreadState.Suspended, true);
            // Suspends only when the state is none of the exact suspended, suspend-requested or
            // Stopped values listed.
            if (m_theCallersThread.ThreadState != ThreadState.Suspended
                 && m_theCallersThread.ThreadState != ThreadState.Stopped
                 && m_theCallersThread.ThreadState != (ThreadState.Background | ThreadState.Suspended)
                 && m_theCallersThread.ThreadState != (ThreadState.SuspendRequested)
                 && m_theCallersThread.ThreadState != (ThreadState.SuspendRequested | ThreadState.Background))
            {
                m_log.logALineToFile("IT IS NOW SUSPENDED", true);

                m_theCallersThread.Suspend();
            }
            else
            {
                m_log.logALineToFile("THIS IS ALREADY SUSPENDED", true);
            }
        }
        #endregion

        #region methods implemented because they must be
        public void update(DateTime time)
        {
            //not needed
        }

        public void setPointChanged(int setPoint)
        {
            //not needed
        }

        public int getSetPoint()
        {
            //not needed
            return 0;
        }

        public void allocationDone(int allocationId)
        {
            //not needed

        }

        public void allocationFailed(int allocationId)
        {
            //not needed
        }

        public void deallocationDone(int deallocationId)
        {
            //not needed
        }

        public void deallocationFailed(int allocationId)
        {
            //not needed
        }


        public void logicalUnitChanged(IOMsg msg)
        {
            //not needed
        }


        public void IOActionPerformed(IOMsg msg)
        {
            //not needed
        }


        public void IOActionFailed(IOMsg msg)
        {
            //not needed
        }

        public void eventOnCANSucceeded(int eventId)
        {
            //not needed
        }

        public void eventOnCANFailed(int eventId)
        {
            //not needed
        }

        /// <summary>
        /// Logs the event id and forwards it to eventOnCANSucceeded.
        /// </summary>
        public void CanEvent(object sender, CANEventArgs args)
        {
            LogToFile.Instance.logALineToFile("RemoteIntake_BW : EventId = " + args.CanEventId, false);
            eventOnCANSucceeded(args.CanEventId);
        }

        public void softAlarm(SoftAlarm softAlarm)
        {
            //not needed
        }

        public void hardAlarm(HardAlarm hardAlarm)
        {
            m_log.logALineToFile("HARDALARM Detected: " + hardAlarm.ToString(), false);

            // The remote-wait loop throws StopProgramLineException on its next poll, and the main
            // loop ends after its current pass.
            m_shouldBeRunning = false;
        }

        public void hardAlarmReset(HardAlarm hardAlarm)
        {

            //not needed
        }

        public void softAlarmReset(SoftAlarm softAlarm)
        {
            //not needed
        }

        public void execute(ProgramLine programLine)
        {
            //not needed
        }

        public void stopExecuting()
        {
            m_shouldBeRunning = false;
        }

        public void resumeExecuting()
        {
            // Does not restart a run of executeRemoteIntake that has already returned.
            m_shouldBeRunning = true;
        }

        public void reset()
        {
            m_shouldBeRunning = false;
        }

        /// <summary>
        /// Must come before executeRemoteIntake, which takes m_state from this freeze state's State
        /// on entry.
        /// </summary>
        public void resumeAfterBreakdown(PersistentProgramLineState oldstate)
        {
            m_freezeState = oldstate;
            m_startWeight = m_freezeState.Double1;
        }

        private void informgui(PROGRAMLINE_STATUS_MESSAGE message)
        {
            OperationMessage operation = null;

                // Reports the program line's process number, step and scale, with the agitator at
                // STOP and zero for the three numeric fields; m_programLine must not be null.
                operation = new OperationMessage(
                DateTime.Now,
                ProgramLineType.INTAKE,
                message,
                m_programLine.FK_ProgramProcess_Number,
                m_programLine.StepNumber,
                m_programLine.ScaleId,
                AgitatorSpeed.STOP,
                0,
                0,
                0);

            ClientServiceAgent.Instance.programLineStatus(operation);
        }

        #endregion methods implemented because they must be
    }
}
