/*
 * Runs a background feedback loop that reads a mill's analog power signal and steps a component's
 * intake speed output up or down to keep power near an optimum band. The constructor resolves the
 * scale and component and derives the analog input id. startAdjustIntakeRate switches on polling
 * of that input and starts runAdjustIntakeRate, which waits one settle period and then checks
 * power once a second. Each speed change is followed by a settle wait through pause, which keeps
 * watching for overload and calls boostMill when the maximum is exceeded. The continueAdjusting
 * flag is shared between the caller's thread and the worker, and clearing it makes the wait loops
 * throw StopProgramLineException to unwind the worker.
 */
namespace Lanrarex.Ixvario.PDBServer.BusinessComponents
{
    using System;
    using Lanrarex.Ixvario.PDBServer.BusinessEntities;
    using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;

    public class AdjustIntakeRate
    {
        /// <summary>
        /// Poll period passed to the I/O layer when polling of the power input is switched on;
        /// passing 0 instead switches polling off, as stopAdjustIntakeRate does.
        /// </summary>
        private const int POLL_TIME_INTERVAL_IN_MS = 50;
        private const int PAUSETIME_BETWEEN_CHECKS_IN_SEC = 1;
        private Scale scale;
        private Component component;
        /// <summary>
        /// Read by the worker thread in every wait loop; it is set true before the thread starts
        /// and set false by the caller to stop it.
        /// </summary>
        private bool continueAdjusting;
        private int logicalId;
        /// <summary>
        /// Current intake speed in percent, kept within 0..100 by the raise, lower and boost steps.
        /// It starts from the component's extract speed, not from a hardware reading.
        /// </summary>
        private int intakeSpeedInProcent;

        public AdjustIntakeRate(int scaleId, int componentId)
        {
            this.scale = (Scale)ScaleHolder.Instance.getScale(scaleId).EntityObject;
            this.component = (Component)ComponentHolder.Instance.getComponent(componentId).EntityObject;
            // Each scale owns a block of 100 logical ids, so scale 1 reads input 43004, scale 2
            // reads 43104 and scale 3 reads 43204.
            this.logicalId = 43004 + ((this.scale.Id - 1) * 100);
            this.intakeSpeedInProcent = this.component.ExtractSpeed;
        }

        public void startAdjustIntakeRate()
        {
            this.continueAdjusting = true;
            // Polling is switched on before the thread starts, so the LogicState read in
            // calcPowerConsumption is being refreshed. If this I/O message fails,
            // StopProgramLineException is thrown on the caller's thread and no worker is started.
            this.pollAnalogIn(this.logicalId, POLL_TIME_INTERVAL_IN_MS);
            new System.Threading.Thread(new System.Threading.ThreadStart(this.runAdjustIntakeRate)).Start();
        }

        public void stopAdjustIntakeRate()
        {
            this.continueAdjusting = false;
            // Only the flag stops the worker, which sees it at its next check: within about 0.5 s
            // in pause, 0.1 s in boostMill, or after the current 1 s sleep. If this call throws,
            // the zeroing below is skipped.
            this.pollAnalogIn(this.logicalId, 0);
            this.scale.AdSignalMill = 0;
            this.scale.ActualMillPowerConsumption = 0.0;
        }

        public void runAdjustIntakeRate()
        {
            try
            {
                // The settle time comes from this scale's equipment entry. Values below 1 are
                // raised to 1, so the first wait lasts at least a second. A missing entry fails
                // the cast chain and lands in the general catch.
                int timeInSec = ((EquipmentList)this.component.EquipmentListHT[this.scale.Id]).TimeInSec;
                if (timeInSec < 1)
                {
                    timeInSec = 1;
                }
                this.pause(timeInSec);
                while (this.continueAdjusting)
                {
                    this.checkPowerConsumption();
                    // One check per second. A speed change inside checkPowerConsumption adds its
                    // own settle wait before the next check.
                    System.Threading.Thread.Sleep(0x3e8);
                }
            }
            catch (StopProgramLineException)
            {
            }
            catch (Exception exception)
            {
                // Any other failure ends adjusting for good: it is logged, polling is turned off
                // and the scale's mill signal and power are zeroed, which is the same end state
                // stopAdjustIntakeRate leaves.
                LogToFile.Instance.logALineToFile(exception.Message + "\n" + exception.StackTrace, true);
                try
                {
                    // A failure to stop polling is swallowed here so that the zeroing below still
                    // runs.
                    this.pollAnalogIn(this.logicalId, 0);
                }
                catch (StopProgramLineException)
                {
                }
                this.scale.AdSignalMill = 0;
                this.scale.ActualMillPowerConsumption = 0.0;
            }
        }

