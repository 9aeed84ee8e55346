/*
 * Sends agitator start and stop commands as IO messages. For an agitator that is not
 * frequency-controlled, each method sets the message's IO type (1 for start, 0 for stop), maps it
 * to physical ids through LogicalToPhysicalHolder, sets every data item's value to 0 and passes
 * the message to IOServiceAgent. A frequency-controlled agitator only gets an "unsupported" line
 * in the log file.
 */
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessComponents
{
    public class Mixing_BC
    {
        private static Mixing_BC instance;
        private Mixing_BC() { }

        public static Mixing_BC Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Mixing_BC();
                }
                return instance;
            }
        }
        public Agitator getAgitator(int scaleId)
        {
            // Builds a fresh Agitator on every call.
            return new Agitator();
        }
        public void stopAgitator(IOMsg msg, bool isFreq)
        {
            //send stop confirm message
            if (!isFreq)
            {
                msg.IOType = 0;
                // The message returned by getPhysicalIds is the one that is walked and sent.
                msg = LogicalToPhysicalHolder.Instance.getPhysicalIds(msg);
                IODataMessage message;
                int i = 0;

                // nextDataMessage yields one data item per call until it returns null, so every
                // item is zeroed.
                while ((message = msg.nextDataMessage()) != null)
                {
                    message.TheValue = 0;
                    i++;
                }
                msg.reset();
                IOServiceAgent.Instance.sendIOMessage(msg);
            }
            else
            {
                LogToFile.Instance.logALineToFile("Freq. controlled Agitator not supported", false);
            }
        }

        public void startAgitator(IOMsg msg, int speed, bool isFreq)
        {
            //send start confirm message
            if (!isFreq)
            {
                // Differs from stopAgitator only in this IO type; the data values are still
                // zeroed.
                msg.IOType = 1;
                msg = LogicalToPhysicalHolder.Instance.getPhysicalIds(msg);
                IODataMessage message;
                int i = 0;

                while ((message = msg.nextDataMessage()) != null)
                {
                    message.TheValue = 0;
                    i++;
                }
                msg.reset();
                IOServiceAgent.Instance.sendIOMessage(msg);
            }
            else
            {
                LogToFile.Instance.logALineToFile("Freq. controlled Agitator not supported", false);
            }
        }


    }
}
