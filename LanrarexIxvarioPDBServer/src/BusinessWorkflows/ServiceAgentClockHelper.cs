using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceAgents;

namespace Lanrarex.Ixvario.PDBServer.BusinessWorkflows
{
	/// <summary>
	/// This class handles the methods that i needed to wrap to thread out to avoid deadlocks.
	/// Allow only one instance of this class per system
	/// </summary>
	public class ServiceAgentClockHelper : IClockObserver, IProgramClockObserver
	{
		/// <summary>
		/// Member for the singelton instance of this class
		/// </summary>
		private static ServiceAgentClockHelper instance = null;

		/// <summary>
		/// Private default constructor. Allow only one instance of this class per system
		/// </summary>
		private ServiceAgentClockHelper()
		{
			// Subscribing happens in the constructor, so the first access to Instance registers
			// this object with both clocks.
			Clock.Instance.subscribeSecond(this);
			ProgramClock.Instance.subscribeProgramClock(this);
		}

		/// <summary>
		/// Property to get the instance. Create one if there's no one created yet.
		/// </summary>
		static public ServiceAgentClockHelper Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new ServiceAgentClockHelper();
				}
				return instance;
			}
		}

		#region SystemClock

		/// <summary>
		/// Changes the system clock
		/// </summary>
		public void update(System.DateTime time)
		{
			// The 1 and -1 lines bracket the client call. A 1 without a matching -1 in the
			// extended log marks a call that did not return normally.
			LogToFile.Instance.logALineToFile("del;CO_up;bwSACHe;1", false, EXTENDED_LOGGING.ONE);
			ClientServiceAgent.Instance.updateTime( time);
			LogToFile.Instance.logALineToFile("del;CO_up;bwSACHe;-1", false, EXTENDED_LOGGING.ONE);
			StartClientServiceInterface.Instance.updateTime(time);
		}

		#endregion

		#region ProgramClock

		/// <summary>
		/// Changes the ProgramClock
		/// </summary>
		public void programClockChanged(System.DateTime time)
		{
			// This uses the same bracketing as the system clock update, tagged PC_CC so the two
			// paths can be told apart in the log.
			LogToFile.Instance.logALineToFile("del;PC_CC;bwSACHe;1", false, EXTENDED_LOGGING.ONE);
			ClientServiceAgent.Instance.updateProgramClockTime( time);
			LogToFile.Instance.logALineToFile("del;PC_CC;bwSACHe;-1", false, EXTENDED_LOGGING.ONE);
		}

		#endregion

	}
}
