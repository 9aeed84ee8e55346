/*
 * Runs an endless simulation loop that fakes scale weights for the program the ProgramInterpreter
 * is currently executing. Every 100 ms it flags load-cell scales as receiving a signal and reads
 * the active scale, process and line. It then adds or removes weight according to the line type.
 * Weight changes are injected as AD_VALUE messages through IOServiceInterface.logicalUnitChanged,
 * as if they came from the scale hardware. Transfers to a buffer tank on another process
 * controller are sent as SimIntakeOnScale messages.
 */
using System;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessWorkflows;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;
using Lanrarex.Ixvario.PDBServer.ServiceInterface;

namespace Lanrarex.Ixvario.PDBServer.Simulate
{
    public class SimulationController
    {
        /// <summary>
        /// Never returns, so the caller blocks unless it runs this on a separate thread.
        /// </summary>
        public static void LiquidFeedingSimulation()
        {
          	Scale scale = null;
			// Kilograms moved per scale per pass; at one pass per 100 ms this is up to 2.5 kg per
			// second.
			double simAmount = 0.25;
			// Counts PUMP and TRANSFER_MIX passes so remote transfers go out on every fifth pass
			// with five times the amount, e.g. 1.25 kg at counts 0, 5, 10.
			int feedingCounter = 0;
			
			for(;;){
				try{
					
					for(int i = 1; i <= 5; i++){
						scale = ((Scale) ScaleHolder.Instance.getScale(i).EntityObject);
						if (scale.ScaleWithLoadCell) {
							scale.WeightSignalReceived = 1;
						}
					}
					
					int activeScaleId = ProgramInterpreter.Instance.getActiveScaleId();
					ProgramProcess activeProgramProcess = ProgramInterpreter.Instance.getActiveProgramProcess();
					
					if (activeProgramProcess != null) {
						
						int activeProgramLineNumber = ProgramInterpreter.Instance.getActiveProgramLineNumber();
						
						if (activeProgramLineNumber > 0) {
							
							// ProgramLineHT is keyed by line number; a missing key yields null and
							// the line is skipped.
							ProgramLine activeProgramLine = (ProgramLine) activeProgramProcess.ProgramLineHT[activeProgramLineNumber];
							
							if (activeProgramLine != null) {
								
								switch (activeProgramLine.Type) {
									case(ProgramLineType.PUMP):
											SimulateFeeding(activeScaleId, simAmount);
								
											// PUMP lines must be ChangeBatchOnPipe; any other type
											// throws InvalidCastException, which the catch below
											// logs.
											int otherScaleId = ((ChangeBatchOnPipe) activeProgramLine).BuffertankId;
											int remotePcId = ((ChangeBatchOnPipe) activeProgramLine).BuffertankRemotePcId;
											
											// A remote PC id of 0 or this machine's own id means
											// the buffer tank is local, so its intake is simulated
											// directly.
											if (remotePcId == 0 || remotePcId == ProcessControllerHolder.Instance.ThisMachine.Id) {
												SimulateIntake(otherScaleId, simAmount, false);
											} else if (feedingCounter % 5 == 0) {
												SimulateTransfer(activeScaleId, remotePcId, otherScaleId, simAmount*5);
											}
											
											feedingCounter++;
										break;
									case(ProgramLineType.INITIAL_INTAKE):
										SimulateIntake(activeScaleId, simAmount, true);
										break;
									case(ProgramLineType.DOSING) :
										SimulateFeeding(activeScaleId, simAmount);
										break;
									case(ProgramLineType.EMPTYING):
										SimulateFeeding(activeScaleId, simAmount);
										break;
									case(ProgramLineType.EMPTYING_VAN):
										SimulateIntake(activeScaleId, simAmount, false);
										break;
									case(ProgramLineType.INTAKE):
										SimulateIntake(activeScaleId, simAmount, false);
										break;
									case(ProgramLineType.SPWS_DOSING):
										SimulateFeeding(activeScaleId, simAmount);
										break;
									case(ProgramLineType.SPWS_INITIAL_INTAKE):
										SimulateIntake(activeScaleId, simAmount, true);
										break;
									case(ProgramLineType.SPWS_INTAKE):
										SimulateIntake(activeScaleId, simAmount, true);
										break;
									case(ProgramLineType.SPWS_VAN):
										SimulateFeeding(activeScaleId, simAmount);
										break;
									case(ProgramLineType.TAAY):
										SimulateIntake(activeScaleId, simAmount, true);
										break;
									case(ProgramLineType.TRANSFER_MIX):
										SimulateFeeding(activeScaleId, simAmount);
								
										otherScaleId = ((TransferMix) activeProgramLine).OtherScale;
										remotePcId = ((TransferMix) activeProgramLine).ProcessControllerNo;
								
										if (remotePcId == 0 || remotePcId == ProcessControllerHolder.Instance.ThisMachine.Id) {
											SimulateIntake(otherScaleId, simAmount, false);
										} 
										else if (feedingCounter % 5 == 0) {
											SimulateTransfer(activeScaleId, remotePcId, otherScaleId, simAmount*5);
										}
										
										feedingCounter++;
										break;
									case(ProgramLineType.VAN):
										SimulateFeeding(activeScaleId, simAmount);
										break;
									// Other line types change no weight.
									default: 										
										break;
								}
							}
						}
					}
				}
				catch (Exception e)
				{
					// Restarting the count makes the next remote transfer go out on the next pump
					// pass.
					feedingCounter = 0;
					Console.WriteLine("SIM: " + e.Message);
				}
				finally
				{
					// Sleeping in finally keeps the 100 ms pace even after an exception.
					Thread.Sleep(100);
				}
			}
        }

