/*
 * Test and start-up helpers for the PDB server kernel. A timer handler appends thread-pool and
 * memory readings to MonitorLog.txt. Two loops drive the kernel with simulated feedings and a
 * falling scale weight. A callback fabricates random weights per scale. Every helper reads pens,
 * scales or IO mappings from the holder singletons, so those must be loaded first.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections;
using System.Timers;
using System.Diagnostics;
using Lanrarex.Ixvario.PDBServer.BusinessComponents;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Lanrarex.Ixvario.PDBServer.ServiceInterface;
using RunPDBServer.Properties;

namespace RunPDBServer
{
	/// <summary>
	/// This class were written to test KernelPDbServer component.
	/// In fact it is an Initializer class
	/// </summary>
	partial class RunPDBServer
	{
		private static void monitorTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			// Serializes elapsed events sharing this lock object so two ticks never append to the
			// log at once.
			lock (FirebirdSql_Data_Firebird_Version)
			{
				// Any failure is swallowed so a monitoring tick never throws back into the timer.
				try
				{
					using (StreamWriter monitorW = new StreamWriter("MonitorLog.txt", true))
					{
						DateTime now = DateTime.Now;
						int availableWorkerThreads = 0;
						int availableIocpThreads = 0;
						ThreadPool.GetAvailableThreads(out availableWorkerThreads, out availableIocpThreads);

						using (Process myProcess = Process.GetCurrentProcess())
						{
							// Memory is logged in KB, e.g. 52,428,800 private bytes prints as MS
							// 51200; AT shows free worker/IOCP threads.
							monitorW.WriteLine(now.ToShortDateString() + " " + now.ToLongTimeString() + ":" + now.Millisecond + " : AT " + availableWorkerThreads + "/" + availableIocpThreads + " : MS " + (myProcess.PrivateMemorySize64 / 1024));
							monitorW.Flush();
						}
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		///Test function used to test KernelPDBServer functionality. 
		/// </summary>
		private static void testRegFeeding()
		{
			try
			{
			
				// Uses clones of pen 1 and scale 1; the loop ends only when registerFeeding
				// throws, and that exception is written to the log file.
				Pen thePen = ((Pen)PenHolder.Instance.getPen(1).EntityObject).clone();
				Scale theScale = ((Scale)ScaleHolder.Instance.getScale(1).EntityObject).clone();
				while (true)
				{
					BatchHolder.Instance.registerFeeding(thePen,
										 theScale,
										 new LogEvent(),
										 new PersistentProgramLineState(),
										 0,
										 0,
										 0);
					Thread.Sleep(10);
				}

			}
			catch (Exception e)
			{
				LogToFile.Instance.logALineToFile(e.Message + "\n" + e.StackTrace, true);
			}
		}

		private static void simWeightSignal()
		{
			int tickTime = 250;
			Scale s1 = (Scale)ScaleHolder.Instance.getScale(1).EntityObject;
			DateTime now = new DateTime();
			// Runs until scale 1 no longer reports content above zero kilograms.
			while (s1.ActualContentKg > 0)
			{
				now = DateTime.Now;
				LogicIO scaleLio = (LogicIO)LogicalToPhysicalHolder.Instance
					.getLogicIO(((ScaleComponents)s1.ScaleComponentsHT[SCALE_DESCRIPTION.SCALE_WEIGHT_0]).FK_LogicIO_ID)
					.EntityObject;
				PhysicIO scalePio = (PhysicIO)LogicalToPhysicalHolder.Instance
					.getPhysicIOWithTid(scaleLio.FK_PhysicIO_tID)
					.EntityObject;
				//create the opsmessage
				IOMsg theMsg = new IOMsg();
				theMsg.Id = UniqueIdCreater.Instance.getUniqueId();
				IODataMessage iodm = new IODataMessage();
				iodm.IoMessageType = IO_MESSAGE_TYPE.ANALOG_INPUT_LOGIC_VALUE;
				iodm.Node = scalePio.FK_IOModule_ID;
				// Sends one kilogram's worth of A/D counts below the current logic state, e.g.
				// MaxAd 10000, NullAd 0, MaxKg 100 gives 100 counts less.
				iodm.TheValue =
					scaleLio.LogicState
					- (s1.ActualMaxAd - s1.ActualNullAd) / s1.ActualMaxKg;

				theMsg.addDataMessage(iodm);
				IOServiceInterface.Instance.logicalUnitChanged(theMsg);

				// Keeps a 250 ms period: work taking 40 ms sleeps 210 ms, work over 250 ms sleeps
				// 0.
				Thread.Sleep(
					Math.Max(0, tickTime - (int)DateTime.Now.Subtract(now).TotalMilliseconds));
			}
		}

		private static Batch setCalculatedAmount(Batch tempBatch)
		{
			IDictionaryEnumerator ide = null;
			BatchConsistOf bc = null;
			ide = tempBatch.BatchConsistOfHT.GetEnumerator();
			while (ide.MoveNext())
			{
				bc = (BatchConsistOf)ide.Value;
				// Moves the component amount into CalculatedAmount and zeroes it in place; the
				// same batch instance is returned.
				bc.CalculatedAmount = bc.ComponentAmount;
				bc.ComponentAmount = 0;
			}
			return tempBatch;
		}

		public static void sendScaleWeightsToGui(object state)
		{
			// Entry marker 1 and exit marker -1 bracket this call in the communication log.
			LogToFile.Instance.logALineToFile("tim;Th_TC;runPDBS1;1", false, EXTENDED_LOGGING.COMMUNICATION);
			// Next(-1, 5) yields -1 to 4, the step the simulated weight drifts by per call.
			int rand = m_rnd.Next(-1, 5);

			if ((m_scaleWeight - rand) < 0)
				m_scaleWeight += rand;
			else
				m_scaleWeight += rand;

			Console.WriteLine("Weight Send :" + m_scaleWeight);
			try
			{
				double temp = m_scaleWeight;
				temp *= 1.123456;

				ArrayList al = new ArrayList();
				for (int i = 1; i < ((ScaleList)ScaleHolder.Instance.getAllScales().EntityObject).List.Count; i++)
				{
					Scale s = (Scale)ScaleHolder.Instance.getScale(i).EntityObject;
					al.Add(new ScaleWeight(s.Id, temp, m_scaleWeight));
				}
			}
			catch (Exception e1)
			{
				Console.WriteLine(e1.Message);
				Console.WriteLine(e1.StackTrace);
			}

			LogToFile.Instance.logALineToFile("tim;Th_TC;runPDBS1;-1", false, EXTENDED_LOGGING.COMMUNICATION);
		}
	}
}
