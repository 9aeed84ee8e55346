/*
 * Holds one remote farm agent address as a string, optionally with a port suffix. ToString returns
 * that address, and the parameterless constructor sets it to 0.0.0.0.
 */
namespace FarmAgentEngine
{
	public class RemoteFarmAgentInfo
	{
        private string ip;

        public RemoteFarmAgentInfo()
        {
            this.ip = "0.0.0.0";
        }

        public RemoteFarmAgentInfo(string ip)
        {
            this.ip = ip;

        }
        public string Ip
        {
            get
            {
                return this.ip;
            }
            set
            {
                this.ip = value;
            }
        }
        public override string ToString()
        {
            return this.ip;
        }


	}
}