		/// <summary>
		/// Sends the amount to the remote scale only while the active scale's pump is running.
		/// Running means a low or middle speed output is on, or the analog speed is above zero.
		/// </summary>
		private static void SimulateTransfer(int activeScaleId, int remotePcId, int remotescaleId, double amount) {
			Scale activeScale = ((Scale) ScaleHolder.Instance.getScale(activeScaleId).EntityObject);
			
			// Pump is running?
			if (activeScale.PumpObj != null) {
				if(activeScale.PumpObj.LogicIOSpeedLowOut.LogicState > 0 ||
				   activeScale.PumpObj.LogicIOSpeedMiddleOut.LogicState > 0 ||
				   activeScale.PumpObj.AnalogPumpSpeed > 0) {
					PDBServiceAgent.Instance.sendMsg(new SimIntakeOnScale(remotescaleId, amount), remotePcId);
				}	
			}
		}
		
		/// <summary>
		/// With the check, logic IO ids 12001 to 12099 are scanned and simAmount is added once per
		/// IO in state 1, so three active IOs add 0.75 kg in one pass. Without it, weight is added
		/// only without a hard alarm and in automatic mode.
		/// </summary>
		private static void SimulateIntake(int activeScaleId, double simAmount, bool checkIntakequipment) {
			
			if (checkIntakequipment) {
				
				LogicIO logicIO = null;
				
				for (int logicIOId = 12001; logicIOId < 12100; logicIOId++) {
					logicIO = ((LogicIO) LogicalToPhysicalHolder.Instance.getLogicIO(logicIOId).EntityObject);
					
					if (logicIO.LogicState == 1) {
						AddToScale(activeScaleId, simAmount);
					}
				}
			} else {
				if (!AlarmController.Instance.HasHardAlarm() && OperationModeHandler.Instance.OperationMode == OperationMode.AUTOMATIC) {
					AddToScale(activeScaleId, simAmount);
				}
			}
		}
		
