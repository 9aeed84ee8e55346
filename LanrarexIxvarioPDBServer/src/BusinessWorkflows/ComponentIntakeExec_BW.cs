/*
 * Records the bookkeeping for one component intake into a mixture, plus a few helpers for pausing,
 * suspending and resuming the intake. The steps run in order: preRegisterIntake creates the mixes
 * batch, registerIntake books the weighed amount against the source and the batch, and
 * finalRegisterIntake finishes the batch or registers a scale-to-scale move. Afterflow and
 * intake-rate values are then adjusted from the measured weights. The weight baselines captured by
 * registerCurrentAmount are shared through fields and m_freezeState, which is persisted so a
 * stopped intake can be recovered. A waiting caller thread is released by timer callbacks, which
 * pass it an exception code to rethrow.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;
using System.Threading;


namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// ComponentIntakeExec
    /// </summary>
    public partial class ComponentIntakeExec_BW : IAllocationObserver, IIOMessageObserver, ProgramLine_BW, IAlarmObserver, ISetPointObserver
    {
        #region TreatAsSingleComponent_BW

        /// <summary>
        /// Real work happens only when the component's silo has no scale of its own (ScaleId &lt;=
        /// 0) and the caller is not the add-mix screen. In the other cases the state simply moves
        /// on to MIXES_BATCH_INSERTED.
        /// </summary>
        private void preRegisterIntake()
        {
            Result result = null;
            double firstTankLevel = 0;
            Silo silo = (Silo)SiloHolder.Instance.getSilo(m_component.FK_Silo_ID).EntityObject;
            if (silo.ScaleId <= 0)
            {
                if (m_param.CalledBy != INTAKE_COMPONENT_CALLED_BY.ADD_MIX_SCREEN)
                {

                    // Picks the baseline used as the first tank level. registerCurrentAmount
                    // stores the weight before an alternative component in Double2 and the weight
                    // before the intake in Double1, and Bool1 selects Double2.
                    if (m_freezeState.Bool1)
                    {

                        firstTankLevel = m_freezeState.Double2;
                    }
                    else
                    {

                        firstTankLevel = m_freezeState.Double1;
                    }
                    // The batch is built only once per intake, and a null field means none exists
                    // yet. Later calls only log the ferm percent from the parameters and from the
                    // existing batch.
                    if (m_mixesBatch == null)
                    {
                        m_log.logALineToFile("FermPercent: " + (int)m_param.FermPercent, false);

                        m_mixesBatch = new Batch();
                        // The previous batch number is copied only when the scale currently holds
                        // a content batch.
                        if (m_scale != null && m_scale.ActualContentBatch != null)
                        {
                            m_mixesBatch.PreviousBatchNo = m_scale.ActualContentBatch.BatchNo;
                        }
                        m_mixesBatch.ScaleId = m_scale.Id;
                        m_mixesBatch.ActualFermPercent = m_scale.ActualContentBatch.ActualFermPercent; 


                        // mix section
                        if (m_param.Mix1 > 0)//mixturemix
                        {
                            m_mixesBatch.IfMixID1 = m_param.Mix1;
                            m_mixesBatch.IfMixID2 = m_param.Mix2;
                            m_mixesBatch.PercentMix1 = m_param.PercentOfMix1;
                            m_mixesBatch.PercentMix2 = m_param.PercentOfMix2;
                        }
                        else
                            if (m_param.MixId > 0) //recipemix
                            {
                                m_mixesBatch.FK_ifMix_ID = m_param.MixId;
                            }

                        // INSERT_MIXES_BATCH is announced before the insert and
                        // MIXES_BATCH_INSERTED only after it succeeds, so observers see the batch
                        // as pending in between.
                        stateChanged(COMPONENTINTAKE.INSERT_MIXES_BATCH);

                        //save state for later cleanup
                        m_freezeState.State = COMPONINTAKE.INSERT_BATCH;
                        // The scale's current content batch and the chosen first tank level go to
                        // the holder along with the freeze state. On success, later steps use the
                        // batch object returned by the holder, not the one built here.
                        result = BatchHolder.Instance.insertMixesBatch(m_mixesBatch, m_scale.ActualContentBatch, firstTankLevel, new LogEvent(), m_freezeState);

                        if (result.Succeed)
                        {
                            m_mixesBatch = (Batch)result.EntityObject;
                            stateChanged(COMPONENTINTAKE.MIXES_BATCH_INSERTED);
                        }
                        else
                        {
                            // On failure the field is cleared so a later attempt builds a fresh
                            // batch, and the exception stops the program line after the hard
                            // alarm.
                            AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_TYPE.NEW, HARD_ALARM_DESCRIPTION.MODULE_FAILURE, 0, 0, 0, "",
                                HARD_ALARM_DESCRIPTION_ENUM.NONE));
                            m_mixesBatch = null;
                            throw new StopProgramLineException("Insert mix failed !", null);
                        }
                    }
                    else
                    {
                        m_log.logALineToFile("FermPercent (param): " + (int)m_param.FermPercent, false);
                        m_log.logALineToFile("FermPercent (mix): " + m_mixesBatch.ActualFermPercent, false);
                    }
                }
                else
                {
                    // The add-mix screen path inserts no batch and only advances the state.
                    stateChanged(COMPONENTINTAKE.MIXES_BATCH_INSERTED);
                }
            }
            else
            {
                stateChanged(COMPONENTINTAKE.MIXES_BATCH_INSERTED);
            }


        }

        /// <summary>
        /// This facade calculates the amount of component to be added to mixture and
        /// updates the state for every line of mixtur click on OK.
        /// </summary>
        private void registerIntake()
        {
            // The actual amount is the scale content minus the baseline from
            // registerCurrentAmount, clamped to 0. With an alternative component the alternative
            // baseline is used (baseline 1200 kg, scale 1350 kg gives 150 kg). Otherwise
            // calcCurrentAmount supplies the value once the difference is positive. An amount of 0
            // skips all registration, including the state change.
            double actualIntakeAmount = 0;
            BatchConsistOf temBatchConsist = null;
            Result regIntakeFromSiloResult = null;
            System.Collections.ArrayList mixesBatchArrayList = null;

            Silo silo = (Silo)SiloHolder.Instance.getSilo(m_component.FK_Silo_ID).EntityObject;

            if (silo.ScaleId <= 0)
            {
                // Once the intake is completed, nothing is registered again.
                if (m_state != COMPONENTINTAKE.INTAKE_COMPLETED)
                {
                    if (m_alternativeComponentUsed)
                    {
                        actualIntakeAmount = m_scale.ActualContentKg - m_currentWeightBeforeAlternativeComponent > 0 ?
                            m_scale.ActualContentKg - m_currentWeightBeforeAlternativeComponent : 0;
                    }
                    else
                    {
                        actualIntakeAmount = m_scale.ActualContentKg - m_currentWeightBeforeIntake > 0 ?
                            calcCurrentAmount() : 0;

                    }
                    if (actualIntakeAmount > 0)
                    {
                        //save actual intake amount for future use in finalregisterintake (deviation registration)
                        m_freezeState.Double7 = actualIntakeAmount;
                        stateChanged(COMPONENTINTAKE.REGISTERING_INTAKE);

                        LogToFile.Instance.logALineToFile("CalculatedAmount : " + m_intakeQuantity, true);

                        // The record carries both the calculated target (m_intakeQuantity) and the
                        // measured amount for the component.
                        temBatchConsist = new BatchConsistOf(m_intakeQuantity, actualIntakeAmount, m_component.Id);

                        LogToFile.Instance.logALineToFile("TempBatchConsistOf.CalculatedAmount (After constructor): " + temBatchConsist.CalculatedAmount, true);

                        // register this intake on the source scale as intake to the mixture.
                        m_freezeState.TransferId = HolderFacade_BC.Instance.getTransferId(silo.PcId);
                        // The transfer id comes from the PC that owns the silo and is stored in
                        // the freeze state before the source registration uses it.
                        regIntakeFromSiloResult = HolderFacade_BC.Instance.regIntakeFromSilo(temBatchConsist, 0, new LogEvent(), m_freezeState, silo);

                        // On success the returned record replaces the local one, so the later
                        // scale registration and logs use what the source returned.
                        if (regIntakeFromSiloResult.Succeed)
                        {
                            temBatchConsist = (BatchConsistOf)regIntakeFromSiloResult.EntityObject;
                        }
                        else
                        {
                            // the source could not register the intake, register it on the default component batch of this machine
                            LogToFile.enableLog(EXTENDED_LOG_MODE.INTAKE);
                            // Fallback path: the intake is charged to the batch of the default
                            // intake component from system settings and marked as belonging to
                            // this machine. Extended intake logging is switched on and a soft
                            // alarm is raised, but the intake is still booked on the scale below.
                            int defaultComponentId = ((SystemSettings)SystemSettingsHolder.Instance.getSystemSetting(LIQUID_SYSTEM_SETTINGS.DEFAULT_INTAKE_COMPONENT).EntityObject).Value1;
                            Batch defaultComponentBatch = (Batch)ComponentHolder.Instance.checkComponent(defaultComponentId).EntityObject;
                            temBatchConsist.FK_ComponentBatch_ID = defaultComponentBatch.BatchNo;
                            temBatchConsist.RemotePcId = ProcessControllerHolder.Instance.ThisMachine.Id;
                            AlarmController.Instance.systemSoftAlarm(createSoftAlarmObject(SOFT_ALARM_CODE.REG_INTAKE_SCALE_SOURCE_FAIL));
                        }

                        LogToFile.Instance.logALineToFile("TempBatchConsistOf.CalculatedAmount (After regIntakeFromSilo): " + temBatchConsist.CalculatedAmount, true);


                        // The scale registration takes a list, and here it holds exactly one
                        // record.
                        mixesBatchArrayList = new ArrayList();
                        mixesBatchArrayList.Add(temBatchConsist);

                        // concurrency -mixture could be deleted after checking silo
                        //save current state
                        m_freezeState.State = COMPONINTAKE.REGISTER_MIXBATCH_ONSCALE;

                        // The mix percentages from the parameters are passed along with the batch.
                        // A failure raises a hard alarm and stops the program line before
                        // REGISTER_INTAKE_DONE is reported.
                        if (!BatchHolder.Instance.regIntakeOnScale(mixesBatchArrayList, m_mixesBatch, 0, new LogEvent(), m_freezeState,
                                            m_param.PercentOfMix1, m_param.PercentOfMix2, new ArrayList(), 0, true, null).Succeed)
                        {
                            AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_TYPE.NEW, HARD_ALARM_DESCRIPTION.MODULE_FAILURE,
                                0, 0, 0, "", HARD_ALARM_DESCRIPTION_ENUM.NONE));
                            throw new StopProgramLineException("Register Intake failed !", null);
                        }

                        stateChanged(COMPONENTINTAKE.REGISTER_INTAKE_DONE);

                        m_log.logALineToFile("INTAKE REGISTERED", false);

                        LogToFile.Instance.logALineToFile("TempBatchConsistOf.CalculatedAmount (After regIntakeOnScale): " + temBatchConsist.CalculatedAmount, true);

                        /*
                         * this two selections is for checking if the amount of component at the source scale is under it´s alarm limit.
                         * If it is, the worker is given a soft alarm.
                         */
                        if (m_component.FK_Silo_ID > 0)
                        {
                            // The IO is read before the local/remote split so both branches can
                            // test its state.
                            LogicIO li = (LogicIO)LogicalToPhysicalHolder.Instance.getLogicIO(22300 + silo.Id).EntityObject;
                            // A PcId of 0 or equal to this machine's id means the silo's content
                            // is read locally.
                            if (silo.PcId == 0 || silo.PcId == ProcessControllerHolder.Instance.ThisMachine.Id)
                            {
                                // the silo is located on this local pc
                                if ((silo.ActualContentKg < silo.AlarmLimit && silo.AlarmLimit > 0) || (li.LogicState == 1) /*for concurrency datareading vs frontwall*/)
                                {
                                    AlarmController.Instance.systemSoftAlarm(createSoftAlarmObject(SOFT_ALARM_CODE.COMPONENT_AMOUNT_UNDER_ALARMLIMIT));
                                }
                            }
                            else
                            {
                                // the silo is located on a remote pc we need to get a reference to the remote pc to find out the silo actual value.
                                Silo remoteSilo = PDBServiceAgent.Instance.getRemoteSilo(silo.Id, silo.PcId);
                                // For a silo owned by another PC, the content and limit come from
                                // the remote copy fetched through the service agent.
                                if ((remoteSilo.ActualContentKg < remoteSilo.AlarmLimit && remoteSilo.AlarmLimit > 0) || (li.LogicState == 1) /*for concurrency datareading vs frontwall*/)
                                {
                                    AlarmController.Instance.systemSoftAlarm(createSoftAlarmObject(SOFT_ALARM_CODE.COMPONENT_AMOUNT_UNDER_ALARMLIMIT));
                                }
                            }
                        }

                        // After an alternative component was used, the stored mixture is
                        // rewritten. Each entry for the emptied component (Int6) that is flagged
                        // UpdateMixtureAtComponentEmpty and has an alternative id gets its amount
                        // set to 0. That amount then replaces the amount of every entry for
                        // component Int2, so 40 kg on the original becomes 0 kg there and 40 kg on
                        // Int2.
                        if (m_alternativeComponentUsed)
                        {
                            Mixes mixes = (Mixes)MixesHolder.Instance.getMixes(m_freezeState.Int1).EntityObject;

                            foreach (MixesConsistOf mixCons in mixes.MixesConsistOfHT.Values)
                            {
                                if (mixCons.FK_Component_ID == m_freezeState.Int6 && mixCons.UpdateMixtureAtComponentEmpty && mixCons.AlternativeComponentId > 0)
                                {
                                    double remainingComponentAmount = mixCons.ComponentAmount;
                                    mixCons.ComponentAmount = 0;

                                    foreach (MixesConsistOf mixesCons in mixes.MixesConsistOfHT.Values)
                                    {
                                        if (mixesCons.FK_Component_ID == m_freezeState.Int2)
                                        {
                                            mixesCons.ComponentAmount = remainingComponentAmount;
                                        }
                                    }

                                    // The update runs under a login with user id -1. A failure
                                    // only raises a hard alarm and the intake continues.
                                    ClientLogin login = new ClientLogin();
                                    login.UserId = -1;
                                    if (!MixesHolder.Instance.updateMixes(new Result(login, mixes)).Succeed)
                                    {
                                        AlarmController.Instance.systemHardAlarm(createHardAlarmObject(HARD_ALARM_DESCRIPTION.COULD_NOT_UPDATE_MIXTURE,
                                            HARD_ALARM_TYPE.NEW, m_freezeState.ScaleId, 0, 0, 0));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // For a silo with its own scale nothing is booked here. The move is registered
                // later in finalRegisterIntake, so only the state advances.
                if (m_state != COMPONENTINTAKE.INTAKE_COMPLETED)
                {
                    stateChanged(COMPONENTINTAKE.REGISTER_INTAKE_DONE);
                }
            }

        }

        /// <summary>
        /// INTAKE_COMPLETED is persisted first, then UPDATE_INTAKE is set only in m_freezeState,
        /// which is handed to the following holder calls. A silo without a scale gets the batch's
        /// average analysis values recalculated on a clone of the batch. A silo with a scale gets a
        /// scale-to-scale move registered instead.
        /// </summary>
        private void finalRegisterIntake()
        {
            double actualIntakeAmount = 0;
            Silo silo = (Silo)SiloHolder.Instance.getSilo(m_component.FK_Silo_ID).EntityObject;
            Result result = null;


            if (silo.ScaleId <= 0)
            {
                m_freezeState.State = COMPONINTAKE.INTAKE_COMPLETED;
                updatePersistentState();

                m_freezeState.State = COMPONINTAKE.UPDATE_INTAKE;

                // A failed batch update stops the program line, so the temporary consist records
                // are deleted only after a successful update.
                if (BatchHolder.Instance.updateMixesBatch(MixFunctions.Instance.calcAverageAnalysisValuesForBatch(m_mixesBatch.clone()), new LogEvent(), m_freezeState).Succeed)
                {
                    m_log.logALineToFile("INTAKE UPDATED", false);
                }
                else
                {
                    throw new StopProgramLineException("Final register Intake failed", null);
                }

                // A failed delete only raises a soft alarm.
                if (!HolderFacade_BC.Instance.deleteTempBatchConsistOf(m_freezeState, silo).Succeed)
                {
                    AlarmController.Instance.systemSoftAlarm(createSoftAlarmObject(SOFT_ALARM_CODE.ERROR_DELETE_TEMPBATCHCONSISTOF));
                }
            }
            else
            {
                m_freezeState.State = COMPONINTAKE.INTAKE_COMPLETED;
                updatePersistentState();
                m_freezeState.State = COMPONINTAKE.UPDATE_INTAKE;

                if (m_alternativeComponentUsed)
                {
                    // Same clamped difference as in registerIntake, but always the raw scale
                    // difference, with the baseline taken from the alternative or the normal
                    // weight before intake.
                    actualIntakeAmount = m_scale.ActualContentKg - m_currentWeightBeforeAlternativeComponent > 0 ?
                        m_scale.ActualContentKg - m_currentWeightBeforeAlternativeComponent : 0;
                    result = HolderFacade_BC.Instance.registerMoveMixture(m_scale.Id, m_currentWeightBeforeAlternativeComponent,
                        actualIntakeAmount, silo, true, m_flowWasUnderLimit);
                }
                else
                {
                    actualIntakeAmount = m_scale.ActualContentKg - m_currentWeightBeforeIntake > 0 ?
                         m_scale.ActualContentKg - m_currentWeightBeforeIntake : 0;
                    result = HolderFacade_BC.Instance.registerMoveMixture(m_scale.Id, m_currentWeightBeforeIntake, actualIntakeAmount, silo, true, m_flowWasUnderLimit);
                }

                if (!result.Succeed)
                {
                    // A communication error ends with a soft alarm and SAVE_INTAKE_DONE, skipping
                    // the last-intake update. Any other failure raises a hard alarm and stops the
                    // program line.
                    if (result.ErrorCode == ERROR_CODE.COMMUNICATION_ERROR)// Soft alarm when the source scale is offline
                    {
                        AlarmController.Instance.systemSoftAlarm(createSoftAlarmObject(SOFT_ALARM_CODE.ERROR_DELETE_TEMPBATCHCONSISTOF));
                        stateChanged(COMPONENTINTAKE.SAVE_INTAKE_DONE);
                        return;
                    }
                    AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_TYPE.NEW, HARD_ALARM_DESCRIPTION.ERROR_REGISTER_MIXFUNCTION,
                        0, 0, 0, "", HARD_ALARM_DESCRIPTION_ENUM.NONE));

                    throw new StopProgramLineException("Registration failed", null);
                }

                updateComponentIntakeAtIntakeFromTank(actualIntakeAmount);
                stateChanged(COMPONENTINTAKE.SAVE_INTAKE_DONE);
            }
        }

        /// <summary>
        /// Writes the measured amount as LastIntakeActualKg on this component's entry of the
        /// mixture, chosen by MixId when positive and by Mix1 otherwise. Nothing happens when the
        /// mixture is missing, has no positive id or does not contain the component. The entry is
        /// cloned before the change, and the update's result is not checked.
        /// </summary>
        private void updateComponentIntakeAtIntakeFromTank(double actualIntakeAmount)
        {
            MixesConsistOf mixCons = null;
            ClientLogin easyLogin = new ClientLogin();
            easyLogin.UserId = -1;
            Lanrarex.Ixvario.PDBServer.BusinessEntities.Mixes mixes = null;

            mixes = (Lanrarex.Ixvario.PDBServer.BusinessEntities.Mixes)MixesHolder.Instance.getMixes(m_param.MixId > 0 ? m_param.MixId : m_param.Mix1).EntityObject;

            if (mixes != null && mixes.MixId > 0 && mixes.MixesConsistOfHT.ContainsKey(m_component.Id))
            {
                mixCons = ((MixesConsistOf)mixes.MixesConsistOfHT[m_component.Id]).clone();
                mixCons.LastIntakeActualKg = actualIntakeAmount;
                MixesHolder.Instance.updateMixesConsistOf(new Result(easyLogin, mixCons));
            }
        }

        /// <summary>
        /// Learns the component's afterflow on this scale, meaning the weight added since the
        /// weight recorded before the pause. A non-positive recorded weight gives 0, and so does a
        /// value above a positive MaxAfterflowInKg.
        /// </summary>
        private void updateAfterflow()
        {
            double actualAfterflow = 0;
            m_log.logALineToFile("UPDATE AFTERFLOW", false);

            actualAfterflow = m_curentWeightBeforePause > 0 ?
                m_scale.ActualContentKg - m_curentWeightBeforePause : 0;

            LogToFile.Instance.logALineToFile("Actual afterflow : " + actualAfterflow, true);
            LogToFile.Instance.logALineToFile("Afterflow i Database : " + ((EquipmentList)m_component.EquipmentListHT[m_scale.Id]).AfterflowInKg, true);
            LogToFile.Instance.logALineToFile("Actual difference : " + (actualAfterflow - ((EquipmentList)m_component.EquipmentListHT[m_scale.Id]).AfterflowInKg), true);

            if (((EquipmentList)m_component.EquipmentListHT[m_scale.Id]).MaxAfterflowInKg > 0 &&
                actualAfterflow > ((EquipmentList)m_component.EquipmentListHT[m_scale.Id]).MaxAfterflowInKg)
            {
                actualAfterflow = 0;
            }

            // Only a positive measurement is used, averaged half and half with the stored value
            // (stored 3.0 kg, measured 5.0 kg gives 4.0 kg). The cloned equipment entry is written
            // back, and a failed update stops the program line.
            if (actualAfterflow > 0)
            {
                EquipmentList updateEl = ((EquipmentList)m_component.EquipmentListHT[m_scale.Id]).clone();
                updateEl.AfterflowInKg = (updateEl.AfterflowInKg + actualAfterflow) / 2;

                if (!ComponentHolder.Instance.updateEquipmentList(updateEl))
                {
                    AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_TYPE.NEW, HARD_ALARM_DESCRIPTION.MODULE_FAILURE,
                            0, 0, 0, "", HARD_ALARM_DESCRIPTION_ENUM.NONE));
                    throw new StopProgramLineException("During UpdateAfterflow an error occured", null);
                }
            }
        }

        /// <summary>
        /// The intake rate is learned only when the measured amount is close enough to the
        /// parameter quantity. For 5 kg or less it is never learned. For more than 5 up to 20 kg
        /// the measured amount must exceed the quantity minus 5 (quantity 10, measured 6 updates).
        /// Above 20 kg it must reach 80% (quantity 100, measured 79 does not update).
        /// </summary>
        private void updateIntakeRate()
        {
            double intakeAmount = m_scale.ActualContentKg - m_currentWeightBeforeIntake;

            if (m_param.IntakeQuantity <= 5)
            {
                m_log.logALineToFile("IntakeRate will not be updated because intake quantity is less than 5 kg.", true);
                return;
            }

            if (m_param.IntakeQuantity > 5 && m_param.IntakeQuantity <= 20)
            {
                if (intakeAmount > (m_param.IntakeQuantity - 5))
                {
                    performUpdateOnIntakerate(intakeAmount);
                    return;
                }
                m_log.logALineToFile("IntakeRate will not be updated because currentIntake is less than (calculated - 5).", true);
                return;
            }

            if (m_param.IntakeQuantity > 20)
            {
                if (intakeAmount >= (m_param.IntakeQuantity * 0.80))
                {
                    performUpdateOnIntakerate(intakeAmount);
                    return;

                }
                m_log.logALineToFile("IntakeRate will not be updated because currentIntake is less than 80% of calculated.", true);
            }
        }

        /// <summary>
        /// A negative amount is ignored. Otherwise the measured flow is the amount divided by
        /// m_intakeTime, blended into the stored rate with weight 1 against 5. A stored rate of 10
        /// and a measured rate of 16 give (16 + 50) / 6 = 11. The component is cloned and the
        /// update's result is not checked.
        /// </summary>
        private void performUpdateOnIntakerate(double currentIntake)
        {
            if (currentIntake < 0)
            {
                return;
            }

            double actualIntakeRateFlow = currentIntake
                    / m_intakeTime;

            Component clone = m_component.clone();
            clone.IntakeRate = (actualIntakeRateFlow + 5 * clone.IntakeRate) / 6;
            ComponentHolder.Instance.updateComponent(clone);
        }

        #endregion
        /// <summary>
        /// This facade uses the m_mixesBatch and the m_component.FK_Silo
        /// and registers the amount 0f scale contens into the states 
        /// </summary>
        private void registerCurrentAmount()
        {

            // The baseline is captured only once per intake, with -1 meaning not yet set. A
            // baseline of -1 with the scale at 1200 kg stores 1200, and a later call at 1300 kg
            // keeps 1200. The value is also written to Double2 (alternative) or Double1 (normal)
            // and persisted, so preRegisterIntake and a recovery can read it back.
            m_log.logALineToFile("Register current amount(" + m_currentWeightBeforeIntake + "): " + m_scale.ActualContentKg, false);
            if (m_alternativeComponentUsed)
            {
                m_freezeState.Double2 = m_currentWeightBeforeAlternativeComponent = m_currentWeightBeforeAlternativeComponent != -1 ?
                    m_currentWeightBeforeAlternativeComponent : m_scale.ActualContentKg;
            }
            else
            {
                m_freezeState.Double1 = m_currentWeightBeforeIntake = m_currentWeightBeforeIntake != -1 ?
                    m_currentWeightBeforeIntake : m_scale.ActualContentKg;
            }

            updatePersistentState();
        }

        private void registerCurrentWeightBeforeAlternativeComponent()
        {
            // Same once-only capture as in registerCurrentAmount, but without writing the freeze
            // state or persisting it.
            m_currentWeightBeforeAlternativeComponent = m_currentWeightBeforeAlternativeComponent != -1 ?
                    m_currentWeightBeforeAlternativeComponent : m_scale.ActualContentKg;
        }

        private void updatePersistentState()
        {
            PersistentProgramLineStateHolder.Instance.updatePersistentProgramLineState(m_freezeState);
        }

        /// <summary>
        /// The exception code and running flag are set before m_suspended is cleared, so the
        /// waiting thread finds them when its polling loop ends.
        /// </summary>
        private void resumeTheSuspendedCaller(COMPONENT_INTAKE_EXCEPTIONS curException, bool isRunning)
        {
            m_componentException = curException;
            IsRunning = isRunning;
            m_suspended = false;
        }


        /// <summary>
        /// Blocks the calling thread by polling every 100 ms until resumeTheSuspendedCaller clears
        /// the flag, with no timeout. The stored code is then turned into an exception thrown on
        /// this thread. The code is reset to NONE first, so the next suspension starts without a
        /// leftover error.
        /// </summary>
        private void SuspendTheCallersThread()
        {
            m_suspended = true;
            while (m_suspended)
            {
                System.Threading.Thread.Sleep(100);
            }

            switch (m_componentException)
            {
                case COMPONENT_INTAKE_EXCEPTIONS.NONE:
                    {
                        break;
                    }
                case COMPONENT_INTAKE_EXCEPTIONS.GENERAL_EXCEPTION:
                    {
                        m_componentException = COMPONENT_INTAKE_EXCEPTIONS.NONE;
                        // A general failure reaches the caller as a plain Exception with an empty
                        // message.
                        throw new Exception("", null);
                    }
                case COMPONENT_INTAKE_EXCEPTIONS.CURVE_POINT_FAILURE_EXCEPTION:
                    {
                        m_componentException = COMPONENT_INTAKE_EXCEPTIONS.NONE;
                        throw new CurvePointFailureException("", null);
                    }
                case COMPONENT_INTAKE_EXCEPTIONS.DATA_VALIDATING_EXCEPTION:
                    {
                        m_componentException = COMPONENT_INTAKE_EXCEPTIONS.NONE;
                        throw new DataValidatingException("", null);
                    }
                case COMPONENT_INTAKE_EXCEPTIONS.MORE_THAN_ONE_PIPE_SEGMENT_EXCEPTION:
                    {
                        m_componentException = COMPONENT_INTAKE_EXCEPTIONS.NONE;
                        throw new MoreThanOnePipeSegmentExeption("", null);
                    }
                case COMPONENT_INTAKE_EXCEPTIONS.NO_REMOTE_SCALE_EXCEPTION:
                    {
                        m_componentException = COMPONENT_INTAKE_EXCEPTIONS.NONE;
                        throw new NoRemoteScaleException("", null);
                    }
                case COMPONENT_INTAKE_EXCEPTIONS.REMOTE_PDB_SERVER_OFFLINE_EXCEPTION:
                    {
                        m_componentException = COMPONENT_INTAKE_EXCEPTIONS.NONE;
                        throw new RemotePDBServerOfflineException("", null);
                    }
                case COMPONENT_INTAKE_EXCEPTIONS.STOP_PROGRAM_LINE_EXCEPTION:
                    {
                        m_componentException = COMPONENT_INTAKE_EXCEPTIONS.NONE;
                        throw new StopProgramLineException("", null);
                    }
                case COMPONENT_INTAKE_EXCEPTIONS.WAIT_FOR_INTAKE_TO_FINISH_EXCEPTION:
                    {
                        m_componentException = COMPONENT_INTAKE_EXCEPTIONS.NONE;
                        throw new WaitForIntakeToFinishException("", null);
                    }
                // Unlisted codes return normally, just like NONE.
                default:
                    return;
            }

        }

        /*************************
         * Pause between mill speed change.
         *************************/
        private void stopPauseBetweenMillSpeedChange()
        {
            // Clearing the field is what makes the timer callback stop rescheduling itself.
            if (m_pauseBetweenMillSpeedChangeTimer != null)
            {
                m_pauseBetweenMillSpeedChangeTimer.Dispose();
                m_pauseBetweenMillSpeedChangeTimer = null;
            }
        }

        /// <summary>
        /// pauseTime counts timer ticks. The timer fires once (period 0) after the configured
        /// interval and the callback reschedules it, so the GUI is told the pause started before
        /// the first tick.
        /// </summary>
        private void startPauseBetweenMillSpeedChange(int pauseTime)
        {
            m_pauseBetweenMillSpeedChange = pauseTime;
            informgui(COMPONENT_INTAKE_OPERATION_MESSAGE.PAUSE_BETWEEN_MILL_SPEED_CHANGE, true);
            m_pauseBetweenMillSpeedChangeTimer = new System.Threading.Timer(new TimerCallback(updatePauseBetweenMillSpeedChange), null,
                 m_pauseBetweenMillSpeedChangeTimerInterval, 0);
        }

        private void updatePauseBetweenMillSpeedChange(object state)
        {


            try
            {
                DateTime timerStartTime = DateTime.Now;


                informgui(COMPONENT_INTAKE_OPERATION_MESSAGE.PAUSE_BETWEEN_MILL_SPEED_CHANGE, false);

                // The post-decrement compares the old value. With a pauseTime of 3, ticks see 3, 2
                // and 1 and continue, and the fourth tick sees 0 and ends the pause, so it lasts
                // pauseTime + 1 intervals.
                if (m_pauseBetweenMillSpeedChange-- <= 0)
                {
                    stopPauseBetweenMillSpeedChange();
                    // The state at the end of the pause picks the continuation. The two
                    // pause-completed states for physical intake and the over-limit reset go to
                    // finishIntake, RESET_MILL_SPEED_PAUSE_COMPLETED goes to
                    // finishIntakeAfterPause, and other states only stop the timer.
                    switch (m_state)
                    {

                        // Intake pause between mill speed change
                        case COMPONENTINTAKE.PHYSICAL_INTAKE_PAUSE_COMPLETED:
                            {
                                m_pauseBetweenMillSpeedChangeDone = true;

                                finishIntake();

                                break;
                            }

                        case COMPONENTINTAKE.RESET_MILL_SPEED_AFTER_OVERLIMIT_PAUSE_COMPLETED:
                            {
                                m_pauseBetweenMillSpeedChangeDone = true;

                                finishIntake();

                                break;
                            }

                        case COMPONENTINTAKE.RESET_MILL_SPEED_PAUSE_COMPLETED:
                            {
                                m_pauseBetweenMillSpeedChangeDone = true;

                                finishIntakeAfterPause();

                                break;
                            }

                        default:
                            {
                                break;
                            }
                    }
                }

                // A stopped timer is not rescheduled. Otherwise the next due time is the interval
                // minus the time spent in this callback, clamped at 0, so an interval of 1000 ms
                // and a 150 ms callback give 850 ms.
                if (m_pauseBetweenMillSpeedChangeTimer != null)
                {
                    TimeSpan timerActionTimeSpan = new TimeSpan(DateTime.Now.Ticks - timerStartTime.Ticks);
                    m_pauseBetweenMillSpeedChangeTimer.Change((int)(timerActionTimeSpan.TotalMilliseconds < m_pauseBetweenMillSpeedChangeTimerInterval ?
                        m_pauseBetweenMillSpeedChangeTimerInterval - timerActionTimeSpan.TotalMilliseconds : 0), 0);
                }
            }
            catch (StopProgramLineException _sex)
            {
                // Exceptions from the continuation cannot leave the timer thread. Each one is
                // turned into a code passed to resumeTheSuspendedCaller with running set to false,
                // so the suspended caller rethrows it, and a stop also halts all running equipment
                // first.
                stopAllRunningEquipment(true, false);

                m_log.logALineToFile("Intake stopped: " + _sex.Message + _sex.StackTrace, true);

                resumeTheSuspendedCaller(COMPONENT_INTAKE_EXCEPTIONS.STOP_PROGRAM_LINE_EXCEPTION, false);
            }
            catch (DataValidatingException _dex)
            {
                m_log.logALineToFile("eventOnCANSucceeded (Data validating error): " + _dex.Message + _dex.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_TYPE.NEW,
                    HARD_ALARM_DESCRIPTION.WRONG_DATA_VALIDATING, 0, 0, 0, _dex.ValidationSender, HARD_ALARM_DESCRIPTION_ENUM.NONE));
                resumeTheSuspendedCaller(COMPONENT_INTAKE_EXCEPTIONS.DATA_VALIDATING_EXCEPTION, false);
            }
            catch (NoRemoteScaleException)
            {
                // A missing remote scale during the mill speed reset raises a hard alarm naming an
                // unspecified source scale.
                AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_TYPE.NEW,
                    HARD_ALARM_DESCRIPTION.ERROR_RESET_MILLSPEED,
                    0, 0, 0, "", HARD_ALARM_DESCRIPTION_ENUM.SOURCE_SCALE_NOT_SPECIFIED));
                resumeTheSuspendedCaller(COMPONENT_INTAKE_EXCEPTIONS.NO_REMOTE_SCALE_EXCEPTION, false);
            }
            catch (Exception ex)
            {
                m_log.logALineToFile("Exception during eventOnCANSucceeded :" + ex.StackTrace, true);
                AlarmController.Instance.systemHardAlarm(createHardAlarmInstance(HARD_ALARM_TYPE.NEW, HARD_ALARM_DESCRIPTION.MODULE_FAILURE,
                    0, 0, 0, "", HARD_ALARM_DESCRIPTION_ENUM.NONE));
                resumeTheSuspendedCaller(COMPONENT_INTAKE_EXCEPTIONS.GENERAL_EXCEPTION, false);
            }
        }


        private void stopFlowMonitoring()
        {
            // Disposes and clears the flow timer if one exists. The log line is written even when
            // no timer was running.
            if (m_flowTimer != null)
            {
                m_flowTimer.Dispose();
                m_flowTimer = null;
            }

            m_log.logALineToFile("***********FLOW is no longer monitored ***********", true);
        }
    }
}
