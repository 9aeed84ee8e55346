using System;
using System.Collections;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class DF_MixDelivery_BW : ProgramLine_BW, IAlarmObserver, ISetPointObserver
    {
        private void createHardAlarm(HARD_ALARM_TYPE hardAlarmType, HARD_ALARM_DESCRIPTION hardAlarmDescription,
            int int1, HARD_ALARM_DESCRIPTION_ENUM enum1)
        {
            HardAlarm hardAlarm = createHardAlarmInstance(hardAlarmDescription, hardAlarmType, int1, 0, 0, "");
            hardAlarm.Id = UniqueIdCreater.Instance.getUniqueId();
            hardAlarm.Enum1 = enum1;
            AlarmController.Instance.systemHardAlarm(hardAlarm);
        }

        /// <summary>
        /// The line is CLEANING from here on, with the first command process stored, so
        /// resumeExecuting restarts it after a breakdown; the command interpreter runs it from its
        /// first step. Returns when the process is done (its COMMAND_PROCESS_DONE step deleted it).
        /// </summary>
        private void startCommandProcess(CommandProcess firstCommand)
        {
            FirstCommandProcessId = firstCommand.CommandProcessId;
            PersistentProgramLineState = (int)DF_MIX_DELIVERY_STATE.CLEANING;
            PersistentProgramLineStateObject_update = PersistentProgramLineStateObject;

            CommandStep firstStep = null;
            foreach (CommandStep step in firstCommand.CommandStepHT.Values)
            {
                if (firstStep == null || step.CommandStepNo < firstStep.CommandStepNo)
                    firstStep = step;
            }
            if (firstStep != null)
                CommandInterpreter_BW.Instance.exeuteCommandProcess(firstStep);
            while (CommandProcessHolder.Instance.getCommandProcess(firstCommand.CommandProcessId) != null)
            {
                if (!m_shouldBeRunning)
                    throw new StopProgramLineException("ShouldBeRunning == false");
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Analog speeds for the feedhoppers of a dry-mix order. With one silo the feedhopper runs
        /// at its own speed. With two, the one with the larger share runs at its own speed and the
        /// other is set, on its taring line, to deliver its share per minute alongside.
        /// </summary>
        public void calcAnalogFeedhopperSpeed(LogOrder logOrder, int deliveryPlantId,
            out int primaryFeedhopperSpeed, out int secondaryFeedhopperSpeed)
        {
            secondaryFeedhopperSpeed = 0;
            DF_Feedhopper fOne = (DF_Feedhopper)DF_FeedhopperHolder.Instance.getFeedhopper(logOrder.MixSiloId1, deliveryPlantId).EntityObject;
            primaryFeedhopperSpeed = fOne.AnalogFeedhopperSpeedInPercent;
            if (logOrder.MixSiloId2 <= 0 || logOrder.PercentOfMixSilo1 <= 0 || logOrder.PercentOfMixSilo2 <= 0)
                return;

            DF_Feedhopper fTwo = (DF_Feedhopper)DF_FeedhopperHolder.Instance.getFeedhopper(logOrder.MixSiloId2, deliveryPlantId).EntityObject;
            if (logOrder.PercentOfMixSilo1 >= logOrder.PercentOfMixSilo2)
            {
                double wanted = fOne.getCalculatedAmountPrMin(primaryFeedhopperSpeed) * logOrder.PercentOfMixSilo2 / logOrder.PercentOfMixSilo1;
                secondaryFeedhopperSpeed = speedForAmountPrMin(fTwo, wanted);
            }
            else
            {
                secondaryFeedhopperSpeed = fTwo.AnalogFeedhopperSpeedInPercent;
                double wanted = fTwo.getCalculatedAmountPrMin(secondaryFeedhopperSpeed) * logOrder.PercentOfMixSilo1 / logOrder.PercentOfMixSilo2;
                primaryFeedhopperSpeed = speedForAmountPrMin(fOne, wanted);
            }
        }

        private int speedForAmountPrMin(DF_Feedhopper feedhopper, double amountPrMin)
        {
            if (feedhopper.TaringHighAnalogPercent == feedhopper.TaringLowAnalogPercent
                || feedhopper.TaringHighAnalogAmountPrMin == feedhopper.TaringLowAnalogAmountPrMin)
            {
                throw new SetupErrorException("FeedhopperId : " + feedhopper.Id + " - no taring", HARD_ALARM_DESCRIPTION_ENUM.NOT_SPECIFIED);
            }
            double speed = feedhopper.TaringLowAnalogPercent + (amountPrMin - feedhopper.TaringLowAnalogAmountPrMin)
                * (feedhopper.TaringHighAnalogPercent - feedhopper.TaringLowAnalogPercent)
                / (feedhopper.TaringHighAnalogAmountPrMin - feedhopper.TaringLowAnalogAmountPrMin);
            return (int)Math.Round(Math.Max(0, Math.Min(100, speed)));
        }
    }
}