		/// <summary>
		/// Removes weight only while the pump runs, using the same speed test as SimulateTransfer.
		/// </summary>
		private static void SimulateFeeding(int activeScaleId, double simAmount) {
			
			Scale activeScale = ((Scale) ScaleHolder.Instance.getScale(activeScaleId).EntityObject);
			
			if (activeScale.PumpObj != null) {
				if(activeScale.PumpObj.LogicIOSpeedLowOut.LogicState > 0 ||
				   activeScale.PumpObj.LogicIOSpeedMiddleOut.LogicState > 0 ||
				   activeScale.PumpObj.AnalogPumpSpeed > 0) {
					RemoveFromScale(activeScaleId, simAmount);
				}
			}
		}
		
		/// <summary>
		/// Resolves the scale's WEIGHTIN component to its logic IO, then to the physical IO whose
		/// module id addresses the message.
		/// </summary>
		public static void AddToScale(int activeScaleId, double simAmount){
			Scale activeScale = ((Scale) ScaleHolder.Instance.getScale(activeScaleId).EntityObject);
			LogicIO logicIO = ((LogicIO) LogicalToPhysicalHolder.Instance.getLogicIO(((ScaleComponents)activeScale.ScaleComponentsHT[SCALE_DESCRIPTION.WEIGHTIN]).FK_LogicIO_ID).EntityObject);		
			PhysicIO physicIO = ((PhysicIO) LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject);	
			
			IOMsg ioMsg = new IOMsg();

			ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();
			
			IODataMessage ioDataMsg = new IODataMessage();
			ioDataMsg.IoMessageType = IO_MESSAGE_TYPE.AD_VALUE;
			ioDataMsg.Node = physicIO.FK_IOModule_ID;
			// The value is the absolute new content in AD counts, not a delta, so each call reads
			// ActualContentKg afresh.
			ioDataMsg.TheValue = KgToAD(activeScale, (activeScale.ActualContentKg + simAmount));
			
			ioMsg.addDataMessage(ioDataMsg);
			
			IOServiceInterface.Instance.logicalUnitChanged(ioMsg);
		}
		
		private static void RemoveFromScale(int activeScaleId, double simAmount){
			Scale activeScale = ((Scale) ScaleHolder.Instance.getScale(activeScaleId).EntityObject);
			LogicIO logicIO = ((LogicIO) LogicalToPhysicalHolder.Instance.getLogicIO(((ScaleComponents)activeScale.ScaleComponentsHT[SCALE_DESCRIPTION.WEIGHTIN]).FK_LogicIO_ID).EntityObject);		
			PhysicIO physicIO = ((PhysicIO) LogicalToPhysicalHolder.Instance.getPhysicIOWithTid(logicIO.FK_PhysicIO_tID).EntityObject);	
			
			IOMsg ioMsg = new IOMsg();

			ioMsg.Id = UniqueIdCreater.Instance.getUniqueId();
			
			IODataMessage ioDataMsg = new IODataMessage();
			ioDataMsg.IoMessageType = IO_MESSAGE_TYPE.AD_VALUE;
			ioDataMsg.Node = physicIO.FK_IOModule_ID;
			// Same path as AddToScale with the amount subtracted.
			ioDataMsg.TheValue = KgToAD(activeScale, (activeScale.ActualContentKg - simAmount));
			
			ioMsg.addDataMessage(ioDataMsg);
			
			IOServiceInterface.Instance.logicalUnitChanged(ioMsg);
		}
		
		/// <summary>
		/// Linear mapping: with NullAd 1000, MaxAd 21000 and MaxKg 2000 the factor is 10. Then
		/// 150.25 kg gives Convert.ToInt32(1502.5) = 1502 (ties round to even) + 1000 = 2502. A
		/// MaxKg of zero makes the factor infinite or NaN, and Convert.ToInt32 throws.
		/// </summary>
		private static int KgToAD(Scale scale, double kg)
		{			
			double kgAdFactor = Convert.ToDouble(scale.ActualMaxAd - scale.ActualNullAd) / Convert.ToDouble(scale.ActualMaxKg);		
			return Convert.ToInt32(kg * kgAdFactor) + scale.ActualNullAd;
		}
    }
}