        /// <summary>
        /// Waits in 0.5 s steps for the given number of seconds, but still guards against overload.
        /// Above the maximum it enters boostMill, whose own loops lengthen the total pause. Once
        /// the flag is cleared it throws StopProgramLineException, which unwinds through every
        /// caller up to runAdjustIntakeRate.
        /// </summary>
        public void pause(int pauseTimeInSec)
        {
            DateTime now = DateTime.Now;
            while (DateTime.Now.Subtract(now).TotalSeconds < pauseTimeInSec)
            {
                if (!this.continueAdjusting)
                {
                    throw new StopProgramLineException("continueAdjusting == false");
                }
                if (this.calcPowerConsumption(this.logicalId) > this.scale.MaxMillPowerconsumption)
                {
                    this.boostMill();
                }
                System.Threading.Thread.Sleep(500);
            }
        }

        public void checkPowerConsumption()
        {
            double num = this.calcPowerConsumption(this.logicalId);
            LogToFile.Instance.logALineToFile("**************************************", true);
            LogToFile.Instance.logALineToFile("PowerConsumption = " + num, true);
            LogToFile.Instance.logALineToFile("MaxMillPowerconsumption = " + this.scale.MaxMillPowerconsumption, true);
            LogToFile.Instance.logALineToFile("OptimumMillPowerconsumption = " + this.scale.OptimumMillPowerconsumption, true);
            LogToFile.Instance.logALineToFile("MillPowerconsumptionHysterese = " + this.scale.MillPowerconsumptionHysterese, true);
            LogToFile.Instance.logALineToFile("IntakeRateChangeFactor = " + this.scale.IntakeRateChangeFactor, true);
            // Power is sorted into bands around the optimum. With optimum 50, hysteresis 5 and
            // maximum 70: a reading of 72 boosts, 60 lowers, 52 changes nothing and 40 raises.
            if (num > this.scale.MaxMillPowerconsumption)
            {
                this.boostMill();
            }
            else if (num > (this.scale.OptimumMillPowerconsumption + this.scale.MillPowerconsumptionHysterese))
            {
                LogToFile.Instance.logALineToFile("Lower intake speed", true);
                this.lowerIntakeSpeed();
            }
            else
            {
                // The dead band includes its edges, so a reading of exactly optimum plus or minus
                // hysteresis leaves the speed unchanged.
                if (Math.Abs(num - this.scale.OptimumMillPowerconsumption) <= this.scale.MillPowerconsumptionHysterese)
                {
                    return;
                }
                if (num < (this.scale.OptimumMillPowerconsumption - this.scale.MillPowerconsumptionHysterese))
                {
                    LogToFile.Instance.logALineToFile("Raise intake speed", true);
                    this.raiseIntakeSpeed();
                }
            }
        }

        public void raiseIntakeSpeed()
        {
            // Already at the top, so there is no write and no settle wait, and the main loop
            // checks again after a second.
            if (this.intakeSpeedInProcent == 100)
            {
                return;
            }
            // Adds the change factor and then clamps. At 96 with factor 10 the speed becomes 106
            // and is cut to 100. The write and settle wait still happen after a clamp.
            this.intakeSpeedInProcent += this.scale.IntakeRateChangeFactor;
            if (this.intakeSpeedInProcent > 100)
            {
                this.intakeSpeedInProcent = 100;
            }
            this.setAnalogOut(this.component.LogicIOIntakeSpeedOut, this.intakeSpeedInProcent);
            int timeInSec = ((EquipmentList)this.component.EquipmentListHT[this.scale.Id]).TimeInSec;
            if (timeInSec < 1)
            {
                timeInSec = 1;
            }
            this.pause(timeInSec);
        }

        public void lowerIntakeSpeed()
        {
            if (this.intakeSpeedInProcent == 0)
            {
                return;
            }
            // At 4 with factor 10 the speed goes to -6 and is clamped to 0 before being written.
            this.intakeSpeedInProcent -= this.scale.IntakeRateChangeFactor;
            if (this.intakeSpeedInProcent < 0)
            {
                this.intakeSpeedInProcent = 0;
            }
            this.setAnalogOut(this.component.LogicIOIntakeSpeedOut, this.intakeSpeedInProcent);
            int timeInSec = ((EquipmentList)this.component.EquipmentListHT[this.scale.Id]).TimeInSec;
            if (timeInSec < 1)
            {
                timeInSec = 1;
            }
            this.pause(timeInSec);
        }

