/*
 * Simulates scale hardware by polling logical IO states in endless loops and writing back either
 * analog weight values or logical-unit change messages. The two mill simulators move the static
 * counters weightSignalAnalogOutValueScale1 and weightSignalAnalogOutValueScale2 by one step per
 * pass, clamp them to 0..100 and send each value as an IXVARIO_OUT_ message through ExecuteIOMsg.
 * The scale-2 drain also adds a step to the scale-1 counter, so those two methods share state. The
 * dual simulators and SimResidueFree instead look up a scale's RUNNING_STATUS logic IO and report
 * its state, shifted by plus or minus 3, through IOServiceInterface.logicalUnitChanged. Every
 * method loops forever, logs any exception to file and pauses between passes, so each one blocks
 * whatever calls it.
 */
using System;

namespace RunPDBServer
{
    partial class RunPDBServer
    {
        /// <summary>
        /// Simulates the scale-2 weight signal every 3 seconds. A pass sets fireLogic when an
        /// active component signal belongs to a silo feeding scale 2, and sets drainLogic when
        /// scale 2's outlet output is on or its closed input is off. It then moves the scale-2
        /// counter one step, writes it to logic ID 33401, and on a real drain step also raises the
        /// scale-1 counter on 33301.
        /// </summary>
        static void millSimScale2()
        {
            // Compared with each silo's IntakeAtScaleId and used to fetch the scale whose outlet
            // decides draining.
            const int SCALE_ID = 2;

            // These locals are reused across passes, but each is reassigned before it is read, so
            // a value left from an earlier pass is never sent.
            Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO logicIO = null;
            Lanrarex.Ixvario.PDBServer.BusinessEntities.IOMsg iomsg = null;
            Lanrarex.Ixvario.PDBServer.BusinessEntities.IODataMessage dataMsg = null;

            // The flags live outside the loop and are only cleared at the end of a pass.
            bool fireLogic = false;
            bool drainLogic = false;

            while (true)
            {
                // One try covers the whole pass, so an exception anywhere skips every send after
                // it as well as the flag reset.
                try
                {
                    #region Determine Logic Signal State
                    // Fire Logic
                    for (int i = 12001; i < 12100; i++)
                    {
                        // Scans logic IDs 12001 to 12099, 99 signals; the bound 12100 is exclusive
                        // and never read.
                        logicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(i).EntityObject;

                        // Only an active signal (state 1) leads to the component and silo lookups;
                        // inactive IDs cost one lookup each.
                        if (logicIO.LogicState == 1)
                        {
                            // The logic ID maps to a component number by offset: ID 12005 gives
                            // component 5, ID 12099 gives component 99.
                            int compNo = i - 12000;
                            Lanrarex.Ixvario.PDBServer.BusinessEntities.Component comp = (Lanrarex.Ixvario.PDBServer.BusinessEntities.Component)Lanrarex.Ixvario.PDBServer.BusinessEntities.ComponentHolder.Instance.getComponent(compNo).EntityObject;
                            // The component's FK_Silo_ID selects the silo whose intake settings
                            // decide which process controller and scale the run belongs to.
                            Lanrarex.Ixvario.PDBServer.BusinessEntities.Silo silo = (Lanrarex.Ixvario.PDBServer.BusinessEntities.Silo)Lanrarex.Ixvario.PDBServer.BusinessEntities.SiloHolder.Instance.getSilo(comp.FK_Silo_ID).EntityObject;

                            // An IntakeAtPcId of 0 is accepted like this machine's own ID, so such
                            // a silo counts on every machine.
                            if (silo.IntakeAtPcId == Lanrarex.Ixvario.PDBServer.BusinessEntities.ProcessControllerHolder.Instance.ThisMachine.Id
                                || silo.IntakeAtPcId == 0)
                            {
                                // An active signal whose silo feeds another scale does not end the
                                // scan; the loop goes on looking for one that matches scale 2.
                                if (silo.IntakeAtScaleId == SCALE_ID)
                                {
                                    fireLogic = true;
                                    // The first match is enough, since any further match would
                                    // only set the same flag.
                                    break;
                                }
                            }
                        }
                    }

                    // Drain Logic
                    Lanrarex.Ixvario.PDBServer.BusinessEntities.Scale scale = (Lanrarex.Ixvario.PDBServer.BusinessEntities.Scale)Lanrarex.Ixvario.PDBServer.BusinessEntities.ScaleHolder.Instance.getScale(SCALE_ID).EntityObject;

                    // With an OutletId of 0 or less no outlet is looked up and drainLogic stays
                    // false for this pass.
                    if (scale.OutletId > 0)
                    {
                        // The outlet's digital-out logic ID is checked first; its state 1 alone is
                        // enough to drain.
                        int outletDigitalOutLogicIndex = ((Lanrarex.Ixvario.PDBServer.BusinessEntities.MP_Outlet)Lanrarex.Ixvario.PDBServer.BusinessEntities.MP_OutletHolder.Instance.getOutlet(scale.OutletId).EntityObject).OutletDigitalOutLogicId;
                        logicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(outletDigitalOutLogicIndex).EntityObject;

                        if (logicIO.LogicState == 1)
                        {
                            drainLogic = true;
                        }
                        else
                        {
                            // Only reached when the output is off: the outlet is looked up again
                            // and a closed-input state of 0 also counts as draining, so either
                            // condition sets drainLogic.
                            int outletDigitalInLogicIndex = ((Lanrarex.Ixvario.PDBServer.BusinessEntities.MP_Outlet)Lanrarex.Ixvario.PDBServer.BusinessEntities.MP_OutletHolder.Instance.getOutlet(scale.OutletId).EntityObject).OutletClosedDigitalInLogicId;
                            logicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(outletDigitalInLogicIndex).EntityObject;

                            if (logicIO.LogicState == 0)
                            {
                                drainLogic = true;
                            }
                        }
                    }
                    #endregion

                    // Raised only when the drain really lowered the scale-2 counter, so scale 1
                    // gains a step exactly when scale 2 loses one.
                    bool setWeightIncreaseTo1 = false;

                    // When both flags are set, this block raises the counter and the drain block
                    // lowers it in the same pass, sending two messages. From 50 it goes 51 then
                    // back to 50; from 100 it stays 100 then drops to 99. Either way scale 1 gains
                    // a step.
                    if (fireLogic)
                    {
                        // Logic ID 33401 carries the scale-2 weight output in every branch of this
                        // method.
                        logicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(33401).EntityObject;

                        Lanrarex.Ixvario.PDBServer.BusinessEntities.PhysicIO physicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.PhysicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;

                        iomsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IOMsg();
                        // Each message gets its own ID from UniqueIdCreater.
                        iomsg.Id = Lanrarex.Ixvario.PDBServer.BusinessComponents.UniqueIdCreater.Instance.getUniqueId();
                        dataMsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IODataMessage();
                        dataMsg.IoMessageType = Lanrarex.Ixvario.PDBServer.BusinessEntities.IO_MESSAGE_TYPE.IXVARIO_OUT_;
                        dataMsg.LogicalId = logicIO.LogicId;
                        // getPhysicalId is given the message with only its type and LogicalId set,
                        // and its return value replaces dataMsg before TheValue is filled in.
                        dataMsg = Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);

                        // Step up with a ceiling of 100: 99 becomes 100, and any value above 99 is
                        // forced to 100.
                        if (weightSignalAnalogOutValueScale2 <= 99)
                        {
                            weightSignalAnalogOutValueScale2++;
                            dataMsg.TheValue = weightSignalAnalogOutValueScale2;
                        }
                        else
                        {
                            weightSignalAnalogOutValueScale2 = 100;
                            dataMsg.TheValue = 100;
                        }
                        // The message carries this single data message and is executed at once,
                        // before the drain block runs.
                        iomsg.addDataMessage(dataMsg);
                        Lanrarex.Ixvario.PDBServer.BusinessWorkflows.ExecuteIOMsg.Instance.executeIOMsg(iomsg);
                    }

                    if (drainLogic)
                    {
                        // The drain writes the same output, 33401, so both directions act on one
                        // signal.
                        logicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(33401).EntityObject;

                        Lanrarex.Ixvario.PDBServer.BusinessEntities.PhysicIO physicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.PhysicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;

                        iomsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IOMsg();
                        iomsg.Id = Lanrarex.Ixvario.PDBServer.BusinessComponents.UniqueIdCreater.Instance.getUniqueId();
                        dataMsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IODataMessage();
                        dataMsg.IoMessageType = Lanrarex.Ixvario.PDBServer.BusinessEntities.IO_MESSAGE_TYPE.IXVARIO_OUT_;
                        dataMsg.LogicalId = logicIO.LogicId;
                        dataMsg = Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);

                        // Step down with a floor of 0: 1 becomes 0 and still raises
                        // setWeightIncreaseTo1, while at 0 or below the counter is forced to 0 and
                        // scale 1 gains nothing.
                        if (weightSignalAnalogOutValueScale2 >= 1)
                        {
                            weightSignalAnalogOutValueScale2--;
                            dataMsg.TheValue = weightSignalAnalogOutValueScale2;
                            setWeightIncreaseTo1 = true;
                        }
                        else
                        {
                            weightSignalAnalogOutValueScale2 = 0;
                            dataMsg.TheValue = 0;
                        }
                        iomsg.addDataMessage(dataMsg);
                        Lanrarex.Ixvario.PDBServer.BusinessWorkflows.ExecuteIOMsg.Instance.executeIOMsg(iomsg);

                        // Only after the scale-2 message has been executed is the scale-1 counter
                        // raised, so the two outputs change in that order.
                        if (setWeightIncreaseTo1)
                        {
                            // Logic ID 33301 is the scale-1 weight output, the same one
                            // millSimScaleLiquidFeeding1 writes, so both methods move
                            // weightSignalAnalogOutValueScale1.
                            logicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(33301).EntityObject;

                            physicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.PhysicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder. Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;

                            iomsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IOMsg();
                            iomsg.Id = Lanrarex.Ixvario.PDBServer.BusinessComponents.UniqueIdCreater.Instance.getUniqueId();
                            dataMsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IODataMessage();
                            dataMsg.IoMessageType = Lanrarex.Ixvario.PDBServer.BusinessEntities.IO_MESSAGE_TYPE.IXVARIO_OUT_;
                            dataMsg.LogicalId = logicIO.LogicId;
                            dataMsg = Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);

                            // Same ceiling as the fire step: a scale-1 counter already at 100
                            // absorbs the step without change.
                            if (weightSignalAnalogOutValueScale1 <= 99)
                            {
                                weightSignalAnalogOutValueScale1++;
                                dataMsg.TheValue = weightSignalAnalogOutValueScale1;
                            }
                            else
                            {
                                weightSignalAnalogOutValueScale1 = 100;
                                dataMsg.TheValue = 100;
                            }
                            iomsg.addDataMessage(dataMsg);
                            Lanrarex.Ixvario.PDBServer.BusinessWorkflows.ExecuteIOMsg.Instance.executeIOMsg(iomsg);
                        }
                    }

