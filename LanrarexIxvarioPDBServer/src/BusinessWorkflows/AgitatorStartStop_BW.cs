/*
 * Switches a scale's agitator, which has a digital part driven by an AgitatorSpeed and an analog
 * part driven by an int speed. Every command is built as an IOMsg with a fresh unique id, filled
 * by ScaleEquipment_BC and run by ExecuteIOMsg. The public start and stop pair run the digital
 * part, then the analog part, then notify the GUI through ProgramInterpreter. A digital start
 * while the agitator runs at another speed first stops it and pauses before restarting. Stop and
 * analog failures throw unless a hard alarm is active, while startDigitalAgitator reports failure
 * as false.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using System.Threading;
using Lanrarex.Ixvario.PDBServer.DataAccessLogicComponents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <remarks>
    /// Digital agitator can be switched from speed1 to speed2 and on on the same scale
    /// </remarks>
    public class AgitatorStartStop_BW
    {
        /// <summary>
        /// Blocks the calling thread between stopping the digital agitator and starting it at a
        /// different speed.
        /// </summary>
        private const int pauseBeforeRestartDigitalAgitatorInMs = 500;

        private static AgitatorStartStop_BW instance = null;

        private AgitatorStartStop_BW()
        {
        }

        /// <summary>
        /// The false result of startDigitalAgitator is not checked here. An analog failure throws,
        /// so it skips the GUI notice and reaches the caller.
        /// </summary>
        public void startAgitator(int scaleId, AgitatorSpeed newDigitalAgitatorSpeed, int newAnalogAgitatorSpeed)
        {
            startDigitalAgitator(scaleId, newDigitalAgitatorSpeed);
            startAnalogAgitator(scaleId, newAnalogAgitatorSpeed);
            ProgramInterpreter.Instance.informGuiAboutAgitator();
        }

        /// <summary>
        /// If the digital stop throws, the analog stop and the GUI notice are skipped.
        /// </summary>
        public void stopAgitator(int scaleId)
        {
            stopDigitalAgitator(scaleId);
            stopAnalogAgitator(scaleId);
            ProgramInterpreter.Instance.informGuiAboutAgitator();
        }

        

        public static AgitatorStartStop_BW Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AgitatorStartStop_BW();
                }
                return instance;
            }
        }

        /// <summary>
        /// Returns true when the speed already matches, when NONE is asked of a stopped agitator,
        /// or when the start message runs. Returns false, after logging, when the scale is missing,
        /// the message fails or anything throws, including a failing stop.
        /// </summary>
        public bool startDigitalAgitator(int scaleId, AgitatorSpeed newAgitatorSpeed)
        {
            try
            {
                LogToFile.Instance.logALineToFile("-startDigitalAgitator", false);
                Result r = ScaleHolder.Instance.getScale(scaleId);
                if (r.Succeed)
                {
                    Scale scale = (Scale)r.EntityObject;
                    Agitator agit = scale.AgitatorObj;
                    LogToFile.Instance.logALineToFile("-Digital Agitator speed is : " + agit.getDigitalSpeed() +
                        "\n-New Digital Agitator speed is : " + newAgitatorSpeed, false);

                    //For filling on same scale
                    if (agit.getDigitalSpeed() != newAgitatorSpeed && agit.getDigitalSpeed() != AgitatorSpeed.NONE)
                    {
                        // The speed is read again below, so the new speed is only sent if the stop
                        // has brought the reading back to NONE. Example: running at speed1 and
                        // asked for speed2 gives a stop, a 500 ms pause, then a start at speed2 if
                        // the reading is NONE.
                        stopDigitalAgitator(scaleId);
                        LogToFile.Instance.logALineToFile("!-Pause before restart-!", false);
                        Thread.Sleep(pauseBeforeRestartDigitalAgitatorInMs);
                    }

                    if (agit.getDigitalSpeed() == AgitatorSpeed.NONE)
                    {
                        if (newAgitatorSpeed != AgitatorSpeed.NONE)
                        {
                            IOMsg msg = new IOMsg();
                            msg.Id = UniqueIdCreater.Instance.getUniqueId();
                            msg = ScaleEquipment_BC.Instance.addDigitalAgitator(scaleId, newAgitatorSpeed, msg);
                            if (ExecuteIOMsg.Instance.executeIOMsg(msg))
                            { return true; }
                            else
                            {
                                LogToFile.Instance.logALineToFile("Agitator activation Failed", false);
                                return false;
                            }
                        }
                        else { return true; }
                    }
                    else { return true; }
                }
                else
                { 
                    LogToFile.Instance.logALineToFile("Scale " + scaleId + " not found : Error " + r.ErrorCode, false);
                    return false; 
                }
                
            }
            catch (Exception exc)
            {
                LogToFile.Instance.logALineToFile(exc.Message + " : " + exc.StackTrace, false);
                return false;
            }
        }

        /// <summary>
        /// Sends the literal 0 as the speed. A failed run only throws when no hard alarm is active;
        /// during a hard alarm the failure is accepted and true is returned.
        /// </summary>
        private bool stopDigitalAgitator(int scaleId)
        {
            IOMsg msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            msg = ScaleEquipment_BC.Instance.addDigitalAgitator(scaleId, 0, msg);

            ExecuteIOMsg executeIOMsg = ExecuteIOMsg.Instance;

            if (!executeIOMsg.executeIOMsg(msg) &&
                !executeIOMsg.getHardAlarmActive())
            {
                throw new Exception("Could not stop digital agitator");
            }
            return true;
        }

        /// <summary>
        /// The speed is passed on unchecked, with the same failure rule as the stops.
        /// </summary>
        public bool startAnalogAgitator(int scaleId, int speed)
        {
            IOMsg msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            msg = ScaleEquipment_BC.Instance.addAnalogAgitator(scaleId, speed, msg);

            ExecuteIOMsg executeIOMsg = ExecuteIOMsg.Instance;

            if (!executeIOMsg.executeIOMsg(msg) &&
                !executeIOMsg.getHardAlarmActive())
            {
                throw new Exception("Could not start agitator");
            }
            return true;
        }

        private bool stopAnalogAgitator(int scaleId)
        {
            IOMsg msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            msg = ScaleEquipment_BC.Instance.addAnalogAgitator(scaleId, 0, msg);

            ExecuteIOMsg executeIOMsg = ExecuteIOMsg.Instance;

            if (!executeIOMsg.executeIOMsg(msg) &&
                !executeIOMsg.getHardAlarmActive())
            {
                throw new Exception("Could not stop analog agitator");
            }
            return true;
        }

        /// <summary>
        /// Packs the analog 0 and the digital NONE into one message run through
        /// executeHardAlarmIOMsg. It sends no GUI notice and does not read the current speed.
        /// </summary>
        public bool stopAgitatorDuringHardAlarm(int scaleId)
        {
            IOMsg msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            msg = ScaleEquipment_BC.Instance.addAnalogAgitator(scaleId, 0, msg);
            msg = ScaleEquipment_BC.Instance.addDigitalAgitator(scaleId, AgitatorSpeed.NONE, msg);
            ExecuteIOMsg executeIOMsg = ExecuteIOMsg.Instance;

            if (!executeIOMsg.executeHardAlarmIOMsg(msg) &&
                !executeIOMsg.getHardAlarmActive())
            {
                throw new Exception("Could not stop analog agitator");
            }
            return true;
        }
    }
}