        /// <summary>
        /// This keeps cutting the intake by one step per round, down to 0, and holds the mill
        /// output at 120. It leaves only when the reading falls below the maximum or the stop flag
        /// ends it with StopProgramLineException. The normal mill speed is restored on either
        /// exit.
        /// </summary>
        public void boostMill()
        {
            bool flag = true;
            while (flag)
            {
                if ((this.intakeSpeedInProcent - this.scale.IntakeRateChangeFactor) >= 0)
                {
                    this.intakeSpeedInProcent -= this.scale.IntakeRateChangeFactor;
                }
                else
                {
                    this.intakeSpeedInProcent = 0;
                }
                this.setAnalogOut(this.component.LogicIOIntakeSpeedOut, this.intakeSpeedInProcent);
                this.setAnalogOut(this.scale.MillObj.LogicIOSpeedFreqOut.LogicId, 120);
                DateTime now = DateTime.Now;
                // The hold time is re-read on each pass and, unlike in pause, is not raised to 1.
                // A value of 0 or less skips this wait, leaving only the 0.1 s sleep between
                // rounds.
                while (DateTime.Now.Subtract(now).TotalSeconds < ((EquipmentList)this.component.EquipmentListHT[this.scale.Id]).TimeInSec)
                {
                    if (!this.continueAdjusting)
                    {
                        // The restore happens before the throw, because the exception bypasses the
                        // restore that follows the power check.
                        this.setAnalogOut(this.scale.MillObj.LogicIOSpeedFreqOut.LogicId, ((EquipmentList)this.component.EquipmentListHT[this.scale.Id]).MillSpeedAnalog);
                        throw new StopProgramLineException("continueAdjusting == false");
                    }
                    System.Threading.Thread.Sleep(100);
                }
                // Power is read only after the hold. A reading at or above the maximum starts
                // another round that cuts intake one step further.
                if (this.calcPowerConsumption(this.logicalId) < this.scale.MaxMillPowerconsumption)
                {
                    EquipmentList list = (EquipmentList)this.component.EquipmentListHT[this.scale.Id];
                    this.setAnalogOut(this.scale.MillObj.LogicIOSpeedFreqOut.LogicId, list.MillSpeedAnalog);
                    flag = false;
                }
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Sends one POLL_AI message to the input's mapped physical address, with pollValue as the
        /// period and 0 meaning off. A failure throws StopProgramLineException, which the worker
        /// treats as a normal stop.
        /// </summary>
        private void pollAnalogIn(int logicalId, int pollValue)
        {
            IOMsg msg = new IOMsg {
                Id = UniqueIdCreater.Instance.getUniqueId()
            };
            IODataMessage physicalId = new IODataMessage {
                IoMessageType = IO_MESSAGE_TYPE.POLL_AI,
                LogicalId = logicalId
            };
            physicalId = LogicalToPhysicalHolder.Instance.getPhysicalId(physicalId);
            physicalId.TheValue = pollValue;
            msg.addDataMessage(physicalId);
            if (!ExecuteIOMsg.Instance.executeHardAlarmIOMsg(msg))
            {
                throw new StopProgramLineException("executeIOMsg failed");
            }
        }

        public double calcPowerConsumption(int logicalId)
        {
            // A missing LogicIO throws a plain Exception, so inside the worker it ends adjusting
            // through the general catch.
            LogicIO entityObject = (LogicIO) LogicalToPhysicalHolder.Instance.getLogicIO(logicalId).EntityObject;
            if (entityObject == null)
            {
                throw new Exception("logicIO with id " + logicalId + " is null");
            }
            int logicState = entityObject.LogicState;
            // Linear scaling of the raw signal, mapping the zero signal to 0 and the max signal to
            // the max value. With a max value of 3200, zero 400 and max signal 2000, a reading of
            // 1200 gives 3200/1600*800 = 1600.
            return this.scale.MillPowerConsumptionMaxValue / (this.scale.MillPowerConsumptionMaxAdSignal - this.scale.MillPowerConsumptionZeroAdSignal) * (logicState - this.scale.MillPowerConsumptionZeroAdSignal);
        }

        public void setAnalogOut(int logicalId, int newAnalogSpeed)
        {
            IOMsg msg = new IOMsg {
                Id = UniqueIdCreater.Instance.getUniqueId()
            };
            IODataMessage physicalId = new IODataMessage {
                LogicalId = logicalId
            };
            physicalId = LogicalToPhysicalHolder.Instance.getPhysicalId(physicalId);
            physicalId.IoMessageType = IO_MESSAGE_TYPE.WRITE_AO;
            physicalId.TheValue = newAnalogSpeed;
            msg.addDataMessage(physicalId);
            // When the mapped node or physical id is not positive, the write is skipped without
            // error. Only a send that is actually attempted and fails throws.
            if (((physicalId.Node > 0) && (physicalId.PhysicalId > 0)) && !ExecuteIOMsg.Instance.executeHardAlarmIOMsg(msg))
            {
                throw new Exception("executeIOMsg failed");
            }
        }
    }
}
