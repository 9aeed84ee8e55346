/*
 * Handles alarm notifications for a component intake workflow and builds the alarm objects it
 * raises. hardAlarm logs the alarm and stores it as the last registered one, then stops the pause
 * timer depending on the current intake state. hardAlarmReset clears that stored alarm, and
 * softAlarm only logs. The create helpers fill hard and soft alarms from the workflow's component,
 * scale, parameters and program clock. Each public handler logs any exception with its stack trace
 * and rethrows it.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;



namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    public partial class ComponentIntakeExec_BW : IAllocationObserver, IIOMessageObserver, ProgramLine_BW,IAlarmObserver,ISetPointObserver
    {

        public void hardAlarm(HardAlarm hardAlarm)
        {
            try
            {
                // The extended log gets a line ending in 1 on entry and one ending in -1 on exit,
                // on both the normal path and the catch path, so each entry line has a matching
                // exit line.
                LogToFile.Instance.logALineToFile("del;AO_ha;bwComIE;1", false, EXTENDED_LOGGING.ENABLED);

                // First keep some record
                m_log.logALineToFile("HARDALARM Detected: " + hardAlarm.ToString(), false);
                // Each new hard alarm overwrites the previous one, and it stays stored until
                // hardAlarmReset sets it back to null.
                m_lastRegisteredHardAlarm = hardAlarm;

                // Only the waiting-for-line, in-progress and pause states act on the alarm; every
                // other listed state leaves the timers untouched.
                switch (m_state)
                {
                    case COMPONENTINTAKE.WAITINGLINETOWORKCLACK:
                        {
                            stopPauseTimer();
                        }
                        break;


                    case COMPONENTINTAKE.INPROGRESS:
                        {
                            stopPauseTimer();
                        }
                        break;

                    case COMPONENTINTAKE.PAUSE:
                        {
                            // While paused, a LINE-type alarm leaves the pause timer running; any
                            // other alarm type stops it.
                            if (hardAlarm.AlarmType != HARD_ALARM_TYPE.LINE)
                            {
                                stopPauseTimer();
                            }
                        }
                        break;


                    // In these states the alarm is only logged and recorded.
                    case COMPONENTINTAKE.WAITING1SLOPE:
                        break;
                    case COMPONENTINTAKE.WAITINGINTAKECLACK:
                        break;
                    case COMPONENTINTAKE.FLATMEASURING:
                        break;
                    case COMPONENTINTAKE.SLOPEMEASURING:
                        break;
                    case COMPONENTINTAKE.SLOPETIMERELAPSED:
                        break;
                    case COMPONENTINTAKE.FINISHINGPOOR:
                        break;
                    case COMPONENTINTAKE.PARTLYCOMPLETED:
                        break;
                    case COMPONENTINTAKE.WAITING1MINUTE:
                        break;
                    case COMPONENTINTAKE.FINISH:
                        break;

                        
        } // switch (m_state)


                LogToFile.Instance.logALineToFile("del;AO_ha;bwComIE;-1", false, EXTENDED_LOGGING.ENABLED);
            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile("hardAlarm: " + ex.Message + ex.StackTrace, false);
                LogToFile.Instance.logALineToFile("del;AO_ha;bwComIE;-1", false, EXTENDED_LOGGING.ENABLED);
                // A bare throw passes the exception on with its original stack trace after it has
                // been logged.
                throw;
            }
        }


        public void softAlarm(SoftAlarm softAlarm)
        {
            try
            {
                m_log.logALineToFile("SOFTALARM : " + softAlarm.ToString(), false);

            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile("softAlarm: " + ex.Message + ex.StackTrace, false);
                throw;
            }
        }


        public void hardAlarmReset(HardAlarm hardAlarm)
        {
            try
            {
                // The argument is not compared with the stored alarm, so any reset clears whatever
                // hard alarm was last recorded.
                m_lastRegisteredHardAlarm = null;

            }
            catch (Exception ex)
            {
                LogToFile.Instance.logALineToFile("hardAlarmReset: " + ex.Message + ex.StackTrace, false);
                throw;
            }
        }


        

        
        /// <summary>
        /// The alarm starts with status NONEXISTENT and is stamped with both wall-clock time and
        /// program-clock time. Double1 carries the component id as a double.
        /// </summary>
        private HardAlarm createHardAlarmObject(HARD_ALARM_DESCRIPTION hardAlarmDescription, HARD_ALARM_TYPE hardAlarmType,
            int scaleId, int int1, int int2, int int3)
        {
            return new HardAlarm()
            {
                ActualTime = DateTime.Now,
                AlarmDescription = hardAlarmDescription,
                AlarmStatus = HARD_ALARM_STATUS.NONEXISTENT,
                AlarmType = hardAlarmType,
                ProgramTime = ProgramClock.Instance.getTime(),
                ScaleId = scaleId,
                Double1 = (double)m_component.Id,
                Int1 = int1,
                Int2 = int2,
                Int3 = int3
            };
        }


        private SoftAlarm createSoftAlarmObject(SOFT_ALARM_CODE softAlarmCode)
        {
            SoftAlarm softAlarm = new SoftAlarm();

            softAlarm.AlarmCode = softAlarmCode;
            softAlarm.AlarmProgramTime = ProgramClock.Instance.getTime();
            softAlarm.AlarmStatus = SOFT_ALARM_STATUS.ARISEN;
            softAlarm.AlarmTime = DateTime.Now;

            // If CalledBy is neither BY_LINE nor BY_SUB_PROGRAM, ProgramLineType keeps the value
            // the SoftAlarm constructor gave it.
            if (m_param.CalledBy == INTAKE_COMPONENT_CALLED_BY.BY_LINE)
                softAlarm.ProgramLineType = ProgramLineType.SCALE_PROCESS_LINE;
            else if (m_param.CalledBy == INTAKE_COMPONENT_CALLED_BY.BY_SUB_PROGRAM)
                softAlarm.ProgramLineType = ProgramLineType.INT_priceRECETE;

            softAlarm.ProgramProcessNo = m_param.ProgramProcessNumber;

            softAlarm.ScaleId = m_scale.Id;

            softAlarm.StepNo = m_param.StepNumber;

            softAlarm.Int1 = m_component.Id;
            softAlarm.Int2 = m_component.FK_Silo_ID;
            // A negative alternative component is recorded as 0. For example, -1 becomes 0 and 5
            // stays 5.
            softAlarm.Int3 = m_param.AlternativeComponent >= 0 ? m_param.AlternativeComponent : 0;

            return softAlarm;
        }

        

        private HardAlarm createHardAlarmInstance(HARD_ALARM_TYPE hardAlarmType, HARD_ALARM_DESCRIPTION hardAlarmDescription, int int1, int int2, int int3, string string1, HARD_ALARM_DESCRIPTION_ENUM haEnum)
        {
            HardAlarm hardAlarmInstance = null;


            // Unlike createHardAlarmObject, this takes a fresh id from UniqueIdCreater and passes
            // zeros in the constructor's numeric slots. The caller's Int1 to Int3, String1 and
            // enum are set only after construction.
            hardAlarmInstance = new HardAlarm(UniqueIdCreater.Instance.getUniqueId(), hardAlarmType, hardAlarmDescription,
                m_scale.Id,
                HARD_ALARM_STATUS.NONEXISTENT, m_started, DateTime.Now,
                0, 0, 0, 0,
                0, 0, 0);


            hardAlarmInstance.Int1 = int1;
            hardAlarmInstance.Int2 = int2;
            hardAlarmInstance.Int3 = int3;
            hardAlarmInstance.String1 = string1;
            hardAlarmInstance.Enum1 = haEnum;


            return hardAlarmInstance;

                
        }


        private bool isMillUsedForThisComponentDuringIntakeAndPause()
        {
            // The EquipmentListHT entry is looked up by the current scale's id and must exist. The
            // method is true when either the MillI or the MillP code is BLOCKED.
            return ((CODE_FIP)((EquipmentList)m_component.EquipmentListHT[m_scale.Id]).MillI == CODE_FIP.BLOCKED ||
                (CODE_FIP)((EquipmentList)m_component.EquipmentListHT[m_scale.Id]).MillP == CODE_FIP.BLOCKED);
        }


    }// public class

}// namespace