                    // With neither flag the current counter is resent unchanged, so 33401 is
                    // written on every pass even while idle.
                    if (!drainLogic && !fireLogic)
                    {
                        logicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(33401).EntityObject;

                        Lanrarex.Ixvario.PDBServer.BusinessEntities.PhysicIO physicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.PhysicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;

                        iomsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IOMsg();
                        iomsg.Id = Lanrarex.Ixvario.PDBServer.BusinessComponents.UniqueIdCreater.Instance.getUniqueId();
                        dataMsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IODataMessage();
                        dataMsg.IoMessageType = Lanrarex.Ixvario.PDBServer.BusinessEntities.IO_MESSAGE_TYPE.IXVARIO_OUT_;
                        dataMsg.LogicalId = logicIO.LogicId;
                        dataMsg = Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);
                        dataMsg.TheValue = weightSignalAnalogOutValueScale2;
                        iomsg.addDataMessage(dataMsg);
                        Lanrarex.Ixvario.PDBServer.BusinessWorkflows.ExecuteIOMsg.Instance.executeIOMsg(iomsg);
                    }

                    // The flags are cleared only at the end of a pass that did not throw; a pass
                    // that throws after setting a flag carries it into the next pass.
                    fireLogic = false;
                    drainLogic = false;
                }
                catch (System.Exception ex)
                {
                    // The message and stack trace are logged and the loop carries on with the next
                    // pass.
                    Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.logALineToFile(ex.Message + "\n" + ex.StackTrace, true);
                }

                // Passes are 3 seconds apart, so a full ramp of the counter from 0 to 100 takes
                // 100 passes, about 300 seconds.
                System.Threading.Thread.Sleep(3000);
            }
        }

        /// <summary>
        /// Simulates the scale-1 weight signal on logic ID 33301 every 3 seconds. An active
        /// component signal for a silo feeding scale 1 raises the counter one step, an active logic
        /// ID 13003 lowers it one step, and otherwise the current value is resent. No other counter
        /// is touched here, but millSimScale2's drain also raises weightSignalAnalogOutValueScale1.
        /// </summary>
        static void millSimScaleLiquidFeeding1()
        {
            // Compared with each silo's IntakeAtScaleId to decide whether a run belongs to scale
            // 1.
            const int SCALE_ID = 1;
            Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO logicIO = null;
            Lanrarex.Ixvario.PDBServer.BusinessEntities.IOMsg iomsg = null;
            Lanrarex.Ixvario.PDBServer.BusinessEntities.IODataMessage dataMsg = null;

            // Flags persist across passes and are cleared only at the end of a pass that did not
            // throw.
            bool fireLogic = false;
            bool drainLogic = false;

            Lanrarex.Ixvario.PDBServer.BusinessEntities.Scale scale_liquid = (Lanrarex.Ixvario.PDBServer.BusinessEntities.Scale)Lanrarex.Ixvario.PDBServer.BusinessEntities.ScaleHolder.Instance.getScale(2).EntityObject;

            while (true)
            {
                try
                {
                    #region Determine Logic Signal State
                    // Fire Logic

                    for (int i = 12001; i < 12100; i++)
                    {
                        // Same scan as in millSimScale2: logic IDs 12001 to 12099, stopping at the
                        // first match.
                        logicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(i).EntityObject;

                        if (logicIO.LogicState == 1)
                        {
                            // Logic ID 12007, for example, gives component 7.
                            int compNo = i - 12000;

                            Lanrarex.Ixvario.PDBServer.BusinessEntities.Component comp = (Lanrarex.Ixvario.PDBServer.BusinessEntities.Component)Lanrarex.Ixvario.PDBServer.BusinessEntities.ComponentHolder.Instance.getComponent(compNo).EntityObject;

                            Lanrarex.Ixvario.PDBServer.BusinessEntities.Silo silo = (Lanrarex.Ixvario.PDBServer.BusinessEntities.Silo)Lanrarex.Ixvario.PDBServer.BusinessEntities.SiloHolder.Instance.getSilo(comp.FK_Silo_ID).EntityObject;

                            // A silo whose IntakeAtPcId is 0 counts on every machine, like one
                            // assigned to this machine.
                            if (silo.IntakeAtPcId == Lanrarex.Ixvario.PDBServer.BusinessEntities.ProcessControllerHolder.Instance.ThisMachine.Id
                                || silo.IntakeAtPcId == 0)
                            {
                                // Only silos feeding scale 1 start a run here; other active
                                // signals are passed over.
                                if (silo.IntakeAtScaleId == SCALE_ID)
                                {
                                    fireLogic = true;
                                    break;
                                }
                            }
                        }
                    }

                    // Drain Logic

                    for (int i = 13003; i < 13004; i++)
                    {
                        // The drain scan covers only logic ID 13003, since the bound 13004 is
                        // exclusive.
                        logicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(i).EntityObject;

                        // The null check makes an entry whose EntityObject is null count as not
                        // draining instead of throwing.
                        if (logicIO != null && logicIO.LogicState == 1)
                        {
                            drainLogic = true;
                            break;
                        }
                    }

                    #endregion


                    // If both flags are set, the counter rises and falls in one pass: from 40 it
                    // goes 41 then back to 40, from 100 it stays 100 then drops to 99.
                    if (fireLogic)
                    {
                        logicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(33301).EntityObject;

                        Lanrarex.Ixvario.PDBServer.BusinessEntities.PhysicIO physicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.PhysicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;

                        iomsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IOMsg();

                        iomsg.Id = Lanrarex.Ixvario.PDBServer.BusinessComponents.UniqueIdCreater.Instance.getUniqueId();

                        dataMsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IODataMessage();

                        dataMsg.IoMessageType = Lanrarex.Ixvario.PDBServer.BusinessEntities.IO_MESSAGE_TYPE.IXVARIO_OUT_;

                        dataMsg.LogicalId = logicIO.LogicId;

                        // getPhysicalId's return value replaces dataMsg before TheValue is set.
                        dataMsg = Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);

                        // Ceiling of 100: 99 becomes 100, anything above 99 is forced to 100.
                        if (weightSignalAnalogOutValueScale1 <= 99)
                        {
                            weightSignalAnalogOutValueScale1++;
                            dataMsg.TheValue = weightSignalAnalogOutValueScale1;
                        }
                        else
                        {
                            weightSignalAnalogOutValueScale1 = 100;
                            dataMsg.TheValue = 100;
                        }

                        iomsg.addDataMessage(dataMsg);

                        // Executed at once, so in a pass with both flags the increase goes out
                        // before the decrease.
                        Lanrarex.Ixvario.PDBServer.BusinessWorkflows.ExecuteIOMsg.Instance.executeIOMsg(iomsg);
                    }

                    if (drainLogic)
                    {
                        logicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(33301).EntityObject;

                        Lanrarex.Ixvario.PDBServer.BusinessEntities.PhysicIO physicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.PhysicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;

                        iomsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IOMsg();

                        iomsg.Id = Lanrarex.Ixvario.PDBServer.BusinessComponents.UniqueIdCreater.Instance.getUniqueId();

                        dataMsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IODataMessage();

                        dataMsg.IoMessageType = Lanrarex.Ixvario.PDBServer.BusinessEntities.IO_MESSAGE_TYPE.IXVARIO_OUT_;

                        dataMsg.LogicalId = logicIO.LogicId;

                        dataMsg = Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);

                        // Floor of 0: 1 becomes 0, and 0 or anything below is forced to 0.
                        if (weightSignalAnalogOutValueScale1 >= 1)
                        {
                            weightSignalAnalogOutValueScale1--;
                            dataMsg.TheValue = weightSignalAnalogOutValueScale1;
                        }
                        else
                        {
                            weightSignalAnalogOutValueScale1 = 0;
                            dataMsg.TheValue = 0;
                        }

                        iomsg.addDataMessage(dataMsg);

                        Lanrarex.Ixvario.PDBServer.BusinessWorkflows.ExecuteIOMsg.Instance.executeIOMsg(iomsg);
                    }

                    // With neither flag the unchanged counter is resent, so 33301 is refreshed
                    // every pass.
                    if (!drainLogic && !fireLogic)
                    {
                        logicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(33301).EntityObject;

                        Lanrarex.Ixvario.PDBServer.BusinessEntities.PhysicIO physicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.PhysicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;

                        iomsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IOMsg();

                        iomsg.Id = Lanrarex.Ixvario.PDBServer.BusinessComponents.UniqueIdCreater.Instance.getUniqueId();

                        dataMsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IODataMessage();

                        dataMsg.IoMessageType = Lanrarex.Ixvario.PDBServer.BusinessEntities.IO_MESSAGE_TYPE.IXVARIO_OUT_;

                        dataMsg.LogicalId = logicIO.LogicId;

                        dataMsg = Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getPhysicalId(dataMsg);

                        dataMsg.TheValue = weightSignalAnalogOutValueScale1;

                        iomsg.addDataMessage(dataMsg);

                        Lanrarex.Ixvario.PDBServer.BusinessWorkflows.ExecuteIOMsg.Instance.executeIOMsg(iomsg);
                    }

                    // Inside the try, so a pass that throws after setting a flag carries it into
                    // the next pass.
                    fireLogic = false;
                    drainLogic = false;
                }
                catch (System.Exception ex)
                {
                    // Logged, and the loop continues after the pause.
                    Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.logALineToFile(ex.Message + "\n" + ex.StackTrace, true);
                }

                // 3 seconds per pass: one step every 3 seconds, about 300 seconds from 0 to 100.
                System.Threading.Thread.Sleep(3000);
            }
        }

        /// <summary>
        /// For scale 1, polls every 100 ms and reports run and drain signals as logical-unit
        /// changes of the scale's RUNNING_STATUS IO rather than as analog values.
        /// </summary>
        static void dualSimScale1()
        {
            const int SCALE_ID = 1;
            Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO logicIO = null;
            Lanrarex.Ixvario.PDBServer.BusinessEntities.PhysicIO physicIO = null;
            Lanrarex.Ixvario.PDBServer.BusinessEntities.IODataMessage dataMsg = null;

            // Cleared only at the end of a pass that did not throw.
            bool runStateExist = false;
            bool drainStateExist = false;

            // Refetched from ScaleHolder in each block that needs it, so a change to the scale
            // takes effect on the next send.
            Lanrarex.Ixvario.PDBServer.BusinessEntities.Scale scale_1 = null;
            while (true)
            {
                try
                {
                    #region Find Run And Drain State Change Node
                    // Run requires both an active component signal in 12001..12099 and
                    // ProgramInterpreter reporting scale 1 as active; unlike the mill simulators,
                    // no silo is consulted.
                    for (int i = 12001; i < 12100; i++)
                    {
                        logicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(i).EntityObject;

                        // getActiveScaleId is queried again for each active signal, and the scan
                        // stops on the first one where it matches.
                        if (logicIO.LogicState == 1
                            && SCALE_ID == Lanrarex.Ixvario.PDBServer.BusinessWorkflows.ProgramInterpreter.Instance.getActiveScaleId())
                        {
                            runStateExist = true;
                            break;
                        }
                    }

                    // Drain signals for scale 1 are logic IDs 10041 to 10050 inclusive, ten
                    // entries; any one at state 1 is enough.
                    for (int i = 10041; i <= 10050; i++)
                    {
                        logicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(i).EntityObject;

                        if (logicIO.LogicState == 1)
                        {
                            drainStateExist = true;
                            break;
                        }
                    }
                    #endregion

                    #region Change Run And Drain State
                    if (runStateExist)
                    {
                        // The scale's ScaleComponentsHT entry for RUNNING_STATUS gives the logic
                        // IO whose state is reported.
                        scale_1 = (Lanrarex.Ixvario.PDBServer.BusinessEntities.Scale)Lanrarex.Ixvario.PDBServer.BusinessEntities.ScaleHolder.Instance.getScale(SCALE_ID).EntityObject;

                        logicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(((Lanrarex.Ixvario.PDBServer.BusinessEntities.ScaleComponents)scale_1.ScaleComponentsHT[Lanrarex.Ixvario.PDBServer.BusinessEntities.SCALE_DESCRIPTION.RUNNING_STATUS]).FK_LogicIO_ID).EntityObject;

                        // The physical IO is needed for its IO module ID, which addresses the
                        // change message.
                        physicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.PhysicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;

                        Lanrarex.Ixvario.PDBServer.BusinessEntities.IOMsg iomsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IOMsg();
                        iomsg.Id = Lanrarex.Ixvario.PDBServer.BusinessComponents.UniqueIdCreater.Instance.getUniqueId();

                        dataMsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IODataMessage();
                        // IO_LU_CHANGE with a Node, not an IXVARIO_OUT_ output with a LogicalId as
                        // in the mill simulators.
                        dataMsg.IoMessageType = Lanrarex.Ixvario.PDBServer.BusinessEntities.IO_MESSAGE_TYPE.IO_LU_CHANGE;
                        dataMsg.Node = physicIO.FK_IOModule_ID;
                        // The reported value is the running-status state plus 3: state 0 sends 3,
                        // state 1 sends 4.
                        dataMsg.TheValue = logicIO.LogicState + 3;
                        iomsg.addDataMessage(dataMsg);

                        // Goes to IOServiceInterface.logicalUnitChanged rather than to
                        // ExecuteIOMsg.
                        Lanrarex.Ixvario.PDBServer.ServiceInterface.IOServiceInterface.Instance.logicalUnitChanged(iomsg);
                    }
                    #endregion

                    #region Change Run And Drain State
                    // Runs after the run block when both flags are set, and re-reads the
                    // running-status IO, so its value reflects any state change the run message
                    // caused.
                    if (drainStateExist)
                    {
                        scale_1 = (Lanrarex.Ixvario.PDBServer.BusinessEntities.Scale)Lanrarex.Ixvario.PDBServer.BusinessEntities.ScaleHolder.Instance.getScale(SCALE_ID).EntityObject;

                        logicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(((Lanrarex.Ixvario.PDBServer.BusinessEntities.ScaleComponents)scale_1.ScaleComponentsHT[Lanrarex.Ixvario.PDBServer.BusinessEntities.SCALE_DESCRIPTION.RUNNING_STATUS]).FK_LogicIO_ID).EntityObject;

                        physicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.PhysicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;

                        Lanrarex.Ixvario.PDBServer.BusinessEntities.IOMsg iomsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IOMsg();
                        iomsg.Id = Lanrarex.Ixvario.PDBServer.BusinessComponents.UniqueIdCreater.Instance.getUniqueId();

                        dataMsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IODataMessage();
                        dataMsg.IoMessageType = Lanrarex.Ixvario.PDBServer.BusinessEntities.IO_MESSAGE_TYPE.IO_LU_CHANGE;
                        dataMsg.Node = physicIO.FK_IOModule_ID;
                        // State minus 3: state 1 sends -2, state 0 sends -3.
                        dataMsg.TheValue = logicIO.LogicState - 3;
                        iomsg.addDataMessage(dataMsg);

                        Lanrarex.Ixvario.PDBServer.ServiceInterface.IOServiceInterface.Instance.logicalUnitChanged(iomsg);
                    }
                    #endregion

                    // Inside the try: a pass that throws keeps its flags for the next pass.
                    runStateExist = false;
                    drainStateExist = false;
                }
                catch (System.Exception ex)
                {
                    // Logged, and polling continues after the pause.
                    Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.logALineToFile(ex.Message + "\n" + ex.StackTrace, true);
                }

                // 100 ms between passes, so while a signal stays active its message repeats about
                // ten times a second.
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Same as dualSimScale1 but for scale 2: run needs ProgramInterpreter to report scale 2 as
        /// active, and drain signals are logic IDs 10051 to 10060, the ten IDs right after scale
        /// 1's.
        /// </summary>
        static void dualSimScale2()
        {
            const int SCALE_ID = 2;
            Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO logicIO = null;
            Lanrarex.Ixvario.PDBServer.BusinessEntities.PhysicIO physicIO = null;
            Lanrarex.Ixvario.PDBServer.BusinessEntities.IODataMessage dataMsg = null;

            // Cleared only at the end of a pass that did not throw.
            bool runStateExist = false;
            bool drainStateExist = false;

            Lanrarex.Ixvario.PDBServer.BusinessEntities.Scale scale_2 = null;
            while (true)
            {
                try
                {
                    #region Find Run And Drain State Change Node
                    // Any active component signal counts, provided scale 2 is the active scale at
                    // that moment.
                    for (int i = 12001; i < 12100; i++)
                    {
                        logicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(i).EntityObject;

                        if (logicIO.LogicState == 1
                            && SCALE_ID == Lanrarex.Ixvario.PDBServer.BusinessWorkflows.ProgramInterpreter.Instance.getActiveScaleId())
                        {
                            runStateExist = true;
                            break;
                        }
                    }

                    // Ten drain IDs, 10051 to 10060 inclusive; the first at state 1 sets the flag.
                    for (int i = 10051; i <= 10060; i++)
                    {
                        logicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(i).EntityObject;

                        if (logicIO.LogicState == 1)
                        {
                            drainStateExist = true;
                            break;
                        }
                    }
                    #endregion

                    #region Change Run And Drain State
                    if (runStateExist)
                    {
                        scale_2 = (Lanrarex.Ixvario.PDBServer.BusinessEntities.Scale)Lanrarex.Ixvario.PDBServer.BusinessEntities.ScaleHolder.Instance.getScale(SCALE_ID).EntityObject;

                        // Scale 2's RUNNING_STATUS component names the logic IO whose state is
                        // reported.
                        logicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(((Lanrarex.Ixvario.PDBServer.BusinessEntities.ScaleComponents)scale_2.ScaleComponentsHT[Lanrarex.Ixvario.PDBServer.BusinessEntities.SCALE_DESCRIPTION.RUNNING_STATUS]).FK_LogicIO_ID).EntityObject;

                        physicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.PhysicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;

                        Lanrarex.Ixvario.PDBServer.BusinessEntities.IOMsg iomsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IOMsg();
                        iomsg.Id = Lanrarex.Ixvario.PDBServer.BusinessComponents.UniqueIdCreater.Instance.getUniqueId();

                        dataMsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IODataMessage();
                        dataMsg.IoMessageType = Lanrarex.Ixvario.PDBServer.BusinessEntities.IO_MESSAGE_TYPE.IO_LU_CHANGE;
                        // Addressed to the IO module of the running-status physical IO.
                        dataMsg.Node = physicIO.FK_IOModule_ID;
                        // Plus 3: state 0 sends 3, state 1 sends 4.
                        dataMsg.TheValue = logicIO.LogicState + 3;
                        iomsg.addDataMessage(dataMsg);

                        Lanrarex.Ixvario.PDBServer.ServiceInterface.IOServiceInterface.Instance.logicalUnitChanged(iomsg);
                    }
                    #endregion

                    #region Change Run And Drain State
                    // Runs after the run message when both flags are set and reads the
                    // running-status state again.
                    if (drainStateExist)
                    {
                        scale_2 = (Lanrarex.Ixvario.PDBServer.BusinessEntities.Scale)Lanrarex.Ixvario.PDBServer.BusinessEntities.ScaleHolder.Instance.getScale(SCALE_ID).EntityObject;

                        logicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(((Lanrarex.Ixvario.PDBServer.BusinessEntities.ScaleComponents)scale_2.ScaleComponentsHT[Lanrarex.Ixvario.PDBServer.BusinessEntities.SCALE_DESCRIPTION.RUNNING_STATUS]).FK_LogicIO_ID).EntityObject;

                        physicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.PhysicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;

                        Lanrarex.Ixvario.PDBServer.BusinessEntities.IOMsg iomsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IOMsg();
                        iomsg.Id = Lanrarex.Ixvario.PDBServer.BusinessComponents.UniqueIdCreater.Instance.getUniqueId();

                        dataMsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IODataMessage();
                        dataMsg.IoMessageType = Lanrarex.Ixvario.PDBServer.BusinessEntities.IO_MESSAGE_TYPE.IO_LU_CHANGE;
                        dataMsg.Node = physicIO.FK_IOModule_ID;
                        // Minus 3: state 1 sends -2, state 0 sends -3.
                        dataMsg.TheValue = logicIO.LogicState - 3;
                        iomsg.addDataMessage(dataMsg);

                        Lanrarex.Ixvario.PDBServer.ServiceInterface.IOServiceInterface.Instance.logicalUnitChanged(iomsg);
                    }
                    #endregion

                    // A pass that throws skips this reset and carries its flags forward.
                    runStateExist = false;
                    drainStateExist = false;
                }
                catch (System.Exception ex)
                {
                    Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.logALineToFile(ex.Message + "\n" + ex.StackTrace, true);
                }

                // Polls every 100 ms, like dualSimScale1.
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Every 250 ms, checks scales 1 to 5 and, for each scale whose condition holds, sends the
        /// drain-style logical-unit change (running-status state minus 3). No flags are kept: the
        /// condition is evaluated afresh each pass, so the message repeats while it holds.
        /// </summary>
        static void SimResidueFree()
        {
            Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO logicIO = null;
            Lanrarex.Ixvario.PDBServer.BusinessEntities.PhysicIO physicIO = null;
            Lanrarex.Ixvario.PDBServer.BusinessEntities.IODataMessage dataMsg = null;
            Lanrarex.Ixvario.PDBServer.BusinessEntities.Scale scale = null;

            while (true)
            {
                // One try covers all five scales, so an exception on one scale skips the scales
                // after it until the next pass.
                try
                {
                    #region Find Run And Drain State Change Node
                    // Scale IDs 1 to 5 inclusive.
                    for (int scaleId = 1; scaleId <= 5; scaleId++)
                    {
                        // Each scale's signals sit 100 IDs after the previous scale's: scale 1
                        // uses offset 0, scale 3 uses 200 and so reads 13203, 13204 and 13220.
                        int offset = (scaleId - 1) * 100;

                        // Either of the first two signals at state 1, together with the third at
                        // state 1, triggers the message. Evaluation short-circuits: if
                        // 13003+offset is active, 13004+offset is not read, and 13020+offset is
                        // read only when one of the first two is active.
                        if ((((Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(13003 + offset).EntityObject).LogicState == 1
                             || ((Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(13004 + offset).EntityObject).LogicState == 1)
                            && ((Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(13020 + offset).EntityObject).LogicState == 1)
                        {
                            // The scale is fetched only for a scale that passed the check.
                            scale = (Lanrarex.Ixvario.PDBServer.BusinessEntities.Scale)Lanrarex.Ixvario.PDBServer.BusinessEntities.ScaleHolder.Instance.getScale(scaleId).EntityObject;

                            // The scale's RUNNING_STATUS entry gives the logic IO whose state is
                            // reported.
                            logicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getLogicIO(((Lanrarex.Ixvario.PDBServer.BusinessEntities.ScaleComponents)scale.ScaleComponentsHT[Lanrarex.Ixvario.PDBServer.BusinessEntities.SCALE_DESCRIPTION.RUNNING_STATUS]).FK_LogicIO_ID).EntityObject;

                            physicIO = (Lanrarex.Ixvario.PDBServer.BusinessEntities.PhysicIO)Lanrarex.Ixvario.PDBServer.BusinessEntities.LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject;

                            Lanrarex.Ixvario.PDBServer.BusinessEntities.IOMsg iomsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IOMsg();
                            iomsg.Id = Lanrarex.Ixvario.PDBServer.BusinessComponents.UniqueIdCreater.Instance.getUniqueId();

                            dataMsg = new Lanrarex.Ixvario.PDBServer.BusinessEntities.IODataMessage();
                            dataMsg.IoMessageType = Lanrarex.Ixvario.PDBServer.BusinessEntities.IO_MESSAGE_TYPE.IO_LU_CHANGE;
                            // Addressed to the IO module of the running-status physical IO.
                            dataMsg.Node = physicIO.FK_IOModule_ID;
                            // Minus 3, as in the dual simulators' drain: state 1 sends -2, state 0
                            // sends -3.
                            dataMsg.TheValue = logicIO.LogicState - 3;
                            iomsg.addDataMessage(dataMsg);

                            // Each matching scale gets its own message and call within the same
                            // pass.
                            Lanrarex.Ixvario.PDBServer.ServiceInterface.IOServiceInterface.Instance.logicalUnitChanged(iomsg);
                        }
                    }
                    #endregion

                }
                catch (Exception ex)
                {
                    // Logged with the stack trace; the loop is not left.
                    Lanrarex.Ixvario.PDBServer.BusinessComponents.LogToFile.Instance.logALineToFile(ex.Message + "\n" + ex.StackTrace, true);
                }

                // The pause is outside the try block. A pass that throws is logged and still
                // waits before the next pass starts.
                System.Threading.Thread.Sleep(250);
            }
        }
    }
}
