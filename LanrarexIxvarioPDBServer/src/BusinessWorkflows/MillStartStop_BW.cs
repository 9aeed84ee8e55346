using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using System.Threading;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Builds the mill I/O messages for a scale and sends them to the farm agent. Callers reach it
    /// through Instance.
    /// </summary>
    public class MillStartStop_BW
    {

        #region Singleton Pattern - used to ensure only one instance of class is ever in use

        /// <summary>
        /// the singleton instance of this class, used to ensure there is only one instance
        /// </summary>
        private static MillStartStop_BW instance = null;

        /// <summary>
        /// Constructor (private constructor to prevent instantiation)
        /// </summary>
        private MillStartStop_BW()
        {
        }

        /// <summary>
        /// The static getter for MillStartStop_BW singleton, will either:
        /// 1) Return reference to Singleton instance of MillStartStop_BW if it exists.
        /// 2) Create new Singleton class and return its reference if doesn't exist.
        /// The other public methods of this class are not static, so the singleton instance must be obtained using this Instance method
        /// Ex: MillStartStop_BW.Instance.someInstanceMethod(...)
        /// </summary>
        public static MillStartStop_BW Instance
        {
            get
            {
                // if instance doesn't exist, create it
                if (instance == null)
                {
                    instance = new MillStartStop_BW();
                }
                // return a reference to singleton class
                return instance;
            }
        }

        #endregion // Singleton Pattern - used to ensure only one instance of class is ever in use

        /// <summary>
        /// Every speed change through a stop blocks the calling thread for at least this long, 500
        /// ms.
        /// </summary>
        private const int PAUSE_BEFORE_RESTART_MILL_TIME_IN_MILLISECONDS = 500;

        /// <summary>
        /// Sets the digital speed, analog speed and output direction of the mill on the given
        /// scale. Returns false on any failure; the reason goes only to the console.
        /// </summary>
        public bool startMill(int scaleId, MILL_SPEED newDigitalMillSpeed, Int32 newAnalogMillSpeed, MILL_DIRECTION direction)
        {
            try
            {

                // One message collects the digital, analog and direction settings so they go to
                // the farm agent in a single executeIOMsg call. Each add call returns the message,
                // so the result must be assigned back.
                IOMsg millIOMsg = new IOMsg();
                //1) stop mill

                Scale scale = (Scale)ScaleHolder.Instance.getScale(scaleId).EntityObject;
                Mill mill = scale.MillObj;

                MILL_SPEED currentDigitalMillSpeed = mill.getDigitalSpeed();
                // The digital output is stopped first only when the mill is running at a different
                // speed. If it already runs at the requested speed, only the analog speed and
                // direction are sent.
                if (currentDigitalMillSpeed != newDigitalMillSpeed && currentDigitalMillSpeed != MILL_SPEED.MILL_STOPPED)
                {
                    //stop mill and then set it to the new speed
                    if (stopDigitalMill(scaleId))
                    {
                        //wait for things to stop before restarting mill
                        currentDigitalMillSpeed = MILL_SPEED.MILL_STOPPED;

                        Thread.Sleep(PAUSE_BEFORE_RESTART_MILL_TIME_IN_MILLISECONDS);
                    }
                    else
                    {
                        //could not stop the mill for some reason...
                        throw new Exception("Mill could not be stopped");
                    }
                }
                //if its stopped then start it in new direction
                if (currentDigitalMillSpeed == MILL_SPEED.MILL_STOPPED && newDigitalMillSpeed != MILL_SPEED.MILL_STOPPED)
                {
                    //2) start new mill in new direction
                    //set digital control
                    millIOMsg = ScaleEquipment_BC.Instance.addDigitalMill(scaleId, newDigitalMillSpeed, millIOMsg);
                }

                //2) start analog part of mill in new direction
                //set analog control
                millIOMsg = ScaleEquipment_BC.Instance.addAnalogMill(scaleId, newAnalogMillSpeed, millIOMsg);

                //set mill direction - where the gunk goes
                millIOMsg = ScaleEquipment_BC.Instance.addMillDirection(scaleId, direction, millIOMsg);

                //send off new messages to farm agent
                if (!ExecuteIOMsg.Instance.executeIOMsg(millIOMsg))
                {
                    // Thrown here so that the catch below turns it into a false return.
                    throw new Exception("Mill could not be started");
                }
                return true;
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                return false;
            }

        }

        /// <summary>
        /// Stops the whole mill in one message: digital speed stopped, analog speed 0, and
        /// direction reset to MOVE_FRONT. Returns true only if the farm agent accepted the message.
        /// </summary>
        public bool stopMill(int scaleId)
        {
            bool stoppedTheMill = false;

            try
            {
                Scale scale = (Scale)ScaleHolder.Instance.getScale(scaleId).EntityObject;
                Mill mill = scale.MillObj;

                IOMsg millIOMsg = new IOMsg();

                millIOMsg = ScaleEquipment_BC.Instance.addDigitalMill(scaleId, MILL_SPEED.MILL_STOPPED, millIOMsg);

                millIOMsg = ScaleEquipment_BC.Instance.addAnalogMill(scaleId, 0, millIOMsg);

                //where the gunk goes
                millIOMsg = ScaleEquipment_BC.Instance.addMillDirection(scaleId, MILL_DIRECTION.MOVE_FRONT, millIOMsg);

                //send off new messages to farm agent
                if (ExecuteIOMsg.Instance.executeIOMsg(millIOMsg))
                {
                    stoppedTheMill = true;
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }

            return stoppedTheMill;
        }

        /// <summary>
        /// Changes only the digital speed, stopping the mill and pausing before the restart. The
        /// analog speed and direction are left as they are.
        /// </summary>
        public bool startDigitalMill(int scaleId, MILL_SPEED newDigitalMillSpeed)
        {
            try
            {

                IOMsg millIOMsg = new IOMsg();
                //1) stop mill

                Scale scale = (Scale)ScaleHolder.Instance.getScale(scaleId).EntityObject;
                Mill mill = scale.MillObj;

                MILL_SPEED currentDigitalMillSpeed = mill.getDigitalSpeed();
                // A running mill is stopped before it changes speed. If it already runs at the
                // requested speed, nothing is sent and the call still returns true.
                if (currentDigitalMillSpeed != newDigitalMillSpeed && currentDigitalMillSpeed != MILL_SPEED.MILL_STOPPED)
                {
                    //stop mill and then set it to the new speed
                    if (stopDigitalMill(scaleId))
                    {
                        //wait for things to stop before restarting mill
                        currentDigitalMillSpeed = mill.getDigitalSpeed();

                        Thread.Sleep(PAUSE_BEFORE_RESTART_MILL_TIME_IN_MILLISECONDS);
                    }
                    else
                    {
                        //could not stop the mill for some reason...
                        throw new Exception("Mill could not be stopped");
                    }
                }
                //if its stopped then start it in new direction
                if (currentDigitalMillSpeed == MILL_SPEED.MILL_STOPPED && newDigitalMillSpeed != MILL_SPEED.MILL_STOPPED)
                {
                    //2) start new mill in new direction
                    //set digital control
                    millIOMsg = ScaleEquipment_BC.Instance.addDigitalMill(scaleId, newDigitalMillSpeed, millIOMsg);

                    //send off new messages to farm agent
                    if (!ExecuteIOMsg.Instance.executeIOMsg(millIOMsg))
                    {
                        throw new Exception("Mill could not be started");
                    }
                }

                return true;
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                return false;
            }

        }

        public bool startAnalogMill(int scaleId, int analogMillSpeed)
        {
            return true;
        }


        /// <summary>
        /// Sends only the digital stop. Returns false when the farm agent rejects the message.
        /// </summary>
        public bool stopDigitalMill(int scaleId)
        {
            bool stoppedTheMill = true;

            try
            {
                Scale scale = (Scale)ScaleHolder.Instance.getScale(scaleId).EntityObject;
                Mill mill = scale.MillObj;


                IOMsg millIOMsg = new IOMsg();

                millIOMsg = ScaleEquipment_BC.Instance.addDigitalMill(scaleId, MILL_SPEED.MILL_STOPPED, millIOMsg);

                //send off new messages to farm agent
                if (!ExecuteIOMsg.Instance.executeIOMsg(millIOMsg))
                {
                    stoppedTheMill = false;
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                stoppedTheMill = false;
            }

            return stoppedTheMill;
        }

        /// <summary>
        /// Sets the analog speed to 0 and leaves the digital speed and direction unchanged. Returns
        /// false when the farm agent rejects the message.
        /// </summary>
        public bool stopAnalogMill(int scaleId)
        {
            bool stoppedTheMill = true;

            try
            {
                Scale scale = (Scale)ScaleHolder.Instance.getScale(scaleId).EntityObject;
                Mill mill = scale.MillObj;

                IOMsg millIOMsg = new IOMsg();

                millIOMsg = ScaleEquipment_BC.Instance.addAnalogMill(scaleId, 0, millIOMsg);

                //send off new messages to farm agent
                if (!ExecuteIOMsg.Instance.executeIOMsg(millIOMsg))
                {
                    stoppedTheMill = false;
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                stoppedTheMill = false;
            }

            return stoppedTheMill;
        }

    }
}
