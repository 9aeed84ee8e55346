using System;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
    /// <summary>
    /// Starts and stops the feed pump of a scale, digital (two speed outputs) and analog (speed in
    /// percent) parts together or apart. IO that fails throws, unless a hard alarm is active,
    /// as for the agitator.
    /// </summary>
    public class FeedPumpStartStop_BW
    {
        private static FeedPumpStartStop_BW instance;

        private FeedPumpStartStop_BW()
        {
        }

        public static FeedPumpStartStop_BW Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FeedPumpStartStop_BW();
                }
                return instance;
            }
        }

        private bool execute(IOMsg msg, string what)
        {
            ExecuteIOMsg executeIOMsg = ExecuteIOMsg.Instance;
            if (!executeIOMsg.executeIOMsg(msg) && !executeIOMsg.getHardAlarmActive())
            {
                throw new Exception("Could not " + what);
            }
            return true;
        }

        private IOMsg newMsg()
        {
            IOMsg msg = new IOMsg();
            msg.Id = UniqueIdCreater.Instance.getUniqueId();
            return msg;
        }

        /// <summary>
        /// digitalSpeed is a FEED_PUMP_SPEED value (0 stop, 1 low, 2 middle, 3 high), analogSpeed
        /// in percent; both go out in one message.
        /// </summary>
        public bool startFeedPump(int scaleId, int digitalSpeed, int analogSpeed)
        {
            LogToFile.Instance.logALineToFile("-startFeedPump scale " + scaleId + " digital " + digitalSpeed + " analog " + analogSpeed, false);
            IOMsg msg = newMsg();
            msg = ScaleEquipment_BC.Instance.addDigitalFeedPump(scaleId, (FEED_PUMP_SPEED)digitalSpeed, msg);
            msg = ScaleEquipment_BC.Instance.addAnalogFeedPump(scaleId, analogSpeed, msg);
            return execute(msg, "start feed pump");
        }

        public bool stopFeedPump(int scaleId)
        {
            LogToFile.Instance.logALineToFile("-stopFeedPump scale " + scaleId, false);
            IOMsg msg = newMsg();
            msg = ScaleEquipment_BC.Instance.addDigitalFeedPump(scaleId, FEED_PUMP_SPEED.STOP, msg);
            msg = ScaleEquipment_BC.Instance.addAnalogFeedPump(scaleId, 0, msg);
            return execute(msg, "stop feed pump");
        }

        public bool stopDigitalFeedPump(int scaleId)
        {
            IOMsg msg = ScaleEquipment_BC.Instance.addDigitalFeedPump(scaleId, FEED_PUMP_SPEED.STOP, newMsg());
            return execute(msg, "stop digital feed pump");
        }

        public bool stopAnalogFeedPump(int scaleId)
        {
            IOMsg msg = ScaleEquipment_BC.Instance.addAnalogFeedPump(scaleId, 0, newMsg());
            return execute(msg, "stop analog feed pump");
        }
    }
}
